using UnityEngine;

namespace LanvoTra.PlayerData
{
    public class Halidom : InventoryBase
    {
        public Halidom()
        {
        }
        public override void Update(long var, long Val, out bool IsNew)
        {
            // The value is stored before the refresh, so these calls see the new state.
            base.Update(var, Val, out IsNew);
            if (var == GlobalVar.Fin_Have_Halidom_State)    // 아바타 획득하면 갱신
            {
                MelbeTra.GUIManager.Instance.Update5421_WIN_Halidom();
                CSPlayer.Instance.CheckHalidom_Alarm();
            }
        }
    }
}

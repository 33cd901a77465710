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
            // The refresh runs before base.Update, so these calls still see the previous stored
            // value.
            if (var == GlobalVar.Fin_Have_Halidom_State)    // 아바타 획득하면 갱신
            {
                MelbeTra.GUIManager.Instance.Update5421_WIN_Halidom();
                CSPlayer.Instance.CheckHalidom_Alarm();
            }
            base.Update(var, Val, out IsNew);
        }
    }
}

/*
 * Hands each per-variable update and the final batched update straight to InventoryBase unchanged,
 * so the base class does all buff data handling.
 */
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
    public class CSBuff : InventoryBase
    {
        #region IObservableData Members

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);

        }

        // 개별 업데이트 완료후 가장 마지막에 호출된다.
        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);

        }

        #endregion
    }
}

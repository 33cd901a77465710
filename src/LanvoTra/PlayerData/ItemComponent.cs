using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra.PlayerData
{
    public class ItemComponent : InventoryBase
    {
        // 아이템 착용에 필요한 총합 레벨 정보
        public enum ItemGradeGlobalInfo
        {
            ItemGradeGI_General = 10,
            ItemGradeGI_Quality = 20,
            ItemGradeGI_Named = 30,
            ItemGradeGI_Rare = 40,
            ItemGradeGI_Legend = 50,
            ItemGradeGI_Set = 60,
            ItemGradeGI_Mix = 70
        }
        public ItemComponent()
        {

        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }


        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }

        public long GetEID()
        {
            // When the key was never set, this returns GlobalVar.ErrorValue.
            return GetVarValue(GlobalVar.FIN_INV_EID);
        }

        public long GetID()
        {
            return GetVarValue(GlobalVar.FIN_INV_ID);
        }

        /// <summary>
        /// 패킹중 여부
        /// </summary>
        /// <returns></returns>
        public bool IsPackingItem()
        {
            long VarValue;
            GetData(GlobalVar.FIN_INV_EQUIP_WEAPON, out VarValue);

            // Any positive value counts as packing.
            if (VarValue > 0)
            {
                return true;
            }

            return false;
        }
    }
}

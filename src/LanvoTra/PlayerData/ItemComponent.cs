/*
 * Holds one item's values in the inherited key/value table. Constants name the item keys and grade
 * levels, and a few getters read the item's ID, EID and packing state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra.PlayerData
{
    public class ItemComponent : InventoryBase
    {
        // Item data keys: the item vars (22301..22323) that the item packets fill; REVIVE is the transcend step (2 revived).
        public static class KEY
        {
            public const long ITEM_ID = 22303, ITEM_COUNT = 22310;
        }
        public enum DataKeyIC
        {
            DATAKEY_IC_ITEMID = 22303, DATAKEY_IC_COUNT = 22310, DATAKEY_IC_ITEMINDEX = 22304, DATAKEY_IC_ENCHANT = 22305,
            /// <summary>
            /// TRANSCEND and REVIVE share 22313, so both names compare equal and address the same
            /// stored value.
            /// </summary>
            DATAKEY_IC_TRANSCEND = 22313, DATAKEY_IC_REVIVE = 22313, DATAKEY_IC_EFX_ID_PLUS1 = 22306, DATAKEY_IC_EFX_ID_PLUS2 = 22308,
            DATAKEY_IC_PLUS_VAL1 = 22307, DATAKEY_IC_PLUS_VAL2 = 22309
        }
        // 아이템 착용에 필요한 총합 레벨 정보
        public enum ItemGradeGlobalInfo
        {
            /// <summary>
            /// Grades step by 10, from 10 to 70 in the order listed.
            /// </summary>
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
            // GetEID and GetID return GlobalVar.ErrorValue when their key has not been set.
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
            // A positive FIN_INV_EQUIP_WEAPON value marks the item as packed.
            GetData(GlobalVar.FIN_INV_EQUIP_WEAPON, out VarValue);

            if (VarValue > 0)
            {
                return true;
            }

            return false;
        }
    }
}

/*
 * Holds one commander's values in the inherited key/value table, plus a separate list of equipped
 * items, each an ItemComponent with its own table. Most getters read a single key: use state, IDs,
 * weapon-equip flag, evolution state or a timed end. A few combine a stored key with CSV table
 * rows: form and entry IDs are looked up by the original ID, and the mastery methods walk level
 * rows. Items enter the list only through AddNewItem, which keys them by FIN_INV_ID; lookups and
 * deletion scan the list and act on the first match.
 */
using System.Collections.Generic;
using UnityEngine;

// 하나의 커맨더에 대한 정보를 가지고 있다
// 커맨더 자체의 스텟 + 장비 + 소모템 정보

namespace LanvoTra.PlayerData
{
    public class Commander : InventoryBase
    {
        // Commander data keys read by the GUI: table ID 22103, grade 22157, level 22105, troop type 22119 and
        // evolution 22184 as the other callers read them; Type a free number of the range.
        public const long CMD_OID = 22103, CMD_GRADE = 22157, CMD_LEVEL = 22105, CMD_MOS = 22119, CMD_REVIVE_COUNT = 22184, Type = 22129;
        /// <summary>
        /// Kept in AddNewItem order. AddNewItem prevents duplicate FIN_INV_IDs, but several items
        /// can share a type or EID, and the lookups then return the earliest one.
        /// </summary>
        private List<ItemComponent> m_EquipedItemList = new List<ItemComponent>();

        public Commander()
        {

        }
        ~Commander()
        {
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }


        /// <summary>
        /// Compares the stored FIN_CMD_USE_STAT with EnumCmdUseState.NORMAL; every other stored
        /// state returns false, and an absent key is compared as GlobalVar.ErrorValue.
        /// </summary>
        public bool IsUsable()
        {
            long UseState;
            GetData(GlobalVar.FIN_CMD_USE_STAT, out UseState);

            if (UseState == EnumCmdUseState.NORMAL)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the raw state so callers can tell the non-normal states apart.
        /// </summary>
        public long GetUseState()
        {
            long UseState;
            GetData(GlobalVar.FIN_CMD_USE_STAT, out UseState);
            return UseState;
        }

        /// <summary>
        /// Only one troop passive skill ID is stored, so this is a single equality test, not a list
        /// search.
        /// </summary>
        public bool IsHavingTroopPassiveSkill(long skillID)
        {
            long troopPassiveSkillId = 0;
            GetData(GlobalVar.FIN_CMD_PASSIVE_SKILL_ID, out troopPassiveSkillId);

            if (troopPassiveSkillId == skillID)
            {
                return true;
            }

            return false;
        }

        public long GetCMDID()
        {
            long CMDID;
            GetData(GlobalVar.FIN_CMD_ID, out CMDID);

            return CMDID;
        }

        // 뭐해상 이미지 출력 쓰려고 만든 함수
        public long GetCMDEID()
        {
            // Returns exactly the FIN_CMD_ID value that GetCMDID reads, not a separate key.
            return GetCMDID();
        }

        /// <summary>
        /// Reads FIN_CMD_ID2, a different key from FIN_CMD_ID; the Commander2 lookups below use
        /// this value as their row.
        /// </summary>
        public long GetOriginCMDID()
        {
            long OriCMDID;
            GetData(GlobalVar.FIN_CMD_ID2, out OriCMDID);
            return OriCMDID;
        }

        public long GetCmdFormID()
        {
            // Returns the CMD_FORM_ID column of the Commander2 row for the original ID;
            // GetCmdEntryID does the same for CMD_ENTRY_ID.
            return CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_FORM_ID", GetOriginCMDID());
        }

        public long GetCmdEntryID()
        {
            return CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_ENTRY_ID", GetOriginCMDID());
        }

        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }

        /// <summary>
        /// Empties only the equipped-item list; the commander's own key/value table is untouched.
        /// </summary>
        public void Clear_EquipedItem()
        {
            m_EquipedItemList.Clear();
        }

        /// <summary>
        /// Linear search on each item's FIN_INV_ID, returning the first match or null; AddNewItem
        /// relies on it to avoid adding an ID twice.
        /// </summary>
        public ItemComponent GetItem(long ItemID)
        {
            for (int i = 0, Count = m_EquipedItemList.Count; i < Count; ++i)
            {
                long FinItemID;
                m_EquipedItemList[i].GetData(GlobalVar.FIN_INV_ID, out FinItemID);

                if (FinItemID == ItemID)
                {
                    return m_EquipedItemList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// AddNewItem writes only FIN_INV_ID, so an item is found here only after its FIN_INV_EID
        /// has been written through its own Update.
        /// </summary>
        public ItemComponent GetItemByEID(long ItemEID)
        {
            for (int i = 0, Count = m_EquipedItemList.Count; i < Count; ++i)
            {
                long FinItemEID;
                m_EquipedItemList[i].GetData(GlobalVar.FIN_INV_EID, out FinItemEID);

                if (FinItemEID == ItemEID)
                {
                    return m_EquipedItemList[i];
                }
            }
            return null;
        }


        public bool DeleteItem(long itemID)
        {
            for (int i = 0, Count = m_EquipedItemList.Count; i < Count; ++i)
            {
                long FinItemID = 0;
                m_EquipedItemList[i].GetData(GlobalVar.FIN_INV_ID, out FinItemID);
                if (FinItemID == itemID)
                {
                    // Removes only the first match and returns at once, so the cached Count is
                    // never used after the list shrinks.
                    m_EquipedItemList.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Classifies each item by passing its FIN_INV_ID to CSItemBasicInfo.GetItemType and
        /// returns the first whose type matches, or null.
        /// </summary>
        public ItemComponent GetItemByType(ItemType itemType)
        {
            for (int i = 0, Count = m_EquipedItemList.Count; i < Count; ++i)
            {
                long ItemID;
                m_EquipedItemList[i].GetData(GlobalVar.FIN_INV_ID, out ItemID);

                ItemType curType = CSItemBasicInfo.GetItemType(ItemID);
                if (curType == itemType)
                {
                    return m_EquipedItemList[i];
                }
            }

            return null;
        }

        public bool IsEquipedItem()
        {
            if (GetEquipedItemCount() > 0)
            {
                return true;
            }

            return false;
        }

        public long GetEquipedItemCount()
        {
            return m_EquipedItemList.Count;
        }

        /// <summary>
        /// An ID already listed returns the existing item with IsNew false. Otherwise a fresh
        /// ItemComponent is added before its FIN_INV_ID is written, and IsNew is forced to true
        /// whatever the inner Update reported.
        /// </summary>
        public ItemComponent AddNewItem(long ItemID, out bool IsNew)
        {
            ItemComponent item = GetItem(ItemID);

            if (item != null)
            {
                IsNew = false;
                return item;
            }

            ItemComponent TempItem = new ItemComponent();
            m_EquipedItemList.Add(TempItem);
            TempItem.Update(GlobalVar.FIN_INV_ID, ItemID, out IsNew);

            IsNew = true;
            return TempItem;
        }

        public List<long> GetAllEquipedItemIDList()
        {
            List<long> retList = new List<long>();

            for (int i = 0, Count = m_EquipedItemList.Count; i < Count; ++i)
            {
                long ID;
                m_EquipedItemList[i].GetData(GlobalVar.FIN_INV_ID, out ID);

                // Only positive IDs are collected, so entries without a usable ID are left out.
                if (ID > 0)
                {
                    retList.Add(ID);
                }
            }

            return retList;
        }
        // 클릭시 보여주는 데이터
        public ItemComponent GetItemByEquipControlName(string controlName)
        {
            // Substrings are tested in this order and the first hit wins; each picture name maps
            // to one ItemType. No match returns null, and a null controlName throws on Contains.
            if (controlName.Contains("5554_PIC_Jewelry")) // 반지
            {
                ItemComponent item = GetItemByType(ItemType.IP_Accessew);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Armor")) // 방어구
            {
                ItemComponent item = GetItemByType(ItemType.IP_Cloth);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Horse")) // 말
            {
                ItemComponent item = GetItemByType(ItemType.IP_Mount);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Weapon")) // 무기
            {
                ItemComponent item = GetItemByType(ItemType.IP_Weapon);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Cape")) // 망또
            {
                ItemComponent item = GetItemByType(ItemType.IP_Cape);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Helmet")) // 투구
            {
                ItemComponent item = GetItemByType(ItemType.IP_Helmet);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Gem_01")) // 나무
            {
                ItemComponent item = GetItemByType(ItemType.IP_Trinket1);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Gem_02")) // 불
            {
                ItemComponent item = GetItemByType(ItemType.IP_Trinket2);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Gem_03")) // 흙
            {
                ItemComponent item = GetItemByType(ItemType.IP_Trinket3);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Gem_04")) // 금속
            {
                ItemComponent item = GetItemByType(ItemType.IP_Trinket4);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Gem_05")) // 물
            {
                ItemComponent item = GetItemByType(ItemType.IP_Trinket5);
                return item;
            }
            else if (controlName.Contains("5554_PIC_Gem_06"))
            {
                ItemComponent item = GetItemByType(ItemType.IP_Trinket6);
                return item;
            }

            return null;
        }

        public bool IsPackingCommander()
        {
            long VarValue;
            // A positive FIN_CMD_EQUIP_WEAPON value marks the commander as packed;
            // ItemComponent.IsPackingItem applies the same test to its own key.
            GetData(GlobalVar.FIN_CMD_EQUIP_WEAPON, out VarValue);

            if (VarValue > 0)
            {
                return true;
            }

            return false;
        }

        public long GetMyMasterPoint()
        {
            long cmd_id;
            // Key 22157 is the CMD_GRADE value, and its stored number becomes the column suffix.
            GetData(22157, out cmd_id);
            long cmd_lv;
            GetData(GlobalVar.FIN_CMD_LV, out cmd_lv);

            string column = "CMDPRV_REQ_" + cmd_id.ToString();
            // The row is the next level: a stored value 2 at level 9 reads column CMDPRV_REQ_2,
            // row 10.
            long cmdPoint = CSVDataParser.Instance.GetCSVIntData("CMDProvide", column, cmd_lv + 1);
            if (CSUtils.IsDebug())
            {
                Debug.Log("MasterPoint : " + cmdPoint);
            }
            return cmdPoint;
        }

        /// <summary>
        /// Simulates spending points on mastery levels without storing anything. The gain is added
        /// to the leftover stored under FIN_CMD_REINFORCE_LV. Each level from cmd_lv + 1 up to
        /// CSPlayer's max reinforce level then costs its CMDMastery value, and levels are taken
        /// while the points cover them. Example: level 3, leftover 20 and gain 100 give 120; level
        /// 4 costs 50, leaving 70; level 5 costs 80, so the loop stops with mastery 70 and level 4.
        /// </summary>
        public void GetExpectPlusMasteryPoint(long plusPoint, out long resultMastery, out long resultReinforceLv)
        {
            long cmd_id;
            GetData(22157, out cmd_id);
            long cmd_lv;
            GetData(GlobalVar.FIN_CMD_LV, out cmd_lv);
            long save_reinforceLv;
            GetData(GlobalVar.FIN_CMD_REINFORCE_LV, out save_reinforceLv);

            plusPoint += save_reinforceLv;
            long reinforceLv = cmd_lv;

            string column = "CMDMSTR_REQ_" + cmd_id.ToString();

            int MaxReinforceLevel = (int)CSPlayer.Instance.GetMaxReinforceLevel();
            // At or above the max level the loop never runs, and the result is the current level
            // with all points.
            for (long i = cmd_lv + 1; i <= MaxReinforceLevel; i++)
            {
                long num = CSVDataParser.Instance.GetCSVIntData("CMDMastery", column, i);
                if (CSUtils.IsDebug())
                {
                    Debug.Log("ReqMasterPoint : " + num);
                }

                if (num <= plusPoint)
                {
                    reinforceLv = i;
                    plusPoint -= num;
                    save_reinforceLv = plusPoint;
                }
                else
                {
                    save_reinforceLv = plusPoint;
                    break;
                }
            }
            resultMastery = plusPoint;
            resultReinforceLv = reinforceLv;
        }


        public int GetDaysOfSP2()
        {
            long timeLine;
            GetData(GlobalVar.FIN_CMD_SP_COR_END, out timeLine);

            System.DateTime dt = CSUtils.GetConvertedDateTimeFromLong(timeLine);
            System.TimeSpan dtFromNow = (dt - CSPlayer.Instance.GetCurSyncTime());
            // TimeSpan.Days truncates toward zero: 1 day 23 hours left gives 1, and a passed end
            // gives zero or a negative count.
            return dtFromNow.Days;
        }

        public bool GetTimeLeftOfSP2()
        {
            long timeLine;
            GetData(GlobalVar.FIN_CMD_SP_COR_END, out timeLine);

            System.DateTime dt = CSUtils.GetConvertedDateTimeFromLong(timeLine);
            System.TimeSpan dtFromNow = (dt - CSPlayer.Instance.GetCurSyncTime());
            // True only while the end is strictly after CSPlayer's current sync time; an exactly
            // equal time counts as over.
            return (dtFromNow.CompareTo(System.TimeSpan.Zero) > 0);
        }
        public bool IsEvolution()
        {
            long CommanderEvolStatus;
            GetData(GlobalVar.FIN_CMD_EVOL_STAT, out CommanderEvolStatus);

            // Only EVOL_ON counts as evolved; every other stored status returns false.
            if (CommanderEvolStatus == EnumCommanderEvolationStatus.EVOL_ON)
                return true;

            return false;
        }
    }
}

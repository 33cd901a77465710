/*
 * Decides whether each of four commander operations on the 5361 window (transcend, revive, awake
 * and evolution) can go ahead, and fills that window's material groups. Each operation has its own
 * set of fields (unprefixed, R, A and EV) naming a target commander, a material commander and four
 * material items with required counts. The check and the material-display method for an operation
 * read the same item fields, so those fields must be set before either is called. A check passes
 * only when the material-commander test and all four item-count tests pass. Commanders come from
 * CSPlayer.Instance and items from the player's nation, so each result reflects inventory at the
 * moment of the call.
 */
namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// cmdEID only gates the call: zero or negative returns false at once. The target and
        /// material commanders are looked up from m_TargetCmdID and m_MaterialCmdID, not from
        /// cmdEID.
        /// </summary>
        private bool IsAvailableTranscend(long cmdEID)
        {
            bool isAvailable = false;
            if (cmdEID <= 0)
                return isAvailable;

            // One flag per requirement, all starting false, so any requirement whose commander or
            // item cannot be found stays failed.
            bool isAvailableCmd = false;
            bool isAvailableItem1 = false;
            bool isAvailableItem2 = false;
            bool isAvailableItem3 = false;
            bool isAvailableItem4 = false;

            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(m_TargetCmdID);
            long currentLevel = 0;
            cmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_STRENGTH_LV, out currentLevel);
            long currentGrade = 0;
            cmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_GRADE, out currentGrade);

            // A missing material commander leaves isAvailableCmd false, which makes the whole
            // check fail while the item checks still run.
            LanvoTra.PlayerData.Commander materialcmd = CSPlayer.Instance.GetCommander(m_MaterialCmdID);
            if (materialcmd != null)
            {                
                long materialCmdID = 0;
                materialcmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_ID, out materialCmdID);
                // Unlike the other three checks, transcend compares the material's CMD_ID against
                // m_MaterialCmdType with >=, not a template value with equality. For example, a
                // type of 5 accepts an ID of 5 or 7 but rejects 4.
                if (materialCmdID >= m_MaterialCmdType)
                    isAvailableCmd = true;
            }
            
            // Each item slot passes only if the nation holds that item and its COUNT reaches the
            // required count. An absent item fails even when its required count is 0. Example:
            // need 3 and hold 3 gives true; hold 2 gives false.
            LanvoTra.PlayerData.ItemComponent i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_MaterialItem1);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if(count >= m_MaterialItem1Count )
                    isAvailableItem1 = true;
            }

             // i is reassigned for each slot, so every slot is judged on its own lookup.
             i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_MaterialItem2);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_MaterialItem2Count)
                    isAvailableItem2 = true;
            }

             i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_MaterialItem3);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_MaterialItem3Count)
                    isAvailableItem3 = true;
            }

             i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_MaterialItem4);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_MaterialItem4Count)
                    isAvailableItem4 = true;
            }

            // All five flags must be true. The checks do not stop early, so every lookup runs even
            // after one has failed.
            if (isAvailableCmd && isAvailableItem1 && isAvailableItem2 && isAvailableItem3 && isAvailableItem4)
                isAvailable = true;
            else
                isAvailable = false;

            return isAvailable;
        }

        /// <summary>
        /// Same shape as the transcend check but over the R fields. Here the material-commander
        /// test compares against a value from the revival table instead of a type threshold.
        /// </summary>
        private bool IsAvailableRevive(long cmdEID)
        {
            bool isAvailable = false;
            if (cmdEID <= 0)
                return isAvailable;

            bool isAvailableCmd = false;
            bool isAvailableItem1 = false;
            bool isAvailableItem2 = false;
            bool isAvailableItem3 = false;
            bool isAvailableItem4 = false;

            // The target comes from m_RTargetCmdID; cmdEID was only checked for being positive.
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(m_RTargetCmdID);
            long currentLevel = 0;
            cmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_STRENGTH_LV, out currentLevel);
            long currentAwakeness = 0;
            cmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_AWAKENESS, out currentAwakeness);

            LanvoTra.PlayerData.Commander materialcmd = CSPlayer.Instance.GetCommander(m_RMaterialCmdID);
            if (materialcmd != null)
            {
                long materialCmdID = 0;
                // The material is matched by its MASTER_CMD_T_ID value, not by CMD_ID as in
                // transcend.
                materialcmd.GetData((long)LanvoTra.PlayerData.CMDData.MASTER_CMD_T_ID, out materialCmdID);

                // The required value comes from the CMDRevival table, keyed by the target's grade
                // times 100. A grade-3 target reads record 300, column CMD_RV_CMD_TID. The grade
                // is taken from m_RTargetCmdID, not from the material.
                long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(m_RTargetCmdID);
                long recordID = cmdGrade * 100L; // FIELD NO 만큼을 대입한다.
                long reviveCmdTID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_CMD_TID", recordID);

                // Exact equality: any other value leaves the command flag false.
                if (materialCmdID == reviveCmdTID)
                    isAvailableCmd = true;
            }

            LanvoTra.PlayerData.ItemComponent i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_RMaterialItem1);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_RMaterialItem1Count)
                    isAvailableItem1 = true;
            }

            i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_RMaterialItem2);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_RMaterialItem2Count)
                    isAvailableItem2 = true;
            }

            i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_RMaterialItem3);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_RMaterialItem3Count)
                    isAvailableItem3 = true;
            }

            i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_RMaterialItem4);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_RMaterialItem4Count)
                    isAvailableItem4 = true;
            }

            if (isAvailableCmd && isAvailableItem1 && isAvailableItem2 && isAvailableItem3 && isAvailableItem4)
                isAvailable = true;
            else
                isAvailable = false;

            return isAvailable;
        }

        /// <summary>
        /// Mirrors the revive check over the A fields. It reads the same CMDRevival record but the
        /// CMD_AW_CMD_TID column.
        /// </summary>
        private bool IsAvailableAwake(long cmdEID)
        {
            bool isAvailable = false;
            if (cmdEID <= 0)
                return isAvailable;

            bool isAvailableCmd = false;
            bool isAvailableItem1 = false;
            bool isAvailableItem2 = false;
            bool isAvailableItem3 = false;
            bool isAvailableItem4 = false;

            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(m_ATargetCmdID);
            long currentLevel = 0;
            cmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_STRENGTH_LV, out currentLevel);
            long currentAwakeness = 0;
            cmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_AWAKENESS, out currentAwakeness);

            LanvoTra.PlayerData.Commander materialcmd = CSPlayer.Instance.GetCommander(m_AMaterialCmdID);
            if (materialcmd != null)
            {
                long materialCmdID = 0;
                materialcmd.GetData((long)LanvoTra.PlayerData.CMDData.MASTER_CMD_T_ID, out materialCmdID);

                long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(m_ATargetCmdID);
                long recordID = cmdGrade * 100L; // FIELD NO 만큼을 대입한다.
                // Example: a grade-2 target reads record 200, column CMD_AW_CMD_TID. The local
                // keeps the name reviveCmdTID, though here it holds the awake column's value.
                long reviveCmdTID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_CMD_TID", recordID);

                if (materialCmdID == reviveCmdTID)
                    isAvailableCmd = true;
            }

            LanvoTra.PlayerData.ItemComponent i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_AMaterialItem1);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_AMaterialItem1Count)
                    isAvailableItem1 = true;
            }

            i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_AMaterialItem2);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_AMaterialItem2Count)
                    isAvailableItem2 = true;
            }

            i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_AMaterialItem3);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_AMaterialItem3Count)
                    isAvailableItem3 = true;
            }

            i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_AMaterialItem4);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_AMaterialItem4Count)
                    isAvailableItem4 = true;
            }

            if (isAvailableCmd && isAvailableItem1 && isAvailableItem2 && isAvailableItem3 && isAvailableItem4)
                isAvailable = true;
            else
                isAvailable = false;

            return isAvailable;
        }

        /// <summary>
        /// Evolution over the EV fields adds gates on the target before any material is inspected.
        /// The target must be awakened and have a strength level of 10 or more; failing either
        /// returns false without looking at items.
        /// </summary>
        private bool IsAvailableEvolution(long cmdEID)
        {
            bool isAvailable = false;
            if (cmdEID <= 0)
                return isAvailable;

            bool isAvailableCmd    = false;
            bool isAvailableItem1  = false;
            bool isAvailableItem2  = false;
            bool isAvailableItem3  = false;
            bool isAvailableItem4  = false;

            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(m_EVTargetCmdID);
            long currentLevel = 0;
            cmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_STRENGTH_LV, out currentLevel);
            long currentAwakeness = 0;
            cmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_AWAKENESS, out currentAwakeness);

            // Only the exact AWAKENESS enum value passes; any other awakeness value returns false.
            // The message is logged only when CSUtils.IsDebug() is true.
            if (currentAwakeness != (long)LanvoTra.PlayerData.CMD_AWAKENESS.AWAKENESS)
            {
                if (CSUtils.IsDebug())
                    UnityEngine.Debug.Log("각성장수만 진화 가능 함.");

                return false;
            }

            // Level 10 passes; level 9 returns false here.
            if (currentLevel < 10L) // 각성장수 이지만 풀강 장수가 아님
            {
                if (CSUtils.IsDebug())
                    UnityEngine.Debug.Log("각성, 풀강 장수만 진화 가능 함.");

                return false;
            }


            // The target's MASTER_CMD_T_ID is read so the material can be required to share it.
            long targetCmdTID = 0;
            cmd.GetData((long)LanvoTra.PlayerData.CMDData.MASTER_CMD_T_ID, out targetCmdTID);

            // If the material commander is missing, the command flag stays false but the item
            // checks still run before the combined result.
            LanvoTra.PlayerData.Commander materialcmd = CSPlayer.Instance.GetCommander(m_EVMaterialCmdID);
            if(materialcmd != null)
            {
                long materialCmdTID = 0;
                materialcmd.GetData((long)LanvoTra.PlayerData.CMDData.MASTER_CMD_T_ID, out materialCmdTID);

                long materialCmdStrengthLv = 0;
                materialcmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_STRENGTH_LV, out materialCmdStrengthLv);

                long characterAwake = 0;
                materialcmd.GetData((long)LanvoTra.PlayerData.CMDData.CMD_AWAKENESS, out characterAwake);

                // The minimum material strength level is read from the CMDRevival record at grade
                // times 100, column CMD_EV_CMD_STRENGTH_LV; a grade-4 target reads record 400. The
                // grade comes from the target, not the material.
                long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(m_EVTargetCmdID);
                long recordID = cmdGrade * 100L; // FIELD NO 만큼을 대입한다.
                long evolutionCmdStrengthLevel = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_CMD_STRENGTH_LV", recordID);

                //각성으로 되어 있으면 레벨 0 체크 안함
                if (characterAwake == 0)
                {
                    // A shortfall returns false at once and skips the item checks. It applies only
                    // when the material's CMD_AWAKENESS equals 0.
                    if (materialCmdStrengthLv < evolutionCmdStrengthLevel)
                    {
                        if (CSUtils.IsDebug())
                            UnityEngine.Debug.Log("재료 강화 레벨이 요구사항에 미흡함. 요구 사항:" + evolutionCmdStrengthLevel + ", 재료장수 강화레벨:" + materialCmdStrengthLv);

                        return false;
                    }
                }

                // Unlike revive and awake, the material must share the target's own
                // MASTER_CMD_T_ID rather than a table value. A material that passed the level test
                // but differs here still fails at the combined check.
                if (targetCmdTID == materialCmdTID)
                    isAvailableCmd = true;

            }

            // Same per-slot rule as the other checks: the item must exist and its COUNT must reach
            // the EV required count.
            LanvoTra.PlayerData.ItemComponent i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_EVMaterialItem1);
            if(i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_EVMaterialItem1Count)
                    isAvailableItem1 = true;
            }

            i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_EVMaterialItem2);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_EVMaterialItem2Count)
                    isAvailableItem2 = true;
            }

            i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_EVMaterialItem3);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_EVMaterialItem3Count)
                    isAvailableItem3 = true;
            }

            i = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(m_EVMaterialItem4);
            if (i != null)
            {
                long count = 0;
                i.GetData((long)LanvoTra.PlayerData.ItemData.COUNT, out count);
                if (count >= m_EVMaterialItem4Count)
                    isAvailableItem4 = true;
            }

            // As in the other checks, any single failing flag gives false.
            if (isAvailableCmd && isAvailableItem1 && isAvailableItem2 && isAvailableItem3 && isAvailableItem4)
                isAvailable = true;
            else
                isAvailable = false;

            return isAvailable;
        }

        /// <summary>
        /// Refreshes the current and next max-grade labels through UpdateContentsControl with
        /// cmdID. With the default, both labels are updated with 0 as the commander ID.
        /// </summary>
        private void Update_5361_GRP_TranscendResult(BitWindow window,long cmdID = 0)
        {
            BitLabel currentMaxGrade    = window.GetControlByType<BitLabel>("5361_LBL_CurrentMaxGrade");
            BitLabel nextMaxGrade       = window.GetControlByType<BitLabel>("5361_LBL_NextMaxGrade");

            UpdateContentsControl(currentMaxGrade,  null, 0L, cmdID);
            UpdateContentsControl(nextMaxGrade,     null, 0L, cmdID);

        }

        /// <summary>
        /// Fills the four revive material groups in slot order. Each group name is paired with the
        /// item ID that IsAvailableRevive checks for that slot, and the same step is passed to all
        /// four.
        /// </summary>
        private void Update_5361_GRP_RMaterial(BitWindow window,long step)
        {
            // 재료 아이템정보
            UpdateContentsGroup(window, "5361_GRP_RMaterial1", step, m_RMaterialItem1);
            UpdateContentsGroup(window, "5361_GRP_RMaterial2", step, m_RMaterialItem2);
            UpdateContentsGroup(window, "5361_GRP_RMaterial3", step, m_RMaterialItem3);
            UpdateContentsGroup(window, "5361_GRP_RMaterial4", step, m_RMaterialItem4);
        }

        /// <summary>
        /// Same as the revive version, over the A item fields that IsAvailableAwake checks.
        /// </summary>
        private void Update_5361_GRP_AMaterial(BitWindow window, long step)
        {
            // 재료 아이템정보
            UpdateContentsGroup(window, "5361_GRP_AMaterial1", step, m_AMaterialItem1);
            UpdateContentsGroup(window, "5361_GRP_AMaterial2", step, m_AMaterialItem2);
            UpdateContentsGroup(window, "5361_GRP_AMaterial3", step, m_AMaterialItem3);
            UpdateContentsGroup(window, "5361_GRP_AMaterial4", step, m_AMaterialItem4);
        }

        /// <summary>
        /// Same for evolution, over the EV item fields that IsAvailableEvolution checks.
        /// </summary>
        private void Update_5361_GRP_EVMaterial(BitWindow window,long step)
        {
            // 재료 아이템정보
            UpdateContentsGroup(window, "5361_GRP_EVMaterial1", step, m_EVMaterialItem1);
            UpdateContentsGroup(window, "5361_GRP_EVMaterial2", step, m_EVMaterialItem2);
            UpdateContentsGroup(window, "5361_GRP_EVMaterial3", step, m_EVMaterialItem3);
            UpdateContentsGroup(window, "5361_GRP_EVMaterial4", step, m_EVMaterialItem4);
        }

        /// <summary>
        /// Same for transcend, using the unprefixed group names and the m_MaterialItem fields that
        /// IsAvailableTranscend checks.
        /// </summary>
        private void Update_5361_GRP_Material(BitWindow window, long step)
        { 
            // 재료 아이템정보
            UpdateContentsGroup(window, "5361_GRP_Material1", step, m_MaterialItem1);
            UpdateContentsGroup(window, "5361_GRP_Material2", step, m_MaterialItem2);
            UpdateContentsGroup(window, "5361_GRP_Material3", step, m_MaterialItem3);
            UpdateContentsGroup(window, "5361_GRP_Material4", step, m_MaterialItem4);
        }

    }

}

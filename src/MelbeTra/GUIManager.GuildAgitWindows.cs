/*
 * Drives the guild agit (hideout) screens: it decides whether a workshop slot is locked, idle or
 * active, maps slot indices to per-player counters and CSV requirement columns, and builds the
 * decompose and making windows with their item lists and filters. Server requests all follow one
 * pattern: parameters go out as numbered variables through CSGameConnector.SendVarOne, and a
 * command ID is sent after them through SendCommandOne. Windows are looked up by their resolved
 * GUI path, so each Open/Delete pair and update method must resolve the same path. The making
 * window shares the field mMaterialItemID with IsMakeItme, and its list update reads the dropdown
 * filters, so those filters must be filled first.
 */
using System;
using System.Collections.Generic;
using LitJson;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Object = UnityEngine.Object;


namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Returns Slot_Default when the current player's AID is not found among the guild's
        /// members. Otherwise it compares the member's exp and the agit building's level with the
        /// CSV requirements for the slot. If either falls short the slot is Slot_Lock. If both are
        /// met it is Slot_Active when an AgitBldgSlot exists for this job type with time left, and
        /// Slot_Idle otherwise. For index 0 both requirements are 0, so the first slot passes
        /// whenever the stored level and exp are not negative.
        /// </summary>
        private GABldInSlotState GetSlotState(BitControl c, JOB_TYPE jobType, long agitBldID, long tabNo, long index)
        {
            long AID = CSPlayer.Instance.GetAID();
            GuildMember targetGuildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMemberByAID(AID);
            if (targetGuildMember != null)
            {
                // Level of this building in the player's own guild, read by building ID and data
                // key.
                long agitBldLevel = GuildManager.Instance.GetAgitBldgDataInMyGuild(agitBldID, 24303L); //건물레밸
                long guildExp = 0; //길드경험

                // The exp key is chosen from the literal building IDs 1 and 2; for any other ID
                // guildExp stays 0, so only a zero requirement can be met.
                if (agitBldID == 1)
                {
                    targetGuildMember.GetData(24166L, out guildExp);
                }
                else if (agitBldID == 2)
                {
                    // Both tab branches read the same member key, so the forge tab does not change
                    // which exp value is compared here.
                    if (tabNo == (long)GA_BLD_FORGE_TAB.GA_BLD_FORGE_DECOMPOSE)
                    {
                        targetGuildMember.GetData(24168L, out guildExp);
                    }
                    else
                    {
                        targetGuildMember.GetData(24168L, out guildExp);
                    }
                }
                // Requirements come from the two helpers below, which use the same 1-based slot
                // numbering, so level and exp are checked for the same slot.
                long reqLevel = this.GetGuildAgitReqLevel(agitBldID, tabNo, index);
                long reqExp = this.GetGuildAgitReqExp(agitBldID, tabNo, index);

                // Both thresholds must hold, e.g. exp 500 against a requirement of 300 still locks
                // the slot if the building level is 2 and the slot needs 3.
                if (guildExp >= reqExp && agitBldLevel >= reqLevel)
                {
                    AgitBldgSlot abs = GetAgitBldgSlotInAgitBldgInfo(c, jobType);
                    // A missing slot record is treated like a finished or empty one: it yields
                    // Slot_Idle rather than Slot_Active.
                    if (abs != null && abs.GetCurRemainTime() > 0)
                    {
                        return GABldInSlotState.Slot_Active;
                    }

                    return GABldInSlotState.Slot_Idle;
                }
                else
                {
                    return GABldInSlotState.Slot_Lock;
                }
            }

            return GABldInSlotState.Slot_Default;
        }

        /// <summary>
        /// Resource icon path per slot index: indices 0 and 1 share a fixed silver icon path,
        /// indices 2 and 3 take the ITEM_ICON column of the iron item's row in the Item CSV, and
        /// any other index yields null.
        /// </summary>
        private string GetIconPathOfGuildAgitBld(int index)
        {
            switch (index)
            {
                case 0:
                case 1:
                    {
                        return "CompulsoryImg/Icon/Icon_64_Silver";
                    }

                case 2:
                case 3:
                    {
                        return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", GlobalVar.CONST_IRON_ITEMID); ;
                    }
            }

            return null;
        }

        /// <summary>
        /// Building image path for the three known country constants; any other country ID returns
        /// null, so callers must handle a missing image.
        /// </summary>
        private string GetImgPathOfGuildAreaBld(long countryID)
        {
            if (countryID == GlobalVar.CONST_COUNTRY_YUI)
            {
                return "LocalIcon2/GuildArea/GuildArea_Bld_01";
            }
            else if (countryID == GlobalVar.CONST_COUNTRY_CHOC)
            {
                return "LocalIcon2/GuildArea/GuildArea_Bld_02";
            }
            else if (countryID == GlobalVar.CONST_COUNTRY_O)
            {
                return "LocalIcon2/GuildArea/GuildArea_Bld_03";
            }

            return null;
        }

        /// <summary>
        /// Maps a building ID to the GuildMember key that holds the member's exp for it, covering
        /// factory, mine and forge only; other IDs return GlobalVar.ErrorValue, which callers must
        /// test before reading with it.
        /// </summary>
        private long GetstrBldExpKeyNameByAgitBldID(long agitBldID)
        {
            switch (agitBldID)
            {
                case (long)GUILD_AGITBLDG.GA_BLD_FACTORY: { return (long)GuildMember.KEY.GEXP_FACTORY; }
                case (long)GUILD_AGITBLDG.GA_BLD_MINE: { return (long)GuildMember.KEY.GEXP_MINE; }
                case (long)GUILD_AGITBLDG.GA_BLD_FORGE: { return (long)GuildMember.KEY.GEXP_CRAFT; }
            }

            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Remaining mining count for slot 0 to 3, each stored under its own player data key; any
        /// other index returns GlobalVar.ErrorValue instead of a count.
        /// </summary>
        private long GetMineLeftCountBySlotIndex(long index)
        {
            switch (index)
            {
                case 0: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_MINING_NUM1); }
                case 1: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_MINING_NUM2); }
                case 2: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_MINING_NUM3); }
                case 3: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_MINING_NUM4); }
            }

            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Same slot-to-key mapping as the mining counter, for the decompose counters; out-of-range
        /// indices return GlobalVar.ErrorValue.
        /// </summary>
        private long GetDecomposeLeftCountBySlotIndex(long index)
        {
            switch (index)
            {
                case 0: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_DCP_NUM1); }
                case 1: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_DCP_NUM2); }
                case 2: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_DCP_NUM3); }
                case 3: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_DCP_NUM4); }
            }

            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Same mapping for the making counters, one player data key per slot 0 to 3; other indices
        /// return GlobalVar.ErrorValue.
        /// </summary>
        private long GetMakingLeftCountBySlotIndex(long index)
        {
            switch (index)
            {
                case 0: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_MNF_NUM1); }
                case 1: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_MNF_NUM2); }
                case 2: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_MNF_NUM3); }
                case 3: { return CSPlayer.Instance.GetPlayerData(0L, (long)PlayerInfo.KEY.VALUABLE_MNF_NUM4); }
            }

            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Converts the 0-based slot index to the 1-based number used in the CSV column names, e.g.
        /// mine index 2 reads column GA_MINE_REQ_LV3 from row 1 of GaMine. The first slot never has
        /// a level requirement, and buildings other than mine and forge return GlobalVar.ErrorValue
        /// for any later slot.
        /// </summary>
        private long GetGuildAgitReqLevel(long agitBldID, long tabNo, long index)
        {
            long slotIndex = index + 1L;
            if (slotIndex == 1L)
            {
                return 0L;
            }

            if (agitBldID == (long)GUILD_AGITBLDG.GA_BLD_MINE)
            {
                return CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_REQ_LV" + slotIndex.ToString(), 1L);
            }
            else if (agitBldID == (long)GUILD_AGITBLDG.GA_BLD_FORGE)
            {
                // The forge uses separate requirement columns for its decompose tab (GA_DCP_*) and
                // for its other tab (GA_MNF_*).
                if (tabNo == (long)GA_BLD_FORGE_TAB.GA_BLD_FORGE_DECOMPOSE)
                {
                    return CSVDataParser.Instance.GetCSVIntData("GaCraft", "GA_DCP_REQ_LV" + slotIndex.ToString(), 1L);
                }
                else
                {
                    return CSVDataParser.Instance.GetCSVIntData("GaCraft", "GA_MNF_REQ_LV" + slotIndex.ToString(), 1L);
                }
            }

            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Mirrors GetGuildAgitReqLevel with the *_REQ_EXP columns, e.g. forge making index 1 reads
        /// GA_MNF_REQ_EXP2; both methods must keep the same branches so GetSlotState compares a
        /// matching pair.
        /// </summary>
        private long GetGuildAgitReqExp(long agitBldID, long tabNo, long index)
        {
            long slotIndex = index + 1L;
            if (slotIndex == 1L)
            {
                return 0L;
            }

            if (agitBldID == (long)GUILD_AGITBLDG.GA_BLD_MINE)
            {
                return CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_REQ_EXP" + slotIndex.ToString(), 1L);
            }
            else if (agitBldID == (long)GUILD_AGITBLDG.GA_BLD_FORGE)
            {
                if (tabNo == (long)GA_BLD_FORGE_TAB.GA_BLD_FORGE_DECOMPOSE)
                {
                    return CSVDataParser.Instance.GetCSVIntData("GaCraft", "GA_DCP_REQ_EXP" + slotIndex.ToString(), 1L);
                }
                else
                {
                    return CSVDataParser.Instance.GetCSVIntData("GaCraft", "GA_MNF_REQ_EXP" + slotIndex.ToString(), 1L);
                }
            }

            return GlobalVar.ErrorValue;
        }

        // 길드 전용 맵 입장 패킷 /////////////////////////////////////////////////////////////////////

        // 길드 아지트 입장 
        public void RequestCreateGuildAgit()
        {
            // The command carries only the player's AID; no variables are sent with it.
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)437, VarOwnerType.CommandOwnerType, AID);
        }

        // 길드 전장(영지) 입장 
        public void RequestEnterGuildAgit(long guildID, long type = 0)
        {
            // Guild ID goes into variable 17 and the type (0 unless given) into variable 18, both
            // sent before the command that uses them.
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, guildID, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendVarOne(18L, type, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)428, VarOwnerType.CommandOwnerType, AID);
        }

        // 길드 전용 맵 나감 
        public void RequestLeaveGuildAgit(BGMapState wantingMapState)
        {
            // The map state to return to is recorded on the background view controller before the
            // leave command is sent.
            CSBackGroundViewController.Instance.WantingBGMapState = wantingMapState;
            
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)429, VarOwnerType.CommandOwnerType, AID);
        }

        // 길드 카오스 입장
        public void RequestGuildChaos(long guildID)
        {
            // The guild ID is sent in variable 17, the same slot RequestEnterGuildAgit uses,
            // before the command.
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, guildID, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)530, VarOwnerType.CommandOwnerType, AID);
        }
        
        // 작업장 현황 요청
        public void RequestStatusGuildAgit(long agitType, long agitTab)
        {
            // Building type in variable 17 and tab in variable 18; the decompose and making
            // windows call this on close with the forge and tab 0 or tab 1.
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, agitType, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendVarOne(18L, agitTab, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)432, VarOwnerType.CommandOwnerType, AID);
        }

        // 작업장 작업 시작
        public void RequestStartGuildAgitJob(long workingType, long optionOne, long optionTwo)
        {
            // The three job parameters occupy variables 17, 18 and 19 and are all sent before the
            // start command.
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, workingType, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendVarOne(18L, optionOne, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendVarOne(19L, optionTwo, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)430, VarOwnerType.CommandOwnerType, AID);

            if (CSUtils.IsDebug())
            {
                // In debug builds the job type is cast to JOB_TYPE so the log shows its name next
                // to the two options.
                Debug.Log(((JOB_TYPE)workingType).ToString() + " " + optionOne + " " + optionTwo);
            }
        }

        // 작업장 작업 완료
        public void RequestCompleteGuildAgitJob(long workingType)
        {
            // Only the job type is sent, in variable 17, ahead of the complete command.
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, workingType, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)431, VarOwnerType.CommandOwnerType, AID);
        }

        // 작업장 작업 취소
        public void RequestCancelGuildAgitJob(long workingType)
        {
            long AID = CSPlayer.Instance.GetAID();
            // Same single-variable layout as completion, with a different command ID.
            CSGameConnector.Instance.SendVarOne(17L, workingType, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)439, VarOwnerType.CommandOwnerType, AID);

            if (CSUtils.IsDebug())
            {
                Debug.Log("RequestCancelGuildAgitJob " + ((JOB_TYPE)workingType));
            }
        }

        // 작업장 슬롯 추가
        public void RequestAddSlotGuildAgitJob(long workingType)
        {
            long AID = CSPlayer.Instance.GetAID();
            // Same single-variable layout again, here ahead of the add-slot command.
            CSGameConnector.Instance.SendVarOne(17L, workingType, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)434, VarOwnerType.CommandOwnerType, AID);
        }


        // 길드 전용 맵 진입 창 ///////////////////////////////////////////////////////////////////////
        public void  Open_5598_WIN_EnterGuild()
        {
            // Creates the enter window only when it is not already open; an existing window is
            // left untouched.
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5598_WIN_EnterGuild");
            BitWindow window = FindGUIWindow(windowPath);
            if (window == null)
            {
                window = AddGUIObject(windowPath);

                BitLabel bitLabel = window.GetControlByType<BitLabel>("5598_LBL_GuildArea");
                if (bitLabel != null)
                {
                    long key = 0;
                    // The global value is read into key and, in debug builds, written to the log.
                    GlobalInfo.Instance.GetData(GlobalInfo.KEY.ANTI_GLOVAR_FLAGWAR, out key);
                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("fin_glovar_flagwar_stealpercent:" + key);
                    }
                }
            }
        }

        public void Delete_5598_WIN_EnterGuild()
        {
            // Resolves the same path as Open_5598_WIN_EnterGuild so the window it created is the
            // one removed.
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5598_WIN_EnterGuild");
            DeleteGUIObject(windowPath);
        }

        // 길드 아지트 정보 창 /////////////////////////////////////////////////////////////////////////
        public void Open_5599_WIN_GuildAreaInfo(long guildID)
        {
            // Asks the guild manager for the target guild's details before the window is built or
            // refreshed, then creates it without its initial update or re-shows an existing one.
            LanvoTra.PlayerData.GuildManager.Instance.RequestGuildDetailInfo(guildID);

            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5599_WIN_GuildAreaInfo");
            BitWindow window = FindGUIWindow(windowPath);
            if (window == null)
            {
                window = AddGUIObjectWithoutUpdate(windowPath);
            }
            else
            {
                window.SetHidableControl(true);
            }

            // Contents are filled from the guild ID through UpdateContents in both the new and the
            // reused case.
            UpdateContents(window, 0, guildID);

            long myGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
            // Both buttons are enabled for the player's own guild and for any other guild as long
            // as the player belongs to a guild; with no guild (ID 0 or less) both are disabled.
            if (guildID == myGuildID)
            {
                window.SetEnableControl<BitButton>("5599_BTN_GuildChaos", true);
                window.SetEnableControl<BitButton>("5599_BTN_GuildAgit", true);
            }
            else
            {
                if (myGuildID <= 0)
                {
                    window.SetEnableControl<BitButton>("5599_BTN_GuildChaos", false);
                    window.SetEnableControl<BitButton>("5599_BTN_GuildAgit", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5599_BTN_GuildChaos", true);
                    window.SetEnableControl<BitButton>("5599_BTN_GuildAgit", true);
                }
            }

            // On Mobage builds the guild notice label is hidden.
            if (GlobalConfig.Instance.IsMobage == true)
            {
                window.SetHidableControl<BitLabel>("5599_LBL_GuildNotice", false);
            }
        }

        public void Delete_5599_WIN_GuildAreaInfo()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5599_WIN_GuildAreaInfo");
            DeleteGUIObject(windowPath);
        }

        public void Update_5599_LBL_GuildNotice()
        {
            // Refreshes only the notice label of an already open area info window; if the window
            // is closed it does nothing.
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5599_WIN_GuildAreaInfo");
            BitWindow window = FindGUIWindow(windowPath);
            if (window == null)
            {
                return;
            }

            BitLabel control = window.GetControlByType<BitLabel>("5599_LBL_GuildNotice");
            if (control != null)
            {
                // AutoNewLine false이고 VarKeyName이 0인 라벨은 자동으로 데이터 업데이트를 하지 않음. 따라서 수동 함수호출.
                UpdateContentsControl(control, null, 0, control.VarkeyValue);
            }
        }

        // 길드 전장 ( 영지 ) 길드 건물 정보 창  /////////////////////////////////////////////////////


        string GetStr5384_TLT_GAgitBldInfo(GUILD_AGITBLDG GagitBldID, int index)
        {
            // Title string for a building and row of the building info window. Factory, mine and
            // forge have rows 0 to 4, town has rows 0 to 3, and banner has rows 0 to 4. Any other
            // building or row returns null.
            if (GagitBldID == GUILD_AGITBLDG.GA_BLD_FACTORY)
            {
                switch (index)
                {
                    case 0: return LanvoTra.StringManager.Instance.GetString_KR(3900755);
                    case 1: return LanvoTra.StringManager.Instance.GetString_KR(3900756);
                    case 2: return LanvoTra.StringManager.Instance.GetString_KR(3900757);
                    case 3: return LanvoTra.StringManager.Instance.GetString_KR(3900758);
                    case 4: return LanvoTra.StringManager.Instance.GetString_KR(3900759);
                }
            }
            else if (GagitBldID == GUILD_AGITBLDG.GA_BLD_MINE)
            {
                switch (index)
                {
                    case 0: return LanvoTra.StringManager.Instance.GetString_KR(3900760);
                    case 1: return LanvoTra.StringManager.Instance.GetString_KR(3900761);
                    case 2: return LanvoTra.StringManager.Instance.GetString_KR(3900762);
                    case 3: return LanvoTra.StringManager.Instance.GetString_KR(3900763);
                    case 4: return LanvoTra.StringManager.Instance.GetString_KR(3900764);
                }
            }
            else if (GagitBldID == GUILD_AGITBLDG.GA_BLD_FORGE)
            {
                switch (index)
                {
                    case 0: return LanvoTra.StringManager.Instance.GetString_KR(3900777);
                    case 1: return LanvoTra.StringManager.Instance.GetString_KR(3900778);
                    case 2: return LanvoTra.StringManager.Instance.GetString_KR(3900779);
                    case 3: return LanvoTra.StringManager.Instance.GetString_KR(3900780);
                    case 4: return LanvoTra.StringManager.Instance.GetString_KR(3900781);
                }
            }
            else if (GagitBldID == GUILD_AGITBLDG.GA_BLD_TOWN)
            {
                switch (index)
                {
                    case 0: return LanvoTra.StringManager.Instance.GetString_KR(3900882);
                    case 1: return LanvoTra.StringManager.Instance.GetString_KR(3900883);
                    case 2: return LanvoTra.StringManager.Instance.GetString_KR(3900884);
                    case 3: return LanvoTra.StringManager.Instance.GetString_KR(3900885);
                }
            }
            else if (GagitBldID == GUILD_AGITBLDG.GA_BLD_BANNER)
            {
                switch (index)
                {
                    // The banner's first row is its name from GaBldgList, whose row number is the
                    // enum value plus one.
                    case 0: return CSVDataParser.Instance.GetKoreanName("GaBldgList", "GA_BLD_BASE_NAME", (int)GagitBldID + 1);
                    case 1: return LanvoTra.StringManager.Instance.GetString_KR(3900906);
                    case 2: return LanvoTra.StringManager.Instance.GetString_KR(3900907);
                    case 3: return LanvoTra.StringManager.Instance.GetString_KR(3900908);
                    case 4: return LanvoTra.StringManager.Instance.GetString_KR(3900909);
                }
            }

            return null;
        }

        string GetStr5385_TLT_GAgitPropertyInfo(GUILD_AGITBLDG GagitBldID, int index)
        {
            // Property row strings: the factory has none and always returns null, mine and forge
            // have rows 0 to 3, and every other building or row yields null.
            if (GagitBldID == GUILD_AGITBLDG.GA_BLD_FACTORY)
            {
                return null;
            }
            else if (GagitBldID == GUILD_AGITBLDG.GA_BLD_MINE)
            {
                switch (index)
                {
                    case 0: return LanvoTra.StringManager.Instance.GetString_KR(3900754);
                    case 1: return LanvoTra.StringManager.Instance.GetString_KR(3900765);
                    case 2: return LanvoTra.StringManager.Instance.GetString_KR(3900766);
                    case 3: return LanvoTra.StringManager.Instance.GetString_KR(3900767);
                }
            }
            else if (GagitBldID == GUILD_AGITBLDG.GA_BLD_FORGE)
            {
                switch (index)
                {
                    case 0: return LanvoTra.StringManager.Instance.GetString_KR(3900782);
                    case 1: return LanvoTra.StringManager.Instance.GetString_KR(3900783);
                    case 2: return LanvoTra.StringManager.Instance.GetString_KR(3900784);
                    case 3: return LanvoTra.StringManager.Instance.GetString_KR(3900785);
                }
            }

            return null;
        }

        // 작업장 아이템 분해 창  ///////////////////////////////////////////////////////////////////////////

        // UI 생성
        public void Open_5596_WIN_AgitDecompose(long slotIndex)
        {
            // The window is created with the slot index only when it is absent; otherwise the open
            // one is reused.
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5596_WIN_AgitDecompose");
            BitWindow window = FindGUIWindow(windowPath);
            if (window == null)
            {
                window = AddGUIObject(windowPath, slotIndex);
            }

            // Both buttons start disabled on each open, so nothing can be decomposed until an item
            // is dropped and OnDropUpdate_5596_GRP_DecomposeInfo re-enables the decompose button.
            window.SetEnableControl<BitButton>("5596_BTN_Decompose", false);
            window.SetEnableControl<BitButton>("5596_BTN_Select", false);

            // The workshop window is closed so only the decompose window remains.
            Delete_5513_WIN_AgitWorkshop();
        }

        // 아지트 작업 결과 요청
        public void Delete_5596_WIN_AgitDecompose(bool isRequest = false)
        {
            // With isRequest set, forge status for tab 0 is requested again after the window is
            // removed.
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5596_WIN_AgitDecompose"));
            if (isRequest)
            {
                RequestStatusGuildAgit((long)GUILD_AGITBLDG.GA_BLD_FORGE, (long)0);
            }
        }

        // 재료 : 분해 가능 아이템 리스트
        List<long> GetDecomposeMaterialItemList()
        {
            // Collects entity IDs (not item IDs) of the player's nation items whose type is
            // strengthenable, skipping the SOUL type. A missing nation gives an empty list, null
            // entries are skipped, and the order follows the nation's component list.
            List<long> retList = new List<long>();
            LanvoTra.PlayerData.Nation nation = GetPlayerInfo().GetMyNation();
            if (nation != null)
            {
                for (int i = 0, max = nation.m_ItemComponentData.Count; i < max; ++i)
                {
                    LanvoTra.PlayerData.ItemComponent itemComp = nation.m_ItemComponentData[i];
                    if (itemComp != null)
                    {
                        long itemID = 0;
                        itemComp.GetData(ItemComponent.KEY.ITEM_ID, out itemID);
                        ItemType itemType = CSItemBasicInfo.GetItemType(itemID);
                        if (CSItemBasicInfo.Instance.IsStrengthenable(itemType))
                        {
                            if (itemType == ItemType.SOUL)
                            {
                                continue;
                            }

                            long eid = itemComp.GetEID();
                            retList.Add(eid);
                        }
                    }
                }
            }

            return retList;
        }

        // 결과물 : 분해 완료된 아이템 조각 리스트
        List<long> GetDecomposePieceItemList()
        {
            // Collects entity IDs of nation items that are materials for making, in the nation's
            // order; a missing nation gives an empty list.
            List<long> retList = new List<long>();
            LanvoTra.PlayerData.Nation nation = GetPlayerInfo().GetMyNation();
            if (nation != null)
            {
                for (int i = 0, max = nation.m_ItemComponentData.Count; i < max; ++i)
                {
                    LanvoTra.PlayerData.ItemComponent itemComp = nation.m_ItemComponentData[i];
                    if (itemComp != null)
                    {
                        long itemID = 0;
                        itemComp.GetData(ItemComponent.KEY.ITEM_ID, out itemID);
                        if (CSItemBasicInfo.Instance.IsMatiralOfMakingItem(itemID))
                        {
                            long eid = itemComp.GetEID();
                            retList.Add(eid);
                        }
                    }
                }
            }

            return retList;
        }

        // 재료 목록 : 갱신
        void Update_5596_TXT_MaterialItemList(BitTextureTable table)
        {
            // Clears the table's data without deleting its cells, adds one row per material EID at
            // position i with normal sorting, and rebuilds the table with ReMakeTable.
            List<long> materialItemList = GetDecomposeMaterialItemList();
            table.InitDataWithoutDelete();
            if (materialItemList != null)
            {
                for (int i = 0; i < materialItemList.Count; ++i)
                {
                    long itemEID = materialItemList[i];
                    table.AddData(i, null, itemEID, SortingDataType.SDT_Normal, true);
                }
            }

            table.ReMakeTable();
        }

        // 결과물 목록 : 갱신
        void Update_5596_TXT_PieceItemList(BitTextureTable table)
        {
            // Same rebuild sequence as the material table; each value added is an entity ID from
            // GetDecomposePieceItemList.
            List<long> pieceItemList = GetDecomposePieceItemList();
            table.InitDataWithoutDelete();
            if (pieceItemList != null)
            {
                for (int i = 0; i < pieceItemList.Count; ++i)
                {
                    long pieceItemID = pieceItemList[i];
                    table.AddData(i, null, pieceItemID, SortingDataType.SDT_Normal, true);
                }
            }

            table.ReMakeTable();
        }

        // 재료 아이템 선택
        public void OnDropUpdate_5596_GRP_DecomposeInfo(long itemEID, BitWindow window)
        {
            // Without a window or an owned item for the EID it returns early, leaving the
            // decompose button as it was.
            if (window == null)
            {
                return;
            }

            ItemComponent item = CSPlayer.Instance.GetItemByEID(itemEID);
            if (item == null)
            {
                return;
            }

            long itemID = 0;
            item.GetData(ItemComponent.KEY.ITEM_ID, out itemID);

            // The slot group is keyed by the entity ID and the info group by the item ID read from
            // it, so both parts show the same dropped item.
            UpdateContentsGroup(window, "5596_GRP_ItemSlotInfo", window.VarKeyName, itemEID);
            UpdateContentsGroup(window, "5596_GRP_ItemInfo", window.VarKeyName, itemID);

            window.SetEnableControl<BitButton>("5596_BTN_Decompose", true);
        }

        // 작업장 아이템 제작 창  /////////////////////////////////////////////////////////////////////////////

        // UI 생성
        public void Open_5597_WIN_AgitMaking(long slotIndex)
        {
            // Creates the making window with the slot index only when it is absent, otherwise
            // reuses it.
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5597_WIN_AgitMaking");
            BitWindow window = FindGUIWindow(windowPath);
            if (window == null)
            {
                window = AddGUIObject(windowPath, slotIndex);
            }

            BitTextField searchField = window.GetControlByType<BitTextField>("5597_TXF_Search");
            if (searchField != null)
            {
            }

            // Clearing the selected material means IsMakeItme, when not checking owned items,
            // treats any required material as unmet until one is picked again.
            mMaterialItemID = 0;
            window.SetEnableControl<BitButton>("5597_BTN_SelectMaterial", false);
            
            Update_5597_BTN_Making(window, 0);

            // The workshop window is closed so only the making window remains.
            Delete_5513_WIN_AgitWorkshop();

            // Both filters are filled before the gain list, because Update_5597_TXT_GainItemList
            // reads their selected values.
            Update_5597_DDL_Filter_01(window);
            Update_5597_DDL_Filter_02(window);
            Update_5597_TXT_GainItemList(window);
        }

        // 아지트 작업 결과 요청
        public void Delete_5597_WIN_AgitMaking(bool isRequest = false)
        {
            // With isRequest set, forge status for tab 1 is requested after the window is removed.
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5597_WIN_AgitMaking"));
            if (isRequest)
            {
                RequestStatusGuildAgit((long)GUILD_AGITBLDG.GA_BLD_FORGE, (long)1);
            }          
        }

        // 아이템 생성 가능 여부
        bool IsMakeItme(long itemID, bool isCheckOwned = false)
        {
            // Returns whether the player can make itemID. It needs the nation, enough iron, and
            // each required entry from the item's ITEM_MNF_* columns. A column of 0 or less means
            // that entry is not required and its flag starts true. The loop over the nation's
            // items then sets the remaining flags.
            LanvoTra.PlayerData.Nation nation = GetPlayerInfo().GetMyNation();
            if (nation == null)
            {
                return false;
            }

            long myIronCount = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (long)PlayerInfo.KEY.IRON);
            long reqIronCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_IRON", itemID);
            if (myIronCount < reqIronCount)
            {
                return false;
            }

            long reqMaterialItemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_MATRL", itemID);
            // With isCheckOwned false the material counts only if it is the one currently selected
            // in mMaterialItemID; with true it counts if any owned item has that ID, without
            // checking its count.
            bool isReqMaterialItem = (reqMaterialItemID > 0) ? false : true;
                        
            if (!isCheckOwned)
            {
                if (!isReqMaterialItem && mMaterialItemID == reqMaterialItemID)
                {
                    isReqMaterialItem = true;
                }
            }

            // Item, stone and additional requirements each need a single component with the
            // matching ID and enough count; counts in separate components are not added, e.g. 3
            // and 4 stones in two components fail a requirement of 5.
            long reqItemID1 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ITEM_01", itemID);
            long reqItemCount1 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_COUNT_01", itemID);
            bool isReqItem1 = (reqItemID1 > 0) ? false : true;

            long reqStone = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_STONE", itemID);
            long reqStone_Count = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_COUNT", itemID);
            bool isReqStone = (reqStone > 0) ? false : true;

            long reqAdditionalItemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADD", itemID);       
            bool isReqAdditionalItem = ( reqAdditionalItemID > 0 ) ? false : true;

            long reqAdditionalItemCount = 0;
            // The additional count is read only when an additional item is required; otherwise it
            // stays 0.
            if (reqAdditionalItemID > 0)
            {
                reqAdditionalItemCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADDCOUNT", itemID);
            }

            for (int i = 0, max = nation.m_ItemComponentData.Count; i < max; ++i)
            {
                LanvoTra.PlayerData.ItemComponent itemComp = nation.m_ItemComponentData[i];
                if (itemComp != null)
                {
                    long myItemID = 0;
                    itemComp.GetData(ItemComponent.KEY.ITEM_ID, out myItemID);

                    if (isCheckOwned)
                    {
                        if (!isReqMaterialItem && myItemID == reqMaterialItemID)
                        {
                            isReqMaterialItem = true;
                        }
                    }

                    if (!isReqItem1)
                    {
                        if (myItemID == reqItemID1)
                        {
                            long count = 0;
                            itemComp.GetData(ItemComponent.KEY.ITEM_COUNT, out count);

                            if (count >= reqItemCount1)
                            {
                                isReqItem1 = true;
                            }
                        }
                    }

                    if (!isReqStone)
                    {
                        if (myItemID == reqStone)
                        {
                            long count = 0;
                            itemComp.GetData(ItemComponent.KEY.ITEM_COUNT, out count);

                            if (count >= reqStone_Count)
                            {
                                isReqStone = true;
                            }
                        }
                    }

                    if (!isReqAdditionalItem)
                    {
                        if (myItemID == reqAdditionalItemID)
                        {
                            long count = 0;
                            itemComp.GetData(ItemComponent.KEY.ITEM_COUNT, out count);

                            if (count >= reqAdditionalItemCount)
                            {
                                isReqAdditionalItem = true;
                            }
                        }
                    } 
                }
            }

            // All four flags must hold, in addition to the iron and nation checks already passed.
            if (isReqMaterialItem && isReqItem1 && isReqStone && isReqAdditionalItem)
            {
                return true;
            }

            return false;
        }
        
        // 제작 슬롯
        void Update_5597_TXT_MakingSlotList(BitTextureTable table, long itemID)
        {
            // Fills four rows with the same item ID, then rebuilds the table.
            table.InitDataWithoutDelete();
            for (int i = 0; i < 4; i++)
            {      
                table.AddData(i, null, itemID, SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
        }

        // 획득 아이템 리스트
        void Update_5597_TXT_GainItemList(BitWindow window)
        {
            // Shows the makeable items that pass the search text and the type and level filters.
            // The first item kept is marked selected and then passed to
            // OnClick_5597_TXT_GainItemList. If nothing passes, that call receives 0.
            BitTextureTable table = window.GetControlByType<BitTextureTable>("5597_TXT_GainItemList");
            if (table == null)
            {
                return;
            }

            long selectedTypeIndex = window.GetSelectedDownListValue("5597_DDL_Filter_01");  // key
            long selectedLevelIndex = window.GetSelectedDownListValue("5597_DDL_Filter_02"); // key

            // The forge building level is stored on the table as IntKeyVarName before its rows are
            // rebuilt.
            long filter = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild((long)GUILD_AGITBLDG.GA_BLD_FORGE, (long)LanvoTra.PlayerData.GuildManager.KEY.GA_BUILD_LEVEL);
            table.IntKeyVarName = filter;

            table.InitDataWithoutDelete();

            List<long> retList = null;

            BitTextField searchField = table.ParentWindow.GetControlByType<BitTextField>("5597_TXF_Search");
            string strSearch = searchField.Text;
            // A search runs only when the text is not empty and differs from the localized "all"
            // string; otherwise the full makeable list from CSV is used.
            if (strSearch.Length > 0 && strSearch != StringManager.Instance.GetString_KR(3901090))//전체
            {
                retList = CSVDataSearch.Instance.GetList_SearchName(SearchType.MAKE_ITEM, strSearch);
            }
            else
            {
                retList = CSVDataParser.Instance.ListMakeGainItem;
            }
            
            long initItemID = 0;
            if (retList != null)
            {
                int pos = 0;
                for (int i = 0, max = retList.Count; i < max; ++i)
                {
                    long itemID = retList[i];

                    // A type filter other than ALL keeps only items whose ITEM_TYPE equals the
                    // selected value.
                    if (selectedTypeIndex != (long)DisplayTypeIndex.ALL)
                    {
                        long type = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemID);
                        if (selectedTypeIndex != type)
                        {
                            continue;
                        }
                    }

                    if (selectedLevelIndex != (long)LevelIndex.ALL)
                    {
                        long levelGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemID);
                        // The lowest level group keeps every item at or below its bound. Any other
                        // selection keeps a ten-level band, e.g. selecting 30 keeps ITEM_REQ_UP_LV
                        // from 21 to 30.
                        if (selectedLevelIndex == Const_ItemFilter_FirstGroupMaxLevel)
                        {
                            if (levelGrade > selectedLevelIndex)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (levelGrade < selectedLevelIndex - 9 || selectedLevelIndex < levelGrade)
                            {
                                continue;
                            }
                        }
                    }


                    // Only items whose ITEM_MNF_OPTION is exactly 1 are listed.
                    long option = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_OPTION", itemID);
                    if (option != 1)
                    {
                        continue;
                    }

                    // pos counts only kept rows, so the first kept item is the one marked
                    // SDT_Selected and remembered for the click call.
                    if (pos == 0)
                    {
                        initItemID = itemID;
                        table.AddData(pos, null, itemID, SortingDataType.SDT_Selected, true);
                    }
                    else
                    {
                        table.AddData(pos, null, itemID, SortingDataType.SDT_Normal, true);
                    }

                    pos++;
                }
            }

            table.ReMakeTable();

            // 테이블을 다 그렸으면 처음 아이템을 선택된것처럼 함수호출
            OnClick_5597_TXT_GainItemList(initItemID);

            retList = null;
        }
        
        // 분류 드랍다운 리스트
        void Update_5597_DDL_Filter_01(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            BitDropDownList ddlControl = window.GetControlByType<BitDropDownList>("5597_DDL_Filter_01");
            if (ddlControl != null)
            {
                // Rebuilds the type filter from ALL plus five equipment types, each labelled by
                // ItemSymbolicManager.
                ddlControl.Clear();

                var retList = new List<long>();
                retList.Add((long)DisplayTypeIndex.ALL);   // 모두보기
                retList.Add((long)LanvoTra.ItemType.EQUIP_WEAPON);
                retList.Add((long)LanvoTra.ItemType.EQUIP_ARMOR);
                retList.Add((long)LanvoTra.ItemType.EQUIP_ACCESORY);
                retList.Add((long)LanvoTra.ItemType.EQUIP_RIDE);
                retList.Add((long)LanvoTra.ItemType.EQUIP_PET);

                // Reversing puts ALL last, so the items are added from pet down to weapon and then
                // ALL, which is selected.
                retList.Reverse();
                for (int i = 0; i < retList.Count; ++i)
                {
                    long type = retList[i];
                    string itemTypeName = ItemSymbolicManager.Instance.GetStrItemType(type);
                    ListItem item = ddlControl.AddItem(type, itemTypeName);
                    if (type == (long)DisplayTypeIndex.ALL)
                    {
                        item.Selected = true;
                    }
                }

                // The list is left closed after rebuilding.
                ddlControl.DropDown = false;
            }
        }

        // 레벨 드랍다운 리스트
        void Update_5597_DDL_Filter_02(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            // Builds the level filter from the required levels of all makeable items. Each level
            // is rounded up to a multiple of ten and raised to at least the first group's bound.
            // Duplicates are dropped, and ALL is appended last and selected.
            BitDropDownList ddlControl = window.GetControlByType<BitDropDownList>("5597_DDL_Filter_02");
            if (ddlControl != null)
            {
                var systemLevelList = new List<long>();
                List<long> itemOptionList = CSVDataParser.Instance.ListMakeGainItem;
                if (itemOptionList != null)
                {
                    for (int i = 0, max = itemOptionList.Count; i < max; ++i)
                    {
                        long reqUpLevelIndex = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemOptionList[i]);
                        // Rounds up to the next multiple of ten: 23 becomes 32 - 2 = 30, while 30
                        // stays 39 - 9 = 30.
                        reqUpLevelIndex = reqUpLevelIndex + 9 - ((reqUpLevelIndex + 9) % 10);
                        reqUpLevelIndex = System.Math.Max(Const_ItemFilter_FirstGroupMaxLevel, reqUpLevelIndex);
                        if (!systemLevelList.Contains(reqUpLevelIndex) && reqUpLevelIndex % 10 == 0)
                        {
                            systemLevelList.Add(reqUpLevelIndex);
                        }
                    }
                }

                // The list is reversed, not sorted, so entries appear in reverse order of first
                // appearance in the makeable list.
                systemLevelList.Reverse();
                ddlControl.Clear();
                for (int i = 0; i < systemLevelList.Count; ++i)
                {
                    long level = systemLevelList[i];
                    // The first group is labelled from 1 to its bound; others span ten levels,
                    // e.g. 30 shows "21 ~ 30", matching the band used in
                    // Update_5597_TXT_GainItemList.
                    if (level == Const_ItemFilter_FirstGroupMaxLevel)
                    {
                        ddlControl.AddItem(level, "1 ~ " + level.ToString());
                    }
                    else
                    {
                        ddlControl.AddItem(level, (level - 9).ToString() + " ~ " + level.ToString());
                    }
                }

                // ALL is added after the level entries and selected, so the gain list starts
                // unfiltered by level.
                long actTitleType = (long)DisplayTypeIndex.ALL;
                string typeName = ItemSymbolicManager.Instance.GetStrItemType(actTitleType);
                ListItem item = ddlControl.AddItem(actTitleType, typeName);
                item.Selected = true;

                ddlControl.DropDown = false;
            }
        }
    }
}

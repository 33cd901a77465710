/*
 * Builds and refreshes the guild war screens and the main HUD menu through GUIManager's window
 * helpers. The 5580 updaters fill texture tables with applicant, participant and ranking IDs from
 * GuildManager and write "(current/max)" count labels. The role and apply-state helpers map each
 * member's stored 0–2 data values to enums, and the role dropdown and change request both use
 * them. The guild war start banners are only created while the player is in the
 * GUILD_CAPTURE_THE_WALL_WAR special state. CheckHUDMenuTxt and UpdateHUD enable and refresh HUD
 * windows from the "HUDMenu" CSV table, building levels, map state and server type.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region 6000 CSGWar & Main Fuctions...
        /// <summary>
        /// Rebuilds the applicant table for the local player's guild and writes
        /// "(subscribed/total)" into the count label; does nothing if the table has no window or
        /// the player's guild is not found.
        /// </summary>
        private void Update_5580_TXT_ApplicantList(BitTextureTable table)
        {
            BitWindow window = GetWindow(table);

            if (null == window)
            {
                return;
            }

            long lMyGuildID = GuildManager.Instance.GetMyGuildID();
            Guild guild = GuildManager.Instance.FindGuild(lMyGuildID);

            if (guild != null)
            {
                long lIsCwarSubscribe = 0;
                // The global value under key 20015 decides whether the total in the label is
                // shown; the subscribed count is computed either way.
                GlobalInfo.Instance.GetData(20015L, out lIsCwarSubscribe);

                List<long> list = guild.GetCwarApplicantListList();
                table.InitDataWithoutDelete();

                int totalCount = 0;
                int subscribeCount = 0;
                // If the flag is not exactly 1, totalCount stays 0. With 5 applicants, 3 of them
                // in the subscribe state, the label reads "(3/5)" when the flag is 1 and "(3/0)"
                // otherwise.
                if (lIsCwarSubscribe == 1)
                {
                    totalCount = list.Count;
                }
                for (int i = 0; i < list.Count; i++)
                {
                    long AID = list[i];

                    // A member whose state is unknown or out of range maps to GWAR_APPLY_TYPE_END
                    // and is not counted, but still gets a row below.
                    if (GetGuildMemberWarState(AID) == GWAR_APPLY_STATE.GWAR_APPLY_STATE_SUBSCRIBE)
                    {
                        subscribeCount++;
                    }

                    // The row index is the list position and the applicant's AID is the row key,
                    // so later per-row code can read the AID back from the sort data.
                    table.AddData(i, null, AID, SortingDataType.SDT_Normal);
                }

                // InitDataWithoutDelete clears the data before the loop and ReMakeTable rebuilds
                // the rows after it; the AddData calls need to sit between the two.
                table.ReMakeTable();

                // The label is used without a null check, so the window must contain a control
                // with this exact name.
                BitLabel curCount = window.GetControlByType<BitLabel>("5580_LBL_ApplicantCountConts");
                curCount.Text = "(" + subscribeCount.ToString() + "/" + totalCount.ToString() + ")";
            }
            
        }

        /// <summary>
        /// Fills the participant table the same way as the applicant table, but every participant
        /// is listed and counted, with no state filter.
        /// </summary>
        private void Update_5580_TXT_ParticipantList(BitTextureTable table)
        {
            BitWindow window = GetWindow(table);

            if (null == window)
            {
                return;
            }

            long lMyGuildID = GuildManager.Instance.GetMyGuildID();
            Guild guild = GuildManager.Instance.FindGuild(lMyGuildID);

            if (guild != null)
            {
                List<long> list = guild.GetCWarParticipantList();

                int curCount = list.Count;
                // The maximum is fixed at 20 and is used only for the label text; nothing caps the
                // list, so 23 participants would show 23 rows and "(23/20)".
                int maxCount = 20;

                table.InitDataWithoutDelete();
                
                for (int i = 0; i < curCount; i++)
                {
                    long AID = list[i];

                    table.AddData(i, null, AID, SortingDataType.SDT_Normal);
                }

                table.ReMakeTable();

                BitLabel curCountLabel = window.GetControlByType<BitLabel>("5580_LBL_ParticipantCountConts");
                curCountLabel.Text = "(" + curCount.ToString() + "/" + maxCount.ToString() + ")";
            }
        }

        /// <summary>
        /// Lists guild IDs in ranking order. It needs no window or guild of its own, and a null
        /// list still leaves an empty, rebuilt table.
        /// </summary>
        private void Update_5580_TXT_GRankList(BitTextureTable table)
        {
            List<long> list = GuildManager.Instance.GetGWarRankList();

            table.InitDataWithoutDelete();

            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    long GuildID = list[i];

                    table.AddData(i, null, GuildID, SortingDataType.SDT_Normal);
                }
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Shows a member's current guild war role in a dropdown that is display-only, since it is
        /// always left disabled with black text.
        /// </summary>
        public void Update_5580_DDL_ParticipantClass(BitDropDownList dropdown, long memberAID)
        {
            GWAR_ROLE Role = GetGuildMemberRole(memberAID);

            dropdown.Clear();
            
            // Items are always added in the order commander, leader, common, each keyed by its
            // GWAR_ROLE value cast to long, which is the value ReQuestChangedRole compares
            // against.
            ListItem item1 = dropdown.AddItem((long)GWAR_ROLE.GWAR_ROLE_COMMANDER, GetStrGuildWarRole(GWAR_ROLE.GWAR_ROLE_COMMANDER));
            ListItem item2 = dropdown.AddItem((long)GWAR_ROLE.GWAR_ROLE_LEADER, GetStrGuildWarRole(GWAR_ROLE.GWAR_ROLE_LEADER));
            ListItem item3 = dropdown.AddItem((long)GWAR_ROLE.GWAR_ROLE_COMMON, GetStrGuildWarRole(GWAR_ROLE.GWAR_ROLE_COMMON));
            
            // GetGuildMemberRole only returns these three roles, and any other value would also
            // select the common item.
            switch (Role)
            {
                case GWAR_ROLE.GWAR_ROLE_COMMON:
                    item3.Selected = true;
                    break;
                case GWAR_ROLE.GWAR_ROLE_LEADER:
                    item2.Selected = true;
                    break;
                case GWAR_ROLE.GWAR_ROLE_COMMANDER:
                    item1.Selected = true;
                    break;
                default:
                    item3.Selected = true;
                    break;
            }

            long myDutyID = GuildManager.Instance.GetDutyID(CSPlayer.Instance.GetAID());
            
            dropdown.Style.normal.textColor = Color.black;

            dropdown.Enabled = false;
        }

        /// <summary>
        /// Reads the member's stored apply state under data key 24160: 0 maps to NONE, 1 to
        /// SUBSCRIBE and 2 to PARTICIPATE.
        /// </summary>
        public GWAR_APPLY_STATE GetGuildMemberWarState(long MemberAID)
        {
            // The member is found through their own guild ID, so the lookup works for any guild
            // GuildManager has loaded, not only the local player's.
            long lGuildID = GuildManager.Instance.GetGuildID(MemberAID);
            GuildMember memberA = GuildManager.Instance.FindGuildMember(lGuildID, MemberAID);
            if (memberA != null)
            {
                long lState;
                memberA.GetData(24160L, out lState);
                if (lState >= 0 && lState <= 2)
                {
                    switch (lState)
                    {
                        case 0:
                            return GWAR_APPLY_STATE.GWAR_APPLY_STATE_NONE;
                        case 1:
                            return GWAR_APPLY_STATE.GWAR_APPLY_STATE_SUBSCRIBE;
                        case 2:
                            return GWAR_APPLY_STATE.GWAR_APPLY_STATE_PARTICIPATE;
                        default:
                            break;
                    }
                }
                else
                {
                    // GWAR_APPLY_TYPE_END works as the "unknown" result, both for an out-of-range
                    // stored value and (below) for a member who cannot be found.
                    return GWAR_APPLY_STATE.GWAR_APPLY_TYPE_END;
                }
            }

            return GWAR_APPLY_STATE.GWAR_APPLY_TYPE_END;
        }

        /// <summary>
        /// Reads the member's stored role under data key 24161: 0 maps to COMMON, 1 to LEADER and 2
        /// to COMMANDER. A missing member or an out-of-range value falls back to COMMON rather than
        /// an error value.
        /// </summary>
        public GWAR_ROLE GetGuildMemberRole(long MemberAID)
        {
            long lGuildID = GuildManager.Instance.GetGuildID(MemberAID);
            GuildMember memberA = GuildManager.Instance.FindGuildMember(lGuildID, MemberAID);
            if (memberA != null)
            {
                long lState;
                memberA.GetData(24161L, out lState);
                if (lState >= 0 && lState <= 2)
                {
                    switch (lState)
                    {
                        case 0:
                            return GWAR_ROLE.GWAR_ROLE_COMMON;
                        case 1:
                            return GWAR_ROLE.GWAR_ROLE_LEADER;
                        case 2:
                            return GWAR_ROLE.GWAR_ROLE_COMMANDER;
                        default:
                            break;
                    }
                }
                else
                {
                    return GWAR_ROLE.GWAR_ROLE_COMMON;
                }
            }

            return GWAR_ROLE.GWAR_ROLE_COMMON;
        }

        /// <summary>
        /// Returns the localized name for a role; unknown roles get the same string as COMMON,
        /// which matches the fallback in GetGuildMemberRole.
        /// </summary>
        public string GetStrGuildWarRole(GWAR_ROLE Role)
        {
            switch (Role)
            {
                case GWAR_ROLE.GWAR_ROLE_COMMON:
                    return StringManager.Instance.GetString_KR(3900576);
                case GWAR_ROLE.GWAR_ROLE_LEADER:
                    return StringManager.Instance.GetString_KR(3900575);
                case GWAR_ROLE.GWAR_ROLE_COMMANDER:
                    return StringManager.Instance.GetString_KR(3900574);
                default:
                    return StringManager.Instance.GetString_KR(3900576);
            }
        }

        /// <summary>
        /// Reads the same key 24161 as GetGuildMemberRole and returns true only for stored values 1
        /// and 2 (leader or commander); a missing member or any other value gives false.
        /// </summary>
        public bool CheckGuildMemberRoleGenralOrMore(long MemberAID)
        {
            long lGuildID = GuildManager.Instance.GetGuildID(MemberAID);
            GuildMember memberA = GuildManager.Instance.FindGuildMember(lGuildID, MemberAID);
            if (memberA != null)
            {
                long lState;
                memberA.GetData(24161L, out lState);
                if (lState >= 0 && lState <= 2)
                {
                    switch (lState)
                    {
                        case 0:
                            return false;
                        case 1:
                            return true;
                        case 2:
                            return true;
                        default:
                            break;
                    }
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends a role-change apply request only when the requested role differs from the member's
        /// current one, so picking the current role again sends nothing.
        /// </summary>
        public void ReQuestChangedRole(long MemberAID, long Role)
        {
            // The current role is converted to its numeric enum value to match Role, which carries
            // the GWAR_ROLE value stored in the dropdown items.
            long lCurRole = (int)GetGuildMemberRole(MemberAID);

            if (lCurRole != Role)
            {
                long reqType = (long)GWAR_APPLY_TYPE.GWAR_APPLY_TYPE_CHANGE_ROLE;
                GuildManager.Instance.RequestGWarApply(reqType, MemberAID, Role);
            }
        }

        //내 길드원 리스트.
        public void Process5580_LST_MyGWarInfoList(BitGridGroup gridgroup)
        {
            // Process the entire row.
            int row = 0;
            // Every column index from 0 up to the length of GridItemColumn is visited in every
            // row; cells with no label are skipped.
            int rowSize = gridgroup.GetRowSize();
            int start = 0;
            int end = gridgroup.GridItemColumn.Length;

            long myAID = CSPlayer.Instance.GetAID();

            for (; row < rowSize; row++)
            {
                BitLabel objectLabel = null;

                for (int i = start; i < end; i++)
                {
                    objectLabel = gridgroup.GetChild(row, i);
                    if (objectLabel != null)
                    {
                        SortingData sd;
                        // The sort data always comes from column 0 of the row, so every cell in a
                        // row uses the same key, the member AID added by the table updaters.
                        gridgroup.GetSortData(row, 0, out sd);

                        // A new style is made for each cell on every pass, so settings from an
                        // earlier pass do not carry over; font, size and alignment are copied from
                        // the grid group each time.
                        objectLabel.Style = new GUIStyle();

                        // Columns 2 and 3 are always centered; all other columns use the grid
                        // group's alignment.
                        if (i == 2 || i == 3)
                            objectLabel.Style.alignment = TextAnchor.MiddleCenter;
                        else
                            objectLabel.Style.alignment = gridgroup.Style.alignment;

                        objectLabel.Style.padding.top = 2;

                        objectLabel.Style.font = gridgroup.Style.font;
                        GlobalConfig.SetFontSize(objectLabel.Style, gridgroup.Style.fontSize);

                        // The local player's own row is drawn in green and every other member's
                        // row in bright yellow.
                        if (myAID == sd.KeyValue)
                            objectLabel.Style.normal.textColor = CSColors.GreenColor;
                        else
                            objectLabel.Style.normal.textColor = CSColors.BrightYellowColor;
                    }
                }
            }
        }

        /// <summary>
        /// Colors a ranking row: the local player's guild takes the label's focused text color and
        /// other guilds take its active text color.
        /// </summary>
        public void Process5580_TXT_GRankList(BitControl c, long GuildID)
        {
            long lMyGuildID = GuildManager.Instance.GetMyGuildID();
            // The cast requires c to be a BitLabel; any other control type throws
            // InvalidCastException.
            BitLabel Label = (BitLabel)c;
            // If the player has no guild or the row has no guild ID (either value 0 or less), the
            // label style is left unchanged.
            if (lMyGuildID > 0 && GuildID > 0)
            {
                if (lMyGuildID == GuildID)
                {
                    Label.Style.normal.textColor = Label.Style.focused.textColor;
                }
                else
                {
                    Label.Style.normal.textColor = Label.Style.active.textColor;
                }
            }
        }


        /// <summary>
        /// Spawns one side banner for a guild war start. It runs only in the capture-the-wall war
        /// special state, and the horizontal part of type picks the left or right prefab.
        /// </summary>
        public void OpenGwarStart(long index, SGDirection type)
        {
            if (CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.GUILD_CAPTURE_THE_WALL_WAR)
            {
                return;
            }

            string name = null;

            SGDirection Hori = ActionBattleStartGWar.GetContainTypeReq_Horizontal(type);

            if (Hori == SGDirection.LEFT)
                name = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5166_WIN_LeftGWarStart");
            else
                name = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5167_WIN_RightGWarStart");


            // Prefab로드 하는 부분
            GameObject pre = (GameObject)ResourceMgr.Instance.Load("Prefabs/" + name, typeof(GameObject));
            // The prefab is loaded from "Prefabs/" plus the resolved GUI path; if loading or
            // instantiation fails, nothing is registered.
            if (null == pre) return;

            GameObject go = UnityEngine.Object.Instantiate(pre) as GameObject;
            if (go == null)  return;

            
            ActionBattleStartGWar gsc = (ActionBattleStartGWar)go.GetComponent(typeof(ActionBattleStartGWar));

            if (Hori == SGDirection.LEFT)
            {	
                SGDirection Stat = ActionBattleStartGWar.GetContainTypeReq_Vertical(type);
               
                // Only left-side banners get the "VS" image. Its Y position is 485 for BOTTOM, 300
                // for MIDDLE and 162 for any other vertical type.
                int appearPosY = 162;

                if (Stat == SGDirection.BOTTOM)
                {
                    appearPosY = 485;
                }
                else if (Stat == SGDirection.MIDDLE)
                {
                    appearPosY = 300;
                }
                else
                {
                }

                // The image is centered horizontally with X = (DefaultXResolution - 190) / 2; for
                // example, a 1280-wide default would give 545.
                float reqDefinedFadeTimePerTime = 0.6f;
                string strAppearImgName = UIPathInfo.Instance.GetGUIPath("Img/CompulsoryImg/UI/Battle_Start_Vs_text");
                
                // 최종 좌표에 이미지 생성
                GameObject effect = ResourceMgr.Instance.AllocImage(null, strAppearImgName, (MainScreenController.DefaultXResolution - 190) / 2, appearPosY, -10, 0, 0, false, reqDefinedFadeTimePerTime);

                if (null != effect)
                {
                    // The image first snaps to 0.4 scale, then after a 0.1 second delay eases up
                    // to scale_End over 1 second; the z scale is kept as it is.
                    float scale_End = 1.4f;

                    // VS 글씨 크기 조절
                    if (GlobalConfig.Instance.GetServerType() == ServerType.CHINA)
                    {
                        // China servers use a smaller final scale of 0.8 and also move the image
                        // to X 0 over 0.1 seconds.
                        scale_End = 0.8f;
                        LeanTween.moveX(effect, 0, 0.1f).setEase(LeanTweenType.easeOutExpo);
                    }

                    LeanTween.scale(effect, new Vector3(0.4f, 0.4f, effect.transform.localScale.z), 0).setOnComplete(() =>
                    {
                        LeanTween.scale(effect, new Vector3(scale_End, scale_End, effect.transform.localScale.z), 1).setDelay(0.1f).setEase(LeanTweenType.easeOutExpo);
                    });
                }

                // The effect can be null if the image allocation failed; it is passed to the
                // banner's Move either way.
                gsc.Move(type, effect);
            }    
            else
            {
                gsc.Move(type, null);
            }

           
            // The banner is registered under its path plus the index, so several banners from the
            // same prefab can exist at once and be found again by index.
            AddGUIObject(name + index.ToString(), go, 0L, index);
         
        }

        /// <summary>
        /// Finds a banner spawned by OpenGwarStart using the side taken from the same direction
        /// value and the index, and asks its ActionBattleStartGWar component to remove it; if no
        /// object is found, it does nothing.
        /// </summary>
        public void DeleteGWarStart(long index, SGDirection gWarStatrType)
        {
            string name = null;

            if (ActionBattleStartGWar.GetContainTypeReq_Horizontal(gWarStatrType) == SGDirection.LEFT)
                name = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5166_WIN_LeftGWarStart" + index.ToString());
            else
                name = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5167_WIN_RightGWarStart" + index.ToString());
            
            GameObject obj = FindGUIObject(name);
            
            if (null == obj)
            {
                return;
            }

            ActionBattleStartGWar asc = (ActionBattleStartGWar)obj.GetComponent(typeof(ActionBattleStartGWar));

            if (null != asc)
                asc.DeleteGwarLeft();
        }

        /// <summary>
        /// Adds the center banner only in the capture-the-wall war state, passing the war state as
        /// the window's key value.
        /// </summary>
        public void AddCenterGWarStart(GWAR_STATE gWarState)
        {
            if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.GUILD_CAPTURE_THE_WALL_WAR)
            {
                string name = UIPathInfo.Instance.GetGUIPath(UIPathInfo.UIPath.HUD_GWAR_CENTER);
                AddGUIObject(name, 0L, (long)gWarState);
            }
        }

        public void DeleteCenterGWarStart()
        {
            // The center banner is deleted with no delay.
            string name = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5165_WIN_CenterGWarStart");
            DeleteGUIObject(name, 0.0f);
        }

        public void Open_CurGWarState()
        {
            // The waiting-match window is added only when it is not already open, so repeated
            // calls do not stack copies.
            string name = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5170_WIN_GWarWaitingMatch");
            BitWindow window = FindGUIWindow(name);
            if (null == window)
            {
                AddGUIObject(name, 0L, 0L);
            }
        }

        /// <summary>
        /// Removes the waiting-match window with no delay.
        /// </summary>
        public void Delete_CurGwarState()
        {
            string name = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5170_WIN_GWarWaitingMatch");
            DeleteGUIObject(name, 0.0f); 
        }

        /////Menu Setting.

        public List<string> SmartMainMenuHUDUIList { get { return _smartMainMenuHUDUIList; } }
        /// <summary>
        /// These getters return the backing list objects themselves, so callers such as
        /// SetSmartMainMenuHUDList change the shared lists in place.
        /// </summary>
        public List<string> SmartCoolMenuHUDUIList { get { return _smartCoolMenuHUDUIList; } }
        public List<string> SmartBottomMenuHUDUIList { get { return _smartBottomMenuHUDUIList; } }
        
        /// <summary>
        /// Fills the smart menu lists: the main list is cleared and refilled with ten window paths
        /// in a fixed order, while the bottom list receives five button control names rather than
        /// paths.
        /// </summary>
        public void SetSmartMainMenuHUDList()
        {
            SmartMainMenuHUDUIList.Clear();
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash"));
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"));
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"));
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"));
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub"));
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5298_WIN_Rank"));
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"));
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"));
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"));
            SmartMainMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild"));

            // The bottom list is added to without a Clear, so it grows by five entries on each
            // call; the cool menu list is not touched here.
            SmartBottomMenuHUDUIList.Add("5133_BTN_GoToWar");
            SmartBottomMenuHUDUIList.Add("5133_BTN_Castle");
            SmartBottomMenuHUDUIList.Add("5133_BTN_World");
            SmartBottomMenuHUDUIList.Add("5133_BTN_Area");
            SmartBottomMenuHUDUIList.Add("5133_BTN_Farmland");
        }

        /// <summary>
        /// Refreshes the HUD for the current special state. Normal and BRANCHES states refresh
        /// every open HUD window plus the mission state, the capture-the-wall war refreshes only
        /// the reservist window, the normal jewel dungeon hands off to UIPrefabManager, and any
        /// other state does nothing.
        /// </summary>
        public void UpdateHUD()
        {
            if (GetCurSpecialState() == SPECIALSTATE.NONE || GetCurSpecialState() == SPECIALSTATE.BRANCHES)
            {
                for (int i = 0, max = HUDUIList.Count; i < max; ++i)
                {
                    // Paths in HUDUIList whose window is not open are skipped; each open window is
                    // refreshed with its own key name and key value.
                    BitWindow win = FindGUIWindow(HUDUIList[i]);

                    if (null != win)
                    {
                        UpdateContents(win, win.VarKeyName, win.VarkeyValue);

                    }
                }

                Update_5133_GRP_MissionState();
            }
            else if (GetCurSpecialState() == SPECIALSTATE.GUILD_CAPTURE_THE_WALL_WAR)
            {
                string name = UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5533_WIN_Reservist");
                UpdateContents(name, 0L, 0L);
            }
            else if (GetCurSpecialState() == SPECIALSTATE.JEWEL_DUNGEON_NORMAL)
            {
                TSingleton<UIPrefabManager>.Instance.UpdateHUD();
            }
        }

        /// <summary>
        /// Refreshes a single named button inside a HUD window; a null window is ignored.
        /// </summary>
        void HUD_EnableUpdate(BitWindow window, string BtnName)
        {
            if (null != window)
            {
                BitButton BtnWin = window.GetControlByType<BitButton>(BtnName);
                UpdateContentsControl(BtnWin, null, 0L, 0L);
            }

        }


        /// <summary>
        /// Walks every row of the "HUDMenu" CSV table and enables the matching HUD window when its
        /// building level, use flag and map state allow it. Windows are only ever switched on or
        /// deleted here, never set back to disabled, so anything that should hide must be handled
        /// elsewhere.
        /// </summary>
        public void CheckHUDMenuTxt()
        {
            _isEnable_HUD = true;

            bool IsShareGuildMyServer = false;

            // A server whose role is ShareGameServerType later has the five bottom navigation
            // buttons disabled and the main menu button hidden on every matched window.
            long MyServerId = GlobalConfig.Instance.CurGameServerID;
            LanvoTra.CSGlobalGameServerInfo.GameServerData myServerInfo = LanvoTra.CSGlobalGameServerInfo.Instance.FindServerData(MyServerId);
            if (myServerInfo != null)
            {
                if (myServerInfo.ServerType == LanvoTra.CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType)
                    IsShareGuildMyServer = true;
            }
            // The three building levels are read once before the loop, and each CSV row is
            // compared against the one its building ID names.
            long mainID = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
            long trainingID = CSPlayer.Instance.GetBuildingLV(GlobalVar.TrainingBuildingID);
            long storeID = CSPlayer.Instance.GetBuildingLV(GlobalVar.StoreBuildingID);

            CSVStream Stream = CSVDataParser.Instance.GetCSVTable("HUDMenu");
            List<string> keyList = Stream.GetKeyList();

            for (int i = 0, max = keyList.Count; i < max; ++i)
            {
                string key = keyList[i];

                // HUDMENU_USE must be exactly 1 and the player's building level must be at least
                // HUDMENU_BUILDING_LV. For example, a row requiring main building level 5 does
                // nothing while the main building is level 4.
                long buildingID = Stream.GetIntData(key, "HUDMENU_BUILDING_ID");
                long nUsed = Stream.GetIntData(key, "HUDMENU_USE");
                long bulidingLv = Stream.GetIntData(key, "HUDMENU_BUILDING_LV");

                string name = UIPathInfo.Instance.GetGUIPath(Stream.GetStringData(key, "HUDMENU_PRFABNAME"));
                // Rows whose window is not currently open are skipped entirely, including the
                // shared-server button changes below.
                BitWindow win = FindGUIWindow(name);

                if (null == win)
                    continue;

                if (buildingID == GlobalVar.MainBuildingID) // 메인 빌딩 처리.
                {
                    if (mainID >= bulidingLv && nUsed == 1)
                    {
                        if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"))
                        {
                            if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Guild_House
                                && CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Jewel_Dungeon)
                            {
                                
                                // The combination window is enabled only outside the guild house
                                // and jewel dungeon and only when player data (120, 22003) equals
                                // 1.
                                long isCombiEnable = CSPlayer.Instance.GetPlayerData(120L, 22003L);
                                
                                if (isCombiEnable == 1)
                                {
                                    win.Enabled = true;
                                    HUD_EnableUpdate(win, "5135_BTN_HUDBOTTOM_Combination");
                                }
                            }
                        }
                        else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event"))
                        {
                            // While IsPresentIng is false the event window is deleted outright;
                            // while it is true, the window is shown when player data (0, 21090) is
                            // 1, with its effect on.
                            if (GlobalInfo.Instance.IsPresentIng())
                            {
                                long isEventEnable = CSPlayer.Instance.GetPlayerData(0L, 21090L);
                                
                                if (isEventEnable == 1)
                                {
                                    win.Enabled = true;
                                    Update_5106_BOX_EvemtEffect(true);
                                }
                                else
                                {
                                    // When that player value is not 1, mobile still shows the
                                    // event window but with the effect off; on other platforms the
                                    // window is left as it was.
                                    if (GlobalConfig.Instance.IsMobile())
                                        win.Enabled = true;

                                    Update_5106_BOX_EvemtEffect(false);

                                }
                            }
                            else
                            {
                                DeleteGUIObject(win, 0.0f);
                            }
                        }
                        else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"))
                        {
                            // The PVP window is enabled only outside the guild house and the jewel
                            // dungeon.
                            if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Guild_House
                                && CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Jewel_Dungeon)
                            {
                                win.Enabled = true;
                                HUD_EnableUpdate(win, "5113_BTN_HUDBOTTOM_PVP");
                            }
                        }
                        else
                        {
                            if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"))
                            {
                                win.Enabled = true;
                                HUD_EnableUpdate(win, "5115_BTN_HUDBOTTOM_General");
                            }
                            else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild"))
                            {
                                // Guild, pub, rank, cash and trade windows stay in their current
                                // state while the map is in the Guild_Chaos state.
                                if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Guild_Chaos)
                                {

                                    win.Enabled = true;
                                    HUD_EnableUpdate(win, "5116_BTN_HUDBOTTOM_Guild");
                                }
                            }
                            else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"))
                            {
                                win.Enabled = true;
                                HUD_EnableUpdate(win, "5118_BTN_HUDBOTTOM_Reinforce");
                            }
                            else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub"))
                            {
                                if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Guild_Chaos)
                                {
                                    win.Enabled = true;
                                    HUD_EnableUpdate(win, "5138_BTN_HUDBOTTOM_Pub");
                                }
                            }
                            else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5298_WIN_Rank"))
                            {
                                if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Guild_Chaos)
                                {
                                    win.Enabled = true;
                                    HUD_EnableUpdate(win, "5298_BTN_HUDBOTTOM_Rank");
                                }
                            }
                            else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"))
                            {
                                win.Enabled = true;
                                HUD_EnableUpdate(win, "5137_BTN_HUDBOTTOM_Store");
                            }
                            else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6008_WIN_JewelDunHelp"))
                            {
                                // The jewel dungeon help window is enabled only while inside the
                                // jewel dungeon.
                                if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Jewel_Dungeon)
                                {
                                    win.Enabled = true;
                                }
                            }

                            // This chain continues the one above, so a name matched above
                            // does not reach the final else.
                            else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash"))
                            {
                                if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Guild_Chaos)
                                {
                                    win.Enabled = true;
                                    HUD_EnableUpdate(win, "5145_BTN_HUDBOTTOM_Cash");
                                }
                            }
                            else if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar"))
                            {
                                win.Enabled = true;
                                // The cool go-to-war window is always enabled, but its button
                                // works only above main building level 10: level 10 leaves it
                                // disabled, level 11 enables it.
                                if (mainID > 10)
                                {
                                    win.SetEnableControl<BitButton>("5122_BTN_CoolGoToWar",true);
                                }
                                else
                                {
                                    win.SetEnableControl<BitButton>("5122_BTN_CoolGoToWar",false);
                                }
                            }
                            else
                            {
                                // Any main-building window not named above is simply enabled; the
                                // bottom deco window then gets map-specific button handling.
                                win.Enabled = true;
                                if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"))
                                {
                                    // In Guild_Chaos the five navigation buttons stay visible but
                                    // disabled.
                                    if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_Chaos)
                                    {
                                        win.SetEnableControl<BitButton>("5133_BTN_Area", false);
                                        win.SetEnableControl<BitButton>("5133_BTN_Castle", false);
                                        win.SetEnableControl<BitButton>("5133_BTN_Farmland", false);
                                        win.SetEnableControl<BitButton>("5133_BTN_GoToWar", false);
                                        win.SetEnableControl<BitButton>("5133_BTN_World", false);

                                    }
                                    else if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Jewel_Dungeon)
                                    {
                                        // In the jewel dungeon the five navigation buttons are
                                        // both hidden and have their GameObjects deactivated.
                                        win.SetVisibleControl<BitButton>("5133_BTN_Area", false);
                                        win.SetVisibleControl<BitButton>("5133_BTN_Castle", false);
                                        win.SetVisibleControl<BitButton>("5133_BTN_Farmland", false);
                                        win.SetVisibleControl<BitButton>("5133_BTN_GoToWar", false);
                                        win.SetVisibleControl<BitButton>("5133_BTN_World", false);

                                        List<string> btn_names = new List<string>();
                                        btn_names.Add("5133_BTN_Area");
                                        btn_names.Add("5133_BTN_Castle");
                                        btn_names.Add("5133_BTN_Farmland");
                                        btn_names.Add("5133_BTN_GoToWar");
                                        btn_names.Add("5133_BTN_World");

                                        for (int c = 0; c < btn_names.Count; ++c)
                                        {
                                            BitButton btn = win.GetControlByType<BitButton>(btn_names[c]);

                                            // Names that resolve to no button are skipped.
                                            if (btn)
                                            {
                                                btn.gameObject.SetActive(false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (buildingID == GlobalVar.TrainingBuildingID) // 훈련소
                {
                    // Training-building rows have no per-window rules; meeting the level and use
                    // conditions enables the window.
                    if (trainingID >= bulidingLv && nUsed == 1)
                    {
                        win.Enabled = true;
                    }
                }
                else if (buildingID == GlobalVar.StoreBuildingID) // 상점
                {
                    if (storeID >= bulidingLv && nUsed == 1)
                    {
                        // Among store-building rows, only the trade window has a map rule (hidden
                        // from enabling in Guild_Chaos); any other store row is enabled once the
                        // level and use conditions pass.
                        if (name == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"))
                        {
                            if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Guild_Chaos)
                            {
                                win.Enabled = true;
                                HUD_EnableUpdate(win, "5114_BTN_HUDBOTTOM_Trade");
                            }
                        }
                        else
                        {
                            win.Enabled = true;
                        }
                    }
                }
                else
                {
                    // ignore this building ID
                }


                // Runs for every matched window, whichever building branch ran above and whether
                // or not its conditions passed.
                if (IsShareGuildMyServer)
                {
                    win.SetEnableControl<BitButton>("5133_BTN_Area", false);
                    win.SetEnableControl<BitButton>("5133_BTN_Castle", false);
                    win.SetEnableControl<BitButton>("5133_BTN_Farmland", false);
                    win.SetEnableControl<BitButton>("5133_BTN_GoToWar", false);
                    win.SetEnableControl<BitButton>("5133_BTN_World", false);
                    win.SetVisibleControl<BitButton>("5133_BTN_MainMenu", false);
                }

            }

            keyList = null;
            Stream = null;
        }


        /// <summary>
        /// Shows, hides and highlights the castle upgrade button depending on main building level
        /// and whether an upgrade is possible now. Desktop uses the top deco window; mobile uses a
        /// separate upgrade window and skips everything below level 6.
        /// </summary>
        public void Update_5133_GRP_UpgradeCastle()
        {
            long lv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
            string name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");

            if (GlobalConfig.Instance.IsMobile())
            {
                // 6레벨 미만일경우 off
                if (lv < 6)
                    return;

                name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_UpgradeCastle");
            }

            // Both the level-up rule and the resource check must pass before the button can be
            // shown; otherwise the else branch hides it.
            if (CSPlayer.Instance.IsCanMainBuildingLevelUP(lv) && CSPlayer.Instance.IsMainBuildingResource(lv))
            {
                BitWindow win = FindGUIWindow(name);
                // On mobile the upgrade window is deleted in Guild_Chaos, and is otherwise created
                // on demand if it is not open yet.
                if (GlobalConfig.Instance.IsMobile())
                {
                    if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_Chaos)
                    {
                        DeleteGUIObject(win, 0L);
                    }
                    else if (null == win)
                    {
                        win = AddGUIObject(name, 0L, 0L);
                    }
                }

                if (null != win)
                {
                    BitAniButton btn = (BitAniButton)win.GetControlByType<BitAniButton>("5133_BTN_UpgradeCastle");

                    if (null != btn)
                    {
                        // The button is visible for levels 6 through 139 and pulses with the
                        // tutorial highlight only at levels 6 to 9. For example, level 8 is shown
                        // and highlighted, level 12 is shown plainly, and level 140 is hidden.
                        if (lv >= 6 && lv < 140)
                        {
                            btn.Visible = true;
                            if (lv < 10)
                                HighLightControl(name, "5133_BTN_UpgradeCastle",
                                                    typeof(BitAniButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
                        }
                        else
                        {
                            btn.Visible = false;
                        }
                    }
                }
            }
            else
            {
                // When an upgrade is not available, the button in any open window is hidden and
                // its highlight is removed, so a highlight added earlier does not stay on an
                // invisible button.
                BitWindow win = FindGUIWindow(name);

                if (null != win)
                {
                    BitAniButton btn = (BitAniButton)win.GetControlByType<BitAniButton>("5133_BTN_UpgradeCastle");
                    if (null != btn)
                    {
                        btn.Visible = false;
                        BitAniButton btn_HighLigt = (BitAniButton)win.GetControlByType<BitAniButton>("5133_BTN_UpgradeCastle");
                        DeHighLightControl(btn_HighLigt);
                    }
                }
            }
        }
        #endregion 6000
    }
}

/*
 * Fills grid-group list controls with rows, reacts to mouse events on them, and drives the guild
 * window 5540_WIN_Guild. UpdateContentsGridGroup clears a group, builds one row per key through
 * MakeOneRowGridGroup, rebuilds the table, and then runs a post-processing routine chosen by the
 * group's exact name. Mouse handlers pick a list-specific action from the group name and then pass
 * control to the player's drag handling. The guild window is found through its GUI path.
 * Request_5540_WIN_Guild either closes it or asks GuildManager for data, Open creates it and
 * selects a tab, and Update_5540_WIN_Guild refreshes the chosen tab, its labels and its
 * duty-dependent buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using LanvoTra;
using LitJson;
using LanvoTra.PlayerData;



namespace MelbeTra {
    public partial class GUIManager {

        /// <summary>
        /// Sends command 227 as a variable-string packet. par1 is fixed at 0, par2 and par3 carry
        /// the caller's type and value, par4 is the GM chat maximum from GlobalVar, and the string
        /// payload is empty. The packet is tagged with the local player's AID cast to int.
        /// </summary>
        public void SendRequestChatUser(long FIN_Type, long Val) {
            long par1 = 0;
            string par5 = string.Empty;
            long AID = CSPlayer.Instance.GetAID();
            long kGM_USER_CHAT_MAX = GlobalVar.GM_USER_CHAT_MAX;

            VariableStringPacket_Parameter param = new VariableStringPacket_Parameter();
            param.commandID = 227;
            param.par1 = par1;
            param.par2 = FIN_Type;
            param.par3 = Val;
            param.par4 = kGM_USER_CHAT_MAX;
            CSGameConnector.Instance.SendCommandWithVariableUnicodeString(param,
                                                                          par5,
                                                                          VarOwnerType.DataVarValueList,
                                                                          (int)AID);
        }
        /// <summary>
        /// Only the halidom list reacts to hover. It opens the set-info tooltip unless that tooltip
        /// window already exists, so hovering again while it is open adds no second tooltip.
        /// </summary>
        private void UpdateContentsOfGridGroupOnMouseOver(BitGridGroup gridgroup, int row, int column) {
            // Matches the name exactly, while GridGroupMouseClicked matches the same list with
            // Contains.
            if (gridgroup.name == "5421_LST_HalidomList") {
                BitWindow win = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/ToolTips/5380_TLT_HalidomSetInfo"));
                if (win == null) {
                    // This path has no "GUI/" prefix and is not resolved through UIPathInfo,
                    // unlike the lookup path used just above.
                    string path = "ToolTips/5380_TLT_HalidomSetInfo";

                    SortingData data;
                    long Value = 0;
                    // If the cell has no sort data, the tooltip is opened with key value 0.
                    if(gridgroup.GetSortData(row, column, out data)) {
                        Value = data.KeyValue;
                    }

                    AddTooltip(gridgroup, path, gridgroup.VarKeyName, Value);
                }
            }
        }


        /// <summary>
        /// For GM players, the phase window is updated with the key "groupName$column" before the
        /// normal hover handling. Every player gets the hover handling.
        /// </summary>
        public void GridGroupMouseOver(BitGridGroup gridgroup, int row, int column) {
            if (CSPlayer.Instance.IsGM())
                Update_WIN_PhaseEx(gridgroup.name + "$" + column.ToString(),true);

            UpdateContentsOfGridGroupOnMouseOver(gridgroup, row, column);
        }

        /// <summary>
        /// The GM phase update on mouse-out uses the bare group name, without the "$column" suffix
        /// used on mouse-over.
        /// </summary>
        public void GridGroupMouseOut(BitGridGroup gridgroup, int row, int column) {
            if (CSPlayer.Instance.IsGM())
                Update_WIN_PhaseEx(gridgroup.name, false);

            int selectindex = gridgroup.GetFirstSelectedRow();
        }

        /// <summary>
        /// Shift-clicks on grid groups do nothing here, and neither do double-clicks (next method).
        /// </summary>
        public void GridGroupShiftClick(BitGridGroup gridgroup, int row, int column) {
        }

        public void GridGroupMouseDoubleClicked(BitGridGroup gridgroup, int row, int column) {
        }

        /// <summary>
        /// Handles a click in two stages. If the clicked cell has sort data, its row key goes to
        /// the handler picked by the group name. Afterwards, drag handling runs whether or not sort
        /// data was found.
        /// </summary>
        public void GridGroupMouseClicked(BitGridGroup gridgroup, int row, int column) {
            SortingData data;
            // The first matching branch wins. Some branches use == and others use Contains, so a
            // name such as "5523_LST_DungeonList" followed by a suffix still reaches the private
            // dungeon handler.
            if (gridgroup.GetSortData(row, column, out data)) {
                // 퀘스트창
                if (gridgroup.name == "5521_LST_MissionList") {
                    OnMissitionListClicked(data.KeyValue);
                }
                // 개인 던젼 리스트
                else if (gridgroup.name.Contains("5523_LST_DungeonList")) {
                    OnPrivateDungeonListClicked(GetWindow(gridgroup), data.KeyValue);
                }
                // 일반 던젼 리스트
                else if (gridgroup.name.Contains("5525_LST_DungeonList")) {
                    OnNormalDungeonListClicked(GetWindow(gridgroup), data.KeyValue);
                }
                else if (gridgroup.name.Contains("5421_LST_HalidomList")) {
                    OnClickHalidomSetList(GetWindow(gridgroup), data.KeyValue);
                }
                //5576
                else if (gridgroup.name == "5576_LST_GoodsRegistrationList") {

                    Update_5576_TXT_GoodsList(data.KeyValue);
                }

                else if (gridgroup.name == "5576_LST_ItemTypeList") {
                    Update_5576_TXT_ItemList(data.KeyValue);

                }

                else if (gridgroup.name == "5576_LST_CmdGradeList") {
                    Update_5576_TXT_CmdList(data.KeyValue);

                }

                // 여기서는 하는 이유는 보통 Mouse Clicked를 윈도우 핸들러에서 직접 하지만 여기서는 grid list test로
                // control의 Container에 넣었다. 그래서 거기에 맞게 마우스 핸들러 개발.

            }

            // Drag handling runs only when the player's mouse state is something other than None.
            if (CSPlayer.Instance.CurMouseState == CSPlayer.MouseState.None)
                return;

            CSPlayer.Instance.ClickedOnContainerControlForDrag(GetRootGameObject(gridgroup),
                                                               gridgroup,
                                                               row, column);
        }




        /// <summary>
        /// Re-labels the rows already in the group without changing their keys. For each row, the
        /// key is read from column 0. Each column's label is then fetched from the UI table under
        /// "name$j", tagged with "PIC#" when it is an image, and written back with UpdateData.
        /// Unlike MakeOneRowGridGroup, this method never consults SpecialControlHandler.
        /// </summary>
        public void UpdateContentsGridGroupWithoutChange(BitGridGroup gridgroup) {
            int kSortDataSize = gridgroup.GetSortDataSize();
            for (int i = 0; i < kSortDataSize; ++i) {
                SortingData data;
                // Reading the key from column 0 works because MakeOneRowGridGroup stores the same
                // row key in every cell of a row.
                gridgroup.GetSortData(i, 0, out data);
                long value = data.KeyValue;


                for (int j = 0; j < gridgroup.GridItemColumn.Length; ++j) {
                    ScriptNameType type;
                    string gridlabel = StringManager.Instance.GetStringFromUITable(gridgroup.name + "$" + j.ToString(),
                                                                                    null,
                                                                                    gridgroup.IntKeyVarName,
                                                                                    value,
                                                                                    out type, GetWindow(gridgroup));

                    // A null label is only logged in debug builds. It is still passed to
                    // UpdateData below.
                    if (gridlabel == null) {
                        if (CSUtils.IsDebug()) {
                            Debug.Log("gridlabe is null " + gridgroup.name);
                        }
                    }
                    else if (type == ScriptNameType.ImageName) {
                        //gridgroup에서 내용들을 이렇게 : 미리 넣어줬다. 이렇게 하면 스킬 리스트
                        //같은 애들도 아이콘이 다 다른경우 쉽게 처리 될것이다..
                        gridlabel = gridlabel + "PIC#";
                    }

                    gridgroup.UpdateData(i, j, gridlabel);

                    SortingData tst;
                    gridgroup.GetSortData(i, j, out tst);
                }
            }


            gridgroup.ReMakeTable(false);
        }

        /// <summary>
        /// Rebuilds the cells of the row holding KeyValue with SDT_Normal sorting and then
        /// refreshes only that row, so the rest of the table is not rebuilt.
        /// </summary>
        public void UpdateContentsOneRowGridGroup(BitGridGroup gridgroup, string prefabName, long KeyValue) {
            int row = gridgroup.GetRowByKeyValue(KeyValue);

            MakeOneRowGridGroup(gridgroup,
                gridgroup.IntKeyVarName,
                KeyValue, row,
                SortingDataType.SDT_Normal);

            gridgroup.IRefreshControlInOneRow(row);
        }

        /// <summary>
        /// Builds one row. For column j the lookup key is "groupName$j". A registered
        /// SpecialControlHandler for that key supplies the label; otherwise the UI table does. Each
        /// cell is added with the row's KeyValue, so any column can give back the row key.
        /// </summary>
        private void MakeOneRowGridGroup(BitGridGroup gridgroup,
                                    long KeyVarName,
                                    long KeyValue,
                                    int row,
                                    SortingDataType stype) {
            for (int j = 0; j < gridgroup.GridItemColumn.Length; ++j) {
                ScriptNameType type;
                string gridlabel = null;
                string name = gridgroup.name + "$" + j.ToString();
                // Columns with no special handler take their label from the UI table. The "PIC#" suffix
                // marks the cell text as an image name rather than plain text.
                if (SpecialControlHandler.ContainsKey(name)) {
                    // The handler also receives the row index and sets the label type through its
                    // out parameter.
                    gridlabel = SpecialControlHandler[name](gridgroup, KeyVarName, KeyValue, out type, row);
                    if (type == ScriptNameType.ImageName) {
                        // In this branch "PIC#" is appended without a null check on the handler's
                        // label, unlike the UI-table branch below.
                        gridlabel = gridlabel + "PIC#";
                    }
                }
                else {
                    gridlabel = StringManager.Instance.GetStringFromUITable(name, null, KeyVarName, KeyValue, out type, GetWindow(gridgroup));
                    if (gridlabel != null && type == ScriptNameType.ImageName) {
                        gridlabel = gridlabel + "PIC#";
                    }
                }
                
                gridgroup.AddData(row, j, gridlabel, KeyValue, stype, true);
            }
        }

        /// <summary>
        /// Returns SDT_Normal for every key, so every row built by UpdateContentsGridGroup gets
        /// normal sorting.
        /// </summary>
        private SortingDataType GetSortingDataType(BitGridGroup gridgroup, long KeyValue) {
            return (SortingDataType.SDT_Normal);
        }

        /// <summary>
        /// Replaces all rows with one row per key. For example, keyList {101, 205, 330} becomes
        /// rows 0, 1 and 2, built with those keys in that order. A null keyList clears the group
        /// instead.
        /// </summary>
        public void UpdateContentsGridGroup(BitGridGroup gridgroup, long KeyVarName, long OriginalKeyValue, List<long> keyList) {
            
            // IntKeyVarName is stored first so that later calls to
            // UpdateContentsGridGroupWithoutChange and UpdateContentsOneRowGridGroup use the same
            // key variable.
            gridgroup.IntKeyVarName = KeyVarName;
            if (keyList != null) {
                // Clears only when rows exist. A non-null empty list therefore ends with an empty
                // table that is still rebuilt and post-processed.
                if (gridgroup.GetRowSize() > 0) {
                    gridgroup.ClearData();
                }

                long lastvalue = 0;
                for (int i = 0; i < keyList.Count; ++i) {
                    lastvalue = keyList[i];
                    SortingDataType stype = GetSortingDataType(gridgroup, lastvalue);

                    MakeOneRowGridGroup(gridgroup, KeyVarName, lastvalue, i, stype);
                }
                // The table is rebuilt once after all rows are added, before the post-processing
                // routines, so those routines work on the finished table.
                gridgroup.ReMakeTable(false);

                // Each check is an independent exact-name comparison, and at most one can match.
                // Several names share a routine: the three hero rank lists, the three guild rank
                // lists, and the two chart lists 5581 and 5582.
                if (gridgroup.name == "5260_LST_MaillList")             process5260_LST_MaillList(gridgroup);
                if (gridgroup.name == "5521_LST_MissionList")           Process5521_LST_MissionList(gridgroup);
                if (gridgroup.name == "5527_LST_ChartList")             Process5527_LST_ChartList(gridgroup);
                if (gridgroup.name == "5564_LST_HeroYuiRankList")       Process5564_LST_CountryRankList(gridgroup);
                if (gridgroup.name == "5564_LST_HeroChocRankList")      Process5564_LST_CountryRankList(gridgroup);
                if (gridgroup.name == "5564_LST_HeroORankList")         Process5564_LST_CountryRankList(gridgroup);
                if (gridgroup.name == "5564_LST_GuildYuiRankList")      Process5564_LST_GuildRankList(gridgroup);
                if (gridgroup.name == "5564_LST_GuildChocRankList")     Process5564_LST_GuildRankList(gridgroup);
                if (gridgroup.name == "5564_LST_GuildORankList")        Process5564_LST_GuildRankList(gridgroup);
                if (gridgroup.name == "5564_LST_MyGuildList")           Process5564_LST_MyGuildList(gridgroup);
                if (gridgroup.name == "5580_LST_MyGWarInfoList")        Process5580_LST_MyGWarInfoList(gridgroup);
                if (gridgroup.name == "5523_LST_DunRankList")        Process5523_LST_DunRankList(gridgroup);
                if (gridgroup.name == "5581_LST_ChartList")        ProcessGWarResultInfoList(gridgroup);
                if (gridgroup.name == "5582_LST_ChartList")        ProcessGWarResultInfoList(gridgroup);
                if (gridgroup.name == "6001_LST_SkillList")        Process6001_LST_SkillList(gridgroup);
                if (gridgroup.name == "6002_LST_MosList")        Process6002_LST_MosList(gridgroup);


            }
            else {
                // With a null list, the group is cleared and rebuilt with ReMakeTable(true) only
                // if it has rows. An already empty group is left untouched.
                if (gridgroup.GetRowSize() > 0) {
                    gridgroup.ClearData();
                    gridgroup.ReMakeTable(true);
                }
                if (CSUtils.IsDebug()) {
                    Debug.Log("UpdateContentsGridGroup  GetKeyList is null : " + OriginalKeyValue);
                }
            }
        }

     




        /// <summary>
        /// Returns the key selected in the member list table, or GlobalVar.ErrorValue when the
        /// guild window is not open.
        /// </summary>
        public long GetSelectedGuildInMemberListT() {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow win = FindGUIWindow(path);

            if(win != null) {
                return(win.GetSelectedKeyValueInTable("5540_TXT_MemberList"));
            }

            return GlobalVar.ErrorValue;
        }

        public void Close_5540_WIN_Guild() {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            DeleteGUIObject(path, 0.0f);
        }

        /// <summary>
        /// Works as a toggle. An open window is closed at once. Otherwise the guild data is
        /// requested, but the window is not created here.
        /// </summary>
        public void Request_5540_WIN_Guild() {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow win = FindGUIWindow(path);
            if (win != null) {
                DeleteGUIObject(win, 0.0f);
            }
            else {
                // The player's own guild info is requested only for guild members. The guild list
                // is always reset to page 1 of 1 and requested again.
                if (GuildManager.Instance.IsGuildJoin()) {
                    GuildManager.Instance.RequestGuildMyGuildInfo();
                }

                GuildManager.Instance.ResetGuildPage(1, 1);
                GuildManager.Instance.RequestGuildInfoList();                
            }

        }

        /// <summary>
        /// Creates the window without an update if it is absent, refreshing the invite button only
        /// at creation. Then it selects the tab toggle named tabName and refreshes the window for
        /// that tab.
        /// </summary>
        public void Open_5540_WIN_Guild(string tabName) {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow win = FindGUIWindow(path);

            if (win == null) {
                win = AddGUIObjectWithoutUpdate(path);

                BitButton btn = win.GetControlByType<BitButton>("5540_BTN_ApplicantInvite");
                UpdateContentsControl(btn);
            }

            // Uses the one-argument GetDutyID with the player's AID, while
            // Update_5540_GRP_Publicize passes the guild ID as well.
            long dutyID = GuildManager.Instance.GetDutyID(CSPlayer.Instance.GetAID());
            BitToggle Toggle = win.GetControlByType<BitToggle>(tabName);
            GuildViewController.Instance.SelectGuildViewMenu(Toggle);

            GuildViewController.Instance.SelectGuildViewTAB(win, dutyID);

            Update_5540_WIN_Guild(Toggle);
        }



        /// <summary>
        /// Re-renders the guild window for the currently selected tab. It does nothing when no tab
        /// toggle is current.
        /// </summary>
        public void UpdateOnReceiveGuild() {
            BitToggle curToggle = GuildViewController.Instance.GetCurToggle();
            if (curToggle == null) {
                return;
            }
            Update_5540_WIN_Guild(curToggle);
        }

        /// <summary>
        /// Finds the window from the toggle and does nothing if there is none. The description
        /// labels are cleared first, so tabs that never set them show empty text. The exp gauge and
        /// tab groups are refreshed for every toggle name, including names that match no branch.
        /// </summary>
        public void Update_5540_WIN_Guild(BitToggle tgl) {
            BitWindow win = GetWindow(tgl);

            if (win == null) {
                return;
            }


            BitLabel TitleLabel = win.GetControlByType<BitLabel>("5540_LBL_Tilte");
            BitLabel DescLabel = win.GetControlByType<BitLabel>("5540_LBL_StateDesc_01");
            BitLabel DescLabel2 = win.GetControlByType<BitLabel>("5540_LBL_StateDesc_02");
            DescLabel.Text = string.Empty;
            DescLabel2.Text = string.Empty;

            if (tgl.name == "5540_TAB_Publicize") {
                string DescString = Update_5540_GRP_Publicize(win);
                TitleLabel.Text = StringManager.Instance.GetString_KR(3900443);
                DescLabel.Text = DescString;
            }
            else if (tgl.name == "5540_TAB_Infomation") {
                string DescString = UpdateCorpsInfo(win);
                TitleLabel.Text = StringManager.Instance.GetString_KR(3900444);
                DescLabel.Text = DescString;
                DescLabel2.Text = StringManager.Instance.GetString_KR(3900910);
            }
            else if (tgl.name == "5540_TAB_Establishment") {
                UpdateEstablishment(win);
                TitleLabel.Text = StringManager.Instance.GetString_KR(3900445);
                DescLabel.Text = StringManager.Instance.GetString_KR(3900451);
            }
            else if (tgl.name == "5540_TAB_Member") {
                UpdateContentsGroup(win, "5540_GRP_MemberList");
                TitleLabel.Text = StringManager.Instance.GetString_KR(3900446);
            }
            else if (tgl.name == "5540_TAB_Applicant") {
                UpdateContentsGroup(win, "5540_GRP_ApplicantList");
                TitleLabel.Text = StringManager.Instance.GetString_KR(3900447);
            }
            else if (tgl.name == "5540_TAB_Store") {
                // The store group is filled with the player's own guild ID as its key.
                long DepotKey = GuildManager.Instance.GetMyGuildID();
                UpdateContentsGroup(win, "5540_GRP_Store", 0, DepotKey);
                TitleLabel.Text = StringManager.Instance.GetString_KR(3901082);
            }

            UpdateContentsGroup(win, "5540_GRP_ExpGauge");
            UpdateContentsGroup(win, "5540_GRP_TAB");
        }

        /// <summary>
        /// Hides all three buttons first and then shows them by state. Create and Join appear when
        /// not in a guild, and Cancel appears when the duty counts as joining. Both conditions can
        /// hold, showing all three.
        /// </summary>
        public void Update_CatalogBTNHidable(BitWindow window, long dutyID) {
            window.SetHidableControl<BitButton>("5540_BTN_PublicizeCreate", false);
            window.SetHidableControl<BitButton>("5540_BTN_PublicizeJoin", false);
            window.SetHidableControl<BitButton>("5540_BTN_PublicizeCancel", false);

            if (GuildManager.Instance.IsGuildJoin() == false) {
                window.SetHidableControl<BitButton>("5540_BTN_PublicizeCreate", true);
                window.SetHidableControl<BitButton>("5540_BTN_PublicizeJoin", true);
            }

            if (GuildManager.Instance.IsGuildJoining(dutyID)) {
                window.SetHidableControl<BitButton>("5540_BTN_PublicizeCancel", true);
            }
        }

        /// <summary>
        /// Hides or disables every info button first and then shows them by role. The Dissolution
        /// button is only enabled or disabled for the guild master and is hidden for everyone else.
        /// </summary>
        public void Update_CorpsBTNHidable(BitWindow window, long DutyID) {

            window.SetHidableControl<BitButton>("5540_BTN_InfoWithdrawal", false);
            window.SetHidableControl<BitButton>("5540_BTN_InfoCommission", false);
            window.SetHidableControl<BitButton>("5540_BTN_InfoModification", false);
            window.SetHidableControl<BitButton>("5540_BTN_InfoAnnounceRevise", false);
            window.SetHidableControl<BitButton>("5540_BTN_InfoIntroduce", false);
            window.SetEnableControl<BitButton>("5540_BTN_InfoLevelUP", false);

            if (GuildManager.Instance.IsGuildMaster(DutyID)) {
                window.SetHidableControl<BitButton>("5540_BTN_InfoCommission", true);
                
                // Auto Join Toggle
                window.SetHidableControl<BitToggle>("5540_TGL_AutoJoin", true);
                // The auto-join toggle shows whether the value stored in the guild under 24132
                // equals 1.
                Guild guildForJoinType = GuildManager.Instance.FindGuild(GuildManager.Instance.GetMyGuildID());
                if (guildForJoinType != null) {
                    long joinType = 0;
                    guildForJoinType.GetData(24132, out joinType);
                    Debug.Log($"5540_TGL_AutoJoin Update: joinType={joinType}");
                    
                    BitToggle tglAutoJoin = window.GetControlByType<BitToggle>("5540_TGL_AutoJoin");
                    if (tglAutoJoin != null) {
                        tglAutoJoin.Enabled = true;
                        // SetValueWithoutEvent sets the toggle's state when the window refreshes
                        // without going through the toggle's change event.
                        tglAutoJoin.SetValueWithoutEvent(joinType == 1);
                        Debug.Log($"5540_TGL_AutoJoin Updated: value={tglAutoJoin.Value}, enabled={tglAutoJoin.Enabled}");
                    }
                    else {
                        Debug.Log("5540_TGL_AutoJoin is NULL");
                    }
                }
                else {
                    Debug.Log("5540_TGL_AutoJoin guildForJoinType is NULL");
                }
                
                window.SetHidableControl<BitButton>("5540_BTN_InfoModification", true);
                // When IsMobage is set, the announce and introduce groups are hidden instead of
                // showing their buttons.
                if (!GlobalConfig.Instance.IsMobage) {
                    window.SetHidableControl<BitButton>("5540_BTN_InfoAnnounceRevise", true);
                    window.SetHidableControl<BitButton>("5540_BTN_InfoIntroduce", true);
                }
                else {
                    window.SetHidableControl<BitGroup>("5540_GRP_InfomationAnnounce", false);
                    window.SetHidableControl<BitGroup>("5540_GRP_InfomationIntroduce", false);
                }

                Guild stGuild = GuildManager.Instance.FindGuild(GuildManager.Instance.GetMyGuildID());
                // Dissolution is enabled only when the master is the guild's single member.
                if (stGuild.GuildMemberCount == 1) {
                    window.SetEnableControl<BitButton>("5540_BTN_InfoDissolution", true);
                }
                else {
                    window.SetEnableControl<BitButton>("5540_BTN_InfoDissolution", false);
                }

                // Level-up stays disabled from the reset above unless the guild reports it can
                // level up.
                if (stGuild.IsCanLevelUp()) {
                    window.SetEnableControl<BitButton>("5540_BTN_InfoLevelUP", true);
                }
            }
            else {
                window.SetHidableControl<BitButton>("5540_BTN_InfoDissolution", false);
                window.SetHidableControl<BitButton>("5540_BTN_InfoWithdrawal", true);
                window.SetHidableControl<BitToggle>("5540_TGL_AutoJoin", false);
            }
        }

        /// <summary>
        /// Hides the member buttons and disables the duty list, then shows them by selection and
        /// role. Selecting yourself shows Introduce and selecting someone else shows Mail. The
        /// master also gets Mail-all, Banishment for others, and the duty list for anyone except
        /// the guild master. Whisper appears only for other players whose value under 21074 equals
        /// 1. Most of these are suppressed when IsMobage is set.
        /// </summary>
        public void Update_MemberBTNHidable(BitWindow window, long memberAID, long DutyID) {
            window.SetHidableControl<BitButton>("5540_BTN_MemberIntrod", false);
            window.SetHidableControl<BitButton>("5540_BTN_MemberMail", false);
            window.SetHidableControl<BitButton>("5540_BTN_MemberAddFriend", false);
            window.SetHidableControl<BitButton>("5540_BTN_MemberAllSendMail", false);
            window.SetHidableControl<BitButton>("5540_BTN_MemberWhisper", false);
            window.SetHidableControl<BitButton>("5540_BTN_MemberBanishment", false);
            window.SetEnableControl<BitGroup>("5540_GRP_DutyList", false);

            // With IsMobage set, the command group's background is removed and the introduction
            // text label is hidden.
            if (GlobalConfig.Instance.IsMobage) {
                BitGroup memberCMD = window.GetControlByType<BitGroup>("5540_GRP_MemberCMD");
                if (memberCMD != null) memberCMD.Style.normal.background = null;
                window.SetHidableControl<BitLabel>("5540_LBL_MemberIntrodConts", false);
            }

            if (GuildManager.Instance.IsMemeberSelfSelect(memberAID)) {
                if (!GlobalConfig.Instance.IsMobage) {
                    window.SetHidableControl<BitButton>("5540_BTN_MemberIntrod", true);
                }
            }
            else {
                if (!GlobalConfig.Instance.IsMobage) {
                    window.SetHidableControl<BitButton>("5540_BTN_MemberMail", true);
                }
            }
            

            if (GuildManager.Instance.IsGuildMaster(DutyID)) {
                if (!GlobalConfig.Instance.IsMobage) {
                    window.SetHidableControl<BitButton>("5540_BTN_MemberAllSendMail", true);
                }

                if (CSPlayer.Instance.GetAID() != memberAID) {
                    window.SetHidableControl<BitButton>("5540_BTN_MemberBanishment", true);
                }
                long SelectedAID = GuildManager.Instance.GetGuildMasterAID(GuildManager.Instance.GetMyGuildID());
                // Compares with the guild master's AID, so a master cannot change the master's own
                // duty through the list.
                if (SelectedAID != memberAID) {
                    window.SetEnableControl<BitGroup>("5540_GRP_DutyList", true);
                }
            }

            if (memberAID == CSPlayer.Instance.GetAID()){
                window.SetHidableControl<BitButton>("5540_BTN_MemberWhisper", false);
            } else {
                PlayerInfoManager playerinfo = CSPlayer.Instance.GetPlayerInfo(memberAID);
                if (playerinfo != null) {
                    long temp;
                    playerinfo.GetPlayerNormalData(21074, out temp);
                    if (temp == 1 && !GlobalConfig.Instance.IsMobage) {
                        window.SetHidableControl<BitButton>("5540_BTN_MemberWhisper", true);
                    }   
                }
            }
        }

    
        /// <summary>
        /// A null window does nothing. The invite button and the applicant button group become
        /// visible only when IsGuildVisMaster holds for the duty ID.
        /// </summary>
        public void Update_ApplicantBTNHidable(BitWindow window,  long DutyID) {
            if (window != null) {
                window.SetHidableControl<BitButton>("5540_BTN_ApplicantInvite", false);

                if (GlobalConfig.Instance.IsMobage) {
                    BitGroup memberCMD = window.GetControlByType<BitGroup>("5540_GRP_ApplicantCMD");
                    if (memberCMD != null) memberCMD.Style.normal.background = null;
                    window.SetHidableControl<BitLabel>("5540_LBL_ApplicantIntrodConts", false);
                }

              


                window.SetHidableControl<BitGroup>("5540_GRP_Applicant_Button", false);

                if (GuildManager.Instance.IsGuildVisMaster(DutyID)) {
                    window.SetHidableControl<BitGroup>("5540_GRP_Applicant_Button", true);
                    window.SetHidableControl<BitButton>("5540_BTN_ApplicantInvite", true);
                }
            }
        }

        /// <summary>
        /// Fills the publicize group, sets its buttons and returns the description text. A player
        /// not in a guild gets string 3900449. A joining duty replaces it with the guild name
        /// followed by string 3900448, unless that guild is not found, in which case the earlier
        /// text is kept.
        /// </summary>
        private string Update_5540_GRP_Publicize(BitWindow window) {
            long key = GuildManager.Instance.GetMyGuildID();
            long AID = CSPlayer.Instance.GetAID();
            long dutyID = GuildManager.Instance.GetDutyID(key, AID);
            UpdateContentsGroup(window, "5540_GRP_Publicize");


            Update_CatalogBTNHidable(window, dutyID);

            string descString = string.Empty;
            if (GuildManager.Instance.IsGuildJoin() == false) {
                descString = StringManager.Instance.GetString_KR(3900449);
            }

            if (GuildManager.Instance.IsGuildJoining(dutyID)) {
                Guild guild = GuildManager.Instance.FindGuild(key);
                if (guild == null) return descString;

                descString = guild.GuildName + StringManager.Instance.GetString_KR(3900448);
            }

            return descString;
        }

        /// <summary>
        /// Fills the info group, banner and buttons for the player's guild and returns the exp
        /// text. If the GuildExp lookup for the current exp gives 5000, the result is string
        /// 3900450 followed by "5000". It returns empty when the lookup is 0 or less, or when the
        /// guild is not found.
        /// </summary>
        private string UpdateCorpsInfo(BitWindow window) {
            string returnString = string.Empty;
            long GuildID = GuildManager.Instance.GetMyGuildID();
            Guild stGuild = GuildManager.Instance.FindGuild(GuildID);
            if (stGuild != null) {
                long lFlagID;
                stGuild.GetData(24110, out lFlagID);

                UpdateContentsGroup(window, "5540_GRP_Infomation", 21017, GuildID);

                Update_5540_PIC_CorpsBanner(lFlagID, stGuild.FlagName);

                long DutyID = GuildManager.Instance.GetDutyID(GuildID, CSPlayer.Instance.GetAID());
                Update_CorpsBTNHidable(window, DutyID);

                long Exp;
                stGuild.GetData(24103, out Exp);

                // The guild's current exp value is used as the row key into the GuildExp table.
                long Max = CSVDataParser.Instance.GetCSVIntData("GuildExp", "GLDEXP_EXP", Exp);
                if (Max > 0) {
                    returnString = StringManager.Instance.GetString_KR(3900450) + Max.ToString();
                }
            }

            return returnString;
        }

        /// <summary>
        /// The attend button is only ever disabled here. Re-enabling it is left to the group update
        /// or other code.
        /// </summary>
        private void UpdateEstablishment(BitWindow window) {
            long GuildID = GuildManager.Instance.GetMyGuildID();

            UpdateContentsGroup(window, "5540_GRP_Establishment", 21017, GuildID);

            if (GuildManager.Instance.IsGuildAttendable() == false) {
                window.SetEnableControl<BitButton>("5540_BTN_EstablishAttend", false);
            }
        }

        /// <summary>
        /// Only a positive AID is shown. The button visibility uses the viewing player's duty ID,
        /// while the dropdown preselects the selected member's duty.
        /// </summary>
        private void UpdateMemberInfo(BitWindow window, long memberAID) {
            if (CSUtils.IsDebug()) {
                Debug.Log("UpdateMemberInfo memberAID = " + memberAID);
            }
            if (memberAID > 0) {
                UpdateContentsGroup(window, "5540_GRP_MemberInfo", 24152, memberAID);
                UpdateDutyList(memberAID);

                long DutyID = GuildManager.Instance.GetDutyID(CSPlayer.Instance.GetAID());
                Update_MemberBTNHidable(window, memberAID, DutyID);

            }
        }

        /// <summary>
        /// Rebuilds the duty dropdown from GetDutyList, using names from the GuildMGrade table, and
        /// preselects the member's current duty. A duty outside the list leaves nothing selected.
        /// The Mail-all button is refreshed even when the dropdown is missing.
        /// </summary>
        private void UpdateDutyList(long memberAID) {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow window = FindGUIWindow(path);

            if (window != null) {
                BitDropDownList DDL_Doption = window.GetControlByType<BitDropDownList>("5540_DDL_DutyList");
                long DutyID = GuildManager.Instance.GetDutyID(memberAID);
                List<long> list = GetDutyList();

                if (DDL_Doption != null) {
                    DDL_Doption.Clear();
                    for (int i = 0; i < list.Count; i++) {
                        long data = (long)list[i];
                        string text = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", data);

                        ListItem listItem = DDL_Doption.AddItem(data, text);
                        if (data == DutyID) {
                            listItem.Selected = true;
                        }
                    }

                   
                }
                BitButton control = window.GetControlByType<BitButton>("5540_BTN_MemberAllSendMail");
                UpdateContentsControl(control);
            }
        }

        private void UpdateApplicantInfo(BitWindow window, long memberAID) {
            if (memberAID > 0) {
                UpdateContentsGroup(window, "5540_GRP_ApplicantInfo", 24152, memberAID);
            }
        }

        /// <summary>
        /// Builds a new list on each call, in ascending order, with seven entries.
        /// </summary>
        public List<long> GetDutyList() {
            List<long> list = new List<long>();
            // The guild duties (GuildMGrade) run from 1 (recruit) to 9 (member).
            for (int i = 1; i < 10; i++) {
                // Duties 1 and 2 (the master) are never offered, so the list is 3 to 9.
                if (i != 1 && i != 2) {
                    list.Add(i);
                }
            }

            return list;
        }


        /// <summary>
        /// Loads the banner image from "Img/" plus the flag's GFG_IMG_PATH entry, stores key 24110
        /// and the flag ID on the box, and shows FlagName. It does nothing when the guild window is
        /// closed.
        /// </summary>
        public void Update_5540_PIC_CorpsBanner(long FlagID, string FlagName) {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow window = FindGUIWindow(path);

            if (window != null) {
                BitBox Image = window.GetControlByType<BitBox>("5540_BOX_InfoBanner");

                Image.SetImage(ImgFactory.LoadImage("Img/" +CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", FlagID)));
                Image.VarkeyValue = FlagID;
                Image.VarKeyName = 24110;


                BitLabel bLabel = window.GetControlByType<BitLabel>("5540_LBL_Banner");
                bLabel.Text = FlagName;


            }
        }
      

        /// <summary>
        /// Fills the publicize table from the current guild page. Entries of 0 or less are still
        /// added, but invisible, so each kept entry stays at its list index. PossibleCount counts
        /// every entry, including invisible ones, and the page arrows are refreshed afterwards.
        /// </summary>
        private void Update_5540_TXT_PublicizeList(BitTextureTable table) {
            List<long> list = GuildManager.Instance.GetCurGuildPageList();

            table.InitDataWithoutDelete();
            for (int kItr = 0; kItr < list.Count; kItr++) {
                long data = list[kItr];
                bool visible = false;

                if (data > 0) {
                    visible = true;
                }
                table.AddData(kItr, null, (long)data, SortingDataType.SDT_Normal, visible);
            }
            table.PossibleCount = list.Count;
            table.ReMakeTable();

            Update_5540_PublicizeListBtn(GetWindow(table));
        }

        /// <summary>
        /// Both arrows are disabled at once and re-enabled after a 1.2 second delay only when there
        /// is a page in that direction. On page 1 of 3 only the right arrow returns; on page 3 of 3
        /// only the left one does.
        /// </summary>
        private void Update_5540_PublicizeListBtn(BitWindow window) {
            window.SetEnableControl<BitButton>("5540_BTN_PublicizeArrowLeft", false);
            window.SetEnableControl<BitButton>("5540_BTN_PublicizeArrowRight", false);

            if (GuildManager.Instance.CurGuildPage > 1) {
                window.SetDelayEnableControl<BitButton>("5540_BTN_PublicizeArrowLeft", true, 1.2f);
            }

            if (GuildManager.Instance.CurGuildPage < GuildManager.Instance.ToTalGuildPage) {
                window.SetDelayEnableControl<BitButton>("5540_BTN_PublicizeArrowRight", true, 1.2f);
            }
        }

        /// <summary>
        /// Refills the member table from the guild's member AIDs. A null list leaves the table as
        /// it was. AIDs of 0 or less are skipped, but the next member still uses its own list index
        /// as its row. After the table is built, the default selection in the member list is
        /// applied.
        /// </summary>
        private void Update_5540_TXT_MemberList(BitTextureTable table) {
            BitWindow window = GetWindow(table);

            if (window == null) {
                return;
            }



            List<long> memberAIDList = GuildManager.Instance.GetMyGuildInMemberList();
            if (memberAIDList != null) {

                if (CSUtils.IsDebug()) {
                    Debug.Log("MemberList.Count = " + memberAIDList.Count);
                }

                table.InitDataWithoutDelete();
                for (int i = 0; i < memberAIDList.Count; i++) {
                    long kValue = (long)memberAIDList[i];
                    if (kValue > 0) {
                        table.AddData(i, null, (long)kValue, SortingDataType.SDT_Normal, true);
                    }
                    

                }

                table.ReMakeTable();
            }

            if (CSUtils.IsDebug()) {
                Debug.Log("Update_5540_TXT_MemberList table.GetRowSize()   " + table.GetRowSize());
            }

            // Select First Icon
            window.GetDefaultSelectedKeyValueInTable("5540_TXT_MemberList");

        }
    }
}

/*
 * Part of the GUIManager partial class that opens, closes and refreshes individual windows. These
 * cover the exit prompt, option buttons, terms of use, server selection, the barracks draft count,
 * guild chaos user info and ranking, item packages, another player's formation view and the
 * lottery mission HUD. Several Open_ methods act as toggles: they resolve a prefab path through
 * UIPathInfo and look it up with FindGUIWindow, then create the window when it is absent or delete
 * it when present. Tables are refilled by InitDataWithoutDelete, one AddData per row, then
 * ReMakeTable. The other-player view needs a call order: Request_OtherPlayerInfo stores the
 * formation type in _curFormationType and sends the request, and OnReceive_OtherPlayerInfo later
 * reads that field to open the window.
 */
using LanvoTra;
using System;
using System.Collections.Generic;
using UnityEngine;
using MelbeTra;
using Version = System.Version;
using LanvoTra.PlayerData;
using UnityEngine.UI;

using LitJson;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Static flag shared across every GUIManager instance; it starts false.
        /// </summary>
        public static bool IsReviveMode = false;

        /// <summary>
        /// Handler shape for button clicks; it receives the BitControl that was clicked.
        /// </summary>
        private delegate void ButtonClickHandler(BitControl source);

        /// <summary>
        /// Values start at 1, and each later member takes the next integer, so BuffType_Guild is 2
        /// and BuffType_Default is 6.
        /// </summary>
        public enum BuffType
        {
            BuffType_Country = 1,
            BuffType_Guild,
            BuffType_Item,
            BuffType_Offece,
            BuffType_GWar,
            BuffType_Default,
        }

        /// <summary>
        /// Implicit values: MixPosition_Left is 0 and MixPosition_Right is 1.
        /// </summary>
        public enum CmdMixPosition
        {
            MixPosition_Left,
            MixPosition_Right,
        }

        /// <summary>
        /// Plain data holder with public fields and no behavior of its own.
        /// </summary>
        public class _MouseLeftUIInventoryInfo
        {
            public string ParentName;
            public long QuestID;
            public MLeftInventoryType type;
            public int Priority;
        }

        /// <summary>
        /// Removes the window at the resolved path without first checking whether it is open.
        /// </summary>
        public void Delete_5594_WIN_RecommendName()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5594_WIN_RecommendName");
            DeleteGUIObject(path);
        }

        /// <summary>
        /// Toggle: the first call creates the exit window, and a second call while it is still open
        /// deletes it.
        /// </summary>
        public void Open_164_WIN_EndApp()
        {
            string path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/164_WIN_EndApp");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                AddGUIObjectWithFullPath(path);
            }
            else
            {
                DeleteGUIObject(path);
            }
        }


        /// <summary>
        /// Only the two DAUM_MOBILE server types change anything here; for any other server type
        /// the buttons keep whatever state the prefab gave them. A null window is ignored.
        /// </summary>
        public void Update_ButtonsOf5148_WIN_Option(BitWindow window)
        {
            if (window == null)
                return;

            ServerType type = GlobalConfig.Instance.GetServerType();

            switch (type)
            {
                case ServerType.DAUM_MOBILE:
                case ServerType.DAUM_MOBILE_Test:
                    {
                        // 리소스 다운로드가 끝나면 가능.
                        // 로그아웃 
                        if (CSPlayer.Instance.IsBindingIDInMobile())
                        {
                            window.SetVisibleControl<BitButton>("5148_BTN_LogOut", true);
                            window.SetVisibleControl<BitButton>("5148_BTN_SignUp", false);
                            window.SetVisibleControl<BitButton>("5148_BTN_Delete", false);

                            // The enable state is recomputed on every call, so calling this again
                            // after downloads finish turns the disabled buttons back on.
                            if(!ResourceMgr.Instance.IsAllDataDownLoaded())
                            {
                                window.SetEnableControl<BitButton>("5148_BTN_LogOut", false);
                            }
                            else
                            {
                                window.SetEnableControl<BitButton>("5148_BTN_LogOut", true);
                            }
                        }
                        else
                        {
                            window.SetVisibleControl<BitButton>("5148_BTN_LogOut", false);
                            window.SetVisibleControl<BitButton>("5148_BTN_SignUp", true);
                            window.SetVisibleControl<BitButton>("5148_BTN_Delete", true);

                            // Sign-up and delete stay visible but unclickable until
                            // IsAllDataDownLoaded returns true.
                            if (!ResourceMgr.Instance.IsAllDataDownLoaded())
                            {
                                window.SetEnableControl<BitButton>("5148_BTN_SignUp", false);
                                window.SetEnableControl<BitButton>("5148_BTN_Delete", false);
                            }
                            else
                            {
                                window.SetEnableControl<BitButton>("5148_BTN_SignUp", true);
                                window.SetEnableControl<BitButton>("5148_BTN_Delete", true);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Toggle for the terms window; a newly created window always starts on description group
        /// 1.
        /// </summary>
        public void Open_5181_WIN_TermsOfUse()
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("Open_5181_WIN_TermsOfUse");
            }

            string path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5181_WIN_TermsOfUse");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                // The window is created first, so the group update below has a non-null window to
                // work on.
                window = AddGUIObjectWithFullPath(path);
                UpdateView_5181_GRP_Desc(window, 1);
            }
            else
            {
                DeleteGUIObject(window);
            }
        }

        /// <summary>
        /// Before the terms window is removed by the name of the given GameObject, an open
        /// server-list window is enabled again, but its confirm button is left disabled.
        /// </summary>
        public void Delete_5181_WIN_TermsOfUse(GameObject go)
        {
            string path;
            path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5150_WIN_GServer_List");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                window.Enabled = true;
                window.SetEnableControl<BitButton>("5150_BTN_Confirm", false);
            }

            DeleteGUIObject(go.name);
        }

        /// <summary>
        /// groupNum 1 shows group 01 and updates the title with index 1. Any other value shows
        /// group 02 and updates the title with index 2; inside that group, 2 shows TXO_Desc_02 and
        /// any other value, for example 3, shows TXO_Desc_03.
        /// </summary>
        public void UpdateView_5181_GRP_Desc(BitWindow window, long groupNum)
        {
            if (window == null)
                return;

            BitLabel bitlabel = window.GetControlByType<BitLabel>("5181_LBL_Title");
            // Without the title label the method returns before any group is switched, so the
            // window is left as it was.
            if (bitlabel == null)
                return;

            if (groupNum == 1)
            {
                window.SetHidableControl<BitGroup>("5181_GRP_Desc_01", true);
                window.SetHidableControl<BitGroup>("5181_GRP_Desc_02", false);
                UpdateContentsControl(bitlabel, null, 0, 1);


            }
            else
            {
                window.SetHidableControl<BitGroup>("5181_GRP_Desc_01", false);
                window.SetHidableControl<BitGroup>("5181_GRP_Desc_02", true);

                

                if (groupNum == 2)
                {
                    window.SetHidableControl<BitLabel>("5181_TXO_Desc_02", true);
                    window.SetHidableControl<BitLabel>("5181_TXO_Desc_03", false);
                }
                else
                {
                    window.SetHidableControl<BitLabel>("5181_TXO_Desc_03", true);
                    window.SetHidableControl<BitLabel>("5181_TXO_Desc_02", false);
                }
                
                UpdateContentsControl(bitlabel, null, 0, 2);
            }
        }

        /// <summary>
        /// Convenience overload; when the terms window is closed, FindGUIWindow yields null and the
        /// other overload returns at once.
        /// </summary>
        public void UpdateView_5181_GRP_Desc(long groupNum)
        {
            string path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5181_WIN_TermsOfUse");
            BitWindow window = FindGUIWindow(path);

            UpdateView_5181_GRP_Desc(window, groupNum);
        }



        /// <summary>
        /// A selected key above 0 counts as a chosen server. When the connect call returns false, a
        /// message is shown and "NonSelectedServer" is reserved after 1.0 seconds. With no
        /// selection (key 0 or less), the same function is reserved after 2.0 seconds and no
        /// message is shown.
        /// </summary>
        public void RequestSelectServer()
        {
            BitWindow win = FindGUIWindow(UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5150_WIN_GServer_List"));
            // Nothing happens when the server list window is not open.
            if (win == null)
                return;

            long iSelected = win.GetSelectedKeyValueInTable("5150_TXT_ServerList");
            if (iSelected > 0)
            {
                if (CSSecuritySocketPolicy.ConnectGameServer(iSelected) == false)
                {
                    MsgSystem.Instance.OnMsg("SYS_ConnectFail_CheckUpServer");

                    SGTimer.ReserveFunctions(1.0f, "NonSelectedServer", null);
                }
            }
            else
            {
                SGTimer.ReserveFunctions(2.0f, "NonSelectedServer", null);
            }
        }

        // 징병 증가 감솔
        void Update5390_LBL_FoodConsumptionNumber(BitTextField tfield)
        {
            // Resolves the window that owns the text field; a field with no window does nothing.
            BitWindow window = GetWindow(tfield);
            if (window == null)
                return;

            BitLabel bitlable = window.GetControlByType<BitLabel>("5390_LBL_ReserveforcesNumber");
            BitLabel bitlable_food = window.GetControlByType<BitLabel>("5390_LBL_FoodConsumptionNumber");

            // Example: text "120" with 300 possible troops sets the troop label to "120/300", and
            // the food label shows the food needed for 120 troops over the stored food.
            long intText = CSVStream.GetInt(tfield.Text);

            long PossibleTroops = CSPlayer.Instance.GetPossibleCallUpCount();

            long playerFood = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerObjecProperty.FoodStorage);

            bitlable.Text = intText.ToString() + "/" + PossibleTroops.ToString();
            bitlable_food.Text = CSPlayer.Instance.GetFoodOfTroops(intText).ToString() + "/" + playerFood.ToString() ;


            // With 120 of 300 typed, the Max button is highlighted; once the count equals 300, the
            // Confirm button is highlighted instead. The value 32 is passed through unchanged.
            if (intText != PossibleTroops)
            {
                OnHighLightWindowInBtn(window, "5390_BTN_Max", 32);
            }
            else
            {
                OnHighLightWindowInBtn(window, "5390_BTN_Confirm", 32);
            }
        }

        /// <summary>
        /// Toggle for the barracks window. A new window gets its draft field capped at the possible
        /// call-up count and set to "0" with the cursor at the end, then the labels are filled, so
        /// they start at 0/possible.
        /// </summary>
        public void Open_5390_WIN_Barracks()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/BarracksUI/5390_WIN_Barracks");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                window = AddGUIObject(path);
                {
                    BitTextField TextField = window.GetControlByType<BitTextField>("5390_TXF_DraftPersonnelNumber");
                    string text = "0";
                    // MaxValue is an int, so the long count is cast before it is assigned.
                    TextField.MaxValue = (int)CSPlayer.Instance.GetPossibleCallUpCount();
                    TextField.Text = text;
					TextField.MoveCursorEndLine();
                    // Called after the text is set so the labels reflect the starting value of 0.
                    Update5390_LBL_FoodConsumptionNumber(TextField);   
                }
            }
            else
            {
                DeleteGUIObject(window);
            }
        }

        /// <summary>
        /// Reads the current draft count and lets GuiUtil.GetPossibleCallUpNumber compute the new
        /// value from the arithmetic type, then writes it back with the cursor at the end. A null
        /// window is ignored.
        /// </summary>
        void Update_5390_TXF_DraftPersonnelNumber(BitWindow window, GUIUtils.ArithmeticType type)
        {
            if (window == null)
                return;


            BitTextField textField = window.GetControlByType<BitTextField>("5390_TXF_DraftPersonnelNumber");

            long curVal = CSVStream.GetInt(textField.Text);


            textField.Text = GuiUtil.GetPossibleCallUpNumber(curVal, type).ToString();
            textField.MoveCursorEndLine();


        }


        /// <summary>
        /// Opens or refreshes; this is not a toggle. A new window is created keyed by userAID,
        /// while an existing one is made visible, refilled for the new userAID and focused. The
        /// watch buttons and the protection display are then set on either path.
        /// </summary>
        public void Open_5601_WIN_GuildChaosUserInfo(long userAID)
        {
            string name = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5601_WIN_GuildChaosUserInfo");

            BitWindow window = FindGUIWindow(name);
            if (window == null)
            {
                window = AddGUIObject(name, userAID, userAID);
            }
            else
            {
                window.SetHidableControl(true);
                UpdateContents(window, userAID, userAID);
                window.SetFocus();
            }

            // For the player's own AID, both watch buttons end up hidden and the watched-list
            // search is skipped.
            bool isMyLord = userAID == CSPlayer.Instance.GetAID() ? true : false;

            bool isWatchedLord = false;
            if (isMyLord == false)
            {
                List<WatchedLordInfo> watchedLordList = CSPlayer.Instance.GetWatchedLordList();
                for (int i = 0; i < watchedLordList.Count; i++)
                {
                    // The search stops at the first match; the target is compared with userAID
                    // cast to int.
                    if (watchedLordList[i].TargetAID == (int)userAID )
                    {
                        isWatchedLord = true;
                        break;
                    }
                        
                }

            }

            // 군주 주시 등록 혹은 해제
            window.SetHidableControl<BitButton>("5601_BTN_WatchedLord_Register", ((isMyLord == false)
                && (isWatchedLord == false)));
            window.SetHidableControl<BitButton>("5601_BTN_WatchedLord_Remove", ((isMyLord == false)
                && (isWatchedLord == true)));


            // 보호 시간 표시
            long attackedTime = CSPlayer.Instance.GetPlayerInfo(userAID).GetPlayerData(userAID,
                (long)CSProtocol.PlayerData.Attackedtime);

            // If the converted attack time is still later than the current sync time, protection
            // is active: a time 10 minutes ahead gives a positive TimeSpan and starts the label
            // timer. Otherwise the protected group is hidden.
            DateTime convertTime = CSUtils.GetConvertedDateTimeFromLong(attackedTime);
            if ((convertTime - CSPlayer.Instance.GetCurSyncTime())
                .CompareTo(TimeSpan.Zero) > 0)
            {
                BitLabel BURNINLabel = window.GetControlByType<BitLabel>("5601_LBL_ProtectedTime");

                if(BURNINLabel == null)
                {
                    // This early return only skips the timer; the watch buttons have already been
                    // set above.
                    return;
                }
                SGBitLabelTimer BURNINLabelTimer = BURNINLabel.GetComponent<SGBitLabelTimer>();
                BURNINLabelTimer.StartUpdateTime();
            }
            else
            {
                window.SetHidableControl<BitGroup>("5601_GRP_Protected", false);
            }
        }

        /// <summary>
        /// Removes the area info, chaos user info, chaos rank and badge windows in one call; each
        /// is resolved by path.
        /// </summary>
        public void Delete_GuildChaosUI()
        {
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5599_WIN_GuildAreaInfo"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5601_WIN_GuildChaosUserInfo"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6015_WIN_Badge"));
        }

        public void Update_5917_WIN_HUD_GChaosRank()
        {
            // 파라미터에 아무 정보도 없을 수 있는 데이터를 넘길때는 무조건 윈도우를 체크한다.
            BitWindow window = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5917_WIN_HUD_GChaosRank"));
            if (window != null)
            {
                // The window passes back its own stored key name and value, so the rank group
                // refreshes with whatever the window was opened with.
                UpdateContentsGroup(window, "5917_GRP_Rank", window.VarKeyName, window.VarkeyValue);
            }
        }

		/// <summary>
		/// Each of the three rank buttons is visible only when GuildManager reports the current
		/// chaos guild in rank slot 0, 1 or 2. The HUD type for that check is taken from the
		/// window's VarKeyName.
		/// </summary>
		public void Update_5917_Btn(BitWindow window)
		{
            if (window == null)
                return;

			long guildID = CSLocalMapViewController.Instance.GetGuildChaosGuildID();

			window.SetVisibleControl<BitButton>("5917_BTN_Rank_01", LanvoTra.PlayerData.GuildManager.Instance.IsCurrentGChaosRank((HUDType)window.VarKeyName, guildID, 0));
			window.SetVisibleControl<BitButton>("5917_BTN_Rank_02", LanvoTra.PlayerData.GuildManager.Instance.IsCurrentGChaosRank((HUDType)window.VarKeyName, guildID, 1));
			window.SetVisibleControl<BitButton>("5917_BTN_Rank_03", LanvoTra.PlayerData.GuildManager.Instance.IsCurrentGChaosRank((HUDType)window.VarKeyName, guildID, 2));
		}

        /// <summary>
        /// The HUD rank view is always refreshed first. The window then toggles only if
        /// IsGChaosRankButton is set, and the flag is cleared before the toggle, so each time the
        /// flag is set it allows one open or one close.
        /// </summary>
        public void Open_5602_WIN_GuildChaosRank()
        {
            Update_5917_WIN_HUD_GChaosRank();

            if (GuiUtil.IsGChaosRankButton == false)
                return;
            
            GuiUtil.IsGChaosRankButton = false;

            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank");
            BitWindow window = FindGUIWindow(path);

            if (window == null)
            {
                // Created without the automatic update, so the tab, head groups and description
                // labels are filled explicitly below.
                window = AddGUIObjectWithoutUpdate(path);
                UpdateContentsGroup(window, "5602_GRP_TAB");
                UpdateContentsGroup(window, "5602_GRP_PRankHead");
                UpdateContentsGroup(window, "5602_GRP_GRankHead");
                BitLabel DescCap = window.GetControlByType<BitLabel>("5602_LBL_DescCap");
                UpdateContentsControl(DescCap);

                BitLabel RankDesc_01 = window.GetControlByType<BitLabel>("5602_LBL_RankDesc_01");
                UpdateContentsControl(RankDesc_01);

                if (RankDesc_01 != null)
                {
                    // A settle time above 0 replaces the description with month/day and HH:mm:ss
                    // plus a fixed Korean suffix. For example, a time converting to 3 March
                    // 14:05:00 gives "3/3 14:05:00", because month and day are not zero-padded.
                    long SettleTime = CSRankManager.Instance.GetSettleTime(SettleContentType.PK);

                    if (SettleTime > 0)
                    {
                        DateTime Settletime = CSUtils.GetConvertedDateTimeFromLong(SettleTime);
                        RankDesc_01.Text = Settletime.Month + "/" + Settletime.Day + " " + Settletime.ToString("HH:mm:ss") + "에 초기화 됩니다.";
                    }
                }
                
                

                BitLabel RankDesc_02 = window.GetControlByType<BitLabel>("5602_LBL_RankDesc_02");
                UpdateContentsControl(RankDesc_02);

                BitToggle TAB_01 = window.GetControlByType<BitToggle>("5602_TAB_01");
                // Selecting the first tab drives the initial content of the new window.
                GuildChaosRankViewController.Instance.SelectGuildChaosRankViewMenu(TAB_01);
            }
            else
            {
                DeleteGUIObject(window);
            }
        }

        /// <summary>
        /// The title always reflects the tab. MyRank refreshes only on _02, the log page group only
        /// for the CHAOS_USER log type (with a Refresh page request), and the watched-lord list
        /// only on _05. Both rank tables are rebuilt on every call, whatever the tab.
        /// </summary>
        public void Update_5602_WIN_GuildChaosRank(BitWindow window, GUITAB guiTab, ContentsLogType logTye)
        {
            if (window == null)
                return;

            BitLabel Title = window.GetControlByType<BitLabel>("5602_LBL_Title");
            UpdateContentsControl(Title, null, (int)guiTab);

            if (guiTab == GUITAB._02)
            {	// 내 순위
                UpdateContentsGroup(window, "5602_GRP_MyRank");
            }
            if (logTye == ContentsLogType.CHAOS_USER)
            {
                UpdateContentsGroup(window, "5602_GRP_LogPageSelect", (int)guiTab, (int)logTye);
                Update_5602_GRP_LogPageSelect(window, logTye, PageDataInven.RequestPageType.RPType_Refresh);
            }

			if (guiTab == GUITAB._05)
			{	// 주시 군주
				UpdateContentsGroup(window, "5602_GRP_WatchedLords");

				BitTextureTable watcthLordsTable = window.GetControlByType<BitTextureTable>("5602_TXT_WatchedLordList");
				Update_5602_TXT_WatchedLordList(watcthLordsTable);
			}


            //Table1
            BitTextureTable table1 = window.GetControlByType<BitTextureTable>("5602_TXT_PRankList");
            Update_5602_TXT_PRankList(table1);

            //Table2
            BitTextureTable table2 = window.GetControlByType<BitTextureTable>("5602_TXT_GRankList");
            Update_5602_TXT_GRankList(table2);
        }

        /// <summary>
        /// Each row uses the list index as its key and the ranked value as its data; ReMakeTable
        /// runs once after all rows are added, and an empty list gives an empty table.
        /// </summary>
        private void Update_5602_TXT_PRankList(BitTextureTable table)
        {
            List<long> infolist = LanvoTra.PlayerData.GuildManager.Instance.GetGuildChaosPlayerRankList();
            table.InitDataWithoutDelete();
            for (int i = 0; i < infolist.Count; i++)
                table.AddData(i, null, infolist[i]);
            table.ReMakeTable();
        }

        private void Update_5602_TXT_GRankList(BitTextureTable table)
        {
            List<long> infolist = LanvoTra.PlayerData.GuildManager.Instance.GetGuildChaosGuildRankList();
            table.InitDataWithoutDelete();
            for (int i = 0; i < infolist.Count; i++)
                table.AddData(i, null, infolist[i]);
            table.ReMakeTable();
        }

        /// <summary>
        /// Same rebuild pattern, using each watched lord's TargetAID as row data; a null table is
        /// ignored.
        /// </summary>
        public void Update_5602_TXT_WatchedLordList(BitTextureTable table)
        {
            if (table == null)
                return;

            List<WatchedLordInfo> infoList = CSPlayer.Instance.GetWatchedLordList();
            table.InitDataWithoutDelete();
            for (int i = 0; i < infoList.Count; i++)
            {
                table.AddData(i, null, infoList[i].TargetAID);
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// The table's IntKeyVarName is set to the player's own AID before the rows are added.
        /// Afterwards the list is cleared and, through ref, the caller's variable is set to null.
        /// </summary>
        private void Update_5602_TXT_ChaosLogBtn(BitTextureTable table, ref List<long> userAIDList)
        {
            table.IntKeyVarName = CSPlayer.Instance.GetAID();
            table.InitDataWithoutDelete();
            for (int i = 0, iend = userAIDList.Count; i < iend; ++i)
            {
                table.AddData(i, null, userAIDList[i]);
            }
            table.ReMakeTable();
            userAIDList.Clear();
            userAIDList = null;
        }
        /// <summary>
        /// Runs only when the log label and the button table both exist and the log label is
        /// visible. GetString_ChaosLog returns the text and fills the user AID list through ref,
        /// and the button table is built from that list.
        /// </summary>
        private void Update_5602_GRP_LogPageSelect(BitWindow window, ContentsLogType logType, PageDataInven.RequestPageType pageType)
        {
            BitLabel chaosLog = window.GetControlByType<BitLabel>("5602_LBL_ChaosLog");
            BitTextureTable chaosLogBtn = window.GetControlByType<BitTextureTable>("5602_TXT_ChaosLogBtn");
            
            if (chaosLogBtn != null && chaosLog != null && chaosLog.Visible)
            {
                List<long> userAIDList = new List<long>();

                chaosLog.Text = CSContentsLogManager.Instance.GetString_ChaosLog(logType, pageType, ref userAIDList);
                Update_5602_TXT_ChaosLogBtn(chaosLogBtn, ref userAIDList);

                int current;
                int max;
                CSContentsLogManager.Instance.GetInven_PageNumber(logType, out current, out max);

                // Previous is disabled on page 1 or lower, and Next is disabled when current
                // equals max. Page 1 of 1 disables both; page 2 of 5 enables both and shows "2 /
                // 5".
                if (current <= 1)
                {
                    window.SetEnableControl<BitButton>("5602_BTN_Before", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5602_BTN_Before", true);
                }

                if (current == max)
                {
                    window.SetEnableControl<BitButton>("5602_BTN_Next", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5602_BTN_Next", true);
                }

                BitLabel pageNumber = window.GetControlByType<BitLabel>("5602_LBL_PageNumber");
                if (pageNumber != null)
                {
                    pageNumber.Text = current.ToString() + " / " + max.ToString();
                }
            }
        }

        /// <summary>
        /// The target AID goes in var slot 17 and the option in slot 18, and both are sent before
        /// the command that follows them. option defaults to 0.
        /// </summary>
        public void RequestAttackPopularWar(long userAID, long option = 0)
        {
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17, userAID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(18, option, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)GlobalVar.CSC_THE_KING_MONSTER_ATTACK, VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// Not a toggle. The window is created only when absent, with its title, end and help
        /// controls bound to itemID. Every call refreshes all eight description groups, each paired
        /// with its own PACKAGE_ITEM_DESC kind.
        /// </summary>
        public void Open_5604_WIN_ItemPacakage(long itemID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5604_WIN_ItemPacakage");

            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                window = AddGUIObjectWithoutUpdate(path);
                UpdateContentsControl<BitLabel>(window, "5604_LBL_Title", null, itemID, itemID);
                UpdateContentsControl<BitButton>(window, "5604_BTN_End", null, itemID, itemID);
				UpdateContentsControl<BitButton>(window, "5604_BTN_Help", null, itemID, itemID);
            }

            UpdateContentsGroup(window, "5604_GRP_Desc_01", itemID, (int)PackageItemInfoType.PACKAGE_ITEM_DESC1);
            UpdateContentsGroup(window, "5604_GRP_Desc_02", itemID, (int)PackageItemInfoType.PACKAGE_ITEM_DESC2);
            UpdateContentsGroup(window, "5604_GRP_Desc_03", itemID, (int)PackageItemInfoType.PACKAGE_ITEM_DESC3);
            UpdateContentsGroup(window, "5604_GRP_Desc_04", itemID, (int)PackageItemInfoType.PACKAGE_ITEM_DESC4);
            UpdateContentsGroup(window, "5604_GRP_Desc_05", itemID, (int)PackageItemInfoType.PACKAGE_ITEM_DESC5);
            UpdateContentsGroup(window, "5604_GRP_Desc_06", itemID, (int)PackageItemInfoType.PACKAGE_ITEM_DESC6);
            UpdateContentsGroup(window, "5604_GRP_Desc_07", itemID, (int)PackageItemInfoType.PACKAGE_ITEM_DESC7);
            UpdateContentsGroup(window, "5604_GRP_Desc_08", itemID, (int)PackageItemInfoType.PACKAGE_ITEM_DESC8);
        }

        /// <summary>
        /// Creates the window if absent, then on every call fills the title from the string table
        /// and the description and link from CSNoticeManager.
        /// </summary>
        public void Open_5605_WIN_ItemPacakageLink()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5605_WIN_ItemPacakageLink");

            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                window = AddGUIObjectWithoutUpdate(path);
                UpdateContentsControl<BitButton>(window, "5605_BTN_End", null, 0, 0);
            }

            BitGroup linkGroup = window.GetControlByType<BitGroup>("5605_GRP_Link");

            BitLabel bitLablelTitle = window.GetControlByType<BitLabel>("5605_LBL_Title_01");

            BitLabel bitLabelDesc = window.GetControlByType<BitLabel>("5605_LBL_Desc_01");
            BitLabel bitLabelLink = linkGroup.GetControlByType<BitLabel>("5605_LBL_Link_01");

            string desc = null;
            string link = null;
            CSNoticeManager.Instance.GetString_Help(out desc, out link);

            bitLablelTitle.Text = LanvoTra.StringManager.Instance.GetString_KR((int)GoodsTranslateTable.GTT_StreamingPackage);
            bitLabelDesc.Text = desc;

            bitLabelLink.Text = link;

            // The link group is placed just below the description text: the label's y plus the
            // text height at the label width. A label at y 40 with text 120 high puts the group at
            // 160.
            float height = bitLabelDesc.Style.CalcHeight(
                    new GUIContent(bitLabelDesc.Text), bitLabelDesc.Size.Width) + bitLabelDesc.Position.y;

            linkGroup.ForceSetYPosition(height);

            // A link of "-" hides the whole link group; it has already been positioned either way.
            if (link == "-")
            {
                linkGroup.Visible = false;
            }
        }

                /// <summary>
                /// AddGUIObject is called without checking FindGUIWindow first. OFFENSE makes the
                /// toggle true and any other type makes it false. SetTgl fills the formation
                /// content directly, and the toggle is then set through SetValueWithoutEvent.
                /// </summary>
                public void Open_5606_WIN_UserInfo(long userAID, FormationType type)
                {
                    
                    string name = UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5606_WIN_UserInfo");
                    BitWindow window = AddGUIObject(name, userAID, userAID);
                    if (window != null)
                    {
                        window.SetFocus();
                        BitToggle tgl = window.GetControlByType<BitToggle>("5606_TGL_Fomation");
                        if (tgl != null)
                        {
                            bool tglFlag = (type == FormationType.OFFENSE) ? true : false;
                            SetTgl_5606_TGL_Fomation(window, tglFlag);
                            tgl.SetValueWithoutEvent(tglFlag);
                        }
                    }
                }
                
                        

                /// <summary>
                /// true enables the offense box, disables defense and shows the offensive
                /// formation; false does the reverse and shows the defensive formation.
                /// </summary>
                private void SetTgl_5606_TGL_Fomation(BitWindow window, bool flag)
                {
                    if (window == null)
                        return;

                    window.SetEnableControl<BitBox>("5606_BOX_Offense", flag);
                    window.SetEnableControl<BitBox>("5606_BOX_Defense", !flag);
                    if (flag)
                    {
                        Update_5606_GRP_CMD(window, FormationType.OFFENSE);
                    }
                    else
                    {
                        Update_5606_GRP_CMD(window, FormationType.DEFENSE);
                    }
                }

                /// <summary>
                /// Looks up the commander by cmdID and fills both equipment tables, then updates
                /// the equip label with cmdID.
                /// </summary>
                private void Update_5606_GRP_EquipList(BitWindow window, long cmdID)
                {
                    Commander cmd = CSPlayer.Instance.GetCommander(cmdID);

                    Update_5606_TXT_ItemList(window, cmd);
                    Update_5606_TXT_JewelList(window, cmd);

                    BitLabel label = window.GetControlByType<BitLabel>("5606_LBL_EquipCmd");
                    if (label != null)
                        UpdateContentsControl(label, null, label.VarKeyName, cmdID);
                }

				/// <summary>
				/// The user AID comes from the window's VarkeyValue, which Open_5606_WIN_UserInfo
				/// set to userAID. Passing a null commander empties the item and jewel tables, and
				/// the equip label is reset with 0, so an earlier commander's gear does not linger
				/// when the formation changes.
				/// </summary>
				private void Update_5606_GRP_CMD(BitWindow window, FormationType type)
				{
					long aid = window.VarkeyValue;
					Update_5606_TXT_CMD(window, aid, type);
					Update_5606_TXT_CMD_Support(window, aid, type);
					Update_5606_TXT_ItemList(window, null);
					Update_5606_TXT_JewelList(window, null);

					BitLabel label = window.GetControlByType<BitLabel>("5606_LBL_Fomation");
					if (label != null)
						UpdateContentsControl(label, null, aid, (int)type);

					label = null;
					label = window.GetControlByType<BitLabel>("5606_LBL_FomationName");
					if (label != null)
						UpdateContentsControl(label, null, aid, (int)type);

					// 장비 View 초기화
					label = null;
					label = window.GetControlByType<BitLabel>("5606_LBL_EquipCmd");
					if (label != null)
						UpdateContentsControl(label, null, label.VarKeyName, 0);
				}

				/// <summary>
				/// IDs of 0 or less are skipped, but the loop index is kept as the row key.
				/// Formation [5, 0, 9] therefore adds rows with keys 0 and 2. When no player info
				/// exists, the table is left untouched.
				/// </summary>
				private void Update_5606_TXT_CMD(BitWindow window, long userAID, FormationType type)
				{
					if (window == null)
						return;

					PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(userAID);
					if (playerInfo != null)
					{
						BitTextureTable table = window.GetControlByType<BitTextureTable>("5606_TXT_CMD");
						List<long> fomation = playerInfo.GetFormationCMDs(type);
						table.InitDataWithoutDelete();
						for (int i = 0, iend = fomation.Count; i < iend; ++i)
						{
							long kingdomcommanderID = fomation[i];
							if (kingdomcommanderID > 0)
							{
								table.AddData(i, null, kingdomcommanderID);
							}
						}
						table.ReMakeTable();
					}
				}

				/// <summary>
				/// Same skip-and-keep-index rule as Update_5606_TXT_CMD, applied to the support
				/// formation.
				/// </summary>
				private void Update_5606_TXT_CMD_Support(BitWindow window, long userAID, FormationType type)
				{
					if (window == null)
						return;

					PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(userAID);
					if (playerInfo != null)
					{
						BitTextureTable table = window.GetControlByType<BitTextureTable>("5606_TXT_CMD_Support");
						List<long> fomation = playerInfo.GetFormationCMD_Support(type);
						table.InitDataWithoutDelete();
						for (int i = 0, iend = fomation.Count; i < iend; ++i)
						{
							long kingdomcommanderID = fomation[i];
							if (kingdomcommanderID > 0)
							{
								table.AddData(i, null, kingdomcommanderID);
							}
						}
						table.ReMakeTable();
					}
				}

				/// <summary>
				/// The table is always cleared. With a commander, there is one row per item slot
				/// type from GuiUtil, with 0 as the EID for an empty slot; with null, the table is
				/// rebuilt empty.
				/// </summary>
				private void Update_5606_TXT_ItemList(BitWindow window, Commander commander)
				{
					if (window == null)
						return;

					BitTextureTable table = window.GetControlByType<BitTextureTable>("5606_TXT_ItemList");
					if (table == null)
						return;

					table.InitDataWithoutDelete();
					if (commander != null)
					{
						List<ItemType> itemlist = GuiUtil.GetList_CommanderEquip(GUIUtils.CommanderEquipType.Item);
						for (int i = 0, iend = itemlist.Count; i < iend; ++i)
						{
							ItemComponent item = commander.GetItemByType(itemlist[i]);
							long eid = (item == null) ? 0 : item.GetEID();
							table.AddData(i, null, eid);
						}
					}
					table.ReMakeTable();
				}

				/// <summary>
				/// Same as the item list, but for the jewel slot types.
				/// </summary>
				private void Update_5606_TXT_JewelList(BitWindow window, Commander commander)
				{
					if (window == null)
						return;

					BitTextureTable table = window.GetControlByType<BitTextureTable>("5606_TXT_JewelList");
					if (table == null)
						return;

					table.InitDataWithoutDelete();
					if (commander != null)
					{
						List<ItemType> itemlist = GuiUtil.GetList_CommanderEquip(GUIUtils.CommanderEquipType.Jewel);
						for (int i = 0, iend = itemlist.Count; i < iend; ++i)
						{
							ItemComponent item = commander.GetItemByType(itemlist[i]);
							long eid = (item == null) ? 0 : item.GetEID();
							table.AddData(i, null, eid);
						}
					}
					table.ReMakeTable();
				}
				

                /// <summary>
                /// The formation type is stored before the request is sent, because the reply
                /// handler reads it. The target AID goes in var slot 17, then the lookup command is
                /// sent.
                /// </summary>
                public void Request_OtherPlayerInfo(long userAID, FormationType type)
                {
                    _curFormationType = type;
                    long playerAID = CSPlayer.Instance.GetAID();
                    CSGameConnector.Instance.SendVarOne(17, userAID, VarOwnerType.DataVarValueList, playerAID);
                    CSGameConnector.Instance.SendCommandOne(PacketCommandID.PURPOSE_LOOKUP_PLAYER_INFO_REQ, VarOwnerType.CommandOwnerType, playerAID);
                }

                /// <summary>
                /// Uses the type stored by the latest request, so if several requests are sent
                /// before their replies, the last type applies to every reply.
                /// </summary>
                public void OnReceive_OtherPlayerInfo(long userAID)
                {
                    Open_5606_WIN_UserInfo(userAID, _curFormationType);
                }                

                /// <summary>
                /// Creates the window when absent, then always refreshes its contents.
                /// </summary>
                public void Open_5801_WIN_LotteryMission()
                {
                    string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5801_WIN_LotteryMission");

                    BitWindow window = FindGUIWindow(path);
                    if (window == null)
                    {
                        window = AddGUIObject(path, 0, 0);
                    }

                    Update_5801_WIN_LotteryMission_Contents(window);
                }

                public void Delete_5801_WIN_LotteryMission()
                {
                    string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5801_WIN_LotteryMission");
                    DeleteGUIObject(path);
                }

                /// <summary>
                /// Refreshes only an already open window and never creates one.
                /// </summary>
                public void Update_5801_WIN_LotteryMission()
                {
                    string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5801_WIN_LotteryMission");
                    BitWindow window = FindGUIWindow(path);
                    if (window != null)
                    {
                        Update_5801_WIN_LotteryMission_Contents(window);
                    }
                }

                /// <summary>
                /// Picks the rich text ID from the player's country: YUI gives 506, CHOC gives 505
                /// and O gives 507. Any other country leaves it at 0, and that value is passed to
                /// UpdateContents.
                /// </summary>
                private void Update_5801_WIN_LotteryMission_Contents(BitWindow window)
                {
                    if (window == null)
                        return;

                    PlayerInfoManager playerInfo = GetPlayerInfo();
                    long country = playerInfo.GetPlayerData(0, InfoEnum.USER_PC_COUNTRY);

                    long richTextID = 0;
                    if (country == GlobalVar.CONST_COUNTRY_YUI)
                    {
                        richTextID = 506;
                    }
                    else if (country == GlobalVar.CONST_COUNTRY_CHOC)
                    {
                        richTextID = 505;
                    }
                    else if (country == GlobalVar.CONST_COUNTRY_O)
                    {
                        richTextID = 507;
                    }

                    UpdateContents(window, 0, richTextID);
                }
    }
}

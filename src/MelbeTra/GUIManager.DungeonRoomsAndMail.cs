/*
 * Drives the dungeon and mail windows of the GUI: each Open method looks up a window path through
 * UIPathInfo, finds the window with FindGUIWindow, and either creates and configures it with
 * AddGUIObject or, for most of them, deletes it when it is already shown, so one call opens and
 * the next closes. The dungeon part sets up the private dungeon list, the combination waiting,
 * create, join, result and password windows, and colors the rank list. The mail part builds the
 * send, mailbox, receive and attach windows and fills their texture tables. The attachment lists
 * in CSMailManager are shared state between these windows: the attach window adds to them, the
 * send window shows them, and closing the send window clears them, which Open_5261_WIN_MailReceive
 * always does first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region Dungeon

        /// <summary>
        /// Deletes the dungeon mode window by its resolved path; the dungeon windows opened below
        /// call this so that mode selection does not stay on screen behind them.
        /// </summary>
        public void CloseDungeonMode()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5522_WIN_DungeonMode");
            DeleteGUIObject(windowPath);
        }

        /// <summary>
        /// Toggles the private dungeon window, and closes the dungeon mode window on both the open
        /// and the close path.
        /// </summary>
        public void OpenPrivateDungeon()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5523_WIN_PrivateDungeon");
            BitWindow privateWin = FindGUIWindow(windowPath);
            if (privateWin == null)
            {
                privateWin = AddGUIObject(windowPath, 0L,0);
                // On first creation the controller's current tab is selected, so the list shows
                // the matching content at once; the dungeon list then starts with no row selected.
                BitToggle selectTg = PrivateDunViewController.Instance.GetCurToggle(privateWin);
                PrivateDunViewController.Instance.SelectPrivateDunViewMenu(selectTg);
                privateWin.SetSelectedGridGroupDefaultKeyValue("5523_LST_DungeonList", GlobalVar.NonSelectedValue); 
            }
            else 
            {
                DeleteGUIObject(privateWin);
            }

            CloseDungeonMode(); 
        }

        /// <summary>
        /// Styles every cell of the rank list by whose row it is. The row owner is the key value of
        /// the row's column 0 sort data, and it is compared first with the player's own AID, then
        /// with guild membership. For example, a row keyed with the player's own AID turns green
        /// even when that AID is also a guild member, because the first match wins.
        /// </summary>
        private void Process5523_LST_DunRankList(BitGridGroup gridgroup)
        {
            int rowdatacount = gridgroup.GetRowSize();
            // Always 0 here, so the inner loop covers every column from the first to
            // GridItemColumn.Length - 1.
            int leftWidth = 0;
            int maxWidth = gridgroup.GridItemColumn.Length;
            long myaid = CSPlayer.Instance.GetAID();
            for (int i = 0; i < rowdatacount; i++ )
            {
                BitLabel GridLabel = null;
                for (int j = leftWidth; j < maxWidth; j++)
                {
                    // GetChild can return null for empty cells; those are skipped and keep
                    // whatever style they had.
                    GridLabel = gridgroup.GetChild(i, j);
                    if (GridLabel != null)
                    {
                        SortingData nowsortdata;
                        gridgroup.GetSortData(i, 0, out nowsortdata);
                        // A new GUIStyle per cell keeps the color and alignment changes of this
                        // cell from reaching the grid group's own style or other cells; font, size
                        // and alignment are copied back from the grid group below.
                        GridLabel.Style = new GUIStyle(); ;
                        // Column 2 is the only column that is centered; every other column takes
                        // the grid group's alignment.
                        if (2 == j)
                        {
                            GridLabel.Style.alignment = TextAnchor.MiddleCenter;
                        }
                        else
                        {
                            GridLabel.Style.alignment = gridgroup.Style.alignment;
                        }
                        GridLabel.Style.font = gridgroup.Style.font;
                        GlobalConfig.SetFontSize(GridLabel.Style, gridgroup.Style.fontSize);

                        if (myaid == nowsortdata.KeyValue)
                        {
                            GridLabel.Style.normal.textColor = CSColors.GreenColor;
                        }
                        else if (LanvoTra.PlayerData.GuildManager.Instance.CheckIsMyGuidMember(nowsortdata.KeyValue))
                        {
                            GridLabel.Style.normal.textColor = CSColors.BlueColor;
                        }
                        else
                        {
                            GridLabel.Style.normal.textColor = CSColors.BrightYellowColor;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the combination waiting room. On creation the play count label is hidden when
        /// Min_CWarWinRateBattleCount is greater than Max_CWarRankDisplayCount, and both the create
        /// and join buttons are shown or hidden by the same CheckCreateJoinRoom result.
        /// </summary>
        public void OpenCombiWaitingRoom()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5524_WIN_CombiWaitingRoom");
            BitWindow combiwin = FindGUIWindow(windowPath);
            if (combiwin == null)
            {
                combiwin = GUIManager.Instance.AddGUIObject(windowPath, 0L,0);
                if(Min_CWarWinRateBattleCount > Max_CWarRankDisplayCount)
                {
                    combiwin.SetHidableControl<BitLabel>("5524_LBL_PlayCount", false);
                }

                combiwin.SetHidableControl<BitButton>("5524_BTN_Create", CheckCreateJoinRoom());
                combiwin.SetHidableControl<BitButton>("5524_BTN_Join", CheckCreateJoinRoom());

                // The refill button state depends on player data, so it is set right after
                // creation and again in Update_Dun_LeftCount.
                Update_5524_BTN_RefillCount(combiwin);

            }
            else
            {
                DeleteGUIObject(combiwin);
            }
        }

        /// <summary>
        /// Refreshes the compensation label and the refill button of an open waiting room. Nothing
        /// happens when the window or the label is missing, so it is safe to call while the room is
        /// closed.
        /// </summary>
        public void Update_Dun_LeftCount()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5524_WIN_CombiWaitingRoom");
            BitWindow combiwin = FindGUIWindow(windowPath);
            if (combiwin != null)
            {
                BitLabel leftpointlabel = combiwin.GetControlByType<BitLabel>("5524_LBL_Compensation");
                if (leftpointlabel != null)
                {
                    UpdateContentsControl(leftpointlabel,null);
                    Update_5524_BTN_RefillCount(combiwin);
                }
            }
        }

        /// <summary>
        /// Enables the refill button only while the value read with key 21093 is below the value
        /// read with key 21195. For example, 3 against 5 enables it and 5 against 5 disables it.
        /// When no player info is available the button keeps its current state.
        /// </summary>
        public void Update_5524_BTN_RefillCount(BitWindow window)
        {
            LanvoTra.PlayerData.PlayerInfoManager playerinfo = CSPlayer.Instance.GetPlayerInfo(0L);
            if (playerinfo != null)
            {
                long maxvalue = playerinfo.GetPlayerData(0L, 21195L);
                long playValue = playerinfo.GetPlayerData(0L, 21093L);

                if (playValue >= maxvalue)
                {
                    window.SetEnableControl<BitButton>("5524_BTN_RefillCount", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5524_BTN_RefillCount", true);
                }
            }
        }

        /// <summary>
        /// Toggles the combination create room window, starting its dungeon list with no row
        /// selected.
        /// </summary>
        private void OpenCombiCreateRoom()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5525_WIN_CombiCreateRoom");
            BitWindow combicreate = FindGUIWindow(windowPath);
            if (combicreate == null)
            {
                combicreate = AddGUIObject(windowPath, 0L,0);
                combicreate.SetSelectedGridGroupDefaultKeyValue("5525_LST_DungeonList", GlobalVar.NonSelectedValue); 

                BitTextField titletext = combicreate.GetControlByType<BitTextField>("5525_TXF_SubjectConts");
                BitTextField passwordtext = combicreate.GetControlByType<BitTextField>("5525_TXF_PasswordConts");
                // On Mobage both the subject and password fields get the same input length cap; if
                // either field is missing neither is changed.
                if(titletext != null && passwordtext != null && GlobalConfig.Instance.IsMobage)
                {
                    titletext.MaxLenght = GlobalVar.CONST_MOBAGE_MAXINPUT;
                    passwordtext.MaxLenght = GlobalVar.CONST_MOBAGE_MAXINPUT;
                }
            }
            else
            {
                DeleteGUIObject(combicreate);
            }
        }

        /// <summary>
        /// Toggles the join room window, passing the channel ID as the window's key value. Only the
        /// room leader, checked against the player's own AID, sees the banish, start and multi
        /// start buttons.
        /// </summary>
        public void OpenCombiJoinRoom(long channelID)
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5526_WIN_CombiJoinRoom");
            BitWindow combijoin = FindGUIWindow(windowPath);
            if (combijoin == null)
            {
                combijoin = AddGUIObject(windowPath, 0L, channelID);
                bool isleader = CheckRoomLeader(channelID, CSPlayer.Instance.GetAID());
                combijoin.SetHidableControl<BitButton>("5526_BTN_Banishment", isleader);
                combijoin.SetHidableControl<BitButton>("5526_BTN_Start", isleader);
                combijoin.SetHidableControl<BitButton>("5526_BTN_MultiStart", isleader);
                combijoin.GetDefaultSelectedKeyValueInTable("5526_TXT_UserList");
            }
            else
            {
                DeleteGUIObject(combijoin);
            }
        }

        /// <summary>
        /// Opens the result window that matches the default dungeon type; any type other than
        /// combination or private does nothing.
        /// </summary>
        public void OpenDunResultInfo()
        {
            switch (LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType())
            {
                case LanvoTra.DUNGEON_TYPE.eDT_COMBI:
                    OpenCombiResultInfo();
                    break;
                case LanvoTra.DUNGEON_TYPE.eDT_PRIVATE:
                    OpenPrivateResultInfo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Toggles the combination result window with no key value.
        /// </summary>
        private void OpenCombiResultInfo()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5527_WIN_CombiResultInfo");
            BitWindow window = FindGUIWindow(windowPath);
            if (window == null)
            {
                AddGUIObject(windowPath, 0L, 0);
            }
            else
            {
                DeleteGUIObject(window);
            }
        }

        private void OpenPrivateResultInfo()
        {
            
        }

        /// <summary>
        /// Toggles the password window for a room, passing the channel ID as the window's key
        /// value.
        /// </summary>
        private void OpenCombiPassword(long channelID)
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5529_WIN_CombiPassword");
            BitWindow window = FindGUIWindow(windowPath);
            if (window == null)
            {
                AddGUIObject(windowPath, 0L, channelID);
            }
            else
            {
                DeleteGUIObject(window);
            }
        }

         #endregion

        #region USRE INfO and LATTER

        /// <summary>
        /// Letter button handler: closes the mailbox when it is open; otherwise it opens submenu
        /// 100 and asks the server to load the mail, without creating the mailbox window here.
        /// </summary>
        public void ButtonClicked_5133_BTN_Letter(BitControl source)
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox");
            BitWindow window = FindGUIWindow(windowPath);
            if (window != null)
            {
                DeleteGUIObject(windowPath);
            }
            else
            {
                OpenSubMenu(100);
                CSGameConnector.Instance.RequestLoadMail();
            }
        }

        #region Old 5556 Mail send Window
        /// <summary>
        /// Toggles the send window for a fresh letter. The attach button and item group are hidden
        /// by default and shown only for a GM, and the add friend button is always disabled.
        /// </summary>
        public void Open_5556_WIN_MailSend()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
            BitWindow sendwin = FindGUIWindow(windowPath);
            if (sendwin == null)
            {
                sendwin = AddGUIObject(windowPath, 0L, 0L);

                sendwin.SetHidableControl<BitLabel>("5556_LBL_IsAllSend", false);
                sendwin.SetHidableControl<BitButton>("5556_BTN_Attach", false);
                sendwin.SetHidableControl<BitGroup>("5556_GRP_AddItem", false);

                if (CSPlayer.Instance.IsGM())
                {
                    sendwin.SetHidableControl<BitButton>("5556_BTN_Attach", true);
                    sendwin.SetHidableControl<BitGroup>("5556_GRP_AddItem", true);

                    BitTextArea sendmailtext = sendwin.GetControlByType<BitTextArea>("5556_TXF_SendLatter");
                    // For a GM the letter text area is resized to a height equal to its style's
                    // top margin, making room for the attachment group that is now shown.
                    sendmailtext.ForceSetSize(sendmailtext.Size.Width, sendmailtext.Style.margin.top);

                    BitTextField silverCheckText = sendwin.GetControlByType<BitTextField>("5556_TXF_SilverCheck");
                    if (silverCheckText != null)
                    {
                        // The silver check field accepts at most 10000; the silver field below
                        // takes a much larger cap.
                        silverCheckText.MaxValue = 10000;
                    }
                    BitTextField silverText = sendwin.GetControlByType<BitTextField>("5556_TXF_Silver");
                    if (silverText != null)
                    {
                        silverText.MaxValue = 1000000000; // 10억까지 가능
                    }
                }

                sendwin.SetEnableControl<BitButton>("5556_BTN_AddFriend", false);
            }
            else
            {
                DeleteGUIObject(sendwin);
            }
        }

        /// <summary>
        /// Opens the send window addressed to ownerAID. A non-positive AID does nothing, and unlike
        /// the other Open methods an already open send window is left as it is rather than closed.
        /// </summary>
        public void ReplyLatter(long ownerAID, bool isAllsend = false)
        {
            if (ownerAID <= 0L)
            {
                return;
            }

            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
            BitWindow sendwin = FindGUIWindow(windowPath);
            if (sendwin == null)
            {
                sendwin = AddGUIObject(windowPath, 0L, 0L);

                BitTextField nametext = sendwin.GetControlByType<BitTextField>("5556_TXF_SendManContent");
                // A mass mail whose owner is the player's own AID shows a fixed string from the
                // string table instead of a player name in the recipient field.
                if (isAllsend && ownerAID == CSPlayer.Instance.GetAID())
                {
                    nametext.Text = StringManager.Instance.GetString_KR(3900620);
                }
                else
                {
                    nametext.Text = CSUsersInfo.Instance.GetPlayerName(ownerAID);
                }
                sendwin.SetHidableControl<BitLabel>("5556_LBL_IsAllSend", isAllsend);

                BitTextArea sendmailtext = sendwin.GetControlByType<BitTextArea>("5556_TXF_SendLatter");
                // Focus goes to the letter body so the reply can be typed at once.
                sendmailtext.SetFocus();
                
                sendwin.SetHidableControl<BitButton>("5556_BTN_Attach", false);
                sendwin.SetHidableControl<BitGroup>("5556_GRP_AddItem", false);

                if (CSPlayer.Instance.IsGM())
                {
                    sendwin.SetHidableControl<BitButton>("5556_BTN_Attach", true);
                    sendwin.SetHidableControl<BitGroup>("5556_GRP_AddItem", true);

                    sendmailtext.ForceSetSize(sendmailtext.Size.Width, sendmailtext.Style.margin.top);
                }

                sendwin.SetEnableControl<BitButton>("5556_BTN_AddFriend", false);
                // The receive window is closed last, after the send window is fully set up, so the
                // reply replaces the mail it answers.
                Close_5261_WIN_MailReceive();
            }
        }

        /// <summary>
        /// Closes the send window and empties both attachment lists in CSMailManager, so the next
        /// letter starts with no commanders or items attached; when the window is not open the
        /// lists are kept.
        /// </summary>
        private void Close_5556_WIN_MailSend()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
            BitWindow sendwin = FindGUIWindow(windowPath);
            if (sendwin == null)
            {
                return;
            }

            CSMailManager.Instance.ResetCmdAttatchedList();
            CSMailManager.Instance.ResetItemAttatchedList();
            DeleteGUIObject(sendwin);
        }

        // 우편 보내기 창에 보여질 장수 첨부 목록을 갱신한다.
        public void Update_5556_TST_GeneralGoods()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
            BitWindow sendwin = FindGUIWindow(windowPath);
            if (sendwin == null)
            {
                return;
            }

            BitTextureTable generaltable = sendwin.GetControlByType<BitTextureTable>("5556_TST_GeneralGoods");
            Update_5556_TST_GeneralGoods(generaltable);
        }

        /// <summary>
        /// Rebuilds the commander table from CSMailManager.CmdAttatchedList, using the list
        /// position as row index and the commander EID as the key. InitDataWithoutDelete clears the
        /// data before filling, and ReMakeTable redraws once after all rows are added.
        /// </summary>
        void Update_5556_TST_GeneralGoods(BitTextureTable table)
        {
            table.InitDataWithoutDelete();

            for (int i = 0, icount = CSMailManager.Instance.CmdAttatchedList.Count; i < icount; i++)
            {
                long cmdEID = CSMailManager.Instance.CmdAttatchedList[i];
                table.AddData(i, null, cmdEID);
            }

            table.ReMakeTable();
        }

        // 우편 보내기 창의 아이템 창에 보여질 첨부품 목록을 갱신한다.
        public void Update_5556_TST_ItemGoods()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
            BitWindow sendwin = FindGUIWindow(windowPath);
            if (sendwin == null)
            {
                return;
            }

            BitTextureTable itemtable = sendwin.GetControlByType<BitTextureTable>("5556_TST_ItemGoods");
            Update_5556_TST_ItemGoods(itemtable);
        }

        /// <summary>
        /// Rebuilds the item table from CSMailManager.ItemAttatchedList. Each EID is resolved to
        /// the item in the player's own nation, and the row holds the values read with keys 22303
        /// and 22304 as lItemKind and lItemCode.
        /// </summary>
        void Update_5556_TST_ItemGoods(BitTextureTable table)
        {
            table.InitDataWithoutDelete();

            for (int i = 0, icount = CSMailManager.Instance.ItemAttatchedList.Count; i < icount; i++)
            {
                long itemeid = CSMailManager.Instance.ItemAttatchedList[i];
                LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetItemByEID(itemeid);

                long lItemKind; item.GetData(22303L, out lItemKind);
                long lItemCode; item.GetData(22304L, out lItemCode);
                table.AddData(i, null, lItemKind, lItemCode);
            }

            table.ReMakeTable();
        }
        #endregion

        #region Old 5557 Mail box Window
        /// <summary>
        /// Opens the mailbox but does not close it when already open: on a repeat call the existing
        /// window only gets its button and page arrows updated again.
        /// </summary>
        public void Open_5557_WIN_MailBox()
        {
			if (CSUtils.IsDebug()) Debug.Log("우편함 오픈");
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox");
            BitWindow boxwin = FindGUIWindow(windowPath);
            if (boxwin == null)
            {
                boxwin = AddGUIObject(windowPath, 0L, 0L);
            }

            // 모바게에서는 GM이 아닌 경우 우편쓰기 버튼을 숨긴다.
            if (GlobalConfig.Instance.IsMobage && !CSPlayer.Instance.IsGM())
            {
                boxwin.SetHidableControl<BitButton>("5557_BTN_SendMail", false);
            }

            // Both page arrows, next and previous, are updated each time so they match the
            // currently loaded mail page.
            CSMailManager.Instance.UpdateMailArrow(boxwin, PageDataInven.RequestPageType.RPType_After);
            CSMailManager.Instance.UpdateMailArrow(boxwin, PageDataInven.RequestPageType.RPType_Before);
        }

        /// <summary>
        /// Forwards a take-all request of the given type to the CSMailRequestController on the
        /// mailbox window; returns silently when the window or that component is missing.
        /// </summary>
        void GetAllMailItem(long getType)
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox");
            BitWindow mailWin = FindGUIWindow(windowPath);
            if (mailWin == null)
            {
                return;
            }

            CSMailRequestController mailRequestCon = mailWin.GetComponent<CSMailRequestController>();
            if (mailRequestCon == null)
            {
                return;
            }

            mailRequestCon.GetAllMailItem(getType);
        }

        /// <summary>
        /// Refreshes an open mailbox after a mail change. A deletion, or a call with no positive
        /// mail EID, reloads the whole window; otherwise only that mail's row is updated and its
        /// receive window is opened. For example, (false, 42) updates mail 42's row and opens mail
        /// 42.
        /// </summary>
        public void Refresh_5557_WIN_MailBox(bool isDeleteMail,long mailEID)
        {
            BitWindow mailwin = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox"));
            if (mailwin == null)
            {
                return;
            }

            if (isDeleteMail)
            {
                UpdateContents(mailwin);
            }
            else if (mailEID > 0L)
            {
                BitTextureTable boxtable = mailwin.GetControlByType< BitTextureTable>("5557_TXT_MailBox");
                Update5557_TXT_MailBox(boxtable, mailEID);
                Open_5261_WIN_MailReceive(mailEID);
            }
            else
            {
                UpdateContents(mailwin);
            }
        }
        #endregion

        #region Old 5261 Mail Receive Window
        /// <summary>
        /// Refreshes an open receive window for the mail whose EID is stored as the window's key
        /// value, which Open_5261_WIN_MailReceive set at creation.
        /// </summary>
        public void Refresh_5261_WIN_MailReceive()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5261_WIN_MailReceive");
            BitWindow receiveWin = FindGUIWindow(windowPath);
            if (receiveWin != null)
            {
                long mailEID = receiveWin.VarkeyValue;
                UpdateContents(receiveWin, 22302L, mailEID);

                BitLabel receiveLabel = receiveWin.GetControlByType<BitLabel>("5261_LBL_SendLatter");
                BitLabel receiveBg = receiveWin.GetControlByType<BitLabel>("5261_LBL_SendLatterBg");
                // With attachments the letter label and its background are sized to their top
                // margin value and both take buttons are shown; without them they are sized to
                // their bottom margin value and the buttons are hidden.
                if (IsMailReceiveAttachItem(mailEID))
                {
                    receiveLabel.ForceSetSize(receiveLabel.Size.Width, receiveLabel.Style.margin.top);
                    receiveBg.ForceSetSize(receiveBg.Size.Width, receiveBg.Style.margin.top);
                    receiveWin.SetVisibleControl<BitButton>("5261_BTN_Get", true);
                    receiveWin.SetVisibleControl<BitButton>("5261_BTN_GetAll", true);
                }
                else
                {
                    receiveLabel.ForceSetSize(receiveLabel.Size.Width, receiveLabel.Style.margin.bottom);
                    receiveBg.ForceSetSize(receiveBg.Size.Width, receiveBg.Style.margin.bottom);
                    receiveWin.SetVisibleControl<BitButton>("5261_BTN_Get", false);
                    receiveWin.SetVisibleControl<BitButton>("5261_BTN_GetAll", false);
                }

                CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(mailEID);
                if (mailbasic != null)
                {
                    // When CheckTypeOfReplyMail returns true for the mail's type the reply button
                    // is disabled; when the basic info is missing its state is left unchanged.
                    if (CheckTypeOfReplyMail((LanvoTra.MailType)mailbasic.GMB_Type))
                    {
                        receiveWin.SetEnableControl<BitButton>("5261_BTN_Reply", false);
                    }
                    else
                    {
                        receiveWin.SetEnableControl<BitButton>("5261_BTN_Reply", true);
                    }
                }
            }
        }

        /// <summary>
        /// True when the mail carries at least one commander, at least one item, a positive silver
        /// check or positive silver; unknown mail gives false. For example, a mail with only 500
        /// silver returns true.
        /// </summary>
        private bool IsMailReceiveAttachItem(long MailID)
        {
            CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(MailID);
            if (mailbasic != null)
            {
                if (mailbasic.GetCommanderCount() > 0 
                    || mailbasic.GetItemCount() > 0
                    || mailbasic.GMB_SilverCheck > 0
                    || mailbasic.GMB_Silver > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shows one mail in the receive window. The send window is closed first, which also clears
        /// the attachment lists. A new window stores key name 22302 and the mail ID; an already
        /// open window is switched to the new mail rather than closed, and its revenge button is
        /// made visible.
        /// </summary>
        public void Open_5261_WIN_MailReceive(long MailID)
        {
            Close_5556_WIN_MailSend();
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5261_WIN_MailReceive");
            BitWindow receivewin = FindGUIWindow(windowPath);
            if (receivewin == null)
            {
                receivewin = AddGUIObject(windowPath, 22302L, MailID);
                // On Mobage the reply button is hidden when the window is created; the enable
                // state set further down does not make it visible again.
                if (GlobalConfig.Instance.IsMobage)
                {
                    receivewin.SetHidableControl<BitButton>("5261_BTN_Reply", false);
                }
            }
            else
            {
                receivewin.SetVisibleControl<BitButton>("5261_BTN_Revenge", true);
                UpdateContents(receivewin, 22302L, MailID);
            }

            BitLabel receiveLabel = receivewin.GetControlByType<BitLabel>("5261_LBL_SendLatter");
            BitLabel receiveBg = receivewin.GetControlByType<BitLabel>("5261_LBL_SendLatterBg");
            if (IsMailReceiveAttachItem(MailID))
            {
                receiveLabel.ForceSetSize(receiveLabel.Size.Width, receiveLabel.Style.margin.top);
                receiveBg.ForceSetSize(receiveBg.Size.Width, receiveBg.Style.margin.top);
                receivewin.SetVisibleControl<BitButton>("5261_BTN_Get", true);
                receivewin.SetVisibleControl<BitButton>("5261_BTN_GetAll", true);
            }
            else
            {
                receiveLabel.ForceSetSize(receiveLabel.Size.Width, receiveLabel.Style.margin.bottom);
                receiveBg.ForceSetSize(receiveBg.Size.Width, receiveBg.Style.margin.bottom);
                receivewin.SetVisibleControl<BitButton>("5261_BTN_Get", false);
                receivewin.SetVisibleControl<BitButton>("5261_BTN_GetAll", false);
            }

            CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(MailID);
            if (mailbasic != null)
            {
                if (CheckTypeOfReplyMail((LanvoTra.MailType)mailbasic.GMB_Type))
                {
                    receivewin.SetEnableControl<BitButton>("5261_BTN_Reply", false);
                }
                else
                {
                    receivewin.SetEnableControl<BitButton>("5261_BTN_Reply", true);
                }
            }
        }

        /// <summary>
        /// Deletes the receive window by path; used by ReplyLatter after the send window opens.
        /// </summary>
        public void Close_5261_WIN_MailReceive()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5261_WIN_MailReceive");
            DeleteGUIObject(windowPath);
        }
        #endregion

        #region Old WIN_MailSend
        /// <summary>
        /// Opens the attach window and closes the mailbox first if it is shown; an already open
        /// attach window is left as it is.
        /// </summary>
        private void Open_5262_WIN_MailAttachItem()
        {
            string boxPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox");
            GameObject boxWin = FindGUIObject(boxPath);
            if (boxWin != null)
            {
                DeleteGUIObject(boxPath);
            }

            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5262_WIN_MailAttachItem");
            BitWindow attachwin = FindGUIWindow(windowPath);
            if (attachwin == null)
            {
                attachwin = GUIManager.Instance.AddGUIObject(windowPath, 0L, 0L);
                // The general tab is selected at creation, so the commander table is the first
                // view.
                BitToggle toggle = attachwin.GetControlByType<BitToggle>("5262_TAB_General");
                AttatchedMailViewController.Instance.SelectSendMailViewMenu(toggle);
            }
        }

        private void Close_5262_WIN_MailAttachItem()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5262_WIN_MailAttachItem");
            DeleteGUIObject(windowPath);
        }

        /// <summary>
        /// Returns the key value of the selected mailbox row, or GlobalVar.ErrorValue when the
        /// mailbox window cannot be found.
        /// </summary>
        public long GetSelectedMailBoxInMailListT()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox");
            BitWindow window = GetWindow(windowPath);
            if (window != null)
            {
                return window.GetSelectedKeyValueInTable("5557_TXT_MailBox");
            }
            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// Handles a click on a mail row. Unknown mail is ignored. For a mail of type MT_Self the
        /// sender's info is requested too. A mail whose detail is already loaded opens directly;
        /// otherwise only the detail request is sent and nothing opens here.
        /// </summary>
        public void OnMailListClicked(long MailID)
        {
            CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(MailID);
            if (mailbasic == null)
            {
                return;
            }

			if (mailbasic.GMB_Type == (long)LanvoTra.MailType.MT_Self)
			{
				CSPlayer.Instance.RequestOtherUserinfo(CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_MAIL, mailbasic.GMB_SrcAID);
			}

            if (mailbasic.IsHavingDetailInfo)
            {
                Open_5261_WIN_MailReceive(MailID);
            }
            else
            {
                CSGameConnector.Instance.RequestDetailInfoOfMail(MailID);
            }
        }

        #region MAIL RECEIVE RESOURCE
        /// <summary>
        /// Fills the receive window's commander table from up to three commander slots of the mail.
        /// Only slots that hold a commander get a row, so the row indexes keep their slot numbers,
        /// for example 0 and 2 when slot 1 is empty. Nothing is filled unless the table belongs to
        /// a root game object.
        /// </summary>
        void Update5261_TST_GeneralGoods(long MailID, BitTextureTable table)
        {
            GameObject receiveWin = GetRootGameObject(table);
            if (receiveWin != null)
            {
                long CMDEID = 0;
                table.InitDataWithoutDelete();
                for (int i = 0; i < 3; i++)
                {
                    CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(MailID);
                    if (mailbasic != null)
                    {
                        LanvoTra.PlayerData.Commander cmdinfo = mailbasic.GetCommanderByOrder(i);
                        if (cmdinfo != null)
                        {
                            CMDEID = cmdinfo.GetOriginCMDID();
                            if (CSUtils.IsDebug()) Debug.Log("장수 아이디 " + CMDEID);
                            LanvoTra.SortingDataType DataType = LanvoTra.SortingDataType.SDT_Normal;
                            table.AddData(i, null, CMDEID, DataType, true);
                        }
                    }
                }
                table.ReMakeTable();
            }
        }

        /// <summary>
        /// Fills the receive window's item table with exactly three rows when the mail is known. A
        /// filled slot adds the value read with key 22303 and the flag true, and an empty slot adds
        /// 0 with the flag false, so the table always shows three positions.
        /// </summary>
        void Update5261_TST_ItemGoods(long MailID, BitTextureTable table)
        {
            GameObject receiveWin = GetRootGameObject(table);
            if (receiveWin != null)
            {
                long ItemID = 0;
                table.InitDataWithoutDelete();
                for (int i = 0; i < 3; i++)
                {
                    CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(MailID);
                    if (mailbasic != null)
                    {
                        LanvoTra.SortingDataType Datatype = LanvoTra.SortingDataType.SDT_Normal;

                        LanvoTra.PlayerData.ItemComponent itemInfo = mailbasic.GetItemByOrder(i);
                        if (itemInfo != null)
                        {
                            itemInfo.GetData(22303L, out ItemID);
                            table.AddData(i, null, ItemID, Datatype, true);
                        }
                        else
                        {
                            table.AddData(i, null, 0, Datatype, false);
                        }
                    }
                }
                table.ReMakeTable();
            }
        }

        /// <summary>
        /// Fills the resource table with up to two rows: index 0 for a positive silver check and
        /// index 1 for positive silver, each row keyed by its own index. The mail ID is stored on
        /// the table so later handlers know which mail the rows belong to. For example, a mail with
        /// silver but no silver check gets only the row with index 1.
        /// </summary>
        void Update5261_TST_Resource(long MailID, BitTextureTable table)
        {
            GameObject receiveWin = GetRootGameObject(table);
            if (receiveWin != null)
            {
                table.IntKeyVarName = MailID;
                table.InitDataWithoutDelete();

                for (int i = 0; i < 2; i++)
                {
                    if (i == 0)
                    {
                        if (!IsMailReceiveSilverCheck(MailID))
                            continue;
                    }
                    else if (i == 1)
                    {
                        if (!IsMailReceiveSilver(MailID))
                            continue;
                    }
                    table.AddData(i, null, i, LanvoTra.SortingDataType.SDT_Normal, true);
                }
                table.ReMakeTable();
            }
        }

        /// <summary>
        /// Shows the resource tooltip at offset 20, 10 from the table. The index is matched against
        /// the MailBox_RESOURCE_SLOT values, and the tooltip gets the string table name and the
        /// amount of the silver check or the silver; any other index leaves both labels unset.
        /// </summary>
        private void OpneTLTMailReceiveResource(BitTextureTable table ,long mailEID, long index)
        {
            string tltPath = UIPathInfo.Instance.GetGUIPath("ToolTips/5334_TLT_MailReceiveInfo");
            BitWindow tlt = AddTooltip(table, tltPath, mailEID, index, 20L, 10L, false);
            if (tlt != null)
            {
                CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(mailEID);
                if (mailbasic != null)
                {
                    BitLabel namelabel = tlt.GetControlByType<BitLabel>("5334_LBL_Name");
                    BitLabel valuetLabel = tlt.GetControlByType<BitLabel>("5334_LBL_Value");
                    if (namelabel != null && valuetLabel != null)
                    {
                        switch (index)
                        {
                            case (int)MailBox_RESOURCE_SLOT.MailBox_SILVERCHECK_SLOT:
                                namelabel.Text = LanvoTra.StringManager.Instance.GetString_KR(3900475);
                                valuetLabel.Text = mailbasic.GMB_SilverCheck.ToString();
                                break;
                            case (int)MailBox_RESOURCE_SLOT.MailBox_SILVER_SLOT:
                                    namelabel.Text = LanvoTra.StringManager.Instance.GetString_KR(3900054);
                                    valuetLabel.Text = mailbasic.GMB_Silver.ToString();
                                    break;
                        }
                    }
                }
            }
        }
        #endregion


        #region MAIL SEND RESOURCE
        /// <summary>
        /// Lists every commander ID of the player's nation in the attach window's general table,
        /// with key name 22102 and the list position as row index.
        /// </summary>
        private void Update5262_TST_General(BitTextureTable table)
        {
            table.IntKeyVarName = 22102L;

            LanvoTra.PlayerData.Nation trainplayer = GetPlayerInfo().GetMyNation();
            table.InitDataWithoutDelete();

            System.Collections.Generic.List<long> ListCMD = trainplayer.GetCommanderIDList();

            if (CSUtils.IsDebug()) Debug.Log("CMDList.Count = " + ListCMD.Count);

            for (int i = 0, icount = ListCMD.Count; i < icount; i++)
            {
                long cmdeid = ListCMD[i];
                table.AddData(i, null, cmdeid);
            }

            table.ReMakeTable();
        }

        /// <summary>
        /// Lists every item component of the player's nation in the gear table, with key name
        /// 22303, using the values read with keys 22303 and 22304 for each row.
        /// </summary>
        private void Update5262_TST_Gear(BitTextureTable table)
        {
            table.IntKeyVarName = 22303L;
            LanvoTra.PlayerData.Nation trainplayer = GetPlayerInfo().GetMyNation();
            table.InitDataWithoutDelete();

            if (CSUtils.IsDebug()) Debug.Log("nation.m_ItemComponentData.Count = " + trainplayer.m_ItemComponentData.Count);


            for (int i = 0, icount = trainplayer.m_ItemComponentData.Count; i < icount; i++)
            {
                ItemComponent iteminfo = trainplayer.m_ItemComponentData[i];

                long lItemKind; iteminfo.GetData(22303L, out lItemKind);
                long lItemCode; iteminfo.GetData(22304L, out lItemCode);

                table.AddData(i, null, lItemKind, lItemCode);
            }

            table.ReMakeTable();
        }
        /// <summary>
        /// After a send completes, reloads only the tab of the attach window that is current. A tab
        /// whose name contains 5262_TAB_General reloads commanders; any other tab, or no current
        /// tab, reloads gear. Nothing happens when the attach window is closed.
        /// </summary>
        public void OnReceive_SendMAil_Toother_Complete()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5262_WIN_MailAttachItem");
            BitWindow attachwin = FindGUIWindow(windowPath);
            if (attachwin == null)
            {
                return;
            }

            BitToggle selecttgle = AttatchedMailViewController.Instance.GetCurToggle(attachwin);
            if (selecttgle != null && selecttgle.name.Contains("5262_TAB_General"))
            {
                Instance.UpdateOn5262_TST_General(attachwin);
            }
            else
            {
                Instance.UpdateOn5262_TST_Gear(attachwin);
            }
        }

        /// <summary>
        /// Null windows are ignored so callers need no check of their own.
        /// </summary>
        public void UpdateOn5262_TST_Gear(BitWindow window)
        {
            if (window != null)
            {
                BitTextureTable itemTable = window.GetControlByType<BitTextureTable>("5262_TST_Gear");
                Update5262_TST_Gear(itemTable);
            }
        }

        public void UpdateOn5262_TST_General(BitWindow window)
        {
            if (window != null)
            {
                BitTextureTable generalTable = window.GetControlByType<BitTextureTable>("5262_TST_General");
                Update5262_TST_General(generalTable);
            }
        }

        /// <summary>
        /// Adds the selected gear row's item to the mail. The row's key value and par3 locate the
        /// item, and the item's own EID is the key stored in the list. A duplicate gets the
        /// attached message, a refused add gets the full message, and only a successful add
        /// refreshes the send window's item table.
        /// </summary>
        private void AttatchItem()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5262_WIN_MailAttachItem");
            BitWindow attachwindow = FindGUIWindow(windowPath);
            if (attachwindow == null)
            {
                return;
            }

            SortingData selectdata;
            if (attachwindow.GetSelectedItemInTable("5262_TST_Gear", out selectdata))
            {
                // item EID
                long itemEID = selectdata.KeyValue;
                long itemindex = selectdata.par3;
                LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetItem(itemEID, itemindex);
                if (item == null)
                {
                    return;
                }

                long itemKey = item.GetEID();
                if (CSMailManager.Instance.IsAlreadyAttatchedItem(itemKey))
                {
                    MsgSystem.Instance.OnMsg("MSYS_ITEM_ATTACHED");
                    return;
                }
                else
                {
                    if (CSMailManager.Instance.AddItemAttatchedList(itemKey))
                    {
                        Update_5556_TST_ItemGoods();
                    }
                    else
                    {
                        MsgSystem.Instance.OnMsg("MSYS_ATTACH_FULL");
                    }
                }
            }
        }


        /// <summary>
        /// 쪽지창의에 아이템이 우클릭으로 지워졌을때
        /// </summary>
        private bool OnRightClickMailSendItem()
        {
            // Resolves the right-clicked slot of the source container into row, column and table
            // index; a failed lookup returns false and removes nothing.
            long row; long col; long tableindex;
            long itemKindEID = 0;
            if (!GetItemInTexturetable((BitTextureTable)CSPlayer.Instance.SourceContainer, CSPlayer.Instance.SourceRow, CSPlayer.Instance.SourceColumn, out row, out col, out tableindex))
            {
                if (CSUtils.IsDebug()) Debug.Log("CriticalError  ");
                return false;
            }

            ItemComponent item = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetItem(col, tableindex);
            if (item != null)
            {
                // The value read with key 22302 is the one removed from the attachment list.
                item.GetData(22302L, out itemKindEID);

                // Removal happens only for a positive column. The method still returns true when
                // the item is missing or the column is not positive, so true means the slot lookup
                // worked, not that anything was removed.
                if (col > 0)
                {
                    CSMailManager.Instance.DeleteItemAttatchedList(itemKindEID);
                    Update_5556_TST_ItemGoods();
                }
            }
            return true;
        }
        #endregion


        #region MAIL RESOURCE
        /// <summary>
        /// True only when the mail is known and its silver check is above 0.
        /// </summary>
        private bool IsMailReceiveSilverCheck(long EID)
        {
            CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(EID);
            if (mailbasic != null)
            {
                if (mailbasic.GMB_SilverCheck > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True only when the mail is known and its silver is above 0.
        /// </summary>
        private bool IsMailReceiveSilver(long EID)
        {
            CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(EID);
            if (mailbasic != null)
            {
                if (mailbasic.GMB_Silver > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Asks the server to move the silver check of this mail; does nothing when the mail has
        /// none.
        /// </summary>
        private void OnRightClickMailReceiveSilverCheck(long EID)
        {
            if (IsMailReceiveSilverCheck(EID))
            {
                CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(EID);
                if (mailbasic != null)
                {
                    // SilverCheck은 Slot 사용하지 않는다.
                    CSGameConnector.Instance.SendRequestMoveAttatchedData(EID, (long)MoveAttatchedDataType.MT_SILVER_CHECK, 0L, 0);
                }
            }
        }

        /// <summary>
        /// Asks the server to move the silver of this mail; does nothing when the mail has none.
        /// </summary>
        private void OnRightClickMailReceiveSilver(long EID)
        {
            if (IsMailReceiveSilver(EID))
            {
                CSMailManager.MailBasic_INFO mailbasic = CSMailManager.Instance.GetMailBasicInfo(EID);
                if (mailbasic != null)
                {
                    // 은전은 Slot 사용하지 않는다.
                    CSGameConnector.Instance.SendRequestMoveAttatchedData(EID, (long)MoveAttatchedDataType.MT_SILVER, 0L, 0);
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}

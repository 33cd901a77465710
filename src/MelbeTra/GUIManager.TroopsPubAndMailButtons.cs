/*
 * Handles button clicks for guild, guild war, commander disposition, tavern, mail, country
 * selection, stipend trait, cross-war and dungeon-attack windows. Most handlers start from the
 * clicked BitControl and find its parent window. They read a key from the control, from the
 * window, or from a selected table row. They check that key against player state held in
 * singletons such as CSPlayer, then show a MsgSystem prompt, open or delete a window, or send a
 * request. Server requests built from SendVarOne values always send every variable first and the
 * SendCommandOne command last. Some handlers disable a button or set a flag so a second click
 * cannot send a duplicate request.
 */
using System;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region "5551_WIN_GuildMemberBann"
        /// <summary>
        /// Bans the guild member whose aid is stored in the window's VarkeyValue. The self check
        /// comes before the password check, so targeting yourself shows the order warning even when
        /// a password was typed. The window is deleted in every branch, including both warnings, so
        /// a failed attempt means reopening the window.
        /// </summary>
        private void ButtonClicked_5551_BTN_Confirm(BitControl source)
        {
            // A null source does nothing and leaves the window open.
            if (source != null)
            {
                BitWindow parent = source.ParentWindow;
                long aid = parent.VarkeyValue;
                long myaid = CSPlayer.Instance.GetAID();
                BitPasswordField passwdFiled = parent.GetControlByType<BitPasswordField>("5551_PWF_PasswordConts");
                if (myaid != aid)
                {
                    // Only an exactly empty string is rejected. The password is not checked here;
                    // it is passed unchanged to RequestBannedGuildMember.
                    if (passwdFiled.Text != string.Empty)
                    {
                        GuildManager.Instance.RequestBannedGuildMember(aid, passwdFiled.Text);
                    }
                    else
                    {
                        MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING", new object[0]);
                    }
                }
                else
                {
                    MsgSystem.Instance.OnMsg("GDSYS_ORDER_WARNING", new object[0]);
                }
                // Runs after the request and after either warning alike.
                DeleteGUIObject(parent, 0f);
            }
        }
        #endregion

        #region "5552_WIN_GuildJoinReq"
        /// <summary>
        /// Accepts a guild invite. The invite key comes from the clicked button's own VarkeyValue,
        /// not from the window. The window is deleted only after the reply is sent.
        /// </summary>
        private void ButtonClicked_5552_BTN_Confirm(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            GuildManager.Instance.AckAcceptGuildInvite(source.VarkeyValue);
            DeleteGUIObject(parent, 0f);
        }

        /// <summary>
        /// Mirrors the accept handler but sends AckDenyGuildInvite with the same key taken from the
        /// button.
        /// </summary>
        private void ButtonClicked_5552_BTN_Cancel(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            GuildManager.Instance.AckDenyGuildInvite(source.VarkeyValue);
            DeleteGUIObject(parent, 0f);
        }
        #endregion

        #region "5553_WIN_GuildDonate"

        /// <summary>
        /// Donates the silver amount typed into 5553_TXF_SilverConts, parsed by CSVStream.GetInt.
        /// Amounts below 100 show a message and return early, leaving the window open so the user
        /// can correct the value. Example: "99" shows GDSYS_NOTENOUGH_SILVER; "250" sends
        /// RequestDonateSilver(250) and closes the window.
        /// </summary>
        private void ButtonClicked_5553_BTN_Confirm(BitControl source)
        {
            if (source != null)
            {
                BitWindow parent = source.ParentWindow;
                BitTextField silverField = parent.GetControlByType<BitTextField>("5553_TXF_SilverConts");
                // If the field is missing, nothing is sent and the window stays open.
                if (silverField != null)
                {
                    long silverAmount = CSVStream.GetInt(silverField.Text);
                    if (silverAmount < 100)
                    {
                        MsgSystem.Instance.OnMsg("GDSYS_NOTENOUGH_SILVER", new object[0]);
                        return;
                    }
                    GuildManager.Instance.RequestDonateSilver(silverAmount);
                    DeleteGUIObject(parent, 0f);
                }
            }
        }

        #endregion

        #region "5580_WIN_GWarApply"

        /// <summary>
        /// Toggles the player's own guild war application. If the player's state is Apply, subCmd 1
        /// is sent, otherwise subCmd 2. Both go with the player's own aid and a zero third
        /// argument.
        /// </summary>
        private void ButtonClicked_5580_BTN_GWarBtn(BitControl source)
        {
            long subCmd = 1;

            if (GetGuildMemberWarState(CSPlayer.Instance.GetAID()) == GWAR_APPLY_STATE.Apply)
            {
                subCmd = 1;
            }
            else
            {
                subCmd = 2;
            }

            GuildManager.Instance.RequestGWarApply(subCmd, CSPlayer.Instance.GetAID(), 0);
        }

        /// <summary>
        /// SubCmd 3 acts on the applicant whose aid is stored in the clicked button, unlike subCmds
        /// 1 and 2, which use the player's own aid.
        /// </summary>
        private void ButtonClicked_5580_BTN_ApplicantAgree(BitControl source)
        {
            long subCmd = 3;
            GuildManager.Instance.RequestGWarApply(subCmd, source.VarkeyValue, 0);
        }

        /// <summary>
        /// SubCmd 4 acts on the participant whose aid is stored in the clicked button.
        /// </summary>
        private void ButtonClicked_5580_BTN_ParticipantCancel(BitControl source)
        {
            long subCmd = 4;
            GuildManager.Instance.RequestGWarApply(subCmd, source.VarkeyValue, 0);
        }

        /// <summary>
        /// Closes the guild war result display through DeleteGWarResult.
        /// </summary>
        private void ButtonClicked_5582_BTN_End(BitControl source)
        {
            DeleteGWarResult();
        }
        #endregion

        #region "5554_WIN_Disposition"
        /// <summary>
        /// Player data 21005 gives the current commander slot count. A purchase adds 5 slots,
        /// capped at 220. Example: 215 + 5 = 220 is allowed, while 216 + 5 = 221 shows
        /// NSYS_NOADDSLOT_COMMANDER. When allowed, only a prompt showing the fixed 20 gold price is
        /// raised; this handler sends no purchase itself.
        /// </summary>
        private void ButtonClicked_5554_BTN_SlotAdd(BitControl source)
        {
            long hadSlot = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, 21005L);
            if (hadSlot + 5 > 220)
            {
                MsgSystem.Instance.OnMsg("NSYS_NOADDSLOT_COMMANDER", new object[0]);
                return;
            }
            long reqGoldOfSlotCount = 20L;
            MsgSystem.Instance.OnMsg("NSYS_ADDSLOT_COMMANDER", new object[] { reqGoldOfSlotCount });
        }

        /// <summary>
        /// Removes every sub-commander placed under the general selected in 5554_TXT_General.
        /// RequestAllSubCmdPos returns the positions, and each one is sent through
        /// RequestConfirmCMDPOS with -1 as its first argument. An empty list sends nothing.
        /// </summary>
        private void ButtonClicked_5554_BTN_AllDispositionCancel(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long cmdPosID = parent.GetSelectedKeyValueInTable("5554_TXT_General");
            bool tempFlag;
            List<long> selectPositions = CSPlayer.Instance.RequestAllSubCmdPos(cmdPosID, out tempFlag);
            foreach (long pos in selectPositions)
            {
                CSGameConnector.Instance.RequestConfirmCMDPOS(-1, cmdPosID, pos);
            }

            // tempFlag is set by RequestAllSubCmdPos. The minimum-formation warning is shown after
            // all the requests have already been sent.
            if (tempFlag)
            {
                MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM", new object[0]);
            }
        }

        /// <summary>
        /// Opens the build-up window for the commander id stored in the button. Zero or negative
        /// ids are ignored. Also returns early when CheckSameMixCmdValue is true.
        /// </summary>
        private void ButtonClicked_5554_BTN_GeneralBuildUp(BitControl source)
        {
            long selectCmdID = source.VarkeyValue;
            if (0L < selectCmdID)
            {
                if (this.GuiUtil.CheckSameMixCmdValue(selectCmdID))
                {
                    return;
                }

                BitWindow parent = GetWindow(source);
                // Syncs the general table's selected row with the chosen commander. The HUD and
                // the disposition window are then disabled before 5201_WIN_BildUp opens. After
                // that, the button's highlight is removed.
                SelectTexturetableByKeyValue(parent, "5554_TXT_General", selectCmdID);
                DisableAllHUDUI();
                parent.Enabled = false;
                Open_5201_WIN_BildUp(selectCmdID);
                DeHighLightControl(source, 145L);
            }
        }

        /// <summary>
        /// Chooses which formation to open. On mobile, the key of the visible
        /// 5554_GRP_SelectFormation group wins; if that group is hidden, the selected row of
        /// 5554_TXT_CurFormation is used. On other platforms the table row is always used.
        /// </summary>
        private void ButtonClicked_5554_BTN_FomationChange(BitControl source)
        {
            long formationID = 0L;
            if (GlobalConfig.Instance.IsMobile())
            {
                BitGroup selectingGrp = source.ParentWindow.GetControlByType<BitGroup>("5554_GRP_SelectFormation");
                if (selectingGrp != null && selectingGrp.Visible)
                {
                    formationID = selectingGrp.VarkeyValue;
                }
                else
                {
                    formationID = source.ParentWindow.GetSelectedKeyValueInTable("5554_TXT_CurFormation");
                }
            }
            else
            {
                formationID = source.ParentWindow.GetSelectedKeyValueInTable("5554_TXT_CurFormation");
            }

            // Any value at or below zero falls back to CSPlayer's CurSelectedFormationID. Example:
            // on mobile with the group hidden and the table returning 0, the current formation id
            // is opened.
            if (formationID <= 0L)
            {
                formationID = CSPlayer.Instance.CurSelectedFormationID;
            }

            Open_5573_WIN_Formation(formationID);
        }

        /// <summary>
        /// Applies the offense disposition stored in the button. A request is made only when that
        /// id differs from the one already in use. The request sends the id rounded toward zero to
        /// a multiple of ten. Example: 1237 - (1237 % 10) = 1230; because C# % keeps the sign, -13
        /// becomes -10.
        /// </summary>
        private void ButtonClicked_5554_BTN_Offense(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long uniqOffenseID = source.VarkeyValue;
            if (!CSPlayer.Instance.IsEqualPosUniqOffenseID(uniqOffenseID))
            {
                if (CSPlayer.Instance.CheckUseDisposition(uniqOffenseID))
                {
                    CSGameConnector.Instance.RequestUseDispositionOffense(uniqOffenseID - (uniqOffenseID % 10));
                }
                else
                {
                    // On refusal the method returns before hiding the selection group, so the
                    // group stays visible.
                    MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM", new object[0]);
                    return;
                }
            }

            // Runs both when the id already matched and after a request was sent. It hides the
            // selection group and re-enables the formation table, so FomationChange reads the
            // table again on mobile.
            parent.SetHidableControl<BitGroup>("5554_GRP_SelectFormation", false);
            BitTextureTable txt_Formation = parent.GetControlByType<BitTextureTable>("5554_TXT_CurFormation");
            if (txt_Formation != null)
            {
                txt_Formation.Enabled = true;
            }
        }

        /// <summary>
        /// Same flow as the offense handler, but checks IsEqualPosUniqDefenseID and sends
        /// RequestUseDispositionDefense. The id is rounded toward zero to a multiple of ten in the
        /// same way.
        /// </summary>
        private void ButtonClicked_5554_BTN_Defense(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long uniqDefenseID = source.VarkeyValue;
            if (!CSPlayer.Instance.IsEqualPosUniqDefenseID(uniqDefenseID))
            {
                if (CSPlayer.Instance.CheckUseDisposition(uniqDefenseID))
                {
                    CSGameConnector.Instance.RequestUseDispositionDefense(uniqDefenseID - (uniqDefenseID % 10));
                }
                else
                {
                    MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM", new object[0]);
                    return;
                }
            }

            parent.SetHidableControl<BitGroup>("5554_GRP_SelectFormation", false);
            BitTextureTable txt_Formation = parent.GetControlByType<BitTextureTable>("5554_TXT_CurFormation");
            if (txt_Formation != null)
            {
                txt_Formation.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the disposition buff window; the 5559 end button deletes it again.
        /// </summary>
        private void ButtonClicked_5554_BTN_ViewBuff(BitControl source)
        {
            Open_5559_WIN_DispositionBuff();
        }
        #endregion

        #region "5559_WIN_DispositionBuff"
        private void ButtonClicked_5559_BTN_End(BitControl source)
        {
            Delete_5559_WIN_DispositionBuff();
        }
#endregion

        #region "5554_WIN_Disposition"
        /// <summary>
        /// Opens the 5589 reset window for the general selected in 5554_TXT_General. On mobile, the
        /// root object of the disposition window is disabled first.
        /// </summary>
        private void ButtonClicked_5554_BTN_CmdInitMos(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long cmdID = parent.GetSelectedKeyValueInTable("5554_TXT_General");
            if (GlobalConfig.Instance.IsMobile() == true)
            {
                SetWindowEnable(GetRootGameObject(source), false);
            }

            Open_5589_WIN_ResetMos(cmdID);
        }

        /// <summary>
        /// Shows the skill reset prompt for the selected general, only when an id above zero is
        /// selected. The commander's grade is read from the Commander CSV column CMD_GRADE. It is
        /// cast to int to look up the gold cost with GetReqGoldOfInitSkillPoint.
        /// </summary>
        private void ButtonClicked_5554_BTN_CmdInitSkill(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long selectCmdID = parent.GetSelectedKeyValueInTable("5554_TXT_General");
            if (selectCmdID > 0)
            {
                long cmdGrade = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", selectCmdID);
                long reqGold = (long)CSCMDBasicInfo.Instance.GetReqGoldOfInitSkillPoint((int)cmdGrade);
                // The prompt arguments are the commander id, the gold cost, and the id again, with
                // key value settings 0 and 1.
                MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_INIT_CMDSKILL", 0, 1, new object[] { selectCmdID, reqGold, selectCmdID });
            }
        }

        /// <summary>
        /// For a selected general with an id above zero, closes the 5589 reset window and then
        /// opens the dismissal confirmation.
        /// </summary>
        private void ButtonClicked_5554_BTN_Dismiss(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long cmdID = parent.GetSelectedKeyValueInTable("5554_TXT_General");
            if (cmdID > 0)
            {
                Delete_5589_WIN_ResetMos();
                Open_5590_WIN_ConfirmDismiss(cmdID);
            }
        }

        private void ButtonClicked_5554_BTN_Mastery(BitControl source)
        {
            Open_5361_WIN_StrengthenCmd();
        }
#endregion

        #region "각장수 관련 자기인명록"

        /// <summary>
        /// Opens the user info window for the player's own aid with the DEFAULT formation type.
        /// </summary>
        private void ButtonClicked_5554_BTN_SelfSpy(BitControl source)
        {
            long aid = CSPlayer.Instance.GetAID();
            Open_5606_WIN_UserInfo(aid, FormationType.DEFAULT);
        }
        #endregion

        #region "5555_WIN_CommanderTavern"
        /// <summary>
        /// IsAvailableTimeLine(80) decides whether a free tavern visit is allowed. If it is, the
        /// free-visit command is sent immediately with the player's aid. Otherwise no request is
        /// sent and a prompt shows the current cost from GetCost_TavernVisit.
        /// </summary>
        public void ButtonClicked_5555_BTN_FreeInitializationVisit(BitControl source)
        {
            bool isCanFreeVisit = IsAvailableTimeLine(80);
            if (isCanFreeVisit == true)
            {
                long aid = CSPlayer.Instance.GetAID();
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_VISIT_TAVERN_FREE, VarOwnerType.CommandOwnerType, aid);
            }
            else
            {
                long cost_TavernVisit = CSPlayer.Instance.GetCost_TavernVisit();
                MsgSystem.Instance.OnMsg("NSYS_REVISIT_COMMANDER", new object[] { cost_TavernVisit });
            }
        }

        public void ButtonClicked_5555_BTN_AllVisitTavern(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            // Disables the free-visit button and calls SetDelayEnable(true, 4f) on it before the
            // employ request, so a free visit cannot be clicked right after this.
            BitButton FreeVisitBtn = parent.GetControlByType<BitButton>("5555_BTN_FreeInitializationVisit");
            FreeVisitBtn.Enabled = false;
            FreeVisitBtn.SetDelayEnable(true, 4f);

            CSSupportManager.Instance.RequestEmployInTavern();
        }

        /// <summary>
        /// Deletes the tavern window. If the tutorial flag m_IsQuestCom_29 is set, it is cleared
        /// and the GoToWar button on the top HUD is highlighted. Clearing the flag means the
        /// highlight happens once.
        /// </summary>
        public void ButtonClicked_5555_BTN_End(BitControl source)
        {
            DeleteGUIObject(source.ParentWindow, 0f);

            if (m_IsQuestCom_29)
            {
                m_IsQuestCom_29 = false;
                string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                HighLightControl<BitButton>(path, "5133_BTN_GoToWar", GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
            }
        }

        /// <summary>
        /// Player data 21006 gives the tavern slot count. A count at or above CONST_MaxTavernSlot
        /// is refused. Otherwise the cost comes from GetGoldofAddTavernSlot for the current count.
        /// Unlike the commander slot check, this compares the current count and not count plus
        /// five.
        /// </summary>
        public void ButtonClicked_5555_BTN_SlotAdd(BitControl source)
        {
            long hadSlot = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, 21006L);
            if (hadSlot >= GlobalVar.CONST_MaxTavernSlot)
            {
                MsgSystem.Instance.OnMsg("NSYS_NOADDTAVERN_COMMANDER", new object[0]);
                return;
            }

            long reqGoldOfSlotCount = GetGoldofAddTavernSlot(hadSlot);
            MsgSystem.Instance.OnMsg("NSYS_ADDTAVERN_COMMANDER", new object[] { reqGoldOfSlotCount });
        }

        /// <summary>
        /// Promotes the tavern commander whose id is stored in the button. The silver from player
        /// data 21021 must be at least the cost from GetReqSilverOnTavern. Example: with a cost of
        /// 500, holding exactly 500 is enough.
        /// </summary>
        public void ButtonClicked_5555_BTN_Promotion(BitControl source)
        {
            long priCmdPosID = source.VarkeyValue;
            if (0L < priCmdPosID)
            {
                long needSilver = CSPlayer.Instance.GetReqSilverOnTavern(priCmdPosID);
                long haveSilver = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0L, 21021L);
                if (haveSilver >= needSilver)
                {
                    long aid = CSPlayer.Instance.GetAID();

                    // Variable 17 carries the commander id and is sent before the elevate command.
                    CSGameConnector.Instance.SendVarOne(17L, priCmdPosID, VarOwnerType.DataVarValueList, aid);
                    CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_COMMADER_ELEVATE, VarOwnerType.CommandOwnerType, aid);

                    // Queues the timer function named CMDElevate to run one second later.
                    SGTimer.ReserveFunctions(1f, "CMDElevate", null);
                }
                else
                {
                    MsgSystem.Instance.OnMsg("NSYS_NOMONEY_SILVER", new object[0]);
                }
            }
        }

        /// <summary>
        /// Hires the commander selected in 5555_TXT_OfficePubSlot. Nothing happens without a
        /// positive id or without a nation. If the commander's original is already in the player's
        /// list, NSYS_NOMORE_SHADOW is shown instead of the cost prompt.
        /// </summary>
        public void ButtonClicked_5555_BTN_Employ(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long priCmdPosID = parent.GetSelectedKeyValueInTable("5555_TXT_OfficePubSlot");
            if (priCmdPosID > 0)
            {
                Nation nation = GetPlayerInfo().GetMyNation();
                if (nation == null)
                {
                    return;
                }

                if (nation.IsOrigindCmdInMyCmdList(priCmdPosID))
                {
                    MsgSystem.Instance.OnMsg("NSYS_NOMORE_SHADOW", new object[0]);
                    return;
                }

                // Silver comes from GetSilverByOutOfOfficeCmd and is shown with the id in the
                // employ prompt.
                long silver = GetSilverByOutOfOfficeCmd(priCmdPosID);
                MsgSystem.Instance.OnMsg("NSYS_EMPLOY_SHADOW", new object[] { priCmdPosID, silver });
            }
        }
#endregion

        #region "5557_WIN_MailBox"
        /// <summary>
        /// Closes the send, receive and attach-item windows before deleting the mailbox window
        /// itself.
        /// </summary>
        public void ButtonClicked_5557_BTN_End(BitControl source)
        {
            Close_5556_WIN_MailSend();
            Close_5261_WIN_MailReceive();
            Close_5262_WIN_MailAttachItem();
            DeleteGUIObject(source.ParentWindow, 0f);
        }

        /// <summary>
        /// Closes the receive window before opening the send window, so the two are never opened
        /// together from here.
        /// </summary>
        public void ButtonClicked_5557_BTN_SendMail(BitControl source)
        {
            Close_5261_WIN_MailReceive();
            Open_5556_WIN_MailSend();
        }

        /// <summary>
        /// Both this button and DeleteAll open the same 5603 window, with argument 0 here and 1 for
        /// DeleteAll.
        /// </summary>
        public void ButtonClicked_5557_BTN_AutoGet(BitControl source)
        {
            Open_5603_WIN_MailGetAll(0L);
        }

        public void ButtonClicked_5557_BTN_DeleteAll(BitControl source)
        {
            Open_5603_WIN_MailGetAll(1L);
        }
        #endregion

        #region "5556_WIN_MailSend"

        /// <summary>
        /// Validates and sends a mail. Checks run in order: the recipient must not be empty, must
        /// not equal the player's own name, and the title must not be empty. The name comparison is
        /// an exact, case-sensitive string match. The body may be empty.
        /// </summary>
        public void ButtonClicked_5556_BTN_DelCollect(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            BitTextField sendManField = parent.GetControlByType<BitTextField>("5556_TXF_SendManContent");
            if (string.IsNullOrEmpty(sendManField.Text))
            {
                MsgSystem.Instance.OnMsg("MSYS_RECEIVE_WARNING", new object[0]);
                return;
            }

            string recvName = sendManField.Text;
            sendManField = null;
            CSUsersInfo.USER_INFO myInfo = CSUsersInfo.Instance.GetUserInfo(CSPlayer.Instance.GetAID());
            string myName = myInfo.PlayerName;
            if (recvName == myName)
            {
                MsgSystem.Instance.OnMsg("MSYS_NO_SELFMAIL", new object[0]);
                return;
            }

            sendManField = parent.GetControlByType<BitTextField>("5556_TXF_SendTitleLatterContent");
            if (string.IsNullOrEmpty(sendManField.Text))
            {
                MsgSystem.Instance.OnMsg("MSYS_TITLE_WARNING", new object[0]);
                return;
            }

            // The title and body are passed through GetFiltedContainingBanChatField before
            // sending.
            string Title = CSBanString.Instance.GetFiltedContainingBanChatField(sendManField.Text);
            sendManField = null;

            BitTextArea percentField = parent.GetControlByType<BitTextArea>("5556_TXF_SendLatter");

            string Contents = CSBanString.Instance.GetFiltedContainingBanChatField(percentField.Text);
            percentField = null;

            BitTextField silverCheckField = parent.GetControlByType<BitTextField>("5556_TXF_SilverCheck");
            // Negative amounts are clamped to zero. Example: "-50" becomes 0.
            long sendSilverChk = CSVStream.GetInt(silverCheckField.Text);
            if (sendSilverChk < 0)
            {
                sendSilverChk = 0;
            }

            // Both silver fields are cleared right after they are read, before the packet is
            // built.
            silverCheckField.Text = string.Empty;
            BitTextField silverField = parent.GetControlByType<BitTextField>("5556_TXF_Silver");
            long sendSilver = CSVStream.GetInt(silverField.Text);
            if (sendSilver < 0)
            {
                sendSilver = 0;
            }

            silverField.Text = string.Empty;

            long Cmd0 = 0;
            long Cmd1 = 0;
            long Cmd2 = 0;
            long Item0 = 0;
            long Item1 = 0;
            long Item2 = 0;

            // Copies up to three attached commanders into Cmd0 to Cmd2; any slot without an entry
            // stays 0. Example: the list [11, 22, 33, 44] gives 11, 22 and 33, and 44 is not sent.
            // The item loop below follows the same rule.
            for (int i = 0; i < CSMailManager.Instance.CmdAttatchedList.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        Cmd0 = CSMailManager.Instance.CmdAttatchedList[i];
                        break;

                    case 1:
                        Cmd1 = CSMailManager.Instance.CmdAttatchedList[i];
                        break;

                    case 2:
                        Cmd2 = CSMailManager.Instance.CmdAttatchedList[i];
                        break;
                }
            }

            for (int i = 0; i < CSMailManager.Instance.ItemAttatchedList.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        Item0 = CSMailManager.Instance.ItemAttatchedList[i];
                        break;

                    case 1:
                        Item1 = CSMailManager.Instance.ItemAttatchedList[i];
                        break;

                    case 2:
                        Item2 = CSMailManager.Instance.ItemAttatchedList[i];
                        break;
                }
            }

            BitLabel labelAllSend = parent.GetControlByType<BitLabel>("5556_LBL_IsAllSend");
            // The visibility of 5556_LBL_IsAllSend is passed as the last argument. Afterwards the
            // send button is disabled, and nothing in this method enables it again.
            MakeMailPacket(recvName, Title, Contents, sendSilver, sendSilverChk, Cmd0, Cmd1, Cmd2, Item0, Item1, Item2, labelAllSend.Visible);
            parent.SetEnableControl<BitButton>("5556_BTN_DelCollect", false);
        }

        /// <summary>
        /// Closes the attach-item window first, then the send window.
        /// </summary>
        public void ButtonClicked_5556_BTN_End(BitControl source)
        {
            Close_5262_WIN_MailAttachItem();
            Close_5556_WIN_MailSend();
        }
        #endregion

        #region "5262_WIN_MailAttachItem"

        /// <summary>
        /// Toggles the attach-item window. If it is open, it is deleted and the mailbox is opened;
        /// otherwise the attach window is opened.
        /// </summary>
        public void ButtonClicked_5556_BTN_Attach(BitControl source)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5262_WIN_MailAttachItem");
            BitWindow attachedWindow = FindGUIWindow(path);
            if (attachedWindow != null)
            {
                DeleteGUIObject(attachedWindow, 0f);
                Open_5557_WIN_MailBox();
            }
            else
            {
                Open_5262_WIN_MailAttachItem();
            }
        }
        #endregion

        #region "5556_WIN_MailSend FriendAdd"

        public void ButtonClicked_5556_BTN_AddFriend(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            if (parent != null)
            {
                BitTextField percentField = parent.GetControlByType<BitTextField>("5556_TXF_SendManContent");
                if (CSTextBoardManager.Instance.IsCharNonCompelete(percentField.Text))
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("폰트에 있는 글자다");
                    }
                }
                else if (CSUtils.IsDebug())
                {
                    Debug.Log("폰트에 없는 글자다");
                }
            }
        }
        #endregion

        #region "5560_WIN_StateSelect"

        /// <summary>
        /// Stores countryID in LastMSGKeyValue before raising the prompt. Id 0 shows the
        /// random-choice prompt, and any other id shows a confirmation that carries the id.
        /// </summary>
        private void RequestSelectCountry(long countryID)
        {
            MsgSystem.Instance.LastMSGKeyValue = countryID;
            if (countryID == 0L)
            {
                MsgSystem.Instance.OnMsg("NSYS_CHOOSE_COUNTRY_RANDOM", new object[0]);
            }
            else
            {
                MsgSystem.Instance.OnMsg("NSYS_CHOOSE_COUNTRY_CONFIRM", new object[] { countryID });
            }
        }

        /// <summary>
        /// Choosing a country by force costs a fixed 70 gold, compared against GetMyMoney. If the
        /// player has less, only the no-gold message is shown and LastMSGKeyValue is left
        /// unchanged.
        /// </summary>
        private void RequestForceSelectCountry(long countryID)
        {
            long mygold = CSPlayer.Instance.GetMyMoney();
            long needgold = 70L;

            if (mygold < needgold)
            {
                MsgSystem.Instance.OnMsg("NSYS_NOMONEY_GOLD", new object[0]);
            }
            else
            {
                MsgSystem.Instance.OnMsg("NSYS_CHOOSE_COUNTRY_USINGGOLD", new object[] { needgold, countryID });
                MsgSystem.Instance.LastMSGKeyValue = countryID;
            }
        }

        #region "이윅선택"

        /// <summary>
        /// The Select buttons map to ids 1, 2 and 3, and RanSelect to 0, through
        /// RequestSelectCountry. The Constraint buttons pass the same ids to the gold-cost path.
        /// </summary>
        private void ButtonClicked_5560_BTN_YuiSelect(BitControl source)
        {
            RequestSelectCountry(1);
        }

        private void ButtonClicked_5560_BTN_YuiConstraint(BitControl source)
        {
            RequestForceSelectCountry(1);
        }

        private void ButtonClicked_5560_BTN_ChocSelect(BitControl source)
        {
            RequestSelectCountry(2);
        }

        private void ButtonClicked_5560_BTN_ChocConstraint(BitControl source)
        {
            RequestForceSelectCountry(2);
        }

        private void ButtonClicked_5560_BTN_OSelect(BitControl source)
        {
            RequestSelectCountry(3);
        }

        private void ButtonClicked_5560_BTN_OConstraint(BitControl source)
        {
            RequestForceSelectCountry(3);
        }

        private void ButtonClicked_5560_BTN_RanSelect(BitControl source)
        {
            RequestSelectCountry(0);
        }
        #endregion
        #endregion

        #region "관직특성"
        /// <summary>
        /// The button stores the current stipend id, and the next id is that value plus one.
        /// Example: 1203 requests 1204. If RequestStipendUpgrade returns false, the button is
        /// enabled again.
        /// </summary>
        private void ButtonClicked_5562_BTN_CityProperty(BitControl source)
        {
            long currentTableValue = source.VarkeyValue;
            if (!RequestStipendUpgrade(currentTableValue, currentTableValue + 1L))
            {
                source.Enabled = true;
            }
        }

        private void ButtonClicked_5562_BTN_BattleProperty(BitControl source)
        {
            long currentTableValue = source.VarkeyValue;
            if (!RequestStipendUpgrade(currentTableValue, currentTableValue + 1L))
            {
                source.Enabled = true;
            }
        }

        /// <summary>
        /// Uses the selected row of 5562_TXT_CityProperty instead of the button key. Because of the
        /// &amp;&amp; short-circuit, a zero or negative value never calls RequestStipendUpgrade and
        /// does not re-enable the button.
        /// </summary>
        private void ButtonClicked_5562_BTN_AddCityProperty(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long currentTableValue = parent.GetSelectedKeyValueInTable("5562_TXT_CityProperty");
            if (0L < currentTableValue && !RequestStipendUpgrade(currentTableValue, currentTableValue + 1L))
            {
                source.Enabled = true;
            }
        }

        private void ButtonClicked_5562_BTN_AddBattleProperty(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long currentTableValue = parent.GetSelectedKeyValueInTable("5562_TXT_BattleProperty");
            if (0L < currentTableValue && !RequestStipendUpgrade(currentTableValue, currentTableValue + 1L))
            {
                source.Enabled = true;
            }
        }

        /// <summary>
        /// Three checks must all pass. First, remaining trait points from player data 21073 must be
        /// above zero. Second, for a current id not ending in 0, the buff from the StipendTech
        /// column STPDT_PBUF must be on the player. Third, IsUpgradableStipend must accept the
        /// accumulated affair and battle counts.
        /// </summary>
        private bool IsUpgradableStipendState(long curStipendID, long nextStipendID)
        {
            long remainPoint = CSPlayer.Instance.GetPlayerData(0L, 21073L);
            if (remainPoint <= 0)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("관직특성포인트 남은것 없음. " + remainPoint);
                }
                return false;
            }

            long curStipendBufID;
            // Example: id 1200 skips the buff check, while 1203 requires its buff to be present.
            if (curStipendID % 10 != 0)
            {
                curStipendBufID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_PBUF", curStipendID);
                if (null == CSPlayer.Instance.GetMyPlayerBuf(curStipendBufID))
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("현재 특성버프 . " + curStipendBufID);
                    }
                    return false;
                }
            }

            long affairCnt = CSStipendInfo.Instance.AccUsingAffairCount;
            long battleCnt = CSStipendInfo.Instance.AccUsingBattleCount;
            bool isChangable;
            if (IsUpgradableStipend(curStipendID, affairCnt, battleCnt, out isChangable))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Returns true whenever the state allows the upgrade, even when IsRequestSTISKILL is
        /// already set and nothing is sent. Callers therefore leave their button alone while a
        /// request is pending. When sending, variable 17 carries the current id and variable 18 the
        /// next id, then the command is sent and _isRequestSTISKILL is set.
        /// </summary>
        private bool RequestStipendUpgrade(long curStipendID, long nextStipendID)
        {
            if (IsUpgradableStipendState(curStipendID, nextStipendID))
            {
                if (!IsRequestSTISKILL)
                {
                    long aid = CSPlayer.Instance.GetAID();
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("RequestUpgradeStipendSkill ");
                    }
                    CSGameConnector.Instance.SendVarOne(17L, curStipendID, VarOwnerType.DataVarValueList, aid);
                    CSGameConnector.Instance.SendVarOne(18L, nextStipendID, VarOwnerType.DataVarValueList, aid);
                    CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_UPGRADE_STIPENDSKILL, VarOwnerType.CommandOwnerType, aid);
                    _isRequestSTISKILL = true;
                }
                
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Raises the trait reset prompt with 30 as its argument.
        /// </summary>
        private void ButtonClicked_5562_BTN_INIT(BitControl source)
        {
            MsgSystem.Instance.OnMsg("NSYS_INIT_STIPENDSKILL", new object[] { 30 });
        }
        #endregion

        #region "5261_WIN_MailReceive"
        /// <summary>
        /// Revenge on a mail sender. The mail index comes from the window's VarkeyValue. If the
        /// mail is found, its sender aid is checked with IsAttackState under
        /// CONST_LACKTROOPS_MAILUSERATTACK before RequestAttackPopularWar. A missing mail does
        /// nothing.
        /// </summary>
        private void ButtonClicked_5261_BTN_Revenge(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            long MailIdx = parent.VarkeyValue;
            CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(MailIdx);
            if (mailInfo != null)
            {
                long SrcAid = mailInfo.GMB_SrcAID;
                if (true == CSPlayer.Instance.IsAttackState(GlobalVar.CONST_LACKTROOPS_MAILUSERATTACK, SrcAid))
                {
                    RequestAttackPopularWar(SrcAid);
                }
            }
        }
        #endregion

        #region "5564_WIN_CWar"
        private void ButtonClicked_5564_BTN_Refresh(BitControl source)
        {
            CSCWarManager.Instance.ReqeustCwarUerinfo();
        }

        private void ButtonClicked_5564_BTN_Draft(BitControl source)
        {
            Open_5390_WIN_Barracks();
        }

        private void ButtonClicked_5564_BTN_CWarStart(BitControl source)
        {
            Request_Join_Cwar();
        }

        /// <summary>
        /// Joins the cross war only from the Idle state, by sending 1 in variable 17 with
        /// CSREQ_CWAR_REQ_WAR. It is public so it can be called outside a button click.
        /// </summary>
        public void Request_Join_Cwar()
        {
            CWaringState State = CSPlayer.Instance.GetCWaringState();
            long aid = CSPlayer.Instance.GetAID();
            if (State == CWaringState.CWaringState_Idle)
            {
                CSGameConnector.Instance.SendVarOne(17L, 1L, VarOwnerType.DataVarValueList, aid);
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_CWAR_REQ_WAR, VarOwnerType.CommandOwnerType, aid);
            }
        }

        /// <summary>
        /// Leaves the cross war from any state except Default, using the same command as joining
        /// but with variable 17 set to 0. If the 5564 window is open and its auto free-war toggle
        /// is on, the toggle is switched off first.
        /// </summary>
        private void ButtonClicked_5564_BTN_CWarOut(BitControl source)
        {
            CWaringState State = CSPlayer.Instance.GetCWaringState();
            long aid = CSPlayer.Instance.GetAID();
            if (State != CWaringState.CWaringState_Default)
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/CWarUI/5564_WIN_CWar");
                BitWindow cwarWindow = FindGUIWindow(path);
                if (cwarWindow != null)
                {
                    BitToggle autoCWarFreeWarOption = cwarWindow.GetControlByType<BitToggle>("5564_TGL_AutoCWarFreeWarOption");
                    if (autoCWarFreeWarOption != null && autoCWarFreeWarOption.Value == true)
                    {
                        autoCWarFreeWarOption.Value = false;
                    }
                }
                CSGameConnector.Instance.SendVarOne(17L, 0L, VarOwnerType.DataVarValueList, aid);
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_CWAR_REQ_WAR, VarOwnerType.CommandOwnerType, aid);
            }
        }

        /// <summary>
        /// Starts matching only from the Readying state, by sending 1 in variable 17 with
        /// CSREQ_CWAR_REQ_PLAYER.
        /// </summary>
        private void ButtonClicked_5564_BTN_CWarMatching(BitControl source)
        {
            CWaringState State = CSPlayer.Instance.GetCWaringState();
            long aid = CSPlayer.Instance.GetAID();
            if (State == CWaringState.CWaringState_Readying)
            {
                CSGameConnector.Instance.SendVarOne(17L, 1L, VarOwnerType.DataVarValueList, aid);
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_CWAR_REQ_PLAYER, VarOwnerType.CommandOwnerType, aid);
            }
        }

        /// <summary>
        /// Pauses matching only from the Matching state, by sending 0 in variable 17 with the same
        /// command used to start matching.
        /// </summary>
        private void ButtonClicked_5564_BTN_CWarPause(BitControl source)
        {
            long aid = CSPlayer.Instance.GetAID();
            CWaringState State = CSPlayer.Instance.GetCWaringState();
            if (State == CWaringState.CWaringState_Matching)
            {
                CSGameConnector.Instance.SendVarOne(17L, 0L, VarOwnerType.DataVarValueList, aid);
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_CWAR_REQ_PLAYER, VarOwnerType.CommandOwnerType, aid);
            }
        }
        #endregion

        #region "5538_WIN_OpponentInfo"
        /// <summary>
        /// The target's troop object id is stored in the button's VarkeyValue; the 5162 and 5905
        /// attack buttons use the same path.
        /// </summary>
        private void ButtonClicked_5538_BTN_Attack(BitControl source)
        {
            RequestAttackInDungeon(source.VarkeyValue);
        }
        #endregion

        #region "5162_WIN_AutoBattle"
        private void ButtonClicked_5162_BTN_Attack(BitControl source)
        {
            RequestAttackInDungeon(source.VarkeyValue);
        }

        /// <summary>
        /// Clears the current selection on the local map.
        /// </summary>
        private void ButtonClicked_5163_BTN_Cancel(BitControl source)
        {
            CSLocalMapViewController.Instance.FreeSelectObject();
        }
        #endregion

        #region "5905_WIN_GAAutoBattle"
        private void ButtonClicked_5905_BTN_Attack(BitControl source)
        {
            RequestAttackInDungeon(source.VarkeyValue);
        }
        #endregion

        #region "5902_WIN_GAWarApply"
        private void ButtonClicked_5902_BTN_Out(BitControl source)
        {
            MsgSystem.Instance.OnMsg("GAWSYS_GA_OUT", new object[0]);
        }
        #endregion

        #region "Common Functions"

        /// <summary>
        /// Attacks a troop object in the default dungeon. The earlier try-attack flag is reset and
        /// any reserved TryAttack call is cancelled first, so both happen even when a later check
        /// stops the attack. A missing dungeon or target ends the method silently.
        /// </summary>
        public void RequestAttackInDungeon(long TOID)
        {
            CSLocalMapViewController.Instance.IsAlreadyTryAttack = false;
            SGTimer.CancelReserveFunctions("TryAttack");
            Dungeon defaultDungeon = DungeonManager.Instance.GetDefaultDungeon();
            if (defaultDungeon != null)
            {
                DunTroopsObject at = defaultDungeon.GetDunTroopsObject(TOID);
                if (at != null)
                {
                    // In Nest dungeons, a target whose data 23660 equals 3 is skipped without any
                    // message.
                    if (DungeonManager.Instance.GetDefaultDungeonType().Equals(DUNGEON_TYPE.Nest))
                    {
                        long readyType;
                        at.GetData(23660L, out readyType);

                        if (readyType == 3)
                        {
                            return;
                        }
                    }

                    DunTroopsObject Player = DungeonManager.Instance.GetPlayerDunTroopsObject();
                    Vector3 p1 = CSLocalMapViewController.Instance.GetTObjectPosition(DungeonManager.Instance.PlayerTOID);
                    Vector3 p2 = CSLocalMapViewController.Instance.GetTObjectPosition(TOID);
                    // 가상 라인 충돌 시도
                    if (mCam.IsLineCollistionDetection(p1, p2))
                    {
                        // A blocked line between the player and the target shows the same message
                        // as being out of range.
                        MsgSystem.Instance.OnMsg("TEXTBOX_NoAttack_Distance", new object[0]);
                        return;
                    }

                    // Attack range is 525, or 125 in Nest dungeons. Player.IsInRange decides, and
                    // failing it shows the distance message instead of calling TryAttack.
                    int LimitRange = 525;
                    if (DungeonManager.Instance.GetDefaultDungeonType().Equals(DUNGEON_TYPE.Nest))
                    {
                        LimitRange = 125;
                    }

                    if (Player.IsInRange(at, LimitRange) == false)
                    {
                        MsgSystem.Instance.OnMsg("TEXTBOX_NoAttack_Distance", new object[0]);
                        return;
                    }

                    CSLocalMapViewController.Instance.TryAttack(TOID);
                }
            }
        }
#endregion

        #region "5161_WIN_GWarResult"
        
        /// <summary>
        /// If OpenGwarResultInfo returns false, the guild war result is deleted instead.
        /// </summary>
        private void ButtonClicked_5161_BTN_GWarRank(BitControl source)
        {
            if (OpenGwarResultInfo() == false)
            {
                DeleteGWarResult();
            }
        }

        /// <summary>
        /// Disables the clicked button before sending the reservist command, and nothing here
        /// enables it again. The summon handler below follows the same pattern.
        /// </summary>
        private void ButtonClicked_5161_BTN_GWarReservist(BitControl source)
        {
            source.Enabled = false;
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_RESERVIST_FREEMODE, VarOwnerType.CommandOwnerType, aid);
        }

        private void ButtonClicked_5161_BTN_GWarSummon(BitControl source)
        {
            source.Enabled = false;
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_GWAR_WARRIOR_ALL_CMD, VarOwnerType.CommandOwnerType, aid);
        }
#endregion

        #region "5346_WIN_Challenge"
        /// <summary>
        /// Challenges the player whose aid is stored in the window's VarkeyValue. That aid goes in
        /// variable 17 before the challenge attack command.
        /// </summary>
        private void ButtonClicked_5346_BTN_Attack(BitControl source)
        {
            BitWindow parent = GetWindow(source);
            if (parent == null)
            {
                return;
            }

            if (parent != null)
            {
                long aid = CSPlayer.Instance.GetAID();
                long TargetAid = parent.VarkeyValue;
                CSGameConnector.Instance.SendVarOne(17L, TargetAid, VarOwnerType.DataVarValueList, aid);
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.CSREQ_REQ_CHALLENGE_ATTACK, VarOwnerType.CommandOwnerType, aid);
            }
        }
#endregion
    }
}

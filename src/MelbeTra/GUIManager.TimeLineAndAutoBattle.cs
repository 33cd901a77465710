/*
 * Game-client GUI glue for a partial GUIManager, covering the gold-purchase, event and coupon
 * hooks, the name and country change windows, the command cooldown timelines, the auto-battle
 * window, and the enemy-corps speech text. The timeline part depends on InitUserCommandUI filling
 * m_userCommandToUI first, because ToggleConstructTimeLineUI and UpdateTimeLine only draw commands
 * that have a window path in that map. UpdateAllTimeLine walks every user command of the player's
 * nation through UpdateTimeLine, which writes the window label and then hands the same time to
 * UpdateCoolTimeOnGUI for command-specific controls. When a cooldown runs out, UpdateTimeLine
 * schedules OnFinishedCoolTime one time through the USER_NEW_COOLTIME flag. GetAvailabeUserCommand
 * decides whether a block of timeline slots still has a free slot.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;


using LanvoTra;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region 출격
        /// <summary>
        /// Opens a purchase page chosen by platform and server type. Mobile clients return right
        /// after opening the shop page, so only desktop or web clients with ServerType.CHINA reach
        /// the billing-URL branch.
        /// </summary>
        public void CallReChargeGold()
        {
            ServerType serverType = GlobalConfig.Instance.GetServerType();
            if (GlobalConfig.Instance.IsMobile() == true)
            {
                Application.OpenURL("https://shop.example");
                return;
            }

            if (serverType == ServerType.CHINA)
            {
                // The account serial, server id, client IP and bill ticket together identify the
                // buyer, and all are passed to GenPurchaseUrl. The fixed amount and region values
                // are sent as they stand.
                ulong accountSN = (ulong)CSPlayer.Instance.GetPlayerData(0, UserInfoType.USER_SN);
                int productAmount = 100;					// 구매 수량(그문 구매 시 필요. 지금은 필요 없지만 형식 상 넣어줄 것...)
                int regionID = 1;						// 국내=1, 중국=2, 미주=3, 대만=4, 태국=5
                int domainID = (int)GlobalConfig.Instance.CurGameServerID;
                string ipAddress = GlobalConfig.Instance.Cha_MyClientIP;
                string billTicket = GlobalConfig.Instance.Cha_BillTicket;

                string ret = String.Empty;

                // If GenPurchaseUrl throws, the error is only logged and ret stays String.Empty.
                // The code then goes on and passes that empty value to the page.
                try
                {
                    ret = DLClientLib.BillTools.GenPurchaseUrl(accountSN, productAmount, regionID, domainID, ipAddress, billTicket);
                }
                catch (Exception err)
                {
                    Debug.Log(err.Message + " " + err);
                }
                // Mini clients build the query string themselves and open it in a browser. Other
                // clients ask the hosting page to open it through the JavaScript function
                // OpenGoldPage.
                if (GlobalConfig.IsMiniClient() == true)
                {
                    string URL = "https://pay.example/index.php/index";

                    // The generated value is URL-escaped because it is placed as a query parameter
                    // value next to the plain region and domain ids.
                    string encodeBillTicket = WWW.EscapeURL(ret);
                    string urlStr = String.Format("{0}?{1}={2}&{3}={4}&{5}={6}", URL, "billticket", encodeBillTicket, "regionid", regionID.ToString(), "domainid", domainID.ToString());
                    Application.OpenURL(urlStr);
                }
                else
                {
                    Application.ExternalCall("OpenGoldPage", ret, regionID, domainID);
                }
            }
            // 태국, (인도네시아, 필리핀), 베트남 스마트폰 구매
            else if (GlobalConfig.IsSmartPhone())
            {
                Application.OpenURL("https://shop.example");
            }
            // 인도네시아, 필리핀[태국, 베트남]
            else
            {
                Application.OpenURL("https://shop.example");
            }
        }

        /// <summary>
        /// Opens the event page the same two ways as the gold page: a direct URL for the mini
        /// client, or an ExternalCall into the hosting web page otherwise.
        /// </summary>
        public void CallOpenEventPage()
        {
            if (GlobalConfig.IsMiniClient() == true)
            {
                Application.OpenURL("http://events.example/client/event.html");
            }
            else
            {
                Application.ExternalCall("OpenEventPage", "The game says hello!");
            }
        }

        /// <summary>
        /// Builds a binary packet of the account serial followed by a fixed 64-byte coupon field,
        /// then sends it under command 374. The coupon key must fit in 64 ASCII bytes. A shorter
        /// key is zero-padded because the new KeyBuf starts all zero.
        /// </summary>
        public void ReQuestUsingCoupon(string StrCouponKey)
        {
            long accountSN = CSPlayer.Instance.GetPlayerData(0, UserInfoType.USER_SN);
            byte[] SendBuf = new byte[256];
            int iCurOffset = 0;
            int iSrcOffset = 0;

            byte[] KeyBuf = new byte[64];
            byte[] temp = System.Text.Encoding.ASCII.GetBytes(StrCouponKey);

            for (int i = 0; i < temp.Length; i++)
            {
                KeyBuf[i] = temp[i];
            }

            // Each PushBack call writes at iCurOffset and returns the end of what it wrote in
            // iSrcOffset. Copying that value back makes the next field follow directly, and the
            // final iCurOffset is the payload length given to SendBinaryPacket.
            VarParser.PushBackLong(accountSN, out iSrcOffset, iCurOffset, SendBuf);
            iCurOffset = iSrcOffset;
            VarParser.PushBackBinary(KeyBuf, 64, out iSrcOffset, iCurOffset, SendBuf);
            iCurOffset = iSrcOffset;

            LanvoTra.VariableStringPacket_Parameter PacketCell = new LanvoTra.VariableStringPacket_Parameter();
            PacketCell.commandID = 374;
            CSGameConnector.Instance.SendBinaryPacket(PacketCell, iCurOffset, SendBuf, VarOwnerType.DataVarValueList, (int)CSPlayer.Instance.GetAID());           
        }                
        #endregion

        #region CurCallUI
        // 이름 변경
        public void Add_5153_WIN_ChangedName(long itemID, long itemIndex)
        {
            // Opens the name-change window only if it is not already open. Before opening, it
            // hides the HUD and toggled UI; Delete_5153_WIN_ChangedName restores them, so the two
            // calls must be paired.
            string formPath = UIPathInfo.Instance.GetGUIPath("GUI/TitleUI/5153_WIN_ChangedName");

            BitWindow form = FindGUIWindow(formPath);
            if (form == null)
            {                
                DisableAllHUDUI();
                DisableToogleedUI();

                form = AddGUIObject(formPath, itemID, itemIndex);

                // For Mobage builds, the name input's maximum length is lowered to
                // GlobalVar.CONST_MOBAGE_MAXINPUT after the window is created. The control must
                // exist before it can be capped.
                if (GlobalConfig.Instance.IsMobage == true)
                {
                    BitTextField textControl = form.GetControlByType<BitTextField>("5153_TXF_NameInput");
                    if(textControl != null)
                    {
                        textControl.MaxLenght = GlobalVar.CONST_MOBAGE_MAXINPUT;
                    }
                }
            }
        }

        // 국가 변경
        public void Add_10001_WIN_ChangeCountry(long itemID, long itemIndex)
        {
            // Same open pattern as the name window: nothing happens if the window is already open,
            // and otherwise HUD and toggled UI are hidden first. Delete_10001_WIN_ChangeCountry
            // restores them.
            string formPath = UIPathInfo.Instance.GetGUIPath("GUI/TitleUI/10001_WIN_ChangeCountry");

            BitWindow form = FindGUIWindow(formPath);
            if (form == null)
            {
                DisableAllHUDUI();
                DisableToogleedUI();

                form = AddGUIObject(formPath, itemID, itemIndex);
            }
        }

        public void Delete_5153_WIN_ChangedName()
        {
            // Closes the name window only if it is open. It then rebuilds the HUD menu and
            // re-enables the toggled UI that Add_5153_WIN_ChangedName disabled.
            string formPath = UIPathInfo.Instance.GetGUIPath("GUI/TitleUI/5153_WIN_ChangedName");

            BitWindow form = FindGUIWindow(formPath);
            if (form != null)
            {
                DeleteGUIObject(form, 0.0f);
                InitHUDMenu();

                EnableToogleedUI();
            }
        }

        public void Delete_10001_WIN_ChangeCountry()
        {
            // Closes the country window if it is open, and undoes the HUD hiding done by
            // Add_10001_WIN_ChangeCountry.
            string formPath = UIPathInfo.Instance.GetGUIPath("GUI/TitleUI/10001_WIN_ChangeCountry");

            BitWindow form = FindGUIWindow(formPath);
            if (form != null)
            {
                DeleteGUIObject(form, 0.0f);
                InitHUDMenu();

                EnableToogleedUI();
            }
        }

        /// <summary>
        /// length is a byte count of UTF-16 little-endian text, so a two-character name like "AB"
        /// arrives as length 4. The name is stored for any user, but the HUD menu is rebuilt only
        /// when the renamed user is the local player.
        /// </summary>
        public void OnReceiveChangeName(long userAID, int length, params byte[] inputBuf)
        {
            string name = System.Text.Encoding.Unicode.GetString(inputBuf, 0, length);
            CSUsersInfo.Instance.UpdateUserPlayerNameInfo(name, userAID);

            long myAID = CSPlayer.Instance.GetAID();
            if (userAID == myAID)
            {
                InitHUDMenu();
            }
        }

        // 이름 변경 UI 갱신
        public void UpdateChangedName()
        {
            // Resets the open name-change window after a name attempt by showing string 3900040 in
            // the warning label and clearing the input box. Nothing happens when the window is
            // closed.
            BitWindow window = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/TitleUI/5153_WIN_ChangedName"));
            if (window != null)
            {
                BitTextField inputArea = window.GetControlByType<BitTextField>("5153_TXF_NameInput");
                BitLabel warningArea = window.GetControlByType<BitLabel>("5153_LBL_Warning");

                warningArea.Text = LanvoTra.StringManager.Instance.GetString_KR(3900040);

                inputArea.Text = string.Empty;
            }
        }
        #endregion

        // GM ChatLog
        public void ChatLog(string str)
        {
            // Posts the text into the local chat view as a normal chat line, and only when the
            // current player is a GM.
            if (CSPlayer.Instance.IsGM())
            {
                CSChatManager.Instance.Update_Chat(ChatType.NORMAL, ChatChannel.DEFAULT, str, AccountUserGrade.USERGRADE_NORMAL);
            }
        }

        #region 시계방향 TimeLine
        public bool IsRightClicking { get; set; }

        /// <summary>
        /// Fills m_userCommandToUI, the map from command id to cooldown window path that the
        /// timeline methods look up. It must run before ToggleConstructTimeLineUI or
        /// UpdateTimeLine, or those find no window to draw. The levy command uses a different
        /// window on mobile.
        /// </summary>
        public void InitUserCommandUI()
        {
            if (GlobalConfig.Instance.IsMobile())
            {
                m_userCommandToUI[GlobalVar.COMMAND_ID_LEVY] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5127_WIN_CoolInfo");
            }
            else
            {
                m_userCommandToUI[GlobalVar.COMMAND_ID_LEVY] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy");
            }

            m_userCommandToUI[GlobalVar.COMMAND_ID_GOTOWAR] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar");
            m_userCommandToUI[GlobalVar.COMMAND_ID_STRENGTHEN] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5121_WIN_CoolStrengthen");
            m_userCommandToUI[GlobalVar.COMMAND_ID_BUILD_1] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5124_WIN_CoolBuild");
            m_userCommandToUI[GlobalVar.COMMAND_ID_BUILD_2] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5125_WIN_CoolBuild_2");
        }

        /// <summary>
        /// Adds or removes the build cooldown windows for BUILD_1 through BUILD_5. The loop stops
        /// at the first build command the nation does not have, and it skips ids without a mapped
        /// window; here only BUILD_1 and BUILD_2 are mapped.
        /// </summary>
        public void ToggleConstructTimeLineUI(bool IsOpen)
        {
            LanvoTra.PlayerData.Nation myNation = CSPlayer.Instance.GetPlayerInfo().GetMyNation();
            if (myNation == null)
            {
                return;
            }

            for (long COMMAND_ID = GlobalVar.COMMAND_ID_BUILD_1; COMMAND_ID <= GlobalVar.COMMAND_ID_BUILD_5; ++COMMAND_ID)
            {
                LanvoTra.PlayerData.UserCommand userCommand = myNation.GetUserCommand(COMMAND_ID);
                if (userCommand == null)
                {
                    break;
                }

                if (m_userCommandToUI.ContainsKey(COMMAND_ID) == false)
                {
                    continue;
                }

                string formPath = m_userCommandToUI[COMMAND_ID];
                if (IsOpen)
                {
                    //건설 나가는 곳
                    AddGUIObject(formPath, 0, 0);

                    // A newly opened build window starts with its cooldown-reset button hidden.
                    // UpdateTimeLine shows it again while a cooldown runs.
                    OnUpdateInitCoolTimeBtn(userCommand, COMMAND_ID, false);
                }
                else
                {
                    //건설 들어오는 곳
                    DeleteGUIObject(formPath, 0.0f);
                }
            }
        }

        /// <summary>
        /// Refreshes one command's cooldown display. It reads the remaining time, keeps the
        /// USER_NEW_COOLTIME flag so the finish handler fires one time per cooldown, updates the
        /// mapped window's LBL_CoolTime label, and then always calls UpdateCoolTimeOnGUI with the
        /// same time.
        /// </summary>
        public void UpdateTimeLine(LanvoTra.PlayerData.UserCommand userCommand)
        {
            long COMMAND_ID = 0;
            userCommand.GetData(DLVariable.USER_COMMAND_ID, out COMMAND_ID);

            long ACTIVATION = 0;
            userCommand.GetData(DLVariable.USER_COMMAND_ACTIVATION, out ACTIVATION);

            int time = 0;
            string strTime = string.Empty;
            // While time remains, the flag is set to 1 so the next tick that finds no time left
            // knows a cooldown just ended.
            if (userCommand.IsLeftTime())
            {
                strTime = userCommand.GetLeftTimeStr();
                time = (int)userCommand.GetLeftTimeSec();

                bool temp;
                userCommand.Update(DLVariable.USER_NEW_COOLTIME, 1, out temp);
            }
            else
            {
                strTime = string.Empty;

                long isNewCooltime = 0;
                userCommand.GetData(DLVariable.USER_NEW_COOLTIME, out isNewCooltime);

                // The flag is 1 only on the first tick after a running cooldown ends.
                // OnFinishedCoolTime is then reserved 2 seconds later for this command id, and the
                // flag is cleared so later idle ticks do not schedule it again.
                if (isNewCooltime == 1)
                {
                    SGTimer.ReserveFunctions(2.0f, "OnFinishedCoolTime", CSPlayer.Hash("FIN_COMMAND_ID", COMMAND_ID));

                    bool successUpdateNewCooltime;
                    userCommand.Update(DLVariable.USER_NEW_COOLTIME, 0, out successUpdateNewCooltime);
                }
            }

            // 건설, 사병, 강화, 출격, 업적보상
            if (m_userCommandToUI.ContainsKey(COMMAND_ID))
            {
                string formPath = m_userCommandToUI[COMMAND_ID];

                BitWindow form = FindGUIWindow(formPath);
                if (form != null)
                {
                    BitLabel timeLabel = form.GetControlByType<BitLabel>("LBL_CoolTime");
                    if (timeLabel != null)
                    {
                        // The parent window's Enabled state is captured before the label and
                        // buttons change, so it can be applied again afterward.
                        BitWindow root = timeLabel.ParentWindow;
                        bool isActivate = root.Enabled;

                        long canExecute;
                        userCommand.GetData(DLVariable.USER_COMMAND_ENABLE, out canExecute);

                        //각 창이 가지고 있는 쿨타임 업데이트
                        if (strTime != string.Empty)
                        {
                            OnUpdateInitCoolTimeBtn(userCommand, COMMAND_ID, true);

                            //민심인 경우 현재 인구수 / 최대 인구수 표시
                            timeLabel.Visible = true;
                            // For the levy command, current and maximum civil population go before
                            // the time. For example, 120 of 200 with "00:05:00" left shows
                            // "(120/200) 00:05:00".
                            if (COMMAND_ID == GlobalVar.COMMAND_ID_LEVY)
                            {
                                decimal curCount = (decimal)CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, UserInfoType.CIVIL_POPULATION);
                                decimal maxCount = (decimal)CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, UserInfoType.MAX_CIVIL_POPULATION);

                                timeLabel.Text = string.Format("({0}/{1}) {2}", curCount, maxCount, strTime);
                            }
                            else
                            {
                                timeLabel.Text = strTime;
                            }

                            // Pink marks a command whose USER_COMMAND_ENABLE is 1; any other value
                            // gives bright brown. UpdateCoolTimeOnGUI uses the same rule.
                            if (canExecute == 1)
                            {
                                timeLabel.Style.normal.textColor = CSColors.PinkColor;
                            }
                            else
                            {
                                timeLabel.Style.normal.textColor = CSColors.BrightBrownColor;
                            }
                        }
                        else
                        {
                            OnUpdateInitCoolTimeBtn(userCommand, COMMAND_ID, false);

                            // 민심은 항상 표시
                            if (COMMAND_ID == GlobalVar.COMMAND_ID_LEVY)
                            {
                                decimal curCount = (decimal)CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, UserInfoType.CIVIL_POPULATION);
                                decimal maxCount = (decimal)CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, UserInfoType.MAX_CIVIL_POPULATION);

                                timeLabel.Text = string.Format("({0}/{1})", curCount, maxCount);

                                timeLabel.Style.normal.textColor = CSColors.BrightBrownColor;                                
                            }
                            else
                            {
                                timeLabel.Visible = false;
                            }
                        }

                        // If the window was disabled before this update, its disabled state is set
                        // again after the label edits.
                        if (isActivate == false)
                        {
                            root.Enabled = isActivate;
                        }
                    }
                }
            }

            // 마우스 우측버튼 Notify 처리
            UpdateCoolTimeOnGUI(COMMAND_ID, strTime, time);
        }

        /// <summary>
        /// Shows or hides the cooldown-reset button through SetHidableControl, depending on flag.
        /// Only BUILD_1 and BUILD_2 have such a button, so other command ids do nothing.
        /// </summary>
        void OnUpdateInitCoolTimeBtn(LanvoTra.PlayerData.UserCommand userCommand, long COMMAND_ID, bool flag)
        {
            // 시계방향 건설 쿨타임 초기화
            if (COMMAND_ID == GlobalVar.COMMAND_ID_BUILD_1)
            {
                var form = FindGUIForm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5124_WIN_CoolBuild"));
                SetHidableControl<BitButton>(form, "5124_BTN_INIT_CoolTime", flag);
            }
            else if (COMMAND_ID == GlobalVar.COMMAND_ID_BUILD_2)
            {
                var form = FindGUIForm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5125_WIN_CoolBuild_2"));
                SetHidableControl<BitButton>(form, "5125_BTN_INIT_CoolTime", flag);
            }
        }

        /** 커맨드 설정 쿨타임이 끝났을 때 처리
         */
        public void OnCoolTimeFinished(LanvoTra.PlayerData.UserCommand userCommand, long COMMAND_ID)
        {
            // Ids 21 to 29 are the training-slot range that UpdateCoolTimeOnGUI sends to
            // UpdateTraingCoolTime. They, and the first slot after each resource timeline base,
            // need no work on finish.
            if (COMMAND_ID >= 21 && COMMAND_ID < 30)
            {
                //하는일 없음.
            }
            // 각 자원타임라인 처리하지 말 것
            else if (COMMAND_ID == GlobalVar.Farm_TimeLine_UNIQUEID + 1 ||
                    COMMAND_ID == GlobalVar.Silver_TimeLine_UNIQUEID + 1 ||
                    COMMAND_ID == GlobalVar.Iron_TimeLine_UNIQUEID + 1)
            {
                //하는일 없음.
            }
            else if (COMMAND_ID == GlobalVar.FameTraining_TimeLine_UNIQUEID + 1)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("쿨타임 다 끝남. 특수 훈련 " + COMMAND_ID);
                }
                UpdateTrainingUI2();
            }
            else if(COMMAND_ID == GlobalVar.COMMAND_ID_GOTOWAR)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("쿨타임 다 끝남. 출전 훈련 " + COMMAND_ID);
                }
                Update_5122_LBL_MilitaryOrderNumber();
            }
            else
            {
                // Any other finished command has USER_COMMAND_ENABLE reset to 0. This puts it back
                // to the brown, not-executable color in the timeline labels.
                bool successUpdate;
                userCommand.Update(DLVariable.USER_COMMAND_ENABLE, 0, out successUpdate);
            }

            // The reset button is hidden on finish for every command, because no cooldown is left
            // to reset.
            OnUpdateInitCoolTimeBtn(userCommand, COMMAND_ID, false);
        }

        /// <summary>
        /// Updates the command-specific controls outside the generic cooldown window. The color is
        /// pink when USER_COMMAND_ENABLE is 1, and each branch uses TimeStr and LeftTimeSeconds for
        /// its own window. The command is read from the nation without a null check, so COMMAND_ID
        /// must exist there.
        /// </summary>
        void UpdateCoolTimeOnGUI(long COMMAND_ID, string TimeStr, int LeftTimeSeconds)
        {
            UnityEngine.Color availableColor = CSColors.BrightBrownColor;
            LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserCommand(COMMAND_ID);

            long canExecute;
            userCommand.GetData(DLVariable.USER_COMMAND_ENABLE, out canExecute);
            if (canExecute == 1)
            {
                availableColor = CSColors.PinkColor;
            }

            if (COMMAND_ID == GlobalVar.COMMAND_ID_LEVY)
            {
                Update_5561_LBL_LevyTimeCoolTime(TimeStr, availableColor);
            }
            // 주점
            else if (COMMAND_ID == GlobalVar.COMMAND_ID_TAVERN)
            {
                // The tavern alarm turns on when the cooldown is over and the main building level
                // reaches the tavern-alarm threshold. It turns off while time remains. Below that
                // level, the alarm keeps its previous value.
                if (LeftTimeSeconds <= 0)
                {
                    long mainBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                    if (mainBuildingLv >= (long)BuildingConditionLv.EVENT_GIFT_TavernAlarm)
                    {
                        IsPubAlarmState = true;
                    }
                }
                else
                {
                    IsPubAlarmState = false;
                }
                UpdatePubCoolTime(TimeStr, availableColor);
            }
            // 사병
            else if (COMMAND_ID >= 21 && COMMAND_ID < 30)
            {
                UpdateTraingCoolTime(COMMAND_ID, TimeStr, LeftTimeSeconds);
            }
            else if (COMMAND_ID == GlobalVar.COMMAND_ID_SELFCALLUP)
            {
                string strUIObject = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5161_WIN_Guide");
                BitWindow window = FindGUIWindow(strUIObject);

                if (window != null)
                {
                    LanvoTra.PlayerData.UserCommand userUniqueCommand = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserCommand(COMMAND_ID);
                    if (userUniqueCommand != null)
                    {
                        BitButton callDictationBtn = window.GetControlByType<BitButton>("5161_BTN_GWarReservist");
                        if (callDictationBtn != null)
                        {
                            // While the cooldown runs, the button is disabled and shows its
                            // caption plus the part of TimeStr after the first colon. For example,
                            // "01:23:45" becomes "23:45". If TimeStr has no colon, only the
                            // caption with two spaces is shown.
                            if (LeftTimeSeconds > 0)
                            {
                                callDictationBtn.Enabled = false;
                                callDictationBtn.Text = LanvoTra.StringManager.Instance.GetString_KR(3900597) + "  ";
                                int FindIndex = TimeStr.IndexOf(":");
                                if (FindIndex != -1)
                                {
                                    callDictationBtn.Text = callDictationBtn.Text + TimeStr.Substring(FindIndex + 1);
                                }
                            }
                            else
                            {
                                callDictationBtn.Text = LanvoTra.StringManager.Instance.GetString_KR(3900597);
                                callDictationBtn.Enabled = true;
                            }
                        }
                    }
                }
            }
            else if (COMMAND_ID == GlobalVar.COMMAND_ID_SUMMONSUPPLYNPC)
            {
                string strUIObject = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5161_WIN_Guide");
                BitWindow window = FindGUIWindow(strUIObject);

                if (window != null)
                {
                    LanvoTra.PlayerData.UserCommand userUniqueCommand = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserCommand(COMMAND_ID);
                    if (userUniqueCommand != null)
                    {
                        BitButton callDictationBtn = window.GetControlByType<BitButton>("5161_BTN_GWarSummon");
                        if (callDictationBtn != null)
                        {
                            if (LeftTimeSeconds > 0)
                            {
                                callDictationBtn.Enabled = false;
                                callDictationBtn.Text = LanvoTra.StringManager.Instance.GetString_KR(3941017) + "  ";
                                int FindIndex = TimeStr.IndexOf(":");
                                if (FindIndex != -1)
                                {
                                    callDictationBtn.Text = callDictationBtn.Text + TimeStr.Substring(FindIndex + 1);
                                }
                                // The summon button's content offset changes with its state: zero
                                // while cooling, and shifted up by 12 when ready.
                                callDictationBtn.Style.contentOffset = Vector2.zero;
                            }
                            else
                            {
                                callDictationBtn.Text = LanvoTra.StringManager.Instance.GetString_KR(3941017);
                                callDictationBtn.Enabled = true;
                                callDictationBtn.Style.contentOffset = new Vector2(0, -12f);
                            }
                        }

                        BitGroup callDictationItemGroup = window.GetControlByType<BitGroup>("5161_GRP_GWarSummonItem");
                        if (callDictationItemGroup != null)
                        {
                            // The item group next to the summon button is shown only when the
                            // summon is ready.
                            if (LeftTimeSeconds > 0)
                            {
                                callDictationItemGroup.Visible = false;
                            }
                            else
                            {
                                callDictationItemGroup.Visible = true;
                            }
                        }

                        BitLabel amountLabel = window.GetControlByType<BitLabel>("5161_LBL_GWarSummonItem");
                        if (amountLabel != null)
                        {
                            // The amount label takes its onNormal color if the player holds at
                            // least one of item 60238, and its onHover color otherwise.
                            long REQ_ITEM_AMOUNT = 1;
                            long itemAmount = CSItemBasicInfo.Instance.GetItemAmountTID(60238);
                            if (itemAmount >= REQ_ITEM_AMOUNT)
                            {
                                amountLabel.Style.normal.textColor = amountLabel.Style.onNormal.textColor;
                            }
                            else
                            {
                                amountLabel.Style.normal.textColor = amountLabel.Style.onHover.textColor;
                            }
                        }
                    }
                }
            }
            else if (COMMAND_ID == GlobalVar.COMMAND_ID_FameTraining)
            {
                string commanderTroops = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                BitWindow windowComTroops = FindGUIWindow(commanderTroops);
                if (windowComTroops != null)
                {
                    // Fame-training details are drawn only when the troops window is open with its
                    // training tab selected.
                    BitToggle curToggle = CmdDetailViewController2.Instance.GetCurToggle(windowComTroops);
                    if (curToggle.name == "5554_TAB_Training")
                    {
                        LanvoTra.PlayerData.UserCommand userUniqueCommand = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserCommand(COMMAND_ID);
                        if (userUniqueCommand != null)
                        {
                            BitLabel nextRBTime = windowComTroops.GetControlByType<BitLabel>("5554_LBL_FameTrainingValue");
                            if (nextRBTime != null && nextRBTime.Visible == true)
                            {
                                nextRBTime.Text = TimeStr;
                            }

                            BitButton btnCancelGroup = windowComTroops.GetControlByType<BitButton>("5554_BTN_TrainingCoolTime");
                            // The cooldown button is shown when no fame-training timeline slot is
                            // free. Otherwise it is hidden and the run button is refreshed through
                            // UpdateContentsControl.
                            if (false == IsAvailableTimeLine(GlobalVar.FameTraining_TimeLine_UNIQUEID) && btnCancelGroup != null)
                            {
                                btnCancelGroup.Visible = true;
                            }
                            else
                            {
                                btnCancelGroup.Visible = false;

                                BitButton btnRun = windowComTroops.GetControlByType<BitButton>("5554_BTN_FameTraining");
                                UpdateContentsControl(btnRun, null, 0, 0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates one training slot's time label and gauge, found by the command's TID, but only
        /// while the training tab is current.
        /// </summary>
        void UpdateTraingCoolTime(long COMMAND_ID, string TimeStr, int LeftTimeSeconds)
        {
            BitToggle curToggle = CmdDetailViewController2.Instance.GetCurToggle();
            if (curToggle != null && curToggle.name == "5554_TAB_Training")
            {
                LanvoTra.PlayerData.UserCommand userUniqueCommand = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserCommand(COMMAND_ID);
                if (userUniqueCommand != null)
                {
                    long TID;
                    userUniqueCommand.GetData(DLVariable.USER_COMMAND_TID, out TID);
                    BitLabel nextRBTime = FindTraingTimeLine(TID);
                    if (nextRBTime != null && nextRBTime.Visible == true)
                    {
                        nextRBTime.Text = TimeStr;
                    }

                    BitGauge fillArea = FindTraingTimeLineGaugeBar(TID);
                    if (fillArea != null)
                    {
                        // The gauge fills with elapsed time rather than remaining time. If
                        // CONST_TRAINING_TIME were 3600 with 600 seconds left, it would show 3000
                        // of 3600.
                        fillArea.Max_Value = GlobalVar.CONST_TRAINING_TIME;
                        fillArea.CurrentValue = GlobalVar.CONST_TRAINING_TIME - LeftTimeSeconds;
                    }
                }
            }
        }

        /// <summary>
        /// Finds a training command by its TID, not by its command id. It checks command ids 21
        /// through 21 + RB_LEVEL_INFO_COUNT inclusive and returns the first whose USER_COMMAND_TID
        /// equals CMDID. A non-positive CMDID or no match gives null.
        /// </summary>
        public LanvoTra.PlayerData.UserCommand GetTrainingCommand(long CMDID)
        {
            if (CMDID <= 0)
            {
                return null;
            }

            long count = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, UserInfoType.RB_LEVEL_INFO_COUNT);
            long firstCMID = 20;
            LanvoTra.PlayerData.UserCommand ret = null;

            // The loop runs count + 1 times, so a count of 3 checks command ids 21, 22, 23 and 24.
            // Missing commands are skipped rather than ending the search.
            for (int i = 0; i <= count; ++i)
            {
                LanvoTra.PlayerData.UserCommand userCommand = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserCommand(firstCMID + i + 1);
                long curCMID = 0;
                if (userCommand != null)
                {
                    userCommand.GetData(DLVariable.USER_COMMAND_TID, out curCMID);
                    if (curCMID == CMDID)
                    {
                        ret = userCommand;
                        break;
                    }
                }
            }

            return ret;
        }

        /** 모든 타임라인 갱신
         */
        public void UpdateAllTimeLine()
        {
            // 시계방향
            if (CSPlayer.Instance.GetPlayerInfo().GetMyNation() != null)
            {
                // Every nation command goes through UpdateTimeLine, so this call can also schedule
                // finish timers for cooldowns that just ended.
                Dictionary<long, LanvoTra.PlayerData.UserCommand> userCommandHT = CSPlayer.Instance.GetPlayerInfo().GetMyNation().m_UserCommandDataHT;
                IDictionaryEnumerator direlem = (IDictionaryEnumerator)userCommandHT.GetEnumerator();
                while (direlem.MoveNext())
                {
                    UpdateTimeLine((LanvoTra.PlayerData.UserCommand)direlem.Value);
                }
            }

            UpdateCompeteTimeLine();
        }

        /// <summary>
        /// Compares the PvP cooldown end time with the synced server time. A positive gap means the
        /// cooldown is running, which turns the PvP alarm off and shows the remaining time in the
        /// compete window.
        /// </summary>
        private void UpdateCompeteTimeLine()
        {
            long REL_TIME = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, UserInfoType.PVP_COOLTIME_DATE);
            DateTime dtRelTime = CSUtils.GetConvertedDateTimeFromLong(REL_TIME);
            TimeSpan calcSpan = dtRelTime - CSPlayer.Instance.GetCurSyncTime();


            if (calcSpan.CompareTo(TimeSpan.Zero) > 0)    // 남은 쿨타임
            {
                IsPvpAlarmState = false;
            }
            else
            {
                // With no time left, the alarm turns on only once the main building reaches the
                // PvpAlarm level. Below that level, the previous alarm state is kept.
                long mainBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                if(mainBuildingLv >= (long)BuildingConditionLv.PvpAlarm)
                {
                    IsPvpAlarmState = true;
                }
            }

            string compete = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5325_WIN_Compete");
            BitWindow window = FindGUIWindow(compete);
            if (window != null)
            {
                // CoolTimeStrings stays empty when the cooldown is over, which clears the label.
                string CoolTimeStrings = string.Empty;
                if (calcSpan.CompareTo(TimeSpan.Zero) > 0)    // 남은 쿨타임
                {
                    CoolTimeStrings = CSUtils.Instance.GetTimeStr(calcSpan);
                }
                BitLabel label = window.GetControlByType<BitLabel>("5325_LBL_CoolTimeConts");
                if (label != null)
                {
                    label.Text = CoolTimeStrings;
                }
            }
        }

        /// <summary>
        /// True when GetAvailabeUserCommand finds a usable slot after the given timeline base id.
        /// </summary>
        public bool IsAvailableTimeLine(long Time_UniqID)
        {
            if (GetAvailabeUserCommand(Time_UniqID) == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks one command's own remaining time. A command the nation does not have counts as
        /// having no time left.
        /// </summary>
        public bool IsTrainingCoolTimeLeft(long Command_ID)
        {
            LanvoTra.PlayerData.Nation myNation = CSPlayer.Instance.GetPlayerInfo().GetMyNation();
            LanvoTra.PlayerData.UserCommand comCd = myNation.GetUserCommand(Command_ID);
            if (comCd == null)
            {
                return false;
            }

            return comCd.IsLeftTime();
        }

        // Command_ID는 기본 command이며 이것에 해당하는 cool time command가 사용 가능한지 확인한다
        public bool IsCoolTimeLeft(long Command_ID)
        {
            // The timeline base is the command id rounded down to a multiple of ten, so 23 checks
            // slots after 20. The result is true when that block has no free slot. A command the
            // nation lacks returns false before the block is checked.
            LanvoTra.PlayerData.Nation myNation = CSPlayer.Instance.GetPlayerInfo().GetMyNation();
            LanvoTra.PlayerData.UserCommand comCd = myNation.GetUserCommand(Command_ID);
            if (comCd == null)
            {
                return false;
            }

            return !IsAvailableTimeLine((Command_ID - (Command_ID % 10)));
        }

        #region 검색

        // 사용 가능한 Timeline을 찾는다
        //인덱스는 GlobalVar에 있는것 사용
        public LanvoTra.PlayerData.UserCommand GetAvailabeUserCommand(long Time_UniqID)
        {
            // Scans slots Time_UniqID + 1 upward while i stays below Min_CWarWinRateBattleCount,
            // and stops at the first missing command.
            long Command_ID = Time_UniqID;

            LanvoTra.PlayerData.Nation myNation = CSPlayer.Instance.GetPlayerInfo().GetMyNation();

            for (int i = 1; i < Min_CWarWinRateBattleCount; i++)
            {
                Command_ID = (Time_UniqID + i);
                LanvoTra.PlayerData.UserCommand userCommand = myNation.GetUserCommand(Command_ID);
                if (userCommand == null)
                {
                    break;
                }

                // A slot with no time left is free. A slot still cooling counts as free only if
                // its left time does not exceed the max cool time for that id and its
                // USER_COMMAND_ENABLE is 0. Other slots are skipped, and null means none
                // qualified.
                double curCoolTime = userCommand.GetLeftTimeSec();
                long coolTime = LanvoTra.PlayerData.GlobalInfo.Instance.GetMaxCoolTime(Command_ID);
                if (curCoolTime > 0)
                {
                    if (curCoolTime <= coolTime)
                    {
                        long IsEnabled;
                        userCommand.GetData(DLVariable.USER_COMMAND_ENABLE, out IsEnabled);
                        if (IsEnabled == 0)
                        {
                            return userCommand;
                        }
                    }
                }
                else
                {
                    return userCommand;
                }
            }

            return null;
        }
        #endregion
        #endregion

        #region 자동전투
        /// <summary>
        /// Sets the flag that lets the settings window turn display output off, then opens the
        /// simulation window. EndAutoBattle reverses both.
        /// </summary>
        public void StartAutoBattle()
        {
            // 설정창에서 화면 출력 끄기 허용
            CSUtils.Instance.IsDisalbeDisPlay = true;

            Open5284_WIN_AutoBattleSimulation();
        }

        public void EndAutoBattle()
        {
            // 설정창에서 화면 출력 끄기 허용 해제
            CSUtils.Instance.IsDisalbeDisPlay = false;

            Close5284_WIN_AutoBattleSimulation();

            // The auto-battle target id is cleared so a later session starts without one.
            m_AutoBattleTargetID = 0;
        }

        private void Open5284_WIN_AutoBattleSimulation()
        {
            // Opens the window only if it is not already open. The mail user-info tooltip and the
            // gear window are closed first.
            string path = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5284_WIN_AutoBattleSimulation");
            BitWindow form = FindGUIWindow(path);
            if (form == null)
            {
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/ToolTips/5346_TLT_TMail_UserInfo"), 0.0f);
                // 장비아이템창 오픈 중이면 닫음
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"), 0.0f);
                AddGUIObject(path, 0, 0);
            }
        }

        /// <summary>
        /// Returns true only when an open simulation window was actually removed.
        /// </summary>
        public bool Close5284_WIN_AutoBattleSimulation()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5284_WIN_AutoBattleSimulation");
            BitWindow form = FindGUIWindow(path);
            if (form != null)
            {
                DeleteGUIObject(form, 0.0f);
                return true;
            }

            return false;
        }

        public void Update_5284_LBL_RemainTime()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5284_WIN_AutoBattleSimulation");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                BitLabel label = window.GetControlByType<BitLabel>("5284_LBL_RemainTime");
                if (label != null)
                {
                    // The remaining time uses the local clock DateTime.Now, while the PvP timeline
                    // uses the synced server time. A positive span gets string 3900652 and " : "
                    // before it; a span of zero or less is passed straight to GetTimeStr.
                    TimeSpan remainTime = CSPlayer.Instance.AutoBattle_expireTime - DateTime.Now;
                    if (remainTime.CompareTo(TimeSpan.Zero) > 0)
                    {
                        label.Text = LanvoTra.StringManager.Instance.GetString_KR(3900652) + " : " + CSUtils.Instance.GetTimeStr(remainTime);
                    }
                    else
                    {
                        label.Text = CSUtils.Instance.GetTimeStr(remainTime);
                    }
                }
            }
        }

        public void Update5284_LBL_AutoBattleCount()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5284_WIN_AutoBattleSimulation");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                // The label's text comes entirely from UpdateContentsControl, with no extra
                // arguments.
                BitLabel label = window.GetControlByType<BitLabel>("5284_LBL_AutoBattleCount");
                UpdateContentsControl(label, null, 0, 0);
            }
        }
        #endregion

        #region 원정
        /// <summary>
        /// Does nothing unless the enemy-corps window is open. It then looks up the position's
        /// nation id from the TroopsPosition CSV and refreshes the window through
        /// OpenAssetUI_5292_WIN_GoToWarEnemyCorps.
        /// </summary>
        public void UpdateAssetUI_5292_WIN_GoToWarEnemyCorps(long troopsPosID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                long ASC_NATION_ID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", troopsPosID);
                OpenAssetUI_5292_WIN_GoToWarEnemyCorps(ASC_NATION_ID, troopsPosID);
            }
        }

        /// <summary>
        /// Builds the color-tagged enemy speech for a troops position and reports through
        /// enableCorps whether it can be attacked. An unowned position or a failed attack check
        /// gives false.
        /// </summary>
        string GetString_5292_LBL_CorpsEnemySpeech(long troopsPosID, out bool enableCorps)
        {
            long nation_ID = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(troopsPosID, UserInfoType.ASC_TROOPSPOS_NAT);
            if (nation_ID <= 0)
            {
                // 전투 불가능.. 빈땅입니다.
                enableCorps = false;
                // Random.Range with int bounds excludes the upper bound, so this picks one of two
                // consecutive text ids, 3900139 or 3900140. The refusal branch does the same with
                // 3900136 or 3900137.
                int textID = 3900139 + UnityEngine.Random.Range(0, 2);
                return "{C D9C4A3FF}" + LanvoTra.StringManager.Instance.GetString_KR(textID);
            }

            long errorStringID = 0;
            // IsAttackableTroops also outputs the id of the reason string used when the attack is
            // refused.
            enableCorps = CSLocalMapViewController.Instance.IsAttackableTroops(troopsPosID, out errorStringID);
            if (enableCorps == true)
            {
                // 전투 가능 aleady-to-Go nation
                long commandID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", troopsPosID);
                // An attackable position speaks the dialogue of the commander named in its
                // TPOS_GENERAL_CMD column.
                return "{C D9C4A3FF}" + CSVDataParser.Instance.GetKoreanName("Commander2", "CMD_DIALOGUE_TXT", commandID);
            }
            else
            {
                string failString = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", errorStringID);
                int textID = 3900136 + UnityEngine.Random.Range(0, 2);

                // The refusal reason gets one color tag and the random follow-up line gets the
                // other, with a space between them.
                return "{C AA0000FF}" + failString + "{C D9C4A3FF} " + LanvoTra.StringManager.Instance.GetString_KR(textID);
            }
        }
        #endregion
    }
}

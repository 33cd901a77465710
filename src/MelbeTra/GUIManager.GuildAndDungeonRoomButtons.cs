/*
 * Turns clicks and toggles in the combined-dungeon lobby, dungeon-result, coupon, chat and guild
 * windows of this partial GUIManager into validation, popup messages and server requests. Most
 * handlers follow one path: find the owning window, read a selected table key or a text field,
 * check it locally (selection made, not the player's own ID, text not empty, banned words
 * filtered), then send a request through CSGameConnector or GuildManager and close the window.
 * Validation failures usually show a MsgSystem message by key and leave the window open, but
 * several guild confirm handlers close their window on every path. Windows that are chained hand
 * their target ID to each other through the window's VarkeyValue, as the lobby room and password
 * windows do with the channel ID.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LanvoTra;
using LanvoTra.PlayerData;
using DLClientLib;
using RENNOTIA;

namespace MelbeTra
{
    public partial class GUIManager
    {
        //////////////////////////////////// 통합답변창///////////////////////////////
        public void ButtonClicked_5524_BTN_Create(BitControl source)
        {
            // Closes the lobby list before opening the room-creation window, so only one of the
            // two is shown at a time.
            DeleteGUIObject(source.ParentWindow, 0.0f);
            OpenCombiCreateRoom();
        }

        public void ButtonClicked_5525_BTN_Create(BitControl source)
        {
            // GetWindow may return null, in which case the click is ignored and nothing is sent.
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            // A negative selection value means no dungeon row is selected; the player is told so
            // and no room is requested.
            long dungeonID = thisWindow.GetSelectedGridGroupValue("5525_LST_DungeonList");
            if (dungeonID < 0)
            {
                MsgSystem.Instance.OnMsg("MSYS_DUNGEON_NOSELECT");
                return;
            }

            BitTextField titleEdit = thisWindow.GetControlByType<BitTextField>("5525_TXF_SubjectConts");    // 방제
            BitTextField passwordEdit = thisWindow.GetControlByType<BitTextField>("5525_TXF_PasswordConts");    // 암호 
            if (string.IsNullOrEmpty(titleEdit.Text))
            {
                MsgSystem.Instance.OnMsg("MSYS_ROOMTITLE_EMPTY");     // 방제 입력해라는 메시지 출력
                return;
            }

            // The title is saved to PlayerPrefsInfo before the password is checked, so it is kept
            // even when the password is then rejected and the window stays open.
            PlayerPrefsInfo.Instance.SetDungeonName(titleEdit.Text);
            // An empty password field creates an open room by sending 0 as the password, so 0 acts
            // as "no password" in RequestMakeChannel_Dun.
            if (string.IsNullOrEmpty(passwordEdit.Text))
            {
                string filteredText = CSBanString.Instance.GetFiltedContainingBanChatField(titleEdit.Text);
                CSGameConnector.Instance.RequestMakeChannel_Dun(filteredText, dungeonID, 0);
                DeleteGUIObject(thisWindow, 0.0f);
            }
            else        // 암호 입력함
            {
                // Passwords must parse to at least 1000: a parsed value of 999 clears the field,
                // shows a message and leaves the window open, while 1234 is sent with the filtered
                // title.
                long password = LanvoTra.CSVStream.GetInt(passwordEdit.Text);
                if (password < 1000)
                {
                    passwordEdit.Text = string.Empty;
                    MsgSystem.Instance.OnMsg("MSYS_PASSWORD_MISTAKE");
                }
                else
                {
                    string filteredText = CSBanString.Instance.GetFiltedContainingBanChatField(titleEdit.Text);
                    CSGameConnector.Instance.RequestMakeChannel_Dun(filteredText, dungeonID, password);
                    DeleteGUIObject(thisWindow, 0.0f);
                }
            }
          
        }

        public void ButtonClicked_5524_BTN_Join(BitControl source)  // 통합 던전 입장
        {
            BitWindow thisWindow = GetWindow(source);
            if(thisWindow == null)
            {
                return;
            }

            // The selected table row's key is the channel ID, which is mapped to its dungeon; a
            // result of zero or less ends the handler silently and leaves the lobby open.
            long channelID = thisWindow.GetSelectedKeyValueInTable("5524_TXT_RoomList");
            long dungeonID = GetChannelIDToDungeonID(channelID);

            if(dungeonID > 0)
            {                
                // The player's troop for that dungeon is checked before joining; if the check
                // fails only a message is shown and the lobby stays open.
                if (CheckDunTroop(dungeonID) == true)           //로직상 입장시 부대 확인해야한다.
                {
                    if(CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("Scenario Check");
                    }

                    // A password room opens the password window for this channel instead of
                    // joining; an open room is joined at once with password 0, matching how open
                    // rooms are created.
                    if (CheckPasswordRoom(channelID) == true)
                    {
                        OpenCombiPassword(channelID);
                    }
                    else
                    {
                        CSGameConnector.Instance.RequestJoinChannel(channelID, 0);
                    }

                    // The lobby is closed on both join paths, including the one that only opens
                    // the password window.
                    DeleteGUIObject(thisWindow, 0.0f);
                }
                else        // 부대편성이 허약함
                {
                    MsgSystem.Instance.OnMsg("MSYS_MISSION_IMPERFECT");
                }
            }
        }

        public void ButtonClicked_5525_BTN_End(BitControl source)           // 던전 선택창에서 나간다. 나가기 버튼
        {
            // Leaving the dungeon selection window goes back to the waiting room rather than just
            // closing.
            DeleteGUIObject(source.ParentWindow, 0.0f);
            OpenCombiWaitingRoom();
        }

        public void ButtonClicked_5529_BTN_Close(BitControl source)     // 비밀번호 입력창에서 나간다.
        {
            DeleteGUIObject(source.ParentWindow, 0.0f);
            OpenCombiWaitingRoom();
        }

        public void ButtonClicked_5526_BTN_Out(BitControl source)
        {
            // The room window stores its channel ID in VarkeyValue, so no table selection is
            // needed to leave.
            BitWindow thisWindow = source.ParentWindow;
            long channelID = thisWindow.VarkeyValue;
            // The leave request is sent before the room window is closed and the waiting room
            // reopened.
            CSGameConnector.Instance.RequestLeaveChannel(channelID);

            DeleteGUIObject(thisWindow, 0.0f);
            OpenCombiWaitingRoom();
        }

        public void ButtonClicked_5524_BTN_ArrowLeft(BitControl source)
        {           // 던젼 리스트
            // Steps the room list one page back; the right arrow below steps it one page forward
            // through the same update method.
            Update_5524_TXT_RoomList(PageDataInven.RequestPageType.RPType_Before);
        }

        public void ButtonClicked_5524_BTN_ArrowRight(BitControl source)
        {           // 던젼 리스트
            Update_5524_TXT_RoomList(PageDataInven.RequestPageType.RPType_After);
        }

        /// <summary>
        /// Unlike the other handlers, this one checks source for null rather than the result of
        /// GetWindow.
        /// </summary>
        public void ButtonClicked_5529_BTN_Join(BitControl source)
        {
            if (source != null)
            {
                BitWindow thisWindow = source.ParentWindow;
                // The channel ID is read from the password window's VarkeyValue, which holds the
                // room the player picked in the lobby.
                long channelID = thisWindow.VarkeyValue;
                BitTextField passwordEdit = thisWindow.GetControlByType<BitTextField>("5529_TXF_PasswordConts");    // 암호 
                // The entered text is parsed and sent as is; the 1000 minimum applied when
                // creating a room is not checked here.
                long password = LanvoTra.CSVStream.GetInt(passwordEdit.Text);

                CSGameConnector.Instance.RequestJoinChannel(channelID, password);

                DeleteGUIObject(thisWindow, 0.0f);
            }
        }

        public void ButtonClicked_5526_BTN_Banishment(BitControl source)
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            // The selected user row's key is an account ID; comparing it with the player's own AID
            // picks which confirmation message is shown.
            long targetUserID = thisWindow.GetSelectedKeyValueInTable("5526_TXT_UserList");            
            long myAID = CSPlayer.Instance.GetAID();

            if (targetUserID == myAID)
            {
                // Both branches only raise a message, with the target ID as its argument; no
                // banishment request is sent from this handler.
                MsgSystem.Instance.OnMsg("MSYS_BANISHMENT_SELF", new object[] { targetUserID });
            }
            else
            {
                MsgSystem.Instance.OnMsg("MSYS_BANISHMENT_HOST", new object[] { targetUserID });
            }
        }

        public void ButtonClicked_5526_BTN_Whisper(BitControl source)
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            long userID = thisWindow.GetSelectedKeyValueInTable("5526_TXT_UserList");

            // Whispering needs a selected user (ID above zero) who is not the player; otherwise
            // the click does nothing.
            if (userID > 0 && userID != CSPlayer.Instance.GetAID())
            {
                string playerName = CSUsersInfo.Instance.GetPlayerName(userID);
                Set_ChatChannel_Wishper(playerName);
            }
        }

        public void ButtonClicked_5526_BTN_Start(BitControl source)
        {
            long aid = CSPlayer.Instance.GetAID();
            // Sends the start-vote command with the player's own AID as the only value.
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_START_DUN_VOTE, VarOwnerType.CommandOwnerType, aid);
            // On mobile the main menu button of the bottom HUD window is disabled after the vote
            // starts; other platforms leave it enabled.
            if (GlobalConfig.Instance.IsMobile())
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
                BitWindow window = FindGUIWindow(path);
                window.SetEnableControl<BitButton>("5133_BTN_MainMenu", false);
            }
        }


        /// <summary>
        /// Auto multi-dungeon start is allowed only with the VIP buff; without it only an error
        /// message is shown.
        /// </summary>
        public void ButtonClicked_5526_BTN_MultiStart(BitControl source)
        {
            //VIP 버프 체크
            if (CSPlayer.Instance.IsHavingVIPbuf())
            {
                BitWindow thisWindow = source.ParentWindow;
                long channelID = thisWindow.VarkeyValue;
                // The room's channel ID is mapped to its dungeon, and that dungeon ID is kept in
                // TempAutoDungeonID for later use.
                long dungeonID = GetChannelIDToDungeonID(channelID);

                CSPlayer.Instance.TempAutoDungeonID = dungeonID;

                long settingCount = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21195);
                long remainCount = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21093);
                // The run count shown is the smaller of the two player values; for example 3
                // remaining against a setting of 5 shows 3.
                long minCount = Math.Min(remainCount, settingCount);

                MsgSystem.Instance.OnMsg("SYS_Auto_Dun", new object[] { minCount });
            }
            else
            {
                MsgSystem.Instance.OnMsg("NSYS_RAID_CON_BATTLE_ERROR");
            }
        }

        /// <summary>
        /// Does the same vote start and mobile menu lock as the Start button, then adds a
        /// reservation for the given dungeon.
        /// </summary>
        public void Start_AutoMultiDungeon(long DungeonID)
        {
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_START_DUN_VOTE, VarOwnerType.CommandOwnerType, aid);
            if (GlobalConfig.Instance.IsMobile())
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
                BitWindow window = FindGUIWindow(path);
                window.SetEnableControl<BitButton>("5133_BTN_MainMenu", false);
            }

            // The reservation object gets the dungeon ID before it is handed to the Reservation
            // singleton under MULTI_DUNGEON.
            RENNOTIA.Reservation.MultiDungeon obj = new RENNOTIA.Reservation.MultiDungeon(3);
            obj.DungeonID = DungeonID;
            RENNOTIA.Reservation.Reservation.Instance.reserve(RENNOTIA.Reservation.ContentsEnum.MULTI_DUNGEON, obj);
        }

        public void ButtonClicked_5531_BTN_Out(BitControl source)
        {
            // Leaving the dungeon only shows a message here; no leave command is sent from this
            // handler.
            MsgSystem.Instance.OnMsg("DSYS_INDUNGEON_OUT");
        }

        public void ButtonClicked_5531_BTN_Score(BitControl source)
        {
            OpenDunResultInfo();
        }

        public void ButtonClicked_5533_BTN_Reservist(BitControl source)
        {
            Open_5390_WIN_Barracks();
        }

        public void ButtonClicked_5100_BTN_SelectChannel(BitControl source)
        {
            Open_5550_WIN_ChatingChannel();
        }

        /// <summary>
        /// The five Return buttons pass zero-based slot indexes 0 to 4 into ReturnDunSelected.
        /// </summary>
        public void ButtonClicked_5528_BTN_Return_1(BitControl source)      // 결과창에서 인원구성 버튼
        {
            ReturnDunSelected(0);
        }

        public void ButtonClicked_5528_BTN_Return_2(BitControl source)
        {
            ReturnDunSelected(1);
        }
        public void ButtonClicked_5528_BTN_Return_3(BitControl source)
        {
            ReturnDunSelected(2);
        }
        public void ButtonClicked_5528_BTN_Return_4(BitControl source)
        {
            ReturnDunSelected(3);
        }
        public void ButtonClicked_5528_BTN_Return_5(BitControl source)
        {
            ReturnDunSelected(4);
        }

        private void HighlightPDunOutBtn()
        {
            // The Out button is highlighted only while the player level is 40 or less; at 41 and
            // above nothing is highlighted.
            long playerLv = CSUsersInfo.Instance.GetPlayerLevel();

            if (playerLv <= 40)
            {
                HighLightControl(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5531_WIN_PrivateOperation"), "5531_BTN_Out", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
            }
        }

        /// <summary>
        /// Same five slot indexes as the combined result buttons, then the Out button is
        /// highlighted for low-level players.
        /// </summary>
        public void ButtonClicked_5535_BTN_Return_1(BitControl source)      // 결과창에서 인원구성 버튼
        {
            ReturnDunSelected(0);
            HighlightPDunOutBtn();
        }
        public void ButtonClicked_5535_BTN_Return_2(BitControl source)
        {
            ReturnDunSelected(1);
            HighlightPDunOutBtn();
        }
        public void ButtonClicked_5535_BTN_Return_3(BitControl source)
        {
            ReturnDunSelected(2);
            HighlightPDunOutBtn();
        }
        public void ButtonClicked_5535_BTN_Return_4(BitControl source)
        {
            ReturnDunSelected(3);
            HighlightPDunOutBtn();
        }
        public void ButtonClicked_5535_BTN_Return_5(BitControl source)
        {
            ReturnDunSelected(4);
            HighlightPDunOutBtn();
        }
   
        public void ButtonClicked_5528_BTN_RefillCount(BitControl source)
        {
            // When IsClickGoldUseBtn returns true the handler stops before requesting the refill;
            // the combined result passes a fixed key and the refill type 0.
            if(GuiUtil.IsClickGoldUseBtn("DUN_BTN_RefillCount")) return;
            Request_Rechage_DunReturnCount(0);
        }

        public void ButtonClicked_5528_BTN_GiveUp(BitControl source)
        {   //노멀 모험 - 포기하기 버튼
            // The give-up UI update runs before the remove-mission command is sent.
            UpdateNormalDunReturnUI(true);
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_REMOVE_MISSION_PROGRESSED_DUN, VarOwnerType.CommandOwnerType, aid);
        }

        public void ButtonClicked_5535_BTN_GiveUp(BitControl source)
        {   //사적 임무 - 포기하기 버튼
            // Private missions use their own result UI update but send the same remove command as
            // the normal give-up.
            UpdatePrivateDunReturnUI(true);
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_REMOVE_MISSION_PROGRESSED_DUN, VarOwnerType.CommandOwnerType, aid);
        }

        public void ButtonClicked_5535_BTN_RefillCount(BitControl source)
        {
            // The private result passes the button's own name to the gold check and asks for
            // refill type 1.
            if (GuiUtil.IsClickGoldUseBtn(source.name)) return;
            Request_Rechage_DunReturnCount(1);
        }

        /// <summary>
        /// Picks the result form of the default dungeon type and disables its GiveUp button, so a
        /// start cannot be followed by a give-up from that form.
        /// </summary>
        private void ReturnDunSelected(int index)
        {
            DUNGEON_TYPE dunType = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType();
            // Types other than COMBI and PRIVATE skip the button step and go straight to the
            // requests below.
            if (dunType == DUNGEON_TYPE.COMBI)
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5528_WIN_CombiResult");
                BitForm form = FindGUIForm(path);
                SetEnableControl<BitButton>(form, "5528_BTN_GiveUp", false);
            }
            else if (dunType == DUNGEON_TYPE.PRIVATE)
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5535_WIN_PrivateResult");
                BitForm form = FindGUIForm(path);
                SetEnableControl<BitButton>(form, "5535_BTN_GiveUp", false);
            }
            long aid = CSPlayer.Instance.GetAID();
            // The chosen slot index is sent as a value first and the start command right after,
            // both carrying the player's AID, keeping that order of sends.
            CSGameConnector.Instance.SendVarOne((long)PlayerValueMapID.DUMMY, (long)index, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_START_DUNGEON, VarOwnerType.CommandOwnerType, aid);
        }

        private void ButtonClicked_5584_BTN_Confirm(BitControl source)     // 쿠폰 확인
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }
            // The button is disabled, with AutoDisableTime set to 10 seconds, before the coupon
            // request is sent.
            BitButton bitBox = (BitButton)source;
            bitBox.AutoDisableTime = 10.0f;
            bitBox.Enabled = false;

            BitTextField couponEdit = thisWindow.GetControlByType<BitTextField>("5584_TXF_NameConts"); //쿠폰번호
            // The coupon text goes to ReQuestUsingCoupon as typed, with no empty check here.
            ReQuestUsingCoupon(couponEdit.Text);
        }

        private void ButtonClicked_5101_BTN_Clear(BitControl source)
        {
            // Only the chat tab currently selected is cleared, then the chat output label is
            // redrawn.
            CSChatManager.Instance.Clear(ChatoutViewController.Instance.CurSecelctedTab);
            Update_5101_LBL_ChatOut();
        }

        /// <summary>
        /// The End and Close buttons both close the guild window the same way.
        /// </summary>
        private void ButtonClicked_5540_BTN_End(BitControl source) => Close_5540_WIN_Guild();

        private void ButtonClicked_5540_BTN_Close(BitControl source) => Close_5540_WIN_Guild();

      
        private void ButtonClicked_5540_BTN_PublicizeCreate(BitControl source)
        {
            // The guild window is closed before the create window opens.
            Close_5540_WIN_Guild();
            Open_5541_WIN_GuildCreate();
        }

        private void ButtonClicked_5540_BTN_PublicizeJoin(BitControl source)
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            // The selected row key in the publicize list is a guild ID; a value of zero or less
            // means nothing is selected.
            long guildID = thisWindow.GetSelectedKeyValueInTable("5540_TXT_PublicizeList");
            if (CSUtils.IsDebug()) UnityEngine.Debug.Log("GuildID.ToString() " + guildID.ToString());
            if (guildID > 0)    // 길드 가입 신청
            {
                // A selected guild first has its detail info requested rather than being applied
                // to directly.
                GuildManager.Instance.RequestGuildDetailInfo(guildID);
            }
            else // 길드 가입 신청하는 길드를 선택하지 않았음
            {
                MsgSystem.Instance.OnMsg("GDSYS_NOSELECTED_LIST");
            }
        }

        private void ButtonClicked_5540_BTN_PublicizeCancel(BitControl source)
        {
            // Cancelling a publicized application sends the player's own AID to GuildManager.
            long aid = CSPlayer.Instance.GetAID();
            GuildManager.Instance.AckyGuilWithdrawal(aid);
        }


        private void ButtonClicked_5540_BTN_PublicizeArrowLeft(BitControl source)
        {
            // The arrow is disabled and the page number is changed; no bound for the page value is
            // checked in this handler.
            source.Enabled = false;
            GuildManager.Instance.CurGuildPage--;
        }

        private void ButtonClicked_5540_BTN_PublicizeArrowRight(BitControl source)
        {
            source.Enabled = false;
            GuildManager.Instance.CurGuildPage++;
        }

        private void ButtonClicked_5540_BTN_InfoDissolution(BitControl source)      // 길드 해체
        {
            // Disbanding and withdrawing here only raise confirmation messages; the actual
            // requests are sent elsewhere.
            MsgSystem.Instance.OnMsg("GDSYS_MASTER_OUT");
        }

        private void ButtonClicked_5540_BTN_InfoWithdrawal(BitControl source)   // 길드 탈퇴
        {
            MsgSystem.Instance.OnMsg("GDSYS_MEMBER_OUT");
        }

        private void ToggleChanged_5540_TGL_AutoJoin(BitControl source) // 자동 가입 <-> 길드 마스터 승인
        {
            UnityEngine.Debug.Log("ToggleChanged_5540_TGL_AutoJoin CALLED");
            // The cast gives null when the source is not a BitToggle, and then only a log line is
            // written.
            BitToggle tgl = source as BitToggle;
            if (tgl != null)
            {
                // The join type is read from the toggle's new value: on gives 1, off gives 0.
                long newJoinType = tgl.Value ? 1 : 0;
                UnityEngine.Debug.Log("ToggleChanged_5540_TGL_AutoJoin newJoinType: " + newJoinType);
                // The toggle is flipped back to its previous value and disabled after the value is
                // read, so the click alone does not leave it in the new state.
                tgl.Value = !tgl.Value;
                tgl.Enabled = false;

                GuildManager.Instance.RequestUpdateGuildJoinType(newJoinType);
                UnityEngine.Debug.Log("ToggleChanged_5540_TGL_AutoJoin request sent");
            }
            else
            {
                UnityEngine.Debug.Log("ToggleChanged_5540_TGL_AutoJoin tgl is NULL");
            }
        }

        private void ButtonClicked_5540_BTN_InfoCommission(BitControl source)    // 위임
        {
            Open_5543_WIN_GuildCommission();
        }
   
        private void ButtonClicked_5540_BTN_InfoModification(BitControl source) // 수정
        {
            // The flag inventory is initialised before the banner window opens.
            GuildFlagInven.Instance.InitGuildFlagInven();
            Open_5544_WIN_GuildBanner();
        }
   
        private void ButtonClicked_5540_BTN_InfoIntroduce(BitControl source)    // 소개수정
        {
            Open_5547_WIN_GuildIntroduction();
        }

        private void ButtonClicked_5540_BTN_InfoLevelUP(BitControl source)   // 길드 레벨업
        {
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("sadfjsdlfkjksldf");
            }
            GuildManager.Instance.ReqGuildLevelUp();
        }

        private void ButtonClicked_5540_BTN_EstablishAttend(BitControl source)  // 출석하기
        {
            GuildManager.Instance.RequestAttendance();
        }

        private void ButtonClicked_5540_BTN_InfoAnnounceRevise(BitControl source)   // 공지수정
        {
            Open_5548_WIN_GuildAnnounce();
        }

        private void ButtonClicked_5540_BTN_EstablishUse(BitControl source)     // 길드 스킬 사용
        {
            // The button's VarkeyValue carries the guild skill kind; the skill is used only when
            // CheckUseGuildSkill passes.
            long data1 = source.VarkeyValue;          // 길드스킬 종류
            if (CheckUseGuildSkill(data1) == true)
            {
                GuildManager.Instance.ActUseGuildSkill(data1);
            }
        }

        private void ButtonClicked_5540_BTN_EstablishBasicDevelop(BitControl source)
        {
            // The button's VarkeyValue carries the building kind; the level-up request is sent
            // only when CheckGuildBuildingLevelUp passes.
            long guildBuildingID = source.VarkeyValue;          // 길드 건축물 종류
            if (CheckGuildBuildingLevelUp(guildBuildingID) == true)         // 다들 한번씩 체크하고 넘어감
            {
                GuildManager.Instance.ReqGuildBuilingLevelUp(guildBuildingID);
            }
        }

        private void ButtonClicked_5540_BTN_MemberIntrod(BitControl source)     // 길드 멤버 개인 소개 수정
        {
            Open_5549_WIN_UserIntrodcution();
        }
        private void ButtonClicked_5540_BTN_InfoContribute(BitControl source)       // 은화 공헌
        {
            Open_5553_WIN_SilverContribute();
        }

        private void ButtonClicked_5540_BTN_MemberMail(BitControl source)
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            // The selected member row key is used as the mail target, and the guild window is
            // closed before the reply window opens.
            long targetAID = thisWindow.GetSelectedKeyValueInTable("5540_TXT_MemberList");

            DeleteGUIObject(thisWindow, 0.0f);
            ReplyLatter(targetAID, false);
        }

        private void ButtonClicked_5540_BTN_MemberAllSendMail(BitControl source)
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            DeleteGUIObject(thisWindow, 0.0f);
            // Mail to all members passes the player's own AID together with the all-members flag
            // set to true.
            long myAID = CSPlayer.Instance.GetAID();
            ReplyLatter(myAID, true);
        }

        private void ButtonClicked_5540_BTN_MemberAddFriend(BitControl source)
        {
            //친구추가 기능 없애기로
        }

        private void ButtonClicked_5540_BTN_MemberOffice(BitControl source)
        {
            if (source != null)
            {
                BitWindow thisWindow = source.ParentWindow;
                // The new duty comes from the drop-down and the target from the member table's
                // selected row.
                BitDropDownList newDropDownList = thisWindow.GetControlByType<BitDropDownList>("5540_DDL_DutyList");
                long DutyID = newDropDownList.GetSelectedKeyLong();                 // 변경하고자 하는 직위

                // 수정하고자 하는 멤버
                long changeTargetAID = thisWindow.GetSelectedKeyValueInTable("5540_TXT_MemberList");
                long myAID = CSPlayer.Instance.GetAID();
                // Changing the player's own duty shows a warning; for any other member both the
                // target and the duty must be above zero, or nothing is sent.
                if (myAID != changeTargetAID)     // 본인의 직위를 수정 못한다.
                {
                    if (changeTargetAID > 0 && DutyID > 0)
                    {
                        GuildManager.Instance.RequestUpdateGuildMemberDuty(changeTargetAID, DutyID);
                    }
                }
                else    // 본인 직위를 수정하려고 했다.
                {
                    MsgSystem.Instance.OnMsg("GDSYS_ORDER_WARNING");
                }
            }
        }

        private void ButtonClicked_5540_BTN_MemberBanishment(BitControl source)
        {
            MsgSystem.Instance.OnMsg("GDSYS_BANISHMENT_MEMBER");
        }

        private void ButtonClicked_5540_BTN_MemberWhisper(BitControl source)
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            long userID = thisWindow.GetSelectedKeyValueInTable("5540_TXT_MemberList");

            if (userID > 0 && userID != CSPlayer.Instance.GetAID())
            {
                string playerName = CSUsersInfo.Instance.GetPlayerName(userID);
                Set_ChatChannel_Wishper(playerName);
            }
        }

        private void ButtonClicked_5540_BTN_ApplicantAccept(BitControl source)     // 길드 신청자 승인
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            // Accepting an applicant is done through the same duty-update request as changing a
            // member's duty, with a fixed duty ID.
            long targetAID = thisWindow.GetSelectedKeyValueInTable("5540_TXT_ApplicantList");

            if (targetAID > 0)
            {
                long DutyID = 9;
                GuildManager.Instance.RequestUpdateGuildMemberDuty(targetAID, DutyID);
            }
        }

        private void ButtonClicked_5540_BTN_ApplicantRefusal(BitControl source) // 길드 신청자 거부
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            // Refusal needs a selected applicant ID above zero; with none selected the click does
            // nothing.
            long targetAID = thisWindow.GetSelectedKeyValueInTable("5540_TXT_ApplicantList");

            if (targetAID > 0)
            {
                GuildManager.Instance.AckDenyGuildJoin(targetAID);
            }
        }

        private void ButtonClicked_5540_BTN_ApplicantInvite(BitControl source) // 길드 신청자 초대
        {
            Open_5545_WIN_Invitation();
        }

        private void ButtonClicked_5540_BTN_Spy(BitControl source)
        {
            Request_OtherPlayerInfo(source.VarkeyValue, FormationType.OFFENSE);
        }

        private void ButtonClicked_5540_BTN_InExchange(BitControl source)
        {

            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            // Without the item table the handler returns quietly.
            BitTextureTable table = thisWindow.GetControlByType<BitTextureTable>("5540_TXT_Items");
            if (table == null)
            {
                return;
            }

            int rowIndex, colIndex;
            // The clicked button's VarkeyValue is looked up in the table to find its cell, and
            // that cell's sort data supplies par5 to the purchase window.
            table.GetRowAndColumnByKeyValue(source.VarkeyValue, out rowIndex, out colIndex);

            SortingData sortData;
            // If no sort data exists for the cell the purchase window is not opened.
            if (table.GetSortData(rowIndex, colIndex, out sortData))
            {
                Open_5404_WIN_Purchase(10, sortData.par5, source.VarkeyValue);
            }

        }

        private void ButtonClicked_5541_BTN_GuildCreate(BitControl source)      // 길드 생성
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            // If the resource check fails the handler returns with the create window still open.
            if (CheckCreateGuildResource() == false)
            {
                return;
            }

            BitTextField nameEdit = thisWindow.GetControlByType<BitTextField>("5541_TXF_NameConts");
            BitTextField bannerEdit = thisWindow.GetControlByType<BitTextField>("5541_TXF_InputBanner");

            string guildName = nameEdit.Text;
            string guildBanner = bannerEdit.Text;
            string filterGuildName = string.Empty;
            string filterGuildBanner = string.Empty;

            // Name and banner must each pass the text check and still be non-empty after
            // filtering; only then is the filtered pair sent.
            if (CSTextBoardManager.Instance.IsCheckUseingkOfString(guildName, out filterGuildName) == true)
            {
                if (CSUtils.IsDebug()) UnityEngine.Debug.Log("GuildName = " + filterGuildName);
                if (CSTextBoardManager.Instance.IsCheckUseingkOfString(guildBanner, out filterGuildBanner) == true)
                {
                    if (CSUtils.IsDebug()) UnityEngine.Debug.Log("GuildName = " + filterGuildName + "  GuildBanner = " + filterGuildBanner);
                    if (!string.IsNullOrEmpty(filterGuildName) && !string.IsNullOrEmpty(filterGuildBanner))
                    {
                        GuildManager.Instance.RequestMakeGuild(filterGuildName, filterGuildBanner);
                        DeleteGUIObject(thisWindow);
                        return;
                    }
                }
            }
            // Any failed check reaches this shared path: a warning is shown and the window is
            // closed as well, so the player has to reopen it.
            MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");
            DeleteGUIObject(thisWindow);
        }

        private void ButtonClicked_5541_BTN_Preview(BitControl source)   // 길드 문양 미리보기 버튼
        {
            Update_5541_LBL_Banner();
        }

        private void ButtonClicked_5542_BTN_Confirm(BitControl source)     // 길드 해체
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            BitPasswordField passwordEdit = thisWindow.GetControlByType<BitPasswordField>("5542_PWF_PasswordConts");

            // An empty password shows a warning; with one typed, the disband request is sent only
            // when the player's duty is guild master, and otherwise nothing is sent.
            if (passwordEdit.Text != string.Empty)
            {
                long aid = CSPlayer.Instance.GetAID();
                long dutyID = GuildManager.Instance.GetDutyID(aid);
                if (GuildManager.Instance.IsGuildMaster(dutyID) == true)
                {
                    GuildManager.Instance.RequestDisbandGuild(passwordEdit.Text);
                }
            }
            else
            {
                MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");
            }

            // The window is closed on every path, including a silent non-master case.
            DeleteGUIObject(thisWindow);
        }

        private void ButtonClicked_5543_BTN_Confirm(BitControl source)    // 길드 지위 위임 
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            BitTextField nameEdit = thisWindow.GetControlByType<BitTextField>("5543_TXF_NameConts");


            string passwordEdit = "1208";


            if (passwordEdit != string.Empty && nameEdit.Text != string.Empty)
            {
                // Entering the player's own name gives the same not-found message as an unknown
                // name.
                if (nameEdit.Text != CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetAID()))
                {
                    long gId = GuildManager.Instance.GetMyGuildID();
                    // The name is looked up among members of the player's own guild; an ID of zero
                    // or less means no such member.
                    long targetAID = GuildManager.Instance.GetMemberAIDfromMemberName(gId, nameEdit.Text);

                    if (targetAID > 0)
                    {
                        GuildManager.Instance.RequestDelegateGuildMaster(targetAID, passwordEdit);
                    }
                    else    // 길드의 유저 중에 입력한 이름의 유저가 없다.
                    {
                        MsgSystem.Instance.OnMsg("GDSYS_NOFOUND_MEMBER");
                    }
                }
                else    // 본인
                {
                    MsgSystem.Instance.OnMsg("GDSYS_NOFOUND_MEMBER");
                }
            }
            else
            {
                MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");
            }

            // The window is closed on every path, success or warning.
            DeleteGUIObject(thisWindow);
        }

        private void ButtonClicked_5544_BTN_Modification(BitControl source)     // 길드 문양 수정
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow == null)
            {
                return;
            }

            long GuildID = GuildManager.Instance.GetMyGuildID();
            Guild myGuild = GuildManager.Instance.FindGuild(GuildID);
            if (myGuild != null)
            {
                long bannerID;
                // The guild's current banner ID is read so it can be compared with the one picked
                // in the box.
                myGuild.GetData(24110, out bannerID);      // 현재 설정된 길드 문양

                BitBox bannerBox = thisWindow.GetControlByType<BitBox>("5544_BOX_Banner");          // 유저가 변경한 길드 문양
                BitTextField bannerEdit = thisWindow.GetControlByType<BitTextField>("5544_TXF_InputBanner");

                // The banner box's VarkeyValue holds the banner the player selected.
                long selectedBannerID = bannerBox.VarkeyValue;

                string filterGuildBanner = string.Empty;
                // If the text check fails a warning is shown and the handler returns with the
                // window open, unlike the shared close below.
                if (CSTextBoardManager.Instance.IsCheckUseingkOfString(bannerEdit.Text, out filterGuildBanner) == true)
                {
                    // The text update is sent only when the filtered text is non-empty and differs
                    // from the current FlagName; otherwise it is skipped silently.
                    if (filterGuildBanner != string.Empty && filterGuildBanner != myGuild.FlagName)        // 변경할 길드 슬로건이 유효하다
                    {
                        GuildManager.Instance.RequestUpdateGuildFlagName(filterGuildBanner);              // 길드 문구 수정
                    }

                    // The text and banner updates are independent, so either, both or neither may
                    // be sent.
                    if (selectedBannerID != bannerID)                   // 길드 문양을 변경한다.
                    {
                        GuildManager.Instance.RequestUpdateGuildFlag(selectedBannerID);                   // 길드 문양 수정
                    }
                }
                else
                {
                    MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");
                    return;
                }
            }

            // Reached after the updates or when the guild is not found; the guild window is
            // re-enabled after this window closes.
            DeleteGUIObject(thisWindow);

            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow guildWindow = FindGUIWindow(path);       // 길드창은 마크의 이미지가 바뀐다.
            if (guildWindow != null)
            {
                guildWindow.Enabled = true;
            }
        }

        private void ButtonClicked_5544_BTN_End(BitControl source)      // 나간다
        {
            BitWindow thisWindow = GetWindow(source);
            if (thisWindow != null)
            {
                DeleteGUIObject(thisWindow);
            }

            // Exiting re-enables the guild window as the Modification button does, even if this
            // window was not found.
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow guildWindow = FindGUIWindow(path);       // 길드창은 마크의 이미지가 바뀐다.
            if (guildWindow != null)
            {
                guildWindow.Enabled = true;
            }
        }

        private void ButtonClicked_5544_BTN_Preview(BitControl source)   // 길드 문양 미리보기 버튼
        {
            // Refreshes the banner preview only; nothing is sent to the server.
            Update_5544_LBL_Banner();
        }

        private void ButtonClicked_5544_BTN_ArrowLeft(BitControl source)
        {
            // Steps the banner list one page back; the right arrow steps it forward the same way.
            Update_5544_TXT_BannerList(PageDataInven.RequestPageType.RPType_Before);
        }

        private void ButtonClicked_5544_BTN_ArrowRight(BitControl source)
        {
            Update_5544_TXT_BannerList(PageDataInven.RequestPageType.RPType_After);
        }

        private void ButtonClicked_5545_BTN_Confirm(BitControl source)     // 길드 초대
        {
            if (source != null)
            {
                BitWindow thisWindow = source.ParentWindow;
                BitTextField nameEdit = thisWindow.GetControlByType<BitTextField>("5545_TXF_NameConts");

                // An empty name shows a warning, the player's own name gives a not-found message,
                // and any other name is sent as an invite.
                if (nameEdit.Text != string.Empty)
                {
                    if (nameEdit.Text != CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetAID()))
                    {
                        GuildManager.Instance.RequestInviteUserToGuild(nameEdit.Text);
                    }
                    else    // 본인
                    {
                        MsgSystem.Instance.OnMsg("GDSYS_NOFOUND_MEMBER");
                    }
                }
                else
                {
                    MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");
                }

                // The invite window is closed on all three paths.
                DeleteGUIObject(thisWindow);
            }
        }

        private void ButtonClicked_5546_BTN_Confirm(BitControl source)      // 길드 가입 신청
        {
            if (source != null)
            {
                BitWindow thisWindow = source.ParentWindow;
                // The target guild ID comes from the application window's VarkeyValue.
                long guildID = thisWindow.VarkeyValue;
                BitTextField message = thisWindow.GetControlByType<BitTextField>("5546_TXF_InputGreeting");  // 인사말
                string letter = message.Text;

                // An empty greeting is replaced by a fixed string from StringManager; a typed
                // greeting is sent only after banned-word filtering.
                if (string.IsNullOrEmpty(letter))
                {
                    letter = StringManager.Instance.GetString_KR(3900021);
                }
                else
                {
                    letter = CSBanString.Instance.GetFiltedContainingBanChatField(message.Text);
                }

                GuildManager.Instance.ApplyGuild(guildID, letter);
                DeleteGUIObject(thisWindow);
            }
        }

        private void ButtonClicked_5547_BTN_Confirm(BitControl source)       // 길드 소개 편집
        {
            if (source != null)
            {
                BitWindow thisWindow = source.ParentWindow;
                long aid = CSPlayer.Instance.GetAID();
                long gId = GuildManager.Instance.GetMyGuildID();
                // The duty ID is looked up with the guild ID and AID, and only a guild whose duty
                // passes IsGuildVisMaster may have its intro changed.
                long dutyId = GuildManager.Instance.GetDutyID(gId, aid);

                Guild myGuild = GuildManager.Instance.FindGuild(gId);
                if (myGuild != null && GuildManager.Instance.IsGuildVisMaster(dutyId))    // 변경할 자격이 된다.
                {
                    BitTextField message = thisWindow.GetControlByType<BitTextField>("5547_TXF_InputIntrod");

                    // 길드 소개 금지어 필터
                    string filterString = CSBanString.Instance.GetFiltedContainingBanChatField(message.Text);

                    GuildManager.Instance.RequestUpdateGuildIntro(filterString);
                }

                // The intro window is closed whether or not the player had the right to change it.
                DeleteGUIObject(thisWindow);
            }
        }


        private void ButtonClicked_5548_BTN_Confirm(BitControl source)       // 길드 공지 편집
        {
            if (source != null)
            {
                BitWindow thisWindow = source.ParentWindow;
                BitTextField message = thisWindow.GetControlByType<BitTextField>("5548_TXF_InputAnnounce");       // 유저가 입력한 공지
                // 길드 공지 금지어 필터
                string filterString = CSBanString.Instance.GetFiltedContainingBanChatField(message.Text);
                GuildManager.Instance.RequestUpdateGuildNotice(filterString);

                DeleteGUIObject(thisWindow);
            }
        }

        private void ButtonClicked_5549_BTN_Confirm(BitControl source)        // 길드 개인 소개 편집
        {
            if (source != null)
            {
                BitWindow thisWindow = source.ParentWindow;
                BitTextField message = thisWindow.GetControlByType<BitTextField>("5549_TXF_InputUserIntrod");       // 유저가 입력한 인사
                // 길드 유저 소개 금지어 필터
                string filterString = CSBanString.Instance.GetFiltedContainingBanChatField(message.Text);
                GuildManager.Instance.RequestUpdateMyIntroOfGuild(filterString);

                DeleteGUIObject(thisWindow);
            }
        }
    }
}

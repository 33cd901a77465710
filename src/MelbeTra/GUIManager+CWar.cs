/*
 * Handles GUIManager callbacks for a group of windows and for the camp-war (CWar) window. The
 * callbacks cover sending mail, name and recommendation inputs, creating and editing guilds, chat,
 * and password-protected dungeon rooms. Most Running_* handlers take an (isAct, chat) pair, look
 * up their window by path, and return early when the window is not open. Guild creation and
 * dungeon rooms each run in two steps: the _01 handler checks its input, then passes a text to
 * Mobage.Instance.getNGWord together with a string that matches the name of the _02 handler, and
 * the _02 handler does the actual request. The CWar part reads state from several singletons
 * (GlobalInfo, CSPlayer, CSCWarManager, GuildManager) and fills the labels and ranking tables of
 * the tab selected in window 5564; the monthly rankings are filtered and sorted here with two
 * custom comparers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;

namespace MelbeTra
{
    public partial class GUIManager
    {

        #region 5556 UI 삭제/수령 보내기
        /// <summary>
        /// Checks the inputs in a fixed order: recipient, not yourself, then title. Each failure
        /// shows a message and returns before later fields are read, so the button stays enabled
        /// and the silver fields are not cleared. Only when all checks pass does it read the money
        /// and attachments, build the packet and disable the send button.
        /// </summary>
        void SpecialButtonClicked_5556_BTN_DelCollect(BitControl source)
        {
            BitWindow bitWindow = GetWindow(source);
            if (bitWindow == null)
            {
                return;
            }

            BitTextField tempBitTextField = bitWindow.GetControlByType<BitTextField>("5556_TXF_SendManContent");
            // An empty recipient stops here, and every field keeps what the user typed.
            if (string.IsNullOrEmpty(tempBitTextField.Text))
            {
                MsgSystem.Instance.OnMsg("MSYS_RECEIVE_WARNING");
                return;
            }

            string targetName = tempBitTextField.Text;

            tempBitTextField = null;

            // The current player's own name is looked up so that mail addressed to oneself is
            // refused before anything is sent.
            CSUsersInfo.USER_INFO userinfo = CSUsersInfo.Instance.GetUserInfo(CSPlayer.Instance.GetAID());

            string strTempPlayerName = userinfo.PlayerName;

            if (targetName == strTempPlayerName)
            {
                MsgSystem.Instance.OnMsg("MSYS_NO_SELFMAIL");
                return;
            }

            // Only the title must be non-empty; the body text area has no emptiness check and may
            // be sent empty.
            tempBitTextField = bitWindow.GetControlByType<BitTextField>("5556_TXF_SendTitleLatterContent");
            if (string.IsNullOrEmpty(tempBitTextField.Text))
            {
                MsgSystem.Instance.OnMsg("MSYS_TITLE_WARNING");
                return;
            }

            // The title and the body both go through the ban-word filter, so the packet carries
            // the filtered text rather than the raw input.
            string title = CSBanString.Instance.GetFiltedContainingBanChatField(tempBitTextField.Text);

            tempBitTextField = null;

            BitTextArea tempBitTextArea = bitWindow.GetControlByType<BitTextArea>("5556_TXF_SendLatter");

            string messageContents = CSBanString.Instance.GetFiltedContainingBanChatField(tempBitTextArea.Text);

            tempBitTextArea = null;

            BitTextField bitTextFieldMoney = bitWindow.GetControlByType<BitTextField>("5556_TXF_SilverCheck");
            // Math.Max turns any negative value returned by GetInt into 0. The field is cleared
            // right after it is read, before the packet is made.
            long nRequestMoney = Math.Max(CSVStream.GetInt(bitTextFieldMoney.Text), 0);
            bitTextFieldMoney.Text = string.Empty;

            BitTextField bitTextFieldItem = bitWindow.GetControlByType<BitTextField>("5556_TXF_Silver");
            // Same clamping and clearing for the second money field, which is passed to
            // MakeMailPacket as the item-money argument.
            long nItemMoney = Math.Max(CSVStream.GetInt(bitTextFieldItem.Text), 0);
            bitTextFieldItem.Text = string.Empty;

            // Attachment slots that the lists do not fill stay 0 and are sent as 0.
            long command_item_1 = 0;
            long command_item_2 = 0;
            long command_item_3 = 0;

            long itemkey_1 = 0;
            long itemkey_2 = 0;
            long itemkey_3 = 0;

            // Copies the list positionally into three fixed slots. Entries past index 2 fall into
            // default and are dropped; for example, a list of five values fills the slots from
            // indices 0, 1 and 2 only.
            for (int i = 0, count = CSMailManager.Instance.CmdAttatchedList.Count; i < count; ++i)
            {
                switch (i)
                {
                    case 0:
                        command_item_1 = CSMailManager.Instance.CmdAttatchedList[i];
                        break;
                    case 1:
                        command_item_2 = CSMailManager.Instance.CmdAttatchedList[i];
                        break;
                    case 2:
                        command_item_3 = CSMailManager.Instance.CmdAttatchedList[i];
                        break;
                    default:
                        break;
                }
            }

            // Item keys are spread over their three slots the same way, independently of the
            // command list.
            for (int i = 0, count = CSMailManager.Instance.ItemAttatchedList.Count; i < count; ++i)
            {
                switch (i)
                {
                    case 0:
                        itemkey_1 = CSMailManager.Instance.ItemAttatchedList[i];
                        break;
                    case 1:
                        itemkey_2 = CSMailManager.Instance.ItemAttatchedList[i];
                        break;
                    case 2:
                        itemkey_3 = CSMailManager.Instance.ItemAttatchedList[i];
                        break;
                    default:
                        break;
                }
            }
            // Only the label's Visible flag is used; it becomes the last MakeMailPacket argument,
            // and the label's text is ignored.
            BitLabel bitLabelTemp = bitWindow.GetControlByType<BitLabel>("5556_LBL_IsAllSend");         
            MakeMailPacket(targetName, title, messageContents, nItemMoney, nRequestMoney, command_item_1, command_item_2, command_item_3, itemkey_1, itemkey_2, itemkey_3, bitLabelTemp.Visible);

            // Disabled after the packet is built. Nothing in this method enables the button again.
            bitWindow.SetEnableControl<BitButton>("5556_BTN_DelCollect", false);
        }
        #endregion
        #region Cheering Name 개명하기
        /// <summary>
        /// 개명 요청
        /// </summary>
        private void RequestChangeName(long par1, long par2, string cname)
        {
            // Builds a variable-string packet with command C2S_CHANGE_CUSTOM_NAME, in which the
            // two numbers travel as par1/par2 and the new name is sent as a Unicode string.
            VariableStringPacket_Parameter param = new VariableStringPacket_Parameter();

            param.commandID = (long)LanvoTra.ePACKET_COMMAND.C2S_CHANGE_CUSTOM_NAME;
            param.par1 = par1;
            param.par2 = par2;

            CSGameConnector.Instance.SendCommandWithVariableUnicodeString(param, cname, VarOwnerType.DataVarValueList, 0);
        }

        /// <summary>
        /// 이름변경 UI 
        /// </summary>
        public void Running_5153_BTN_Confirm(bool isAct, string chat)
        {
            // On acceptance, sends the rename using the window's VarKeyName and VarkeyValue as the
            // two packet parameters. On rejection, shows string-table entry 3900040 in the warning
            // label. Nothing happens when the window is closed.
            var s = UIPathInfo.Instance.GetGUIPath("GUI/TitleUI/5153_WIN_ChangedName");
            BitWindow bitWin = FindGUIWindow(s);

            if (bitWin != null)
            {
                // The button's enabled state is the inverse of isAct: accepted input disables it,
                // and rejected input leaves it enabled for another try.
                bitWin.SetEnableControl<BitButton>("5153_BTN_Confirm", !isAct);

                if (isAct)
                {
                    RequestChangeName(bitWin.VarKeyName, bitWin.VarkeyValue, chat);
                }
                else
                {
                    var lbl = bitWin.GetControlByType<BitLabel>("5153_LBL_Warning");
                    lbl.Text = GetStringFromStringTable(3900040.ToString());
                }
            }
        }
        #endregion
        #region Recommend Name 추천하기
        /// <summary>
        /// 추천인 추천하기 UI
        /// </summary>
        public void Running_5594_BTN_Confirm(bool isAct, string chat)
        {
            var s = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5594_WIN_RecommendName");
            BitWindow bitWin = FindGUIWindow(s);

            if (bitWin == null)
            {
                return;
            }

            // The same inverse rule as the rename window: the confirm button is disabled only when
            // the input was accepted.
            bitWin.SetEnableControl<BitButton>("5594_BTN_Confirm", !isAct);

            if (isAct)
            {
                // The text is not sent here; it is stored in the shared CSUtils.TempString, and
                // then the confirm message is raised.
                CSUtils.Instance.TempString = chat;
                MsgSystem.Instance.OnMsg("SYS_Recommand_Confirm");
            }
            else
            {
                var lbl = bitWin.GetControlByType<BitLabel>("5594_LBL_Warning");
                // A rejected recommendation name shows string-table entry 3900041 instead.
                lbl.Text = GetStringFromStringTable(3900041.ToString());
            }
        }
        #endregion
        #region 길드 만들기
        /// <summary>
        /// 길드 만들기 01
        /// </summary>
        public void Running_5541_BTN_GuildCreate_01(bool isAct, string chat)
        {
            // First step of guild creation. With isAct set, it reads the banner field and, if
            // CheckSpaceString accepts it, passes it to getNGWord tagged
            // "5541_BTN_GuildCreate_02". If the check fails, or isAct is false, it closes the
            // window, and after a failed check it also shows a warning.
            var path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5541_WIN_GuildCreate");
            BitWindow bitWin = FindGUIWindow(path);

            if (bitWin == null)
            {
                return;
            }

            if (isAct)
            {
                BitTextField banner = bitWin.GetControlByType<BitTextField>("5541_TXF_InputBanner");

                string str = banner.Text;

                if (CSTextBoardManager.Instance.CheckSpaceString(str))
                {
                    // The window stays open on this path, so the second step can still read the
                    // name field from it.
                    Mobage.Instance.getNGWord("5541_BTN_GuildCreate_02", str);
                }
                else
                {
                    MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");
                    DeleteGUIObject(bitWin, 0f);
                }
            }
            else
            {
                DeleteGUIObject(bitWin, 0f);
            }
        }

        /// <summary>
        /// 길드 만들기 02
        /// </summary>
        public void Running_5541_BTN_GuildCreate_02(bool isAct, string chat)
        {
            // Second step: both the name field and chat must pass, and chat becomes the second
            // argument of RequestMakeGuild. Every isAct outcome, success or warning, closes the
            // window.
            var path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5541_WIN_GuildCreate");
            BitWindow bitWin = FindGUIWindow(path);

            if (bitWin == null)
            {
                return;
            }

            if (isAct)
            {
                BitTextField nameCont = bitWin.GetControlByType<BitTextField>("5541_TXF_NameConts");

                string str = nameCont.Text;
                
                // The name must satisfy CheckSpaceString and chat must be non-empty; if either
                // check fails, the result is the same warning.
                if (CSTextBoardManager.Instance.CheckSpaceString(str) == true && !string.IsNullOrEmpty(chat))
                {
                    GuildManager.Instance.RequestMakeGuild(str, chat);

                    DeleteGUIObject(bitWin, 0f);
                }
                else
                {
                    MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");

                    DeleteGUIObject(bitWin, 0f);
                }
            }
            else
            {
                DeleteGUIObject(bitWin, 0f);
            }
        }
        #endregion
        #region 길드 수정하기
        /// <summary>
        /// 길드 수정하기
        /// </summary>
        public void Running_5544_BTN_Modification(bool isAct, string chat)
        {
            // Runs only when isAct is true; with false the window is left open and nothing is
            // sent. It compares the input with the guild's stored values and sends a request only
            // for what changed, so a call may send none, one or both update requests.
            var path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5544_WIN_GuildBanner");
            BitWindow bitWin = FindGUIWindow(path);

            if (bitWin == null)
            {
                return;
            }

            if (isAct)
            {
                long aid = GuildManager.Instance.GetMyGuildID();
                Guild guild = GuildManager.Instance.FindGuild(aid);

                if (guild != null)
                {
                    long banner;

                    // The stored banner value is read under key 24110L and compared below with the
                    // VarkeyValue of the banner box.
                    guild.GetData(24110L, out banner);

                    BitBox bitBox = bitWin.GetControlByType<BitBox>("5544_BOX_Banner");

                    long ChangeBanner = bitBox.VarkeyValue;

                    // The flag name is sent only when chat is non-empty and differs from the
                    // current FlagName; an empty chat keeps the existing name.
                    if (!string.IsNullOrEmpty(chat) && chat != guild.FlagName)
                    {
                        GuildManager.Instance.RequestUpdateGuildFlagName(chat);
                    }

                    if (ChangeBanner != banner)
                    {
                        GuildManager.Instance.RequestUpdateGuildFlag(ChangeBanner);
                    }
                }

                // The window is closed and the main guild window re-enabled even when FindGuild
                // returned null and no request was sent.
                DeleteGUIObject(bitWin, 0f);
                string strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
                BitWindow uiGuild = FindGUIWindow(strPath);

                if (uiGuild != null)
                {
                    // Enabled is set back to true on the 5540 guild window, if that window is
                    // open.
                    uiGuild.Enabled = true;
                }
            }
        }
        #endregion
        #region 잡담창에 채팅 입력 & 송신하기
        /// <summary>
        /// 잡담창에 입력내용 송신
        /// </summary>
        public void Running_Enter_Chating(bool isAct, string chat)
        {
            // Accepted text is sent to the player's current chat channel. Rejected text is not
            // sent, and the ban-chat message is shown instead.
            if (isAct)
            {
                CSGameConnector.Instance.SendChatting(chat, CSPlayer.Instance.CurChatChannelID, false);
            }
            else
            {
                MsgSystem.Instance.OnMsg("CHATLOG_BanChat");
            }
        }
        #endregion
        #region 이름 개명하기
        /// <summary>
        /// 이름개명 UI (ResourceCache 크기를 줄이기 위해 StartView Bundle)
        /// </summary>
        public void Running_5151_BTN_Confirm(bool isAct, string chat)
        {
            // The path comes from GetConvertPathByPlatfrom instead of GetGUIPath, unlike the other
            // windows in this file.
            BitWindow bitWin = FindGUIWindow(UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5151_WIN_NameGeneration"));

            if (bitWin == null)
            {
                return;
            }

            // The same inverse rule: the confirm button is disabled while an accepted name is
            // being requested.
            bitWin.SetEnableControl<BitButton>("5151_BTN_Confirm", !isAct);

            if (isAct)
            {
                // An accepted name goes straight to RequestMakeCharacter with false as the second
                // argument.
                CSGameConnector.Instance.RequestMakeCharacter(chat, false);
            }
            else
            {
                var lbl = bitWin.GetControlByType<BitLabel>("5151_LBL_NotName");
                // A rejected name reuses string-table entry 3900040, the same text the
                // custom-rename window shows.
                lbl.Text = GetStringFromStringTable(3900040.ToString());
            }
        }
        #endregion
        #region 던전방 비밀번호 입력창
        /// <summary>
        /// 방 만들기 01
        /// </summary>
        public void Running_5525_BTN_Create_01(bool isAct, string chat)
        {
            // First step of room creation. A dungeon must be selected, meaning a value of 0 or
            // more from the grid. An empty password creates the room at once, with chat as its
            // title and 0 as its password, and closes the window. A non-empty password under 1000
            // is cleared with a warning; otherwise its number is passed to getNGWord tagged
            // "5525_BTN_Create_02". With isAct false, nothing happens.
            var s = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5525_WIN_CombiCreateRoom");
            BitWindow bitWin = FindGUIWindow(s);

            if (bitWin == null)
            {
                return;
            }

            if (isAct)
            {
                long idx = bitWin.GetSelectedGridGroupValue("5525_LST_DungeonList");

                // A negative value from GetSelectedGridGroupValue means no dungeon row is
                // selected; the window stays open.
                if (idx < 0)
                {
                    MsgSystem.Instance.OnMsg("MSYS_DUNGEON_NOSELECT");
                }
                else
                {
                    var pass = bitWin.GetControlByType<BitTextField>("5525_TXF_PasswordConts");
                    if (string.IsNullOrEmpty(pass.Text))
                    {
                        CSGameConnector.Instance.RequestMakeChannel_Dun(chat, idx, 0);

                        DeleteGUIObject(bitWin, 0f);
                    }
                    else
                    {
                        long password = CSVStream.GetInt(pass.Text);
                        // The check is numeric, so a parsed 999 is rejected and 1000 passes; the
                        // field is cleared so the user can retype it.
                        if (password < 1000)
                        {
                            pass.Text = string.Empty;
                            MsgSystem.Instance.OnMsg("MSYS_PASSWORD_MISTAKE");
                        }
                        else
                        {
                            Mobage.Instance.getNGWord("5525_BTN_Create_02", password.ToString());
                        }
                    }
                }
            }
            else
            {

            }
        }

        /// <summary>
        /// 방 만들기 02
        /// </summary>
        public void Running_5525_BTN_Create_02(bool isAct, string chat)
        {
            // Second step of room creation. It checks the dungeon selection again, requires a
            // non-empty subject field, and creates the room with that subject, passing chat
            // through GetInt as the password number. The window closes only after the request; an
            // empty subject returns with the window still open.
            var s = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5525_WIN_CombiCreateRoom");
            BitWindow bitWin = FindGUIWindow(s);

            if (bitWin == null)
            {
                return;
            }

            if (isAct)
            {
                long idx = bitWin.GetSelectedGridGroupValue("5525_LST_DungeonList");

                if (idx < 0)
                {
                    MsgSystem.Instance.OnMsg("MSYS_DUNGEON_NOSELECT");
                }
                else
                {
                    var title = bitWin.GetControlByType<BitTextField>("5525_TXF_SubjectConts");

                    if (string.IsNullOrEmpty(title.Text))
                    {
                        MsgSystem.Instance.OnMsg("MSYS_ROOMTITLE_EMPTY");
                        return;
                    }

                    {
                        CSGameConnector.Instance.RequestMakeChannel_Dun(title.Text, idx, CSVStream.GetInt(chat));
                    }

                    DeleteGUIObject(bitWin, 0f);
                }
            }
            else
            {

            }
        }
        #endregion
        #region 진영전
        /// <summary>
        /// True only when global data 20013L equals CWarGState_Running; any other value returns
        /// false.
        /// </summary>
        public bool IsCWaring()
        {
            long rCWarGState;

            GlobalInfo.Instance.GetData(20013L, out rCWarGState);

            if (rCWarGState == ((long)CWarGState.CWarGState_Running))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the player's own data under key 21077L; exactly 1 means true. Any other value, or
        /// missing player info, gives false.
        /// </summary>
        public bool IsCWarJoining()
        {
            long aid = CSPlayer.Instance.GetAID();
            PlayerInfoManager qPlayerManager = CSPlayer.Instance.GetPlayerInfo(aid);

            if (qPlayerManager != null)
            {

                long state = qPlayerManager.GetPlayerData(0L, 21077L);

                if (state == 1)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Same pattern with key 21217L: only the value 1 counts as on.
        /// </summary>
        public bool IsCWarFreewarAutoOption()
        {
            long aid = CSPlayer.Instance.GetAID();
            PlayerInfoManager qPlayerManager = CSPlayer.Instance.GetPlayerInfo(aid);

            if (qPlayerManager != null)
            {

                long state = qPlayerManager.GetPlayerData(0L, 21217L);

                if (state == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same pattern with key 21078L: only the value 1 counts as matching.
        /// </summary>
        public bool IsCWarMatching()
        {
            long aid = CSPlayer.Instance.GetAID();
            PlayerInfoManager qPlayerManager = CSPlayer.Instance.GetPlayerInfo(aid);

            if (qPlayerManager != null)
            {

                long state = qPlayerManager.GetPlayerData(0L, 21078L);

                if (state == 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The value is kept in _isCwaringMsg; the setter writes only when the new value differs,
        /// so repeated sets of the same value leave the field as it is.
        /// </summary>
        public bool IsCwaringMsg
        {
            get
            {
                return _isCwaringMsg;
            }
            set
            {
                if (_isCwaringMsg != value)
                {
                    _isCwaringMsg = value;
                }
            }
        }

        /// <summary>
        /// 진영전 갱신
        /// </summary>
        public void ReceiveUpdateCwarUI()
        {
            // If the CWar window is not open, it creates the window without the usual update,
            // fills the tab, state and score groups and the refresh button, and selects the view
            // of the current toggle. If the window already exists, it only runs the full refresh
            // in UpdateCWarUI.
            var s = UIPathInfo.Instance.GetGUIPath("GUI/CWarUI/5564_WIN_CWar");
            BitWindow bitWin = FindGUIWindow(s);

            if (bitWin == null)
            {
                bitWin = AddGUIObjectWithoutUpdate(s);
                
                UpdateContentsGroup(bitWin, "5564_GRP_TAB", 0, 0);
                UpdateContentsGroup(bitWin, "5564_GRP_CwarState", 0, 0);
                UpdateContentsGroup(bitWin, "5564_GRP_MyScore", 0, 0);

                var bitbtn = bitWin.GetControlByType<BitButton>("5564_BTN_Refresh");
                if (bitbtn != null)
                    UpdateContentsControl(bitbtn, null, 0, 0);

                BitToggle select = CwarViewController.Instance.GetCurToggle(bitWin);
                CwarViewController.Instance.SelectCwarViewMenu(select);

                // The my-guild-rank tab is hidden first and shown only when CheckGuildJoinComplete
                // reports that the player has finished joining a guild.
                bitWin.SetHidableControl<BitToggle>("5564_TAB_MyGuildRank", false);
                if (GuildManager.Instance.CheckGuildJoinComplete(CSPlayer.Instance.GetAID()) == true)
                    bitWin.SetHidableControl<BitToggle>("5564_TAB_MyGuildRank", true);
            }
            else
            {
                UpdateCWarUI();
            }
        }

        /// <summary>
        /// Refreshes just the troops label, and only if the window and the label both exist.
        /// </summary>
        public void Update_5564_LBL_TroopsConts()
        {
            var s = UIPathInfo.Instance.GetGUIPath("GUI/CWarUI/5564_WIN_CWar");
            BitWindow bitWin = FindGUIWindow(s);

            if (bitWin != null)
            {
                BitLabel m_TroopsConts = bitWin.GetControlByType<BitLabel>("5564_LBL_TroopsConts");
                if( m_TroopsConts != null )
                    UpdateContentsControl(m_TroopsConts, null, 0, 0);
            }
        }

 
        /// <summary>
        /// Starts from default texts: title 3900554, help 3901174, rank "-", score 0. The branch
        /// for the selected tab refreshes its group and overrides some of those values, and the
        /// last five lines write the results into the labels. A toggle name that matches no branch
        /// leaves the defaults. CheckEffect_5142_BOX_Cwar runs first, even when the window is
        /// closed.
        /// </summary>
        public void UpdateCWarUI()
        {
            CheckEffect_5142_BOX_Cwar();

            var s = UIPathInfo.Instance.GetGUIPath("GUI/CWarUI/5564_WIN_CWar");
            BitWindow bitWin = FindGUIWindow(s);

            if (bitWin != null)
            {
                // The personal info group is shown by default and hidden only on the state tab,
                // which shows the war status instead.
                bitWin.SetHidableControl<BitGroup>("5564_GRP_MyInfomation", true);

                var m_Title = bitWin.GetControlByType<BitLabel>("5564_LBL_Title");

                var m_MyRank = bitWin.GetControlByType<BitLabel>("5564_LBL_MyRank");
                var m_MyRankConts = bitWin.GetControlByType<BitLabel>("5564_LBL_MyRankConts");
                var m_MyScoreConts = bitWin.GetControlByType<BitLabel>("5564_LBL_MySocreConts");

                var m_Help = bitWin.GetControlByType<BitLabel>("5564_LBL_HelpDesc");
     
                int strTableIndex = 3900554;
                int helpIndex = 3901174;

                string strTempTitle = StringManager.Instance.GetString_KR(3900418);
                string strRank = "-";
                long score = 0;

                var curCheckToggle = CwarViewController.Instance.GetCurToggle(bitWin);
                if (curCheckToggle.name == "5564_TAB_CwarState")
                {
                    bitWin.SetHidableControl<BitGroup>("5564_GRP_MyInfomation", false);
                    strTableIndex = 3900554;

                    UpdateCwarState(bitWin);
                }
                else if (curCheckToggle.name == "5564_TAB_HeroRank")
                {
                    UpdateContentsGroup(bitWin, "5564_GRP_HeroRank", 0, 0);

                    strTempTitle = strTempTitle + StringManager.Instance.GetString_KR(3900557) + " :";
                    strTableIndex = 3900555;

                    {
                        CSCWarUserInfo pUserInfo = CSCWarManager.Instance.FindCWarUserInfo(CSPlayer.Instance.GetAID());
                        if (pUserInfo != null)
                        {
                            long order;
                            long wt;

                            pUserInfo.GetData(20608L, out order);
                            pUserInfo.GetData(20605L, out wt);

                            // Rank and score are shown only when order is above 0. For example,
                            // order 0 with wt 500 leaves "-" and 0.
                            if (order > 0)
                            {
                                strRank = order.ToString();
                                score = wt;
                            }
                        }
                    }
                }
                else if (curCheckToggle.name == "5564_TAB_GuildRank")
                {
                    UpdateContentsGroup(bitWin, "5564_GRP_GuildRank", 0, 0);

                    strTempTitle = strTempTitle + StringManager.Instance.GetString_KR(3900417) + " :";
                    strTableIndex = 3900558;

                    {
                        long AID = GuildManager.Instance.GetMyGuildID();

                        Guild qGuild = GuildManager.Instance.FindGuild(AID);

                        if (qGuild != null)
                        {
                            long guildRank = qGuild.GetGuildCwarOrder();
                            long guildPSum = qGuild.GetGuildCwarPsum();

                            // Guild rank and PSum are shown only when PSum is above 0, so a guild
                            // with 0 points keeps "-" and 0 even if it has an order value.
                            if (guildPSum > 0)
                            {
                                strRank = guildRank.ToString();
                                score = guildPSum;
                            }
                        }
                    }
                   
                }
                else if (curCheckToggle.name == "5564_TAB_MyGuildRank")
                {
                    UpdateContentsGroup(bitWin, "5564_GRP_MyGuildRank", 0, 0);

                    strTempTitle = strTempTitle + StringManager.Instance.GetString_KR(3900557) + " :";
                    strTableIndex = 3900556;

                    {
                        // On this tab the score and the rank come from different sources and are
                        // set independently: the score from the player's own CWar info, and the
                        // rank from the guild's member ranking. The label can therefore show a
                        // score with rank "-", or the other way round.
                        CSCWarUserInfo pUserInfo = CSCWarManager.Instance.FindCWarUserInfo(CSPlayer.Instance.GetAID());
                        if (pUserInfo != null)
                        {
                            long wt;

                            pUserInfo.GetData(20605L, out wt);

                            if (wt > 0)
                            {
                                score = wt;
                            }
                        }
                    }
                    {
                        long AID = GuildManager.Instance.GetMyGuildID();

                        Guild qGuild = GuildManager.Instance.FindGuild(AID);

                        if (qGuild != null)
                        {
                            long myGuildCwarRank = qGuild.GetCwarMemberRank(CSPlayer.Instance.GetAID());
                            if (myGuildCwarRank > 0)
                            {
                                strRank = myGuildCwarRank.ToString();
                            }
                        }
                    }

                }
                else if (curCheckToggle.name == "5564_TAB_WeekRank")
                {
                    Instance.Update_5564_GRP_WeekRank(bitWin);

                    strTempTitle = strTempTitle + StringManager.Instance.GetString_KR(3900557) + " :";
                    strTableIndex = 3901172;

                    {
                        // The weekly tab reads the weekly copy of the player's info, with the same
                        // rule that both values are shown only when order is above 0.
                        CSCWarUserInfo pUserInfo = CSCWarManager.Instance.FindCWarUserInfo_Week(CSPlayer.Instance.GetAID());
                        if (pUserInfo != null)
                        {
                            long order;
                            long wt;

                            pUserInfo.GetData(20608L, out order);
                            pUserInfo.GetData(20605L, out wt);

                            if (order > 0)
                            {
                                strRank = order.ToString();
                                score = wt;
                            }
                        }
                    }


                    helpIndex = 3901175;

                    
                    

                }
                else if (curCheckToggle.name == "5564_TAB_MonthRank")
                {
                    Instance.Update_5564_GRP_MonthRank(bitWin);

                    strTempTitle = strTempTitle + StringManager.Instance.GetString_KR(3900557) + " :";
                    strTableIndex = 3941074;

                    {
                        // The monthly tab reads the monthly copy, with the same order-above-0
                        // rule.
                        CSCWarUserInfo pUserInfo = CSCWarManager.Instance.FindCWarUserInfo_Month(CSPlayer.Instance.GetAID());
                        if (pUserInfo != null)
                        {
                            long order;
                            long wt;

                            pUserInfo.GetData(20608L, out order);
                            pUserInfo.GetData(20605L, out wt);

                            if (order > 0)
                            {
                                strRank = order.ToString();
                                score = wt;
                            }
                        }
                    }

                    helpIndex = 3941075;

                }
                else if (curCheckToggle.name == "5564_TAB_MonthWinRank")
                {
                    Instance.Update_5564_GRP_MonthWinRank(bitWin);

                    strTempTitle = strTempTitle + StringManager.Instance.GetString_KR(3900557) + " :";
                    strTableIndex = 3941078;

                    // Rank and score come from the same filtered, sorted and capped list that
                    // fills the table, so the shown rank matches the player's row there.
                    strRank = GetMyMonthRankString(false, out score);

                    helpIndex = 3941079;
                }
                else if (curCheckToggle.name == "5564_TAB_MonthRateRank")
                {
                    Instance.Update_5564_GRP_MonthRateRank(bitWin);

                    strTempTitle = strTempTitle + StringManager.Instance.GetString_KR(3900557) + " :";
                    strTableIndex = 3941080;

                    // The win-rate tab uses the same helper with byWinRate true, so players below
                    // the minimum battle count get "-".
                    strRank = GetMyMonthRankString(true, out score);

                    helpIndex = 3941081;
                }
                else
                {
                }

                m_Help.Text = StringManager.Instance.GetString_KR(helpIndex);
                m_Title.Text = StringManager.Instance.GetString_KR(strTableIndex);
                m_MyRank.Text = strTempTitle;
                m_MyRankConts.Text = strRank;
                // "{0:#,0}" prints whole numbers with group separators; for example, 1234567
                // becomes "1,234,567" in a culture that uses commas.
                m_MyScoreConts.Text = string.Format("{0:#,0}", score);
            }
        }

        /// <summary>
        /// Refreshes the weekly title group, then rebuilds the weekly table.
        /// </summary>
        public void Update_5564_GRP_WeekRank(BitWindow window)
        {
            UpdateContentsGroup(window, "5564_GRP_WeekTitle", 0, 0);

            BitTextureTable id_rank = window.GetControlByType<BitTextureTable>("5564_TXT_WeekRank");
            Update_5564_TXT_WeekRank(window, id_rank);
        }

        /// <summary>
        /// Clears the table's data, copies the weekly dictionary's values into a list and sorts it
        /// by the element type's default ordering. It then adds at most Max_CWarRankDisplayCount
        /// rows, one for each AID read under key 20602L, and rebuilds the table from the rows
        /// added.
        /// </summary>
        private void Update_5564_TXT_WeekRank(BitWindow window, BitTextureTable table)
        {
            table.InitDataWithoutDelete();

            Dictionary<long, CSCWarUserInfo> cwarUserInfo = CSCWarManager.Instance.GetCWarUserInfo_Week();

            List<CSCWarUserInfo> cwarUserInfoList = new List<CSCWarUserInfo>();
            foreach (KeyValuePair<long, CSCWarUserInfo> pValueKeyPair in cwarUserInfo)
            {
                cwarUserInfoList.Add(pValueKeyPair.Value);
            }

            cwarUserInfoList.Sort();

            int i = 0;
            if (CSUtils.IsDebug() == true)
            {
                Debug.Log("UserInfoDic size:" + cwarUserInfo.Count);
            }

            foreach (var value in cwarUserInfoList)
            {
                if (i >= Max_CWarRankDisplayCount)
                    break;

                long aid = 0;
                value.GetData(20602L, out aid);
                if (CSUtils.IsDebug() == true)
                {
                    Debug.Log("AID :" + aid);
                }
                // The row index i is also the displayed position, so row 0 is the first entry
                // after sorting.
                table.AddData(i, null, aid);
                ++i;
            }
            table.ReMakeTable();
        }
        public void Update_5564_GRP_MonthRank(BitWindow window)
        {
            UpdateContentsGroup(window, "5564_GRP_MonthTitle", 0, 0);

            BitTextureTable id_rank = window.GetControlByType<BitTextureTable>("5564_TXT_MonthRank");
            Update_5564_TXT_MonthRank(window, id_rank);
        }

        /// <summary>
        /// The same as the weekly table, but built from the monthly dictionary and its default
        /// ordering; the filtered month tabs use MakeMonthRankList instead.
        /// </summary>
        private void Update_5564_TXT_MonthRank(BitWindow window, BitTextureTable table)
        {
            table.InitDataWithoutDelete();

            Dictionary<long, CSCWarUserInfo> cwarUserInfo = CSCWarManager.Instance.GetCWarUserInfo_Month();

            List<CSCWarUserInfo> cwarUserInfoList = new List<CSCWarUserInfo>();
            foreach (KeyValuePair<long, CSCWarUserInfo> pValueKeyPair in cwarUserInfo)
            {
                cwarUserInfoList.Add(pValueKeyPair.Value);
            }

            cwarUserInfoList.Sort();

            int i = 0;
            if (CSUtils.IsDebug() == true)
            {
                Debug.Log("UserInfoDic size:" + cwarUserInfo.Count);
            }

            foreach (var value in cwarUserInfoList)
            {
                if (i >= Max_CWarRankDisplayCount)
                    break;

                long aid = 0;
                value.GetData(20602L, out aid);
                if (CSUtils.IsDebug() == true)
                {
                    Debug.Log("AID :" + aid);
                }
                table.AddData(i, null, aid);
                ++i;
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Every out value starts at 0, so a null info counts as a player with 0 wins, 0 losses and
        /// 0 points.
        /// </summary>
        private static void GetCWarWinLosePoint(CSCWarUserInfo info, out long win, out long lose, out long point)
        {
            win = 0;
            lose = 0;
            point = 0;
            if (info == null)
                return;

            info.GetData(20603L, out win);
            info.GetData(20604L, out lose);
            info.GetData(20605L, out point);
        }

        // 승률 비교 1: a가 높음, 0: 같음, -1: b가 높음
        private static int CompareCWarWinRate(long aWin, long aLose, long bWin, long bLose)
        {
            // Compares aWin/(aWin+aLose) with bWin/(bWin+bLose) by cross-multiplying, which avoids
            // division. For example, 3-1 against 5-3 gives 3*8=24 against 5*4=20, so it returns 1
            // (75% beats 62.5%). A player with 0 wins and 0 losses gives 0 on both sides and
            // compares equal to anyone.
            long a = aWin * (bWin + bLose);
            long b = bWin * (aWin + aLose);
            if (a > b)
                return 1;
            else if (a < b)
                return -1;
            else
                return 0;
        }

        // 승 횟수, PSum, 승률로 정렬, -1: a가 앞에 옴
        private static int CompareCWarByWinCount(CSCWarUserInfo a, CSCWarUserInfo b)
        {
            long aWin, aLose, aPoint;
            GetCWarWinLosePoint(a, out aWin, out aLose, out aPoint);
            long bWin, bLose, bPoint;
            GetCWarWinLosePoint(b, out bWin, out bLose, out bPoint);

            // bWin.CompareTo(aWin) sorts in descending order: more wins returns a negative value,
            // so a comes first. Ties fall to points, also descending, and then to win rate,
            // negated so that the higher rate comes first.
            if (aWin != bWin)
                return bWin.CompareTo(aWin);
            if (aPoint != bPoint)
                return bPoint.CompareTo(aPoint);

            return -CompareCWarWinRate(aWin, aLose, bWin, bLose);
        }

        // 승률, PSum, 승 횟수로 정렬, -1: a가 앞에 옴
        private static int CompareCWarByWinRate(CSCWarUserInfo a, CSCWarUserInfo b)
        {
            long aWin, aLose, aPoint;
            GetCWarWinLosePoint(a, out aWin, out aLose, out aPoint);
            long bWin, bLose, bPoint;
            GetCWarWinLosePoint(b, out bWin, out bLose, out bPoint);

            // The same keys in a different order: win rate first, then points, then win count,
            // each descending.
            int winRate = CompareCWarWinRate(aWin, aLose, bWin, bLose);
            if (winRate != 0)
                return -winRate;
            if (aPoint != bPoint)
                return bPoint.CompareTo(aPoint);
            return bWin.CompareTo(aWin);
        }

        /// <summary>
        /// Builds the monthly list for either ranking. For the win-rate ranking, a player stays
        /// only with at least Min_CWarWinRateBattleCount battles (wins plus losses). For the
        /// win-count ranking, a player needs at least one win. The list is then sorted with the
        /// matching comparer. List.Sort is not stable, so players tied on every key may come out in
        /// any order.
        /// </summary>
        private List<CSCWarUserInfo> MakeMonthRankList(bool byWinRate)
        {
            List<CSCWarUserInfo> cwarUserInfoList = new List<CSCWarUserInfo>();

            Dictionary<long, CSCWarUserInfo> cwarUserInfo = CSCWarManager.Instance.GetCWarUserInfo_Month();
            foreach (KeyValuePair<long, CSCWarUserInfo> pValueKeyPair in cwarUserInfo)
            {
                long win, lose, point;
                GetCWarWinLosePoint(pValueKeyPair.Value, out win, out lose, out point);

                if (byWinRate)
                {
                    // Example: 4 wins and 3 losses are 7 battles, so this player is skipped
                    // whenever the minimum is above 7.
                    if (win + lose < Min_CWarWinRateBattleCount)
                        continue;
                }
                else
                {
                    if (win <= 0)
                        continue;
                }

                cwarUserInfoList.Add(pValueKeyPair.Value);
            }

            if (byWinRate)
            {
                cwarUserInfoList.Sort(CompareCWarByWinRate);
            }
            else
            {
                cwarUserInfoList.Sort(CompareCWarByWinCount);
            }

            return cwarUserInfoList;
        }

        /// <summary>
        /// Does nothing when the table control is missing. Otherwise it rebuilds the table from the
        /// list's first Max_CWarRankDisplayCount entries, with the AID under key 20602L as each
        /// row's value.
        /// </summary>
        private void FillMonthRankTable(BitTextureTable table, List<CSCWarUserInfo> list)
        {
            if (table == null)
                return;

            table.InitDataWithoutDelete();

            int i = 0;
            foreach (CSCWarUserInfo pUserInfo in list)
            {
                if (i >= Max_CWarRankDisplayCount)
                    break;

                long aid = 0;
                pUserInfo.GetData(20602L, out aid);
                table.AddData(i, null, aid);
                ++i;
            }

            table.ReMakeTable();
        }

        public void Update_5564_GRP_MonthWinRank(BitWindow window)
        {
            UpdateContentsGroup(window, "5564_GRP_MonthWinTitle", 0, 0);

            var table = window.GetControlByType<BitTextureTable>("5564_TXT_MonthWinRank");
            FillMonthRankTable(table, MakeMonthRankList(false));
        }

        public void Update_5564_GRP_MonthRateRank(BitWindow window)
        {
            UpdateContentsGroup(window, "5564_GRP_MonthRateTitle", 0, 0);

            var table = window.GetControlByType<BitTextureTable>("5564_TXT_MonthRateRank");
            FillMonthRankTable(table, MakeMonthRankList(true));
        }

        /// <summary>
        /// Looks for the current player within the same capped range the table shows and returns
        /// that position plus one as the rank, with the player's points as the score. For example,
        /// a match at index 2 gives "3". If the player is filtered out or ranked beyond the cap, it
        /// returns "-" with score 0. Points are returned even for the win-count ranking.
        /// </summary>
        private string GetMyMonthRankString(bool byWinRate, out long score)
        {
            score = 0;

            long aid = CSPlayer.Instance.GetAID();
            List<CSCWarUserInfo> list = MakeMonthRankList(byWinRate);
            for (int i = 0; i < list.Count && i < Max_CWarRankDisplayCount; ++i)
            {
                long checkAid = 0;
                list[i].GetData(20602L, out checkAid);
                if (checkAid != aid)
                    continue;

                long win, lose, point;
                GetCWarWinLosePoint(list[i], out win, out lose, out point);
                score = point;
                return (i + 1).ToString();
            }

            return "-";
        }

        /// <summary>
        /// Returns the ten values 1 through 10.
        /// </summary>
        List<long> getTempCwaList()
        {
            List<long> aidList = new List<long>();

            int  i;
            long n = 1;
            for (i = 0; i < 10; ++i)
            {
                aidList.Add(n);
                n++;
            }
            return aidList;
        }

        /// <summary>
        /// Returns the twenty values 0 through 19.
        /// </summary>
        List<long> getTempCwaList2()
        {
            List<long> aidList = new List<long>();

            for (int i = 0; i < 20; ++i)
            {
                aidList.Add(i);
            }
            return aidList;
        }

        /// <summary>
        /// 진영전 현황
        /// </summary>
        private void UpdateCwarState(BitWindow window)
        {
            // Reads the player's war state, refreshes the score group and the auto-option label
            // and toggle, and hides the start, progress and result groups while showing troops. It
            // then shows the groups that fit the state. Matching and Pause are set only in the
            // Matching and Readying branches, so any other state leaves them as they were. A state
            // outside the four handled ones leaves the three state groups hidden.
            if (window != null)
            {
                CWaringState qCwaringSatae = CSPlayer.Instance.GetCWaringState();

                UpdateContentsGroup(window, "5564_GRP_CWarScore", 0, 0);

                var m_AutoCwarFreeWarOption = window.GetControlByType<BitLabel>("5564_LBL_AutoCwarFreeWarOption");

                UpdateContentsControl(m_AutoCwarFreeWarOption, null, 0, 0);

                var m_AutoCwarOption_Toggle = window.GetControlByType<BitToggle>("5564_TGL_AutoCWarFreeWarOption");
                UpdateContentsControl(m_AutoCwarOption_Toggle, null, 0, 0);


                window.SetHidableControl<BitGroup>("5564_GRP_StateStart", false);
                window.SetHidableControl<BitGroup>("5564_GRP_StateProgress", false);
                window.SetHidableControl<BitGroup>("5564_GRP_StateResult", false);
                window.SetHidableControl<BitGroup>("5564_GRP_Troops", true);

                if (qCwaringSatae == CWaringState.CWaringState_Matching)
                {
                    window.SetHidableControl<BitGroup>("5564_GRP_StateProgress", true);
                    // While matching, the Matching group is hidden and the Pause group is shown;
                    // the Readying branch below does the reverse.
                    window.SetHidableControl<BitGroup>("5564_GRP_Matching", false);
                    window.SetHidableControl<BitGroup>("5564_GRP_Pause", true);
                }
                else if (qCwaringSatae == CWaringState.CWaringState_Readying)
                {
                    window.SetHidableControl<BitGroup>("5564_GRP_StateProgress", true);
                    // 진영전 참가 대기중 또는 진영전 참가중
                    window.SetHidableControl<BitGroup>("5564_GRP_Pause", false);
                    window.SetHidableControl<BitGroup>("5564_GRP_Matching", true);

                }
                else if (qCwaringSatae == CWaringState.CWaringState_Idle)
                {
                    window.SetHidableControl<BitGroup>("5564_GRP_StateStart", true);
                }
                else if (qCwaringSatae == CWaringState.CWaringState_Default)
                {

                    // In the Default state the result group is shown, and the result button group
                    // and troops group are both hidden.
                    window.SetHidableControl<BitGroup>("5564_GRP_StateResult", true);
                    window.SetHidableControl<BitGroup>("5564_GRP_ResultBtn", false);
                    window.SetHidableControl<BitGroup>("5564_GRP_Troops", false);
                }
            }
        }


        /// <summary>
        /// 해당 국가의 실버 Buf 받아오기
        /// </summary>
        public long GetCountrySilverBuf(long CountryID)
        {
            // Returns the value stored under key 20458L on the country, or 0 when FindCountry
            // finds no country with that ID.
            long nTime = 0;

            CSCountry qCountry = CSCountryManager.Instance.FindCountry(CountryID);

            if (qCountry != null)
            {
                qCountry.GetData(20458L, out nTime);

            }
            return nTime;
        }


        /// <summary>
        /// 해당 국가의 CWAR전의 승패포인트 가져오기
        /// </summary>
        private long GetCWarPoint(long CountryID)
        {
            // Returns the value stored under key 20457L on the country, or 0 when the country is
            // not found.
            long result = 0;

            CSCountry qCountry = CSCountryManager.Instance.FindCountry(CountryID);

            if (qCountry != null)
            {
                qCountry.GetData(20457L, out result);
                
            }
            return result;
        }

        #endregion
  
    }
}

/*
 * Keeps per-tab chat history for the client and builds, sends and receives chat messages. Incoming
 * packets are decoded in OnReceiveChat and their numeric channel ID is mapped to a ChatChannel.
 * Update_Chat then passes them to Add_Chat, which appends one colour-tagged line to one or more
 * ChatTextInfo buffers keyed by ChatType before the GUI is told to redraw. Outgoing text goes
 * through RequestChat, which either runs a slash command or, after IsSendableChatting passes,
 * sends it. Item and commander links chosen by the user collect in ChatLinkInfo;
 * GetExportedChatString splices them into the message as {CMD …}/{ITM …} tags and then empties
 * that list.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using MelbeTra;

public class CSChatManager
{
    // 채팅 문자열.
    private class ChatTextInfo
    {
        /// <summary>
        /// Once line passes this value, Update_Text drops the oldest line before each append, so a
        /// buffer settles at 41 lines: the count goes from 41 to 40 on removal, then back to 41.
        /// </summary>
        private static int maxLine = 40;

        /// <summary>
        /// Number of lines currently held in StrB; each append ends with a newline, so this matches
        /// the newline count.
        /// </summary>
        public int line;
        public StringBuilder StrB;

        public ChatTextInfo()
        {
            this.line = 0;
            this.StrB = new StringBuilder(1024);
        }

        /// <summary>
        /// Appends one line made of colour tag, channel label and text. Trimming cuts everything up
        /// to and including the first newline, so with 41 lines the oldest is removed and the count
        /// is 41 again after the append.
        /// </summary>
        public void Update_Text(string str01, string str02, string str03)
        {
            if (line > maxLine) {
                this.StrB.Remove(0, this.StrB.ToString().IndexOf(Environment.NewLine) + Environment.NewLine.Length);
                line--;
            }

            this.StrB.Append(str01);
            this.StrB.Append(str02);
            this.StrB.AppendLine(str03);
            line++;

        }

        public void Clear_Text()
        {
            // Setting Length to 0 empties the builder but keeps its allocated capacity for reuse.
            this.StrB.Length = 0;
            this.line = 0;
        }

        public string GetString()
        {
            return this.StrB.ToString();
        }
    };

    private static CSChatManager _instance;
    public static CSChatManager Instance {
        get {
            if( _instance == null )
            {
               _instance = new CSChatManager();
               _instance.Init();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Rate limiter consulted by IsSendableChatting; it is built in Init from the chat term and
    /// count constants and reset by AllClear.
    /// </summary>
    private CSRequestTimeout _reqTimeout = null;
    
    /// <summary>
    /// Channel labels are read from the string table when the instance is constructed, so
    /// StringManager must be ready before Instance is first touched. GetStringChatChannle returns
    /// these, and GetChatChannelShortuctKey also accepts them as typed channel names.
    /// </summary>
    public readonly string _str_World = LanvoTra.StringManager.Instance.GetString_KR(3900107);
    public readonly string _str_Area = LanvoTra.StringManager.Instance.GetString_KR(3900108);
    public readonly string _str_Dungeon = LanvoTra.StringManager.Instance.GetString_KR(3900304);
    public readonly string _str_Guild = LanvoTra.StringManager.Instance.GetString_KR(3900109);
    public readonly string _str_Nation = LanvoTra.StringManager.Instance.GetString_KR(3900110);
    public readonly string _str_Whisper = LanvoTra.StringManager.Instance.GetString_KR(3900111);
    public readonly string _str_GM = LanvoTra.StringManager.Instance.GetString_KR(3900020);
    
    /// <summary>
    /// Alternative typed names that GetChatChannelShortuctKey matches alongside the single-letter
    /// keys.
    /// </summary>
    public readonly string _chrworld = LanvoTra.StringManager.Instance.GetString_KR(3900532);
    public readonly string _chrArea = LanvoTra.StringManager.Instance.GetString_KR(3900533);
    public readonly string _chrbattle = LanvoTra.StringManager.Instance.GetString_KR(3900534);
    public readonly string _chrguild= LanvoTra.StringManager.Instance.GetString_KR(3900535);
    public readonly string _chrNation = LanvoTra.StringManager.Instance.GetString_KR(3900536);
    public readonly string _chrwhisper = LanvoTra.StringManager.Instance.GetString_KR(3900537);
    public readonly string _chrRePley = LanvoTra.StringManager.Instance.GetString_KR(3900538);
	
    /// <summary>
    /// Same RGB as the matching {C ...} tags below, e.g. 0.9411765 × 255 = 240 = F0; these are
    /// returned by GetChattingTextcolor.
    /// </summary>
    public readonly Color _color_World = new Color(0.9411765f, 0.3529412f, 0.11764706f);
    public readonly Color _color_Area = new Color(0.54901963f, 0.54901963f, 0.39215687f);
    public readonly Color _color_Dungeon = new Color(0.5882353f, 0.9411765f, 0.78431374f);
    public readonly Color _color_Guild = new Color(0.47058824f, 0.78431374f, 0.47058824f);
    public readonly Color _color_Nation = new Color(0.9411765f, 0.74509805f, 0.47058824f);
    public readonly Color _color_Whisper = new Color(0.92941177f, 0.6117647f, 0.77254903f);
           
    /// <summary>
    /// Inline colour tags put in front of each stored line by Add_Chat; GetChatHexColor picks one
    /// per channel, with the system tag for DEFAULT.
    /// </summary>
    public readonly string _hexColor_Wolrd = "{C F05A1EFF}";
    public readonly string _hexColor_Area = "{C 8C8C64FF}";
    public readonly string _hexColor_Dungeon = "{C 96F0C8FF}";
    public readonly string _hexColor_Guild = "{C 78C878FF}";
    public readonly string _hexColor_Nation = "{C F0BE78FF}";
    public readonly string _hexColor_Whisper = "{C ED9CC5FF}"; 
    public readonly string _hexColor_GM = "{C FFF01EFF}";
    public readonly string _hexColor_System = "{C C8FF64FF}";

    /// <summary>
    /// Target of outgoing whispers; GetChatChannelShortuctKey sets it and GetExportedChatString
    /// uses it for the local echo.
    /// </summary>
    public string WhisperUserName { get; set; }
    /// <summary>
    /// Name of the last whisper sender, recorded by OnReceiveChat on channel 999 and copied into
    /// WhisperUserName by the reply shortcut.
    /// </summary>
    public string ReplyWhisperUserName { get; set; }

    /// <summary>
    /// One buffer per ChatType from ALL up to but not including DEFAULT. Indexing any other key
    /// throws KeyNotFoundException, which is why Clear and GetChatString check ContainsKey first.
    /// </summary>
    private Dictionary<ChatType, ChatTextInfo> _chatTextDic = new Dictionary<ChatType,ChatTextInfo>();

    /// <summary>
    /// Holds only the most recent line, rewritten by Add_Chat on mobile and then trimmed in place
    /// by GetOutLineText.
    /// </summary>
    private StringBuilder _outLineStrB = new StringBuilder(256);

    /// <summary>
    /// Must run once per instance, because Dictionary.Add throws on keys a previous call already
    /// added; Instance calls it right after construction.
    /// </summary>
    public void Init()
    {
        //. 채팅 텍스트 객체 추가.
        for (ChatType tp1 = ChatType.ALL; tp1 < ChatType.DEFAULT; ++tp1)
        {
            _chatTextDic.Add(tp1, new ChatTextInfo());
        }

        WhisperUserName = null;
        ReplyWhisperUserName = null;

        _reqTimeout = new CSRequestTimeout(GlobalVar.CONST_REQTIMEOUT_TERM_CHAT, GlobalVar.CONST_REQTIMEOUT_TIMES_CHAT);
    }

    /// <summary>
    /// Empties every buffer, forgets both whisper names and resets the send rate limiter; pending
    /// links in ChatLinkInfo are left as they are.
    /// </summary>
    public void AllClear()
    {
        //. 채팅 텍스트 초기화.
        for (ChatType tp1 = ChatType.ALL; tp1 < ChatType.DEFAULT; ++tp1)
        {
            _chatTextDic[tp1].Clear_Text();
        }

        WhisperUserName = null;
        ReplyWhisperUserName = null;

        _reqTimeout.Refresh();
    }

    public void Clear(ChatType type)
    {
        // 분류 타입에 맞는 채팅 클리어.
        if (_chatTextDic.ContainsKey(type))
        {
            _chatTextDic[type].Clear_Text();
        }
    }

    /// <summary>
    /// Returns null for a type without a buffer, such as DEFAULT, so callers must handle a missing
    /// history.
    /// </summary>
    public string GetChatString(ChatType type)
    {
        // 채팅 리턴.        
        if (_chatTextDic.ContainsKey(type))
        {
            return _chatTextDic[type].GetString();
        }

        return null;
    }

    /// <summary>
    /// Stores one line in every buffer that should show it. SPECIAL type or the GM channel goes to
    /// every buffer. Otherwise the line goes to ALL and, when chatType has its own buffer, to that
    /// one as well. GUILD-type lines are copied to SYSTEM on the DEFAULT channel and to NORMAL
    /// otherwise, and WHISPER-channel lines are also copied to WHISPER and GUILD. For example,
    /// NORMAL type on the WHISPER channel ends up in ALL, NORMAL, WHISPER and GUILD.
    /// </summary>
    private void Add_Chat(ChatType chatType, ChatChannel chatChannel, string chat)
    {    
        string strColor   = this.GetChatHexColor(chatChannel);
        string strChannel = this.GetStringChatChannle(chatChannel);
        if (chatType == ChatType.SPECIAL || chatChannel == ChatChannel.GM)
        {
            for (ChatType tp1 = ChatType.ALL; tp1 < ChatType.DEFAULT; ++tp1)
            {
                this._chatTextDic[tp1].Update_Text(strColor, strChannel, chat);
            }
        }
        else
        {                      
            // all에 추가.
            this._chatTextDic[ChatType.ALL].Update_Text(strColor, strChannel, chat);

            // Excluding ALL here keeps a line from being added to the ALL buffer twice.
            if (chatType != ChatType.ALL && _chatTextDic.ContainsKey(chatType))
            {
                // 해당 채널에 추가.
                this._chatTextDic[chatType].Update_Text(strColor, strChannel, chat);

                // 일반 채팅과 공지과 관련된 필터.
                if (chatType == ChatType.GUILD)
                {
                    if (chatChannel == ChatChannel.DEFAULT)
                    {
                        this._chatTextDic[ChatType.SYSTEM].Update_Text(strColor, strChannel, chat);
                    }
                    else
                    {
                        this._chatTextDic[ChatType.NORMAL].Update_Text(strColor, strChannel, chat);
                    }
                }

                if (chatChannel == ChatChannel.WHISPER)
                {
                    this._chatTextDic[ChatType.WHISPER].Update_Text(strColor, strChannel, chat);
                    this._chatTextDic[ChatType.GUILD].Update_Text(strColor, strChannel, chat);
                }
            }
        }

        // Only on mobile is the latest line kept for GetOutLineText; the builder is reset first so
        // it holds just this one line.
        if (GlobalConfig.Instance.IsMobile())
        {
            this._outLineStrB.Length = 0;
            this._outLineStrB.Append(strColor);
            this._outLineStrB.Append(strChannel);
            this._outLineStrB.AppendLine(chat);
        }

        strColor = null;
        strChannel = null;
    }

    /// <summary>
    /// Every displayed line passes through here: the text is stored, then the chat label and the
    /// one-line output window are refreshed. Only when the channel is GM and the grade is AC_GM is
    /// the text also shown on the notice text board, with its {…} tags removed.
    /// </summary>
    public void Update_Chat(ChatType chatType, ChatChannel chatChannel, string chat, LanvoTra.AccountUserGrade userGrade = default(LanvoTra.AccountUserGrade))
    {        
        this.Add_Chat(chatType, chatChannel, chat);

        GUIManager.Instance.Update_5101_LBL_ChatOut();
        GUIManager.Instance.Update_5103_WIN_ChatingOutputOneLine(true);

        if (chatChannel == ChatChannel.GM && userGrade == LanvoTra.AccountUserGrade.AC_GM)
        {
            string contents = LanvoTra.StringManager.Instance.GetDeleteString('{', '}', chat);

            // 텍스트보드 처리.
            CSTextBoard textboard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.NoticeDesc);
            if (textboard != null)
            {
                textboard.MakeTextBoard(contents, 4f, CSColors.TextBoarNoticeColor, null, 6.5f, 0L);
            }
        }
    }

    /// <summary>
    /// The bytes are UTF-16 little-endian (Encoding.Unicode) and strLength counts bytes, not
    /// characters, so 10 bytes give 5 characters. The message is always shown as a GM notice, which
    /// puts it in every buffer and on the notice board.
    /// </summary>
    public void OnReceiveChat(int strLength, byte[] strContents)
    {
        string chat = Encoding.Unicode.GetString(strContents, 0, strLength);

        this.Update_Chat(ChatType.NORMAL, ChatChannel.GM, chat, LanvoTra.AccountUserGrade.AC_GM);
    }

    /// <summary>
    /// Packets from senders on the ban list are dropped before decoding. Channel -1 carries ASCII
    /// text shown as a DEFAULT system line; any other channel is decoded as UTF-16 and mapped
    /// through ConverChatChannelToID.
    /// </summary>
    public void OnReceiveChat(long channelID, long senderID, long userType, long userGrade, int strLength, byte[] strContents)
    {
        bool isHavingBan = CSPlayer.Instance.IsHavingChatBanID(senderID, userType);
        if (isHavingBan == true)
        {
            return;
        }

        if (channelID == -1L)
        {
            string chat = Encoding.ASCII.GetString(strContents, 0, strLength);

            this.Update_Chat(ChatType.NORMAL, ChatChannel.DEFAULT, chat, LanvoTra.AccountUserGrade.AC_GENERAL);
        }
        else
        {
            string chat = Encoding.Unicode.GetString(strContents, 0, strLength);

            // 악용 방지로 인한 수정.
            if ((userType == 1L) && (channelID != 999)) {
                channelID = 1004;
            }

			//채팅 채널 "999"(귓속말).
            if (channelID == 999)
            {
                string strName = CSUsersInfo.Instance.GetPlayerName(senderID);
                if (!string.IsNullOrEmpty(strName))
                {
                    this.ReplyWhisperUserName = strName;   
                }
            
                GUIManager.Instance.IsWhisperAlarm = true;
            }

            // Channel IDs of 1000000 and above are guild chat and are stored under ChatType.GUILD;
            // all other channels are stored under NORMAL.
            if (ConverChatChannelToID(channelID) == ChatChannel.GUILD)
            {
                this.Update_Chat(ChatType.GUILD, ConverChatChannelToID(channelID), chat, (LanvoTra.AccountUserGrade)userGrade);

                if (CSUtils.IsDebug())
                {
                    Debug.Log("guildchat:" + chat);
                }
                    
                long myAID = CSPlayer.Instance.GetAID();
                // The guild alarm is raised only for messages from other players that do not
                // contain the fixed phrase checked below.
                if (senderID != myAID)
                {
                    if (!chat.Contains("님이 접속하셨습니다."))
                    {
                        GUIManager.Instance.IsGuildAlarm = true;
                    }
                }
            }
            else
            {
                this.Update_Chat(ChatType.NORMAL, ConverChatChannelToID(channelID), chat, (LanvoTra.AccountUserGrade)userGrade);
            }
        }
    }

    /// <summary>
    /// Shows a message and returns false if player-data flag 21162 equals 1 or if the rate limiter
    /// refuses another send; only when both checks pass may the text be sent.
    /// </summary>
    public bool IsSendableChatting(string chat)
    {
        // 채팅 금지.
        long isBlock = CSPlayer.Instance.GetPlayerData(0L, 21162L);
        if(isBlock == 1L)
        {
            MsgSystem.Instance.OnMsg("USERLOG_Chatting_Block");
            return false;
        }

        if (!this._reqTimeout.Check_ReqTime())
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("6번 횟수 초과.");
            }

            MsgSystem.Instance.OnMsg("USERLOG_Chatting_Restraint");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Entry point for text typed by the player; empty input is ignored. Text starting with "/" is
    /// handled only as a command and is never sent as ordinary chat, even when no command matches.
    /// Other text is sent on the player's current channel ID if IsSendableChatting allows it.
    /// </summary>
    public void RequestChat(string chat)
    {
        if (chat.Length <= 0)
        {
            return;
        }

        string firstLetter = chat.Substring(0, 1);
        if (firstLetter == "/")
        {
            // 입력 된 채팅 서로 구분. [ 리스트에 0번쨰 / 10-10과 같은 방식 ]   
            string[] chatSplit = chat.Split(' ');    

            // The localized ban and unban command names are looked up on every slash command and
            // compared alongside their fixed aliases.
            string String_cmdChatBan = "/" + LanvoTra.StringManager.Instance.GetString_KR(3900630);
            string Stirng_cmdChatUnBan = "/" + LanvoTra.StringManager.Instance.GetString_KR(3900561);

            // "/lua name a b" sends name with its parameters parsed by CSVStream.GetInt, so "/lua
            // f 3 4" sends f with [3, 4]; without a function name nothing is sent. This command
            // and the three after it are checked before the IsGM test.
            if (chatSplit[0].Equals("/lua"))
            {
                int nIndex = 1;
                string functionName = nIndex < chatSplit.Length ? chatSplit[nIndex] : string.Empty;
                List<long> parameters = new List<long>();
                ++nIndex;
                for (;
                     nIndex < chatSplit.Length;
                     ++nIndex)
                {
                    parameters.Add(CSVStream.GetInt( chatSplit[ nIndex ] ));
                }

                if (functionName.Length > 0)
                {
                    CSGameConnector.Instance.RequestCallLS(functionName, parameters);
                }
            }
            else if (chatSplit[0]== "/ckeks" || chatSplit[0] == String_cmdChatBan)
            {
                if (chatSplit.Length > 1)
                {
                    string strAID = chatSplit[1];
                    CSGameConnector.Instance.RequestChatBan(strAID);
                }               
            }
            else if (chatSplit[0] == "/gowp" || chatSplit[0] == Stirng_cmdChatUnBan)
            {
                if (chatSplit.Length > 1)
                {
                    string strName = chatSplit[1];
                    GUIManager.Instance.RequestDeleteChatBanUI(strName);                   
                }
            }
            else if (chatSplit[0] == "/makeeffect")
            {
                // 331 is the effect used when no ID follows the command.
                long effectID = 331L;
                if (chatSplit.Length > 1)
                {
                    effectID = CSVStream.GetInt(chatSplit[1]);
                }

                BattleViewForDesign.Instance.MakeEffectLaunch(effectID);
            }
            else if (CSPlayer.Instance.IsGM())
            {             
                // 유저 온라인 정보.
                if (chatSplit[0] == "/useronline") 
                {
                    if (chatSplit.Length > 1)
                    {
                        long action = 0L;
                        string msisdn = chatSplit[1];
                        CSGameConnector.Instance.RequestGMUserAction(msisdn, action);
                    }
                }
                // 예외 상황 발생 시 로그저장되는지 테스트.
                else if (chatSplit[0] == "/exception")
                {
                    CSClientErrorReporter.SendTestException();
                }
                // 이벤트 중복 재생 테스트.
                else if (chatSplit[0] == "/essdup")
                {
                    // The first key falls back to a fixed event key and the second falls back to
                    // the first, so "/essdup" alone replays the same key twice.
                    string eventKeyOrg = chatSplit.Length > 1 ? chatSplit[1] : "TPhase_Migration_020";
                    string eventKeyDup = chatSplit.Length > 2 ? chatSplit[2] : eventKeyOrg;
                    CSEventController.Instance.TestOverlapESS(eventKeyOrg, eventKeyDup);
                }
                else if (chatSplit[0] == "/setsummon")
                {
                    if (chatSplit.Length > 1)
                    {                                              
                        long action = 1L;
                        string msisdn = chatSplit[1];
                        CSGameConnector.Instance.RequestGMUserAction(msisdn, action);
                    }
                }
                else if (chatSplit[0] == "/kickoffuser")
                {
                    if (chatSplit.Length > 1)
                    {                       
                        long action = 10L;
                        string msisdn = chatSplit[1];
                        CSGameConnector.Instance.RequestGMUserAction(msisdn, action);
                    }
                }    
                else if (chatSplit[0] == "/unkickoffuser")
                {
                    if (chatSplit.Length > 1)
                    {                        
                        long action = 11L;
                        string msisdn = chatSplit[1];
                        CSGameConnector.Instance.RequestGMUserAction(msisdn, action);
                    }
                }  
                else if (chatSplit[0] == "/banchat")
                {
                    if (chatSplit.Length > 1)
                    {                        
                        long action = 20L;
                        string msisdn = chatSplit[1];
                        CSGameConnector.Instance.RequestGMUserAction(msisdn, action);
                    }
                }  
                else if (chatSplit[0] == "/unbanchat")
                {
                    if (chatSplit.Length > 1)
                    {
                        // 채팅 금지 해제.
                        long action = 21L;
                        string msisdn = chatSplit[1];
                        CSGameConnector.Instance.RequestGMUserAction(msisdn, action);
                    }
                }  
                else if (chatSplit[0] == "/ngword")
                {
                    if (chatSplit.Length > 1)
                    {
                        string keyValue = chatSplit[1];
                        Mobage.Instance.getNGWord("keyValue", keyValue);
                    }
                }  
                else if (chatSplit[0] == "/blacklist")
                {                   
                    Mobage.Instance.getBlackList(50, 1);
                } 
                else if (chatSplit[0] == "/gm")
                {
                    // Only the "/gm" prefix is removed, so the text sent keeps the space that
                    // followed it; it is sent with the third argument true, unlike ordinary chat.
                    chat = chat.Substring("/gm".Length);
                    CSGameConnector.Instance.SendChatting(chat, CSPlayer.Instance.CurChatChannelID, true);
                }
            }
        }
        else
        {
            // Any ordinary message containing both "/" and "lua" anywhere is dropped without
            // notice, e.g. "a/b lua".
            if (chat.Contains("/") == true && chat.Contains("lua") == true)
            {
                return;
            }

            if (this.IsSendableChatting(chat) == true)
            {
                // On Mobage the text is handed to getNGWord under the "Enter_Chating" tag instead
                // of being sent directly here.
                if (GlobalConfig.Instance.IsMobage == true)
                {
                    Mobage.Instance.getNGWord("Enter_Chating", chat);
                }
                else
                {
                    CSGameConnector.Instance.SendChatting(chat, CSPlayer.Instance.CurChatChannelID, false);                
                }                
            }
        }
    }

	//채팅 테스트.
	public void ChatLog(string log)
	{
		// Shows the text only locally, as a system line on the DEFAULT channel; nothing is sent.
		Instance.Update_Chat(ChatType.NORMAL, ChatChannel.DEFAULT, log, LanvoTra.AccountUserGrade.AC_GENERAL);
	}
	
    /// <summary>
    /// Announces an item on channel 998. The message is string-table text textNum_01, an {ITM eid
    /// id} tag with the bracketed item name, the world colour tag, then text textNum_02; the item
    /// ID is read from field 22303 of the item.
    /// </summary>
    public void RequestChat_Item(long itemEID, int textNum_01, int textNum_02)
    {
        LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByEID(itemEID);
        if (item == null)
        {
            return;
        }

        long itemID;
        item.GetData(22303L, out itemID);

        StringBuilder strB = new StringBuilder(128);
        strB.Append(LanvoTra.StringManager.Instance.GetString_KR(textNum_01));
        strB.Append("{ITM ");
        strB.Append(itemEID.ToString());
        strB.Append(" ");
        strB.Append(itemID.ToString());
        strB.Append("} [");
        strB.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemID));
        strB.Append("] " + CSChatManager.Instance._hexColor_Wolrd);
        strB.Append(LanvoTra.StringManager.Instance.GetString_KR(textNum_02));

        // Only messages longer than 30 characters are sent; a shorter one is dropped without
        // notice.
        if (strB.Length > 30)
        {
            CSGameConnector.Instance.SendChatting(strB.ToString(), 998L, false);
        }

        strB.Length = 0;
        strB.Capacity = 0;
        strB = null;
    }

    /// <summary>
    /// Same layout as RequestChat_Item, but with a {CMD eid id} tag, the commander's original ID
    /// and its name from the Commander2 table, followed by two spaces.
    /// </summary>
    public void RequestChat_Commander(long cmdEID, int textNum_01, int textNum_02)
    {
        LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdEID);
        if (cmd == null)
        {
            return;
        }

        long cmdID = cmd.GetOriginCMDID();

        StringBuilder strB = new StringBuilder(128);
        strB.Append(LanvoTra.StringManager.Instance.GetString_KR(textNum_01));
        strB.Append("{CMD ");
        strB.Append(cmdEID.ToString());
        strB.Append(" ");
        strB.Append(cmdID.ToString());
        strB.Append("} [");
        strB.Append(CSVDataParser.Instance.GetKoreanName("Commander2", "CMD_STRING", cmdID));
        strB.Append("]  " + CSChatManager.Instance._hexColor_Wolrd);
        strB.Append(LanvoTra.StringManager.Instance.GetString_KR(textNum_02));
        
        if (strB.Length > 30)
        {
            CSGameConnector.Instance.SendChatting(strB.ToString(), 998L, false);
        }

        strB.Length = 0;
        strB.Capacity = 0;
        strB = null;
    }

    /// <summary>
    /// Ends with the system colour tag and decides visibility by CMD_GRADE. Below 6 the message is
    /// only shown locally through GetExportedChatString. At 6 or above it is sent on channel 998
    /// for SMART and DAUM_TEST servers or for non-GM players, and shown only locally for a GM
    /// elsewhere.
    /// </summary>
    public void RequestChat_CommanderPackage(long cmdEID, int textNum_01, int textNum_02)
    {
        LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdEID);
        if (cmd == null)
        {
            return;
        }

        long cmdID = cmd.GetOriginCMDID();

        StringBuilder strB = new StringBuilder(128);
        strB.Append(LanvoTra.StringManager.Instance.GetString_KR(textNum_01));
        strB.Append("{CMD ");
        strB.Append(cmdEID.ToString());
        strB.Append(" ");
        strB.Append(cmdID.ToString());
        strB.Append("} [");
        strB.Append(CSVDataParser.Instance.GetKoreanName("Commander2", "CMD_STRING", cmdID));
        strB.Append("]  ");
        strB.Append(CSChatManager.Instance._hexColor_System);
        strB.Append(LanvoTra.StringManager.Instance.GetString_KR(textNum_02));

        if (strB.Length > 30)
        {
            long cmdGrade = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", cmdID);
            if (cmdGrade < 6)
            {
                // 6성이 아닐경우 유저에게 보이기.
                string str = strB.ToString();
                // GetExportedChatString adds the player's AID and name and also empties
                // ChatLinkInfo, so any pending chat links are consumed here.
                this.Update_Chat(ChatType.SYSTEM, ChatChannel.DEFAULT, this.GetExportedChatString(str), LanvoTra.AccountUserGrade.AC_GENERAL);
            }
            else
            {
                ServerType serverType = GlobalConfig.Instance.GetServerType();
                if (serverType == ServerType.SMART || serverType == ServerType.DAUM_TEST)
                {
                    // 다음 앱스토어는 일반 유저에게 노출되야 함.
                    CSGameConnector.Instance.SendChatting(strB.ToString(), 998L, false);
                }
                else if (!CSPlayer.Instance.IsGM())
                {
                    // 6성카드일 경우 전 유저에게 전송.
                    CSGameConnector.Instance.SendChatting(strB.ToString(), 998L, false);
                }
                else
                {
                    // 6성이고 GM일 경우 자신에게만 보이기.
                    this.Update_Chat(ChatType.SYSTEM, ChatChannel.DEFAULT, this.GetExportedChatString(strB.ToString()), LanvoTra.AccountUserGrade.AC_GENERAL);
                }
            }
        }

        strB.Length = 0;
        strB.Capacity = 0;
        strB = null;
    }    

    /// <summary>
    /// One pending chat link; type 1 marks a commander and type 2 an item, matching the {CMD and
    /// {ITM tags written by GetExportedChatString.
    /// </summary>
    public struct LinkInputInfo
    {
        public string Name;
        public int type; // 1:commander, 2:item
        public long EID;
        public long OriginID;
    }

    /// <summary>
    /// Pending links for the message being typed; the AddLinkChat methods add at most two, and the
    /// list is emptied by each GetExportedChatString.
    /// </summary>
    private List<LinkInputInfo> ChatLinkInfo = new List<LinkInputInfo>();    
    // 커멘드 또는 아이템 add 중복 체크.
    private bool IsAlreadyLinked(int type, long EID, long OriginID)
    {   
        // A link counts as a duplicate only when type, EID and OriginID all match.
        for (int i = 0, cnt = this.ChatLinkInfo.Count; i < cnt; ++i) 
        {
            if (this.ChatLinkInfo[i].type == type)
            {
                if (this.ChatLinkInfo[i].EID == EID)
                {
                    if (this.ChatLinkInfo[i].OriginID == OriginID)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    private void AddChatLinkInfo(LinkInputInfo info)
    {
        this.ChatLinkInfo.Add(info);
    }

    /// <summary>
    /// With one link or none nothing changes; otherwise the first link whose EID differs from
    /// infoEID is removed, at most one per call.
    /// </summary>
    private void CheckLinkInfo(long infoEID, long infoID)
    {
        if (this.ChatLinkInfo.Count <= 1)
        {
            return;
        }

        for (int i = 0, cnt = this.ChatLinkInfo.Count; i < cnt; ++i) 
        {
            if (this.ChatLinkInfo[i].EID != infoEID)
            {
                // The break stops the loop right after the removal, because cnt was read before
                // the list got shorter.
                this.ChatLinkInfo.Remove(this.ChatLinkInfo[i]);
                break;
            }
        }
    }

    /// <summary>
    /// Removes the first link whose bracketed name no longer appears in the input field text, so
    /// only one stale link is dropped per call.
    /// </summary>
    private void DeleteLinkInfo(ref BitTextField field)
    {
        for (int i = 0, cnt = this.ChatLinkInfo.Count; i < cnt; ++i) 
        {
            if (!field.Text.Contains(this.ChatLinkInfo[i].Name))
            {
                this.ChatLinkInfo.Remove(this.ChatLinkInfo[i]);
                break;
            }
        }
    }

    public void ClearChatLinkInfo()
    {
        ChatLinkInfo.Clear();    
    }

    public int GetLinkInfoSize()
    {
        return ChatLinkInfo.Count;
    }

    /// <summary>
    /// Builds the outgoing text for the current channel. On the whisper channel, a message without
    /// item or commander tags first produces a local echo: "{AID aid}[target]", a string-table word
    /// and the text, passed through CSBanString filtering and posted as a WHISPER line. The builder
    /// is then reset, and the sent text uses the player's own name and a different word. Other
    /// channels send "{AID aid}[name] message". Links are inserted afterwards and ChatLinkInfo is
    /// cleared.
    /// </summary>
    public string GetExportedChatString(string message)
    {
        StringBuilder strB = new StringBuilder(256);
        ChatChannel type = CSPlayer.Instance.CurChatChannel;
        long aid = CSPlayer.Instance.GetAID();

        if (type == ChatChannel.WHISPER)
        {
            if (!message.Contains("{ITM ") &&
                !message.Contains("{CMD "))
            {
                strB.Append("{AID ");
                strB.Append(aid);
                strB.Append("}["+ WhisperUserName +"]");
                strB.Append(LanvoTra.StringManager.Instance.GetString_KR(3900481));
                strB.Append(" ");
                strB.Append(message);

                Instance.Update_Chat(ChatType.NORMAL, ChatChannel.WHISPER, CSBanString.Instance.GetFiltedContainingBanChat(strB.ToString()), AccountUserGrade.AC_GENERAL);

                strB.Length = 0;
                strB.Capacity = 0;
            }
    		
            strB.Append("{AID ");
            strB.Append(aid);
            strB.Append("}[");
            strB.Append(CSUsersInfo.Instance.GetPlayerName(aid));
            strB.Append("]");
            strB.Append(LanvoTra.StringManager.Instance.GetString_KR(3900482));
            strB.Append(" ");
            strB.Append(message);
        }
        else
        {
            strB.Append("{AID ");
            strB.Append(aid);
            strB.Append("}[");
            strB.Append(CSUsersInfo.Instance.GetPlayerName(aid));
            strB.Append("] ");
            strB.Append(message);
        }

        string chatColor = CSChatManager.Instance.GetChatHexColor(type);

        if (ChatLinkInfo.Count > 0)
        {
            int offset = 0;
            StringBuilder strBitem = new StringBuilder(256);
            for (int i = 0, cnt = ChatLinkInfo.Count; i < cnt; ++i)
            {
                if (ChatLinkInfo[i].type == 1)
                {
                    strBitem.Append("{CMD ");
                }
                else if (ChatLinkInfo[i].type == 2)
                {
                    strBitem.Append("{ITM ");
                }
                else
                {
                    continue;
                }

                strBitem.Append(ChatLinkInfo[i].EID.ToString());
                strBitem.Append(" ");
                strBitem.Append(ChatLinkInfo[i].OriginID.ToString());
                strBitem.Append("}");
                strBitem.Append(ChatLinkInfo[i].Name);
                strBitem.Append(chatColor);

                // Searches for the link name from the current offset; a miss (-1) becomes 0 and is
                // skipped, and a name never sits at index 0 because the text always starts with
                // "{AID ". Math.Min keeps the start index inside the string.
                offset = Math.Max(strB.ToString().IndexOf(ChatLinkInfo[i].Name, Math.Min(offset, strB.Length - 1)), 0);
                if (offset > 0)
                {
                    // Limiting the replace to Name.Length characters at offset changes only that
                    // one occurrence. For example, "[Sword]" at index 16 becomes "{ITM 5
                    // 9}[Sword]" plus the channel colour tag, which restores the message colour
                    // after the link, and offset moves past the inserted text.
                    strB.Replace(ChatLinkInfo[i].Name, strBitem.ToString(), offset, ChatLinkInfo[i].Name.Length);
                    offset += strBitem.Length;
                }

                strBitem.Length = 0;
                strBitem.Capacity = 0;
            }
        }

        // Links are consumed by every export, whatever the channel.
        ClearChatLinkInfo();
        return strB.ToString();
    }

    /// <summary>
    /// Returns false when the commander is unknown or already linked. Otherwise stale links are
    /// pruned from the field and the commander is added only if fewer than two links remain; true
    /// is returned even when the cap stops the add, and cmdName then stays null.
    /// </summary>
    public bool AddLinkChat_Commander( long cmdEID, ref BitTextField field, out string cmdName )
    {
        cmdName = null;

        // 커맨더 정보.
        LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdEID);
        if( cmd == null )
        {
            return false;
        }
    
        // 커맨더 아이디.
        long cmdID = cmd.GetOriginCMDID();
        if (IsAlreadyLinked(1, cmdEID, cmdID))
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("Already has same cmd");
            }
            return false;
        }

        DeleteLinkInfo(ref field);

        if (GetLinkInfoSize() < 2)
        {
            cmdName = "[" + CSVDataParser.Instance.GetKoreanName("Commander2", "CMD_STRING", cmdID) + "]";
            LinkInputInfo info = new LinkInputInfo();
            info.EID      = (long)cmdEID;
            info.OriginID = (long)cmdID;
            info.Name     = (string)cmdName;
            info.type     = 1;
            AddChatLinkInfo(info);
        }

        return true;
    }

    /// <summary>
    /// Same flow as AddLinkChat_Commander for an item found by itemID and itemIndex in the player's
    /// nation. The link uses item field 22302 as EID and itemID as OriginID, and duplicates are
    /// checked on that pair.
    /// </summary>
    public bool AddLinkChat_Item( long itemID, long itemIndex, ref BitTextField field, out string itemName )
    {
        itemName = null;

        // 아이템 정보.
        LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetItem(itemID, itemIndex);
        if (item == null)
        {
            return false;
        }

        // 솔벨라.
        long solvellaID = 0L;
        item.GetData(22302L, out solvellaID);
        if (IsAlreadyLinked(2, solvellaID, itemID))
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("Already has same item");
            }
            return false;
        }

        DeleteLinkInfo(ref field);

        if (GetLinkInfoSize() < 2)
        {
            itemName = "[" + CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemID) + "]";
            LinkInputInfo info = new LinkInputInfo();
            info.EID      = (long)solvellaID;
            info.OriginID = (long)itemID;
            info.Name     = (string)itemName;
            info.type     = 2;
            AddChatLinkInfo(info);
        }

        return true;
    }

    #region 내부 사용 함수.
    /// <summary>
    /// Checks in this order: 1000 world, 1001–1003 nation, 0–99 area, 1004 GM, 10000–999999
    /// dungeon, 1000000 and up guild, 999 whisper. Anything else, such as -1 or 500, maps to
    /// DEFAULT.
    /// </summary>
    private ChatChannel ConverChatChannelToID(long chatID)
    {
        ChatChannel type = ChatChannel.DEFAULT;

        if (chatID == 1000L)        
            type = ChatChannel.WORLD;
        else if (chatID == 1001L || chatID == 1002L || chatID == 1003L)
            type = ChatChannel.NATION;
        else if (chatID >= 0L && chatID < 100L)
            type = ChatChannel.AREA;
        else if (chatID == 1004L)
            type = ChatChannel.GM;
        else if (chatID >= 10000L && chatID < 1000000L)
            type = ChatChannel.DUNGEON;
        else if (chatID >= 1000000L)
            type = ChatChannel.GUILD;
        else if (chatID == 999L)
            type = ChatChannel.WHISPER;

        return type;
    }

    /// <summary>
    /// Channels not listed get an empty tag, so their lines carry no colour prefix.
    /// </summary>
    public string GetChatHexColor(ChatChannel chatChannle)
    {
        switch (chatChannle)
        {
            case ChatChannel.WORLD   : return _hexColor_Wolrd;
            case ChatChannel.AREA    : return _hexColor_Area;
            case ChatChannel.DUNGEON : return _hexColor_Dungeon;
            case ChatChannel.GUILD   : return _hexColor_Guild;
            case ChatChannel.NATION  : return _hexColor_Nation;
            case ChatChannel.WHISPER : return _hexColor_Whisper;
            case ChatChannel.GM      : return _hexColor_GM;
            case ChatChannel.DEFAULT : return _hexColor_System;
        }

        return string.Empty;
    }
    
    /// <summary>
    /// DEFAULT has no label here, so system lines show only their colour tag and text.
    /// </summary>
    public string GetStringChatChannle(ChatChannel chatChannle)
    {
	      switch (chatChannle)
        {		
		      case ChatChannel.WORLD   : return _str_World;
		      case ChatChannel.AREA    : return _str_Area;
		      case ChatChannel.DUNGEON : return _str_Dungeon;
		      case ChatChannel.GUILD   : return _str_Guild;
		      case ChatChannel.NATION  : return _str_Nation;
		      case ChatChannel.WHISPER : return _str_Whisper;
		      case ChatChannel.GM      : return _str_GM;
        }

        return string.Empty;
    }

    /// <summary>
    /// GM and DEFAULT have no shortcut prefix and get an empty string.
    /// </summary>
    public string GetChattingChannelShortuctKey(ChatChannel chatChannle)
    {
        switch (chatChannle)
        {
            case ChatChannel.WORLD: return "/A";
            case ChatChannel.AREA: return "/C";
            case ChatChannel.DUNGEON: return "/P";
            case ChatChannel.GUILD: return "/G";
            case ChatChannel.NATION: return "/N";
            case ChatChannel.WHISPER: return "/W";
        }

        return string.Empty;
    }

    /// <summary>
    /// Channels without their own colour, including GM and DEFAULT, fall back to white.
    /// </summary>
    public Color GetChattingTextcolor(ChatChannel chatChannle)
    {
        switch (chatChannle)
        {
            case ChatChannel.WORLD: return _color_World;
            case ChatChannel.AREA: return _color_Area;
            case ChatChannel.DUNGEON: return _color_Dungeon;
            case ChatChannel.GUILD: return _color_Guild;
            case ChatChannel.NATION: return _color_Nation;
            case ChatChannel.WHISPER: return _color_Whisper;
        }

        return Color.white;
    }

    /// <summary>
    /// Reads a channel switch typed at the start of the input. The text after the first "/" must
    /// hold a key and at least one more space-separated token, so "/a hello" gives WORLD while "/a"
    /// alone gives DEFAULT. A key matches a letter in either case, a typed name from the _chr* or
    /// _str_* fields, or a fixed alias.
    /// </summary>
    public ChatChannel GetChatChannelShortuctKey(string ShortuckKey)
    {
        string[] chatSplit = ShortuckKey.Split('/');
        if (chatSplit.Length < 2)
        {
            return ChatChannel.DEFAULT;
        }

        string[] toks = chatSplit[1].Split(new string[] { " " }, System.StringSplitOptions.None);
        if (toks.Length < 2)
        {
            return ChatChannel.DEFAULT;
        }

        string shortchat = toks[0];
        if (shortchat == "a" || shortchat == "A" || shortchat == _chrworld || shortchat == _str_World || shortchat == "tprP")
        {
            return ChatChannel.WORLD;
        }
        else if (shortchat == "c" || shortchat == "C" || shortchat == _chrArea || shortchat == _str_Area || shortchat == "wldur")
        {
            return ChatChannel.AREA;
        }
        else if (shortchat == "p" || shortchat == "P" || shortchat == _chrbattle || shortchat == _str_Dungeon || shortchat == "ejswjs")
        {
            return ChatChannel.DUNGEON;
        }
        else if (shortchat == "g" || shortchat == "G" || shortchat == _chrguild || shortchat == _str_Guild || shortchat == "rnseks")
        {
            return ChatChannel.GUILD;
        }
        else if (shortchat == "n" || shortchat == "N" || shortchat == _chrNation || shortchat == _str_Nation || shortchat == "rnrrk")
        {
            return ChatChannel.NATION;
        }
        else if (shortchat == "w" || shortchat == "W" || shortchat == _chrwhisper || shortchat == _str_Whisper || shortchat == "rnltthrakf")
        {
            // "/w name text" needs three tokens; the name is toks[1] and becomes WhisperUserName
            // only when IsCharNonCompelete accepts it, otherwise DEFAULT is returned.
            if (toks.Length > 2)
            {
                if (CSTextBoardManager.Instance.IsCharNonCompelete(toks[1]))
                {
                    this.WhisperUserName = toks[1];
                    return ChatChannel.WHISPER;
                }
            }
        }
        else if (shortchat == "r" || shortchat == "R" || shortchat == _chrRePley)
        {
            // The reply key works only after a whisper has been received, and it switches the
            // target to that sender.
            if (ReplyWhisperUserName != null && ReplyWhisperUserName.Length > 0)
            {
                this.WhisperUserName = this.ReplyWhisperUserName;
                return ChatChannel.WHISPER;
            }
        }

        return ChatChannel.DEFAULT;
    }
    #endregion

    /// <summary>
    /// Turns the latest stored line into a one-line preview that fits lbl. With tags removed,
    /// characters are measured with the label font until the total reaches lbl.Position.width minus
    /// 60 (pushLimit × 30); with a 300-pixel label and 12-pixel glyphs, 20 characters fit. The
    /// builder is then rewritten as the leading tags, the visible prefix and "..." when text was
    /// cut, so the stored line is replaced by this preview.
    /// </summary>
    public string GetOutLineText(ref BitLabel lbl)
    {
        // [채팅] 상단에 표시되는 문자 처리.
        string source = _outLineStrB.ToString();

        if (source != null && lbl != null)
        {
            string no_tag_s = LanvoTra.StringManager.Instance.GetDeleteString('{', '}', source);
            int count = 0;
            int pushLimit = 2;

            float len = 0.0f;
            bool isover = false;
            foreach (char ch in no_tag_s)
            {
                if (lbl.Position.width - (pushLimit * 30) > len)
                {
                    CharacterInfo info;
                    if (lbl.Style.font.GetCharacterInfo(ch, out info, lbl.Style.fontSize, lbl.Style.fontStyle))
                    {
                        len += info.advance;
                        ++count;
                    }
                    else
                    {
                        // A glyph missing from the font texture is requested and measured again;
                        // if it still has no info, it is skipped without being counted.
                        lbl.Style.font.RequestCharactersInTexture(ch.ToString(), lbl.Style.fontSize, lbl.Style.fontStyle);
                        if (lbl.Style.font.GetCharacterInfo(ch, out info, lbl.Style.fontSize, lbl.Style.fontStyle))
                        {
                            ++count;
                            len += info.advance;
                        }
                    }
                }
                else
                {
                    // Once the width limit is reached len stops growing, so every later character
                    // also lands here and none is measured.
                    isover = true;
                }
            }

            _outLineStrB.Length = 0;
            int startIdx = 0;
            // The break means this runs at most once. It copies the source from its start through
            // the first "}" (normally the colour tag Add_Chat writes first), then the next
            // complete {…} tag if there is one, so the preview keeps its colour.
            for (int idx = source.IndexOf("}"); idx >= 0; )
            {
                _outLineStrB.Append(source.Substring(startIdx, idx + 1));

                startIdx = source.IndexOf("{", idx + 1);
                if (startIdx > 0)
                {
                    int endIdx = source.IndexOf("}", startIdx + 1);
                    if (endIdx > startIdx)
                    {
                        _outLineStrB.Append(source.Substring(startIdx, (endIdx - startIdx) + 1));
                    }
                }

                break;
            }


            // count grows at most once per stripped character, so this substring stays in range.
            _outLineStrB.Append(no_tag_s.Substring(0, count));
            if (isover)
            {
                _outLineStrB.Append("...");
            }
        }

        return _outLineStrB.ToString();
    }
}

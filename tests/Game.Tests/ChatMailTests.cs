/*
 * Tests chat and mail by pushing raw server packets through a GameFeed and then reading what
 * CSChatManager, CSMailManager and CSBanString hold. Outgoing requests are captured with GameWire.
 * The constructor resets GUI objects, chat buffers, the ban list and both alarms, because all of
 * these live in singletons that outlast one test. The "game" collection keeps these tests from
 * running in parallel with PlayerDataTests, which share those singletons. Small builders write
 * chat strings, mail list records and mail details byte by byte in the layout the handlers parse.
 * Outgoing chat only leaves once the page's word check answers, so send tests call PageAccepts
 * after RequestChat.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;
using UnityEngine;
using Xunit;

// Chat and mail as the server delivers them: packets go through CSGameConnector's own handlers
// into CSPlayer, which hands them to CSChatManager and CSMailManager.
[Collection("game")]
public class ChatMailTests
{
    /// <summary>
    /// One feed per test instance; every packet it pushes lands in the shared singletons, which is
    /// why the constructor clears them first.
    /// </summary>
    readonly GameFeed net = new GameFeed();
    readonly CSChatManager chat;

    /// <summary>
    /// Order matters: GUI objects are removed and the engine stepped once before the player, fonts
    /// and GUIManager are set up again.
    /// </summary>
    public ChatMailTests()
    {
        GUIManager.Instance.DeleteAllGUIObject();
        Engine.Step(0.02f);
        GameScene.PlayerAndFonts();
        GUIManager.Instance.Init();
        // Read only for its side effect: the first access creates the CSVDataParser instance that
        // table lookups and later Put calls rely on.
        var tables = T2Tables.Parser;
        chat = CSChatManager.Instance;
        // Chat tabs, the ban list and the two alarm flags would otherwise carry lines and alarms
        // over from an earlier test.
        chat.AllClear();
        CSPlayer.Instance.ResetChatBanList();
        GUIManager.Instance.IsWhisperAlarm = false;
        GUIManager.Instance.IsGuildAlarm = false;
    }

    // A chat line and a player's name as the server delivers them.
    void Chat(long channel, long sender, string text, long userType = 0) { net.Str(24, channel, sender, userType, 0, Encoding.Unicode.GetBytes(text)); }
    /// <summary>
    /// Packet 83 records a name for an account id, so a later line from that id can be resolved to
    /// a name, as the whisper reply target needs.
    /// </summary>
    void Name(long aid, string name) { net.Str(83, aid, 1, 0, 0, Encoding.Unicode.GetBytes(name)); }

    /// <summary>
    /// The whole accumulated text of one tab, lines joined with their newlines.
    /// </summary>
    string Tab(ChatType t) { return chat.GetChatString(t); }

    /// <summary>
    /// One expected tab line: colour tag, channel label, text, newline; Line(areaColour, areaLabel,
    /// "hello") is areaColour + areaLabel + "hello" + NewLine.
    /// </summary>
    static string Line(string color, string label, string text) { return color + label + text + Environment.NewLine; }

    [Fact]
    public void AreaChatFromTheServerShowsInTheAllAndNormalTabs()
    {
        // Channel 5 falls in the area range, so the line is copied into ALL and NORMAL only.
        Chat(5, 70, "hello");
        string line = Line(chat._hexColor_Area, chat._str_Area, "hello");
        Assert.Equal(line, Tab(ChatType.ALL));
        Assert.Equal(line, Tab(ChatType.NORMAL));
        Assert.Equal("", Tab(ChatType.GUILD));
        Assert.Equal("", Tab(ChatType.WHISPER));
    }

    // The channel number the server sends picks the channel's colour.
    [Theory]
    [InlineData(0L, "{C 8C8C64FF}")]          // 0..99: area
    [InlineData(99L, "{C 8C8C64FF}")]
    [InlineData(1000L, "{C F05A1EFF}")]       // world
    [InlineData(1001L, "{C F0BE78FF}")]       // 1001..1003: nation
    [InlineData(1003L, "{C F0BE78FF}")]
    [InlineData(10000L, "{C 96F0C8FF}")]      // dungeon rooms
    [InlineData(999999L, "{C 96F0C8FF}")]
    [InlineData(100L, "{C C8FF64FF}")]        // unknown: system line
    [InlineData(1004L, "{C FFF01EFF}")]       // GM
    public void ChannelNumberPicksTheChannel(long channel, string color)
    {
        // Only the leading colour tag is compared, so the label and text do not affect the channel
        // check.
        Chat(channel, 70, "x");
        Assert.StartsWith(color, Tab(ChatType.NORMAL));
    }

    [Fact]
    public void GuildChatGoesToTheGuildTabAndRaisesTheGuildAlarm()
    {
        long me = CSPlayer.Instance.GetAID();
        // The sender is the player's own AID, so the line is shown but raises no alarm.
        Chat(1000000, me, "mine");
        Assert.False(GUIManager.Instance.IsGuildAlarm);            // own line: no alarm
        // Another member's line made of the join notice text is also kept from raising the alarm;
        // only the ordinary line after it sets it.
        Chat(2000000, me + 1, "님이 접속하셨습니다.");
        Assert.False(GUIManager.Instance.IsGuildAlarm);            // join notice: no alarm
        Chat(2000000, me + 1, "hi all");
        Assert.True(GUIManager.Instance.IsGuildAlarm);
        string last = Line(chat._hexColor_Guild, chat._str_Guild, "hi all");
        Assert.EndsWith(last, Tab(ChatType.GUILD));
        Assert.EndsWith(last, Tab(ChatType.NORMAL));
        Assert.EndsWith(last, Tab(ChatType.ALL));
        // A guild line is never copied into the SYSTEM tab.
        Assert.Equal("", Tab(ChatType.SYSTEM));
    }

    [Fact]
    public void WhisperSetsTheReplyTargetAndRaisesTheWhisperAlarm()
    {
        // The name must be known before the whisper arrives, since the reply target is set from
        // the sender's name.
        Name(4411, "Yuna");
        // Channel 999 carries a whisper here.
        Chat(999, 4411, "psst");
        Assert.True(GUIManager.Instance.IsWhisperAlarm);
        Assert.Equal("Yuna", chat.ReplyWhisperUserName);
        Assert.Equal(Line(chat._hexColor_Whisper, chat._str_Whisper, "psst"), Tab(ChatType.WHISPER));
        // With a reply target set, "/r" now resolves to WHISPER and copies the target into
        // WhisperUserName; with no target the shortcut theory gets DEFAULT.
        Assert.Equal(ChatChannel.WHISPER, chat.GetChatChannelShortuctKey("/r back"));
        Assert.Equal("Yuna", chat.WhisperUserName);
    }

    [Fact]
    public void BanListPacketSilencesItsSenders()
    {
        // Packet 400 carries the ban list as consecutive 4-byte account ids, here 81 and 82.
        net.Bin(400, 0, Ints(81, 82));
        Chat(5, 81, "spam");
        Assert.Equal("", Tab(ChatType.ALL));
        net.Bin(400, 0, Ints(82));                               // each list replaces the last
        Assert.Equal(new List<long> { 82 }, CSPlayer.Instance.GetChatBanList());
        Chat(5, 81, "back");
        Assert.Contains("back", Tab(ChatType.ALL));
        // A banned operator account still speaks, and always on the GM channel, in every tab.
        Chat(5, 82, "notice", (long)PlayerDataConst.USERTYPE.USERTYPE_HAMATA);
        // The operator user type bypasses the ban and is forced onto the GM channel, so it also
        // shows in SYSTEM.
        Assert.EndsWith(Line(chat._hexColor_GM, chat._str_GM, "notice"), Tab(ChatType.SYSTEM));
    }

    [Fact]
    public void BroadcastFromTheServerShowsInEveryTab()
    {
        // Packet 337 is a broadcast; the loop checks every ChatType below DEFAULT.
        net.Str(337, 0, 0, 0, 0, Encoding.Unicode.GetBytes("maintenance"));
        for (ChatType t = ChatType.ALL; t < ChatType.DEFAULT; ++t)
            Assert.Equal(Line(chat._hexColor_GM, chat._str_GM, "maintenance"), Tab(t));
    }

    [Fact]
    public void TabKeepsOnlyTheNewestLines()
    {
        // 45 lines go in but a tab keeps only the newest 41, so m0 to m3 are dropped: the first
        // kept line ends with m4, the 41st with m44.
        for (int i = 0; i < 45; i++) Chat(5, 70, "m" + i);
        string[] lines = Tab(ChatType.NORMAL).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(41, lines.Length);
        Assert.EndsWith("m4", lines[0]);
        Assert.EndsWith("m44", lines[40]);
        // Each tab has its own buffer, so clearing NORMAL leaves ALL untouched.
        chat.Clear(ChatType.NORMAL);
        Assert.Equal("", Tab(ChatType.NORMAL));
        Assert.NotEqual("", Tab(ChatType.ALL));
    }

    [Theory]
    [InlineData("/a hello", ChatChannel.WORLD)]
    [InlineData("/C hello", ChatChannel.AREA)]
    [InlineData("/p hello", ChatChannel.DUNGEON)]
    [InlineData("/g hello", ChatChannel.GUILD)]
    [InlineData("/N hello", ChatChannel.NATION)]
    [InlineData("/w Bob", ChatChannel.DEFAULT)]             // a whisper needs a text after the name
    [InlineData("/a", ChatChannel.DEFAULT)]
    [InlineData("hello", ChatChannel.DEFAULT)]
    [InlineData("/r hi", ChatChannel.DEFAULT)]              // nobody to reply to yet
    public void ShortcutKeyPicksTheChannel(string input, ChatChannel channel)
    {
        // Letter case does not matter ("/C", "/N"); a prefix with no text after it, plain text and
        // a reply with no target all give DEFAULT.
        Assert.Equal(channel, chat.GetChatChannelShortuctKey(input));
    }

    // On the default (Mobage) build a chat line goes out once the page has checked its words.
    static void PageAccepts(bool valid)
    {
        // Resets the word-check action table, then answers it with a JSON result for the
        // Enter_Chating key; the tests only pass true.
        Mobage.Instance.InitNgWordActDic();
        CSPlayer.Instance.OnNGWord("{\"valid\":" + (valid ? "true" : "false") + ",\"keyValue\":\"Enter_Chating\"}");
    }

    string Me()
    {
        // Sender tag that prefixes every outgoing line: for AID 5 named x it is "{AID 5}[x]".
        long aid = CSPlayer.Instance.GetAID();
        return "{AID " + aid + "}[" + CSUsersInfo.Instance.GetPlayerName(aid) + "]";
    }

    // The channel the player picked decides the command and the channel number sent.
    [Theory]
    [InlineData(ChatChannel.WORLD, 1000L, "PCOMMANDID_CH_CHATMSG_WORLD 1000")]
    [InlineData(ChatChannel.NATION, 1002L, "PCOMMANDID_CH_CHATMSG_WORLD 1002")]
    [InlineData(ChatChannel.GUILD, 1000005L, "PCOMMANDID_CH_CHATMSG 1000005")]
    [InlineData(ChatChannel.DUNGEON, 10001L, "PCOMMANDID_CH_CHATMSG 10001")]
    public void ChatIsSentOnThePickedChannel(ChatChannel channel, long id, string command)
    {
        // RequestChat filters the line through CSBanString, so a BanChat table is supplied first.
        CSBanString.Instance.Init();
        T2Tables.Put("BanChat", "ID\tBANCHAT_NAME\n1\tbad\n");
        bool mobage = GlobalConfig.Instance.IsMobage;
        GlobalConfig.Instance.IsMobage = true; // the page's word check runs first on that platform
        using (var wire = new GameWire())
        {
            // Drains anything queued earlier so later Sent calls see only this test's requests.
            wire.Sent();
            CSPlayer.Instance.SetCurChatChannel(channel, id);
            chat.RequestChat("hello");
            // Nothing leaves before the page answers the word check.
            Assert.Empty(wire.Sent());
            PageAccepts(true);
            // Layout is "str", command, channel id, two zeros, sender tag, text; world and nation
            // use the _WORLD command, guild and dungeon the plain one.
            Assert.Equal(new[] { "str " + command + " 0 0 " + Me() + " hello" }, wire.Sent());
        }
        GlobalConfig.Instance.IsMobage = mobage;
    }

    [Fact]
    public void WhisperIsSentToItsTargetAndEchoedLocally()
    {
        CSBanString.Instance.Init();
        T2Tables.Put("BanChat", "ID\tBANCHAT_NAME\n1\tbad\n");
        using (var wire = new GameWire())
        {
            wire.Sent();
            // Whisper can be picked as a channel; the target is then set by name.
            Assert.True(CSPlayer.Instance.SetCheckChatChannel(ChatChannel.WHISPER));
            chat.WhisperUserName = "Bob";
            chat.RequestChat("hi");
            PageAccepts(true);
            var sent = wire.Sent();
            Assert.Single(sent);
            // A whisper goes out as one binary request instead of a "str" line, and a copy with
            // the target's name is written to the WHISPER tab.
            Assert.StartsWith("bin PCOMMANDID_CG_REQUEST_CHAT_WHISPER_BINARY", sent[0]);
            Assert.Contains("[Bob]", Tab(ChatType.WHISPER));
            Assert.EndsWith(" hi" + Environment.NewLine, Tab(ChatType.WHISPER));
        }
    }

    // Mail list records as packet 174 carries them: EID, sender, receiver, type, read, attached,
    // title length, the receive time (year, month, date, day, hour, min, sec, week) and the title.
    static byte[] MailRecord(long eid, int type, string title, int titleLength = -1)
    {
        // Layout: 8-byte EID, six 4-byte ints (sender 5, receiver 6, type, read 0, attached 0,
        // title length in bytes), eight 2-byte time fields, then the UTF-16 title; "t12" gives 8 +
        // 24 + 16 + 6 = 54 bytes.
        var b = new List<byte>(BitConverter.GetBytes(eid));
        byte[] t = Encoding.Unicode.GetBytes(title);
        // A titleLength given explicitly lets a record claim more title bytes than it carries.
        foreach (int i in new[] { 5, 6, type, 0, 0, titleLength < 0 ? t.Length : titleLength }) b.AddRange(BitConverter.GetBytes(i));
        foreach (short v in new short[] { 2024, 3, 0, 5, 14, 7, 0, 0 }) b.AddRange(BitConverter.GetBytes(v));
        b.AddRange(t);
        return b.ToArray();
    }

    /// <summary>
    /// Concatenates records in order into one packet body.
    /// </summary>
    static byte[] Join(params byte[][] parts)
    {
        var b = new List<byte>();
        foreach (var p in parts) b.AddRange(p);
        return b.ToArray();
    }

    /// <summary>
    /// Always the shared singleton, so list state carries between tests unless ArriveMailList
    /// resets it.
    /// </summary>
    CSMailManager mail { get { return CSMailManager.Instance; } }

    void ArriveMailList(params byte[][] records)
    {
        // Clears the previous list, sends packet 174, then SENDCOMPLETE for the player's AID,
        // which completes the list and clears IsRefreshMailList.
        mail.ResetMailBasicInfo();
        mail.IsRefreshMailList = true;                          // asked for by a refresh: the box stays shut
        net.Bin(174, 0, Join(records));
        net.Cmd(PacketCommandID.PCCOMMAND_GC_MAIL_SENDCOMPLETE, CSPlayer.Instance.GetAID());
    }

    [Fact]
    public void MailListArrivesNewestFirstInPagesOfSeven()
    {
        var recs = new List<byte[]>();
        for (int i = 1; i <= 15; i++) recs.Add(MailRecord(i, 0, "t" + i));
        // 15 mails in pages of 7 make 3 pages; page 1 shows the newest, EIDs 15 to 9, as orders 1
        // to 7.
        ArriveMailList(recs.ToArray());
        Assert.False(mail.IsRefreshMailList);
        Assert.Equal(15, mail.GetTotalMailCount());
        Assert.Equal(15, mail.MaxMainEID);
        Assert.Equal((1, 3, 1, 7), (mail.GetMailCurPage(), mail.GetMailMaxPage(), mail.GetCurStartMailOrder(), mail.GetCurEndMailOrder()));
        Assert.Equal(new List<long> { 15, 14, 13, 12, 11, 10, 9 }, mail.GetMailBasicInfoEIDList());
        var m = mail.GetMailBasicInfo(12);
        Assert.Equal("t12", m.GMB_Title);
        Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 0), m.GMB_GetTime);
        // Two forward page moves reach page 3, which holds only EID 1, at order 15.
        mail.GetMailInven().GetItemList(PageDataInven.RequestPageType.RPType_After);
        mail.GetMailInven().GetItemList(PageDataInven.RequestPageType.RPType_After);
        Assert.Equal(new List<long> { 1 }, mail.GetMailBasicInfoEIDList());
        Assert.Equal((15, 15), (mail.GetCurStartMailOrder(), mail.GetCurEndMailOrder()));
    }

    // The only mail of the last page deleted: the box stays on what is now the last page.
    [Fact]
    public void DeletingTheLastPagesOnlyMailShowsTheNewLastPage()
    {
        var recs = new List<byte[]>();
        for (int i = 1; i <= 15; i++) recs.Add(MailRecord(i, 0, "t" + i));
        ArriveMailList(recs.ToArray());
        mail.GetMailInven().GetItemList(PageDataInven.RequestPageType.RPType_After);
        mail.GetMailInven().GetItemList(PageDataInven.RequestPageType.RPType_After);
        // Deleting EID 1 leaves 14 mails, 2 pages, so the current page drops from 3 to 2, showing
        // EIDs 8 to 2.
        net.Cmd(PacketCommandID.PCCOMMAND_GC_MAIL_DELETE_COMPLETE, 1);
        Assert.Equal((2, 2), (mail.GetMailCurPage(), mail.GetMailMaxPage()));
        Assert.Equal(new List<long> { 8, 7, 6, 5, 4, 3, 2 }, mail.GetMailBasicInfoEIDList());
    }

    [Fact]
    public void MailListKeepsTheRecordsBeforeABrokenOne()
    {
        // Record 8 claims 400 title bytes, more than remain, so parsing stops there; record 9 is
        // lost although it is well formed.
        ArriveMailList(MailRecord(7, 0, "ok"), MailRecord(8, 0, "bad", 400), MailRecord(9, 0, "lost"));
        Assert.Equal(new List<long> { 7 }, mail.GetMailBasicInfoEIDList());
    }

    /// <summary>
    /// Detail layout: 8-byte EID, seven 4-byte ints (silver, cheque, 0, par1 1, par2 2, par3 3,
    /// text length in bytes), then the UTF-16 text.
    /// </summary>
    static byte[] Detail(long eid, int silver, int check, string text)
    {
        var b = new List<byte>(BitConverter.GetBytes(eid));
        byte[] t = Encoding.Unicode.GetBytes(text);
        foreach (int i in new[] { silver, check, 0, 1, 2, 3, t.Length }) b.AddRange(BitConverter.GetBytes(i));
        b.AddRange(t);
        return b.ToArray();
    }

    [Fact]
    public void OpenedMailGetsItsContentsAndIsMarkedRead()
    {
        ArriveMailList(MailRecord(21, 0, "hello"));
        // Packet 176 carries the mail EID as its parameter; the detail is stored on the listed
        // mail.
        net.Bin(176, 21, Detail(21, 300, 4, "body text"));
        net.Bin(176, 99, Detail(99, 1, 1, "nobody"));          // a mail not in the list is ignored
        Assert.Null(mail.GetMailBasicInfo(99));
        // The PAR1 completion applies the stored detail and marks the mail read.
        net.Cmd(PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MAILDETAIL_PAR1, 21);
        var m = mail.GetMailBasicInfo(21);
        Assert.Equal(("body text", 300, 4, 1, 2, 3), (m.GMB_Contents, m.GMB_Silver, m.GMB_SilverCheck, m.GMB_Par1, m.GMB_Par2, m.GMB_Par3));
        Assert.True(m.IsHavingDetailInfo);
        Assert.Equal(1, m.GMB_Read);
    }

    // Attachments arrive as data under the mail; "take all" asks for the cheque, the silver, then
    // each commander and item, one request per answer, and the mail can go once it is empty.
    [Fact]
    public void TakeAllClaimsEachAttachmentInTurnThenTheMailCanBeDeleted()
    {
        ArriveMailList(MailRecord(31, 0, "gift"));
        net.Bin(176, 31, Detail(31, 50, 2, "for you"));
        long M = (long)PLAYERVAR_TYPE.INT_MAILSTARTID, I = (long)PLAYERVAR_TYPE.INT_ITEMVARSTARTID, C = (long)PLAYERVAR_TYPE.INT_CMDVARSTARTID;
        // A mail record opens with the mail start var and EID, then item or commander vars; item
        // 801 arrives twice and stays one item.
        net.Cat(0, M, 31, I, 801, GlobalVar.FIN_INV_EID, 801, GlobalVar.FIN_INV_ID, 4040);
        net.Cat(0, M, 31, I, 801, GlobalVar.FIN_INV_EID, 801, GlobalVar.FIN_INV_ID, 4040);   // same item again: updated
        net.Cat(0, M, 31, C, 902, GlobalVar.FIN_CMD_ID, 902);
        // The attachment for mail 77 is dropped because no such mail is listed.
        net.Cat(0, M, 77, I, 803, GlobalVar.FIN_INV_EID, 803);                            // unknown mail: dropped
        var m = mail.GetMailBasicInfo(31);
        Assert.Equal((1, 1), (m.GetItemCount(), m.GetCommanderCount()));
        Assert.Same(m.GetItemByOrder(0), mail.GetItemInfoFromMailByEID(801));
        // Cheque 2, silver 50, one item and one commander are attached, so the mail cannot be
        // deleted.
        Assert.False(mail.IsDeleteMail(31));

        long N = (long)PLAYERVAR_TYPE.INT_NATIONVARSTARTID;
        net.Cat(0, N, 1, N, 1, N + 1, 0);                      // the player's own nation, for its free slots
        CSPlayer.Instance.GetPlayerInfo(0).UpdateNormalData(21005, 100);
        CSPlayer.Instance.GetPlayerInfo(0).UpdateNormalData(21004, 100);
        string move = "cmd PCOMMANDID_CG_REQUEST_MAIL_MOVE_DATA_TO_COLUMN";
        using (var wire = new GameWire())
        {
            wire.Sent();
            // Four claims are queued: cheque, silver, commander, item.
            m.SetRequestGetMailGoods();
            Assert.Equal(4, m.MoveRequestCount);
            m.RequestGetMailGoodsAll();
            // Fields 17 to 20 are mail EID, goods kind, goods id, 0; the first claim is kind 2
            // with no id.
            Assert.Equal(new[] { "data 17=31", "data 18=2", "data 19=0", "data 20=0", move }, wire.Sent());
            // Each answer for the kind just claimed sends the next one: kind 1, then 3 with
            // commander 902, then 4 with item 801.
            m.OnReceiveGetMailGoods(2);
            Assert.Equal(new[] { "data 17=31", "data 18=1", "data 19=0", "data 20=0", move }, wire.Sent());
            m.OnReceiveGetMailGoods(1);
            Assert.Equal(new[] { "data 17=31", "data 18=3", "data 19=902", "data 20=0", move }, wire.Sent());
            m.OnReceiveGetMailGoods(3);
            Assert.Equal(new[] { "data 17=31", "data 18=4", "data 19=801", "data 20=0", move }, wire.Sent());
            m.OnReceiveGetMailGoods(4);
            // After the fourth answer the queue is empty and nothing else is sent.
            Assert.Empty(wire.Sent());
        }
        // Money is zeroed locally as it is claimed; items and commanders only go when the server's
        // receive packets arrive.
        Assert.Equal((0, 0), (m.GMB_Silver, m.GMB_SilverCheck));
        Assert.False(mail.IsDeleteMail(31));                   // the goods are still listed until the server moves them
        net.Cmd(PacketCommandID.PCCOMMAND_GC_MAIL_RECV_ITEM_PAR2, 31, 0);
        net.Cmd(PacketCommandID.PCCOMMAND_GC_MAIL_RECV_COMMANDER_PAR2, 31, 902);
        // With both receive packets handled the mail holds nothing and may be deleted;
        // DELETE_COMPLETE then removes it from the list.
        Assert.True(mail.IsDeleteMail(31));
        net.Cmd(PacketCommandID.PCCOMMAND_GC_MAIL_DELETE_COMPLETE, 31);
        Assert.False(mail.IsMail(31));
        Assert.Equal(0, mail.GetTotalMailCount());
    }

    [Fact]
    public void MailWithMoneyCannotBeDeletedUnlessItIsAGradeReward()
    {
        ArriveMailList(MailRecord(41, 0, "a"), MailRecord(42, (int)MailType.MT_REWARD_GRADE, "b"));
        net.Bin(176, 41, Detail(41, 0, 3, ""));
        net.Bin(176, 42, Detail(42, 5, 3, ""));
        // Cheque 3 on an ordinary mail blocks deletion; the grade reward may go even with silver
        // and cheque; an unlisted EID is never deletable.
        Assert.False(mail.IsDeleteMail(41));
        Assert.True(mail.IsDeleteMail(42));
        Assert.False(mail.IsDeleteMail(43));
    }

    [Fact]
    public void AtMostThreeDistinctAttachmentsAreSent()
    {
        // At most three distinct attachments: a duplicate or a fourth id is refused, deleting one
        // frees a slot, and the order of adding is kept.
        mail.ResetItemAttatchedList();
        Assert.True(mail.AddItemAttatchedList(1));
        Assert.False(mail.AddItemAttatchedList(1));
        Assert.True(mail.AddItemAttatchedList(2));
        Assert.True(mail.AddItemAttatchedList(3));
        Assert.False(mail.AddItemAttatchedList(4));
        Assert.True(mail.DeleteItemAttatchedList(2));
        Assert.True(mail.AddItemAttatchedList(4));
        Assert.Equal(new List<long> { 1, 3, 4 }, mail.ItemAttatchedList);
        // Reset again because the list lives on the shared singleton.
        mail.ResetItemAttatchedList();
    }

    // The mail box as its prefab holds it, handed to GUIManager under its path.
    static BitWindow MailBox()
    {
        // Removes any box a previous test registered under this path, then builds a root named by
        // the path with a BitForm and a "SingleWindow" child holding the BitWindow and its three
        // controls.
        string path = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox");
        GUIManager.Instance.DeleteGUIObject(path);
        var w = new GameObject("SingleWindow");
        var window = w.AddComponent<BitWindow>();
        foreach (var (type, name) in new[] { (typeof(BitButton), "5557_BTN_MailArrowLeft"), (typeof(BitButton), "5557_BTN_MailArrowRight"), (typeof(BitLabel), "5557_LBL_MailMark") })
            new GameObject(name) { transform = { parent = w.transform } }.AddComponent(type);
        var root = new GameObject(path);
        w.transform.parent = root.transform;
        root.AddComponent<BitForm>();
        return GUIManager.Instance.AddGUIObjectWithoutUpdate(path, root);
    }

    [Fact]
    public void MailBoxShowsThePageAndItsArrows()
    {
        var recs = new List<byte[]>();
        for (int i = 1; i <= 9; i++) recs.Add(MailRecord(i, 0, "t" + i));
        ArriveMailList(recs.ToArray());
        // The two string ids give the label's words; 9 mails make 2 pages of 7, so the label reads
        // "1/2 - (total 9 mails)".
        T2Tables.Put("String", "STR_ID\tSTR_STRING_KR\n3900165\ttotal \n3900166\t mails\n");
        T2Tables.Put("StringUI", "UST_NAME\tUST_STR\n");
        StringManager.Instance.Init();
        var box = MailBox();
        GUIManager.Instance.Open_5557_WIN_MailBox();
        Assert.False(box.GetControlByType<BitButton>("5557_BTN_MailArrowLeft").Enabled);
        Assert.True(box.GetControlByType<BitButton>("5557_BTN_MailArrowRight").Enabled);
        string total = "total 9 mails)";
        Assert.Equal("1/2 - (" + total, box.GetControlByType<BitLabel>("5557_LBL_MailMark").Text);
        // Moving forward to the last page enables the left arrow and disables the right.
        mail.UpdateMailArrow(box, PageDataInven.RequestPageType.RPType_After);
        Assert.True(box.GetControlByType<BitButton>("5557_BTN_MailArrowLeft").Enabled);
        Assert.False(box.GetControlByType<BitButton>("5557_BTN_MailArrowRight").Enabled);
        Assert.Equal("2/2 - (" + total, box.GetControlByType<BitLabel>("5557_LBL_MailMark").Text);
    }

    // Banned words are masked from the third word of an outgoing line on: the first two are the
    // sender tag "{AID n}[name]"; the field variant (names, titles) checks every word.
    [Theory]
    [InlineData(false, "{AID 1}[me] this is BAD word", "{AID 1}[me] this is ??? word")]
    [InlineData(false, "{AID 1}[badboy] hi", "{AID 1}[badboy] hi")]
    [InlineData(false, "{AID 1}[me] fine", "{AID 1}[me] fine")]
    [InlineData(true, "bad day", "??? day")]
    public void BannedWordsAreMasked(bool field, string line, string shown)
    {
        // The table holds a blank and an empty entry as well as "bad"; neither may mask anything.
        CSBanString.Instance.Init();
        T2Tables.Put("BanChat", "ID\tBANCHAT_NAME\n1\tbad\n2\t \n3\t\n");
        // Each pass must give the same masked result, so no state may carry from the first
        // filtering into the second.
        for (int i = 0; i < 2; i++)        // the second call must not see the first one's words
        {
            string r = field ? CSBanString.Instance.GetFiltedContainingBanChatField(line) : CSBanString.Instance.GetFiltedContainingBanChat(line);
            Assert.Equal(shown, r.TrimEnd());
        }
    }

    /// <summary>
    /// Each int in BitConverter's native byte order, four bytes each, for list packets such as the
    /// ban list.
    /// </summary>
    static byte[] Ints(params int[] v)
    {
        var b = new List<byte>();
        foreach (int i in v) b.AddRange(BitConverter.GetBytes(i));
        return b.ToArray();
    }
}

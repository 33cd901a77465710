/*
 * Quest tests that feed quest records, building levels and server commands through a shared
 * GameFeed, and build the Quest table from compact row strings. They then read the packets the
 * game sends through GameWire, and the SGTimer functions it reserves, by the timer objects those
 * reservations create. The constructor resets the scene, clears nation 1's quest records and loads
 * the string and item tables used for reward text before every test. Reserved cancels what it
 * finds, and ClearTimers cancels the three scene and highlight functions, so reservations do not
 * carry from one check or test to the next. QuestUpdate runs the quest pass's Init once, then
 * rebuilds its lists on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DralaTec;
using LanvoTra;
using MelbeTra;
using UnityEngine;
using Xunit;

// Quests, achievements, rotation rewards and the tutorial: quest records and commands arrive the way
// the network delivers them, requests are read off a loopback socket, tables come from T2Tables.
[Collection("game")]
public class QuestTests
{
    // A quest record of the player's own nation (nation 1).
    static void QuestRecord(long questID, params long[] pairs)
    {
        // The nation-1 quest block for questID, followed by the caller's key/value pairs.
        feed.Cat(0, new long[] { (long)PLAYERVAR_TYPE.INT_NATIONVARSTARTID, 1, (long)PLAYERVAR_TYPE.INT_QustingVARSTARTID, questID }.Concat(pairs).ToArray());
    }

    // Quest table rows as "ID COLUMN=VALUE ...": the columns are the union of those named; missing ones are 0.
    static void QuestTable(params string[] rows)
    {
        // Rows are split on spaces, so a value cannot hold a space.
        var parsed = rows.Select(r => r.Split(' ')).ToList();
        // Columns keep the order in which they are first named. For example, "301 QUEST_TYPE=2"
        // and "302 QUEST_REQ_LV=5" give QUEST_TYPE then QUEST_REQ_LV, and the rows become "301 2
        // 0" and "302 0 5".
        var cols = parsed.SelectMany(f => f.Skip(1).Select(c => c.Split('=')[0])).Distinct().ToList();
        var sb = new StringBuilder("QUEST_ID\t" + string.Join("\t", cols) + "\n");
        foreach (var f in parsed)
        {
            // A column named twice in one row makes ToDictionary throw, and only the text between
            // the first and second '=' is kept as the value.
            var v = f.Skip(1).ToDictionary(c => c.Split('=')[0], c => c.Split('=')[1]);
            sb.Append(f[0]).Append(string.Concat(cols.Select(c => "\t" + (v.ContainsKey(c) ? v[c] : "0")))).Append('\n');
        }
        T2Tables.Put("Quest", sb.ToString());
    }

    static readonly GameFeed feed = new GameFeed();

    public QuestTests()
    {
        // Each test starts from a fresh scene with nation 1 present and none of the quest ids used
        // here held as in progress or completed.
        GameScene.Fresh();
        var nation = CSPlayer.Instance.GetPlayerInfo(0).AddNewNation(1);
        nation.m_QuestIngDataHT.Clear();
        foreach (long q in new long[] { 301, 302, 303, 304, 305, 184, 1 }) nation.DeleteQuestCom(q);
        T2Tables.Put("String", "STR_ID\tSTR_STRING_KR\n3900054\tSilver\n3900185\tFood\n3900134\tItem\n3900344\treward\n70\tSword\n");
        T2Tables.Put("Item", "ITEM_ID\tITEM_NAME\n700\t70\n");
        // Init comes after the Put calls so that the string table it loads holds the reward names.
        StringManager.Instance.Init();
    }

    // The packets the game sends while `act` runs, as GameWire reads them.
    static List<string> Sent(Action act) { return GameWire.SentDuring(act); }

    static bool Reserved(string fn)
    {
        // A reserved function shows up as a GameObject named "Timer_" plus its name.
        bool r = GameObject.Find("Timer_" + fn) != null;
        // Cancelled after the check, so a second call for the same name returns false.
        SGTimer.CancelReserveFunctions(fn);
        return r;
    }

    static void ClearTimers()
    {
        foreach (var fn in new[] { "MakeQuestESS", "CallESS", "SwitchCheckHighlight" }) SGTimer.CancelReserveFunctions(fn);
        // A short engine step after cancelling, so the next test starts without these
        // reservations.
        Engine.Step(0.01f);
    }

    [Fact]
    public void QuestRecordsFillTheMissionListReadyQuestsFirst()
    {
        // 301 a sub quest in progress, 302 a main quest achieved, 303 an achievement quest,
        // 184 a once-only quest: the last two stay out of the list.
        QuestTable("301 QUEST_TYPE=2", "302 QUEST_TYPE=1", "303 QUEST_TYPE=4", "184 QUEST_TYPE=1");
        QuestRecord(301, 22807, 1);
        QuestRecord(302, 22807, 2);
        QuestRecord(303, 22807, 2);
        QuestRecord(184, 22807, 1);
        // A completed record for 305 arrives under the completed-quest block, not the in-progress
        // one.
        feed.Cat(0, (long)PLAYERVAR_TYPE.INT_NATIONVARSTARTID, 1, (long)PLAYERVAR_TYPE.INT_QuestComVARSTARTID, 305, 22852, 1);

        var me = CSPlayer.Instance.GetPlayerInfo(0);
        // The achieved main quest 302 comes before 301, which is in progress.
        Assert.Equal(new List<long> { 302, 301 }, me.GetMyNation().GetQuestIngList());
        Assert.True(me.IsHavingQuestIng(301));
        Assert.True(me.IsHavingQuestCom(305));
        Assert.False(me.IsHavingQuestCom(301));

        int max, cur;
        GUIManager.Instance.CheckMissionState(out max, out cur);
        // Two quests are in the list, and one of them (302) is achieved.
        Assert.Equal((2, 1), (max, cur));
        Assert.True(me.GetMyNation().IsQuestCompleteByQuestIng(302));
        Assert.False(me.GetMyNation().IsQuestCompleteByQuestIng(301));
    }

    [Fact]
    public void QuestDeletedByTheServerLeavesTheList()
    {
        QuestTable("301 QUEST_TYPE=2");
        QuestRecord(301, 22807, 1);
        feed.Cmd(PacketCommandID.PCCOMMAND_GC_DELETE_ACCEPTED_QUEST, 301);
        Assert.False(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(301));
    }

    [Fact]
    public void CompensationTextListsTheRewardsOfTheQuest()
    {
        QuestTable("301 QUEST_RETURN_TYPE1=15001 QUEST_RETURN_VALUE1=500 QUEST_RETURN_TYPE2=15002 QUEST_RETURN_VALUE2=30 QUEST_RETURN_ITEM=700",
            "302 QUEST_RETURN_TYPE1=15001 QUEST_RETURN_VALUE1=- QUEST_RETURN_TYPE2=15002 QUEST_RETURN_VALUE2=30", "303 QUEST_TYPE=2");
        // Item 700 takes its name from string 70, "Sword"; the reward names come from the String
        // table.
        Assert.Equal("Silver 500, Food 30 Item: Sword reward", GUIManager.Instance.GetQuestCompensationString(301));
        // A value of "-" drops the first reward, but its separator stays, giving the leading ", ".
        Assert.Equal(", Food 30 reward", GUIManager.Instance.GetQuestCompensationString(302));
        // A quest with no rewards gives an empty string, without the closing "reward".
        Assert.Equal("", GUIManager.Instance.GetQuestCompensationString(303));
    }

    [Fact]
    public void AcceptRequestSendsTheQuestID()
    {
        ClearTimers();
        var sent = Sent(() => CSGameConnector.Instance.ReqAcceptQuest(301));
        Assert.Equal(new[] { "data " + (int)PACKETVARIABLE_ID.PV_PARAMETER1 + "=301", "cmd PCOMMANDID_CG_REQUEST_ACCEPT_QUEST" }, sent);
        Assert.False(GUIManager.Instance.SwitchCheckHighlight);
        Assert.True(Reserved("SwitchCheckHighlight"));
    }

    [Theory]
    [InlineData(2, "ESS_Start", "MakeQuestESS")]   // a plot quest plays its scene
    [InlineData(2, "ESS_SP_Start", "CallESS")]     // a special scene is called directly
    [InlineData(1, "ESS_Start", "CallESS")]
    public void AcceptedQuestStartsItsScene(int type, string scene, string fn)
    {
        QuestTable("301 QUEST_TYPE=" + type + " QUEST_START_TYPE=" + scene);
        // The record must be present for the accept command to find the quest.
        QuestRecord(301, 22807, 1);
        ClearTimers();
        feed.Cmd(PacketCommandID.PCCOMMAND_GC_ACCEPTED_QUEST, 301);
        Assert.True(Reserved(fn));
        // Only one of the two scene paths is reserved.
        Assert.False(Reserved(fn == "CallESS" ? "MakeQuestESS" : "CallESS"));
    }

    [Theory]
    [InlineData(2, "ESS_End", "MakeQuestESS")]
    [InlineData(2, "ESS_SP_End", "CallESS")]
    [InlineData(1, "ESS_End", "CallESS")]
    public void FinishedQuestPlaysItsEndScene(int type, string scene, string fn)
    {
        QuestTable("301 QUEST_TYPE=" + type + " QUEST_END_TYPE=" + scene);
        ClearTimers();
        feed.Cmd(PacketCommandID.PCCOMMAND_GC_FINISHED_QUEST, 301);
        Assert.True(Reserved(fn));
        Assert.False(Reserved(fn == "CallESS" ? "MakeQuestESS" : "CallESS"));
    }

    [Theory]
    [InlineData(2, "EV_Ally", "MakeQuestESS")]
    [InlineData(3, "EV_Ally", "CallESS")]
    public void FinishEventOfAQuestCompletedByHandPlays(int type, string ev, string fn)
    {
        // QUEST_COMPLETE_TYPE=1 sends the finish event down the same split: type 2 plays it
        // through MakeQuestESS, type 3 through CallESS.
        QuestTable("301 QUEST_TYPE=" + type + " QUEST_COMPLETE_TYPE=1 QUEST_FINISH_EVENT=" + ev);
        ClearTimers();
        feed.Cmd(PacketCommandID.PCCOMMAND_GC_FINISHED_QUEST, 301);
        Assert.True(Reserved(fn));
    }

    // A window as its prefab holds it: root with the BitForm, the BitWindow and its buttons.
    static BitWindow Window(string guiPath, params string[] buttons)
    {
        // The root is named by the resolved GUI path. The window sits below it, and each button is
        // 40 by 20 at (10, 10).
        string path = UIPathInfo.Instance.GetGUIPath(guiPath);
        var windowObject = new GameObject("SingleWindow");
        var window = windowObject.AddComponent<BitWindow>();
        foreach (var name in buttons)
        {
            var button = new GameObject(name).AddComponent<BitButton>();
            button.transform.parent = windowObject.transform;
            button.Set_Location(10, 10);
            button.Set_Size(40, 20);
        }
        var root = new GameObject(path);
        windowObject.transform.parent = root.transform;
        root.AddComponent<BitForm>();
        return GUIManager.Instance.AddGUIObjectWithoutUpdate(path, root);
    }

    static bool questUpdateStarted;

    // The quest pass that runs once the map is entered (CSPlayer's first second) and on every refresh.
    static CSQuestUpdate QuestUpdate()
    {
        // The flag keeps Init to once, because CSQuestUpdate.Instance outlives each test.
        if (!questUpdateStarted) { CSQuestUpdate.Instance.Init(); questUpdateStarted = true; }
        CSQuestUpdate.Instance.InitQuestLists();
        return CSQuestUpdate.Instance;
    }

    static void Building(long id, long level)
    {
        feed.Cat(0, (long)PLAYERVAR_TYPE.INT_NATIONVARSTARTID, 1, (long)PLAYERVAR_TYPE.INT_BUILDINGVARSTARTID, id, 22502, id, 22503, level);
    }

    [Fact]
    public void QuestsWithinReachAreAcceptedOnceTheirConditionHolds()
    {
        // 310 open; 311 fifteen levels out of reach plus one; 312 needs building 5001 at level 3;
        // 313 already in progress; 314 waits for the player (type 2); 185 a node quest.
        QuestTable("310 QUEST_TYPE=1 QUEST_REQ_LV=25", "311 QUEST_TYPE=1 QUEST_REQ_LV=26",
            "312 QUEST_TYPE=1 QUEST_REQ_SORT1=1001 QUEST_REQ_TYPE1=5001 QUEST_REQ_VALUE1=3",
            "313 QUEST_TYPE=1", "314 QUEST_TYPE=2", "185 QUEST_TYPE=1");
        // With this value at 10, REQ_LV 25 is 15 above it and still accepted, and 26 is not.
        CSPlayer.Instance.GetPlayerInfo(0).UpdateNormalData(21028, 10);
        QuestRecord(313, 22807, 1);
        Building(5001, 2);
        var qu = QuestUpdate();
        string accept = "cmd PCOMMANDID_CG_REQUEST_ACCEPT_QUEST", quest = "data " + (int)PACKETVARIABLE_ID.PV_PARAMETER1 + "=";
        // Only 310 is asked for: 312 needs building 5001 at level 3, 313 is already in progress,
        // 314 waits for the player and 185 stays out.
        Assert.Equal(new[] { quest + 310, accept }, Sent(qu.UpdateQuestList));
        Building(5001, 3);
        Assert.Equal(new[] { quest + 312, accept }, Sent(qu.UpdateQuestList));   // 310 is not asked twice
        // With 310 and 312 both asked for, a third pass sends nothing.
        Assert.Empty(Sent(qu.UpdateQuestList));
        ClearTimers();
    }

    // Entering the map (a new quest pass, whose Init runs in CSPlayer's first second) accepts at once a
    // quest whose building condition already holds.
    [Fact]
    public void EnteringTheMapAcceptsAQuestWhoseConditionAlreadyHolds()
    {
        QuestTable("312 QUEST_TYPE=1 QUEST_REQ_LV=1 QUEST_REQ_SORT1=1001 QUEST_REQ_TYPE1=5001 QUEST_REQ_VALUE1=3");
        CSPlayer.Instance.GetPlayerInfo(0).UpdateNormalData(21028, 10);
        Building(5001, 3);
        // The test relies on Instance giving a new pass once the old one's GameObject is gone, so
        // that Init runs as it does on entering a map.
        UnityEngine.Object.DestroyImmediate(CSQuestUpdate.Instance.gameObject);   // the last map's pass
        var sent = Sent(CSQuestUpdate.Instance.Init);
        // That Init has already run, so the flag stops QuestUpdate from running it a second time.
        questUpdateStarted = true;
        Assert.Equal(new[] { "data " + (int)PACKETVARIABLE_ID.PV_PARAMETER1 + "=312", "cmd PCOMMANDID_CG_REQUEST_ACCEPT_QUEST" }, sent);
        ClearTimers();
    }

    [Theory]
    [InlineData("QUEST_COM_SORT1=1001 QUEST_COM_TYPE1=5002 QUEST_COM_VALUE1=4", true)]
    [InlineData("QUEST_COM_SORT1=1001 QUEST_COM_TYPE1=5002 QUEST_COM_VALUE1=5", false)]
    [InlineData("QUEST_COM_SORT1=0", false)]                                       // no first condition
    [InlineData("QUEST_COM_SORT1=1003 QUEST_COM_TYPE1=301", false)]               // a start-only check
    [InlineData("QUEST_COM_SORT1=1001 QUEST_COM_TYPE1=5002 QUEST_COM_VALUE1=4 QUEST_COM_SORT2=1001 QUEST_COM_TYPE2=5003 QUEST_COM_VALUE2=1", false)]
    [InlineData("QUEST_COM_SORT1=1001 QUEST_COM_TYPE1=5002 QUEST_COM_VALUE1=4 QUEST_COM_SORT2=1001 QUEST_COM_TYPE2=5002 QUEST_COM_VALUE2=2", true)]
    [InlineData("QUEST_COM_SORT1=1001 QUEST_COM_TYPE1=5002 QUEST_COM_VALUE1=4 QUEST_COM_SORT2=9999", false)]
    public void QuestIsCompleteWhenBothOfItsConditionsHold(string row, bool complete)
    {
        QuestTable("320 " + row);
        // Building 5002 stands at 4. So VALUE 4 holds and 5 does not, and a second condition on
        // 5003, which is absent, fails the quest.
        Building(5002, 4);
        Assert.Equal(complete, QuestUpdate().CheckQuestCompleteCondi(0, 320));
    }

    [Fact]
    public void RotationRewardsOfTheCurrentContentAreListedByRank()
    {
        T2Tables.Put("RotationWeekEvent", "RWE_ID\tRWE_ContentType\tRWE_RankMin\tRWE_RankMax\tRWE_SilverMoney\tRWE_Item1Name\tRWE_Item1Count\n" +
            "1\tPK\t4\t10\t100\t700\t2\n2\tFAME\t1\t1\t999\t0\t0\n3\tPK\t1\t3\t500\t701\t1\n31\tPK\t11\t20\t1\t0\t0\n");
        var buf = new byte[64];
        var o = new COutputBuffer(buf);
        // The packet body is three varints, then a 16-bit length of 2 followed by the two bytes
        // "PK" as the content code.
        o.WriteVariant64(9); o.WriteVariant64(8); o.WriteVariant64(CSRotationManager.ROT_CT_PK); o.WriteVariant16(2);
        var code = Encoding.ASCII.GetBytes("PK");
        o.WriteArray(ref code, 2);
        var h = new CommandPacketWithVariableLenStringHeaderPart();
        h.Param.commandID = 639;
        CSPlayer.Instance.OnCommandWithVariableLengthString(h, o.Length(), buf);

        Assert.Equal("PK", CSRotationManager.Instance.CurrentContentCode);
        var r = CSRotationManager.Instance.GetCurrentContentRewards();
        // Only the PK rows are listed, ordered by RankMin (1-3 before 4-10). The FAME row is left
        // out, and so is row 31, though it is PK.
        Assert.Equal(new[] { (1L, 3L, 500L, 701L, 1L), (4L, 10L, 100L, 700L, 2L) },
            r.Select(e => (e.RankMin, e.RankMax, e.SilverMoney, e.Item1Id, e.Item1Count)));
    }

    [Fact]
    public void FinishingTheFirstQuestHighlightsTheMissionListsFinishButton()
    {
        var window = Window("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft", "5521_BTN_End");
        // The click hint has to exist for the highlight to open it.
        Window("GUI/CompulsoryGUI/TutorialUI/5468_WIN_MousClick");   // the click hint the highlight opens

        QuestTable("1 QUEST_TYPE=1");
        feed.Cmd(PacketCommandID.PCCOMMAND_GC_FINISHED_QUEST, 1);
        var box = window.GetControlByType<BitAniBox>("HighLightAniBox123");
        Assert.NotNull(box);
        // The highlight box sits one unit outside the 40 by 20 button at (10, 10) on every side.
        Assert.Equal((9f, 9f, 42f, 22f), (box.Location.X, box.Location.Y, box.Size.Width, box.Size.Height));
        GUIManager.Instance.DeHighLightControlFromAllControl();
        // Clearing every highlight removes the box from the window.
        Assert.Null(window.GetControlByType<BitAniBox>("HighLightAniBox123"));
        ClearTimers();
    }
}

/*
 * These tests build a fresh scene in which nation 1 holds four commanders, then check the nation's
 * commander list, its sorting and filters, and the mix and troop reset requests. The four
 * commander records arrive through GameFeed. A three-row Commander table maps each origin
 * commander to its table row. xUnit runs the constructor again for every test, so each test starts
 * from those four records. The feed and GUIManager's GuiUtil are shared, so a test that changes
 * mix slots must put them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;
using Xunit;

// Commanders as the server delivers them (nation 1, commander records under INT_CMDVARSTARTID)
// and the commander list, filters and requests the commander windows rest on.
[Collection("game")]
public class CommanderTests
{
    // A commander record: EID, level (22105), grade (22157), origin commander (22103), usable.
    static void Arrives(long eid, long level, long grade, long origin)
    {
        // After the EID come key and value pairs. 22102 repeats the EID, and the last pair marks
        // the commander usable.
        feed.Cat(0, (long)PLAYERVAR_TYPE.INT_NATIONVARSTARTID, 1, (long)PLAYERVAR_TYPE.INT_CMDVARSTARTID, eid,
            22102, eid, 22105, level, 22157, grade, 22103, origin, GlobalVar.FIN_CMD_USE_STAT, EnumCmdUseState.NORMAL);
    }

    /// <summary>
    /// One feed object serves every test instance. Each Cat call is applied as it is made.
    /// </summary>
    static readonly GameFeed feed = new GameFeed();
    readonly Nation nation;

    public CommanderTests()
    {
        GameScene.Fresh();
        nation = CSPlayer.Instance.GetPlayerInfo(0).AddNewNation(1);
        // Clearing first means the four records below are the only ones, which is what the count
        // of 4 in the update test relies on.
        nation.m_CommanderData.Clear();
        // Origin 451 has CMD_FLAG 0. This is why the CMD_FLAG filter drops 7002, whose origin is
        // 451.
        T2Tables.Put("Commander", "CMD_ID\tCMD_FORM_ID\tCMD_FLAG\n450\t9450\t1\n451\t9451\t0\n452\t9452\t1\n");
        Arrives(7001, 10, 3, 450);
        Arrives(7002, 30, 1, 451);
        Arrives(7003, 20, 5, 452);
        Arrives(7004, 5, 2, 450);
        // 7004 becomes the leader, so the level sort puts it first despite its level of 5.
        CSPlayer.Instance.GetPlayerInfo(0).UpdateNormalData(InfoEnum.USER_PC_LEADER_COMMANDER, 7004);
    }

    // The packets the game sends while `act` runs, as GameWire reads them.
    static List<string> Sent(Action act) { return GameWire.SentDuring(act); }

    [Fact]
    public void ArrivingCommandersAreListedLeaderFirstThenByLevel()
    {
        var cmd = CSPlayer.Instance.GetCommander(7003);
        Assert.NotNull(cmd);
        Assert.Equal(7003, cmd.GetCMDID());
        Assert.Equal(452, cmd.GetOriginCMDID());
        Assert.Equal(9452, cmd.GetCmdFormID());                 // the origin commander's table row
        Assert.Equal(9452, T2Tables.Parser.GetCSVIntData("Commander", "CMD_FORM_ID", 7003));   // looked up by EID
        Assert.Equal(new List<long> { 7001, 7002, 7003, 7004 }, nation.GetCommanderIDList().OrderBy(x => x).ToList());
        // Traced, the order is leader 7004 first, then levels 30 (7002), 20 (7003) and 10 (7001).
        Assert.Equal(new List<long> { 7004, 7002, 7003, 7001 },
            nation.GetCommanderIDList(GUIUtils.CommanderSortingType.CST_LevelGrade, GUIUtils.CommanderFilterType.CST_All, null));
    }

    [Fact]
    public void ARecordForAKnownCommanderUpdatesItInPlace()
    {
        // The record carries only the level key. The same EID changes no other field and adds no
        // entry.
        feed.Cat(0, (long)PLAYERVAR_TYPE.INT_NATIONVARSTARTID, 1, (long)PLAYERVAR_TYPE.INT_CMDVARSTARTID, 7001, 22105, 40);
        Assert.Equal(4, nation.m_CommanderData.Count);
        Assert.Equal(40, CSPlayer.Instance.GetCommander(7001).GetVarValue(CommanderData.LEVEL));
        Assert.Equal(450, CSPlayer.Instance.GetCommander(7001).GetOriginCMDID());
        // At level 40, 7001 now outranks 7002 (30), but it still follows the leader.
        Assert.Equal(7001, nation.GetCommanderIDList(GUIUtils.CommanderSortingType.CST_LevelGrade, GUIUtils.CommanderFilterType.CST_All, null)[1]);
    }

    /// <summary>
    /// For CST_GradeLevel the order is leader 7004, then grades 5 (7003), 3 (7001) and 1 (7002).
    /// With a minimum of 10, 7001 at exactly level 10 stays in, so the limit is inclusive.
    /// </summary>
    [Theory]
    [InlineData(GUIUtils.CommanderSortingType.CST_GradeLevel, null, 0L, new long[] { 7004, 7003, 7001, 7002 })]
    [InlineData(GUIUtils.CommanderSortingType.CST_LevelGrade, null, 10L, new long[] { 7002, 7003, 7001 })]   // below the level limit: left out, even the leader
    [InlineData(GUIUtils.CommanderSortingType.CST_LevelGrade, "CMD_FLAG", 0L, new long[] { 7004, 7003, 7001 })] // origin's column must be positive
    [InlineData(GUIUtils.CommanderSortingType.CST_Level, null, 0L, new long[0])]                            // a sorting the list does not know
    public void CommanderListSortsAndFilters(GUIUtils.CommanderSortingType sort, string field, long minLevel, long[] expected)
    {
        Assert.Equal(expected, nation.GetCommanderIDList(sort, GUIUtils.CommanderFilterType.CST_All, field, minLevel));
    }

    [Fact]
    public void EquipFilterListsOnlyCommandersWithItems()
    {
        bool isNew;
        CSPlayer.Instance.GetCommander(7002).AddNewItem(880, out isNew);
        Assert.Equal(new List<long> { 7002 },
            nation.GetCommanderIDList(GUIUtils.CommanderSortingType.CST_LevelGrade, GUIUtils.CommanderFilterType.CST_EquipItem, null));
        // CST_Default yields nothing here, even though 7002 now holds an item.
        Assert.Empty(nation.GetCommanderIDList(GUIUtils.CommanderSortingType.CST_LevelGrade, GUIUtils.CommanderFilterType.CST_Default, null));
    }

    [Fact]
    public void MixRequestSendsBothCommanders()
    {
        var util = GUIManager.Instance.GuiUtil;
        util.MixLeftCMDID = 7001;
        util.MixRightCMDID = 7003;
        // The finally clears the shared mix slots even when an assertion fails, so later tests
        // find them empty.
        try
        {
            Assert.True(util.IsAlreadyAddedOnMix(7003));
            Assert.False(util.CheckMixCmdValue());
            // Data 17 carries the right slot's commander and 18 the left's, followed by two zeros
            // and then the command.
            Assert.Equal(new[] { "data 17=7003", "data 18=7001", "data 19=0", "data 20=0", "cmd CG_COMMANDERMIXING_REQ" },
                Sent(util.RequestMixCommander));
        }
        finally { util.ResetMixCmdID(); }
        Assert.True(util.CheckMixCmdValue());
    }

    // The troops' reset (5589) with gold (its callers pass 0) goes out only when the lord's silver covers the price of
    // the commander's troop type and resets made; with the ticket (1) it goes out unchecked.
    [Fact]
    public void TroopResetWithGoldIsSentOnlyWhenTheSilverCoversItsPrice()
    {
        feed.Cat(0, (long)PLAYERVAR_TYPE.INT_NATIONVARSTARTID, 1, (long)PLAYERVAR_TYPE.INT_CMDVARSTARTID, 7001,
            InfoEnum.PC_CMD_MOSTYPE, 1, InfoEnum.PC_CMD_MOS_RESET_SLOT, 0);      // its price: 5
        // The silver is 4, one short of the price of 5 set above, and GB_PC_MONEY_S is 0.
        feed.Cat(0, (long)PLAYERVAR_TYPE.INT_PLAYERVARSTARTID, 0, (long)PLAYERVAR_TYPE.INT_PLAYERVARSTARTID, 0,
            InfoEnum.FIN_PC_MONEY_SILV, 4, InfoEnum.GB_PC_MONEY_S, 0);
        FrameTests.AddWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos"));
        Assert.Empty(Sent(() => GUIManager.Instance.RequestInitMos(7001, 0)));
        // With the ticket the request goes out even at 4 silver. Only its final packet is checked.
        Assert.Equal("cmd CC_WANT_INITCMDMOS", Sent(() => GUIManager.Instance.RequestInitMos(7001, 1)).Last());
        // With only GB_PC_MONEY_S changed from 0 to 1 and the silver still 4, the gold request now
        // goes out.
        feed.Cat(0, (long)PLAYERVAR_TYPE.INT_PLAYERVARSTARTID, 0, (long)PLAYERVAR_TYPE.INT_PLAYERVARSTARTID, 0, InfoEnum.GB_PC_MONEY_S, 1);
        Assert.Equal(new[] { "data 1=7001", "data 2=0", "cmd CC_WANT_INITCMDMOS" }, Sent(() => GUIManager.Instance.RequestInitMos(7001, 0)));
    }
}

/*
 * Drives the battle code through Feed, a CSGameConnector subclass that pushes var/value pairs into
 * the connector's category and command handlers, and then reads the results back from the
 * CSBattleObjectMgr singleton. Every test starts with Fresh, which resets that shared manager and
 * puts the player on the left. Tests in the "game" collection share this state and run one at a
 * time. Timed behaviour is checked by stepping the engine with Run, and tests that leave timers or
 * commanders behind cancel or delete them at the end.
 */
using System.Collections.Generic;
using LanvoTra;
using MelbeTra;
using UnityEngine;
using Xunit;
using Zenmelix.Unity.Gui;

// Battle jobs: battle and unit data arriving from the server, the turn countdown, support buffs.
[Collection("game")]
public class BattleTests
{
    class Feed : CSGameConnector
    {
        public void Cat(long first, long firstValue, long second, long secondValue, params long[] pairs)
        {
            var l = new List<VarDataPair> { new VarDataPair { Var = first, Value = firstValue }, new VarDataPair { Var = second, Value = secondValue } };
            // The remaining arguments are read two at a time, var then value, so an odd count
            // throws IndexOutOfRange on the last var.
            for (int i = 0; i < pairs.Length; i += 2) l.Add(new VarDataPair { Var = pairs[i], Value = pairs[i + 1] });
            OnCatagorieData(ref l, 0);
        }
        public void Command(PacketCommandID id, params long[] vars)
        {
            // Each var is set by OnData before OnCommand fires, so the command sees all of them.
            for (int i = 0; i < vars.Length; i += 2) OnData(vars[i], vars[i + 1]);
            OnCommand(id, VarOwnerType.CommandOwnerType, 0);
        }
        /// <summary>
        /// Battle vars always lead with 23001 = 1, and unit vars with 23151 = the unit id, each
        /// passed as both fixed leading pairs.
        /// </summary>
        public void Battle(params long[] pairs) { Cat(23001, 1, 23001, 1, pairs); }
        public void Unit(long id, params long[] pairs) { Cat(23151, id, 23151, id, pairs); }
    }

    static CSBattleObjectMgr Fresh()
    {
        var parser = T2Tables.Parser;
        GameScene.Player();
        var mgr = CSBattleObjectMgr.Instance;
        // The manager is a singleton shared by every test, so its battle data is reset and the
        // player is put on the left each time. Units fed after this are read back under ANOTHER_01
        // and under the right-hand supporter.
        mgr.m_Battledata.InitBattleData();
        mgr.m_Battledata.DirectionOnBattle = SGDirection.LEFT;
        return mgr;
    }

    [Fact]
    public void BattleVarsArriveAndNameTheBattle()
    {
        var mgr = Fresh();
        new Feed().Battle(23002, 1, 23018, (long)BattleDetailType.FREE_INV);
        Assert.True(mgr.IsPVP());
        Assert.True(mgr.IsBattleDetailType_FreeWar());
        // This feed overwrites the first one: 23002 going from 1 to 0 turns PvP off, and the
        // detail type becomes GWAR.
        new Feed().Battle(23002, 0, 23018, (long)BattleDetailType.GWAR);
        Assert.False(mgr.IsPVP());
        Assert.Equal(BattleDetailType.GWAR, mgr.GetBattleDetailType());
    }

    [Fact]
    public void UnitDataArrivesUnderItsBattleIdAndMarksDeadOrWithdrawn()
    {
        var mgr = Fresh();
        var f = new Feed();
        // 501 arrives with 23155 = 2 and reads as dead; 502 arrives with 23155 = 1 and reads as
        // withdrawn.
        f.Unit(501, 23153, 9, 23152, 2, 23155, 2);
        f.Unit(502, 23153, 9, 23152, 5, 23155, 1);
        CSBattleObject a = mgr.GetBattleObject(501);
        Assert.Equal(501, a.GetID_Cmd());
        Assert.True(a.IsDead);
        Assert.True(mgr.GetBattleObject(502).IsWithDraw);
        // Feeding a unit again updates the same object, so setting 23155 to 0 clears the withdrawn
        // mark.
        f.Unit(502, 23155, 0);
        Assert.False(mgr.GetBattleObject(502).IsWithDraw);
        // Although 502 was fed twice, the origin list holds each id once, as 501 then 502.
        Assert.Equal(new long[] { 501, 502 }, mgr.m_Battledata.GetList_BattleObect_Origin(SGTarget.ANOTHER_01));
    }

    [Fact]
    public void SupportersAreTakenFromTheirPositions()
    {
        var mgr = Fresh();
        var f = new Feed();
        f.Unit(601, 23153, 0, 23152, 1);
        f.Unit(610, 23153, 0, 23152, 10);
        f.Unit(614, 23153, 0, 23152, 14);
        // MakeSupportorData builds the supporters from the units fed before it. Slot 11 has no
        // unit, so it gives 0.
        mgr.m_Battledata.MakeSupportorData();
        CSBattleSupportor s = mgr.m_Battledata.Get_Supportor(SGDirection.RIGHT);
        Assert.Equal(610, s.GetCMD(10));
        Assert.Equal(614, s.GetCMD(14));
        Assert.Equal(0, s.GetCMD(11));
    }

    [Fact]
    public void RowAndColumnTargetsFollowPositions()
    {
        var mgr = Fresh();
        var f = new Feed();
        for (long p = 4; p <= 6; p++) f.Unit(700 + p, 23153, 0, 23152, p);
        f.Unit(701, 23153, 0, 23152, 1);
        var d = mgr.m_Battledata;
        // The row of 5 gives the units at 4 to 6, and passing 2 as well leaves 705 and 706. The
        // column of 7 gives 701 and 704, at 1 and 4. HIMSELF is empty because every unit here
        // reads as ANOTHER_01.
        Assert.Equal(new long[] { 704, 705, 706 }, Sorted(d.GetSameRowBOList(5, SGTarget.ANOTHER_01)));
        Assert.Equal(new long[] { 705, 706 }, Sorted(d.GetSameRowBOList(5, SGTarget.ANOTHER_01, 2)));
        Assert.Equal(new long[] { 701, 704 }, Sorted(d.GetSameColumnBOList(7, SGTarget.ANOTHER_01)));
        Assert.Empty(d.GetSameRowBOList(5, SGTarget.HIMSELF));
    }

    /// <summary>
    /// Sorts the list in place before copying it, so the asserts do not depend on the order in
    /// which the lists come back.
    /// </summary>
    static long[] Sorted(List<long> l) { l.Sort(); return l.ToArray(); }

    [Fact]
    public void WeatherArrivingWithNoBackgroundShowsItLater()
    {
        Fresh();
        // Any weather timer left by an earlier test is cancelled first, so only this feed's timer
        // can satisfy the Find. It is cancelled again at the end so it does not outlive the test.
        SGTimer.CancelReserveFunctions("StartShowBattleWeather");
        new Feed().Battle(23013, 1);
        // A reserved call appears as a GameObject named Timer_ plus the function name, which is
        // how the test sees it was scheduled.
        Assert.NotNull(GameObject.Find("Timer_StartShowBattleWeather"));
        SGTimer.CancelReserveFunctions("StartShowBattleWeather");
    }

    static BitLabel CountWindow()
    {
        // Creates a FontManager only when none exists, so repeated calls keep a single one.
        if (Object.FindObjectOfType<FontManager>() == null)
            new GameObject("FontManager").AddComponent<FontManager>();
        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5485_WIN_BattleCount");
        // Removes any form an earlier test left at this path before a new one is registered there.
        GUIManager.Instance.DeleteGUIObject(path);
        var win = new GameObject("win");
        win.AddComponent<BitWindow>();
        new GameObject("5485_LBL_Count").AddComponent<BitLabel>().transform.parent = win.transform;
        var form = new GameObject(path);
        win.transform.parent = form.transform;
        // BitForm is added only after the window and label sit under the form. In this engine
        // AddComponent wakes a MonoBehaviour at once, so whatever it does on Awake already sees
        // the finished tree.
        form.AddComponent<BitForm>();
        return GUIManager.Instance.AddGUIObjectWithoutUpdate(path, form).GetControlByType<BitLabel>("5485_LBL_Count");
    }

    /// <summary>
    /// Steps the engine 0.1 s at a time while the float sum stays under seconds. Run(0.25f) takes
    /// three steps (0.3 s); Run(1f) takes ten, because ten 0.1f additions come to just over 1.
    /// </summary>
    static void Run(float seconds) { for (float t = 0f; t < seconds; t += 0.1f) Engine.Step(0.1f); }

    // The server asks for a target; a guild-war battle gives 15 s, counted down once a second on window 5485.
    [Theory]
    [InlineData(BattleDetailType.GWAR, 0, "15", "14")]
    [InlineData(BattleDetailType.GWAR, 1, "8", "7")]
    [InlineData(BattleDetailType.LEVEL_VICTORY, 0, "", "")]
    public void TargetSelectionCountsDownOnTheBattleCountWindow(BattleDetailType kind, long pvp, string first, string second)
    {
        var mgr = Fresh();
        BitLabel label = CountWindow();
        var f = new Feed();
        f.Battle(23002, pvp, 23018, (long)kind, 23003, 77);
        f.Command(PacketCommandID.PCCOMMAND_GC_SELECT_TARGET_AND_SKILL, Quest.Var_7, 0, Quest.Var_8, 0);
        Run(0.25f);
        // EndsWith with an empty expected string always passes, so the next line checks that the
        // label is empty exactly when no countdown is expected.
        Assert.EndsWith(first, label.Text);
        Assert.Equal(first == "", label.Text == "");
        Run(1f);
        Assert.EndsWith(second, label.Text);
        // Cancels the countdown so it stops ticking before later tests run.
        SGTimer.CancelReserveFunctions("LeftTimeOfSelectTarget");
    }

    // The support slot window (5352) describes what a supporter gives: slot 10 adds pierce and attack.
    [Fact]
    public void SupportSlotDescribesTheBuffsItsCommanderGives()
    {
        // Runs the parser's private Init_DicEnumAEBuffField through reflection before any buff
        // text is built.
        typeof(CSVDataParser).GetMethod("Init_DicEnumAEBuffField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(T2Tables.Parser, null);
        var cmd = new LanvoTra.PlayerData.Commander();
        var pairs = new List<VarDataPair>();
        // Four commander values are set to 10 and the level to 1; these are the inputs behind the
        // numbers asserted below.
        foreach (var v in new[] { LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_STR, LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_STA,
            LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_WIS, LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_BRV })
            pairs.Add(new VarDataPair { Var = (long)v, Value = 10 });
        pairs.Add(new VarDataPair { Var = (long)LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_LV, Value = 1 });
        cmd.UpdateDataPair(pairs);
        // (5 * 30 * (1 + 10 * 0.15) + 1) / 5.5 = 68: attack +68, pierce (thousandths) +6.8%.
        string text = CSBuffBasicManager.Instance.GetStringNameOfSupprotBuff(10, cmd);
        Assert.Contains(" +68", text);
        Assert.Contains(" +6.8%", text);
        // Splitting on {N} and subtracting one counts the separators: slot 10 has exactly two,
        // slot 9 has none, and a null result for slot 9 becomes an empty string.
        Assert.Equal(2, text.Split("{N}").Length - 1);
        Assert.DoesNotContain("{N}", CSBuffBasicManager.Instance.GetStringNameOfSupprotBuff(9, cmd) ?? "");
    }

    // A unit's buffs arrive with it; its portrait groups them: a normal attack buff under attack,
    // a tactics-kind buff under tactics, a buff whose icon is off nowhere.
    [Fact]
    public void UnitBuffsArriveAndAreGroupedForItsPortrait()
    {
        var mgr = Fresh();
        string[] fields = System.Enum.GetNames(typeof(BTLBuff.AE_Field));
        var t = new System.Text.StringBuilder("ID\tCAE_SHOW_ICON\tCAE_BUFF_DIVD\tCAE_BUFF_TYPE\t" + string.Join("\t", fields) + "\n");
        // Each tuple's kind goes into the CAE_BUFF_DIVD column and CAE_BUFF_TYPE is always 1. Only
        // the named field gets its value; every other AE_Field column is 0.
        foreach (var (id, icon, kind, field, value) in new[] { (9001, 1, 1, "CAE_PER_PATK", 30), (9002, 1, 2, "CAE_SPD", 5), (9003, 0, 1, "CAE_PATK", 7) })
        {
            t.Append(id + "\t" + icon + "\t" + kind + "\t1");
            foreach (string f in fields) t.Append("\t" + (f == field ? value : 0));
            t.Append("\n");
        }
        T2Tables.Put("AE_Commander", t.ToString());
        var feed = new Feed();
        // Registers 98801 with the player's data, which is why the test ends by deleting commander
        // 98801 from player info 0.
        feed.Cat(22001, 1, 22101, 98801, 22102, 98801);
        feed.Unit(98801, 23153, 0, 23152, 2);
        for (long b = 1; b <= 3; b++)
            feed.Cat(23151, 98801, 1700, b, (long)GlobalVar.CSBuffCol.fin_btl_bo_ae_id, 9000 + b);
        CSBattleObject bo = mgr.GetBattleObject(98801);
        var kinds = bo.GetList_BattleBuffInfoType(98801);
        // 9003 is absent because its CAE_SHOW_ICON is 0, and 9002's kind of 2 places it under
        // _TACTICS.
        Assert.Equal(new[] { BTLBuff.BBuffinfoType._PER_PATK, BTLBuff.BBuffinfoType._TACTICS }, kinds.ToArray());
        Assert.Equal(30, bo.GetBBuffInfo(BTLBuff.BBuffinfoType._PER_PATK).GetTotlaValueByBuffType());
        Assert.Equal(new long[] { 9001 }, bo.GetList_BuffInfo(BTLBuff.BBuffinfoType._PER_PATK).ToArray());
        Assert.Equal("x1", bo.GetBBuffInfo(BTLBuff.BBuffinfoType._TACTICS).GetString_TotlaValueByBuffType());
        // Removing the same buff a second time returns false.
        Assert.True(bo.Remove_Buff(3));
        Assert.False(bo.Remove_Buff(3));
        // Cancels the pending group update and removes the commander so neither leaks into later
        // tests.
        SGTimer.CancelReserveFunctions("UpdateContentsGroup");
        CSPlayer.Instance.GetPlayerInfo(0).DeleteCommander(1, 98801);
    }
}

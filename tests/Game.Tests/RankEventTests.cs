using System;
using System.Collections.Generic;
using System.Text;
using DralaTec;
using LanvoTra;
using RENNOTIA.Reservation;
using Xunit;

// Rankings, contents logs and reservations as the server's packets and the game's timer drive them.
[Collection("game")]
public class RankEventTests
{
    static GameFeed Feed()
    {
        GameScene.PlayerAndFonts();
        _ = T2Tables.Parser;
        return new GameFeed();
    }

    // Fixed-width records as the rank packets carry them.
    static byte[] Ints(params long[] v)
    {
        var l = new List<byte>();
        foreach (var x in v) l.AddRange(BitConverter.GetBytes((int)x));
        return l.ToArray();
    }

    static byte[] Varints(params long[] v)
    {
        var buf = new byte[v.Length * 10];
        var o = new COutputBuffer(buf);
        foreach (var x in v) o.WriteVariant64(x);
        return buf[..o.Length()];
    }

    static CSRankManager Ranks => CSRankManager.Instance;

    // Each ranking packet lands in the list that the 5500 ranking window's tab of that type reads.
    [Theory]
    [InlineData(155, CSRank.RankType._Fame)]
    [InlineData(156, CSRank.RankType._Justice)]
    [InlineData(157, CSRank.RankType._Pvp)]
    [InlineData(448, CSRank.RankType._WeekFame)]
    [InlineData(449, CSRank.RankType._WeekJustice)]
    public void RankingPacketFillsItsTab(long cmd, CSRank.RankType tab)
    {
        Feed().Bin(cmd, Ints(11, 500, 2, 12, 900, 1));
        Assert.Equal(new List<long> { 12, 11 }, Ranks.GetCSRankList((int)tab));
        Assert.Equal(2, Ranks.GetCSRank_Order((int)tab, 11));
        Assert.Equal(900, Ranks.GetCSRank_AccValue((int)tab, 12));
    }

    // A later packet replaces the players it carries, keeps the others, and the list follows order;
    // the season reset empties the account rankings.
    [Fact]
    public void RankingUpdatesMergeAndSeasonResetClears()
    {
        var n = Feed();
        Ranks.ResetRank(0);
        n.Bin(155, Ints(11, 500, 2, 12, 900, 1));
        n.Bin(155, Ints(11, 950, 1, 13, 100, 3));
        Assert.Equal(new List<long> { 11, 12, 13 }, Ranks.GetCSRankList(0));
        Assert.Equal(950, Ranks.GetCSRank_AccValue(0, 11));
        Assert.Equal(0, Ranks.GetCSRank_Order(0, 99));
        Ranks.ResetRank(7);
        Assert.Empty(Ranks.GetCSRankList(0));
        Assert.Equal(7, Ranks.RankUpdateIndex);
    }

    // The weekly dungeon ranking (378) is kept per dungeon, fastest first from order 0; the best
    // record (377) decides whether a finished run is a new record.
    [Fact]
    public void DungeonRankingsPerDungeon()
    {
        var n = Feed();
        Ranks.ResetDunRank();
        n.Bin(378, Ints(1, 90, 5, 3, 2, 60, 5, 4, 3, 10, 6, 1));
        var week = Ranks.GetPDunWeekRank(5);
        Assert.Equal(0, week.GetOrder(2));
        Assert.Equal(1, week.GetOrder(1));
        Assert.Equal(-1, week.GetOrder(3));
        Assert.Equal(4, week.GetLevel(2));
        Assert.Equal(new List<long> { 3 }, Ranks.GetPDunWeekList(6));
        // A faster run for dungeon 5 only: dungeon 6 is kept, player 1 moves to the top.
        n.Bin(378, Ints(1, 30, 5, 3));
        Assert.Equal(0, Ranks.GetPDunWeekRank(5).GetOrder(1));
        Assert.Equal(1, Ranks.GetPDunWeekRank(5).GetOrder(2));
        Assert.Equal(new List<long> { 3 }, Ranks.GetPDunWeekList(6));

        n.Bin(377, Ints(5, 1, 40));
        Assert.True(Ranks.CheckNewRecordPDunBestRank(5, 39));
        Assert.False(Ranks.CheckNewRecordPDunBestRank(5, 40));
        Assert.True(Ranks.CheckNewRecordPDunBestRank(8, 1000));
        Ranks.ResetDunRank();
        Assert.Null(Ranks.GetPDunWeekRank(5));
        Assert.True(Ranks.CheckNewRecordPDunBestRank(5, 41));
    }

    // The guild dungeon ranking (443) is what window 5510's ranking tab lists, and its rows (KeyVar 3,
    // as the row readers compare it) read each entry back as a guild dungeon rank.
    [Fact]
    public void GuildDungeonRankingFillsTheRankTab()
    {
        var rec = new List<byte>();
        foreach (var (g, lv, t) in new[] { (301L, 7L, 5000L), (302L, 4L, 9000L) })
        {
            rec.AddRange(BitConverter.GetBytes((int)g));
            rec.AddRange(BitConverter.GetBytes((int)lv));
            rec.AddRange(BitConverter.GetBytes(t));
        }
        Feed().Bin(443, rec.ToArray());
        var list = Ranks.GetCSRankList((int)RankIndex.RANK_ID_GDUNGEON_FLOOR);
        Assert.Equal(new List<long> { 301, 302 }, list);
        var second = Assert.IsType<CSGDunRank>(Ranks.GetCSRank(4, list[1]));
        Assert.Equal((1, 4, 9000), (second.Order, second.MaxFloor, second.Exp));
        Assert.Equal(3, (long)RankTabType.GD_GUILDDUNGEON);
        Assert.Equal(2, (long)RankTabType.GD_GUILDMEMBER);
        Ranks.ResetGDungeonList();
    }

    // The settlement times (638) replace the previous ones; a packet shorter than its count fills
    // only what it carries.
    [Fact]
    public void SettleTimesFromThePacket()
    {
        var n = Feed();
        n.Str(638, 0, 0, 0, 0, Varints(2, (long)SettleContentType.PK, 1000, 900, (long)SettleContentType.FLAGWAR, 2000, 1500));
        Assert.Equal(2000, Ranks.GetSettleTime(SettleContentType.FLAGWAR));
        Assert.Equal(900, Ranks.GetLastSettledTime(SettleContentType.PK));
        n.Str(638, 0, 0, 0, 0, Varints(2, (long)SettleContentType.PDUN, 3000, 2500));
        Assert.Equal(3000, Ranks.GetSettleTime(SettleContentType.PDUN));
        Assert.Equal(0, Ranks.GetSettleTime(SettleContentType.FLAGWAR));
    }

    // The personal chaos log (542) is paged ten rows a page; each line names the attacker first
    // for a win and the defender first otherwise.
    [Fact]
    public void ChaosLogPagesAndLines()
    {
        var n = Feed();
        CSContentsLogManager.Instance.Release();
        CSContentsLogManager.Instance.Init();
        try
        {
            n.Str(83, 41, 1, 0, 0, Encoding.Unicode.GetBytes("Atk"));
            n.Str(83, 42, 1, 0, 0, Encoding.Unicode.GetBytes("Def"));
            var rows = new List<long>();
            for (int i = 0; i < 25; i++) rows.AddRange(new long[] { i == 0 ? 1 : 3, 41, 42, 77, 5, 6, 1500000000 });
            n.Str(542, 0, 0, 0, 0, Varints(rows.ToArray()));
            CSContentsLogManager.Instance.GetInven_PageNumber(ContentsLogType.CHAOS_USER, out int cur, out int max);
            Assert.Equal((1, 3), (cur, max));
            var aids = new List<long>();
            var text = CSContentsLogManager.Instance.GetString_ChaosLog(ContentsLogType.CHAOS_USER, PageDataInven.RequestPageType.RPType_First, ref aids);
            Assert.Equal(10, aids.Count);
            var lines = text.Split('\n');
            Assert.Contains("Atk", lines[0]);
            Assert.Contains("Def", lines[1]);
            Assert.Contains("11", lines[1]);
            Assert.Contains("Def", lines[2]);
            Assert.Contains("Atk", lines[3]);
        }
        finally { CSContentsLogManager.Instance.Release(); CSContentsLogManager.Instance.Init(); }
    }

    // The hell gate auto-battle (button 5510_BTN_AutoBattle) stays reserved while the player waits,
    // a queued cancel holds until the next second's check, and leaving the hideout drops it.
    [Fact]
    public void HellGateReservationFollowsTheSecondsCheck()
    {
        Feed();
        var r = Reservation.Instance;
        var saved = CSPlayer.Instance.PlayerSpecialState;
        try
        {
            CSPlayer.Instance.PlayerSpecialState = SPECIALSTATE.WAITING;
            r.reserve(ContentsEnum.GUILD_HellGate, new HellGate(3));
            r.Check();
            Assert.True(r.IsReserved(ContentsEnum.GUILD_HellGate));
            r.cancel(ContentsEnum.GUILD_HellGate);
            Assert.True(r.IsReserved(ContentsEnum.GUILD_HellGate));
            r.Check();
            Assert.False(r.IsReserved(ContentsEnum.GUILD_HellGate));

            r.reserve(ContentsEnum.GUILD_HellGate, new HellGate(3));
            CSPlayer.Instance.PlayerSpecialState = SPECIALSTATE.NONE;
            r.Check();
            Assert.False(r.IsReserved(ContentsEnum.GUILD_HellGate));
        }
        finally { CSPlayer.Instance.PlayerSpecialState = saved; r.contents.Clear(); r.cancelcontents.Clear(); }
    }
}

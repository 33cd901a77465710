using System.Collections.Generic;
using System.Linq;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;
using Xunit;

// Duels, man-to-man records, free war, raid rankings and the guild chaos ranking as the server's
// packets and the player's requests drive them.
[Collection("game")]
public class PvpRaidTests
{
    static GameFeed Feed()
    {
        GameScene.PlayerAndFonts();
        _ = T2Tables.Parser;
        return new GameFeed();
    }

    static byte[] Varints(params long[] v)
    {
        var buf = new byte[v.Length * 10];
        var o = new COutputBuffer(buf);
        foreach (var x in v) o.WriteVariant64(x);
        return buf[..o.Length()];
    }

    // A duel request that arrives while the player is already in a fight is refused at once: the
    // challenger in slot 17, then the refusal command.
    [Fact]
    public void DuelRequestDuringFightIsRefused()
    {
        var f = Feed();
        var p = CSPlayer.Instance;
        var was = p.PlayerSpecialState;
        try
        {
            p.PlayerSpecialState = SPECIALSTATE.BATTLE;
            var sent = GameWire.SentDuring(() => f.Cmd(PacketCommandID.PCCOMMAND_GC_DUEL_INFO_PAR1, 555));
            Assert.Equal(new[] { "data 17=555", "cmd Lua_New_Single_CW_RefuseOtherPlayer" }, sent);
        }
        finally { p.PlayerSpecialState = was; }
    }

    // The man-to-man record list (524) is shown newest duel first; the server's result number 0 is
    // a win, 1 a loss, and an unknown duel reads as no result.
    [Fact]
    public void ManToManRecordsArriveNewestFirst()
    {
        var f = Feed();
        var u = CSUsersInfo.Instance;
        u.FreeManToManInfoList();
        f.Str(524, 0, 0, 0, 0, Varints(40, 7001, 0, 12, 1000, 42, 7002, 1, 30, 900));
        Assert.Equal(new List<long> { 42, 40 }, u.GetManToManInfoList());
        Assert.Equal(CSUsersInfo.ManToManResult.WIN, u.GetResultFromManToMan(40));
        Assert.Equal(CSUsersInfo.ManToManResult.Lose, u.GetResultFromManToMan(42));
        Assert.Equal(7002, u.GetAIDFromManToMan(42));
        Assert.Equal(30, u.GetLoseTroopsFromManToMan(42));
        Assert.Equal(CSUsersInfo.ManToManResult.Default, u.GetResultFromManToMan(99));
        Assert.Equal(GlobalVar.ErrorValue, u.GetAIDFromManToMan(99));
        u.FreeManToManInfoList();
    }

    // Free war rounds (513) are listed latest start first; the ranking rows (514) join their round,
    // best order first, cut to the limit, and a row of a round not yet known is dropped.
    [Fact]
    public void FreeWarRoundsAndRankings()
    {
        var f = Feed();
        var fw = CSFreeWar.Instance;
        fw.ClearAllFreeWarUserInfo();
        f.Str(513, 0, 0, 0, 0, Varints(1, 5000, 2, 9000));
        Assert.Equal(new List<long> { 2, 1 }, fw.GetFreeWarBasicList());
        Assert.Equal(2, fw.GetLatestFreeWarBasicNumber());
        f.Str(514, 0, 0, 0, 0, Varints(
            2, 7001, 50, 5, 1, 2, 30, 0, 1,
            2, 7002, 90, 9, 0, 1, 31, 0, 2,
            2, 7003, 10, 1, 4, 3, 32, 0, 1,
            3, 7004, 99, 9, 9, 1, 33, 0, 1));
        var round = fw.FindFreeWarBasicInfo(2);
        Assert.True(fw.IsAddFreeWarOneUserInfo(2));
        Assert.False(fw.IsAddFreeWarOneUserInfo(1));
        Assert.Equal(new List<long> { 7002, 7001 }, round.GetFreeWarOneUserAIDList(2));
        Assert.Equal(9, fw.GetFreeWarOneUserInfo(2, 7002).wincount);
        Assert.Equal(30, fw.GetFreeWarOneUserInfo(2, 7001).level);
        Assert.Null(fw.FindFreeWarBasicInfo(3));
        fw.ClearAllFreeWarUserInfo();
        Assert.Equal(0, fw.GetLatestFreeWarBasicNumber());
    }

    // Joining the free war sends the join state in slot 17, then the join command.
    [Fact]
    public void JoiningFreeWarSendsStateThenCommand()
    {
        Feed();
        var sent = GameWire.SentDuring(() => GUIManager.Instance.RequestJoinFreeWar(1));
        Assert.Equal(new[] { "data 17=1", "cmd " + (PacketCommandID)512 }, sent);
    }

    // Raid rankings (503 personal, 502 guild) list the biggest damage first; asking for the raid
    // info again empties them and sends the request.
    [Fact]
    public void RaidRankingsBiggestDamageFirstAndRequestClears()
    {
        var f = Feed();
        var r = CSRaidInfo.Instance;
        r.ClearRaidInfo();
        f.Str(503, 0, 0, 0, 0, Varints(7001, 300, 7002, 800, 7003, 500));
        f.Str(502, 0, 0, 0, 0, Varints(61, 100, 5, 2, 62, 400, 6, 1));
        Assert.Equal(new List<long> { 7002, 7003, 7001 }, r.GetRaidPersonalInfoList());
        Assert.Equal(800, r.GetRaidPersonalInfo(7002).dealPoint);
        Assert.Equal(new List<long> { 62, 61 }, r.GetRaidGuildInfoList());
        Assert.Equal(6, r.GetGetRaidGuildInfo(62).TroopPosID);
        var sent = GameWire.SentDuring(() => GUIManager.Instance.RequestRaidInfo((long)CSRaidInfo.RaidType.PKGlobalRaid));
        Assert.Single(sent, s => s.StartsWith("ser "));
        Assert.Empty(r.GetRaidPersonalInfoList());
        Assert.Empty(r.GetRaidGuildInfoList());
    }

    // The guild chaos ranking (535) keeps the received order: the first three places are read by
    // GUILD_CHAOS_RANK, the 1-based place of a guild decides its map, and an absent guild has none.
    // Asking for the list again empties it first and sends the rank command.
    [Fact]
    public void GuildChaosRankListKeepsReceivedOrder()
    {
        var f = Feed();
        var g = GuildManager.Instance;
        g.ResetGuildChaosRankList();
        f.Str(535, 0, 0, 0, 0, Varints(301, 900, 302, 700, 303, 500, 304, 100));
        Assert.Equal(301, g.GetGuildChaosGuildRank((int)GUILD_CHAOS_RANK.FIRST));
        Assert.Equal(302, g.GetGuildChaosGuildRank((int)GUILD_CHAOS_RANK.SECOND));
        Assert.Equal(303, g.GetGuildChaosGuildRank((int)GUILD_CHAOS_RANK.THIRD));
        Assert.Equal(3, g.GetGuildChaosGuildTopRank(303));
        Assert.Equal(700, g.GetGuildChaosGuildPoint(302));
        Assert.Equal(GlobalVar.ErrorValue, g.GetGuildChaosGuildTopRank(999));
        Assert.Equal(GlobalVar.ErrorValue, g.GetGuildChaosGuildRank(4));
        var sent = GameWire.SentDuring(() => g.RequestGuildChaosRankList());
        Assert.Equal(new[] { "cmd " + (PacketCommandID)CMD_ENUM.GC_PC_RANK }, sent);
        Assert.Empty(g.GetGuildChaosGuildRankList());
    }
}

using LanvoTra;
using LanvoTra.PlayerData;
using Xunit;

// Values that one job sets under one name and another job reads under another.
[Collection("game")]
public class EnumConsistencyTests2
{
    // A foreign hideout's castle arrives as agit building 0; window 5907's plunder button asks
    // CanRobGAgit with its own spelling, which the rob counters switch over as AGITBLDG_MAIN.
    [Fact]
    public void HideoutCastleFromThePacketCanBeRobbedFromItsWindow()
    {
        var saved = CSPlayer.Instance.PlayerSpecialState;
        try
        {
            new GameFeed().Cat(0, (long)PLAYERVAR_TYPE.INT_GUILDVARSTARTID, 9077,
                (long)PLAYERVAR_TYPE.INT_GLD_AGIT_STARTID, (long)GUILD_AGITBLDG.GAB_CASTLE, (long)GAW_BLD.GA_BLD_FIN_GCBRID, 5);
            CSPlayer.Instance.PlayerSpecialState = SPECIALSTATE.VISIT_GUILD_AGIT;
            GuildManager.Instance.CurGuildAgit_GuildID = 9077;
            Assert.True(GuildManager.Instance.CanRobGAgit(GUILD_AGITBLDG.GUILD_AGITBLDG_CASTLE));
            Assert.True(GuildManager.Instance.CanRobGAgit(GUILD_AGITBLDG.GA_BLDG_BILLBOARD));
            Assert.False(GuildManager.Instance.CanRobGAgit(GUILD_AGITBLDG.GUILD_AGITBLDG_IRON));
        }
        finally
        {
            CSPlayer.Instance.PlayerSpecialState = saved;
            GuildManager.Instance.CurGuildAgit_GuildID = 0;
        }
    }
}

namespace LanvoTra.PlayerData
{
    /// <summary>Guild and agit-war commands GuildManager sends (cast to PacketCommandID); the server numbers are not shown by the code, so these are a plain range.</summary>
    public enum CMD_ENUM
    {
        CG_ACTIVE_BUILDING_SKILL = 9000,
        GAW_APPLY,
        GAW_RANK,
        GAW_ROB_REQUEST,
        GAW_START_ROB,
        GAW_STOP_ROB,
        GC_APPLY_REQUEST,
        GC_DENY_JOIN,
        GC_GET_MY_GUILD,
        GC_GLD_UPDATE_JOIN_TYPE,
        GC_GUILD_BANISHMT,
        GC_GUILD_DELEGATE,
        GC_GUILD_DISBAND,
        GC_GUILD_LVUP,
        GC_GUILD_NOTICEUPDATE,
        GC_G_BLD_LVUP,
        GC_INVITE_ACCEPT,
        GC_INVITE_DENY,
        GC_INVITE_REQUEST,
        GC_MAKE_GUILD,
        GC_PC_RANK,
        GC_REQ_GUILDATTENDANCE,
        GC_REQ_GUILDINFO,
        GC_REQ_GUILDLIST,
        GC_UPDATE_GUILD_FLAG,
        GC_UPDATE_GUILD_FLAGNAME,
        GC_UPDATE_GUILD_INTRO,
        GC_UPDATE_GUILD_SILVER,
        GC_UPDATE_MEMBER_DUTY,
        GC_UPDATE_MEMBER_INTRO,
        GC_WITHDRAWAL_GUILD,
    }
}

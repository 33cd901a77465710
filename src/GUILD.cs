// Guild data keys; they share CSObserverProcess's handler table with PLAYER, so they start above its values. Plain values otherwise.
public static class GUILD
{
    public const long CHAOS_POINT = 1001;
    public const long CONST_GLD_ACC_REQ_RANK_CURRENT = 24115;   // the rank the guild list brings
    public const long CONST_GLD_GWAR_RANK = 1003;
    public const long CONST_GLD_ITEM_SET_COUNT = 1004;
    public const long CONST_GLD_RESULT_TYPE = 1005;
    public const long CONST_GLD_SELECTED_COUNTRYID = 1006;
    public const long CONST_GLD_SKILL_SET_COUNT = 1007;
    public const long CONST_GLD_SKIN_SET_COUNT = 1008;
    public const long CONST_GUILD_MASTER = 24105;   // the master's AID, where the leader name reads it
    public const long GCBLD_EXP = 1010;
    public const long GLD_CURCOREP = 1011;
    public const long GLD_FLAGID = 1012;
    public const long GLD_GWAR_POINT = 1013;
    public const long GLD_JOIN_TYPE = 1014;
    public const long GLD_MASTERAID = 1015;
    public const long GMEM_ALLOW = 1016;
    public const long GMEM_GUILDUI = 1017;
    public const long GMEM_PRESENT = 1018;
    public const long GUILD_LEVELUP = 1019;
    public const long GWAR_ST = 1020;
    public const long POPULAR_POINT = 1021;
}

// Guild data keys (guild 24101-24150, member 24151-24200, hideout building 24301-24350), at the number the guild list
// and the other readers fill the same data under (binary 234: 24103-24132; store score 24154, war sign-up 24160,
// building experience 24304), else a free one. They share CSObserverProcess's handler table with PLAYER, whose
// keys are player-range numbers, and the guild data the observers are called with (GUIManager_SMImpl).
public static class GUILD
{
    public const long CHAOS_POINT = 24170;
    public const long CONST_GLD_ACC_REQ_RANK_CURRENT = 24115;   // the rank the guild list brings
    public const long CONST_GLD_GWAR_RANK = 24112;
    public const long CONST_GLD_ITEM_SET_COUNT = 24125;
    public const long CONST_GLD_RESULT_TYPE = 24111;
    public const long CONST_GLD_SELECTED_COUNTRYID = 24104;
    public const long CONST_GLD_SKILL_SET_COUNT = 24126;
    public const long CONST_GLD_SKIN_SET_COUNT = 24130;
    public const long CONST_GUILD_MASTER = 24105;   // the master's AID, where the leader name reads it
    public const long GCBLD_EXP = 24304;
    public const long GLD_CURCOREP = 24124;
    public const long GLD_FLAGID = 24110;
    public const long GLD_GWAR_POINT = 24117;
    public const long GLD_JOIN_TYPE = 24132;
    public const long GLD_MASTERAID = 24105;
    public const long GMEM_ALLOW = 24167;
    public const long GMEM_GUILDUI = 24159;
    public const long GMEM_PRESENT = 24154;
    public const long GUILD_LEVELUP = 24103;
    public const long GWAR_ST = 24160;
    public const long POPULAR_POINT = 24113;
}

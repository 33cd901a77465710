// Guild data keys: the master (24105), the other a free number of the guild range (24101-24150).
public static class GuildVarType
{
    public const long L_LEADER_CHARACTER_ID = 24105;
    public const long L_LEADER_CMD_FOR_ID = 24118;
}

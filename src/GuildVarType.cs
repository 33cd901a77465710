// Plain values: the code shows no numbers.
public static class GuildVarType
{
    public const long L_LEADER_CHARACTER_ID = 0;
    public const long L_LEADER_CMD_FOR_ID = 1;
}

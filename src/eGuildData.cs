// Plain values: the code shows no numbers.
public enum eGuildData
{
    GUILD_CLUSTER_INDEX,
    GUILD_SETTING_STATUE,
}

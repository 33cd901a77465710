// Guild data keys: free numbers of the guild range (24101-24150).
public enum eGuildData
{
    GUILD_CLUSTER_INDEX = 24120,
    GUILD_SETTING_STATUE,
}

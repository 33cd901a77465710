// Plain values: the code shows no numbers.
public enum GUILD_DB
{
    BIT_COUNTRY_ID,
    BIT_G_MASTER_ID,
    BIT_G_WAR_IDX,
    BIT_G_WAR_LEAGUE_NUM,
    BIT_GLEVEL,
}

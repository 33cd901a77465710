// Guild data keys: the country 24104, master 24105, level 24103 and war index 24119 as the guild list fills them;
// the league as GUILD.CONST_GLD_RESULT_TYPE.
public enum GUILD_DB
{
    BIT_COUNTRY_ID = 24104,
    BIT_G_MASTER_ID,
    BIT_G_WAR_IDX = 24119,
    BIT_G_WAR_LEAGUE_NUM = 24111,
    BIT_GLEVEL = 24103,
}

// A hideout building's data keys: its level (24303), the other a free number of its range (24301-24350).
public enum GAW_BLD
{
    GA_BLD_FIN_GCBRID = 24302,
    GA_BLD_GUILD_LEVEL,
}

// Plain values: the code shows no numbers.
public enum GAW_BLD
{
    GA_BLD_FIN_GCBRID,
    GA_BLD_GUILD_LEVEL,
}

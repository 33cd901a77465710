// Plain values: the code shows no numbers.
public enum GuildMemberField
{
    GAM_FD_GAM_DIGDUN_MAXFLOOR,
}

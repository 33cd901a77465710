// A guild member's data key: a free number of the member range (24151-24200).
public enum GuildMemberField
{
    GAM_FD_GAM_DIGDUN_MAXFLOOR = 24179,
}

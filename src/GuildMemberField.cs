// A guild member's data key: the member's guild dungeon floor reached, 24171 as the floor column reads it.
public enum GuildMemberField
{
    GAM_FD_GAM_DIGDUN_MAXFLOOR = 24171,
}

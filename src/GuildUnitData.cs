/// <summary>
/// Guild member duties; a duty above GDT_NONE is a post.
/// </summary>
public static class GuildUnitData
{
    public enum GuildDutyType { GDT_NONE = 0 }
}

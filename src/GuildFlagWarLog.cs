/// <summary>
/// One row of the guild flag-war log, as CSContentsLogManager reads it back from the stored page data.
/// </summary>
public class GuildFlagWarLog
{
    public int LogType;
    public int Actor1;
    public int Actor2;
    public long ActionTime;
    public int FwarPoint;
    public long GuildIDFrom;
    public int BuildingID;
}

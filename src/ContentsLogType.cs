using System.Collections.Generic;

/// <summary>Kinds of contents log kept by CSContentsLogManager; the numbers stay inside the client.</summary>
public enum ContentsLogType
{
    DEFAULT,
    GUILDFLAGWAR,
    CHAOS_GUILD,
    CHAOS_USER,
}

/// <summary>One guild chaos log line, as CSContentsLogManager parses it.</summary>
public class ChaosLog
{
    public int LogType; // 1 guild attack won, 2 hero attack won, 3 hero attack lost, 4 guild attack lost
    public int AtkAID;
    public int DefAID;
    public long ActionTime;
    public long TargetID;
    public int GainPoint;
    public int StealPoint;
}

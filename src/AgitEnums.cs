/// <summary>Agit menu a 5903 window shows (its KeyVar); the number is not shown by the code.</summary>
public enum AgitMenu
{
    GuildChaosField = 5,   // the chaos field's HUD (GUIManager.HUDType._GChaos), the KeyVar its HUD opens 5903 with
}

/// <summary>Fields of an agit building record (GuildManager.GetAgitBldgDataInMyGuild): a free number of its range (24301-24350).</summary>
public enum agitBldgFiled
{
    GAB_FD_GA_BLD_INDEX = 24306,
}

public static class BSCommon
{
    /// <summary>Agit building kinds; castle, mine, workshop and dungeon follow GUILD_AGITBLDG's 0..3, the rest are plain.</summary>
    public enum GAAgitBldgType
    {
        Bldg_Castle = 0,
        Bldg_Mine = 1,
        Bldg_Workshop = 2,
        Bldg_Dungeon = 3,
        Bldg_Arena = 4,
        Bldg_Battlefield = 5,
        Bldg_GuildWar = 6,
    }

    /// <summary>Job slot of an agit building: the upgrade runs in the base job slot (JOB_TYPE.JOB_BASE).</summary>
    public enum GAJobType
    {
        Job_Upgrade = 1,
    }

    /// <summary>Columns of a looped table row; the slot group is column 0.</summary>
    public enum GALoopRow
    {
        LoopRowStart = 0,
    }
}

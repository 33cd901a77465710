// Plain values: the code shows no numbers.
public enum EQuestType
{
    ECONTENT_TYPE_DESTINY,
    ECONTENT_TYPE_GUILD_CHAOSGATE,
    ECONTENT_TYPE_PVP_TEAMPLAY,
    ECONTENT_TYPE_RAID_DUNGEON,
}

// The kind of object a map sprite stands for. The code shows no numbers; these are plain values.
public enum SpriteObjectType
{
    SPOT_Default, SPOT_MyBuilding, SPOT_LocalOtherUser, SPOT_LocalFarm, SPOT_LocalIron, SPOT_LocalSilver,
    SPOT_WorldAsset, SPOT_WorldCity, SPOT_ScenarioNat, SPOT_DungeonTObj, SPOT_JewelDungeon, SPOT_QuestAlarm,
    SPOT_LotteryQuest, SPOT_JoyStic, SPOT_Recommend, SPOT_ManToMan, SPOT_HallofFame, SPOT_Halidom,
    SPOT_GuildAgitBld, SPOT_GuildArea, SPOT_GuildChaos, SPOT_EnterGuild, SPOT_ShareServerGate
}

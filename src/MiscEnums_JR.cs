// Small enums and constant holders of the game. Unless noted, the code shows no numbers:
// plain, distinct values.
public enum KeyOption
{
    _00, _01
}

public enum NGUITextType
{
    SCROLL_NOTICE, SCROLL_CHAOS
}

public enum PresentReturnType
{
    PRT_MONEY = 1, PRT_SILVER, PRT_POWER, PRT_ORDER, PRT_ITEM, PRT_COIN
}

public enum PackageItemInfoType
{
    PACKAGE_ITEM_DESC1 = 1, PACKAGE_ITEM_DESC2, PACKAGE_ITEM_DESC3, PACKAGE_ITEM_DESC4, PACKAGE_ITEM_DESC5,
    PACKAGE_ITEM_DESC6, PACKAGE_ITEM_DESC7, PACKAGE_ITEM_DESC8
}

public enum MT_BUTTON_TYPE
{
    MBT_COOR_GROUP = 1, MBT_STRENGTHEN_GROUP, MBT_GUILD_DUNGEON_ATTACK
}

// The 5510 rank table's KeyVar: 2 guild members' floors, 3 guild dungeon ranking.
public enum RankTabType
{
    GD_GUILDMEMBER = 2, GD_GUILDDUNGEON
}

// CSRankManager's list of the guild dungeon ranking (filled by packet 443).
public enum RankIndex
{
    RANK_ID_GDUNGEON_FLOOR = 4
}

// The level filter's "all" entry; the other entries are level values.
public enum LevelIndex
{
    ALL = 0
}

// Main building level above which every placement is allowed.
public enum MainBuilding
{
    UpperDeclear_2 = 2
}

public enum QST_SpecialQuestType
{
    EVT_CM_ACTION_MARSHALL_POWER = 1
}

// Message IDs of MsgSystem are strings equal to their names.
public static class MsgListDefineString
{
    public const string USERLOG_GaRoulette_GetLog = "USERLOG_GaRoulette_GetLog";
}

// A global data key: a free number of the global range.
public static class MultiVarKey
{
    public const long GVKTI_EVENT_MAX_COUNT_G = 20423;
}

public static class PLCE
{
    public enum ITEM_PCD
    {
        C_Count = 22310   // an item's count (item data)
    }
}

public static class QuestData
{
    public enum fin_EQuestType
    {
        QUEST_TYPE_PLOT = 2 // the quest type that OnAcceptedQuest starts through MakeQuestESS
    }
}

public static class NSDebug
{
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }
}

// Nation IDs; OTHER is where another user's nation is kept (GlobalVar.TempOtherUserNationID).
public enum NationID
{
    OTHER = 50000
}

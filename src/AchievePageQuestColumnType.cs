/// <summary>APQ_TYPE of an AchievePageQuest row: 0 equipment, 1 commander (see CSVDataParser).</summary>
public enum AchievePageQuestColumnType
{
    COL_ITEM = 0,
    COL_CMD = 1,
}

/// <summary>Main building levels from which an alarm shows; the code shows no numbers (plain values).</summary>
public enum BuildingConditionLv
{
    PvpAlarm = 5,
    EVENT_GIFT_TavernAlarm = 7,
}

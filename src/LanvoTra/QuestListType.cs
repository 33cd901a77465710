namespace LanvoTra
{
    // Quest table QUEST_TYPE; the numbers are the ones the quest code's comments give.
    // EventMission's number is not shown: a plain, distinct value.
    public enum QuestListType
    {
        QLT1_Main = 1, QLT2_CesarSub = 2, QLT3_CesarNormal = 3, QLT4_CesarAchieve = 4, QLT5_CWarOccupation = 5,
        QLT6_CWarMonsterHunter = 6, QLT8_CesarPaletteWork = 8, QLT10_CWarWinRate = 10, EventMission = 11
    }
}

public static class DefIndexOf
{
    public enum QuestIngData
    {
        BID_ExtentionData1 = 22807, // the quest state (1 in progress, 2 achieved, 3 done, 4 failed)
        BID_ExtentionData2,
        SID_Extention_Link1,
    }
    public enum PlayerIndex
    {
        BID,
        COUNTRY_ID = 21069,
        SID_CompendumMember = 21175,
    }
}

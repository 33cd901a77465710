public static class DefIndexOf
{
    public enum QuestIngData
    {
        BID_ExtentionData1,
        BID_ExtentionData2,
        SID_Extention_Link1,
    }
    public enum PlayerIndex
    {
        BID,
        COUNTRY_ID,
        SID_CompendumMember,
    }
}

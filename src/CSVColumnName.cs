/// <summary>Column names of the data tables, as the other callers spell them.</summary>
public static class CSVColumnName
{
    public static class Commander
    {
        public const string CMD_GRADE = "CMD_GRADE";
        public const string CMD_STRING = "CMD_STRING";
        public const string CMD_PORTRAIT_FR = "CMD_PORTRAIT_FR";
        public const string CMD_PORTRAIT_MR = "CMD_PORTRAIT_MR";
    }

    public static class Commander2
    {
        public const string CMD_REQ_MIX_1 = "CMD_REQ_MIX_1";
    }
}

/// <summary>Table (file) names of the data tables.</summary>
public static class CSVFile
{
    public const string CSVFILE_DUN = "Dungeon";
}

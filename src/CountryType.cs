/// <summary>Country of a player: 1 up to ALLIANCE are the three countries (nation chat 1001-1003), NONE_BELONG none.</summary>
public enum CountryType
{
    NONE_BELONG = 0,
    ALLIANCE = 3,
}

public static class CONST_ARRAY
{
    /// <summary>Country IDs a table row may name; ALL is the shared-country value (GlobalVar.CONST_COUNTRY_Share).</summary>
    public enum Country_Def
    {
        Limit = 3,
        ALL = 4,
    }
}

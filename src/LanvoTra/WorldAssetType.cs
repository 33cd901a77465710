namespace LanvoTra
{
    // The kind of a local-map asset (CSCurLocalMapInfo.LastReqResourceType holds it as a number).
    // The names the code uses for one kind share its number: a player's estate (castle), the
    // farm (grain), the iron mine and the silver mine. The code shows no numbers; plain values.
    public enum WorldAssetType
    {
        WAT_Player = 1, WAT_Estate = 1, WAT_CASTLE = 1, WAT_RESOURCE_CASTLE = 1,
        WAT_Grain = 2, WAT_Farm = 2, WAT_FARM = 2, WAT_RESOURCE_FARM = 2,
        WAT_Iron = 3, WAT_RESOURCE_IRON = 3, WAT_Silver = 4, WAT_RESOURCE_SILVER = 4, WAT_TOWER = 5, WAT_FUNCTION = 6
    }

    // Province variable IDs (CWorldMapDataMgr.GetWorldProvinceVar). Value not shown by the code.
    public enum WorldProvinceProp { WPP_GuildCityFloorSum = 1 }
}

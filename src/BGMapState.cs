/// <summary>Which map the background shows. BGMapS_NULL (0) is the unset value, so a fresh field reads as "no map".</summary>
public enum BGMapState
{
    BGMapS_NULL,
    BGMapS_Null = BGMapS_NULL,
    BGMapS_None,
    BGMapS_Unknown,
    BGMapS_Town,
    BGMapS_World,
    BGMapS_MYCity,
    BGMapS_City,
    BGMapS_Farm,
    BGMapS_Iron,
    BGMapS_Silver,
    BGMapS_Scenario,
    BGMapS_Dungeon,
    BGMapS_Jewel_Dungeon,
    BGMapS_Jewel_Nation,
    BGMapS_Guild_City,
    BGMapS_Guild_House,
    BGMapS_Guild_Chaos,
}

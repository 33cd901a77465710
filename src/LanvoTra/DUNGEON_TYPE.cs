namespace LanvoTra
{
    // The Dungeon table's DG_MODE. The code shows no numbers: plain values; the spellings that
    // the code compares one dungeon's mode against for the same kind share one value.
    public enum DUNGEON_TYPE
    {
        NORMAL = 1,
        PRIVATE,
        GWAR,
        AGIT,
        JEWEL,
        DUNGEON_TYPE_BOSS_RAID,
        DUNGEON_GUILD,
        NATION_WAR,
        COMBI = NORMAL, // the combi rooms hold the normal dungeons (5525 lists them, 5527 shows their result)
        AREA = 10,
        BATTLE_DUN,
        DNT_SEASON,
        DUNGEON_TYPE_32,
        DUNGEON_TYPE_ARENA,
        DUNGEON_TYPE_PARTY,
        DUNGEON_TYPE_SHADOW_RAIDS_BATTLE,
        Nest,
        PVPGOTO,
        RUNNING_RACE,
        DUNGEON_TYPE_MAX,
        DT_NORMAL = NORMAL, DUN_NORMAL = NORMAL, DUN_TYPE_NORMAL = NORMAL, DUNGEON_TYPE_NORMAL = NORMAL, EXP = NORMAL,
        PRIVATE_DUNGEON = PRIVATE, DUNGEON_PRIVATE = PRIVATE, DUNGEON_TYPE_PRIVATE = PRIVATE, eDT_PRIVATE = PRIVATE, DUN_TYPE_PERSONAL = PRIVATE,
        DT_GWAR = GWAR, GWAR_DUNGEON = GWAR, DUNGEON_GUILDWAR = GWAR, DUNGEON_TYPE_GUILD_WAR = GWAR, DUNGEON_TYPE_GWAR = GWAR,
        DT_GAGIT = AGIT, AGIT_DUNGEON = AGIT, DUNGEON_GUILDDEFENCE = AGIT, DUNGEON_TYPE_AGIT_WAR = AGIT, DUNGEON_TYPE_GAWAR = AGIT,
        DT_JEWEL = JEWEL, JEWEL_DUN = JEWEL, JEWEL_DUNGEON = JEWEL, DUNGEON_TYPE_JEWEL = JEWEL, DUNGEON_TYPE_JEWEL_BATTLE = JEWEL,
        DT_RAID = PRIVATE,
        DUNGEON_TYPE_GUILD = DUNGEON_GUILD,
        DUNGEON_TYPE_NW = NATION_WAR,
        eDT_COMBI = COMBI,
    }
}

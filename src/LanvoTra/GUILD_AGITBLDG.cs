namespace LanvoTra
{
    // Zero-based agit buildings; the four war windows 5907..5910 are 0..3 (GAB_GRUTTO + 1 is the dungeon): their
    // plunder buttons pass GA_BLDG_*/GUILD_AGITBLDG_* and the rob counters switch over AGITBLDG_*, so each window's
    // names share its number. GA_BLD_MINE and GA_BLD_FORGE are the mine and forge buildings (BSCommon.GAAgitBldgType).
    // Other values are plain.
    public enum GUILD_AGITBLDG
    {
        AGITBLDG_NONE = 23,
        AGITBLDG_DUNGEON = 3,
        AGITBLDG_MAIN = 0,
        AGITBLDG_MINEFIELD = 1,
        AGITBLDG_WORKSHOP = 2,
        GA_BLD_BANNER = 25,
        GA_BLD_FACTORY = 26,
        GA_BLD_FORGE = 2,
        GA_BLD_MINE = 1,
        GA_BLD_TOWN = 29,
        GA_BLDG_BILLBOARD = 0,
        GA_BLDG_LIVINGSHIP = 2,
        GA_BLDG_SUNKENSHIP = 1,
        GA_BLDG_WATERMILL = 3,
        GAB_BOARD = 4,
        GAB_CASTLE = 0,
        GAB_CASTLEOFSAKADAKI = 0,
        GAB_DUNGEON = 3,
        GAB_FLAG = 10,
        GAB_GRUTTO = 2,
        GAB_LABORATORY = 8,
        GAB_LAUNDRY = 7,
        GAB_MINE = 1,
        GAB_RAID = 9,
        GAB_RANCH = 6,
        GAB_RESOLUTION = 5,
        GAB_TOYNBEECIRCUIT = 1,
        GAB_WORKSHOP = 2,
        GUILD_AGITBLDG_BATTLE_SOUL = 3,
        GUILD_AGITBLDG_CASTLE = 0,
        GUILD_AGITBLDG_IRON = 1,
        GUILD_AGITBLDG_SILVER = 2,
        GAB_MAX = 11,
    }
}

// Keys of the player's data (PlayerInfoManager.GetPlayerData and the like). Unless noted, the
// code shows no numbers: plain, distinct values per enum.
public enum PLAYER
{
    PLY_HID = 1, PLY_SILVER = 21021, PLY_GOLD = 3, PLY_SILVER_CHK, PLY_VIRTUE, PLY_KEEPSAKE, PLY_COMPETE_MONEY, PLY_EVENT_MILEAGE,
    PLY_EVENT_CASH_POINT, PLY_CURPROVINCEID, PLY_LAST_PLAY_SCENARIO_NATIONID = 21044, PLY_ORDER = 12, PLY_ARENAATTACKPOWER,
    PLY_ATTACK_POWER, PLY_AUTOBAT_LEFTTURN = 21173, PLY_BATTLESTATE = 16, PLY_COMPE_CONWIN, PLY_CONWAR, PLY_COUNTRY = 21069, PLY_CWAR_STATE = 20,
    PLY_DISPOSVAL, PLY_DROPED_HID, PLY_DUNGEON_LEFT_COUNT, PLY_EVENT_ACC_PRESENT = 21091, PLY_EVENT_LEFT_PRESENT = 21090,
    PLY_EVENT_SERVERPVP_WAIT = 26, PLY_EXPAND_TRADESLOT, PLY_FAME = 21022, PLY_GUILDID = 21017, PLY_MAX_ITEMSLOT = 30, PLY_MULTI_DUNGEON_PROGRESS,
    PLY_OPTION_ENTRUST, PLY_PDUNGEON_LEFT_COUNT, PLY_POSITIONID, PLY_PUBLICOFFICE = 21043, PLY_REQ_PVP = 21039, PLY_STIPEND_COUNT = 21032,
    PLY_TROOPS = 21024   // silver, fame, troops, country and guild id: the numbers the player data holds them under;
                         // the event's presents taken (21091) and left today (21090), the stipend received (21032):
                         // the vars the event HUD and the stipend button read; the public office (21043) and the
                         // free war joined (21039): the numbers the office window and the hall of fame read; the
                         // auto battle's runs to go (21173): the number its window's count label reads; the scenario
                         // nation in play (21044): the number the scenario map and its mode window read
}

public enum PlayerPlayerData
{
    // player vars (GetPlayerData reads only the player range): plain free numbers
    ATK_POWER = 21161, DEF_POWER, COMPE_COUNT, BESTSSS, BESTPVP_TARGETAID, COMMANDER_RANK, COMMANDER_COMP_POINT, VIP_FIRE = 21171
}

// Passed as plain longs, so constants rather than an enum.
public static class PDVAR
{
    public const long SCT_REPEAT_COUNT = 1, AUTO_ORDER = 2, PRO_ID = 3, MAIN_COMMANDER = 4, AVAIL_NATION = 21069,
        TIME_UNTIL_USE = 6, RATE = 7;
}

public enum PlayerField
{
    // BIT_VIP: the player's extra trade slots, the var the trade registration reads as 21167.
    BIT_AID = 1, BIT_CSTATE, BIT_VIP = 21167
}

public enum PlayerDataType
{
    // the lord's country (21069) and his city's province (21008): the numbers the world map reads them under
    // the planet level: a player-range number (PlayerDataRange.PlayerDR) used nowhere else, as the world city window reads it
    FIN_PC_COUNTRY = 21069, FIN_PC_HONOR = 2, FIN_PC_RECOMMAND_AID, ITEM_SLOTNUM, PDT_PLANET_LEVEL = 21215, PDT_WP_POSITION = 21008
}

public enum PLAYERDATA
{
    PC_PROPERTY_71 = 2, PC_PROPERTY_72, PC_PROPERTY_73, PC_PROPERTY_74, PC_GUILD_ID = 21017   // the guild id as player data holds it
}

public enum PlayerInfoTypes
{
    // AUTO_BATTLE: the auto battle's runs to go (21173), above zero while it runs, as closing a window reads it
    AID = 1, AUTO_BATTLE = 21173, CQEST_ID = 3, IS_CX_CHINA, SCENARIO_LEVEL
}

// Read with GetPlayerData, so in the player range: the exp is the fame the castle grades require
// (21022); the others are free numbers of that range.
public enum PlayerInfoData_2_1
{
    EXP = 21022, GRADE_OF_CASTLE = 21009, MAX_TRAINING_COUNT = 21010, MILITARY_ORDER = 21011
}

public enum PlayerNormalDataType
{
    PNDT_City_Floor = 1, PNDT_City_Pro_ID, PNDT_Grain_ProDex
}

public enum PlayerInfoDataType
{
    PIDT_CHANNELLING_COUNT = 1, PIDT_USE_BATTLEPOINT, PIDT_USE_CHAOSGATE
}

public enum PlayerObjecProperty
{
    FoodStorage = 21027     // the player's food, as the player data holds it (InfoEnum.USER_PC_FOOD)
}

public enum PlayerValueMapID
{
    DUMMY = 1
}

// Indexes of player infos and tables: 0 is the own player, as in GetPlayerInfo(0).
public enum PlayerIndexType
{
    PLAYER_1 = 0
}

public enum PlayerInforType
{
    MyNationInfo = 0
}

public enum PlayerDataTableIndex
{
    Player = 0
}

public static class PlayerDataConst
{
    public enum USER
    {
        AID = 0
    }

    public enum USERTYPE
    {
        USERTYPE_HAMATA = 1
    }
}

public static class PlayerInfo
{
    public enum KEY
    {
        IRON = 1, VALUABLE_MINING_NUM1, VALUABLE_MINING_NUM2, VALUABLE_MINING_NUM3, VALUABLE_MINING_NUM4,
        VALUABLE_DCP_NUM1, VALUABLE_DCP_NUM2, VALUABLE_DCP_NUM3, VALUABLE_DCP_NUM4,
        VALUABLE_MNF_NUM1, VALUABLE_MNF_NUM2, VALUABLE_MNF_NUM3, VALUABLE_MNF_NUM4
    }
}

public enum OBEYPROPERTY_TYPE
{
    OPT_COMMANDER_ID = 1, OPT_COMMANDER_MID, OPT_COMMANDER_LEVEL_CURRENT, OPT_COMMANDER_MASTERYCOUNT,
    OPT_COMMANDER_RVIVAL, OPT_COMMANDER_RVIVAL_COUNT
}

// Keys of the player's data (PlayerInfoManager.GetPlayerData and the like), in the range of the store read
// (PlayerInfoManager.IsVarRange): the number the code reads the same data under (the shops' currencies
// StoreItemsInven gives, 21004 item slots, 21008 the city's province, 21037/21076 the formation positions,
// 21075 the representative commander, 21088/21089 the halidom, 21168/21208 defence and attack power, ...), else a
// free number of that range. CSObserverProcess registers PLAYER's, so they stay distinct.
public enum PLAYER
{
    PLY_HID = 21088, PLY_SILVER = 21021, PLY_GOLD = 21020, PLY_SILVER_CHK = 21038, PLY_VIRTUE = 21035, PLY_KEEPSAKE = 21052, PLY_COMPETE_MONEY = 21100, PLY_EVENT_MILEAGE = 21218,
    PLY_EVENT_CASH_POINT = 21209, PLY_CURPROVINCEID = 21008, PLY_LAST_PLAY_SCENARIO_NATIONID = 21044, PLY_ORDER = 21011, PLY_ARENAATTACKPOWER = 21168,
    PLY_ATTACK_POWER = 21208, PLY_AUTOBAT_LEFTTURN = 21173, PLY_BATTLESTATE = 21040, PLY_COMPE_CONWIN = 21045, PLY_CONWAR = 21078, PLY_COUNTRY = 21069, PLY_CWAR_STATE = 21077,
    PLY_DISPOSVAL = 21076, PLY_DROPED_HID = 21089, PLY_DUNGEON_LEFT_COUNT = 21093, PLY_EVENT_ACC_PRESENT = 21091, PLY_EVENT_LEFT_PRESENT = 21090,
    PLY_EVENT_SERVERPVP_WAIT = 21049, PLY_EXPAND_TRADESLOT = 21167, PLY_FAME = 21022, PLY_GUILDID = 21017, PLY_MAX_ITEMSLOT = 21004, PLY_MULTI_DUNGEON_PROGRESS = 21051,
    PLY_OPTION_ENTRUST = 21046, PLY_PDUNGEON_LEFT_COUNT = 21170, PLY_POSITIONID = 21037, PLY_PUBLICOFFICE = 21043, PLY_REQ_PVP = 21039, PLY_STIPEND_COUNT = 21032,
    PLY_TROOPS = 21024   // silver, fame, troops, country and guild id: the numbers the player data holds them under;
                         // the event's presents taken (21091) and left today (21090), the stipend received (21032):
                         // the vars the event HUD and the stipend button read; the public office (21043) and the
                         // free war joined (21039): the numbers the office window and the hall of fame read; the
                         // auto battle's runs to go (21173): the number its window's count label reads; the scenario
                         // nation in play (21044): the number the scenario map and its mode window read
}

public enum PlayerPlayerData
{
    // player vars (GetPlayerData reads only the player range): attack 21208 and defence 21168 power; the others free numbers
    ATK_POWER = 21208, DEF_POWER = 21168, COMPE_COUNT = 21163, BESTSSS, BESTPVP_TARGETAID, COMMANDER_RANK, COMMANDER_COMP_POINT = 21054, VIP_FIRE = 21171
}

// Passed as plain longs, so constants rather than an enum. SCT_REPEAT_COUNT is a troop position's runs left
// (22203); RATE and TIME_UNTIL_USE a farm record's, apart from 20303 (its holder) in the resource range.
public static class PDVAR
{
    public const long SCT_REPEAT_COUNT = 22203, AUTO_ORDER = 21018, PRO_ID = 21008, MAIN_COMMANDER = 21075, AVAIL_NATION = 21069,
        TIME_UNTIL_USE = 20304, RATE = 20305;
}

public enum PlayerField
{
    // BIT_VIP: the player's extra trade slots, the var the trade registration reads as 21167.
    BIT_AID = 1, BIT_CSTATE = 21055, BIT_VIP = 21167
}

public enum PlayerDataType
{
    // the lord's country (21069) and his city's province (21008): the numbers the world map reads them under
    // the planet level: a player-range number (PlayerDataRange.PlayerDR) used nowhere else, as the world city window reads it
    FIN_PC_COUNTRY = 21069, FIN_PC_HONOR = 2, FIN_PC_RECOMMAND_AID = 21056, ITEM_SLOTNUM = 21004, PDT_PLANET_LEVEL = 21215, PDT_WP_POSITION = 21008
}

public enum PLAYERDATA
{
    PC_PROPERTY_71 = 21021, PC_PROPERTY_72 = 21027, PC_PROPERTY_73 = 21026, PC_PROPERTY_74 = 21058, PC_GUILD_ID = 21017   // the guild id as player data holds it
}

public enum PlayerInfoTypes
{
    // AUTO_BATTLE: the auto battle's runs to go (21173), above zero while it runs, as closing a window reads it
    AID = 21059, AUTO_BATTLE = 21173, CQEST_ID = 21060, IS_CX_CHINA, SCENARIO_LEVEL = 21064
}

// Read with GetPlayerData, so in the player range: the exp is the fame the castle grades require
// (21022); the others are free numbers of that range.
public enum PlayerInfoData_2_1
{
    EXP = 21022, GRADE_OF_CASTLE = 21009, MAX_TRAINING_COUNT = 21010, MILITARY_ORDER = 21011
}

public enum PlayerNormalDataType
{
    PNDT_City_Floor = 21013, PNDT_City_Pro_ID = 21008, PNDT_Grain_ProDex = 21015
}

public enum PlayerInfoDataType
{
    PIDT_CHANNELLING_COUNT = 21183, PIDT_USE_BATTLEPOINT, PIDT_USE_CHAOSGATE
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
        IRON = 21026, VALUABLE_MINING_NUM1 = 21065, VALUABLE_MINING_NUM2, VALUABLE_MINING_NUM3, VALUABLE_MINING_NUM4,
        VALUABLE_DCP_NUM1 = 21070, VALUABLE_DCP_NUM2, VALUABLE_DCP_NUM3 = 21079, VALUABLE_DCP_NUM4 = 21085,
        VALUABLE_MNF_NUM1, VALUABLE_MNF_NUM2, VALUABLE_MNF_NUM3 = 21092, VALUABLE_MNF_NUM4 = 21102
    }
}

public enum OBEYPROPERTY_TYPE
{
    OPT_COMMANDER_ID = 22102, OPT_COMMANDER_MID, OPT_COMMANDER_LEVEL_CURRENT = 22173, OPT_COMMANDER_MASTERYCOUNT,
    OPT_COMMANDER_RVIVAL = 22130, OPT_COMMANDER_RVIVAL_COUNT = 22184
}

// Player data keys: a building's level 22503 (UserBuilding); fame 21022, silver 21021, iron 21026, food 21027, troops 21024
// and country 21069, the keys the building, resource and country windows read; the others where the code reads the
// same data (item slots 21004, training slots 21007, the origin commander 21075, the country war's 21077/21078 and
// state 20013, a commander's troop type resets 22126), else free numbers of the range of the store read (player,
// commander, reputation 21601-21650).
public static class InfoEnum
{
    public const long BFT_CUR_LV = 22503;
    public const long CBE_PC_MAX_ORDER = 21016; // read with GetPlayerData: a free number of the player range
    public const long CW_ON_OFF = 20013;
    public const long ETC_PC_SKIN_COMMANDER = 22109;
    public const long FIN_PC_MAX_ORDER = 21012; // as CBE_PC_MAX_ORDER
    public const long FIN_PC_MONEY_SILV = 21021;
    public const long GB_PC_MONEY_S = 21103;
    public const long HSM_PC_BUILDING3 = 22504;   // read with GetPlayerData(131, ..): a free number of the building range
    public const long HSM_PC_MATCHING_STATE = 21078;  // read with GetPlayerData: free numbers of the player range
    public const long HSM_PC_READY_STATE = 21077;
    public const long HSM_REPU_ON_OFF = 21602;
    public const long PC_CMD_MOS_RESET_SLOT = 22126;
    public const long PC_CMD_MOSTYPE = 22110;
    public const long USER_PC_ATTACK_FIRSTPOS = 21037;   // the attack formation's position, as the troops window reads it
    public const long USER_PC_AUTO_PLAY_FLAG = 21104;
    public const long USER_PC_CMD_TAVERN_CULTURE_POINT = 21105;
    public const long USER_PC_COUNTRY = 21069;
    public const long USER_PC_DEFENSE_FIRSTPOS = 21076;  // the defence formation's position, as the troops window reads it
    public const long USER_PC_FAME = 21022;
    public const long USER_PC_FOOD = 21027;
    public const long USER_PC_GM = 21106;
    public const long USER_PC_INVITE_ACTIVE = 21108;
    public const long USER_PC_IRON = 21026;
    public const long USER_PC_KING_FAME = 21208;
    public const long USER_PC_LEADER_COMMANDER = 21109;
    public const long USER_PC_LOCATEDCITY_LEVEL = 21180;   // read with GetPlayerData: a free number of the player range
    public const long USER_PC_LOGIN_CMDID = 21075;
    public const long USER_PC_SILVER = 21021;
    public const long USER_PC_SUB_BASIC_EXP_UP = 21151;
    public const long USER_PC_TRAINING_SLOT = 21007;
    public const long USER_PC_TROOP = 21024;
    public const long FIN_PC_ITEM_MAX = 21004;
}

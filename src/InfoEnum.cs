// Player data keys: a building's level 22503 (UserBuilding); fame 21022, silver 21021, iron 21026, food 21027, troops 21024
// and country 21069, the keys the building, resource and country windows read. The others are plain distinct values.
public static class InfoEnum
{
    public const long BFT_CUR_LV = 22503;
    public const long CBE_PC_MAX_ORDER = 21016; // read with GetPlayerData: a free number of the player range
    public const long CW_ON_OFF = 3;
    public const long ETC_PC_SKIN_COMMANDER = 4;
    public const long FIN_PC_MAX_ORDER = 21012; // as CBE_PC_MAX_ORDER
    public const long FIN_PC_MONEY_SILV = 6;
    public const long GB_PC_MONEY_S = 7;
    public const long HSM_PC_BUILDING3 = 22504;   // read with GetPlayerData(131, ..): a free number of the building range
    public const long HSM_PC_MATCHING_STATE = 21061;  // read with GetPlayerData: free numbers of the player range
    public const long HSM_PC_READY_STATE = 21062;
    public const long HSM_REPU_ON_OFF = 11;
    public const long PC_CMD_MOS_RESET_SLOT = 12;
    public const long PC_CMD_MOSTYPE = 13;
    public const long USER_PC_ATTACK_FIRSTPOS = 21037;   // the attack formation's position, as the troops window reads it
    public const long USER_PC_AUTO_PLAY_FLAG = 15;
    public const long USER_PC_CMD_TAVERN_CULTURE_POINT = 16;
    public const long USER_PC_COUNTRY = 21069;
    public const long USER_PC_DEFENSE_FIRSTPOS = 21076;  // the defence formation's position, as the troops window reads it
    public const long USER_PC_FAME = 21022;
    public const long USER_PC_FOOD = 21027;
    public const long USER_PC_GM = 21;
    public const long USER_PC_INVITE_ACTIVE = 22;
    public const long USER_PC_IRON = 21026;
    public const long USER_PC_KING_FAME = 24;
    public const long USER_PC_LEADER_COMMANDER = 25;
    public const long USER_PC_LOCATEDCITY_LEVEL = 21180;   // read with GetPlayerData: a free number of the player range
    public const long USER_PC_LOGIN_CMDID = 27;
    public const long USER_PC_SILVER = 21021;
    public const long USER_PC_SUB_BASIC_EXP_UP = 29;
    public const long USER_PC_TRAINING_SLOT = 30;
    public const long USER_PC_TROOP = 21024;
    public const long FIN_PC_ITEM_MAX = 32;
}

// Variable IDs: the keys under which players, commanders, troops, assets and requests keep their
// values (GetData, GetVarValue, GetPlayerData, SendVarOne). A key of a data store is in that store's range
// (PlayerInfoManager.IsVarRange; the guild's 24101-24150, its members' 24151-24200, a dungeon troop object's
// 23651-23700), at the number the other readers show for the same data (item ID 22303 and index 22304, commander MOS 22119
// and skill slots 22120..22125, a position's formation 22403, ...) or else a free one; the troop position keys
// stay plain (22201-22206 are all taken), as do binary 85's record fields (WorldAssetProperty), the
// client-only var (100000 and up, PlayerInfoManager); ECL_Data_Value_1..3 are the request slots 17..19
// that the other requests send as literals. VarName and the classes at the end are also read as plain
// long keys, so they hold constants.
public static class VarName
{
    public const long LoginState = 21200, ITEM_INDEX = 22304, ITEM_MYTH_ITEM_INDEX = 22303, ECL_Data_Value_1 = 17,
        ECL_Data_Value_2 = 18, ECL_Data_Value_3 = 19, PLYR_COMMANDER_EXP = 22142, PLYR_COMMANDER_JEWELSLOTCOUNT = 22143,
        PLYR_COMMANDER_WEAPON_ID = 22102, DR_Player_CurrentTacticsDefault = 21201, DR_Commander_Exp_CumIncreased = 100000,
        DR_Commander_FORC = 22144, DR_Commander_Gen = 22105, DR_Commander_MELE_ATK = 22145, DR_Commander_MOS_ID = 22119,
        DR_Commander_TACT = 22146, DR_Commander_PartSkill_for_Set_ID = 22147, DR_Commander_PartSkill_for_Set_ExpD = 22148,
        DR_Commander_Skill_ID_For_Pos0 = 22120, DR_Commander_Skill_ID_For_Pos1 = 22121,
        DR_Commander_Skill_ID_For_Pos2 = 22122, DR_Commander_Skill_ID_For_Pos3 = 22123,
        DR_Commander_Skill_ID_For_Pos4 = 22124, DR_Commander_Skill_ID_For_Pos5 = 22125, DR_TroopsPos_ClearType = 25,
        DR_TroopsPos_Kind = 26, DR_TroopsPos_MOSorMMT = 27, DR_UserQuestCom_Count = 22853, DR_UserQuestIng_ENDTime = 22802;
}

public enum VarID
{
    PC_UNIQUNUMBER = 22102, PC_MIXCOMMANDER = 2, PC_POS_FINNO = 22403, PC_POS_FIN_CMD_UNIQID = 4, PC_DISPOSITION_CUR_INDEX = 21198,
    PLAYER_COMMANDTROOPERS, UC_COMMANDERID = 22604, CMD_ACCU_LEVEL = 22140, CMD_CURRENT_RECOMMAND_LEVEL = 20425, CMD_LEVEL_FT = 22157
}

public enum UsedVarName { GoldCntRes = 1, SilverCntRes, AddAtkRightCntRes, GmChatBlockedReq, GmChatFreeReq }

public enum VarEnumPacket
{
    VAR_LIST_GUILDPAGE = 1, VAR_LIST_GUILD_ID, VAR_LIST_INVITE_MASTER_ID, VAR_LIST_JOIN_TYPE, VAR_LIST_MEMBER_AID,
    VAR_LIST_TARGET_AID, VAR_LIST_REQ_GUILD_DUTYID, VAR_LIST_ROLECODE, VAR_LIST_SEND_TYPE, VAR_LIST_TARGET_FLAG_ID,
    VAR_LIST_DONAT_SILVER, VAR_LIST_FIN_GCBRID, VAR_LIST_REQ_FROM_GCB_LV, VAR_LIST_GAW_ACTION_TYPE, VAR_LIST_GAW_ROB_BLDGTYPE
}

public enum VarDefineType { VT_RANK_UPDATE_INDEX = 1 }
public enum UserVariableType { FIN_LEVEL = 21028, PUVT_MIX_SERCH_HALIDOM_SET = 2 }
public enum UserPropAID { uPA_Power = 21186, uPA_JoinApplicants }
public enum ShopVarName_Int { SHOPINT_COMPENSATION_MAX = 21177, SHOPINT_COMPENSATION_TOTAL = 21181 }
public enum StrKey_Int { STRKEY_INT_COMBINEDDUN_CREATEROOM = 1 }
public enum SelectedBattleInfoVar { BATTLE_ATTACK = 23159, BATTLE_ACCURATE = 23161, BATTLE_CMD_POINT = 22156 }
public enum TROOPSPOSITION_FIELD { TPOS_FD_USE_CNT = 22204 }   // a troop position's battles fought (22204, as the troops' lists read it)
public enum TROOPSPOSVAR { ACTIVATION_USER = 1 }
public enum UNIT { UNI_ID = 1 }
public enum VAR_GLOBAL_SAVED_SLOT { STRENGTHENING_TUTORIAL_PRETROOPSID = 23017 }
public enum VIP_TYPE { VT_EXTRA_TRADECOUNT = 1 }
public enum WorldAssetProperty
{
    WAP_AssetType = 1, WAP_DegUpdTime, WAP_OwnerAID, WAP_LocationInLayer, WAP_AssetAID, WAP_LastProtectEndTime, WAP_PositionInMap
}
// Apart from WorldAssetProperty's: one local resource table holds both, told apart by WCAP_DegUpdTime.
public enum WorldCityAssetProperty { WCAP_DegUpdTime = 8, WCAP_OwnerAID, WCAP_LocationInLayer, WCAP_AssetAID }

// Read without a cast as long keys. The population and its most (the levy's HUD label reads them with
// GetPlayerData): player-range numbers (PlayerDataRange.PlayerDR) used nowhere else.
public static class UserInfoType
{
    public const long USER_SN = 21188, CIVIL_POPULATION = 21002, MAX_CIVIL_POPULATION = 21003, RB_LEVEL_INFO_COUNT = 21189,
        PVP_COOLTIME_DATE = 21190, ASC_TROOPSPOS_NAT = 22206;   // a troop position's nation (22203 holds its battles left)
}
public static class _PLAYER { public const long AID_N = 21059, GUILD_CHAOS_BUFF_CMD_COUNT = 21212, GUILD_AGIT_BUFF_USE_COUNT = 21213; }   // the counts: player data (PlayerDataRange.PlayerDR), as 5599 reads them
// A dungeon troop object's variables.
public static class UserData
{
    public const long TROOPOBJ_GENERAL_AID = 23668, TROOPOBJ_BLDG_LEVEL = 2, TROOPOBJ_BATTLESTATE = 23660, TROOPOBJ_UI_STATE = 23669;   // the battle state: the troop object's state (23660), as the map reads it
}

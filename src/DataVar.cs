public static class DataVar
{
    // Player var IDs: Level is 21028 (PLAYEROBJ_LEV_21028); the code shows no other number, so the
    // rest are plain, distinct values in the player range (21001-21220) that nothing else uses; eD.PlayerVar
    // names the same vars, the world's (GlobalInfoEn) are in the global range (free war's state 20016).
    public enum ePlayerVar
    {
        Art_cmd_uid = 21110,
        AutoBatlle_msg,
        AutoBattle_DeleteMode,
        AutoBattle_dun_uid,
        Autobattle_ex_accel,
        AutoBattle_statistics,
        BossRaidStep,
        CharacterRotation,
        CheckNationPrestige_Tax,
        CK_9120,
        Class,
        CountryFlag,
        Favor_CMD_Count,
        Favor_CMD_UID,
        FormationPoint,
        Freewar_cmd_uid,
        Gender,
        GID,
        GlagponBetting_count,
        Guild_Doante_Pos,
        GuildNotice,
        Level = 21028,
        Level_Up_Complete = 21132,
        Level_Up_N_Tutorial,
        Mileage_Current_Month,
        NationID,
        NationPrestige,
        NewMail,
        OpenFormationCount,
        OptPersent,
        OptPointPercent,
        OptPointPercent_stipend,
        PresetFormationCount,
        PrivateTradeTransfromCount,
        PublishingSuggestionCount,
        PVPMatching,
        Race,
        SessionIndex,
        SuccessionSoulUpgrade,
        WantedList_IsHere,
        World_Boss_State,
    }
    public static class eD
    {
        public enum PlayerVar
        {
            CharacterRotationSynchTime = 21210,
            CheckNationPrestige_Tax = 21118,
            Class = 21120,
            Level_Up_N_Tutorial = 21133,
            MailBox = 21216,
            Mileage_Current_Month = 21134,
            Race = 21146,
        }
        public enum CmdNormalVar
        {
            CMD_ORIGIN_CMDID = 22103, // the origin commander var the other callers read
            CMD_OWNER_AID = 22104,   // a commander's owner, beside its unique ID 22102 and origin 22103
        }
    }
    public enum GlobalInfoEn
    {
        App_Title = 20419,
        Freewar_State = 20016,
    }
    public enum ePlayerCommonVar
    {
        PAID,
    }
}

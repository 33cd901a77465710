public static class DataVar
{
    public enum ePlayerVar
    {
        Art_cmd_uid,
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
        Level,
        Level_Up_Complete,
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
            CharacterRotationSynchTime,
            CheckNationPrestige_Tax,
            Class,
            Level_Up_N_Tutorial,
            MailBox,
            Mileage_Current_Month,
            Race,
        }
        public enum CmdNormalVar
        {
            CMD_ORIGIN_CMDID = 22103, // the origin commander var the other callers read
            CMD_OWNER_AID = 1,
        }
    }
    public enum GlobalInfoEn
    {
        App_Title,
        Freewar_State,
    }
    public enum ePlayerCommonVar
    {
        PAID,
    }
}

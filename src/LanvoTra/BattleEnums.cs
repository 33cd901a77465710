namespace LanvoTra
{
    /// <summary>Battle result the server sends (var Var_7); its numbers are not shown by the code.</summary>
    public enum BattleWinType
    {
        TIMEOVER_PERFECTWIN,
        TIMEOVER_LOSECURING,
        TIMEOVER_LOSE,
        PERFECTWIN,
        WIN,
        LOSECURING,
        HERO_PERFECTWIN,
        HERO_WIN,
        EVENTSCENARIO_PERFECTWIN,
        EVENTSCENARIO_WIN,
        MATCH_PERFECTWIN,
        MATCH_WIN,
        Lose,
        Worst,
        WorstLose,
        Win = WIN,
    }

    /// <summary>Kind of battle (battle var 23018); numbers not shown by the code, 0 left unnamed.</summary>
    public enum BattleDetailType
    {
        BATTLE_DETAIL_TC_INVADE = 1,
        BDT_AWar,
        BDT_CheckQuestBefore,
        BDT_QuestSecond,
        BDT_RaidStart,
        CWAR,
        CWAR_AUTO,
        DEFENDANTTEMP,
        EXPLORER_CAVE,
        FREE_INV,
        GUILDACTSOLOMAC_NORMAL,
        GWAR,
        LEVEL_VICTORY,
        SEASON,
        SUBJUGATION,
        UPRISING,
        BDT_Gwar = GWAR, // the countdown label reads the guild war under this spelling
    }

    /// <summary>Account grade a chat line carries; every "normal" name is the general grade (0).</summary>
    public enum AccountUserGrade
    {
        AC_GENERAL = 0,
        GRADE_NORMAL = AC_GENERAL,
        Normal = AC_GENERAL,
        USERGRADE_NORMAL = AC_GENERAL,
        AC_GM = 1,
    }

    /// <summary>Fixed game numbers. The code shows none of them; these are plain values.</summary>
    public enum CostancValue
    {
        ENTER_NEED_GCHARGE_PER_REMAIN = 10,
        MAX_ITEM_TRANSCEND_LEVEL = 15,
        ADD_JEWEL_ORDER_COST = 100,
        PLUS_ADD_JEWEL_ORDER_COST = 50,
        ORIGIN_JEWEL_ORDER = 3,
        PLUS_JEWEL_ORDER_PER_LEVEL = 1,
    }

    public static class CODES
    {
        /// <summary>Support slot positions: CSBattleSupportor.GetCMD reads slots 10 to 15.</summary>
        public enum POSITION_CODES
        {
            POSITION01 = 10,
            POSITION02 = 11,
            POSITION03 = 12,
            POSITION05 = 14,
        }
    }

    /// <summary>Player condition (player var 21044); numbers not shown by the code.</summary>
    public enum cfg_ConditionState
    {
        CS_FORCEDEXIT = 1,
        CS_CWARDIE,
    }

    public static class BattleQuest
    {
        /// <summary>Guide quest IDs; equipping completes quest 13010 (GUIManager.SupporterRecommendAndAgitButtons), taken here as the equip quest.</summary>
        public static class ManToManQuestID
        {
            public const long InstallCommanderEquipment = 13010;
        }
    }

    public static class BuyCost
    {
        /// <summary>Currency of a shop price; the number is not shown by the code.</summary>
        public enum KIND
        {
            GK_GOLD = 1,
        }
    }
}

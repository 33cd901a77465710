namespace LanvoTra.PlayerData
{
    // Data keys of a commander (its var IDs, read with GetData/GetVarValue, also as
    // PlayerData.CommanderData.X). Where another
    // caller reads the same var by number (e.g. 22106 strValue, 22157 cmd_id) that number is
    // used; keys that no caller shows by number get a plain unused value, marked "plain".

    public enum CMDData
    {
        CMD_ID = 22157,
        MASTER_CMD_T_ID = 22103,
        CMD_GRADE = 22157,
        CMD_STRENGTH_LV = 22173,
        CMD_AWAKENESS = 22184,
    }

    public enum CMD_AWAKENESS
    {
        AWAKENESS = 1,
    }

    public static class CommanderData
    {
        public const long LEVEL = 22105;
        public const long PLUS_POINT = 22173;
        public const long MOS_ID = 22119;
        public const long constIatnEmployedCommanderSkillUpRemain = 22116;
        public const long constIatnEmployedCommanderPassiveSkillSlot = 22120;
        public const long STRREF_NAME = 22103;   // the table ID, whose name GetCommanderName gives
        public const long MSTAR_STATE = 22187; // plain
        public const long SkillSet_init = 22120; // the passive skill, as the skill book windows read it

        public static class CommanderVariable
        {
            public const long iID = 22157;
        }
    }

    public static class CommanderUnitData
    {
        public enum CommanderDataKey
        {
            CGCD_ACTIVE_SKILL_SLOT = 22121,
            CGCD_COMMANDER_RANK = 22115, // plain
        }
    }

    /// <summary>State of the nation war for this player, from CW_ON_OFF and the ready/matching vars.</summary>
    public enum CWaringState
    {
        CWaringState_None,
        CWaringState_Default,
        CWaringState_Idle,
        CWaringState_Readying,
        CWaringState_Matching,
    }

    // Var IDs of nation-war user records (the point 20605, as the war windows read it; the others free numbers of
    // 20601-20650) and of country records (free numbers of 20451-20500, beside the first commit's 20457 and 20458).
    public enum CWarUserVar : ushort
    {
        CWAR_INFO_COUNTRY_ID = 20606,
        CWAR_INFO_TOTAL_MONTH_POINT = 20605,
    }

    public enum CountryVar : ushort
    {
        COUNTRY_MAX_RANK = 20452,
        COUNTRY_CAN_SELECT,
    }
}

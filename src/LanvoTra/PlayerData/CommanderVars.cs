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
        CMD_GRADE = 22185, // plain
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
        public const long STRREF_NAME = 22186; // plain
        public const long MSTAR_STATE = 22187; // plain
        public const long SkillSet_init = 22189; // plain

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
            CGCD_COMMANDER_RANK = 22190, // plain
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

    // Var IDs of nation-war user and country records; the code shows no numbers (plain values).
    public enum CWarUserVar : ushort
    {
        CWAR_INFO_COUNTRY_ID = 1,
        CWAR_INFO_TOTAL_MONTH_POINT,
    }

    public enum CountryVar : ushort
    {
        COUNTRY_MAX_RANK = 1,
        COUNTRY_CAN_SELECT,
    }
}

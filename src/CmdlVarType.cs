/// <summary>
/// Data keys of a traded commander. They are the commander's own var IDs (the same numbers
/// CDefinition and LanvoTra.PlayerData.CommanderData use); "plain" marks a key no caller shows.
/// </summary>
public static class CmdlVarType
{
    public const long IL_CMD_LEVEL = 22105;
    public const long IL_CUR_STR = 22106;
    public const long IL_CUR_WIL = 22107;
    public const long IL_CUR_INT = 22108;
    public const long IL_CUR_TMOS_ID = 22119;
    public const long IL_MS_TASK_1 = 22120;
    public const long IL_CUR_TSK_1 = 22121;
    public const long IL_CUR_TSK_2 = 22122;
    public const long IL_CUR_TSK_3 = 22123;
    public const long IL_STASK_BS = 22124;
    public const long IL_CMD_SKILL_2 = 22125;
    public const long IL_REVIVE = 22184;
    public const long IL_GRADE = 22157;
    public const long IL_STB_PASSIVE = 22176;
    public const long IL_STB_PASSIVE_TIME = 22178;
}

/// <summary>
/// Data keys and codes of commanders, items and the account. Keys that other callers read by
/// number use that number (e.g. 22303 item ID, 22106 strength, 21005 max commander slots);
/// the ones no caller shows get a plain unused value, marked "plain".
/// </summary>
public static class CDefinition
{
    public enum ItemVar1
    {
        ITEM_ID = 22303,
        ITEM_UP_LEVEL = 22305,
        ITEM_TRANSCEND = 22313,
    }

    public enum ItemVar2
    {
        ITEM_COUNT = 22310,
    }

    public enum CommanderVar
    {
        CMD_STR = 22106,
        CMD_WIL = 22107,
        CMD_INT = 22108,
        CMD_PSKID = 22176,
        CENTAUR_INFO_CMD_MSTRY_GRD = 22173,
        PSK_EXPIRE = 22178,
        CMD_XT_LIMIT = 22183,
        CMD_EVOLUTION_KIND = 22184,
        CMD_UNIQUE_CHR = 22127, // plain
        CMD_LAST_DEF_MOS = 22128, // plain
    }

    public enum AccountVar
    {
        Max_Commander_Slot_Count = 21005,
    }

    /// <summary>Evolution kinds; every kind up to EVOLUTION_EVO uses the mastery icons.</summary>
    public enum EVOLUTION_TYPE
    {
        EVOLUTION_EVO = 1,
        EVOLUTION_TRANSCEND,
        EVOLUTION_SIX_STAR,
    }

    public enum Transcend
    {
        TRANSCEND_REVIVE = 1,
    }

    public enum UniqueCharacter
    {
        UNIQUE_RED = 1,
        UNIQUE_BLUE,
    }

    /// <summary>Nation IDs of the represented nations (plain values above the three countries).</summary>
    public enum NationList
    {
        NATION_GERMAN = 5,
        NATION_UK,
        NATION_USA,
    }

    public enum AE_Commander
    {
        CAE_DIV_SSAE = 4030, // plain: an AE buff row; Find_Buff_Div matches its group of ten
    }
}

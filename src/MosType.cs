// Class of a soldier type (Mos table, MOS_TYPE and CMD_TYPE_TMOS); PHYSICAL..HYBRID is a range.
// The code shows no numbers: plain values.
public enum MosType
{
    PHYSICAL = 1, MAGICAL, HYBRID
}

// Formation kinds of a soldier type. The code shows no numbers: plain, distinct values.
public enum Mos
{
    Fomation_AddDamageShort = 1, Fomation_AddDamageShort2, Fomation_AddDamageLong, Fomation_AddDamageLong2,
    Fomation_AADamage, Fomation_AADamage2, Fomation_AADamageLong, Fomation_AllDamage, Fomation_Healing,
    Fomation_Healing2, Fomation_Supprt, Fomation_Supprt2, Fomation_Supprt4, Fomation_Supprt5
}

// The ticket type of the troops' reset: its gold button passes 0 (its ticket button 1).
public enum MosSkillTicketType
{
    Gold = 0
}

// Player and global data keys read by the gold store: fame 21022, the others free numbers of their ranges.
public static class Mos5200100
{
    public enum KEY_CAST
    {
        FAME = 21022, KEY_GOLDSHOP_BUY_CNT = 21191
    }
}

public static class Mos98100
{
    public enum KEY_CAST
    {
        DONT_SHOW_GOLDSTORE_EVENT = 20424
    }
}

// Variables sent with the skill-ticket requests. The code shows no numbers: plain values.
public enum Key
{
    CommanderID = 1, SkillTicketType
}

// CSV table names; ToString() gives the table's name.
public enum MainTableName
{
    Commander, Commander2
}

// Data keys read straight as longs: the commander's grade 22157, free numbers of the commander range for the
// others it is read for; ITEM_GRADEUP_RET is the item's transcend step 22313 (1: no further step but the revive,
// as the 5366 transcend button reads it); the troop position key plain.
public static class MTA
{
    public static class INFO
    {
        public const long UNITINFO_GRADE = 22157, ITEM_GRADEUP_RET = 22313, NPOS_CMD = 3, CMDMSTR_RET_ARG1 = 22137,
            CMD_MASTERY_DMG_B_POW_GRADE = 22138, CMD_UNIT_KIND = 22139;
    }
}

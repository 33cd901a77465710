namespace BTLBuff
{
    /// <summary>
    /// Columns of the AE_Commander table. Each value is its EnumList number minus 1007 (see
    /// CSVDataParser.Init_DicEnumAEBuffField), so the fields before CAE_ACT stay below 32.
    /// </summary>
    public enum AE_Field
    {
        CAE_PATK = 0,
        CAE_PER_PATK = 1,
        CAE_CRI = 2,
        CAE_PDEF = 3,
        CAE_PER_PDEF = 4,
        CAE_CATK = 5,
        CAE_PDOD = 6,
        CAE_TDOD = 7,
        CAE_TATK = 8,
        CAE_PER_TATK = 9,
        CAE_TDEF = 10,
        CAE_PER_TDEF = 11,
        CAE_SPD = 12,
        CAE_CURE = 13,
        CAE_GRD = 14,
        CAE_PDMG_COR = 15,
        CAE_TDMG_COR = 16,
        CAE_HIT = 17,
        CAE_TBTL_ASPE = 18,
        CAE_REF_ASPE = 19,
        CAE_TBTL_LEN = 20,
        CAE_DROP_ITEM_PRO = 21,
        CAE_DROP_EXP_PRO = 22,
        CAE_PPASS = 28,
        CAE_TPASS = 29,
        CAE_CCRI = 30,
        CAE_CCATK = 31,
        CAE_ACT = 32,
        CAE_MAX_FORCE = 35,
        CAE_CPPASS = 36,
        CAE_CTPASS = 37,
        CAE_END = 38,
    }

    /// <summary>
    /// Buff display groups. Special buffs are drawn under key 11, which the icon code reads as
    /// ATTACK_LEVEL_UP_FOR_LEADER_TYPE and the background code as _SPECIAL.
    /// </summary>
    public enum BBuffinfoType
    {
        DEFAULT = 0,
        _PER_PATK,
        _PER_TATK,
        _PER_PDEF,
        _PER_TDEF,
        _SPD,
        _HIT,
        _CRI,
        _PDMG_COR,
        _TDMG_COR,
        _TACTICS,
        _SPECIAL = 11,
        ATTACK_LEVEL_UP_FOR_LEADER_TYPE = 11,
    }
}

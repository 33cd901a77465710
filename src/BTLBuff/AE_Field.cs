namespace BTLBuff
{
    /// <summary>
    /// Columns of the AE_Commander table. The buff code steps through every value from CAE_PATK to
    /// CAE_END and reads the column of that name, so the values run without gaps.
    /// </summary>
    public enum AE_Field
    {
        CAE_PATK,
        CAE_PER_PATK,
        CAE_CRI,
        CAE_PDEF,
        CAE_PER_PDEF,
        CAE_CATK,
        CAE_PDOD,
        CAE_TDOD,
        CAE_TATK,
        CAE_PER_TATK,
        CAE_TDEF,
        CAE_PER_TDEF,
        CAE_SPD,
        CAE_CURE,
        CAE_GRD,
        CAE_PDMG_COR,
        CAE_TDMG_COR,
        CAE_HIT,
        CAE_TBTL_ASPE,
        CAE_REF_ASPE,
        CAE_TBTL_LEN,
        CAE_DROP_ITEM_PRO,
        CAE_DROP_EXP_PRO,
        CAE_PPASS,
        CAE_TPASS,
        CAE_CCRI,
        CAE_CCATK,
        CAE_ACT,
        CAE_MAX_FORCE,
        CAE_CPPASS,
        CAE_CTPASS,
        CAE_END,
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

// Game constants and the enums of the ability-effect (AE) and buff tables. The AE IDs are the
// ones CSBuffBasicManager's comments give; numbers the code does not show are plain distinct values.
public static class SGDefine
{
    // "1라운드 끝나고 20초뒤에 2라운드가 시작" (GUIManager.EndOneRoundViewCountDown): seconds.
    public const int GW_EndOneRoundCountDown = 20;

    public enum EN_AE_ID
    {
        COMMANDER_SUPPORT_BUFF_ATTACKER = 4001, COMMANDER_SUPPORT_BUFF_ENDURANCE = 4011, COMMANDER_SUPPORT_BUFF_SITING = 4021,
        COMMANDER_SUPPORT_BUFF_LEADING = 4051, COMMANDER_SUPPORT_BUFF_COMAND_FULLBUFF = 4061,
        COMMANDER_SUPPORT_BUFF_COMAND_SPECIFICBATTLE = 4081
    }

    // Support buff kinds are compared with CSVDataParser.GetEnumAEFiled, so they carry its EnumList numbers.
    public enum EN_AE_KIND_BUFF
    {
        CAE_PATK = 1007, CAE_PPASS = 1035, CAE_PDEF = 1010, CAE_TDEF = 1017, CAE_PDMG_COR = 1022, CAE_TDMG_COR = 1023,
        CAE_TBTL_ASPE = 1025, CAE_ACT = 1039, CAE_HIT = 1024
    }

    // A buff's variables: its two effect IDs and their values.
    public enum EN_BUFF_REF_ATTR_TYPE { RBT_AE_ID1 = 1, RBT_AE_ID1_VALUE, RBT_AE_ID2, RBT_AE_ID2_VALUE }

    // Variable IDs of a reputation (the reputation shown, 21608) and of a battle force (its HP, 23658).
    public static class ECSREPUTATIONVAR { public const long ACC = 21608; }
    public static class ECSFORCESVAR { public const long CUR_HP = 23658; }
}

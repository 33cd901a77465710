// Plain values: the code shows no numbers.
public enum GaResolutionValueType
{
    GaResolutionValueType_Str,
    MATID_01,
    MATID_02,
    MATID_03,
    MATID_04,
    MATID_05,
    MATID_06,
    MTYPE_04,
    TARGETID,
    GaResolutionValueType_End,
}

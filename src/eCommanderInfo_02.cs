// A commander's evolution, 22184.
public enum eCommanderInfo_02
{
    CMD_AWAKE_NUM = 22184,
    CMD_REVIVAL_NUM = 22184,
}

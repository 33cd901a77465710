// Plain values: the code shows no numbers.
public enum eCommanderInfo_02
{
    CMD_AWAKE_NUM,
    CMD_REVIVAL_NUM,
}

// Plain values: the code shows no numbers.
public enum DataVarValueListType
{
    GameVer,
    ID,
    PlatformKey,
    PW,
}

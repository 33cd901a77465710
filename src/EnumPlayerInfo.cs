// A commander's soldiers now and at most (22117, 22118), as the battle gauges read them.
public static class EnumPlayerInfo
{
    public const long CUR_FORCE = 22117;
    public const long MAX_FORCE = 22118;
}

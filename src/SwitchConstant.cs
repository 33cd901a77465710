// The store filter value that means "no filter" (StoreTabViewController passes 500 for it).
public static class SwitchConstant { public const long DEFAULT = 500; }

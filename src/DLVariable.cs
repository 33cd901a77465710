// A user command's data keys: free numbers of its range (22601-22609); USER_COMMAND_ID is the head var its record arrives under.
public static class DLVariable
{
    public const long USER_COMMAND_ACTIVATION = 22603;
    public const long USER_COMMAND_ENABLE = 22607;
    public const long USER_COMMAND_ID = 22601;     // PLAYERVAR_TYPE.INT_CMDPOSVARSTARTID: the record's head, where it keeps its ID
    public const long USER_COMMAND_TID = 22602;
    public const long USER_NEW_COOLTIME = 22608;
}

// Plain values where the code shows no numbers; USER_COMMAND_ID is the head var a user command's record arrives under.
public static class DLVariable
{
    public const long USER_COMMAND_ACTIVATION = 0;
    public const long USER_COMMAND_ENABLE = 1;
    public const long USER_COMMAND_ID = 22601;     // PLAYERVAR_TYPE.INT_CMDPOSVARSTARTID: the record's head, where it keeps its ID
    public const long USER_COMMAND_TID = 3;
    public const long USER_NEW_COOLTIME = 4;
}

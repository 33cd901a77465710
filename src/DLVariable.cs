// Plain values: the code shows no numbers.
public static class DLVariable
{
    public const long USER_COMMAND_ACTIVATION = 0;
    public const long USER_COMMAND_ENABLE = 1;
    public const long USER_COMMAND_ID = 2;
    public const long USER_COMMAND_TID = 3;
    public const long USER_NEW_COOLTIME = 4;
}

// Plain values: the code shows no numbers.
public enum GWAR_APPLY_COMMAND
{
    ADMIN_WARJOIN,
    APPLY,
    CANCLE,
    GDMASTER_CLOSE,
    GDMASTER_JOIN,
}

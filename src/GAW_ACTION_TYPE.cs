// Plain values: the code shows no numbers.
public enum GAW_ACTION_TYPE
{
    CLIENT_ACTION_START_ROBED,
}

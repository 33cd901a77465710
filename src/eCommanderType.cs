// Plain values: the code shows no numbers.
public enum eCommanderType
{
    EDIT = 1,
    MY_COMMANDER = 0,
}

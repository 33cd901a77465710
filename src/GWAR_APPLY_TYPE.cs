// Plain values: the code shows no numbers.
public enum GWAR_APPLY_TYPE
{
    GWAR_APPLY_TYPE_CHANGE_ROLE,
}

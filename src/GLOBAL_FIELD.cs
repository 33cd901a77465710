// Plain values: the code shows no numbers.
public enum GLOBAL_FIELD
{
    BIT_BUY_PER,
    BIT_GWAR_EVT_END,
}

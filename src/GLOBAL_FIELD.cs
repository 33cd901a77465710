// World (global) data keys: free numbers of the global range (20001-20020, 20401-20435).
public enum GLOBAL_FIELD
{
    BIT_BUY_PER = 20420,
    BIT_GWAR_EVT_END,
}

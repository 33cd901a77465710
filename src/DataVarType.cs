// Plain values: the code shows no numbers.
public enum DataVarType
{
    DATA_PVP_ID,
}

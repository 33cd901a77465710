// Plain values: the code shows no numbers.
public enum FindVariableType
{
    FIN_COUNTRY_ADJUST,
    FIN_COUNTRY_CLEAR,
}

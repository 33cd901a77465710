// A nation cleared (nation var 22003) and a country's adjustment (a free number of the country range, 20451-20500).
public enum FindVariableType
{
    FIN_COUNTRY_ADJUST = 20454,
    FIN_COUNTRY_CLEAR = 22003,
}

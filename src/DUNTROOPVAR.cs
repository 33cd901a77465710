// Plain values: the code shows no numbers.
public enum DUNTROOPVAR
{
    ChiefAID,
}

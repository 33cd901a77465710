// Plain values: the code shows no numbers.
public enum EPLAYER_PROPERTY
{
    CASH,
    CASH_PAID,
}

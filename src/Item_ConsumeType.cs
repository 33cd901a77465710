// Plain values: the code shows no numbers.
public enum Item_ConsumeType
{
    IT_CON_BIT,
}

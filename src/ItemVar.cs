// Plain values: the code shows no numbers.
public enum ItemVar
{
    ActiveCount,
    Exceed,
    Level,
    Owner,
    Type,
}

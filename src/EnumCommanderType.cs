// Plain values: the code shows no numbers.
public enum EnumCommanderType
{
    God,
    Gold,
}

// Plain values: the code shows no numbers.
public enum FormationType
{
    DEFAULT,
    DEFENSE,
    OFFENSE,
}

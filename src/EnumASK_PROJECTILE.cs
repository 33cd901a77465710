// Plain values: the code shows no numbers.
public static class EnumASK_PROJECTILE
{
    public const long NO_PROJECTILE = 0;
}

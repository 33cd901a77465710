// Plain values: the code shows no numbers.
public static class iPacketType
{
    public const long ownSkill1View = 0;
    public const long ownSkill2View = 1;
    public const long troopsSkill1View = 2;
    public const long troopsSkill2View = 3;
    public const long troopsSkill3View = 4;
}

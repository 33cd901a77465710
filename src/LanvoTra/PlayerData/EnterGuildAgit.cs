namespace LanvoTra.PlayerData
{
    // Plain values: the code shows no numbers.
    public enum EnterGuildAgit
    {
        AUTH_MIN,
        AUTH_MAX,
    }
}

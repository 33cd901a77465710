/// <summary>Account IDs with a fixed meaning: NONE (0) is the local player (GetPlayerInfo(0)).</summary>
public static class AID
{
    public const long NONE = 0;
}

namespace CSProtocol
{
    /// <summary>Player data keys of the protocol; the code shows no number for Attackedtime (plain unused value).</summary>
    public enum PlayerData
    {
        Attackedtime = 21290,
    }
}

namespace RENNOTIA.Reservation
{
    /// <summary>Contents that can hold a reservation (one entry each).</summary>
    public enum ContentsEnum
    {
        CWar,
        FreeWar,
        GUILD_HellGate,
        MULTI_DUNGEON,
    }
}

namespace RENNOTIA.Reservation.ContentsEvent
{
    /// <summary>Result of IContentsInfo.Check: SUCCESS and FAIL keep the reservation, CANCEL removes it.</summary>
    public enum ContentsEnumResult
    {
        SUCCESS,
        FAIL,
        CANCEL,
    }
}

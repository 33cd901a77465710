using RENNOTIA.Reservation.ContentsEvent;
namespace RENNOTIA.Reservation
{
    /// <summary>
    /// One reserved content; Reservation.Check keeps or removes it by the result of Check.
    /// </summary>
    public interface IContentsInfo
    {
        ContentsEnumResult Check();
    }
}

namespace LanvoTra.PlayerData
{
    /// <summary>
    /// One dropped item of a dungeon result: its kind, table ID and amount, in packet order.
    /// </summary>
    public class DropItemData
    {
        public long type;
        public long tid;
        public long amount;
    }
}

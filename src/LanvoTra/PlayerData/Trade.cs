namespace LanvoTra.PlayerData
{
    /// <summary>
    /// A trade on the market: its own variables (trade ID, state, prices, times) and, in the
    /// subclass, the item or commander it sells. TradeManager makes the subclass by the trade type.
    /// </summary>
    public abstract class Trade : InventoryBase
    {
        // Variable IDs of a trade. Numbers not shown by the code; plain distinct values clear of
        // VAR_TRADE.VAR_TRADE_ID (1).
        public const long TRADE_OPTION = 2, TRADE_INIT_PRICE = 3, TRADE_REG_END_POINT_TIME = 4;

        public abstract TRADE_TYPE GetMyType();
    }

    public class TradeItem : Trade
    {
        public ItemComponent m_attatchedItem = new ItemComponent();

        public override TRADE_TYPE GetMyType() { return TRADE_TYPE.TRDTYPE_ITEM; }
    }

    public class TradeCommander : Trade
    {
        public Commander m_attatchedCommander = new Commander();

        public override TRADE_TYPE GetMyType() { return TRADE_TYPE.TRDTYPE_COMMANDER; }
    }
}

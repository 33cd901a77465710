namespace LanvoTra.PlayerData
{
    // Data keys of the player's items, avatars, trades and commanders as the GUI reads them
    // (GetData/GetVarValue). Item keys are the item vars 22303 (ID), 22304 (index), 22305 (enchant), 22310 (count),
    // the lock a free one of the item range (22315);
    // a commander's troop type 22119 and most soldiers 22118; the rest: plain, distinct values per enum.
    public enum HalidomData
    {
        COUNT = 1
    }

    public enum ItemTradeData
    {
        ITEM_ID = 22303, REINFORCE_ROOT = 22305
    }

    public enum TradeData
    {
        // The seller's AID: clear of the trade ID (VAR_TRADE.VAR_TRADE_ID, 1) the same trade holds.
        AID = 5, STATUS = 2, COST_CURRENT72
    }

    public enum VariableType
    {
        CUR_TMOS = 22119, FIN_TMOS = 22119, MAX_FORCE = 22118
    }

    public enum PlayerDataTypeWithIndex
    {
        ITEM_ID = 22303, ITEM_INDEX = 22304, ITEM_PILECOUNT = 22310, ITEM_ENCHANTING_LV = 22305, ITEM_LOCK = 22315
    }

    public static class Player
    {
        public enum DataKeyP
        {
            DATAKEY_P_SILVER = 21021    // the player's silver, as PLAYER.PLY_SILVER
        }
    }

    public static class Lottery
    {
        // Number of numbered result columns (LOTTERY_TYPE_1...) of the LotteryInfo table. Not
        // shown by the code: a plain value.
        public enum Setting
        {
            LOTTERY_RESULT_MAX = 10
        }
    }
}

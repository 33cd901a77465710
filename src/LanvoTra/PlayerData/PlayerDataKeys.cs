namespace LanvoTra.PlayerData
{
    // Data keys of the player's items, avatars, trades and commanders as the GUI reads them
    // (GetData/GetVarValue). The code shows no numbers: plain, distinct values per enum.
    public enum HalidomData
    {
        COUNT = 1
    }

    public enum ItemTradeData
    {
        ITEM_ID = 1, REINFORCE_ROOT
    }

    public enum TradeData
    {
        AID = 1, STATUS, COST_CURRENT72
    }

    public enum VariableType
    {
        CUR_TMOS = 1, FIN_TMOS, MAX_FORCE
    }

    public enum PlayerDataTypeWithIndex
    {
        ITEM_ID = 1, ITEM_INDEX, ITEM_PILECOUNT, ITEM_ENCHANTING_LV, ITEM_LOCK
    }

    public static class Player
    {
        public enum DataKeyP
        {
            DATAKEY_P_SILVER = 1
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

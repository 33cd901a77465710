// The trade market's enums. Item = 0 and Commander = 1 as GUIManager.Get5577_BOX_GoodsType
// gives them; the names the code uses for one goods type share its number. The other numbers
// are not shown by the code and are plain distinct values.
public enum TRADE_TYPE
{
    Item = 0, ITEM = 0, TRDTYPE_ITEM = 0, TRADE_EQUIP = 0,
    Commander = 1, COMMANDER = 1, CMD = 1, TRDTYPE_COMMANDER = 1, TRADE_CMD = 1
}

// A trade's state (its Trade.TRADE_OPTION variable).
public enum TRADE_OPTION { TRADE_WAIT, TRADE_TIME, TRADE_HOLD, TRADE_END, TRADE_CANCEL }

// Variable IDs: of a trade, of its commander and of its item (commander vars 22102/22103, item vars 22302/22303 as the packets fill them).
public enum VAR_TRADE { VAR_TRADE_ID = 1 }
public enum VAR_COMMANDER { VAR_COMMANDER_EID = 22102, VAR_COMMANDER_CMDID = 22103 }
public enum VAR_ItemComponent { VAR_ITEM_EID = 22302, VAR_ITEM_ITEMID = 22303 }

// Variable IDs of the trade requests (TradeManager sends them before the command).
public enum TRADE_REQ_REQ_DATA { DATA_PAGE = 1 }
public enum TRADE_ADD_REQ_DATA { DATA_TYPE = 1, DATA_ID, DATA_PRICE, DATA_EXPIRED }
public enum TRADE_BUY_REQ_DATA { DATA_TRADEID = 1 }
public enum TRADE_CANCEL_REQ_DATA { DATA_TRADEID = 1, DATA_EXPIRED }
public enum TRADE_GETMONEY_REQ_DATA { DATA_TRADEID = 1, DATA_USEITEM }
public enum TRADE_HOLD_REQ_DATA { TRADE_HOLD_TRADEID = 1, TRADE_HOLD_CHANGE_TYPE }

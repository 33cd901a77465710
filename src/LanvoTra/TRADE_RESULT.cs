namespace LanvoTra
{
    // A trade action's result code from the server. Numbers not shown by the code; plain values.
    public enum TRADE_RESULT { TR_SUCCESS_REGISTER_TRADE = 1, TR_SUCCESS_REGISTER_DIRECT, TR_SUCCESS_REQUEST_TRADE }
}

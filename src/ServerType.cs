// The server region (GlobalConfig reads it from the config as an int), the server's game mode
// (PCCOMMAND_GC_SERVERMODE_CHANGE carries it) and a server group's data type (GameServerData.tradeType).
// The code shows none of their numbers; these are plain distinct values.
public enum ServerType
{
    LOCAL, DALTANIA, DALTANIA_TEST, DALTANIA_MOBILE, DALTANIA_MOBILE_Test, SMART, SMART_3YA_S,
    DAUM, DAUM_TEST, DAUM_MOBILE, DAUM_MOBILE_Test, CHINA, JAPAN, JAPAN_TEST
}

public enum ServerMode { NORMAL, SPEED, FREEDOM, COMBAT, COMBAT_JP }

public enum ServerDataType { NORMAL, PK, AVENGERS, UNITYKR, UNITYJP }

// Battle data keys: the battle's troop position (23003), the others free numbers of the battle range (23001-23019).
public enum EscortBattleInitInfoVarPair_1
{
    AID = 23014,
    CID,
    MY_AID,
    TPOS_ID = 23003,
}

// Plain values: the code shows no numbers.
public enum EscortBattleInitInfoVarPair_1
{
    AID,
    CID,
    MY_AID,
    TPOS_ID,
}

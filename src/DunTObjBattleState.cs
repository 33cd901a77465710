// Plain values: the code shows no numbers.
public enum DunTObjBattleState
{
    DunTObjBattleState_Death,
    DunTObjBattleState_Dying,
    DunTObjBattleState_Normal,
    DunTObjBattleState_Repair,
    eBattle,
    eDuel,
}

// Plain values: the code shows no numbers.
public enum GWarDun_BattleState
{
    DunState_After,
    DunState_Before,
    DunState_Ing,
}

/// <summary>Which auto battle window opens (Open_5283_WIN_AutoBattle); plain values.</summary>
public enum AUTOBATTLE_TYPE
{
    NORMORAL_WORK,
    SPECIAE_WORK,
}

/// <summary>Auto battle method the observer reads; the number is not shown by the code.</summary>
public enum AutoBattleMethod
{
    AutoBattle_Normal_wifi = 1,
}

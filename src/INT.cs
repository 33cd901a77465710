// A commander's soldiers after the battle (22117) and before it (32117: 22117's previous value, kept by
// CSBattleObjectMgr.UpdateAllBO_OLDFORCE_List).
public enum INT
{
    BTL_RESULT_L = 32117,
    BTL_RESULT_R_AFT = 22117,
}

// A guild member's war apply state (data 24160: 0 none, 1 applied, 2 taking part); the other
// spellings read as those states share their values. The rest are plain values.
public enum GWAR_APPLY_STATE
{
    GWAR_APPLY_STATE_NONE = 0,
    GWAR_APPLY_STATE_SUBSCRIBE = 1,
    GWAR_APPLY_STATE_PARTICIPATE = 2,
    APPLY,
    NOT_APPLY,
    NOT_DECIDED,
    NOT_DECIDED_WAIT,
    GWAR_APPLY_TYPE_END,
    GAS_DONT_NOT = 0,
    Apply = 1, GAS_APPLY = 1, GWAR_APPLIED = 1,
    GAS_JOIN = 2, GWAR_REGIST = 2,
}

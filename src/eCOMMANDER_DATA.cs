// Plain values: the code shows no numbers.
public enum eCOMMANDER_DATA
{
    COMMANDER_CURRENT_ACTIVE1_SKILL_ID,
    COMMANDER_CURRENT_ACTIVE2_SKILL_ID,
    COMMANDER_LEVEL,
}

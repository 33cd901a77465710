// Commander data keys: the first two active skill slots (22121, 22122) and the level (22105).
public enum eCOMMANDER_DATA
{
    COMMANDER_CURRENT_ACTIVE1_SKILL_ID = 22121,
    COMMANDER_CURRENT_ACTIVE2_SKILL_ID,
    COMMANDER_LEVEL = 22105,
}

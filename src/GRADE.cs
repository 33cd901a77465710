// Ascending grades (MelbeTraExt compares with <=); item grades top out at 5.
public enum GRADE
{
    COMMON,
    RARE,
    NAMED,
    EPIC,
    LEGEND,
    MYTH,
    MIXGRADE,
}

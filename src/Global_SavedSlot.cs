// Plain values: the code shows no numbers.
public enum Global_SavedSlot
{
    SEASON_TYPE,
}

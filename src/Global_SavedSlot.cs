// The season, global var 20002.
public enum Global_SavedSlot
{
    SEASON_TYPE = 20002,
}

// Plain values: the code shows no numbers.
public enum DungeonViewUIType
{
    CONTROLOBJECT,
}

// Plain values: the code shows no numbers.
public enum DungeonViewUIState
{
    NONE,
    ATTACKOBJECT,
    DEFENSEOBJECT,
    ENEMYGUILDOBJECT,
    GUILDOBJECT,
    RAIDOBJECT,
}

// Plain values: the code shows no numbers.
public enum DefinedTable
{
    LOBBY,
}

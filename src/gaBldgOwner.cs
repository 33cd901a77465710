// Plain values: the code shows no numbers.
public enum gaBldgOwner
{
    GA_BLD_OWNER_DUNGEON,
    GA_BLD_OWNER_GENERAL,
}

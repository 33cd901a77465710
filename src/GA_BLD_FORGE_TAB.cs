// Plain values: the code shows no numbers.
public enum GA_BLD_FORGE_TAB
{
    GA_BLD_FORGE_DECOMPOSE,
}

// Plain values: the code shows no numbers.
public enum EBldType
{
    BLD_ENT_ROULETTE,
}

// Plain values: the code shows no numbers.
public enum GlobalVarKey
{
    GV_GAADDON_ROULETTE_GOLD_TYPE,
    GV_GAADDON_ROULETTE_SOUL_TYPE,
    GV_GAADDON_ROULETTE_YENDAN_TYPE,
}

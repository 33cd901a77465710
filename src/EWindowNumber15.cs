// Plain values: the code shows no numbers.
public enum EWindowNumber15
{
    WINDOW_NUMBER_GA_ADDON_ROULETTE,
}

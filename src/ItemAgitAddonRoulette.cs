// Plain values: the code shows no numbers.
public enum ItemAgitAddonRoulette
{
    ITEM_AGIT_ADDON_GOLD,
    ITEM_AGIT_ADDON_SOUL,
    ITEM_AGIT_ADDON_YEONDAN,
}

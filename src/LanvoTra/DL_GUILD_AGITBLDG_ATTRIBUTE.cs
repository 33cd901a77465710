namespace LanvoTra
{
    // A hideout building's data key: a free number of its range (24301-24350).
    public enum DL_GUILD_AGITBLDG_ATTRIBUTE
    {
        AGBLD_SLOTINFO = 24307,
    }
}

namespace LanvoTra
{
    // Plain values: the code shows no numbers.
    public enum DL_GUILD_AGITBLDG_ATTRIBUTE
    {
        AGBLD_SLOTINFO,
    }
}

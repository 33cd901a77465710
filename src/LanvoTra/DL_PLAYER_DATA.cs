namespace LanvoTra
{
    // Plain values: the code shows no numbers.
    public enum DL_PLAYER_DATA
    {
        Fame,
        Silver,
    }
}

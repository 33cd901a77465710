namespace LanvoTra
{
    // The player data keys of fame and silver (InfoEnum.USER_PC_FAME, USER_PC_SILVER).
    public enum DL_PLAYER_DATA
    {
        Fame = 21022,
        Silver = 21021,
    }
}

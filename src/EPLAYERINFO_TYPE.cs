// Player data keys (silver 21021; a free number of the player range) and a done quest's state (22852).
public enum EPLAYERINFO_TYPE
{
    BLD_INDEX_120 = 21155,
    QST_COM_EXE = 22852,
    RES_NORMAL_SILVER_0 = 21021,
}

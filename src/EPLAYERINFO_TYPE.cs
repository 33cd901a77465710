// Plain values: the code shows no numbers.
public enum EPLAYERINFO_TYPE
{
    BLD_INDEX_120,
    QST_COM_EXE,
    RES_NORMAL_SILVER_0,
}

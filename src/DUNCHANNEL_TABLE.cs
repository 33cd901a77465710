// Plain values: the code shows no numbers.
public enum DUNCHANNEL_TABLE
{
    COL_KEYVALUE,
    COL_NAME,
}

namespace LanvoTra
{
    // Plain values: the code shows no numbers.
    public enum ePACKET_COMMAND
    {
        C2S_CHANGE_CUSTOM_NAME,
    }
}

namespace BTLBuff
{
    // Kind code of a battle buff (cae_buff_divd). The code shows no numbers: plain values.
    public enum KindOfBuff
    {
        NORMAL = 1, TACICS, SPECIAL
    }
}

// Plain values: the code shows no numbers.
public enum GMProbabCtrl
{
    EXP_CMD,
    GAMBLE_ITEM,
    ITEM_DROP,
}

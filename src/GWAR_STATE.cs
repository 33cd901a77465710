// Plain values: the code shows no numbers.
public enum GWAR_STATE
{
    ONE_START_ING,
    ONE_START_READY,
    ONE_WAIT_ING,
    TWO_START_ING,
    TWO_START_READY,
    TWO_WAIT_ING,
}

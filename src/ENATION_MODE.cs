// Plain values: the code shows no numbers.
public enum ENATION_MODE
{
    ENATION_MODE_AOISHIN,
    ENATION_MODE_LOCAL,
    ENATION_MODE_WUHUO,
}

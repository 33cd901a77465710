// Plain values: the code shows no numbers.
public enum INT
{
    BTL_RESULT_L,
    BTL_RESULT_R_AFT,
}

// Plain values: the code shows no numbers.
public enum eGWAR_LEAGUE_NUM
{
    GL_A,
    GL_B,
    GL_C,
}

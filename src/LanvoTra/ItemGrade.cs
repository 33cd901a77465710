namespace LanvoTra
{
    // Plain values: the code shows no numbers.
    public enum ItemGrade
    {
        Utmost,
    }
}

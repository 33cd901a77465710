/// <summary>
/// Plain holder for two longs, Key and Value, set once at construction.
/// </summary>
public class CSPairLong
{
	public long Key;

	public long Value;

	public CSPairLong(long par_01, long par_02)
	{
		this.Key = par_01;
		this.Value = par_02;
	}
}

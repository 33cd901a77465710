using System.Collections.Generic;

public class CSPairStruct : IComparer<CSPairStruct>
{
	public long Key;

	public long Value;

	public CSPairStruct(long par_01, long par_02)
	{
		this.Key = par_01;
		this.Value = par_02;
	}

	/// <summary>
	/// Sorts by Value descending. Equal Values return 0, and the sort does not keep the order among
	/// ties stable.
	/// </summary>
	public int Compare(CSPairStruct x, CSPairStruct y)
	{
		if (x == y)
		{
			return 0;
		}
		if (x.Value > y.Value)
		{
			return -1;
		}
		return x.Value < y.Value ? 1 : 0;
	}
}

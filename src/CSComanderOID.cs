/*
 * Orders Key/Value pairs by the CMD_GRADE that CSVDataParser gives each Key in the Commander2
 * table, with the higher grade first.
 */
using System;

public class CSComanderOID : IComparable
{
	public long Key;

	public long Value;

	public CSComanderOID(long par_01, long par_02)
	{
		this.Key = par_01;
		this.Value = par_02;
	}

	public int CompareTo(object obj)
	{
		if (obj == null)
		{
			return 0;
		}
		CSComanderOID other = obj as CSComanderOID;
		long myGrade = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", this.Key);
		long otherGrade = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", other.Key);
		// Equal grades fall back to Key descending, so Key 7 sorts before Key 3. A null obj
		// compares as equal.
		if (myGrade == otherGrade)
		{
			if (this.Key > other.Key)
			{
				return -1;
			}
			if (this.Key < other.Key)
			{
				return 1;
			}
			return 0;
		}
		else
		{
			if (myGrade > otherGrade)
			{
				return -1;
			}
			return 1;
		}
	}
}

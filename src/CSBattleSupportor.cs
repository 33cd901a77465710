/*
 * Tracks up to six supporters by battle position 10 to 15, mapped to slots 0 to 5. Two parallel
 * arrays are kept: m_supportor holds the assigned command IDs, and m_Viewsupportor holds what is
 * displayed, which RemoveViewSupportorCMD can clear without touching the assignment.
 * GetViewSupportorList and GetRowAndColumn arrange the slots as two rows of three and mirror the
 * columns for the side that is not LEFT.
 */
using System.Collections.Generic;
using LanvoTra.PlayerData;

public class CSBattleSupportor
{
	public static readonly int MaxSupportorCount = 6;

	/// <summary>
	/// Slot i holds the command for position 10 + i, and 0 means empty.
	/// </summary>
	private long[] m_supportor = new long[CSBattleSupportor.MaxSupportorCount];

	/// <summary>
	/// Display copy of the slots. Entries are cleared here on removal while m_supportor keeps them.
	/// </summary>
	private long[] m_Viewsupportor = new long[CSBattleSupportor.MaxSupportorCount];

	public CSBattleSupportor()
	{
	}

	public void Init()
	{
		for (int i = 0; i < CSBattleSupportor.MaxSupportorCount; i++)
		{
			this.m_supportor[i] = 0L;
			this.m_Viewsupportor[i] = 0L;
		}
	}

	/// <summary>
	/// Positions outside 10..15 are ignored. A repeat call on the same position replaces the
	/// previous command in both arrays.
	/// </summary>
	public void AddCMD(long CMDID, long position)
	{
		if (position == 10L)
		{
			this.m_supportor[0] = CMDID;
			this.m_Viewsupportor[0] = CMDID;
		}
		else if (position == 11L)
		{
			this.m_supportor[1] = CMDID;
			this.m_Viewsupportor[1] = CMDID;
		}
		else if (position == 12L)
		{
			this.m_supportor[2] = CMDID;
			this.m_Viewsupportor[2] = CMDID;
		}
		else if (position == 13L)
		{
			this.m_supportor[3] = CMDID;
			this.m_Viewsupportor[3] = CMDID;
		}
		else if (position == 14L)
		{
			this.m_supportor[4] = CMDID;
			this.m_Viewsupportor[4] = CMDID;
		}
		else if (position == 15L)
		{
			this.m_supportor[5] = CMDID;
			this.m_Viewsupportor[5] = CMDID;
		}
	}

	/// <summary>
	/// Returns 0 for an empty slot or for any position outside 10..15.
	/// </summary>
	public long GetCMD(long position)
	{
		if (position == 10L)
		{
			return this.m_supportor[0];
		}
		if (position == 11L)
		{
			return this.m_supportor[1];
		}
		if (position == 12L)
		{
			return this.m_supportor[2];
		}
		if (position == 13L)
		{
			return this.m_supportor[3];
		}
		if (position == 14L)
		{
			return this.m_supportor[4];
		}
		if (position == 15L)
		{
			return this.m_supportor[5];
		}
		return 0L;
	}

	/// <summary>
	/// Clears the display slot only when it still holds cmdID, so a stale removal cannot blank a
	/// newer supporter.
	/// </summary>
	public void RemoveViewSupportorCMD(long cmdID, long position)
	{
		if (position == 10L && this.m_Viewsupportor[0] == cmdID)
		{
			this.m_Viewsupportor[0] = 0L;
		}
		else if (position == 11L && this.m_Viewsupportor[1] == cmdID)
		{
			this.m_Viewsupportor[1] = 0L;
		}
		else if (position == 12L && this.m_Viewsupportor[2] == cmdID)
		{
			this.m_Viewsupportor[2] = 0L;
		}
		else if (position == 13L && this.m_Viewsupportor[3] == cmdID)
		{
			this.m_Viewsupportor[3] = 0L;
		}
		else if (position == 14L && this.m_Viewsupportor[4] == cmdID)
		{
			this.m_Viewsupportor[4] = 0L;
		}
		else if (position == 15L && this.m_Viewsupportor[5] == cmdID)
		{
			this.m_Viewsupportor[5] = 0L;
		}
	}

	public List<long> GetViewSupportorList(SGDirection direction)
	{
		List<long> list = new List<long>();
		if (direction == SGDirection.LEFT)
		{
			for (int i = 0; i < this.m_Viewsupportor.Length; i++)
			{
				list.Add(this.m_Viewsupportor[i]);
			}
		}
		else
		{
			for (int j = this.m_Viewsupportor.Length - 1; j >= 0; j--)
			{
				// For the other side, j runs from 5 down to 0 and maps to slots 2, 1, 0, 5, 4, 3,
				// which reverses each row of three. For example, j = 5 gives slot 2.
				int num = (j <= 2) ? (j + 3) : (j - 3);
				list.Add(this.m_Viewsupportor[num]);
			}
		}
		return list;
	}

	/// <summary>
	/// Position minus 10 gives the slot. Row is slot / 3 and column is slot % 3. Position 12 gives
	/// slot 2, so row 0, column 2. Positions above 15 are not rejected: 17 gives row 2, column 1.
	/// </summary>
	public void GetRowAndColumn(SGDirection direction, long position, out int row, out int column)
	{
		int num = (int)(position - 10L);
		if (num < 0)
		{
			row = -1;
			column = -1;
			return;
		}
		if (direction == SGDirection.LEFT)
		{
			row = num / 3;
			column = num % 3;
		}
		else
		{
			row = num / 3;
			column = num % 3;
			// For the side that is not LEFT, columns 0 and 2 swap while 1 stays, so position 12
			// lands in column 0.
			if (column == 0)
			{
				column = 2;
			}
			else if (column == 2)
			{
				column = 0;
			}
		}
	}
}

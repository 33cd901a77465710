/*
 * A second grid of rows and columns using the same row-sorting scheme over SortingData2 cells.
 * Here AddData stores the caller's object itself. InitRowColumn records the grid size and, for a
 * fixed height, ResetWithOutDelete fills or blanks every cell in place. GetAddableRowAndColumn
 * then gives where the next appended cell goes. Cells are found by position, KeyValue, VarName or
 * empty text, scanning rows in order. Sort reorders whole rows by one column through the table's
 * one SortComparerClass2, whose settings persist between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SortType = LanvoTra.SortComparerClass.SortType;

namespace LanvoTra
{
public class SortingData2
{
	public long VarName;
	public long KeyValue;
	public long par1;
	public long par2;
	public long par3;
	public SortingDataType stype; // SortingDataType enum value
	public string text;

    public bool IsHavingData;

    /// <summary>
    /// New cells start with IsHavingData true, unlike the blanks made by ResetWithOutDelete or
    /// ResetData, which set it false.
    /// </summary>
    public SortingData2()
    {
       VarName = 0;
       KeyValue = 0;
       par1 = 0;
       par2 = 0;
       par3 = 0;
       stype = SortingDataType.SDT_Normal; // SortingDataType enum value
       text = null;
       IsHavingData = true;
    }
}

/// <summary>
/// SortComparerClass class - int type(int)
/// </summary>
public class SortComparerClass2 : IComparer<List<SortingData2>>
{
    private int _sortColumn = 0;
    /// <summary>
    /// Not initialised, so it starts as INTType, the first SortType member.
    /// </summary>
    private SortType _sortingtype;
    private bool _isOriginalDirection = true;

    public SortType SortingType
    {
        get { return _sortingtype; }
        set { _sortingtype = value; }
    }
        
	public int SortColumn
	{
        get { return _sortColumn; }
		set { _sortColumn = value;  }
	}
    public bool IsOriginalDirection
    {
        get { return _isOriginalDirection; }
        set { _isOriginalDirection = value; }
    }
	
	/// <summary>
	/// Follows the same rules as SortComparerClass.Compare: only the cells at SortColumn count,
	/// text for StringType and KeyValue for INTType, negated when IsOriginalDirection is false. A
	/// short xlist row ties, and exceptions are logged and also tie.
	/// </summary>
	public int Compare(List<SortingData2> xlist, List<SortingData2> ylist)
	{
		try
		{
            if (SortColumn >= xlist.Count)
                return 0;			

            SortingData2 x = xlist[SortColumn];
            SortingData2 y = ylist[SortColumn];
            
            if(SortingType == SortType.StringType)
            {
                if (IsOriginalDirection)
                {
                    return String.Compare(x.text, y.text);
                }
                else
                {
                    return -String.Compare(x.text, y.text);
                }
			}
            else if (SortingType == SortType.INTType)
			{				
				int r = 0;
				if(x.KeyValue > y.KeyValue)
					r = 1;				
				else if(x.KeyValue < y.KeyValue)
					r = -1;
				else
					r = 0;
				

				if(IsOriginalDirection == false)
				{
					r = -r;
				}
				
				return r;				
			}
		}
		catch(Exception e)
		{
			Console.WriteLine("Exception SortTable Compare\n "+e);
		}

		return 0;
	}
	/// <summary>
	/// Converts through Convert.ToInt64 and turns any failure into an InvalidOperationException.
	/// </summary>
	long GetInt(String str)
	{
		try	{
			long a = Convert.ToInt64(str);
			return a;
		}
		catch	{
			throw new InvalidOperationException("Logfile cannot be read-only");
		}
	}
};


public class SortTable2
{
	public List<List<SortingData2>> m_RowList = new List<List<SortingData2>>();
	
	
	/// <summary>
	/// Read by ResetWithOutDelete and GetAddableRowAndColumn; AddData does not check indices
	/// against them.
	/// </summary>
	private int m_RowCount = 0;
	private int m_ColumnCount = 0;
	SortComparerClass2 icompare = new SortComparerClass2();

    public void UpdateRowCount(int RowCount)
    {
        m_RowCount = RowCount;
    }
    

    /// <summary>
    /// 如果是固定高度的 在這個時候有塞滿資料
    /// isFixedHeight
    /// </summary>
    /// <param name="RowCount"></param>
    /// <param name="ColumnCount"></param>
    /// <param name="isFixedHeight"></param>
    public void InitRowColumn(int RowCount, int ColumnCount,bool isFixedHeight)
    {        
        // Without a fixed height only the sizes are stored, and existing rows stay as they are.
        m_RowCount = RowCount;
        m_ColumnCount = ColumnCount;

        if (isFixedHeight)
        {
            ResetWithOutDelete();
        }
    }

    public void Init()        
    {
    }

    /// <summary>
    /// 固定坐標下的內容更換
    /// </summary>
    /// <param name="a_data"></param>
    public int AddData(int row, int column, SortingData2 a_data)
    {        
        // Stores a_data by reference, so the caller's object becomes the cell and later changes to
        // it change the table. Indices past the end append at the end, and the returned value is
        // the row used. Example: with 3 rows, AddData(7, 4, d) appends row 3 holding d at column 0
        // and returns 3. A negative row stores nothing and returns 0.
        if (row < 0)
            return 0;
     
		if(m_RowList.Count <= row)
		{
			List<SortingData2> curr = new List<SortingData2>();
            row = m_RowList.Count;
			m_RowList.Insert(row, curr);
		}

        if (m_RowList.Count > row)
        {
            List<SortingData2> currList = m_RowList[row];

            if (currList.Count > column)
            {
                // Replacing puts the new object in the slot, and the old object is no longer part
                // of the table.
                currList[column] = a_data;             
            }
            else if (currList.Count <= column)
            {
                column = currList.Count;
                currList.Insert(column, a_data);   
            }
            else
            {
                Debug.LogError("CriticalError SortTable Add Column is over" + row + "  column:" + column + "  keyValue:"+a_data.KeyValue);
            }
		}
		
        return row;
	}

	/// <summary>
	/// Keeps the last direction set by the three-argument overload, which is ascending if it was
	/// never set.
	/// </summary>
	public void Sort(int Column,SortType sortType)
	{
        icompare.SortColumn = Column;
        icompare.SortingType = sortType;
        m_RowList.Sort(icompare);        
	}

    /// <summary>
    /// 可以設定是否是為向下的
    /// </summary>
    /// <param name="Column"></param>
    /// <param name="sortType"></param>
    /// <param name="IsUpDir"></param>
    public void Sort(int Column, SortType sortType, bool IsUpDir)
    {
        icompare.SortColumn = Column;
        icompare.IsOriginalDirection = IsUpDir;
        icompare.SortingType = sortType;
        // List.Sort does not keep the order of rows that compare equal.
        m_RowList.Sort(icompare);
    }

    /// <summary>
    /// 資料清除與row column的大小並不產生關係
    /// </summary>
    public void ResetWithOutDelete()
	{
        // For a missing cell, GetData returns a fresh object and AddData stores it. The same
        // reference is then cleared below, so new and existing cells end up blank alike. Visiting
        // cells in row order from (0, 0) lets the appends build the grid, and existing cells keep
        // their identity.
        for (int i = 0; i < m_RowCount; i++)
		{
            for (int j = 0; j < m_ColumnCount; j++)
			{
                SortingData2 data = null;

                if (!GetData(i, j,out data))
                    AddData(i, j, data);

                // IsHavingData is set false here, overriding the constructor's true.
                data.VarName = 0;
                data.KeyValue = 0;
                data.par1 = 0;
                data.par2 = 0;
                data.par3 = 0;
                data.text = null;
                data.stype = SortingDataType.SDT_Normal; // SortingDataType enum value
                data.IsHavingData = false;
			}
		}		
	}

    /// <summary>
    /// 完全的下除資料
    /// </summary>
    public void Reset()
    {
        // Unlike ResetWithOutDelete, this removes every row and zeroes the sizes.
        m_RowList.Clear();
        m_RowCount = 0;
        m_ColumnCount = 0;
    }
	
	public void UpdateDataPar3(int row,int column,long par1)
	{
		if (row <0 )
			return ;
		
		if(m_RowList.Count > row)
		{
			List<SortingData2> currList  = m_RowList[row];
			if(currList.Count > column)
			{
				SortingData2 curr = currList[column];
                // Writes the argument into par3.
                curr.par3 = par1;
			}
		}
	}
    /// <summary>
    /// 不在乎的row column
    /// </summary>
    /// <param name="row"></param>
    /// <param name="column"></param>
    public void GetAddableRowAndColumn(out int row, out int column)
    {
        // Looks only at the last row. Example with m_ColumnCount 3: a last row at index 4 holding
        // 2 cells gives (4, 2), and holding 3 cells gives (5, 0). An empty table gives (0, 0). A
        // last row longer than m_ColumnCount logs an error and also gives (0, 0).
        int Rowsize = m_RowList.Count;
        if (Rowsize > 0)
        {
            Rowsize--;

            List<SortingData2> currList = m_RowList[Rowsize];

            if (currList.Count < m_ColumnCount)
            {
                row = Rowsize;
                column = currList.Count;
            }
            else if (currList.Count == m_ColumnCount)
            {
                row = Rowsize + 1; // new one row
                column = 0;
            }
            else
            {
                row = 0;
                column = 0;
                Debug.LogError("CriticalError SortTable ColumnList.Count " + currList.Count);
            }
        }
        else
        {
            row = 0;
            column = 0;
        }
    }

    public void UpdateSortingDataType(int row, int column, SortingDataType stype)
    {
        if (row < 0)
            return;

        if (m_RowList.Count > row)
        {
            List<SortingData2> currList = m_RowList[row];
            if (currList.Count > column)
            {
                SortingData2 curr = currList[column];
                curr.stype = stype;
            }
        }
    }
    /// <summary>
    /// 找出需要data的位置
    /// </summary>
    /// <param name="row"></param>
    /// <param name="column"></param>
    /// <param name="strdata"></param>
	public void UpdateData(int row,int column,string strdata)
	{
		if (row <0 )
			return ;
		
		if(m_RowList.Count > row)
		{
			List<SortingData2> currList  = m_RowList[row];
			if(currList.Count > column)
			{
				SortingData2 curr = currList[column];
				curr.text = strdata;				
			}
		}
	}
    public void PrintData()
    {
        for (int i = 0; i < m_RowList.Count; i++)
        {
            for (int j = 0; j < m_RowList[i].Count; j++)
            {
                SortingData2 data;
                GetData(i, j, out data);
            }
        }
    }
    /// <summary>
    /// GetDataByKeyValue function
    /// </summary>
    /// <param name="row"></param>
    /// <param name="column"></param>
    /// <param name="KeyValue"></param>
    /// <returns></returns>
    public bool GetDataByKeyValue(out int row, out int column, long KeyValue)
    {
        // Returns the first match in row order; (0, 0) with false means no match, so callers must
        // test the bool.
        for (int i = 0; i < m_RowList.Count; i++)
        {
            for (int j = 0; j < m_RowList[i].Count; j++)
            {
                SortingData2 data;

                GetData(i, j,out data);

                if (data.KeyValue == KeyValue)
                {
                    row = i;
                    column = j;
                    return true;
                }
            }
        }

        // 預設值
        row = 0;
        column = 0;
        // 失敗
        return false;
    }

    /// <summary>
    /// Same scan as GetDataByKeyValue but matches VarName; blank cells have VarName 0 and can match
    /// a search for 0.
    /// </summary>
    public bool GetDataByKeyName(out int row, out int column, long KeyName)
    {
        for (int i = 0; i < m_RowList.Count; i++)
        {
            for (int j = 0; j < m_RowList[i].Count; j++)
            {
                SortingData2 data;

                GetData(i, j,out data);

                if (data.VarName == KeyName)
                {
                    row = i;
                    column = j;
                    return true;
                }
            }
        }

        // 預設值
        row = 0;
        column = 0;
        // 失敗
        return false;
    }

    public bool GetFirstEmptyData(out int row, out int column)
    {
        for (int i = 0; i < m_RowList.Count; i++)
        {
            for (int j = 0; j < m_RowList[i].Count; j++)
            {
                SortingData2 data;

                GetData(i, j, out data);

                // Null text from ResetWithOutDelete and empty text from ResetData both count as
                // empty.
                if (data.text == null || data.text == string.Empty)
                {
                    row = i;
                    column = j;
                    return true;
                }
            }
        }

        // 預設值
        row = 0;
        column = 0;
        // 失敗
        return false;
    }

	/// <summary>
	/// SDT_ERROR marks a position outside the table.
	/// </summary>
	public SortingDataType GetSortingDataType(int row,int column)
	{
		if (row <0 )
			return SortingDataType.SDT_ERROR;
		
		if(m_RowList.Count > row)
		{
			List<SortingData2> currList  = m_RowList[row];
			if(currList.Count > column)
			{
				return currList[column].stype;	
			}
		}
        return SortingDataType.SDT_ERROR; 
	}
    /// <summary>
    /// 如果沒有東西會得到false 此的row 和 column輸入圓來會被拿掉 所以輸出前 需要先輸入
    /// </summary>
    /// <param name="row"></param>
    /// <param name="column"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool GetData(int row, int column, out SortingData2 data)
	{		
		// A position outside the table gives false and a new SortingData2 that is not stored;
		// ResetWithOutDelete relies on this to get an object it can add.
		if (row <0 )
        {
            data = new SortingData2();
            return false;
        }
		
        if (m_RowList.Count > row)
		{
            List<SortingData2> currList = m_RowList[row];
			if(currList.Count > column)
			{
				data = currList[column];	
                return true;
			}
		}

        data = new SortingData2();
        return false;
	}

    /// <summary>
    /// 可以輸出row的個數
    /// </summary>
    /// <returns></returns>
	public int GetRowSize()
	{
		return m_RowList.Count;
	}

    public bool ResetData(int row, int column)
    {
        if (m_RowList.Count > row)
        {
            List<SortingData2> currList = m_RowList[row];
            if (currList.Count > column)
            {
                // Clears the stored object in place, so references obtained earlier see the blank
                // values, unlike SortTable.ResetData, which swaps in a new object.
                SortingData2 data = currList[column];

                data.VarName = 0;
                data.KeyValue = 0;
                data.par1 = 0;
                data.par2 = 0;
                data.par3 = 0;

                data.stype = SortingDataType.SDT_Normal;
                data.IsHavingData = false;

                // Text becomes an empty string rather than null; GetFirstEmptyData treats both
                // alike.
                data.text = string.Empty;

                return true;
            }
        }

        return false;
    }    

}
}

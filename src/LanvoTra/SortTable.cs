/*
 * Holds a grid of SortingData cells as a list of row lists and sorts whole rows by the value in
 * one column. Init stores a row and column count, and Clear fills that many blank cells through
 * AddData, which appends whenever a row or column index is past the end. The Update methods change
 * one field of a cell in place and skip positions that do not exist. Sort hands the column and
 * mode to the table's one SortComparerClass, whose settings persist between calls. Lookups scan
 * rows in order and report through out parameters plus a bool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra
{
/// <summary>
/// SortingData class - IsHavingData 是true 表示有資料想被應用 false是那筆不應該被運算進去統計
/// </summary>
public class SortingData
{
	/// <summary>
	/// VarName and KeyValue take AddData's par1 and par2; the comparer reads only KeyValue and
	/// text.
	/// </summary>
	public long VarName;
	public long KeyValue;
	public long par3;
	public long par4;
	public long par5;
	public SortingDataType stype; // SortingDataType enum value
	public string text;
    public bool IsHavingData;
}

public class KeyListDataOfGridGroup
{
    public long KeyValue;
    public SortingDataType stype; // SortingDataType enum value
}

/// <summary>
/// SortComparerClass class - int type(int)
/// </summary>
public class SortComparerClass : IComparer<List<SortingData>>
{
	public enum SortType
	{
		INTType,
        StringType
	};

    private int _sortColumn = 0;
    private SortType _sortingtype = SortType.INTType;
    private bool _isOriginalDirection = true;

    // 預設上升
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
	/// Compares only the cells at SortColumn. In StringType mode it compares text with
	/// String.Compare; in INTType mode it compares KeyValue as -1, 0 or 1. The result is negated
	/// when IsOriginalDirection is false. An xlist too short for the column gives a tie, and any
	/// exception, such as a shorter ylist, is logged and also treated as a tie.
	/// </summary>
	public int Compare(List<SortingData> xlist, List<SortingData> ylist)
	{
		try
		{
            if (SortColumn >= xlist.Count)
                return 0;			

            SortingData x = xlist[SortColumn];
            SortingData y = ylist[SortColumn];

            if (SortingType == SortType.StringType)
            {

                if (IsOriginalDirection)
                {
                    // String.Compare orders null before any string, so cells left blank by Clear
                    // come first in ascending order.
                    return String.Compare(x.text, y.text);
                }
                else
                {
                    return -String.Compare(x.text, y.text);
                }
			}
			else if(_sortingtype == SortType.INTType)
			{				
				// Explicit comparisons rather than subtraction keep the result at -1, 0 or 1 for
				// any two longs.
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
	/// Converts through Convert.ToInt64 and turns any conversion failure into an
	/// InvalidOperationException.
	/// </summary>
	long GetInt(String str)
	{
		try	
		{
			long a = Convert.ToInt64(str);
			return a;
		}
		catch	
		{
			throw new InvalidOperationException("Logfile cannot be read-only");
		}
	}
};


public class SortTable
{
	public List<List<SortingData>> m_RowList = new List<List<SortingData>>();
	
	
	/// <summary>
	/// Sizes read only by Clear; they do not limit AddData or the lookups.
	/// </summary>
	private int m_RowCount = 0;
	private int m_ColumnCount = 0;
	
	/// <summary>
	/// There is one comparer per table, so a direction set by the three-argument Sort stays in
	/// effect for later two-argument calls.
	/// </summary>
	SortComparerClass icompare = new SortComparerClass();


    /// <summary>
    /// Changes only the count Clear will fill; no rows are added or removed.
    /// </summary>
    public void UpdateRowCount(int RowCount)
    {
        m_RowCount = RowCount;
    }

	public void Init(int RowCount,int ColumnCount)
	{        
		m_RowCount = RowCount;
		m_ColumnCount = ColumnCount;

		Clear();
	}
	

    public int AddData(int row, int column, string text, long par1, long par2, SortingDataType stype,bool IsHavingData)
    {
        return AddData(row,column,text,par1,par2,0,0,0,stype,IsHavingData);
    }
	/// <summary>
	/// A row or column index past the end is not kept: the cell is appended at the current end, and
	/// the returned value is the row actually used. Example: with 2 rows, AddData(5, 0, ...)
	/// creates row 2 and returns 2. A negative row stores nothing and returns 0. An index inside
	/// the row replaces that cell with a new SortingData.
	/// </summary>
	public int AddData(int row,int column,string text,long par1,long par2, long par3, long par4, long par5, SortingDataType stype, bool IsHavingData)
	{
		if (row < 0)
			return 0 ;

		if(m_RowList.Count <= row)
		{
			List<SortingData> curr = new List<SortingData>();
            row = m_RowList.Count;
			m_RowList.Insert(row, curr);
		}

        if (m_RowList.Count > row)
        {
            List<SortingData> currList = m_RowList[row];
            SortingData sdata = new SortingData();
            sdata.VarName = par1;
            sdata.KeyValue = par2;
            sdata.par3 = par3;
            sdata.par4 = par4;
            sdata.par5 = par5;
            sdata.text = text;
            sdata.stype = stype;
            sdata.IsHavingData = IsHavingData;
			if(currList.Count > column)
			{
				currList[column] = sdata;
			}
			else if(currList.Count <= column)
			{
                column = currList.Count;
				currList.Insert(column, sdata);
			}
			else
			{
				Console.WriteLine("CriticalError SortTable Add Column is over\n");
			}
		}
		

        return row;
	}

	/// <summary>
	/// Leaves IsOriginalDirection as the last call set it, which is ascending if it was never set.
	/// </summary>
	public void Sort(int Column,SortComparerClass.SortType sortType)
	{
        icompare.SortColumn = Column;
        icompare.SortingType = sortType;
		// List.Sort does not keep the order of rows that compare equal.
		m_RowList.Sort(icompare);
        

	}


    /// <summary>
    /// 可以設定是否是為向下的
    /// </summary>
    /// <param name="Column"></param>
    /// <param name="sortType"></param>
    /// <param name="IsUpDir"></param>
    public void Sort(int Column, SortComparerClass.SortType sortType,bool IsUpDir)
    {
        icompare.SortColumn = Column;
        icompare.IsOriginalDirection = IsUpDir;
        icompare.SortingType = sortType;
        m_RowList.Sort(icompare);
    }

	public void Clear()
	{


		// Rows 0 to m_RowCount-1 and columns 0 to m_ColumnCount-1 are visited in order, so on an
		// empty table each AddData appends and builds the grid. Existing cells are replaced by
		// blanks with null text and IsHavingData false. Rows or columns beyond the counts are left
		// as they are.
		for(int i=0; i<m_RowCount; i++)
		{
            for (int j = 0; j < m_ColumnCount; j++)
			{                
                AddData(i,j,null,0,0,0,0,0, SortingDataType.SDT_Normal, false);
			}
		}


		
	}
	public void Reset()
	{
        // Zeroing both counts means a later Clear adds nothing until Init or UpdateRowCount sets
        // them again.
        m_RowList.Clear();
        m_RowCount = 0;
        m_ColumnCount = 0;
	}
	

	public void UpdateDataPar3(int row,int column,long par3)
	{
		if (row <0 )
			return ;
		
		// Positions outside the table are ignored without error.
		if(m_RowList.Count > row)
		{
			List<SortingData> currList  = m_RowList[row];
			if(currList.Count > column)
			{
				SortingData curr = currList[column];
				curr.par3 = par3;
			}
		}
	}

    public void UpdateSortingDataType(int row, int column, SortingDataType stype)
    {
        if (row < 0)
            return;

        if (m_RowList.Count > row)
        {
            List<SortingData> currList = m_RowList[row];
            if (currList.Count > column)
            {
                SortingData curr = currList[column];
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
			List<SortingData> currList  = m_RowList[row];
			if(currList.Count > column)
			{
				currList[column].text = strdata;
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
        // Scans row by row, left to right, and returns the first cell whose KeyValue matches;
        // blank cells have KeyValue 0, so a search for 0 can hit them.
        for (int i = 0; i < m_RowList.Count; i++)
        {
            for (int j = 0; j < m_RowList[i].Count; j++)
            {
                SortingData data;

                GetData(i, j, out data);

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
        // (0, 0) is also a real cell, so callers must check the returned bool rather than the
        // outputs.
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
                SortingData data;

                GetData(i, j, out data);

                // Both null text, left by Clear, and empty text, left by ResetData, count as
                // empty.
                if (data.text == null || data.text == string.Empty )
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
		if (row < 0 )
            return SortingDataType.SDT_ERROR; 
		
		if(m_RowList.Count > row)
		{
			List<SortingData> currList  = m_RowList[row];
			if(currList.Count > column)
			{
				return currList[column].stype;	
			}
		}
        return SortingDataType.SDT_ERROR; 
	}
	
	/// <summary>
	/// Outside the table, data is a new SortingData that is not stored, so writing to it changes
	/// nothing. Inside the table, data is the stored object, and field changes show in the table.
	/// </summary>
	public bool GetData(int row,int column,out SortingData data)
	{		
		if (row < 0 )
        {
            data = new SortingData(); 
            return false;
        }
		
		if(m_RowList.Count > row)
		{
			List<SortingData> currList  = m_RowList[row];
			if(currList.Count > column)
			{
				data = currList[column];	
                return true;
			}
		}
        data = new SortingData(); 
        return false;
	}

	public int GetRowSize()
	{
		return m_RowList.Count;
	}


    public bool ResetData(int row, int column)
    {
        if (m_RowList.Count > row)
        {
            List<SortingData> currList = m_RowList[row];
            if (currList.Count > column)
            {               
                // A new object goes into the cell, so references that callers got earlier from
                // GetData keep their old values.
                SortingData data = new SortingData();
                    
                data.VarName = 0;
                data.KeyValue = 0;
                data.par3 = 0;
                data.par4 = 0;
                data.par5 = 0;

                data.stype = SortingDataType.SDT_Normal;
                data.IsHavingData = false;

                data.text = string.Empty;

                currList[column] = data;

                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// 刪除某個row的資料
    /// </summary>
    /// <param name="row"></param>
    public void DeleteData(int row)
    {
        if (m_RowList.Count > row)
        {
            // Later rows shift up by one, and m_RowCount is not changed.
            m_RowList.RemoveAt(row);
        }
    }

    

}
}

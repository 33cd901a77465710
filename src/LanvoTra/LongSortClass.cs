/*
 * Keeps a list of rows, each a value with up to four long keys, and orders them with one comparer.
 * AddData appends rows. Sort copies the four reverse flags into the comparer that StructSort holds
 * and sorts the list in place. GetData then reads rows by their sorted index. Key4 decides first,
 * then Key1, Key2 and Key3; KeyValue takes no part in the order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra
{
public class LongSortingData
{
	public long KeyValue;
    public long Key1;
    public long Key2;
    public long Key3;
    public long Key4;
};


public class myLongSortClass : IComparer<LongSortingData>
{
    public bool ReverseSort1 = false;
    public bool ReverseSort2 = false;
    public bool ReverseSort3 = false;
    public bool ReverseSort4 = false;
    

    private int _sortColumn = 0;

    public int SortColumn
    {
        get { return _sortColumn; }
        set { _sortColumn = value; }
    }

    /// <summary>
    /// Without a reverse flag a larger key returns -1 and so comes first; a set flag flips that key
    /// only. Example: x.Key4 = 5, y.Key4 = 3 and ReverseSort4 false give -1, so x sorts before y;
    /// with ReverseSort4 true the result is 1. Rows equal in all four keys compare as 0.
    /// </summary>
    public int Compare(LongSortingData x, LongSortingData y)
    {
        int key1dir = 1;
        int key2dir = 1;
        int key3dir = 1;
        int key4dir = 1;

        if (ReverseSort4)
            key4dir = -1;
        
        if (ReverseSort1)
            key1dir = -1;
        if (ReverseSort2)
            key2dir = -1;
        if (ReverseSort3)
            key3dir = -1;

        if (x.Key4 > y.Key4)
            return -key4dir;
        if (x.Key4 < y.Key4)
            return key4dir;
        
        if (x.Key1 > y.Key1)
            return -key1dir;
        if (x.Key1 < y.Key1)
            return key1dir;

        if (x.Key2 > y.Key2)
            return -key2dir;
        if (x.Key2 < y.Key2)
            return key2dir;

        if (x.Key3 > y.Key3)
            return -key3dir;
        if (x.Key3 < y.Key3)
            return key3dir;

        return 0;
    }
};

public class StructSort
{
    myLongSortClass icompare = new myLongSortClass();

    public List<LongSortingData> m_RowList = new List<LongSortingData>();
    
    /// <summary>
    /// Keys left out are 0, so rows added with only Key1 tie on the other keys and are ordered by
    /// Key1 alone.
    /// </summary>
    public void AddData(long KeyValue, long Key1, long Key2 = 0, long Key3 = 0, long Key4 = 0)
    {
        LongSortingData currData = new LongSortingData();

        currData.KeyValue = KeyValue;
        currData.Key1 = Key1;
        currData.Key2 = Key2;
        currData.Key3 = Key3;
        currData.Key4 = Key4;
        
        m_RowList.Add(currData);
    }	
	/// <summary>
	/// Flags left out default to false, so callers passing three flags get Key4 largest first.
	/// List.Sort does not keep the order of rows whose four keys all tie.
	/// </summary>
	public void Sort(bool ReverseSort1,bool ReverseSort2=false,bool ReverseSort3=false, bool ReverseSort4=false)
	{
        icompare.ReverseSort1 = ReverseSort1;
        icompare.ReverseSort2 = ReverseSort2;
        icompare.ReverseSort3 = ReverseSort3;
        icompare.ReverseSort4 = ReverseSort4;                
        m_RowList.Sort(icompare);
	}

    /// <summary>
    /// Row indexes the list as last sorted; at or past the count it yields null and false.
    /// </summary>
    public bool GetData(int Row,out LongSortingData OutData)
    {
        if (Row < GetSize())
        {
            OutData = m_RowList[Row];
            return true;
        }
        OutData = null;
        return false;
    }

	public int GetSize()
	{
		return m_RowList.Count;
	}
    /// <summary>
    /// 刪除全部資料
    /// </summary>
	public void Reset()
	{
        m_RowList.Clear();
	}
	

}
}

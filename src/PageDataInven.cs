/*
 * Keeps rows of SortingData in a SortTable and returns them one page at a time, tracking the
 * current page, the page size and the page count. Callers fill it with AddData and set
 * MaxPageCount themselves. They then request pages with GetItemList(RequestPageType), which first
 * moves CurPageNumber and then slices that page's rows from column 0.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

public class PageDataInven
{
	// Pages are 1-based: the first page is the least.
	public enum SetPageNumber
	{
		MIN_PAGE = 1
	}
	public enum RequestPageType
	{
		RPType_First,
		RPType_Before,
		RPType_After,
		RPType_Refresh,
		RPType_AllList,
	}

	/// <summary>
	/// Never computed in this class. GetItemListNext and GetItemListCurrent clamp against whatever
	/// a caller has stored, and it stays 0 until one does.
	/// </summary>
	private int _maxPageCount = 0;
	/// <summary>
	/// Rows per page, which is 100 until a caller changes it.
	/// </summary>
	private int _onePageItemCount = 100;
	private int _curPageNumber = 1;

	SortTable m_SortData = new SortTable();

	public PageDataInven()
	{

	}

	public int OnePageItemCount
	{
		get
		{
			return _onePageItemCount;
		}
		set
		{
			_onePageItemCount = value;
		}
	}

	public int MaxPageCount
	{
		get
		{
			return _maxPageCount;
		}
		set
		{
			_maxPageCount = value;
		}
	}

	public int CurPageNumber
	{
		get
		{
			return _curPageNumber;
		}
		set
		{
			_curPageNumber = value;
		}
	}

	/// <summary>
	/// A negative row or column returns false with a new SortingData, without querying the table.
	/// </summary>
	bool GetSortData(int row, int column, out SortingData data)
	{
		if (row < 0 || column < 0)
		{
			SortingData msg = new SortingData();
			data = msg;
			return	false;
		}
		return m_SortData.GetData(row, column, out data);
	}

	void UpdateData(int row, int column, string strdata)
	{
		m_SortData.UpdateData(row, column, strdata);
	}

	void UpdateSortingDataType(int row, int column, SortingDataType stype)
	{
		m_SortData.UpdateSortingDataType(row, column, stype);
	}

	void UpdateDataPar3(int row, int column, long par3)
	{
		m_SortData.UpdateDataPar3(row, column, par3);
	}

	int GetSortDataSize()
	{
		return m_SortData.GetRowSize();
	}

	public int GetRowSize()
	{
		return m_SortData.GetRowSize();
	}

	/// <summary>
	/// Is -1 when the table is empty, so the page loops run zero times.
	/// </summary>
	int GetLastRow()
	{
		return m_SortData.GetRowSize() - 1;
	}

	public void	ClearData()
	{
		m_SortData.Reset();
	}

	public void SortData(int column)
	{
		m_SortData.Sort(column, SortComparerClass.SortType.INTType);
	}

	public int AddData(int row, int column, string data, long KeyValue, SortingDataType stype, bool IsHavingData)
	{
		return	m_SortData.AddData(row, column, data, 0, KeyValue, stype, IsHavingData);
	}

	public int AddData(int row, int column, string data, long KeyValue, long par3, long par4, long par5, SortingDataType stype, bool IsHavingData)
	{
		return m_SortData.AddData(row, column, data, 0, KeyValue, par3, par4, par5, stype, IsHavingData);
	}

	/// <summary>
	/// Returns every row from column 0, ignoring the paging and leaving CurPageNumber unchanged.
	/// </summary>
	List<SortingData> GetItemAllList()
	{
		int start = 0;
		int end = GetLastRow();

		List<SortingData> dataList = new List<SortingData>();
		for (int i = start; i <= end; i++)
		{
			SortingData data;
			GetSortData(i, 0, out data);
			dataList.Add(data);
		}

		return dataList;
	}

	/// <summary>
	/// The range comes from CurPageNumber, not from the PageNumber argument. With 8 rows per page
	/// and 20 rows, page 2 gives rows 8 to 15. Page 3 gives rows 16 to 19, because GetLastRow clips
	/// the end.
	/// </summary>
	List<SortingData> GetItemList(int PageNumber)
	{

		int start = (CurPageNumber - 1) * OnePageItemCount;

		int end = Mathf.Min(GetLastRow(), (start + OnePageItemCount) - 1);

		List<SortingData> dataList = new List<SortingData>();
		for (int i = start; i <= end; i++)
		{
			SortingData data;
			GetSortData(i, 0, out data);
			dataList.Add(data);
		}

		return dataList;
	}

	List<SortingData> GetItemListFirst()
	{
		CurPageNumber = 1;
		return	GetItemList(CurPageNumber);
	}

	/// <summary>
	/// Stops at page 1 instead of going below it.
	/// </summary>
	List<SortingData> GetItemListBefore()
	{
		CurPageNumber = Mathf.Max(1, CurPageNumber - 1);
		return	GetItemList(CurPageNumber);
	}

	/// <summary>
	/// Stops at MaxPageCount instead of going past it.
	/// </summary>
	List<SortingData> GetItemListNext()
	{
		CurPageNumber = Mathf.Min(MaxPageCount, CurPageNumber + 1);
		return	GetItemList(CurPageNumber);
	}

	/// <summary>
	/// Resets to page 1 when the stored page falls outside 1 to MaxPageCount, for example after the
	/// page count has shrunk.
	/// </summary>
	List<SortingData> GetItemListCurrent()
	{
		if (CurPageNumber < 1 || CurPageNumber > MaxPageCount)
		{
			CurPageNumber = 1;
		}
		return	GetItemList(CurPageNumber);
	}

	public	List<SortingData> GetItemList(PageDataInven.RequestPageType type)
	{
		if (type == RequestPageType.RPType_First)
		{
			return	GetItemListFirst();
		}
		else if (type == RequestPageType.RPType_Before)
		{
			return	GetItemListBefore();
		}
		else if (type == RequestPageType.RPType_After)
		{
			return	GetItemListNext();
		}
		else if (type == RequestPageType.RPType_Refresh)
		{
			return	GetItemListCurrent();
		}
		else if (type == RequestPageType.RPType_AllList)
		{
			return GetItemAllList();
		}
           
		// Any value other than the five request types gives null.
		return null;
	}
}

using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// Singleton that builds and holds the paged list of guild flag IDs shown 8 per page.
/// </summary>
public class GuildFlagInven
{
	private static GuildFlagInven instance;

	private int OpenPageGuildFlagInven = 8;			// 페이지별로 보여줄 갯수.

	// 인벤에 넣는 것과  보여주는것이  분류가 다르다.. 인벤으로 가는 방법과  보여주기 위한 list 로 가는 방법으로 구분해준다.
	PageDataInven guildFlagInven = new PageDataInven();

	public static GuildFlagInven Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GuildFlagInven();
			}
			return instance;
		}
	}
	
	public PageDataInven GetGuildFlagInven()
	{
		return guildFlagInven;
	}

	
	// 길드 깃발 ID  리스트 
	private List<long> GetFlagList()
	{
		// Reads GFG_ID from row 1 upward and stops at the first non-positive value. A gap in the
		// table therefore cuts the list short, and an empty table gives an empty list.
		List<long> FlagList = new List<long>();
		int nflagIndex = 1;

		while(true)
		{
			long nFlagId = CSVDataParser.Instance.GetCSVIntData( "GuildFlag", "GFG_ID", nflagIndex);
			if ( nFlagId <= 0 )
				break;

			FlagList.Add( nFlagId );
			nflagIndex++;
		}

		return FlagList;
	}
	

	// 길드 깃발 인벤토리  초기화
	public void InitGuildFlagInven()
	{
		// Rebuilds the list from the CSV table each time. The sort object is filled, copied into
		// the page data and then reset.
		StructSort flagSortData = new StructSort();

		// 길드 깃발 DataList 만든다.. 
		List<long> flagList = GetFlagList();
		for ( int i = 0; i < flagList.Count; ++i)
		{
			long nFlagId = flagList[i];

			long itemLevel = 0;
			long consumePoint = 0;
			
			if ( nFlagId > 0 )
			{
				// These lookups use the flag ID as the row, not the table index.
				itemLevel = CSVDataParser.Instance.GetCSVIntData( "GuildFlag", "GFG_BUY_LV", nFlagId);
				consumePoint = CSVDataParser.Instance.GetCSVIntData( "GuildFlag", "GFG_REQ_GPOINT", nFlagId);
				
				//	정렬 기준 : 데이타 번호, 타입, 레벨, 가격
				flagSortData.AddData( nFlagId, nFlagId, itemLevel, consumePoint, 0);
			}
		}

		// 해당 데이터에 맞는 데이터 소팅
		flagSortData.Sort(true, true, true, false);

		// Target 의 Inven 셋팅
		guildFlagInven.ClearData();
		// Page settings must be assigned after ClearData and before MaxPageCount is computed.
		guildFlagInven.OnePageItemCount = OpenPageGuildFlagInven;
		guildFlagInven.CurPageNumber = 1;

		int ndataRow = 0;
		for (int i = 0; i < flagSortData.GetSize(); i++)
		{
			LongSortingData flagId;
			flagSortData.GetData(i, out flagId);

			guildFlagInven.AddData(ndataRow, 0, flagId.KeyValue.ToString(), flagId.KeyValue, SortingDataType.SDT_Normal, true);

			ndataRow++;
		}
		// Ceiling division: for example, 17 flags at 8 per page give (17-1)/8+1 = 3 pages. With
		// zero flags this gives (0-1)/8+1 = 1, so one empty page.
		guildFlagInven.MaxPageCount = (guildFlagInven.GetRowSize() - 1) / guildFlagInven.OnePageItemCount + 1;

		flagSortData.Reset();
	}

	/// <summary>
	/// Maps the page request to flag IDs. Requests other than AllList move CurPageNumber as a side
	/// effect.
	/// </summary>
	public List<long> GetGuildFlagList(PageDataInven.RequestPageType type)
	{
		List<long> flagdataList = new List<long>();

		List<SortingData> dataList = GetGuildFlagInven().GetItemList(type);
		for (int i = 0, count = dataList.Count; i < count; ++i)
		{
			flagdataList.Add(dataList[i].KeyValue);
		}

		return flagdataList;
	}
}

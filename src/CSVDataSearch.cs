/*
 * Builds four in-memory indexes from the Commander and Item CSV tables, each mapping a localized
 * display name to the id or ids filed under it, and answers substring searches over them. Init
 * fills every table and only then takes an enumerator from it. Searches walk that stored
 * enumerator and reset it afterwards, so the tables and enumerators are singleton state that is
 * shared between calls. Init must run before any search, because the enumerators stay null until
 * it does.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using LanvoTra;

/// <summary>
/// Selects which of the four name indexes a search runs against.
/// </summary>
public enum SearchType
{
	TRADE_CMD,			// Command
	TRADE_ITEM,			// Item

	RESOLUTION_CMD,		// 해체의 명령기
	MAKE_ITEM,			// 제작의 아이템
}

public class CSVDataSearch
{
	static CSVDataSearch _instance;
	/// <summary>
	/// Created on first access, but Init is not called here, so callers still have to call it
	/// before searching.
	/// </summary>
	public static CSVDataSearch Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new CSVDataSearch();
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Each table maps a localized name to a boxed long id, or to a List&lt;long&gt; once a second
	/// id has been filed under the same name.
	/// </summary>
	Hashtable _table_Trade_Cmd = new Hashtable();
	Hashtable _table_Trade_Item = new Hashtable();

	Hashtable _table_Resolution_Cmd = new Hashtable();
	Hashtable _table_Make_Item = new Hashtable();

	/// <summary>
	/// Kept between searches; each search reads from the current position and calls Reset when it
	/// finishes, so the next search starts again from the first entry.
	/// </summary>
	IEnumerator _enumerator_Trade_Cmd = null;
	IEnumerator _enumerator_Trade_Item = null;

	IEnumerator _enumerator_Resolution_Cmd = null;
	IEnumerator _enumerator_Make_Item = null;


	char[] _arr_Filter = new char[]{' '};


	public CSVDataSearch ()
	{
	}

	/// <summary>
	/// Each InitTable clears its table first, so calling Init again rebuilds the indexes instead of
	/// adding to them.
	/// </summary>
	public void Init()
	{
		InitTable_TradeCmd();
		InitTable_TradeItem();

		InitTable_ResolutionCmd();
		InitTable_MakeItem();
 	}

	/// <summary>
	/// The first id for a name is stored as a plain long, and a second one turns the entry into a
	/// list. For example, adding 5 and then 9 under "Sword" gives [5, 9], and adding 5 again gives
	/// [5, 9, 5]. Duplicates are kept here and only removed when a search collects its results.
	/// </summary>
	public void AddDataTable(ref Hashtable table, string key, long id)
	{
		if( table.ContainsKey(key) == false)
		{
			table.Add(key, id);
		}
		else if(table[key].GetType () == typeof(long))
		{
			long tempVal = ((long)(table[key]));
			table.Remove(key);

			List<long> list_temp = new List<long>();
			list_temp.Add(tempVal);
			list_temp.Add(id);

			table.Add(key, list_temp);
		}
		else if(table[key].GetType () == typeof(List<long>))
		{
			((List<long>)(table[key])).Add(id);
		}
	}

	/// <summary>
	/// A cmdID of zero or less adds nothing. Otherwise the item id is also filed under that
	/// commander's localized CMD_STRING, so searching the commander's name finds the item.
	/// </summary>
	public void AddDataTable_Sub(ref Hashtable table, ref CSVStream stream, long cmdID, long itemID)
	{
		if(cmdID > 0)
		{
			string strTemp = StringManager.Instance.GetString_KR ( stream.GetStringData( cmdID.ToString() ,"CMD_STRING") );
			if(string.IsNullOrEmpty(strTemp) == false)
			{
				AddDataTable (ref table, strTemp, itemID);
			}
		}
	}

	void InitTable_TradeCmd()
	{
		_enumerator_Trade_Cmd = null;
		_table_Trade_Cmd.Clear();


		CSVStream stream = CSVDataParser.Instance.GetCSVTable( "Commander" );

		List<string> listKey = stream.GetKeyList();
		for(int i = 0, iCnt = listKey.Count; i < iCnt; ++i)
		{
			string key = listKey[i];
			long id = CSVStream.GetInt( key );

			// 고정급
			bool bLock = CSVDataParser.Instance.IsLock_Commander(id);

			long iIsReuqest_Trade = stream.GetIntData( key , "CMD_REQ_TRADE");
			// Because && binds tighter than ||, a GM gets every commander that has a name,
			// whatever its lock or CMD_REQ_TRADE value. Other players only get commanders that are
			// unlocked and have CMD_REQ_TRADE equal to 0.
			if( bLock == false && iIsReuqest_Trade == 0 || CSPlayer.Instance.IsGM() == true)
			{
				string strTemp = StringManager.Instance.GetString_KR ( stream.GetStringData( key ,"CMD_STRING") );
				if(string.IsNullOrEmpty(strTemp) == true)
				{
					continue;
				}

				AddDataTable (ref _table_Trade_Cmd, strTemp, id);
			}
		}

		// Taken only after the table is complete, since adding to a Hashtable invalidates any
		// enumerator taken from it earlier.
		_enumerator_Trade_Cmd = _table_Trade_Cmd.GetEnumerator();


		listKey = null;
		stream = null;
	}

	void InitTable_TradeItem()
	{
		_enumerator_Trade_Item = null;
		_table_Trade_Item.Clear();


		CSVStream stream = CSVDataParser.Instance.GetCSVTable( "Item" );

		List<string> listKey = stream.GetKeyList();
		for(int i = 0, iCnt = listKey.Count; i < iCnt; ++i)
		{
			string key = listKey[i];
			long id = CSVStream.GetInt( key );

			// Only rows whose ITEM_TRADE_AVAILABLE is 0 are indexed.
			long val = stream.GetIntData( key, "ITEM_TRADE_AVAILABLE" );
			if(val == 0)
			{
				string strTemp = StringManager.Instance.GetString_KR (  stream.GetStringData( key, "ITEM_NAME" )  );
				if(string.IsNullOrEmpty(strTemp) == true)
				{
					continue;
				}

				AddDataTable (ref _table_Trade_Item, strTemp, id);
			}
		}

		listKey = null;
		stream = null;

		_enumerator_Trade_Item = _table_Trade_Item.GetEnumerator();
	}

	void InitTable_ResolutionCmd()
	{
		_enumerator_Resolution_Cmd = null;
		_table_Resolution_Cmd.Clear();


		List<CSComanderOID> cscoid_list = CSVDataParser.Instance.GetKeyList_GaResolution(KeyOption._00);
		
		CSVStream commStream = CSVDataParser.Instance.GetCSVTable( "Commander" );

		for(int i = 0, iCnt = cscoid_list.Count; i < iCnt; ++i)
		{
			// Key selects the Commander row whose name is used, and Value is the id stored under
			// that name.
			long key = cscoid_list[i].Key;
			long id = cscoid_list[i].Value;

			string strTemp_key = commStream.GetStringData( key.ToString(), "CMD_STRING");
			if( string.IsNullOrEmpty( strTemp_key ) == true)
			{
				continue;
			}

			string strTemp = StringManager.Instance.GetString_KR ( commStream.GetStringData( key.ToString(), "CMD_STRING") );
			if(string.IsNullOrEmpty(strTemp) == true)
			{
				continue;
			}

			AddDataTable (ref _table_Resolution_Cmd, strTemp, id);
		}

		cscoid_list = null;
		commStream = null;

		_enumerator_Resolution_Cmd = _table_Resolution_Cmd.GetEnumerator();
	}

	void InitTable_MakeItem()
	{
		_enumerator_Make_Item = null;
		_table_Make_Item.Clear();

		CSVStream item_Stream = CSVDataParser.Instance.GetCSVTable( "Item" );
		CSVStream comm_Stream = CSVDataParser.Instance.GetCSVTable( "Commander" );

		
		// Each craftable item is filed under its own name and under the names of up to six
		// commanders taken from its ITEM_UNIQUE_USER columns.
		List<long> listKey = CSVDataParser.Instance.ListMakeGainItem;
		for(int i = 0, iCnt = listKey.Count; i < iCnt; ++i)
		{
			long id = listKey[i];
			string key = id.ToString();

			string strTemp = StringManager.Instance.GetString_KR ( item_Stream.GetStringData( key, "ITEM_NAME" ) );
			if(string.IsNullOrEmpty(strTemp) == true)
			{
				continue;
			}

			AddDataTable (ref _table_Make_Item, strTemp, id);

			AddDataTable_Sub(ref _table_Make_Item, ref comm_Stream, item_Stream.GetIntData( key, "ITEM_UNIQUE_USER" ), id);
			AddDataTable_Sub(ref _table_Make_Item, ref comm_Stream, item_Stream.GetIntData( key, "ITEM_UNIQUE_USER2" ), id);
			AddDataTable_Sub(ref _table_Make_Item, ref comm_Stream, item_Stream.GetIntData( key, "ITEM_UNIQUE_USER3" ), id);
			AddDataTable_Sub(ref _table_Make_Item, ref comm_Stream, item_Stream.GetIntData( key, "ITEM_UNIQUE_USER4" ), id);
			AddDataTable_Sub(ref _table_Make_Item, ref comm_Stream, item_Stream.GetIntData( key, "ITEM_UNIQUE_USER5" ), id);
			AddDataTable_Sub(ref _table_Make_Item, ref comm_Stream, item_Stream.GetIntData( key, "ITEM_UNIQUE_USER6" ), id);
		}

		listKey = null;
		item_Stream = null;
		comm_Stream = null;

		_enumerator_Make_Item = _table_Make_Item.GetEnumerator();
	}

	/// <summary>
	/// Collects the ids of entries whose name contains searchName, skipping duplicates, in
	/// Hashtable order rather than sorted order. iCount starts at 1 and grows with each new id, so
	/// the loop stops once 20 ids are held.
	/// </summary>
	List<long> GetList_SearchName(ref IEnumerator tor, string searchName)
	{
		int iCount = 1;


		List<long> listID = new List<long>();

		while(tor.MoveNext () == true)
		{
			if(iCount > 20)
			{
				break;
			}
			
			DictionaryEntry entry = (DictionaryEntry)tor.Current;
			string key = entry.Key.ToString ();
			if(key.Contains(searchName) == true)
			{
				if(entry.Value.GetType () == typeof(long))
				{
					long ID = ((long)entry.Value);
					if(listID.Contains(ID) == false)
					{
						listID.Add(ID);
						++ iCount;
					}
				}
				else
				{
					List<long> listVal = ((List<long>)entry.Value);
					
					for(int i = 0; i < listVal.Count; ++i)
					{
						if(iCount > 20)
						{
							break;
						}

						long ID = listVal[i];
						if(listID.Contains(ID) == false)
						{
							listID.Add(ID);
							++ iCount;
						}
					}
				}
			}
		}
		// Without this, the next search would continue from the end of the enumerator and find
		// nothing.
		tor.Reset ();

		return listID;
	}

	/// <summary>
	/// Returns the text before the first space, so "Fire Dragon" gives "Fire" and " Dragon" gives
	/// an empty string. Null or empty input gives null.
	/// </summary>
	string GetString_Filter(string name)
	{
		if(string.IsNullOrEmpty(name) == false)
		{
			string[] arrTemp = name.Split(_arr_Filter);
			if(arrTemp != null && arrTemp.Length > 0)
			{
				return arrTemp[0];
			}
		}
		return null;
	}
	
	public List<long> GetList_SearchName(SearchType searchType, string searchName)
	{
		// The filtered word only decides whether a search runs at all; the unfiltered searchName
		// is what each case matches against.
		string name = GetString_Filter(searchName);
		if(name != null)
		{
			switch(searchType)
			{
			case SearchType.TRADE_CMD:
			{ return GetList_SearchName(ref _enumerator_Trade_Cmd, searchName); }
			case SearchType.TRADE_ITEM:
			{ return GetList_SearchName(ref _enumerator_Trade_Item, searchName); }

			case SearchType.RESOLUTION_CMD:
			{ return GetList_SearchName(ref _enumerator_Resolution_Cmd, searchName); }
			case SearchType.MAKE_ITEM:
			{ return GetList_SearchName(ref _enumerator_Make_Item, searchName); }
			}
		}


		// Reached when searchName is null or empty, or when searchType is not one of the four
		// defined values.
		return null;
	}
}

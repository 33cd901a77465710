/// <summary>
/// Keeps client-side caches of records, each filled through the key/value access that
/// CSCWarUserInfo and CSCountry inherit from InventoryBase. CSCWarManager holds three separate
/// dictionaries keyed by AID: an overall one, a week one and a month one. CSCountryManager holds
/// one dictionary keyed by country ID. Records are made on demand by get-or-create methods that
/// report through IsNew whether the record was just inserted, while the Find methods return null on
/// a miss. The request method empties all three CWar caches before it sends its command, and the
/// ranking method reads the country and month-point fields to pick at most ten AIDs. MovePosition
/// and its subclasses hold short current and destination coordinates.
/// </summary>
public class CSCWarManager
{
	/// <summary>
	/// Created on the first read of Instance and reused after that.
	/// </summary>
	static CSCWarManager instance;
	
	System.Collections.Generic.Dictionary<long, CSCWarUserInfo> m_CWarUserInfoList = new System.Collections.Generic.Dictionary<long, CSCWarUserInfo>();

    static public CSCWarManager Instance
    {
        get
        {
            if (instance == null) instance = new CSCWarManager();
            return instance;
        }
    }

    /// <summary>
    /// Returns the stored record with IsNew false, or inserts an empty one and returns it with
    /// IsNew true. Example: the first call with AID 5 creates a record, and a second call with 5
    /// returns that same object with IsNew false.
    /// </summary>
    public CSCWarUserInfo GetNewCWarUserInfo(long AID, out bool IsNew)
    {
        if (m_CWarUserInfoList.ContainsKey(AID))
        {
            IsNew = false;
            return m_CWarUserInfoList[AID];
        }

        IsNew = true;
        CSCWarUserInfo NewData = new CSCWarUserInfo();
        m_CWarUserInfoList[AID] = NewData;

        return NewData;
    }


    /// <summary>
    /// Keys are copied to a list before any removal, because removing from a Dictionary while
    /// enumerating it throws InvalidOperationException. Afterwards the overall cache is empty.
    /// </summary>
    public void ReSetCwarUerInfo()
	{
		long AID = CSPlayer.Instance.GetAID();

		System.Collections.Generic.List<long> ToClearDataList= new System.Collections.Generic.List<long> ();
		
		System.Collections.IDictionaryEnumerator it = m_CWarUserInfoList.GetEnumerator();
		
		while ( it.MoveNext() )
		{
			long clearAID = ((System.Collections.Generic.KeyValuePair<long, CSCWarUserInfo>)it.Current).Key;
			ToClearDataList.Add(clearAID);
		}
		
		for (int i = 0; i < ToClearDataList.Count; i++)
		{
			m_CWarUserInfoList.Remove(ToClearDataList[i]);
		}
		
		ToClearDataList.Clear();
		ToClearDataList = null;

	}
	
	/// <summary>
	/// A missing AID gives null instead of the KeyNotFoundException the indexer would throw.
	/// </summary>
	public CSCWarUserInfo FindCWarUserInfo(long AID)
	{
		if ( m_CWarUserInfoList.ContainsKey(AID) == true )
			return m_CWarUserInfoList[AID];
		return null;	
	}


	public System.Collections.Generic.List<long> GetCwarTopRankCountryInUserList(long CountryID)
	{
		LanvoTra.StructSort DataList = new LanvoTra.StructSort();
		
		System.Collections.IDictionaryEnumerator it = m_CWarUserInfoList.GetEnumerator();
		
		while ( it.MoveNext() )
		{
			CSCWarUserInfo NewData = ((System.Collections.Generic.KeyValuePair<long, CSCWarUserInfo>)it.Current).Value;

			long cCountryID;
			NewData.GetData((ushort)LanvoTra.PlayerData.CWarUserVar.CWAR_INFO_COUNTRY_ID, out cCountryID);
			// Only records whose CWAR_INFO_COUNTRY_ID equals the requested CountryID are
			// considered.
			if(CountryID == cCountryID)
			{
				long cTotalPoint; 
				NewData.GetData((ushort)LanvoTra.PlayerData.CWarUserVar.CWAR_INFO_TOTAL_MONTH_POINT, out cTotalPoint);
				
				// Records with zero or negative month points are never ranked, so the result may
				// be shorter than the matching records, or empty.
				if ( cTotalPoint > 0  )
				{
					DataList.AddData(((System.Collections.Generic.KeyValuePair<long, CSCWarUserInfo>)it.Current).Key, cTotalPoint, 0, 0, 0);	

				}
			}
		}

		DataList.Sort(false, true, true, false);

		System.Collections.Generic.List<long> LongList= new System.Collections.Generic.List<long> ();
		int i = 0;
		int rank = 1;
        for (; i < DataList.GetSize(); ++i)
		{
			{
				// rank starts at 1 and grows by one per added key, so the loop stops after ten
				// keys. Example: 15 sorted entries yield the keys at indices 0 to 9, and 4 entries
				// yield all 4.
				if(rank > 10)
					break;
			}
			LanvoTra.LongSortingData pData;
			DataList.GetData(i, out pData);
			
			LongList.Add(pData.KeyValue);
			rank++;
		}

		// The keys have already been copied into LongList, so resetting DataList does not affect
		// the returned list.
		DataList.Reset();

		if(CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("GetCwarTopRankCountryInUserList, countryID: " +
		                      	CountryID + 
		                      	" count:" + LongList.Count + 
		                      	", m_CWarUserInfoList:" + m_CWarUserInfoList.Count);
		}
		
		return LongList;
    }

	/// <summary>
	/// Empties the overall, week and month caches, then sends command 293 with the player's AID.
	/// Until records are added again, every Find method returns null and the ranking list is empty.
	/// </summary>
	public void ReqeustCwarUerinfo()
	{
		if(CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("ReqeustCwarUerinfo count:" + m_CWarUserInfoList.Count);
		}

        ReSetCwarUerInfo();
        ReSetCwarUerInfo_Week();
        ReSetCwarUerInfo_Month();

        long cAID = CSPlayer.Instance.GetAID();

		bool bTest = CSGameConnector.Instance.SendCommandOne((LanvoTra.PacketCommandID)293, LanvoTra.VarOwnerType.CommandOwnerType, cAID);

    }


	#region Week
	/// <summary>
	/// Separate from the overall and month caches, so the reset and lookup methods for one cache
	/// never touch the others.
	/// </summary>
	System.Collections.Generic.Dictionary<long, CSCWarUserInfo> m_CWarUserInfoList_Week = new System.Collections.Generic.Dictionary<long, CSCWarUserInfo>();
	/// <summary>
	/// Get-or-create for the week cache, with the same IsNew rule as GetNewCWarUserInfo.
	/// </summary>
	public CSCWarUserInfo GetNewCWarUserInfo_Week(long AID, out bool IsNew)
	{
		if (m_CWarUserInfoList_Week.ContainsKey(AID))
		{
			IsNew = false;
			return m_CWarUserInfoList_Week[AID];
		}
		
		IsNew = true;
		CSCWarUserInfo NewData = new CSCWarUserInfo();
		m_CWarUserInfoList_Week[AID] = NewData;
		
		return NewData;
	}
	
	
	public void ReSetCwarUerInfo_Week()
	{
		long AID = CSPlayer.Instance.GetAID();
		
		System.Collections.Generic.List<long> ToClearDataList= new System.Collections.Generic.List<long> ();
		
		System.Collections.IDictionaryEnumerator it = m_CWarUserInfoList_Week.GetEnumerator();
		
		while ( it.MoveNext() )
		{
			long clearAID = ((System.Collections.Generic.KeyValuePair<long, CSCWarUserInfo>)it.Current).Key;
			ToClearDataList.Add(clearAID);
		}
		
		for (int i = 0; i < ToClearDataList.Count; i++)
		{
			m_CWarUserInfoList_Week.Remove(ToClearDataList[i]);
		}
		
		ToClearDataList.Clear();
		ToClearDataList = null;

	}
	
	public CSCWarUserInfo FindCWarUserInfo_Week(long AID)
	{
		if ( m_CWarUserInfoList_Week.ContainsKey(AID) == true )
			return m_CWarUserInfoList_Week[AID];
		return null;	
	}
	
	/// <summary>
	/// Returns the live dictionary, not a copy, so callers see later inserts and resets, and their
	/// own changes alter the cache.
	/// </summary>
	public System.Collections.Generic.Dictionary<long, CSCWarUserInfo > GetCWarUserInfo_Week()
	{
		return m_CWarUserInfoList_Week;
	}
	#endregion
	
	#region Month
	System.Collections.Generic.Dictionary<long, CSCWarUserInfo> m_CWarUserInfoList_Month = new System.Collections.Generic.Dictionary<long, CSCWarUserInfo>();
	/// <summary>
	/// Get-or-create for the month cache, with the same IsNew rule as GetNewCWarUserInfo.
	/// </summary>
	public CSCWarUserInfo GetNewCWarUserInfo_Month(long AID, out bool IsNew)
	{
		if (m_CWarUserInfoList_Month.ContainsKey(AID))
		{
			IsNew = false;
			return m_CWarUserInfoList_Month[AID];
		}
		
		IsNew = true;
		CSCWarUserInfo NewData = new CSCWarUserInfo();
		m_CWarUserInfoList_Month[AID] = NewData;
		
		return NewData;
	}
	
	
	public void ReSetCwarUerInfo_Month()
	{
		long AID = CSPlayer.Instance.GetAID();
		
		System.Collections.Generic.List<long> ToClearDataList= new System.Collections.Generic.List<long> ();
		
		System.Collections.IDictionaryEnumerator it = m_CWarUserInfoList_Month.GetEnumerator();
		
		while ( it.MoveNext() )
		{
			long clearAID = ((System.Collections.Generic.KeyValuePair<long, CSCWarUserInfo>)it.Current).Key;
			ToClearDataList.Add(clearAID);
		}
		
		for (int i = 0; i < ToClearDataList.Count; i++)
		{
			m_CWarUserInfoList_Month.Remove(ToClearDataList[i]);
		}
		
		ToClearDataList.Clear();
		ToClearDataList = null;

	}
	
	public CSCWarUserInfo FindCWarUserInfo_Month(long AID)
	{
		if ( m_CWarUserInfoList_Month.ContainsKey(AID) == true )
			return m_CWarUserInfoList_Month[AID];
		return null;	
	}
	
	/// <summary>
	/// Returns the live month dictionary, so a later ReSetCwarUerInfo_Month also empties what the
	/// caller holds.
	/// </summary>
	public System.Collections.Generic.Dictionary<long, CSCWarUserInfo > GetCWarUserInfo_Month()
	{
		return m_CWarUserInfoList_Month;
	}
	#endregion

}

public class CSCWarUserInfo : LanvoTra.PlayerData.InventoryBase, System.IComparable<CSCWarUserInfo>
{
	public CSCWarUserInfo()
		: base() { }
	
	/// <summary>
	/// Computes the other record's month points minus this record's, so under a sort the higher
	/// total comes first. Example: this 100 and other 300 give 200, which places this after other.
	/// </summary>
	int System.IComparable<CSCWarUserInfo>.CompareTo(CSCWarUserInfo other)
	{
		long atk, rankTop;
		GetData((ushort)LanvoTra.PlayerData.CWarUserVar.CWAR_INFO_TOTAL_MONTH_POINT, out atk);
		other.GetData((ushort)LanvoTra.PlayerData.CWarUserVar.CWAR_INFO_TOTAL_MONTH_POINT, out rankTop);		
		return (int)(rankTop - atk);
	}
	
	public override void UpdateDataPair(System.Collections.Generic.List<LanvoTra.VarDataPair> DataList)
	{
		base.UpdateDataPair(DataList);
	}
}
	
public class CSCountry : LanvoTra.PlayerData.InventoryBase
{
	public CSCountry()
		: base() { }
	
	/// <summary>
	/// The base class applies the values first. Only after the DB data has downloaded, each pair
	/// whose Var is COUNTRY_MAX_RANK triggers a nation-button refresh, once per such pair.
	/// </summary>
	public override void UpdateDataPair(System.Collections.Generic.List<LanvoTra.VarDataPair> DataList)
	{		
		base.UpdateDataPair(DataList);
		
		if( CSPlayer.Instance.IsDBDataDownLoaded )
		{
			for(int i = 0; i < DataList.Count; i++)
			{
				LanvoTra.VarDataPair DataPair = DataList[i];
			
				if( DataPair.Var == (int)LanvoTra.PlayerData.CountryVar.COUNTRY_MAX_RANK )
				{
					MelbeTra.GUIManager.Instance.Update5560_WIN_NationButtons();
				}
			}
		}
	}

}
public class CSCountryManager
{
    static CSCountryManager instance;

    System.Collections.Generic.Dictionary<long, CSCountry> m_countryList = new System.Collections.Generic.Dictionary<long, CSCountry>();

    static public CSCountryManager Instance
    {
        get
        {
            if (instance == null) instance = new CSCountryManager();
            return instance;
        }
    }

    /// <summary>
    /// Get-or-create keyed by country ID, with the same IsNew convention as the CWar caches.
    /// </summary>
    public CSCountry GetNewCountry(long CountryID, out bool IsNew)
	{
		if (m_countryList.ContainsKey(CountryID))
		{
			IsNew = false;
			return m_countryList[CountryID];
		}

		IsNew = true;
		CSCountry NewData = new CSCountry();
		m_countryList[CountryID] = NewData;

		return NewData;
	}

	public CSCountry FindCountry(long CountryID)
	{
		if (m_countryList.ContainsKey(CountryID))
			return m_countryList[CountryID];
		return null;
	}

    /// <summary>
    /// True only when the country is cached and COUNTRY_CAN_SELECT is exactly 1. An uncached
    /// country, or any other value such as 0 or 2, gives false.
    /// </summary>
    public bool IsSelectable(long CountryID)
    {
        CSCountry _country = FindCountry(CountryID);
        if (_country != null)
        {
            long _canSelect;
            _country.GetData((ushort)LanvoTra.PlayerData.CountryVar.COUNTRY_CAN_SELECT, out _canSelect);
            if (_canSelect == 1)
            {
                return true;
            }
        }
        return false;
    }
}

public class MovePosition
{
    public short CurPosX;
	public short CurPosY;
    public short DesPosX;
    public short DesPosY;

    public void SetZero()
    {
        CurPosX = 0;
        CurPosY = 0;
        DesPosX = 0;
        DesPosY = 0;

    }

    //走过图的距离
    public void SetCurPosX(float disPosX, float distanceX)
    {
        // The sign of disPosX picks the direction and distanceX the size, and zero counts as
        // negative. The cast drops the fraction, e.g. disPosX 3 with distanceX 2.7 adds 2.
        CurPosX += (short)((disPosX > 0) ? distanceX : -distanceX);
    }

    public void SetCurPosY(float disPosY, float distanceY)
    {
        // Same rule on the Y axis, e.g. disPosY -1 with distanceY 4.9 subtracts 4.
        CurPosY += (short)((disPosY > 0) ? distanceY : -distanceY);
    }

    public void SetSyncPos()
    {
    }
}

//move信息
public class MoveInfo : MovePosition
{
	public short Size;
    public short Speed;
    public System.DateTime StartTime;

    public MoveInfo()
    {

    }
}

public class MoveInfo_Client : MovePosition
{
	public bool IsInit;

    public MoveInfo_Client()
    {
    }

    /// <summary>
    /// Zeroes all four coordinates and clears IsInit.
    /// </summary>
    public void Init()
    {
        SetZero();
        IsInit = false;
    }
}

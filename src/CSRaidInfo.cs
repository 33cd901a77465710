/*
 * Holds raid rankings and this guild's raid data, decoded from server byte payloads, and returns
 * them as ID lists ordered by LanvoTra.StructSort or as single lookups. Each Parse method reads a
 * buffer one record at a time with DralaTec.CInputBuffer, reading varints and advancing by the
 * bytes each record used. ParseMyGuildRaidInfoList must add a raid under its REID before
 * ParseMyGuildRaidInfoUserDealPointList can attach member records to it. InitMyGuildRaidUserList
 * then merges those records into the per-AID totals that the AID lookups read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSRaidInfo
{
	// How a guild raid ended (finishingType from the server; 0 while running). Plain values.
	public enum RaidBattleResult
	{
		WIN = 1,
		LOSE = 2,
	}

	// Raid the rank rotation asks for (sent as RequestRaidInfo's nation key). Plain value.
	public enum RaidType
	{
		PKGlobalRaid = 0,
	}

	/// <summary>
	/// One row of the personal raid ranking, as read by ParseRaidPersonalRankList.
	/// </summary>
	public class RaidPersonalGlobalInfo
	{
		public int AID;
		public long dealPoint;
	}

	/// <summary>
	/// One row of the guild raid ranking, read in the order GEID, dealPoint, TroopPosID, curStep.
	/// </summary>
	public class RaidGuildGlobalInfo
	{
		public long GEID;
		public long dealPoint;
		public int TroopPosID;
		public int curStep;
	}

	/// <summary>
	/// One member's record, either for a single raid (inside MyGuildRaidInfo) or merged over all
	/// raids (in _myGuildRaidUserDic).
	/// </summary>
	public class MyGuildRaidUserDealPoint
	{
		public int AID;
		public long dealPoint;
		public int attackCount;

		/// <summary>
		/// Read as a 32-bit varint, so it stays an int. When raids are merged, the largest value is
		/// kept rather than summed.
		/// </summary>
		public int firstDealPoint;
	}

	/// <summary>
	/// One guild raid keyed by REID. The same object is updated when its REID is parsed again, so
	/// its member list is kept.
	/// </summary>
	public class MyGuildRaidInfo
	{
		public long REID;
		public int TroopPosID;
		public int CallerAID;
		public int LastAID;
		public int curStep;
		public int finishingType;
		public long spawnTime;

		/// <summary>
		/// ParseMyGuildRaidInfoUserDealPointList only appends to this list, so a record sent twice
		/// appears twice.
		/// </summary>
		public List<MyGuildRaidUserDealPoint> m_myGuildraidInfoUserDealPoint = new List<MyGuildRaidUserDealPoint>();

		/// <summary>
		/// Returns the member AIDs in StructSort's order, with dealPoint passed as Key1 and
		/// attackCount as Key2. An empty member list gives an empty result.
		/// </summary>
		public List<long> GetMyGuildraidInfoUserDealPoint()
		{
			LanvoTra.StructSort SortingData = new LanvoTra.StructSort();

			foreach (MyGuildRaidUserDealPoint Data in m_myGuildraidInfoUserDealPoint)
			{
				SortingData.AddData(Data.AID, Data.dealPoint, Data.attackCount, 0, 0);
			}

			SortingData.Sort(false, false, false, false);

			List<long> sortedIDList = new List<long>();

			for (int i = 0, size = SortingData.GetSize(); i < size; ++i)
			{
				LanvoTra.LongSortingData sortedData;

				SortingData.GetData(i, out sortedData);

				sortedIDList.Add(sortedData.KeyValue);
			}

			SortingData.Reset();

			return sortedIDList;
		}

		public void Clear()
		{
			m_myGuildraidInfoUserDealPoint.Clear();
		}
	}

	/// <summary>
	/// Created on first access through Instance.
	/// </summary>
	private static CSRaidInfo instance = null;

	private List<RaidPersonalGlobalInfo> m_raidPersonalInfo = new List<RaidPersonalGlobalInfo>();

	private List<RaidGuildGlobalInfo> m_raidGuildInfo = new List<RaidGuildGlobalInfo>();

	private Dictionary<long, MyGuildRaidInfo> m_myGuildraidInfo = new Dictionary<long, MyGuildRaidInfo>();

	/// <summary>
	/// Per-AID totals over all raids. This stays empty until InitMyGuildRaidUserList runs after
	/// parsing.
	/// </summary>
	private Dictionary<long, MyGuildRaidUserDealPoint>
		_myGuildRaidUserDic = new Dictionary<long, MyGuildRaidUserDealPoint>();

	/// <summary>
	/// Maps AID to firstDealPoint. Each call to ParseRaidFirstDPPerSonalOrderList replaces the
	/// whole map.
	/// </summary>
	private Dictionary<long, long> _raidFirstDPPersonalOrderDic = new Dictionary<long, long>();

	public CSRaidInfo() {}

	public static CSRaidInfo Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CSRaidInfo();
			}

			return instance;
		}
	}

	/// <summary>
	/// Appends one entry per record (AID, then dealPoint) without clearing, so repeated calls add
	/// to the list until ClearRaidInfo runs. length counts the payload bytes still unread.
	/// </summary>
	public void ParseRaidPersonalRankList(int length, byte[] buffer)
	{
		int offset = 0;

		while (length > 0)
		{
			// A new reader starts at the current offset for each record, and the loop takes
			// buf.Length() as that record's size. For example, records of 3 and 4 bytes move
			// offset 0→3→7 and length 7→4→0.
			DralaTec.CInputBuffer buf = new DralaTec.CInputBuffer(buffer, offset);

			RaidPersonalGlobalInfo info = new RaidPersonalGlobalInfo();

			info.AID = buf.ReadVarint32();
			info.dealPoint = buf.ReadVarint64();

			offset += buf.Length();
			length -= buf.Length();

			m_raidPersonalInfo.Add(info);

			if (CSUtils.IsDebug())
				Debug.Log(" ParseRaidPersonalRankList AID:" + info.AID + " dealPoint: " + info.dealPoint);
		}

		if (CSUtils.IsDebug())
			Debug.Log("ParseRaidPersonalRankList buffer length: " + length);
	}

	/// <summary>
	/// Returns AIDs in StructSort's order, with dealPoint passed as Key1.
	/// </summary>
	public List<long> GetRaidPersonalInfoList()
	{
		LanvoTra.StructSort SortingData = new LanvoTra.StructSort();

		foreach (RaidPersonalGlobalInfo Data in m_raidPersonalInfo)
		{
			SortingData.AddData(Data.AID, Data.dealPoint, 0, 0, 0);
		}

		SortingData.Sort(false, false, false, false);

		List<long> sortedIDList = new List<long>();

		for (int i = 0, size = SortingData.GetSize(); i < size; ++i)
		{
			LanvoTra.LongSortingData sortedData;

			SortingData.GetData(i, out sortedData);

			sortedIDList.Add(sortedData.KeyValue);
		}

		SortingData.Reset();

		return sortedIDList;
	}

	public RaidPersonalGlobalInfo GetRaidPersonalInfo(long aID)
	{
		foreach (RaidPersonalGlobalInfo _RaidPersonalGlobalInfo in m_raidPersonalInfo)
		{
			if (_RaidPersonalGlobalInfo.AID == aID)
			{
				return _RaidPersonalGlobalInfo;
			}
		}

		return null;
	}

	/// <summary>
	/// Uses the same record loop as ParseRaidPersonalRankList and also appends without clearing.
	/// </summary>
	public void ParseRaidGuildRankList(int length, byte[] buffer)
	{
		int offset = 0;

		while (length > 0)
		{
			DralaTec.CInputBuffer buf = new DralaTec.CInputBuffer(buffer, offset);

			RaidGuildGlobalInfo info = new RaidGuildGlobalInfo();

			info.GEID = buf.ReadVarint64();
			info.dealPoint = buf.ReadVarint64();
			info.TroopPosID = buf.ReadVarint32();
			info.curStep = buf.ReadVarint32();

			offset += buf.Length();
			length -= buf.Length();

			m_raidGuildInfo.Add(info);
		}
	}

	/// <summary>
	/// Returns GEIDs in StructSort's order, with dealPoint as Key1 and curStep as Key2.
	/// </summary>
	public List<long> GetRaidGuildInfoList()
	{
		LanvoTra.StructSort SortingData = new LanvoTra.StructSort();

		foreach (RaidGuildGlobalInfo Data in m_raidGuildInfo)
		{
			SortingData.AddData(Data.GEID, Data.dealPoint, Data.curStep, 0, 0);
		}

		SortingData.Sort(false, false, false, false);

		List<long> sortedIDList = new List<long>();

		for (int i = 0, size = SortingData.GetSize(); i < size; ++i)
		{
			LanvoTra.LongSortingData sortedData;

			SortingData.GetData(i, out sortedData);

			sortedIDList.Add(sortedData.KeyValue);
		}

		SortingData.Reset();

		return sortedIDList;
	}

	public RaidGuildGlobalInfo GetGetRaidGuildInfo(long guildID)
	{
		foreach (RaidGuildGlobalInfo info in m_raidGuildInfo)
		{
			if (info.GEID == guildID)
				return info;
		}

		return null;
	}

	public MyGuildRaidInfo GetGuildRaidInfo(long REID)
	{
		if (m_myGuildraidInfo.ContainsKey(REID))
		{
			return m_myGuildraidInfo[REID];
		}

		return null;
	}

	/// <summary>
	/// Among this guild's raids whose troop position belongs to the given nation, returns the one
	/// with the latest spawnTime. A nation ID of zero or less, or no matching raid, gives null.
	/// </summary>
	public MyGuildRaidInfo GetLastRaidInfoByNationGID(long a_NationGID)
	{
		MyGuildRaidInfo myGuildRaidInfoFromLastTime = null;

		// Invalid NationID
		if (a_NationGID <= 0)
		{
			return myGuildRaidInfoFromLastTime;
		}

		List<long> curNationIDList = new List<long>();

		foreach (var a_myGuildraidInfo in m_myGuildraidInfo.Values)
		{
			// Two CSV lookups link a raid to a nation: the raid's TroopPosID gives TPOS_NAT, and
			// that value picks the Nation row whose NAT_INDEX is compared.
			long TroopPosNAT = CSVDataParser.Instance.GetCSVIntData(
				"TroopsPosition", "TPOS_NAT", a_myGuildraidInfo.TroopPosID);
			long TargetNationID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", TroopPosNAT);

			if (a_NationGID == TargetNationID)
			{
				curNationIDList.Add(a_myGuildraidInfo.REID);
			}
		}

		// The first match is taken up front, so a result exists even if no spawnTime is above
		// zero.
		if (curNationIDList.Count > 0)
		{
			long key = curNationIDList[0];
			myGuildRaidInfoFromLastTime = m_myGuildraidInfo[key];
		}

		long MaxTime = 0;

		// The strict greater-than keeps the earlier raid on ties: spawn times 5, 9 and 9 select
		// the first raid with 9.
		for (int i = 0; i < curNationIDList.Count; ++i)
		{
			long curKey = curNationIDList[i];
			long curTime = m_myGuildraidInfo[curKey].spawnTime;

			if (curTime > MaxTime)
			{
				myGuildRaidInfoFromLastTime = m_myGuildraidInfo[curKey];
				MaxTime = curTime;
			}
		}

		return myGuildRaidInfoFromLastTime;
	}

	/// <summary>
	/// Searches one raid's member list, unlike GetmyGuildRaidInfoByAID, which reads the totals over
	/// all raids.
	/// </summary>
	public MyGuildRaidUserDealPoint GetMyGuildRaidUserDealPoint(long raidEID, long aID)
	{
		MyGuildRaidInfo myGuildRaidInfo = GetGuildRaidInfo(raidEID);

		if (myGuildRaidInfo != null)
		{
			for (int i = 0, falg = myGuildRaidInfo.m_myGuildraidInfoUserDealPoint.Count; i < falg; ++i)
			{
				if (myGuildRaidInfo.m_myGuildraidInfoUserDealPoint[i].AID == aID)
				{
					return myGuildRaidInfo.m_myGuildraidInfoUserDealPoint[i];
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Each record starts with the REID of a stored raid, followed by AID, dealPoint, attackCount
	/// and firstDealPoint.
	/// </summary>
	public void ParseMyGuildRaidInfoUserDealPointList(int length, byte[] buffer)
	{
		int offset = 0;

		while (length > 0)
		{
			DralaTec.CInputBuffer buf = new DralaTec.CInputBuffer(buffer, offset);

			// Parsing for key
			long key = buf.ReadVarint64();

			var myGuildRaidInfo = GetGuildRaidInfo(key);
			// An unknown REID ends the loop, so that record and all records after it are dropped.
			if (myGuildRaidInfo == null)
			{
				if (CSUtils.IsDebug())
					Debug.LogError("ParseMyGuildRaidInfoUserDealPointList reid not exist " + key);
				break;
			}

			MyGuildRaidUserDealPoint info = new MyGuildRaidUserDealPoint();

			info.AID = buf.ReadVarint32();
			info.dealPoint = buf.ReadVarint64();
			info.attackCount = buf.ReadVarint32();
			info.firstDealPoint = buf.ReadVarint32();

			offset += buf.Length();
			length -= buf.Length();

			myGuildRaidInfo.m_myGuildraidInfoUserDealPoint.Add(info);

			if (CSUtils.IsDebug())
				Debug.Log(" MyGuildUserDealPoint REID" + key + " aid:" + info.AID + " dealPoint: " + info.dealPoint +
				          " attackCount:" + info.attackCount);
		}

		if (CSUtils.IsDebug())
			Debug.Log("ParseMyGuildUserDealPoint buffer length: " + length);
	}

	/// <summary>
	/// Rebuilds the map, adding entries in StructSort's order with firstDealPoint as Key1. If an
	/// AID appears twice in the payload, Dictionary.Add throws.
	/// </summary>
	public void ParseRaidFirstDPPerSonalOrderList(int length, byte[] buffer)
	{
		_raidFirstDPPersonalOrderDic.Clear();
		LanvoTra.StructSort SortingData = new LanvoTra.StructSort();

		int offset = 0;

		while (length > 0)
		{
			DralaTec.CInputBuffer buf = new DralaTec.CInputBuffer(buffer, offset);

			int AID = buf.ReadVarint32();
			int firstDealPoint = buf.ReadVarint32();

			SortingData.AddData(AID, firstDealPoint, 0, 0, 0);

			offset += buf.Length();
			length -= buf.Length();
		}

		SortingData.Sort(false, false, false, false);

		for (int i = 0, size = SortingData.GetSize(); i < size; ++i)
		{
			LanvoTra.LongSortingData sortedData;

			SortingData.GetData(i, out sortedData);

			_raidFirstDPPersonalOrderDic.Add(sortedData.KeyValue, sortedData.Key1);
		}

		SortingData.Reset();
	}

	/// <summary>
	/// Inserts or updates raids by REID. After the key, each record carries TroopPosID, CallerAID,
	/// LastAID, curStep, finishingType and spawnTime.
	/// </summary>
	public void ParseMyGuildRaidInfoList(int length, byte[] buffer)
	{
		int offset = 0;

		while (length > 0)
		{
			DralaTec.CInputBuffer buf = new DralaTec.CInputBuffer(buffer, offset);

			// Parsing for key
			long key = buf.ReadVarint64();

			// Check and Add
			if (m_myGuildraidInfo.ContainsKey(key))
			{
				// An existing raid is updated in place rather than replaced, so member records
				// already attached to it are kept.
				MyGuildRaidInfo info = m_myGuildraidInfo[key];

				info.REID = key;
				info.TroopPosID = buf.ReadVarint32();
				info.CallerAID = buf.ReadVarint32();
				info.LastAID = buf.ReadVarint32();
				info.curStep = buf.ReadVarint32();
				info.finishingType = buf.ReadVarint32();
				info.spawnTime = buf.ReadVarint64();
			}
			else
			{
				MyGuildRaidInfo info = new MyGuildRaidInfo();
				info.REID = key;
				info.TroopPosID = buf.ReadVarint32();
				info.CallerAID = buf.ReadVarint32();
				info.LastAID = buf.ReadVarint32();
				info.curStep = buf.ReadVarint32();
				info.finishingType = buf.ReadVarint32();
				info.spawnTime = buf.ReadVarint64();
				m_myGuildraidInfo.Add(key, info);
			}

			offset += buf.Length();
			length -= buf.Length();

			MyGuildRaidInfo _myGuildRaidInfo = m_myGuildraidInfo[key];

			if (CSUtils.IsDebug())
				Debug.Log(" ParseMyGuildRaidInfoList GEID:" + _myGuildRaidInfo.REID + " TroopPosID: " +
				          _myGuildRaidInfo.TroopPosID);
			if (CSUtils.IsDebug())
				Debug.Log(" CallerAID:" + _myGuildRaidInfo.CallerAID + " LastAID: " + _myGuildRaidInfo.LastAID);
			if (CSUtils.IsDebug())
				Debug.Log(" curStep :" + _myGuildRaidInfo.curStep + " finishingType: " + _myGuildRaidInfo.finishingType);
			DateTime time = CSUtils.GetConvertedDateTimeFromLong(_myGuildRaidInfo.spawnTime);
			if (CSUtils.IsDebug())
				Debug.Log(" spawnTime :" + time.ToString());
		}

		if (CSUtils.IsDebug())
			Debug.Log("ParseMyGuildRaidInfoList buffer length: " + length);
	}

	public List<long> GetMyGuildRaidInfoList()
	{
		LanvoTra.StructSort SortingData = new LanvoTra.StructSort();

		foreach (MyGuildRaidInfo Data in m_myGuildraidInfo.Values)
		{
			SortingData.AddData(Data.REID, Data.spawnTime, 0, 0, 0);
		}

		SortingData.Sort(false, false, false, false);

		List<long> sortedIDList = new List<long>();

		for (int i = 0, size = SortingData.GetSize(); i < size; ++i)
		{
			LanvoTra.LongSortingData sortedData;

			SortingData.GetData(i, out sortedData);

			sortedIDList.Add(sortedData.KeyValue);
		}

		SortingData.Reset();

		return sortedIDList;
	}

	/// <summary>
	/// Merges every raid's entries into one per AID. dealPoint and attackCount are summed and the
	/// largest firstDealPoint is kept. For example, (100, 2, 5) and (50, 1, 8) become (150, 3, 8).
	/// The dictionary is emptied first, so a second call rebuilds the totals from the raid values.
	/// </summary>
	public void InitMyGuildRaidUserList()
	{
		LanvoTra.StructSort SortingData = new LanvoTra.StructSort();

		_myGuildRaidUserDic.Clear();

		foreach (MyGuildRaidInfo raidInfo in m_myGuildraidInfo.Values)
		{
			foreach (MyGuildRaidUserDealPoint Data in raidInfo.m_myGuildraidInfoUserDealPoint)
			{
				if (_myGuildRaidUserDic.ContainsKey(Data.AID))
				{
					_myGuildRaidUserDic[Data.AID].dealPoint += Data.dealPoint;
					_myGuildRaidUserDic[Data.AID].attackCount += Data.attackCount;
					_myGuildRaidUserDic[Data.AID].firstDealPoint = Math.Max(_myGuildRaidUserDic[Data.AID].firstDealPoint,
						Data.firstDealPoint);
				}
				else
				{
					MyGuildRaidUserDealPoint _myGuildRaidUserDealPoint = new MyGuildRaidUserDealPoint();
					_myGuildRaidUserDealPoint.AID = Data.AID;
					_myGuildRaidUserDealPoint.dealPoint = Data.dealPoint;
					_myGuildRaidUserDealPoint.attackCount = Data.attackCount;
					_myGuildRaidUserDealPoint.firstDealPoint = Data.firstDealPoint;
					_myGuildRaidUserDic.Add(Data.AID, _myGuildRaidUserDealPoint);
				}
			}
		}

		// The merged totals go through StructSort with dealPoint, attackCount and firstDealPoint
		// as Key1 to Key3.
		foreach (MyGuildRaidUserDealPoint Data in _myGuildRaidUserDic.Values)
		{
			SortingData.AddData(Data.AID, Data.dealPoint, Data.attackCount, Data.firstDealPoint, 0);
		}

		SortingData.Sort(false, false, false, false);

		// The dictionary is refilled with new objects in sorted order. Objects returned by
		// GetmyGuildRaidInfoByAID before this point are no longer held by it.
		_myGuildRaidUserDic.Clear();

		for (int i = 0, size = SortingData.GetSize(); i < size; ++i)
		{
			LanvoTra.LongSortingData sortedData;

			SortingData.GetData(i, out sortedData);

			MyGuildRaidUserDealPoint _myGuildRaidUserDealPoint = new MyGuildRaidUserDealPoint();

			_myGuildRaidUserDealPoint.AID = (int)sortedData.KeyValue;
			_myGuildRaidUserDealPoint.dealPoint = sortedData.Key1;
			_myGuildRaidUserDealPoint.attackCount = (int)sortedData.Key2;
			_myGuildRaidUserDealPoint.firstDealPoint = (int)sortedData.Key3;

			_myGuildRaidUserDic.Add(_myGuildRaidUserDealPoint.AID, _myGuildRaidUserDealPoint);
		}

		SortingData.Reset();
	}

	/// <summary>
	/// Returns 0 until InitMyGuildRaidUserList has filled the merged totals.
	/// </summary>
	public long GetTotalMyGuildDealCount()
	{
		long totalCount = 0;

		foreach (MyGuildRaidUserDealPoint _myGuildRaidUserDealPoint in _myGuildRaidUserDic.Values)
		{
			totalCount += _myGuildRaidUserDealPoint.dealPoint;
		}

		return totalCount;
	}

	/// <summary>
	/// Empties every store, clearing each raid's member list before the raid map itself.
	/// IsOpenJewelRaidUI is left unchanged.
	/// </summary>
	public void ClearRaidInfo()
	{
		_raidFirstDPPersonalOrderDic.Clear();
		m_raidPersonalInfo.Clear();
		m_raidGuildInfo.Clear();

		foreach (MyGuildRaidInfo _myGuildRaidInfo in m_myGuildraidInfo.Values)
		{
			_myGuildRaidInfo.Clear();
		}

		m_myGuildraidInfo.Clear();
		_myGuildRaidUserDic.Clear();
	}

	/// <summary>
	/// Returns the AIDs from the merged totals that GuildManager reports as members of the player's
	/// guild.
	/// </summary>
	public List<long> GetMyGuildRaidInfoByAIDList()
	{
		List<long> aidList = new List<long>();

		foreach (long aid in _myGuildRaidUserDic.Keys)
		{
			if (LanvoTra.PlayerData.GuildManager.Instance.CheckIsMyGuidMember(aid))
				aidList.Add(aid);
		}

		return aidList;
	}

	public MyGuildRaidUserDealPoint GetmyGuildRaidInfoByAID(long aID)
	{
		if (_myGuildRaidUserDic.ContainsKey(aID))
		{
			return _myGuildRaidUserDic[aID];
		}

		return null;
	}

	public List<long> GetRaidFirstDPPersonalOrderList()
	{
		List<long> raidFirstDPOrderList = new List<long>();

		foreach (long aID in _raidFirstDPPersonalOrderDic.Keys)
		{
			raidFirstDPOrderList.Add(aID);
		}

		return raidFirstDPOrderList;
	}

	/// <summary>
	/// Returns 0 for an AID that is not in the map, so a missing entry and a stored zero look the
	/// same.
	/// </summary>
	public long GetRaidFirstPoint(long aID)
	{
		if (_raidFirstDPPersonalOrderDic.ContainsKey(aID))
		{
			return _raidFirstDPPersonalOrderDic[aID];
		}

		return 0;
	}

	/// <summary>
	/// Uses the value from ParseRaidFirstDPPerSonalOrderList first. If the player is not there, it
	/// falls back to the merged totals, and returns 0 when neither holds the player.
	/// </summary>
	public long GetMyRaidFirstPoint()
	{
		long myAid = CSPlayer.Instance.GetAID();

		if (_raidFirstDPPersonalOrderDic.ContainsKey(myAid))
		{
			return _raidFirstDPPersonalOrderDic[myAid];
		}

		var myGuildRaidUserDealPoint = GetmyGuildRaidInfoByAID(myAid);

		if (myGuildRaidUserDealPoint != null)
		{
			return myGuildRaidUserDealPoint.firstDealPoint;
		}

		return 0;
	}

	public bool IsOpenJewelRaidUI { get; set; }
}

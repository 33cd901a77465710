/*
 * Caches free-war records from server packets in two maps keyed by free-war number: one for this
 * server's wars and one for shared rankings from other servers. Each parse method walks a byte
 * buffer record by record, creating or updating FreeWarBasicInfo entries and attaching per-user
 * FreeWarOneUserInfo rows keyed by aid. Local user rows are kept only if their war's basic record
 * was parsed first, while shared records create their war entry themselves. Lookups find a war by
 * number, or the newest one, then a user by aid, returning null or 0 when nothing matches.
 * Request_ShareFreewarRanking sends the shared-ranking query, and Receive_ShareFreewarRanking only
 * refreshes the ranking view.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;
using MelbeTra;

public class CSFreeWar  {

	#region class bestranking
	/// <summary>
	/// One war, holding its user rows keyed by aid. IsfreeWarOneUserInfo turns true once any row is
	/// added and goes back to false on Clear.
	/// </summary>
	public class FreeWarBasicInfo
	{
		public long number;
		public long startTime;
		private bool _isfreeWarOneUserInfo = false;

		Dictionary<long, FreeWarOneUserInfo> m_freeWarOneUserInfoDic = new Dictionary<long, FreeWarOneUserInfo>();

		public FreeWarBasicInfo(long num, long time)
		{
			number = num;
			startTime = time;
		}

		public bool IsfreeWarOneUserInfo
		{
			get { return _isfreeWarOneUserInfo; }
		}

		public void UpdateValiable(long num, long time)
		{
			number = num;
			startTime = time;
		}

		public void Clear()
		{
			_isfreeWarOneUserInfo = false;
			m_freeWarOneUserInfoDic.Clear();
		}

		public void AddFreeWarOneUserInfo(FreeWarOneUserInfo oneuserinfo)
		{
			// An existing row is updated in place, so any reference already held to that object
			// sees the new values.
			if (!m_freeWarOneUserInfoDic.ContainsKey(oneuserinfo.aid))
			{
				m_freeWarOneUserInfoDic.Add(oneuserinfo.aid, oneuserinfo);
			}
			else
			{
				m_freeWarOneUserInfoDic[oneuserinfo.aid].UpdateFreeWarOneUserInfo(oneuserinfo);
			}

			_isfreeWarOneUserInfo = true;
		}

		public FreeWarOneUserInfo GetFreeWarOneUserInfo(long aid)
		{
			if (m_freeWarOneUserInfoDic.ContainsKey(aid))
			{
				return m_freeWarOneUserInfoDic[aid];
			}
			return null;
		}

		/// <summary>
		/// Sorts the user rows by order, smallest first, and returns up to limtCout aids. For
		/// example, rows with orders 3, 1 and 2 and a limit of 2 return the aids for orders 1 and
		/// 2. A limit of 0 or less returns an empty list.
		/// </summary>
		public List<long> GetFreeWarOneUserAIDList(int limtCout)
		{
			List<long> aidList = new List<long>();
			int addCount = 0;

			// 유저 랭킹 정보 정렬
			var oneUserInfoList = from pair in m_freeWarOneUserInfoDic orderby pair.Value.order ascending select pair;

			foreach (var info in oneUserInfoList)
			{
				if (addCount >= limtCout)
				{
					break;
				}
				aidList.Add(info.Key);
				addCount++;
			}
			return aidList;
		}
	}

	public class FreeWarOneUserInfo
	{
		public long number;
		public long aid;
		public long serverID;
		public int gainpoint;
		public int wincount;
		public int losecount;
		public int order;
		public int level;
		public long guildEID;
		public int countryid;
		public string name;

		public void UpdateFreeWarOneUserInfo(FreeWarOneUserInfo info)
		{
			number = info.number;
			aid = info.aid;
			serverID = info.serverID;
			gainpoint = info.gainpoint;
			wincount = info.wincount;
			losecount = info.losecount;
			order = info.order;
			level = info.level;
			guildEID = info.guildEID;
			countryid = info.countryid;
			name = info.name;
		}
	}
	#endregion

#region member
	private static CSFreeWar instance;

#region freewar world boss variable
	// free war basic info
	Dictionary<long, FreeWarBasicInfo> m_freeWarBasicInfoDic = new Dictionary<long, FreeWarBasicInfo>();
#endregion

#region SHARE FREE WAR

	Dictionary<long, FreeWarBasicInfo> m_shareFreeWarBasicInfoDic = new Dictionary<long, FreeWarBasicInfo>();
#endregion

#endregion

#region Property
	public static CSFreeWar Instance
	{
		get
		{
			if (instance == null)
			{
                instance = new CSFreeWar();
			}

			return instance;
		}
	}
#endregion

	/// <summary>
	/// Picks a button animation name. When the global value read here is 1, the name depends on
	/// whether the player value is 1: "Active" if it is, "Ready" if not. Otherwise the name is
	/// "Stand". The hover variants add "_Hover", except the off state, which uses plain "Hover".
	/// </summary>
	public string GetAnimationName(bool isidle)
	{
		long warState = 0;
		LanvoTra.PlayerData.GlobalInfo.Instance.GetData(20016, out warState);

		long isJoin = 0;
		CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData(21039, out isJoin);

		if (isidle)
		{
			if (warState == 1)
			{
				if (isJoin == 1)
				{
					return "Active";
				}
				else
				{
					return "Ready";
				}
			}
			else
			{
				return "Stand";
			}
		}
		else
		{
			if (warState == 1)
			{
				if (isJoin == 1)
				{
					return "Active_Hover";
				}
				else
				{
					return "Ready_Hover";
				}
			}
			else
			{
				return "Hover";
			}
		}
	}

    /// <summary>
    /// length is the number of bytes left. Each pass reads one record (number, then start time)
    /// from a new reader at startIndex. It then moves on by the bytes that reader consumed,
    /// stopping once length reaches 0 or less.
    /// </summary>
    public void ParseFreeWarBasicInfo(int length, byte[] buffer)
    {
        int startIndex = 0;
        while (length > 0)
        {
            DralaTec.CInputBuffer inputBuffer = new DralaTec.CInputBuffer(buffer, startIndex);

            long number = inputBuffer.ReadVarint64();
            long time = inputBuffer.ReadVarint64();

            if (!m_freeWarBasicInfoDic.ContainsKey(number))
            {
                m_freeWarBasicInfoDic.Add(number, new FreeWarBasicInfo(number, time));
            }
            else
            {
                m_freeWarBasicInfoDic[number].UpdateValiable(number, time);
            }

            startIndex = startIndex + inputBuffer.Length();
            length = length - inputBuffer.Length();
        }

        if (CSUtils.IsDebug())
        {
            Debug.Log("ParseFreeWarBasicInfo buffer length: " + length);
        }
    }

	/// <summary>
	/// Each war's user rows are cleared before the map is dropped, so references held elsewhere to
	/// those FreeWarBasicInfo objects also become empty.
	/// </summary>
	public void ClearAllFreeWarUserInfo()
	{
		foreach (FreeWarBasicInfo value in m_freeWarBasicInfoDic.Values)
		{
			value.Clear();
		}
		m_freeWarBasicInfoDic.Clear();
	}

	public FreeWarBasicInfo FindFreeWarBasicInfo(long number)
	{
		if (m_freeWarBasicInfoDic.ContainsKey(number))
		{
			return m_freeWarBasicInfoDic[number];
		}
		return null;
	}

	public List<long> GetFreeWarBasicList()
	{
		List<long> numberList = new List<long>();

		// Newest start time first.
		var basicInfoList = from pair in m_freeWarBasicInfoDic orderby pair.Value.startTime descending select pair;

		foreach (var info in basicInfoList)
		{
			numberList.Add(info.Key);
		}

		return numberList;
	}

	public bool IsAddFreeWarOneUserInfo(long number)
	{
		FreeWarBasicInfo info = FindFreeWarBasicInfo(number);
		if (info != null)
		{
			return info.IsfreeWarOneUserInfo;
		}
		return false;
	}

	public FreeWarOneUserInfo GetFreeWarOneUserInfo(long number, long aid)
	{
		FreeWarBasicInfo info = FindFreeWarBasicInfo(number);
		if (info != null)
		{
			return info.GetFreeWarOneUserInfo(aid);
		}
		return null;
	}

	/// <summary>
	/// Returns the number of the war with the latest startTime, or 0 when no war is stored.
	/// </summary>
	public long GetLatestFreeWarBasicNumber()
	{
		if (m_freeWarBasicInfoDic.Count > 0)
		{
			var basicInfoList = from pair in m_freeWarBasicInfoDic orderby pair.Value.startTime descending select pair;
			return basicInfoList.First().Key;
		}
		return 0;
	}

	public FreeWarBasicInfo GetLatestFreeWarBasic()
	{
		if (m_freeWarBasicInfoDic.Count > 0)
		{
			var basicInfoList = from pair in m_freeWarBasicInfoDic orderby pair.Value.startTime descending select pair;
			return basicInfoList.First().Value;
		}
		return null;
	}

	/// <summary>
	/// A user row whose war number is not already in m_freeWarBasicInfoDic is skipped.
	/// ParseFreeWarBasicInfo must therefore run first. The record layout is number, aid, point,
	/// wins, losses, order, level, guild, country.
	/// </summary>
	public void ParseFreeWarUserInfoRankList(int length, byte[] buffer)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("ParseFreeWarUserInfoRankList");
		}

		int startIndex = 0;
		while (length > 0)
		{
			DralaTec.CInputBuffer inputBuffer = new DralaTec.CInputBuffer(buffer, startIndex);

			// 프리워 유저 랭킹 정보를 서버로 부터 받을 때, 프리워 시간 정보는 넘어오지 않음, 그리고 변할 수 가 없으므로 기존 정보를 그대로 사용한다.
			FreeWarOneUserInfo freeWarOneUserInfo = new FreeWarOneUserInfo();

			freeWarOneUserInfo.number = inputBuffer.ReadVarint64();
			freeWarOneUserInfo.aid = inputBuffer.ReadVarint32();
			freeWarOneUserInfo.gainpoint = inputBuffer.ReadVarint32();
			freeWarOneUserInfo.wincount = inputBuffer.ReadVarint32();
			freeWarOneUserInfo.losecount = inputBuffer.ReadVarint32();
			freeWarOneUserInfo.order = inputBuffer.ReadVarint32();
			freeWarOneUserInfo.level = inputBuffer.ReadVarint32();
			freeWarOneUserInfo.guildEID = inputBuffer.ReadVarint64();
			freeWarOneUserInfo.countryid = inputBuffer.ReadVarint32();

			FreeWarBasicInfo info = FindFreeWarBasicInfo(freeWarOneUserInfo.number);
			if (info != null)
			{
				info.AddFreeWarOneUserInfo(freeWarOneUserInfo);
			}

			startIndex = startIndex + inputBuffer.Length();
			length = length - inputBuffer.Length();
		}
	}

    //타 서버 랭킹 리스트
	public void OnArrivedSharedFreeWarUserInfo(int length, byte[] buffer)
	{
		int startIndex = 0;

        while (length > 0)
        {
            DralaTec.CInputBuffer inputBuffer = new DralaTec.CInputBuffer(buffer, startIndex);

            FreeWarOneUserInfo freeWarOneUserInfo = new FreeWarOneUserInfo();

            // Shared records use a different layout from the local one: order, aid, serverID,
            // wins, losses, points, war number, start time, then the name. Each value is read as
            // 64 bits, and the int fields are cast down.
            freeWarOneUserInfo.order = (int)inputBuffer.ReadVarint64();
            freeWarOneUserInfo.aid = inputBuffer.ReadVarint64();
            freeWarOneUserInfo.serverID = inputBuffer.ReadVarint64();
            freeWarOneUserInfo.wincount = (int)inputBuffer.ReadVarint64();
            freeWarOneUserInfo.losecount = (int)inputBuffer.ReadVarint64();
            freeWarOneUserInfo.gainpoint = (int)inputBuffer.ReadVarint64();
            freeWarOneUserInfo.number = inputBuffer.ReadVarint64();    //랭킹에는 필요없지만 구조체에는있음

            long freeWarID = freeWarOneUserInfo.number;
            long time = inputBuffer.ReadVarint64();
            freeWarOneUserInfo.name = inputBuffer.ReadUnicodeString();

            // The war entry is created or refreshed from the record itself, so no earlier
            // basic-info packet is needed.
            if (!m_shareFreeWarBasicInfoDic.ContainsKey(freeWarID))
            {
                m_shareFreeWarBasicInfoDic.Add(freeWarID, new FreeWarBasicInfo(freeWarID, time));
            }
            else
            {
                m_shareFreeWarBasicInfoDic[freeWarID].UpdateValiable(freeWarID, time);
            }

            FreeWarBasicInfo info = GetShareFreeWarBasicInfo(freeWarID);
            if (info != null)
            {
                info.AddFreeWarOneUserInfo(freeWarOneUserInfo);
            }

            startIndex = startIndex + inputBuffer.Length();
            length = length - inputBuffer.Length();
        }
	}

	public void ClearShareFreeWarInfo()
	{
		foreach (FreeWarBasicInfo value in m_shareFreeWarBasicInfoDic.Values)
		{
			value.Clear();
		}
		m_shareFreeWarBasicInfoDic.Clear();
	}

	public FreeWarBasicInfo GetShareFreeWarBasicInfo(long number)
	{
		if (m_shareFreeWarBasicInfoDic.ContainsKey(number))
		{
			return m_shareFreeWarBasicInfoDic[number];
		}
		return null;
	}

	public long GetLatestShareFreeWarBasicNumber()
	{
		if (m_shareFreeWarBasicInfoDic.Count > 0)
		{
			// Picks the largest war number, not the latest start time. For example, keys 5, 9 and
			// 7 give 9.
			List<long> keynumberlist = m_shareFreeWarBasicInfoDic.Keys.ToList();
			keynumberlist.Sort();
			keynumberlist.Reverse();

			return keynumberlist[0];
		}
		return 0;
	}

	public FreeWarOneUserInfo GetShareFreeWarOneUserInfo(long a_FreeWarID, long a_UserAID)
	{
		FreeWarOneUserInfo info = null;
		FreeWarBasicInfo basicinfo = GetShareFreeWarBasicInfo(a_FreeWarID);
		if (basicinfo != null)
		{
			info = basicinfo.GetFreeWarOneUserInfo(a_UserAID);
		}
		return info;
	}

	public void Request_ShareFreewarRanking(long freewarID)
	{
		// The body is a fixed buffer of PACKETSIZE_64 bytes; only the buffer.Length() bytes
		// written by WriteVariant64 are sent.
		byte[] sendBody = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer buffer = new DralaTec.COutputBuffer(sendBody);
		buffer.WriteVariant64(freewarID);
		CSGameConnector.Instance.SendSerialPacket(LanvoTra.PacketCommandID.COMMAND_COUNTRY_FREEWAR_SHARED_RANKING, buffer.Length(), sendBody);
	}

	/// <summary>
	/// Does not read any packet data itself; refreshing the ranking tab is its only step.
	/// </summary>
	public void Receive_ShareFreewarRanking()
	{
        //타 서버 랭킹에서 정보 받아올 때
        RankDetailViewController.Instance.UpdateShareFreewarTab();
	}

}

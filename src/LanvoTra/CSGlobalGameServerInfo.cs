/*
 * Keeps the game server list and the account's characters per server. SetServerDataList orders
 * incoming servers through StructSort, using server ID as the key and last-played flag, player
 * level and server flag as sort values. It then appends the servers to per-group lists in
 * _dicServerData and records each group index in _listKey_ServerData in first-seen order. Lookups
 * walk groups in that order, and the display helpers use the first server of a group to choose
 * names, icon paths and leading-country text. SetServerDataList does not clear earlier data, so
 * ResetGameServerList comes first when the list is replaced.
 */
using System.Collections.Generic;
using LanvoTra;

namespace LanvoTra {
	public class CSGlobalGameServerInfo
	{
		private static CSGlobalGameServerInfo instance;
		
		/// <summary>
		/// Maps a group index to that group's servers in sorted order. Every key here appears once
		/// in _listKey_ServerData, because both are added together.
		/// </summary>
		public Dictionary<long, List<GameServerData>> _dicServerData = new Dictionary<long, List<GameServerData>>();
		public List<long> _listKey_ServerData = new List<long>();
		
		/// <summary>
		/// Holds at most one character per server ID when filled through AddUserCharacterData.
		/// </summary>
		public List<UserCharacterData> UserCharacterList = new List<UserCharacterData>();

		public CSGlobalGameServerInfo(){}


		public static CSGlobalGameServerInfo Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new CSGlobalGameServerInfo();
				}
				return instance;
			}
		}

		
		public void ResetGameServerList()
		{
			_dicServerData.Clear();
			_listKey_ServerData.Clear();
		}

		public List<long> GetList_ServerType()
		{
			return _listKey_ServerData;
		}

		public List<GameServerData> GetList_ServerData(long ServerGroupIndex)
		{
			// Uses the indexer, so an unknown group index throws KeyNotFoundException instead of
			// returning null.
			return _dicServerData[ServerGroupIndex];
		}

		public GameServerData FindServerData(long sererGroupIndex, long serverID)
		{
			if (_dicServerData.ContainsKey(sererGroupIndex))
			{
				// Returns the first server in the group with that ID, or null when the group or
				// the ID is absent.
				for (int i = 0, icount = _dicServerData[sererGroupIndex].Count; i < icount; ++i)
				{
					GameServerData serverData = _dicServerData[sererGroupIndex][i];
					if (serverData.ServerID == serverID)
					{
						return serverData;
					}
				}
			}
			return null;
		}

		public GameServerData FindServerData_First(long ServerGroupIndex)
		{
			// Returns null for an unknown or empty group; most display helpers below go through
			// this method.
			if (_dicServerData.ContainsKey(ServerGroupIndex)
			    && _dicServerData[ServerGroupIndex].Count > 0)
			{
				return _dicServerData[ServerGroupIndex][0];
			}
			return null;
		}

		public GameServerData FindServerData(long serverID)
		{
			// Searches every group in key order, so the first match wins if an ID appears in two
			// groups.
			for (int serverTypeIndex = 0, serverTypeCount = _listKey_ServerData.Count; serverTypeIndex < serverTypeCount; ++serverTypeIndex)
			{
				long serverType = _listKey_ServerData[serverTypeIndex];
				for (int serverListIndex = 0, serverListCount = _dicServerData[serverType].Count; serverListIndex < serverListCount; ++serverListIndex)
				{
					GameServerData serverData = _dicServerData[serverType][serverListIndex];
					if (serverData.ServerID == serverID)
					{
						return serverData;
					}
				}
			}
			
			return null;
		}
		
		
		public string GetString_ServerGroupName(long serverGroupIndex)
		{
			GameServerData serverData = FindServerData_First(serverGroupIndex);
			if (serverData != null)
			{
				// Splitting on both parentheses turns "Alpha(Beta)" into "Alpha", "Beta" and an
				// empty string, so the text inside the parentheses becomes the group name. A name
				// without parentheses is returned whole.
				string[] arRet = serverData.ServerName.Split(new char[] { '(', ')' });
				
				if (arRet.Length > 1)
				{
					return arRet[1];
				}
				else
				{
					return arRet[0];
				}
			}
			return string.Empty;
		}
		
		public string GetString_ServerName(long serverid)
		{
			GameServerData serverData = FindServerData(serverid);			
			if (serverData != null)
			{
				string[] arRet = serverData.ServerName.Split(new char[] { '(', ')' });
				// The part before the first parenthesis is the server name, for example "Alpha"
				// from "Alpha(Beta)".
				return arRet[0];			
			}
			
			return string.Empty;
		}

		public string GetString_ServerType(long serverDataType)
		{
			// The numeric type is used as the enum value. For PK and UNITYJP it is also used as a
			// group index whose first server supplies the name.
			ServerDataType type = (ServerDataType)serverDataType;
			switch (type)
			{
			case ServerDataType.NORMAL:
				return StringManager.Instance.GetString_KR(3901094);

			case ServerDataType.PK:
				// If the Japan config finds no server in that group, control breaks out and the
				// enum name is returned.
				if (GlobalConfig.Instance.IsJapan())//JP는 서버그룹의 첫번째 서버의 이름을 받아 온다.
				{
					GameServerData serverData = FindServerData_First(serverDataType);
					if (serverData != null)
					{
						return serverData.ServerName;
					}
				}else{
					return StringManager.Instance.GetString_KR(3901095);
				}
				break;

			case ServerDataType.AVENGERS:
				return StringManager.Instance.GetString_KR(3901064);

			case ServerDataType.UNITYKR:
				return StringManager.Instance.GetString_KR(3901096);

			case ServerDataType.UNITYJP:
				GameServerData serverData0 = FindServerData_First(serverDataType);
				if (serverData0 != null)
				{
					return serverData0.ServerName;
				}
				break;
			
			default:
				// Numbers that have no enum member print as the number itself.
				return type.ToString();
			}
			
			return type.ToString();
		}
		
		public string GetPath_FlagIcon_State(long serverGroupIndex, out int number)
		{
			GameServerData serverData = FindServerData_First(serverGroupIndex);
			if(serverData != null)
			{
				// Flags 2 to 4 pick a box image and set a string ID through number. Any other
				// flag, or no server, gives the empty box and 0.
				switch (serverData.ServerFlag)
				{
				case 2:
					number = 3901093;
					return "StartView/Image/server_Box_New";
				case 3:
					number = 3900738;
					return "StartView/Image/server_Box_Hot";
				case 4:
					number = 3901092;
					return "StartView/Image/server_Box_Wait";
				}
			}
			number = 0;
			return "StartView/Image/Empty_Box_Small";
		}
		
		public string GetPath_FlagIcon_Trade(long serverGroupIndex)
		{
			GameServerData serverData = FindServerData_First(serverGroupIndex);
			// The group must exist and have a server, because serverData is used without a null
			// check. The trade type is read as a ServerDataType, and unmatched values give null.
			switch ((ServerDataType)serverData.tradeType)
			{
			case ServerDataType.NORMAL:
				return "StartView/Image/Box_Img_02";
			
			case ServerDataType.PK:
				if (GlobalConfig.Instance.IsMobage)
				{
					return "StartView/Image/Box_Img_05";
				} else {
					return "StartView/Image/Box_Img_04";
				}
				
			case ServerDataType.AVENGERS:
				return "StartView/Image/Box_Img_02";

			case ServerDataType.UNITYKR:
				return "StartView/Image/Box_Img_02";

			case ServerDataType.UNITYJP:
				return "StartView/Image/Box_Img_03";
				
			}
			return null;
		}
		
		public string GetPath_FlagIcon_Commander(long serverGroupIndex)
		{
			GameServerData serverData = FindServerData_First(serverGroupIndex);
			// Reads tradeType the same way as the trade icon, telling NORMAL and PK apart from the
			// other three types.
			switch ((ServerDataType)serverData.tradeType)
			{
			case ServerDataType.NORMAL:
				return "StartView/Image/Box_Img_08";
			
			case ServerDataType.PK:
				return "StartView/Image/Box_Img_08";
				
			case ServerDataType.AVENGERS:
				return "StartView/Image/Box_Img_06";

			case ServerDataType.UNITYKR:
				return "StartView/Image/Box_Img_06";

			case ServerDataType.UNITYJP:
				return "StartView/Image/Box_Img_06";
				
			}
			return null;
		}

		public string GetLeadingCountry(long serverGroupIndex)
		{
			GameServerData serverData = FindServerData_First(serverGroupIndex);
			int leadingCountry = serverData.leadingCountryID;
			// 0 means no leading country and gives an empty string. Unknown IDs come back as the
			// number's text.
			switch(leadingCountry)
			{
			case 0:
				return string.Empty;

			case 1:
				return StringManager.Instance.GetString_KR(3900370);

			case 2:
				return StringManager.Instance.GetString_KR(3900371);

			case 3:
				return StringManager.Instance.GetString_KR(3900372);

			default:
				return leadingCountry.ToString();
			}
		}
		
		public string GetLeadingCountryFlag(long serverGroupIndex)
		{
			GameServerData serverData = FindServerData_First(serverGroupIndex);
			int leadingCountry = serverData.leadingCountryID;
			// Unlike GetLeadingCountry, 0 gives null here. Unknown IDs still return the number's
			// text rather than a path.
			switch(leadingCountry){
			case 0:
				return null;
				
			case 1:
				return "CompulsoryImg/Icon/flag_wei";

			case 2:
				return "CompulsoryImg/Icon/flag_chok";

			case 3:
				return "CompulsoryImg/Icon/flag_wu";

			default:
				return leadingCountry.ToString();
			}	
		}

		public long GetShareGameServerID()
		{
			GameServerData shareGameServerData = GetShareGameServerData();
			
			if (shareGameServerData != null)
			{
				return shareGameServerData.ServerID;
			}
			
			return 0;
		}
		
		public GameServerData GetShareGameServerData()
		{
			// Returns the first server whose role is ShareGameServerType, in group order.
			// GetShareGameServerID turns a miss into 0.
			for (int serverTypeIndex = 0, serverTypeCount = _listKey_ServerData.Count; serverTypeIndex < serverTypeCount; ++serverTypeIndex)
			{
				long serverType = _listKey_ServerData[serverTypeIndex];
				for (int serverListIndex = 0, serverListCount = _dicServerData[serverType].Count; serverListIndex < serverListCount; ++serverListIndex)
				{
					GameServerData serverData = _dicServerData[serverType][serverListIndex];
					if (serverData.ServerType == ServerRoleType.ShareGameServerType)
					{
						return serverData;
					}
				}
			}
			return null;
		}
		
		public void SetServerDataList(List<GameServerData> listServerData)
		{
			List<long> listServerKey = new List<long>();
			Dictionary<long, GameServerData> dicServerData = new Dictionary<long, GameServerData>();
			
			// StructSort gets the server ID as key plus three sort values. The key order it
			// returns drives both group order and order within each group.
			StructSort structSort = new StructSort();

			//정렬을 위해 우선순위 키값(최종 접속)과 서버ID(중복되지 않음)로 키값을 만든다.
			for (int serverDataIndex = 0, serverDataCount = listServerData.Count; serverDataIndex < serverDataCount; ++serverDataIndex)
			{
				long serverID = listServerData[serverDataIndex].ServerID;
				long isLastPlayServer = (long)listServerData[serverDataIndex].isLastPlayServer;
				long playerLv = listServerData[serverDataIndex].playerLv;
				long serverFlag = listServerData[serverDataIndex].ServerFlag;
				structSort.AddData(serverID, isLastPlayServer, playerLv, serverFlag, 0L);
				// Dictionary.Add throws on a repeated ServerID, so incoming server IDs must be
				// unique.
				dicServerData.Add(serverID, listServerData[serverDataIndex]);
			}
			
			structSort.Sort(false, false, false, false);

			for (int i = 0; i < structSort.GetSize(); ++i)
			{
				LongSortingData kValue;
				structSort.GetData(i, out kValue);
				listServerKey.Add(kValue.KeyValue);
			}
			
			for (int serverDataIndex = 0, serverDataCount = listServerKey.Count; serverDataIndex < serverDataCount; ++serverDataIndex)
			{
				GameServerData serverData = dicServerData[listServerKey[serverDataIndex]];
				long serverType = serverData.ServerGroupIndex;
				
				// A group index is recorded the first time one of its servers appears, so groups
				// are ordered by their highest-sorted server.
				if (_dicServerData.ContainsKey(serverType) == false)
				{
					_dicServerData.Add(serverType, new List<GameServerData>());
					_listKey_ServerData.Add(serverType);	
				}
				
				_dicServerData[serverType].Add(serverData);
			}

			// The temporary sorter and maps are emptied; only _dicServerData and
			// _listKey_ServerData keep the results.
			structSort.Reset();

			listServerKey.Clear();
			dicServerData.Clear();

			listServerKey = null;
			dicServerData = null;
		}

		
		public void ResetUserCharacterList()
		{
			UserCharacterList.Clear();
		}
		
		public List<long> GetUserCharacterList()
		{
			List<long> listServerKey = new List<long>();
			StructSort structSort = new StructSort();

			for (int i = 0, size = UserCharacterList.Count; i < size; ++i)
			{
				long serverID = UserCharacterList[i].ServerID;
				long lv = UserCharacterList[i].Level;
				long AID = UserCharacterList[i].AID;
	
				// The server ID serves as both key and first sort value, followed by level and
				// AID. The result is the characters' server IDs, not the character objects.
				structSort.AddData(serverID, serverID, lv, AID, 0L);
			}

			structSort.Sort(false, false, false, false);
			for (int i = 0; i < structSort.GetSize(); ++i)
			{
				LongSortingData kValue;
				structSort.GetData(i, out kValue);
				listServerKey.Add(kValue.KeyValue);
			}

			structSort.Reset();
			return listServerKey;
		}
		
		
		public UserCharacterData GetUserCharacterData(long ServerID)
		{
			for (int i = 0, icount = UserCharacterList.Count; i < icount; ++i)
			{
				if (ServerID == UserCharacterList[i].ServerID)
				{
					return UserCharacterList[i];
				}
			}
			return null;
		}
		
		public bool AddUserCharacterData(UserCharacterData userCharacterData)
		{
			// Null, and a second character for a server already listed, are both rejected with
			// false.
			if (userCharacterData == null)
			{
				return false;
			}
			
			if (GetUserCharacterData(userCharacterData.ServerID) != null)
			{
				return false;
			}
			
			UserCharacterList.Add(userCharacterData);
			
			return true;
		}		
		

		
		
		/// <summary>
		/// Values run from 0 to 3 in declaration order; GetShareGameServerData matches on the last
		/// one.
		/// </summary>
		public enum ServerRoleType : int
		{
			NoneServerType = 0,
			LoginServerType,
			GameServerType,		
			ShareGameServerType
		}
		
		/// <summary>
		/// One server entry as passed to SetServerDataList. ServerGroupIndex decides its group, and
		/// isLastPlayServer, playerLv and ServerFlag decide its sort position.
		/// </summary>
		public class GameServerData
		{
			public long ServerID;
			public long ServerGroupIndex;
			public string ServerName;

			public bool useURL;
			public string ServerURL;
			public long ServerIP;
			public int ServerPort;
	
			public int ServerUserCount;
			public int ServerFlag;
			
			public int playerLv;
			public byte isLastPlayServer;
			public byte isCorpServer;
			public int tradeType;

			public ServerRoleType ServerType;

			public int leadingCountryID;
		}

		/// <summary>
		/// ServerID is the key used for lookups and duplicate checks.
		/// </summary>
		public class UserCharacterData
		{
			private long _serverID;
			private long _aID;
			private long _level;
			private string _name;
			
			public long ServerID
			{
				get
				{
					return _serverID;
				}
				set
				{
					_serverID = value;
				}
			}
			public long AID
			{
				get
				{
					return _aID;
				}
				set
				{
					_aID = value;
				}
			}
			public long Level
			{
				get
				{
					return _level;
				}
				set
				{
					_level = value;
				}
			}
			public string Name
			{
				get
				{
					return _name;
				}
				set
				{
					_name = value;
				}
			}
		}
	}
}

/*
 * Refreshes GUI windows and groups by walking their child controls and filling each one with text
 * or an image, resolved from a key variable name and a key value. InUpdateContents first writes
 * the key pair onto the container. It then sends each visible child to the matching path: grids
 * get their row keys from GetKeyList, texture tables and nested groups go to their own updaters,
 * and every other control goes to UpdateContentsControl. UpdateContentsControl takes its result
 * from a SpecialControlHandler entry matching the control's name if there is one, otherwise from
 * the UI string table. It applies the result as an image, label text or control text, depending on
 * the returned ScriptNameType. The Onxxx_ methods share the signature those handlers are called
 * with, and each computes one control's value from player, CSV, battle, dungeon or guild data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using LanvoTra;
using LanvoTra.PlayerData;

#pragma warning disable 108
namespace MelbeTra
{	
	public partial class GUIManager {

		#region 화면갱신
		/// <summary>
		/// A null window is ignored here. The string overload below has no such check and relies on
		/// InUpdateContents returning early when FindGUIWindow yields null.
		/// </summary>
		public void UpdateContents(BitWindow window, long KeyVarName = 0, long KeyValue = 0)
		{
			if(window == null)
			{
				return;
			}
			InUpdateContents(window, KeyVarName, KeyValue);
		}

		public void UpdateContents(string prefabName, long KeyVarName = 0, long KeyValue = 0)
		{
			InUpdateContents(FindGUIWindow(prefabName), KeyVarName, KeyValue);
		}

		/// <summary>
		/// Refreshes only the named BitGroup subtree inside the window, not the whole window. If
		/// the lookup returns null, InUpdateContents ignores it.
		/// </summary>
		public void UpdateContentsGroup(BitWindow window, string groupName, long KeyVarName = 0, long KeyValue = 0)
		{
			if(window != null)
			{
				BitGroup group = window.GetControlByType<BitGroup>(groupName);
				InUpdateContents(group, KeyVarName, KeyValue);
			}
		}

		public void UpdateContentsGroup(BitGroup group, long KeyVarName, long KeyValue)
		{
			if(group != null)
			{
				InUpdateContents(group, KeyVarName, KeyValue);
			}
		}

		/// <summary>
		/// Only direct children are examined here; deeper levels are reached by recursing into
		/// nested BitGroups with the same key pair. The try block wraps the whole loop, so a
		/// SystemException from one child skips all remaining siblings of this container, and it is
		/// only logged in debug builds.
		/// </summary>
		private void InUpdateContents(BitContainerControl container, long KeyVarName, long KeyValue)
		{
			try{
				if(container == null)
				{
					return;
				}
				// Stored before the children are visited. GetKeyList reads VarkeyValue back from
				// the window returned by GetWindow, so a container refreshed with KeyValue 42
				// passes 42 on to a grid whose GetWindow is this container.
				container.VarKeyName = KeyVarName;
				container.VarkeyValue = KeyValue;
				for (int i=0, Count=container.transform.childCount; i<Count; i++)
				{
					Transform cTransform = container.transform.GetChild(i);
					if (cTransform == null)
						continue;
					// Children without a BitControl component are skipped and only reported in
					// debug builds.
					BitControl c = (BitControl) cTransform.GetComponent(typeof(BitControl));
					if (c != null)
					{
                        // A hidden control's whole subtree is skipped, so a control made visible
                        // later shows old data until UpdateContents runs again.
                        if(c.Visible == false)
                        {
                            continue;
                        }
						// The type tests run in order: grids and texture tables are checked before
						// the BitGroup test, so they reach their own updaters and are not walked
						// as plain groups.
						if (c is BitGridGroup)  //	Grid
						{
							BitGridGroup Group = c as BitGridGroup;
							// The grid's key variable from GetKeyList is kept in a local, so later
							// siblings in this loop still use the container's key variable.
							long gridKeyVarName;
							// The grid's name selects its row keys. A null or empty list resets
							// the grid instead of leaving rows from an earlier refresh.
							List<long> xxxpar = GetKeyList(out gridKeyVarName, KeyValue, c);
							if ((xxxpar != null) && (xxxpar.Count > 0))
							{								
								// The grid gets its own key variable from GetKeyList but keeps the
								// container's KeyValue.
								UpdateContentsGridGroup(Group, gridKeyVarName, KeyValue, xxxpar);
							}
							else
							{
								Group.Reset();
							}							
						}
                        else if(c is BitTextureTable)
                        {
                            UpdateContentsTextureTable((BitTextureTable)c, KeyVarName, KeyValue);
                        }
						else if (c is BitGroup)
						{
							InUpdateContents(c as BitGroup, KeyVarName, KeyValue);
						}
						else 
						{
							// Leaf controls get no parameter list, so the string table lookup
							// depends only on the key pair and the control name.
							UpdateContentsControl(c, null, KeyVarName, KeyValue);
						}

					}else{
						if(CSUtils.IsDebug())
						{
							Debug.Log("c is null");
						}
					}
				}
			}catch(System.SystemException e){
				if(CSUtils.IsDebug())
				{
					Debug.Log(e);
				}
			}
		}

        /// <summary>
        /// The window is used without a null check, so callers must pass an existing window. Row 0
        /// is passed on.
        /// </summary>
        public void UpdateContentsControl<T>(BitWindow window, string ControlName, List<long> xxxpar, long KeyVarName, long KeyValue) where T : BitControl
        {
            BitControl c = (BitControl)window.GetControlByType<T>(ControlName);
            UpdateContentsControl(c, xxxpar, KeyVarName, KeyValue, 0);
        }

        /// <summary>
        /// Resolves the window by GUI path first and does nothing when it isn't found.
        /// </summary>
        public void UpdateControlSpecial<T>(string GUIPath, string ControlName, List<long> xxxpar, long KeyVarName = 0, long KeyValue = 0) where T : BitControl
        {
            BitWindow window = FindGUIWindow(GUIPath);
            if (window != null)
            {
                BitControl c = (BitControl)window.GetControlByType<T>(ControlName);
                UpdateContentsControl(c, xxxpar, KeyVarName, KeyValue, 0);
            }
        }

		/// <summary>
		/// Uses row 0. Row-based handlers such as Onxxx_NoData_DescRowRank render that as rank "1".
		/// </summary>
		public void UpdateContentsControl(BitControl c, List<long> xxxpar = null, long KeyVarName = 0, long KeyValue = 0)
		{
			UpdateContentsControl(c, xxxpar, KeyVarName, KeyValue, 0);
		}

        /// <summary>
        /// Resolves one control's value and applies it. The handler or string table decides whether
        /// the string is an image name or text. An image name is loaded from "Img/"; text goes to
        /// BitLabel.Text or BitControlText.
        /// </summary>
        public void UpdateContentsControl(BitControl c, List<long> xxxpar, long KeyVarName, long KeyValue, int row)
		{
			if(c == null)
			{
				return;
			}

			c.VarKeyName = KeyVarName;
			c.VarkeyValue = KeyValue;     
            ScriptNameType nameType = ScriptNameType.StringName;
				string scriptResult;
            // A special handler registered under the control's GameObject name takes priority over
            // the string table. It also chooses nameType and is the only path that receives row.
            if(SpecialControlHandler.ContainsKey(c.name))
            {
                scriptResult = SpecialControlHandler[c.name](c, KeyVarName, KeyValue, out nameType, row);
            }
            else
            {
                // An empty table result restores the control's original image and is normalised to
                // an empty string. This path therefore never hands null to the branches below.
                scriptResult = StringManager.Instance.GetStringFromUITable(c.name, xxxpar, KeyVarName, KeyValue, out nameType, GetWindow(c));
                if (string.IsNullOrEmpty(scriptResult))
                {
                    c.SetImageToOrigin();
                    scriptResult = string.Empty;
                }				
            }
			
			// For image results, an empty string restores the original image. A BitDrawTexture
			// gets the loaded texture directly. Any other control gets SetImage, unless the result
			// equals GlobalVar.CONST_STR_NULL, in which case its current image is kept.
			if (nameType == ScriptNameType.ImageName)
			{
				if ((scriptResult == null) || (scriptResult == string.Empty))
				{
					c.SetImageToOrigin();
				}
				else
				if (c is BitDrawTexture )
				{
					BitDrawTexture me = (c as BitDrawTexture);					
					me.Image = ImgFactory.LoadImage("Img/" + scriptResult);
					me.VarKeyName = KeyVarName;
					me.VarkeyValue = KeyValue;						
				}
				else if (scriptResult != GlobalVar.CONST_STR_NULL)
				{
					c.SetImage(ImgFactory.LoadImage("Img/" + scriptResult));
				}
				
			}
			else 
			if (c is BitLabel)
			{
				// Short results on labels not marked IsOnlyString are tried as numbers. For
				// example, "12500" converts and is shown through GetString_Currency. "0123" and a
				// one-character "7" are kept as they are because of the length and leading-zero
				// test. "abc" fails Convert.ToInt64, the exception is swallowed, and the text
				// stays unchanged. The under-12 limit keeps digit strings well within the range of
				// long.
				if (((c as BitLabel).IsOnlyString == false) &&  (scriptResult != null) && (scriptResult.Length < 12))
				{
					string str = scriptResult;
					//한글은 한자리라서 예외처리 해야 한다.
					if( str.Length > 1 && str.StartsWith("0") == false)// 하나 또는 0으로 시작하는 놈이 아니면!
					{
						//숫자만 체크하면 된다.
						try
						{
							long value = System.Convert.ToInt64(scriptResult);
							str = CSUtils.Instance.GetString_Currency(value);
						}
						catch
						{

						}
					}	
					(c as BitLabel).Text = str;					
				}
				else
				{
					(c as BitLabel).Text = scriptResult;
				}
			}	
			else 
			{
				// Non-label controls receive the raw result, which can be null when a special
				// handler returns null.
				c.BitControlText = scriptResult;			
			}
		}	
			
		/// <summary>
		/// Returns SDT_Normal whatever table and key are passed.
		/// </summary>
		private SortingDataType GetSortingDataType(BitTextureTable table, long KeyValue)
		{
			return SortingDataType.SDT_Normal;
		}
		#endregion



		/// <summary>
		/// Picks a grid's row keys by comparing its name with a fixed series of names, and the
		/// first match wins. KeyVarName is set on every path because it is an out parameter; it
		/// defaults to 0. An unmatched name returns null, which makes InUpdateContents reset the
		/// grid.
		/// </summary>
		public List<long> GetKeyList(out long KeyVarName, long KeyValue, BitControl gridgroup)
		{
			List<long> xxxpar = null;
			KeyVarName = 0;
			// 지휘관의 커맨드 버프 세트
			if (gridgroup.name.Contains("5374_LST_CmdBufList") == true)
			{
				KeyVarName = 21503;
				BitWindow window = GetWindow(gridgroup);
				// The commander ID comes from the window's VarkeyValue and is mapped to its origin
				// ID before the buff list lookup. An unknown commander leaves srcCmdID at 0.
				long cmdID = window.VarkeyValue;
				long srcCmdID = 0;	
				LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
				if(cmd != null)
				{
					srcCmdID = cmd.GetOriginCMDID();
				}
				xxxpar = CSCMDSetBufInfo.Instance.GetCMDSetBufList(srcCmdID);

				return xxxpar;
			}					
			else // 지휘관의 커맨드 버프 세트
			if (gridgroup.name == "5364_LST_CmdBufList")
			{				
				KeyVarName = 21503;
				BitWindow window = GetWindow(gridgroup);
				// Unlike the 5374 branch, this uses the window's commander ID directly, without
				// mapping to an origin ID.
				long cmdID = window.VarkeyValue;
				xxxpar = CSCMDSetBufInfo.Instance.GetCMDSetBufList(cmdID);
				return xxxpar;
			}
			else // 무역상점의 커맨드 버프 세트
			if (gridgroup.name.Contains("5345_LST_CmdBufList") == true)
			{
				KeyVarName = 21503;

				BitWindow window = GetWindow(gridgroup);
				long cmdID = window.VarkeyValue;

                // Trade commanders are mapped to their original ID through TradeManager before the
                // buff list lookup.
                long srcCmdID = LanvoTra.PlayerData.TradeManager.Instance.GetTradeCmdOriginalID(cmdID);
                xxxpar = CSCMDSetBufInfo.Instance.GetCMDSetBufList(srcCmdID);

				return xxxpar;
			}
			else // 메일 목록
			if (gridgroup.name.Contains("5260_LST_MaillList") == true)
			{
				KeyVarName = 0;
				xxxpar = CSMailManager.Instance.GetMailBasicInfoEIDList();
				return xxxpar;
			}
			else //진행중인 미션 목록
			if (gridgroup.name.Contains("5521_LST_MissionList") == true)
			{
				KeyVarName = 0;
				xxxpar = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestIngList();
				// FindAll builds a new list, so removing achievement-page quests here leaves the
				// nation's own quest list untouched.
				xxxpar = xxxpar.FindAll(delegate(long q) 
				{
					return !CSVDataParser.Instance.IsAchievePageQuest(q);
				});
				return xxxpar;
			}
			else // 던젼 목록
			if (gridgroup.name.Contains("5525_LST_DungeonList") == true)
			{
                KeyVarName = 0;
                xxxpar = GetDungeonList( DUNGEON_TYPE.DUN_TYPE_NORMAL );
				return xxxpar;
			}
			else // PDUNG 던젼 목록
            if (gridgroup.name.Contains("5523_LST_DungeonList") == true)
            {
                KeyVarName = 0;
                xxxpar = GetDungeonList( DUNGEON_TYPE.DUN_TYPE_PERSONAL );
                return xxxpar;
            }
            else // PDUNG 주간별 던젼 순위 목록!!!
            if (gridgroup.name.Contains("5523_LST_DunRankList") == true)
            {
                // KeyValue serves both as the grid's key variable and as the dungeon ID. For
                // example, KeyValue 7 gives KeyVarName 7 and GetPDunWeekList(7).
                KeyVarName = KeyValue;
                xxxpar = CSRankManager.Instance.GetPDunWeekList(KeyValue);

                if (CSUtils.IsDebug()) {
                    Debug.Log("PDUN Rank dunid: " + KeyValue);
                }

                // Logging only; the list is returned unchanged.
                if (xxxpar != null) {
                    foreach (long listItem in xxxpar) {
                        if (CSUtils.IsDebug()) {
                        Debug.Log("AID: " + listItem);
                        }
                    }

                }

                return xxxpar;
            }
			else // DUNG차트 목록
			if (gridgroup.name.Contains("5527_LST_ChartList") == true)
			{
				KeyVarName = 0;
				xxxpar = LanvoTra.PlayerData.DungeonManager.Instance.GetKeyListByRank();
				return xxxpar;
			}
			else // 성진의 목록
			if (gridgroup.name.Contains("5421_LST_HalidomList") == true)
			{
				KeyVarName = 0;
				xxxpar = GetHalidomList();
				return xxxpar;
			}
			else // 격자목록
			if (gridgroup.name == "5576_LST_ItemTypeList")
			{
				KeyVarName = 0;
				xxxpar = GetTradeItemTypeList();
				return xxxpar;
			}
			else // 격자목록
			if (gridgroup.name == "5576_LST_CmdGradeList")
			{
				KeyVarName = 0;
				xxxpar = GetTradeCmdGradeList();
				return xxxpar;
			}
			else // 격자목록
			if (gridgroup.name == "5576_LST_GoodsRegistrationList")
			{
				// From here to the 5582 branch, matches don't return inside their block but fall
				// through to the final return, which has the same effect.
				KeyVarName = 0;
				xxxpar = GetTradeGoodsRegistrationList();
			}
			else // C-War Ranking List
			if (gridgroup.name == "5564_LST_GuildRankList")
			{
				KeyVarName = 0;
				xxxpar = getTempCwaList();
			}
			else // C-War Ranking List
			if (gridgroup.name == "5564_LST_GuildYuiRankList")
			{
				KeyVarName = 0;
				xxxpar = GuildManager.Instance.GetCwarGuildRankList(GlobalVar.CONST_COUNTRY_YUI);
			}
			else // C-War Ranking List
			if (gridgroup.name == "5564_LST_GuildChocRankList")
			{
				KeyVarName = 0;
				xxxpar = GuildManager.Instance.GetCwarGuildRankList(GlobalVar.CONST_COUNTRY_CHOC);
			}
			else // C-War Ranking List
			if (gridgroup.name == "5564_LST_GuildORankList")
			{
				KeyVarName = 0;
				xxxpar = GuildManager.Instance.GetCwarGuildRankList(GlobalVar.CONST_COUNTRY_O);
			}
			else
			if (gridgroup.name == "5564_LST_HeroRankList")
			{
				KeyVarName = 0;
				xxxpar = getTempCwaList();
			}
			else
			if (gridgroup.name == "5564_LST_HeroYuiRankList")
			{
				KeyVarName = 0;
				xxxpar = CSCWarManager.Instance.GetCwarTopRankCountryInUserList(GlobalVar.CONST_COUNTRY_YUI);
			}
			else
			if (gridgroup.name == "5564_LST_HeroChocRankList")
			{
				KeyVarName = 0;
				xxxpar = CSCWarManager.Instance.GetCwarTopRankCountryInUserList(GlobalVar.CONST_COUNTRY_CHOC);	
			}
			else
			if (gridgroup.name == "5564_LST_HeroORankList")
			{
				KeyVarName = 0;
				xxxpar = CSCWarManager.Instance.GetCwarTopRankCountryInUserList(GlobalVar.CONST_COUNTRY_O);	 
			}
			else
			if (gridgroup.name == "5564_LST_MyGuildList")
			{
				KeyVarName = 0;
				long guildID = GuildManager.Instance.GetMyGuildID();
				LanvoTra.PlayerData.Guild guild = GuildManager.Instance.FindGuild(guildID);
				// If the player's guild is not found, the list stays null and the grid is reset.
				if (guild != null)
				{
					xxxpar = guild.GetCwarMemberList();
				}
			}
			else
			if (gridgroup.name == "5580_LST_MyGWarInfoList")
			{
				KeyVarName = 0;
				long guildID = GuildManager.Instance.GetMyGuildID();
				// Results are loaded only when CheckGuildMemberDutyID passes for the player's AID.
				// Otherwise null is returned and the grid is cleared.
				if (GuildManager.Instance.CheckGuildMemberDutyID(guildID, CSPlayer.Instance.GetAID()) == true)
				{
					LanvoTra.PlayerData.Guild guild = GuildManager.Instance.FindGuild(guildID);
					if (guild != null)
					{
						xxxpar = guild.GetMyGWarResultInfoList();
					}
				}
			}
			else
			if (gridgroup.name == "5581_LST_ChartList")
			{
				KeyVarName = 0;
				xxxpar = DungeonManager.Instance.GetKeyListByGWarRank(DungeonTeamType.DTT_Attack);
			}
			else
			if (gridgroup.name == "5582_LST_ChartList")
			{
				KeyVarName = 0;
				xxxpar = DungeonManager.Instance.GetKeyListByGWarRank(DungeonTeamType.DTT_Defence);
			}
            else
            //스킬 목록
	        if (gridgroup.name.Contains("6001_LST_SkillList") == true)
	       	{	    
				// As with the rank list, KeyValue becomes the key variable as well as the lookup
				// argument.
				KeyVarName = KeyValue;			
    	        xxxpar = CSVDataParser.Instance.GetDicMosGetSkillList(KeyValue);
	            return xxxpar;
	        }
            else
                //jap MOS 목록
                if (gridgroup.name.Contains("6002_LST_MosList") == true)
                {
                    KeyVarName = KeyValue;
                    xxxpar = CSVDataParser.Instance.GetDicMosTypeList(KeyValue);
                    return xxxpar;
                }	
            // Reached both by the branches without their own return and when no name matches, in
            // which case it is null.
            return xxxpar;
		}

        public PlayerInfoManager GetPlayerInfo()
        {
            return CSPlayer.Instance.GetPlayerInfo(0);
        }

        /// <summary>
        /// Converts a CSV cell to a number. Null or empty input, non-numeric text such as "12a",
        /// and digit strings too long for long (the bare catch also covers overflow) all give
        /// GlobalVar.ErrorValue. "123" gives 123.
        /// </summary>
        protected long GetInt(string str)
        {
            if(string.IsNullOrEmpty(str))
            {
                return GlobalVar.ErrorValue;
            }
            try
            {

                long value = System.Convert.ToInt64(str);
                return value;
            }
            catch
            {
            }
            return GlobalVar.ErrorValue;
        }

		/// <summary>
		/// Two-step lookup: the item's ITEM_TYPE cell is parsed by GetInt into a row ID for the
		/// Text table, and that cell's string key is then resolved through GetStringData. If the
		/// Text cell is missing, null is returned.
		/// </summary>
		private string Onxxx_1420_LBL_Type(BitControl c, long KeyVar, long itemID, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			string typeID = CSVDataParser.Instance.GetCSVData("Item", "ITEM_TYPE", itemID);
			string typeStr = CSVDataParser.Instance.GetCSVData("Text", "TEXT_ITEMTYPE", GetInt(typeID));
			if(typeStr != null)
			{
				return StringManager.Instance.GetStringData(typeStr, "STR_STRING_KR");
			}
			return null;
		}
		
		private string Onxxx_1420_LBL_Target(BitControl c, long KeyVar, long itemID, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			string typeID = CSVDataParser.Instance.GetCSVData("Item", "ITEM_TARGET", itemID);
			string typeStr = CSVDataParser.Instance.GetCSVData("Text", "TEXT_ITEMTARGET", GetInt(typeID));
			if(typeStr != null)
			{
				return StringManager.Instance.GetStringData(typeStr, "STR_STRING_KR");
			}
			return null;
		}
		
		/// <summary>
		/// Same two-step lookup as the item handlers, using the building's BLD_CHAN cell; the next
		/// method uses BLD_OVER.
		/// </summary>
		private string Onxxx_1321_LBL_ChangeVal(BitControl c, long KeyVar, long BuildingID, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			string stringTableID = CSVDataParser.Instance.GetCSVData("Building", "BLD_CHAN", BuildingID);
			string str = CSVDataParser.Instance.GetCSVData("Text", "TEXT_POIMPO", GetInt(stringTableID));
			if(str != null)
			{
				return StringManager.Instance.GetStringData(str, "STR_STRING_KR");
			}
			return null;
		}
		private string Onxxx_1321_LBL_OverVal(BitControl c, long KeyVar, long BuildingID, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			string stringTableID = CSVDataParser.Instance.GetCSVData("Building", "BLD_OVER", BuildingID);
			string str = CSVDataParser.Instance.GetCSVData("Text", "TEXT_POIMPO", GetInt(stringTableID));
			if(str != null)
			{
				return StringManager.Instance.GetStringData(str, "STR_STRING_KR");
			}
			return null;
		}		
		private string Onxxx_690_LST_TBattleTurn0(BitControl c, long KeyVar, long btl_cmd_id, out ScriptNameType resultType ,int par1)
		{
			// Marked as an image, so UpdateContentsControl loads "Img/" plus the nation's icon
			// name.
			resultType = ScriptNameType.ImageName;
			LanvoTra.PlayerData.Nation nation = CSPlayer.Instance.GetPlayerInfo(0).GetNationOfCommander(btl_cmd_id);
			return CSVDataParser.Instance.GetCSVData("Nation", "NAT_ICON", nation.NationID);
		}
		
		public static string GetStringFromStringTable(string stringID)
		{
			return StringManager.Instance.GetStringData(stringID, "STR_STRING_KR");
		}
		//나의 현재 자원
		private string Onxxx_5133_LBL_Gold(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			// Negative amounts are clamped to 0 before currency formatting. The Check handler
			// below does the same.
			long resource = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21019);
			if (resource < 0)
			{
				resource = 0;
			}
			return CSUtils.Instance.GetString_Currency(resource);
		}
		private string Onxxx_5133_LBL_Check(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			long resource = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21020);
			if (resource < 0)
			{
				resource = 0;
			}
			return CSUtils.Instance.GetString_Currency(resource);
		}
		private string Onxxx_5133_LBL_Iron(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			string tempString = string.Empty;
			long resource = GetPlayerData(keyValue, 21026);
			long maxValue = CSPlayer.Instance.GetMaxIron();
            // Both sides use the K/M short form. For example, 12345 of 50000 shows as "12K/50K".
            tempString = GetCommaNumberK(resource) + "/" + GetCommaNumberK(maxValue);
			return tempString;
		}
		private string Onxxx_5133_GAU_Iron(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			
			// Gauge inputs: an ErrorValue amount becomes 0/1, an empty gauge with a nonzero
			// maximum. When userCity is below 11 the gauge shows a fixed 1/100 instead of the real
			// amount. The Grain and History gauges apply the same rules.
			long userCity = GetPlayerData(keyValue, 21028);
			long ironAmount = GetPlayerData(keyValue, 21026);
			long maxValue = CSPlayer.Instance.GetMaxIron();
			if (ironAmount == GlobalVar.ErrorValue)
			{
				ironAmount = 0;
				maxValue = 1;
			}
			else
			if (userCity < 11)
			{
				ironAmount = 1;	
				maxValue = 100;
			}
			// Non-gauge controls get null text and no gauge update.
			if (c is BitGauge)
			{
				return UpdateGaugeBar(c as BitGauge, out resultType, (int)ironAmount, (int)maxValue);
			}
			resultType = ScriptNameType.StringName;
			return null;
		}


        /// <summary>
        /// Below 1000 the number prints plainly, which also covers negatives. Up to 100,000,000 one
        /// scaling comma divides by a thousand: 12345 gives "12K" and 50,000,000 gives "50,000K".
        /// Beyond that, two scaling commas divide by a million: 2,500,000,000 gives "2,500M".
        /// </summary>
        public string GetCommaNumberK(long number){
            if (number < 1000) {
                return number.ToString();
            }
            else if (number < 100000000) {
                return number.ToString("#,##0,K");
            } 
            return number.ToString("#,##0,,M");
        }

		private string Onxxx_5133_LBL_Grain(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			long foodAmount = GetPlayerData(keyValue, 21027);
			long maxValue = CSPlayer.Instance.GetMaxFood();
			// An ErrorValue amount is shown as "0/1" instead of exposing the raw value.
			if (foodAmount == GlobalVar.ErrorValue)
			{
				foodAmount = 0;
				maxValue = 1;
			}

            return GetCommaNumberK(foodAmount) + "/" + GetCommaNumberK(maxValue);
		}
		private string Onxxx_5133_GAU_Grain(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			long userCity = GetPlayerData(keyValue, 21028);
			long foodAmount = GetPlayerData(keyValue, 21027);
			long maxValue = CSPlayer.Instance.GetMaxFood();
			if (foodAmount == GlobalVar.ErrorValue)
			{
				foodAmount = 0;	
				maxValue = 1;
			}
			else
			if (userCity < 11)
			{
				foodAmount = 1;	
				maxValue = 100;
			}
			if (c is BitGauge)
			{
				return UpdateGaugeBar(c as BitGauge, out resultType, (int)foodAmount, (int)maxValue);
			}
			resultType = ScriptNameType.StringName;
			return null;
		}
		
		private string Onxxx_5133_LBL_History(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			long currentCallUp = GetPlayerData(keyValue, 21024);
			long maxCallUp = CSPlayer.Instance.GetMaxCallUpCount();

			if (currentCallUp == GlobalVar.ErrorValue)
			{
				currentCallUp = 0;
				maxCallUp = 1;
			}
            return GetCommaNumberK(currentCallUp) + "/" + GetCommaNumberK(maxCallUp);
		}
		private string Onxxx_5133_GAU_History(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			long userCity = GetPlayerData(keyValue, 21028);
			long maxCallUp = CSPlayer.Instance.GetMaxCallUpCount();
			long currentCallUp = GetPlayerData(keyValue, 21024);
			if (currentCallUp == GlobalVar.ErrorValue)
			{
				currentCallUp = 0;	
				maxCallUp = 1;
			}
			else
			if (userCity < 11)
			{
				currentCallUp = 1;
				maxCallUp = 100;
			}
			if (c is BitGauge)
			{
				return UpdateGaugeBar(c as BitGauge, out resultType, (int)currentCallUp, (int)maxCallUp);
			}
			resultType = ScriptNameType.StringName;
			return null;
		}
		/// <summary>
		/// Unlike the other handlers, this looks up player info by the player's own AID. The flag
		/// selects both the country name and the text colour, and unknown flags get the shared
		/// colour. If player info is missing it returns null and leaves the colour unchanged.
		/// </summary>
		private string Onxxx_5133_LBL_CountryConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			string returnValueUI = null;
			long userAID = CSPlayer.Instance.GetAID();
			LanvoTra.PlayerData.PlayerInfoManager playInfo = CSPlayer.Instance.GetPlayerInfo(userAID);
			if ( playInfo != null)
			{
				long countryID = playInfo.GetPlayerData(0, 21069);
				long conuteryFlag = GetCountryIDtoCountryFlagID(countryID);
                //국가에 따른 텍스트 처리
				returnValueUI = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", conuteryFlag);
				if (conuteryFlag == GlobalVar.CONST_COUNTRY_YUI)
				{
					c.Style.normal.textColor = CSColors.Yui_CountryColor;
				}
				else
				if (conuteryFlag == GlobalVar.CONST_COUNTRY_CHOC)
				{
					c.Style.normal.textColor = CSColors.Choc_CountryColor;
				}
				else
				if (conuteryFlag == GlobalVar.CONST_COUNTRY_O)
				{
					c.Style.normal.textColor = CSColors.O_CountryColor;
				}
				else
				{
					c.Style.normal.textColor = CSColors.Share_CountryColor;
				}
			}
			return returnValueUI;
		}
		//도시,성,요세의 이미지
		private string Onxxx_5281_PIC_CityCastle(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			// Takes the image name from the province table, with keyValue as the row. The farm
			// handler uses the same lookup.
			resultType = ScriptNameType.ImageName;
			return CSVDataParser.Instance.GetCSVData("WorldProvince", "WP_IMG_PATH", keyValue);
		}
		//농장
		private string Onxxx_5286_PIC_Farm(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.ImageName;
			return CSVDataParser.Instance.GetCSVData("WorldProvince", "WP_IMG_PATH", keyValue);
		}
		//전투 체력 전투 대포 HP
		private string Onxxx_780_GAU_Aspect(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			// Produces no text: it hands the control to CSBattleObjectMgr as the gauge to drive.
			// If c is not a BitGauge, null is passed.
			CSBattleObjectMgr.Instance.SetASPEGauge(c as BitGauge);
			resultType = ScriptNameType.StringName;
            return null;
		}

		/// <summary>
		/// 전투화면의 체력상황에서 전투력을 보여줌
		/// </summary>
		/// <param name="c"></param>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <param name="resultType"></param>
		/// <param name="par1"></param>
		/// <returns></returns>
		private string Onxxx_694_LBL_CurForce(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			// A keyValue of 0 counts as no battle object, and null text is returned. The 695 twin
			// behaves identically.
			if (keyValue != 0)
			{
				CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
				if (battleObject != null)
				{
					resultType = ScriptNameType.StringName;
					return battleObject.Cur_Force.ToString();
				}
			}
			resultType = ScriptNameType.StringName;
			return null;
		}
		private string Onxxx_695_LBL_CurForce(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			if (keyValue != 0)
			{
				CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
				if (battleObject != null)
				{
					resultType = ScriptNameType.StringName;
					return battleObject.Cur_Force.ToString();
				}
			}
			resultType = ScriptNameType.StringName;
			return null;
		}
		/// <summary>
		/// The gauge maximum is read from player data for the same key, the current value is the
		/// object's Cur_Force, and the minimum is fixed at 0. Nothing changes when the key is 0 or
		/// the object is missing.
		/// </summary>
		private string Onxxx_694_GAU_CurForce(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			if (keyValue != 0)
			{
				CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
				if (battleObject != null)
				{
					BitGauge gaugeBar = (c as BitGauge);
					gaugeBar.Max_Value = GetPlayerData(keyValue, 22118); 
					gaugeBar.CurrentValue = battleObject.Cur_Force;
					gaugeBar.Min_Value = 0;
				}
			}
			resultType = ScriptNameType.StringName;
			return null;
		}
		private string Onxxx_695_GAU_CurForce(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			if (keyValue != 0)
			{
				CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
				if (battleObject != null)
				{
					BitGauge gaugeBar = (c as BitGauge);
					gaugeBar.Max_Value = GetPlayerData(keyValue, 22118);  
					gaugeBar.CurrentValue = battleObject.Cur_Force;
					gaugeBar.Min_Value = 0;
				}
			}
			resultType = ScriptNameType.StringName;
			return null;
		}
		

		private string Onxxx_692_NBOX_GuardValue(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
			long guardValue = 0;
			// A missing battle object shows "0 %".
			if (battleObject != null)
			{
				guardValue = battleObject.Cur_Grd_Val;
			}
            resultType = ScriptNameType.StringName;
            return guardValue.ToString() + " %";
		}

		/// <summary>
		/// The commander must be found in either case. During a raid (RaidBoossLevel above 0),
		/// commanders not owned by the player show the raid level; for example, a level of 30 shows
		/// "Lv.30". Owned commanders always show their own value. A value of 0 or less gives an
		/// empty string.
		/// </summary>
		private string Onxxx_697_LBL_CmdLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
			if (cmd != null)
			{
				long val = 0;

				if (CSBattleObjectMgr.Instance.RaidBoossLevel > 0)
				{
					if (CSBattleObjectMgr.Instance.IsMyCMD(keyValue))
					{	
						val = cmd.GetVarValue(22105);
					}
					else
					{
						val = CSBattleObjectMgr.Instance.RaidBoossLevel;
					}
				}
				else
				{
					val = cmd.GetVarValue(22105);
				}
				if (val > 0)
				{
					return "Lv." + val.ToString();
				}
			}
			return string.Empty;
		}
		
		private string Onxxx_1620_LBL_Head(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType ,int par1)
		{
			resultType = ScriptNameType.StringName;
			// The current special state decides which skill table supplies the name: Skill_Active
			// during SPE_ACTIVESKILL, otherwise Skill_Personal.
			if (GetCurSpecialState() == LanvoTra.SPECIALSTATE.SPE_ACTIVESKILL)
			{
				return CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);
			}
			return CSVDataParser.Instance.GetKoreanName("Skill_Personal", "ISK_NAME", keyValue);
		}
		
		/// <summary>
		/// Always reads through player info index 0, with keyValue selecting the entry.
		/// </summary>
		private long GetPlayerData(long keyValue, long VarName)
		{
			return CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(keyValue, VarName);
		}
		#region 설정 윈도우		


			private string Onxxx_5155_LBL_ServerName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
            {
                resultType = ScriptNameType.StringName;

                // If the current server ID has no entry, an empty string is shown instead of a
                // partial label.
                LanvoTra.CSGlobalGameServerInfo.GameServerData data = LanvoTra.CSGlobalGameServerInfo.Instance.FindServerData(GlobalConfig.Instance.CurGameServerID);

                if (data != null)
                {
                    return StringManager.Instance.GetString_KR(3900668) + " : " + data.ServerName;
                }
                else
                {
                    return string.Empty;
                }
            }
			private string Onxxx_5170_LBL_Desc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
			{
                resultType = ScriptNameType.StringName;

                string serverName = "2" + StringManager.Instance.GetString_KR(3900591) + " ";
                return serverName + StringManager.Instance.GetString_KR(3900413); ;//전체
			}

		#endregion
		//	던젼 화면에 뿌릴 정보가 없을 경우에 나타낸다
		private string Onxxx_NoData_DescIsNull(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName; 
			return string.Empty;
		}
		//	아이템에 대하여 이미 한번 조사되었는지 ? 아니면 처음 조사되는 지?
		private string Onxxx_NoData_DescIsQuestionMark(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName; 
			return "???";
		}
		//PDUN
		private string Onxxx_NoData_DescRowRank(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			// row is zero-based, so row 0 shows "1".
			resultType = ScriptNameType.StringName;
			return (row + 1).ToString();
		}
		
		private string Onxxx_NoData_DescDunLeftGuildName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			// The left side is the attacking team's guild. A guild ID of 0 or less gives empty
			// text; otherwise the GuildID handler also sets resultType.
			long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DTT_Attack);
			if(guildID > 0)
			{
				return Onxxx_GuildID_LBL_GuildNameStr(c, keyVar, guildID, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.StringName; 
				return string.Empty;
			}
		}
		private string Onxxx_NoData_DescDunLeftGuildFlagName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DTT_Attack);
			if(guildID > 0)
			{
				return Onxxx_GuildID_LBL_GuildFlagName(c, keyVar,guildID, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.StringName; 
				return  string.Empty;
			}
		}
		
		/// <summary>
		/// Returns a null image name, which makes UpdateContentsControl restore the control's
		/// original image.
		/// </summary>
		private string Onxxx_NoData_ImgDunLeftGuildFlagImg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DTT_Attack);
			if(guildID > 0)
			{
				return Onxxx_GuildID_BOX_GuildFlagImg(c, keyVar, guildID, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.ImageName; 
				return null;
			}
		}
		
		private string Onxxx_NoData_DescDunRightGuildName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			// The right side is the defending team's guild, with the same fallback as the left
			// side.
			long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DTT_Defence);
			if(guildID > 0)
			{
				return Onxxx_GuildID_LBL_GuildNameStr(c, keyVar, guildID, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.StringName; 
				return string.Empty;
			}
		}
		private string Onxxx_NoData_DescDunRightGuildFlagName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			long guildID = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DTT_Defence);
			if(guildID > 0)
			{
				return Onxxx_GuildID_LBL_GuildFlagName(c, keyVar, guildID, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.StringName; 
				return string.Empty;
			}
		}
		
		private string Onxxx_NoData_RankValueRowPlusOne (BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			// Widened to long before adding one, so even int.MaxValue can't overflow. The format
			// pads but never truncates: row 4 gives "005" and row 1234 gives "1235".
			long tempRow = (long)row + 1;
			return string.Format("{0:000}", tempRow);
		}
	}
}

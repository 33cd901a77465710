/*
 * Supplies display callbacks for this part of GUIManager. Most Onxxx_ handlers take a control, a
 * key variable, a key value and a row. Each sets resultType to say whether the returned string is
 * plain text or an image path, and a null or empty result means nothing to show. Handlers read
 * live data from singletons such as DungeonManager, GuildManager, CSPlayer and CSVDataParser, and
 * some also hide, disable or refresh the control or its parent as a side effect. Guild-building
 * slot handlers branch on the owning window's VarkeyValue and VarKeyName and on keyValue, which
 * picks among slot displays 0, 1 and 2. Equipment handlers for the 5554 controls differ only in
 * the ItemType they pass to shared helpers, and a few public methods find open windows by path and
 * force controls to refresh.
 */
namespace MelbeTra
{
	using System;
	using LanvoTra;
	using LanvoTra.PlayerData;
	using UnityEngine;
	using PlayerData = LanvoTra.PlayerData;

	public partial class GUIManager
	{
		#region ::::::::::::::::::::::기본 유틸기능::::::::::::::::::::::::

		/// <summary>
		/// Label for the country of the user who owns a dungeon troop object. keyValue is the troop
		/// object ID and is resolved to a user AID. When no user is found (AID 0 or less) the label
		/// shows "-" rather than going blank.
		/// </summary>
		string Onxxx_TROOPOBJID_LBL_UserCountryName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			string nation = "-";
			long aid = PlayerData.DungeonManager.Instance.GetUserAIDByDunTroopsObject(keyValue);
			if(aid > 0)
			{
				nation = GetCountryNameFromAID(aid);
			}
			
			return nation;
		}

		/// <summary>
		/// Same troop-object-to-AID lookup as the country-name label, but returns the flag image
		/// path. It returns null when the AID is not positive, so no image is set.
		/// </summary>
		string Onxxx_TROOPOBJID_PIC_UserCountryFlagImg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			
			string nationImg = null;
			long aid = PlayerData.DungeonManager.Instance.GetUserAIDByDunTroopsObject(keyValue);
			if(aid > 0)
			{
				nationImg = GetCountryFlagPathFromAID(aid);
			}
			
			return nationImg;
		}

		/// <summary>
		/// Resolves the troop object's player info, reads the commander ID stored under key 21075
		/// and looks up its file name in the Commander2 table's FR portrait column. It returns null
		/// when the player info is missing or the ID is not positive.
		/// </summary>
		string Onxxx_TROOPOBJID_PIC_UserLeaderCmdImgFR(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;

			string bustImgPath = null;
			PlayerInfoManager playerInfo = PlayerData.DungeonManager.Instance.GetUserInfoByDunTroopsObject(keyValue);
			if(playerInfo != null)
			{
				//21075,"COM_NATION_REPRE_LEADER","국가 대표 장수";
				long cmdid = playerInfo.GetPlayerData(0, 21075);
				if(cmdid>0)
				{
					//156,"CMD_PORTRAIT_FR","커맨더 상상화 FR 파일명" 
					bustImgPath = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", cmdid);
				}
			}
			
			return bustImgPath;
		}

		/// <summary>
		/// Identical to the FR portrait handler except for the CMD_PORTRAIT_MR column. If the key
		/// or table changes, change both handlers together.
		/// </summary>
		string Onxxx_TROOPOBJID_PIC_UserLeaderCmdImgMR(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;

			string bustImgPath = null;
			PlayerInfoManager playerInfo = PlayerData.DungeonManager.Instance.GetUserInfoByDunTroopsObject(keyValue);
			if(playerInfo != null)
			{
				//21075,"COM_NATION_REPRE_LEADER","국가 대표 장수";
				long cmdid = playerInfo.GetPlayerData(0, 21075);
				if(cmdid>0)
				{
					//156,"CMD_PORTRAIT_MR","커맨더 반신상 MR 파일명" 
					bustImgPath = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", cmdid);
				}
			}
			
			return bustImgPath;
		}

		/// <summary>
		/// Experience gauge for one of the player's own guild agit buildings, where KeyValue is the
		/// building ID. Level and experience are read with keys 24303 and 24304. The required
		/// experience comes from a table chosen by window.VarkeyValue (0 GaCastle, 1 GaMine, 2
		/// GaCraft), indexed by the current level. With no window, or any other VarkeyValue, maxExp
		/// stays 0.
		/// </summary>
		string Onxxx_AGITBLDG_GAU_Exp(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			long curLevel = PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(KeyValue, 24303);
			long curExp = PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(KeyValue, 24304);
			
			long maxExp = 0;
			
			BitWindow window = GetWindow(c);
			if(window != null)
			{
				if(window.VarkeyValue == 0)		// 봉황성
				{
					maxExp = CSVDataParser.Instance.GetCSVIntData( "GaCastle","GA_CASTLE_REQEXP"	,curLevel);
				}
				else if(window.VarkeyValue == 1)		// 채굴소
				{
					maxExp = CSVDataParser.Instance.GetCSVIntData( "GaMine","GA_MINE_REQEXP"	,curLevel);
				}
				else if(window.VarkeyValue ==2)		// 제작소
				{
					maxExp = CSVDataParser.Instance.GetCSVIntData( "GaCraft","GA_CRAFT_REQEXP"	,curLevel);
				}
			}
			
			// 0나누기 방지
			if(maxExp < 2)
			{
				// Any required value below 2, including a failed table lookup, becomes 0. The
				// clamp below then forces curExp to 0 as well: maxExp 1 and curExp 5 give a 0/0
				// gauge.
				maxExp = 0;
			}
			
			// 오류 방지
			if(curExp == GlobalVar.ErrorValue)
			{
				// The error sentinel is shown as no progress instead of a huge or negative bar.
				curExp = 0;
			}
			else
			{
				if(curExp >= maxExp)
				{
					// Keeps the bar from overfilling: curExp 750 with maxExp 500 is drawn as
					// 500/500.
					curExp = maxExp;
				}
			}
		
			
		            
			if(c is BitGauge)
			{
				// Only gauge controls get a bar, and UpdateGaugeBar supplies resultType. The (int)
				// casts truncate the long values.
				return UpdateGaugeBar((BitGauge)c	, out resultType , (int)curExp , (int)maxExp );
			}
			else
			{
				
				// Any non-gauge control bound to this handler receives a null string.
				resultType = ScriptNameType.StringName;
				
				return null;
			}
		}

		/// <summary>
		/// Prints "Lv " plus the value read with key 24303. No range check is applied, so whatever
		/// GetAgitBldgDataInMyGuild returns is shown.
		/// </summary>
		string Onxxx_AGITBLDG_LBL_Level(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			long curLevel = PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(KeyValue, 24303);

			return "Lv " + curLevel.ToString();
		}

		/// <summary>
		/// Shows the current player's own experience for a building. It finds the player's guild
		/// member entry by AID and maps the building ID to a member data key before reading it. The
		/// result is null when the player is not in the member list.
		/// </summary>
		string Onxxx_AGITBLDG_LBL_MyExp(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			long myAID = CSPlayer.Instance.GetAID();
			GuildMember myGuildMember = PlayerData.GuildManager.Instance.FindGuildMemberByAID(myAID);
			if(myGuildMember != null)
			{
				long strbldExpKeyName = GetstrBldExpKeyNameByAgitBldID(KeyValue);
				long exp;
				// The return value of GetData is not checked, so exp is whatever the out parameter
				// receives.
				myGuildMember.GetData(strbldExpKeyName ,out exp);
				
				return exp.ToString();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// KeyVar 1 selects the fixed string 3900776. Otherwise the description comes from
		/// GaBldgList at row KeyValue + 1, so building 0 reads row 1.
		/// </summary>
		string Onxxx_AGITBLDG_LBL_BaseDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			if(KeyVar == 1)
			{
				return StringManager.Instance.GetString_KR(3900776);
			}
			else
			{
				return CSVDataParser.Instance.GetKoreanName("GaBldgList", "GA_BLD_BASE_DESC"	,KeyValue + 1);
			}
		}

		/// <summary>
		/// The player's own contribution for the building, read with key 24305 and formatted as
		/// currency.
		/// </summary>
		string Onxxx_AGITBLDG_LBL_MyFlagwarPoint(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			long myContribution = PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(KeyValue, 24305);
			return CSUtils.Instance.GetString_Currency(myContribution);
		}

		/// <summary>
		/// Uses the same 24305 key, but for the guild whose agit is currently being viewed
		/// (CurGuildAgit_GuildID). That guild can differ from the player's own guild.
		/// </summary>
		string Onxxx_AGITBLDG_LBL_StayFlagwarPoint(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			long guildid = PlayerData.GuildManager.Instance.CurGuildAgit_GuildID;

			long totalContribution = PlayerData.GuildManager.Instance.GetAgitBldgDataInGuild(guildid, KeyValue, 24305);
			return CSUtils.Instance.GetString_Currency(totalContribution);

		}

		/// <summary>
		/// Required-level text, shown only for keyValue 0. VarkeyValue 1 or 2 picks the prefix
		/// string; any other window value falls through to null. For a nonzero keyValue the whole
		/// parent group is hidden.
		/// </summary>
		string Onxxx_GABldInSlotState_LBL_InReqLevelDesc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			BitWindow window = GetWindow(c);
			if(window != null)
			{
				if(keyValue == 0)
				{
					// The row is passed through as the slot index for the requirement lookup.
					long reqLevel = GetGuildAgitReqLevel((long)(window.VarkeyValue), 0, row);
					
					if(window.VarkeyValue == 1)
					{
						return StringManager.Instance.GetString_KR(3900752)+reqLevel.ToString(); // 채굴 가능 
					}
					else if(window.VarkeyValue == 2)
					{
						return StringManager.Instance.GetString_KR(3900786)+reqLevel.ToString();
					}
				}
				else
				{
					c.Parent.Visible = false;	
				}
			}
	
			return null;
		}

		/// <summary>
		/// Parallel to the required-level label, but shows the required donation formatted as
		/// currency. Unlike that label, it leaves the parent visible for a nonzero keyValue.
		/// </summary>
		string Onxxx_GABldInSlotState_LBL_InReqExpDesc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			BitWindow window = GetWindow(c);
			if(window != null)
			{
				if(keyValue == 0)
				{
					long requireExp = GetGuildAgitReqExp((long)(window.VarkeyValue), 0, row);
					if(window.VarkeyValue == 1)
					{
						return StringManager.Instance.GetString_KR(3900768)+CSUtils.Instance.GetString_Currency(requireExp); // 채굴 필요 기부
					}
					else if(window.VarkeyValue == 2)
					{
						return StringManager.Instance.GetString_KR(3900787)+CSUtils.Instance.GetString_Currency(requireExp);
					}
				}
				
			}
			
			return null;
		}

		/// <summary>
		/// The lock icon stays visible only for keyValue 0 and is hidden for every other value. It
		/// never supplies an image name.
		/// </summary>
		string Onxxx_ABldInSlotState_BOX_LockIcon(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			
			if(keyValue != 0)
			{
				c.Visible = false;
			}
		
		
			return null;
		}

		/// <summary>
		/// The lock overlay is hidden for keyValue 2. For keyValue 1 it is hidden while the row
		/// still has uses left, so it shows only once the count reaches 0 or below. keyValue 0
		/// leaves visibility untouched.
		/// </summary>
		string Onxxx_ABldInSlotState_BOX_LockOver(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			
			BitWindow window = GetWindow(c);
			if(window != null)
			{
				if(keyValue == 2)
				{
					c.Visible = false;
				}
				else if(keyValue == 1)
				{
					long StatusRemainCount = 0;
					if(window.VarkeyValue == 1)
					{
						// VarkeyValue 1 reads the mine count. VarkeyValue 2 reads the decompose
						// count for VarKeyName 0 and the making count for VarKeyName 1. Other
						// combinations keep the count at 0, which leaves the overlay visible.
						StatusRemainCount = GetMineLeftCountBySlotIndex((long)row);
					}
					else if(window.VarkeyValue == 2)
					{
						if(window.VarKeyName == 0)
						{
							StatusRemainCount = GetDecomposeLeftCountBySlotIndex((long)row);
						}
						else if(window.VarKeyName == 1)
						{
							StatusRemainCount = GetMakingLeftCountBySlotIndex((long)row);
						}
					}
					
					if(StatusRemainCount > 0)
					{
						c.Visible = false;
					}
				}
			}
			
			
			return null;
		}

		/// <summary>
		/// Action button for keyValue 1; any other keyValue hides the parent group. The mine window
		/// shows a count against a fixed total of 5, while crafting windows show only their text
		/// because LeftCount stays false.
		/// </summary>
		string Onxxx_ABldInSlotState_BTN_Active(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			BitWindow window = GetWindow(c);
			if(window != null)
			{
				if(keyValue == 1)
				{
					bool LeftCount = false;
					long StatusRemainCount = 0;
					long StatusTotalCount = 0;
					string StatusText = string.Empty;
					
					if(window.VarkeyValue == 1)
					{
						StatusRemainCount = GetMineLeftCountBySlotIndex((long)row);
						StatusTotalCount = 5;
						StatusText = StringManager.Instance.GetString_KR(3900750);
						LeftCount = true;
					}
					else if(window.VarkeyValue == 2)
					{
						if(window.VarKeyName == 0)		// 분해
						{
							StatusRemainCount = GetDecomposeLeftCountBySlotIndex((long)row);
							StatusTotalCount = 99999999;
							StatusText = StringManager.Instance.GetString_KR(3900773);
						}
						else if(window.VarKeyName == 1)
						{
							StatusRemainCount = GetMakingLeftCountBySlotIndex((long)row);
							StatusTotalCount = 99999999;
							StatusText = StringManager.Instance.GetString_KR(3900774);
						}
						
						LeftCount = false;
					}
					
					string strRet = string.Empty;
					if(LeftCount == true)
					{
						// Only ever disables the button; nothing here turns it back on. With
						// remaining 0, the mine label reads "text( 0/5 )" and is disabled.
						if(StatusRemainCount <= 0)
						{
							c.Enabled = false;
						}
						
						// The long values are concatenated directly, producing for example "text(
						// 3/5 )".
						strRet = StatusText + "( " + StatusRemainCount + "/" + StatusTotalCount + " )";
					}
					else
					{
						strRet = StatusText;
					}
					
					return strRet;
				}
				else
				{
					c.Parent.Visible = false;
				}
			}
			
			
			return null;
		}

		/// <summary>
		/// For keyValue 2 the label shows the fixed text "10" followed by two spaces. Every other
		/// value hides the parent group.
		/// </summary>
		string Onxxx_5512_BTN_MiningSkip(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			if(keyValue == 2)
			{
				return 10.ToString() + "  ";
			}
			else
			{
				c.Parent.Visible = false;
			}
			
			return null;
		}

		/// <summary>
		/// The skip button's group is shown only for keyValue 2. The button itself gets no text.
		/// </summary>
		string Onxxx_ABldInSlotState_BTN_ActiveSkip(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			if(keyValue != 2)
			{
				c.Parent.Visible = false;
			}
			
			return null;
		}

		/// <summary>
		/// The ticket reward is the fixed string "1" for keyValue 2 and null otherwise.
		/// </summary>
		string Onxxx_ABldInSlotState_LBL_RewardRoulletTicket(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			if(keyValue == 2)
			{
				
				return 1.ToString();
			}
			
			return null;
		}

		/// <summary>
		/// For keyValue 2 the result is "4" in windows 1 and 2 and "0" in any other window.
		/// </summary>
		string Onxxx_ABldInSlotState_LBL_SaveFlagWarPoint(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			BitWindow window = GetWindow(c);
			if(window != null)
			{
				if(keyValue == 2)
				{
					long flagWarPoint = 0;
				
					if(window.VarkeyValue == 1)
					{
						flagWarPoint = 4;
					}
					else if(window.VarkeyValue == 2)
					{
						flagWarPoint = 4;
					}
					
					return flagWarPoint.ToString();
				}
			}
			
			return null;
		}

		/// <summary>
		/// Reward experience for keyValue 2. In the mine window it reads GA_MINE_GETEXP at the
		/// level of the building whose ID equals window.VarkeyValue. Other windows take the slot
		/// item's ITEM_DCP_GAINEXP and double it. If the buff is active the result is then
		/// multiplied by CONST_GABLD_NEW_RATE, so an item gain of 30 becomes 60, then 60 times that
		/// rate.
		/// </summary>
		string Onxxx_ABldInSlotState_LBL_RewardExp(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			BitWindow window = GetWindow(c);
			if(window != null)
			{
				if(KeyValue == 2)
				{
					long exp = 0;
				
					if(window.VarkeyValue == 1)
					{
						long curLevel = PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild((long)(window.VarkeyValue), 24303);
						exp = CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_GETEXP", curLevel);
					}
					else
					{
						// The slot is chosen by casting KeyVar + row to JOB_TYPE, so KeyVar acts
						// as the base and row as the offset.
						AgitBldgSlot theSlot = GetAgitBldgSlotInAgitBldgInfo(c, (JOB_TYPE)(KeyVar + row));
						if(theSlot != null && theSlot.itemOID > 0)
						{
							exp = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINEXP", theSlot.itemOID);
							exp *= 2;
						}
					}

					// 봉황복이 적용중일 경우...
					PlayerBuf buff = CSPlayer.Instance.GetMyPlayerBuf(GlobalVar.CONST_GABLD_NEW_BUFFID);
					if(buff != null)
					{	
						exp *= GlobalVar.CONST_GABLD_NEW_RATE;
					}			

					return exp.ToString();
				}
			}			
			
			return null;

		}

		/// <summary>
		/// Same computation as the reward-experience label but without the buff multiplier. Keep
		/// the two in step when the formula changes.
		/// </summary>
		string Onxxx_ABldInSlotState_LBL_SaveExp(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			BitWindow window = GetWindow(c);
			if(window != null)
			{
				if(KeyValue == 2)
				{
					long exp = 0;

					if(window.VarkeyValue == 1)
					{
						long curLevel = PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild((long)(window.VarkeyValue), 24303);
						exp = CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_GETEXP", curLevel);
					}
					else
					{
						AgitBldgSlot theSlot = GetAgitBldgSlotInAgitBldgInfo(c, (JOB_TYPE)(KeyVar + row));
						if(theSlot != null && theSlot.itemOID > 0)
						{
							exp = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINEXP", theSlot.itemOID);
							exp *= 2;
						}
					}

					return exp.ToString();
				}
			}
			
			return null;
		}

		/// <summary>
		/// Remaining-time text for keyValue 2, shown only when the slot has time left above zero.
		/// Otherwise the result is null.
		/// </summary>
		string Onxxx_ABldInSlotState_LBL_RemainTime(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			BitWindow window = GetWindow(c);
			if(window != null)
			{
				if(keyValue == 2)	// eAGITBLDG_INSLOT_STATUS_PROC_TIME
				{
					AgitBldgSlot theSlot = GetAgitBldgSlotInAgitBldgInfo(c, (JOB_TYPE)(keyVar + row));
					if(theSlot != null)
					{
				        double remainTime= theSlot.GetCurRemainTime();
						if(remainTime > 0.0)
						{
							string retStr = string.Empty;

							// The crafting window (VarkeyValue 2, VarKeyName 1) gets no prefix and
							// instead refreshes a sibling gauge. Every other window uses prefix
							// string 3900652.
							if(window.VarkeyValue == 2 && window.VarKeyName == 1)		//	제작
							{
								// Searches the parent's children for a gauge. The explicit cast
								// keeps the null check meaningful when none is found.
								BitGauge gauge = (BitGauge)c.Parent.GetComponentInChildren(typeof(BitGauge));
								if(gauge != null)
								{
									// This call reassigns resultType through its out parameter, so
									// the label's result type becomes whatever that gauge handler
									// sets.
									Onxxx_5513_GAU_MakeTime(gauge, keyVar, keyValue, out resultType, row);
								}
							}
							else
							{
								retStr = StringManager.Instance.GetString_KR(3900652);	// 완료 남은 시간
							}

							// Produces a span of about remainTime seconds; for example 90 seconds
							// is formatted by GetTimeStr as a 1 minute 30 second span.
							TimeSpan t = (DateTime.Now.AddSeconds(remainTime)).Subtract(DateTime.Now);
							return retStr + " " + CSUtils.Instance.GetTimeStr(t);
						}
					}
				}				
			}
			
			return null;
		}

		/// <summary>
		/// Always returns null text.
		/// </summary>
		string Onxxx_ABldInSlotState_LBL_StatusDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
				resultType = ScriptNameType.StringName;
				
				return null;
		}

		/// <summary>
		/// Item icon for the slot in state 2, taken from Item.ITEM_ICON by the slot's itemOID.
		/// Empty slots (itemOID 0 or below) give null.
		/// </summary>
		string Onxxx_ABldInSlotState_PIC_StatusItemIcon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			
			if(KeyValue == 2)
			{
				AgitBldgSlot theSlot = GetAgitBldgSlotInAgitBldgInfo(c, (JOB_TYPE)(KeyVar + row));
				if(theSlot != null && theSlot.itemOID > 0)
				{
					return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", theSlot.itemOID);
				}
			}
			
			return null;
		}

		/// <summary>
		/// Grade background for the same slot item, with the same empty-slot rule as the icon.
		/// </summary>
		string Onxxx_ABldInSlotState_BOX_StatusItemBG(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			
			if(KeyValue == 2)
			{
				AgitBldgSlot theSlot = GetAgitBldgSlotInAgitBldgInfo(c, (JOB_TYPE)(KeyVar + row));
				if(theSlot != null && theSlot.itemOID > 0)
				{
					return ItemSymbolicManager.Instance.GetItemGradeBgPath(theSlot.itemOID);
				}
			}
			
			return null;
		}

		/// <summary>
		/// 장비품의 승급 단계 표시 유무 - 오른쪽 상단
		/// </summary>
		/// <param name="itemType">아이템 타입</param>
		/// <param name="cmdid">항상 대표 커맨더 ID 값만 넘어 온다.</param>
		string OnEquipItemTranscend(ItemType itemType, long cmdid, out ScriptNameType resultType)
		{
			// A transcend count of exactly 2 gives the revive image, and any other positive count
			// gives the up image. The equality test must come first because 2 also passes the
			// positive test. Zero, a negative count, or a missing commander or item give null.
			resultType = ScriptNameType.ImageName;

			Commander commander = CSPlayer.Instance.GetCommander(cmdid);
			if(commander != null)
			{
				
				ItemComponent item = commander.GetItemByType(itemType);
				if(item != null)
				{
					long transcendCount;
					item.GetData(22313, out transcendCount);
					if(transcendCount == 2)
					{
						return "CompulsoryImg/UI/CMD_Revive";
					}
					else if(transcendCount > 0)
					{
						return "CompulsoryImg/UI/Cmd_Up_10";
					}
				}
			}

			return null;
		}

		/// <summary>
		/// A positive enchant level is returned as text. A zero or negative level hides the control
		/// and returns an empty string. A missing commander or item returns empty without touching
		/// visibility.
		/// </summary>
		string OnEquipItemEnchantLv(BitControl c, ItemType itemType, long cmdid, out ScriptNameType resultType)
		{
			resultType = ScriptNameType.StringName;

			string retStr = string.Empty;

			Commander commander = CSPlayer.Instance.GetCommander(cmdid);
			if(commander != null)
			{
				
				ItemComponent item = commander.GetItemByType(itemType);
				if(item != null)
				{
					long enchantLV;
					item.GetData(22305, out enchantLV);
					if(enchantLV > 0)
					{
						return enchantLV.ToString();
					}
					else
					{
						c.Visible = false;
					}
				}
			}

			return retStr;
		}

		/// <summary>
		/// The value read with key 22303 is used as a row in Item.ITEM_REQ_UP_LV. A table result of
		/// 0 or below hides the control. A 22303 value of 0 or below returns empty and leaves the
		/// control visible. The prefix is "Lv" with no space, unlike the agit level label.
		/// </summary>
		string OnEquipItemReqLv(BitControl c, ItemType itemType, long cmdid, out ScriptNameType resultType)
		{
			resultType = ScriptNameType.StringName;

			string retStr = string.Empty;

			Commander commander = CSPlayer.Instance.GetCommander(cmdid);
			if(commander != null)
			{
				
				ItemComponent item = commander.GetItemByType(itemType);
				if(item != null)
				{
					long reqMaxLV;
					item.GetData(22303, out reqMaxLV);

					if(reqMaxLV > 0)
					{
						// 필요 레벨 - 종류에 따라 다름
						long reqLV = CSVDataParser.Instance.GetCSVIntData("Item","ITEM_REQ_UP_LV",reqMaxLV);
						if(reqLV > 0)
						{
							retStr = "Lv" + reqLV.ToString();
						}
						else
						{
							c.Visible = false;
						}

					}
				}
			}

			return retStr;
		}

		/// <summary>
		/// The value read with key 22303 is used as the item ID for the icon lookup.
		/// </summary>
		string OnEquipItemUI(ItemType itemType, long cmdid, out ScriptNameType resultType)
		{
			resultType = ScriptNameType.ImageName;

			Commander commander = CSPlayer.Instance.GetCommander(cmdid);
			if(commander != null)
			{
				
				ItemComponent item = commander.GetItemByType(itemType);
				if(item != null)
				{
					long itemID;
					item.GetData(22303, out itemID);

					return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
				}
			}
			
			// The lock image is considered only when there is no commander or no item of this type
			// equipped.
			if(CSItemBasicInfo.Instance.isLockGemSlot(itemType) == true)
			{
				return "CompulsoryImg/UI/Slot_Lock";
			}
			
			return null;
		}

		#endregion

		#region ::::::::::::::::::::::별칭 GUI 처리도우미 : 확장용 인제는 더 이상 사용 못함.:::::::::::::::::

		/// <summary>
		/// 쿨타임 - 훈련소 대기시간  
		/// </summary>
		public void Update_5123_LBL_COUNT()
		{
			// Runs only on non-mobile builds. It refreshes the training cool-time count label in
			// its HUD window, and does nothing when that window is not open.
			if (GlobalConfig.Instance.IsMobile() == false)
			{
				string pathName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5123_WIN_CoolTraining");
				BitWindow window = FindGUIWindow(pathName);
				if ((window != null))
				{
					BitLabel label = window.GetControlByType<BitLabel>("5123_LBL_COUNT");
					UpdateContentsControl(label);
				}
			}
		}
		/// <summary>
		/// 남은 군령 갯수 - 출진 대기
		/// </summary>
		public void Update_5122_LBL_MilitaryOrderNumber()
		{
			// 및 출진 버튼
			string pathName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar");
			// First refreshes the order-count label when its window is open.
			BitWindow window = FindGUIWindow(pathName);
			if ((window != null) )
			{
				BitLabel label = window.GetControlByType<BitLabel>("5122_LBL_MilitaryOrderNumber");
				UpdateContentsControl(label);
			}

#region 출진UI창
			// Independently of the window above, enables the Corps button whenever the enemy-corps
			// window is open, with no check on the order count.
			string pathName2 = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps");
			BitWindow window2 = FindGUIWindow(pathName2);
			if ((window2 != null))
			{
				window2.SetEnableControl<BitButton>("5292_BTN_Corps", true);
			}
#endregion
		}
		#endregion :::::별칭 GUI 처리도우미 : 확장용 인제는 더 이상 사용 못함.(UI 기획이 바뀌고 GUI컨트롤 구조가 바뀌면서 제거) 

		/// <summary>
		/// 강화 상점에서 선택한 아이템
		/// </summary>
		public ItemComponent GetItemIndexOnEnhanceStore()
		{
			// Reads the table and cell most recently stored on CSPlayer. The explicit cast
			// requires SourceContainer to be a BitTextureTable or null. The cell's sort KeyValue
			// is used as the item EID.
			BitTextureTable table = (BitTextureTable)CSPlayer.Instance.SourceContainer;
			if(table != null)
			{
				int row = CSPlayer.Instance.SourceRow;
				int column = CSPlayer.Instance.SourceColumn;
				SortingData sortData;
				table.GetSortData(row, column, out sortData);

				return CSPlayer.Instance.GetItemByEID(0, sortData.KeyValue);
			}

			return null;
		}

		/// <summary>
		/// Enables the plunder button only when CanRobGAgit allows it and logs refusals in debug
		/// builds. It returns the same label string either way.
		/// </summary>
		string GAgitPluderBtn(BitControl c, GUILD_AGITBLDG bldID)
		{
			if(PlayerData.GuildManager.Instance.CanRobGAgit(bldID) == true)
			{
				c.Enabled = true;
			}
			else
			{
				if(CSUtils.IsDebug() == true)
				{
					Debug.Log("이미 이건물은 약탈했음. " + bldID);
				}
				c.Enabled = false;
			}

			return StringManager.Instance.GetString_KR(3900865);
		}

		/// <summary>
		/// 키벨류 존재하는 테이블 리스트뷰 UI 의 특정 컨트롤 옵션 변경해 UI 갱신할때
		/// </summary>
		public void UpdateControlOfTextureTable_ByKeyValue(BitWindow window, string txtname, string ctrlName, long keyValue)
		{
			// window must not be null. The method locates the table cell holding keyValue and
			// refreshes just that one named control with keyValue. A missing table or an absent
			// key does nothing.
			BitTextureTable table = window.GetControlByType<BitTextureTable>(txtname);
			int row;
			int column;
			if ( (table != null) && (table.GetRowAndColumnByKeyValue( keyValue , out row , out column) == true) )
			{
				BitGroup itemGroup = table.GetChild(row,column);
				if(itemGroup != null)
				{
					BitControl ctl = itemGroup.GetControlByType<BitControl>(ctrlName);
					UpdateContentsControl(ctl,null,0, keyValue);
				}
			}
		}

		/// <summary>
		/// Maps an achievement page to a sentence index. A positive index gives the localized
		/// string, and anything else gives an empty string.
		/// </summary>
		string Onxxx_5592_TAB_StepImpl(int page, out ScriptNameType resultType)
		{
			resultType = ScriptNameType.StringName;
			long sentenceIndex = CSVDataParser.Instance.GetAchievePageTabStr(page);
			if (0 < sentenceIndex)
				return StringManager.Instance.GetString_KR((int)sentenceIndex);
			return string.Empty;
		}

		/// <summary>
		/// Each step wrapper ignores its control arguments and passes a fixed page number from 1 to
		/// 5.
		/// </summary>
		string Onxxx_5592_TAB_Step1(BitControl c, long kv, long v, out ScriptNameType rt, int p)
		{
			return Onxxx_5592_TAB_StepImpl(1, out rt);
		}
		string Onxxx_5592_TAB_Step2(BitControl c, long kv, long v, out ScriptNameType rt, int p)
		{
			return Onxxx_5592_TAB_StepImpl(2, out rt);
		}
		string Onxxx_5592_TAB_Step3(BitControl c, long kv, long v, out ScriptNameType rt, int p)
		{
			return Onxxx_5592_TAB_StepImpl(3, out rt);
		}
		string Onxxx_5592_TAB_Step4(BitControl c, long kv, long v, out ScriptNameType rt, int p)
		{
			return Onxxx_5592_TAB_StepImpl(4, out rt);
		}
		string Onxxx_5592_TAB_Step5(BitControl c, long kv, long v, out ScriptNameType rt, int p)
		{
			return Onxxx_5592_TAB_StepImpl(5, out rt);
		}

		#region :::::::강화 부위 초월 표시:::::::
		
		/// <summary>
		/// 망토 초월 표시
		/// </summary>
		string Onxxx_5554_PIC_CapeT(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			// The transcend wrappers pass keyValue as the commander ID, so the table's key value
			// must be a commander ID.
			return OnEquipItemTranscend(ItemType.Cape, keyValue, out resultType);
		}

		/// <summary>
		/// 투구 초월 표시
		/// </summary>
		string Onxxx_5554_PIC_HelmetT(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemTranscend(ItemType.Helmet, keyValue, out resultType);
		}

		/// <summary>
		/// 장신구 초월 표시
		/// </summary>
		string Onxxx_5554_PIC_JewelryT(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemTranscend(ItemType.Jewelry, keyValue, out resultType);
		}

		/// <summary>
		/// 갑옷 초월 표시
		/// </summary>
		string Onxxx_5554_PIC_ArmorT(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemTranscend(ItemType.Armor, keyValue, out resultType);
		}

		/// <summary>
		/// 말 초월 표시
		/// </summary>
		string Onxxx_5554_PIC_HorseT(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemTranscend(ItemType.Horse, keyValue, out resultType);
		}

		/// <summary>
		/// 무기 초월 표시
		/// </summary>
		string Onxxx_5554_PIC_WeaponT(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemTranscend(ItemType.Weapon, keyValue, out resultType);
		}
		#endregion

		#region :::::::강화 부위 강화수치 표시:::::::

		/// <summary>
		/// 망토 강화 수치
		/// </summary>
		string Onxxx_5554_LBL_CapeEnLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			// The enchant wrappers pass the control so the helper can hide it when the level is 0
			// or below.
			return OnEquipItemEnchantLv(c, ItemType.Cape, keyValue, out resultType);
		}
		// 장신구 강화 수치
		string Onxxx_5554_LBL_JewelryEnLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemEnchantLv(c, ItemType.Jewelry, keyValue, out resultType);
		}
		// 갑옷 강화 수치
		string Onxxx_5554_LBL_ArmorEnLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemEnchantLv(c, ItemType.Armor, keyValue, out resultType);
		}
		/// <summary>
		/// 말 강화 수치
		/// </summary>
		string Onxxx_5554_LBL_HorseEnLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemEnchantLv(c, ItemType.Horse, keyValue, out resultType);
		}

		/// <summary>
		/// 무기 강화 수치
		/// </summary>
		string Onxxx_5554_LBL_WeaponEnLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemEnchantLv(c, ItemType.Weapon, keyValue, out resultType);
		}
		/// <summary>
		/// 선택한 항목 강화 수치
		/// </summary>
		string Onxxx_5554_LBL_DetailItemEnLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			// Unlike the per-slot variants, this looks up the commander through the player's own
			// nation by KeyVar and the item by keyValue. It also returns null rather than an empty
			// string when nothing applies.
			resultType = ScriptNameType.StringName;

			string retStr = null;

			Commander commander = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommander(KeyVar);
			if(commander != null)
			{
				
				ItemComponent item = commander.GetItem(keyValue);
				if(item != null)
				{
					long enchantLV;
					item.GetData(22305, out enchantLV);
					if(enchantLV > 0)
					{
						return enchantLV.ToString();
					}
					else
					{
						c.Visible = false;
					}
				}
			}
			
			return retStr;
		}
		#endregion

		#region :::::::강화 부위 필요레벨 표시:::::::

		/// <summary>
		/// 무기 필요 레벨
		/// </summary>
		string Onxxx_5554_LBL_WeaponReqLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemReqLv(c, ItemType.Weapon, keyValue, out resultType);
		}
		/// <summary>
		/// 갑옷 필요 레벨
		/// </summary>
		string Onxxx_5554_LBL_ArmorReqLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemReqLv(c, ItemType.Armor, keyValue, out resultType);
		}

		/// <summary>
		/// 장신구 필요 레벨
		/// </summary>
		string Onxxx_5554_LBL_JewelryReqLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemReqLv(c, ItemType.Jewelry,keyValue, out resultType);
		}

		/// <summary>
		/// 망토 필요 레벨
		/// </summary>
		string Onxxx_5554_LBL_CapeReqLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemReqLv(c, ItemType.Cape, keyValue, out resultType);
		}

		/// <summary>
		/// 말 필요 레벨
		/// </summary>
		string Onxxx_5554_LBL_HorseReqLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemReqLv(c, ItemType.Horse, keyValue, out resultType);
		}

		/// <summary>
		/// 투구 필요 레벨
		/// </summary>
		string Onxxx_5554_LBL_HelmetReqLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemReqLv(c, ItemType.Helmet, keyValue, out resultType);
		}

		/// <summary>
		/// 선택한 항목 필요 레벨
		/// </summary>
		string Onxxx_5554_LBL_DetailReqLv(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			string retStr = null;

			// Same lookup path as the selected-item enchant label, followed by the same two-step
			// required-level rule as OnEquipItemReqLv.
			Commander commander = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommander(KeyVar);
			if(commander != null)
			{
				ItemComponent item = commander.GetItem(keyValue);
				if(item != null)
				{
					long reqMaxLV;
					item.GetData(22303, out reqMaxLV);

					if(reqMaxLV > 0)
					{
						// 테이블로 부터 데이터 취득
						long reqLV = CSVDataParser.Instance.GetCSVIntData("Item","ITEM_REQ_UP_LV",reqMaxLV);
						if(reqLV > 0)
						{
							retStr = "Lv" + reqLV.ToString();
						}
						else
						{
							c.Visible = false;
						}

					}
				}
			}

			return retStr;
		}
		#endregion

		#region :::::::강화 부위 아이템 표시:::::::

		/// <summary>
		/// 망토 아이템 표시
		/// </summary>
		string Onxxx_5554_PIC_Cape(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			
			// The icon wrappers pass keyValue as the commander ID. A locked slot falls back to the
			// lock image.
			return OnEquipItemUI(ItemType.Cape, keyValue, out resultType);
		}

		/// <summary>
		/// 투구 아이템 표시
		/// </summary>
		string Onxxx_5554_PIC_Helmet(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemUI(ItemType.Helmet, keyValue, out resultType);
		}

		/// <summary>
		/// 장신구 아이템 표시
		/// </summary>
		string Onxxx_5554_PIC_Jewelry(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemUI(ItemType.Jewelry, keyValue, out resultType);
		}
		/// <summary>
		/// 갑옷 아이템 표시
		/// </summary>
		string Onxxx_5554_PIC_Armor(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemUI(ItemType.Armor, keyValue, out resultType);
		}

		/// <summary>
		/// 말 아이템 표시
		/// </summary>
		string Onxxx_5554_PIC_Horse(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemUI(ItemType.Horse, keyValue, out resultType);
		}

		/// <summary>
		/// 무기 아이템 표시
		/// </summary>
		string Onxxx_5554_PIC_Weapon(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			return OnEquipItemUI(ItemType.Weapon, keyValue, out resultType);
		}
		#endregion

		#region :::::::강화 부위 배경 아이템 표시:::::::

		/// <summary>
		/// 망토 아이템 배경
		/// </summary>
		string Onxxx_5554_BOX_Cape(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			// Sets ImageName itself because the grade-background helper has no resultType
			// parameter.
			resultType = ScriptNameType.ImageName;
			return GetCmdEquipItemGradeBgPath(keyValue, ItemType.Cape);
		}
		#endregion

	}
}

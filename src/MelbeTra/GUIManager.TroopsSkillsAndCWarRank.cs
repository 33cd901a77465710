/*
 * Reads country-war figures for the local player from the country and war-user singletons: the
 * silver value, the country's rank among three, the personal score and an assist summary. Colours
 * the rows of three ranking grids and sets which commander skill controls are shown and checked
 * for a commander's level and data. Drives the troops window: opening or closing it, rebuilding
 * the commander, gear, item and disposition tables, and sending disposition and option requests
 * through CSGameConnector. Several refreshes keep the current selection by remembering a row key
 * before a table is rebuilt and selecting that key again afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

namespace MelbeTra
 {
	public partial class GUIManager
	 {
		/// <summary>
		/// Resolves the player's country ID from player data, maps it to its flag ID and reads the
		/// silver value from that country record; the result stays 0 when the country is not found.
		/// </summary>
		public long GetMyCwarSilverBuff()
		 {
			 long silver = 0;
			 long MyCountryID = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21069);
			 long CountryID = this.GetCountryIDtoCountryFlagID(MyCountryID);
			 CSCountry tCountry = CSCountryManager.Instance.FindCountry(CountryID);
			if(tCountry != null)
			 {
				 tCountry.GetData( 20458 , out silver);
			 }
			else
			 {
				// The not-found case only logs in debug builds, and the caller gets 0 rather than
				// an error.
				if(CSUtils.IsDebug())
				 {
					UnityEngine.Debug.Log("못 들어옴 괜찮겠지 안 죽음 ㅇㅅㅇ");
				 }
			 }
			 return silver;
		 }

		/// <summary>
		/// Ranks the given country by comparing one value read from each of the countries with IDs
		/// 1 to 3. A higher value gives a better rank.
		/// </summary>
		private long GetCWarRank(long CountryID)
		{
			 //전쟁지수 누가 높니?
			 //1. 가져오자
			 long flag = 0;
			 long myflag = 0L;
			 List<long> ComparisonlIST = new List<long>(); //평가

			for(int i = 0; i < 3; i++)
			 {
				 // flag advances only when a country is found, so after a failed lookup the later
				 // passes query the same ID again and the list holds fewer than three values.
				 CSCountry tCountry = CSCountryManager.Instance.FindCountry(flag + 1);
				if(tCountry != null)
				 {
					 long temp = 0;
					 tCountry.GetData(20457, out temp);
					if(CountryID == flag + 1)
					 {
						 myflag = temp;
					 }
					 ComparisonlIST.Add(temp);
					 flag++;
				 }
			 }
			 //2. 순차적으로
			 ComparisonlIST.Sort();//오름
			 // Sort then Reverse gives descending order. Example: values 120, 300 and 200 with
			 // CountryID 3 become 300, 200, 120, and myflag 200 sits at index 1, so the rank is 2.
			 ComparisonlIST.Reverse(); //순서역순
			 //3. 까서 등수 매긴다
			 long returnrank = 0;
			 // IndexOf returns the first match, so tied values share the better rank. If CountryID
			 // matched none of the three, myflag stays 0, and the result is 0 when no value is 0
			 // (IndexOf gives -1).
			 returnrank = ComparisonlIST.IndexOf(myflag);
			return returnrank + 1 ;
		}

		/// <summary>
		/// Looks up the player's war-user record by account ID and returns one stored value from
		/// it, or 0 when there is no record.
		/// </summary>
		private long GetMyCWarScore()
		 {
			 //숙의 기운 점수
			 long currentaid = CSPlayer.Instance.GetAID();
			 CSCWarUserInfo userinfo = CSCWarManager.Instance.FindCWarUserInfo(currentaid);
			 long score = 0;
			if (userinfo != null)
			 {
				userinfo.GetData(20605, out score);
			 }
			 return score;
		 }

		/// <summary>
		/// Builds the text as the assist point, a localized string, a space, the assist rank and a
		/// second localized string. The result is empty when the player has no war-user record.
		/// </summary>
		private string GetMyOverall()
		 {
			 //전쟁도우미 - 협공점수: 53437 협공순위: 15위
			 string rank = string.Empty;

			 long AID = CSPlayer.Instance.GetAID();
			 CSCWarUserInfo userinfo = CSCWarManager.Instance.FindCWarUserInfo(AID);
			if (userinfo != null)
			 {
				 long AssistPoint = 0;
				 long AssistRank = 0;
				userinfo.GetData(20603, out AssistPoint);
				userinfo.GetData(20604, out AssistRank);
				 rank = AssistPoint.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900126) + " " + AssistRank.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900127);
			 }
			 return rank;
		 }

		/// <summary>
		/// Restyles every present cell of the country ranking grid. The colour for each row is
		/// chosen from the key in column 0 of that row.
		/// </summary>
		private void Process5564_LST_CountryRankList( BitGridGroup gridgroup)
        {
            int row = 0;
            int rowSize = gridgroup.GetRowSize();
            int column = 0;
            int columnSize = gridgroup.GridItemColumn.Length;
            long aid = CSPlayer.Instance.GetAID();

            for (; row < rowSize; ++row)
            {
                BitLabel item = null;
                for (int k = column; k < columnSize; ++k)
                {
                    item = gridgroup.GetChild(row, k);
                    if (item != null)
                    {
                        LanvoTra.SortingData sortData;
                        gridgroup.GetSortData(row, 0, out sortData);

                        // A fresh GUIStyle replaces whatever style the cell had, so alignment,
                        // font and size are copied from the grid style each time.
                        item.Style = new GUIStyle();
                        if (k == 0)
                        {
                            item.Style.alignment = TextAnchor.MiddleLeft;
                        }
                        else
                        {
                            item.Style.alignment = gridgroup.Style.alignment;
                        }
                        item.Style.font = gridgroup.Style.font;
                        GlobalConfig.SetFontSize(item.Style, gridgroup.Style.fontSize);

                        // The colour checks run in priority order: the player's own row is green
                        // even inside the top three, guild members are blue, rows 0 to 2 are
                        // orange, and every other row is bright yellow.
                        if (aid == sortData.KeyValue)
                        {
                            item.Style.normal.textColor = CSColors.GreenColor;
                        }
                        else if (LanvoTra.PlayerData.GuildManager.Instance.CheckIsMyGuidMember(sortData.KeyValue) == true)
                        {
                            item.Style.normal.textColor = CSColors.BlueColor;
                        }
                        else if (row < 3)
                        {
                            item.Style.normal.textColor = CSColors.OrangeColor;
				        }
                        else
                        {
                            item.Style.normal.textColor = CSColors.BrightYellowColor;
                        }

                    }
                }
            }
        }
		/// <summary>
		/// Same restyling as the country grid, except that column 0 is centered and the row key is
		/// compared with the player's guild ID. There is no guild-member colour, so the order is
		/// own guild, then top three, then the rest.
		/// </summary>
		private void Process5564_LST_GuildRankList( BitGridGroup gridgroup)
        {
            int row = 0;
            int rowSize = gridgroup.GetRowSize();
            int column = 0;
            int columnSize = gridgroup.GridItemColumn.Length;
            long nowGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();

            for (; row < rowSize; ++row)
            {
                BitLabel item = null;
                for (int k = column; k < columnSize; ++k)
                {
                    item = gridgroup.GetChild(row, k);
                    if (item != null)
                    {
                        LanvoTra.SortingData sortData;
                        gridgroup.GetSortData(row, 0, out sortData);

                        item.Style = new GUIStyle();
                        if (k == 0)
                        {
                            item.Style.alignment = TextAnchor.MiddleCenter;
                        }
                        else
                        {
                            item.Style.alignment = gridgroup.Style.alignment;
                        }
                        item.Style.font = gridgroup.Style.font;
                        GlobalConfig.SetFontSize(item.Style, gridgroup.Style.fontSize);

                        if (nowGuildID == sortData.KeyValue)
                        {
                            item.Style.normal.textColor = CSColors.GreenColor;
                        }
                        else if (row < 3)
                        {
                            item.Style.normal.textColor = CSColors.OrangeColor;
				        }
                        else
                        {
                            item.Style.normal.textColor = CSColors.BrightYellowColor;
                        }

                    }
                }
            }
        }
		/// <summary>
		/// Restyles the player's guild member list. Columns 2 and 3 are centered, and only the
		/// player's own row stands out in green; every other row is bright yellow, with no
		/// top-three highlight.
		/// </summary>
		private void Process5564_LST_MyGuildList( BitGridGroup gridgroup)
        {
            int row = 0;
            int rowSize = gridgroup.GetRowSize();
            int column = 0;
            int columnSize = gridgroup.GridItemColumn.Length;
            long aid = CSPlayer.Instance.GetAID();

            for (; row < rowSize; ++row)
            {
                BitLabel item = null;
                for (int k = column; k < columnSize; ++k)
                {
                    item = gridgroup.GetChild(row, k);
                    if (item != null)
                    {
                        LanvoTra.SortingData sortData;
                        gridgroup.GetSortData(row, 0, out sortData);

                        item.Style = new GUIStyle();
                        if (k == 2 || k == 3)
                        {
                            item.Style.alignment = TextAnchor.MiddleCenter;
                        }
                        else
                        {
                            item.Style.alignment = gridgroup.Style.alignment;
                        }
                        item.Style.font = gridgroup.Style.font;
                        GlobalConfig.SetFontSize(item.Style, gridgroup.Style.fontSize);

                        if (aid == sortData.KeyValue)
                        {
                            item.Style.normal.textColor = CSColors.GreenColor;
                        }
                        else
                        {
                            item.Style.normal.textColor = CSColors.BrightYellowColor;
                        }

                    }
                }
            }
        }

		/// <summary>
		/// Resolves the same template path that Delete_5171_BOX_RightBattleAI uses, so that method
		/// removes the object this one adds.
		/// </summary>
		public void Add_5171_WIN_RightBattleAI( )
		 {
			 string guiTemplatePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5171_WIN_RightBattleAI");
			AddGUIObject(guiTemplatePath);
		 }
		public void Delete_5171_BOX_RightBattleAI( )
		 {
			 string guiTemplatePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5171_WIN_RightBattleAI");
			DeleteGUIObject(guiTemplatePath);
		 }

		/// <summary>
		/// A true flag turns the label dark gray and a false flag turns it pink. A label that is
		/// not found is skipped without error.
		/// </summary>
		private void SetCmdSkillTextColor(BitWindow window, string LabelName, bool flag)
		{
			BitLabel tBitLabel = window.GetControlByType<BitLabel>(LabelName);
			if (tBitLabel != null)
			{
				if (flag)
					tBitLabel.Style.normal.textColor = CSColors.DarkGrayColor;
				else
					tBitLabel.Style.normal.textColor = CSColors.PinkColor;
			}
		}
			
		/// <summary>
		/// Each of the five skill setters passes the same flag both to its label colour and to the
		/// hidable toggle with the matching suffix, so the label and its checkbox stay in step.
		/// </summary>
		private void SetOwnSkill_1(BitWindow window, bool flag)
		{
			SetCmdSkillTextColor(window, "5554_LBL_OwnSkillName_1", flag);
			window.SetHidableControl<BitToggle>("5554_TGL_OwnSkillBox_1", flag);
		}

		private void SetOwnSkill_2(BitWindow window, bool flag)
		{
			SetCmdSkillTextColor(window, "5554_LBL_OwnSkillName_2", flag);
			window.SetHidableControl<BitToggle>("5554_TGL_OwnSkillBox_2", flag);
		}

		private void SetTroopsSkill_1(BitWindow window, bool flag)
		{
			SetCmdSkillTextColor(window, "5554_LBL_TroopsSkillName_1", flag);
			window.SetHidableControl<BitToggle>("5554_TGL_TroopsSkillBox_1", flag);
		}

		private void SetTroopsSkill_2(BitWindow window, bool flag)
		{
			SetCmdSkillTextColor(window, "5554_LBL_TroopsSkillName_2", flag);
			window.SetHidableControl<BitToggle>("5554_TGL_TroopsSkillBox_2", flag);
		}

		private void SetTroopsSkill_3(BitWindow window, bool flag)
		{
			SetCmdSkillTextColor(window, "5554_LBL_TroopsSkillName_3", flag);
			window.SetHidableControl<BitToggle>("5554_TGL_TroopsSkillBox_3", flag);
		}

		private void SetVisibleRetentionSkill(BitWindow window, bool flag)
		{
			SetOwnSkill_1(window, flag);
			SetOwnSkill_2(window, flag);
			SetTroopsSkill_1(window, flag);
			SetTroopsSkill_2(window, flag);
			SetTroopsSkill_3(window, flag);
		}
			
		/// <summary>
		/// Sets the five skill slots from the commander's level. At 40 or above all five get true.
		/// Below 40 all five are first set to false, and then a subset grows by level: under 10
		/// gives troops 1; 10-19 adds own 1; 20-29 adds troops 2; 30-39 adds own 2. Troops skill 3
		/// gets true only from level 40.
		/// </summary>
		private void UpdateVisibleRetentionSkill(BitWindow window, long CMDID)
		{
			if (window != null)
			{
				long LV = GetPlayerData(CMDID, 22105);
				if (LV < 40)
				{
					// This reset is needed because the branches below only set slots to true.
					// Without it, slots left true by an earlier commander with a higher level
					// would stay that way.
					SetVisibleRetentionSkill(window, false);

					if (LV < 10)
					{
						SetTroopsSkill_1(window, true);
					}
					else if (LV < 20)
					{
						SetTroopsSkill_1(window, true);
						SetOwnSkill_1(window, true);
					}
					else if (LV < 30)
					{
						SetTroopsSkill_1(window, true);
						SetTroopsSkill_2(window, true);
						SetOwnSkill_1(window, true);
					}
					else
					{
						SetTroopsSkill_1(window, true);
						SetTroopsSkill_2(window, true);
						SetOwnSkill_1(window, true);
						SetOwnSkill_2(window, true);
					}
				}
				else
				{
					SetVisibleRetentionSkill(window, true);
				}
			}
		}
			
		/// <summary>
		/// Clears all five checkboxes and then checks each one whose commander data value is
		/// positive. A CMDID of zero or less leaves the checkboxes as they were.
		/// </summary>
		public void UpdateSkillCheckBox(BitWindow window, long CMDID)
		{
			if (CMDID > 0)
			{
				window.SetToggleValue("5554_TGL_OwnSkillBox_1", false);
				window.SetToggleValue("5554_TGL_OwnSkillBox_2", false);
				window.SetToggleValue("5554_TGL_TroopsSkillBox_1", false);
				window.SetToggleValue("5554_TGL_TroopsSkillBox_2", false);
				window.SetToggleValue("5554_TGL_TroopsSkillBox_3", false);

				// The own-skill checkboxes read keys 22161 and 22162, and troops skills 1 to 3
				// read keys 22158 to 22160.
				long ownSkill1 = CSPlayer.Instance.GetPlayerInfo().GetPlayerCommanderData(CMDID, 22161);
				long ownSkill2 = CSPlayer.Instance.GetPlayerInfo().GetPlayerCommanderData(CMDID, 22162);
				long troopsSkill1 = CSPlayer.Instance.GetPlayerInfo().GetPlayerCommanderData(CMDID, 22158);
				long troopsSkill2 = CSPlayer.Instance.GetPlayerInfo().GetPlayerCommanderData(CMDID, 22159);
				long troopsSkill3 = CSPlayer.Instance.GetPlayerInfo().GetPlayerCommanderData(CMDID, 22160);

				if (ownSkill1 > 0)
					window.SetToggleValue("5554_TGL_OwnSkillBox_1", true);

				if (ownSkill2 > 0)
					window.SetToggleValue("5554_TGL_OwnSkillBox_2", true);

				if (troopsSkill1 > 0)
					window.SetToggleValue("5554_TGL_TroopsSkillBox_1", true);

				if (troopsSkill2 > 0)
					window.SetToggleValue("5554_TGL_TroopsSkillBox_2", true);

				if (troopsSkill3 > 0)
					window.SetToggleValue("5554_TGL_TroopsSkillBox_3", true);
			}
		}


		/// <summary>
		/// Sends the option change as 1 or 0 for the commander selected in the list. Nothing is
		/// sent when no commander is selected (ID zero or less).
		/// </summary>
		public void ChangedSkillCheckBox(long enumKey, string TglName, bool Option)
		{
			long SelectedCMDID = this.GetSelectedCommanderInCommanderListT();

			if (SelectedCMDID > 0)
			{
				if (Option == true)
					CSGameConnector.Instance.RequestEntChangeOption(SelectedCMDID, enumKey, 1);
				else
					CSGameConnector.Instance.RequestEntChangeOption(SelectedCMDID, enumKey, 0);
			}
		}

		/// <summary>
		/// Returns true only when the commander's level is strictly below the player's level, so an
		/// equal level gives false.
		/// </summary>
		public bool CheckCMDTrainingLevel(long CMDID)
		{
			long accountKey =  CSPlayer.Instance.GetAID();
			long nationLevel = CSUsersInfo.Instance.GetPlayerLevel(accountKey);
			long CMDLevel = CSPlayer.Instance.GetPlayerInfo(accountKey).GetPlayerData(CMDID, 22105);

			if (CMDLevel < nationLevel)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Looks in the formation window first when it is open. Otherwise it uses the troops
		/// window: on mobile a visible select-formation group supplies the key, and failing that
		/// the selected row of the current-formation table does. With neither window open it
		/// returns GlobalVar.ErrorValue.
		/// </summary>
		public long GetSelectedFormationID()
		{
			string templatePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5573_WIN_Formation");
			BitWindow window = this.FindGUIWindow(templatePath);

			if (window != null)
				return GetSelectedFormationID(window);

			templatePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
				window = this.FindGUIWindow(templatePath);

			if(window != null)
			{
                if (GlobalConfig.Instance.IsMobile())
                {
                    BitGroup tGroup = window.GetControlByType<BitGroup>("5554_GRP_SelectFormation");
                    if (tGroup != null && tGroup.Visible == true)
                    {
                        return tGroup.VarkeyValue;
                    }
                }

				return window.GetSelectedKeyValueInTable("5554_TXT_CurFormation");
			}

			return GlobalVar.ErrorValue;
		}

		/// <summary>
		/// index is 1-based and is turned into a 0-based position for the enum lookup, so index 1
		/// reads position 0. An index of zero or less, or an unknown formation, gives 0.
		/// </summary>
		public long GetCMDIDOnPostion(long index, long formationID)
		{
			long CMDID = 0;

			if (index > 0)
			{
				LanvoTra.PlayerData.FormationPos posinfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFormationPosByUNIQ(formationID);

				if (posinfo != null)
	            {
	                CMDID = posinfo.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd((int)index - 1));
				}
			}

			return CMDID;
		}

		/// <summary>
		/// Counts the user commands that exist and still have training cool time left. Command IDs
		/// run from 21 upward, one per command in the stored count, so a count of 3 checks IDs 21,
		/// 22 and 23.
		/// </summary>
		private long GetCurTrainingCount()
		{
			LanvoTra.PlayerData.Nation Nation = GetPlayerInfo().GetMyNation();

			long curTrainingCount = 0;

			long CommandCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21007);
			long start_UniqID = 20;
			long uniqID = 0;

			for(int i=0; i < CommandCount; i++)
			{
				uniqID = start_UniqID + i + 1;
				LanvoTra.PlayerData.UserCommand pUserCommand = Nation.GetUserCommand(uniqID);

				if(pUserCommand != null)
				{
					if(IsTrainingCoolTimeLeft(uniqID) == true)
					{
						curTrainingCount += 1;
					}
				}
			}

			return curTrainingCount;
		}
		/// <summary>
		/// Only mix commanders whose grade is between 4 and 8 are checked. For those, the player
		/// data at the grade-specific key must be at least 5. Example: grade 5 with a count of 5
		/// gives true, while grade 9 gives false whatever the count is.
		/// </summary>
		private bool CheckUsedCmdMixBuff()
		 {
			 long MixCMDID = GetMixCMDID();
			 long pro =  CSVDataParser.Instance.GetCSVIntData("Commander" , "CMD_GRADE" , MixCMDID.ToString());
			if(pro > 3 && pro <9)
			 {
				 long buffcount = GetPlayerData(0, CSVDataParser.Instance.GetEnum_PC_Mix_FCount(pro));
				if(buffcount >= 5)
				 {
					return true;
				 }
			 }
			return false;
		 }

		/// <summary>
		/// Returns the building level needed for the next slot increase and the slot count the
		/// current level allows. Example: buildLevel 15 gives ReqLevel 21 and maxNumber 4. Every
		/// branch assigns both outputs, and from level 61 both come back as 0.
		/// </summary>
		public void GetNextDispositionMaxNumber(long buildLevel, out long ReqLevel, out long maxNumber )
		{
			// 배치칸은 (0,2) (4,3) (11,4) (21,5) (41,6) (61,7)입니다.
			ReqLevel = -1;
			maxNumber = -1;

			if(buildLevel < 4)
			{
				ReqLevel = 4;
				maxNumber= 2;
			}
			else if(buildLevel < 11)
			{
				ReqLevel = 11;
				maxNumber= 3;
			}
			else if(buildLevel < 21)
			{
				ReqLevel = 21;
				maxNumber= 4;
			}
			else if(buildLevel < 41)
			{
				ReqLevel = 41;
				maxNumber= 5;
			}
			else if(buildLevel < 61)
			{
				ReqLevel = 61;
				maxNumber= 6;
			}
			else
			{
				ReqLevel = 0;
				maxNumber= 0;
			}
		}

        // 원정군 9개 자리는 전투에 나갈 수 있는 배치 마스터키와
        // 전투에 나갈 수 없는 배치 마스터키로 구성
        //■원정군 1~3번째 칸 = 전투에 나갈 수 있는 배치 마스터키
        //■원정군 4~9번째 칸 = 전투에 나갈 수 없는 배치 마스터키
        public void SubDispositionCmd(long cmdID)
        {
			if (cmdID > 0)
			{
				// The request sends the formation ID rounded down to a multiple of 10 (1234
				// becomes 1230), and -1 goes as the first argument.
				long finePosUNIQD = CSPlayer.Instance.CurSelectedFormationID;

                // Removing a commander is allowed only while CheckMinCMDInfaultPos passes;
                // otherwise the player gets the minimum-commander message and no request is sent.
                if (CSPlayer.Instance.CheckMinCMDInfaultPos(finePosUNIQD) == true)
                {
                    CSGameConnector.Instance.RequestConfirmCMDPOS(-1, cmdID, finePosUNIQD - (finePosUNIQD % 10));
                }
                else
                {
					MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM");
                }
			}
			else
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("SubDispositionCmd " + cmdID);
				}
			}
		}

        /// <summary>
        /// Same request as SubDispositionCmd but without the minimum-commander check, so a
        /// supporter can always be removed when cmdID is positive.
        /// </summary>
        public void SubDispositionSupportorCmd(long cmdID)
        {
			if (cmdID > 0)
			{
				long finePosUNIQD = CSPlayer.Instance.CurSelectedFormationID;
				CSGameConnector.Instance.RequestConfirmCMDPOS(-1, cmdID, finePosUNIQD - (finePosUNIQD % 10));
			}
			else
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("SubDispositionCmd " + cmdID);
				}
			}
		}


		/// <summary>
		/// Returns null when cmdID is not positive, the commander is unknown or no item of that
		/// type is equipped. Otherwise it maps the item's enum value to a grade background path.
		/// </summary>
		public string GetCmdEquipItemGradeBgPath(long cmdID, LanvoTra.ItemType itemtype)
		{
			if (cmdID > 0)
			{
				LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(cmdID);

				if (commander != null)
				{
					LanvoTra.PlayerData.ItemComponent itemcomp = commander.GetItemByType((LanvoTra.ItemType)itemtype);

					if (itemcomp != null)
					{
						long ItemENum;
						itemcomp.GetData(22303, out ItemENum);
					return ItemSymbolicManager.Instance.GetItemGradeBgPath(ItemENum);
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Rebuilds the commander table and keeps the selection: it remembers the selected
		/// commander key before the rebuild (0 if none), then selects that key again, or the first
		/// cell when the key is gone.
		/// </summary>
		public void UpdateCommanderList()
		{
			string templatePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
			BitWindow window = this.FindGUIWindow(templatePath);

			if (window == null)
				return;

			BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_General");
			int rowIndex;
			int columnIndex;
			long CMDIDinTable = 0;

			if (table.GetFirstSelectedItem(out rowIndex, out columnIndex))
			{
				LanvoTra.SortingData sortData;

				table.GetSortData(rowIndex, columnIndex, out sortData);
				CMDIDinTable = sortData.KeyValue;
			}

			Update_5554_TXT_General(table);

			if (table.GetRowAndColumnByKeyValue(CMDIDinTable, out rowIndex, out columnIndex))
			{
				table.SelectChild(rowIndex, columnIndex);
			}
			else
			{
				table.SelectChild(0, 0);
			}

			// The window is disabled when a build-up window is open, or, on mobile, when the reset
			// window is open. This code only disables and never sets Enabled back to true.
			bool visible = true;
            if (GlobalConfig.Instance.IsMobile())
            {
			
			    if (FindGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos")) != null)
			    {
				    visible = false;
			    }
            }

			if (FindGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5201_WIN_BildUp")) != null)
			{
				visible = false;
			}

			if (visible == false)
			{
				window.Enabled = false;
			}
		}

		/// <summary>
		/// Rebuilds the gear table from the nation's items. It shows gems when the gem tab is
		/// current and other equipable items otherwise, and skips any item that cannot be equipped.
		/// </summary>
		public void Update5554_TXT_Gear( BitWindow window)
		{
			if (window == null)
				return;

			BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_Gear");

			if (table == null || !table.Visible)
				return;
            
			table.IntKeyVarName = GlobalVar.ItemComp.varkey.ItemENumVarkey;

			// 보석, 장비에 따라서 테이블은 갱신한다...
			bool bGem = false;
			BitToggle tab = CmdDetailGoodsViewController.Instance.GetCurToggle(window);

			if(tab.name == "5554_TAB_DetailGem")
			{
				bGem = true;
			}

			LanvoTra.PlayerData.Nation Nation = GetPlayerInfo().GetMyNation();

			table.InitDataWithoutDelete();

			int rowIndex = 0;
			LanvoTra.StructSort SortListTemp = new LanvoTra.StructSort();

			for (int i=0, count = Nation.m_ItemComponentData.Count; i < count; ++i)
			{
				LanvoTra.PlayerData.ItemComponent itemComp = Nation.m_ItemComponentData[i];

				long itemenum;
				itemComp.GetData(GlobalVar.ItemComp.varkey.ItemENumVarkey, out itemenum);
				long itemcountnum;
				itemComp.GetData(GlobalVar.ItemComp.varkey.ItemCountVarkey, out itemcountnum);

				LanvoTra.ItemType type = CSItemBasicInfo.GetItemType(itemenum);

				if (!CSItemBasicInfo.Instance.IsEquipable(type))
					continue;

				if (CSItemBasicInfo.Instance.IsGem(type) == bGem)
				{
					long EquipLevel;
					itemComp.GetData(GlobalVar.ItemComp.varkey.EquipLevelVarkey, out EquipLevel);

					long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_GRADE" , (itemenum));

		            // Each entry is stored with equip level, item type, grade, item enum and count
		            // number. The read-back below takes the item enum from Key3 and the count
		            // number from Key4.
		            SortListTemp.AddData(EquipLevel, (int)type, itemGrade, itemenum, itemcountnum);
				}
			}

			SortListTemp.Sort(true, false, false, false);

			 for (int i = 0; i < SortListTemp.GetSize(); ++i)
            {
				LanvoTra.LongSortingData LongSorting;
				SortListTemp.GetData(i, out LongSorting);

				long itemenum = LongSorting.Key3;
				long itemcountnum = LongSorting.Key4;
				long itemCount = LongSorting.KeyValue;

                table.AddData(rowIndex, null, itemenum, itemCount, itemcountnum, 0, LanvoTra.SortingDataType.SDT_Normal, true);
                rowIndex++;
            }

			// The temporary sort list is reset after use, and both equip buttons end disabled
			// every time the gear list is rebuilt.
			table.ReMakeTable();
            SortListTemp.Reset();

			window.SetEnableControl<BitButton>("5554_BTN_Equip", false);
			window.SetEnableControl<BitButton>("5554_BTN_EquipCancel", false);
		}

		/// <summary>
		/// Fills one row per slot type in the list order for the equip type. A filled slot adds its
		/// item enum together with the CMDID, and an empty slot adds a 0 row, so row i always
		/// matches itemTypeList[i].
		/// </summary>
		private void Update5554_TXT_DetailItemList(long CMDID, BitTextureTable table, GUIUtils.CommanderEquipType type)
        {   
            LanvoTra.PlayerData.Commander pcCommander = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommander(CMDID);

            if (pcCommander != null)
            {
                List<LanvoTra.ItemType> itemTypeList = GuiUtil.GetList_CommanderEquip(type);

                long resultData = 0;

                table.InitDataWithoutDelete();
                table.IntKeyVarName = CMDID;

                int count = itemTypeList.Count;

                for (int i = 0; i < count; ++i)
                {
					LanvoTra.ItemType itemType = itemTypeList[i];
					LanvoTra.PlayerData.ItemComponent itemComp = pcCommander.GetItemByType(itemType);          //  해당 커멘더는 데이터 받을 떄 개개인만의
                                                                                                //  아이템 리스트 포함하고 있음.
                    if (itemComp != null)
                    {
                        itemComp.GetData(GlobalVar.ItemComp.varkey.ItemENumVarkey, out resultData);
                        table.AddData(i, null, resultData, 0, CMDID, 1, LanvoTra.SortingDataType.SDT_Normal, true);
                    }
                    else
                    {
                        table.AddData(i, null, 0, LanvoTra.SortingDataType.SDT_Normal, true);
                    }
                }

                table.ReMakeTable();
            }

            // This runs even when the commander is unknown and the table was left unrebuilt, so
            // the cancel button is disabled either way.
            BitWindow window = table.ParentWindow;
            window.SetEnableControl<BitButton>("5554_BTN_EquipCancel", false);
        }
		/// <summary>
		/// Works as a toggle. An open troops window is closed and the mix commander ID is reset.
		/// Otherwise the window is created without an update and tabs are hidden by building level:
		/// training under 16 hides Training, main under 8 hides Mix, and training under 4 hides
		/// Disposition. Example: training 10 and main 9 hide only Training.
		/// </summary>
		public void Add_5554_WIN_Troops( string tabName = GlobalVar.COMMANDER_TOGGLE_TROOPS_NAME)
		{
			// The commander-list update flag is cleared on both paths, before the window is opened
			// or closed.
			GuiUtil.IsNeedUpdateCommanderList = false;

			string templatePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
			BitWindow window = this.FindGUIWindow(templatePath);

			if( window != null )
			{
				this.DeleteGUIObject(window);

				GuiUtil.ResetMixCmdID();
			}
			else
			{
				window = this.AddGUIObjectWithoutUpdate(templatePath);
                
				long trainingCenterLevel = CSPlayer.Instance.GetBuildingLV(GlobalVar.TrainingBuildingID);
				long mainBuildingLevel = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);

				if (trainingCenterLevel < 16)
				{
					BitToggle toggle = window.GetControlByType<BitToggle>("5554_TAB_Training");
					if (toggle != null)
						toggle.Visible = false;
				}
				
				if (mainBuildingLevel < 8)
				{
					BitToggle toggle = window.GetControlByType<BitToggle>("5554_TAB_Mix");
					if (toggle != null)
						toggle.Visible = false;
				}
				
				if(trainingCenterLevel < 4)
				{
					BitToggle toggle = window.GetControlByType<BitToggle>("5554_TAB_Disposition");
					if (toggle != null)
						toggle.Visible = false;
				}
				
				{
					BitLabel label = window.GetControlByType<BitLabel>("5554_LBL_Tilte");
					this.UpdateContentsControl(label);
				}
				
				{
					BitButton button = window.GetControlByType<BitButton>("5554_BTN_Dismiss");
					this.UpdateContentsControl(button);
				}
				
				{
					BitButton button = window.GetControlByType<BitButton>("5554_BTN_Mastery");
					this.UpdateContentsControl(button);
				}
				{
					BitButton button = window.GetControlByType<BitButton>("5554_BTN_SlotAdd");
					this.UpdateContentsControl(button);
				}
				{
					BitButton button = window.GetControlByType<BitButton>("5554_BTN_FomationChange");
					this.UpdateContentsControl(button);
				}
				if (GlobalConfig.Instance.IsMobile())
				{
				
					BitButton button = window.GetControlByType<BitButton>("5554_BTN_Link");
					this.UpdateContentsControl(button);
				}
				
				UpdateContentsGroup( window, "5554_GRP_TAB");
				UpdateContentsGroup( window, "5554_GRP_General");
				
				BitLabel label2 = window.GetControlByType<BitLabel>("5554_LBL_SupportQuestion");
				this.UpdateContentsControl(label2);
				
				BitButton button2 = window.GetControlByType<BitButton>("5554_BTN_ViewBuff");
				this.UpdateContentsControl(button2);
				
				UpdateContentsGroup( window, "5554_GRP_MixBuffState");
				
				BitButton button3 = window.GetControlByType<BitButton>("5554_BTN_Mix");
				this.UpdateContentsControl(button3);
				
				BitButton button4 = window.GetControlByType<BitButton>("5554_BTN_MixGrade");
				this.UpdateContentsControl(button4);
				
				Update_5554_DDL_GeneralFilterList(window);
				
				{
					BitToggle toggle = window.GetControlByType<BitToggle>(tabName);
					// The requested tab is applied first, and then the first commander row is
					// selected.
					CmdDetailViewController2.Instance.SelectCmdDetailViewMenu(toggle, false);
					
					BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_General");
					
					table.SelectChild(0, 0);
				}
				
				
				
				{
					BitButton button = window.GetControlByType<BitButton>("5554_BTN_AllDispositionCancel");
					this.UpdateContentsControl(button);
				} 
				
				{
					BitButton button = window.GetControlByType<BitButton>("5554_BTN_EquipCancelAll");
					this.UpdateContentsControl(button);
				}

				// Only the Mix and Disposition tabs need the extra content update when the window
				// opens.
				if (tabName == "5554_TAB_Mix" || tabName == "5554_TAB_Disposition")
					UpdateContents_5554_WIN_Troops(window);

				CSPlayer.Instance.CheckSpecialQuestComplete((long)QST_SpecialQuestType.EVT_CM_ACTION_MARSHALL_POWER);
			}
		}


		public bool IsOpen_5554_WIN_Troops()
		{
			string templatePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");

			if( this.FindGUIObject(templatePath) != null)
			{
				return true;
			}
			return false;
		}


		/// <summary>
		/// A true m_IsCommanderSortingTypeLevel selects grade-then-level sorting and a false one
		/// selects level-then-grade. A negative dropdown value, as when nothing is selected, is
		/// clamped to filter 0.
		/// </summary>
		public void Update_5554_TXT_General(BitTextureTable table)
        {
            BitWindow window = GetWindow(table);

            if (window != null)
            {
                GUIUtils.CommanderSortingType tSortingType = GUIUtils.CommanderSortingType.CST_LevelGrade;

                if(m_IsCommanderSortingTypeLevel)
                {
                    tSortingType = GUIUtils.CommanderSortingType.CST_GradeLevel;
                }

                long option = System.Math.Max(window.GetSelectedDownListValue("5554_DDL_GeneralFilterList"), 0);
                List<long> cmdIDList = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList(tSortingType, (GUIUtils.CommanderFilterType)option, null, 0);
                
                table.InitDataWithoutDelete();

                for (int i = 0, count = cmdIDList.Count; i < count; ++i)
                {
                    table.AddData(i, null, cmdIDList[i], LanvoTra.SortingDataType.SDT_Normal, true);
                }

                table.ReMakeTable();
            }

            // The label refresh is skipped when the table has no window.
            BitLabel label = (window != null) ? window.GetControlByType<BitLabel>("5554_LBL_General") : null;
            if (label != null)
            {
                UpdateContentsControl(label);
            }
        }
		/// <summary>
		/// A disPosUniqID of zero or less falls back to the formation stored in player data. The
		/// table gets nine positions, 0 to 8, and a negative commander ID is written as 0, an empty
		/// slot.
		/// </summary>
		public void Update_5554_TST_Disposition(BitTextureTable table, long disPosUniqID)// disposition
		{	
			BitWindow window = GetWindow(table);

			if (window == null)
				return;

			long finPosUNIQ = disPosUniqID;

			if (finPosUNIQ <= 0)
				finPosUNIQ = GetPlayerData(0, 21037);

			LanvoTra.PlayerData.Nation pcNation = GetPlayerInfo().GetMyNation();

			LanvoTra.PlayerData.FormationPos posInfo = pcNation.GetFormationPosByUNIQ(finPosUNIQ);

			if (posInfo != null)
            {
				long cmdID = 0;

				table.InitDataWithoutDelete();

				for(int i=0; i < 9; ++i)
				{
					cmdID = posInfo.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));

					bool visible = true;

					if(cmdID < 0)
					{
						cmdID = 0;
					}

					table.AddData(i, null, cmdID, LanvoTra.SortingDataType.SDT_Normal, visible);
				}
			}

			// ReMakeTable and the support refresh run even when no formation matched. In that case
			// the table was not re-initialized and posInfo is null.
			table.ReMakeTable();

			Update_5554_TXT_DispositionSupport(window, posInfo);
		}
		/// <summary>
		/// Refreshes the three disposition labels, then the disposition view and the commander
		/// disposition markers for the selected commander. Finally it selects that commander again
		/// without raising the selection event.
		/// </summary>
		private void Update_5554_TST_Disposition(BitWindow window, long disPosUniqID)// disposition
		{
			if (window == null)
				return;

			{
				BitLabel label = window.GetControlByType<BitLabel>("5554_LBL_DispositionFront");
				this.UpdateContentsControl(label);
			}

			{
				BitLabel label = window.GetControlByType<BitLabel>("5554_LBL_DispositionBack");
				this.UpdateContentsControl(label);
			}

			{
				BitLabel label = window.GetControlByType<BitLabel>("5554_LBL_DispositionMiddle");
				this.UpdateContentsControl(label);
			}

			BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_General");

			long CMDID = window.GetSelectedKeyValueInTable(table);

			this.Update_5554_TST_DispositionSub(window, disPosUniqID, CMDID);


			this.Update_GeneralDisPosInGeneralTXT(table, CMDID);

			//Refresh 5554_TXT_General

			SelectTexturetableByKeyValueWithoutRaiseEvent(window, "5554_TXT_General", CMDID);
		}
		

		public void OnReceive_Fin_Pos_UniqID( long disPosUniqID)
		{
			string templatePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
			BitWindow window = this.GetWindow(templatePath);

			if (window == null)
				return;

			BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_CurFormation");

			// The visible current-formation table means the formation view is shown. The received
			// formation's own UNIQ value is looked up in that table.
			if (table.Visible)
			{
				LanvoTra.PlayerData.Nation pcNation = GetPlayerInfo().GetMyNation();
				LanvoTra.PlayerData.FormationPos pcFinePos = pcNation.GetFormationPosByUNIQ(disPosUniqID);

				if (pcFinePos == null)
				{
					return;
				}

				long curFormationUNIQID;
				pcFinePos.GetData(GlobalVar.FinePos.varkey.FinePosUNIQV, out curFormationUNIQID);

				{
					int rowIndex;
					int columnIndex;

					if (table.GetRowAndColumnByKeyValue(curFormationUNIQID, out rowIndex, out columnIndex))
					{
						// If the formation is already the selected one, the row is selected
						// silently and the disposition view is refreshed here. Otherwise
						// SelectChild is called, which raises the normal selection event.
						if (CSPlayer.Instance.CurSelectedFormationID == curFormationUNIQID)
						{
							table.SelectChildWithoutRaiseEvent(rowIndex, columnIndex);
							Update_5554_TST_Disposition(window, curFormationUNIQID);
						}
						else
						{
							table.SelectChild(rowIndex, columnIndex);
						}
					}
				}

				Update_5573_WIN_Formation_2(curFormationUNIQID);

                // On mobile the disposition view is refreshed again, so an already-selected
                // formation gets a second refresh.
                if (GlobalConfig.Instance.IsMobile())
                {
                    Update_5554_TST_Disposition(window, curFormationUNIQID);
                }
			}
			else
			{
				// 커멘더 정보창을 연 상태로 배치 번호를 길게 누르면 커멘더 사인상이 사라지고 Pos==0 이라고 뜸
				BitTextureTable TXT_General = window.GetControlByType<BitTextureTable>("5554_TXT_General");

				// With the formation table hidden, only the disposition markers for the selected
				// commander in the commander table are refreshed.
				long CMDID = window.GetSelectedKeyValueInTable(TXT_General);
				Update_GeneralDisPosInGeneralTXT(TXT_General, CMDID);
			}
		}
	 }
 }

/*
 * Drives the guide window and its five tabs, the commander skill change and formation windows, the
 * badge and short-rank windows, and a set of name-input confirm buttons. The guide window is
 * opened with its daily tab selected. Each tab change then shows one set of panels, and the
 * rotation tab also starts polling on CSRotationManager. Every close path for the guide goes
 * through Delete_6003_WIN_Guide, which stops that polling. The text-input handlers check the
 * entered string locally, then pass it to Mobage.Instance.getNGWord with a tag naming the calling
 * button.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using DralaTec;

using LitJson;


namespace MelbeTra
{
	public partial class GUIManager
	{
        // 하루 퀘스트 , 일주일 퀘스트 , 한달 퀘스트 
        public void Update_6003_GRP_TAB()
        {
            // The window path is resolved again on each call, so this does nothing while the guide
            // window is closed.
            string path = UIPathInfo.Instance.GetGUIPath("GUI/Utils/6003_WIN_Guide");
            
            BitWindow win = FindGUIWindow(path);
            if( win != null )
            {
                // GetCurToggle_6003_WIN_Guide decides which branch runs. A toggle name outside
                // these five shows and hides nothing.
                BitToggle curTAB = GetCurToggle_6003_WIN_Guide( win );
                if( curTAB.name == "6003_TAB_DailyGuide" )
                {
                    win.SetHidableControl<BitGroup>("6003_GRP_GuideState", true);
                    win.SetHidableControl<BitGroup>("6003_GRP_ImageInfo", true);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts", true);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts2", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts3", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_RotationWeek", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_Community", false);

                    // The daily, week and month branches differ only in which of the three
                    // WeekConts boxes is shown. Each then refreshes the same completion labels.
                    UpdateContentsCompleteLabels(win);
                }
                else if (curTAB.name == "6003_TAB_WeekGuide")
                {
                    win.SetHidableControl<BitGroup>("6003_GRP_GuideState", true);
                    win.SetHidableControl<BitGroup>("6003_GRP_ImageInfo", true);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts2", true);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts3", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_RotationWeek", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_Community", false);
                    UpdateContentsCompleteLabels(win);
                }
                else if (curTAB.name == "6003_TAB_MonthGuide")
                {
                    win.SetHidableControl<BitGroup>("6003_GRP_GuideState", true);
                    win.SetHidableControl<BitGroup>("6003_GRP_ImageInfo", true);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts2", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts3", true);
                    win.SetHidableControl<BitGroup>("6003_GRP_RotationWeek", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_Community", false);
                    UpdateContentsCompleteLabels(win);
                }
                else if (curTAB.name == "6003_TAB_RotationWeek")
                {
                    win.SetHidableControl<BitGroup>("6003_GRP_GuideState", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_ImageInfo", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts2", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts3", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_RotationWeek", true);
                    win.SetHidableControl<BitGroup>("6003_GRP_Community", false);
                    // The right-hand background is set from CurrentContentType as it is now,
                    // before the order request below returns.
                    Update_6003_BOX_RotationWeekRight(win);

					// Polling is given this window. It is stopped in Delete_6003_WIN_Guide, not
					// when another tab is chosen here.
					CSRotationManager.Instance.RequestMyOrder();
					CSRotationManager.Instance.StartPolling(win);
                }
                else if (curTAB.name == "6003_TAB_Community")
                {
                    win.SetHidableControl<BitGroup>("6003_GRP_GuideState", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_ImageInfo", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts2", false);
                    win.SetHidableControl<BitBox>("6003_BOX_WeekConts3", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_RotationWeek", false);
                    win.SetHidableControl<BitGroup>("6003_GRP_Community", true);
                }
            }
        }

        /// <summary>
        /// Shows or hides each "Complete" label from the local player's counters. When player info
        /// is missing, every counter reads 0. Then the compete and chaos labels show, and the
        /// mantoman label shows only if the minimum count is 0 or below.
        /// </summary>
        private void UpdateContentsCompleteLabels( BitWindow window)
        {
            if( window == null )    return;

            PlayerInfoManager playerInfoM = CSPlayer.Instance.GetPlayerInfo( CSPlayer.Instance.GetAID() );

            long mantomanCount = (playerInfoM != null) ? playerInfoM.GetPlayerData(0, (long)PlayerInfoDataType.PIDT_CHANNELLING_COUNT) : 0L;
            // Complete once the counter reaches the minimum. For example, a count of 3 with a
            // minimum of 3 shows the label.
            window.SetHidableControl<BitLabel>("6003_LBL_Mantoman_Complete", (mantomanCount >= CSPlayer.Instance.GetManToManMinCoount() ));
            window.SetHidableControl<BitLabel>("6003_LBL_Dungeon_Complete", IsDunFinished() );

            long pvpCount = (playerInfoM != null) ? playerInfoM.GetPlayerData(0, (long)PlayerInfoDataType.PIDT_USE_BATTLEPOINT) : 0L;
            // Unlike the mantoman check, this label and the chaos label below show when the
            // counter is at or below zero, not when it reaches a target.
            window.SetHidableControl<BitLabel>("6003_LBL_Compete_Complete", (pvpCount <= 0L ));

            long chaosGateCount = (playerInfoM != null) ? playerInfoM.GetPlayerData(0, (long)PlayerInfoDataType.PIDT_USE_CHAOSGATE) : 0L;
            window.SetHidableControl<BitLabel>("6003_LBL_Chaos_Complete", (chaosGateCount <= 0L ));
        }


        /// <summary>
        /// Picks the right-hand box background from the current rotation content type. A type not
        /// listed in the switch leaves bgName null, and the existing background is kept.
        /// </summary>
        private void Update_6003_BOX_RotationWeekRight(BitWindow window)
        {
            if( window == null )    return;

            BitBox rightBox = window.GetControlByType<BitBox>("6003_BOX_RotationWeekRight");
            if( rightBox == null )  return;

            string bgName = null;

            switch( CSRotationManager.Instance.CurrentContentType )
            {
            case (long)EQuestType.ECONTENT_TYPE_PVP_TEAMPLAY:
                bgName = "RW_RightBG_Compete";
                break;
			case (long)EQuestType.ECONTENT_TYPE_DESTINY:
				bgName = "RW_RightBG_Chaos";
                break;
            case (long)EQuestType.ECONTENT_TYPE_RAID_DUNGEON:
                bgName = "RW_RightBG_Raid";
                break;
            case (long)EQuestType.ECONTENT_TYPE_GUILD_CHAOSGATE:
                bgName = "RW_RightBG_Fame";
                break;
            }

            if( bgName != null)
            {
                // The texture is loaded each time this runs and assigned straight to the box's
                // normal style.
                Texture2D tex = ImgFactory.LoadImage("Img/CompulsoryImg/UI/260720/" + bgName);
                rightBox.Style.normal.background = tex;
            }
        }

        public void Update_6003_BTN_Reward()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/Utils/6003_WIN_Guide");
            
            BitWindow win = FindGUIWindow(path);
            if( win != null )
            {
                BitButton button = win.GetControlByType<BitButton>("6003_BTN_Reward");
                if( button == null ) { return; }

                // The same quest id is used in ButtonClicked_6003_BTN_Reward, and the two must
                // match.
                long QuestIdOfReward = 280L;
                long goodsId = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_ITEM", QuestIdOfReward);
                // A player with the VIP buff is shown a fixed goods id in place of the one read
                // from the Quest table.
                if (CSPlayer.Instance.IsHavingVIPbuf())
                {
                    goodsId = 52819L;
                }

                UpdateContentsControl( button, null, 0, goodsId );

                // The reward effect is switched on or off only when both player info and nation
                // data exist. Otherwise it keeps its last state.
                if (GetPlayerInfo() != null && GetPlayerInfo().GetMyNation() != null)
                {
                    if (GetPlayerInfo().GetMyNation().IsQuestCompleteByQuestIng((long)QuestIdOfReward))
                    {
                        Instance.Update_6003_BOX_RewardEffect(true);
                        if (CSUtils.IsDebug() == true) Debug.Log("Update_6003_BOX_RewardEffect 켜라 ");
                    }
                    else
                    {
                        Instance.Update_6003_BOX_RewardEffect(false);
                        if (CSUtils.IsDebug() == true) Debug.Log("Update_6003_BOX_RewardEffect TurnOff ");
                    }
                }
            }
        }
        /// <summary>
        /// Toggles the guide window: it opens it when closed and closes it when open.
        /// </summary>
        public void ButtonClicked_6004_BTN_Guide(BitControl source)
		{
            string path = UIPathInfo.Instance.GetGUIPath("GUI/Utils/6003_WIN_Guide");

            if (IsOpened(path) == false)
            {
				AddGUIObject(path, 0L, 0L);

				// The daily tab is selected before Update_6003_GRP_TAB runs, so a newly opened
				// window always starts on the daily panels.
				Select6003_GRP_TAB("6003_TAB_DailyGuide");

				Update_6003_GRP_TAB();
				Update_6003_BTN_Reward();
            }
            else
            {
				Delete_6003_WIN_Guide();
			}
		}
		// 하루 퀘스트 , 일주일 퀘스트 , 한달 퀘스트 끄기
		public void ButtonClicked_6003_BTN_End(BitControl source)
		{
            Delete_6003_WIN_Guide();
        }
        /// <summary>
        /// StopPolling runs before the open check, so polling is stopped even when the window is
        /// already gone.
        /// </summary>
        private void Delete_6003_WIN_Guide()
		{
            CSRotationManager.Instance.StopPolling();

            string path = UIPathInfo.Instance.GetGUIPath("GUI/Utils/6003_WIN_Guide");

            if (IsOpened(path))
            {
				DeleteGUIObject( path, 0.0f );
			}
		}


		// 합본지령 창 열기
		public void ButtonClicked_6003_BTN_Mantoman_Goto(BitControl source)
		{
			Instance.Open_5405_WIN_ManToMan();
		}

		// 합본지하던젼 창 열기
		public void ButtonClicked_6003_BTN_Dungeon_Goto(BitControl source)
		{
            string path = UIPathInfo.Instance.GetGUIPath( "GUI/UIDungeon/5524_WIN_CombiWaitingRoom" );

			// Toggles the combined dungeon waiting room in the same way as the guide button.
			if (IsOpened(path) == false) {
				AddGUIObject(path, 0L, 0L);
			} else {
				DeleteGUIObject( path, 0.0f );
			}
		}



		// 합본 PVP 창 열기
		public void ButtonClicked_6003_BTN_Compete_Goto(BitControl source)
		{
			Instance.Open_5325_WIN_Compete();
		}



		/// <summary>
		/// Needs a guild. The guild must have a non-negative cluster index and the player a duty id
		/// above 1. Only then does it request the chaos rank list, move to the guild area and close
		/// the guide.
		/// </summary>
		public void ButtonClicked_6003_BTN_Chaos_Goto(BitControl source)
		{
			long guildID = GuildManager.Instance.GetMyGuildID();
			Guild pkGuild = GuildManager.Instance.FindGuild(guildID);
			if (null != pkGuild)
			{
				long inCluster;
				pkGuild.GetData((long)eGuildData.GUILD_CLUSTER_INDEX, out inCluster);
				
				long accountID = CSPlayer.Instance.GetAID();
				long dutyID = GuildManager.Instance.GetDutyID(accountID);
				
				// A negative cluster index is reported as missing authority, and this check comes
				// before the duty check.
				if (inCluster < 0)
				{
					MsgSystem.Instance.OnMsg("GASYS_BUILDGA_NOAUTHORITY");
					return;
				}
				
				// Duty ids 0 and 1 give the same "not joined" message as having no guild.
				if (1 < dutyID)
				{
					GuildManager.Instance.RequestGuildChaosRankList();
					CSBackGroundViewController.Instance.RequestMoveGuildArea( 0 );
					Delete_6003_WIN_Guide();
				}
				else
				{
					MsgSystem.Instance.OnMsg("GASYS_NOTJOINED_GUILD");
				}
			}
			else
			{
				MsgSystem.Instance.OnMsg("GASYS_NOTJOINED_GUILD");
			}
		}

        public void ButtonClicked_5366_BTN_INITItem(BitControl source)
        {
            // The two message arguments are passed as they are to the message format.
            MsgSystem.Instance.OnMsg("NSYS_INIT_ITEM_REINFORCE", new object[] { 20, 0 });
        }

        /// <summary>
        /// Three outcomes: a completed-quest record means the reward was already taken; a quest
        /// marked complete while in progress sends the claim; anything else reports it as not yet
        /// done. When player info or nation data is missing, nothing happens and no message shows.
        /// </summary>
        public void ButtonClicked_6003_BTN_Reward(BitControl source)
        {
            long QuestIdOfReward = 280L;

            if (GetPlayerInfo() != null && GetPlayerInfo().GetMyNation() != null)
            {
                if (GetPlayerInfo().GetMyNation().GetQuestCom(QuestIdOfReward) != null)
                {
                    if (CSUtils.IsDebug() == true) Debug.Log("이미 보상 획득 했잖아.");
                    MsgSystem.Instance.OnMsg("SYS_DailyContents_AlreadyGeting");
                }
                else if (GetPlayerInfo().GetMyNation().IsQuestCompleteByQuestIng((long)QuestIdOfReward))
                {
                    if (CSUtils.IsDebug() == true) Debug.Log("서버로 퀘스트 보상 획득 요청.");

                    long aID = CSPlayer.Instance.GetAID();
                    // The quest id goes to the server as a var value first. The ReqFinishQuest
                    // command that follows carries only the account id, so these two sends must
                    // stay in this order.
                    CSGameConnector.Instance.SendVarOne((long)(PacketCommandID.ClientReqRecvVarOne), QuestIdOfReward, VarOwnerType.DataVarValueList, aID);
                    CSGameConnector.Instance.SendCommandOne(PacketCommandID.ReqFinishQuest, VarOwnerType.CommandOwnerType, aID);
                    if (CSUtils.IsDebug() == true) Debug.Log("일일퀘스트 ReqFinishQuest " + QuestIdOfReward);

                }
                else
                {
                    if (CSUtils.IsDebug() == true) Debug.Log("아직 미완료. 일일퀘스트 모두 완료 후에 획득 가능 합니다.");
                    MsgSystem.Instance.OnMsg("SYS_DailyContents_NotYet");
                }
            }
        }




		//====================================================
		// 5587, 5589 스킬 변경 관련 

		public void ButtonClicked_5589_BTN_ChangeSkill_1(BitControl source)
		{
			ButtonClicked_5589_BTN_ChangeSkill_Sub(source, 1);
		}
		
		public void ButtonClicked_5589_BTN_ChangeSkill_2(BitControl source)
		{
			ButtonClicked_5589_BTN_ChangeSkill_Sub(source, 2);
		}

		/// <summary>
		/// skillPos 1 reads the first active skill slot, and any other value reads the second. The
		/// window's VarkeyValue holds the commander key, and nothing happens when it is 0 or less
		/// or when no commander has that key.
		/// </summary>
		private void ButtonClicked_5589_BTN_ChangeSkill_Sub(BitControl source, long skillPos)
		{
			BitWindow win = GetWindow( source );
			long cmdKey = win.VarkeyValue;
			
			if (cmdKey > 0l)
			{
				long skillID = 0L;
				Commander pkCmd = CSPlayer.Instance.GetCommander(cmdKey);
				if (null != pkCmd)
				{
					if (skillPos == 1) {
						pkCmd.GetData( (long)eCOMMANDER_DATA.COMMANDER_CURRENT_ACTIVE1_SKILL_ID, out skillID );
					} else {
						pkCmd.GetData( (long)eCOMMANDER_DATA.COMMANDER_CURRENT_ACTIVE2_SKILL_ID, out skillID );
					}
					
					Open_6009_WIN_CMDSkill_Change(cmdKey, skillID);					
				}
			}
		}
		
		public void ButtonClicked_6009_BTN_End( BitControl source )
		{
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/6009_WIN_CMDSkill_Change");

            BitWindow win = FindGUIWindow(path);
			if (win != null) {
				DeleteGUIObject( win, 0.0f );
			}
		}

		/// <summary>
		/// On this window, VarKeyName holds the commander key and VarkeyValue holds the current
		/// skill key. The new key keeps the last digit of the current key as a slot offset.
		/// </summary>
		public void ButtonClicked_6009_BTN_Change( BitControl c )
		{
			BitWindow win = GetWindow(c);

			if( win != null )
			{
				long cmdKey = win.VarKeyName;
				long skillKey = win.VarkeyValue;

			
				// For example, a skill key of 1234 gives 4 here.
				long keepActiveSkillKey = skillKey%10;
				
				long skillId = win.GetSelectedKeyValueInTable( "6009_TXT_SkillList" );
				
				if ( skillId <= 0 )
					return;
				
				long selectActiveKey = CSVDataParser.Instance.GetCSVIntData("Skill_GetActive", "GASK_ASK", skillId);
				// Continuing the example, offset 4 adds 3 to the table's GASK_ASK base. A key
				// ending in 0 gives -1, which lands one below the base.
				selectActiveKey += (keepActiveSkillKey-1);
				
				if (CSUtils.IsDebug() == true) Debug.Log("SYS_CHANGE_CMD_SKILL:");
				if (CSUtils.IsDebug() == true) Debug.Log(" " + cmdKey);
				if (CSUtils.IsDebug() == true) Debug.Log(" " + skillKey);
				if (CSUtils.IsDebug() == true) Debug.Log(" " + selectActiveKey);
				
				// The three values are stored on the window before the confirmation message is
				// raised.
				win.Param.Set((object)cmdKey, skillKey, selectActiveKey);
				
				// 2000 is used only when no commander is found. Otherwise the cost comes from the
				// commander's level.
				int req_gold = 2000;
				Commander pkCmd = CSPlayer.Instance.GetCommander(cmdKey);
				if(pkCmd != null) {
					long level;
					pkCmd.GetData( (long)eCOMMANDER_DATA.COMMANDER_LEVEL, out level );
					req_gold = this.GetReqGold_ChangeCMDSkill((int)level);
				}
				
				MsgSystem.Instance.OnMsg("SYS_CHANGE_CMD_SKILL", new object[] { cmdKey, skillKey, selectActiveKey, req_gold });
			}
		}


		/// <summary>
		/// Levels 1 to 8 lower the 2000 base by one share of 2000 / Min_CWarWinRateBattleCount for
		/// each level below 9. Any other level pays the full 2000. With a divisor of d and level 5,
		/// the cost is 2000 - (2000 / d) * 4. The division is integer division, so the share is
		/// rounded down before it is multiplied.
		/// </summary>
		private int GetReqGold_ChangeCMDSkill(int grade)
		{
			int nYGold = 2000;
			
			if( grade >= 1 && grade < 9)
			{
				nYGold -= ((nYGold / Min_CWarWinRateBattleCount) * (9 - grade));
			}
			
			return nYGold;
		}


		
		public void ButtonClicked_6013_BTN_CallRaid( BitControl c )
		{
			// Nothing is written into the buffer, so the request carries only the length that
			// COutputBuffer reports for an empty buffer.
			byte[] packetBuffer = new byte[ VarParser.PACKETSIZE_64 ];
			COutputBuffer kPacket = new COutputBuffer( packetBuffer );
			
			CSGameConnector.Instance.SendSerialPacket( PacketCommandID.ReqWorldBossAgreement, kPacket.Length(), packetBuffer );
		}

		public void ButtonClicked_5487_BTN_GiveUp(BitControl c)
		{
			RequestGiveUPBattle();
		}
		
		private void RequestGiveUPBattle()
		{
			// Built the same way as the world boss agreement request: a 64-byte buffer with
			// nothing written.
			byte[] packetBuffer = new Byte[VarParser.PACKETSIZE_64];
			COutputBuffer kPacket = new COutputBuffer(packetBuffer);
			
			CSGameConnector.Instance.SendSerialPacket(PacketCommandID.ReqWorldBossBattleGiveup, kPacket.Length(), packetBuffer);
		}

		// 5573 편성 탭 관련
		public void Select5573_GRP_TAB( BitToggle c)
		{
			if (CSUtils.IsDebug() == true) Debug.Log("Select5573_GRP_TAB");
			if (c != null)
			{
				BitWindow win = c.ParentWindow;
				
				BitToggle TabToggle = win.GetControlByType<BitToggle>("5573_TAB_Normal");
				if (c.name.Contains("5573_TAB_Normal"))
				{
					TabToggle.SetTABValueWithoutEvent( true );
					win.SetHidableControl<BitTextureTable>("5573_TXT_FormationList", true);
					BitTextureTable table = win.GetControlByType<BitTextureTable>("5573_TXT_FormationList");
					if (table != null)
					{
						// Hides the table's template row group after the list is shown.
						table.SetChildTemplateGroupVisible(false);
					}
				}
				else
				{
					TabToggle.SetTABValueWithoutEvent( false );
					win.SetHidableControl<BitTextureTable>("5573_TXT_FormationList", false);
				}
				
				TabToggle = win.GetControlByType<BitToggle>("5573_TAB_Advance");
				if (c.name.Contains("5573_TAB_Advance"))
				{
					TabToggle.SetTABValueWithoutEvent( true );
					win.SetHidableControl<BitTextureTable>("5573_TXT_FormationList_A", true);
					// The Advance tab also shows the formation question box, and the else branch
					// hides it again.
					win.SetHidableControl<BitBox>("5573_BOX_FormQuestion", true);
					BitTextureTable table = win.GetControlByType<BitTextureTable>("5573_TXT_FormationList_A");
					if (table != null)
					{
						table.SetChildTemplateGroupVisible(false);
					}
				}
				else
				{
					TabToggle.SetTABValueWithoutEvent( false );
					win.SetHidableControl<BitTextureTable>("5573_TXT_FormationList_A", false);
					win.SetHidableControl<BitBox>("5573_BOX_FormQuestion", false);
				}
			}
		}
		
		/// <summary>
		/// Normal is checked first, so it wins if both toggles are on. When neither is on, Normal
		/// is switched on without an event and returned, so a non-null window always yields a
		/// toggle.
		/// </summary>
		public BitToggle GetCurToggle_5573_WIN_Formation(BitWindow window)
		{
			if( window != null)
			{
				BitToggle tabToggle = window.GetControlByType<BitToggle>("5573_TAB_Normal");
				if( tabToggle.Value )
				{
					return tabToggle;
				}
				
				tabToggle = window.GetControlByType<BitToggle>("5573_TAB_Advance");
				if( tabToggle.Value )
				{
					return tabToggle;
				}
				
				tabToggle = window.GetControlByType<BitToggle>("5573_TAB_Normal");
				tabToggle.SetValueWithoutEvent( true );
				return tabToggle;
			}
			
			return null;
		}
		
		/// <summary>
		/// Shows the lists for whichever tab GetCurToggle_5573_WIN_Formation reports. Because that
		/// method falls back to Normal, one of the two branches always runs.
		/// </summary>
		public void Update_5573_WIN_Formation()
		{
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5573_WIN_Formation");
            BitWindow win = FindGUIWindow(path);
			if( win != null)
			{
				BitToggle curTAB = GetCurToggle_5573_WIN_Formation( win );
				if( curTAB.name == "5573_TAB_Normal" )
				{
					win.SetHidableControl<BitTextureTable>("5573_TXT_FormationList", true);
					BitTextureTable table = win.GetControlByType<BitTextureTable>("5573_TXT_FormationList");
					if (table != null)
					{
						table.SetChildTemplateGroupVisible(false);
					}
					win.SetHidableControl<BitTextureTable>("5573_TXT_FormationList_A", false);
					win.SetHidableControl<BitBox>("5573_BOX_FormQuestion", false);
				}
				else if (curTAB.name == "5573_TAB_Advance")
				{
					win.SetHidableControl<BitTextureTable>("5573_TXT_FormationList", false);
					
					win.SetHidableControl<BitTextureTable>("5573_TXT_FormationList_A", true);
					win.SetHidableControl<BitBox>("5573_BOX_FormQuestion", true);
					
					BitTextureTable table = win.GetControlByType<BitTextureTable>("5573_TXT_FormationList_A");
					if (table != null)
					{
						table.SetChildTemplateGroupVisible(false);
					}
				}
			}
		}

		/// <summary>
		/// Clears every selection in the other formation list, so that at most one of the two lists
		/// holds a selection. Any other table name does nothing.
		/// </summary>
		private void Deselect_Toggle_5573_TXT_FormationList(BitTextureTable table)
		{
			if( table.name== "5573_TXT_FormationList")
			{
				BitTextureTable table2 = table.ParentWindow.GetControlByType<BitTextureTable>("5573_TXT_FormationList_A");
				if( table2 != null)
				{
					table2.DeSelectItemAll();
				}
			}
			else if( table.name== "5573_TXT_FormationList_A")
			{
				BitTextureTable table2 = table.ParentWindow.GetControlByType<BitTextureTable>("5573_TXT_FormationList");
				if( table2 != null)
				{
					table2.DeSelectItemAll();
				}
			}
		}

		// 6015_WIN_Badge
        public void ButtonClicked_6015_BTN_End(BitControl source)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6015_WIN_Badge");

            BitWindow win = FindGUIWindow(path);
			if (win != null) {
				DeleteGUIObject( win, 0.0f );
			}
		}

        // 점수랭크 창 열기 // 닫기
        public void ButtonClicked_6003_BTN_ShortRanking(BitControl source)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6019_WIN_ShortRank");

			// Toggles the short-rank window. Opening sets IsShortRankRequested in both branches.
			if (IsOpened(path)) {
                DeleteGUIObject(path, 0.0f);
            } else {

				CSRotationManager.Instance.IsShortRankRequested = true;
				
				// With no current content type, the window opens at once. Otherwise this method
				// only sends the rank list request and does not open the window itself.
				if( CSRotationManager.Instance.CurrentContentType <= 0 )
				{
					Open_6019_WIN_ShortRank();
				}
				else
				{
					CSRotationManager.Instance.RequestCurrentRankList();
				}


            } 
        }

        // 점수 랭크창 닫기
        public void ButtonClicked_6019_BTN_End(BitControl source)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6019_WIN_ShortRank");

            BitWindow win = FindGUIWindow(path);
            if (win != null)
            {
                DeleteGUIObject(win, 0.0f);
            }
		}

		// 훈장보기 창
        public void ButtonClicked_6014_BTN_Badge(BitControl source)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6015_WIN_Badge");

            if (IsOpened(path) == false)
            {
				// The new window is filled right away from the badge list.
				BitWindow win = AddGUIObject(path, 0L, 0L);
				Update_6015_WIN_Badge( win );
            }
            else
            {
				DeleteGUIObject( path, 0.0f );
            }
        }


		public void Update_6015_WIN_Badge( BitWindow window )
		{
			if( window == null ) return;

			BitTextureTable textureTable= window.GetControlByType<BitTextureTable>("6015_TXT_BadgeRanking_01");
			if (textureTable == null) return;

			// Existing rows are reset without being deleted. Then one row is added per badge id,
			// with its list index as the row key, and the table is rebuilt once after all rows are
			// in. An empty list leaves an empty table.
			textureTable.InitDataWithoutDelete();

			List<long> list = CSVDataParser.Instance.GetBadgeList();
			for ( int i=0; i<list.Count; i++)
			{
				if (CSUtils.IsDebug() == true) Debug.Log("GetBadgeList " + list[i]);
				textureTable.AddData(i, null, list[i], SortingDataType.SDT_Normal, true);
			}
			
			textureTable.ReMakeTable();
		}

		// special function
		private void InitButtonHandlerSpecial()
		{
			// Each key is a control name, and the matching handler is what runs for that button.
			this.ButtonHandlerSpecailH.Add("5150_BTN_Confirm" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5150_BTN_Confirm));
			this.ButtonHandlerSpecailH.Add("5153_BTN_Confirm" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5153_BTN_Confirm));
			this.ButtonHandlerSpecailH.Add("5594_BTN_Confirm" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5594_BTN_Confirm));
			this.ButtonHandlerSpecailH.Add("5541_BTN_GuildCreate" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5541_BTN_GuildCreate));
			this.ButtonHandlerSpecailH.Add("5544_BTN_Modification" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5544_BTN_Modification));
			this.ButtonHandlerSpecailH.Add("5151_BTN_Confirm" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5151_BTN_Confirm));
			this.ButtonHandlerSpecailH.Add("5296_BTN_Confirm" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5296_BTN_Confirm));
			this.ButtonHandlerSpecailH.Add("5525_BTN_Create" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5525_BTN_Create));
			this.ButtonHandlerSpecailH.Add("5546_BTN_Confirm" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5546_BTN_Confirm));
			this.ButtonHandlerSpecailH.Add("5547_BTN_Confirm" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5547_BTN_Confirm));
			this.ButtonHandlerSpecailH.Add("5548_BTN_Confirm" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5548_BTN_Confirm));
			this.ButtonHandlerSpecailH.Add("5549_BTN_Confirm" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5549_BTN_Confirm));
			this.ButtonHandlerSpecailH.Add("5556_BTN_DelCollect" , new GUIManager.ButtonClickHandler(this.SpecialButtonClicked_5556_BTN_DelCollect));
		}
		private void SpecialButtonClicked_5150_BTN_Confirm( BitControl source )
		{
			// The calling window is disabled before the terms-of-use window opens over it.
			SetWindowEnable( GetRootGameObject( source ), false);
			
			Open_5181_WIN_TermsOfUse();
		}

		/// <summary>
		/// A name that fails CheckSpaceString shows the warning and re-enables the button. A name
		/// that passes and is non-empty is cleared from the field, and the button is disabled
		/// before the NG-word check. A passing empty name does nothing. This method never
		/// re-enables the button after a successful send.
		/// </summary>
		private void SpecialButtonClicked_5153_BTN_Confirm( BitControl source )
		{
			BitWindow win = GetWindow(source);
			if( win == null)	return;
			
			BitTextField txf = win.GetControlByType<BitTextField>("5153_TXF_NameInput");
			BitLabel lbl = win.GetControlByType<BitLabel>("5153_LBL_Warning");
			
			// The text is copied before the field is cleared, so the check below gets the entered
			// name.
			string name = txf.Text;
			
			if (!CSTextBoardManager.Instance.CheckSpaceString(name))
			{
				string msg = GetStringFromStringTable(((int)SGStringBoard.GSID_INPUT_FAIL_FOR_SPACE_TEXTFIELD).ToString());
				lbl.Text = msg;
				source.Enabled = true;
			}
			else if (name.Length >= 1)
			{
				txf.Text =  string.Empty;
				source.Enabled = false;
				Mobage.Instance.getNGWord("5153_BTN_Confirm", name);
			}
		}

		private void SpecialButtonClicked_5594_BTN_Confirm( BitControl source )
		{
			BitWindow win = GetWindow(source);
			if( win == null)	return;
			
			BitTextField txf = win.GetControlByType<BitTextField>("5594_TXF_NameInput");
			BitLabel lbl = win.GetControlByType<BitLabel>("5594_LBL_Warning");
			
			string name = txf.Text;
			
			if (!CSTextBoardManager.Instance.CheckSpaceString(name))
			{
				string msg = GetStringFromStringTable(((int)SGStringBoard.GSID_INPUT_FAIL_FOR_SPACE_TEXTFIELD).ToString());
				lbl.Text = msg;
				source.Enabled = true;
			}
			else if (name.Length >= 1)
			{
				// The button is disabled before the field is cleared here, the reverse of 5153.
				// Neither step reads the other's result, so the order does not change the outcome.
				source.Enabled = false;
				txf.Text =  string.Empty;
				Mobage.Instance.getNGWord("5594_BTN_Confirm", name);
			}
		}

		private void SpecialButtonClicked_5541_BTN_GuildCreate( BitControl source )
		{
			BitWindow win = GetWindow(source);
			if( win == null)	return;
			
			// Stops before any name check when CheckCreateGuildResource reports false.
			if (CheckCreateGuildResource() == false)
				return;
			
			BitTextField txf = win.GetControlByType<BitTextField>("5541_TXF_NameConts");
			string name = txf.Text;
			
			if (CSTextBoardManager.Instance.CheckSpaceString(name))
			{
				Mobage.Instance.getNGWord("5541_BTN_GuildCreate_01", name);
			}
			else
			{
				
				// Unlike the name windows, a failed check here closes the whole window as well as
				// showing the warning.
				MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");
				DeleteGUIObject(win, 0.0f);
			}
		}
		/// <summary>
		/// Runs only when the player's guild is found. A banner that passes the space check goes to
		/// the NG-word check, and any other banner gives the input warning.
		/// </summary>
		private void SpecialButtonClicked_5544_BTN_Modification( BitControl source )
		{
			BitWindow win = GetWindow(source);
			if( win == null)	return;
			
			long guildID = GuildManager.Instance.GetMyGuildID();
			Guild pkGuild = GuildManager.Instance.FindGuild(guildID);
			if (null != pkGuild)
			{
				long isSettingStatue;
				pkGuild.GetData( (long)eGuildData.GUILD_SETTING_STATUE, out isSettingStatue );
				
				BitTextField txf = win.GetControlByType<BitTextField>("5544_TXF_InputBanner");
				string banner = txf.Text;
				
				if (CSTextBoardManager.Instance.CheckSpaceString(banner))
				{
					Mobage.Instance.getNGWord("5544_BTN_Modification", banner);
				}
				else
				{
					MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");
				}
			}
		}
		private void SpecialButtonClicked_5151_BTN_Confirm( BitControl source )
		{
            // The window is found by its platform-converted path, not from source, so this button
            // works only while that name-generation window is open.
            BitWindow win = FindGUIWindow(UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5151_WIN_NameGeneration"));

			if( win != null)
			{
				BitTextField txf = win.GetControlByType<BitTextField>("5151_TXF_NameInput");
				BitLabel lbl = win.GetControlByType<BitLabel>("5151_LBL_NotName");
				
				string name = txf.Text;
				
				if (!CSTextBoardManager.Instance.CheckSpaceString(name))
				{
					string msg = GetStringFromStringTable(((int)SGStringBoard.GSID_INPUT_FAIL_FOR_SPACE_TEXTFIELD).ToString());
					lbl.Text = msg;
					source.Enabled = true;
				}
				else if (name.Length >= 1)
				{
					txf.Text =  string.Empty;
					source.Enabled = false;
					Mobage.Instance.getNGWord("5151_BTN_Confirm", name);
				}
			}
		}

		
		private void SpecialButtonClicked_5296_BTN_Confirm( BitControl source )
		{
		}

		/// <summary>
		/// A null or empty title raises the empty-title message. Any other text, whitespace
		/// included, goes to the NG-word check.
		/// </summary>
		private void SpecialButtonClicked_5525_BTN_Create( BitControl source )
		{
			BitWindow win = GetWindow( source );
			
			if( win == null)	return;
			
			BitTextField txf = win.GetControlByType<BitTextField>("5525_TXF_SubjectConts");
			
			if( string.IsNullOrEmpty(txf.Text) )
			{
				MsgSystem.Instance.OnMsg("MSYS_ROOMTITLE_EMPTY");
			}
			else
			{
				Mobage.Instance.getNGWord( "5525_BTN_Create_01", txf.Text );
			}
		}

		private void SpecialButtonClicked_5546_BTN_Confirm( BitControl source )
		{
			if( source != null )
			{
				// The target guild id is read from the parent window's VarkeyValue. A fixed basic
				// application text is sent as the description, and the window is closed right
				// after.
				long guildId = source.ParentWindow.VarkeyValue;
				string desc = StringManager.Instance.GetString_KR( (int)SGStringBoard.GSID_GUILD_BASIC_APPLY_STR_1st );
				GuildManager.Instance.ApplyGuild(guildId, desc);

				DeleteGUIObject(source.ParentWindow, 0.0f);
			}
		}
		
		// 가입승인 거절
		private void SpecialButtonClicked_5547_BTN_Confirm( BitControl source )
		{
		}
		
		// 무조건 승인
		private void SpecialButtonClicked_5548_BTN_Confirm( BitControl source )
		{
		}
		
		// 무조건 거절
		private void SpecialButtonClicked_5549_BTN_Confirm( BitControl source )
		{
		}
	}
}

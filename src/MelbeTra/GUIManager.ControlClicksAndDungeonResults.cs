/*
 * Builds and refreshes the dungeon windows of this GUI manager: it routes clicks on
 * inventory-style controls into drag handling, times war respawns, fills the normal and private
 * dungeon reward windows, and opens or closes the per-object info windows for each dungeon type.
 * Nearly every method follows one pattern: resolve a window path through UIPathInfo, look it up
 * with FindGUIWindow, then create it with AddGUIObject or fill its named controls. Control names
 * are built from the window number plus a 1-based slot suffix, so the name strings here must stay
 * in step with the window prefabs. Most branches key off DungeonManager's default dungeon type,
 * and a type not handled in a branch does nothing.
 */
using UnityEngine;
using System;
using LitJson;
using Zenmelix.Unity.Gui;
using LanvoTra;
using LanvoTra.PlayerData;
using DLClientLib;

namespace MelbeTra
{
	public partial class GUIManager 
	{
		/// <summary>
		/// A right click goes to the same handler as a left double-click. Any other button only
		/// acts on BitDrawTexture sources, where the parent control decides how a drag starts.
		/// </summary>
		protected void ControlMouseClicked(BitControl source, ClickEventArgs e)
		{
			if(e.MouseButton == MouseButton.Right)
			{
				ControlMouseRightClickedAndMouseDoubleClicked(source);
			}
			else if(source is BitDrawTexture)
			{
				if(source.Parent is BitTextureTable)
				{
					int row, column;
					// A table cell encodes its row and column in its GameObject name, so renaming
					// cells breaks drag targeting.
					BitTextureTable.GetRowColumnFromName(source.name, out row, out column);
					CSPlayer.Instance.ClickedOnContainerControlForDrag(GetRootGameObject(source), source.Parent, row, column);
				}
				else if(source.Parent is BitGridGroup)
				{
					// Clicks inside a grid group only produce a debug log; no drag starts.
					if(CSUtils.IsDebug())Debug.Log("ControlClicked on BitGridGroup");
				}
				else
				{
					// GM players also get the phase window updated for the clicked control's name
					// before the drag starts.
					if(CSPlayer.Instance.IsGM())
					{
						Update_WIN_PhaseEx(source.name, true);
					}
					// A standalone texture is treated as a single-cell container, so row and
					// column are both 0.
					CSPlayer.Instance.ClickedOnContainerControlForDrag(GetRootGameObject(source), source, 0, 0);
				}
			}
		}
		
		protected void ControlMouseDoubleClicked(BitControl source, ClickEventArgs e)
		{
			// Only a left double-click counts; it shares the right-click handler.
			if(e.MouseButton == MouseButton.Left)
			{
				ControlMouseRightClickedAndMouseDoubleClicked(source);
			}
		}
		
		/// <summary>
		/// These properties only pass through their backing fields, which other parts of the
		/// manager read and set for private-dungeon and guild-war timers.
		/// </summary>
		public System.DateTime PriDunStartTime
		{
			get{return _priDunStartTime;}
			set{_priDunStartTime = value;}
		}

		public long PDungeonLeftTime
		{
			get{return _PDungeonLeftTime;}
			set{_PDungeonLeftTime = value;}
		}
		public long PDungeonClearTime
		{
			get{return _PDungeonClearTime;}
			set{_PDungeonClearTime = value;}
		}

		public System.DateTime GWarDunRemainTime
		{
			get{return _GWarDunRemainTime;}
			set{_GWarDunRemainTime = value;}
		}

		/// <summary>
		/// Stores an absolute respawn moment, now plus the seconds from GetRegenTime_War_Init with
		/// a fixed 4-second delay, for Get_RegenTime_War to count down against.
		/// </summary>
		public void Set_RegenTime_War(long isInDungeon)
		{
			_warRegenTime = System.DateTime.Now.AddSeconds(GetRegenTime_War_Init(isInDungeon, 4));
		}
		
		/// <summary>
		/// Outside the state GuildManager.IsCanBuwhalState checks, this returns a fixed 1000.
		/// Otherwise it returns whole seconds left until the stored moment, which turns negative
		/// once that moment has passed.
		/// </summary>
		public long Get_RegenTime_War()
		{
			if(GuildManager.Instance.IsCanBuwhalState() == false)
				return 1 * 1000;
			
			TimeSpan ts = _warRegenTime.Subtract(System.DateTime.Now);
			return (long)ts.TotalSeconds;
		}
		
		/// <summary>
		/// Base time is 15 seconds. The delay is added only when isInDungeon is exactly 1, and in
		/// that case an agit dungeon with the time-shrink skill book starts from 12. Example: 1 in
		/// an agit with the book gives 12+4=16, 1 elsewhere gives 15+4=19, and 0 gives 15.
		/// </summary>
		public double GetRegenTime_War_Init(long isInDungeon, double delay)
		{
			double time = 15;
			if(isInDungeon == 1)
			{
				if(DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.AGIT_DUNGEON&& CSPlayer.Instance.IsHaving_SkillBoox_TimeShrink_Agit())
				{
					time = 12;
				}
				time += delay;
			}
			return time;
		}
		
		
		/// <summary>
		/// Refreshes both team panels of the party-war info window. It then shows or removes the
		/// current-war-state display depending on whether the dungeon is waiting for a second war.
		/// If the window is closed or there is no default dungeon, nothing changes.
		/// </summary>
		public void UpdateGWarMainUI()
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5160_WIN_GWarMainInfo"); //파티대전 정보
			BitWindow window = FindGUIWindow(path);
			if(window != null)
			{
				UpdateContentsGroup(window, "5160_GRP_LeftTeam");
				UpdateContentsGroup(window, "5160_GRP_RightTeam");
				LanvoTra.PlayerData.Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();
				
				if(dun != null)
				{
					if( dun.IsWaitingSecondGWar())
					{
						Open_CurGWarState();	
					}
					else
					{
						Delete_CurGwarState();
					}
				}
			}
		}

		/// <summary>
		/// Only NORMAL and GWAR dungeons react. For NORMAL, a WinnerTeamType of 1 means victory and
		/// any other value means defeat, both for the label and for the sound.
		/// </summary>
		public void OnEndDunPVEBattleReSult(long WinnerTeamType, long selectReturnDelayTime)
		{
			
			DUNGEON_TYPE eDType = DungeonManager.Instance.GetDefaultDungeonType();
			if(eDType == DUNGEON_TYPE.NORMAL)
			{
				string path = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5527_WIN_CombiResultInfo"); // 공동 결과창
				BitWindow window = FindGUIWindow(path);
				if(window != null)	
				{
					
					BitLabel lbl = window.GetControlByType<BitLabel>("5527_LBL_Result");
					if(lbl != null)
					{
						if(WinnerTeamType == 1)
						{
							lbl.Text = LanvoTra.StringManager.Instance.GetString_KR(3900126);//승리
						}
						else
						{
							lbl.Text =LanvoTra.StringManager.Instance.GetString_KR(3900127);//패배
						}
					}
				}
				
				// The result sound plays even when the result window is not open.
				if(WinnerTeamType == 1)
				{
					CSSoundController.Instance.AddAudioSource(null,"CompulsorySound/UISound/UI_BattleWin_02");//승리 효과음
				}
				else
				{
					CSSoundController.Instance.AddAudioSource(null,"CompulsorySound/UISound/UI_BattleLose_01");//패배 효과음
				}				
			}
			else if(eDType == DUNGEON_TYPE.GWAR_DUNGEON)
			{
				// Kept in a field so that OpenGwarResultInfo, which may run later through the
				// timer, can read the winner.
				GWarwinnerTeamType = WinnerTeamType;
				
				// While the player is in the BUWHAL special state, the result window is not opened
				// at once. Instead, the call is handed to SGTimer by a string that matches the
				// method's name, with a value of 4.
				if(CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.BUWHAL)
				{
					const string FUNC_NAME = "OpenGwarResultInfo";
					SGTimer.ReserveFunctions(4, FUNC_NAME);
				}
				else
				{
					OpenGwarResultInfo();//각 파티원 완료 후 파티대전 결과창 표시
				}
			}
			
			
		}
		
		
		/// <summary>
		/// Does nothing unless the reservist window is open and contains the contents label.
		/// </summary>
		public void Update5533_LBL_ReservistConts()
		{
			const string RESERVIST_INFO = "GUI/HUDDungeon/5533_WIN_Reservist";
			
			string path = UIPathInfo.Instance.GetGUIPath(RESERVIST_INFO); 
			BitWindow window = FindGUIWindow(path);
			if(window != null)
			{
				BitLabel lbl = window.GetControlByType<BitLabel>("5533_LBL_ReservistConts");
				if(lbl != null)
				{
					UpdateContentsControl(lbl);
				}
			}
		}
		
		/// <summary>
		/// Refreshes reward slots as not given up, for normal and private dungeons only.
		/// </summary>
		public void UpdateDunReturnUI()
		{
			DUNGEON_TYPE eDType = DungeonManager.Instance.GetDefaultDungeonType();
			
			if(eDType == DUNGEON_TYPE.NORMAL)
			{
				UpdateNormalDunReturnUI(false);
			}
			else if(eDType == DUNGEON_TYPE.PRIVATE_DUNGEON)
			{
				UpdatePrivateDunReturnUI(false);
			}
		}
		
		/// <summary>
		/// Fills the five reward slots of the private result window, then its compensation label.
		/// IsGiveUp disables every slot's return button.
		/// </summary>
		public void UpdatePrivateDunReturnUI(bool IsGiveUp)
		{
			const string NORMAL_DUN = "GUI/UIDungeon/5535_WIN_PrivateResult";
			
			string path = UIPathInfo.Instance.GetGUIPath(NORMAL_DUN);
			BitWindow window = FindGUIWindow(path);
			if(window != null)	
			{
				// Slot indices 0 to 4 map to controls suffixed 1 to 5.
				for(int i = 0; i < 5; i++)
				{
					UpdatePrivateDunReturnGroup(window, i, IsGiveUp);
				}						
				
				BitLabel lbl = window.GetControlByType<BitLabel>("5535_LBL_Compensation");
				if(lbl != null)
				{
					UpdateContentsControl(lbl);
				}
			}
			
		}
		
		/// <summary>
		/// Same flow as the private version, but for the shared result window, followed by a
		/// refresh of the refill button state.
		/// </summary>
		public void UpdateNormalDunReturnUI(bool isGiveUp)
		{
			const string NORMAL_DUN = "GUI/UIDungeon/5528_WIN_CombiResult";

			string path = UIPathInfo.Instance.GetGUIPath(NORMAL_DUN);
			BitWindow window = FindGUIWindow(path);
			if(window != null)	
			{
				for(int i = 0; i < 5; i++)
				{
					UpdateDunReturnGroup(window, i, isGiveUp);
				}						
				
				BitLabel lbl = window.GetControlByType<BitLabel>("5528_LBL_Compensation");
				if(lbl != null)
				{
					UpdateContentsControl(lbl);
				}
				Update_5528_BTN_RefillCount(window);
			}
			
		}
		
		/// <summary>
		/// Writes the owner's name for AIDs above 0 and leaves the label empty otherwise. The
		/// colour is chosen in priority order: coral for the local player, blue for a guild member,
		/// sandy brown for anyone else.
		/// </summary>
		private void SetValueLblText(BitWindow window, string lblName, long OtherAID)
		{
			if(window != null)
			{
				BitLabel lbl = window.GetControlByType<BitLabel>(lblName);
				if(lbl != null)
				{
					if(OtherAID > 0)
					{
						lbl.Text = CSUsersInfo.Instance.GetPlayerName(OtherAID);		
					}
					else
					{
						lbl.Text = string.Empty;
					}
	
					if(OtherAID == CSPlayer.Instance.GetAID()) 
					{	
						lbl.Style.normal.textColor = CSColors.CoralColor;
			
					}
					else if(GuildManager.Instance.CheckIsMyGuidMember(OtherAID))
					{
						lbl.Style.normal.textColor = CSColors.BlueColor;
					}
					else
					{
						lbl.Style.normal.textColor = CSColors.SandyBrownColor;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Example: index 0 targets 5535_BOX_Item_1, 5535_BTN_Return_1 and so on. A slot is left
		/// untouched when there is no dungeon or no return info at that index.
		/// </summary>
		private void UpdatePrivateDunReturnGroup(BitWindow window, int index, bool IsGiveUp)
		{
			string strIndex = (index+1).ToString();
			string strBoxName =  "5535_BOX_Item_" + strIndex;
			string strILblName = "5535_LBL_ItemCount_" + strIndex;
			string strRVLblName = "5535_LBL_ReturnValue_" + strIndex;
			string strBtnName = "5535_BTN_Return_" + strIndex;
			string strUserNumLabelName = "5535_LBL_Name_" + strIndex;			
			string strLblBGName = "5535_LBL_ItemDeco_" + strIndex;		
						
			LanvoTra.PlayerData.Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();
			
			if(dun != null)
			{
				DunReturnInfo dInfo = dun.GetDunReturnInfo(index);
				if(dInfo != null)
				{
					string bgPath = GetPICBGPath(dInfo.type, dInfo.Par1);
					Texture2D bgTexture = ImgFactory.LoadImage(bgPath);
					SetBOXBGChange(window, strBoxName, bgTexture);	
					// The enable checks run in sequence, and each later check can only disable.
					// The button therefore ends enabled only if the player data value is positive,
					// the reward is a SKILLBOOK, and no selection has been made yet.
					if(IsGiveUp)
					{
						window.SetEnableControl<BitButton>(strBtnName, false);
					}
					else
					{
						long SkillTicket = CSPlayer.Instance.GetPlayerData(0, 21169);
						if(SkillTicket <= 0)
						{
							window.SetEnableControl<BitButton>(strBtnName, false);							
						}
						else
						{
							window.SetEnableControl<BitButton>(strBtnName, true);
						}
						
						// Item grade is looked up with Par1 regardless of reward type. Grades of
						// 40 or more switch the slot's decoration label background.
						long ItemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", dInfo.Par1);
							
						if(ItemGrade >= 40)
						{
							SetLblBGChange(window, strLblBGName);
						}
						
						if(dInfo.type != Dun_ReturnType.SKILLBOOK)
						{
							window.SetEnableControl<BitButton>(strBtnName, false);
						}
						
						if(DungeonManager.Instance.GetDefaultDungeon().IsAlreadySelect)
						{
							window.SetEnableControl<BitButton>(strBtnName, false);
						}
					}
					SetValueLblText(window, strUserNumLabelName, dInfo.AID);
					
					SetBtnText(window, strBtnName, GetRetLableName(dInfo.type));
					// The count label is shown only for ITEM rewards whose item is a stacking
					// type; every other slot hides it.
					bool IsShowItemCount = false;
					if(dInfo.type == Dun_ReturnType.ITEM)
					{
						SetItemLblText(window,strRVLblName, GetRetLableValName(dInfo.type, dInfo.Par1), dInfo.Par1);
						if(CSItemBasicInfo.Instance.IsOverlapItemCounts(dInfo.Par1))
						{
							IsShowItemCount = true;
							SetLblText(window, strILblName, dInfo.ItemCount.ToString());
						}
					}
					else
					{
						SetLblText(window, strRVLblName, GetRetLableValName(dInfo.type, dInfo.Par1));
					}
					window.SetHidableControl<BitLabel>(strILblName, IsShowItemCount);
				}
			}
				
		}

		/// <summary>
		/// Mirrors UpdatePrivateDunReturnGroup for the 5528 window. The differences are that the
		/// box background is set directly on the BitBox, a different player-data key gates the
		/// button, and no grade decoration is applied.
		/// </summary>
		private void UpdateDunReturnGroup(BitWindow window, int index, bool isGiveUp)
		{
			string strIndex = (index+1).ToString();
			string strBoxName =  "5528_BOX_Item_" + strIndex;
			string strILblName = "5528_LBL_ItemCount_" + strIndex;
			string strRVLblName = "5528_LBL_ReturnValue_" + strIndex;
			string strBtnName = "5528_BTN_Return_" + strIndex;
			string strUserNumLabelName = "5528_LBL_Name_" + strIndex;			
						
			LanvoTra.PlayerData.Dungeon dun = DungeonManager.Instance.GetDefaultDungeon();
			
			if(dun != null)
			{
				DunReturnInfo dInfo = dun.GetDunReturnInfo(index);
				if(dInfo != null)
				{
					string bgPath = GetPICBGPath(dInfo.type, dInfo.Par1);
					Texture2D bgTexture = ImgFactory.LoadImage(bgPath);
					BitBox bxBG = window.GetControlByType<BitBox>(strBoxName);
					if(bxBG != null)
					{
						bxBG.Style.normal.background = bgTexture;
					}
					if(isGiveUp)
					{
						window.SetEnableControl<BitButton>(strBtnName, false);
					}
					else
					{
						long SkillTicket =CSPlayer.Instance.GetPlayerData(0, 21093);
						if(SkillTicket <= 0)
						{
							window.SetEnableControl<BitButton>(strBtnName, false);							
						}
						else
						{
							window.SetEnableControl<BitButton>(strBtnName, true);
						}

						// A later check like this can turn a button back off after the ticket
						// check enabled it.
						if(dInfo.type != Dun_ReturnType.SKILLBOOK)
						{
							window.SetEnableControl<BitButton>(strBtnName, false);
						}
						if(DungeonManager.Instance.GetDefaultDungeon().IsAlreadySelect)
						{
							window.SetEnableControl<BitButton>(strBtnName, false);
						}
					}
					SetValueLblText(window, strUserNumLabelName, dInfo.AID);
					SetBtnText(window, strBtnName, GetRetLableName(dInfo.type));
					bool IsShowItemCount = false;
					if(dInfo.type == Dun_ReturnType.ITEM)
					{
						SetItemLblText(window, strRVLblName, GetRetLableValName(dInfo.type, dInfo.Par1), dInfo.Par1);
						if(CSItemBasicInfo.Instance.IsOverlapItemCounts(dInfo.Par1))
						{
							IsShowItemCount = true;
							SetLblText(window, strILblName, dInfo.ItemCount.ToString());
						}
					}
					else
					{
						SetLblText(window, strRVLblName, GetRetLableValName(dInfo.type, dInfo.Par1));
					}
					window.SetHidableControl<BitLabel>(strILblName, IsShowItemCount);
				}
			}
				
		}

		/// <summary>
		/// Produces the value text of a slot. Experience and silver are formatted as currency, ITEM
		/// gives the item's name from the Item CSV keyed by Par1, KEY_COUNT gives the raw number,
		/// and NONE, SKILLBOOK or any unlisted type give an empty string.
		/// </summary>
		private string GetRetLableValName(LanvoTra.Dun_ReturnType rtype, long Par1)
		{
			string szName = string.Empty;
			switch(rtype)
			{
			case Dun_ReturnType.NONE: szName = string.Empty;break;
			case Dun_ReturnType.EXP_CHAR: szName = CSUtils.Instance.GetString_Currency (Par1);break;
			case Dun_ReturnType.EXP_TROOPS: szName = CSUtils.Instance.GetString_Currency (Par1);break;
			case Dun_ReturnType.ITEM: szName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", Par1);break;
			case Dun_ReturnType.KEY_COUNT: szName = Par1.ToString();break;
			case Dun_ReturnType.SILVER: szName = CSUtils.Instance.GetString_Currency (Par1);break;
			case Dun_ReturnType.SKILLBOOK: szName = string.Empty;break;
			}
			return szName;
		}
		
		/// <summary>
		/// Maps a reward type to the localized caption of the slot's button. Unlisted types yield
		/// an empty string.
		/// </summary>
		private string GetRetLableName(LanvoTra.Dun_ReturnType rtype)
		{
			string szName = string.Empty;
			switch(rtype)
			{
			case Dun_ReturnType.NONE: szName = LanvoTra.StringManager.Instance.GetString_KR(3900305)/*"완료"*/;break;
			case Dun_ReturnType.EXP_CHAR: szName = LanvoTra.StringManager.Instance.GetString_KR(3900056)/*"개인경험치"*/;break;
			case Dun_ReturnType.EXP_TROOPS: szName = LanvoTra.StringManager.Instance.GetString_KR(3900185)/*"부대경험치"*/;break;
			case Dun_ReturnType.ITEM: szName = LanvoTra.StringManager.Instance.GetString_KR(3900134)/*"선물"*/;break;
			case Dun_ReturnType.KEY_COUNT: szName = LanvoTra.StringManager.Instance.GetString_KR(3900186)/*"무벌레"*/;break;
			case Dun_ReturnType.SILVER: szName = LanvoTra.StringManager.Instance.GetString_KR(3900054)/*"용돈"*/;break;
			case Dun_ReturnType.SKILLBOOK: szName = LanvoTra.StringManager.Instance.GetString_KR(3900306)/*"스킬"*/;break;
			}
			return szName;
		}
		
		/// <summary>
		/// Icon path per reward type. ITEM prefixes "Img/" to the icon path stored in the Item CSV
		/// for Par1. Unlisted types return an empty path, which is then passed to
		/// ImgFactory.LoadImage.
		/// </summary>
		private string GetPICBGPath(LanvoTra.Dun_ReturnType rtype, long Par1)
		{
			string szPath = string.Empty;
			switch(rtype)
			{
			case Dun_ReturnType.NONE: szPath = "Img/CompulsoryImg/Icon/Icon_64_Bang";break;
			case Dun_ReturnType.EXP_CHAR: szPath = "Img/CompulsoryImg/Icon/Icon_64_Fame";break;
			case Dun_ReturnType.EXP_TROOPS: szPath ="Img/CompulsoryImg/Icon/Icon_64_Food";break;
			case Dun_ReturnType.ITEM: szPath = "Img/" + CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", Par1);break;
			case Dun_ReturnType.KEY_COUNT: szPath = "Img/CompulsoryImg/Icon/Icon_64_Order";break;
			case Dun_ReturnType.SILVER: szPath = "Img/CompulsoryImg/Icon/Icon_64_Silver";break;
			case Dun_ReturnType.SKILLBOOK: szPath = "Img/CompulsoryImg/UI/PartyPlay_Clear_Item_01";break;
			}
			return szPath;
		}

		/// <summary>
		/// Time is used only for private dungeons and clearEvnet only for normal ones.
		/// </summary>
		public void OpenDungeonResult(long Time, long clearEvnet)
		{
			DUNGEON_TYPE eDType = DungeonManager.Instance.GetDefaultDungeonType();
			
			if(eDType == DUNGEON_TYPE.NORMAL)
			{
				Opne5528_WIN_CombiResult(clearEvnet);
			}
			else if(eDType == DUNGEON_TYPE.PRIVATE_DUNGEON)
			{
				Opne5535_WIN_PrivateResult(Time);
			}
		}
		
		/// <summary>
		/// Only creates the window when it is absent, so calling this while it is open does not
		/// refresh anything. Slots are filled right after creation, and the end button starts
		/// disabled.
		/// </summary>
		private void Opne5535_WIN_PrivateResult(long Time)
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5535_WIN_PrivateResult");
			BitWindow window = FindGUIWindow(path);
			if(window == null)
			{
				window =  AddGUIObject(path,0, 10);
				UpdatePrivateDunReturnUI(false);
				window.SetEnableControl<BitButton>("5535_BTN_End",false);			
			}
		}
		
		/// <summary>
		/// Creates the shared result window only if it is not already open. It fills the slots,
		/// disables the confirm button, styles the effect and boxes by clearEvnet, updates the
		/// refill button, and disables the exit button of the operation HUD.
		/// </summary>
		private void Opne5528_WIN_CombiResult(long clearEvnet)
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5528_WIN_CombiResult");
			BitWindow window = FindGUIWindow(path);
			if(window == null)
			{
				window = AddGUIObject(path,clearEvnet, 10);
				UpdateNormalDunReturnUI(false);
				window.SetEnableControl<BitButton>("5528_BTN_Confirmation",false);
				
				BitAniBox bitaniBox = window.GetControlByType<BitAniBox>("5528_BOX_EvemtEffect");
				if(bitaniBox != null)
				{
					// With no clear event, the effect box is hidden. Otherwise its animation
					// starts, unless it is already playing.
					if(clearEvnet == 0)
					{
						bitaniBox.Visible = false;
					}
					else
					{
						if(bitaniBox.IsPlayAni == false)
						{
							bitaniBox.StartBoxAni();
						}
					}
				}
				// Each item box takes its normal background from its focused style when clearEvnet
				// is 0, or from its onFocused style otherwise.
				for(int i = 0; i < 5; i++)
				{
					string strIndex = (i+1).ToString();
					
					string strBoxName =  "5528_BOX_Item_" + strIndex;
					BitBox bxBG = window.GetControlByType<BitBox>(strBoxName);
					if(bxBG != null)
					{
						if(clearEvnet == 0)
						{
							bxBG.Style.normal.background = bxBG.Style.focused.background;
						}
						else
						{
							bxBG.Style.normal.background = bxBG.Style.onFocused.background;
						}
					}
				}
				
				Update_5528_BTN_RefillCount(window);
				
				BitForm bitWndInfo = FindGUIForm(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5531_WIN_Operation"));
				this.SetEnableControl<BitButton>(bitWndInfo,"5531_BTN_Out",false);		
								
			}
		}

		/// <summary>
		/// The refill button stays enabled only while the usage value is below the ticket value.
		/// Example: ticket 3 and use 2 enables it, while use 3 or more disables it. Nothing changes
		/// when the player info is null.
		/// </summary>
		public void Update_5528_BTN_RefillCount(BitWindow window)
		{
			PlayerInfoManager piManager = CSPlayer.Instance.GetPlayerInfo();
			if(piManager != null)
			{
				long skillTicket = piManager.GetPlayerData(0, 21195);
				long skillUse = piManager.GetPlayerData(0, 21093);
				if(skillUse >= skillTicket)
				{
					window.SetEnableControl<BitButton>("5528_BTN_RefillCount", false);							
				}
				else
				{
					window.SetEnableControl<BitButton>("5528_BTN_RefillCount", true);
				}
			}
		}
		
#region  전투 OtherTeam, MyTeam Info 오픈
		
		/// <summary>
		/// Opens the general-info window with the troop object's general AID and the object ID as
		/// its parameters. It is skipped when the object is unknown, and an already open window is
		/// left as it is.
		/// </summary>
		private void Open_5537_WIN_DunCmdInfo(long to_ID)
		{
			DunTroopsObject dunTObject = DungeonManager.Instance.GetDunTroopsObject(to_ID);
			if(dunTObject == null)return;
			long gen = dunTObject.GetVarValue(UserData.TROOPOBJ_GENERAL_AID);
			string path = UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5537_WIN_DunCmdInfo");
			BitWindow window = FindGUIWindow(path);
			if(window == null)
			{
				window = AddGUIObject(path, gen, to_ID);					
			}			
		}
		
		/// <summary>
		/// The 1000x625 layout moves the MOS group to x = 100 after the window is created.
		/// </summary>
		private void Open5538_WIN_DunEnemyInfo(long TO_ID)
		{
			if(DungeonManager.Instance.GetDunTroopsObject(TO_ID) == null) return;
			string strDunEnemyInfoWndPath = UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5538_WIN_DunEnemyInfo");
			BitWindow window = FindGUIWindow(strDunEnemyInfoWndPath);		
			if(window == null)
			{
				window = AddGUIObject(strDunEnemyInfoWndPath, UserData.TROOPOBJ_BLDG_LEVEL, TO_ID);
				
				if(GlobalConfig.Instance.Is1000x625)
				{
					BitGroup bitGrp = window.GetControlByType<BitGroup>("5538_GRP_MOS");
					if(bitGrp != null)
					{
						bitGrp.ForceSetXPosition(100.0f);
					}
				}
			}
		}

		/// <summary>
		/// Only runs on first open. The first BitGroup in the window gets its active background for
		/// the player's own team and its focused background for any other team.
		/// </summary>
		private void Open_5162_WIN_SelectInfo(long TO_ID)
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5162_WIN_SelectInfo");
			BitWindow window = FindGUIWindow(path);
			if(window == null)
			{
				window = AddGUIObject(path, UserData.TROOPOBJ_BLDG_LEVEL, TO_ID);
				
				if(window == null) return;

				LanvoTra.PlayerData.DunTroopsObject dunTObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(TO_ID);
				
				if(dunTObject == null) return;
				
				BitGroup grpMyTeam = window.GetComponentInChildren<BitGroup>();
				if(dunTObject.GetMyTeamType() == DungeonTeamType.MyTeam)
				{
					grpMyTeam.Style.normal.background = grpMyTeam.Style.active.background;
				}
				else
				{
					grpMyTeam.Style.normal.background = grpMyTeam.Style.focused.background;
				}
					
				// The attack button is disabled for same-team objects. For others, it is enabled
				// only while the object's battle state is 0.
				if(DungeonManager.Instance.IsSameTeamObject(TO_ID))
				{
					window.SetEnableControl<BitButton>("5162_BTN_Attack",false);	

				}
				else
				{
					long battleState;
					dunTObject.GetData(UserData.TROOPOBJ_BATTLESTATE, out battleState);
					if(battleState == 0)
					{
						window.SetEnableControl<BitButton>("5162_BTN_Attack",true);						
					}
					else
					{
						window.SetEnableControl<BitButton>("5162_BTN_Attack",false);
					}
				}
			}
		}
		
		/// <summary>
		/// Opens the item-info window for the object only if that window is not already open.
		/// </summary>
		private void Open_5163_WIN_SelectItemInfo(long TO_ID)
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5163_WIN_SelectItemInfo");
			BitWindow window = FindGUIWindow(path);
			if(window == null)
			{
				AddGUIObject(path, UserData.TROOPOBJ_BLDG_LEVEL, TO_ID);
			}
		}
		
		private void Delete_5905_WIN_AWarSelectInfo()
		{
			const string path = "GUI/UIGuildAgitWar/5905_WIN_AWarSelectInfo";
			DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(path), 0);	
		}
		
		/// <summary>
		/// Closes the raid-boss info first so that the two panels never overlap. Unlike the other
		/// Open methods, an existing window is refreshed with UpdateContents for the new object
		/// instead of being left alone.
		/// </summary>
		private void Open_5905_WIN_AWarSelectInfo(long TO_ID)
		{
			Delete_5912_WIN_RaidBossInfo();
			
			if(CSUtils.IsDebug())Debug.Log("  Open_5905_WIN_AWarSelectInfo ");
			
			const string path = "GUI/UIGuildAgitWar/5905_WIN_AWarSelectInfo";
			BitWindow window = FindGUIWindow(UIPathInfo.Instance.GetGUIPath(path));
			if(window == null)
			{	
				if(CSUtils.IsDebug())Debug.Log("  222 Open_5905_WIN_AWarSelectInfo ");
				
				window = AddGUIObject(UIPathInfo.Instance.GetGUIPath(path), UserData.TROOPOBJ_BLDG_LEVEL, TO_ID);
			}
			else
			{
				UpdateContents(window, UserData.TROOPOBJ_BLDG_LEVEL, TO_ID);
			}              
            
			if(window != null)
			{	
				LanvoTra.PlayerData.DunTroopsObject dunTObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(TO_ID);
				
				if(dunTObject == null) 
				{
					if(CSUtils.IsDebug())Debug.Log("  Open_5905_WIN_AWarSelectInfo dunTObject == null ");
					return;
				}
				
				bool IsSameGuildMember = DungeonManager.Instance.IsSameGuildMemberByDunTroopsObject(TO_ID);
				
				// Friendly styling follows guild membership, except that objects whose UI state is
				// GUILDOBJECT are always styled and handled as non-friendly.
				bool IsSameTeamMode = IsSameGuildMember;
				
				long uiState;
				dunTObject.GetData(UserData.TROOPOBJ_UI_STATE, out uiState);
				if(uiState == (long)DungeonViewUIState.GUILDOBJECT)
				{
					IsSameTeamMode = false;
				}
				
				if(IsSameTeamMode)
				{
					BitGroup grpMyTeam = window.GetComponentInChildren<BitGroup>();
					grpMyTeam.Style.normal.background = grpMyTeam.Style.active.background;
				}
				else
				{
					BitGroup grpMyTeam = window.GetComponentInChildren<BitGroup>();
					grpMyTeam.Style.normal.background = grpMyTeam.Style.focused.background;
				}
					
				if(IsSameTeamMode)
				{
					if(CSUtils.IsDebug())Debug.Log("  343 Open_5905_WIN_AWarSelectInfo dunTObject == null ");
					
					window.SetEnableControl<BitButton>("5905_BTN_Attack",false);	
				}
				else
				{
					long battleState;
					dunTObject.GetData(UserData.TROOPOBJ_BATTLESTATE, out battleState);
					if(CSUtils.IsDebug())Debug.Log("  FIN_TROOPOBJ_BATTLESTATE = " + battleState);
					// For non-friendly objects, attack is allowed only when the battle state
					// equals the NONE or ATTACKOBJECT values of DungeonViewUIState.
					if(battleState == (long)DungeonViewUIState.NONE || battleState == (long)DungeonViewUIState.ATTACKOBJECT)
					{
						window.SetEnableControl<BitButton>("5905_BTN_Attack",true);						
					}
					else
					{
						window.SetEnableControl<BitButton>("5905_BTN_Attack",false);
					}
				}
			}
			else
			{
				if(CSUtils.IsDebug())Debug.Log("  go is null ");
			}
		}

		
		/// <summary>
		/// Closes the item-info window only when it was opened for the given object ID, so a window
		/// showing another object stays open.
		/// </summary>
		public void Delete_5163_WIN_SelectItemInfo(long to_id)
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5163_WIN_SelectItemInfo");
			BitWindow window = FindGUIWindow(path);
			if(window == null) return;
						
			if(window.VarkeyValue == to_id)
			{
				DeleteGUIObject(window, 0f);
			}
		}

		
		/// <summary>
		/// Nothing opens when GetDunTroopsObject finds no object, as in the Open methods
		/// above.
		/// </summary>
		private void OpenGWarSelectInfo(long TO_ID)
		{
			LanvoTra.PlayerData.DunTroopsObject dunTObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(TO_ID);
			
			if(dunTObject == null) return;
			
			long dunType;
			dunTObject.GetData(UserData.TROOPOBJ_UI_STATE, out dunType);
						
			// Control objects get the item-info window; every other UI state gets the troop select
			// window.
			if(dunType == (long)DungeonViewUIType.CONTROLOBJECT )
			{
				Open_5163_WIN_SelectItemInfo(TO_ID);
			}
			else
			{
				Open_5162_WIN_SelectInfo(TO_ID);
			}

		}
		
		/// <summary>
		/// Opens the item-info window for the object when it is not already open.
		/// </summary>
		private void Open5163_WIN_SelectItemInfo(long TO_ID)
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5163_WIN_SelectItemInfo");
			BitWindow window = FindGUIWindow(path);
			if(window == null)
			{
				AddGUIObject(path, UserData.TROOPOBJ_BLDG_LEVEL, TO_ID);
			}
		}
		
		/// <summary>
		/// Every UI state, including DEFENSEOBJECT and RAIDOBJECT, opens the 5905 select window.
		/// Nothing opens if the object is unknown.
		/// </summary>
		private void OpenGAgitSelectInfo(long TO_ID)
		{
			LanvoTra.PlayerData.DunTroopsObject dunTObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(TO_ID);
			
			long uiState;
			if(dunTObject == null) return;
			dunTObject.GetData(UserData.TROOPOBJ_UI_STATE, out uiState);
			if(uiState == (long)DungeonViewUIState.DEFENSEOBJECT)
			{
				Open_5905_WIN_AWarSelectInfo(TO_ID);
			}else if(uiState == (long)DungeonViewUIState.RAIDOBJECT)
			{	
				Open_5905_WIN_AWarSelectInfo(TO_ID);
			}
			else
			{
				Open_5905_WIN_AWarSelectInfo(TO_ID);
			}
		}
		
		/// <summary>
		/// GUILDOBJECT uses the 5905 window. Every other state goes to the info UI of the prefab
		/// manager registered as "g46_5", when it exists.
		/// </summary>
		private void OpenJewelDunSelectInfo(long TO_ID)
		{
			LanvoTra.PlayerData.DunTroopsObject dunTObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(TO_ID);
			
			long uiState;
			if(dunTObject == null) return;
			dunTObject.GetData(UserData.TROOPOBJ_UI_STATE, out uiState);
			if(uiState == (long)DungeonViewUIState.GUILDOBJECT)
			{
				Open_5905_WIN_AWarSelectInfo(TO_ID);
			}
			else if(uiState == (long)DungeonViewUIState.ENEMYGUILDOBJECT )
			{
				CSG46_5 g46_5 = (CSG46_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g46_5");
				if(g46_5 != null)
				{
					g46_5.OpenInfoUI(TO_ID);
				}
			}
			else
			{
				CSG46_5 g46_5 = (CSG46_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g46_5");
				if(g46_5 != null)
				{
					g46_5.OpenInfoUI(TO_ID);
				}
			}
		}

		/// <summary>
		/// Normal and private dungeons share the general-info window. GWAR and AGIT go through
		/// their own selectors, and other types open nothing.
		/// </summary>
		public void OpenSelectDunMyTeamInfo(long TO_ID)
		{
			DUNGEON_TYPE eDType = DungeonManager.Instance.GetDefaultDungeonType();
			
			if(eDType == DUNGEON_TYPE.NORMAL)
			{
				Open_5537_WIN_DunCmdInfo(TO_ID);
			}
			else if(eDType == DUNGEON_TYPE.GWAR_DUNGEON)
			{
				OpenGWarSelectInfo(TO_ID);
			}
			else if(eDType == DUNGEON_TYPE.PRIVATE_DUNGEON)
			{
				Open_5537_WIN_DunCmdInfo(TO_ID);
			}
			else if(eDType == DUNGEON_TYPE.AGIT_DUNGEON)
			{
				OpenGAgitSelectInfo(TO_ID);
			}
			
		}
		
		/// <summary>
		/// Like the own-team variant, but normal and private dungeons use the enemy-info window,
		/// and JEWEL dungeons are also handled.
		/// </summary>
		public void OpenSelectDunOtherTeamInfo(long TO_ID)
		{
			DUNGEON_TYPE eDType = DungeonManager.Instance.GetDefaultDungeonType();
			
			if(eDType == DUNGEON_TYPE.NORMAL)
			{
				Open5538_WIN_DunEnemyInfo(TO_ID);
			}
			else if(eDType == DUNGEON_TYPE.GWAR_DUNGEON)
			{
				OpenGWarSelectInfo(TO_ID);
			}
			else if(eDType == DUNGEON_TYPE.PRIVATE_DUNGEON)
			{
				Open5538_WIN_DunEnemyInfo(TO_ID);
			}
			else if(eDType == DUNGEON_TYPE.AGIT_DUNGEON)
			{
				OpenGAgitSelectInfo(TO_ID);
			}
			else if(eDType == DUNGEON_TYPE.JEWEL_DUNGEON)
			{
				OpenJewelDunSelectInfo(TO_ID);
			}
		}
		
		
		/// <summary>
		/// Removes both the general and the enemy info windows used by normal dungeons, without
		/// checking whether they are open.
		/// </summary>
		private void DeleteNormalDunInfoUI()
		{	
			const string NORMAL_GENERAL_INFO = "GUI/HUDDungeon/5537_WIN_DunCmdInfo";
			const string NORMAL_ENEMY_INFO = "GUI/HUDDungeon/5538_WIN_DunEnemyInfo";
				
			DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(NORMAL_GENERAL_INFO), 0);
			DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(NORMAL_ENEMY_INFO), 0);
		}
				
		private void DeleteGWarInfoUI()
		{
			const string GWAR_GENERAL_INFO = "GUI/HUDGWar/5162_WIN_SelectInfo";
			const string GWAR_ENEMY_INFO = "GUI/HUDGWar/5163_WIN_SelectItemInfo";
			
			DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(GWAR_GENERAL_INFO), 0);
			DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(GWAR_ENEMY_INFO), 0);			
		}

		/// <summary>
		/// Clears the selected object ID before closing the g46_5 info UI.
		/// </summary>
		private void DeleteJewelDunInfoUI()
		{
			CSCharacterObjectInfoManager.Instance.SelectObectID = 0;
			CSG46_5 g46_5 = (CSG46_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g46_5");
			if(g46_5 != null)
			{
				g46_5.CloseInfoUI();
			}
		}
		
		/// <summary>
		/// Private dungeons open the same 5537 and 5538 windows as normal ones, so they close them
		/// the same way.
		/// </summary>
		private void DeletePrivateInfoUI()
		{
			DeleteNormalDunInfoUI();
		}
#endregion		
	}
}

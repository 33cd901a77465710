/*
 * Drives the HUD alarm markers and the gear window for the GUI manager. Each alarm property setter
 * acts only when the flag actually changes. It stores the flag and passes it to Update_HUDAlarm,
 * which finds a window by path and toggles a named animation box in it. On mobile, most of these
 * setters also write one shared menu mark in the bottom decoration window, and CheckHUDAlarm later
 * recombines the flags for that mark and for the desktop layout. The gear-window methods open or
 * close that window, close windows that conflict with it, and remember whether the mission view
 * has to come back. The slot add and delete methods edit single cells of the gear table but return
 * early while an item-arrange request is pending.
 */
#region 사용자 네임스페이스
using LanvoTra;
using System;
using System.Collections.Generic;
#endregion


namespace MelbeTra
{
	/// <summary>   GUI 매니저 클래스 입니다.</summary>
	public partial class GUIManager
	{
		public DateTime ArrangeItemCoolTiem { get; set; }    // 아이템 정렬 쿨타임

		///<summary> 약탈창 (경보상태 설정(true)나 해제(false).)</summary>
		public bool IsPvpAlarmState
		{
			get
			{
				return _isPvpAlarmState;
			}
			set
			{
				// The PvP window path is resolved before the change check so both branches can
				// share it.
				string hudMainUIBitPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP");
				// Setting the value it already holds does nothing, so repeated sets do not restart
				// the animations.
				if (_isPvpAlarmState != value)
				{
					// Turning the alarm on is gated on the player's power, while turning it off
					// always goes through.
					if (value)
					{
						//전투력 계산하여 확인하기
						long aid = CSPlayer.Instance.GetAID();
						LanvoTra.PlayerData.PlayerInfoManager info = CSPlayer.Instance.GetPlayerInfo(aid);
						// If player info is missing or power is not positive, the field is never
						// assigned. For example, setting true with power 0 leaves the property
						// false, so a later set to true still counts as a change and retries the
						// check.
						if (info != null)
						{
							long power = info.GetPlayerData(0, (int)UserPropAID.uPA_Power);
							if (power > 0)
							{
								_isPvpAlarmState = value;
								// The PvP marker is only animated while the PvP button is enabled,
								// but the stored flag is updated either way.
								bool isPvPEnable = this.IsEnableControl<BitButton>(FindGUIForm(hudMainUIBitPath), "5113_BTN_HUDBOTTOM_PVP");
								if (isPvPEnable)
								{
									Update_HUDAlarm(hudMainUIBitPath, "5113_BOX_PvpAlarm", _isPvpAlarmState);
								}

								// On mobile the shared menu mark receives only this one flag.
								// Several setters write that mark, so whichever changed last
								// decides what it shows until CheckHUDAlarm recombines them.
								if (GlobalConfig.Instance.IsMobile())
								{
									Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark", _isPvpAlarmState);
								}
							}
						}
					}
					else
					{
						// Clearing skips the power check and hides the markers under the same
						// button rule as the on branch.
						_isPvpAlarmState = value;
						bool isPvPEnable = this.IsEnableControl<BitButton>(FindGUIForm(hudMainUIBitPath), "5113_BTN_HUDBOTTOM_PVP");
						if (isPvPEnable)
						{
							Update_HUDAlarm(hudMainUIBitPath, "5113_BOX_PvpAlarm", _isPvpAlarmState);
						}
						if (GlobalConfig.Instance.IsMobile())
						{
							Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark", _isPvpAlarmState);
						}
					}
				}
			}
		}
		/// <summary>
		/// 무역 요청 경보
		/// </summary>
		public bool IsTradeAlarmState
		{
			get { return _isTradeAlarmState; }
			set
			{
				
				if (_isTradeAlarmState != value)
				{
					_isTradeAlarmState = value;
					// The mobile menu mark is updated before the button check below, so it still
					// changes when the trade button is disabled and the setter returns early.
					if (GlobalConfig.Instance.IsMobile())
					{
						Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark", _isTradeAlarmState); //smart Phone
					}
					string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade");
					var win = FindGUIForm(controlPath);

					bool isProposalEnable = this.IsEnableControl<BitButton>(win, "5114_BTN_HUDBOTTOM_Trade");
					// With the trade button disabled the flag stays stored but the trade marker is
					// left as it was, in both directions.
					if (!isProposalEnable)
					{
						return;
					}
					Update_HUDAlarm(controlPath, "5114_BOX_TradeAlarm", _isTradeAlarmState);
				}

			}

		}
		/// <summary>
		/// 길드 가입요청 경보
		/// </summary>
		public bool IsGuildApplicant
		{
			get
			{
				return _isGuildApplicant;
			}
			set
			{
				if (_isGuildApplicant != value)   //값이 변경된 경우
				{
					_isGuildApplicant = value;  //길드 가입요청(느낌표)
					if (GlobalConfig.Instance.IsMobile())
					{
						Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark", _isGuildApplicant); //smart Phone
					}

					string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild");
					// Only showing the marker requires an enabled guild button. Hiding always
					// reaches Update_HUDAlarm, so a shown marker is cleared even when the button
					// is disabled.
					if (_isGuildApplicant)
					{
						if (!this.IsEnableControl<BitButton>(FindGUIForm(controlPath), "5116_BTN_HUDBOTTOM_Guild"))
							return;
					}
					Update_HUDAlarm(controlPath, "5116_BOX_GuildApplicant", _isGuildApplicant);
				}

			}
		}
		///<summary>
		/// 길드 신청여부 확인
		///</summary>
		public void CheckIsGuildApplicant()
		{
			// Resetting to false first means the true cases below always re-run the setter and
			// redraw. If neither case applies, the alarm ends up cleared.
			IsGuildApplicant = false;

			long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
			LanvoTra.PlayerData.Guild _game_guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(guildID);

			int applicantCount;
			// A guild member gets the alarm when the guild is found locally, GetApplicantCount
			// returns true for this player's AID, and the count is above zero. A false return
			// makes the count irrelevant.
			if (_game_guild != null && _game_guild.GetApplicantCount(CSPlayer.Instance.GetAID(), out applicantCount) && applicantCount > 0)
			{
				IsGuildApplicant = true;
			}
			else if (guildID <= 0)
			{
				// Reached only when guildID is 0 or less; a player whose guild id is positive but
				// not found locally gets no alarm. In that guild-less case the player's own
				// join-applicant property decides.
				if (CSPlayer.Instance.GetPlayerData(0, (int)UserPropAID.uPA_JoinApplicants) > 0)
				{
					IsGuildApplicant = true;
				}
			}

		}

		///<summary> 요리하기</summary>
		public bool IsStoreAlarmState
		{
			get
			{
				// Computed on every read with no backing field: true until quest 331 is reported
				// complete, and also true whenever player info is unavailable.
				LanvoTra.PlayerData.PlayerInfoManager Info = GetPlayerInfo();
				if (Info != null && Info.IsHavingQuestCom(331))//요리하기
					return false;
				else
					return true;
			}

		}
		///<summary> 마일리지 이벤트 (경보상태 설정(true)나 해제(false).)</summary>
		public bool IsMileageAlarmState
		{
			get
			{
				return _isMileageAlarmState;
			}
			set
			{
				if (_isMileageAlarmState != value)
				{
					_isMileageAlarmState = value;

					if (GlobalConfig.Instance.IsMobile())
					{
						Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark", _isMileageAlarmState); //smart Phone
					}

					string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash");
					// Unlike trade and guild, this marker is written without checking whether a
					// button is enabled.
					Update_HUDAlarm(controlPath, "5145_BOX_CashAlarm", _isMileageAlarmState);

					// Also refreshes the mileage tab inside the cash store window, which returns
					// quietly when that window is not open.
					CheckMileageAlarm();
				}
			}
		}

		/// <summary> 캡포인트 상점과 관련된 경보 </summary>
		public bool IsCashPointAlarmState
		{
			get
			{
				return _isCashPointAlarmState;
			}

			set
			{
				if (_isCashPointAlarmState != value)
				{
					// Mileage and cash point write the same HUD box, 5145_BOX_CashAlarm, so the
					// last flag to change decides what it shows.
					_isCashPointAlarmState = value;

					if (GlobalConfig.Instance.IsMobile())
					{
						Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark", _isCashPointAlarmState); //smart Phone
					}

					string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash");
					Update_HUDAlarm(controlPath, "5145_BOX_CashAlarm", _isCashPointAlarmState);

					CheckCashStoreAlarm();
				}
			}
		}

		/// <summary>
		/// HUD UI 에 경보관련 컨트롤을 설정한다.
		/// </summary> 
		public void Update_HUDAlarm(string guiName, string controlName, bool alarmState)
		{
			//공용서버에서 돌출경보 취소.
			bool isShareServer = false;
			// Looks up the current game server to decide whether it is a shared server; an unknown
			// server id leaves isShareServer false.
			long serverID = GlobalConfig.Instance.CurGameServerID;
			CSGlobalGameServerInfo.GameServerData ser = CSGlobalGameServerInfo.Instance.FindServerData(serverID);
			if (ser != null)
			{
				if (ser.ServerType == CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType)
				{
					isShareServer = true;
				}
			}

			if (isShareServer)
			{
				// On a shared server only the mobile menu mark is suppressed; every other control
				// still updates.
				if (controlName == "5133_BOX_MenuMark")
				{
					return;
				}
			}

			// The letter mark is also forwarded to the registered "g46_5" UI manager before the
			// window lookup, so that manager is updated even when the window below is not found.
			if (controlName == "5133_BOX_LetterMark")
			{
				if (TSingleton<UIPrefabManager>.Instance.IsUIManger("g46_5"))
				{
					CSG46_5 g45Manger = (CSG46_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g46_5");
					g45Manger.UpdateAlarm(alarmState);
				}
			}

			// A missing window is a silent no-op, so callers can invoke this whether or not the
			// window is open.
			BitWindow win = FindGUIWindow(guiName);
			if (win == null)
			{
				return;
			}
			// Passes alarmState to the window's animation-box toggle for the control named
			// controlName.
			win.SetPalyBitAniBox<BitAniBox>(controlName, alarmState);

		}
		///<summary> 모바일 모드에서 메인메뉴 알람 갱신 </summary>
		public void RefreshMainMenuAlarmOnSmartPhone()
		{
			//포고령
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"), "5115_BOX_GeneralAlarm", IsCmdAlarmState);
			//강화창
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"), "5118_BOX_ReinforceAlarm", IsReinforceAlarmState);
			//무역 요청
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"), "5114_BOX_TradeAlarm", IsTradeAlarmState);
			//길드
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild"), "5116_BOX_GuildApplicant", IsGuildApplicant);
			//PVP
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"), "5113_BOX_PvpAlarm", IsPvpAlarmState);
			//광장
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub"), "5138_BOX_PubAlarm", IsPubAlarmState);
			//상점
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"), "5137_BOX_StoreAlarm", IsStoreAlarmState);
		}
		/// <summary>
		/// 요리하기 경보 팝업 보여주기
		/// </summary>
		public void CheckStoreAlarm()
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("CheckStoreAlarm" + IsStoreAlarmState);
			}
			// Targets the event tab inside the store window rather than the HUD. IsStoreAlarmState
			// is re-evaluated on each read here.
			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5367_WIN_Store");
			BitWindow win = FindGUIWindow(controlPath);
			if (win == null)
			{
				return;
			}
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("CheckStoreAlarm2 :" + IsStoreAlarmState);
			}
			win.SetPalyBitAniBox<BitAniBox>("5367_TAB_EventAlarm", IsStoreAlarmState);
		}

		/// <summary>
		/// HUD counterpart of CheckStoreAlarm: pushes the computed store flag to the HUD store box.
		/// </summary>
		public void CheckHUDStoreAlarm()
		{
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"), "5137_BOX_StoreAlarm", IsStoreAlarmState);
		}

		public void CheckCashStoreAlarm()
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("CheckCashStoreAlarm " + IsCashPointAlarmState);
			}
			// The cash store window path sits under GUI/StoreUI, unlike the HUD paths. This sets
			// the cash-point tab marker and does nothing while that window is closed.
			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5375_WIN_CashStore");
			BitWindow win = FindGUIWindow(controlPath);
			if (win == null)
			{
				return;
			}
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("CheckCashStoreAlarm 2 :" + IsCashPointAlarmState);
			}
			win.SetPalyBitAniBox<BitAniBox>("5375_TAB_05_CP_Alarm", IsCashPointAlarmState);
		}

		public void CheckMileageAlarm()
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("CheckMileageAlarm " + IsMileageAlarmState);
			}
			// Same cash store window as CheckCashStoreAlarm but a different tab, driven by the
			// mileage flag.
			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5375_WIN_CashStore");
			BitWindow win = FindGUIWindow(controlPath);
			if (win == null)
			{
				return;
			}
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("CheckMileageAlarm 2 :" + IsMileageAlarmState);
			}
			win.SetPalyBitAniBox<BitAniBox>("5375_TAB_06_M_Alarm", IsMileageAlarmState);
		}

		/// <summary>
		/// This and CheckHUD_CashPointAlarm write the same box, so calling both in sequence leaves
		/// the second flag showing.
		/// </summary>
		public void CheckHUD_MileageAlarm()
		{
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash"), "5145_BOX_CashAlarm", IsMileageAlarmState);
		}

		public void CheckHUD_CashPointAlarm()
		{
			Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash"), "5145_BOX_CashAlarm", IsCashPointAlarmState);
		}

		/// <summary>
		/// HUD에 구성 버튼들을 업데이트 한다.
		/// </summary>
		public void CheckHUDAlarm()
		{
			// Guild and guide flags are recomputed through their setters first, so they are
			// current before the combined checks below.
			CheckIsGuildApplicant();
			CheckIsTodayGuideOpen();
			if (GlobalConfig.Instance.IsMobile())
			{
				// On mobile one menu mark stands for the five flags listed here. PvP, pub, mileage
				// and cash point are not part of this condition.
				if (IsCmdAlarmState || IsReinforceAlarmState || IsTradeAlarmState || IsGuildApplicant || IsStoreAlarmState)
					Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark", true);
				else
					Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark", false);

				// The mobile letter mark is in its own window; because the control is
				// 5133_BOX_LetterMark, Update_HUDAlarm also forwards it to the "g46_5" manager.
				if (IsMailAlarmState)
					Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_Letter"), "5133_BOX_LetterMark", true);
				else
					Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_Letter"), "5133_BOX_LetterMark", false);
			}
			else
			{
				// On desktop each flag goes to its own box, and the letter mark lives in the top
				// decoration window.
				Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"), "5115_BOX_GeneralAlarm", IsCmdAlarmState);
				Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"), "5118_BOX_ReinforceAlarm", IsReinforceAlarmState);
				Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"), "5114_BOX_TradeAlarm", IsTradeAlarmState);
				Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top"), "5133_BOX_LetterMark", IsMailAlarmState);

				CheckHUDStoreAlarm();
				CheckHUD_MileageAlarm();
				// Runs after the mileage call on the same box, so the cash-point flag is what
				// remains displayed.
				CheckHUD_CashPointAlarm();
			}

			// Every pass ends by clearing PvP and pub through their setters, which hides the PvP
			// markers if they were shown.
			IsPvpAlarmState = false;
			IsPubAlarmState = false;
		}

		/// <summary> 오늘의 가이드 경보 상태 true, false </summary>
		public bool IsGuideAlarmState
		{
			get
			{
				return _isGuideAlarmState;
			}
			set
			{
				if (_isGuideAlarmState != value)
				{
					_isGuideAlarmState = value; //변경
					string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen");
					// Same rule as the guild alarm: showing requires the guide button to be
					// enabled, hiding always updates the marker.
					if (_isGuideAlarmState)
					{
						if (!this.IsEnableControl<BitButton>(FindGUIForm(controlPath), "6004_BTN_Guide"))
							return;
					}
					Update_HUDAlarm(controlPath, "6004_BOX_AlarmMark", _isGuideAlarmState);
				}

			}
		}

		///<summary> 오늘 진행해야할일 확인 가이드 진행중이면 진행중이면 진행중인것을 우선 표시 </summary> 
		private void CheckIsTodayGuideOpen()
		{
			// Reset then set, so the alarm simply mirrors the result of CheckGuideMissions.
			IsGuideAlarmState = false;
			//자연 진행을 먼저 확인
			if (CheckGuideMissions())
			{
				IsGuideAlarmState = true;
			}


		}
		/// <summary> 우편 읽지 않음 경보 상태 true, false </summary>
		public bool IsMailAlarmState
		{
			get
			{
				return _isMailAlarmState;
			}
			set
			{
				// There is no change check, so every set recomputes the path and redraws the
				// letter mark.
				string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
				if (GlobalConfig.Instance.IsMobile())
				{
					controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_Letter");
				}
				if (!this.IsEnableControl<BitButton>(FindGUIForm(controlPath), "5133_BTN_Letter"))
				{
					long level = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
					if (level > 10)
					{
						_isMailAlarmState = value;
					}
				}

				_isMailAlarmState = value;
				// Setting true blinks the mark immediately.
				if (value) //블링크
				{
					Update_HUDAlarm(controlPath, "5133_BOX_LetterMark", _isMailAlarmState);
				}
				else //그렇지 않다면 읽지 않은 우편이 있는지 한번 더 검사
				{
					// Setting false re-checks with CheckReadMail. While that returns true the flag
					// is forced back to true, so a caller cannot clear the alarm.
					if (CheckReadMail()) //읽지 않음
					{
						_isMailAlarmState = true;
						Update_HUDAlarm(controlPath, "5133_BOX_LetterMark", _isMailAlarmState);
					}
					else//자연 해제
					{
						// Otherwise the mark is hidden and the flag stays false.
						Update_HUDAlarm(controlPath, "5133_BOX_LetterMark", _isMailAlarmState);
					}
				}
			}
		}

		/// <summary>  WIN_PhaseEx UI 업데이트 </summary>
		public void Update_WIN_PhaseEx(string controlName, bool isWrite)
		{
			// Shows the UI-table string for controlName in the phase window's message label,
			// prefixed with the key. When isWrite is false the label is cleared.
			BitWindow win = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			if (win == null)
			{
				return;
			}
			BitLabel label = win.GetControlByType<BitLabel>("421_LBL_Message");
			string s = string.Empty;

			if (isWrite)
			{
				s = LanvoTra.StringManager.Instance.GetOriginStringFromUITable(controlName);
				if (string.IsNullOrEmpty(s))
				{
					// Fallback text for a missing or empty entry. With key "A" and no entry, the
					// label reads "A: " followed by this fallback.
					s = "스트링 테이블에 없음. ";
				}
				s = controlName + ": " + s;
			}
			label.Text = s;

		}

		/// <summary>
		/// Maps a map state to the HUD button name for it. Guild house maps to null, and any state
		/// not listed falls back to the castle button.
		/// </summary>
		private string GetStrHudStateBtnName(BGMapState state)
		{
			switch (state)
			{
				case BGMapState.BGMapS_MYCity: return "5133_BTN_Castle";
				case BGMapState.BGMapS_Scenario: return "5133_BTN_GoToWar";
				case BGMapState.BGMapS_City: return "5133_BTN_Area";
				case BGMapState.BGMapS_World: return "5133_BTN_World";
				case BGMapState.BGMapS_Farm: return "5133_BTN_Farmland";
				case BGMapState.BGMapS_Guild_House: return null;			//상관없음
			}
			return "5133_BTN_Castle";
		}
		/// <summary> BGMapState 값에 따른 HUD 버튼 폰트크기 조절 함수 </summary>
		public void UpdateHUDMainBtnFontsize(BGMapState state, BGMapState beforeState)
		{
			// Highlights the button for the new map state and dims the one for the previous state
			// by swapping the normal image and text color; no font size is changed here.
			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
			if (GlobalConfig.Instance.IsMobile())
			{
				controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
			}
			BitWindow win = FindGUIWindow(controlPath);
			if (win != null)
			{
				// Coming from the guild house there is no previous button to dim, so only the new
				// state's button gets the focused image.
				if (beforeState == BGMapState.BGMapS_Guild_House)
				{
					string addBtnName = GetStrHudStateBtnName(state);
					BitButton ctl = win.GetControlByType<BitButton>(addBtnName);

					ctl.SetNormalImage(ctl.Style.onFocused.background);

				}
				else
				{
					string addBtnName = GetStrHudStateBtnName(state);
					string delBtnName = GetStrHudStateBtnName(beforeState);

					// A null name on either side, meaning the guild house, skips the whole swap.
					if (addBtnName != null && delBtnName != null)
					{
						BitButton AddCtl = win.GetControlByType<BitButton>(addBtnName);
						if (AddCtl != null)
						{
							// The highlight uses the on-focused background with gold text; on
							// mobile the text color is instead copied from the active style.
							AddCtl.SetNormalImage(AddCtl.Style.onFocused.background);
							AddCtl.Style.normal.textColor = CSColors.GoldColor;
							if (GlobalConfig.Instance.IsMobile())
								AddCtl.Style.normal.textColor = AddCtl.Style.active.textColor;

							// When both states map to the same button it stays highlighted and
							// nothing is dimmed.
							if (addBtnName == delBtnName)
							{
								return;
							}
							BitButton delCtl = win.GetControlByType<BitButton>(delBtnName);

							if (delCtl != null)
							{

								// Dimming runs only when the new button was found. It uses the
								// focused background and dark beige text.
								delCtl.SetNormalImage(delCtl.Style.focused.background);
								delCtl.Style.normal.textColor = CSColors.DarkBeigeColor;
							}
						}
					}
				}
			}
		}
		/// <summary> 5108_WIN_DetailUserInfo 열기 </summary>
		public void Open_5108_WIN_DetailUserInfo()
		{
			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5108_WIN_DetailUserInfo");
			AddGUIObject(controlPath);
		}
		/// <summary> 5108_WIN_DetailUserInfo 활성화 AE_EVENT_LEVEL_UP_CHARACTER 발생 시점에 주 활용 </summary>
		public void SetActive_5108_WIN_DetailUserInfo(bool flag)
		{
			// Toggles the window's game object only if it exists; otherwise nothing happens.
			UnityEngine.GameObject go = FindGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5108_WIN_DetailUserInfo"));
			if (go != null)
			{
				go.SetActive(flag);
			}
		}
		/// <summary>
		/// 공용 서버에서 지워야할 리스트
		/// </summary>
		/// <returns></returns>
		public List<string> ShareServerDeleteWebUIList()
		{
			// Builds a fresh list on each call, so callers may modify it. The entries are raw GUI
			// paths that are not passed through UIPathInfo.
			List<string> list = new List<string>();

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar");
			list.Add("GUI/CompulsoryGUI/HUDMainUI/5123_WIN_CoolTraining");
			list.Add("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy");
			list.Add("GUI/CompulsoryGUI/HUDMainUI/5121_WIN_CoolStrengthen");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store");
			list.Add("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5298_WIN_Rank");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild");
			list.Add("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission");
			list.Add("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen");


			return list;
		}

		/// <summary>
		/// 공용 서버에서 지워야할 리스트
		/// </summary>
		/// <returns></returns>
		public List<string> ShareServerDeleteMobileUIList()
		{
			List<string> list = new List<string>();

			// The mobile list mixes GUIMobile and GUI prefixes.
			list.Add("GUIMobile/CompulsoryGUI/HUDMainUI/5121_WIN_CoolStrengthen");
			list.Add("GUIMobile/CompulsoryGUI/HUDMainUI/5126_WIN_CoolMenu");
			list.Add("GUIMobile/CompulsoryGUI/HUDMainUI/5127_WIN_CoolInfo");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store");
			list.Add("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash");


			list.Add("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5298_WIN_Rank");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild");
			list.Add("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission");
			list.Add("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP");

			list.Add("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen");


			return list;
		}

		/// <summary>아이템 정렬 요청</summary>
		private bool IsRequestArrangeItem
		{
			get
			{
				// While this is true, Update_SlotIn5202_TXT_Gear and Update_Delete_Item return
				// without touching the gear window.
				return _isRequestArrangeItem;
			}

			set
			{
				_isRequestArrangeItem = value;
			}
		}
		/// <summary>아이템 정렬버튼 활성화 및 비활성화</summary>
		private bool IsEnableSortItemBtn
		{
			get
			{
				// Applied to the sort button whenever the gear window is opened or re-enabled.
				return _isEnableSortItemBtn;
			}

			set
			{
				_isEnableSortItemBtn = value;
			}
		}

		/// <summary>
		/// Returns par3 from the last focused cell of the gear table, or 0 when the window or the
		/// table is absent.
		/// </summary>
		private long GetItemIndexOnSellStore(long keyValue)
		{
			string gearUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
			BitWindow gearwin = FindGUIWindow(gearUIPath);
			if (gearwin != null)
			{
				BitTextureTable txTable = gearwin.GetControlByType<BitTextureTable>("5202_TXT_Gear");
				if (txTable != null)
				{
					int row = txTable.LastFocusedRow;
					int column = txTable.LastFocusedColumn;

					LanvoTra.SortingData data;
					txTable.GetSortData(row, column, out data);
					long itemIndex = data.par3;

					return itemIndex;
				}
			}
			return 0;
		}

		private void CloseMissionViewForGear()
		{
			string missionViewUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5139_WIN_MissionView");
			// Records whether the mission view was open before closing it, so
			// ReopenMissionViewAfterGear only restores a view it closed.
			_missionViewWasOpenBeforeGear = FindGUIWindow(missionViewUIPath) != null;
			if (_missionViewWasOpenBeforeGear)
			{
				CloseMissionView();
			}
		}

		private void ReopenMissionViewAfterGear()
		{
			if (_missionViewWasOpenBeforeGear)
			{
				// The flag is cleared before reopening, so a second call does nothing.
				_missionViewWasOpenBeforeGear = false;
				OpenMissionView();
			}
		}

		/// <summary> 장비창 열기 </summary>
		public void Open_5202_WIN_Gear()
		{
			// Acts as a toggle: it opens the gear window when absent and closes it when present.
			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
			BitWindow win = FindGUIWindow(controlPath);

			if (win == null)
			{
				// Before opening, it hides the mission view (remembering its state) and closes the
				// public office, disposition buff, trade and reset windows.
				CloseMissionViewForGear();
				//배치창 닫기
				Close_5562_WIN_PublicOffice();
				//속성효과창 닫기
				string effectUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5559_WIN_DispositionBuff");
				BitWindow effectWin = FindGUIWindow(effectUIPath);
				if (effectWin != null)
				{
					DeleteGUIObject(effectWin);
				}

				//무역창 닫기
				string tradeUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
				BitWindow tradeWin = FindGUIWindow(tradeUIPath);
				if (tradeWin != null)
				{
					DeleteGUIObject(tradeWin);
				}

				//매개체 초기화 창 닫기
				string resetUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");
				BitWindow resetWin = FindGUIWindow(resetUIPath);
				if (resetWin != null)
				{
					DeleteGUIObject(resetWin);
				}

				//setting Enable right hud 
				IsEnableRightHUD = true;


				// After creation, the use button starts disabled and the sort button follows
				// IsEnableSortItemBtn.
				win = AddGUIObject(controlPath);
				win.SetEnableControl<BitButton>("5202_BTN_Use", false);
				win.SetEnableControl<BitButton>("5202_BTN_Sort", IsEnableSortItemBtn);
			}
			else
			{
				DeleteGUIObject(win, 0);
				// Closing restores the mission view if opening had hidden it.
				ReopenMissionViewAfterGear();
			}
		}
		void Delete_5202_WIN_Gear()
		{
			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
			DeleteGUIObject(controlPath, 0);
			ReopenMissionViewAfterGear();

			// When m_IsQuestCom_9 is set, closing also clears that flag and removes the troops
			// window.
			if (m_IsQuestCom_9)
			{
				m_IsQuestCom_9 = false;
				string troopsControlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
				DeleteGUIObject(troopsControlPath);
			}

		}
		/// <summary>장비창 오픈 및 셋팅 메소드 </summary>
		public void SetEndable_5202_WIN_Gear(bool isEnable)
		{
			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
			// Only enables or disables a gear window that is already open; it never creates one.
			BitWindow win = FindGUIWindow(controlPath);
			if (win != null)
			{
				win.Enabled = isEnable;
				win.SetEnableControl<BitButton>("5202_BTN_Sort", IsEnableSortItemBtn);
			}
		}

		/// <summary>장비창 슬롯 추가</summary>
		public void Update_SlotIn5202_TXT_Gear(long itemID, long itemIndex)
		{
			// 장비 정렬을 요청하면 일부 패킷 처리에 장비창 업데이트를 하지 않음. 필요한 패킷이 있다면 if 처리. 예) 정렬 적용 패킷 처리.
			if (IsRequestArrangeItem)
			{
				// Skips while an arrange request is pending; see the note above.
				return;
			}

			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
			BitWindow win = FindGUIWindow(controlPath);
			if (win != null)
			{
				win.SetEnableControl<BitButton>("5202_BTN_Use", false);
				BitTextureTable ctl = win.GetControlByType<BitTextureTable>("5202_TXT_Gear");
				if (ctl != null)
				{
					// With a filtered tab the whole table is rebuilt and the selection cleared;
					// itemIndex is not used to place anything in that case.
					if (BagTabViewController.Instance.IsFilteredTab(win) == true)
					{
						Update5202_TXT_Gear(ctl);
						ctl.DeSelectItemAll();
						return;
					}

					// Maps the linear index to a cell. For example, itemIndex 13 with 5 columns
					// gives row 2, column 3.
					int row = (int)(itemIndex / ctl.ColumnCount);
					int column = (int)(itemIndex % ctl.ColumnCount);

					BitGroup group = ctl.GetChild(row, column);
					if (group != null)
					{
						LanvoTra.SortingData data;
						ctl.GetSortData(row, column, out data);

						// When sort data exists, the cell is marked as holding the item, with the
						// index in VarName and par3 and the id in KeyValue. Then every BitControl
						// on each direct child of the group is refreshed.
						if (data != null)
						{
							data.VarName = itemIndex;
							data.KeyValue = itemID;
							data.IsHavingData = true;

							group.Visible = true;
							data.par3 = itemIndex;

							for (int i = 0; i < group.transform.childCount; ++i)
							{
								UnityEngine.Transform child = group.transform.GetChild(i);
								BitControl[] controls = child.GetComponents<BitControl>();
								foreach (BitControl control in controls)
								{
									UpdateContentsControl(control, null, itemIndex, itemID);
								}
							}
						}

						// The group's keys are set even when the cell has no sort data.
						group.VarKeyName = itemIndex;
						group.VarkeyValue = itemID;
					}
					ctl.DeSelectItemAll();
				}
			}
		}

		/// <summary> 이벤트 훅 끝난 장비 삭제 </summary>
		public void Update_Delete_Item(long itemID, long itemIndex)
		{
			// 장비 정렬을 요청하면 일부 패킷 처리에 장비창 업데이트를 하지 않음. 필요한 패킷이 있다면 if 처리. 예) 정렬 적용 패킷 처리.
			if (IsRequestArrangeItem)
			{
				return;
			}

			string controlPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
			BitWindow win = FindGUIWindow(controlPath);
			if (win != null)
			{
				BitTextureTable ctl = win.GetControlByType<BitTextureTable>("5202_TXT_Gear");

				if (ctl != null)
				{
					if (BagTabViewController.Instance.IsFilteredTab(win) == true)
					{
						Update5202_TXT_Gear(ctl);
						ctl.DeSelectItemAll();
						return;
					}

					int row;
					int column;
					// Unlike the add path, this locates the cell by lookup with itemID and
					// itemIndex instead of dividing the index. When no cell matches, only the
					// deselection below happens.
					if (ctl.GetRowAndColumnByKeyValueAndPar3(itemID, itemIndex, out row, out column))
					{
						BitGroup group = ctl.GetChild(row, column);
						if (group != null)
						{
							LanvoTra.SortingData data;
							ctl.GetSortData(row, column, out data);
							// Zeroes the cell's sort data and refreshes its controls with index 0
							// and id 0. The group stays visible as an empty slot.
							data.VarName = 0;
							data.KeyValue = 0;
							data.IsHavingData = false;

							group.Visible = true;
							data.par3 = 0;
							for (int i = 0; i < group.transform.childCount; ++i)
							{
								UnityEngine.Transform child = group.transform.GetChild(i);
								BitControl[] controls = child.GetComponents<BitControl>();
								foreach (BitControl control in controls)
								{
									UpdateContentsControl(control, null, 0, 0);
								}
							}

							group.VarKeyName = 0;
							group.VarkeyValue = 0;
						}
					}
					ctl.DeSelectItemAll();
				}
			}
		}
	}
}

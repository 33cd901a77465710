using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

#if UNITY_EDITOR
#endif

namespace MelbeTra
{
	public partial class GUIManager {

		// =================================================================================
		// 자동전투
		// =================================================================================

		public void RequestFinishAutoBattle()
		{
			
			long UserAID = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendCommandOne( 
				PacketCommandID.PCMDID_STOP_TIMERACT_WORK, 
				VarOwnerType.CommandOwnerType, 
				UserAID );
		}



		/// <summary>
		/// 자동전투 시나리오 창 열기.
		/// </summary>
		/// <param name="troopsID"></param>
		public void Open_5282_WIN_AutoBattleScenario(long troopsID)
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5282_WIN_AutoBattleScenario");
			BitWindow Instance = FindGUIWindow(GUIPath);
			if (Instance == null) {
				AddGUIObject( GUIPath, 22202L, troopsID);
			}
			else {
				DeleteGUIObject( Instance );
			}
		}

		/// <summary>
		/// 자동전투 창 열기.
		/// </summary>
		/// <param name="autoType">0 : 일반전투, 1 : 시나리오(통사 _22203), 2 : 대전투.</param>
		/// <param name="keyValue">0일때 : (OrgID, TroopsID, 0)/ 그외 : OrgIndex</param>
		public void Open_5283_WIN_AutoBattle(long autoType, long keyValue)
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5283_WIN_AutoBattle");
			BitWindow Instance = FindGUIWindow(GUIPath);
			if (Instance == null) {
				Instance = AddGUIObjectWithoutUpdate( GUIPath );

				Instance.Param.Set(autoType);
				m_AutoBattleTargetID = keyValue;

				UpdateContents( Instance, 
					autoType, 
					keyValue);

				BitTextField AutoBattleTF = Instance.GetControlByType<BitTextField>("5283_TXF_AutoBattleCount");
				if(autoType == 2)
				{
					AutoBattleTF.MaxValue = (int)CSPlayer.Instance.GetPlayerData(0, 21169L);
				}
				else if(autoType == 1)
				{
					AutoBattleTF.MaxValue = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(m_AutoBattleTargetID, PDVAR.SCT_REPEAT_COUNT);
				}
				else
				{
					long ScenarioRepeatCnt = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(m_AutoBattleTargetID, PDVAR.SCT_REPEAT_COUNT);
					long AutoOrder = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, PDVAR.AUTO_ORDER);
					long NeedOrder = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", m_AutoBattleTargetID);

					AutoBattleTF.MaxValue = (int)System.Math.Min(ScenarioRepeatCnt, AutoOrder / NeedOrder);
				}
				AutoBattleTF.Text = "0";
				AutoBattleTF.MoveCursorEndLine();


				if(autoType == 0)
				{
					long AutoOrder = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, PDVAR.AUTO_ORDER);
					if(AutoOrder > 0)
					{
						Instance.SetEnableControl<BitButton>("5283_BTN_Confirm",true);
					}
					else
					{
						Instance.SetEnableControl<BitButton>("5283_BTN_Confirm",false);
					}
				}
			}
			else {
				DeleteGUIObject( Instance );
			}
		}

		/// <summary>
		/// 자동전투 타입 문자열 얻기.
		/// </summary>
		/// <param name="autoType">0 : 일반전투, 1 : 시나리오, 2 : 던전.</param>
		/// <returns></returns>
		public string GetStrAutoBattleType(long autoType, long keyValue)
		{
			if (autoType >= (long)0 && autoType <= 2) {
				switch ((int)autoType) {
					case 0:		return StringManager.Instance.GetString_KR(3900650);
					case 1:		return StringManager.Instance.GetString_KR(3900651);
					case 2:		return CSVDataParser.Instance.GetKoreanName("Dungeon", "DG_NAME", keyValue);
				}
			}
			return string.Empty;
		}

		private void Update_5283_TXF_AutoBattleCount(BitWindow window, long plusValue, bool isMax)
		{
			if(window != null)
			{
				BitTextField AutoCountTF = window.GetControlByType<BitTextField>("5283_TXF_AutoBattleCount");
				long count = CSVStream.GetInt(AutoCountTF.Text);
				if(isMax)
				{
					count = System.Math.Max((int)plusValue, count);
				}
				else
				{
					count = System.Math.Max(((int)count + plusValue), 0);
				}

				// 한계치 검사.
				long Type;
				window.Param.GetValue(out Type);

				// 일반전투.
				if (Type == 0) {
					long AutoOrder = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, PDVAR.AUTO_ORDER);
					long NeedOrder = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", m_AutoBattleTargetID);
					count = System.Math.Min(count, AutoOrder / NeedOrder);

					if(AutoOrder > 0)
					{
						window.SetEnableControl<BitButton>("5283_BTN_Confirm",true);
					}
					else
					{
						window.SetEnableControl<BitButton>("5283_BTN_Confirm",false);
					}
				}




				AutoCountTF.Text = count.ToString();
			}
		}

		private void ReqeustGoToWarOnScenario(long nationID, long troopsPosID)
		{
			DeleteQuestDialogPvpUI();
			

			PlayerInfoManager PInfo = CSPlayer.Instance.GetPlayerInfo(0);
			// 빈필드 체크.

			long validPosID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", troopsPosID);
			if (validPosID > 0) {
				if (!PInfo.IsValidPositionOfScenario(validPosID)) {
					MsgSystem.Instance.OnMsg("NSYS_WARNING_NOCMD");
					return;
				}

				GoToWarOnScenario(nationID, troopsPosID);
			}
			else {
				// 업데이트된 공격포지션인지 확인.
				if (CSPlayer.Instance.IsAttackState(GlobalVar.CONST_LACKTROOPS_SCENARIO, nationID, troopsPosID, 0)) {
					GoToWarOnScenario(nationID, troopsPosID);
				}
			}
		}

		public void RequestGoToWarScenarioBoss()
		{
			ReqeustGoToWarOnScenario(GuiUtil.ScenarioBossNationID, GuiUtil.ScenarioBossID);
		}


		
		public void Open_5462_WIN_ScenarioSkip()
		{
			string sGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TutorialUI/5462_WIN_ScenarioSkip");

			if (FindGUIObject(sGUIPath) == null) {
				AddGUIObject(sGUIPath, 0, 0);
			}
		}

		public void Delete_5462_WIN_ScenarioSkip()
		{
			string sGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TutorialUI/5462_WIN_ScenarioSkip");
			DeleteGUIObject(sGUIPath);

		}
		private void RequestSkipDockwu()
		{
			long UserAID = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendCommandOne( 
				PacketCommandID.PCMDID_SKIP_SCENARIO, 
				VarOwnerType.CommandOwnerType, 
				UserAID);
		}


		// =================================================================================
		// 블럭 해제 관련
		// =================================================================================
		public void AddBlockStateUI()
		{
			AddGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/Utils/5578_WIN_BlockingState"), 0, 0);
		}
		public void DeleteBlockStateUI()
		{
			DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/Utils/5578_WIN_BlockingState"));
		}




		// =================================================================================
		// 로그인 관련 
		// =================================================================================
		public void RequestLoginUI(BitWindow window)
		{
			if (window == null) {
				return;
			}

			BitTextField idField = window.GetControlByType<BitTextField>("5152_TXF_IDIn");
			BitPasswordField pwField = window.GetControlByType<BitPasswordField>("5152_PWF_PWIn");
			if (idField != null) {
				// 여기서 정보 Save 후, 로그인 서버 연결 완료시 RequestLogin을 호출.
				CSPlayer.Instance.myID = idField.Text;
				CSPlayer.Instance.myPasswd = pwField.Text;

				if (GlobalConfig.IsMiniClient()) {
					if (GlobalConfig.Instance.GetServerType() == ServerType.CHINA) {
						//Json 로그인
						CSLoginWWW.Instance.StartWWWPost(CSPlayer.Instance.myID, CSPlayer.Instance.myPasswd);
						return;
					}
				}

				if (CSLoginConnector.Instance.ConnectLogin()) {
					CSLoginConnector.Instance.RequestLogin();
				}
				else {
					MsgSystem.Instance.OnMsg("SYS_ConnectFail_CloseServer");
				}
			}
		}





		// =================================================================================
		// 게임 서버 리스트 관련 
		// =================================================================================

		public void Open_5150_WIN_GServer_List()
		{
			string GUIPath = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5150_WIN_GServer_List");
			BitWindow Instance = FindGUIWindow(GUIPath);
			if (Instance == null) {
				Instance = AddGUIObjectWithFullPath( GUIPath );

				// Hide/Show에 따라 설정 변경.
				if (GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE || GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE_Test) {
					Instance.SetVisibleControl<BitButton>("5150_BTN_ChangeAccount",false);
				}
			}
		}

		private void Update_5150_TXT_ServerTypeList(BitTextureTable table)
		{
			table.InitDataWithoutDelete();

			List<long> serverTypeList = CSGlobalGameServerInfo.Instance.GetList_ServerType();
			if (serverTypeList != null && serverTypeList.Count > 0) {
				table.InitDataWithoutDelete();

				int nIndex = 0;
				for (int i=0, cnt=serverTypeList.Count;i<cnt;i++) {
					CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.FindServerData_First(serverTypeList[i]);
					if (serverData == null) {
						continue;
					}

					if(serverData.ServerFlag == 7)
					{
						if(CSPlayer.Instance.IsGM() == false)
						{
							// GM이 아니면 7번은 없는걸로 만들다.
							continue;
						}
					}

					if (serverData.ServerType == CSGlobalGameServerInfo.ServerRoleType.GameServerType) {
						table.AddData(nIndex,null,serverTypeList[i],SortingDataType.SDT_Normal,true);
						++nIndex;
					}
				}


				
				// 정렬.
				table.ReMakeTable();
				table.SelectChild(0,0);
			}
		}

		private void Update_5150_TXT_ServerList(BitWindow window, long serverGroupIndex) {
			if (window == null) {
				return;
			}

			BitTextureTable serverListTable = window.GetControlByType<BitTextureTable>("5150_TXT_ServerList");
			if (serverListTable == null) {
				return;
			}

			// 1. 데이터 초기화 및 등록 데이터 가져오기. (선택된 서버타입.)
			serverListTable.InitDataWithoutDelete();

			List<CSGlobalGameServerInfo.GameServerData> selList = CSGlobalGameServerInfo.Instance.GetList_ServerData(serverGroupIndex);
			List<CSGlobalGameServerInfo.GameServerData> totList = new List<CSGlobalGameServerInfo.GameServerData>();

			for(int i=0; i<selList.Count; ++i)
			{
				if(selList[i].ServerFlag == 7)
				{
					if(CSPlayer.Instance.IsGM() == false)
					{
						continue;
					}
				}

				if (selList[i].ServerType == CSGlobalGameServerInfo.ServerRoleType.GameServerType)
					totList.Add(selList[i]);
			}


			// 2. 데이터 추가.
			if (totList != null && totList.Count > 0) {

				serverListTable.IntKeyVarName = serverGroupIndex;

				// 2-1. 새로 추가.
				for (int i=0, cnt=totList.Count;i<cnt;i++) {
					CSGlobalGameServerInfo.GameServerData serverInfo = totList[i];
					
					if (serverInfo.ServerID > 0) {
						serverListTable.AddData(i,null,serverInfo.ServerID,SortingDataType.SDT_Normal,true);
					}
				}


				// 3. table을 다시 만들고, 정렬한다.
				serverListTable.ReMakeTable();
				serverListTable.SelectChild(0,0);
			}
		}


		// =================================================================================
		// 자원 관련
		// =================================================================================



		public void OpenAssetUI_5220_WIN_NaturalResources(WorldAssetType passetType, long ownerAID, long subIndex)
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/NaturalResources/5220_WIN_NaturalResources");

			BitWindow Instance = AddGUIObject(GUIPath, 0, 0);
			
			Instance.Param.Set(subIndex, ownerAID);

			UpdateContents( Instance, 
				0L, 
				0L);

			long AssetNameID = 0;
			long ExplainID = 0;
			long ProID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, PDVAR.PRO_ID);
			if (CSUtils.IsDebug()) {
				Debug.Log("ProvinceID " + ProID);
			}

			if (Instance != null) {

				switch (passetType) {
					case WorldAssetType.WAT_FARM:
					AssetNameID = 3900044;
					ExplainID = 3900048;
					break;
					case WorldAssetType.WAT_TOWER:
					AssetNameID = 3900046;
					ExplainID = 3900050;
					break;
					case WorldAssetType.WAT_FUNCTION:
					AssetNameID = 3900045;
					ExplainID = 3900049;
					break;
					default:
					break;
				}


				// 소유자 유무에 따라 버튼도 보여주기 
				if (CSPlayer.Instance.GetAID() == ownerAID) {
					Instance.SetHidableControl<BitButton>("5220_BTN_FarmAbandon",true);
					Instance.SetEnableControl<BitButton>("5220_BTN_FarmOccupation",false);
				}
				else {
					Instance.SetHidableControl<BitButton>("5220_BTN_FarmAbandon",false);
					Instance.SetEnableControl<BitButton>("5220_BTN_FarmOccupation",true);
				}


				BitLabel Label_NtvRscName = Instance.GetControlByType<BitLabel>("5220_LBL_FarmName");
				Label_NtvRscName.Text = StringManager.Instance.GetString_KR(AssetNameID.ToString());

				BitLabel Label_NtvRscExplain = Instance.GetControlByType<BitLabel>("5220_LBL_FarmComent");
				Label_NtvRscExplain.Text = StringManager.Instance.GetString_KR(ExplainID.ToString());


				BitLabel Label_OwnerName = Instance.GetControlByType<BitLabel>("5220_LBL_OwnerName");
				BitLabel Label_OwnerLevel = Instance.GetControlByType<BitLabel>("5220_LBL_OwnerLevel");
				string sPath = string.Empty;
				string CountryName = string.Empty;
				string CountryFlagName = string.Empty;
				if (ownerAID > 0) {
					PlayerInfoManager ownerPlayerInfo = CSPlayer.Instance.GetPlayerInfo(ownerAID);
					if (ownerPlayerInfo != null) {
						long cmdId = ownerPlayerInfo.GetPlayerData(0, PDVAR.MAIN_COMMANDER);
						sPath = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", cmdId);

						long uCountry = ownerPlayerInfo.GetPlayerData(0, PDVAR.AVAIL_NATION);
						long Country = GetCountryIDtoCountryFlagID(uCountry);
						CountryName = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", Country);
						CountryFlagName = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", Country);
					}

					string playerName = CSUsersInfo.Instance.GetPlayerName(ownerAID);
					long playerLv = CSUsersInfo.Instance.GetPlayerLevel(ownerAID);

					Label_OwnerName.Text = playerName;
					Label_OwnerLevel.Text = playerLv.ToString();

				}
				else {
					long defNatID = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_DEF_ENEMY", ProID);
					Nation defenceNation = CSPlayer.Instance.GetPlayerInfo(0).GetNation(defNatID);
					if (defenceNation != null) {
						long defTpos = defenceNation.GetFirstTroopsPosID();
						if (CSUtils.IsDebug()) {
							Debug.Log("defenceNation is not null " + defNatID + " TPOS_ID " + defTpos);
						}
						if (defTpos > 0) {
							string TposName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", defTpos);
							long TposLv = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", defTpos);
							Label_OwnerName.Text = TposName;
							Label_OwnerLevel.Text = TposLv.ToString();

							long TposCmd = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", defTpos);
							sPath = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", TposCmd);

							long Country = 4L;
							CountryFlagName = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", Country);
							CountryName = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_STRING", defNatID);

						}
						else {
							if (CSUtils.IsDebug()) {
								Debug.Log("defenceNation TPOS_ID < 0 " + defTpos);
							}
						}
					}
					else {
						if (CSUtils.IsDebug()) {
							Debug.Log("defenceNation is null ");
						}
					}
				}

				BitDrawTexture Image_CountryFlag = Instance.GetControlByType<BitDrawTexture>("5220_PIC_CityFlag");
				Image_CountryFlag.Image = ImgFactory.LoadImage("Img/" + CountryFlagName);

				BitLabel Label_CountryName = Instance.GetControlByType<BitLabel>("5220_LBL_CityFlag");
				Label_CountryName.Text = CountryName;

				BitDrawTexture Image_Cmd = Instance.GetControlByType<BitDrawTexture>("5220_PIC_LeaderCmd");
				Image_Cmd.Image = ImgFactory.LoadImage("Img/" + sPath);  


				BitLabel RstRscCoolTime = Instance.GetControlByType<BitLabel>("5220_LBL_CoolTime");

				PriResource curResource =  CSCurLocalMapInfo.Instance.GetLocalResources(subIndex);
				if (passetType != WorldAssetType.WAT_CASTLE && curResource != null) {
					long LeftTime = 0;
					curResource.GetData((uint)PDVAR.TIME_UNTIL_USE, out LeftTime);
					if (ownerAID > 0 && LeftTime > 0) {
						SGTimer.CancelReserveFunctions("ResourceAssetCoolTime");
						if (CSUtils.IsDebug()) {
							Debug.Log("LeftTime " + LeftTime);
						}
						System.TimeSpan timer = CSPlayer.Instance.GetLeftTime(LeftTime);
						if (timer.CompareTo(System.TimeSpan.Zero) > 0) {
							RstRscCoolTime.Text = timer.ToString();
							SGTimer.ReserveFunctions(1, "ResourceAssetCoolTime" ,  CSPlayer.Hash("LeftTime", LeftTime, "SubIndex", subIndex));
						}
					}

					// 생산물 수량 
					long rate = 0;
					curResource.GetData((uint)PDVAR.RATE, out rate);

					BitLabel Label_rateVal = Instance.GetControlByType<BitLabel>("5220_LBL_FarmOutputNumber");
					Label_rateVal.Text = CSUtils.Instance.GetString_Currency(rate);
				}
			}
		}

		// =================================================================================
		// 내 국가 다른유저 정보창 
		// =================================================================================

		public void CheckMyNoticeUI() {
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5289_WIN_AreaMyCastel");
			BitWindow Instance = FindGUIWindow(GUIPath);
			if (Instance != null) {
				string NoticeSting = CSUsersInfo.Instance.GetUserPlayerNotice(CSPlayer.Instance.GetAID());
				BitLabel Label_Notic = Instance.GetControlByType<BitLabel>("5289_LBL_MyCastleNoticComent");
				Label_Notic.Text = NoticeSting;
			}
		}

		public void OpenAssetUI_5290_WIN_AreaAlly(WorldAssetType passetType, long ownerAID, long subIndex)
		{
			string GUIPath_Vassal = UIPathInfo.Instance.GetGUIPath("GUI/VassalHallUI/5420_WIN_VassalHall");
			GameObject gobj = FindGUIObject(GUIPath_Vassal);

			if (gobj != null) {
				// 내 속국 봉신회의가 띄어 있는 상태에서 타영지 전투하는 동안, 건물 UI생성 제거.
				return;
			}

			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5290_WIN_AreaAlly");
			BitWindow Instance = FindGUIWindow(GUIPath);
			if (Instance == null) {
				Instance = AddGUIObject(GUIPath, ownerAID, ownerAID);
			}
			else {
				UpdateContents( Instance, 
					ownerAID, 
					ownerAID);
			}
			if (CSUtils.IsDebug()) {
				Debug.Log("내 국가의다른 유저 정보 클릭 " + subIndex);
			}
			Instance.Param.Set(subIndex, ownerAID);

			if (Instance != null) {

				if (ownerAID > 0) {
					PlayerInfoManager ownerPlayerInfo = CSPlayer.Instance.GetPlayerInfo(ownerAID);
					if (ownerPlayerInfo == null) {
						return;
					}

					string playerName = CSUsersInfo.Instance.GetPlayerName(ownerAID);
					long playerLv = CSUsersInfo.Instance.GetPlayerLevel(ownerAID);
				

					BitLabel Label_OwnerName = Instance.GetControlByType<BitLabel>("5290_LBL_AllyCastleName");
					if(GlobalConfig.Instance.GetServerType() == ServerType.CHINA)
					{
						Label_OwnerName.Text = playerName + " " + playerLv.ToString() + StringManager.Instance.GetString_KR(3900564);
					}
					else
					{
						Label_OwnerName.Text = playerName + " Lv:" + playerLv.ToString();
					}
					
					if (GlobalConfig.Instance.IsMobage) {
						Instance.SetHidableControl<BitButton>("5290_BTN_AllyLatter",false);
						Instance.SetHidableControl<BitLabel>("5290_LBL_AllyNoticComent",false);
					}

					// 국가
					long uCountry = ownerPlayerInfo.GetPlayerData(0, PDVAR.AVAIL_NATION);
					long Country = GetCountryIDtoCountryFlagID(uCountry);
					string CountryFlagName = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", Country);
					string CountryName = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", Country);

					BitDrawTexture Image_CountryFlag = Instance.GetControlByType<BitDrawTexture>("5290_PIC_CityFlag");
					Image_CountryFlag.Image = ImgFactory.LoadImage("Img/" + CountryFlagName);

					BitLabel Label_CountryName = Instance.GetControlByType<BitLabel>("5290_LBL_CityFlag");
					Label_CountryName.Text = CountryName;

					// 지휘관.
					long cmdId = ownerPlayerInfo.GetPlayerData(0, PDVAR.MAIN_COMMANDER);
					if (CSUtils.IsDebug()) {
						Debug.Log("CMDID = " + cmdId);
					}
					if (cmdId > 0) {
						BitDrawTexture Image_Cmd = Instance.GetControlByType<BitDrawTexture>("5290_PIC_Cmd");
						string sPath = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", cmdId);
						Image_Cmd.Image = ImgFactory.LoadImage("Img/" + sPath);
					}


					// 공지사항.
					string NoticeSting = CSUsersInfo.Instance.GetUserPlayerNotice(ownerAID);

					BitLabel Label_Notic = Instance.GetControlByType<BitLabel>("5290_LBL_AllyNoticComent");
					Label_Notic.Text = NoticeSting;

					// 정벌 버튼과 보호막 빌드온.
					Instance.SetHidableControl<BitButton>("5290_BTN_AllyConquest", false);
					Instance.SetHidableControl<BitGroup>("5290_GRP_Protected", false);
				}
				else {
					if (CSUtils.IsDebug()) {
						Debug.Log("CriticalError 주인없는 건물? ");
					}
				}
			}
		}
		private void ShowCourtier(BitWindow window, string CourtierCtlName, long OwnerAID)
		{
			if (window == null) {
				return;
			}

			if (OwnerAID <= 0) {
				return;
			}
			

			List<long> PlayerAIDList = CSPlayer.Instance.GetPlayerInfo(OwnerAID).GetMyCourtierList();
			string sPlayerNameStr = string.Empty;
			for (int i = 0, iCount = PlayerAIDList.Count; i < iCount; ++i) {
				string playerName = CSUsersInfo.Instance.GetPlayerName(PlayerAIDList[i]);
				if (i > 0) {
					sPlayerNameStr += ", ";
				}
				sPlayerNameStr += playerName;
			}
			BitLabel Label_Courtier = window.GetControlByType<BitLabel>(CourtierCtlName);
			Label_Courtier.Text = sPlayerNameStr;
		}
		private void ShowMaster(BitWindow window, string MasterCtlName, long OwnerAID)
		{
			if (window == null) {
				return;
			}

			long masterID = CSPlayer.Instance.GetPlayerInfo(OwnerAID).MasterAID;
			if (CSUtils.IsDebug()) {
				Debug.Log("ShowMaster " + OwnerAID + " masterid " + masterID);
			}
			if (masterID > 0) {
				string playerName = CSUsersInfo.Instance.GetPlayerName(masterID);
				BitLabel Label_Master = window.GetControlByType<BitLabel>(MasterCtlName);
				Label_Master.Text = playerName;
			}
			else {
				BitLabel Label_Master = window.GetControlByType<BitLabel>(MasterCtlName);
				Label_Master.Text = null;

			}
		}

		public void UpdateMyNotice()
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5289_WIN_AreaMyCastel");
			BitWindow Instance = FindGUIWindow(GUIPath);
			if (Instance == null) {
				return;
			}

			PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(0);
			string NoticeStr = playerInfo.NoticeStr;
			BitLabel Label_Notic = Instance.GetControlByType<BitLabel>("5289_LBL_MyCastleNoticComent");
			if (Label_Notic != null) {
				Label_Notic.Text = NoticeStr;
			}
		}
		public void OpenAssetUI_5289_WIN_AreaMyCastel(WorldAssetType passetType, long ownerAID, long subIndex)
		{
			string GUIPath_Vassal = UIPathInfo.Instance.GetGUIPath("GUI/VassalHallUI/5420_WIN_VassalHall");
			GameObject gobj = FindGUIObject(GUIPath_Vassal);

			if (gobj != null) {
				// 내 속국 봉신회의가 띄어 있는 상태에서 타영지 전투하는 동안, 건물 UI생성 제거.
				return;
			}

			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5289_WIN_AreaMyCastel");

			BitWindow Instance = FindGUIWindow(GUIPath);
			if (Instance == null) {
				Instance = AddGUIObject(GUIPath, ownerAID, ownerAID);
			}

			if (Instance != null) {

				UpdateContents( Instance,
					ownerAID,
					ownerAID);
				Instance.SetHidableControl<BitButton>("5289_BTN_MyCastleVassal",false);
				Instance.SetVisibleControl<BitButton>("5289_BTN_MyCastleAdmission", false);

				if (GlobalConfig.Instance.IsMobage) {
					Instance.SetHidableControl<BitButton>("5289_BTN_MyCastleNotice",false);
					Instance.SetHidableControl<BitLabel>("5289_LBL_MyCastleNoticComent",false);
				} else {
					Instance.SetHidableControl<BitButton>("5289_BTN_MyCastleNotice",true);
				}

				if (ownerAID > 0) {
					PlayerInfoManager ownerPlayerInfo = CSPlayer.Instance.GetPlayerInfo(ownerAID);
					string playerName = CSUsersInfo.Instance.GetPlayerName(ownerAID);

					BitLabel Label_OwnerName = Instance.GetControlByType<BitLabel>("5289_LBL_MyCastleName");
					long playerLv = CSUsersInfo.Instance.GetPlayerLevel(ownerAID);
					Label_OwnerName.Text = playerName + " Lv:" + playerLv.ToString();

					// 국가
					long uCountry = ownerPlayerInfo.GetPlayerData(0, PDVAR.AVAIL_NATION);
					long Country = GetCountryIDtoCountryFlagID(uCountry);
					string CountryFlagName = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", Country);
					string CountryName = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", Country);

					BitDrawTexture Image_CountryFlag = Instance.GetControlByType<BitDrawTexture>("5289_PIC_CityFlag");
					Image_CountryFlag.Image = ImgFactory.LoadImage("Img/" + CountryFlagName);

					BitLabel Label_CountryName = Instance.GetControlByType<BitLabel>("5289_LBL_CityFlag");
					Label_CountryName.Text = CountryName;

					// 지휘관.
					long cmdId = CSPlayer.Instance.GetLeaderCommander();
					if (cmdId > 0) {
						BitDrawTexture Image_Cmd = Instance.GetControlByType<BitDrawTexture>("5289_PIC_Cmd");
						string sPath = CSVDataParser.Instance.GetCSVData("Commander", "CMD_PORTRAIT_FR", cmdId);
						Image_Cmd.Image = ImgFactory.LoadImage("Img/" + sPath);
					}

					// 공지사항.
					string NoticeStr = ownerPlayerInfo.NoticeStr;

					BitLabel Label_Notic = Instance.GetControlByType<BitLabel>("5289_LBL_MyCastleNoticComent");
					Label_Notic.Text = NoticeStr;

					// 보호막 시간
					long ProtectEndTime = ownerPlayerInfo.GetPlayerData(ownerAID, 21072L);
					System.DateTime endTime = CSUtils.GetConvertedDateTimeFromLong(ProtectEndTime);

					if ((endTime - CSPlayer.Instance.GetCurSyncTime()).CompareTo(System.TimeSpan.Zero) > 0) {
						BitLabel protectTimeLabel = Instance.GetControlByType<BitLabel>("5289_LBL_ProtectedTime");
						if (protectTimeLabel == null) {
							return;
						}
						SGBitLabelTimer timer = protectTimeLabel.GetComponent<SGBitLabelTimer>();
						timer.StartUpdateTime();

					}
					else {
						Instance.SetHidableControl<BitGroup>("5289_GRP_Protected",false);
					}
				}
			}
		}
		private long GetProIDtoCountryFlagID(long ProID)
		{
			long CountryFlagID = 4L;
			CountryFlagID = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_GROUP", ProID);
			if (CountryFlagID <= 0 || CountryFlagID > 3L) {
				CountryFlagID = 4L;
			}
			return CountryFlagID;
		}
		public long GetCountryIDtoCountryFlagID(long countryID)
		{
			if (countryID <= 0 || countryID > 3L) {
				countryID = 4L;
			}
			return countryID;

		}
		public Color GetCountryIDByColor(long countryID)
		{
			if(countryID == (long)GlobalVar.CONST_COUNTRY_YUI)
			{
				return CSColors.Yui_CountryColor;
			}
			if(countryID == (long)GlobalVar.CONST_COUNTRY_CHOC)
			{
				return CSColors.Choc_CountryColor;
			}
			if(countryID == (long)GlobalVar.CONST_COUNTRY_O)
			{
				return CSColors.O_CountryColor;
			}

			return CSColors.Share_CountryColor;
		}

		public string GetCountryNameFromCmdID(long CmdID)
		{
			string flagNameString = string.Empty;
			long CmdCountry = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_NATION", CmdID);
			long Country = GetCountryIDtoCountryFlagID(CmdCountry);
			flagNameString = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", Country);

			return flagNameString;
		}
		public string GetCountryFlagPathFromCmdID(long CmdID)
		{
			string flagPathString = null;
			long CmdCountry = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_NATION", CmdID);
			long Country = GetCountryIDtoCountryFlagID(CmdCountry);
			flagPathString = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", Country);

			return flagPathString;
		}

		public string GetCountryNameFromOriginCmdID(long OriginCmdID)
		{
			string flagNameString = string.Empty;
			long CmdCountry = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_NATION", OriginCmdID);
			long Country = GetCountryIDtoCountryFlagID(CmdCountry);
			flagNameString = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", Country);

			return flagNameString;
		}
		public string GetCountryFlagPathFromOriginCmdID(long OriginCmdID)
		{
			string flagPathString = null;
			long CmdCountry = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_NATION", OriginCmdID);
			long Country = GetCountryIDtoCountryFlagID(CmdCountry);
			flagPathString = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", Country);

			return flagPathString;
		}

		public string GetCountryNameFromAID(long AID)
		{
			string flagNameString = string.Empty;
			PlayerInfoManager PInfo = CSPlayer.Instance.GetPlayerInfo(AID);
			if (PInfo != null) {
				long CmdCountry = PInfo.GetPlayerData(0, PDVAR.AVAIL_NATION);
				long Country = GetCountryIDtoCountryFlagID(CmdCountry);
				flagNameString = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", Country);
			}
			return flagNameString;
		}
		public string GetCountryFlagPathFromAID(long AID)
		{
			string flagPathString = null;
			PlayerInfoManager PInfo = CSPlayer.Instance.GetPlayerInfo(AID);
			if (PInfo != null) {
				long CmdCountry = PInfo.GetPlayerData(0, PDVAR.AVAIL_NATION);
				long Country = GetCountryIDtoCountryFlagID(CmdCountry);
				flagPathString = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", Country);
			}
			return flagPathString;
		}
	}
}

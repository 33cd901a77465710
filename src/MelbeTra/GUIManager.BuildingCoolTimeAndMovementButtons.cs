/*
 * Handles button clicks and window refreshes for a building-centred game UI. It covers building
 * upgrade requests, gold-priced cool-time resets, stepping and travelling on the local map,
 * occupying or abandoning map resources, routing building-menu buttons to windows, the collect and
 * public-office windows, vassal-hall actions, and commander training requests. Most handlers read
 * identifiers from the clicked window's Param or the control's VarkeyValue, check player data or
 * CSV tables, and then call CSGameConnector. Server requests built from separate values send each
 * value with SendVarOne before the SendCommandOne that carries the command. Shared state includes
 * IsRequestUpgradeBLD, _isEnableRightHUD, GuiUtil.LastSelectedCoolTimeCommand and the last map
 * request held by CSCurLocalMapInfo.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System;
using UnityEngine;


namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Every branch sends the same upgrade request: the building id under 17 and the level
        /// count under 18, then the command. While training quest 7 or store quest 11 is in
        /// progress, the matching building overrides the caller's addLevel.
        /// </summary>
        public void RequestUpgradeBLDSub(long BuildingID, long addLevel)
        {
            // This account id is the owner for every value and command sent below.
            long guid = CSPlayer.Instance.GetAID();
            // Each request sets this flag and this method never clears it, so later calls return
            // here and send nothing until other code resets it.
            if (IsRequestUpgradeBLD == true)
            {
                return;
            }

            if (BuildingID == GlobalVar.TrainingBuildingID)
            {
                // With this quest in progress, the training building always asks for 3 levels,
                // whatever addLevel the caller passed.
                long landPoionQuestID = 7;
                if (CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng(landPoionQuestID))
                {
                    addLevel = 3;
                    // Both values go out before the command, so the command can refer to them.
                    CSGameConnector.Instance.SendVarOne(17, BuildingID, LanvoTra.VarOwnerType.DataVarValueList, guid);
                    CSGameConnector.Instance.SendVarOne(18, addLevel, LanvoTra.VarOwnerType.DataVarValueList, guid);
                    CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.PCCOMMAND_CS_REQ_UPGRADE_BLD, VarOwnerType.CommandOwnerType, guid);
                    IsRequestUpgradeBLD = true;
                    return;
                }
            }
            else if (BuildingID == GlobalVar.StoreBuildingID)
            {
                long storeTutorialID = 11;
                // With this quest in progress, the store is raised to level 9 in one request
                // instead of by addLevel.
                if (CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng(storeTutorialID))
                {
                    long storLV = CSPlayer.Instance.GetBuildingLV(GlobalVar.StoreBuildingID);
                    // For example, store level 4 gives 9 - 4 = 5 levels. At level 9 or above the
                    // result is 0 or negative and is sent unchanged.
                    addLevel = 9 - storLV;
                    CSGameConnector.Instance.SendVarOne(17, BuildingID, LanvoTra.VarOwnerType.DataVarValueList, guid);
                    CSGameConnector.Instance.SendVarOne(18, addLevel, LanvoTra.VarOwnerType.DataVarValueList, guid);
                    CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.PCCOMMAND_CS_REQ_UPGRADE_BLD, VarOwnerType.CommandOwnerType, guid);
                    IsRequestUpgradeBLD = true;
                    return;
                }
            }
            // This is the default path, and also the path when either building has no matching
            // quest in progress. addLevel is sent as the caller gave it.
            CSGameConnector.Instance.SendVarOne(17, BuildingID, LanvoTra.VarOwnerType.DataVarValueList, guid);
            CSGameConnector.Instance.SendVarOne(18, addLevel, LanvoTra.VarOwnerType.DataVarValueList, guid);
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.PCCOMMAND_CS_REQ_UPGRADE_BLD, VarOwnerType.CommandOwnerType, guid);
            IsRequestUpgradeBLD = true;
        }

        /// <summary>
        /// The window's Param holds the building id, and this button always asks for exactly one
        /// level.
        /// </summary>
        private void ButtonClicked_5129_BTN_Promotion(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }
            long built_id;
            window.Param.GetValue(out built_id);
            RequestUpgradeBLDSub(built_id, 1);
            DeHighLightControl(source);
        }

        private void ButtonClicked_5129_BTN_PromotionMax(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }

            long built_id;
            window.Param.GetValue(out built_id);

            // The computed level count can still be replaced inside RequestUpgradeBLDSub for the
            // two quest-driven buildings.
            long addLevel = GetUpgradeBldOnceMaxLevel(built_id, true);
            RequestUpgradeBLDSub(built_id, addLevel);
            DeHighLightControl(source);
        }

        /// <summary>
        /// Clears the scene's arrow buttons before closing the window that holds this button.
        /// </summary>
        private void ButtonClicked_5129_BTN_BuildingEnd(BitControl source)
        {
            CSSceneController.Instance.ClearArrowBtns();
            DeleteGUIObject(source.ParentWindow);
        }

        /// <summary>
        /// Each cool-time button maps to a fixed user command id: 41 here, 42 for 5125 and 121 for
        /// training. Make5130_WIN_GoldUse uses that id both to find the nation's command and to
        /// pick the CSV cost row.
        /// </summary>
        private void ButtonClicked_5124_BTN_INIT_CoolTime(BitControl source)
        {
            Make5130_WIN_GoldUse(41);
        }

        private void ButtonClicked_5125_BTN_INIT_CoolTime(BitControl source)
        {
            Make5130_WIN_GoldUse(42);
        }

        private void ButtonClicked_5554_BTN_TrainingCoolTime(BitControl source)
        {
            Make5130_WIN_GoldUse(121);
        }

#region 5120_WIN_CoolGoToWar
        /// <summary>
        /// Opens the collect window, refreshes the quest list, removes the highlight with argument
        /// 4 and then opens sub menu 100.
        /// </summary>
        private void ButtonClicked_5120_BTN_CoolLevy(BitControl source)
		{
			Open_5561_WIN_Collect();
            CSQuestUpdate.Instance.UpdateQuestList();
            DeHighLightControl(source, 4);
			OpenSubMenu(100);
		}

		private void ButtonClicked_5123_BTN_CoolTraining(BitControl source)
		{
			Add_5554_WIN_Troops("5554_TAB_Training");
			OpenSubMenu(100);
		}

		private void ButtonClicked_5149_BTN_Item(BitControl source)
		{
			// All four 5149 buttons turn the strengthen toggle off before opening their own
			// window.
			Set_5121_TGL_CoolStrengthen(false);
			Add_5366_WIN_StrengthenGear();
		}
		
		private void ButtonClicked_5149_BTN_Gem(BitControl source)
		{
			Set_5121_TGL_CoolStrengthen(false);
			Open_5362_WIN_StrengthenGem();
		}

		private void ButtonClicked_5149_BTN_Cmd(BitControl source)
		{
			Set_5121_TGL_CoolStrengthen(false);
			Open_5361_WIN_StrengthenCmd();
		}

		private void ButtonClicked_5149_BTN_Book(BitControl source)
		{
			Set_5121_TGL_CoolStrengthen(false);
			Open_5402_WIN_SkillBookCmd();
		}

        private void ButtonClicked_5122_BTN_CoolGoToWar(BitControl source)
        {
            // Player data 21053 holds the go-to-war count. A count of 50 or more stops here with
            // the end-of-refill message.
            long GoToWarCount = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21053);
            if (GoToWarCount >= 50)
            {
                MsgSystem.Instance.OnMsg("NSYS_MILITARY_ENDREFILL");
                return;
            }

            long leftT, leftG;
            // GetReqGetOrder fills leftT and leftG, which the refill message shows together with
            // the current count.
            GlobalVar.Instance.GetReqGetOrder(out leftT, out leftG);

            MsgSystem.Instance.OnMsg("NSYS_REFILL_MILITARY", leftT, leftG, GoToWarCount);
            OpenSubMenu(100);
        }
#endregion

#region 5130_WIN_GoldUse
		//5112,5124,5125
		private void Make5130_WIN_GoldUse(long userCommandID)
		{
			// Shows a gold-cost prompt for resetting a cool time. It returns silently when there
			// is no nation, no user command for the id, or no positive cost rate in the TimeLine
			// table.
			Nation myNation = CSPlayer.Instance.GetPlayerInfo().GetMyNation();
			if (myNation == null)
			{
				return;
			}
			
			UserCommand UserCMD = myNation.GetUserCommand(userCommandID);
			if (UserCMD != null)
			{
                long LeftTimes = (long)UserCMD.GetLeftTimeSec();
                long csvGoldCost = CSVDataParser.Instance.GetCSVIntData("TimeLine", "TIME_COST_PER1GOLD", (long)userCommandID);

                // A zero or negative rate from the TimeLine table ends here, which also keeps the
                // division below from dividing by zero.
                if (csvGoldCost <= 0)
                {
                    return;
                }

                if (CSUtils.IsDebug())
                {
                    Debug.Log("LeftTime, cost " + LeftTimes + " " + csvGoldCost);
                }

				// Integer division plus one: 125 seconds left at 60 seconds per gold gives 2 + 1 =
				// 3 gold, and 0 seconds left still costs 1 gold.
				long goldCost = (LeftTimes / csvGoldCost) + 1;
                // The command id is stored before the prompt is raised. This method never reads it
                // back.
                GuiUtil.LastSelectedCoolTimeCommand = userCommandID;
				MsgSystem.Instance.OnMsg("NSYS_INIT_COOLTIME_USINGGOLD",  goldCost);
			}   
        }
#endregion

        /// <summary>
        /// Closes the area, resource, battle and scenario panels by their GUI paths. Every
        /// map-movement handler calls this first, so a step never starts with one of these panels
        /// still open.
        /// </summary>
        public void DeleteResourceSubInfoWindow()
        {
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5290_WIN_AreaAlly"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/NaturalResources/5220_WIN_NaturalResources"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5283_WIN_AutoBattle"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5282_WIN_AutoBattleScenario"));

            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5289_WIN_AreaMyCastel"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5281_WIN_WorldCity"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5570_WIN_ScenarioBG"));
        }

        /// <summary>
        /// The 5295 and 5294 arrow buttons behave the same: clear the sub-info panels, then step
        /// the local map left or right.
        /// </summary>
        private void ButtonClicked_5295_BTN_LeftArrow(BitControl source)
        {
            DeleteResourceSubInfoWindow();
            CSCurLocalMapInfo.Instance.ResourceMovementLeftButtonClicked();
        }

        private void ButtonClicked_5295_BTN_Arrow(BitControl source)
        {
            DeleteResourceSubInfoWindow();
            CSCurLocalMapInfo.Instance.ResourceMovementRightButtonClicked();
        }

        private void ButtonClicked_5281_BTN_Admission(BitControl source)
        {
            // The window's Param holds the province id to enter.
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }

            long proID;
            window.Param.GetValue(out proID);
            // Local info is requested only when the switch to city view succeeds. The window is
            // deleted whatever the outcome.
            if (CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_City) == true)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("Request enter " + proID);
                }
                CSBackGroundViewController.Instance.RequestLocalInfo(proID, 1, 0);
            }
            DeleteGUIObject(window);
        }

        private void ButtonClicked_5294_BTN_LeftArrow(BitControl source)
        {
            DeleteResourceSubInfoWindow();
            CSCurLocalMapInfo.Instance.ResourceMovementLeftButtonClicked();
        }

        private void ButtonClicked_5294_BTN_Arrow(BitControl source)
        {
            DeleteResourceSubInfoWindow();
            CSCurLocalMapInfo.Instance.ResourceMovementRightButtonClicked();
        }

        private void ButtonClicked_5294_BTN_Area(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window != null)
            {
                // The typed area number is parsed with CSVStream.GetInt and passed on as the floor
                // to move to. If the window is missing, nothing happens.
                BitTextField bitTxtAreaNumber = window.GetControlByType<BitTextField>("5294_TXF_AreaNumber");
                long floorValue = CSVStream.GetInt(bitTxtAreaNumber.Text);

                DeleteResourceSubInfoWindow();
                CSCurLocalMapInfo.Instance.ResourceMovementAreaButtonClicked(floorValue);
            }
        }

        //3군선택 Select legion
        private void ButtonClicked_5292_BTN_Corps(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }

            GuiUtil.ResetScenarioBoss();        //초기화 .. initialization..
            long scenarioID, corpsID;
            // This window's Param holds the scenario id first and the corps id second.
            window.Param.GetValue(out scenarioID, out corpsID);

            ReqeustGoToWarOnScenario(scenarioID, corpsID);
            DeHighLightControl(source);
        }

        private void ButtonClicked_5293_BTN_Left(BitControl source)
        {
            // Left passes true and Right passes false to the same scenario switch.
            CSLocalMapViewController.Instance.ScenarioChangeBtnClicked(true);
            DeHighLightControl(source);
        }

        private void ButtonClicked_5293_BTN_Right(BitControl source)
        {
            CSLocalMapViewController.Instance.ScenarioChangeBtnClicked(false);
            DeHighLightControl(source);
        }

        private void ButtonClicked_5293_BTN_Up(BitControl source)
        {
            // The scenario to request comes from the clicked control's VarkeyValue, not from its
            // window.
            CSGameConnector.Instance.RequestChangePlayScenario(source.VarkeyValue);
            DeHighLightControl(source);
        }

        public void ButtonClicked_5281_BTN_CityMigration(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }
            
            long proID;
            // The province id is read before the window is deleted, then the city move is
            // requested.
            window.Param.GetValue(out proID);            
            DeleteGUIObject(window);
            CSGameConnector.Instance.RequestMoveCity(proID);
            DeHighLightControl(source);
        }

        public void ButtonClicked_5289_BTN_MyCastleNotice(BitControl source)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5296_WIN_AreaMyCastelGreeting");
            // The greeting window is added only when it is not already open, so repeated clicks do
            // not stack copies.
            bool opened = IsOpened(path);
            if (!opened)
            {
                AddGUIObject(path, 0, 0);
            }
        }

        public void ButtonClicked_5296_BTN_Confirm(BitControl source)
        {
            BitWindow window = source.ParentWindow;
            BitTextField txbGreetingInput = window.GetControlByType<BitTextField>("5296_TXF_GreetingInput");
            // The typed greeting goes through the ban-word filter, and only the filtered text is
            // sent.
            string message = CSBanString.Instance.GetFiltedContainingBanChatField(txbGreetingInput.Text);
            CSGameConnector.Instance.RequestChangeNotice(message);
            DeleteGUIObject(window);
        }

        public void ButtonClicked_5220_BTN_FarmOccupation(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }

            DeHighLightControl(source);

            // Resource type and floor come from the last map request stored on CSCurLocalMapInfo,
            // not from this window.
            WorldAssetType type = (WorldAssetType)(int)CSCurLocalMapInfo.Instance.LastReqResourceType;
           
            long idx = CSCurLocalMapInfo.Instance.LastReqFloor;
            
            // For farm, iron and silver, the matching player data value is compared with zero.
            // When the comparison holds, the max-ownership message for that type is shown and
            // nothing is requested.
            if (type == WorldAssetType.WAT_RESOURCE_FARM)
            {
                long farmCount = (int)CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (int)SimpleMMO.Client.SGDef.PCStaticInfoType.PC_STATIC_INT_FARM_OWN_MAX_COUNT);
                if (farmCount >= 0)
                {
                    MsgSystem.Instance.OnMsg("NSYS_MAX_GETFARM", 1);
                    return;
                }
            }
            else if (type == WorldAssetType.WAT_RESOURCE_IRON)
            {
                long ironCount = (long)CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (int)SimpleMMO.Client.SGDef.PCStaticInfoType.PC_STATIC_INT_IRON_OWN_MAX_COUNT);
                if (ironCount >= 0)
                {
                    MsgSystem.Instance.OnMsg("NSYS_MAX_GETIRON", 1);
                    return;
                }
            }
            else if (type == WorldAssetType.WAT_RESOURCE_SILVER)
            {
                long silverCount = (long)CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (int)SimpleMMO.Client.SGDef.PCStaticInfoType.PC_STATIC_INT_SILVER_OWN_MAX_COUNT);
                if (silverCount >= 0)
                {
                    MsgSystem.Instance.OnMsg("NSYS_MAX_GETSMINE", 1);
                    return;
                }

            }
            else
			{
				// Any other resource type ends the handler here without a request.
				return;				
			}

			long guid;
			long proId;
			// In this window the Param order is resource guid first and province id second. The
			// abandon handler reads them in the opposite order.
			window.Param.GetValue(out guid, out proId);

			PriResource resource = CSCurLocalMapInfo.Instance.GetLocalResources(guid);



			// Only a known local resource with a positive province id and a set end time can take
			// the expired path below.
			if (type != WorldAssetType.WAT_RESOURCE_CASTLE && resource != null)
			{
				long endtime = 0;
				resource.GetData((int)SimpleMMO.Client.SGDef.PCStaticInfoType.PC_STATIC_DATE_ENDTIME, out endtime);
				if (proId > 0 && endtime > 0) 
				{                
					// When the end time has passed, the handler refreshes the resource instead of
					// occupying it. It closes the window and returns whether or not the attack
					// check passes.
					if (CSPlayer.Instance.GetLeftTime(endtime) <= TimeSpan.Zero)
					{
						if(CSPlayer.Instance.IsAttackState(GlobalVar.CONST_LACKTROOPS_USERRESOURCE, (int)type, idx, guid))
						{
							CSGameConnector.Instance.RequestRefreshResource(CSCurLocalMapInfo.Instance.LastRequestProID, (int)type, idx, guid);
							// After a delay of 1, ReRequestOccupation is reserved with the type,
							// floor, guid and last province id under named keys. Each value is
							// cast to long.
							SGTimer.ReserveFunctions(1, "ReRequestOccupation", CSPlayer.Hash(new object[]
							{
								"ResourceType", (long)(int)type,
								"Floor", (long)idx,
								"SubIndex", (long)guid,
								"LastRequestProID",CSCurLocalMapInfo.Instance.LastRequestProID
							}));
						}
						DeleteGUIObject(window);
						return;
					}
				}
			}


			// This is the normal path. Occupation is requested only when the attack-state check
			// with the resource troop constant passes, and the window stays open.
			if(CSPlayer.Instance.IsAttackState(GlobalVar.CONST_LACKTROOPS_RESOURCE, (int)type, idx, guid))
			{
                CSGameConnector.Instance.RequestOccupation((int)type, idx, guid, CSCurLocalMapInfo.Instance.LastRequestProID);
			}
        }

        public void ButtonClicked_5220_BTN_FarmAbandon(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }

            long idx = CSCurLocalMapInfo.Instance.LastReqFloor;
            WorldAssetType type = (WorldAssetType)(int)CSCurLocalMapInfo.Instance.LastReqResourceType;
            long proID;
            long guid;
            // Param order here is province id first, then guid. The guid is used only by the debug
            // log below.
            window.Param.GetValue(out proID, out guid);


            if (guid == CSPlayer.Instance.GetAID() &&
                CSUtils.IsDebug() == true)
            {
                Debug.Log("내꺼도 아닌데 포기 한다고 했음.");
            }

            // The give-up request combines type and floor from the last map request with this
            // window's province id. The window closes after sending.
            CSGameConnector.Instance.RequestGiveUpResource((int)type, idx, proID);
            DeleteGUIObject(window);
        }

        #region 5129_WIN_CoolTime
        /// <summary>
        /// Routes building-menu buttons by their StrPar1 key to the matching window. A source that
        /// is not a BitButton skips the routing, and the parent window is deleted in every case,
        /// including unknown keys.
        /// </summary>
        public void ButtonClicked_5129_BTN_Unsettled(BitControl source)
        {
            BitButton btn = source as BitButton;
            if (btn != null)
            {
                if (btn.StrPar1 =="CASTLE_TEX")
                {
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("징수 요청");
                    }

                    Open_5561_WIN_Collect();
                }
                else if (btn.StrPar1 == "CASTLE_PROMOTION")
                {
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("진급 요청");
                    }
                    Open_5562_WIN_PublicOffice();
                }
                else if (btn.StrPar1 == "CASTLE_HALIDOM")
                {
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("성물 요청");
                    }
                    Open5421_WIN_Halidom();
                }
                else if (btn.StrPar1 == "CASTLE_MOSSPECIAL")
                {
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("훈련 도감 창");
                    }

                    Open_5802_WIN_AgitResolution();
                }
                else if (btn.StrPar1 == "CASTLE_FORMATION_STREN")
                {
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("진법 강화창");
                    }
                    Open_6010_WIN_FormSpecial();
                }


                else if (btn.StrPar1 == "TAVERN_RECRUIT")
                {
                    // Only the recruit entry removes a highlight, using argument 28, before
                    // opening the pub tab.
                    DeHighLightControl(source, 28);
                    Open5555_WIN_Pub("5555_TAB_Pub");
                }
                else if (btn.StrPar1 == "TAVERN_SHADOW") 
                {
                    Open5555_WIN_Pub("5555_TAB_OutOfOffice");
                }
                else if (btn.StrPar1 == "SHOP_BUY")
                {
                    Add_5367_WIN_Store("5367_TAB_Silver");
                }
                else if (btn.StrPar1 == "SHOP_SELL") 
                {
                    Open_5202_WIN_Gear();
                }

                else if (btn.StrPar1 == "SHOP_UP")
                {
                    Add_5366_WIN_StrengthenGear();
                }
                else if (btn.StrPar1 == "GEM_UP")
                {
                    Open_5362_WIN_StrengthenGem();
                }

                else if (btn.StrPar1 == "GET_COMMANER_INFO") 
                {
                    Add_5554_WIN_Troops("5554_TAB_General");
                }
                else if (btn.StrPar1 == "GET_FORMATION") 
                {
                    // Special quest 13024 is checked before the disposition tab opens.
                    CSPlayer.Instance.CheckSpecialQuestComplete(13024);
                    Add_5554_WIN_Troops("5554_TAB_Disposition");
                }
                else if (btn.StrPar1 == "GET_MIX_COMMANDER")
                {
                    Add_5554_WIN_Troops("5554_TAB_Mix");
                }
                else if (btn.StrPar1 == "GET_TRAINING") 
                {
                    Add_5554_WIN_Troops("5554_TAB_Training");
                }

                else if (btn.StrPar1 == "GET_MASTERY")
                {
                    Open_5361_WIN_StrengthenCmd();
                }

                else if (btn.StrPar1 == "CALL_UP") 
                {
                    Open_5390_WIN_Barracks();
                }
                else if (btn.StrPar1 == "SELF_CALLUP") 
                {
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("의병창 오픈 요청");
                    }
                    // The window must be added first, because Update_5391_WIN_RaiseArmy finds it
                    // by path and does nothing when it is absent.
                    Add_5391_WIN_RaiseArmy();
                    Update_5391_WIN_RaiseArmy();
                }
                else if (btn.StrPar1 == "VASSAL_TEX") 
                {
                    Add_5420_WIN_VassalHall();
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("신하창 오픈 요청");
                    }
                }
                else
                {
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("빌딩 메뉴 클릭 " + btn.StrPar1);
                    }
                }
            }

            DeleteGUIObject(source.ParentWindow);
        }
        #endregion 

        /// <summary>
        /// Setting a new value refreshes the war HUD, the 5142 box effect and the guide HUD.
        /// Setting the same value again does nothing.
        /// </summary>
        public bool IsEnableRightHUD
        {
            get
            {
                return _isEnableRightHUD;
            }
            set
            {
                if (_isEnableRightHUD != value)
                {
                    _isEnableRightHUD = value;
                    UpdateGwarHUDUI();
                    SetEffect_5142_BOX_Cwar();
                    UpdateGuideHUDUI();
                }
            }
        }

#region 5391_WIN_RaiseArmy
        private void Add_5391_WIN_RaiseArmy()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/BarracksUI/5391_WIN_RaiseArmy");
            AddGUIObject(path, 0, 0);
        }

        /// <summary>
        /// Fills the raise-army labels when that window is open. The remaining count from data
        /// 21033 is shown over CONST_SELF_CALLUP_MAX, so 3 remaining against a limit of 10 reads
        /// "3/10".
        /// </summary>
        private void Update_5391_WIN_RaiseArmy()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/BarracksUI/5391_WIN_RaiseArmy");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                long remainCount = 0;
                CSPlayer.Instance.GetPlayerInfo().GetPlayerNormalData(21033, out remainCount);
                BitLabel lblRemain = window.GetControlByType<BitLabel>("5391_LBL_RaiseArmyRemainNumber");
                lblRemain.Text = remainCount.ToString() + "/" + GlobalVar.CONST_SELF_CALLUP_MAX.ToString();

                long maxCallUp = CSPlayer.Instance.GetMaxSelfCallUpCount();
                BitLabel lblPossible = window.GetControlByType<BitLabel>("5391_LBL_RecruitmentPossibilityNumber");
                lblPossible.Text = maxCallUp.ToString();
            }
        }
#endregion

#region 5562_WIN_PublicOffice
        /// <summary>
        /// Enables or disables the two property add buttons, but only on mobile; elsewhere the
        /// buttons are left as they are. Each button needs a selected row with key above zero,
        /// remaining points from data 21073 above zero, and a permitted step from the selected
        /// state to the next one.
        /// </summary>
        public void Check_5562_BTN_AddCityProperty(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            if (GlobalConfig.Instance.IsMobile() == true)
            {
                long remainPoint = CSPlayer.Instance.GetPlayerData(0, 21073);
                long goodState = window.GetSelectedKeyValueInTable("5562_TXT_CityProperty");
                if (goodState > 0)
                {
                    if (remainPoint > 0 && IsUpgradableStipendState(goodState, goodState + 1))
                    {
                        window.SetEnableControl<BitButton>("5562_BTN_AddCityProperty", true);
                    }
                    else
                    {
                        window.SetEnableControl<BitButton>("5562_BTN_AddCityProperty", false);
                    }
                }
                else
                {
                    window.SetEnableControl<BitButton>("5562_BTN_AddCityProperty", false);
                }


                // The battle table repeats the city table's rule and reuses the same remaining
                // points.
                goodState = window.GetSelectedKeyValueInTable("5562_TXT_BattleProperty");
                if (goodState > 0)
                {
                    if (remainPoint > 0 && IsUpgradableStipendState(goodState, goodState + 1))
                    {
                        window.SetEnableControl<BitButton>("5562_BTN_AddBattleProperty", true);
                    }
                    else
                    {
                        window.SetEnableControl<BitButton>("5562_BTN_AddBattleProperty", false);
                    }
                }
                else
                {
                    window.SetEnableControl<BitButton>("5562_BTN_AddBattleProperty", false);
                }
			}
        }
		/// <summary>
		/// Enables promotion only when the next office exists and every requirement for it is met.
		/// The current office comes from data 21043, and the next office is that value plus one.
		/// </summary>
		public void Check_5562_BTN_Promotion()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5562_WIN_PublicOffice");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                return;
            }

            long nowPublicOffice = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21043);

            long reqCastelLV = CSVDataParser.Instance.GetCSVIntData("Stipend", "STIPEND_REQ_CASTLELV", nowPublicOffice + 1);
            // A positive required castle level for the next office means that office is defined.
            // Zero or less leaves the button disabled.
            bool OnOff = reqCastelLV > 0;

            if (OnOff == true)
            {
                long unitOfPower = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21022);
                long reputation = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21035);

                long reqUnitOfPower = CSVDataParser.Instance.GetCSVIntData("Stipend", "STIPEND_REQ_FAME", nowPublicOffice + 1);
                long reqReputation = CSVDataParser.Instance.GetCSVIntData("Stipend", "STIPEND_REQ_JUSTICE", nowPublicOffice + 1);
                long mainLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);

                // For example, if the next office needs castle level 10 and the main building is
                // level 8, the button is disabled. Fame and justice are compared only once the
                // level passes.
                if (mainLv < reqCastelLV)
                {
                    OnOff = false;
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("승진 불가 주성레벨 부족. 현재 주성 레벨 :  " + mainLv + " 요구주성레벨: " + reqCastelLV);
                    }
                }
                else if (unitOfPower < reqUnitOfPower || reputation < reqReputation)
                {
                    OnOff = false;
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("승진 불가 명성 부족." + unitOfPower + " reqFame " + reqUnitOfPower + " FIN_PC_PUBLIC_OFFICE" + nowPublicOffice);
                    }
                }
            }
            window.SetEnableControl<BitButton>("5562_BTN_Promotion", OnOff);

            // The current and next office groups are refreshed whether or not promotion is
            // allowed.
            UpdateContentsGroup(window, "5562_GRP_NowPublicOffice", 21043, nowPublicOffice);
            UpdateContentsGroup(window, "5562_GRP_NextPublicOffice", 21043, nowPublicOffice + 1);
        }
#endregion

#region 5561_WIN_Collect
        public void ButtonClicked_5561_BTN_End(BitControl source)
        {
            DeleteGUIObject(source.ParentWindow);
            CSSceneController.Instance.ClearArrowBtns();
        }

        public void ButtonClicked_5561_BTN_Levy(BitControl source)
        {
            long guid = CSPlayer.Instance.GetAID();
            long phase = CSSceneController.Instance.GetPhaseNumber();
            // The assess command is sent before anything else. The collect window closes only
            // while the scene phase is 1.
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.PCCOMMAND_CS_REQ_STIPEND_ASSESS, VarOwnerType.CommandOwnerType, guid);
            if (phase == 1)
            {
                Close_5561_WIN_Collect();
            }

            if(CSUtils.IsDebug())
            {
                Debug.Log("징수 버튼 클릭 되었음. ");
            }

            // Special quest 13008 is checked and the coin effect is shown on every click.
            CSPlayer.Instance.CheckSpecialQuestComplete(13008);
            CSBackGroundViewController.Instance.ShowCoinEffect();
        }

        public void ButtonClicked_5561_BTN_CoercionLevy(BitControl source)
        {
            // IsClickGoldUseBtn decides from the button name whether the click stops here before
            // any command is sent.
            if (GuiUtil.IsClickGoldUseBtn(source.name))
            { return; }

            long guid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.PCCOMMAND_CS_REQ_FORCE_STIPEND_ASSESS, VarOwnerType.CommandOwnerType, guid);

            CSSceneController.Instance.ClearArrowBtns();

            long lordBribeCount = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21031);
            // Bribe count 2 gives min(3, 5) = 3, and count 7 is capped at 5. The coin effect plays
            // only when the player's money reaches that amount.
            long maxMoney = Mathf.Min((int)lordBribeCount + 1, 5);

            if (CSPlayer.Instance.GetMyMoney() >= maxMoney)
            {
                CSBackGroundViewController.Instance.ShowCoinEffect();
            }               
        }

        public void ButtonClicked_5561_BTN_StipendReceipt(BitControl source)
        {
            long guid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.PCCOMMAND_CS_REQ_STIPEND_ASSESS_RETURN, VarOwnerType.CommandOwnerType, guid);            
            // The receipt button is refreshed right after the command is sent, before any server
            // reply arrives.
            Update_5561_BTN_StipendReceipt(GetWindow(source));
            CSBackGroundViewController.Instance.ShowCoinEffect();
        }

        public void ButtonClicked_5561_BTN_VassalTax(BitControl source)
        {
            long guid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.PCCOMMAND_CS_REQ_COURTIER_STIPEND_ASSESS, VarOwnerType.CommandOwnerType, guid);
            CSBackGroundViewController.Instance.ShowCoinEffect();
        }
#endregion

#region 5562_WIN_PublicOffice
        public void ButtonClicked_5562_BTN_End(BitControl source)
        {
            DeleteGUIObject(source.ParentWindow);
            CSSceneController.Instance.ClearArrowBtns();
        }

        public void ButtonClicked_5562_BTN_Promotion(BitControl source)
        {
            long guid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.PCCOMMAND_CS_REQ_STIPEND_UPGRADE, VarOwnerType.CommandOwnerType, guid);
        }
#endregion

#region 5420_WIN_VassalHall
        public void ButtonClicked_5420_BTN_LordBribeReceipt(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }

            // The window closes first, then a reply with false goes to this player's master, found
            // through MasterAID.
            DeleteGUIObject(window);
            long guid = CSPlayer.Instance.GetAID();
            long mguid = CSPlayer.Instance.GetPlayerInfo(guid).MasterAID;
			ReplyLatter(mguid, false);
        }

        public void ButtonClicked_5420_BTN_LordReverseAttack(BitControl source)
        {
            long guid = CSPlayer.Instance.GetAID();
            long mguid = CSPlayer.Instance.GetPlayerInfo(guid).MasterAID;
            // A missing master record skips the attack.
            PlayerInfoManager pInfo = CSPlayer.Instance.GetPlayerInfo(mguid);

            if (pInfo != null)
            {
                long mainProID;
                // The master's data 21008 supplies the main province id, and 21013 and 21014
                // supply the x and y sent with the request.
                pInfo.GetPlayerNormalData(21008, out mainProID);
                long x;
                long y;
                pInfo.GetPlayerNormalData(21013, out x);
                pInfo.GetPlayerNormalData(21014, out y);
                if (CSPlayer.Instance.IsAttackState(GlobalVar.CONST_LACKTROOPS_SUBJECTUSERATTACK, x, y, mainProID)) 
                {
                    CSGameConnector.Instance.RequestOccupation(1, x, y, mainProID);
                }

            }
        }

        public void ButtonClicked_5420_BTN_BribeReceipt(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }

            // The reply target is the clicked control's VarkeyValue rather than the master.
            long guid = source.VarkeyValue;
            DeleteGUIObject(window);
			ReplyLatter(guid, false);
        }

        public void ButtonClicked_5420_BTN_VassalGiveUp(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }

            long vassal = source.VarkeyValue;
            // A negative VarkeyValue sends no release, but the window is still deleted.
            if (vassal >= 0)
            {
                CSGameConnector.Instance.RequestReleaseCourtier(vassal);
            }
            DeleteGUIObject(window);
        }
#endregion

#region 5554_WIN_Troops
        public void ButtonClicked_5554_BTN_Training(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
            {
                return;
            }

            // The commander id is the key of the selected row in the general table. With no
            // selection it does not pass the CMDID check in RequestTraining.
            long CMDID = window.GetSelectedKeyValueInTable("5554_TXT_General");
            RequestTraining(CMDID);
        }

        /// <summary>
        /// Runs a chain of checks and stops at the first one that fails, most with a message. It
        /// does nothing while mixing or auto-mixing, or when CMDID is zero or negative. When every
        /// check passes, it sends the id under 17 followed by the training command.
        /// </summary>
        public void RequestTraining(long CMDID) 
        {
            if (GuiUtil.IsMixCMDState == true || GuiUtil.IsAutoMixing == true)
            {
                return;
            }

            if (CMDID > 0)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("RequestTraining " + CMDID);
                }

                Commander cmd = CSPlayer.Instance.GetCommander(CMDID);
                if (cmd == null)
                {
                    return;
                }

                // A value of 1 in the CMD_REQ_MIX_1 column for the commander's original id blocks
                // training.
                long notUsableCMD = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_MIX_1", cmd.GetOriginCMDID());
                if (notUsableCMD == 1)
                {
                    ////비활성화 인원은 추가할수 없습니다. Inactive number can not be added.
                    MsgSystem.Instance.OnMsg("NSYS_ICCMDREINFORCE_DISABLE");
                    return;
                }

                // A commander that already has a training command is rejected before the slot
                // check.
                if (GetTrainingCommand(CMDID) != null)
                {   // 훈련 중복한 장좕 X 중복 불가임. 이미 훈련 슬롯에 있음.
                    MsgSystem.Instance.OnMsg("NSYS_ALREADY_TRAININGCMD");
                    return;
                }


                // The training timeline must have a free slot, checked by its unique id.
                if (IsAvailableTimeLine(GlobalVar.Training_TimeLine_UNIQUEID) == false)
                {
                    MsgSystem.Instance.OnMsg("NSYS_FULL_TRAINING");
                    //훈련 가능 슬롯이 없습니다. There is no available training slot.
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("훈련 빈슬롯 없음 ");
                    }
                    return;
                }

                // A commander already placed in a mix slot stops silently, with only a debug log.
                if (GuiUtil.CheckSameMixCmdValue(CMDID) == true)
                {   //해당 수련 슬롯에 추가됨.
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("훈련 슬롯에 추가된 장수임");
                    }
                    return;
                }

                // Passing the level check sends the request and checks special quest 12002.
                // Failing it shows the max-castle-level message instead.
                if (CheckCMDTrainingLevel(CMDID) == true)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("PCCOMMAND_CG_REQ_TRAINING_PAR1 = " + CMDID);
                    }
                    
                    long guid = CSPlayer.Instance.GetAID();
                    CSGameConnector.Instance.SendVarOne(17, CMDID, VarOwnerType.DataVarValueList, guid);
                    CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.PCCOMMAND_CG_REQ_TRAINING, VarOwnerType.CommandOwnerType, guid);

                    CSPlayer.Instance.CheckSpecialQuestComplete(12002);
                }
                else
                {
                    MsgSystem.Instance.OnMsg("NSYS_NOEXP_MAXCASTLELV");
                }
            }
            
        }
#endregion
    }
}

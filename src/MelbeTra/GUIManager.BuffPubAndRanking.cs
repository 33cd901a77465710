/*
 * Opens, closes and fills a set of UI windows: a user list, the player buff window and the HUD
 * buff icons, the pub window with its commander and office slots, the ranking windows, and the
 * scenario map background. Each window is found by a path from UIPathInfo, and most open methods
 * toggle: when FindGUIWindow returns null they create the window or send a request, and otherwise
 * they delete it. Tables are always filled in the same order: InitDataWithoutDelete, then one
 * AddData per row keyed by an id, then ReMakeTable. The HUD buff icons share state through
 * PlayerBuffGUIList, which holds the buff ids whose windows are named by appending the id to a
 * base path, and through the InitAddPlayerBuffUI flag, which gates rebuilding.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
	public partial class GUIManager
	{
		#region __PUBLIC__

        #region __5405_WIN_ManToMan__

        /// <summary>
        /// 남자,여자 버튼을 누른다.
        /// 처음 캐럿터 생성시 보이는 남자여자 버튼을 누르면 리스트로 보여지는 UI
        /// </summary>
        public void OnClickManToMan()
        {
            // The window path is resolved once and used both to find the window and, on the close
            // branch, to know which window to delete.
            string manToManUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5405_WIN_ManToMan");
            BitWindow manToManWindow = FindGUIWindow(manToManUIPath);

            // No window is added on this branch. Only the man-to-man info list request is made, so
            // pressing the button while the window is closed does not show anything by itself.
            if (manToManWindow == null)
            {
                CSUsersInfo.Instance.RequestManToManInfoList();
            }
            else
            {
                DeleteGUIObject(manToManWindow);
            }
        }

        /// <summary>
        /// Fills the table with one row per id from CSUsersInfo. The loop index becomes the row
        /// index and the id becomes the row key, so an empty list leaves an empty table after the
        /// rebuild.
        /// </summary>
        void Update_5405_TXT_UserList(BitTextureTable table)
        {
            List<long> aidList = CSUsersInfo.Instance.GetManToManInfoList();

            // Clears the previous rows without destroying the table control. ReMakeTable at the
            // end then redraws from the rows added in between.
            table.InitDataWithoutDelete();

            for (int i = 0; i < aidList.Count; i++)
            {
                table.AddData(i, null, aidList[i]);
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Public entry that takes the whole window. A null window returns at once; otherwise the
        /// user list table is looked up by control name and passed to the private overload.
        /// </summary>
        public void Update_5405_TXT_UserList(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5405_TXT_UserList");
            Update_5405_TXT_UserList(table);
        }
        #endregion

        #region __5565_WIN_PlayerBuff__

        // 5565_WIN_PlayerBuff

        /// <summary>
        ///  플레이어 버프 창을 열거나 닫는다.
        /// </summary>
        public void Toggle5565_WIN_PlayerBuff(bool IsToggle, bool IsOpen)
        {
            // Behaviour by arguments: when the window is absent, it is created if either IsToggle
            // or IsOpen is true, and nothing happens if both are false. When the window is
            // present, IsToggle closes it, and otherwise it is closed only when IsOpen is false.
            // For example, (false, true) opens a closed window and leaves an open one alone, while
            // (true, anything) flips the state.
            string playerBuffPath = UIPathInfo.Instance.GetGUIPath("GUI/PlayerBuffUI/5565_WIN_PlayerBuff");
            BitWindow playerBuffWindow = FindGUIWindow(playerBuffPath);

            if (playerBuffWindow == null)
            {
                if (IsToggle)
                {
                    playerBuffWindow = AddGUIObject(playerBuffPath);
                    // A freshly added window is pointed at its use-buff tab through
                    // PlayerBuffViewController, so the view menu starts on that tab. The IsOpen
                    // branch below repeats the same steps.
                    BitToggle toggle = playerBuffWindow.GetControlByType<BitToggle>("5565_TAB_UseBuff");
                    PlayerBuffViewController.Instance.SelectPlayerBuffViewMenu(toggle);
                }
                else if (IsOpen)
                {
                    playerBuffWindow = AddGUIObject(playerBuffPath);
                    BitToggle toggle = playerBuffWindow.GetControlByType<BitToggle>("5565_TAB_UseBuff");
                    PlayerBuffViewController.Instance.SelectPlayerBuffViewMenu(toggle);
                }
            }
            else
            {
                if (IsToggle)
                {
                    DeleteGUIObject(playerBuffWindow);
                }
                else
                {
                    if (false == IsOpen)
                    {
                        DeleteGUIObject(playerBuffWindow);
                    }
                }
            }
        }

		/// <summary>
		/// 버프의 종류에 따른 표시될 메세지 idx값을 얻어냄
		/// </summary>
		/// <returns>The player buff type string.</returns>
		/// <param name="type">Type.</param>
		public int GetPlayerBufTypeStr(BuffType type)
		{
			// This is the default message index returned for any buff type not listed in the
			// switch. Only Country, Guild, Item and Offece get their own index.
			int title = 3900019;
			switch (type) {
			case BuffType.BuffType_Country:
				title = 3900110;
				break;
			case BuffType.BuffType_Guild:
                title = 3900432;
				break;
			case BuffType.BuffType_Item:
				title = 3900134;
				break;
			case BuffType.BuffType_Offece:
                title = 3900433;
				break;

			default:
				break;
			}
			return title;
		}

        /// <summary>
        /// Refreshes the buff list only while the buff window is open. A closed window makes this a
        /// no-op rather than creating the window.
        /// </summary>
        public void Update_5565_TXT_PlayerBuffList()
        {
            string playerBuffPath = UIPathInfo.Instance.GetGUIPath("GUI/PlayerBuffUI/5565_WIN_PlayerBuff");
            BitWindow playerBuffWindow = FindGUIWindow(playerBuffPath);

            if (playerBuffWindow == null)
            {
                return;
            }

            BitTextureTable table = playerBuffWindow.GetControlByType<BitTextureTable>("5565_TXT_PlayerBuffList");
			// Passes 0 as the provider type. The overload casts it to BuffType before asking the
			// nation for its buff list.
			Update_5565_TXT_PlayerBuffList(table, 0);
        }

		/// <summary>
		/// 5565_WIN_PlayerBuff
		/// </summary>
		/// <param name="table"></param>
		/// <param name="buffType">제공자 타입</param>
		void Update_5565_TXT_PlayerBuffList(BitTextureTable table, long buffType)
		{
            // Reads the buff ids from the nation of player info 0, filtered by the provider type
            // cast to BuffType.
            List<long> buflist = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetPlayerBufList((GUIManager.BuffType)buffType);

			// A null list leaves the table untouched: it is neither cleared nor rebuilt, so the
			// rows from any earlier fill stay on screen.
			if (buflist != null)
			{
				if(CSUtils.IsDebug())
					Debug.Log("PlayerBufList.Count = " + buflist.Count);
                
                table.InitDataWithoutDelete();

				for (int i = 0; i < buflist.Count; i++)
				{
					long id = buflist[i];
					// Ids of zero or below are skipped without a row.
					if (id > 0)
					{
                        // Only ids above CONST_MAX_COUNTRYSILVERBUFF are looked up in the PBuff
                        // CSV for their type. Ids at or below that constant are always added
                        // without a type check.
                        if ( id > GlobalVar.CONST_MAX_COUNTRYSILVERBUFF )
                        {
                            BuffType type = (BuffType)CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", id);
                            // 공성버프 함해서 증가 버프가 사라지지 않는다.
                            // 공성버프는 따로 표시하자
                            switch(type)
                            {
                                // A GWar-typed buff is dropped from this list; `continue` moves to
                                // the next id without calling AddData.
                                case BuffType.BuffType_GWar:
                                    continue;
                            }
                        }

						// The row index is the position in the source list, not a running count.
						// For a list [5, 0, 7], rows are added at indexes 0 and 2.
						table.AddData(i, null, id);
					}
				}
                table.ReMakeTable();
			}
		}

        /// <summary>
        /// Removes every HUD item-buff icon window tracked in PlayerBuffGUIList, then the GM buff
        /// window.
        /// </summary>
        public void DeleteAll_BuffUI()
        {
            DeleteAllPlayerBuffBuffUI();

            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5299_WIN_GMBuff"));
        }
        #region 동적으로 추가되는 UI들

        void DeleteAllPlayerBuffBuffUI()
        {
            string playerBuffUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5104_WIN_PBuff");

            // Each icon window's path is the base path followed by the buff id, so the id list
            // alone is enough to find and delete every icon.
            int count = PlayerBuffGUIList.Count;

            for( int i = 0 ; i < count ; ++i )
            {
                DeleteGUIObject(playerBuffUIPath + PlayerBuffGUIList[i]);
            }

            // The list is cleared only after all windows are deleted. AddPlayerBuffUI relies on
            // this to start from an empty list when it recreates the icons.
            PlayerBuffGUIList.Clear();
        }
        /// <summary>
        /// Sets Enabled to true on every tracked icon window and on the GM buff window. Windows
        /// that can no longer be found are skipped, and the list is not changed.
        /// </summary>
        public void EnableAllPlayerBuffBuffUI()
        {
            string playerBuffUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5104_WIN_PBuff");

            int count = PlayerBuffGUIList.Count;

            for (int i = 0; i < count; ++i)
            {
                BitWindow window = FindGUIWindow(playerBuffUIPath + PlayerBuffGUIList[i]);
                if (window != null)
                {
                    window.Enabled = true;
                }
            }

            //GM버프
            string gmBuffUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5299_WIN_GMBuff");
            BitWindow gmBuffWindow = FindGUIWindow(gmBuffUIPath);
            if (gmBuffWindow != null)
            {
                gmBuffWindow.Enabled = true;
            }
        }
        /// <summary>
        /// The counterpart of EnableAllPlayerBuffBuffUI: it sets Enabled to false on the same
        /// windows and leaves the tracking list as it is.
        /// </summary>
        public void DisableAllPlayerBuffBuffUI()
        {
            string playerBuffUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5104_WIN_PBuff");

            int count = PlayerBuffGUIList.Count;

            for (int i = 0; i < count; ++i)
            {
                BitWindow window = FindGUIWindow(playerBuffUIPath + PlayerBuffGUIList[i]);
                if(window != null)
                {
                    window.Enabled = false;
                }
            }

            //GM버프
            string gmBuffUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5299_WIN_GMBuff");
            BitWindow gmBuffWindow = FindGUIWindow(gmBuffUIPath);
            if (gmBuffWindow != null)
            {
                gmBuffWindow.Enabled = false;
            }
        }

        /// <summary>
        /// 꼭 필요할때만 이 함수를 호출하자 모두 끕니다...
        /// </summary>
        /// <param name="isActive">If set to <c>true</c> is active.</param>
        public void ActiveAllPlayerBuffBuffUI(bool isActive)
        {
            // Unlike the Enable and Disable methods, this works on the GameObjects through
            // FindGUIObject and SetActive, so it switches the whole objects on or off rather than
            // the window's Enabled flag.
            string playerBuffUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5104_WIN_PBuff");

            int count = PlayerBuffGUIList.Count;

            for (int i = 0; i < count; ++i)
            {
                GameObject obj = FindGUIObject(playerBuffUIPath + PlayerBuffGUIList[i]);
                if( obj != null )
                {
                    obj.SetActive(isActive);
                }
            }

            //GM버프
            string gmBuffUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5299_WIN_GMBuff");
            GameObject gmBuffWindow = FindGUIObject(gmBuffUIPath);
            if (gmBuffWindow != null)
            {
                gmBuffWindow.SetActive(isActive);
            }
        }

        /// <summary>
        /// Wraps _initAddPlayerBuffUI. AddPlayerBuffUI returns at once while it is false, and
        /// UpdatePlayerBuffUI sets it to true before rebuilding.
        /// </summary>
        public bool InitAddPlayerBuffUI
        {
            get
            {
                return _initAddPlayerBuffUI;
            }
            set
            {
                _initAddPlayerBuffUI = value;
            }
        }

        /// <summary>
        /// Rebuilds the HUD buff icons: it checks the gate flag, removes the old icons, decides
        /// from the special state whether icons are shown, refreshes the GM buff UI, and then
        /// creates one prefab instance per item buff id, laid out in a row.
        /// </summary>
        public void AddPlayerBuffUI()
        {
            if (false == InitAddPlayerBuffUI)
            {
                return;
            }

            // The old icons are removed before the location check. In any state that returns
            // early, the HUD is therefore left with no item-buff icons.
            DeleteAllPlayerBuffBuffUI();

            bool IsNotMyLand = false;

            // IsNotMyLand ends up true in SS_General, and in SS_GuildHomeTown only when the
            // current agit belongs to the player's own guild. Only then does the method go on to
            // draw icons; every other state returns.
            switch (CSPlayer.Instance.GetCurSpecialState())
            {
                case SPECIALSTATE.SS_General:
                    {
                        IsNotMyLand = true;
                        break;
                    }
                case SPECIALSTATE.SS_GuildHomeTown:
                {
                    long AgitGuildID = LanvoTra.PlayerData.GuildManager.Instance.CurGuildAgit_GuildID;

                    // The non-zero test keeps a zero agit guild id from matching a zero "my guild"
                    // id.
                    if (0 != AgitGuildID &&
                        AgitGuildID == LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID())
                    {
                        IsNotMyLand = true;
                    }
                    break;
                }
                default:
                    {
                        IsNotMyLand = false;
                        break;
                    }
            }

            if (false == IsNotMyLand)
            {
                return;
            }

            // The GM buff UI is checked before the player info lookup, so it runs even when the
            // later steps return early.
            CheckGMBufUI();

            // Looks up player info by the player's own AID. If none is found, no item-buff icons
            // are drawn.
            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
            if (playerInfo == null)
            {
                return;
            }

            Nation nation = playerInfo.GetMyNation();

            if (nation != null)
            {
                // 아이템 버프만 뿌려 준다.
                List<long> lstBuffID = nation.GetPlayerBufList(BuffType.BuffType_Item);
                // An empty item-buff list returns after the old icons are already gone, which
                // leaves the HUD without item-buff icons.
                if (lstBuffID.Count <= 0)
                {
                    return;
                }

                // 5104_PIC_BuffIcon
                string strBuffIconUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5104_WIN_PBuff");
                // The icon prefab is loaded once from "Prefabs/" followed by the window path and
                // then instantiated once per buff. A failed load stops the whole rebuild.
                GameObject BuffIconObject = (GameObject)ResourceMgr.Instance.Load(string.Format("Prefabs/{0}", strBuffIconUIPath), typeof(GameObject));

                if (BuffIconObject == null)
                    return;

                GameObject SubBuffIcon = null;
                BitWindow buffIconWindow = null;

                bool bMobile = GlobalConfig.Instance.IsMobile();
                float widthOffset = 0;
                // A gap added after each icon's width when the next icon's x offset is
                // accumulated.
                float xLength = MainScreenController.GetYLength(2f);
                for (int i = 0, Cnt = lstBuffID.Count; i < Cnt; ++i)
                {
                    long lBuffID = lstBuffID[i];

                    // 이미 추가된 버프는 넘어감.
                    if (PlayerBuffGUIList.Contains(lBuffID))
                        continue;

                    SubBuffIcon = (GameObject)MonoBehaviour.Instantiate(BuffIconObject);
                    if (null != SubBuffIcon)
                    {
                        PlayerBuffGUIList.Add(lBuffID);
                        // The id is added to the tracking list before the window is registered.
                        // The window name is the base path plus the id, which is the same form the
                        // delete, enable and find loops build.
                        buffIconWindow = AddGUIObject(string.Format("{0}{1}", strBuffIconUIPath, lBuffID), SubBuffIcon, 21503, lBuffID);
                        // At source index 8 the running x offset restarts at zero, so the ninth
                        // entry lines up under the first. The test uses the index in lstBuffID, so
                        // skipped duplicates still count toward it.
                        if (i == 8)
                        {
                            widthOffset = 0;
                        }

                        if (buffIconWindow != null)
                        {
                            // Shifts the icon right by the accumulated offset, then grows the
                            // offset by this icon's width plus the gap. With width 40 and gap 3,
                            // icons land at offsets 0, 43, 86 and so on. A null window does not
                            // advance the offset.
                            buffIconWindow.ForceSetXPosition(buffIconWindow.Position.x + widthOffset);
                            widthOffset = widthOffset + buffIconWindow.Position.width + xLength;

                            // From the ninth entry on, each icon moves by one icon height: up on
                            // mobile (y minus height) and down on other platforms (y plus height).
                            if (i > 7)
                            {
                                // 버프 창이 9개 이상일 때 버프 창을 배치시키는 기준이 다름
                                if (bMobile)
                                {
                                    buffIconWindow.ForceSetYPosition(buffIconWindow.Position.y - buffIconWindow.Position.height);
                                }
                                else
                                {
                                    buffIconWindow.ForceSetYPosition(buffIconWindow.Position.y + buffIconWindow.Position.height);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Turns on the gate flag first, because AddPlayerBuffUI does nothing while the flag is
        /// false.
        /// </summary>
        public void UpdatePlayerBuffUI()
        {
            InitAddPlayerBuffUI = true;
            AddPlayerBuffUI();
        }
        #endregion // 동적으로 추가되는 UI들
        #endregion PlayerBuffUI

        #region __5555_WIN_Pub__
        //5555_WIN_Pub
        /// <summary>
        /// 주점 버튼을 누른다.
        /// </summary>
        private void Open5555_WIN_Pub(string tglName)
        {
            // Toggles the pub window. On opening it plays the village select sound, adds the
            // window and selects the tab named by tglName; an open window is deleted instead.
            string PubUIPath = UIPathInfo.Instance.GetGUIPath("GUI/PubUI/5555_WIN_Pub");
            BitWindow pubWindow = FindGUIWindow(PubUIPath);

            if (pubWindow == null)
            {
                CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/UI_CitySelect_Village_01");
                pubWindow = AddGUIObject(PubUIPath);

                BitToggle toggle = pubWindow.GetControlByType<BitToggle>(tglName);
                PubViewController.Instance.SelectPubViewMenu(toggle);

                long idx = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                // When the main building level is below 8, the out-of-office tab is hidden right
                // after the window is created.
                if (8 > idx)
                {
                    pubWindow.SetHidableControl<BitToggle>("5555_TAB_OutOfOffice", false);
                }
            }
            else
            {
                DeleteGUIObject(pubWindow);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="TimeStr"></param>
        /// <param name="color"></param>
        public void UpdatePubCoolTime(string TimeStr, Color color)
        {
            // Writes the cooldown text and colour only when the pub window is open, its current
            // tab is 5555_TAB_Pub, and the cooldown label exists and is visible. Otherwise the
            // call has no effect.
            string PubUIPath = UIPathInfo.Instance.GetGUIPath("GUI/PubUI/5555_WIN_Pub");

            BitWindow pubWindow = FindGUIWindow(PubUIPath);
            if (pubWindow != null)
            {
                BitToggle toggle = PubViewController.Instance.GetCurToggle(pubWindow);
                if (toggle.name == "5555_TAB_Pub")
                {
                    BitLabel coolTimeLabel = pubWindow.GetControlByType<BitLabel>("5555_LBL_CoolTime");
                    if (coolTimeLabel != null && coolTimeLabel.Visible)
                    {
                        coolTimeLabel.Text = TimeStr;
                        coolTimeLabel.Style.normal.textColor = color;
                    }
                }
            }
        }

        /// <summary>
        /// 5555_PIC_DuranSkill이 이미지를 현재 커맨드 id를 가지고 체크해주는 함수
        /// </summary>
        /// <param name="CmdID"></param>
        public void Check5555_PIC_DuranSkill(long CmdID)
        {
            // Reads CMD_TPSK_SP for the commander. Only a value of zero or below hides the skill
            // picture; a positive value leaves it as it is and does not show it again.
            long stch_tpsk_sp = CSVDataParser.Instance.GetCSVIntData("Commander",
                                                                    "CMD_TPSK_SP",
                                                                    CmdID);
            if (stch_tpsk_sp <= 0)
            {
                string PubUIPath = UIPathInfo.Instance.GetGUIPath("GUI/PubUI/5555_WIN_Pub");
                BitWindow pubWindow = FindGUIWindow(PubUIPath);
                if (null != pubWindow)
                {
                    BitDrawTexture drawTexture = pubWindow.GetControlByType<BitDrawTexture>("5555_PIC_DuranSkill");
                    drawTexture.SetHidableControl(false);
                }
            }
        }

        /// <summary> 
        /// 5555_TXT_PubSlot 병과 아이콘의 리소스 경로
        /// </summary>        
        public string GetOrgCmdIDKindofMosTypeIcon(long OrgCmdID)
        {
            // Maps the commander's CMD_TYPE_TMOS value to an icon path. Any value other than
            // PHYSICAL, MAGICAL or HYBRID gets the question-mark image.
            MosType kindofMosType = (MosType)CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS", OrgCmdID);

            switch (kindofMosType)
            {
                case MosType.PHYSICAL:
                    return "CompulsoryImg/Mos/MOS_Type_01";

                case MosType.MAGICAL:
                    return "CompulsoryImg/Mos/MOS_Type_02";

                case MosType.HYBRID:
                    return "CompulsoryImg/Mos/MOS_Type_03";
            }

            return "CompulsoryImg/UI/Question";
        }

        /// <summary> 
        /// 주점 슬롯과 공무원들 슬롯 업데이트
        /// </summary>        
        public void Update_TXT_PubSlot()
        {
            // Refreshes whichever slot table matches the current tab. Any other tab, or a closed
            // window, leaves everything unchanged.
            string PubUIPath = UIPathInfo.Instance.GetGUIPath("GUI/PubUI/5555_WIN_Pub");

            BitWindow pubWindow = FindGUIWindow(PubUIPath);

            if (pubWindow == null)
            {
                return;
            }

            BitToggle toggle = PubViewController.Instance.GetCurToggle(pubWindow);

            if (toggle.name == "5555_TAB_Pub")
            {
                BitTextureTable table = pubWindow.GetControlByType<BitTextureTable>("5555_TXT_PubSlot");
                Update5555_TXT_PubSlot(table);
            }
            else if (toggle.name == "5555_TAB_OutOfOffice")
            {
                BitTextureTable table = pubWindow.GetControlByType<BitTextureTable>("5555_TXT_OfficePubSlot");
                Update5555_TXT_OfficePubSlot(table);
            }
        }

        /// <summary> 
        /// 5555_TXT_PubSlot 업데이트
        /// </summary>        
        void Update5555_TXT_PubSlot(BitTextureTable table)
        {
            // Fills the pub slot table from the nation of player info 0, then sets the slot-add
            // button, which is updated even when the nation is null.
            Nation CurrNation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation();

            if (CurrNation != null)
            {
                table.InitDataWithoutDelete();

                // Asks the nation for its stored commander ids with argument 1. Each id becomes a
                // row key, with a sorting kind taken from GetSortingDataType for the table and
                // that id.
                List<long> cmdList = CurrNation.GetStoreCommanderIDList(1);

                for (int i = 0, countInPub = cmdList.Count; i < countInPub; i++)
                {
                    long cmd = cmdList[i];
                    SortingDataType sortKind = GetSortingDataType(table, cmd);

                    table.AddData(i, null, cmd, sortKind);
                }
                // 한객잔에 보유할수 있는 커맨더수
                table.PossibleCount = (int)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21006);
                table.ReMakeTable();
            }

            BitWindow tWindow = GetWindow(table);
            // The slot-add button is enabled only when IsHavingQuestCom(28) is true for player
            // info 0, and is disabled otherwise.
            if (CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestCom(28))
            {
                tWindow.SetEnableControl<BitButton>("5555_BTN_SlotAdd", true);
            }
            else
            {
                tWindow.SetEnableControl<BitButton>("5555_BTN_SlotAdd", false);
            }
        }

        /// <summary> 
        /// 5555_TXT_OfficePubSlot 업데이트
        /// </summary>        
        void Update5555_TXT_OfficePubSlot(BitTextureTable table)
        {
            // Fills the office slot table from GuiUtil's public office commander list, using the
            // same row layout as the pub slots: row index, commander id key and sorting kind.
            List<long> cmdList = GuiUtil.GetPublicOfficeCmdList();

            table.InitDataWithoutDelete();

            for (int i = 0, countInPub = cmdList.Count; i < countInPub; i++)
            {
                long cmd = cmdList[i];
                SortingDataType sortKind = GetSortingDataType(table, cmd);

                table.AddData(i, null, cmd, sortKind);
            }
            table.ReMakeTable();
            cmdList = null;
        }

        /// <summary>
        /// Gold cost for the current maximum slot count: 2→50, 3→100, 4→200, 5→400. Any other
        /// value, including 0, 1 or 6 and above, also returns 400.
        /// </summary>
        public long GetGoldofAddTavernSlot(long fin_pc_max_tavern_cmdcount)
        {
            switch (fin_pc_max_tavern_cmdcount)
            {
                case 2: return 50;
                case 3: return 100;
                case 4: return 200;
                case 5: return 400;
            }

            return 400;
        }

  

        /// <summary>
        /// Picks the flag decoration by country: YUI gets _R, CHOC gets _G and O gets _Y. Every
        /// other id falls through to _B.
        /// </summary>
        public string GetPubFlagPath(long countryID)
        {
            if (countryID == GlobalVar.CONST_COUNTRY_YUI)
            {
                return "Img/CompulsoryImg/UI/Pub_CmdInfo_Deco2_Normal_R";
            }
            else if (countryID == GlobalVar.CONST_COUNTRY_CHOC)
            {
                return "Img/CompulsoryImg/UI/Pub_CmdInfo_Deco2_Normal_G";
            }
            else if (countryID == GlobalVar.CONST_COUNTRY_O)
            {
                return "Img/CompulsoryImg/UI/Pub_CmdInfo_Deco2_Normal_Y";
            }
            else
            {
                return "Img/CompulsoryImg/UI/Pub_CmdInfo_Deco2_Normal_B";
            }
        }

        /// <summary>
        /// 공무원 슬롯에서 선택한 공무원의 CMD_ID를 클라이언트에서 생성한 것(오리진x100+grade)으로 반환
        /// </summary>
        /// <returns></returns>
        public long GetSelectedPubOfficeCmdInCmdID()
        {
            // Returns the key value of the selected row in the office slot table. If the pub
            // window is not open, GlobalVar.ErrorValue is returned instead.
            string PubUIPath = UIPathInfo.Instance.GetGUIPath("GUI/PubUI/5555_WIN_Pub");
            BitWindow pubWindow = FindGUIWindow(PubUIPath);

            if (pubWindow != null)
            {
                return pubWindow.GetSelectedKeyValueInTable("5555_TXT_OfficePubSlot");
            }

            return GlobalVar.ErrorValue;
        }

        /// <summary> 
        /// 사표 내기 금액 계산
        /// </summary>
        public long GetSilverByOutOfOfficeCmd(long originCmdID)
        {
            // Silver cost by CMD_GRADE: grades 1 to 9 map to 10000 up to 10000000. Any other
            // grade, such as 0, a negative value or 10, gets 20000000. For example, grade 5 costs
            // 200000.
            long grade = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", originCmdID);

            // 커맨더 등급별로 사표를 내기위한 비용은 증가 한다.
            switch (grade)
            {
                case 1:
                    {
                        return 10000;
                    }
                case 2:
                    {
                        return 20000;
                    }
                case 3:
                    {
                        return 30000;
                    }
                case 4:
                    {
                        return 50000;
                    }
                case 5:
                    {
                        return 200000;
                    }
                case 6:
                    {
                        return 500000;
                    }
                case 7:
                    {
                        return 2000000;
                    }
                case 8:
                    {
                        return 5000000;
                    }
                case 9:
                    {
                        return 10000000;
                    }
                default:
                    {
                        return 20000000;
                    }
            }
        }

        /// <summary>
        /// 퇴직금 Label 컨텐츠 값 변경
        /// </summary>
        /// <param name="originCmdID"></param>
        public void Update5555_LBL_EmplyCostConts(long originCmdID)
        {
            // Recomputes the cost through GetSilverByOutOfOfficeCmd and writes it as a currency
            // string. A closed window or a missing label leaves nothing changed.
            string PubUIPath = UIPathInfo.Instance.GetGUIPath("GUI/PubUI/5555_WIN_Pub");
            BitWindow pubWindow = FindGUIWindow(PubUIPath);

            if (pubWindow != null)
            {
                BitLabel emplyCostContsLabel = pubWindow.GetControlByType<BitLabel>("5555_LBL_EmplyCostConts");

                if (emplyCostContsLabel != null)
                {
                    long emplyCostConts = GetSilverByOutOfOfficeCmd(originCmdID);
                    emplyCostContsLabel.Text = CSUtils.Instance.GetString_Currency(emplyCostConts);
                }
            }
        }
        #endregion

        #region __5500_WIN_MyRanking__

        /// <summary>
        /// 창이 없다면 서버와 ui 를 요청하고 창이 있다면 창을 닫는다.
        /// </summary>
        private void Open_5500_WIN_MyRanking()
        {
            // Toggles the ranking window. When the window is closed, only the rank list request is
            // sent and no window is created here.
            string rankUIPath = UIPathInfo.Instance.GetGUIPath("GUI/RankUI/5500_WIN_MyRanking");
            BitWindow rankWindow = FindGUIWindow(rankUIPath);

            if (rankWindow == null)
            {
                // 랭킹 리스트 요청
                RequestRankList();
            }
            else
            {
                DeleteGUIObject(rankWindow);
            }
        }

        /// <summary>
        ///  6019_WIN_ShortRank 의 주인
        /// </summary>
        public void Open_6019_WIN_ShortRank()
        {
            // A one-shot gate: the window is shown only while IsShortRankRequested is set, and the
            // flag is cleared at once so a repeat call does nothing until it is set again.
            if (false == CSRotationManager.Instance.IsShortRankRequested)
            {
                return;
            }
            CSRotationManager.Instance.IsShortRankRequested = false;

            string shortRankUIPath = UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6019_WIN_ShortRank");
            BitWindow shortRankWindow = FindGUIWindow(shortRankUIPath);
            if (shortRankWindow == null)
            {
                // A missing window is added without the usual update, and the explicit update
                // below then fills it. An existing window is simply refreshed.
                shortRankWindow = AddGUIObjectWithoutUpdate(shortRankUIPath);
            }

            Update_6019_WIN_ShortRank(shortRankWindow);
        }

        /// <summary>
        /// 6019_WIN_ShortRank
        /// </summary>
        public void Update_6019_WIN_ShortRank(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            // Refreshes the title group and the short-rank label through the shared content
            // updaters before filling the table.
            UpdateContentsGroup(window, "6019_GRP_RankingTitle", 0, 0);

            BitLabel label = window.GetControlByType<BitLabel>("6019_LBL_ShortRank");

            UpdateContentsControl(label, null, 0);

            BitTextureTable table = window.GetControlByType<BitTextureTable>("6019_TXT_Ranking");

            if (table == null)
            {
                return;
            }

            List<long> aidList = CSRotationManager.Instance.GetCurrentRankAIDList();

            table.InitDataWithoutDelete();

            // ToggleType에 따른 구분자를 넣어 달라고 해서 저장해서 사용한다.
            table.IntKeyVarName = CSRotationManager.Instance.CurrentContentType;

            // At most Max_CWarRankDisplayCount rows are added, even when the AID list is longer.
            for (int i = 0; i < aidList.Count && i < Max_CWarRankDisplayCount; i++)
            {
                table.AddData(i, null, aidList[i]);
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// 5500_WIN_MyRanking 창을 추가하고 그 안에 요소들을 초기화 한다.
        /// </summary>
        public void Add_5500_WIN_MyRanking()
        {
            // Adds the ranking window only if it is not already open. After initialising it, the
            // window selects either the PvP tab or its current tab.
            string rankUIPath = UIPathInfo.Instance.GetGUIPath("GUI/RankUI/5500_WIN_MyRanking");
            BitWindow rankWindow = FindGUIWindow(rankUIPath);

            if (rankWindow == null)
            {
                rankWindow = AddGUIObjectWithoutUpdate(rankUIPath);
                Init5500_WIN_MyRanking(rankWindow);

                // IsCompeteOrderRequest is consumed here: it is cleared and the PvP tab is
                // selected. Without it, the window's current toggle is selected again so that its
                // content refreshes.
                if (IsCompeteOrderRequest)
                {
                    IsCompeteOrderRequest = false;
                    BitToggle toggle = (BitToggle)rankWindow.GetControlByType(typeof(BitToggle), "5500_TAB_Pvp");

                    RankDetailViewController.Instance.SelectRankDetailViewMenu(toggle);
                }
                else
                {
                    RankDetailViewController.Instance.SelectRankDetailViewMenu(RankDetailViewController.Instance.GetCurToggle(rankWindow));
                }
            }
            else
            {
                // An already open window is not changed; in debug builds the call is only logged.
                if (CSUtils.IsDebug())
                {
                    Debug.Log(" CriticalError 랭크 UI 없는데 랭크 보여주라고 함. Add_5500_WIN_MyRanking ");
                }
            }
        }

        /// <summary>
        /// 5500_WIN_MyRanking 창을 추가하고 그 안에 요소들을 초기화 한다.
        /// </summary>
        void Init5500_WIN_MyRanking(BitWindow window)
        {
            // Refreshes the tab group, both renewal time labels and the score label through the
            // shared content updaters. A null window is ignored.
            if (window != null)
            {
                // 탭 그룹을 초기화 하고 5500_LBL_RenewalTime_01, 5500_LBL_RenewalTime_02 를 초기화 하고
                UpdateContentsGroup(window, "5500_GRP_TAB", 0, 0);

                BitLabel labelRenewalTime01 = window.GetControlByType<BitLabel>("5500_LBL_RenewalTime_01");
                UpdateContentsControl(labelRenewalTime01, null, 0);

                BitLabel labelRenewalTime02 = window.GetControlByType<BitLabel>("5500_LBL_RenewalTime_02");
                UpdateContentsControl(labelRenewalTime02, null, 0);

                BitLabel labelMyScore = window.GetControlByType<BitLabel>("5500_LBL_MyScore");
                UpdateContentsControl(labelMyScore, null, 0);
            }
        }

        /// <summary>
        /// 랭킹리스트에서의 경동지사,고수들의 색을 나타냄
        /// hero : 경
        /// high : 동
        /// </summary>
        /// <param name="aid"></param>
        /// <returns></returns>
        UnityEngine.Color GetColorByUserIn5500RankingList(long aid)
        {
            // The checks run in order, so the player's own AID is green even though it would also
            // pass the guild member check. Guild members are blue and everyone else is sandy
            // brown.
            long myAID = CSPlayer.Instance.GetAID();
            if (myAID == aid)
            {
                return CSColors.GreenColor;
            }
            else if (GuildManager.Instance.CheckIsMyGuidMember(aid))
            {
                return CSColors.BlueColor;
            }
            else
            {
                return CSColors.SandyBrownColor;
            }
        }

        /// <summary>
        /// 랭킹리스트에서의 길드들의 색을 나타냄
        /// </summary>
        /// <param name="guildID"></param>
        /// <returns></returns>
        UnityEngine.Color GetColorByGuildIn5500RankingList(long guildID)
        {
            // Only the player's own guild id is green; every other guild is sandy brown.
            long myGuildID = GuildManager.Instance.GetMyGuildID();

            if (myGuildID == guildID)
            {
                return CSColors.GreenColor;
            }
            else
            {
                return CSColors.SandyBrownColor;
            }
        }

        /// <summary>
        /// 유저랭킹 창별로 화면을 첫번째 그룹 업데이트        
        /// </summary>
        /// <param name="window"></param>
        public void Update5500_GRP_MyRankingInfo(BitWindow window, CSRank.RankType rankType)
        {
            // Fills the header labels of the ranking window for one rank type. It picks a title
            // string index and a score per type, gets the rank from CSRankManager (or from another
            // source for ShareFreewar and Default), and shows the rank only when it lies between 1
            // and rankMax.
            if (window != null)
            {
                BitLabel tilteLabel = window.GetControlByType<BitLabel>("5500_LBL_Tilte");
                BitLabel myRankLabel = window.GetControlByType<BitLabel>("5500_LBL_MyRank");
                BitLabel myRankContsLabel = window.GetControlByType<BitLabel>("5500_LBL_MyRankConts");
                BitLabel mySocreContsLabel = window.GetControlByType<BitLabel>("5500_LBL_MySocreConts");
                long aid = CSPlayer.Instance.GetAID();

                int tilteIdx = 0;
                long rank = 0;
                long score = 0;

                long rankMax = 100;

                string tilteString = string.Empty;

                // The guild type (_Default) skips this lookup, because its rank is found later
                // from the guild table row.
                if (rankType != CSRank.RankType._Default)
                {
                    // 내 랭킹의 순위
                    rank = CSRankManager.Instance.GetCSRank_Order((int)rankType, aid);
                }

                // This player info supplies the score for the Hero, Justice and Pvp types.
                PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(aid);
                if (rankType == CSRank.RankType._Hero)
                {
                    tilteIdx = 3900414;
                    score = playerInfo.GetPlayerData(0, 21023);
                }
                else if (rankType == CSRank.RankType._Justice)
                {
                    tilteIdx = 3900415;
                    score = playerInfo.GetPlayerData(0, 21034);
                }
                else if (rankType == CSRank.RankType._Pvp)
                {
                    tilteIdx = 3900416;
                    score = playerInfo.GetPlayerData(0, 21050);
                }
                else if (rankType == CSRank.RankType._ShareFreewar)
                {
                    tilteIdx = 3900557;
                    tilteString = LanvoTra.StringManager.Instance.GetString_KR(tilteIdx);

                    // The share-freewar title is set directly here; the my-rank label below names
                    // the free war (tilteIdx).
                    tilteLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(3950001);

                    // The latest share-freewar basic number is used as the key for the per-user
                    // lookup. When no info is found, the rank from CSRankManager stays and the
                    // score stays 0.
                    long userID = CSFreeWar.Instance.GetLatestShareFreeWarBasicNumber();
                    CSFreeWar.FreeWarOneUserInfo info =
                    CSFreeWar.Instance.GetShareFreeWarOneUserInfo(userID, aid);
                    if (info != null)
                    {
                        rank = info.order;
                        score = info.gainpoint;
                    }
                }
                else if (rankType == CSRank.RankType._Default)
                {
                    // The guild ranking shows a rank only up to 50, instead of the 100 used by the
                    // other types.
                    rankMax = 50;
                    tilteIdx = 3900417;

                    long myGuildID = GuildManager.Instance.GetMyGuildID(); //길드ID

                    if (myGuildID > 0)
                    {
                        Guild myGuild = GuildManager.Instance.FindGuild(myGuildID);
                        if (myGuild != null)
                        {
                            score = myGuild.GetGuildACCScore();

                            BitTextureTable table = window.GetControlByType<BitTextureTable>("5500_TXT_Ranking_02");
                            if (table != null)
                            {
                                int row = 0;
                                int column = 0;
                                // The row is zero-based, so rank is row plus one: a guild in row 4
                                // shows rank 5.
                                table.GetRowAndColumnByKeyValue(myGuildID, out row, out column);
                                rank = row + 1;
                            }
                        }
                    }
                }
                else if (rankType == CSRank.RankType._WeekFame)
                {
                    tilteIdx = 3900414;
                    score = CSRankManager.Instance.WeekFameAccScore;
                }
                else if (rankType == CSRank.RankType._WeekJustice)
                {
                    tilteIdx = 3900415;
                    score = CSRankManager.Instance.WeekJusticeAccScore;
                }
                else
                {
                }

                // ShareFreewar has already set its title label, so only the other types write the
                // title from tilteIdx here.
                if (rankType != CSRank.RankType._ShareFreewar)
                {
                    tilteString = LanvoTra.StringManager.Instance.GetString_KR(tilteIdx);

                    tilteLabel.Text = tilteString;
                }

                // The rank label combines the string at 3900418, the title and " : ".
                myRankLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(3900418) + tilteString + " : ";
                //(테이블 인덱스는 실제 인덱스보다 1이 작음)
                if ((rank > 0) && (rank <= rankMax))
                {
                    myRankContsLabel.Text = string.Format("{0:000}", rank);
                }
                else
                {
                    myRankContsLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(3900419);
                }

                // A negative score is shown as 0.
                if (score < 0)
                {
                    score = 0;
                }

                mySocreContsLabel.Text = CSUtils.Instance.GetString_Currency(score);
            }
        }

        /// <summary>
        /// 유저랭킹 창별로 화면을 업데이트 
        /// </summary>
        /// <param name="window"></param>
        private void Update_5500_TXT_Ranking(BitTextureTable table, long tabType)
        {
            // Chooses the row source by tab: the guild rank list for _Default, the top 100 AIDs of
            // the latest share free war for _ShareFreewar, and CSRankManager's list for every
            // other tab.
            List<long> rankList = null;

            if (tabType == (long)CSRank.RankType._Default)
            {
                // 길드 랭킹은 길드별로 따로 아이디를 정리하므로 캐시 아이디로 구분안하고 인덱스 구분으로 변경
                rankList = GuildManager.Instance.GetGuildRankList();
            }
            else if (tabType == (long)CSRank.RankType._ShareFreewar)
            {
                long latestBasicNumber = CSFreeWar.Instance.GetLatestShareFreeWarBasicNumber();
                CSFreeWar.FreeWarBasicInfo info = CSFreeWar.Instance.GetShareFreeWarBasicInfo(latestBasicNumber);
                if (info != null)
                {
                    rankList = info.GetFreeWarOneUserAIDList(100);
                }
            }
            else
            {
                rankList = CSRankManager.Instance.GetCSRankList((int)tabType);
            }

            table.InitDataWithoutDelete();

            // Stores the tab type on the table as its IntKeyVarName, before the rows are added.
            table.IntKeyVarName = tabType;

            // A null list, for example when no share-freewar info is found, still clears the table
            // and rebuilds it empty because the loop checks for null.
            for (int i = 0; rankList != null && i < rankList.Count; i++)
            {
                table.AddData(i, null, rankList[i]);
            }

            table.ReMakeTable();
        }

        /// <summary>
        /// 랭킹리스트를 요청
        /// </summary>
        private void RequestRankList()
        {
            // Sends two messages for the player's own AID: first var 17 carrying RankUpdateIndex,
            // then the CD_GetMyRankListInfo command.
            long AID = CSPlayer.Instance.GetAID();

            // 랭킹 업데이트 날짜 변수
            CSGameConnector.Instance.SendVarOne(17, CSRankManager.Instance.RankUpdateIndex, VarOwnerType.DataVarValueList, AID);

            // 랭킹 리스트 보내기 위한 커맨드
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CD_GetMyRankListInfo, VarOwnerType.CommandOwnerType, AID);
        }
        #endregion

        #region 5570_WIN_ScenarioBG

        /// <summary>
        /// 시나리오 맵 배경 창을 열거나 닫는다.
        /// </summary>
        private void AddScenarioMapBG()
        {
            // Toggles the scenario background window: an open window is deleted and the method
            // returns. Otherwise the window is added, its tab group is hidden, and the dropdown
            // and scenario group are filled for the page of the player's local nation.
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5570_WIN_ScenarioBG");
            BitWindow scenarioWindow = FindGUIWindow(windowPath);

            if (scenarioWindow != null)
            {
                DeleteGUIObject(scenarioWindow);
                return;
            }
            scenarioWindow = AddGUIObject(windowPath);

            scenarioWindow.SetHidableControl<BitGroup>("5570_GRP_TAB", false);

            long localNationIDX = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
            // The page is the NAT_MAP_NUM column of the Nation CSV row for the nation id read from
            // player data 21044.
            long pageIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MAP_NUM", localNationIDX);

            Update_5570_DDL_ScenairoList(scenarioWindow, pageIndex);
            Update_5570_GRP_Scenario(scenarioWindow, pageIndex);
        }

        /// <summary>
        /// Rebuilds the goto buttons for one map page. Each Nation CSV row whose NAT_MAP_NUM equals
        /// the page and whose nation is enterable gets a copy of the style button, placed from CSV
        /// coordinates and keyed by the nation id.
        /// </summary>
        public void UpdateScenarioMapBG(BitWindow window, long page)
        {
            if (window == null)
            {
                return;
            }

            BitGroup btnGroup = window.GetControlByType<BitGroup>("5570_GRP_GotoBtn");
            BitButton btnScenarioGoToStyle = window.GetControlByType<BitButton>("5570_BTN_Style"); //서브 복사해서 쓸 버튼

            if (btnGroup == null || btnScenarioGoToStyle == null)
            {
                return;
            }

            // All previous buttons are removed first, so calling this again for another page does
            // not leave old buttons behind.
            btnGroup.DeleteGroupInChild();
            // The template button is shown while the copies are made from it, and hidden again
            // once the loop ends.
            btnScenarioGoToStyle.SetHidableControl(true);

            string nat_btnxpos = "NAT_BTN_XPOS";
            string nat_btnypos = "NAT_BTN_YPOS";

            // On mobile, the position columns with the _MB suffix are read instead.
            if (GlobalConfig.Instance.IsMobile())
            {
                nat_btnxpos = "NAT_BTN_XPOS_MB";
                nat_btnypos = "NAT_BTN_YPOS_MB";
            }

            CSVStream localNationStream = CSVDataParser.Instance.GetCSVTable("Nation");

            List<string> natKeyList = localNationStream.GetKeyList();
            for (int nn = 0, nationCnt = natKeyList.Count; nn < nationCnt; nn++)
            {
                string nation = natKeyList[nn];
                long pageIndex = localNationStream.GetIntData(nation, "NAT_MAP_NUM");
                if (page == pageIndex)
                {
                    // The CSV row key is turned into the nation id, which is used for the
                    // enterable check and stored as the button's VarkeyValue.
                    long natID = CSVStream.GetInt(nation);
                    //선택맵에서 열람가능맵인지 체크해야함
                    if (CSLocalMapViewController.Instance.IsEnterableNation(natID) == false)
                        continue;

                    // The CSV x position is reduced by 10 and the y position raised by 3 before
                    // they are turned into screen lengths. For example, an x position of 200
                    // becomes GetXLength(190).
                    float posX = MainScreenController.GetXLength(localNationStream.GetIntData(nation, nat_btnxpos) - 10);
                    float posY = MainScreenController.GetYLength(localNationStream.GetIntData(nation, nat_btnypos) + 3);

                    BitButton button = (BitButton)btnGroup.AddControl_Duplicate(btnScenarioGoToStyle, "ScenarioGoToBtn");
                    if (button != null)
                    {
                        button.ForceSetPosition(posX, posY);
                        button.VarkeyValue = natID;
                        // The button label is looked up in the string table by the NAT_NAME value.
                        button.Text = LanvoTra.StringManager.Instance.GetString_KR(localNationStream.GetStringData(nation, "NAT_NAME"));
                    }
                }
            }

            btnScenarioGoToStyle.SetHidableControl(false);
            natKeyList = null;
            localNationStream = null;
        }

        private void DisableSceAllMapBtn(float autoEnableTime)
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5570_WIN_ScenarioBG");
            BitWindow scenarioWindow = FindGUIWindow(windowPath);

            if (scenarioWindow != null)
            {
                // Disables the goto button group right away and schedules it to be enabled again
                // after autoEnableTime. A closed window makes this a no-op.
                scenarioWindow.SetEnableControl<BitGroup>("5570_GRP_GotoBtn", false);

                scenarioWindow.SetDelayEnableControl<BitGroup>("5570_GRP_GotoBtn", true, autoEnableTime);
            }            
        }
        #endregion

        #endregion
    }
}

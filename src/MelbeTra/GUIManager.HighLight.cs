/*
 * Reads the trade and registration windows' search fields and drop-downs and forwards them to
 * TradeManager. It also manages a highlight overlay: an animated box named HighLightAniBox123
 * added to a control's parent container, plus a mouse-click UI tied to a quest id. Path- and
 * name-based entry points resolve a window and control and funnel into the central
 * HighLightControl overload, which records the control in highLightedCtl. The DeHighLightControl
 * overloads delete the box from the parent, drop the parent from that list and remove the click
 * UI. The On/Off/StepOff helpers choose between showing and removing a highlight from whether
 * player 0 has the quest in progress. InitHightLightCtrlTypeList and InitArrClosePvpQuestUIPaths
 * fill the shared lookups that DeHighLightControls and IsPossibleAttatchSpriteArrow read, so they
 * must run first.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;
using System;
using System.Collections.Generic;


using LitJson;
using LanvoTra;
using LanvoTra.PlayerData;
using DLClientLib;
using System.Linq;

namespace MelbeTra

{
	public partial class GUIManager
	{
        #region dataExchange

        /// <summary>
        /// Builds a trade item search from window 5576 and sends it through
        /// TradeManager.MakeRequestItemList. With IsReset true, every filter goes out as an empty
        /// list or zero, the eighth argument is 500, and the current page and sort column are
        /// passed without the page clamp used below. Otherwise the filters are read from the
        /// window, and nothing is sent if the window is not open.
        /// </summary>
        public void RequestItemList(bool IsReset)
		{
			if(IsReset)
			{
				List<long> list = new List<long>();
				TradeManager.Instance.MakeRequestItemList(
				 	list
				 , 0
				 , 0
				 , 0
				 , 0
				 , 0
				 , 0
				 , 500
				 , _tradeCurpage
				 , _tradeSortcolumn
				);
			}
			else
			{
				string guiPath=UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
				
				BitWindow window=FindGUIWindow(guiPath);
				if(window!=null)
				{
					BitTextField tf_SearchName=window.GetControlByType<BitTextField>("5576_TXF_ItemSearchName");
					BitTextField tf_ContainerMinLv=window.GetControlByType<BitTextField>("5576_TXF_ItemSearchMinLevel");
					BitTextField tf_ContainerMaxLv=window.GetControlByType<BitTextField>("5576_TXF_ItemSearchMaxLevel");
					BitTextField tf_ContainerMinEn=window.GetControlByType<BitTextField>("5576_TXF_ItemSearchMinEnchant");
					BitTextField tf_ContainerMaxEn=window.GetControlByType<BitTextField>("5576_TXF_ItemSearchMaxEnchant");
					
					long searchStartNum=0;
					string type = tf_SearchName.Text;	
					List<long> list=null;
					// searchStartNum encodes the name lookup: 0 when the name field is empty, the
					// number of matching ids when the lookup finds some, and -1 when a name was
					// typed but the lookup returns null or an empty list. For example, a name
					// matching three entries sends those three ids with searchStartNum 3.
					if(type.Length >0){
						list=	CSVDataSearch.Instance.GetList_SearchName(SearchType.TRADE_ITEM,type);
						if(list!=null)
						{
							if(list.Count>0)
								searchStartNum=list.Count;
							else
								searchStartNum=-1;
						}
						else
						{
							searchStartNum=-1;
						}	
					}
					
					// Level and enchant bounds are parsed from the text fields with
					// CSVStream.GetInt and sent as they come out of that parse.
					long containerMinLv=CSVStream.GetInt(tf_ContainerMinLv.Text);
					long containerMaxLv=CSVStream.GetInt(tf_ContainerMaxLv.Text);
					long containerMinEn=CSVStream.GetInt(tf_ContainerMinEn.Text);
					long containerMaxEn=CSVStream.GetInt(tf_ContainerMaxEn.Text);
					
					long 등급=window.GetSelectedDownListValue("5576_DDL_ItemSearchGradeList");
					
					long 종류=window.GetSelectedGridGroupValue("5576_LST_ItemTypeList");
					
					// Clamps the requested page to the last known page, so current page 7 with 5
					// total pages requests page 5; a page beyond _tradeTotalpage is never
					// requested from this path.
					if(_tradeCurpage>_tradeTotalpage){
						_tradeCurpage=_tradeTotalpage;
					}
					
					TradeManager.Instance.MakeRequestItemList(
						list
					 , searchStartNum
					 , containerMinLv
					 , containerMaxLv
					 , containerMinEn
					 , containerMaxEn
					 , 등급
				     , 종류
					 , _tradeCurpage
					 , _tradeSortcolumn
					);
				}
			}
		}
		
		/// <summary>
		/// Same flow as RequestItemList, for the commander search on window 5576. A reset sends an
		/// empty list and zero for every filter. Otherwise the name, country, level, grade, type
		/// and 병과 controls are read, and nothing is sent when the window is missing.
		/// </summary>
		public void RequestCommanderList(bool IsReset)
		{
			if(IsReset)
			{
				List<long> list = new List<long>();
				TradeManager.Instance.MakeRequestCmdList(
				 	list
				 , 0
				 , 0
				 , 0
				 , 0
				 , 0
				 , 0
				 , 0
				 , _tradeCurpage
				 , _tradeSortcolumn
				);
			}
			else
			{
				string guiPath=UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
				
				BitWindow window=FindGUIWindow(guiPath);
				if(window!=null)
				{
					BitTextField tf_SearchName=window.GetControlByType<BitTextField>("5576_TXF_CmdSearchName");
					BitTextField tf_MinLevel=window.GetControlByType<BitTextField>("5576_TXF_CmdSearchMinLevel");
					BitTextField tf_MaxLevel=window.GetControlByType<BitTextField>("5576_TXF_CmdSearchMaxLevel");
					
					long startNum=0;
					string type = tf_SearchName.Text;	
					List<long> list=null;
					// Same encoding as the item search: 0 when no name is typed, the match count
					// when there are matches, and -1 when the lookup yields nothing.
					if(type.Length >0)	{
						list=	CSVDataSearch.Instance.GetList_SearchName(SearchType.TRADE_CMD,type);
						if(list!=null)
						{
							if(list.Count>0)
								startNum=list.Count;
							else
								startNum=-1;
						}
						else
							startNum=-1;
					}
					
					// 국가, 종류 and 병과 come from drop-down lists, while grade comes from a grid
					// group.
					long 국가=window.GetSelectedDownListValue("5576_DDL_CmdSearchCountryList");
					
					long minLevel = CSVStream.GetInt(tf_MinLevel.Text);
					long maxLevel = CSVStream.GetInt(tf_MaxLevel.Text);
					
					long grade=window.GetSelectedGridGroupValue("5576_LST_CmdGradeList");
					long 종류=window.GetSelectedDownListValue("5576_DDL_CmdSearchTypeList");
					long 병과=window.GetSelectedDownListValue("5576_DDL_CmdSearchMosList");
					
					// Same clamp as the item search, e.g. page 9 of 4 becomes page 4 before the
					// request is built.
					if(_tradeCurpage>_tradeTotalpage){
						_tradeCurpage=_tradeTotalpage;
					}
					
					TradeManager.Instance.MakeRequestCmdList(
															list
															, startNum
															, 국가
															, minLevel
															, maxLevel
															, grade
															, 종류
															, 병과
						 									, _tradeCurpage
						 									, _tradeSortcolumn
														);
				}
			}
		}
		
        /// <summary>
        /// Sends a registration of the selected goods from window 5577. The request is dropped
        /// silently when the entered price is below the number parsed from the
        /// 5577_LBL_PriceDescConts label. For example, with a label of 100, a price of 80 sends
        /// nothing and a price of 100 goes through.
        /// </summary>
        public void RequestGoodsRegistration()
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
            BitWindow window = FindGUIWindow(guiPath);
            if (window == null) return;

            BitBox box = Get5577_BOX_Goods();
            BitLabel lTmrce = window.GetControlByType<BitLabel>("5577_LBL_PriceDescConts");
            BitTextField regPrice = window.GetControlByType<BitTextField>("5577_TXF_Price");
				
			long tmrce = CSVStream.GetInt(lTmrce.Text);
			long price=CSVStream.GetInt(regPrice.Text);
			
			// type comes from Get5577_BOX_GoodsType and key from the goods box's VarkeyValue. A
			// negative value from either, from the price or from the period list stops the request
			// below.
			long type = Get5577_BOX_GoodsType();
            long key = box.VarkeyValue;
			long 기간=window.GetSelectedDownListValue("5577_DDL_PeriodList");
			
			if(price<tmrce)
			{
				return;
			}
			
			if(type<0 || key<0 || price<0 || 기간<0)
			{
				return;	
			}
			TradeManager.Instance.RequestTraadeAddGoods(type, key, price, 기간);
        }
        #endregion dataExchange

        /// <summary>
        /// For each known drop-down name, sets one related control to the opposite of isEndable, so
        /// passing true disables it and passing false enables it again. Names not listed here
        /// change nothing, and nothing happens when the drop-down has no owning window.
        /// </summary>
        public void CheckDownListOverEnable(BitDropDownList dDList, bool isEndable)
        {
            BitWindow window = GetWindow(dDList);

            if (window == null)
            {
                return;
            }

            // Drop-downs are told apart by their GameObject name, so renaming one in the GUI data
            // silently removes it from this mapping.
            if (dDList.name == "5577_DDL_PeriodList")
            {
                window.SetEnableControl<BitButton>("5577_BTN_Registration", !isEndable);
            }
            else if (dDList.name == "5576_DDL_CmdSearchCountryList")
            {
                window.SetEnableControl<BitToggle>("5576_TGL_CmdSortCountry", !isEndable);
            }
            else if (dDList.name == "5576_DDL_CmdSearchTypeList")
            {
                window.SetEnableControl<BitToggle>("5576_TGL_CmdSortSkill", !isEndable);
            }
            else if (dDList.name == "5576_DDL_CmdSearchMosList")
            {
                window.SetEnableControl<BitToggle>("5576_TGL_CmdSortPrice", !isEndable);
            }
            else if (dDList.name == "5367_DDL_TypeFilter_01")
            {
                // For the store type filter, the money-type drop-down is first closed by forcing
                // DropDown false, then its enabled state is set.
                BitDropDownList type = window.GetControlByType<BitDropDownList>("5367_DDL_MoneyType");
                type.DropDown = false;
                type.Enabled = !isEndable;
            }
            else if (dDList.name == "5554_DDL_GeneralFilterList")
            {
                BitTextureTable totalTable = window.GetControlByType<BitTextureTable>("5554_TXT_General");
                if (totalTable != null)
                {
                    // Every child row of the general table is visited. Rows without a
                    // 5554_BTN_GeneralBuildUp child, or whose child has no BitButton, are skipped.
                    foreach (Transform child in totalTable.transform)
                    {
                        Transform buildUpObject = child.Find("5554_BTN_GeneralBuildUp");
                        if (buildUpObject != null)
                        {
                            BitButton buildUp = (BitButton)buildUpObject.GetComponent(typeof(BitButton));
                            if (buildUp != null)
                            {
                                buildUp.Enabled = !isEndable;

                                // When the button is enabled again, its contents are refreshed
                                // through UpdateContentsControl using the button's own key name
                                // and value.
                                if (buildUp.Enabled)
                                {
                                    UpdateContentsControl(buildUp, null, buildUp.VarKeyName, buildUp.VarkeyValue);
                                }
                            }
                        }
                    }
                }
            }
            else if (dDList.name == "5570_DDL_ScenairoList")
            {
                window.SetEnableControl<BitGroup>("5570_GRP_GotoBtn", !isEndable);
            }
        }
        /// <summary>
        /// Fills the control types that DeHighLightControls scans for. It clears the list first, so
        /// calling it again does not duplicate entries.
        /// </summary>
        private void InitHightLightCtrlTypeList()
        {
            _hightLightCtrlTypeList.Clear();
            _hightLightCtrlTypeList.Add(typeof(BitLabel));
            _hightLightCtrlTypeList.Add(typeof(BitAniButton));
            _hightLightCtrlTypeList.Add(typeof(BitButton));
            _hightLightCtrlTypeList.Add(typeof(BitBox));
            _hightLightCtrlTypeList.Add(typeof(BitToggle));
        }
        /// <summary>
        /// Plain accessor for _mouseClickUI_OpenCounter; nothing in this file reads or changes it.
        /// </summary>
        public int MouseClickUI_OpenCounter
        {
            get { return _mouseClickUI_OpenCounter; }
            set { _mouseClickUI_OpenCounter = value; }
        }
        
        /// <summary>
        /// Stores the resolved paths of six windows in slots 0 to 5 of _arrClosePvpQuestUIPaths, so
        /// the array must hold at least six entries.
        /// </summary>
        private void InitArrClosePvpQuestUIPaths()
        {
            _arrClosePvpQuestUIPaths[0] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5367_WIN_Store");
            _arrClosePvpQuestUIPaths[1] = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5570_WIN_ScenarioBG");
            _arrClosePvpQuestUIPaths[2] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight");
            _arrClosePvpQuestUIPaths[3] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps");
            _arrClosePvpQuestUIPaths[4] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            _arrClosePvpQuestUIPaths[5] = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building");
        }

        /// <summary>
        /// Returns true only when none of the stored windows is found; the first open one makes it
        /// return false at once.
        /// </summary>
        private bool isClosePvpQuestUI()
        {
            for (int i = 0; i < _arrClosePvpQuestUIPaths.Length; ++i)
            {
                BitWindow gameObj = FindGUIWindow(_arrClosePvpQuestUIPaths[i]);
                if (gameObj != null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Decides whether a guide arrow may be attached now. The checks run in order: a mouse-left
        /// UI is present, then a message dialog is open, then any window from
        /// _arrClosePvpQuestUIPaths is open. Only the last check has a side effect: it clears the
        /// quest dialog before returning false.
        /// </summary>
        public Boolean IsPossibleAttatchSpriteArrow()
        {
            if (IsHavingMouseLeftUI())
            {
                return false;
            }
            if (MsgSystem.Instance.IsMSGDialogOpend)
            {
                return false;
            }

            if (!this.isClosePvpQuestUI())
            {
                this.ClearQuestDialog();

                return false;
            }

            return true;
        }

		/// <summary>
		/// Appends without a duplicate check, so the same control can be tracked more than once.
		/// </summary>
		private void AddHightLightCtl(BitControl ctl)
		{
			highLightedCtl.Add(ctl);
		}
		
		/// <summary>
		/// Removes only the first entry equal to ctl and then stops, so further duplicates stay. A
		/// control that is not in the list is ignored.
		/// </summary>
		private void DeleteHightLightCtl(BitControl ctl)
		{
			for(int i=0;i<highLightedCtl.Count;i++)
			{
				if(highLightedCtl[i]==ctl)
				{
					highLightedCtl.Remove(ctl);
					
					return;
				}
			}
		}
        
        /// <summary>
        /// Default form that also registers the mouse-click UI for the quest.
        /// </summary>
        private void HighLightControl(BitWindow window, BitControl control, GUIDepth depth, long questID)
        {
            HighLightControl(window, control, depth, questID, true);      
        }

        /// <summary>
        /// Central highlighter: it places an animated box around control inside the control's
        /// parent container. Nothing happens if control is null or its parent is not a
        /// BitContainerControl. Nothing happens either while the window already yields a control
        /// named HighLightAniBox123, so a second request is ignored until that box is removed.
        /// </summary>
        private void HighLightControl(BitWindow window, BitControl control, GUIDepth depth, long questID, bool IsAddMouseClickUI)
        {
            if (control == null)
            {
                return;
            }

            // Controls named in SmartBottomMenuHUDUIList always use CONST_TUTORIAL_TEMPQUESTID_LE
            // as their quest id, whatever the caller passed.
            if (SmartBottomMenuHUDUIList.Contains(control.name))
            {
                questID = GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LE;
            }

            float HighLightBoxMargin = 1.0f;

            if (control != null && control.Parent is BitContainerControl)
            {
                BitContainerControl parent = control.Parent as BitContainerControl;
                if (parent != null)
                {
                    BitAniBox box = window.GetControlByType<BitAniBox>("HighLightAniBox123");
                    if (box == null)
                    {
                        box = (BitAniBox)parent.AddControl(typeof(BitAniBox), "HighLightAniBox123");

                        AddHightLightCtl(control);

                        // The box is grown by the margin on every side: a control at (10, 20)
                        // sized 50x30 gets a box at (9, 19) sized 52x32.
                        box.Set_Location(control.Location.X - HighLightBoxMargin, control.Location.Y - HighLightBoxMargin);
                        box.Set_Size(control.Size.Width + HighLightBoxMargin * 2, control.Size.Height + HighLightBoxMargin * 2);
                        box.Style = new GUIStyle();

                        // On mobile, the border is 14 and info_Box_03 is the resting image.
                        // Elsewhere, the border is Min_CWarWinRateBattleCount and info_Box_01 is
                        // used. info_Box_02 is the second frame on both.
                        int border = Min_CWarWinRateBattleCount;

                        Texture2D normalImage = null;
                        Texture2D AnimatedImage = null;

                        if (GlobalConfig.Instance.IsMobile())
                        {
                            normalImage = ImgFactory.LoadImage("Img/CompulsoryImg/UI/info_Box_03");
                            border = 14;
                        }
                        else
                        {
                            normalImage = ImgFactory.LoadImage("Img/CompulsoryImg/UI/info_Box_01");
                        }
                        AnimatedImage = ImgFactory.LoadImage("Img/CompulsoryImg/UI/info_Box_02");

                        box.Style.border.left = border;
                        box.Style.border.right = border;
                        box.Style.border.top = border;
                        box.Style.border.bottom = border;

                        // StartBoxAni works from PTextureList: slot 0 holds the resting image,
                        // which is also the style background, and slot 1 holds the animated one.
                        box.PTextureList = new Texture2D[2];
                        box.PTextureList[0] = normalImage;
                        box.PTextureList[1] = AnimatedImage;

                        box.Style.normal.background = normalImage;

                        box.DrawOrderInWindow = depth;
                        box.StartBoxAni();

                        // The click UI is registered only when a new box was created here, so
                        // repeated calls for an already highlighted window do not add more click
                        // UIs.
                        if (IsAddMouseClickUI)
                            AddMouseClickUI(control, questID);
                    }
                }
            }
        }

        /// <summary>
        /// Uses GUIDepth.MostTop so the box draws above the window's other controls.
        /// </summary>
        public void HighLightControl(BitWindow window, BitControl control, long questID)
        {
            HighLightControl(window, control, GUIDepth.MostTop, questID);
        }

        /// <summary>
        /// Highlights with CONST_TUTORIAL_TEMPQUESTID_NON as the quest id.
        /// </summary>
        public void HighLightControl(BitWindow window, BitControl control)
        {
            HighLightControl(window, control, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_NON);
        }

        /// <summary>
        /// Grid groups get the box at GUIDepth.Bottom instead of MostTop.
        /// </summary>
        public void HighLightGridgroup(BitWindow window, BitControl control, long questID)
        {
            HighLightControl(window, control, GUIDepth.Bottom, questID);
        }

        /// <summary>
        /// Resolves a window and control by path and name, then highlights the control. On mobile,
        /// controls listed in SmartBottomMenuHUDUIList are looked up in the bottom HUD window 5134
        /// instead, and the call does nothing while CSUtils.Instance.IsDisalbeDisPlay is true. If
        /// the window is still missing, paths in the cool-menu list are redirected to the 5126
        /// toggle. Paths in the main-menu list are redirected to the 5133 button, but only while
        /// the collect window 5561 is absent.
        /// </summary>
        public void HighLightControl(string GUIPath, string controlName, Type controlType, long questID)
        {
            BitWindow window;
            window = FindGUIWindow(GUIPath);

            //모바일 하단 가이드
            if (GlobalConfig.Instance.IsMobile())
            {
                if (SmartBottomMenuHUDUIList.Contains(controlName))
                {
                    //collect mode 
                    if (CSUtils.Instance.IsDisalbeDisPlay) return;

                    //HUD 기준으로 setting
                    GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
                    window = FindGUIWindow(GUIPath);
                }

                // When the target window is found, these redirects are skipped and the requested
                // control is used.
                if (window == null)
                {
                    if (SmartCoolMenuHUDUIList.Contains(GUIPath))
                    {
                        GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5126_WIN_CoolMenu");
                        controlName = "5126_TGL_CoolGroup";
                        controlType = typeof(BitToggle);
                        window = FindGUIWindow(GUIPath);
                        // The redirected window, or the redirected main-menu button further down,
                        // is enabled before the control lookup.
                        if (window != null) window.Enabled = true;
                    }
                    else if (SmartMainMenuHUDUIList.Contains(GUIPath))
                    {
                        if (CSUtils.Instance.IsDisalbeDisPlay) return;

                        GameObject collect = FindGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect"));
                        if (collect == null)
                        {
                            GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
                            controlName = "5133_BTN_MainMenu";
                            controlType = typeof(BitButton);
                            window = FindGUIWindow(GUIPath);
                            if (window != null) window.SetEnableControl<BitButton>(controlName, true);
                        }
                    }
                }
            }

            if (window != null)
            {
                BitControl ctrl = window.GetControlByType(controlType, controlName);

                // Highlights only when the control exists and the window's root GameObject is
                // active in the hierarchy, so inactive windows get no box.
                if (ctrl != null && GetRootGameObject(window).activeInHierarchy)
                {
                    HighLightControl(window, ctrl, questID);
                }
            }
        }

        /// <summary>
        /// Generic form of the path-based highlighter with the same mobile redirection. controlType
        /// stays null unless a redirect sets it. In that case the redirected BitToggle or BitButton
        /// is looked up; otherwise the control is looked up as T.
        /// </summary>
        public void HighLightControl<T>(string GUIPath, string controlName, long questID)
            where T : BitControl
        {
            //HUD가 꺼져 있을 경우
            BitWindow window;
            window = FindGUIWindow(GUIPath);
            Type controlType = null;
            //모바일 하단 가이드
            if (GlobalConfig.Instance.IsMobile())
            {
                if (SmartBottomMenuHUDUIList.Contains(controlName))
                {
                    //collect mode 
                    if (CSUtils.Instance.IsDisalbeDisPlay) return;

                    //HUD 기준으로 setting
                    GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
                    window = FindGUIWindow(GUIPath);
                }

                if (window == null)
                {
                    if (SmartCoolMenuHUDUIList.Contains(GUIPath))
                    {
                        GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5126_WIN_CoolMenu");
                        controlName = "5126_TGL_CoolGroup";
                        controlType = typeof(BitToggle);
                        window = FindGUIWindow(GUIPath);
                        if (window != null) window.Enabled = true;
                    }
                    else if (SmartMainMenuHUDUIList.Contains(GUIPath))
                    {
                        if (CSUtils.Instance.IsDisalbeDisPlay) return;


                        GameObject collect = FindGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect"));
                        if (collect == null)
                        {
                            GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
                            controlName = "5133_BTN_MainMenu";
                            controlType = typeof(BitButton);
                            window = FindGUIWindow(GUIPath);
                            if (window != null) window.SetEnableControl<BitButton>(controlName, true);
                        }
                    }
                }
            }
            if (window != null)
            {

                BitControl ctrl = null;

                if (controlType == typeof(BitToggle))
                {
                    ctrl = window.GetControlByType<BitToggle>(controlName);
                }
                else if (controlType == typeof(BitButton))
                {
                    ctrl = window.GetControlByType<BitButton>(controlName);
                }
                else
                {
                    ctrl = window.GetControlByType<T>(controlName);
                }

                if (ctrl != null && GetRootGameObject(window).activeInHierarchy)
                {
                    HighLightControl(window, ctrl, questID);
                }
            }
        }

        /// <summary>
        /// Highlights the named button while player 0 has QuestID in progress. Otherwise it removes
        /// the button's highlight and the quest's click UI. Nothing happens if the window or the
        /// button is missing.
        /// </summary>
        public void OnHighLightWindowInBtn(BitWindow window, string BtnName, long QuestID)
        {
            if (window == null) return;

            BitButton btn = window.GetControlByType<BitButton>(BtnName);
            if (btn != null)
            {
                bool IsHavingQuestIng = CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(QuestID); ;
                if (IsHavingQuestIng)
                {
                    HighLightControl(window, btn, QuestID);
                }
                else
                {
                    DeHighLightControl(btn, QuestID);
                }
            }
        }

        /// <summary>
        /// Acts only while the quest is in progress: the toggle is highlighted while its Value is
        /// false and unhighlighted once it is true. Removal here deletes click UIs by control name
        /// rather than by quest id. When the quest is not in progress, the toggle is left as it is.
        /// </summary>
        public void OnHighLightWindowInTgl(BitWindow window, string TglName, long QuestID)
        {
            if (window == null) return;
            bool IsHavingQuestIng = CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(QuestID); ;

            if (IsHavingQuestIng)
            {
                BitToggle btn = window.GetControlByType<BitToggle>(TglName);
                if (btn != null)
                {
                    if (!btn.Value)
                    {
                        HighLightControl(window, btn, QuestID);
                    }
                    else
                    {
                        DeHighLightControl(btn);
                    }
                }
            }
        }

        /// <summary>
        /// Guides a step in the troops window. The toggle is highlighted while it is off, and this
        /// method does not check the quest's progress first. Once the toggle is on, its highlight
        /// is removed. If BtnName is given, the button is then passed to OnHighLightWindowInBtn
        /// after quest-specific checks. With no BtnName, quests 22, 9 and 145 each prepare or
        /// highlight a control of their own.
        /// </summary>
        public void OnHighLightTroopsWindowInTgl(BitWindow window, string TglName, string BtnName, long QuestID)
        {
            if (window == null) return;

            BitToggle btn = window.GetControlByType<BitToggle>(TglName);
            if (btn != null)
            {
                if (!btn.Value)
                {
                    HighLightControl(window, btn, QuestID);
                }
                else
                {
                    DeHighLightControl(btn, QuestID);

                    if (BtnName != string.Empty)
                    {
                        // Quest 9 returns without guiding to the button until both card images are
                        // set.
                        if (QuestID == 9)	//장비장착
                        {
                            BitDrawTexture weaponImg = window.GetControlByType<BitDrawTexture>(GlobalVar.CONST_5554_PIC_Card_Img_1);
                            BitDrawTexture bodyImg = window.GetControlByType<BitDrawTexture>(GlobalVar.CONST_5554_PIC_Card_Img_2);

                            if (weaponImg.Image == null || bodyImg.Image == null)
                            {
                                return;
                            }
                        }
                        else if (QuestID == 2)	//조련하기
                        {
                            // Quest 2 clears the button's highlight and stops while the button is
                            // disabled.
                            BitButton _bt = window.GetControlByType<BitButton>(BtnName);
                            if (!_bt.Enabled)	//조련못함
                            {
                                DeHighLightControl(_bt, QuestID);
                                return;
                            }
                        }
                        else if (QuestID == 29)   //조합하기
                        {
                            // On its first pass, quest 29 only sets IsTutorialCmdMixUI and
                            // returns, so the button is guided from the second call on.
                            if (!IsTutorialCmdMixUI)
                            {
                                IsTutorialCmdMixUI = true;
                                return;
                            }
                        }

                        OnHighLightWindowInBtn(window, BtnName, QuestID);
                    }
                    else if (QuestID == 22)	//편제표
                    {
                        BitTextureTable tst = window.GetControlByType<BitTextureTable>("5554_TST_Disposition");
                        if (tst == null)
                        {
                            return;
                        }

                        // Quest 22 needs a group at cell (1, 1). Indices 0 to 3 and 5 to 9 are
                        // marked impossible, which leaves index 4 as the only one of 0 to 9 that
                        // is not marked.
                        BitGroup group = tst.GetChild(1, 1);
                        if (group != null)
                        {
                            tst.SetImpossible(0);
                            tst.SetImpossible(1);
                            tst.SetImpossible(2);
                            tst.SetImpossible(3);
                            tst.SetImpossible(5);
                            tst.SetImpossible(6);
                            tst.SetImpossible(7);
                            tst.SetImpossible(8);
                            tst.SetImpossible(9);
                        }
                        else
                        {
                            return;
                        }

                        // The first pass for quest 22 only sets IsDispositionTutorialUI.
                        if (!IsDispositionTutorialUI)
                        {
                            IsDispositionTutorialUI = true;
                            return;
                        }
                    }
                    else if (QuestID == 9)
                    {
                        // On mobile, the item box in the first gear cell of the troops window is
                        // highlighted under CONST_TUTORIAL_TEMPQUESTID_LS.
                        if (GlobalConfig.Instance.IsMobile())
                        {
                            string guiPath=UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                            BitWindow win=FindGUIWindow(guiPath);
                            if(win!=null)
                            {
                                BitTextureTable _tst = win.GetControlByType<BitTextureTable>("5554_TXT_Gear");
                                BitGroup _cell = _tst != null ? _tst.GetChild(0, 0) : null;
                                if (_cell != null)
                                {
                                    BitBox _box = _cell.GetControlByTypeOfContainer<BitBox>(GlobalVar.CONST_5554_PIC_Item);
                                    HighLightControl(win,_box, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
                                }
                            }
                        }
                        else
                        {
                            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
                            BitWindow _gear = FindGUIWindow(guiPath);
                            // On other platforms, the gear window 5202 is opened if it is not
                            // found, then looked up again.
                            if (_gear == null)
                            {
                                this.Open_5202_WIN_Gear();
                                _gear = FindGUIWindow(guiPath);
                            }
                            BitTextureTable _tst = _gear.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                            BitGroup _cell = _tst != null ? _tst.GetChild(0, 0) : null;
                            if (_cell != null)
                            {
                                string guiPath_Troops =UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                                // When an arrow may be attached, the weapon box is highlighted
                                // while the weapon picture has no image and cleared otherwise.
                                // After that, the item box of the first gear cell in 5202 is
                                // highlighted under CONST_TUTORIAL_TEMPQUESTID_RS.
                                if (this.IsPossibleAttatchSpriteArrow())
                                {
                                    BitBox ptr_weaponBox = window.GetControlByType<BitBox>(GlobalVar.CONST_5554_PIC_Weapon);
                                    BitBox ptr_boxWeapon = window.GetControlByType<BitBox>(GlobalVar.CONST_5554_BOX_Weapon);
                                    if (ptr_weaponBox.GetImage() == null)
                                    {
                                        HighLightControl(window, ptr_boxWeapon, QuestID);
                                    }
                                    else
                                    {
                                        DeHighLightControl(ptr_boxWeapon, QuestID);
                                    }

                                    if (CSUtils.IsDebug())
                                    {
                                        Debug.Log("  call hightlight " + QuestID);
                                    }
                                    BitBox _box = _cell.GetControlByTypeOfContainer<BitBox>(GlobalVar.CONST_5202_PIC_Item);
                                    HighLightControl(_gear, _box, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RS);
                                }
                                else
                                {
                                    if (CSUtils.IsDebug())
                                    {
                                        Debug.Log("ReserveBtnHighLight " + QuestID);
                                    }

                                    // Otherwise, the highlight is retried through SGTimer one
                                    // second later, keyed by the troops window path, the 5202 item
                                    // name and QuestID.
                                    SGTimer.ReserveFunctions(1.0f, GlobalVar.ConstReserveBtnHighLight
                                   , CSPlayer.Hash(
                                           GlobalVar.ConstGUIName, guiPath_Troops
                                            , GlobalVar.ConstBtnName, GlobalVar.CONST_5202_PIC_Item
                                            , GlobalVar.ConstQuestID, QuestID)
                                         );
                                }

                            }
                        }
                    }
                    else if (QuestID == 145)
                    {
                        // Quest 145 highlights the build-up button in the first cell of the
                        // general table, if that cell exists.
                        BitTextureTable _tst = window.GetControlByType<BitTextureTable>(GlobalVar.CONST_5554_TXT_General);
                        BitGroup _cell = _tst != null ? _tst.GetChild(0, 0) : null;
                        if (_cell != null)
                        {
                            if (CSUtils.IsDebug())
                            {
                                Debug.Log("장군 강화 퀘스트 하이라ㅣ트");
                            }
                            BitButton _bt = _cell.GetControlByTypeOfContainer<BitButton>(GlobalVar.CONST_5554_BTN_GeneralBuildUp);
                            HighLightControl(window, _bt, QuestID);
                        }
                    }
                    else
                    {

                    }
                }
            }
        }
        
        /// <summary>
        /// Removes the named button's highlight only when player 0 no longer has the quest in
        /// progress.
        /// </summary>
        public void OffHighLightWindowInBtn(BitWindow window, string BtnName, long QuestID)
        {
            if (window == null) return;
            bool IsHavingQuestIng = CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(QuestID);
            if (!IsHavingQuestIng)
            {
                BitButton btn = window.GetControlByType<BitButton>(BtnName);
                if (btn != null)
                {
                    DeHighLightControl(btn, QuestID);
                }
            }
        }

        /// <summary>
        /// Mirror of OffHighLightWindowInBtn: it removes the highlight only while the quest is
        /// still in progress.
        /// </summary>
        public void StepOffHighLightWindowInBtn(BitWindow window, string BtnName, long QuestID)
        {
            if (window == null) return;
            bool IsHavingQuestIng = CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(QuestID);
            if (IsHavingQuestIng)
            {
                BitButton btn = window.GetControlByType<BitButton>(BtnName);
                if (btn != null)
                {
                    DeHighLightControl(btn, QuestID);
                }
            }
        }

        /// <summary>
        /// Deletes the box from the control's parent and drops the parent from highLightedCtl. Then
        /// it deletes the click UI for questID; that call runs even when control is null or its
        /// parent is not a container.
        /// </summary>
        public void DeHighLightControl(BitControl control, long questID)
        {
            if (control != null && control.Parent is BitContainerControl)
            {
                BitContainerControl parent = control.Parent as BitContainerControl;

                if (parent != null)
                {
                    parent.DeleteChild<BitAniBox>("HighLightAniBox123");

                    DeleteHightLightCtl(parent);
                }
            }

            DeleteMouseLeftClickUI(questID);
        }

        /// <summary>
        /// Looks the control up by path and name, then removes its highlight for questID. If the
        /// window or the control is missing, the click UI is left in place.
        /// </summary>
        public void DeHighLightControl<T>(string guiPath, string controlName, long questID) where T : BitControl
        {
            BitWindow window = FindGUIWindow(guiPath);
            if (window != null)
            {
                BitControl control = window.GetControlByType<T>(controlName);
                if (control != null)
                {
                    DeHighLightControl(control, questID);
                }
            }
        }
        
        /// <summary>
        /// Removes the highlight along with the click UIs registered under this control's name.
        /// </summary>
        public void DeHighLightControl(BitControl control)
        {
            DeHighLightControl(control, true);
        }
        
        /// <summary>
        /// Clears the highlight of every control in container whose type is in
        /// _hightLightCtrlTypeList. InitHightLightCtrlTypeList must have run, or nothing is found.
        /// </summary>
        public void DeHighLightControls(BitContainerControl container)
        {
            foreach (BitControl control in container.GetControlByTypes(_hightLightCtrlTypeList))
            {
                DeHighLightControl(control);
            }
        }
        
		/// <summary>
		/// Walks highLightedCtl by index and removes the highlight of each visited control. It then
		/// clears the list, so entries whose removal did not delete them are dropped as well.
		/// </summary>
		public void DeHighLightControlFromAllControl()
        {
			for(int ctl_i=0;ctl_i<highLightedCtl.Count;ctl_i++)
			{
                DeHighLightControl(highLightedCtl[ctl_i]);
			}
			
			highLightedCtl.Clear();
        }
		
        //기존 하이라이트 문제발생함
        public void SleepHighLightControl()
		{
			// Takes down a highlight for now and schedules it to return. It reads the first
			// mouse-left UI on the inventory and looks for a tracked control whose name equals its
			// ParentName. If that control is exactly a BitButton, or the entry is 5202_PIC_Item
			// for quest 9, the highlight and its click UI are removed and a re-highlight is
			// reserved. With no inventory entry, nothing happens.
			_MouseLeftUIInventoryInfo MouseLeftUIInventoryInfo=GetFirstMouseLeftUIOnInventory();

                if (MouseLeftUIInventoryInfo != null)
                {		
                    for (int ctl_i = 0; ctl_i < highLightedCtl.Count; ctl_i++)
                    {
                        if (highLightedCtl[ctl_i] != null)
                        {							
                            if (CSUtils.IsDebug())
                            {
                                Debug.Log("SleepHighLightControl " + MouseLeftUIInventoryInfo.ParentName + " == " + highLightedCtl[ctl_i].name);
                            }
                            if (MouseLeftUIInventoryInfo.ParentName == highLightedCtl[ctl_i].name)
                            {
                                if (CSUtils.IsDebug())
                                {
                                    Debug.Log("SleepHighLightControl " + MouseLeftUIInventoryInfo.ParentName + " " + MouseLeftUIInventoryInfo.QuestID);
                                }
                                // GetType() is compared exactly, so it matches only controls whose
                                // runtime type is BitButton itself, not derived types.
                                if (highLightedCtl[ctl_i].GetType() == typeof(BitButton) || (MouseLeftUIInventoryInfo.ParentName == "5202_PIC_Item" && MouseLeftUIInventoryInfo.QuestID == 9))
                                {
                                    DeHighLightControl(highLightedCtl[ctl_i]);
                                    // The root GameObject's name becomes the GUI name for the
                                    // reserved call, and the method returns after the first match
                                    // it schedules.
                                    GameObject guiObject= GetRootGameObject(highLightedCtl[ctl_i]);
                                    SGTimer.ReserveFunctions(1.0f, GlobalVar.ConstReserveBtnHighLight
                                    , CSPlayer.Hash(
                                            GlobalVar.ConstGUIName, guiObject.name
                                            , GlobalVar.ConstBtnName, highLightedCtl[ctl_i].name
                                            , GlobalVar.ConstQuestID, MouseLeftUIInventoryInfo.QuestID)
                                            );

                                    if (CSUtils.IsDebug())
                                    {
                                        Debug.Log("highLightedCtl[i] " + guiObject.name + " " + highLightedCtl[ctl_i].name);
                                    }
                                    return;
                                }
                            }

                            if (CSUtils.IsDebug())
                            {
                                Debug.Log("SleepHighLightControl failed " + highLightedCtl[ctl_i].name);
                            }

                        }
                    }
                }
		}
		
		/// <summary>
		/// Deletes the box from the control's parent, and drops the parent from highLightedCtl only
		/// when a box was actually deleted. With isDeleteClickUI true, click UIs tied to the
		/// control's name are removed too, whether or not a box existed. That happens only when the
		/// parent is a container.
		/// </summary>
		public void DeHighLightControl(BitControl control, Boolean isDeleteClickUI)
		{
			if(control!=null && control.Parent is BitContainerControl) {
				BitContainerControl parent = control.Parent as BitContainerControl;
				
				if(parent!=null) {
					if( parent.DeleteChild<BitAniBox>("HighLightAniBox123") )
					{
						DeleteHightLightCtl(parent);
					}
		
                    if (isDeleteClickUI)
                    {
                        DeleteMouseLeftUIByParentName(control.name);
                    }
				}
			}
		}
		
		/// <summary>
		/// Finds the control of type T by name in window and removes its highlight and name-based
		/// click UIs. A null window or a missing control does nothing.
		/// </summary>
		public void DeHighLightControl<T>(BitWindow window, string controlName) where T : BitControl
		{
			if(window==null){
				return;	
			}
			
			BitControl control=window.GetControlByType<T>(controlName); 
            if(control != null) 
            {
                DeHighLightControl(control, true);
            }
		}
		
		/// <summary>
		/// Path form: a path with no open window reaches the null-window return above.
		/// </summary>
		public void DeHighLightControl<T>(string GUIPath, string controlName) where T : BitControl
		{
			this.DeHighLightControl<T>(FindGUIWindow(GUIPath) , controlName);
		}

    }
}

/*
 * Button-click handlers for many windows, all in one part of the GUI manager. Most handlers read
 * an id stored on the clicked control or its window in VarkeyValue and check that it is positive.
 * They then do one of three things: send a request through CSGameConnector or TradeManager, raise
 * a confirmation message through MsgSystem with a key string and an argument array, or close and
 * open windows. The handlers share the trade paging and sort fields, the compete-order flag and
 * m_AutoBattleTargetID with the rest of the class. The halidom gain handler schedules delayed
 * calls through SGTimer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
public partial class GUIManager
{
	// 돌발행동
	private void ButtonClicked_5324_BTN_Acceptance( BitControl source )
	{
		// 결투 수락
		long AID = CSPlayer.Instance.GetAID();
		// The duel id comes from the clicked control. The SendVarOne call has to go out before the
		// accept command, so the id is staged under the reserved key first. The notice window is
		// removed last, with no delay.
		long DuleAID = source.VarkeyValue;
		
		// 서버에 전달 정보 설정( 요청할 수 있도록 준비를 한다. )
		CSGameConnector.Instance.SendVarOne( 17,
		                                    DuleAID,				// 예약된 Variable KEY
		                                    VarOwnerType.DataVarValueList,
		                                    AID );
		
		// 결투 수락 요청!!
		CSGameConnector.Instance.SendCommandOne( PacketCommandID.CMD_DULE_ACCEPT,
		                                        VarOwnerType.CommandOwnerType,
		                                        AID );
		
		// 돌발행동 삭제하기
		DeleteGUIObject( source.ParentWindow, 0f );
	}
	
	// 돌발행동
	private void ButtonClicked_5324_BTN_Refusal( BitControl source )
	{
		// For a zero or negative id, no refusal is sent, but the notice window is still closed.
		// Clicking the button therefore always dismisses the notice.
		long DuleAID = source.VarkeyValue;
		
		if( DuleAID > 0 )
		{
			// 결투 거절
			RequestDuleRefusal( DuleAID );
		}
		
		// 돌발행동 삭제하기
		DeleteGUIObject( source.ParentWindow, 0f );
	}
	
	// 최근 비무 기록 : 정탐
	private void ButtonClicked_5324_BTN_Spy( BitControl source )
	{
		// The same check and request are made by the 5346 spy button below. Ids of zero or less
		// are ignored.
		long QuickDuleDefenderAID = source.VarkeyValue;
		if( QuickDuleDefenderAID > 0 )
		{
			// 공격시도나 방어나 동일한 정보를 표시하므로 특별히 구별하지 않고 방어진영 정탐을 수행한다.
			Request_OtherPlayerInfo( QuickDuleDefenderAID, FormationType.OFFENSE );
		}
	}
	
	// 최악 비무 기록 : 정탐
	private void ButtonClicked_5346_BTN_Spy( BitControl source )
	{
		long QuickDuleDefenderAID = source.VarkeyValue;
		if( QuickDuleDefenderAID > 0 )
		{
			// 공격시도나 방어나 동일한 정보를 표시하므로 특별히 구별하지 않고 방어진영 정탐을 수행한다.
			Request_OtherPlayerInfo( QuickDuleDefenderAID, FormationType.OFFENSE );
		}
	}
	
	// [5293] 맵 선택 배경 리스트 출력
	private void ButtonClicked_5293_BTN_AllBG( BitControl source )
	{
		// The 5570 END button makes this same call, so both buttons bring the map background list
		// back.
		AddScenarioMapBG();
	}
	
	// [5570] < 시나리오 모험하기 >
	private void ButtonClicked_ScenarioGoToBtn(BitControl source)
	{
		// The scenario to switch to is the VarkeyValue of the clicked button. Each platform then
		// takes a different path for the map UI.
		CSGameConnector.Instance.RequestChangePlayScenario(source.VarkeyValue);
		
		// 배경화면을 2번 터치 했을시 Scenario창이 다시 생기게 하기 위함
		// 5570_BTN_ArrowLeft
		if(GlobalConfig.Instance.IsMobile() == true)
		{
			// On mobile, the scenario background window is destroyed at once (delay 0).
			string GUIstring = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5570_WIN_ScenarioBG");
			
			DeleteGUIObject(GUIstring, 0.0f);
		}
		else {
			// On desktop, the window stays and DisableSceAllMapBtn is called with 2.0f.
			DisableSceAllMapBtn(2.0f);
		}
	}
	
	// [5570] 시나리오 창 사라지는 버튼
	private void ButtonClicked_5570_BTN_END(BitControl source)
	{
		AddScenarioMapBG();
	}

	/// <summary>
	/// Shows the mix-grade warning for the grade chosen in the dropdown. Nothing happens if the
	/// window or the list is missing.
	/// </summary>
	private void ButtonClicked_5554_BTN_MixGrade(BitControl source)
	{
		BitWindow targetwin = GetWindow(source);
		if (null == targetwin)
		{
			return;
		}
		BitDropDownList mixList = targetwin.GetControlByType<BitDropDownList>("5554_DDL_MixGradeList");
		if (null != mixList)
		{
			int MixGuideIndex = (int)mixList.GetSelectedKeyLong();
			// The bound is exclusive, so only grades 1 through 8 pass. Picking 3 sends {3, filter,
			// 3, 3, 3}; picking 0 or 9 does nothing.
			int MaxGuideIndex = 9;
			//현재는 1~8투구 위계 보유
			if (MixGuideIndex > 0 &&
			    MixGuideIndex < MaxGuideIndex)
			{
				// A negative dropdown value is clamped to 0 by Math.Max, so -1 becomes 0 in the
				// message.
				long allItems = Math.Max(targetwin.GetSelectedDownListValue("5554_DDL_GeneralFilterList"), 0);
				
				MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_MIX_GRADE_WARNING", 0, 2, new object[]{MixGuideIndex, allItems, MixGuideIndex, MixGuideIndex, MixGuideIndex});
			}
		}
	}

	/// <summary>
	/// Finds the halidom window by path, then its swap group, then the SwapItemEffect component on
	/// that group. It returns null if any of the three is missing, since the as-cast also gives
	/// null when the component is absent.
	/// </summary>
	public SwapItemEffect GetSwapBoxEffectComponent()
	{
		string GUIstring = UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5421_WIN_Halidom");
		BitWindow halidomWin = FindGUIWindow(GUIstring);

		if (null != halidomWin)
		{
			BitGroup effectGroup = halidomWin.GetControlByType<BitGroup>("5421_GRP_SwapReturnItem");
		
			if (null != effectGroup)
			{
				SwapItemEffect swapBoxEffect = effectGroup.GetComponent(typeof(SwapItemEffect)) as SwapItemEffect;
				return swapBoxEffect;
			}
		}

		return null;
	}

	/* 성물 획득 버튼 */
	private void ButtonClicked_5421_BTN_Gain(BitControl source)
	{
		// 2파츠 조각 인덱스얻기, 반환될 아이템 슬롯, 효과 아이템 슬롯, 해당 성물의 아이템 인덱스 얻기
		long HALIDOMSET_INDEX = source.VarkeyValue;
		
		// Set indexes of zero or less are ignored before any table lookups.
		if (HALIDOMSET_INDEX <= 0)
		{
			return;
		}

		// This is the number of parts the player's nation holds for this set. Only an exact match
		// with the constant lets the handler go on; lower and higher counts both return.
		long MapLockUIValue = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetHalidomSetCount(HALIDOMSET_INDEX);


		// 성물의 2파츠가 모두 획득되지 않았다면 성물획득이 불가능하므로 
		// 최근에 셋트가 완성된 경우 활동아이디가 슬롯에 설정되어 있을 수 있으므로 
		// 그런경우에는 동작하지 않는다. 가령 2파츠 조각 중 하나만 가지고 있는 상태에서 획득버튼을 누르면 적용되지 않음...
		if (MapLockUIValue != GlobalVar.CONST_MAX_BALLIDOMCOUNT)
		{
			return;
		}

		// The HalidomSet table gives three returned item ids for this set index. All three must be
		// positive, or nothing is scheduled and no effect starts.
		long HALISET_RETURN_ITEM1 = CSVDataParser.Instance.GetCSVIntData("HalidomSet", "HALISET_RETURN_ITEM1", HALIDOMSET_INDEX);
		long HALISET_RETURN_ITEM2 = CSVDataParser.Instance.GetCSVIntData("HalidomSet", "HALISET_RETURN_ITEM2", HALIDOMSET_INDEX);
		long HALISET_RETURN_ITEM3 = CSVDataParser.Instance.GetCSVIntData("HalidomSet", "HALISET_RETURN_ITEM3", HALIDOMSET_INDEX);
		
		if (HALISET_RETURN_ITEM1 > 0 &&
		    HALISET_RETURN_ITEM2 > 0 &&
		    HALISET_RETURN_ITEM3 > 0)
		{
			// Both timers use the same 3.4 second delay. The mix request carries the set index
			// hashed under HALIDOMID, and the stop call ends the spin effect.
			float SpinAniMationTime = 3.4f;
			SGTimer.ReserveFunctions(SpinAniMationTime, "RequestMixHalidom", CSPlayer.Hash("HALIDOMID", HALIDOMSET_INDEX)); // 수신시 회전이 멈춤

			// The timers are reserved before the effect starts. They still fire if no effect
			// component is found below.
			SGTimer.ReserveFunctions(SpinAniMationTime, "StopSwapBoxEffect", null);
			
			// The icons for the three returned items come from the ITEM_ICON column of the Item
			// table. They are passed to the effect in the same order as the items.
			string ItemIcon1 = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", HALISET_RETURN_ITEM1 );
			string ItemIcon2 = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", HALISET_RETURN_ITEM2 );
			string ItemIcon3 = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", HALISET_RETURN_ITEM3 );
			
			// 성물획득시 아이템(새전각) 효과
			SwapItemEffect SwapBoxEffect = GetSwapBoxEffectComponent();

			if (null != SwapBoxEffect)
			{
				SwapBoxEffect.StartSwapEffect(ItemIcon1, ItemIcon2, ItemIcon3);
			}			
		}
	}
	
	//교환 아이템인지 체크하는 함수
	private bool CheckHalidomItem(long itemID)
	{
		// Returns true for fifteen fixed ids: 52034 through 52043 in two runs of five, plus 51006
		// through 51010. Any other id returns false; for example, 52044 and 51005 are both false.
		if(itemID == 52034 ||
		   itemID == 52035 ||
		   itemID == 52036 ||
		   itemID == 52037 ||
		   itemID == 52038 )
			return true;

		if(itemID == 52039 ||
		   itemID == 52040 ||
		   itemID == 52041 ||
		   itemID == 52042 ||
		   itemID == 52043 )
			return true;

		if(itemID == 51006 ||
		   itemID == 51007 ||
		   itemID == 51008 ||
		   itemID == 51009 ||
		   itemID == 51010 )
			return true;

		return false;
	}

	// 재물대회 참가
	private void ButtonClicked_5325_BTN_InitVisit( BitControl source )
	{
		// 5325 BTN_InitVisit << 재물 결투서 접수처 Button
		// 재물 결투서 함에 가자
		long nextComputeTime = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (int)FIELD_VALUE.NATION_LAST_COMPETE_DATE);

		// 잔여 시간 - 결투서 획득 쿨타임
		DateTime CompeteDate = CSUtils.GetConvertedDateTimeFromLong(nextComputeTime);
		
		// The time left is the stored next-compete date minus the server-synced current time.
		TimeSpan time1 = CompeteDate - CSPlayer.Instance.GetCurSyncTime();
		
		long remeningTime = 0;
		
		// A zero or past difference counts as no wait. Only a positive difference is turned into
		// whole seconds, with fractions cut off by the cast.
		if(time1.CompareTo(new TimeSpan(0)) > 0) //current time보다 next compete time이 크면.
		{
			remeningTime = (long)time1.TotalSeconds;
		}
		else
		{
			remeningTime = 0;
		}							
		
		if (remeningTime > 0)
		{
			// The divisor is read from column TIME_COST_PER1GOLD of the TimeLine table, at row key
			// 61.
			long requiredGold = CSVDataParser.Instance.GetCSVIntData("TimeLine", "TIME_COST_PER1GOLD", 61);

			// Integer division plus one. With 125 seconds left and a divisor of 60, 125 / 60 is 2,
			// and adding 1 gives a cost of 3.
			long requiredGold2 = remeningTime / requiredGold + 1; //buffer
			
			if (requiredGold2 <= 0)
			{
				// 재물대회 신청, 비무 상대 OR 보상 수령 처리				
				CSGameConnector.Instance.RequestCompeteList();
			}
			else
			{
				// While a wait remains, the handler only shows the cost message. The compete list
				// is requested directly only when no time is left.
				MsgSystem.Instance.OnMsg("NSYS_COMPETE_INIT", requiredGold2);
			}
		}
		else
		{
			// 재물대회 신청, 비무 상대 OR 보상 수령 처리			
			CSGameConnector.Instance.RequestCompeteList();
		}
	}

	// 재물결투서	화폐 수령
	private void ButtonClicked_5325_BTN_Gain( BitControl source )
	{
		// Only raises the message; any claim happens through the message flow.
		MsgSystem.Instance.OnMsg("NSYS_COMPETE_GAIN");
	}

	// 재물대회 도전
	void ButtonClicked_5325_BTN_Challenge( BitControl source )
	{
		// 줄번호 얻기
		int row = BitTextureTable.GetColumnFromName(source.Parent.name) + 1;
		
		// Row is the column index from the parent's name plus one, so it starts at 1. The defender
		// id comes from the button.
		long DefenserAID = source.VarkeyValue;
		// 2. 상대와 나의 포인트 얻어오기.
		
		if (DefenserAID > 0)
		{
			// WinPoint stays 0 if either player's info is missing. The challenge message is still
			// shown, with 0 points.
			long WinPoint = 0;

			PlayerInfoManager Atter = CSPlayer.Instance.GetPlayerInfo( CSPlayer.Instance.GetAID() );
			PlayerInfoManager Deffer = CSPlayer.Instance.GetPlayerInfo( DefenserAID );
			
			if( Atter != null && Deffer != null )
			{
				// 공격자 포인트 얻기
				long AtkerPt = Atter.GetPlayerData(0, (int)FIELD_VALUE.NATION_COMPETE_POINT);
				
				// 방어자 포인트 얻기
				long DefserPt = Deffer.GetPlayerData(0, 21168);
				
				// 승리했을 때 최대포인트보다 높을 수 없다.
				WinPoint = GlobalVar.Instance.GetWinnerCompetePoint( AtkerPt, DefserPt );
			}
			// The defender id appears twice in the arguments, in the order {defender, row,
			// defender, points}.
			MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_COMPETE_CHALLENGE", 0, 2, new object[]{DefenserAID, row, DefenserAID, WinPoint});
		}
	}
	
	// 재물대회 랭킹전체 보기
	void ButtonClicked_5325_BTN_Order( BitControl source )
	{
		// 전체 보기에서도 자기 등수 현황이 들어가야하므로 요청해준다
		IsCompeteOrderRequest = true;
		Open_5500_WIN_MyRanking();
		// The submenu id 100 is passed as it stands, after the ranking window has been opened.
		OpenSubMenu( 100 );
	}
	
	/**********************************
	 * 이동버튼 선택(5326_WIN_Warning)
	 **********************************/
	
	// 5326_WIN_Warning - '명령권에서 이동하기' 버튼클릭
	private void ButtonClicked_5326_BTN_MoveCmd( BitControl source )
	{
		// Each move button on the warning window first destroys the warning window and then opens
		// its target: the pub tab here, and the troops, store and strengthen windows in the
		// handlers below.
		DeleteGUIObject(source.ParentWindow , 0.0f); // 버튼정보부터 삭제하고
		Open5555_WIN_Pub("5555_TAB_Pub"); // 사랑방 창을 연다. 	
	}

	// 5326_WIN_Warning - '무술에서 이동'하기 버튼 클릭
	private void ButtonClicked_5326_BTN_MoveSkill( BitControl source )
	{
		DeleteGUIObject(source.ParentWindow , 0.0f); // 버튼정보부터 삭제하고

		// Opens the troops window on its general tab.
		Add_5554_WIN_Troops("5554_TAB_General");
	}
	
	// 5326_WIN_Warning - '보급창에서 이동'하기 버튼 클릭
	private void ButtonClicked_5326_BTN_MoveStore( BitControl source )
	{
		DeleteGUIObject(source.ParentWindow , 0.0f); // 버튼정보부터 삭제하고

		// "판매함으로 이동"
		Add_5367_WIN_Store("5367_TAB_Silver");
	}

	/* 5326_WIN_Warning - 강화창에서 이동하기 버튼 클릭 */
	private void ButtonClicked_5326_BTN_MoveStrengthen(BitControl source)
	{
		DeleteGUIObject(source.ParentWindow , 0.0f); // 버튼정보부터 삭제하고
		// Opens the gear strengthen window; no tab is passed.
		Add_5366_WIN_StrengthenGear();	
	}

	/**********************************
	 * 거래소 출력 구간(5576_WIN_Trade)
	 **********************************/
	
	private void ButtonClicked_5576_BTN_Registration(BitControl source)
	{	
		// The player's item and commander trade counts are cached on TradeManager before the
		// registration window opens.
		TradeManager.Instance.MyGoodsItemCount = TradeManager.Instance.GetTradeTypeCount(TRADE_TYPE.Item);
		TradeManager.Instance.MyGoodsCmdCount = TradeManager.Instance.GetTradeTypeCount(TRADE_TYPE.Commander);
	
		// On mobile, the trade window's GameObject is deactivated. On desktop, the HUD is turned
		// off and the window is disabled. The 5577 End handler undoes each path.
		if(GlobalConfig.Instance.IsMobile() == true)
		{
			// 기존 거래소 UI를 없앤다.
			GameObject TradeWindow = FindGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade"));
			if(TradeWindow != null)
			TradeWindow.SetActive(false);
		}
		else
		{
			// HUD UI 꺼줘야됨.
			DisableAllHUDUI();
			
			SetWindowEnable(UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade"), false);
		}

		Open5577_WIN_TradeRegistration();
	}

	private void ButtonClicked_5576_BTN_AddSlot( BitControl source )
	{
		// The current slot count is capped at 4; at 4 or more, only the max-slot message is shown.
		// Below that, the cost for the next slot is worked out from the current count and shown in
		// the confirmation message. The 5577 AddSlot button does the same.
		long nCurSlotCount = CSPlayer.Instance.GetPlayerData( 0, (int)FIELD_VALUE.NATION_TRADE_SLOT_COUNT );

		if (nCurSlotCount >= 4)
		{
			MsgSystem.Instance.OnMsg("TRDSYS_TRADESLOT_MAX");
			return;
		}

		long nGold = AddTradeSlotGold(nCurSlotCount);

		MsgSystem.Instance.OnMsg("TRDSYS_SLOTADD_TRADE", nGold);
	}

	private void ButtonClicked_5576_BTN_CmdSearch( BitControl source )
	{
		// Search and Refresh do the same thing: reset the sort column to 0 and the page to 1, then
		// request a fresh commander list.
		TradeSortcolumn = 0;
		_tradeCurpage = 1;

		RequestCommanderList( false );
	}

	private void ButtonClicked_5576_BTN_CmdRefresh( BitControl source )
	{
		TradeSortcolumn = 0;
		_tradeCurpage = 1;
		
		RequestCommanderList( false );
	}

	private void ButtonClicked_5576_BTN_CmdReset( BitControl source )
	{
		// Resets the commander search inputs and then refills both dropdowns, so they show the
		// reset values.
		InitTradeCmdSearch();

		Update_5576_DDL_CmdSearchTypeList();
		Update_5576_DDL_CmdSearchCountryList();
	}
	
	private void ButtonClicked_5576_BTN_ItemSearch( BitControl source )
	{
		// Same reset-then-request steps as the commander search, for the item list.
		TradeSortcolumn = 0;
		_tradeCurpage = 1;

		RequestItemList( false );
	}

	private void ButtonClicked_5576_BTN_ItemReset( BitControl source )
	{
		// Only the grade dropdown is refilled after the item search reset.
		InitTradeItemSearch();
		
		Update_5576_DDL_ItemSearchGradeList();
	}

	private void ButtonClicked_5576_BTN_ItemRefresh (BitControl source )
	{
		TradeSortcolumn = 0;
		_tradeCurpage = 1;
		
		RequestItemList( false );
	}

	// 거래삐버튼
	private void ButtonClicked_5576_BTN_ItemBuy( BitControl  source )
	{
		// The trade id is on the button. If no trade with that id is found, nothing is shown.
		long TradeAID = source.VarkeyValue;
		
		Trade trade = TradeManager.Instance.FindTrade(TradeAID);
		
		if (trade != null)
		{
			long itemID = TradeManager.Instance.GetTradeItemOriginalID(TradeAID);
			
			long amount; trade.GetData((int)FIELD_VALUE.TRD_AMOUNT, out amount);
			
			// The purchase confirmation gets the trade id, the item's original id and the trade
			// amount.
			MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_TRADE_BUY_ITEM", 0, 1, new object[]{TradeAID, itemID, amount});
		}
	}

	private void ButtonClicked_5576_BTN_ItemHold( BitControl source )
	{
		long TradeAID = source.VarkeyValue;

		// Hold sends flag 1 and Free sends flag 0 to the same request. The commander Hold and Free
		// buttons below do the same.
		TradeManager.Instance.RequestTraadeGoodsHold(TradeAID, 1);
	}

	private void ButtonClicked_5576_BTN_ItemFree( BitControl source )
	{
		long TradeAID = source.VarkeyValue;
		
		TradeManager.Instance.RequestTraadeGoodsHold(TradeAID, 0);
	}

	private void ButtonClicked_5576_BTN_CmdBuy( BitControl source )
	{
		long TradeAID = source.VarkeyValue;
		
		Trade trade = TradeManager.Instance.FindTrade(TradeAID);
		
		if (trade != null)
		{
			// The commander's original id is the row key for its CMD_NATION lookup in the
			// Commander2 table.
			long CmdOrigin = TradeManager.Instance.GetTradeCmdOriginalID(TradeAID);
			
			long amount; trade.GetData((int)FIELD_VALUE.TRD_AMOUNT, out amount);
			
			// 무장계급에 따라 거래 비용이 다름
			// 거래 지역에 따라 구입 비용이 다름
			long nationIdx = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (int)FIELD_VALUE.NATION_SELECT_COUNTRY);
			// Both the player's selected country and the commander's nation are mapped to flag
			// ids, so they can be compared.
			long browsNationID = GetCountryIDtoCountryFlagID(nationIdx);
			
			long nation = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_NATION", CmdOrigin);
			long tradeNationID = GetCountryIDtoCountryFlagID(nation);
			
			// A commander from the shared country always gets the normal buy message. The
			// foreigner message is used only when the flags differ and neither is shared; for
			// example, player flag A and commander flag B. All three paths pass the same
			// arguments.
			if( tradeNationID == GlobalVar.CONST_COUNTRY_Share )
			{
				// 공유 용병단은 용병단 비용으로 구입함
				MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_TRADE_BUY_CMD", 0, 1, new object[]{TradeAID, CmdOrigin, amount});
			}
			else
			{
				if(browsNationID != tradeNationID)
				{
					MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_PURCHASE_FOREIGNER", 0, 1, new object[]{TradeAID, CmdOrigin, amount});
				}
				else
				{
					MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_TRADE_BUY_CMD", 0, 1, new object[]{TradeAID, CmdOrigin, amount});
				}
			}
		}
	}

	private void ButtonClicked_5576_BTN_CmdHold( BitControl source )
	{
		long TradeAID = source.VarkeyValue;
		
		TradeManager.Instance.RequestTraadeGoodsHold(TradeAID, 1);
	}

	private void ButtonClicked_5576_BTN_CmdFree( BitControl source )
	{
		long TradeAID = source.VarkeyValue;
		
		TradeManager.Instance.RequestTraadeGoodsHold(TradeAID, 0);
	}

	private void ButtonClicked_5576_BTN_GoodsComplete( BitControl source)
	{
		// Without player info, the handler does nothing.
		PlayerInfoManager curPlayerInfo = GetPlayerInfo();
		
		if (curPlayerInfo == null)
			return;
		
		ItemComponent havingItem = curPlayerInfo.GetMyNation().GetFirstItem(GlobalVar.CONST_TRADEDISCOUNT_ITEMID);
		
		// With no discount item, the money request is sent at once with 0. With the item, a coupon
		// confirmation is shown instead, carrying the value read from GlobalInfo.
		if (havingItem == null)
		{
			TradeManager.Instance.RequestTraadeGetMoney(source.VarkeyValue, 0);
		}
		else
		{
			long discountfieldloket; GlobalInfo.Instance.GetData(20432, out discountfieldloket);
			
			MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_USECOUPON_COMMISSION", 0, 1, new object[]{source.VarkeyValue, discountfieldloket});
		}
	}

	/// <summary>
	/// Commander and item trades get different cancel confirmations. Trades of any other type, or
	/// ids with no trade found, do nothing.
	/// </summary>
	private void ButtonClicked_5576_BTN_GoodsCancel( BitControl source )
	{
		long TradeAID = source.VarkeyValue;
		
		Trade trade = TradeManager.Instance.FindTrade(TradeAID);
		
		if (trade != null)
		{
			if (trade.GetMyType() == TRADE_TYPE.Commander)
			{
				long CmdOrigin = TradeManager.Instance.GetTradeCmdOriginalID(TradeAID);
				
				MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_SELLINGCMD_CANCEL", 0, 1, new object[]{TradeAID, CmdOrigin});
			}
			else if (trade.GetMyType() == TRADE_TYPE.Item)
			{
				long itemID = TradeManager.Instance.GetTradeItemOriginalID(TradeAID);
				
				MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_SELLINGITEM_CANCEL", 0, 1, new object[]{TradeAID, itemID});
			}
			else
			{
			
			}
		}
	}

	/// <summary>
	/// Same type split as the cancel button, but with the period-over messages.
	/// </summary>
	private void ButtonClicked_5576_BTN_GoodsPeriod( BitControl source )
	{
		long TradeAID = source.VarkeyValue;
		
		Trade trade = TradeManager.Instance.FindTrade(TradeAID);
		
		if (trade != null)
		{
			if (trade.GetMyType() == TRADE_TYPE.Commander)
			{
				long CmdOrigin = TradeManager.Instance.GetTradeCmdOriginalID(TradeAID);
				
				MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_PERIOD_OVER_CMD", 0, 1, new object[]{TradeAID, CmdOrigin});
			}
			else if (trade.GetMyType() == TRADE_TYPE.Item)
			{
				long itemID = TradeManager.Instance.GetTradeItemOriginalID(TradeAID);
				
				MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_PERIOD_OVER_ITEM", 0, 1, new object[]{TradeAID, itemID});
			}
			else
			{
				
			}
		}
	}

	/// <summary>
	/// Uses the same selling-cancel messages as the cancel button above.
	/// </summary>
	private void ButtonClicked_5576_BTN_GoodsWaiting( BitControl source )
	{
		long TradeAID = source.VarkeyValue;
		
		Trade trade = TradeManager.Instance.FindTrade(TradeAID);
		
		if (trade != null)
		{
			if (trade.GetMyType() == TRADE_TYPE.Commander)
			{
				long CmdOrigin = TradeManager.Instance.GetTradeCmdOriginalID(TradeAID);
				
				MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_SELLINGCMD_CANCEL", 0, 1, new object[]{TradeAID, CmdOrigin});
			}
			else if (trade.GetMyType() == TRADE_TYPE.Item)
			{
				long itemID = TradeManager.Instance.GetTradeItemOriginalID(TradeAID);
				
				MsgSystem.Instance.OnMsgSetKeyvalue("TRDSYS_SELLINGITEM_CANCEL", 0, 1, new object[]{TradeAID, itemID});
			}
			else
			{
				
			}
		}
	}

	private void ButtonClicked_5576_BTN_GoodsHold( BitControl source )
	{
	}

	private void ButtonClicked_5576_BTN_ItemArrowLeft(BitControl source)
	{
		// The item and commander arrow buttons all step the same TradeCurpage property, by -1 or
		// +1.
		TradeCurpage--;
	}

	private void ButtonClicked_5576_BTN_ItemArrowRight( BitControl source )
	{
		TradeCurpage++;
	}


	
	private void ButtonClicked_5576_BTN_CmdArrowLeft( BitControl source )
	{
		TradeCurpage--;
	}
	
	private void ButtonClicked_5576_BTN_CmdArrowRight( BitControl source )
	{
		TradeCurpage++;
	}
	
	/**********************************
	 * 거래소 등록구간(5577_WIN_TradeRegistration)
	 **********************************/
	
	private void ButtonClicked_5577_BTN_End(BitControl source)
	{
		// The registration window is destroyed first. The trade window is restored only if it
		// still exists; otherwise, only the registration window closes.
		DeleteGUIObject(source.ParentWindow, 0.0f);

		GameObject TradeWindow = FindGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade"));
		if(TradeWindow != null)
		{
			if(GlobalConfig.Instance.IsMobile() == true)
			{
				// On mobile, the deactivated object is turned back on and enabled. Its group is
				// then redrawn for the toggle that is currently selected.
				TradeWindow.SetActive(true); // 다시 X눌러서 출력
				
				SetWindowEnable(UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade"), true);

				// 5576 갱신해줌.
				UpdateTradeGroup(GetWindow(TradeWindow), TradeViewController.Instance.CurSelectedTogglName);
			}
			else
			{
				// On desktop, the HUD menu is rebuilt before the trade window is enabled again.
				InitHUDMenu();

				SetWindowEnable(UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade"), true);
			}
		}
	}

	private void ButtonClicked_5577_BTN_AddSlot( BitControl source )
	{
		// Same cap of 4 and cost message as the 5576 AddSlot button.
		long nCurSlotCount = CSPlayer.Instance.GetPlayerData( 0, (int)FIELD_VALUE.NATION_TRADE_SLOT_COUNT );
		
		if (nCurSlotCount >= 4)
		{
			MsgSystem.Instance.OnMsg("TRDSYS_TRADESLOT_MAX");
			return;
		}
		
		long nGold = AddTradeSlotGold(nCurSlotCount);
		
		MsgSystem.Instance.OnMsg("TRDSYS_SLOTADD_TRADE", nGold);
	}

	//등록버튼
	private void ButtonClicked_5577_BTN_Registration( BitControl source )
	{
		// Registration needs the window. The price is parsed from the price field with
		// CSVStream.GetInt.
		BitWindow targetwin = GetWindow(source);
		if (null == targetwin)
			return;
		
		BitBox box = Get5577_BOX_Goods();
		BitTextField field = targetwin.GetControlByType<BitTextField>("5577_TXF_Price");
		long GoldValue = CSVStream.GetInt(field.Text);
		
		// The goods box holds either a commander id or an item EID. Which one it holds decides how
		// the id is looked up. Other types show no message.
		TRADE_TYPE type = (TRADE_TYPE)Get5577_BOX_GoodsType();
		if (type == TRADE_TYPE.Commander)
		{
			// For a commander, its CMD_ID is shown in the message together with the price.
			Commander cmd = CSPlayer.Instance.GetCommander(box.VarkeyValue);
			long cmdID; cmd.GetData( (int)FIELD_VALUE.CMD_ID, out cmdID );

			MsgSystem.Instance.OnMsg("TRDSYS_REGISTRATION_CMD", cmdID, GoldValue); // CMD Register 
		}
		else if (type == TRADE_TYPE.Item)
		{
			// For an item, the lookup is by EID, and its ITEM_KEY goes into the message.
			ItemComponent item = CSPlayer.Instance.GetItemByEID(box.VarkeyValue);
			
			long itemID; item.GetData( (int)FIELD_VALUE.ITEM_KEY, out itemID );
			
			MsgSystem.Instance.OnMsg("TRDSYS_REGISTRATION_ITEM", itemID, GoldValue); // Item Register 
		}
		else
		{
	
		}
	}
	
	/**********************************
	 * 튜토리얼 출력 구간(tutorial_5471, 5472, 5473, 5474, 5147)
	 **********************************/
	
	private void ButtonClicked_5472_BTN_End(BitControl source)
	{
		
		// The timed EndTutorialCmdMixUI call is cancelled before the tutorial UI is deleted. The
		// 5473 and 5474 buttons follow the same order for their own timed calls.
		SGTimer.CancelReserveFunctions( "EndTutorialCmdMixUI" );
		DeleteTutorialCmdMixUI();
	}
	
	private void ButtonClicked_5473_BTN_End(BitControl source)
	{
		
		SGTimer.CancelReserveFunctions( "EndTutorialItemOptionUI" );
		DeleteTutorialItemOptionUI();
	}
	
	private void ButtonClicked_5474_BTN_End(BitControl source)
	{
		SGTimer.CancelReserveFunctions( "EndTutorialCmdMosInitUI" );
		
		DeleteTutorialCmdMosInitUI();
	}
	
	private void ButtonClicked_5471_BTN_End(BitControl source)
	{
		// The 5471, 5475 and 5147 buttons cancel no timer; they only delete their UI.
		DeleteBattleTutorialUI();
	}
	
	private void ButtonClicked_5475_BTN_End(BitControl source)
	{
		DeleteBattleTutorialUI2();
	}
	
	private void ButtonClicked_5147_BTN_End(BitControl source)
	{
		DeleteTutorialTip();
	}
	
	/**********************************
	 * 명령강, 무장강, 극의강화 출력 구간(5361_WIN_StrengthenCmd)
	 **********************************/
	
	public void ButtonClicked_5362_BTN_Manufacture(BitControl source)
	{
		// CheckStrengthenGem also returns a value. On failure, that value goes into the
		// no-material message.
		long OutParam;
		if (CheckStrengthenGem(out OutParam))
		{
			// The button is disabled before the request is reserved with zero delay.
			source.Enabled = false;
			
			SGTimer.ReserveFunctions(0f, "StrengthGemRequest", null );
		}
		else
		{
			MsgSystem.Instance.OnMsg("NSYS_NOCARVE_MATERIAL", OutParam); // 새길 수 있는 명령강화 재료나 파편이 없습니다.
		}
	}
	
	public void ButtonClicked_5362_BTN_Change(BitControl source)
	{
		// If the gold-use check for the strengthen-effects button returns true, the handler stops.
		// The button stays enabled and no request is sent.
		if(GuiUtil.IsClickGoldUseBtn("5366_BTN_StrengthenEffects") == true)
			return;
		
		source.Enabled = false;
		
		RequestChangeJewel();
	}
	
	public void ButtonClicked_5361_BTN_End( BitControl source )
	{
		Delete_5361_WIN_StrengthenCmd();
	}

	public void ButtonClicked_5361_BTN_UpgradeCmd( BitControl source )
	{
		// 외교 서버에 마스터 상태 질의
		CheckRequestMasteryCommanderUI();
	}
	
	private void ButtonClicked_5361_BTN_AllDispositionCancel( BitControl source )
	{
		BitWindow targetwin = GetWindow(source);
		if (null == targetwin)
			return;
		
		// The commander kind comes from the selected row of the KindOfCmd table.
		long kindOfCmd = targetwin.GetSelectedKeyValueInTable("5361_TXT_KindOfCmd");
		bool command = false;
		
		// Returns the positions of the sub-commanders to clear and sets the command flag. Each
		// position is sent with -1 to release it. An empty list sends nothing, but the local
		// equipment is still cancelled at the end.
		List<long> subCmds = CSPlayer.Instance.RequestAllSubCmdPos(kindOfCmd, out command);
		
		foreach(long pos in subCmds)
			CSGameConnector.Instance.RequestConfirmCMDPOS(-1, kindOfCmd, pos);
		
		// The minimum-formation message is shown only when the flag came back true.
		if(command == true)
			MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM");
		
		CSPlayer.Instance.EquipCancelAll(kindOfCmd);
	}
	
	// 7단계 초월 버튼 클릭
	public void ButtonClicked_5361_BTN_TranscendCmd( BitControl source )
	{
		// The transcend, revive, awake and evolution buttons only raise their warning messages.
		// Any action follows through the message flow.
		MsgSystem.Instance.OnMsg("NSYS_TRANSCEND_WARNING");
	}

	// 영전 기원 버튼
	public void ButtonClicked_5361_BTN_ReviveCmd( BitControl source )
	{
		MsgSystem.Instance.OnMsg("NSYS_REVIVAL_WARNING");
	}

	// 각성 명령원 버튼 클릭
	public void ButtonClicked_5361_BTN_AwakeCmd( BitControl source )
	{
		// 명령원을 이용해 각성 가능한지 체크
		MsgSystem.Instance.OnMsg("NSYS_AWAKE_WARNING"); 
	}

	// 진화
	public void ButtonClicked_5361_BTN_EvolutionCmd(BitControl source)
	{
		MsgSystem.Instance.OnMsg("NSYS_EVOLUTION_WARNING"); 
	}

	/**********************************
	 * 사운드 출력 구간(5148_WIN_Sound)
	 **********************************/
	
	public void ButtonClicked_5148_BTN_Apply(BitControl source)
	{
		// 사운드 현황을 서버로 싱크
		long Background = (long)(CSSoundController.Instance.BGSountVolume * 100);
		// Volumes are scaled by 100 and cut to whole numbers, so 0.757 becomes 75. Apply and End
		// send the same values; End destroys the window first.
		long Effect = (long)(CSSoundController.Instance.EffectSountVolume * 100);
		CSGameConnector.Instance.SendSoundVolume(Background, Effect);
	}
	
	public void ButtonClicked_5148_BTN_End(BitControl source)
	{
		DeleteGUIObject(GetWindow(source), 0f);
		
		long Background = (long)(CSSoundController.Instance.BGSountVolume * 100);
		long Effect = (long)(CSSoundController.Instance.EffectSountVolume * 100);
		CSGameConnector.Instance.SendSoundVolume(Background, Effect);
	}
	
	/**********************************
	 * 무장리셋 출력 구간(5589_WIN_ResetMos)
	 **********************************/
	
	public void ButtonClicked_5589_BTN_End(BitControl source)
	{
		// On mobile, the troops window is enabled again and the commander list is refreshed. On
		// every platform, both sub-popups are then closed.
		Delete_5589_WIN_ResetMos();

		if ( GlobalConfig.Instance.IsMobile() == true )
		{
			SetWindowEnable( UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops" ), true );
			
			UpdateCommanderList();
		}
		
		// 강화서브팝업 종료
		Close_6001_WIN_CMD_GetSkillList();
		Close_6002_WIN_CMD_GetMoslList();
	}
	
	public void ButtonClicked_5589_BTN_ResetMosGold(BitControl source)
	{
		BitWindow targetwin = GetWindow(source);
		// The commander id sits on the window, not on the button. Ids of zero or less are ignored.
		long CmdID = targetwin.VarkeyValue; //성부령AID
		
		if (0 < CmdID)
		{
			// The gold cost is asked from CSPlayer for this commander. The confirmation gets {id,
			// 0, cost, id}.
			long gold = CSPlayer.Instance.GetReqGoldOfInitCMDMOS(CmdID);
			// 무술구조 초기화 정보 요청
			MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_INIT_CMDMOS", 0, 2, new object[]{CmdID, 0, gold, CmdID});
		}
	}
	
	public void ButtonClicked_5589_BTN_InitCmdSkill_01(BitControl source)
	{
		// 무장 무술 초기화 - 은으로 5회 리셋
		BitWindow targetwin = GetWindow(source);
		long CmdID = targetwin.VarkeyValue; //성부령AID
		
		if (0 < CmdID)
		{
			// Same argument layout as the reset above, with the skill-reset gold cost.
			long gold = CSPlayer.Instance.GetReqGoldOfInitCMDSkill(CmdID);

			MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_CHANGE_GOLD_CMDSKILL", 0, 2, new object[]{CmdID, 0, gold, CmdID});
		}
	}
	
	public void ButtonClicked_5589_BTN_InitCmdSkill_info(BitControl source)
	{
		// 무장 무술 지식 조회 버튼.
		BitWindow 	targetwin = GetWindow(source);
		// Ids of zero or less, or commanders that can't be found, open nothing.
		long 		Selected_ID = targetwin.VarkeyValue; //성부령AID
		
		if( Selected_ID > 0 )
		{
			Commander cmd = CSPlayer.Instance.GetCommander( Selected_ID );
			if( cmd != null )
			{
				// The formation type is the row key into the Mos table. MOS_ASK_TYPE is used for
				// the skill list, and MOS_TYPE is used in the handler below.
				long CMDtype = (int)cmd.GetVarValue( (int)FIELD_VALUE.CMD_FORMATION_TYPE );
				long skill = CSVDataParser.Instance.GetCSVIntData( "Mos", "MOS_ASK_TYPE", CMDtype );
				
				// Opening one list closes the other, so at most one of the two popups is shown.
				Open_6001_WIN_CMD_GetSkillList(skill);
				Close_6002_WIN_CMD_GetMoslList();
			}
		}
	}
	
	public void ButtonClicked_5589_BTN_InitMos_info(BitControl source)
	{
		// 무장 무기 지식 조회 버튼
		BitWindow 	targetwin = GetWindow(source);
		long 		Selected_ID = targetwin.VarkeyValue; //성부령AID

		if( Selected_ID > 0 )
		{
			Commander cmd = CSPlayer.Instance.GetCommander( Selected_ID );
			if( cmd != null )
			{
				long CMDtype = (int)cmd.GetVarValue( (int)FIELD_VALUE.CMD_FORMATION_TYPE );
				long moslIndex = CSVDataParser.Instance.GetCSVIntData( "Mos", "MOS_TYPE", CMDtype );

				Open_6002_WIN_CMD_GetMoslList(moslIndex);
				Close_6001_WIN_CMD_GetSkillList();
			}
		}
	}
	
	public void ButtonClicked_6001_BTN_End(BitControl source)
	{
		Close_6001_WIN_CMD_GetSkillList();
	}
	
	public void ButtonClicked_6002_BTN_End(BitControl source)
	{
		Close_6002_WIN_CMD_GetMoslList();
	}
	
	private void Close_6001_WIN_CMD_GetSkillList()
	{
		// 팝업 종료
		string GUIstring = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/6001_WIN_CMD_GetSkillList");	
		// Deletes the popup by path with no delay.
		DeleteGUIObject(GUIstring,0);	
	}

	private void Close_6002_WIN_CMD_GetMoslList()
	{
		// 팝업 종료
		string GUIstring = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/6002_WIN_CMD_GetMoslList");	
		DeleteGUIObject(GUIstring,0);	
	}
	
	public void ButtonClicked_5589_BTN_InitCmdSkill_02(BitControl source)
	{
		// 무장 무술 초기화 - 자수로 리셋 
		BitWindow targetwin = GetWindow(source);
		long CmdID = targetwin.VarkeyValue; //성부령AID

		if (0 < CmdID)
		{
			// This path uses the silver-check cost and passes 1 in the second argument slot, where
			// the gold paths pass 0.
			long silver = CSPlayer.Instance.GetReqSilverCheckOfInitCMDSkill(CmdID);
			
			MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_CHANGE_CMDSKILL", 0, 2, new object[]{CmdID, 1, silver, CmdID});
		}
	}
	
	public void ButtonClicked_5589_BTN_ResetMosItem(BitControl source)
	{
		// 무장 무기 초기화 - 티켓 버튼
		BitWindow targetwin = GetWindow(source);
		long CmdID = targetwin.VarkeyValue; //성부령AID

		// 초기화에 필요한 아이템 개수 얻기
		if(0 < CmdID)
		{
			// The grade is read from the Commander table with the commander id as row key. The
			// grade then sets how many tickets the reset needs.
			long grade = CSVDataParser.Instance.GetCSVIntData( "Commander", "CMD_GRADE", CmdID );
			long needItemCount = CSCMDBasicInfo.Instance.GetReqTicketOfInitCMDMOS((int)grade);
						
			MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_INIT_CMDMOS_USETICKET", 0, 2, new object[]{CmdID, 1, needItemCount, CmdID});
		}
	}
	public void ButtonClicked_5589_BTN_InitCmdStat(BitControl source)
	{
		BitWindow targetwin = GetWindow(source);
		long CmdID = targetwin.VarkeyValue; //성부령AID
		
		if (0 < CmdID)
		{
			// The same grade lookup feeds the item count for the stat change.
			long grade = CSVDataParser.Instance.GetCSVIntData( "Commander", "CMD_GRADE", CmdID );
			long needItemCount = CSCMDBasicInfo.Instance.GetReqItemCountOfChangeStatus((int)grade);
			
			MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_INIT_CMDSTAT_USETICKET", 0, 2, new object[]{CmdID, 0, needItemCount, CmdID});
		}
	}
	
	public void ButtonClicked_5589_BTN_InitSPCmdStat(BitControl source)
	{
		BitWindow targetwin = GetWindow(source);
		long CmdID = targetwin.VarkeyValue; //성부령AID
		
		// This path reads the grade from the loaded commander, not from the table. It also adds
		// CMD_ITEM_ETC as a fifth argument. A commander that can't be found shows nothing.
		Commander tmpCommander = CSPlayer.Instance.GetCommander(CmdID);
		if(null != tmpCommander)
		{
			long grade; tmpCommander.GetData((int)FIELD_VALUE.CMD_GRADE, out grade);
			long ItemEtc1; tmpCommander.GetData((int)FIELD_VALUE.CMD_ITEM_ETC, out ItemEtc1);
			long needItemCount = CSCMDBasicInfo.Instance.GetReqItemCountOfChangeStatus((int)grade);
			MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_INIT_CMDSTAT_USETICKET2", 0, 2, new object[]{CmdID, 0, needItemCount, CmdID, ItemEtc1});
		}
	}
	
	// 5282_WIN_AutoBattleProject - '일반 비무 자동 진행'버튼 클릭
	public void ButtonClicked_5282_BTN_NomarlAuto( BitControl source )
	{
		// Opens the auto-battle window with the normal type and the button's target id. The
		// special button below passes its own type.
		Open_5283_WIN_AutoBattle( (long)AUTOBATTLE_TYPE.NORMORAL_WORK, source.VarkeyValue );
	}
	
	// 5282_WIN_AutoBattleProject - '재물 및 쟁탈 비무 자동 진행'버튼 클릭
	public void ButtonClicked_5282_BTN_SpecialAuto( BitControl source )
	{
		Open_5283_WIN_AutoBattle( (long)AUTOBATTLE_TYPE.SPECIAE_WORK, source.VarkeyValue );
	}
	
	// '일반 비무 자동 진행 – 진행 회수'설정
	public void ButtonClicked_5283_BTN_Confirm( BitControl source )
	{
		// 진행될 등록 회수를 계산해 설정한다.
		BitWindow targetwin = GetWindow(source);
		if (null == targetwin)
			return;
		
		long autoBattleType;
		// The auto-battle type is read from the window's Param.
		targetwin.Param.GetValue(out autoBattleType);
		
		BitTextField InputBox = targetwin.GetControlByType<BitTextField>("5283_TXF_AutoBattleCount");
		// The typed count is parsed from the text field. A count of zero or less sends nothing.
		long BattleCount = CSVStream.GetInt( InputBox.Text );
		
		// 도달되어야할 숫자 최종 얻기
		if(BattleCount > 0)
		{
			long myBPBoost = 0;
			
			// Type 2 takes its limit from the nation's max auto BP. Other types take it from the
			// per-target available count, using m_AutoBattleTargetID.
			if(autoBattleType == 2)
			{
				myBPBoost = CSPlayer.Instance.GetPlayerData( 0, (int)FIELD_VALUE.NATION_MAX_AUTO_BP );
			}
			else
			{
				myBPBoost = CSPlayer.Instance.GetPlayerInfo( 0 ).GetPlayerData( m_AutoBattleTargetID, (int)FIELD_VALUE.BP_AVAILABLE_AUTO_DUEL_COUNT );
			}
			
			// The count is clamped to that limit. If 10 is typed and the limit is 6, the result is
			// 6. Mathf.Min works on floats, and the result is cast back to long.
			BattleCount = (long)Mathf.Min( (int)BattleCount, (float)myBPBoost );
			
			// '진행회수 설정후 확인 버튼 선택 시 비무 이동력, 진행회수를 서버에 전송
			RequestAutoBattle( autoBattleType, BattleCount, m_AutoBattleTargetID );
		}
	}
	
	// 5283_WIN_AutoBattle - '-'버튼 클릭
	public void ButtonClicked_5283_BTN_Minus( BitControl source )
	{
		BitWindow targetwin = GetWindow(source);
		// Minus steps the count by -1 and Plus by +1, both with false as the last argument.
		Update_5283_TXF_AutoBattleCount(targetwin, -1, false );
	}
	
	// 5283_WIN_AutoBattle - '+' 버튼 클릭
	public void ButtonClicked_5283_BTN_Plus( BitControl source )
	{
		BitWindow targetwin = GetWindow(source);
		Update_5283_TXF_AutoBattleCount(targetwin, +1, false );
	}
}
}

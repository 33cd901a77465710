/*
 * A plain helper class, not a MonoBehaviour, that holds commander UI state and sends player
 * requests to the game server. InitGUIUtils must run first: it fills the one-time gold-warning
 * buttons, the equipment and jewel slot lists and the public-office commander ID range that the
 * getters return. Mixing passes through the AddCMDCardOnMix checks, the left and right mix IDs and
 * RequestMixCommander. Auto mixing takes two IDs from a temporary queue on each
 * RequestNextAutoMixing call and schedules timed calls by name. Requests either send numbered
 * variables followed by a command, or write variant-encoded values into one buffer and send that.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using DralaTec;
using System.Collections.Generic;

public class GUIUtils {

	#region Nested class
	/// <summary>
	/// Max means something different in each helper: GetPossibleCallUpNumber uses the player's
	/// possible call-up count, while GetPossiblePurchaseItem adds ten.
	/// </summary>
	public enum ArithmeticType{
		Minus,
		Plus,
		Max
	}

	/// <summary>
	/// Picks the warning that CheckOnlyFirstClick shows. OPENUI_EVENTSTORE and DEFAULT show none
	/// but still use up the first click.
	/// </summary>
	public enum OnlyFirstClickBtnType{
		MSG_USEGOLD,
		MSG_USEGOLD_ONLY,
		OPENUI_EVENTSTORE,
		DEFAULT,
	}

	public enum CommanderSortingType
	{
		CST_Level,
		CST_Grade,
		CST_LevelGrade,
		CST_GradeLevel,
	}

	/// <summary>
	/// TOTALALL and MAX share their values with CST_All and CST_Default instead of adding new
	/// members.
	/// </summary>
	public enum CommanderFilterType
	{
		CST_All,
		CST_Resolution,			//장비 소유
		CST_NoResolution,		//장비 미소유
        CST_Disposition,		//배치됨
        CST_EquipItem,
		CST_Mixable,			//합성 장수
		CST_Default,
		TOTALALL = CST_All,	// the first filter of the drop-down
		MAX = CST_Default,	// the drop-down lists the filters below CST_Default
	}

	public enum CommanderEquipType
	{
		Item,
		Jewel,
	}

	/// <summary>
	/// Pairs one button name with a flag that only ever goes from false to true; nothing here
	/// resets it.
	/// </summary>
	public class OnlyFirstClickBtn
	{
		private OnlyFirstClickBtnType _type = OnlyFirstClickBtnType.DEFAULT;
		private string _btnName;
		private bool _isState;

		public OnlyFirstClickBtn( OnlyFirstClickBtnType type, string btnName, bool state )
		{
			_type = type;
			_btnName = btnName;
			_isState = state;
		}

		/// <summary>
		/// Returns true only on the first call with the matching name. Later calls, and calls with
		/// any other name, return false and show nothing.
		/// </summary>
		public bool CheckOnlyFirstClick( string btnName)
		{
			if( _btnName == btnName && !_isState )
			{
				_isState = true;
				switch( _type )
				{
					case OnlyFirstClickBtnType.MSG_USEGOLD:
						MsgSystem.Instance.OnMsg( "NSYS_USEDGOLD_WARNING" );
						break;
					case OnlyFirstClickBtnType.MSG_USEGOLD_ONLY:
						MsgSystem.Instance.OnMsg( "NSYS_USEDGOLDONLY_WARNING" );
						break;
					
					default:
						break;
				}
				return true;
			}
			return false;
		}
	}
	#endregion

	#region Fields
	private long _lastSelectedCoolTimeCommand;
	/// <summary>
	/// Commander IDs in the left and right mix slots. 0 means an empty slot, which ResetMixCmdID
	/// writes and CheckMixCmdValue tests.
	/// </summary>
	private long _mixLeftCMDID;
	private long _mixRightCMDID;

	/// <summary>
	/// While true, AddCMDCardOnMix refuses every card; in this class only CallRequestMixCommander
	/// clears it.
	/// </summary>
	private bool _IsMixCMDState;
	private bool _isRequestStrengthen;
	private bool _isAutoStrengthen;
	private bool _isNeedUpdateCommanderList;
	/// <summary>
	/// Guards the auto-mix loop and also holds back commander list refreshes through
	/// IsUpdate_CommanderUI.
	/// </summary>
	private bool _isAutoMixing;

	private long _scenarioBossID;
	private long _scenarioBossNationID;
	private bool _isGChaosRankButton;

	private List<OnlyFirstClickBtn> _list_OnlyFirstClickBtn = new List<OnlyFirstClickBtn>();
	private List<ItemType> _cmdUIItemTypeList = new List<ItemType>();
	private List<ItemType> _cmdUIJewelTypeList = new List<ItemType>();	

	/// <summary>
	/// Grade reported in the finish message when auto mixing stops; it stays 1 until
	/// StartAutoMixing records a grade.
	/// </summary>
	private long _lastAutoMixingGrade = 1L;
	#endregion

	/// <summary>
	/// Calling this twice appends a second set of buttons and slot types; only the office list is
	/// cleared first.
	/// </summary>
	public void InitGUIUtils( )
	{
			// Commander Body gold btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD, "5561_BTN_CoercionLevy",false));

			// strengthen btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD, "5366_BTN_StrengthenEffects",false));

			// RefillTroops btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD, "5292_BTN_CorpsInitialization",false));

			// Chnage equip btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD, "5362_BTN_Change",false));

			// buy Increase CompensationLimit btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD, "5523_BTN_ChargeCompen",false));

			// buy Refill TroopsSustainTime btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD, "5535_BTN_RefillCount",false));
		
		// buy Dungeon(Lots) Refill TroopsSustainTime btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD, "DUN_BTN_RefillCount",false));
		

		// buyItem btn (ログ用) (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD_ONLY, "5607_BTN_InPurchase",false));

		// buyItem gold btn (ログ用) (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.DEFAULT, "5608_BTN_Purchase",false));
		
		// open event store(UI) Cash btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.OPENUI_EVENTSTORE, "5145_BTN_HUDBOTTOM_Cash",false));

		// Lottery btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD, "5801_BTN_Lottery",false));

		// BonusMode JUMP btn (Check only first btn)
		_list_OnlyFirstClickBtn.Add(new OnlyFirstClickBtn(OnlyFirstClickBtnType.MSG_USEGOLD, "5512_BTN_MiningSkip", false));
		
		
		// 장수 장비/보주 리스트
		_cmdUIItemTypeList.Add(ItemType.WEAPON);
		_cmdUIItemTypeList.Add(ItemType.HELMET);
		_cmdUIItemTypeList.Add(ItemType.BODYARMOR);
		_cmdUIItemTypeList.Add(ItemType.SPECIAL1);
		_cmdUIItemTypeList.Add(ItemType.SPECIAL2);
		_cmdUIItemTypeList.Add(ItemType.SPECIAL3);

		_cmdUIJewelTypeList.Add(ItemType.JEWEL1);
		_cmdUIJewelTypeList.Add(ItemType.JEWEL2);
		_cmdUIJewelTypeList.Add(ItemType.JEWEL3);
		_cmdUIJewelTypeList.Add(ItemType.JEWEL4);
		_cmdUIJewelTypeList.Add(ItemType.JEWEL5);
		_cmdUIJewelTypeList.Add(ItemType.JEWEL6);

		// 공적직 리스트
		_pubOfficeCmdList.Clear();
		// Inclusive range, giving 24 IDs in ascending order.
		for( long cmdID = 5690L; cmdID <= 5713L; ++cmdID )
		{
			_pubOfficeCmdList.Add( cmdID );
		}
	}

	List<long>	_pubOfficeCmdList = new List<long>();

	/// <summary>
	/// 공적직 리스트 
	/// </summary>
	public List<long> GetPublicOfficeCmdList()
	{
		// Returns the live list, so a caller that changes it changes what later callers see.
		return _pubOfficeCmdList;
	}

	#region public Method
	public void ResetMixCmdID()
	{
		MixLeftCMDID = 0;
		MixRightCMDID = 0;
	}

	/// <summary>
	/// An ID of 0 matches an empty slot, which is why AddCMDCardOnMix only calls this for positive
	/// IDs.
	/// </summary>
	public bool IsAlreadyAddedOnMix( long CMDID )
	{
		if( MixLeftCMDID == CMDID )
		{
			return true;
		}

		if( MixRightCMDID == CMDID )
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// True means at least one slot is still empty, so the mix is not ready;
	/// CallRequestMixCommander stops on true.
	/// </summary>
	public bool CheckMixCmdValue()
	{
		if( (MixRightCMDID == 0) || ( MixLeftCMDID == 0 ) )
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Checks a commander for a mix slot without storing it; true tells the caller it may place the
	/// card. The checks run in order, and the first failure shows its message and returns false:
	/// pending mix, unknown commander, a positive CMD_REQ_PLV value, Check_ReqMix_Commander,
	/// equipped items, already in a slot, training, IsCMDInAllPos, and finally
	/// CheckAddCmdCardGrade. The warnings after that do not block the card.
	/// </summary>
	public bool AddCMDCardOnMix( long CMDID , long alreadyCMDID, MelbeTra.GUIManager.CmdMixPosition position)
	{
		//mix 대기 중일때 아무것도 못하도록(자동합성 포함)
		if (IsMixCMDState)
		{
			return false;
		}

		if ( CMDID > 0L )
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(CMDID);
			if (commander == null)
				return false;

			long nOriginCMDID = commander.GetOriginCMDID();
			//1) 그림자 장수인 경우 합성 장수 되지 못한다.
			long nShadowCMDID = CSVDataParser.Instance.GetCSVIntData( "Commander2", "CMD_REQ_PLV", nOriginCMDID );
			if( nShadowCMDID > 0L )
			{
				MsgSystem.Instance.OnMsg( "NSYS_NOMIX_SHADOW" );
				return false;
			}

			//2) 합성 장수 조건 체크 : 적성도, 능력치
			if (CSVDataParser.Instance.Check_ReqMix_Commander(nOriginCMDID) == false)
				return false;

			if ( CSUtils.IsDebug() )
			{
				Debug.Log( " AddCMDCardOnMix " + CMDID );
			}

			if (CSPlayer.Instance.IsEquipedItem(CMDID) == true)
			{
				MsgSystem.Instance.OnMsg( "NSYS_NOITEM_COMMANDER" );
				return false;
			}

			if ( IsAlreadyAddedOnMix( CMDID ) )
			{
				MsgSystem.Instance.OnMsg( "NSYS_ALREADY_ADD" );
				return false;
			}

			if (CSPlayer.Instance.IsTraingingCMD(CMDID))
			{
				MsgSystem.Instance.OnMsg("NSYS_FIRST_CANCEL_CMD_TRAINING");
				return false;
			}

			if (CSPlayer.Instance.IsCMDInAllPos(CMDID))
			{
				MsgSystem.Instance.OnMsg("NSYS_FIRST_CANCEL_CMD_FORMATION");
				return false;
			}

			if (!CheckAddCmdCardGrade( commander, alreadyCMDID, position))
				return false;

			// These six origin IDs only raise a warning and the card is still accepted. A match in
			// CheckJaoJa_Woogil_10Grade adds a second warning.
			if (nOriginCMDID == 481L || nOriginCMDID == 482L || nOriginCMDID == 483L)
			{
				MsgSystem.Instance.OnMsg("SYS_WARNING_JAOJA_CMDMix");				
			}
			else if (nOriginCMDID == 453L || nOriginCMDID == 454L || nOriginCMDID == 455L)
			{
				MsgSystem.Instance.OnMsg("SYS_WARNING_JAOJA_CMDMix");
			}
			
			if( CheckJaoJa_Woogil_10Grade( nOriginCMDID ) )
			{
				MsgSystem.Instance.OnMsg("SYS_WARNING_JAOJA_10_CMDMix");
			}
			return true;
		}
		// A zero or negative ID is rejected without any message.
		return false;
	}

	/// <summary>
	///     장수 합적 될때 등급 체크(자오자 오오길 콘텐스트 예외처리)
	/// </summary>
	private bool CheckAddCmdCardGrade( LanvoTra.PlayerData.Commander commander, long alreadyCMDID, MelbeTra.GUIManager.CmdMixPosition position )
	{
		// The grade is read from commander variable 22157. Above 9, the right slot accepts only
		// the IDs listed in CheckJaoJa_Woogil_10Grade, and the left slot rejects exactly those.
		// Other high-grade commanders placed on the left go on to the same-grade check. E.g. a
		// grade 10 card with ID 543 passes on the right and fails on the left.
		long nOriginCMDID = commander.GetOriginCMDID();
		long nEachGrade = commander.GetVarValue(22157L);
		
		if( nEachGrade > 9L )
		{
			//우향
			if (position == MelbeTra.GUIManager.CmdMixPosition.MixPosition_Right)
			{
				if (CheckJaoJa_Woogil_10Grade(nOriginCMDID))
				{
					return true;
				}
				else
				{
					MsgSystem.Instance.OnMsg("NSYS_NOMIX_TENGRADE");
					return false;
				}
			}
			else // 좌향
			{
				if (CheckJaoJa_Woogil_10Grade(nOriginCMDID))
				{
					MsgSystem.Instance.OnMsg("NSYS_NOMIX_10JAOJAOWOOGIL_RIGHTPOSITION");
					return false;
				}
			}			

		}

		// When the other slot already holds a commander, both grades must be equal. E.g. a grade 5
		// card next to a grade 6 card fails with NSYS_SAME_COMMANDER.
		if (alreadyCMDID > 0)
		{
			//다음장수의 등급이 같은 지 확인
			long nCMDGrade = CSCMDBasicInfo.Instance.GetCMDGrade(alreadyCMDID);			

			if (nCMDGrade != nEachGrade)
			{
				MsgSystem.Instance.OnMsg("NSYS_SAME_COMMANDER");
				return false;
			}
		}

		return true;
	}

	/// <summary>
	///     장수 합적 될때 등급 체크( 자오자 오오길 콘텐스트 체크 )
	/// </summary>
	private bool CheckJaoJa_Woogil_10Grade(long CMDID)
	{
		// True for origin IDs 542 to 544 and 554 to 556; every other ID returns false.
		if (CMDID >= 542L && CMDID <= 544L)
		{
			switch (CMDID)
			{
				case 542L:
				case 543L:
				case 544L:  //10-1등급
					return true;
			}
		}

		if (CMDID >= 554L && CMDID <= 556L)
		{
			switch (CMDID)
			{
				case 554L:
				case 555L:
				case 556L:  //10-1등급
					return true;
			}
		}

		return false;
	}
	#endregion

	/// <summary>
	/// Does nothing while a run is active. Otherwise it clears both slots, records the grade, loads
	/// the candidate queue, disables the filter drop-down and schedules the first pair.
	/// StopAutoMixing turns the drop-down back on.
	/// </summary>
	public void StartAutoMixing( int Grade, long cmdFilter )
	{
		if( _isAutoMixing )
		{
			return;
		}

		ResetMixCmdID();
		_isAutoMixing = true;
		LastAutoMixingGrade = Grade;

		GetTempMixCMDList( Grade, cmdFilter );
		MelbeTra.GUIManager.Instance.SetEnable_5554_DDL_GeneralFilterList( false );
		RequestNextAutoMixing();
	}

	/// <summary>
	/// Candidate commander IDs for the current auto-mix run, taken from the front two at a time.
	/// </summary>
	List<long>	m_TempMixCMDList = new List<long>();
	public void RequestNextAutoMixing()
	{
		if( !_isAutoMixing )
		{
			return;
		}

		// Each call handles one pair. The first ID is scheduled for the left slot at delay 0.4,
		// the second for the right at 0.8, and the mix request at 1.2, all passed to SGTimer by
		// function name. With 5 IDs, two calls mix four and the third call, seeing one left, stops
		// the run; the leftover ID is not mixed.
		if( m_TempMixCMDList.Count >= 2 )
		{
			long cmdID1 = m_TempMixCMDList[0];
			m_TempMixCMDList.RemoveAt( 0 );
			long cmdID2 = m_TempMixCMDList[0];
			m_TempMixCMDList.RemoveAt( 0 );
			SGTimer.ReserveFunctions( 0.4f, "AddCmdToLeftMix", CSPlayer.Hash( "CMDID", cmdID1 ) );
			SGTimer.ReserveFunctions( 0.8f, "AddCmdToRightMix", CSPlayer.Hash( "CMDID", cmdID2 ) );
			SGTimer.ReserveFunctions( 1.2f, "RequestMixCMD", null );
		}
		else
		{
			StopAutoMixing( );
		}
	}

	/// <summary>
	/// Acts only while a run is active, so repeated calls show the finish message once. It turns
	/// the drop-down back on, reports the last grade and refreshes the mix button.
	/// </summary>
	public void StopAutoMixing()
	{
		if( _isAutoMixing )
		{
			_isAutoMixing = false;
			MelbeTra.GUIManager.Instance.SetEnable_5554_DDL_GeneralFilterList( true );
			MsgSystem.Instance.OnMsg( "TEXTBOX_FINISH_GRADEMIX", _lastAutoMixingGrade );
			MelbeTra.GUIManager.Instance.Update5554_BTN_Mix( );
		}
	}
	#region Packet Method
	/// <summary>
	/// True if either slot holds the ID; this is the same test as IsAlreadyAddedOnMix.
	/// </summary>
	public bool CheckSameMixCmdValue(long CmdID)
    {
        if ((MixLeftCMDID == CmdID)||(MixRightCMDID == CmdID))
        {
			return true;
        }
        return false;
    }

	public void CallRequestMixCommander()
	{
		// The pending flag is cleared before the slot check, so cards are accepted again even when
		// no request is sent. With an empty slot it only warns, and only while
		// IsOpen_5554_WIN_Troops is true.
		IsMixCMDState = false;
		if( CheckMixCmdValue() )
		{
			if( MelbeTra.GUIManager.Instance.IsOpen_5554_WIN_Troops() )
			{
				MsgSystem.Instance.OnMsg( "NSYS_ADDGRADE_COMMANDER" );
			}				
			return;
		}

		RequestMixCommander();
	}

	// 구입 비용 Msg On 처리( 한번만 강제 호출 )
	public bool IsClickGoldUseBtn( string btnName)
	{
		// Stops at the first button whose CheckOnlyFirstClick returns true. An unknown name or a
		// button already clicked returns false.
		for( int i = 0; i < _list_OnlyFirstClickBtn.Count; ++i )
		{
			if( _list_OnlyFirstClickBtn[i].CheckOnlyFirstClick( btnName ) )
				return true;
		}
		return false;
	}

	// 장수 장비/보주 리스트
	public List<ItemType> GetList_CommanderEquip( CommanderEquipType type )
	{
		// Any type other than Item returns the jewel list. Both are the live lists filled by
		// InitGUIUtils.
		if( type == CommanderEquipType.Item )
		{
			return _cmdUIItemTypeList;
		}
		else
			return _cmdUIJewelTypeList;
	}

	// 장수 필터별 Comp Text String
	public string GetStringByCommandetFilter( CommanderFilterType type )
	{
		// Each listed filter maps to a string ID through GetString_KR; CST_Default and any other
		// value return null.
		switch( type )
		{
			case CommanderFilterType.CST_All:		//장수 보유 리스트
				return LanvoTra.StringManager.Instance.GetString_KR( 3900545 );
			case CommanderFilterType.CST_Resolution:		//장비 소유
				return LanvoTra.StringManager.Instance.GetString_KR( 3900944 );
			case CommanderFilterType.CST_NoResolution:		//장비 미소유
				return LanvoTra.StringManager.Instance.GetString_KR( 3900945 );
			case CommanderFilterType.CST_Disposition:		//배치됨
				return LanvoTra.StringManager.Instance.GetString_KR( 3900946 );
			case CommanderFilterType.CST_EquipItem:	
				return LanvoTra.StringManager.Instance.GetString_KR( 3900947 );		//장비 장착
			case CommanderFilterType.CST_Mixable:			//합성 장수
				return LanvoTra.StringManager.Instance.GetString_KR( 3900948 );
		}
		return null;
	}

	// 용병 소환시 버튼 활성화 로직 
	public long GetPossibleCallUpNumber( long curValue ,ArithmeticType type )
	{
		// Steps by 200. Minus stops at 0, e.g. 150 gives 0 and 450 gives 250. Plus has no upper
		// limit here. Max replaces the value with the player's possible call-up count.
		switch( type )
		{
		case ArithmeticType.Minus:
			curValue = Mathf.Max((int)curValue - 200, 0) ;
			break;
		case ArithmeticType.Plus:
			curValue = curValue + 200L;
			break;
		case ArithmeticType.Max:
			curValue = CSPlayer.Instance.GetPossibleCallUpCount();
			break;
		}

		return curValue;
	}

	// 보충하루 최소골드 눌렀을 때
	public bool CheckRefillTroops(out long reqGold, out long goldToSoldier)
	{
		// On success, reqGold is the gold to spend and goldToSoldier becomes the soldiers it buys.
		// On failure, reqGold stays 0 and goldToSoldier stays at the per-gold rate of 5000.
		reqGold = 0;
		goldToSoldier = 5000L;

		long nMyMoney = CSPlayer.Instance.GetMyMoney();

		if( nMyMoney <= 0 )
		{
			MsgSystem.Instance.OnMsg( "NSYS_NOMONEY_GOLD" );
			return false;
		}

		long nMaxCallUpCount = CSPlayer.Instance.GetMaxCallUpCount();
		long nWorldCMDCallUpCount = CSPlayer.Instance.GetPlayerData( 0, 21024L );
		// The shortfall is the max call-up count minus player data 21024; zero or less means there
		// is nothing to refill.
		long nUseCount = nMaxCallUpCount - nWorldCMDCallUpCount;

		if( nUseCount > 0L )
		{
			// Division rounds up: 12000 missing is 2 with 2000 left over, so 3 gold. The result is
			// capped at the player's money, e.g. with 2 gold on hand reqGold is 2 and
			// goldToSoldier is 10000.
			if( nUseCount % goldToSoldier == 0 )
			{
				reqGold = nUseCount / goldToSoldier;
			}
			else
			{
				reqGold = nUseCount / goldToSoldier + 1;
			}
		   
			if( reqGold >= nMyMoney )
			{
				reqGold = nMyMoney;
			}

			goldToSoldier = goldToSoldier * reqGold;
			return true;
		}
		else
		{
			return false;
		}
	}

	// 아이템 구입 구입수량 버튼 클릭시
	public long GetPossiblePurchaseItem( long curValue, ArithmeticType type )
	{
		switch( type )
		{
		case ArithmeticType.Minus:
			// Minus stops at 1, so 1 stays 1. Plus adds one and Max adds ten, and neither has a
			// cap here.
			curValue = Mathf.Max((int)curValue - 1, 1) ;
			break;
		case ArithmeticType.Plus:
			curValue = curValue + 1;
			break;
		case ArithmeticType.Max:
			curValue = curValue + 10;
			break;
		}
		
		return curValue;
	}

	#region BuyItem

	// 구입 가능 한 비용인지 체크
	private bool IsReqeustItemBuy( long itemID, StoreItemsInven.ShopType storeType, long itemCount, out long priceType )
	{
		// Only Gold, Mileage and CashBag stores are checked against the balance, using the
		// discounted unit price times the count; e.g. 300 times 4 is 1200, which fails against
		// 1000 on hand. Other store types always pass. priceType is set in every case and is sent
		// on as the pay type.
		long reqGold = StoreItemsInven.Instance.GetItemStoreReqPriceByStoreType_CheckingDiscount( storeType, itemID );
		priceType = StoreItemsInven.Instance.GetEnumItemStoreReqPrice( storeType );

		if( storeType == StoreItemsInven.ShopType.Gold 
			||storeType == StoreItemsInven.ShopType.Mileage 
			||storeType == StoreItemsInven.ShopType.CashBag
			)
		{
			long nMyMoney = StoreItemsInven.Instance.GetMyCurrentMoney((long)storeType);
			reqGold = reqGold * itemCount;
			if( nMyMoney < reqGold )
			{
				if( storeType == StoreItemsInven.ShopType.Mileage )
				{
					MsgSystem.Instance.OnMsg( "NSYS_NOMONEY_MILEAGE" );
					return false;
				}
					
				if( storeType == StoreItemsInven.ShopType.CashBag )
				{
					MsgSystem.Instance.OnMsg( "NSYS_LACKSCASHPOINT_MILEAGE" );
					return false;
				}
				
				MsgSystem.Instance.OnMsg( "NSYS_USEDGOLDONLY_WARNING" );
				return false;
			}
		}
		
		return true;
	}

	public int GetMaxBuyItemCount( long storeType, long reqFiledType, long itemID )
	{
		// The count is money divided by unit price, at least 1 and at most 10000. E.g. 2500 money
		// at 300 each gives 8, and 100 money still gives 1.
		long nMyMoney = StoreItemsInven.Instance.GetMyCurrentMoney( storeType, reqFiledType, itemID );
		long nItemUnitPrice = StoreItemsInven.Instance.GetItemStorePrice( storeType, reqFiledType, itemID );
		int itemMaxCount = Mathf.Max((int)(nMyMoney / nItemUnitPrice), 1);
		return Mathf.Min(itemMaxCount, 10000) ;
	}

	/// <summary>
	/// Each argument goes into a numbered variable slot, starting at 17, under the player's AID.
	/// The command is sent last, after its values.
	/// </summary>
	public void RequestCG_GROWTH_CMD_PAR3( long fin_cmd_id, long growthID, long addLevel )
	{
		long nAID = CSPlayer.Instance.GetAID();
		CSGameConnector.Instance.SendVarOne( 17, fin_cmd_id, VarOwnerType.DataVarValueList, nAID );
		CSGameConnector.Instance.SendVarOne( 18, growthID, VarOwnerType.DataVarValueList, nAID ); 
		CSGameConnector.Instance.SendVarOne( 19, addLevel, VarOwnerType.DataVarValueList, nAID );
		CSGameConnector.Instance.SendCommandOne( PacketCommandID.CG_GROWTH_CMD_PAR3, VarOwnerType.CommandOwnerType, nAID );	
	}

	//장수합성 체크 및 요청
	public void RequestMixCommander()
	{
		// The right slot goes in 17 and the left in 18, followed by two zeros in 19 and 20. Empty
		// slots are not checked here; CallRequestMixCommander does that before calling.
		long nAID = CSPlayer.Instance.GetAID();
		long nx = 0;
		long ny = 0;

		//장수합성
		CSGameConnector.Instance.SendVarOne(17, MixRightCMDID, VarOwnerType.DataVarValueList, nAID);
		CSGameConnector.Instance.SendVarOne(18, MixLeftCMDID, VarOwnerType.DataVarValueList, nAID);
		CSGameConnector.Instance.SendVarOne(19, nx, VarOwnerType.DataVarValueList, nAID);
		CSGameConnector.Instance.SendVarOne(20, ny, VarOwnerType.DataVarValueList, nAID);
		CSGameConnector.Instance.SendCommandOne(PacketCommandID.CG_COMMANDERMIXING_REQ, VarOwnerType.CommandOwnerType, nAID);		 
	}

	/// <summary>
	/// 장수장비강화
	/// </summary>
	public void RequestCG_STRENGTH_ITEM_PAR2( long fin_item_id, long fin_item_index )
	{
		long nAID = CSPlayer.Instance.GetAID();
		CSGameConnector.Instance.SendVarOne( 17, fin_item_id, VarOwnerType.DataVarValueList, nAID );
		CSGameConnector.Instance.SendVarOne( 18, fin_item_index, VarOwnerType.DataVarValueList, nAID );
		CSGameConnector.Instance.SendCommandOne( PacketCommandID.CG_STRENGTH_ITEM_PAR2, VarOwnerType.CommandOwnerType, nAID );
	}

	public void RequestCG_STRENGTH_ITEMINCMD_PAR2( long fin_cmd_id, long item_type )
	{
		long nAID = CSPlayer.Instance.GetAID();
		CSGameConnector.Instance.SendVarOne( 17, fin_cmd_id, VarOwnerType.DataVarValueList, nAID ); 
		CSGameConnector.Instance.SendVarOne( 18, item_type, VarOwnerType.DataVarValueList, nAID );
		CSGameConnector.Instance.SendCommandOne( PacketCommandID.CG_STRENGTH_ITEMINCMD_PAR2, VarOwnerType.CommandOwnerType, nAID );
	}
	
	/// <summary>
	/// 장수장비초월
	/// </summary>
	public void RequestCG_Transcend_ITEM_PAR2( long fin_item_id, long fin_item_index )
	{
		// Both values are written as 64-bit variants into a PACKETSIZE_64 buffer, and only the
		// written length from oStream.Length() is sent.
		byte[] msg = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer oStream = new COutputBuffer( msg );
		oStream.WriteVariant64(fin_item_id);
		oStream.WriteVariant64(fin_item_index);

		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CG_TRANSCEND_ITEM_PAR2, oStream.Length(), msg);
	}
	
	public void RequestCG_Transcend_ITEMINCMD_PAR2( long fin_cmd_id, long item_type )
	{
		byte[] msg = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer oStream = new COutputBuffer( msg );
		oStream.WriteVariant64(fin_cmd_id);
		oStream.WriteVariant64(item_type);

		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CG_TRANSCEND_ITEMINCMD_PAR2, oStream.Length(), msg);
	}
	
	/// <summary>
	/// 장수 장비강화(재련)
	/// </summary>
	public void RequestCG_Revive_ITEM_PAR2( long fin_item_id, long fin_item_index )
	{
		// Uses the same encoding as the transcend requests, but sends the revive command ID.
		byte[] msg = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer oStream = new COutputBuffer( msg );
		oStream.WriteVariant64(fin_item_id);
		oStream.WriteVariant64(fin_item_index);

		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CG_REVIVE_ITEM_PAR2, oStream.Length(), msg);
	}

	public void RequestCG_Revive_ITEMINCMD_PAR2( long fin_cmd_id, long item_type )
	{
		byte[] msg = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer oStream = new COutputBuffer( msg );
		oStream.WriteVariant64(fin_cmd_id);
		oStream.WriteVariant64(item_type);

		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CG_REVIVE_ITEMINCMD_PAR2, oStream.Length(), msg);
	}
	
	/// <summary>
	/// 장수 장비 초기화(강화 초기화 / 재련 초기화)
	/// </summary>
	public void RequestCG_InitItem_Reinforce_PAR2( long fin_item_id, long fin_item_index )
	{
		// Uses the same encoding again, sending the reinforce-reset command for an item ID and
		// index.
		byte[] msg = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer oStream = new COutputBuffer( msg );
		oStream.WriteVariant64(fin_item_id);
		oStream.WriteVariant64(fin_item_index);

		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CG_INITITEM_REINFORCE_PAR2, oStream.Length(), msg);
	}
	
	public void RequestCG_InitItem_Reinforce_INCMD_PAR2( long fin_cmd_id, long item_type )
	{
		byte[] msg = new byte[VarParser.PACKETSIZE_64];
		COutputBuffer oStream = new COutputBuffer( msg );
		oStream.WriteVariant64(fin_cmd_id);
		oStream.WriteVariant64(item_type);

		CSGameConnector.Instance.SendSerialPacket(PacketCommandID.CG_INITITEM_REINFORCE_INCMD_PAR2, oStream.Length(), msg);
	}

	public void RequestExchangeResource( long reqKeepsake )
	{
		long nAID = CSPlayer.Instance.GetAID();
		CSGameConnector.Instance.SendVarOne( 17, reqKeepsake, VarOwnerType.DataVarValueList, nAID );
		CSGameConnector.Instance.SendCommandOne( PacketCommandID.CG_EXCHANGE_RESOURCE, VarOwnerType.CommandOwnerType, nAID );	
	}
	
	public void Request_CallUp(long curValue)
	{		
		long nAID = CSPlayer.Instance.GetAID();
		CSGameConnector.Instance.SendVarOne(17, curValue, VarOwnerType.DataVarValueList, nAID);
		CSGameConnector.Instance.SendCommandOne(PacketCommandID.CG_CALLUP_CMD_REQ_PAR2, VarOwnerType.CommandOwnerType, nAID);
	}

	/// <summary>
	/// Sends nothing when IsReqeustItemBuy fails. Otherwise the item, the returned pay type,
	/// reqItemID (0 by default) and the count go into slots 17 to 20.
	/// </summary>
	public void RequestBuyItem( long itemID, long storeType, long reqItemID = 0, long itemCount = 1 )
	{
		long payType = 0;
		if( IsReqeustItemBuy( itemID, (StoreItemsInven.ShopType)storeType, itemCount, out payType ) )
		{
			if( CSUtils.IsDebug() )
			{
				Debug.Log("RequestBuyItem: " + itemID + " " + storeType);
			}
			long nAID = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne( 17, itemID, VarOwnerType.DataVarValueList, nAID );
			CSGameConnector.Instance.SendVarOne( 18, payType, VarOwnerType.DataVarValueList, nAID );
			CSGameConnector.Instance.SendVarOne( 19, reqItemID, VarOwnerType.DataVarValueList, nAID );
			CSGameConnector.Instance.SendVarOne( 20, itemCount, VarOwnerType.DataVarValueList, nAID );
			CSGameConnector.Instance.SendCommandOne( PacketCommandID.CG_BUYSHOPITEM_REQ, VarOwnerType.CommandOwnerType, nAID );
		}
	}
	#endregion

	#endregion

	#region Getter Setter
	public long LastSelectedCoolTimeCommand
	{
		get { return _lastSelectedCoolTimeCommand; }
		set { _lastSelectedCoolTimeCommand = value; }
	}

	public long MixLeftCMDID
	{
		get { return _mixLeftCMDID; }
		set { _mixLeftCMDID = value; }
	}

	public long MixRightCMDID
	{
		get { return _mixRightCMDID; }
		set { _mixRightCMDID = value; }
	}

	public bool IsMixCMDState
	{
		get { return _IsMixCMDState; }
		set { _IsMixCMDState = value; }
	}

	public bool IsRequestStrengthen
	{
		get { return _isRequestStrengthen; }
		set { _isRequestStrengthen = value; }
	}

	public bool IsAutoStrengthen
	{
		get { return _isAutoStrengthen; }
		set { _isAutoStrengthen = value; }
	}

	/// <summary>
	/// Write-only. It is read only through IsUpdate_CommanderUI, which also returns false while
	/// auto mixing.
	/// </summary>
	public bool IsNeedUpdateCommanderList
	{
		set { _isNeedUpdateCommanderList = value; }
	}

	public bool IsUpdate_CommanderUI()
	{
		return _isNeedUpdateCommanderList && !_isAutoMixing;
	}

	/// <summary>
	/// Read-only. Only StartAutoMixing, StopAutoMixing and ForceStopAutoMixing change the flag.
	/// </summary>
	public bool IsAutoMixing
	{
		get { return _isAutoMixing; }
	}

	public long LastAutoMixingGrade
	{
		get { return _lastAutoMixingGrade; }
		set { _lastAutoMixingGrade = value; }
	}

	public void GetTempMixCMDList(int Grade, long cmdFilter)
	{
		// The queue is replaced by the list the player's nation returns for the filter and grade;
		// cmdFilter is cast to CommanderFilterType.
		m_TempMixCMDList.Clear();
		m_TempMixCMDList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetMixableCommanderIDList(
			(GUIUtils.CommanderFilterType)cmdFilter, Grade);
	}

	/// <summary>
	///  마을 이동시 자동 강화진행중인경우 false 테이타만 변경해준다.( 실제 패킷 처리는 공통으로 날려줌 - 타이밍 문제 )
	/// </summary>
	public void ForceStopAutoMixing()
	{
		// Unlike StopAutoMixing, this only clears the flag. There is no drop-down re-enable, no
		// finish message and no button refresh, and the queue keeps its contents.
		// RequestNextAutoMixing then returns at once.
		_isAutoMixing = false;
	}

	public long ScenarioBossID
	{
		get { return _scenarioBossID; }
		set { _scenarioBossID = value; }
	}

	public long ScenarioBossNationID
	{
		get { return _scenarioBossNationID; }
		set { _scenarioBossNationID = value; }
	}

	public void ResetScenarioBoss()
	{
		_scenarioBossID = 0;
		_scenarioBossNationID = 0;
	}

	public bool IsSetScenarioBoss()
	{
		// A boss counts as set only when both IDs are positive; ResetScenarioBoss zeroes both.
		return _scenarioBossID > 0 && _scenarioBossNationID > 0;
	}

	public bool IsGChaosRankButton
	{
		get { return _isGChaosRankButton; }
		set { _isGChaosRankButton = value; }
	}
	#endregion
}

/*
 * Holds the state of the GUIManager class: a static instance slot, a GUI root object, many boolean
 * flags, ID and count fields, timers, and lists and dictionaries keyed by string or long. The
 * constructor body is empty, so every value here comes from its field initializer when an object
 * is built. Most flags start false and most numbers start at 0; the exceptions are noted where
 * they are declared.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;

namespace MelbeTra
{
    /// <summary>
    /// SM에서 GUI 관련된 처리를 모두 수행합니다.
    /// </summary>
    public partial class GUIManager
    {
        #region Entry
        /// <summary>
        /// Static, so one slot is shared by every GUIManager object rather than held per object; it
        /// starts null.
        /// </summary>
        static GUIManager instance = null;
        GameObject _guiRoot = null;
        bool IsInit = false;
        #endregion

        /// <summary>
        /// A const is a compile-time value that is copied into each place that uses it. It is an
        /// int, while the other ID fields in this class are long.
        /// </summary>
        private const int TAKEALL_STR_ID = 3941064;
        long m_AutoBattleTargetID = 0;
        FormationType _curFormationType;

        #region Flag
        bool _isRequestUpgradeBLD = false;
        bool _isEnableRightHUD = false;			// get 과 cmd_talky 참보시 true 입니다. MI 의 HUD ( 명령 큐 오른쪽에 달리홀수 있게 ) 를 위한 플래그 입니다.
        #endregion


        #region System Message
        bool _isCwaringMsg = false;
        bool IsCompeteOrderRequest = false;
        #endregion

        #region EventCMD

        bool _isEventCMDEffect = false;
        long _eventLastCMDEID = 0;

        #endregion

        /// <summary>
        /// These DateTime fields hold DateTime.MinValue until they are assigned, unlike the long
        /// counters next to them, which start at 0.
        /// </summary>
        DateTime _priDunStartTime;
        long _PDungeonLeftTime = 0L;
        long _PDungeonClearTime = 0;
        DateTime _GWarDunRemainTime;
        DateTime _warRegenTime;

        long mMaterialItemID;
        long _lastGDunFloor = 0;
        string _strRouletteResult = null;
        long _gWarwinnerTeamType;
        bool _WebViewNoticeOpenedFlag = false;

        bool _isEnable_HUD = false;
        /// <summary>
        /// HUD 를 실행시킬 것인지 아닌지 판단하는 변수 입니다.
        /// </summary>
        public bool IsHUDInit = false;

        bool _isCmdAlarmState = false;
        bool _isReinforceAlarmState = false;
        bool _isPubAlarmState = false;
        bool _isPvpAlarmState = false;
        bool _isTradeAlarmState = false;
        bool _isGuildApplicant = false;
        bool _isMileageAlarmState = false;
        bool _isCashPointAlarmState = false;
        bool _isGuideAlarmState = false;
        bool _isMailAlarmState = false;

        #region 정신력 정리 상태값
        bool _isRequestArrangeItem = false;
        #endregion

        bool _missionViewWasOpenBeforeGear = false;
        Texture2D _cursorAttackTexture;

        Texture2D _currentCursorTexture = null;
        bool _initAddPlayerBuffUI = false;
        #region skill
        bool _isRequestSTISKILL = false;
        #endregion
        #region jewel & runeStone
        bool _isRequestJewel;
        #endregion

        #region Item Mix
        /// <summary>
        /// Both dictionaries use the default string comparer, which is ordinal and case-sensitive,
        /// so a lookup key must match exactly. Calling Add with an existing key throws
        /// ArgumentException.
        /// </summary>
        Dictionary<string, ButtonClickHandler> ButtonHandler = new Dictionary<string, ButtonClickHandler>();
        Dictionary<string, ButtonClickHandler> ButtonHandlerSpecailH = new Dictionary<string, ButtonClickHandler>();


        /// <summary>
        /// Starts the first of four groups with the same eleven-field layout, prefixed m_EV, m_R,
        /// m_A and plain m_. Each group has a target cmd ID, a material cmd ID and type, four
        /// material items and their four counts, and all of them start at 0.
        /// </summary>
        long m_EVTargetCmdID = 0;
        long m_EVMaterialCmdID = 0;
        long m_EVMaterialCmdType = 0;
        long m_EVMaterialItem1 = 0;
        long m_EVMaterialItem2 = 0;
        long m_EVMaterialItem3 = 0;
        long m_EVMaterialItem4 = 0;
        long m_EVMaterialItem1Count = 0;
        long m_EVMaterialItem2Count = 0;
        long m_EVMaterialItem3Count = 0;
        long m_EVMaterialItem4Count = 0;

        long m_RTargetCmdID = 0;
        long m_RMaterialCmdID = 0;
        long m_RMaterialCmdType = 0;
        long m_RMaterialItem1 = 0;
        long m_RMaterialItem2 = 0;
        long m_RMaterialItem3 = 0;
        long m_RMaterialItem4 = 0;
        long m_RMaterialItem1Count = 0;
        long m_RMaterialItem2Count = 0;
        long m_RMaterialItem3Count = 0;
        long m_RMaterialItem4Count = 0;

        long m_ATargetCmdID = 0;
        long m_AMaterialCmdID = 0;
        long m_AMaterialCmdType = 0;
        long m_AMaterialItem1 = 0;
        long m_AMaterialItem2 = 0;
        long m_AMaterialItem3 = 0;
        long m_AMaterialItem4 = 0;
        long m_AMaterialItem1Count = 0;
        long m_AMaterialItem2Count = 0;
        long m_AMaterialItem3Count = 0;
        long m_AMaterialItem4Count = 0;

        long m_TargetCmdID = 0;
        long m_MaterialCmdID = 0;
        long m_MaterialCmdType = 0;
        long m_MaterialItem1 = 0;
        long m_MaterialItem2 = 0;
        long m_MaterialItem3 = 0;
        long m_MaterialItem4 = 0;
        long m_MaterialItem1Count = 0;
        long m_MaterialItem2Count = 0;
        long m_MaterialItem3Count = 0;
        long m_MaterialItem4Count = 0;

        /// <summary>
        /// A result cmd ID, four numbered cmd ID slots and a value, all starting at 0.
        /// </summary>
        long m_SacrificeResultCmdID = 0;
        long m_SacrificeCmdID1 = 0;
        long m_SacrificeCmdID2 = 0;
        long m_SacrificeCmdID3 = 0;
        long m_SacrificeCmdID4 = 0;

        long m_SacrificeValue = 0;

        bool m_IsStartMasteryCmd = false;
        #endregion

        #region Trade
        bool _isTradeRequestPage = false;
        long _tradeSortcolumn = 0;
        bool _isTradeRegistrationUI = false;
        #endregion

        #region Tutorial
        int _mouseClickUI_OpenCounter = 0;
        bool m_IsQuestCom_9 = false;
        bool m_IsQuestCom_29 = false;
        bool m_IsQuestCom_12 = false;
        bool _isDispositionTutorialUI;
        bool _isTutorialCmdMixUI;
        #endregion
        #region Chat
        BitForm _form_ChatOutput = null;
        BitForm _form_ChatInput = null;
        BitWindow _window_ChatOutput = null;
        BitWindow _window_ChatInput = null;
		[SerializeField]
        SGChatOutLine _component_ChatOutline = null;
        bool _isWhisperAlarm;
        bool _isGuildAlarm;


        #endregion

        /// <summary>
        /// SM 에서 GUI 와 관련된 처리를 처리합니다.
        /// </summary>
        public GUIManager()
        {
        }

        /// <summary>
        /// Each GUIManager object gets its own GUIUtils, created by this initializer because the
        /// constructor body does nothing.
        /// </summary>
        private GUIUtils _guiUtil = new GUIUtils();

        /// <summary>
        /// 서로 공유해서 사용하는 GUI (단락체, 인벤토리 등..)들은 이 곳에 등록해 둬서
        /// 실수로 두 GUI 들이 동시에 나타나지 않게 합니다.
        /// </summary>
        List<string> _toggledUI = new List<string>();
        /// <summary>
        /// A default Rect has its position and size all at zero.
        /// </summary>
        UnityEngine.Rect cursorRect = new Rect();

        bool m_IsCommanderSortingTypeLevel = true;
        List<BitControl> SGButtonList = new List<BitControl>();
        List<string> _toolTipGUIList = new List<string>();

        #region CHARM
        bool m_tooltipEnabled = true;
		#endregion CHARM

		#region New version
		bool _isFirstCmdApInfo = true;

        /// <summary>
        /// Tooltip handlers keyed by string; each one takes the window and the box as its two
        /// arguments.
        /// </summary>
        Dictionary<string, Action<BitWindow, BitBox>> m_toolTipHandler = new Dictionary<string, Action<BitWindow, BitBox>>();
        #endregion

        #region redmineUI 47426
        /// <summary>
        /// Each builder starts with room for 256 chars and can grow to at most 512. An append that
        /// would go past 512 throws ArgumentOutOfRangeException instead of growing. Calling Clear
        /// keeps the buffer, so the builders can be reused without allocating.
        /// </summary>
        StringBuilder _strHeadB = new StringBuilder(256, 512);
        StringBuilder _strValueB = new StringBuilder(256, 512);
        #endregion

        #region 1111 etc Quest
        /// <summary>
        /// A float in the same units as whatever it is compared against; it starts at 5.
        /// </summary>
        private float TutorialDialogDeleteTime = 5f;
        #endregion 1111 etc Quest

        #region Agitslot
        /// <summary>
        /// Each value is a bool array stored by reference, so changing an array taken from the
        /// dictionary changes the stored entry too.
        /// </summary>
        Dictionary<long, bool[]> _agitSlotActivePrev = new Dictionary<long, bool[]>();
        #endregion

        #region ClassChangeUI
        /// <summary>
        /// Readonly, so 80 can be replaced only here or in a constructor. MaxAgitDunFloor below has
        /// no readonly and can be reassigned at any time.
        /// </summary>
        readonly long Const_ItemFilter_FirstGroupMaxLevel = 80;
        long MaxAgitDunFloor = 9;
        #endregion

		#region 7077
        Dictionary<int, int> _resolutionRewardState = new Dictionary<int, int>();
		#endregion 7077

        List<long> m_GWarStateList = new List<long>();

        #region GachaChainUI
        /// <summary>
        /// Starts true, unlike _isEnable_HUD and IsHUDInit, which start false.
        /// </summary>
        bool _isActive_HUD = true;
        #endregion

        #region HUD control
        List<string> HUDUIList = new List<string>();
        List<string> _smartMainMenuHUDUIList = new List<string>();
        List<string> _smartCoolMenuHUDUIList = new List<string>();
        List<string> _smartBottomMenuHUDUIList = new List<string>();

        bool _isEnableSortItemBtn = true;

        /// <summary>
        /// Lists of control paths per HUD type.
        /// </summary>
        Dictionary<HUDType, List<string>> _hudPathDic = new Dictionary<HUDType, List<string>>();
        #endregion

        #region PlayerBuff
        List<long> PlayerBuffGUIList = new List<long>();
        #endregion

        #region Addon ... My trade
        /// <summary>
        /// All three trade page numbers start at 1, not 0.
        /// </summary>
        long _tradePreviouspage = 1;
        long _tradeCurpage = 1;
        long _tradeTotalpage = 1;
        #endregion End Addon ... My trade
       #region HightLight        
        List<Type> _hightLightCtrlTypeList = new List<Type>();
        #endregion Hightlight	

		#region pvp_alert
		/// <summary>
		/// Fixed at six slots that all start null; any index outside 0 to 5 throws
		/// IndexOutOfRangeException.
		/// </summary>
		string[] _arrClosePvpQuestUIPaths = new string[6];
        #endregion pvp_alert

        List<BitControl> highLightedCtl = new List<BitControl>(); //20121226 #10654, #11192
		#region AttachedMouse
		/// <summary>
		/// Maps a long key to a CSSceneController.ArrowBtnPos value.
		/// </summary>
		Dictionary< long, CSSceneController.ArrowBtnPos > m_AttachedMouseUIH = new Dictionary< long, CSSceneController.ArrowBtnPos>();
        #endregion AttachedMouse

        #region MouseLeftClick

        List<_MouseLeftUIInventoryInfo> MouseLeftUIInventory = new List<_MouseLeftUIInventoryInfo>();
        #endregion End MouseLeftClick

        bool _switchCheckHighlight = true;

        #region TempJewelModel
        List<long> tempJewelItemIDs = new List<long>();
        #endregion
        #region Chat

        Vector2 _pos_chatOut = Vector2.zero;
        Vector2 _pos_Origin_chatOut = Vector2.zero;
        #endregion

        List<long> m_DungeonList = new List<long>();

        #region Current Dialog List
        List<string> m_CurDialogList = new List<string>();
        #endregion
        #region Achieve UI

        int _currentAchievePageStep = 1;

        #endregion

        #region Delegate

	    /// <summary>
	    /// Delegates keyed by string, with the same exact-match key rule as the button handler
	    /// dictionaries.
	    /// </summary>
	    Dictionary<string, ProcessSpecialControlName> SpecialControlHandler = new Dictionary<string, ProcessSpecialControlName>();

		#endregion Delegate

		/// <summary>
		/// Readonly, with the value 1.
		/// </summary>
		readonly long ConLotteryIDOfQuest = 1;

		#region 7060
			/// <summary>
			/// Starts true, unlike most flags in this class.
			/// </summary>
			bool _globalWindowClickFlag = true;
			#region Gui list for globalWindowClicek
			List<string> _guiKeyList = new List<string>();
			#endregion Gui list for globalWindowClicek
		#endregion 7060

		#region 7484
		/// <summary>
		/// String-keyed map to BitForm objects; the next field uses a string key as well, but maps
		/// it to a Vector2 position.
		/// </summary>
		Dictionary<string, BitForm> _GUIInventory = new Dictionary<string, BitForm>();
		/// <summary>
		/// Vector2 is a struct, so each value is stored as a copy. Changing a Vector2 read from
		/// here does not change the entry; it must be written back with the indexer.
		/// </summary>
		Dictionary<string, UnityEngine.Vector2> _GUILastPosition = new Dictionary<string, Vector2>();
        #endregion 7484

		/// <summary>
		/// Fixed at twenty string slots that all start null.
		/// </summary>
		string[] _arrDeleteGuiObjectProcess = new string[20];

        #region NotificationPrint when Changed Stamina
        /// <summary>
        /// Maps a long key to a string; the indexer overwrites an existing key, while Add throws on
        /// one.
        /// </summary>
        Dictionary<long, string> m_userCommandToUI = new Dictionary<long, string>();
        #endregion NotificationPrint when Changed Stamina

        #region Invite condition
        /// <summary>
        /// Two separate lists of long IDs that both start empty.
        /// </summary>
        List<long> m_CompenIntrodList = new List<long>();
        List<long> m_CompensRecommList = new List<long>();
        #endregion Invite condition
    }
}

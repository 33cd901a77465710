using UnityEngine;

/// <summary>
/// Holds the shared read-only values for the client. The fields are static readonly rather than
/// const, so each is read at run time from this class and a change here reaches every caller
/// without recompiling them.
/// </summary>
public class CSReadOnly
{
    #region NGUI Related.
    /// <summary>
    /// 960 by 540 is a 16:9 reference size that layout code can measure against.
    /// </summary>
    public static readonly int SCREEN_WIDTH = 960;
    public static readonly int SCREEN_HEIGHT = 540;

    /// <summary>
    /// A double, so it can be added straight to a date or compared with a day count that has a
    /// fractional part. 14 days is two weeks.
    /// </summary>
    public static readonly double TIME_DAY_RECENTLY_GUILD = 14;

    /// <summary>
    /// A small positive sort order, so a popup list draws above panels left at the default order of
    /// zero.
    /// </summary>
    public static readonly int NGUI_POPUPLIST_SORTORDER = 2;

    /// <summary>
    /// Hex colour strings are eight digits in RGBA order: two each for red, green, blue and alpha.
    /// "FFFFFF80" is white at alpha 0x80 = 128/255, about 0.5.
    /// </summary>
    public static readonly string COLOR_HEX_DEFAULT = "FFFFFFFF";
    public static readonly string COLOR_HEX_WHITE = "FFFFFFFF";
    public static readonly string COLOR_HEX_WHITE_WINTER = "D2D2CDFF";
    public static readonly string COLOR_HEX_BLACK = "000000FF";
    /// <summary>
    /// In the hex set, FULL ends in alpha FF, HALF in 80 and NONE in 00, so FULL is fully opaque
    /// and NONE is fully transparent.
    /// </summary>
    public static readonly string COLOR_HEX_ALPHA_FULL = "FFFFFFFF";
    public static readonly string COLOR_HEX_ALPHA_HALF = "FFFFFF80";
    public static readonly string COLOR_HEX_ALPHA_NONE = "FFFFFF00";
    public static readonly string COLOR_HEX_BROWN_BRIGHT = "BE6211FF";
    public static readonly string COLOR_HEX_BROWN_DARK = "503C20FF";
    public static readonly string COLOR_HEX_GREEN_BRIGHT = "8BFF69FF";
    public static readonly string COLOR_HEX_GREEN_DARK = "60FF30FF";
    public static readonly string COLOR_HEX_GREEN_SPRING = "83F12BFF";
    /// <summary>
    /// The GRAY_BRIGHT and GRAY_DARK hex values hold the same digits as BROWN_BRIGHT and
    /// BROWN_DARK. They do not match the COLOR_RGBA_GRAY_BRIGHT and COLOR_RGBA_GRAY_DARK colours
    /// further down.
    /// </summary>
    public static readonly string COLOR_HEX_GRAY_BRIGHT = "BE6211FF";
    public static readonly string COLOR_HEX_GRAY_DARK = "503C20FF";
    public static readonly string COLOR_HEX_YELLOW_BRIGHT = "FFDB80FF";
    public static readonly string COLOR_HEX_YELLOW_SUMMER = "EFF12BFF";
    public static readonly string COLOR_HEX_YELLOW_DARK = "FFB700FF";
    public static readonly string COLOR_HEX_SKYBLUE_BRIGHT = "00FFFFFF";
    public static readonly string COLOR_HEX_SKYBLUE_DARK = "40C0FFFF";
    public static readonly string COLOR_HEX_DEEPBLUE = "253AFFFF";
    public static readonly string COLOR_HEX_RED_BRIGHT = "FF5050FF";
    public static readonly string COLOR_HEX_ORANGE_DARK = "D85018FF";
    public static readonly string COLOR_HEX_ORANGE_FALL = "F4A651FF";
    public static readonly string COLOR_HEX_VIOLET_BRIGHT = "CA63FFFF";
    /// <summary>
    /// CMD_RARE and CMD_UNIQUE here hold different digits from LBL_COLOR_HEX_CMD_RARE and
    /// LBL_COLOR_HEX_CMD_UNIQUE. Changing one set does not change the other.
    /// </summary>
    public static readonly string COLOR_HEX_CMD_RARE = "CB920AFF";
    public static readonly string COLOR_HEX_CMD_UNIQUE = "CC33CCFF";
    public static readonly string COLOR_HEX_PINK_BRIGHT = "FF2463FF";
    public static readonly string COLOR_HEX_GOLD_BRIGHT = "DDB872FF";
    public static readonly string COLOR_HEX_GRAY = "575757FF";
    public static readonly string COLOR_HEX_DUN_NPC_NAME = "FF6F00FF";
    /// <summary>
    /// This is the only value with lower-case hex digits ("ff"). Any code that compares these
    /// strings as text, instead of parsing them as numbers, must ignore case.
    /// </summary>
    public static readonly string COLOR_HEX_DUN_ENEMY_NAME = "D02D2Dff";

    /// <summary>
    /// UnityEngine.Color channels are floats from 0 to 1. Each hex pair divided by 255 gives the
    /// float, for example 0xBE = 190, and 190 / 255 ≈ 0.745.
    /// </summary>
    public static readonly Color COLOR_RGBA_DEFAULT = new Color(1f, 1f, 1f, 1f);

    public static readonly Color COLOR_RGBA_WHITE = new Color(1f, 1f, 1f, 1f);
    public static readonly Color COLOR_RGBA_BLACK = new Color(0f, 0f, 0f, 1f);
    /// <summary>
    /// Unlike the hex set, this ALPHA_FULL has alpha 0 (transparent) and ALPHA_NONE further down
    /// has alpha 1 (opaque). Code that moves between the two sets has to map these names by alpha
    /// value, not by name.
    /// </summary>
    public static readonly Color COLOR_RGBA_ALPHA_FULL = new Color(1f, 1f, 1f, 0f);
    public static readonly Color COLOR_RGBA_ALPHA_HALF = new Color(1f, 1f, 1f, 0.5f);
    public static readonly Color COLOR_RGBA_ALPHA_NONE = new Color(1f, 1f, 1f, 1f);
    /// <summary>
    /// Each channel matches the hex of the same name to three decimals, for example 0x62 = 98 and
    /// 98 / 255 ≈ 0.384. Keep both sets in step when either one changes.
    /// </summary>
    public static readonly Color COLOR_RGBA_BROWN_BRIGHT = new Color(0.745f, 0.384f, 0.066f, 1f);
    public static readonly Color COLOR_RGBA_BROWN_DARK = new Color(0.314f, 0.235f, 0.125f, 1f);
    /// <summary>
    /// 0.992 is 253 / 255, while COLOR_HEX_GREEN_BRIGHT has FF (255) in the green channel, so these
    /// two greens are one step apart.
    /// </summary>
    public static readonly Color COLOR_RGBA_GREEN_BRIGHT = new Color(0.545f, 0.992f, 0.412f, 1f);
    public static readonly Color COLOR_RGBA_GREEN_DARK = new Color(0.376f, 1f, 0.188f, 1f);
    /// <summary>
    /// This grey is 0xD8D0C0 (216, 208, 192), not the brown digits stored in COLOR_HEX_GRAY_BRIGHT.
    /// </summary>
    public static readonly Color COLOR_RGBA_GRAY_BRIGHT = new Color(0.847f, 0.816f, 0.753f, 1f);
    public static readonly Color COLOR_RGBA_GRAY_DARK = new Color(0.486f, 0.435f, 0.329f, 1f);
    public static readonly Color COLOR_RGBA_YELLOW_BRIGHT = new Color(1f, 0.859f, 0.5f, 1f);
    public static readonly Color COLOR_RGBA_YELLOW_DARK = new Color(1f, 0.706f, 0f, 1f);
    public static readonly Color COLOR_RGBA_SKYBLUE_BRIGHT = new Color(0f, 1f, 1f, 1f);
    public static readonly Color COLOR_RGBA_SKYBLUE_DARK = new Color(0.251f, 0.753f, 1f, 1f);
    public static readonly Color COLOR_RGBA_RED_BRIGHT = new Color(1f, 0.314f, 0.314f, 1f);
    public static readonly Color COLOR_RGBA_ORANGE_DARK = new Color(0.847f, 0.314f, 0.094f, 1f);
    public static readonly Color COLOR_RGBA_VIOLET_BRIGHT = new Color(0.792f, 0.388f, 1f, 1f);

    /// <summary>
    /// An NGUI label treats "[RRGGBBAA]" in its text as a colour change for the text that follows,
    /// and "[-]" as a return to the colour in use before it. Each open tag should be followed by a
    /// QUIT tag so later text goes back to the label's own colour.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_DEFAULT = "[FFFFFFFF]";
    /// <summary>
    /// Closes only the most recent colour tag. Nested tags need one "[-]" each.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_QUIT = "[-]";

    public static readonly string LBL_COLOR_HEX_BASE_WHITE = "[FFFFFFFF]";
    public static readonly string LBL_COLOR_HEX_BASE_GRAY = "[A0A0A0FF]";
    public static readonly string LBL_COLOR_HEX_BASE_RED = "[FF2E2EFF]";
    public static readonly string LBL_COLOR_HEX_BASE_BLUE = "[266EFFFF]";
    public static readonly string LBL_COLOR_HEX_BASE_SKYBLUE = "[58A7FFFF]";
    public static readonly string LBL_COLOR_HEX_BASE_GREEN = "[26FF73FF]";
    public static readonly string LBL_COLOR_HEX_GREEN_BRIGHT = "[8BFF69FF]";
    public static readonly string LBL_COLOR_HEX_BASE_YELLOW = "[FFD584FF]";
    public static readonly string LBL_COLOR_HEX_ABILITY = "[FEDD00FF]";

    /// <summary>
    /// CHAT_NORMAL has no bare hex twin in the COLOR_HEX_CHAT_* group below. The other chat colours
    /// appear in both forms with the same digits.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_CHAT_NORMAL = "[FFE646FF]";
    public static readonly string LBL_COLOR_HEX_CHAT_BLUE = "[58A7FFFF]";
    public static readonly string LBL_COLOR_HEX_CHAT_YELLOW = "[FFD584FF]";
    public static readonly string LBL_COLOR_HEX_CHAT_WHITE = "[FFFFFFFF]";
    public static readonly string LBL_COLOR_HEX_CHAT_PURPLE = "[B483FEFF]";

    /// <summary>
    /// These hold the same digits as the LBL_COLOR_HEX_CHAT_* values without brackets, for code
    /// that takes a hex value instead of an inline tag. Keep each pair equal.
    /// </summary>
    public static readonly string COLOR_HEX_CHAT_BLUE = "58A7FFFF";
    public static readonly string COLOR_HEX_CHAT_YELLOW = "FFD584FF";
    public static readonly string COLOR_HEX_CHAT_WHITE = "FFFFFFFF";
    public static readonly string COLOR_HEX_CHAT_PURPLE = "B483FEFF";

    /// <summary>
    /// EASY and HARD use the same digits as BASE_GREEN and BASE_RED, so a change to one does not
    /// carry over to the other.
    /// </summary>
    public static readonly string LBL_COLOR_HEX_MODE_EASY = "[26FF73FF]";
    public static readonly string LBL_COLOR_HEX_MODE_NORMAL = "[FFC300FF]";
    public static readonly string LBL_COLOR_HEX_MODE_HARD = "[FF2E2EFF]";

    public static readonly string LBL_COLOR_HEX_GOLD_BRIGHT = "[DDB872FF]";

    public static readonly string LBL_COLOR_HEX_CMD_NORMAL = "[FFFFFFFF]";
    public static readonly string LBL_COLOR_HEX_CMD_RARE = "[FF9300FF]";
    public static readonly string LBL_COLOR_HEX_CMD_UNIQUE = "[FF00FFFF]";
    public static readonly string LBL_COLOR_HEX_CMD_MYTEAM = "[00BAFFFF]";
    public static readonly string LBL_COLOR_HEX_CMD_ENEMYTEAM = "[FF2A00FF]";

    public static readonly string LBL_COLOR_HEX_BUFF = "[00FE54FF]";
    public static readonly string LBL_COLOR_HEX_DEBUFF = "[FF0000FF]";

    public static readonly string LBL_COLOR_HEX_NUMBER_YELLOW = "[FFD200FF]";

    public static readonly string LBL_COLOR_HEX_DAILYEVENT_NORMAL = "[FFD8B1FF]";
    public static readonly string LBL_COLOR_HEX_DAILYEVENT_SPECIAL = "[FFBA43FF]";

    /// <summary>
    /// These are the bracket-free twins of the LBL_COLOR_HEX_DAILYEVENT_* tags above. Keep each
    /// pair equal.
    /// </summary>
    public static readonly string COLOR_HEX_DAILYEVENT_NORMAL = "FFD8B1FF";
    public static readonly string COLOR_HEX_DAILYEVENT_SPECIAL = "FFBA43FF";

    public static readonly string COLOR_HEX_NUMBER_YELLOW = "FFD200FF";

    /// <summary>
    /// The top and bottom colours of a red gradient, read as a pair.
    /// </summary>
    public static readonly string COLOR_HEX_GRAD_TOP_RED = "F9480BFF";
    public static readonly string COLOR_HEX_GRAD_BOTTOM_RED = "FF0000FF";

    #endregion

    #region Enter Value
    /// <summary>
    /// Three user-count levels. USUAL (300) is larger than HEAVY (3), so code that compares counts
    /// against these has to use the values themselves, not the order of the names.
    /// </summary>
    public static readonly int SERVER_USER_COUNT_LIGHT = 1;
    public static readonly int SERVER_USER_COUNT_USUAL = 300;
    public static readonly int SERVER_USER_COUNT_HEAVY = 3;
    #endregion

    #region Initial Value.
    /// <summary>
    /// -1 can stand for "not set" and 0 for a real starting value, so ids and counts that may be
    /// zero should be reset to BASE, not INIT, when they must read as unset.
    /// </summary>
    public static readonly long DEF_BASE_VALUE = -1;
    public static readonly long DEF_INIT_VALUE = 0;
    #endregion


    #region Limit Value
    /// <summary>
    /// The experience value shown never goes above 99,999,999 (eight nines), even at the top level.
    /// </summary>
    public static readonly long DEF_USER_EXP_MAX = 99999999;        // 레벨 다 올려도 always 99999999
    #endregion


    #region Default TID
    /// <summary>
    /// The starting troop TID of 1 and the starting nation TID of 101 sit at the start of the E
    /// ranges listed under TPOS, NATION_POS TID.
    /// </summary>
    public static readonly long DEF_FIRST_TROOPS_TID = 1;
    public static readonly long DEF_FIRST_NATION_TID = 101;
    #endregion


    #region Building TID
    /// <summary>
    /// The building GID is the TID minus one (8000 and 8001).
    /// </summary>
    public static readonly long DEF_SILVER_BUILDING_GID = 8000;
    public static readonly long DEF_SILVER_BUILDING_TID = 8001;
    #endregion


    #region ItemManagement
    /// <summary>
    /// The number of columns in the item management grid. Rows follow from the item count divided
    /// by 3, rounded up, so 7 items fill 3 rows.
    /// </summary>
    public static readonly long DEF_ITEM_MNG_COLUMN_COUNT = 3;
    #endregion
    

    #region Skill
    /// <summary>
    /// Public skill TIDs 1, 2, 971 and 981 make four ids, which matches the limit of 4 on the next
    /// line.
    /// </summary>
    public static readonly long DEF_ACTIVE_SKILL_MAX_COUNT = 5;     // 액티브 스킬 최대 갯수
    public static readonly long DEF_PUBLIC_SKILL_MAX_COUNT = 4;     // 공용 스킬 최대 갯수
    public static readonly long DEF_PUBLIC_SKILL_TID_WAIT = 1;      // 기다리기 스킬 tid
    public static readonly long DEF_PUBLIC_SKILL_TID_RETIRE = 2;    // 후퇴하기 스킬 tid
    public static readonly long DEF_PUBLIC_SKILL_TID_FORWARD = 971;    // 전진하기 스킬 tid
    public static readonly long DEF_PUBLIC_SKILL_TID_BACKWARD = 981;   // 뒤로빼기 스킬 tid
    #endregion


    #region Duel
    public static readonly long DEF_DUEL_CONSUME_POINT = 1;     // 결투 소모 포인트
    public static readonly long DEF_DUEL_WIN_COUNT_MAX = 10;    // 결투 승리 횟수 제한
    /// <summary>
    /// 7 × 24 × 60 × 60 = 604,800 seconds, one week. Any time compared with this must also be in
    /// seconds.
    /// </summary>
    public static readonly long DEF_RANKING_RESET_TIME = 7 * 24 * 60 * 60;  // 결투 랭킹 갱신 주기
    #endregion


    #region DUNGEON
    public static readonly long DEF_FIRST_PRIVATE_DUNGEON_TID = 101;    // 첫번쨰 혼자하기 던전 TID
    #endregion


    #region FORMATION & INVENTORY
    /// <summary>
    /// Up to 9 placed characters and 3 waiting as reinforcements, so a squad holds at most 12
    /// characters.
    /// </summary>
    public static readonly long DEF_SQUAD_FORMATION_COUNT_MAX = 9;      // 부대 배치 가능 최대 캐릭터 수
    public static readonly long DEF_SQUAD_REINFORCE_COUNT_MAX = 3;      // 증원 대기 가능 최대 캐릭터 수
    public static readonly long DEF_ITEM_SLOT_EXPAND_PRICE = 20;        // 아이템 슬롯 확장 가격
    public static readonly long DEF_ITEM_MULTIPLE_COUNT_MAX = 10;       // 아이템 다중선택 최대 갯수
    /// <summary>
    /// Item grades top out at 5 and commander grades at 4 (DEF_CMD_HIGH_GRADE), so the two limits
    /// are not interchangeable.
    /// </summary>
    public static readonly long DEF_ITEM_HIGH_GRADE = 5;                // 아이템 최고 등급
    public static readonly long DEF_CMD_SLOT_EXPAND_PRICE = 20;         // 지휘관 슬롯 확장 가격
    public static readonly long DEF_CMD_REINFORCE_SLOT_COUNT_MAX = 5;   // 지휘관 강화 다중선택 최대 갯수
    public static readonly long DEF_CMD_EVOLUTION_SLOT_COUNT_MAX = 5;   // 지휘관 진화 재료 최대 갯수
    /// <summary>
    /// Synthesis and awakening take exactly one commander each time, so their selection lists never
    /// grow past one slot.
    /// </summary>
    public static readonly long DEF_CMD_SYNTHESIS_SLOT_COUNT_MAX = 1;   // 지휘관 합성 최대 갯수
    public static readonly long DEF_CMD_AWAKENING_SLOT_COUNT_MAX = 1;   // 지휘관 각성 최대 갯수
    public static readonly long DEF_CMD_SELL_SLOT_COUNT_MAX = 10;       // 지휘관 판매 최대 갯수
    public static readonly long DEF_CMD_HIGH_GRADE = 4;                 // 지휘관 최고 등급
    #endregion


    #region COMMANDER
    /// <summary>
    /// Helper slots open at levels 41, 51 and 60, which is not a fixed step of ten. Check each
    /// value by itself rather than working it out from a formula.
    /// </summary>
    public static readonly long DEF_CMD_HELPER_1_OPEN_LEVEL = 41;       // 보조 지휘관1 개방 레벨
    public static readonly long DEF_CMD_HELPER_2_OPEN_LEVEL = 51;       // 보조 지휘관2 개방 레벨
    public static readonly long DEF_CMD_HELPER_3_OPEN_LEVEL = 60;       // 보조 지휘관3 개방 레벨
    /// <summary>
    /// Slot 2 opens at level 1, so it is open from the start. Slots 3 to 6 open at 6, 11, 21 and
    /// 31.
    /// </summary>
    public static readonly long DEF_CMD_SQUAD_SLOT_2_OPEN_LEVEL = 1;    // 지휘관 등록슬롯2 개방 레벨
    public static readonly long DEF_CMD_SQUAD_SLOT_3_OPEN_LEVEL = 6;    // 지휘관 등록슬롯3 개방 레벨
    public static readonly long DEF_CMD_SQUAD_SLOT_4_OPEN_LEVEL = 11;   // 지휘관 등록슬롯4 개방 레벨
    public static readonly long DEF_CMD_SQUAD_SLOT_5_OPEN_LEVEL = 21;   // 지휘관 등록슬롯5 개방 레벨
    public static readonly long DEF_CMD_SQUAD_SLOT_6_OPEN_LEVEL = 31;   // 지휘관 등록슬롯6 개방 레벨
    #endregion


    #region REWARD
    /// <summary>
    /// Reward group ids are spaced in hundreds (100, 300, 400, 700, 900), so a group can be found
    /// by range or by exact match.
    /// </summary>
    public static readonly long DEF_RWD_DEFAULT_GID = 100;          // 일반 보상 Group ID
    public static readonly long DEF_RWD_30_DAYS_GID = 300;          // 30일 보상  Group ID
    public static readonly long DEF_RWD_FIRST_CHARGE_GID = 400;     // 최초충전 Group ID
    public static readonly long DEF_RWD_LEVEL_UP_GID = 700;         // 레벨업 Group ID
    public static readonly long DEF_RWD_GID_NEW_USER_EVENT = 900;   // 신규 이벤트 보상 Group ID
    #endregion


    #region WORLD BATTLE
    public static readonly long DEF_WORLD_BATTLE_END_SEARCH_COUNT = 5;  // 월드 배틀 종전 타겟 검색 가능 횟수
    #endregion


    #region MAIL
    /// <summary>
    /// 100 days is 100 × 86,400 = 8,640,000 seconds if it is turned into seconds.
    /// </summary>
    public static readonly long DEF_MAIL_DELETE_TIME_LIMIT_DAYS = 100;  // 메일 자동 지우기 시간. 100일.
    #endregion


    #region LUCKY SHOP
    public static readonly long DEF_LUCKY_SHOP_REMAIN_COUNT_MAX = 5;    // 행운의 상점 최대 남은 횟수
    #endregion

    #region GUILD
    public static readonly long DEF_GUILDBATTLE_AURORA_FORCE = 100000;  // 길드전 오로라 전투력
    /// <summary>
    /// 604,800 seconds (one week) between guild battles, and each battle runs for 40 × 60 = 2,400
    /// seconds.
    /// </summary>
    public static readonly long DEF_GUILDBATTLE_NEXT_TIME = 7 * 24 * 60 * 60;   // 다음 길드전이 되기까지 시간
    public static readonly long DEF_GUILDBATTLE_PLAY_TIME = 40 * 60;    // 길드전을 진행하는 시간
    #endregion GUILD
    
    #region  Smithy
    /// <summary>
    /// The same unlock level (41) as the first helper commander.
    /// </summary>
    public static readonly long DEF_SMITHY_FAB_OPEN_LEVEL = 41;      // 수동 개조 컨트롤 개방 레벨
    #endregion  /// --- Smithy

    #region Tactics
    public static readonly long DEF_TACTICS_OPEN_LEVEL = 15;      // 전술 시스템 개방 레벨
    #endregion

    #region UI Scripts
    /// <summary>
    /// Each popup is found by the name "UI_" followed by its number. The constant name and the
    /// string must stay identical, and no two entries may share a string.
    /// </summary>
    public static readonly string DEF_NAME_UI_1001 = "UI_1001";     // 시나리오 스킵 팝업
    public static readonly string DEF_NAME_UI_1005 = "UI_1005";     // 다이얼로그 시나리오
    public static readonly string DEF_NAME_UI_1009 = "UI_1009";     // 전투 장면 시나리오
    public static readonly string DEF_NAME_UI_1010 = "UI_1010";     // 입력 팝업
    public static readonly string DEF_NAME_UI_1011 = "UI_1011";     // 알림 메시지 팝업
    public static readonly string DEF_NAME_UI_1012 = "UI_1012";     // 네트워크 재시도 팝업
    /// <summary>
    /// These entries are not in number order (1884, 1381, 1839 and others sit among lower numbers).
    /// Search by value, not by position, before adding a number.
    /// </summary>
    public static readonly string DEF_NAME_UI_1884 = "UI_1884";
    public static readonly string DEF_NAME_UI_1381 = "UI_1381";
    public static readonly string DEF_NAME_UI_1013 = "UI_1013";     // 확인 팝업
    public static readonly string DEF_NAME_UI_1014 = "UI_1014";     // 선택 팝업
    public static readonly string DEF_NAME_UI_1015 = "UI_1015";     // 네트워크 실패 에러 팝업
    public static readonly string DEF_NAME_UI_1016 = "UI_1016";     // 2버튼 확인 팝업
    public static readonly string DEF_NAME_UI_1017 = "UI_1017";     // 1버튼 확인 팝업

    public static readonly string DEF_NAME_UI_1025 = "UI_1025";     // 월드 캐릭터 화면
    public static readonly string DEF_NAME_UI_1029 = "UI_1029";     // 보상 획득 팝업
    public static readonly string DEF_NAME_UI_1031 = "UI_1031";     // 조사하기 팝업
    public static readonly string DEF_NAME_UI_1032 = "UI_1032";     // 장비 분해하기 팝업
    public static readonly string DEF_NAME_UI_1033 = "UI_1033";     // 장비 팝업
    public static readonly string DEF_NAME_UI_1034 = "UI_1034";     // 출병 팝업
    public static readonly string DEF_NAME_UI_1035 = "UI_1035";     // 사냥하기 팝업
    public static readonly string DEF_NAME_UI_1046 = "UI_1046";     // 국토확장 팝업

    public static readonly string DEF_NAME_UI_1047 = "UI_1047";     // 장비 정보 팝업
    public static readonly string DEF_NAME_UI_1048 = "UI_1048";     // 개발 팝업
    public static readonly string DEF_NAME_UI_1050 = "UI_1050";     // 건물 관리 팝업
    public static readonly string DEF_NAME_UI_1054 = "UI_1054";     // 퀘스트 팝업
    public static readonly string DEF_NAME_UI_1056 = "UI_1056";     // 메뉴 팝업
    public static readonly string DEF_NAME_UI_1057 = "UI_1057";     // 건물 팝업
    public static readonly string DEF_NAME_UI_1058 = "UI_1058";     // 건물 리스트 팝업
    public static readonly string DEF_NAME_UI_1059 = "UI_1059";     // 건설 대기열 팝업

    public static readonly string DEF_NAME_UI_1061 = "UI_1061";     // 맵 선택 팝업
    public static readonly string DEF_NAME_UI_1062 = "UI_1062";     // 앱 종료 확인 팝업
    public static readonly string DEF_NAME_UI_1063 = "UI_1063";     // 약관 팝업
    public static readonly string DEF_NAME_UI_1064 = "UI_1064";     // 소재 결투장 입장


    public static readonly string DEF_NAME_UI_1066 = "UI_1066";     // 월드 인터페이스 메인
    public static readonly string DEF_NAME_UI_1067 = "UI_1067";     // 월드 맵 구조물 팝업
    public static readonly string DEF_NAME_UI_1068 = "UI_1068";     // 월드 맵 몬스터 팝업
    public static readonly string DEF_NAME_UI_1069 = "UI_1069";     // 소영지 팝업
    public static readonly string DEF_NAME_UI_1070 = "UI_1070";     // 대영지 팝업
    public static readonly string DEF_NAME_UI_1071 = "UI_1071";     // 자원 지대 팝업
    public static readonly string DEF_NAME_UI_1072 = "UI_1072";     // 초원 팝업
    public static readonly string DEF_NAME_UI_1073 = "UI_1073";     // 광물지대 팝업
    public static readonly string DEF_NAME_UI_1074 = "UI_1074";     // 붉은 광산 팝업

    public static readonly string DEF_NAME_UI_1079 = "UI_1079";     // 전투 시작 팝업
    public static readonly string DEF_NAME_UI_1086 = "UI_1086";     // 부대 배치 팝업
    public static readonly string DEF_NAME_UI_1087 = "UI_1087";     // 캐릭터 전투 팝업

    public static readonly string DEF_NAME_UI_1090 = "UI_1090";     // 시간 상점 팝업
    public static readonly string DEF_NAME_UI_1091 = "UI_1091";     // 후퇴 확인 팝업

    public static readonly string DEF_NAME_UI_1092 = "UI_1092";     // 채팅 인터페이스
    public static readonly string DEF_NAME_UI_1093 = "UI_1093";     // 채팅 축소
    public static readonly string DEF_NAME_UI_1094 = "UI_1094";     // 채팅 확장
    public static readonly string DEF_NAME_UI_1095 = "UI_1095";     // 채팅 확장 (슬라이드)

    public static readonly string DEF_NAME_UI_1102 = "UI_1102";     // 수신 거부 팝업

    public static readonly string DEF_NAME_UI_1118 = "UI_1118";     // 해상도 옵션 팝업

    public static readonly string DEF_NAME_UI_1126 = "UI_1126";     // 초기화 분배 팝업.
    public static readonly string DEF_NAME_UI_1130 = "UI_1130";     // 규칙 팝업
    public static readonly string DEF_NAME_UI_1131 = "UI_1131";     // 우편 인터페이스
    public static readonly string DEF_NAME_UI_1132 = "UI_1132";     // 우편 정보
    public static readonly string DEF_NAME_UI_1133 = "UI_1133";     // 첨부물 상세정보

    public static readonly string DEF_NAME_UI_1150 = "UI_1150";     // 마음의 샘물 팝업
    public static readonly string DEF_NAME_UI_1151 = "UI_1151";     //  마음의 샘물 선물 팝업

    public static readonly string DEF_NAME_UI_1178 = "UI_1178";     // 아이템 조합 팝업
    public static readonly string DEF_NAME_UI_1182 = "UI_1182";     // 문장 조합 팝업

    public static readonly string DEF_NAME_UI_1189 = "UI_1189";     // 모집 타입 선택 팝업
    public static readonly string DEF_NAME_UI_1190 = "UI_1190";     // 모집 확률 팝업

    public static readonly string DEF_NAME_UI_1191 = "UI_1191";     // 단일 모집 팝업
    public static readonly string DEF_NAME_UI_1192 = "UI_1192";     // 10연 모집 팝업

    public static readonly string DEF_NAME_UI_1196 = "UI_1196";     // 슈퍼 럭키 박스
    public static readonly string DEF_NAME_UI_1197 = "UI_1197";     // 모험가 모집 팝업
    public static readonly string DEF_NAME_UI_1198 = "UI_1198";     // 장비 모집 팝업
    public static readonly string DEF_NAME_UI_1199 = "UI_1199";     // 아이템 모집 팝업

    public static readonly string DEF_NAME_UI_1201 = "UI_1201";     // 장비 모집 결과 팝업
    public static readonly string DEF_NAME_UI_1202 = "UI_1202";     // 장비 모집 확장 팝업
    public static readonly string DEF_NAME_UI_1203 = "UI_1203";     // 아이템 모집 결과 팝업
    public static readonly string DEF_NAME_UI_1204 = "UI_1204";     // 아이템 모집 확장 팝업

    public static readonly string DEF_NAME_UI_1209 = "UI_1209";     // 월드 점령전 팝업

    public static readonly string DEF_NAME_UI_1213 = "UI_1213";     // 결투장 입장 팝업
    public static readonly string DEF_NAME_UI_1214 = "UI_1214";     // 매칭 결투 순위표 화면
    public static readonly string DEF_NAME_UI_1216 = "UI_1216";     // 결투장 순위보기 팝업

    public static readonly string DEF_NAME_UI_1220 = "UI_1220";     // 모집 뽑기 팝업

    public static readonly string DEF_NAME_UI_1226 = "UI_1226";     // 훈련장 조합 팝업
    public static readonly string DEF_NAME_UI_1227 = "UI_1227";     // 첨탑 입장 팝업
    public static readonly string DEF_NAME_UI_1229 = "UI_1229";     // 첨탑 결과 팝업
    public static readonly string DEF_NAME_UI_1230 = "UI_1230";     // 시간 상점 아이템 제작 팝업
    public static readonly string DEF_NAME_UI_1231 = "UI_1231";     // 우천시 배틀 정지 시계.
    public static readonly string DEF_NAME_UI_1232 = "UI_1232";     // 역사의 첨탑 상점
    public static readonly string DEF_NAME_UI_1241 = "UI_1241";     // 입수처 팝업
    public static readonly string DEF_NAME_UI_1242 = "UI_1242";     // 전장의 기록 팝업

    public static readonly string DEF_NAME_UI_1253 = "UI_1253";     // 길드 창설/검색 팝업.
    public static readonly string DEF_NAME_UI_1254 = "UI_1254";     // 길드 정보 팝업.
    public static readonly string DEF_NAME_UI_1261 = "UI_1261";     // 길드 영지 구매 팝업.

    public static readonly string DEF_NAME_UI_1272 = "UI_1272";     // 영지 상세 보기 팝업.
    public static readonly string DEF_NAME_UI_1273 = "UI_1273";     // 길드 부대 배치 팝업.
    public static readonly string DEF_NAME_UI_1274 = "UI_1274";     // 길드 멤버 정보 팝업.
    public static readonly string DEF_NAME_UI_1275 = "UI_1275";     // 길드 탈퇴 팝업.


    public static readonly string DEF_NAME_UI_1278 = "UI_1278";     // 길드전 부대 배치 팝업.
    public static readonly string DEF_NAME_UI_1279 = "UI_1279";     // 길드전 진행도 팝업.

    public static readonly string DEF_NAME_UI_1287 = "UI_1287";     // 길드 메뉴
    public static readonly string DEF_NAME_UI_1288 = "UI_1288";     // 길드 가입 신청/가입 완료
    public static readonly string DEF_NAME_UI_1289 = "UI_1289";     // 길드 공개 가입
    public static readonly string DEF_NAME_UI_1290 = "UI_1290";
    public static readonly string DEF_NAME_UI_1291 = "UI_1291";
    public static readonly string DEF_NAME_UI_1292 = "UI_1292";

    public static readonly string DEF_NAME_UI_1308 = "UI_1308";     // 전투력 상세 정보 팝업.
    public static readonly string DEF_NAME_UI_1309 = "UI_1309";     // 목표 전투력 설정 팝업
    public static readonly string DEF_NAME_UI_1310 = "UI_1310";     // 목표 전투력 변경
    public static readonly string DEF_NAME_UI_1311 = "UI_1311";     // 이전 전투력 등록

    public static readonly string DEF_NAME_UI_1315 = "UI_1315";     // 출격 완료 팝업.
    public static readonly string DEF_NAME_UI_1318 = "UI_1318";     // 미니 맵 팝업
    public static readonly string DEF_NAME_UI_1319 = "UI_1319";     // 칼럼 분배 팝업.
    public static readonly string DEF_NAME_UI_1320 = "UI_1320";     // 필드 1:1교전 팝업.
    public static readonly string DEF_NAME_UI_1321 = "UI_1321";     // 필드 보스전 팝업.
    public static readonly string DEF_NAME_UI_1322 = "UI_1322";     // 필드 전투 시작 팝업.
    public static readonly string DEF_NAME_UI_1323 = "UI_1323";     // 숨겨진 통로 타입 팝업.

    public static readonly string DEF_NAME_UI_1326 = "UI_1326";     // 완료 보상 팝업.
    public static readonly string DEF_NAME_UI_1327 = "UI_1327";     // 마을 - 국가 선택 팝업.
    public static readonly string DEF_NAME_UI_1332 = "UI_1332";     // 등급 보상 팝업.
    public static readonly string DEF_NAME_UI_1354 = "UI_1354";     // 퀘스트 메시지 팝업.
    public static readonly string DEF_NAME_UI_1355 = "UI_1355";     // 이벤트 팝업
    public static readonly string DEF_NAME_UI_1335 = "UI_1335";     // 조사하기 팝업 (2d)

    public static readonly string DEF_NAME_UI_1839 = "UI_1839";     // 개인상점 팝업.

    public static readonly string DEF_NAME_UI_1347 = "UI_1347";     // 보유 지휘관 팝업 (Updated to Korean style)
    public static readonly string DEF_NAME_UI_1346 = "UI_1346";     // 결속랭킹 팝업
    public static readonly string DEF_NAME_UI_1348 = "UI_1348";     // 지휘관 정보 팝업
    public static readonly string DEF_NAME_UI_1349 = "UI_1349";     // 정전 능력치 팝업

    public static readonly string DEF_NAME_UI_1352 = "UI_1352";     // 지휘관 슬롯 선택 팝업 (Updated to Korean style)
    public static readonly string DEF_NAME_UI_1353 = "UI_1353";     // 보유 지휘관 팝업 (For use in Headquarters.)

    public static readonly string DEF_NAME_UI_1356 = "UI_1356";     // 강화 팝업
    public static readonly string DEF_NAME_UI_1357 = "UI_1357";     // 진화 팝업
    public static readonly string DEF_NAME_UI_1358 = "UI_1358";     // 합성 팝업
    public static readonly string DEF_NAME_UI_1359 = "UI_1359";     // 각성 팝업
    public static readonly string DEF_NAME_UI_1369 = "UI_1369";     // 결속 기간 증가 팝업
    public static readonly string DEF_NAME_UI_1370 = "UI_1370";     // 일괄 판매 팝업

    public static readonly string DEF_NAME_UI_1388 = "UI_1388";     // 히든 시나리오 팝업

    public static readonly string DEF_NAME_UI_1390 = "UI_1390";     // 퀘스트 보상 팝업.
    public static readonly string DEF_NAME_UI_1391 = "UI_1391";     // 월드 배틀 점령 팝업.
    public static readonly string DEF_NAME_UI_1392 = "UI_1392";     // 칠흑의 달 점령 팝업.
    public static readonly string DEF_NAME_UI_1393 = "UI_1393";     // 칠흑의 달 팝업.
    public static readonly string DEF_NAME_UI_1394 = "UI_1394";     // 보급 획득 팝업.
    public static readonly string DEF_NAME_UI_1395 = "UI_1395";     // 보급 리스트 팝업.
    public static readonly string DEF_NAME_UI_1396 = "UI_1396";     // 준위 랭킹 팝업
    public static readonly string DEF_NAME_UI_1397 = "UI_1397";     // 전투력 랭킹 팝업
    public static readonly string DEF_NAME_UI_1398 = "UI_1398";     // 월드 보스전 팝업.
    public static readonly string DEF_NAME_UI_1399 = "UI_1399";     // 최종 결전 보상 팝업
    public static readonly string DEF_NAME_UI_1400 = "UI_1400";
    public static readonly string DEF_NAME_UI_1401 = "UI_1401";     // 칠흑의 달 포탑 얻기 팝업
    public static readonly string DEF_NAME_UI_1402 = "UI_1402";     // 화합전 입장 팝업
    public static readonly string DEF_NAME_UI_1403 = "UI_1403";     // 칠흑의 달 요충지 등록 팝업

    public static readonly string DEF_NAME_UI_1410 = "UI_1410";     // 시간의 수문장 팝업
    public static readonly string DEF_NAME_UI_1411 = "UI_1411";     // 시간의 수문장 환급 팝업.

    public static readonly string DEF_NAME_UI_1417 = "UI_1417";     // 출정 상세 정보 팝업.

    public static readonly string DEF_NAME_UI_1419 = "UI_1419";
    public static readonly string DEF_NAME_UI_1420 = "UI_1420";
    
    public static readonly string DEF_NAME_UI_1423 = "UI_1423";     // 임무 변경 팝업
    public static readonly string DEF_NAME_UI_1424 = "UI_1424";     // 광성지 전투 준비 팝업
    public static readonly string DEF_NAME_UI_1425 = "UI_1425";     // 광성지 전투 결과 팝업
    public static readonly string DEF_NAME_UI_1429 = "UI_1429";     // 우천 패스.
    public static readonly string DEF_NAME_UI_1435 = "UI_1435";     // 역사의 첨탑 보수 팝업.
    public static readonly string DEF_NAME_UI_1838 = "UI_1838";     // 역사챕터 보수 팝업
    public static readonly string DEF_NAME_UI_1437 = "UI_1437";     // 멸살의 도전 보상 팝업
    public static readonly string DEF_NAME_UI_1447 = "UI_1447";     // 멸살의 도전 준비 팝업
    public static readonly string DEF_NAME_UI_1490 = "UI_1490";     // 길드창설/수정 팝업.
    public static readonly string DEF_NAME_UI_1492 = "UI_1492";     // 길드휘장 변경 팝업.

    public static readonly string DEF_NAME_UI_1511 = "UI_1511";     // 출정 팝업.
    public static readonly string DEF_NAME_UI_1512 = "UI_1512";     // 영지 설정 팝업.
    public static readonly string DEF_NAME_UI_1513 = "UI_1513";     // 영지 추천 팝업.
    public static readonly string DEF_NAME_UI_1514 = "UI_1514";     // 승리 효과 메모 팝업.
    public static readonly string DEF_NAME_UI_1515 = "UI_1515";     // 임시 직위 팝업.
    public static readonly string DEF_NAME_UI_1517 = "UI_1517";     // 자원 상점 팝업.
    public static readonly string DEF_NAME_UI_1518 = "UI_1518";     // 전장 팝업.
    public static readonly string DEF_NAME_UI_1519 = "UI_1519";     // 점령 랭킹 상세 팝업.

    public static readonly string DEF_NAME_UI_1534 = "UI_1534";     // 비상 보급품 줍기 팝업.

    public static readonly string DEF_NAME_UI_1538 = "UI_1538";     // 승리 전술 상점
    public static readonly string DEF_NAME_UI_1539 = "UI_1539";     // 전술 라인업 선택 팝업
    public static readonly string DEF_NAME_UI_1541 = "UI_1541";     // 길드 전장 전술 세팅 팝업

    public static readonly string DEF_NAME_UI_1552 = "UI_1552";     // 패스파인더 선택 상점.
    public static readonly string DEF_NAME_UI_1553 = "UI_1553";     // 패스파인더 선택.
    public static readonly string DEF_NAME_UI_1554 = "UI_1554";     // 월드패스파인더 선택 상점.

    public static readonly string DEF_NAME_UI_1560 = "UI_1560";     // 장비 수리  팝업.
    public static readonly string DEF_NAME_UI_1561 = "UI_1561";     // 병참 트럭 판매 팝업
    public static readonly string DEF_NAME_UI_1562 = "UI_1562";     // 레알 상점.

    public static readonly string DEF_NAME_UI_1568 = "UI_1568";     // 배지 상점 팝업.
    public static readonly string DEF_NAME_UI_1569 = "UI_1569";     // 은다이 상점 팝업.
    public static readonly string DEF_NAME_UI_1712 = "UI_1712";     // 별 패스파인더 상점
    public static readonly string DEF_NAME_UI_1711 = "UI_1711";     // 별 상점
    public static readonly string DEF_NAME_UI_1755 = "UI_1755";     // 카오스 로드 

    public static readonly string DEF_NAME_UI_1570 = "UI_1570";     // 개조 슬롯 팝업.
    public static readonly string DEF_NAME_UI_1572 = "UI_1572";     // 개조시 옵션 팝업.
    public static readonly string DEF_NAME_UI_1580 = "UI_1580";     // 드롭 슬롯 팝업.
    public static readonly string DEF_NAME_UI_1584 = "UI_1584";     // 드랍 장비 리스트 팝업

    public static readonly string DEF_NAME_UI_1587 = "UI_1587";     // 드롭 슬롯 선택 팝업.
    public static readonly string DEF_NAME_UI_1588 = "UI_1588";     // 물자보관고.
    public static readonly string DEF_NAME_UI_1592 = "UI_1592";     // 나의 상점.
    public static readonly string DEF_NAME_UI_1593 = "UI_1593";     // 게임 설정.
    public static readonly string DEF_NAME_UI_1595 = "UI_1595";     // 리맵 팝업.
    public static readonly string DEF_NAME_UI_1596 = "UI_1596";     // 신규 확률 명시 팝업
    public static readonly string DEF_NAME_UI_1707 = "UI_1707";     // 리맨 요청 대기 팝업
    public static readonly string DEF_NAME_UI_1708 = "UI_1708";     // 리맵 장비 마크 리스트
    public static readonly string DEF_NAME_UI_1709 = "UI_1709";     // 리맵 슬롯 팝업

    public static readonly string DEF_NAME_UI_1601 = "UI_1601";     // 보조 지휘관 해금 팝업
    public static readonly string DEF_NAME_UI_1621 = "UI_1621";     // 보조 지휘관 교체 준비 팝업
    public static readonly string DEF_NAME_UI_1623 = "UI_1623";     // 보조 지휘관 이력 보기
    public static readonly string DEF_NAME_UI_1624 = "UI_1624";     // 보조 지휘관 선택 팝업

    public static readonly string DEF_NAME_UI_1609 = "UI_1609";     // 등급 선택 상점 팝업.
    public static readonly string DEF_NAME_UI_1614 = "UI_1614";     // 시험장 강화 상점 팝업.
    public static readonly string DEF_NAME_UI_1615 = "UI_1615";     // 용병 지원 상점 팝업
    public static readonly string DEF_NAME_UI_1613 = "UI_1613";     // 한계 돌파 상점 팝업.
    public static readonly string DEF_NAME_UI_1616 = "UI_1616";     // 지휘관 재생성 상점 팝업 
    public static readonly string DEF_NAME_UI_1617 = "UI_1617";     // 결속 시간 연장 상점 팝업 

    public static readonly string DEF_NAME_UI_1642 = "UI_1642";     // 장비 도감 팝업.
    public static readonly string DEF_NAME_UI_1652 = "UI_1652";     // 프리캐스트 후퇴 확인 팝업.

    public static readonly string DEF_NAME_UI_1668 = "UI_1668";     // 영지합성 기간 선택 팝업.
    public static readonly string DEF_NAME_UI_1669 = "UI_1669";     // 병사의 재생석 상점 팝업.
    public static readonly string DEF_NAME_UI_1670 = "UI_1670";     // 황금척후병의 비상보급품 상점 팝업.
    public static readonly string DEF_NAME_UI_1608 = "UI_1608";     // 점령전 팝업.
    public static readonly string DEF_NAME_UI_1679 = "UI_1679";     // 챕터 보상팝업.
    #endregion


    #region ANIMATION EVENT EFFECT NAME

    public static readonly string DEF_NAME_BUFF_LINE_DOWN = "BUFF_LINE_DOWN";
    public static readonly string DEF_NAME_BUFF_LINE_UP = "BUFF_LINE_UP";
    public static readonly string DEF_NAME_BUFF_PASSIVE = "AE_PASSIVE";

    #endregion


    #region Combat I/F Name

    /// <summary>
    /// UI_1155 to UI_1163 are a run of nine combat interface names. COMBAT_1 to COMBAT_4 below are
    /// a separate set of four.
    /// </summary>
    public static readonly string DEF_NAME_UI_1155 = "UI_1155";
    public static readonly string DEF_NAME_UI_1156 = "UI_1156";
    public static readonly string DEF_NAME_UI_1157 = "UI_1157";
    public static readonly string DEF_NAME_UI_1158 = "UI_1158";
    public static readonly string DEF_NAME_UI_1159 = "UI_1159";
    public static readonly string DEF_NAME_UI_1160 = "UI_1160";
    public static readonly string DEF_NAME_UI_1161 = "UI_1161";
    public static readonly string DEF_NAME_UI_1162 = "UI_1162";
    public static readonly string DEF_NAME_UI_1163 = "UI_1163";

    public static readonly string DEF_NAME_COMBAT_1 = "COMBAT_1";
    public static readonly string DEF_NAME_COMBAT_2 = "COMBAT_2";
    public static readonly string DEF_NAME_COMBAT_3 = "COMBAT_3";
    public static readonly string DEF_NAME_COMBAT_4 = "COMBAT_4";

    #endregion


    #region TPOS, NATION_POS TID

    /// <summary>
    /// Each difficulty (E, N, H) takes its own id range: TPOS starts at 1, 100,000 and 200,000, and
    /// nation ids at 100, 10,100 and 100,100. Each N or H nation start is its DefaultStartID plus
    /// 100.
    /// </summary>
    public static readonly long Con_E_TposStartID = 1;
    public static readonly long Con_N_TposStartID = 100000;
    public static readonly long Con_H_TposStartID = 200000;

    public static readonly long Con_E_NatStartID = 100;
    public static readonly long Con_N_NatStartID = 10100;
    public static readonly long Con_H_NatStartID = 100100;

    /// <summary>
    /// The group start ids equal the nation start ids for every difficulty. Change both together.
    /// </summary>
    public static readonly long Con_E_NatGroupStartID = 100;
    public static readonly long Con_N_NatGroupStartID = 10100;
    public static readonly long Con_H_NatGroupStartID = 100100;

    /// <summary>
    /// E has no DefaultStartID. For N and H, subtracting this base from an id gives its E-range
    /// number, for example 10,100 - 10,000 = 100.
    /// </summary>
    public static readonly long Con_N_DefaultStartID = 10000;
    public static readonly long Con_H_DefaultStartID = 100000;

    #endregion


    #region SpecialItemID

    /// <summary>
    /// These are fixed item TIDs that must match the item table. All but REVIVE lie in the 71000 to
    /// 72000 range.
    /// </summary>
    public static readonly long DEF_ITEM_TID_SWEEP = 71033;
    public static readonly long DEF_ITEM_TID_TRANS_CMD = 71034;
    public static readonly long DEF_ITEM_TID_NORMAL_CHANCE = 72041;
    public static readonly long DEF_ITEM_TID_REVIVE = 60240;
    public static readonly long DEF_ITEM_TID_FSPIRIT = 72043;

    #endregion


    #region FREE WAR TIME
    /// <summary>
    /// Minutes from midnight: 13 × 60 = 780 for 13:00, and 21 × 60 = 1,260 for 21:00. Compare these
    /// with a time of day in minutes, not in seconds.
    /// </summary>
    public static readonly long DEF_TIME_FREEWAR_AFTERNOON_START_MIN = 13 * 60;   // 오후전투 시작 시간. (13시.)
    public static readonly long DEF_TIME_FREEWAR_NIGHT_START_MIN = 21 * 60;       // 밤전투 시작 시간. (21시 = 24시 - 3시)
    #endregion

    #region BILLING TID
    public static readonly long DEF_BILLING_TID_SEASON_PACK = 501;        // 시즌 패키지.
    #endregion
}

/*
 * Holds the game's shared numeric and string constants plus a lazily created singleton that stores
 * a long-to-long variable table. UpdateMyVar and UpdateMyVarOne write into that table by key,
 * overwriting on a repeat. GetMyVar reads and PopMyVar reads and removes, and both report absence
 * by returning false with the value 0. A few methods derive values from their arguments: a compete
 * return from level and index, a winner's compete point from two attack powers, and a flag-war
 * reward from rank. Static readonly fields are set when the type is first initialized, while const
 * members are fixed at compile time.
 */
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;

    public class GlobalVar
    {
        /// <summary>
        /// This is the one instance field among these values, so it is read through
        /// GlobalVar.Instance rather than the class name.
        /// </summary>
        public readonly long TempOtherUserNationID = 50000;
#region UserSelf command list
        /// <summary>
        /// This is an int, unlike the long fields around it.
        /// </summary>
        public static readonly int ErrorCodeAppVersionCantdownload = 30001;
        public static readonly long ErrorValue = -1231231123;
        /// <summary>
        /// CSStipendInfo.GetStipendDataBuffID returns this when a buff ID has no stipend mapping.
        /// </summary>
        public static readonly long NonSelectedValue = -1;

        public static readonly long CONST_FORCE_GAIN_TAX_TIMLINE_NUMBER = 111;
        public static readonly long CONST_GAINTAX_MAX = 15;
        public static readonly long CONST_ORDER_MAX = 30;
        public static readonly long CONST_SELF_CALLUP_MAX = 10;

        //대관홀
        public static readonly long PrivateHouseBID_Start = 12;
        public static readonly long PrivateHouseBID_End = 20;

        public static readonly long MaxBuffShowSize = 24;

        public static readonly long MainBuildingID = 1;
        public static readonly long TrainingBuildingID = 3;
        public static readonly long CallUPBuildingID = 4;
        public static readonly long CONST_Bread_BID = 5;

        public static readonly long CONST_IronStorage_BID = 6;

        public static readonly long AccountHall_BID = 11;
        public static readonly long StoreBuildingID = 2;
        public static readonly long TavernBuildingID = 7;


        public static readonly long HUD_UI_Event = 8;
        public static readonly long HUD_UI_CountryWar = 18;
        public static readonly long HUD_UI_GuildWar = 24;
        public static readonly long HUD_UI_Guide = 32;

        /// <summary>
        /// readonly static is the same pair of modifiers as static readonly, in the other order.
        /// </summary>
        public readonly static long MaxBuildingLv = 99;
        public static readonly long Construct_TimeLine_UNIQUEID = 40;
        public static readonly long GainTax_TimeLine_UNIQUEID = 10;
        public static readonly long Training_TimeLine_UNIQUEID = 20;
        public static readonly long FameTraining_TimeLine_UNIQUEID = 120;
        public static readonly long Strengthen_TimeLine_UNIQUEID = 50;
        public static readonly long SELFCALLUP_TimeLine_UNIQUEID = 130;
        public static readonly long Farm_TimeLine_UNIQUEID = 140;
        public static readonly long Silver_TimeLine_UNIQUEID = 150;
        public static readonly long Iron_TimeLine_UNIQUEID = 160;
        public static readonly long Order_TimeLine_UNIQUEID = 30;

        public static readonly long CONST_FOODTOTROOPS = 30;
        /// <summary>
        /// Folded to 21600.
        /// </summary>
        public static readonly long CONST_TRAINING_TIME = 6 * 60 * 60;

        /// <summary>
        /// Several of these sit one above a timeline ID above: levy 11 and 10, go-to-war 31 and 30,
        /// build 41 and 40, strengthen 51 and 50, fame training 121 and 120, self call-up 131 and
        /// 130.
        /// </summary>
        public static readonly long COMMAND_ID_LEVY = 11;
        public static readonly long COMMAND_ID_Strengthen = 51;
        public static readonly long COMMAND_ID_FameTraining = 121;
        public static readonly long COMMAND_ID_GOTOWAR = 31;
        public static readonly long COMMAND_ID_PVP = 61;
        public static readonly long COMMAND_ID_BUILD_1 = 41;
        public static readonly long COMMAND_ID_BUILD_2 = 42;
        public static readonly long COMMAND_ID_BUILD_3 = 43;
        public static readonly long COMMAND_ID_BUILD_4 = 44;
        public static readonly long COMMAND_ID_BUILD_5 = 45;
        public static readonly long COMMAND_ID_TAVERN = 81;
        public static readonly long COMMAND_ID_STORE = 91;
        public static readonly long COMMAND_ID_SELFCALLUP = 131;
        public static readonly long COMMAND_ID_SUMMONSUPPLYNPC = 171;
        /// <summary>
        /// Holds the same 51 as COMMAND_ID_Strengthen; the two names differ only in case.
        /// </summary>
        public static readonly long COMMAND_ID_STRENGTHEN = 51;

        public readonly static long CONST_PLAYERNATIONID = 1;
        public readonly static long CONST_OTHERNATIONID = 2;

        public readonly static long TEMP_COMMAND_ID_ITEMSLOT = 100001;// 임시 아이템 슬롯


        public static readonly long CONST_MAIL_DAELINE = 10;
        public static readonly long CONST_MaxTavernSlot = 6;
        public static readonly long GM_USER_ADDMAX_GOLD = 200;
        public static readonly long GM_USER_ADDMAX_ORDER = 10;
        public static readonly long GM_USER_ADDMAX_SILVER = 30000;

        public static readonly long GM_USER_CHAT_BLOCK = 1;
        public static readonly long GM_USER_CHAT_FREE = 2;
        public static readonly long GM_USER_CHAT_MAX = 60;


        public static readonly long CONST_SECNARIO_SPRITE_MARGIN = 36;
        public static readonly long CONST_MAX_TRAINING_SLOT = 4;
        public static readonly long CONST_MAX_VASSAL_COUNT = 2;


        public static readonly long CONST_GLD_REQ_SILVER = 10000;
        public static readonly long CONST_GLD_REQ_FAME = 1000;

        public static readonly long CONST_COUNTRY_YUI = 1;
        public static readonly long CONST_COUNTRY_CHOC = 2;
        public static readonly long CONST_COUNTRY_O = 3;
        public static readonly long CONST_COUNTRY_Share = 4;

        public static readonly long CONST_MAX_BALLIDOMCOUNT = 6;
        public static readonly long CONST_MAX_COUNTRYSILVERBUFF = 100;
        public static readonly long CONST_MAX_COMPETE_RETURNCOUNT = 10;
        public static readonly long CONST_MAX_COMPETE_USERCOUNT = 5;

        
        public static readonly long CONST_TABPADDING_NORMAL = 24;
        public static readonly long CONST_TABPADDING_ACTIVE = 16;


        // 길드
        public static readonly long CONST_MAX_GUILD_RANKCOUNT = 50;
        public static readonly long CONST_DOWNLIST_DEFAULT = 0;

        // 교역
        public static readonly long CONST_TRADESLOT_DEFAULT = 2;
        public static readonly long CONST_DUNBONUS_SILVER = 3;


        // 다이얼로그 멀티 셀렉트 리스트 리스트 최대 개수
        public static readonly long CONST_MULTISELECT_MAXCOUNT = 10;

        // 퀘스트
        public static readonly long CONST_TUTORIAL_TEMPQUESTID_NON = 0;
        /// <summary>
        /// Spaced 1000 apart from 91000 to 98000, one per suffix, while
        /// CONST_TUTORIAL_TEMPQUESTID_NON is 0.
        /// </summary>
        public static readonly long CONST_TUTORIAL_TEMPQUESTID_LE = 91000;
        public static readonly long CONST_TUTORIAL_TEMPQUESTID_LW = 92000;
        public static readonly long CONST_TUTORIAL_TEMPQUESTID_LS = 93000;
        public static readonly long CONST_TUTORIAL_TEMPQUESTID_LN = 94000;
        public static readonly long CONST_TUTORIAL_TEMPQUESTID_RE = 95000;
        public static readonly long CONST_TUTORIAL_TEMPQUESTID_RW = 96000;
        public static readonly long CONST_TUTORIAL_TEMPQUESTID_RS = 97000;
        public static readonly long CONST_TUTORIAL_TEMPQUESTID_RN = 98000;
        public static readonly long CONST_TUTORIAL_TROOPSID_01 = 3;
        public static readonly long CONST_TUTORIAL_TROOPSID_02 = 1;

        // 병사 없어서 실패한 경우
        public static readonly long CONST_LACKTROOPS_SCENARIO = 1;
        public static readonly long CONST_LACKTROOPS_RESOURCE = 2;
        public static readonly long CONST_LACKTROOPS_USERRESOURCE = 3;
        public static readonly long CONST_LACKTROOPS_COMPETE = 4;
        public static readonly long CONST_LACKTROOPS_USERATTACK = 5;
        public static readonly long CONST_LACKTROOPS_MAILUSERATTACK = 6;
        public static readonly long CONST_LACKTROOPS_SUBJECTUSERATTACK = 7;



        //  아이템
        public static readonly long CONST_CHANGED_ITEMID = 50043;
        public static readonly long CONST_CHANGECONTRY_ITEMID = 52704;
        public static readonly long CONST_GUILDMEMBER_BUFFID = 40071;
        public static readonly long CONST_REQGEM_ITEMID = 60019;
        public static readonly long CONST_TRADEDISCOUNT_ITEMID = 51057;


        public static readonly long CONST_SILVERBOX_01 = 52115;
        public static readonly long CONST_SILVERBOX_02 = 52116;
        public static readonly long CONST_SILVERBOX_03 = 52219;
        public static readonly long CONST_SILVERBOX_04 = 52220;
        public static readonly long CONST_SILVERBOX_05 = 52223;
        public static readonly long CONST_SILVERBOX_06 = 52561;

        public static readonly long CONST_JACKPOT_SILVER_01 = 500000;
        public static readonly long CONST_JACKPOT_SILVER_02 = 1300000;
        public static readonly long CONST_JACKPOT_SILVER_03 = 5000000;


        public static readonly int CONST_FONTSIZE_SMALL = 29;

        public static readonly int CONST_FONTSIZE_ONE = 45;
        public static readonly float CONST_MOVEPIXELX_ONE = 0.5f;
        public static readonly float CONST_MOVEPIXELY_ONE = 0.45f;

        public static readonly int CONST_FONTSIZE_TWO = 70;
        public static readonly float CONST_MOVEPIXELX_TWO = 0.6f;
        public static readonly float CONST_MOVEPIXELY_TWO = 0.6f;

        public static readonly int CONST_FONTSIZE_THREE = 62;
        public static readonly long CONST_IRON_ITEMID = 60031;

        public static readonly int CONST_CHATBUILDER_MINLENGTH = 64;
        public static readonly int CONST_CHATBUILDER_MAXLENGTH = 128;
        public static readonly int CONST_CHATBUILDERLAGE_MAXLENGTH = 256;
        /// <summary>
        /// Evaluates to 512. Being static readonly rather than const, none of these lengths can be
        /// used where C# requires a constant, such as a case label or an attribute argument.
        /// </summary>
        public static readonly int CONST_CHATBUILDERLAGE_MAXLENGTH_2 = 256 * 2;

        public static readonly long CONST_GDUNGEON_TROOPS_START = 35001;
        public static readonly long CONST_GDUNGEON_BUFFID_01 = 11;
        public static readonly long CONST_GDUNGEON_BUFFID_02 = 12;
        public static readonly long CONST_GDUNGEON_BUFFID_03 = 13;

        /// <summary>
        /// A four-character string, not a null reference, so comparing against it is different from
        /// a null check.
        /// </summary>
        public static readonly string CONST_STR_NULL = "NULL";
        public static readonly string UNITY_SPLITTER = "|";


        public static readonly long CONST_FIRSTRECHARGE_RATE = 2;

        public static readonly float CONST_GABGAIN_ACCRATE = 0.4f;


        public static readonly long CONST_GABLD_NEW_BUFFID = 40072;
        public static readonly long CONST_GABLD_NEW_RATE = 5;


        public static readonly long CONST_REQ_ORDER_GOLD = 10;
        public static readonly long CONST_REQ_ORDER_PLAYERLEVEL = 70;

        public static readonly long CONST_ONLY_MILEAGE_ITEM = 60061;
        public static readonly long CONST_RANCH_ITEMID = 60071;
        public static readonly long CONST_LAUNDRY_ITEMID = 60073;

        public static readonly long CONST_RAID_NATIONID = 3005;
        public static readonly long CONST_RAID_NATIONID_2 = 3007;

        public static readonly int CONST_MOBAGE_MAXINPUT = 6;
        public static readonly int CONST_DEFAULT_MAXINPUT = 8;

        public static readonly long CONST_BUILDUP_ONCE_MAXLEVEL = 10;
        public static readonly long CONST_SKILLUP_ONCE_MAXLEVEL = 9;

        public static readonly long CONST_MSG_READERCMD = 39999;

        public static readonly long CONST_ITEMID_SBEXCHANGE = 60123;

        /// <summary>
        /// Computed during GlobalVar's static initialization, so GlobalConfig.Instance and
        /// MainScreenController.GetYLength run at that point. The argument is 200 when IsMobile
        /// returns true, else 100. A throw there makes the whole type fail to initialize with a
        /// TypeInitializationException.
        /// </summary>
        public static readonly float CONST_CHATTING_CHANGEDHEIGHT = MainScreenController.GetYLength(GlobalConfig.Instance.IsMobile() ? 200 : 100);

        public static readonly long CONST_REQTIMEOUT_TERM_TRADE = 3;
        public static readonly long CONST_REQTIMEOUT_TIMES_TRADE = 5;
        public static readonly long CONST_REQTIMEOUT_TERM_CHAT = 6;
        public static readonly long CONST_REQTIMEOUT_TIMES_CHAT = 5;


        /// <summary>
        /// Float literals widened to double; 15, 12 and 4 are exact in float, so the doubles are
        /// exactly 15.0, 12.0 and 4.0.
        /// </summary>
        public static readonly double CONST_TIME_REGEN_WAR = 15.0f;
        public static readonly double CONST_TIME_REGEN_SHRINK = 12.0f;
        public static readonly double CONST_TIME_REGEN_WAR_DELAY = 4.0f;


        /// <summary>
        /// Evaluates to 253.
        /// </summary>
        public static readonly long CONST_SKILLID_AGITBUFF = 213 + 40;
        public static readonly long CONST_DEAD_COMANDER_POSITION = -1;
#endregion
#region singleton
        /// <summary>
        /// Public, so callers can read or change the table directly, bypassing the methods below.
        /// </summary>
        public Dictionary<long, long> varMyDataHashTable = new Dictionary<long, long>();//변수 갱신 테이블
        private static GlobalVar _instance = null;
        private bool _worldchatingGoldUseNotice = false;

        /// <summary>
        /// Created on first access with the default constructor and no setup step, so the table
        /// starts empty and the notice flag false.
        /// </summary>
        public static GlobalVar Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GlobalVar();
                }

                return _instance;
            }
        }

        public void UpdateMyVarOne(long var, long value)
        {
            // The ContainsKey check avoids Dictionary.Add's ArgumentException on an existing key,
            // making this an insert-or-overwrite.
            if (varMyDataHashTable.ContainsKey(var))
            {
                varMyDataHashTable[var] = value;
            }
            else
            {
                varMyDataHashTable.Add(var, value);
            }
        }

        public void UpdateMyVar(List<VarDataPair> SourceDataPair, VarOwnerType OwnerType, int OwnerID) 
        {
            // Pairs are applied in list order, so if a key repeats, the last pair's value is what
            // stays. A null list throws at Count.
            for (int i = 0; i < SourceDataPair.Count; i++) 
            {
                VarDataPair VarPair = SourceDataPair[i];
                UpdateMyVarOne(VarPair.Var, VarPair.Value);
            }
        }

        public bool PopMyVar(long var, out long val)
        {
            // val is set first so the out parameter is always assigned. On a miss the caller gets
            // false and 0, and only the return value tells a missing key from a stored 0. After a
            // hit the key is gone, so a second call for it returns false.
            val = 0;
            if (varMyDataHashTable.ContainsKey(var))
            {
                val = varMyDataHashTable[var];
                varMyDataHashTable.Remove(var);
                return true;
            }

            return false;
        }

        public bool GetMyVar(long var, out long val)
        {
            // Same lookup as PopMyVar, but the entry stays, so repeated calls return the same
            // value.
            val = 0;
            if (varMyDataHashTable.ContainsKey(var))
            {
                val = varMyDataHashTable[var];
                return true;
            }

            return false;
        }

        /// <summary>
        /// A plain get and set over the field above, with no checks or side effects.
        /// </summary>
        public bool WorldChattingGoldUseNotice
        {
            get
            {
                return _worldchatingGoldUseNotice;
            }
            set
            {
                _worldchatingGoldUseNotice = value;
            }
        }
#endregion
        public long GetCompeteReturn(float Level, long Index)
        {
            // Only indexes 1 to 10 give a value, and any other index returns 0.
            if(Index > 0 && Index <= 10)
            {
                // Index * (0.5 + 0.5 * Index) is the triangular number Index(Index+1)/2, which is
                // 55 at index 10. For Level 11 and Index 2: 250 * 2 * 1.5 = 750, trimmed to 700.
                // For Level 12 and Index 1: 380, trimmed to 300.
                float val = (250f + 130f * (Level - 11)) * Index * (0.5f + 0.5f * Index);
                // Subtracting the float remainder rounds a positive value down to a multiple of
                // 100. With Level below about 9.08, the base goes negative and the remainder keeps
                // that sign, so the trim moves toward zero instead. The cast then truncates.
                val -= val % 100;
                return (long)val;
            }

            return 0;
        }

        public long GetWinnerCompetePoint(float myAttack_power, float targetAttack_power)
        {
            // Each side's power is raised to 1.52 and divided by 20000, and their sum is raised to
            // 0.65. The formula is symmetric, so swapping the arguments gives the same point;
            // small and big are just the two terms. With both powers at 10000, each term is about
            // 60.1, the sum 120.2, and 120.2^0.65 about 22.5, so 22.
            float small = Mathf.Pow(myAttack_power, 1.52f) / 20000;
            float big = Mathf.Pow(targetAttack_power, 1.52f) / 20000;
            float val = Mathf.Pow(small + big, 0.65f);
            // Mathf.Max applies the floor of 10 in float before the cast drops any fraction: both
            // powers at 1000 give about 2.3, which is raised to 10.
            return (long)Mathf.Max(val, 10);
        }

        public void GetReqGetOrder(out long gold, out long order)
        {
            // Fixed values, the same on every call whatever the game state.
            gold = 20;
            order = 10;
        }

        public long GetReWardAtFlagWar(long rank)
        {
            // Ranks 1 to 4 map through rank - 1 onto the cases: 1 gives 1000, 2 gives 800, 3 gives
            // 700 and 4 gives 600. Every other rank, including 0, negatives and 5 upward, falls
            // through to 500.
            if(rank >= 1 && rank <= 4)
            {
                switch(rank - 1)
                {
                    case 0: return 1000;
                    case 1: return 800;
                    case 2: return 700;
                    case 3: return 600;
                }
            }

            return 500;
        }

        // Members below: where the code shows no number, the value is a plain distinct one.
        public const int Common_ItemOffset = 10; // equipment ItemType codes step by 10
        public const int ASSET_TYPE_FARM = 2; // WorldAssetType.WAT_FARM
        public const int ASSET_TYPE_RESOURCE = 7, ASSET_TYPE_COURTYARD = 8, ASSET_TYPE_PRODUCTIONSITE = 9;
        public const string COMMANDER_TOGGLE_TROOPS_NAME = "5554_TAB_General";
        /// <summary>
        /// Each string's value is its own name with the CONST_ prefix removed.
        /// </summary>
        public const string CONST_5202_PIC_Item = "5202_PIC_Item", CONST_5554_BOX_Weapon = "5554_BOX_Weapon",
            CONST_5554_BTN_GeneralBuildUp = "5554_BTN_GeneralBuildUp", CONST_5554_PIC_Card_Img_1 = "5554_PIC_Card_Img_1",
            CONST_5554_PIC_Card_Img_2 = "5554_PIC_Card_Img_2", CONST_5554_PIC_Item = "5554_PIC_Item",
            CONST_5554_PIC_Weapon = "5554_PIC_Weapon", CONST_5554_TXT_General = "5554_TXT_General";
        // Keys and function name read by ReserveFunctions' ReserveBtnHighLight.
        public const string ConstReserveBtnHighLight = "ReserveBtnHighLight", ConstGUIName = "GUIName",
            ConstBtnName = "BtnName", ConstQuestID = "QuestID";
        // A whisper's message is sent in 256 bytes (SendWhisper), 128 characters, the ban filter's CONST_CHATBUILDER_MAXLENGTH.
        public const int CONST_CHAT_USERNAME_SIZE = 64, CONST_CHAT_WHISPER_MAX_STRING_NUM = 128;
        // Chat folders and channel ranges as CSPlayer.SetCheckChatChannel and CSChatManager number them:
        // area below CONST_CHATFOLDER_ALLY, whisper 999, world 1000 and nations 1001-1003, dungeons from 10000.
        public const long CONST_CHATFOLDER_ALLY = 1000, CONST_CHATFOLDER_KINGDOM = 1001, CONST_CHATFOLDER_WHISPER = 999,
            CONST_CHATCHANNEL_WORLD = 1000, CONST_CHATCHANNEL_DUNGEON = 10000, CONST_CHATCHANNEL_KINGDOM_GLOBAL = 4000;
        // PBuff PBUFF_TYPE: 4 a stipend, 5 a guild-war buff (the types Nation's buff list checks).
        public const long CONST_CSVPBuff_PBUFF_TYPE_STIPEND = 4, CONST_CSVPBuff_PBUFF_TYPE_DEPENDS_ON_STATE = 5;
        /// <summary>
        /// The same -1 as NonSelectedValue, but a const, so its value is copied into the code that
        /// uses it at compile time.
        /// </summary>
        public const long CONST_STRENGTHEN_FILTER_ALL = -1;
        public const long CSC_THE_KING_MONSTER_ATTACK = 90001;
        // Data keys: item EID 22302 and ID 22303, commander EID 22102, origin commander 22103, level 22105 and passive
        // skill 22120 (the vars the packets fill); the other commander and world keys free numbers of the commander
        // (22101-22188) and global (20001-20020, 20401-20435) ranges, the shared server flag 20433; the item's equip weapon a free number of the item range.
        public const long FIN_INV_ID = 22303, FIN_INV_EID = 22302, FIN_INV_EQUIP_WEAPON = 22312;
        public const long FIN_CMD_ID = 22102, FIN_CMD_ID2 = 22103, FIN_CMD_LV = 22105, FIN_CMD_REINFORCE_LV = 22149,
            FIN_CMD_USE_STAT = 22150, FIN_CMD_EVOL_STAT = 22151, FIN_CMD_EQUIP_WEAPON = 22152, FIN_CMD_PASSIVE_SKILL_ID = 22120,
            FIN_CMD_SP_COR_END = 22153;
        public const long FIN_GLOVAR_TURN = 20004, FIN_GLOVAR_CONS_INFO = 20006, FIN_GLOVAR_COMPE_ENDTIME = 20007,
            FIN_GLOVAR_CONT_AGANST_INVADER = 20008, FIN_GLOVAR_CONT_COOLTIME = 20009, FIN_GLOVAR_ECON_WAR_CONSTR = 20010,
            FIN_GLOVAR_ENTER_GUILD_ID = 20011, FIN_GLOVAR_FLAGWAR_ENDTIME = 20012, FIN_GLOVAR_GUILD_WAR = 20019,
            FIN_GLOVAR_GUILDRAID_ENDTIME = 20020, FIN_GLOVAR_NCASH_INCOME = 20401, FIN_GLOVAR_ORDER_COOLTIME = 20402,
            FIN_GLOVAR_SHARE_SERVER_CONSTR = 20433, FIN_GLOVAR_TAX_COOLTIME = 20403,
            FIN_GLOVAR_GM_BUF_10 = 20404, FIN_GLOVAR_GM_BUF_11 = 20405, FIN_GLOVAR_GM_BUF_12 = 20406, FIN_GLOVAR_GM_BUF_13 = 20407,
            FIN_GLOVAR_GM_BUF_17 = 20408, FIN_GLOVAR_GM_BUF_18 = 20409, FIN_GLOVAR_GM_BUF_19 = 20410, FIN_GLOVAR_GM_BUF_20 = 20411,
            FIN_GLOVAR_GM_BUF_21 = 20412, FIN_GLOVAR_GM_BUF_22 = 20413, FIN_GLOVAR_GM_BUF_30 = 20414, FIN_GLOVAR_GM_BUF_38 = 20415;
        public const long Fin_Have_Halidom_State = 90501;
        /// <summary>
        /// Casting 80 to ItemType compiles whether or not the enum names that value.
        /// </summary>
        public static readonly LanvoTra.ItemType ITEM_TYPE_ENCHANT_WEAPON = (LanvoTra.ItemType)80;

        /// <summary>
        /// Each member carries the number in its own name, from 4001 to 4061.
        /// </summary>
        public enum AeCommanderFixedID { FixedBuff4001 = 4001, FixedBuff4011 = 4011, FixedBuff4021 = 4021, FixedBuff4031 = 4031, FixedBuff4061 = 4061 }
        // A battle unit's ID and position are vars 23153 and 23152 (CSBattleObject), the weather 23013 (ShowRainEffect).
        public enum BOCol { battle_cmd_id = 23153, btl_bo_position = 23152 }
        public enum CommanderCol { nation_id = 22104 }   // the nation the commander serves, read as its owner (DataVar.eD.CmdNormalVar.CMD_OWNER_AID)
        public enum CSBattle { btl_deck_position = 23011, btl_weather = 23013, IsDebug = 23012 }   // free battle vars beside the weather
        public enum CSBuffCol { fin_btl_bo_ae_id = 90631 }
        /// <summary>
        /// Members after the first count up: cae_value_01_name is 90642, cae_value_02 is 90643 and
        /// cae_value_02_name is 90644.
        /// </summary>
        public enum SkillAEColumn { cae_value_01 = 90641, cae_value_01_name, cae_value_02, cae_value_02_name }
        /// <summary>
        /// Unnumbered, so STATE_OFF is 0 and STATE_ON is 1.
        /// </summary>
        public enum CAE_SHOW_ICON { STATE_OFF, STATE_ON }
        // BLD_MENU_ID_1.. and 5129_BTN_Unsettled1.. are numbered from MENU_ONE.
        public enum BuildingMenu { MENU_ONE = 1, MENU_TWO, MENU_THREE, MENU_END }
        public enum COMMANDER_GRADE { E = 1 }
        public enum PlayerType { USER = 0 } // GetPlayerInfo(0) is the player's own info
        public enum MOSQUEST_ID { SEQ_ITEM_PLUS = 90651 }
        // Quest table QUEST_TYPE (QuestListType): 4 achievement; 2 takes the same quest-scene path as on
        // acceptance (OnAcceptedQuest). Quest state var 22807: 2 is achieved, reward not taken.
        public enum QuestType { QuestType_Tutorial = 1, QuestType_Verticality = 2, QuestType_Achievement = 4, QuestType_MileageEvent = 12 }
        public enum QuestState { QuestState_Complete = 2 }
        public enum tutorial_building_id { xtb_castle = 1 } // the castle is MainBuildingID
        /// <summary>
        /// Plain long constants in a nested static class, so they compare with long values without
        /// the cast an enum member would need.
        /// </summary>
        public static class QuestDetailType
        {
            public const long OccupyResourceinCapital = 1, OccupyCourtyard = 2, OccupyPrdSite = 3, OccupyFarm = 4;
        }
        public static class TimeLineValue { public const long LevyCool = 10; }     // the levy's timeline (GainTax_TimeLine_UNIQUEID): its user command 11 on
        // Battle (23001-23019), battle object (23151-23165), commander, player and global keys: the sides' players
        // 23004/23005, a unit's action points 23157 and the season state 20018 as the code reads them, else free numbers.
        public static class GLOBALVAR_ID
        {
            public const long BATTLE_CMD_BTL_SKILL = 23158, BATTLE_CMD_CUR_BACT_VP = 23157, BATTLE_CMD_CUR_KIND_VP = 23154,
                BATTLE_CMD_FOCUS_ON = 90704, BATTLE_LEFTGR_MASTER = 23004, BATTLE_RIGHTGR_MASTER = 23005, BATTLE_NPCID = 23009,
                CMD_REBEL_PSKID = 22154, CMD_SP_TICKTIME = 22155, PLAYER_OPTION_BATTLE_AUTO_SOLDIER = 21206, SEASON_STATE = 20018;
        }
        public static class ItemComp
        {
            /// <summary>
            /// ItemENumVarkey holds the same 22303 as FIN_INV_ID.
            /// </summary>
            public static class varkey { public const long ItemENumVarkey = 22303, ItemCountVarkey = 22310, EquipLevelVarkey = 22314; }
        }
        public static class FinePos
        {
            public static class varkey { public const long FinePosUNIQV = 22403; }   // a position's formation, as Nation.GetDisposIDList reads it
        }
    }

/*
 * Loads the game's tab-separated data tables from text assets into named CSVStream objects, and
 * serves lookups on them and on indexes built from them. Instance creates the singleton and runs
 * Init once. Init fills the table-name list, parses every table in LoadFromAsset, and then builds
 * the message, enum, achievement, item, recipe, skill and UI indexes from the loaded tables, in
 * that order. ResetCSVData repeats the same sequence with server-mode asset overrides applied.
 * Readers such as GetCSVData and GetCSVIntData turn commander keys into origin IDs before the
 * table lookup. Most getters return null, 0 or a sentinel when a key is absent.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CSVDataParser
{
    /// <summary>
    /// Set only at the end of Init, so a second Init call does nothing. ResetCSVData ignores it and
    /// always reloads.
    /// </summary>
    private bool IsInit = false;

    /// <summary>
    /// Singleton behind Instance, created on first access.
    /// </summary>
    private static CSVDataParser instance = null;

    /// <summary>
    /// Loaded tables keyed by the same name used in tableName; filled by LoadFromAsset and read
    /// through GetCSVTable. It is cleared at the start of each load, so a lookup made during
    /// loading sees only the tables parsed so far.
    /// </summary>
    private Dictionary<string, CSVStream> _dicCSVDataTable = new Dictionary<string, CSVStream>();

    //메시지 시스템 인덱스 ID(long) 로 바로 찾아오기 위한 딕셔너리
    private Dictionary<long, string> _msgSystemByInt = new Dictionary<long, string>();

    /// <summary>
    /// Maps ENUM_CID values from the EnumList table to their row keys. MakeEnumListByInt builds it,
    /// and the first key seen for a CID keeps it.
    /// </summary>
    private Dictionary<long, string> _EnumListByInt = new Dictionary<long, string>();

    /// <summary>
    /// Text assets per server mode that replace the adaptor's assets of the same name when
    /// LoadFromAsset runs with isChangData true. It must hold an entry for the resolved mode before
    /// ResetCSVData is called.
    /// </summary>
    public Dictionary<ServerMode, List<TextAsset>> DicTextDataList = new Dictionary<ServerMode, List<TextAsset>>();

    /// <summary>
    /// Largest NAT_MAP_NUM in the Nation table, computed by Init_EctVarialbles.
    /// </summary>
    private int _nationMap_Max;
    public CSVDataParser()
    { }

    public static CSVDataParser Instance
    {
        get
        {
            // instance is assigned before Init runs. The Init_* methods that call Instance during
            // loading therefore get this same object instead of creating another one.
            if (instance == null)
            {
                instance = new CSVDataParser();
                instance.Init();
            }
            return instance;
        }
    }

    /// <summary>
    /// Reverse lookup built by MakeMsgSystemByInt, from an MSGS_NUM value to its MsgSystem row key;
    /// null when the number is not in the table.
    /// </summary>
    public string GetMSGS_ID(long msgs_id)
    {
        if (_msgSystemByInt.ContainsKey(msgs_id))
            return _msgSystemByInt[msgs_id];

        return null;
    }



    /// <summary>
    /// 드정의가 된 인덱스 값인지 체크해서 리턴함.
    /// </summary>
    /// <param name="enumid"></param>
    /// <returns></returns>
    public bool IsHavingEnumByInt(long enumid)
    {
        // Uses the prebuilt CID index rather than scanning EnumList, so it knows only the CIDs
        // that passed the duplicate check in MakeEnumListByInt.
        if (_EnumListByInt.ContainsKey(enumid))
            return true;

        return false;
    }
    /// <summary>
    /// enum ID 기반으로 CSV Column 명칭을 검색하여 리턴함.
    /// </summary>
    /// <param name="enum"></param>
    /// <returns></returns>
    public string GetEnumStr(long enumid)
    {
        // Returns the first row key registered for the CID, or null.
        if (_EnumListByInt.ContainsKey(enumid))
            return _EnumListByInt[enumid];

        return null;
    }

    public void Init()
    {
        if (IsInit == false)
        {
            _dicCSVDataTable.Clear();

            //파일명을 추가할 테이블을 추가함.
            tableName.Clear();

            // Each name serves both as the text-asset name asked of CSVDataAdaptor and as the key
            // in _dicCSVDataTable. ResetCSVData builds the same list separately, so a table added
            // here has to be added there too, or a reload drops it.
            tableName.Add("AEProperty");
            tableName.Add("AE_Commander");
            tableName.Add("Attack");
            tableName.Add("BanChat");
            tableName.Add("BanID");
            tableName.Add("BanSkill");
            tableName.Add("Base");
            tableName.Add("Billing");
            tableName.Add("BldAccountHall");
            tableName.Add("BldBarracks");
            tableName.Add("BldBase");
            tableName.Add("BldBreadbasket");
            tableName.Add("BldCastle");
            tableName.Add("BldFortification");
            tableName.Add("BldIronStorage");
            tableName.Add("BldPostTown");
            tableName.Add("BldPrivateHouse");
            tableName.Add("BldShop");
            tableName.Add("BldTavern");
            tableName.Add("BldTrainingGround");
            tableName.Add("BldVassalHall");
            tableName.Add("Calculation");
            tableName.Add("CMDMastery");
            tableName.Add("CMDProvide");
            tableName.Add("Commander");
            tableName.Add("CommanderSetInfo");
            tableName.Add("Country");
            tableName.Add("Description");
            tableName.Add("Disposition_Farm");
            tableName.Add("Disposition_Iron");
            tableName.Add("Disposition_Silver");
            tableName.Add("Dungeon");
            tableName.Add("EnumList");
            tableName.Add("Exp");
            tableName.Add("Formation");
            tableName.Add("GaBldgList");
            tableName.Add("GaCastle");
            tableName.Add("GaCraft");
            tableName.Add("GaLegacy");
            tableName.Add("GaMine");
            tableName.Add("GAResolution");
            tableName.Add("GAWCompensate");
            tableName.Add("Growth_Commander");
            tableName.Add("GuildExp");
            tableName.Add("GuildFlag");
            tableName.Add("GuildMGrade");
            tableName.Add("GuildSkill");
            tableName.Add("GuildSkillExp");
            tableName.Add("GuildTotalWar");
            tableName.Add("GWar");
            tableName.Add("Halidom");
            tableName.Add("HalidomSet");
            tableName.Add("HUDMenu");
            tableName.Add("Item");
            tableName.Add("ItemPlusProperty");
            tableName.Add("LocalBldPos");
            tableName.Add("LocalEstate");
            tableName.Add("LocalEstateImg");
            tableName.Add("LocalEstate_Farm");
            tableName.Add("LocalEstate_Iron");
            tableName.Add("LocalEstate_Silver");
            tableName.Add("Mos");
            tableName.Add("MsgSystem");
            tableName.Add("Nation");
            tableName.Add("PBuff");
            tableName.Add("PBuffVar");
            tableName.Add("Quest");
            tableName.Add("Skill_Active");
            tableName.Add("Skill_LearnActive");
            tableName.Add("Skill_Passive");
            tableName.Add("Stipend");
            tableName.Add("StipendTech");
            tableName.Add("String");
            tableName.Add("StringMsg");
            tableName.Add("StringUI");
            tableName.Add("Sun");
            tableName.Add("SystemText");
            tableName.Add("Tavern");
            tableName.Add("Text");
            tableName.Add("TimeLine");
            tableName.Add("ToolTipUI");
            tableName.Add("TroopsPosition");
            tableName.Add("ValidPosition");
            tableName.Add("WorldProvince");
            tableName.Add("GuildChaosPos");
            tableName.Add("CMDTranscend");
            tableName.Add("CMDRevival");
            tableName.Add("ItemDrop");

            tableName.Add("NationGroup");

            tableName.Add("UI");
            tableName.Add("LocalString");
            tableName.Add("RaidRandomReward");
            tableName.Add("RandomNamePrefix");

            tableName.Add("Charge_Quest");
            tableName.Add("GARaidCompensate");
            tableName.Add("RaidReward");

            tableName.Add("RaidSummon");

            tableName.Add("Skill_GetActive");
            tableName.Add("LotteryInfo");
            tableName.Add("MosSpecialAbility");

            tableName.Add("CouponReward");
            tableName.Add("ConfigVar");

            tableName.Add("Badge");

            tableName.Add("RotationWeekEvent");

            tableName.Add("AchievePageQuest");

            // Must come first: every builder after it reads tables through GetCSVTable. The false
            // argument keeps the adaptor's own assets without server-mode overrides.
            LoadFromAsset(false);

            MakeMsgSystemByInt();

            MakeEnumListByInt();

            // Builds the achievement, item, recipe and skill indexes and starts two other
            // singletons that load their own data.
            Init_SubCSVData();


            Init_UIInfomation();

            // Set only after every step has finished. An exception earlier leaves IsInit false, so
            // the next Init call starts over from the beginning.
            IsInit = true;
        }
    }

    /// <summary>
    /// Reloads every table and rebuilds all derived indexes regardless of IsInit. It passes true,
    /// so the server-mode assets in DicTextDataList replace bundled assets of the same name.
    /// </summary>
    public void ResetCSVData()
    {
        _dicCSVDataTable.Clear();

        //파일명을 추가할 테이블을 추가함.
        tableName.Clear();

        tableName.Add("AEProperty");
        tableName.Add("AE_Commander");
        tableName.Add("Attack");
        tableName.Add("BanChat");
        tableName.Add("BanID");
        tableName.Add("BanSkill");
        tableName.Add("Base");
        tableName.Add("Billing");
        tableName.Add("BldAccountHall");
        tableName.Add("BldBarracks");
        tableName.Add("BldBase");
        tableName.Add("BldBreadbasket");
        tableName.Add("BldCastle");
        tableName.Add("BldFortification");
        tableName.Add("BldIronStorage");
        tableName.Add("BldPostTown");
        tableName.Add("BldPrivateHouse");
        tableName.Add("BldShop");
        tableName.Add("BldTavern");
        tableName.Add("BldTrainingGround");
        tableName.Add("BldVassalHall");
        tableName.Add("Calculation");
        tableName.Add("CMDMastery");
        tableName.Add("CMDProvide");
        tableName.Add("Commander");
        tableName.Add("CommanderSetInfo");
        tableName.Add("Country");
        tableName.Add("Description");
        tableName.Add("Disposition_Farm");
        tableName.Add("Disposition_Iron");
        tableName.Add("Disposition_Silver");
        tableName.Add("Dungeon");
        tableName.Add("EnumList");
        tableName.Add("Exp");
        tableName.Add("Formation");
        tableName.Add("GaBldgList");
        tableName.Add("GaCastle");
        tableName.Add("GaCraft");
        tableName.Add("GaLegacy");
        tableName.Add("GaMine");
        tableName.Add("GAResolution");
        tableName.Add("GAWCompensate");
        tableName.Add("Growth_Commander");
        tableName.Add("GuildExp");
        tableName.Add("GuildFlag");
        tableName.Add("GuildMGrade");
        tableName.Add("GuildSkill");
        tableName.Add("GuildSkillExp");
        tableName.Add("GuildTotalWar");
        tableName.Add("GWar");
        tableName.Add("Halidom");
        tableName.Add("HalidomSet");
        tableName.Add("HUDMenu");
        tableName.Add("Item");
        tableName.Add("ItemPlusProperty");
        tableName.Add("LocalBldPos");
        tableName.Add("LocalEstate");
        tableName.Add("LocalEstateImg");
        tableName.Add("LocalEstate_Farm");
        tableName.Add("LocalEstate_Iron");
        tableName.Add("LocalEstate_Silver");
        tableName.Add("Mos");
        tableName.Add("MsgSystem");
        tableName.Add("Nation");
        tableName.Add("PBuff");
        tableName.Add("PBuffVar");
        tableName.Add("Quest");
        tableName.Add("Skill_Active");
        tableName.Add("Skill_LearnActive");
        tableName.Add("Skill_Passive");
        tableName.Add("Stipend");
        tableName.Add("StipendTech");
        tableName.Add("String");
        tableName.Add("StringMsg");
        tableName.Add("StringUI");
        tableName.Add("Sun");
        tableName.Add("SystemText");
        tableName.Add("Tavern");
        tableName.Add("Text");
        tableName.Add("TimeLine");
        tableName.Add("ToolTipUI");
        tableName.Add("TroopsPosition");
        tableName.Add("ValidPosition");
        tableName.Add("WorldProvince");
        tableName.Add("GuildChaosPos");
        tableName.Add("CMDTranscend");
        tableName.Add("CMDRevival");
        tableName.Add("ItemDrop");

        tableName.Add("NationGroup");

        tableName.Add("UI");
        tableName.Add("LocalString");
        tableName.Add("RaidRandomReward");
        tableName.Add("RandomNamePrefix");
        tableName.Add("Charge_Quest");
        tableName.Add("GARaidCompensate");
        tableName.Add("RaidReward");
        tableName.Add("RaidSummon");

        tableName.Add("Skill_GetActive");

        tableName.Add("LotteryInfo");

        tableName.Add("MosSpecialAbility");

        tableName.Add("CouponReward");

        tableName.Add("ConfigVar");

        tableName.Add("Badge");

        tableName.Add("RotationWeekEvent");

        tableName.Add("AchievePageQuest");

        // DicTextDataList must already hold a list for the current server mode (COMBAT when the
        // mode is COMBAT_JP), or the dictionary indexer in LoadFromAsset throws.
        LoadFromAsset(true);

        MakeMsgSystemByInt();

        MakeEnumListByInt();

        Init_SubCSVData();

        Init_UIInfomation();
    }

    /// <summary>
    /// Runs after the tables and the message and enum indexes exist. The steps read Item, Mos,
    /// GAResolution, MosSpecialAbility, Nation and Skill_GetActive. The two external Init calls run
    /// after every local index is built.
    /// </summary>
    private void Init_SubCSVData()
    {
        //AE부프 Enum값 초기화
        Init_DicEnumAEBuffField();

        Init_EnumArray();

        Init_AchieveQuestList();

        //업적 페이지/탭 퀘스트 세트 초기화
        Init_AchievePageQuestSet();


        Init_MakeGainItemList();
        Init_PrivateItemDic();
        init_MosTypeList();

        Init_DicGaResolution();

        Init_DicMosSpecial();

        Init_DicMyth_Grade();

        Init_EctVarialbles();

        Init_MOS_GetSkillList();

        //수입정보
        CSStipendInfo.Instance.Init_LoadData();

        //CSVData 서치
        CSVDataSearch.Instance.Init();
    }

    /// <summary>
    /// Quest IDs per goods type, filled from fixed ranges by Init_AchieveQuestList rather than from
    /// a table.
    /// </summary>
    private Dictionary<GoodsType, List<long>> _dicAchieveQuestList = new Dictionary<GoodsType, List<long>>();

    /// <summary>
    /// 업적페이지/탭 퀘스트 세트 - 퀘스트 ID별 잠금해제 조건 매핑
    /// key: APQ_QUEST_ID, value: APQ_CHECK_UNLOCK (0=지금, 1=달성시, 2=다음대기)
    /// </summary>
    private Dictionary<long, int> _achievePageQuestCheckUnlock = new Dictionary<long, int>();

    /// <summary>
    /// Returns the stored list itself, so a caller that changes it changes what later callers get.
    /// Returns null for types other than ITEM and COMMANDER.
    /// </summary>
    public List<long> GetList_AchieveQuest(GoodsType type)
    {
        if (_dicAchieveQuestList.ContainsKey(type))
        {
            return _dicAchieveQuestList[type];
        }

        return null;
    }

    /// <summary>
    /// 특정 페이지/타입(0=장비,1=장수)의 업적 퀘스트 ID 리스트 가져오기
    /// </summary>
    public List<long> GetList_AchievePageQuest(int page, int type)
    {
        // Matches rows on both APQ_PAGE and APQ_TYPE and returns the APQ_QUEST_ID of each match.
        // The list is empty when the table is missing or nothing matches.
        List<long> ret = new List<long>();

        CSVStream csvTable = GetCSVTable("AchievePageQuest");
        if (csvTable == null)
            return ret;

        List<string> keyList = csvTable.GetKeyList();

        // 데이터 ID 리스트를 수집
        List<long> idList = new List<long>();
        // Non-numeric keys are dropped here and never reach the lookups below.
        for (int i = 0; i < keyList.Count; i++)
        {
            long id;
            if (long.TryParse(keyList[i], out id))
                idList.Add(id);
        }

        // 오름차순 정렬 (SortingData 사용 시 카운트 역순 문제 방지)
        idList.Sort();

        // Sorting the parsed numbers gives row-ID order. Keys "10" and "9" come out as 9 then 10,
        // not in string order, so quests are returned in row-ID order.
        for (int i = 0; i < idList.Count; i++)
        {
            long id = idList[i];
            long stackPage = GetCSVIntData("AchievePageQuest", "APQ_PAGE", id);
            long stackType = GetCSVIntData("AchievePageQuest", "APQ_TYPE", id);

            if (stackPage == page && stackType == type)
            {
                long questId = GetCSVIntData("AchievePageQuest", "APQ_QUEST_ID", id);
                ret.Add(questId);
            }
        }

        return ret;
    }

    /// <summary>
    /// 페이지 탭 텍스트 STR ID 가져오기 (첫 번째 행의 값 사용)
    /// </summary>
    public long GetAchievePageTabStr(int page)
    {
        // Picks the smallest row ID on the given page and returns that row's APQ_PAGE_TAB_STR. For
        // example, rows 5, 2 and 7 on page 1 give row 2. Returns 0 when the table is missing or no
        // row has that page.
        CSVStream csvTable = GetCSVTable("AchievePageQuest");
        if (csvTable == null)
            return 0;

        List<string> keyList = csvTable.GetKeyList();

        long foundId = 0;
        // foundId 0 means nothing has been found yet, so a row whose ID is 0 can never be picked.
        for (int i = 0; i < keyList.Count; i++)
        {
            long id;
            if (!long.TryParse(keyList[i], out id))
                continue;

            long stackPage = GetCSVIntData("AchievePageQuest", "APQ_PAGE", id);
            if (stackPage != page)
                continue;

            // 같은 페이지에서 가장 작은 ID (오름차순 문제 방지)
            if (foundId == 0 || id < foundId)
                foundId = id;
        }

        if (foundId == 0)
            return 0;

        return GetCSVIntData("AchievePageQuest", "APQ_PAGE_TAB_STR", foundId);
    }

    /// <summary>
    /// 업적페이지/탭 퀘스트 세트에 속하는 퀘스트인지 확인
    /// </summary>
    public bool IsAchievePageQuest(long questId)
    {
        // Membership comes from _achievePageQuestCheckUnlock, which holds only quest IDs greater
        // than 0.
        return _achievePageQuestCheckUnlock.ContainsKey(questId);
    }

    /// <summary>
    /// AchievePageQuest CSV에 등록된 모든 퀘스트 ID 목록 반환
    /// </summary>
    public List<long> GetAllAchievePageQuestIDs()
    {
        // Returns a fresh copy of the keys, so callers can change it without touching the index.
        return new List<long>(_achievePageQuestCheckUnlock.Keys);
    }

    /// <summary>
    /// 퀘스트의 잠금해제 조건 가져오기 (AchievePageQuest CSV의 APQ_CHECK_UNLOCK)
    /// 0=Normal(지금), 1=Check(달성시), 2=Wait(다음대기)
    /// </summary>
    public int GetAchievePageQuestCheckUnlock(long questId)
    {
        // An unknown quest gets 0, the same value as a row whose APQ_CHECK_UNLOCK is 0, so absence
        // and 0 cannot be told apart here.
        int check;
        if (_achievePageQuestCheckUnlock.TryGetValue(questId, out check))
            return check;

        return 0;
    }

    /// <summary>
    /// 업적페이지/탭 퀘스트 세트 초기화
    /// questId -> checkUnlock 매핑 저장
    /// </summary>
    private void Init_AchievePageQuestSet()
    {
        // Cleared first so a reload rebuilds from scratch. If the AchievePageQuest table is not
        // loaded, the map stays empty.
        _achievePageQuestCheckUnlock.Clear();

        CSVStream csvTable = GetCSVTable("AchievePageQuest");
        if (csvTable == null)
            return;

        List<string> keyList = csvTable.GetKeyList();

        for (int i = 0; i < keyList.Count; i++)
        {
            long key = CSVStream.GetInt(keyList[i]);

            long questId = GetCSVIntData("AchievePageQuest", "APQ_QUEST_ID", key);
            long checkUnlock = GetCSVIntData("AchievePageQuest", "APQ_CHECK_UNLOCK", key);

            // Rows with a quest ID of 0 or less are skipped. If two rows name the same quest, the
            // indexer lets the later row in key order overwrite the earlier unlock value.
            if (questId > 0)
            {
                _achievePageQuestCheckUnlock[questId] = (int)checkUnlock;
            }
        }
    }


    private void Init_AchieveQuestList()
    {
        // Both loop bounds are exclusive, so items get IDs 153 to 158 (six IDs) and commanders get
        // 171 to 182 (twelve IDs).
        _dicAchieveQuestList.Clear();

        List<long> itemQuestList = new List<long>();
        List<long> cmdQuestList = new List<long>();

        //장비
        for (int i = 153; i < 159; i++)
        {
            itemQuestList.Add(i);
        }

        //장수
        for (int i = 171; i < 183; i++)
        {
            cmdQuestList.Add(i);
        }

        // Add would throw on a key that already exists; the Clear above lets this method run again
        // on reload.
        _dicAchieveQuestList.Add(GoodsType.ITEM, itemQuestList);
        _dicAchieveQuestList.Add(GoodsType.COMMANDER, cmdQuestList);

        itemQuestList = null;
        cmdQuestList = null;
    }

    /// <summary>
    /// Item IDs grouped first by ITEM_TYPE and then by ITEM_MYTH_GRADE, filled by
    /// Init_DicMyth_Grade.
    /// </summary>
    private Dictionary<ItemType, Dictionary<long, List<long>>> _dicMyth_Grade = new Dictionary<ItemType, Dictionary<long, List<long>>>();

    /// <summary>
    /// 나의신화 grade 값으로 itemList 받기
    /// </summary>
    /// <param name="mythGrade"></param>
    /// <returns></returns>
    public List<long> GetList_MythGrade(ItemType type, long mythGrade)
    {
        // Returns the stored list itself, or null when the type or the grade has no entry.
        if (_dicMyth_Grade.ContainsKey(type))
        {
            if (_dicMyth_Grade[type].ContainsKey(mythGrade))
            {
                return _dicMyth_Grade[type][mythGrade];
            }
        }
        return null;
    }


    /// <summary>
    /// 나의신화의 grade 값을 받아온다.
    /// </summary>
    private void Init_DicMyth_Grade()
    {
        // Keeps only rows whose ITEM_MYTH_GRADE and ITEM_MNF_VIEW are both above 0. An item of
        // grade 3 with view 1 goes under [its type][3]; the same item with view 0 is skipped.
        // Lists keep table key order.
        _dicMyth_Grade.Clear();

        CSVStream csvData = Instance.GetCSVTable("Item");
        List<string> keyList = csvData.GetKeyList();

        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string strKey = keyList[i];

            long myth_grade = csvData.GetIntData(strKey, "ITEM_MYTH_GRADE");

            if (myth_grade > 0)
            {
                ItemType type = (ItemType)csvData.GetIntData(strKey, "ITEM_TYPE");

                // Read through GetCSVIntData instead of csvData. For the Item table this gives the
                // same value, since only Commander keys are remapped.
                long is_mnf_view = Instance.GetCSVIntData("Item", "ITEM_MNF_VIEW", strKey);
                if (is_mnf_view <= 0)
                    continue;

                if (_dicMyth_Grade.ContainsKey(type) == false)
                {
                    _dicMyth_Grade.Add(type, new Dictionary<long, List<long>>());
                }

                if (_dicMyth_Grade[type].ContainsKey(myth_grade) == false)
                {
                    _dicMyth_Grade[type].Add(myth_grade, new List<long>());
                }

                _dicMyth_Grade[type][myth_grade].Add(CSVStream.GetInt(strKey));
            }
        }
        keyList = null;
        csvData = null;

    }


    /// <summary>
    /// IDs of producible items whose type is neither EXP nor DPitm, in the order StructSort returns
    /// them. Rebuilt by Init_MakeGainItemList.
    /// </summary>
    private List<long> _listMakeGainItem = new List<long>();
    public List<long> ListMakeGainItem
    {
        get { return _listMakeGainItem; }
    }

    /// <summary>
    /// The ITEM_MNF_REQ_MATRL value of every row that needs a mine level, in row order. Repeats are
    /// kept.
    /// </summary>
    private List<long> _listMakeMaterialItem = new List<long>();
    public List<long> ListMakeMaterialItem
    {
        get { return _listMakeMaterialItem; }
    }

    /// <summary>
    /// Distinct currency item IDs used by store items with ITEM_STORE_EVENT 0. The _Event list
    /// below holds the ones with ITEM_STORE_EVENT 1.
    /// </summary>
    private List<long> _listStoreMoneyType = new List<long>();
    public List<long> ListStoreMoneyType
    {
        get { return _listStoreMoneyType; }
    }

    private List<long> _listStoreMoneyType_Event = new List<long>();
    public List<long> ListStoreMoneyType_Event
    {
        get { return _listStoreMoneyType_Event; }
    }


    //뱃지정보를 가져옴.
    private List<long> _listBadge = new List<long>();
    /// <summary>
    /// Rebuilds and returns the same list object on every call, so a list kept from an earlier call
    /// changes too. Badge keys are parsed as numbers and sorted from highest to lowest; keys 1, 3
    /// and 2 give 3, 2, 1.
    /// </summary>
    public List<long> GetBadgeList()
    {
        CSVStream table = CSVDataParser.Instance.GetCSVTable("Badge");
        _listBadge.Clear();

        StructSort data = new StructSort();
        List<string> keyList = table.GetKeyList();
        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];

            long badge_level = CSVStream.GetInt(key);
            _listBadge.Add(badge_level);
        }

        _listBadge.Sort((long a, long b) => (int)(b - a));

        return _listBadge;
    }


    /// <summary>
    /// Maps a commander ID to the items that name it in any ITEM_UNIQUE_USER column; built by
    /// Init_PrivateItemDic.
    /// </summary>
    private Dictionary<long, List<long>> _dicPrivateItem = new Dictionary<long, List<long>>();
    public Dictionary<long, List<long>> DicPrivateItem
    {
        get { return _dicPrivateItem; }
    }
    /// <summary>
    /// Returns null when no item is restricted to that commander.
    /// </summary>
    public List<long> GetPrivateItemList(long CMDOID)
    {
        if (DicPrivateItem.ContainsKey(CMDOID))
        {
            return DicPrivateItem[CMDOID];
        }

        return null;
    }


    /// <summary>
    /// For the EXP and DPitm types only: maps a material item ID to the item made from it. In
    /// Init_MakeGainItemList the first row that uses a material wins.
    /// </summary>
    private Dictionary<ItemType, Dictionary<long, long>> _dicGainItemList = new Dictionary<ItemType, Dictionary<long, long>>();

    /// <summary>
    /// Looks up the product made from a material; returns 0 when the type or the material is
    /// absent.
    /// </summary>
    public long GetGainItemID(ItemType itemType, long itemID)
    {
        if (_dicGainItemList.ContainsKey(itemType) && _dicGainItemList[itemType].ContainsKey(itemID))
        {
            return _dicGainItemList[itemType][itemID];
        }

        return 0;
    }
    /// <summary>
    /// ToList returns a new list of the type's products. Returns null for types other than EXP and
    /// DPitm.
    /// </summary>
    public List<long> GetList_GainItem(ItemType itemType)
    {
        if (_dicGainItemList.ContainsKey(itemType))
        {
            return _dicGainItemList[itemType].Values.ToList();
        }

        return null;
    }
    /// <summary>
    /// Reverse lookup on the same map: a linear scan of the type's entries finds the material whose
    /// product is itemID.
    /// </summary>
    public long GetList_MaterialItem(ItemType itemType, long itemID)
    {
        if (_dicGainItemList.ContainsKey(itemType))
        {
            // Returns 0 when no product of that type uses itemID as its material; a missing
            // type returns 0.
            return _dicGainItemList[itemType].Where(x => x.Value == itemID).FirstOrDefault().Key;
        }

        return 0;
    }

    /// <summary>
    /// 장수마다 제한된 아이템들을 설정하는 함수
    /// </summary>
    private void Init_PrivateItemDic()
    {
        // Each Item row is checked in six columns, ITEM_UNIQUE_USER and ITEM_UNIQUE_USER2 to
        // ITEM_UNIQUE_USER6. Every positive value adds the row's ID under that commander, so an
        // item naming commanders 10 and 20 appears in both lists.
        _dicPrivateItem.Clear();

        CSVStream csvData = Instance.GetCSVTable("Item");
        StructSort sortTable = new StructSort();

        List<string> keyList = csvData.GetKeyList();

        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];

            long key_item = CSVStream.GetInt(key);

            for (int j = 1; j <= 6; j++)
            {
                long cmdoid = 0;
                if (j == 1)
                {
                    cmdoid = csvData.GetIntData(key, "ITEM_UNIQUE_USER");
                }
                else
                {
                    cmdoid = csvData.GetIntData(key, "ITEM_UNIQUE_USER" + j.ToString());
                }

                if (cmdoid <= 0)
                    continue;

                if (_dicPrivateItem.ContainsKey(cmdoid))
                {
                    _dicPrivateItem[cmdoid].Add(key_item);
                }
                else
                {
                    List<long> tmpList = new List<long>();

                    tmpList.Add(key_item);

                    _dicPrivateItem.Add(cmdoid, tmpList);
                }
            }
        }
    }


    private void Init_MakeGainItemList()
    {
        // All four lists and the map are cleared first, because both Init and ResetCSVData call
        // this method.
        _listMakeGainItem.Clear();
        _listMakeMaterialItem.Clear();
        _listStoreMoneyType.Clear();
        _listStoreMoneyType_Event.Clear();

        _dicGainItemList.Clear();
        // Only these two types get the material-to-product map. Producible items of any other type
        // go to the sorted list instead.
        _dicGainItemList.Add(ItemType.ITEM_TYPE_EXP, new Dictionary<long, long>());
        _dicGainItemList.Add(ItemType.ITEM_TYPE_DPitm, new Dictionary<long, long>());

        CSVStream csvData = Instance.GetCSVTable("Item");
        StructSort sortTable = new StructSort();

        List<string> keyList = csvData.GetKeyList();

        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];

            long req_item = csvData.GetIntData(key, "ITEM_REQ_TYPE");
            long skillbook = csvData.GetIntData(key, "ITEM_SKILLBOOK");
            long is_eventstore = csvData.GetIntData(key, "ITEM_STORE_EVENT");

            long req_item_2 = csvData.GetIntData(key, "ITEM_REQ_TYPE2"); //2재화

            //ItemSkillBook 이 1이면 스킬구매 아이템으로 판단.
            if (skillbook == 0)
            {
                // Skill-book rows (ITEM_SKILLBOOK not 0) are kept out of the store currency lists.
                // For the other rows, both the first and the second currency column are collected.
                MakeStoreByItem(req_item, is_eventstore);

                MakeStoreByItem(req_item_2, is_eventstore);
            }

            //ITEM_MNF_REQ_MINELV
            long mnf_req_mineLv = csvData.GetIntData(key, "ITEM_MNF_REQ_MINELV"); //생산에 근지가 필요한지?
            // Only rows with a positive mine-level requirement count as producible. Their material
            // is recorded even when ITEM_MNF_VIEW hides the product.
            if (mnf_req_mineLv > 0)
            {
                //ITEM_MNF_REQ_MATRL
                long mnf_req_matrl = csvData.GetIntData(key, "ITEM_MNF_REQ_MATRL");
                _listMakeMaterialItem.Add(mnf_req_matrl);

                long key_item = CSVStream.GetInt(key);  //만들어낼수 있는 아이템

                long item_grade = csvData.GetIntData(key, "ITEM_GRADE");//만들수 있는 아이템 등급
                long item_req_up_lv = csvData.GetIntData(key, "ITEM_REQ_UP_LV");//만들수 있는 아이템 넘어설수 있는 레벨

                ItemType itemType = (ItemType)csvData.GetIntData(key, "ITEM_TYPE");//만들수 있는 아이템 타입

                if (_dicGainItemList.ContainsKey(itemType))
                {
                    long isMNFview = csvData.GetIntData(key, "ITEM_MNF_VIEW"); //리스트에 들어가야 할지 안들어 가야할지 판단하는 변수

                    if (isMNFview == 1)
                    {
                        // A material that is already mapped keeps its first product; later rows
                        // using the same material are ignored.
                        if (!_dicGainItemList[itemType].ContainsKey(mnf_req_matrl))
                        {
                            _dicGainItemList[itemType].Add(mnf_req_matrl, key_item);
                        }

                    }
                }
                else
                {
                    // Products whose ITEM_MNF_VIEW is not 1 never enter the sort table, so they
                    // never reach ListMakeGainItem.
                    if (csvData.GetIntData(key, "ITEM_MNF_VIEW") == 1)
                    {
                        sortTable.AddData(key_item, item_req_up_lv, item_grade, mnf_req_mineLv);
                    }

                }
            }
        }
        keyList = null;
        csvData = null;
        // StructSort orders the queued rows using the values given to AddData, and the list is
        // filled in the resulting order.
        sortTable.Sort(true, false, true);
        for (int i = 0; i < sortTable.GetSize(); i++)
        {
            LongSortingData data;
            sortTable.GetData(i, out data);

            _listMakeGainItem.Add(data.KeyValue);
        }

        sortTable.Reset();
        sortTable = null;
        csvData = null;
    }


    /// <summary>
    /// Item 52911 is free only while the player has the VIP buff, and 52910 only without it. Every
    /// other ID returns false.
    /// </summary>
    public bool IsSpecialFreeItem(long ItemOID)
    {
        if (CSPlayer.Instance.IsHavingVIPbuf())
        {
            if (ItemOID == 52911)
                return true;
        }
        else
        {
            if (ItemOID == 52910)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 상점에서 구매가능한 재화 종류를 검색
    /// </summary>
    /// <param name="req_item"></param>
    /// <param name="is_eventstore"></param>
    private void MakeStoreByItem(long req_item_OID, long is_EventStore)
    {
        // IDs of 0 or less are ignored, and an ITEM_STORE_EVENT value other than 0 or 1 adds to
        // neither list. The Contains checks keep each list free of repeats, at a linear cost per
        // add.
        if (req_item_OID > 0)
        {
            //일반상점 
            if (is_EventStore == 0)
            {
                if (_listStoreMoneyType.Contains(req_item_OID) == false)
                {
                    _listStoreMoneyType.Add(req_item_OID);
                }
            }
            //이벤트 상점
            else if (is_EventStore == 1)
            {
                if (_listStoreMoneyType_Event.Contains(req_item_OID) == false)
                {
                    _listStoreMoneyType_Event.Add(req_item_OID);
                }
            }
        }
    }

    /// <summary>
    /// 직업 유형 mos 리스트 받기
    /// </summary>
    /// <param name="mosType"></param>
    /// <returns></returns>
    public List<long> GetDicMosTypeList(long mosType)
    {
        // Returns the stored list for PHYSICAL, MAGICAL or HYBRID, or null for any other value.
        MosType mosType_value = (MosType)mosType;

        if (_dicMosTypeList.ContainsKey(mosType_value))
        {
            return _dicMosTypeList[mosType_value];
        }
        return null;
    }

    private Dictionary<MosType, List<long>> _dicMosTypeList = new Dictionary<MosType, List<long>>();
    // 직업 유형별 MosIndex 정리하는 함수, ItemNHardcodingTableViewCell에서 사용
    private void init_MosTypeList()
    {
        // Splits Mos rows by MOS_TYPE into three lists; the range check skips values outside
        // PHYSICAL to HYBRID. All three entries are added even when empty, and each list is sorted
        // by ID.
        _dicMosTypeList.Clear();

        List<long> listPhysical = new List<long>();
        List<long> listMagical = new List<long>();
        List<long> listHybrid = new List<long>();

        CSVStream csvData = Instance.GetCSVTable("Mos");
        List<string> keyList = csvData.GetKeyList();
        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];
            long keyValue = CSVStream.GetInt(key);
            long keyType = csvData.GetIntData(key, "MOS_TYPE");

            if (keyType >= (long)MosType.PHYSICAL && keyType <= (long)MosType.HYBRID)
            {
                switch ((MosType)keyType)
                {
                    case MosType.PHYSICAL:
                        listPhysical.Add(keyValue);
                        break;
                    case MosType.MAGICAL:
                        listMagical.Add(keyValue);
                        break;
                    case MosType.HYBRID:
                        listHybrid.Add(keyValue);
                        break;
                }
            }
        }
        keyList = null;
        csvData = null;

        listPhysical.Sort();
        listMagical.Sort();
        listHybrid.Sort();
        _dicMosTypeList.Add(MosType.PHYSICAL, listPhysical);
        _dicMosTypeList.Add(MosType.MAGICAL, listMagical);
        _dicMosTypeList.Add(MosType.HYBRID, listHybrid);

        listPhysical = null;
        listMagical = null;
        listHybrid = null;
    }

    /// <summary>
    /// 유니티 버전 업데이트에 따라 프로젝트 데이터 일부 변경됨.
    ///  유니티 5.6.x 버전인지 검토
    /// </summary>
    /// <returns></returns>
    public bool IsUnityNewVersion()
    {
         // Returns false only when the engine version string contains "5.6."; every other version
         // counts as new.
         if (Application.unityVersion.Contains("5.6.") == true)
        {
            return false;
        }

        return true;
    }


    /// <summary>
    /// spine file path 리턴
    /// </summary>
    /// <param name="effectPath"></param>
    /// <returns></returns>
    public string GetSkill_EffectPath(string effectPath)
    {
        // For example, "Fx/Hit" becomes "Fx/Hit_V2" unless the engine version contains "5.6.".
        if (IsUnityNewVersion())
            return effectPath + "_V2";
        
        return effectPath;
    }

    /// <summary>
    /// Active-skill IDs from Skill_GetActive, grouped by GASK_TYPE 1 to 8.
    /// </summary>
    private Dictionary<long, List<long>> _dicMosGetSkillList = new Dictionary<long, List<long>>();
    public List<long> GetDicMosGetSkillList(long getSkillListType)
    {
        // Types 1 to 8 always have a list, though it may be empty; other types return null.
        if (_dicMosGetSkillList.ContainsKey(getSkillListType))
        {
            return _dicMosGetSkillList[getSkillListType];
        }
        return null;
    }

    private void Init_MOS_GetSkillList()
    {
        _dicMosGetSkillList.Clear();

        // The lists are created up front so the Add below can index by type without a check.
        for (long i = 1; i <= 8; i++)
        {
            _dicMosGetSkillList[i] = new List<long>();
        }

        CSVStream csvData = Instance.GetCSVTable("Skill_GetActive");
        List<string> keyList = csvData.GetKeyList();
        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];
            long keyValue = CSVStream.GetInt(key);
            long keyType = csvData.GetIntData(key, "GASK_TYPE");

            // Skips rows whose type is outside 1 to 8 or whose key parses to 0 or less.
            if (keyType >= 1 && keyType <= 8 && keyValue > 0)
            {
                _dicMosGetSkillList[keyType].Add(keyValue);
            }
        }
    }

    /// <summary>
    /// Maps a building ID to a sorted list of levels. Init_BuildingMaxLevelUpDic builds it from the
    /// player's progress; Init does not.
    /// </summary>
    private Dictionary<long, List<long>> _buildingMaxLevelUpDic = new Dictionary<long, List<long>>();
    public Dictionary<long, List<long>> buildingMaxLevelUpDic
    {
        get { return _buildingMaxLevelUpDic; }
    }

    /// <summary>
    /// Adds levels from a building table, but only to a building that already has an entry. A level
    /// is added when its key is at or above limitLv and its fieldName text is longer than five
    /// characters. The list is sorted afterwards, so [20, 15] plus 18 becomes [15, 18, 20].
    /// </summary>
    private void AddBuildingMaxLevelDic(long buildingID, long limitLv, string fileName, string fieldName)
    {

        CSVStream csvData = Instance.GetCSVTable(fileName);
        List<string> keyList = csvData.GetKeyList();
        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];

            long keyLevel = CSVStream.GetInt(key);

            if (limitLv <= keyLevel)
            {
                string message_1 = csvData.GetStringData(key, fieldName);
                // Null text, or text of five characters or fewer, marks a level that is not added.
                if (message_1 != null && message_1.Length > 5)
                {
                    if (_buildingMaxLevelUpDic.ContainsKey(buildingID))
                    {
                        if (_buildingMaxLevelUpDic[buildingID].Contains(keyLevel) == false)
                            _buildingMaxLevelUpDic[buildingID].Add(keyLevel);
                    }
                }
            }
        }
        if (_buildingMaxLevelUpDic.ContainsKey(buildingID))
        {
            _buildingMaxLevelUpDic[buildingID].Sort();
        }
        keyList = null;
        csvData = null;
    }

    /// <summary>
    /// Reads the player's building levels, so it must run after those are known. It is public and
    /// not part of Init.
    /// </summary>
    public void Init_BuildingMaxLevelUpDic()
    {
        _buildingMaxLevelUpDic.Clear();

        long lv_Castle = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
        long lv_Barrack = CSPlayer.Instance.GetBuildingLV(GlobalVar.TrainingBuildingID);
        long lv_Store = CSPlayer.Instance.GetBuildingLV(GlobalVar.StoreBuildingID);
        long lv_Tavern = CSPlayer.Instance.GetBuildingLV(GlobalVar.TavernBuildingID);
        long lv_PrivateHouse = CSPlayer.Instance.GetBuildingLV(GlobalVar.PrivateHouseBID_Start);

        CSVStream csvQuest = Instance.GetCSVTable("Quest");
        List<string> keyList = csvQuest.GetKeyList();
        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];

            // Only quest rows whose QUEST_COM_SORT1 is 1001 are used. QUEST_COM_TYPE1 gives the
            // building and QUEST_COM_VALUE1 the level.
            long stackType = csvQuest.GetIntData(key, "QUEST_COM_SORT1");
            if (stackType == 1001) //건물 레벨업
            {
                long lv_cmd = csvQuest.GetIntData(key, "QUEST_COM_TYPE1");
                long lv_value = csvQuest.GetIntData(key, "QUEST_COM_VALUE1");
                // For the five tracked buildings, a level the player has already passed is
                // dropped. With castle level 12, a quest value of 10 is skipped while 12 and 15
                // are kept. Other building IDs are never filtered.
                if (lv_cmd == GlobalVar.MainBuildingID && lv_Castle > lv_value) { continue; }
                if (lv_cmd == GlobalVar.TrainingBuildingID && lv_Barrack > lv_value) { continue; }
                if (lv_cmd == GlobalVar.StoreBuildingID && lv_Store > lv_value) { continue; }
                if (lv_cmd == GlobalVar.TavernBuildingID && lv_Tavern > lv_value) { continue; }
                if (lv_cmd == GlobalVar.PrivateHouseBID_Start && lv_PrivateHouse > lv_value) { continue; }

                if (_buildingMaxLevelUpDic.ContainsKey(lv_cmd))
                {
                    if (_buildingMaxLevelUpDic[lv_cmd].Contains(lv_value) == false)
                    {
                        _buildingMaxLevelUpDic[lv_cmd].Add(lv_value);
                    }
                }
                else
                {
                    List<long> tmpList = new List<long>();
                    tmpList.Add(lv_value);
                    _buildingMaxLevelUpDic.Add(lv_cmd, tmpList);
                }

            }
        }
        keyList = null;
        csvQuest = null;

        // Runs after the quest pass, because AddBuildingMaxLevelDic only adds to buildings the
        // quests already created and sorts each merged list.
        AddBuildingMaxLevelDic(GlobalVar.MainBuildingID, lv_Castle, "BldCastle", "BLD_CAST_MESSAGE_1");
        AddBuildingMaxLevelDic(GlobalVar.TrainingBuildingID, lv_Barrack, "BldTrainingGround", "BLD_TRAG_MESSAGE_1");
        AddBuildingMaxLevelDic(GlobalVar.StoreBuildingID, lv_Store, "BldShop", "BLD_SHOP_MESSAGE_1");
        AddBuildingMaxLevelDic(GlobalVar.TavernBuildingID, lv_Tavern, "BldTavern", "BLD_TAVE_MESSAGE_1");
        AddBuildingMaxLevelDic(GlobalVar.PrivateHouseBID_Start, lv_PrivateHouse, "BldPrivateHouse", "BLD_HOUS_MESSAGE_1");
    }


    /// <summary>
    /// Distinct commander IDs that any GAResolution recipe uses as a material. The sixth material
    /// is included only when GA_RESOL_MET4_T is 1.
    /// </summary>
    private List<long> _ListMaterial_GaResoution = new List<long>();

    /// <summary>
    /// main item material으로 사용되는 장수 데이터 저장소.
    /// 1) key, 2)GAResolution Value Index
    /// </summary>
    private Dictionary<long, CSGaResolution> _dicGaResolution = new Dictionary<long, CSGaResolution>();

    /// <summary>
    /// _00 holds every recipe as (target, recipe key) in sorted order. _01 holds the recipes that
    /// pass the nation filter, or all of them in FREEDOM and SPEED modes.
    /// </summary>
    private Dictionary<KeyOption, List<CSComanderOID>> _dicGaResolution_key = new Dictionary<KeyOption, List<CSComanderOID>>();

    private void Add_GaResoutionMaterialList(long materialCmdID)
    {
        if (!_ListMaterial_GaResoution.Contains(materialCmdID))
        {
            _ListMaterial_GaResoution.Add(materialCmdID);
        }
    }

    public bool IsContains_GaResoutionMaterial(long originCmdID)
    {
        return _ListMaterial_GaResoution.Contains(originCmdID);
    }

    /// <summary>
    /// Nations of 0 or less, or above Limit, are treated as ALL before comparing. The commander
    /// passes when its nation equals the shared-country constant or the player's country.
    /// </summary>
    private bool IsCmdNation_GaResolution(long fin_pc_country, long cmd_nation)
    {
        cmd_nation = (cmd_nation <= 0 || cmd_nation > (long)CONST_ARRAY.Country_Def.Limit) ? (long)CONST_ARRAY.Country_Def.ALL : cmd_nation;

        return GlobalVar.CONST_COUNTRY_Share == cmd_nation || cmd_nation == fin_pc_country;
    }

    private void Init_DicGaResolution()
    {
        _ListMaterial_GaResoution.Clear();

        _dicGaResolution.Clear();

        _dicGaResolution_key.Clear();
        _dicGaResolution_key.Add(KeyOption._00, new List<CSComanderOID>());
        _dicGaResolution_key.Add(KeyOption._01, new List<CSComanderOID>());



        // The nation filter uses the player's country at the time this runs, so _01 reflects
        // player state at load time.
        long Fin_PC_Country = CSPlayer.Instance.GetMyCountryID();

        CSVStream csvGAResol = Instance.GetCSVTable("GAResolution");

        CSVStream csvCMD = Instance.GetCSVTable("Commander");


        ServerMode server_mode = GlobalConfig.Instance.ServerMode;
        // In FREEDOM and SPEED modes bool_Add1 stays true, so every recipe goes into _01.
        bool isSpeedPotionVer = (server_mode == ServerMode.FREEDOM || server_mode == ServerMode.SPEED);

        string colnamae_MET1 = "GA_RESOL_MET1";
        string colnamae_MET2 = "GA_RESOL_MET2";
        string colnamae_MET3 = "GA_RESOL_MET3";
        string colnamae_MET4 = "GA_RESOL_MET4";
        string colnamae_MET5 = "GA_RESOL_MET5";
        string colnamae_MET4_T = "GA_RESOL_MET4_T";
        string colnamae_MET6 = "GA_RESOL_MET6";

        //main item 테이블 뽑아서
        List<string> keyList = csvGAResol.GetKeyList();

        //원소재 장수 id리스트로 소트하기
        StructSort sortTable = new StructSort();
        // Each recipe is queued with its target commander (from GA_RESOL_NAME), that commander's
        // CMD_GRADE and the recipe key. The loop below can then visit recipes in sorted order and
        // still find each row.
        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            long keyValue = CSVStream.GetInt(keyList[i]);
            //key를 recipe num으로 검색하기.
            string commanderStr = csvGAResol.GetStringData(keyList[i], "GA_RESOL_NAME");
            long targetValue = CSVStream.GetInt(commanderStr);

            long grade = csvCMD.GetIntData(commanderStr, "CMD_GRADE");

            sortTable.AddData(targetValue, grade, targetValue, 0, keyValue);
        }
        sortTable.Sort(false, true, false);

        // CSGaResolution 리스트에 데이터 넣어주기
        for (int i = 0, max = sortTable.GetSize(); i < max; i++)
        {

            LongSortingData sortData;
            sortTable.GetData(i, out sortData);

            bool bool_Add1 = true;


            long targetOID = sortData.KeyValue;
            string strTargetOID = targetOID.ToString();
            // Key4 carries the recipe row key passed as the last AddData value. The target ID is
            // used only for the nation check and for the stored pair.
            string strKey = sortData.Key4.ToString();


            long reqType_Met1 = csvGAResol.GetIntData(strKey, colnamae_MET1);
            long reqType_Met2 = csvGAResol.GetIntData(strKey, colnamae_MET2);
            long reqType_Met3 = csvGAResol.GetIntData(strKey, colnamae_MET3);
            long reqType_Met4 = csvGAResol.GetIntData(strKey, colnamae_MET4);
            long reqType_Met5 = csvGAResol.GetIntData(strKey, colnamae_MET5);

            long reqType_Met4_Type = csvGAResol.GetIntData(strKey, colnamae_MET4_T);
            long reqType_Met6 = csvGAResol.GetIntData(strKey, colnamae_MET6);


            // Materials 1 to 3 are always recorded; material 6 only when MET4_T is 1, the same
            // rule IsGaResolution_Mat applies.
            Add_GaResoutionMaterialList(reqType_Met1);
            Add_GaResoutionMaterialList(reqType_Met2);
            Add_GaResoutionMaterialList(reqType_Met3);

            if (reqType_Met4_Type == 1)
            {
                Add_GaResoutionMaterialList(reqType_Met6);
            }


            CSGaResolution btlAbility;
            btlAbility = new CSGaResolution();

            btlAbility.TargetID = targetOID;

            btlAbility.MetID_01 = reqType_Met1;
            btlAbility.MetID_02 = reqType_Met2;
            btlAbility.MetID_03 = reqType_Met3;
            btlAbility.MetID_04 = reqType_Met4;
            btlAbility.MetID_05 = reqType_Met5;

            btlAbility.MType_04 = reqType_Met4_Type;
            btlAbility.MetID_06 = reqType_Met6;

            // Keyed by recipe row, not by target, so one commander can have several recipes.
            _dicGaResolution.Add(sortData.Key4, btlAbility);

            _dicGaResolution_key[KeyOption._00].Add(new CSComanderOID(targetOID, sortData.Key4));



            // In modes other than FREEDOM and SPEED, a recipe joins _01 only if the target and
            // materials 1 to 3 all pass, so one material from another nation excludes it.
            // Materials 4 to 6 are not checked.
            if (isSpeedPotionVer == false)
            {
                bool_Add1 = IsCmdNation_GaResolution(Fin_PC_Country, csvCMD.GetIntData(strTargetOID, "CMD_NATION"));
                bool_Add1 &= IsCmdNation_GaResolution(Fin_PC_Country, csvCMD.GetIntData(reqType_Met1.ToString(), "CMD_NATION"));
                bool_Add1 &= IsCmdNation_GaResolution(Fin_PC_Country, csvCMD.GetIntData(reqType_Met2.ToString(), "CMD_NATION"));
                bool_Add1 &= IsCmdNation_GaResolution(Fin_PC_Country, csvCMD.GetIntData(reqType_Met3.ToString(), "CMD_NATION"));
            }

            if (bool_Add1)
            {
                _dicGaResolution_key[KeyOption._01].Add(new CSComanderOID(targetOID, sortData.Key4));
            }


        }
        sortTable.Reset();
        sortTable = null;

        keyList = null;
        csvGAResol = null;
        csvCMD = null;
    }

    /// <summary>
    /// Returns the stored list itself. An option other than _00 or _01 makes the dictionary indexer
    /// throw.
    /// </summary>
    public List<CSComanderOID> GetKeyList_GaResolution(KeyOption option)
    {
        return _dicGaResolution_key[option];
    }

    /// <summary>
    /// Scans every recipe in _00 and returns each distinct target for which originCmdID is material
    /// 1, 2 or 3, or material 6 when MType_04 is 1. Results follow the sorted order of _00.
    /// </summary>
    public List<long> GetContainsValueList_GaResolution(long originCmdID)
    {
        //CMDOID로 리스트를 찾아보자
        List<long> retList_MatID = new List<long>();
        for (int i = 0, max = _dicGaResolution_key[KeyOption._00].Count; i < max; i++)
        {
            CSComanderOID tmpData = _dicGaResolution_key[KeyOption._00][i];
            CSGaResolution btlAbility = _dicGaResolution[tmpData.Value];

            bool is_Compare = (btlAbility.MetID_01 == originCmdID 
                || btlAbility.MetID_02 == originCmdID 
                || btlAbility.MetID_03 == originCmdID);

            if (btlAbility.MType_04 == 1)
            {
                is_Compare = is_Compare || (btlAbility.MetID_06 == originCmdID);
            }
            if (is_Compare
                && retList_MatID.Contains(tmpData.Key) == false)
            {
                retList_MatID.Add(tmpData.Key);
            }
        }

        return retList_MatID;

    }

    /// <summary>
    /// Returns null when no recipe has that key, through TryGetValue.
    /// </summary>
    public CSGaResolution GetGaResolution(long gaID)
    {
        CSGaResolution result;

        _dicGaResolution.TryGetValue(gaID, out result);

        return result;
    }

    /// <summary>
    /// originCmdid 삭제되는 장수 값을 분해 key로 전달한다.
    /// </summary>
    /// <param name="gaID"></param>
    /// <param name="targetCmdID"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool GetGaResolution_Mat(long gaID, long targetCmdID, GaResolutionValueType type, out long matID)
    {
        //0번 리턴값- 타겟이 나올수 있나?
        bool flag = false;
        matID = 0;

        // Returns true only when slot MATID_04 is requested and MType_04 is not 1; matID is then
        // MetID_04. With MType_04 equal to 1 the same request gives MetID_06 and false. Any other
        // slot gives its own value and false. An unknown gaID gives matID 0 and false.
        if (_dicGaResolution.ContainsKey(gaID))
        {
            CSGaResolution btlAbility = _dicGaResolution[gaID];

            //특성상 04 인덱스만 타겟이 나올수 있다.
            if (type == GaResolutionValueType.MATID_04)
            {
                //Grade
                if (btlAbility.MType_04 == 1)
                {
                    matID = btlAbility.GetValue(GaResolutionValueType.MATID_06);
                }
                //Cmd
                else
                {
                    matID = btlAbility.GetValue(type);
                    flag = true;
                }
            }
            else
            {
                matID = btlAbility.GetValue(type);
            }
        }

        return flag;
    }
    /// <summary>
    /// Materials 1 to 3 are compared with the commander first. When MType_04 is 1, material 6 is
    /// compared with the commander. Otherwise isGrade becomes true and MetID_04 is compared with
    /// cmdGrade. isGrade stays true even when that test fails: MType_04 0, MetID_04 5 and grade 4
    /// give false with isGrade true.
    /// </summary>
    public bool IsGaResolution_Mat(CSGaResolution resolution, long orginCmdID, long cmdGrade, out bool isGrade)
    {
        //Grade
        isGrade = false;

        if (resolution.MetID_01 == orginCmdID) { return true; }
        if (resolution.MetID_02 == orginCmdID) { return true; }
        if (resolution.MetID_03 == orginCmdID) { return true; }

        if (resolution.MType_04 == 1)
        {
            if (resolution.MetID_06 == orginCmdID) { return true; }
        }
        else
        {
            isGrade = true;  //등급이 소모아이템이면 체크박스 없이, grade 특화 메세지를 따로준다.

            if (resolution.MetID_04 == cmdGrade) { return true; }
        }
        return false;
    }



    /// <summary>
    /// 파싱 변수 별칭 찾아두기
    /// </summary>
    private void MakeEnumListByInt()
    {
        // Rebuilt on each load. A duplicate ENUM_CID makes Dictionary.Add throw; the catch logs
        // it, and the first key keeps the CID.
        _EnumListByInt.Clear();

        CSVStream csvData = Instance.GetCSVTable("EnumList");
        List<string> keyList = csvData.GetKeyList();

        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];

            long keyInt = csvData.GetIntData(key, "ENUM_CID");

            try
            {
                _EnumListByInt.Add(keyInt, key);
                // For a key containing "_OLD", the last four characters are removed to get the
                // base key. The base key's CID plus InventoryBase._OLD_VAR_DIFF should equal this
                // key's CID; a mismatch is only logged in debug builds.
                if (key.Contains("_OLD"))
                {
                    string keyNotOLD = key.Substring(0, key.Length - "_OLD".Length);
                    long keyIntNotOLD = csvData.GetIntData(keyNotOLD, "ENUM_CID");

                    if (keyIntNotOLD + InventoryBase._OLD_VAR_DIFF != keyInt)
                    {
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("CriticalError _OLD 변수와 10000"
                                 + " 차이가 안남. "
                                 + key + " " + keyIntNotOLD + " !=" + keyInt);
                        }
                    }
                }

            }
            catch
            {
                string existKey = _EnumListByInt.ContainsKey(keyInt) ? _EnumListByInt[keyInt] : "unknown";
                Debug.LogWarning("Enum duplicate skipped: " + key + " CID:" + keyInt + " duplicateWith:" + existKey);
            }
        }

        keyList = null;
        csvData = null;
        return;

    }

    /// <summary>
    /// ViewMessage.ini에  주고받는 메시지 시스템 ID를 세트로 저장하기 위한 코드.
    /// </summary>
    private void MakeMsgSystemByInt()
    {
        // There is no catch here, unlike MakeEnumListByInt. A repeated MSGS_NUM makes
        // Dictionary.Add throw and stops Init at this step.
        _msgSystemByInt.Clear();

        CSVStream csvData = Instance.GetCSVTable("MsgSystem");
        List<string> keyList = csvData.GetKeyList();
        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];

            _msgSystemByInt.Add(csvData.GetIntData(key, "MSGS_NUM"), key);
        }

        keyList = null;
        csvData = null;
    }

    /// <summary>
    /// Names of the tables to load, in order. Init or ResetCSVData fills it just before loading,
    /// and LoadFromAsset walks it.
    /// </summary>
    private List<string> tableName = new List<string>();

    /// <summary>
    /// Loads each listed table from Assets/Resources/CSVData/&lt;name&gt;.CSV through
    /// CSVStream.Load. A table that fails to load is logged in debug builds and left out of
    /// _dicCSVDataTable.
    /// </summary>
    private void LoadFromLocalDisk()
    {
        for (int i = 0; i < tableName.Count; i++)
        {
            CSVStream stream = new CSVStream();
            string filePath = "Assets/Resources/CSVData/" + tableName[i] + ".CSV";

            stream.Init(filePath);

            if (stream.Load())
            {
                if (CSUtils.IsDebug())
                    Debug.Log("CSVTable Loaded: " + tableName[i]);

                //add to csv data table
                _dicCSVDataTable.Add(tableName[i], stream);
            }
            else
            {
                if (CSUtils.IsDebug())
                    Debug.Log("CriticalError fileOpen Error CSVStream : " + tableName[i]);
            }
        }
    }

    /// <summary>
    /// Text File로 CSV Data Load
    /// </summary>
    /// <param name="isChangData">로드 도중 동일한 변수명으로 된 TextAsset이 존재한다면 세팅값으로 변경할 것인가?</param>
    public void LoadFromAsset(bool isChangData)
    {
        // The UTF-8 preamble (byte order mark) decoded to text, used below to strip it from the
        // start of each table.
        string fullByteString = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
        _dicCSVDataTable.Clear();

        Resources.UnloadUnusedAssets();

        // If the CSVObject prefab is missing, the method returns here with no tables loaded, and
        // StringManager is not initialised again.
        GameObject bundle = Resources.Load("TxtData_Normal/CSVObject") as GameObject;
        if (bundle == null)
            return;

        // Without the adaptor component no table can be read. The failure is added to
        // GlobalConfig's debug string, and the table dictionary stays empty.
        CSVDataAdaptor csvObject = bundle.GetComponent(typeof(CSVDataAdaptor)) as CSVDataAdaptor;
        if(csvObject == null)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("CriticalError CSVDataAdaptor이 없음. ");
            }
            GlobalConfig.Instance.AddDebugString("CriticalError CSVDataAdaptor이 없음\n");
            return;
        }

        if (isChangData)
        {
            ServerMode mode = GlobalConfig.Instance.ServerMode;
            switch (mode)
            {
                case ServerMode.COMBAT_JP:
                    mode = ServerMode.COMBAT;
                    break;
                case ServerMode.SPEED:
                    break;
            }
            foreach (TextAsset textAsset in DicTextDataList[mode])
            {
                csvObject.ChangeTextAsset(textAsset.name, textAsset);
            }
        }

        if (CSUtils.IsDebug())
            Debug.Log("CSVData Size:" + tableName.Count);
        for (int i = 0; i < tableName.Count; i++)
        {
            CSVStream stream = new CSVStream();

            string fileName = tableName[i];
            stream.Init(fileName);

            TextAsset objTxtView = (TextAsset)csvObject.GetTextAsset(fileName);
            // A table with no asset is skipped and never registered, so GetCSVTable returns null
            // for it.
            if (objTxtView == null)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("CriticalError TextAsset이 없음. " + fileName);
                }

                GlobalConfig.Instance.AddDebugString("CriticalError TextAsset이 없음. \n");

                continue;
            }
            string data = Encoding.UTF8.GetString(objTxtView.bytes);
            // When the preamble text occurs anywhere in the data, that many characters are removed
            // from the start.
            if (data.Contains(fullByteString))
                data = data.Remove(0, fullByteString.Length);
            // Rows are split on '\n' and cells on '\t'. Blank lines are ignored, and the first
            // non-blank line is the header.
            string[] lines = data.Split('\n');
            int lineCnt = 0;
            bool isSkipRow = true;  //row수
            stream.ColumnCount = 0;
            stream.RowCount = 0;

            for (int k = 0; k < lines.Length; k++)
            {
                string line = lines[k];
                if (string.IsNullOrEmpty(line))
                    continue;

                lineCnt++;

                List<string> rowList = new List<string>();
                string[] row = line.Split('\t');

                int curColumnIndex = 0;
                for (int m = 0; m < row.Length; m++)
                {
                    string rowValue = row[m];

                    // Empty cells are skipped without advancing curColumnIndex. A row "a\t\tb"
                    // yields two values, and every later value shifts left by one position.
                    if (rowValue.Equals(string.Empty))
                        continue;
                    string value = rowValue;
                    // A cell that contains '\r' loses its last character. This removes the
                    // carriage return that CRLF line endings leave on the last cell after the '\n'
                    // split.
                    if (rowValue.Contains("\r"))
                        value = rowValue.Substring(0, rowValue.Length - 1);//not to include '\r'

                    //0번이면 Column명들...
                    if (isSkipRow)
                    {
                        // Header names are registered with their column position. AddColumnVar
                        // rejects a repeated name, which is only reported.
                        if (stream.AddColumnVar(value, curColumnIndex) == false)
                        {
                            if (CSUtils.IsDebug())
                            {
                                Debug.Log("이미 있는 키값을 넣으려고 했음. CSVStream에다가. " + value + "파일 이름 :  " + fileName);
                            }
                            GlobalConfig.Instance.AddDebugString("이미 있는 키값을 넣으려고 했음. CSVStream에다가. " + value + "파일 이름 :  " + fileName);
                        }
                    }
                    //실제 값의 row영역     [0]이면 key 값들임.
                    else
                    {
                        rowList.Add(value);
                    }
                    curColumnIndex++;

                }

                //스킵할 Row이면( 맨처음 Row이면 )
                if (isSkipRow)
                {
                    isSkipRow = false;
                }
                else
                {
                    //rowList 값이 잘못 될수 있는 경우 파일 오류체크.
                    try
                    {
                        // The row is keyed by its raw first cell, row[0], and rowList repeats that
                        // key as its first value. If the first cell is empty, row[0] is empty
                        // while rowList starts with the next value. Any exception from the insert
                        // is caught, so a row the stream rejects is left out and loading
                        // continues.
                        stream.Add_DicStreamTable(row[0], rowList);
                    }
                    catch
                    {
                    }

                    //배열 수정해줌
                    stream.ColumnCount = rowList.Count;
                }
            }

            // RowCount counts the rows actually stored, so rows left out above are not included.
            stream.RowCount = stream.Get_DicStreamTableCount();

            // Add throws if the same name appears twice in tableName.
            _dicCSVDataTable.Add(fileName, stream);
        }

        bundle = null;

        // StringManager is initialised only after every listed table has been processed.
        StringManager.Instance.Init();
    }

    /// <summary>
    /// Returns null for a null, empty or unloaded table name.
    /// </summary>
    public CSVStream GetCSVTable(string tableName)
    {
        if (string.IsNullOrEmpty(tableName))
            return null;

        if (_dicCSVDataTable.ContainsKey(tableName))
        {
            return (CSVStream)_dicCSVDataTable[tableName];
        }

        return null;
    }

    public string GetCSVData(string tableName, string FieldName, long Key)
    {
        return GetCSVData(tableName, FieldName, Key.ToString());
    }

    /// <summary>
    /// Reads a string field using the key exactly as given, without the origin-ID remapping that
    /// GetCSVData applies to Commander. Returns null when the table is not loaded.
    /// </summary>
    public string GetCMDCSVDataByOriginKey(string tableName, string FieldName, string Key)
    {
        CSVStream csvData = GetCSVTable(tableName);
        if (csvData != null)
        {
            return csvData.GetStringData(Key, FieldName);
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log(string.Concat("GetCSVData Failed ", tableName, " fieldname : ", FieldName, " key : ", Key));
            }
        }

        return null;
    }


    /// <summary>
    /// Table은 장수지만 key가 장수 oid일 경우, fieldName은 origin key 값으로 변경해서 쓰는 메소드
    /// </summary>
    /// <param name="Key"></param>
    /// <returns></returns>
    public string GetCSVData(string tableName, string FieldName, string Key)
    {
        // Some table names are special. "User" and "GuildName" are answered by the player and
        // guild managers, with FieldName passed through and the key parsed as a number.
        // "Commander" turns the key into the commander's origin ID before the lookup. "Commander2"
        // reads the Commander table with the key unchanged.
        if (tableName == null)
        {
            return null;
        }

        if (tableName == "User")
        {
            return CSUsersInfo.Instance.GetPlayerName(FieldName, CSVStream.GetInt(Key));
        }
        else if (tableName == "GuildName")
        {
            return LanvoTra.PlayerData.GuildManager.Instance.GetGuildName(FieldName, CSVStream.GetInt(Key));
        }
        else if (tableName.Equals("Commander"))
        {
            long originid = 0;

            // GetInt leaves originid at 0 when the key is not a plain decimal, such as "012" or
            // "abc", and that 0 is what reaches GetOriginCMDID.
            GetInt(Key, out originid);

            Key = CSPlayer.Instance.GetOriginCMDID(originid).ToString();
        }
        else if (tableName.Equals("Commander2"))
        {
            tableName = "Commander";
        }

        CSVStream csvData = GetCSVTable(tableName);
        if (csvData != null)
        {
            return csvData.GetStringData(Key, FieldName);
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log(string.Concat("GetCSVData Failed ", tableName, " fieldname : ", FieldName, " key : ", Key));
            }
        }

        return null;
    }

    /// <summary>
    /// Table은 장수지만 key가 장수 oid일 경우, fieldName은 origin key 값으로 변경해서 쓰는 메소드
    /// </summary>
    /// <param name="Key"></param>
    /// <returns></returns>
    public long GetCSVIntData(string tableName, string FieldName, long Key)
    {
        return GetCSVIntData(tableName, FieldName, Key.ToString());
    }

    /// <summary>
    /// Table은 장수지만 key가 장수 oid일 경우, fieldName은 origin key 값으로 변경해서 쓰는 메소드
    /// </summary>
    /// <param name="Key"></param>
    /// <returns></returns>
    public long GetCSVIntData(string tableName, string FieldName, string Key)
    {
        // Handles Commander and Commander2 the same way as GetCSVData, but has no User or
        // GuildName cases.
        if (tableName.Equals("Commander"))
        {
            long originid = 0;

            GetInt(Key, out originid);

            Key = CSPlayer.Instance.GetOriginCMDID(originid).ToString();
        }
        else if (tableName.Equals("Commander2"))
        {
            tableName = "Commander";
        }

        CSVStream csvData = GetCSVTable(tableName);
        if (csvData != null)
        {
            return csvData.GetIntData(Key, FieldName);
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log(tableName + "  cannot find");
            }
        }

        // Sentinel for a missing table. IsLock_Commander, for example, reads it as a nonzero mix
        // step and reports the commander as locked.
        return -123123123;
    }

    public string GetTooltipPrefabName(string controlName)
    {
        // Looks up the control's tooltip prefab name in ToolTipUI and turns it into a GUI path.
        string prefabName = GetCSVTable("ToolTipUI").GetStringData(controlName, "TST_TOOLTIP");
        return UIPathInfo.Instance.GetGUIPath(prefabName);
    }

    /// <summary>
    /// Strict parse: a string longer than one character that starts with "0" fails. So "0" gives
    /// true and 0, "07" gives false and 0, and text that Convert.ToInt64 rejects gives false and 0.
    /// </summary>
    private bool GetInt(string str, out long xxint)
    {
        xxint = 0;

        if (str.Length > 1)
        {
            if (str.StartsWith("0"))
            {
                return false;
            }
        }
        try
        {
            xxint = System.Convert.ToInt64(str);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public long GetEnum(string str)
    {
        CSVStream csvData = GetCSVTable("EnumList");
        if (csvData == null)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("Cannot open EnumList file");
            }
        }

        // A result of 0 or -1 is reported in debug builds as a name not found in EnumList, but it
        // is still returned.
        long num = csvData.GetIntData(str, "ENUM_CID");

        if (num == 0 || num == -1)
        {
            if (CSUtils.IsDebug())
            {
                Debug.LogError("CriticalError That is not in EnumList " + str);
            }
        }

        return num;
    }

    /// <summary>
    /// Linear scan of EnumList that returns the first row key, in key order, whose ENUM_CID equals
    /// varNum, or "Non" if none does. GetEnumStr answers the same question from the prebuilt index.
    /// </summary>
    public string GetStrConvetEnum(long varNum)
    {
        CSVStream csvData = GetCSVTable("EnumList");

        List<string> keyList = csvData.GetKeyList();
        string resVar = "Non";
        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];

            long keyInt = csvData.GetIntData(key, "ENUM_CID");

            if (keyInt == varNum)
            {
                resVar = key;
                break;
            }
        }
        keyList = null;
        csvData = null;

        return resVar;
    }

    public string GetKoreanName(string tableName, string FieldName, long key)
    {
        // Reads an integer field holding a string ID and returns the Korean string for that ID's
        // decimal text. If the table is missing, "-123123123" is passed on to StringManager.
        long result = Instance.GetCSVIntData(tableName, FieldName, key);
        return StringManager.Instance.GetString_KR(result.ToString());
    }

    public string GetKoreanName(string tableName, string FieldName, string key)
    {
        long result = Instance.GetCSVIntData(tableName, FieldName, key);
        return StringManager.Instance.GetString_KR(result.ToString());
    }

    /// <summary>
    /// Returns the numeric keys of all rows whose column text equals a_strData once spaces are
    /// removed from the cell. Spaces in a_strData are kept, so "a b" never matches. A non-numeric
    /// key is added as 0.
    /// </summary>
    public List<long> GetColumnSameList(string a_TableName, string a_ColumnName, string a_strData)
    {

        CSVStream csvTable = GetCSVTable(a_TableName);

        List<long> a_returnList = new List<long>();

        if (csvTable != null)
        {
            long keyInt = 0;

            List<string> keyList = csvTable.GetKeyList();

            for (int i = 0, max = keyList.Count; i < max; i++)
            {
                string keyStr = keyList[i];

                string keyInfo = csvTable.GetStringData(keyStr, a_ColumnName);

                keyInfo = keyInfo.Replace(" ", string.Empty);

                if (keyInfo == a_strData)
                {
                    long.TryParse(keyStr, out keyInt);

                    a_returnList.Add(keyInt);
                }
            }
        }
        return a_returnList;
    }

    /// <summary>
    /// Returns the first row, in key order, with a positive numeric key whose integer column equals
    /// a_Value; returns 0 when none does.
    /// </summary>
    public long GetColumnSameKey(string a_TableName, string a_ColumnName, long a_Value)
    {
        long a_returnValue = 0;

        CSVStream csvTable = GetCSVTable(a_TableName);
        if (csvTable != null)
        {
            long keyInt = 0;

            String keyStr = string.Empty;

            List<string> keyList = csvTable.GetKeyList();

            for (int i = 0, max = keyList.Count; i < max; i++)
            {
                keyStr = keyList[i];

                long.TryParse(keyStr, out keyInt);

                if (keyInt > 0)
                {
                    long keyInfo = csvTable.GetIntData(keyStr, a_ColumnName);

                    if (keyInfo == a_Value)
                    {
                        a_returnValue = keyInt;

                        break;
                    }

                }
            }

            keyList = null;
        }
        csvTable = null;

        return a_returnValue;
    }



    public string GetStringData(string a_TableName, string a_sFieldName, long a_lKey)
    {

        string strKey = a_lKey.ToString();

        // The Commander remapping runs before the argument checks, so a key of 0 or less returns
        // null either way.
        if (a_TableName.Equals("Commander"))
        {
            long originid = 0;

            GetInt(strKey, out originid);

            strKey = CSPlayer.Instance.GetOriginCMDID(originid).ToString();
        }
        else if (a_TableName.Equals("Commander2"))
        {
            a_TableName = "Commander";
        }


        if (a_TableName.Equals(string.Empty) || a_sFieldName.Equals(string.Empty) || a_lKey <= 0)
        {
            return null;
        }

        CSVStream csvData = GetCSVTable(a_TableName);


        if (csvData != null)
        {

            return csvData.GetStringData(strKey, a_sFieldName);
        }

        return null;
    }

    /*--------------------EnumLIst ------------------------------*/

    private Dictionary<BTLBuff.AE_Field, long> _dicEnumAEBuffField = new Dictionary<BTLBuff.AE_Field, long>();


    /// <summary>
    /// Fixed mapping from AE_Field values to numeric IDs, cleared first so a reload can rebuild it.
    /// Any field not listed here gets GlobalVar.NonSelectedValue from GetEnumAEFiled.
    /// </summary>
    private void Init_DicEnumAEBuffField()
    {
        _dicEnumAEBuffField.Clear();

        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PATK, 1007);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_PATK, 1008);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CRI, 1009);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PDEF, 1010);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_PDEF, 1011);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CATK, 1012);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PDOD, 1013);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TDOD, 1014);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TATK, 1015);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_TATK, 1016);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TDEF, 1017);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PER_TDEF, 1018);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_SPD, 1019);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CURE, 1020);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_GRD, 1021);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PDMG_COR, 1022);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TDMG_COR, 1023);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_HIT, 1024);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TBTL_ASPE, 1025);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_REF_ASPE, 1026);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TBTL_LEN, 1027);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_DROP_ITEM_PRO, 1028);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_DROP_EXP_PRO, 1029);

        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_PPASS, 1035);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_TPASS, 1036);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CCRI, 1037);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CCATK, 1038);

        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_ACT, 1039);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_MAX_FORCE, 1042);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CPPASS, 1043);
        _dicEnumAEBuffField.Add(BTLBuff.AE_Field.CAE_CTPASS, 1044);




    }

    /// <summary>
    /// EctEnum에 있는 ENUM 문자열을 Int값으로 리턴함.
    /// </summary>
    /// <param name="field"></param>
    /// <returns></returns>
    public long GetEnumAEFiled(BTLBuff.AE_Field field)
    {
        if (_dicEnumAEBuffField.ContainsKey(field))
        {
            return _dicEnumAEBuffField[field];
        }
        return  GlobalVar.NonSelectedValue;
    }



    /// <summary>
    /// EnumList.CSV와 연관된 배열을 초기화시켜줌.
    /// </summary>
    private long[] _enum_Compe_TaIDArray = new long[5];
    private long[] _enum_Compe_STTaIDArray = new long[5];
    private long[] _enum_PC_Mix_FCountArray = new long[5];
    private long[] _enum_Fin_Pos_CmdArray = new long[15];

    /// <summary>
    /// Fills four fixed arrays with constant values: the first three have five slots, the last has
    /// fifteen. None of the values is read from EnumList.
    /// </summary>
    private void Init_EnumArray()
    {
        _enum_Compe_TaIDArray[0] = 21094;                                      // !< ENCST_COMPE_TAID_00
        _enum_Compe_TaIDArray[1] = 21095;                                      // !< ENCST_COMPE_TAID_01
        _enum_Compe_TaIDArray[2] = 21096;                                      // !< ENCST_COMPE_TAID_02
        _enum_Compe_TaIDArray[3] = 21097;                                      // !< ENCST_COMPE_TAID_03
        _enum_Compe_TaIDArray[4] = 21098;                                      // !< ENCST_COMPE_TAID_04
        _enum_Compe_STTaIDArray[0] = 21156;                                      // !< ENCST_COMPE_STTAID_00
        _enum_Compe_STTaIDArray[1] = 21157;                                      // !< ENCST_COMPE_STTAID_01
        _enum_Compe_STTaIDArray[2] = 21158;                                      // !< ENCST_COMPE_STTAID_02
        _enum_Compe_STTaIDArray[3] = 21159;                                      // !< ENCST_COMPE_STTAID_03
        _enum_Compe_STTaIDArray[4] = 21160;                                      // !< ENCST_COMPE_STTAID_04

        _enum_PC_Mix_FCountArray[0] = 21080;                                      // !< ENCST_PC_MIX_FCOUNT_00
        _enum_PC_Mix_FCountArray[1] = 21081;                                      // !< ENCST_PC_MIX_FCOUNT_01
        _enum_PC_Mix_FCountArray[2] = 21082;                                      // !< ENCST_PC_MIX_FCOUNT_02
        _enum_PC_Mix_FCountArray[3] = 21083;                                      // !< ENCST_PC_MIX_FCOUNT_03
        _enum_PC_Mix_FCountArray[4] = 21084;                                      // !< ENCST_PC_MIX_FCOUNT_04

        _enum_Fin_Pos_CmdArray[0] = 22404;                                      // !< ENCST_FIN_POS_CMD_1
        _enum_Fin_Pos_CmdArray[1] = 22405;                                      // !< ENCST_FIN_POS_CMD_2
        _enum_Fin_Pos_CmdArray[2] = 22406;                                      // !< ENCST_FIN_POS_CMD_3
        _enum_Fin_Pos_CmdArray[3] = 22407;                                      // !< ENCST_FIN_POS_CMD_4
        _enum_Fin_Pos_CmdArray[4] = 22408;                                      // !< ENCST_FIN_POS_CMD_5
        _enum_Fin_Pos_CmdArray[5] = 22409;                                      // !< ENCST_FIN_POS_CMD_6
        _enum_Fin_Pos_CmdArray[6] = 22410;                                      // !< ENCST_FIN_POS_CMD_7
        _enum_Fin_Pos_CmdArray[7] = 22411;                                      // !< ENCST_FIN_POS_CMD_8
        _enum_Fin_Pos_CmdArray[8] = 22412;                                      // !< ENCST_FIN_POS_CMD_9
        _enum_Fin_Pos_CmdArray[9] = 22413;                                      // !< ENCST_FIN_POS_CMD_10
        _enum_Fin_Pos_CmdArray[10] = 22414;                                      // !< ENCST_FIN_POS_CMD_11
        _enum_Fin_Pos_CmdArray[11] = 22415;                                      // !< ENCST_FIN_POS_CMD_12
        _enum_Fin_Pos_CmdArray[12] = 22416;                                      // !< ENCST_FIN_POS_CMD_13
        _enum_Fin_Pos_CmdArray[13] = 22417;                                      // !< ENCST_FIN_POS_CMD_14
        _enum_Fin_Pos_CmdArray[14] = 22418;                                      // !< ENCST_FIN_POS_CMD_15
    }


    /// <summary>
    /// Index 0 to 4 returns its slot; any other index returns GlobalVar.ErrorValue.
    /// </summary>
    public long GetEnum_Compe_TaID(int index)
    {
        if (index >= 0 && index < _enum_Compe_TaIDArray.Length)
            return _enum_Compe_TaIDArray[index];
        return GlobalVar.ErrorValue;
    }

    /// <summary>
    /// The slot is grade minus 4. Grade 4 gives slot 0 (21080), grade 8 gives slot 4 (21084), and
    /// grade 3 or 9 gives GlobalVar.ErrorValue.
    /// </summary>
    public long GetEnum_PC_Mix_FCount(long grade)
    {
        int useIndex = (int)grade - 4;
        if (useIndex >= 0 && useIndex < _enum_PC_Mix_FCountArray.Length)
            return _enum_PC_Mix_FCountArray[useIndex];
        return GlobalVar.ErrorValue;
    }
    public long GetEnum_Compe_STTaID(int index)
    {
        if (index >= 0 && index < _enum_Compe_STTaIDArray.Length)
            return _enum_Compe_STTaIDArray[index];
        return GlobalVar.ErrorValue;
    }

    /// <summary>
    /// Valid indexes are 0 to 14.
    /// </summary>
    public long GetEnum_Fin_Pos_Cmd(int index)
    {
        if (index >= 0 && index < _enum_Fin_Pos_CmdArray.Length)
            return _enum_Fin_Pos_CmdArray[index];
        return GlobalVar.ErrorValue;
    }








    //CSV 파일 중 계산에 자주 쓰이는 것들을 미리 CSVData파서에 변수로 넘겨서 
    //빈번히 CSV파일을 Open 하는 것을 줄인다.
    public int NationMap_Max
    {
        get { return _nationMap_Max; }
    }

    /// <summary>
    /// Folds NAT_MAP_NUM over every Nation row with Math.Max; rows with 3, 7 and 5 give 7.
    /// </summary>
    private void Init_EctVarialbles()
    {
        CSVStream csvData = Instance.GetCSVTable("Nation");
        List<string> keyList = csvData.GetKeyList();
        for (int i = 0, max = keyList.Count; i < max; i++)
        {
            string key = keyList[i];

            _nationMap_Max = Math.Max(_nationMap_Max, (int)csvData.GetIntData(key, "NAT_MAP_NUM"));
        }

        keyList = null;
        csvData = null;
        if (CSUtils.IsDebug())
        {
            Debug.Log("NationMaxNum:" + _nationMap_Max);
        }
    }

    /// <summary>
    /// 장수 체크
    ///  OID는 FIN, RPG를 구분해서 들어올 수 있으므로 FIN으로 변환해서 체크해줌.
    /// </summary>
    /// <param name="fin_origin_id"></param>
    /// <returns></returns>
    public bool Check_ReqMix_Commander(long fin_origin_id)
    {
        // Uses Commander2, so the ID is looked up as given, without origin-ID remapping. A
        // CMD_REQ_MIX_1 of 1 or 2 shows its own system message and returns false; any other value
        // returns true.
        string key = fin_origin_id.ToString();
        //mix 시급한가 체크
        long moveFlag = GetCSVIntData("Commander2", "CMD_REQ_MIX_1", key);

        if (moveFlag == 1)
        {
            MsgSystem.Instance.OnMsg("NSYS_ICCMD_DISABLE", new object[] { });
            return false;
        }
        else if (moveFlag == 2)
        {
            MsgSystem.Instance.OnMsg("NSYS_ECCMD_DISABLE", new object[] { });
            return false;
        }
        return true;
    }

    /// <summary>
    /// cmd 테이블 상으로 활성화 여부 판단
    /// </summary>
    /// <param name="fin_origin_id"></param>
    /// <returns></returns>
    public bool IsLock_Commander(long fin_origin_id)
    {
        // Locked when the hiring level is above 0 or the mix step is nonzero. Level 0 with step 2
        // is locked; level 0 with step 0 is not.
        string key = fin_origin_id.ToString();

        // 고용가능 레벨.
        long reqLevel = GetCSVIntData("Commander2", "CMD_REQ_PLV", key);

        // 모병 단계
        long reqMixStep = GetCSVIntData("Commander2", "CMD_REQ_MIX_1", key);


        if (reqLevel > 0 || reqMixStep != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// itemID receives the material for resultItemID from the gain-item map, or 0 if there is none.
    /// Only Legend and Mix grades can return true. For those, the material's ITEM_DCP_GAINITEM
    /// names a gem, and the player's count of that gem must reach the material's
    /// ITEM_MNF_REQ_ADDCOUNT: holding 4 against 3 required gives true.
    /// </summary>
    public bool IsMakeItemCount(ItemType itemType, long resultItemID, out long itemID)
    {
        itemID = CSVDataParser.Instance.GetGainItemID(itemType, resultItemID);

        ItemComponent.ItemGradeGlobalInfo itemGrade = (ItemComponent.ItemGradeGlobalInfo)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", resultItemID);
        if(itemGrade == ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Legend || itemGrade == ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Mix)
        {
            long gemOID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM", itemID);

            ItemComponent itemComponent = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(gemOID);
            if (itemComponent != null)
            {
                long iitemGd;
                itemComponent.GetData((long)PLCE.ITEM_PCD.C_Count, out iitemGd);

                long cr = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADDCOUNT", itemID);
                if (iitemGd >= cr)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Maps a lowercased UI name to the lowercased PATH from the UI table.
    /// </summary>
    private Dictionary<string, string> _uIInformation = new Dictionary<string, string>();

    private void Init_UIInfomation()
    {
        CSVStream csvStream = Instance.GetCSVTable("UI");
        if (csvStream != null)
        {
            List<string> keyList = csvStream.GetKeyList();
            for (int i = 0, max = keyList.Count; i < max; i++)
            {
                string key = keyList[i];

                // Keys are lowercased, so of two rows that differ only in case, the first row's
                // path is kept.
                if (_uIInformation.ContainsKey(key.ToLower()) == false)
                {
                    string value = csvStream.GetStringData(key, "PATH");
                    _uIInformation.Add(key.ToLower(), value.ToLower());
                }
            }

            keyList = null;
            csvStream = null;
        }
    }

    /// <summary>
    /// Case-insensitive lookup through the lowercased keys. Returns an empty string, not null, for
    /// empty input or an unknown name.
    /// </summary>
    public string GetUINamePath(string a_UIName)
    {
        if (string.IsNullOrEmpty(a_UIName))
        {
            return string.Empty;
        }

        string uiName = a_UIName.ToLower();
        if (_uIInformation.ContainsKey(uiName))
        {
            return _uIInformation[uiName];
        }

        return string.Empty;
    }

    // 미식별의 조합식 재정의.

    private List<long> _ListMaterial_MosSpecial = new List<long>();

    /// <summary>
    /// main item material으로 사용되는 장수 데이터 저장소.
    /// 1) key, 2)GAResolution Value Index
    /// </summary>
    private Dictionary<long, CSGaResolution> _dicMosSpecial = new Dictionary<long, CSGaResolution>();

    /// <summary>
    /// _00 holds every MosSpecialAbility row as (first material commander, row key) in table order.
    /// _01 keeps the rows whose Mos_SPAbility_NationID is 4 or the player's country.
    /// </summary>
    private Dictionary<KeyOption, List<CSPairStruct>> _dicMosSpecial_key = new Dictionary<KeyOption, List<CSPairStruct>>();

    /// <summary>
    /// Collects distinct material commander IDs from columns Material_CMD_1 to Material_CMD_4.
    /// </summary>
    private void Add_MosSpecialMaterialList(long materialCmdID)
    {
        if (!_ListMaterial_MosSpecial.Contains(materialCmdID))
        {
            _ListMaterial_MosSpecial.Add(materialCmdID);
        }
    }

    public bool IsContains_MosSpecialMaterial(long originCmdID)
    {
        return _ListMaterial_MosSpecial.Contains(originCmdID);
    }

    private bool IsCmdNation_MosSpecial(long fin_pc_country, long cmd_nation)
    {
        cmd_nation = (cmd_nation <= 0 || cmd_nation > (long)CONST_ARRAY.Country_Def.Limit) ? (long)CONST_ARRAY.Country_Def.ALL : cmd_nation;

        return GlobalVar.CONST_COUNTRY_Share == cmd_nation || cmd_nation == fin_pc_country;
    }

    /// <summary>
    /// Stores MosSpecialAbility rows in CSGaResolution with different slot meanings. TargetID is
    /// the first material commander, MetID_05 the material item, MType_04 that item's count, and
    /// MetID_06 always 0. Unlike Init_DicGaResolution, there is no sorting and no nation check on
    /// each commander.
    /// </summary>
    public void Init_DicMosSpecial()
    {
        _ListMaterial_MosSpecial.Clear();
        _dicMosSpecial.Clear();
        _dicMosSpecial_key.Clear();
        _dicMosSpecial_key.Add(KeyOption._00, new List<CSPairStruct>());
        _dicMosSpecial_key.Add(KeyOption._01, new List<CSPairStruct>());

        long Fin_PC_Country = CSPlayer.Instance.GetMyCountryID();
        CSVStream csvGAResol = Instance.GetCSVTable("MosSpecialAbility");
        CSVStream csvCMD = Instance.GetCSVTable("Commander");

        ServerMode server_mode = GlobalConfig.Instance.ServerMode;

        string colnamae_MET1 = "Mos_SPAbility_Material_CMD_1";
        string colnamae_MET2 = "Mos_SPAbility_Material_CMD_2";
        string colnamae_MET3 = "Mos_SPAbility_Material_CMD_3";
        string colnamae_MET4 = "Mos_SPAbility_Material_CMD_4";
        string colnamae_MET5 = "Mos_SPAbility_Material_ITEM_1";
        string colnamae_MET5_Count = "Mos_SPAbility_Material_ITEM_Count1";
        string colnamae_MET6 = "Mos_SPAbility_NationID";

        //main item 테이블 뽑아서
        List<string> keyList = csvGAResol.GetKeyList();

        for (int i = 0, max = keyList.Count(); i < max; i++)
        {
            bool bool_Add1 = true;

            long targetValue = CSVStream.GetInt(keyList[i]);
            string strKey = targetValue.ToString();

            long value1 = csvGAResol.GetIntData(strKey, colnamae_MET1);
            long value2 = csvGAResol.GetIntData(strKey, colnamae_MET2);
            long value3 = csvGAResol.GetIntData(strKey, colnamae_MET3);
            long value4 = csvGAResol.GetIntData(strKey, colnamae_MET4);
            long value5 = csvGAResol.GetIntData(strKey, colnamae_MET5);
            long value6 = csvGAResol.GetIntData(strKey, colnamae_MET6);
            long value5_Count = csvGAResol.GetIntData(strKey, colnamae_MET5_Count);
            long targateGrade = 0;

            Add_MosSpecialMaterialList(value1);
            Add_MosSpecialMaterialList(value2);
            Add_MosSpecialMaterialList(value3);
            Add_MosSpecialMaterialList(value4);

            long targetOID = value1;

            CSGaResolution btlAbility;
            btlAbility = new CSGaResolution();

            btlAbility.TargetID = targetOID;

            btlAbility.MetID_01 = value1;
            btlAbility.MetID_02 = value2;
            btlAbility.MetID_03 = value3;
            btlAbility.MetID_04 = value4;
            btlAbility.MetID_05 = value5;

            btlAbility.MType_04 = value5_Count;
            btlAbility.MetID_06 = targateGrade;

            _dicMosSpecial.Add(targetValue, btlAbility);

            _dicMosSpecial_key[KeyOption._00].Add(new CSPairStruct(value1, targetValue));

            //all

            if (value6 == 4 || value6 == Fin_PC_Country)
            {
                bool_Add1 = true;
            }
            else
            {
                bool_Add1 = false;
            }


            if (bool_Add1)
            {
                _dicMosSpecial_key[KeyOption._01].Add(new CSPairStruct(value1, targetValue));
            }
        }

        keyList = null;
        csvGAResol = null;
        csvCMD = null;
    }
    public List<CSPairStruct> GetKeyList_MosSpecial(KeyOption option)
    {
        return _dicMosSpecial_key[option];
    }

    /// <summary>
    /// Works like GetContainsValueList_GaResolution, but checks all four material commanders and
    /// returns the distinct first-material IDs, which are the Key of each pair.
    /// </summary>
    public List<long> GetContainsValueList_MosSpecial(long originCmdID)
    {
        //CMDOID로 리스트를 찾아보자
        List<long> retList_MatID = new List<long>();
        for (int i = 0, max = _dicMosSpecial_key[KeyOption._00].Count; i < max; i++)
        {
            CSPairStruct tmpData = _dicMosSpecial_key[KeyOption._00][i];
            CSGaResolution btlAbility = _dicMosSpecial[tmpData.Value];

            bool is_Compare = (btlAbility.MetID_01 == originCmdID
                || btlAbility.MetID_02 == originCmdID
                || btlAbility.MetID_03 == originCmdID
                || btlAbility.MetID_04 == originCmdID);
            if (is_Compare
                && retList_MatID.Contains(tmpData.Key) == false)
            {
                retList_MatID.Add(tmpData.Key);
            }
        }

        return retList_MatID;

    }

    public CSGaResolution GetMosSpecial(long mosSpecialId)
    {
        CSGaResolution result;

        _dicMosSpecial.TryGetValue(mosSpecialId, out result);

        return result;
    }

    /// <summary>
    /// originCmdid 삭제되는 장수 값을 분해 key로 전달한다.
    /// </summary>
    /// <param name="gaID"></param>
    /// <param name="targetCmdID"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool GetMosSpecial_Mat(long gaID, long targetCmdID, GaResolutionValueType type, out long matID)
    {
        //0번 리턴값- 타겟이 나올수 있나?
        bool flag = false;
        // Every slot is read the same way through GetValue, and the method always returns false.
        // matID is 0 when gaID is unknown.
        matID = 0;

        if (_dicMosSpecial.ContainsKey(gaID))
        {
            CSGaResolution btlAbility = _dicMosSpecial[gaID];

            //특성상 04 인덱스만 타겟이 나올수 있다.
            if (type == GaResolutionValueType.MATID_04)
            {
                //Grade
                //Cmd
                matID = btlAbility.GetValue(type);
            }
            else
            {
                matID = btlAbility.GetValue(type);
            }
        }

        return flag;
    }
    /// <summary>
    /// Matches when the commander is any of the four material commanders; isGrade is always false
    /// here.
    /// </summary>
    public bool IsMosSpecial_Mat(CSGaResolution resolution, long orginCmdID, long cmdGrade, out bool isGrade)
    {
        //Grade
        isGrade = false;

        if (resolution.MetID_01 == orginCmdID) { return true; }
        if (resolution.MetID_02 == orginCmdID) { return true; }
        if (resolution.MetID_03 == orginCmdID) { return true; }
        if (resolution.MetID_04 == orginCmdID) { return true; }

        return false;
    }



    /// <summary>
    /// Returns every MosSpecialAbility row that shares formID's Mos_SPAbility_GroupID, including
    /// formID's own row, in table key order.
    /// </summary>
    public List<long> GetKeyList_MosSpecial_GameGroup(long formID)
    {
        List<long> itemList = new List<long>();
        long groupValue = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_GroupID", formID);
        CSVStream csvGAResol = Instance.GetCSVTable("MosSpecialAbility");
        List<string> keyList = csvGAResol.GetKeyList();

        for (int i = 0, max = keyList.Count(); i < max; i++)
        {
            long targetValue = CSVStream.GetInt(keyList[i]);
            string strKey = targetValue.ToString();
            long GoupID = csvGAResol.GetIntData(strKey, "Mos_SPAbility_GroupID");
            if (GoupID == groupValue)
            {
                itemList.Add(targetValue);
            }
        }

        return itemList;
    }
}

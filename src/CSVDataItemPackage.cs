/*
 * Builds a fixed catalogue of item packages once, through a lazily created singleton, along with
 * the text shown for each package. Each package ties a set of item IDs to a grade range, a
 * probability table and per-grade command ID lists, filtered by the player's country.
 * Init_DicItemPackage must run before Init_DicItemPackageDesc. The second step reads the
 * "Commander" CSV table, groups the eligible commanders by grade 2 to 9, and has every package
 * store a description, a command count and a probability string for each grade. The public lookups
 * find the first package whose item list holds an item ID and return its cached strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LanvoTra;

public class CSVDataItemPackage
{
    /// <summary>
    /// Set only by the Instance getter.
    /// </summary>
    static CSVDataItemPackage _instance;
    /// <summary>
    /// Every item ID from every package, kept free of duplicates by Add_ItemPackag_Item;
    /// Is_ListItemID answers from it.
    /// </summary>
    List<long> _listItemID = new List<long>();
    /// <summary>
    /// Packages are kept in the order Init_DicItemPackage adds them, and lookups return the first
    /// match, so an item ID listed in two packages resolves to the earlier one.
    /// </summary>
    List<ItemPackag> _listItemPackage = new List<ItemPackag>();

    #region MEMBER_ARR_ITEM_PACK
    //알감자
    long[] _arr_01_Item = new long[3] { 51019, 51020, 51021 };
    /// <summary>
    /// Each _Info array is {MinGrade, MaxGrade, Probability value}: here descriptions are built for
    /// grades 2 to 9, table commanders are merged in up to grade 7, and the PACK_01 rates are
    /// shown.
    /// </summary>
    long[] _arr_01_Info = new long[3] { 2, 7, 1 };
    /// <summary>
    /// Each _Grade_ array is {nation, grade, command IDs...}. Nation 4 is kept for any player
    /// country; other nation values are kept only when they equal the player's country. The IDs
    /// become this package's own commands for that grade.
    /// </summary>
    long[] _arr_01_Grade_07_Share = new long[4] { 4, 7, 5269, 5268 };
    //밀가루
    long[] _arr_02_Item = new long[3] { 51051, 51052, 51053 };
    long[] _arr_02_Info = new long[3] { 2, 8, 2 };
    long[] _arr_02_Grade_08_Share = new long[4] { 4, 8, 4504, 4505 };
    //나무
    long[] _arr_03_Item = new long[3] { 51058, 51059, 51108 };
    long[] _arr_03_Info = new long[3] { 2, 8, 2 };
    /// <summary>
    /// {4, 0} carries no command IDs and targets grade 0, which the description loop never visits,
    /// so this package lists only table commanders.
    /// </summary>
    long[] _arr_03_Grade_00_Share = new long[2] { 4, 0 };
    //토템
    long[] _arr_04_Item = new long[3] { 51075, 51076, 51077 };
    long[] _arr_04_Info = new long[3] { 2, 8, 2 };
    long[] _arr_04_Grade_08_Share = new long[4] { 4, 8, 440, 439 };
    //소스
    long[] _arr_05_Item = new long[3] { 51091, 51092, 51093 };
    long[] _arr_05_Info = new long[3] { 2, 8, 2 };
    /// <summary>
    /// These three arrays, with leading values 1, 2 and 3, are per-nation variants; only the one
    /// whose first value equals the player's country is kept.
    /// </summary>
    long[] _arr_05_Grade_08_Yui = new long[5] { 1, 8, 444, 445, 446 };
    long[] _arr_05_Grade_08_Choc = new long[5] { 2, 8, 441, 442, 443 };
    long[] _arr_05_Grade_08_O = new long[5] { 3, 8, 447, 448, 449 };
    //변이실
    long[] _arr_06_Item = new long[3] { 51102, 51103, 51104 };
    long[] _arr_06_Info = new long[3] { 2, 8, 2 };
    long[] _arr_06_Grade_08_Share = new long[8] { 4, 8, 456, 457, 458, 459, 460, 461 };
    //스킬 북
    long[] _arr_07_Item = new long[3] { 51109, 51110, 51111 };
    long[] _arr_07_Info = new long[3] { 4, 8, 3 };
    long[] _arr_07_Grade_07_Share = new long[4] { 4, 7, 5269, 5268 };
    /// <summary>
    /// Several arrays for the same grade are merged, so grade 8 here collects this shared list plus
    /// at most one of the three nation lists below.
    /// </summary>
    long[] _arr_07_Grade_08_Share = new long[13] { 4, 8, 4504, 4505, 439, 440, 456, 457, 459, 460, 499, 500, 533 };
    long[] _arr_07_Grade_08_Yui = new long[4] { 1, 8, 444, 445 };
    long[] _arr_07_Grade_08_Choc = new long[4] { 2, 8, 441, 442 };
    long[] _arr_07_Grade_08_O = new long[4] { 3, 8, 447, 448 };
    //눈싸움 (소)
    long[] _arr_08_Item = new long[3] { 51116, 51117, 51118 };
    long[] _arr_08_Info = new long[3] { 2, 8, 2 };
    long[] _arr_08_Grade_08_Yui = new long[5] { 1, 8, 472, 473, 474 };
    long[] _arr_08_Grade_08_Choc = new long[5] { 2, 8, 475, 476, 477 };
    long[] _arr_08_Grade_08_O = new long[5] { 3, 8, 478, 479, 480 };
    //청동
    long[] _arr_09_Item = new long[3] { 51122, 51123, 51124 };
    long[] _arr_09_Info = new long[3] { 2, 8, 2 };
    long[] _arr_09_Grade_08_Share = new long[5] { 4, 8, 499, 500, 501 };
    //욜미르 턱관절
    long[] _arr_10_Item = new long[3] { 51139, 51140, 51141 };
    long[] _arr_10_Info = new long[3] { 2, 8, 2 };
    long[] _arr_10_Grade_08_Share = new long[3] { 4, 8, 508 };
    //변이페트리
    long[] _arr_11_Item = new long[3] { 52398, 52399, 52400 };
    long[] _arr_11_Info = new long[3] { 4, 8, 3 };
    long[] _arr_11_Grade_08_Yui = new long[3] { 1, 8, 520 };
    long[] _arr_11_Grade_08_Choc = new long[3] { 2, 8, 521 };
    long[] _arr_11_Grade_08_O = new long[3] { 3, 8, 522 };
    //녹슨두개골
    long[] _arr_12_Item = new long[3] { 52236, 52237, 52238 };
    long[] _arr_12_Info = new long[3] { 4, 8, 3 };
    long[] _arr_12_Grade_08_Share = new long[2] { 4, 0};
    //탄산가스
    long[] _arr_13_Item = new long[3] { 52405, 52406, 52407 };
    long[] _arr_13_Info = new long[3] { 4, 8, 3 };
    long[] _arr_13_Grade_08_Share = new long[3] { 4, 8, 527 };
    //구글무스
    long[] _arr_14_Item = new long[3] { 52423, 52424, 52425 };
    long[] _arr_14_Info = new long[3] { 2, 8, 2 };
    long[] _arr_14_Grade_08_Share = new long[3] { 4, 8, 529 };
    //염료
    long[] _arr_15_Item = new long[3] { 52430, 52431, 52432 };
    long[] _arr_15_Info = new long[3] { 2, 8, 2 };
    long[] _arr_15_Grade_08_Share = new long[4] { 4, 8, 527, 529 };
    long[] _arr_15_Grade_08_Yui = new long[5] { 1, 8, 520, 472, 473 };
    long[] _arr_15_Grade_08_Choc = new long[5] { 2, 8, 521, 475, 476 };
    long[] _arr_15_Grade_08_O = new long[5] { 3, 8, 522, 478, 479 };
    //눈싸움 (중)
    long[] _arr_16_Item = new long[3] { 52458, 52459, 52460 };
    long[] _arr_16_Info = new long[3] { 2, 8, 2 };
    long[] _arr_16_Grade_08_Share = new long[3] { 4, 8, 533 };
    //만능 인젝터
    long[] _arr_17_Item = new long[4] { 52477, 52475, 52472, 51181 };
    long[] _arr_17_Info = new long[3] { 4, 8, 3 };
    long[] _arr_17_Grade_07_Share = new long[4] { 4, 7, 5269, 5268 };
    long[] _arr_17_Grade_08_Share = new long[8] { 4, 8, 4504, 456, 457, 459, 460, 529 };
    //고성능 인젝터
    long[] _arr_18_Item = new long[4] { 52478, 52476, 52473, 51182 };
    long[] _arr_18_Info = new long[3] { 4, 8, 3 };
    long[] _arr_18_Grade_07_Share = new long[4] { 4, 7, 5269, 5268 };
    long[] _arr_18_Grade_08_Share = new long[6] { 4, 8, 4505, 499, 527, 533 };
    long[] _arr_18_Grade_08_Yui = new long[4] { 1, 8, 445, 520 };
    long[] _arr_18_Grade_08_Choc = new long[4] { 2, 8, 442, 521 };
    long[] _arr_18_Grade_08_O = new long[4] { 3, 8, 447, 522 };
    //사과
    long[] _arr_19_Item = new long[1] {51145};
    long[] _arr_19_Info = new long[3] { 2, 5, 4 };
    long[] _arr_19_Grade_05_Share = new long[3] { 4, 5, 512 };
    //붕대
    long[] _arr_20_Item = new long[1] { 51072 };
    /// <summary>
    /// MinGrade 7 leaves grades 2 to 6 without a description, so GetString_Cmd returns null for
    /// them, while probability strings still exist for all eight grades. Probability value 11 makes
    /// this a card, which IsPackage reports as false.
    /// </summary>
    long[] _arr_20_Info = new long[3] { 7, 7, 11};
    long[] _arr_20_Grade_00_Share = new long[2] { 4, 0 };
    //버섯
    long[] _arr_21_Item = new long[2] { 51073, 52513 };
    long[] _arr_21_Info = new long[3] {8, 8, 12};
    long[] _arr_21_Grade_00_Share = new long[2] { 4, 0 };
    //광전사의 분노
    long[] _arr_22_Item = new long[2] { 51074, 52514 };
    long[] _arr_22_Info = new long[3] {9, 9, 13};
    long[] _arr_22_Grade_00_Share = new long[2] { 4, 0 };
    //용암석
    long[] _arr_23_Item = new long[4] {51175, 51176, 51177, 51184 };
    long[] _arr_23_Info = new long[3] { 4, 7, 5 };
    long[] _arr_23_Grade_08_Share = new long[4] { 4, 8, 4504, 4505 };
    //투명석
    long[] _arr_24_Item = new long[4] {51178, 51179, 51180,51185 };
    long[] _arr_24_Info = new long[3] { 4, 7, 5 };
    long[] _arr_24_Grade_08_Share = new long[4] { 4, 8, 545, 546 };
    //광물
    long[] _arr_25_Item = new long[4] { 51149, 51150, 51151, 51183 };
    long[] _arr_25_Info = new long[3] { 4, 6, 6 };
    long[] _arr_25_Grade_05_Share = new long[3] { 4, 5, 512 };
    long[] _arr_25_Grade_06_Share = new long[3] { 4, 6, 513 };
    long[] _arr_25_Grade_07_Share = new long[4] { 4, 7, 514, 388 };
    /// <summary>
    /// With MinGrade 4 and MaxGrade 6, the grade 7 and 8 lists here still appear in descriptions,
    /// but table commanders are merged in only up to grade 6.
    /// </summary>
    long[] _arr_25_Grade_08_Share = new long[4] { 4, 8, 515, 321 };
    #endregion

    public CSVDataItemPackage()
    {
    }
    /// <summary>
    /// Creates the instance and runs Init on first access. CSPlayer must already know the player's
    /// country at that point, because the nation filter result stays cached until Init runs again.
    /// </summary>
    public static CSVDataItemPackage Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CSVDataItemPackage();
                _instance.Init();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Order matters: descriptions are built from the packages that the first step creates.
    /// </summary>
    public void Init()
    {        
        Init_DicItemPackage();
        Init_DicItemPackageDesc();
    }
    public void Release()
    {
    }

    #region PRIVATE_METHOD
    void Init_DicItemPackage()
    {
        // Only the package list is cleared; _listItemID keeps its entries and relies on Contains
        // checks to avoid duplicates.
        _listItemPackage.Clear();
        long nation = CSPlayer.Instance.GetMyCountryID();

        // Each package appends its item IDs to _listItemID through the ref argument; the trailing
        // arrays are the params command arrays.
        _listItemPackage.Add(new ItemPackag(nation, _arr_01_Item, _arr_01_Info, ref _listItemID, _arr_01_Grade_07_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_02_Item, _arr_02_Info, ref _listItemID, _arr_02_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_03_Item, _arr_03_Info, ref _listItemID, _arr_03_Grade_00_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_04_Item, _arr_04_Info, ref _listItemID, _arr_04_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_05_Item, _arr_05_Info, ref _listItemID, _arr_05_Grade_08_Yui, _arr_05_Grade_08_Choc, _arr_05_Grade_08_O));
        _listItemPackage.Add(new ItemPackag(nation, _arr_06_Item, _arr_06_Info, ref _listItemID, _arr_06_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_07_Item, _arr_07_Info, ref _listItemID, _arr_07_Grade_07_Share, _arr_07_Grade_08_Share, _arr_07_Grade_08_Yui, _arr_07_Grade_08_Choc, _arr_07_Grade_08_O));
        _listItemPackage.Add(new ItemPackag(nation, _arr_08_Item, _arr_08_Info, ref _listItemID, _arr_08_Grade_08_Yui, _arr_08_Grade_08_Choc, _arr_08_Grade_08_O));
        _listItemPackage.Add(new ItemPackag(nation, _arr_09_Item, _arr_09_Info, ref _listItemID, _arr_09_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_10_Item, _arr_10_Info, ref _listItemID, _arr_10_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_11_Item, _arr_11_Info, ref _listItemID, _arr_11_Grade_08_Yui, _arr_11_Grade_08_Choc, _arr_11_Grade_08_O));
        _listItemPackage.Add(new ItemPackag(nation, _arr_12_Item, _arr_12_Info, ref _listItemID, _arr_12_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_13_Item, _arr_13_Info, ref _listItemID, _arr_13_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_14_Item, _arr_14_Info, ref _listItemID, _arr_14_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_15_Item, _arr_15_Info, ref _listItemID, _arr_15_Grade_08_Share, _arr_15_Grade_08_Yui, _arr_15_Grade_08_Choc, _arr_15_Grade_08_O));
        _listItemPackage.Add(new ItemPackag(nation, _arr_16_Item, _arr_16_Info, ref _listItemID, _arr_16_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_17_Item, _arr_17_Info, ref _listItemID, _arr_17_Grade_07_Share, _arr_17_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_18_Item, _arr_18_Info, ref _listItemID, _arr_18_Grade_07_Share, _arr_18_Grade_08_Share, _arr_18_Grade_08_Yui, _arr_18_Grade_08_Choc, _arr_18_Grade_08_O));
        _listItemPackage.Add(new ItemPackag(nation, _arr_19_Item, _arr_19_Info, ref _listItemID, _arr_19_Grade_05_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_20_Item, _arr_20_Info, ref _listItemID, _arr_20_Grade_00_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_21_Item, _arr_21_Info, ref _listItemID, _arr_21_Grade_00_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_22_Item, _arr_22_Info, ref _listItemID, _arr_22_Grade_00_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_23_Item, _arr_23_Info, ref _listItemID, _arr_23_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_24_Item, _arr_24_Info, ref _listItemID, _arr_24_Grade_08_Share));
        _listItemPackage.Add(new ItemPackag(nation, _arr_25_Item, _arr_25_Info, ref _listItemID, _arr_25_Grade_05_Share, _arr_25_Grade_06_Share, _arr_25_Grade_07_Share, _arr_25_Grade_08_Share));
    }
    void Init_DicItemPackageDesc()
    {
        long myNation = CSPlayer.Instance.GetMyCountryID();

        Dictionary<long, List<long>> dicCmd = new Dictionary<long, List<long>>();
        // Grades 2 to 9 match the eight slots of each package's probability array.
        List<long> listGrade = new List<long>();
        for (long i = 2; i < 10; ++i)
        {
            listGrade.Add(i);
            dicCmd.Add(i, new List<long>());
        }

        CSVStream csvStream = CSVDataParser.Instance.GetCSVTable("Commander");
        List<string> keyList = csvStream.GetKeyList();
        for (int i = 0, j = keyList.Count; i < j; ++i)
        {
            string commander = keyList[i];
            // The row key, converted by CSVStream.GetInt, is the command ID; its string form is
            // later used to index the table again.
            long command = CSVStream.GetInt(commander);
            long commandType = csvStream.GetIntData(commander, "CMD_TYPE");
            // Only rows with CMD_TYPE 1, CMD_REQ_TAVE 1, nation 4 or the player's country, and a
            // grade from 2 to 9 are kept, and repeated IDs are skipped.
            if (commandType != 1) continue;

            long reqTAbility = csvStream.GetIntData(commander, "CMD_REQ_TAVE");
            if (reqTAbility != 1) continue;

            long nation = csvStream.GetIntData(commander, "CMD_NATION");
            if (nation != 4 && nation != myNation) continue;

            long grade = csvStream.GetIntData(commander, "CMD_GRADE");
            if (!dicCmd.ContainsKey(grade)) continue;
            if (dicCmd[grade].Contains(command)) continue;

            dicCmd[grade].Add(command);
        }

        StringBuilder stBPackage = new StringBuilder();
        for (int i = 0, j = _listItemPackage.Count; i < j; ++i)
        {
            ItemPackag ip = _listItemPackage[i];
            // Grades run from MinGrade up to 9, even past MaxGrade. For grades up to MaxGrade,
            // dicCmd is indexed directly, and it only has keys 2 to 9.
            for (long grade = ip.MinGrade; grade <= 9; ++grade)
            {
                // Counts the package's own commands plus the merged table commanders for this
                // grade; card packages later divide by it.
                long totalCount = 0;
                // Writes the package's own commands first into the shared builder.
                ip.Update_Desc(grade, ref csvStream, ref stBPackage, ref totalCount);
                // Above MaxGrade, only the package's own commands are listed.
                if (grade <= ip.MaxGrade)
                {
                    for (int k = 0, m = dicCmd[grade].Count; k < m; ++k)
                    {
                        long cmdID = dicCmd[grade][k];
                        // Is_Desc is true when the commander is not already among the package's
                        // own commands, which Update_Desc has just written.
                        if (ip.Is_Desc(grade, cmdID))
                        {
                            stBPackage.Append(StringManager.Instance.GetString_KR(csvStream.GetStringData(cmdID.ToString(), "CMD_STRING")));
                            // The comma depends on the position in the grade list, not on whether
                            // a later entry passes Is_Desc.
                            if (k + 1 < m)
                            {
                                stBPackage.Append(", ");
                            }
                            ++totalCount;
                        }
                    }
                }
                // Stores the text for this grade and empties the builder, which is reused for the
                // next grade.
                ip.Add_Desc(grade, ref stBPackage);
                ip.Add_DicCmd_TotalCount(grade, totalCount);
            }
            // Runs after every grade's count is stored, because the card wording reads
            // _dicCmd_TotalCount.
            ip.Update_ItemPackage_Probability();
        }
        stBPackage.Length = 0;
        stBPackage.Capacity = 0;
        stBPackage = null;

        for (int i = 0, j = listGrade.Count; i < j; ++i)
        {
            dicCmd[listGrade[i]].Clear();
        }
        keyList = null;
        csvStream = null;

        dicCmd.Clear();
        dicCmd = null;
        listGrade.Clear();
        listGrade = null;
    }
    #endregion

    #region PUBLIC_METHOD
    /// <summary>
    /// True when any package lists the item ID.
    /// </summary>
    public bool Is_ListItemID(long itemID)
    {
        return _listItemID.Contains(itemID);
    }
    /// <summary>
    /// Returns the first matching package's description for the grade, or null when no package has
    /// the item or the grade lies outside MinGrade to 9.
    /// </summary>
    public string GetString_Cmd(long itemID, long grade)
    {
        for (int i = 0, j = _listItemPackage.Count; i < j; ++i)
        {
            ItemPackag ip = _listItemPackage[i].Get_Pacage(itemID);
            if (ip != null)
            {
                return ip.ToString_Desc(grade);
            }
        }
        return null;
    }
    /// <summary>
    /// Null only when no package has the item; an unknown grade gives "0%".
    /// </summary>
    public string GetString_arrProbability(long itemID, long grade)
    {
        for (int i = 0, j = _listItemPackage.Count; i < j; ++i)
        {
            ItemPackag ip = _listItemPackage[i].Get_Pacage(itemID);
            if (ip != null)
            {
                return ip.ToString_Probability(grade);
            }
        }
        return null;
    }
    /// <summary>
    /// False for unknown items as well as for card packages.
    /// </summary>
    public bool IsPackage(long itemID)
    {
        for (int i=0, j = _listItemPackage.Count; i<j; ++i)
        {
            ItemPackag ip= _listItemPackage[i].Get_Pacage(itemID);
            if(ip != null)
            {
                return ip.IsPackage();
            }
        }
        return false;
    }
#endregion

    /// <summary>
    /// One package: its item IDs, grade range and probability kind, its per-grade command lists,
    /// and the cached per-grade description, count and probability strings.
    /// </summary>
    private class ItemPackag
    {
        /// <summary>
        /// Values match the third _Info entry: 1 to 6 select package tables and 11 to 13 select
        /// card tables. DEFAULT has no entry in _dicProbability.
        /// </summary>
        public enum Probability
        {
            DEFAULT = 0,
            PACK_01 = 1,
            PACK_02 = 2,
            PACK_03 = 3,
            PACK_04 = 4,
            PACK_05 = 5,
            PACK_06 = 6,
           
            CARD_01 = 11,
            CARD_02 = 12,
            CARD_03 = 13,
        }//Probability

        List<long> _lstitemID = new List<long>();
        /// <summary>
        /// Slot i holds the text for grade i + 2, filled by Update_ItemPackage_Probability.
        /// </summary>
        string[] _arrProbability = new string[8];
        /// <summary>
        /// Maps each grade to this package's own command IDs, built from the params arrays that
        /// pass the nation filter; repeated IDs are not removed.
        /// </summary>
        Dictionary<long, List<long>> _dicCmd = new Dictionary<long, List<long>>();
        /// <summary>
        /// Maps each grade to the number of commands listed in that grade's description.
        /// </summary>
        Dictionary<long, long> _dicCmd_TotalCount = new Dictionary<long, long>();
        /// <summary>
        /// Each kind maps to two rows, base at index 0 and bonus at index 1; the lists hold
        /// references to the shared static arrays.
        /// </summary>
        Dictionary<Probability, List<long[]>> _dicProbability = new Dictionary<Probability, List<long[]>>();
        Dictionary<long, string> _dicDesc = new Dictionary<long, string>();

        /// <summary>
        /// Items are registered first, then the info sets MinGrade, MaxGrade and the kind. Command
        /// arrays are applied in argument order, so arrays for the same grade concatenate.
        /// </summary>
        public ItemPackag(long nation, long[] arrItem, long[] arrInfo, ref List<long> list, params long[][] arg)
        {
            Add_ItemPackag_Item(arrItem, ref list);
            Add_ItemPackag_Info(arrInfo);
            Add_DicProbability();
            for (int i=0, j = arg.Length; i<j; ++i)
            {
                Add_ItemPackag_Cmd(nation, arg[i]);
            }
        }

        public long MinGrade { get; set; }
        public long MaxGrade { get; set; }
        public Probability _probability { get; set; }

        void Add_DicProbability()
        {
            _dicProbability.Add(Probability.PACK_01, new List<long[]>());
            _dicProbability[Probability.PACK_01].Add(_arr_Pack_Probability_01);
            _dicProbability[Probability.PACK_01].Add(_arr_Pack_Probability_01_Bonus);
            _dicProbability.Add(Probability.PACK_02, new List<long[]>());
            _dicProbability[Probability.PACK_02].Add(_arr_Pack_Probability_02);
            _dicProbability[Probability.PACK_02].Add(_arr_Pack_Probability_02_Bonus);
            _dicProbability.Add(Probability.PACK_03, new List<long[]>());
            _dicProbability[Probability.PACK_03].Add(_arr_Pack_Probability_03);
            _dicProbability[Probability.PACK_03].Add(_arr_Pack_Probability_03_Bonus);
            _dicProbability.Add(Probability.PACK_04, new List<long[]>());
            _dicProbability[Probability.PACK_04].Add(_arr_Pack_Probability_04);
            _dicProbability[Probability.PACK_04].Add(_arr_Pack_Probability_04_Bonus);
            _dicProbability.Add(Probability.PACK_05, new List<long[]>());
            _dicProbability[Probability.PACK_05].Add(_arr_Pack_Probability_05);
            _dicProbability[Probability.PACK_05].Add(_arr_Pack_Probability_05_Bonus);
            _dicProbability.Add(Probability.PACK_06, new List<long[]>());
            _dicProbability[Probability.PACK_06].Add(_arr_Pack_Probability_06);
            _dicProbability[Probability.PACK_06].Add(_arr_Pack_Probability_06_Bonus);

            _dicProbability.Add(Probability.CARD_01, new List<long[]>());
            _dicProbability[Probability.CARD_01].Add(_arr_Card_Probability_01);
            _dicProbability[Probability.CARD_01].Add(_arr_Card_Probability_01_Bonus);
            _dicProbability.Add(Probability.CARD_02, new List<long[]>());
            _dicProbability[Probability.CARD_02].Add(_arr_Card_Probability_02);
            _dicProbability[Probability.CARD_02].Add(_arr_Card_Probability_02_Bonus);
            _dicProbability.Add(Probability.CARD_03, new List<long[]>());
            _dicProbability[Probability.CARD_03].Add(_arr_Card_Probability_03);
            _dicProbability[Probability.CARD_03].Add(_arr_Card_Probability_03_Bonus);
        }
        /// <summary>
        /// Adds each ID to both this package's list and the shared list passed by ref, skipping IDs
        /// already present in either one.
        /// </summary>
        private void Add_ItemPackag_Item(long[] arrItem, ref List<long> list)
        {
            for (int i=0, j = arrItem.Length; i<j; ++i)
            {
                long itemID = arrItem[i];
                if (!_lstitemID.Contains(itemID))
                {
                    _lstitemID.Add(itemID);
                }
                if (!list.Contains(itemID))
                {
                    list.Add(itemID);
                }
            }
        }
        private void Add_ItemPackag_Info(long[] arrInfo)
        {
            // The third entry is cast straight to Probability, so it must be one of the values
            // Add_DicProbability registered, or later lookups in _dicProbability fail.
            MinGrade = arrInfo[0];
            MaxGrade = arrInfo[1];
            _probability = (Probability)arrInfo[2];
        }
        void AddString_Probability(long index, ref StringBuilder strB)
        {
            // Packages show a base and a bonus percentage on two lines; cards show a unit
            // percentage and a per-commander share.
            if (IsPackage())
            {
                strB.Append(StringManager.Instance.GetString_KR(3901033));
                strB.Append(" ");//기본 +
                // Table values are hundredths of a percent: 1200 * 0.01 gives 12, printed as
                // "12%", and 10 prints as "0.1%", since the format drops trailing zeros.
                strB.AppendLine(string.Format("{0:#,0.##}%", _dicProbability[_probability][0][index] * 0.01));
                strB.Append(StringManager.Instance.GetString_KR(3901059));
                strB.Append(" ");//보너스 +
                strB.Append(string.Format("{0:#,0.##}%", _dicProbability[_probability][1][index] * 0.01));
            }
            else
            {
                strB.Append(StringManager.Instance.GetString_KR(3901067));//부대 +
                strB.Append(" ");
                strB.AppendLine(string.Format("{0:#,0.##}%", _dicProbability[_probability][0][index] * 0.01));
                strB.Append(StringManager.Instance.GetString_KR(3901068));//지휘관 N명중 +
                strB.Append(" ");
                // For cards the bonus row holds a grade, not a rate. CARD_01 stores 7 at index 5,
                // so slot 5 (grade 7) reads the grade 7 count. The 0 in other slots matches no
                // stored grade, so no percentage is added.
                long count = _dicProbability[_probability][1][index];
                if (_dicCmd_TotalCount.ContainsKey(count))
                {
                    // Integer division truncates before scaling: a count of 3 gives 10000 / 3 =
                    // 3333, printed as "33.33%".
                    strB.Append(string.Format("{0:#,0.##}%", (10000 / _dicCmd_TotalCount[count]) * 0.01));
                }
            }

            // Caches the text and empties the builder for the next slot.
            _arrProbability[index] = strB.ToString();
            strB.Length = 0;
            strB.Capacity = 0;
        }//AddString_Probability()
        /// <summary>
        /// Must follow the description pass, since the card branch reads the counts stored by
        /// Add_DicCmd_TotalCount.
        /// </summary>
        public void Update_ItemPackage_Probability()
        {
            StringBuilder sB = new StringBuilder();
            for (int i=0, j = _arrProbability.Length; i<j; ++i)
            {
                AddString_Probability(i, ref sB);
            }
            sB.Length = 0;
            sB.Capacity = 0;
            sB = null;
        }//Update_ItemPackage_Probability()

        void Add_ItemPackag_Cmd(long nation, long[] arrCmd)
        {
            // The layout is {nation, grade, IDs...}; index moves past the two header values before
            // the IDs are copied.
            int index = 0;
            long _nation = arrCmd[index++];
            long _grade = arrCmd[index++];

            // Arrays for another country are dropped whole; a header-only array still creates an
            // empty list for its grade.
            if (_nation == nation || _nation == 4)
            {
                if (_dicCmd.ContainsKey(_grade))
                {
                    for (int i = arrCmd.Length; index < i; ++index)
                    {
                        _dicCmd[_grade].Add(arrCmd[index]);
                    }
                }
                else
                {
                    List<long> _lst = new List<long>();
                    for (int i = arrCmd.Length; index < i; ++index)
                    {
                        _lst.Add(arrCmd[index]);
                    }
                    _dicCmd.Add(_grade, _lst);
                    _lst = null;
                }
            }
        }//Add_ItemPackag_Cmd()
        /// <summary>
        /// Appends each own command's translated CMD_STRING. When CMD_TPSK_SP is positive, it adds
        /// the passive skill name in a size-11 tag and a line break; otherwise nothing follows the
        /// name.
        /// </summary>
        public void Update_Desc(long grade, ref CSVStream stream, ref StringBuilder strB, ref long totalCount)
        {
            if (_dicCmd.ContainsKey(grade))
            {
                for (int i = 0, j = _dicCmd[grade].Count; i < j; ++i)
                {
                    long index = _dicCmd[grade][i];
                    string _index = index.ToString();
                    strB.Append(StringManager.Instance.GetString_KR(stream.GetStringData(_index, "CMD_STRING")));

                    long cmd_tpsk = stream.GetIntData(_index, "CMD_TPSK_SP");
                    if (cmd_tpsk > 0)
                    {
                        strB.Append("<size=11>[");
                        strB.Append(CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", cmd_tpsk));
                        strB.AppendLine("]</size>");
                    }
                    // Counts every list entry, including any repeated ID.
                    totalCount = totalCount + 1;
                }
            }
        }//Update_Desc()
        /// <summary>
        /// Returns false only when the package already lists cmdID for this grade, so the caller
        /// does not write it twice.
        /// </summary>
        public bool Is_Desc(long grade, long cmdID)
        {
            if (_dicCmd.ContainsKey(grade))
            {
                if (_dicCmd[grade].Contains(cmdID))
                {
                    return false;
                }
            }
            return true;
        }//Is_Desc()
        /// <summary>
        /// Overwrites any earlier text for the grade; clearing the builder is what lets the caller
        /// reuse it.
        /// </summary>
        public void Add_Desc(long grade, ref StringBuilder strB)
        {            
            if (_dicDesc.ContainsKey(grade))
            {
                _dicDesc[grade] = strB.ToString();
            }
            else
            {
                _dicDesc.Add(grade, strB.ToString());
            }
            strB.Length = 0;
            strB.Capacity = 0;
        }//Add_Desc()
        public void Add_DicCmd_TotalCount(long grade, long count)
        {
            if (_dicCmd_TotalCount.ContainsKey(grade))
            {
                _dicCmd_TotalCount[grade] = count;
                return;
            }
            _dicCmd_TotalCount.Add(grade, count);
        }//Add_DicCmd_TotalCount()

        /// <summary>
        /// Returns itself when it owns the item, so callers can chain the lookup; null otherwise.
        /// </summary>
        public ItemPackag Get_Pacage(long itemID)
        {
            if (_lstitemID.Contains(itemID))
            {
                return this;
            }
            return null;
        }//Get_Pacage()
        public string ToString_Desc(long grade)
        {
            if (_dicDesc.ContainsKey(grade))
            {
                return _dicDesc[grade];
            }
            return null;
        }//ToString_Desc()
        public string ToString_Probability(long grade)
        {
            // Grade 2 maps to slot 0 and grade 9 to slot 7; grade 1 or 10 falls through to "0%".
            long index = grade - 2;
            long length = (long)_arrProbability.Length;
            if (0 <= index && index < length)
            {
                return _arrProbability[index];
            }
            /*확률 표시*/
            return string.Format("{0:#,0.##}%", 0);
        }//ToString_Probability()
        public bool IsPackage()
        {
            // Card kinds are numbered from 11 upward, so any kind at or above CARD_01 is a card.
            if (_probability >= Probability.CARD_01) return false;
            return true;
        }

        #region TABLE_PROBABILITY
        /******************************PACKAGE******************************/
        private static long[] _arr_Pack_Probability_01 = new long[8] { 1200, 4000, 3200, 1000, 500, 100, 0, 0};
        /// <summary>
        /// Each row has one value per grade from 2 to 9, in hundredths of a percent. Every package
        /// base row and every non-zero package bonus row sums to 10000, that is 100%.
        /// </summary>
        private static long[] _arr_Pack_Probability_02 = new long[8] { 1200, 4000, 3200, 1000, 560, 10, 30, 0 };
        private static long[] _arr_Pack_Probability_03 = new long[8] { 0, 0, 2770, 4600, 2450, 30, 150, 0 };
        private static long[] _arr_Pack_Probability_04 = new long[8] { 4500, 3500, 1000, 1000, 0, 0, 0, 0 };
        private static long[] _arr_Pack_Probability_05 = new long[8] { 0, 0, 3670, 3870, 2100, 300, 60, 0 };
        private static long[] _arr_Pack_Probability_06 = new long[8] { 0, 0, 2800, 4600, 2400, 150, 50, 0 };
        private static long[] _arr_Pack_Probability_01_Bonus = new long[8] { 0, 0, 0, 0, 9700, 300, 0, 0 };
        private static long[] _arr_Pack_Probability_02_Bonus = new long[8] { 0, 0, 0, 0, 9600, 200, 200, 0 };
        private static long[] _arr_Pack_Probability_03_Bonus = new long[8] { 0, 0, 0, 0, 9500, 200, 300, 0 };
        /// <summary>
        /// All zeros, so PACK_04 items show a 0% bonus for every grade.
        /// </summary>
        private static long[] _arr_Pack_Probability_04_Bonus = new long[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
        private static long[] _arr_Pack_Probability_05_Bonus = new long[8] { 0, 0, 0, 0, 9500, 300, 200, 0 };
        private static long[] _arr_Pack_Probability_06_Bonus = new long[8] { 0, 0, 0, 0, 9600, 300, 100, 0 };
        /******************************CARD*********************************/
        private static long[] _arr_Card_Probability_01 = new long[8] { 0, 0, 0, 0, 0, 10000, 0, 0 };
        /// <summary>
        /// Each card base row puts 10000, or 100%, on a single grade slot.
        /// </summary>
        private static long[] _arr_Card_Probability_02 = new long[8] { 0, 0, 0, 0, 0, 0, 10000, 0 };
        private static long[] _arr_Card_Probability_03 = new long[8] { 0, 0, 0, 0, 0, 0, 0, 10000 };
        /// <summary>
        /// Card bonus rows hold a grade number in that same slot, which AddString_Probability uses
        /// as a key into the grade counts.
        /// </summary>
        private static long[] _arr_Card_Probability_01_Bonus = new long[8] { 0, 0, 0, 0, 0, 7, 0, 0 };
        private static long[] _arr_Card_Probability_02_Bonus = new long[8] { 0, 0, 0, 0, 0, 0, 8, 0 };
        private static long[] _arr_Card_Probability_03_Bonus = new long[8] { 0, 0, 0, 0, 0, 0, 0, 9 };
        #endregion
    }//ItemPackag
}

/*
 * Fills a scrolling list of raid reward entries for one boss position and level, and supplies the
 * text and images shown in each entry. InitUI stores the boss ID and level, then UpdateList asks
 * GetRewardInfoTIDList for the matching RaidRandomReward row IDs and adds one grid cell per row.
 * The functions registered in InitUIManager then read that row ID as keyValue to build each cell's
 * name, rarity frame, icon and amount for up to ten reward slots. Icon cells also get press and
 * hover events that open or close an item tooltip.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSG46_10 : UIManager2
{
    /// <summary>
    /// Boss position ID set by InitUI; GetRewardInfoTIDList compares it with the
    /// RAIDRANDOM_REWARD_TPOS_ID column to find candidate reward rows.
    /// </summary>
    private long m_BossTposID;
    /// <summary>
    /// Boss level set by InitUI, 1 when the caller omits it; a reward row is kept only if this
    /// level lies inside that row's inclusive ENEMYLV_FROM to ENEMYLV_TO range.
    /// </summary>
    private long m_BossLevel;

    protected override void OnDestroy()
    {
        Release();
    }

    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    /// <summary>
    /// Control names for the ten reward slots differ only in the digit after "_3_": slot digit n is
    /// bound to a handler that reads reward columns with suffix n+1, so "_3_0_" uses columns ending
    /// in "_1" and "_3_9_" uses columns ending in "_10".
    /// </summary>
    protected override void InitUIManager()
    {
        // 스페셜처리
        SpecialControlHandler.Add("g46_10_1_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_10_1_1_0_Label));
        SpecialControlHandler.Add("g46_10_1_2_1_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_10_1_2_1_2_Label));


        // The entry's heading text comes from GetRewardName and depends on the row's rank type.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardName));

        // Rarity controls get an image path for the grade frame of the reward in each slot.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem0Rarity));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem1Rarity));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem2Rarity));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem3Rarity));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem4Rarity));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem5Rarity));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem6Rarity));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem7Rarity));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem8Rarity));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_1_Rarity", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem9Rarity));

        // Icon controls get an image path and also register the tooltip press and hover events for
        // that slot.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem0Icon));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem1Icon));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem2Icon));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem3Icon));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem4Icon));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem5Icon));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem6Icon));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem7Icon));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem8Icon));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_2_Icon", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem9Icon));

        // Amount labels show the reward count as currency-formatted text.
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_0_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem0Amount));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_1_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem1Amount));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_2_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem2Amount));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_3_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem3Amount));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_4_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem4Amount));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_5_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem5Amount));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_6_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem6Amount));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_7_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem7Amount));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_8_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem8Amount));
        SpecialControlHandler.Add("g46_10_1_2_0_1_0_0_3_9_3_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_RewardItem9Amount));

        // Button bindings are added after all control handlers are registered.
        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
        // The close button is bound by the method name string, so renaming OnBackButton requires
        // this string to change as well.
        EventButtonAdder("g46_10_1_1_1_CloseBtn", "OnBackButton");
    }

    /// <summary>
    /// Rebuilds the grid from m_BossTposID and m_BossLevel. It returns silently if the grid object
    /// or its UIReuseGrid component is missing, so nothing changes on screen in that case.
    /// </summary>
    public void UpdateList()
    {
        GameObject gridObj = GetGameObject("g46_10_1_2_0_1_0_Grid");

        if (gridObj == null)
            return;

        UIReuseGrid grid = gridObj.GetComponent<UIReuseGrid>();
        if (grid == null)
            return;

        // The grid is initialised only once; later calls reuse it and just replace its items.
        if (!grid.IsInit())
        {
            grid.InitData(null);
        }

        // Emptying the grid first keeps a repeated call, such as a second InitUI for another boss,
        // from showing the old rows next to the new ones.
        grid.ClearItem(false);

        // The list order is the display order: the rank type 1 row, then the rank type 2 row, then
        // the rank type 0 rows in table order.
        List<long> RewardInfoTIDList = GetRewardInfoTIDList(m_BossTposID, m_BossLevel);

        for (int i = 0; i < RewardInfoTIDList.Count; i++)
        {
            UIReuseContentsData item = new UIReuseContentsData();
            // The RaidRandomReward row ID becomes the cell's key value, and the slot handlers look
            // up that same ID as keyValue.
            item.SetKeyValue(RewardInfoTIDList[i]);

            grid.AddItem(item, false);
        }

        // All cells are refreshed in one pass after every item has been added.
        grid.UpdateAllCellData();

        // The scroll view is found on a parent of the grid, and it is scrolled back to its start
        // so a rebuilt list does not keep the previous scroll offset.
        UIReuseScrollView scrollView = grid.gameObject.GetComponentInParent<UIReuseScrollView>();
        if (scrollView)
        {
            scrollView.ResetPosition();
        }
    }

    #region SpecialControlFn
    /// <summary>
    /// A fixed localized title; the key and arguments are ignored.
    /// </summary>
    private string Onxxx_g46_10_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string value = CSUtils.GetLocalString("CSG46_10__1");

        return value;
    }

    private string Onxxx_g46_10_1_2_1_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string value = CSUtils.GetLocalString("CSG46_10__5");

        return value;
    }

    /// <summary>
    /// A cell without a positive row ID gets an empty name instead of a table lookup.
    /// </summary>
    private string Onxxx_RewardName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string value = string.Empty;

        if (keyValue > 0L)
        {
            value = GetRewardName(keyValue);
        }

        return value;
    }

    /// <summary>
    /// The ten rarity, icon and amount wrappers only fix the slot index. Slot 0 passes 1, so this
    /// call reads RAIDRANDOM_REWARD_RATE_1 and the other columns ending in _1 of the row.
    /// </summary>
    private string Onxxx_RewardItem0Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem1Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem2Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem3Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem4Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem5Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem6Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem7Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem8Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem9Rarity(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemRarity(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }



    private string Onxxx_RewardItem0Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem1Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem2Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem3Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem4Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem5Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem6Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem7Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem8Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem9Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemIcon(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }


    private string Onxxx_RewardItem0Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 1, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem1Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 2, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem2Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 3, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem3Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 4, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem4Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 5, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem5Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 6, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem6Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 7, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem7Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 8, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem8Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 9, KeyVar, keyValue, out resultType, par1);
    }

    private string Onxxx_RewardItem9Amount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        return Onxxx_RewardItemAmount(cgo, 10, KeyVar, keyValue, out resultType, par1);
    }


    /// <summary>
    /// Returns an image path for the grade frame of the reward in column set "index". It is empty
    /// when keyValue is not positive or the slot's rate is 0 or less, so unused slots show no
    /// frame.
    /// </summary>
    private string Onxxx_RewardItemRarity(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string value = string.Empty;

        if (keyValue > 0L)
        {
            // The rate column decides whether the slot is filled at all; every slot handler and
            // OnPressSelectUI check it before reading the reward columns.
            long rate = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);

            if (rate > 0L)
            {
                long reward_TID_Class = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long reward_TID = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);

                // The frame is chosen from the reward ID alone and prefixed with "Img/", whatever
                // the class type is.
                value = "Img/" + ItemSymbolicManager.Instance.GetItemGradeBgPath(reward_TID);
            }
        }

        return value;
    }

    /// <summary>
    /// Returns the icon image name for slot "index". The lookup depends on the class type: class 2
    /// uses the item table with an "Img/" prefix, class 3 casts the ID to a money type, and class 1
    /// uses the CMD table. Any other class gives an empty name.
    /// </summary>
    private string Onxxx_RewardItemIcon(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string value = string.Empty;

        if (keyValue > 0L)
        {
            long rate = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);

            if (rate > 0L)
            {
                long reward_TID_Class = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long reward_TID = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);

                // Only classes 1, 2 and 3 produce a name. A filled slot of another class still
                // reaches the event binding below with an empty image.
                if (reward_TID_Class == 2L)
                {
                    value = "Img/" + CSItemBasicInfo.Instance.GetItemIconName_TID(reward_TID);
                }
                else if (reward_TID_Class == 3L)
                {
                    value = CSItemBasicInfo.Instance.GetMoneyIconString((LanvoTra.MoneyType)reward_TID);
                }
                else if (reward_TID_Class == 1L)
                {
                    value = CSCMDBasicInfo.Instance.GetCMDIconName_TID(reward_TID);
                }

                // Tooltip events already on cgo are removed first, then the four events are added.
                // When a reused cell is refreshed for another row, it therefore gets only this
                // set.
                TSingleton<CSTooltipManager>.Instance.OnDelEvent(cgo);
                // The slot index is registered with each event and given back as OnPressSelectUI's
                // index argument, so the tooltip reads the same column suffix as this icon. Hover
                // over and press both open the tooltip, while release and hover out both close it.
                // The handlers are named here only by string.
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.HOVER_OVER, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnPressSelectUI", CSEnum.INPUT.EVENT_TYPE.PRESS, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.RELEASE, this);
                TSingleton<CSTooltipManager>.Instance.OnAddEvent(index, cgo, "OnReleaseSelectUI", CSEnum.INPUT.EVENT_TYPE.HOVER_OUT, this);
            }
        }

        return value;
    }

    /// <summary>
    /// Returns the slot's count formatted by GetString_Currency for class types 1, 2 and 3, and an
    /// empty string otherwise or when the slot rate is 0 or less.
    /// </summary>
    private string Onxxx_RewardItemAmount(GameObject cgo, long index, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string value = string.Empty;

        if (keyValue > 0L)
        {
            long rate = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);

            if (rate > 0L)
            {
                long reward_TID_Class = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long reward_TID = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);
                // The count column shares the slot suffix, so slot index 4 reads
                // RAIDRANDOM_REWARD_COUNT_4.
                long reward_amount = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_COUNT_" + index, keyValue);

                if (reward_TID_Class == 2L)
                {
                    value = CSUtils.Instance.GetString_Currency(reward_amount);
                }
                else if (reward_TID_Class == 3L)
                {
                    value = CSUtils.Instance.GetString_Currency(reward_amount);
                }
                else if (reward_TID_Class == 1L)
                {
                    value = CSUtils.Instance.GetString_Currency(reward_amount);
                }
            }
        }

        return value;
    }
    #endregion

    #region ButtonHandler
    /// <summary>
    /// Opens the item info tooltip for a slot. It takes the row ID from the UIContents on the
    /// pressed object and the slot index from the event registration, and it repeats the rate check
    /// used by the icon handler. Only class 2 rewards open a tooltip; classes 1 and 3 do nothing.
    /// </summary>
    private void OnPressSelectUI(GameObject a_GO, long index)
    {
        var contents = a_GO.GetComponent<UIContents>();
        long keyName = contents.GetKeyname();
        long keyValue = contents.GetKeyValue();

        if (keyValue > 0L)
        {
            long rate = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RATE_" + index, keyValue);

            if (rate > 0L)
            {
                long reward_TID_Class = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_CLASS_TYPE_" + index, keyValue);
                long reward_TID = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_DEATIL_TYPE_" + index, keyValue);

                if (reward_TID_Class == 2L)
                {
                    // The tooltip path is resolved in two steps: the first result is prefixed with
                    // "GUI/" and resolved again. OnReleaseSelectUI builds the same path the same
                    // way, so both must stay in step.
                    string strGUIClass = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
                    strGUIClass = UIPathInfo.Instance.GetGUIPath("GUI/" + strGUIClass);

                    // The reward item ID is passed to the tooltip together with fixed offsets of
                    // 20 and 10.
                    MelbeTra.GUIManager.Instance.AddTooltipGUIForNGUI(strGUIClass, 0f, 0L, reward_TID, false, 20f, 10f);
                }
                else if (reward_TID_Class == 3L)
                {
                }
                else if (reward_TID_Class == 1L)
                {

                }
            }
        }
    }

    /// <summary>
    /// Closes the tooltip at the path OnPressSelectUI opens. It runs on every release or hover out,
    /// whatever the reward class is.
    /// </summary>
    private void OnReleaseSelectUI(GameObject a_GO, long a_Index)
    {
        string guiPath = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
        guiPath = UIPathInfo.Instance.GetGUIPath("GUI/" + guiPath);

        MelbeTra.GUIManager.Instance.DeleteTooltipGUI(guiPath, 0f);
    }
    #endregion



    /// <summary>
    /// Collects the reward rows for a boss. It takes every row with a matching TPOS_ID, keeps those
    /// whose inclusive enemy level range contains a_BossLevel, and sorts them by rank type. Rows of
    /// rank types other than 0, 1 and 2 are dropped. The result is empty when nothing matches.
    /// </summary>
    private List<long> GetRewardInfoTIDList(long a_tposID, long a_BossLevel)
    {
        List<long> RewardInfoTIDList = new List<long>();

        //최우선
        long RankTypeTID_First = 0L;
        //차우선
        long RankTypeTID_Second = 0L;

        // GetColumnSameList is given the position ID as a string and returns the IDs of the rows
        // whose TPOS_ID column has that value.
        List<long> tsoID_List = CSVDataParser.Instance.GetColumnSameList("RaidRandomReward", "RAIDRANDOM_REWARD_TPOS_ID", a_tposID.ToString());

        for (int i = 0; i < tsoID_List.Count; i++)
        {
            long enemy_lv_from = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_ENEMYLV_FROM", tsoID_List[i]);
            long enemy_lv_to = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_ENEMYLV_TO", tsoID_List[i]);

            // Both range ends are inclusive: with FROM 10 and TO 20, levels 10 and 20 match but 21
            // does not.
            if (enemy_lv_from <= a_BossLevel && a_BossLevel <= enemy_lv_to)
            {
                long rankType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TYPE", tsoID_List[i]);

                // Rank type 1 and rank type 2 each keep a single row ID, and a later matching row
                // replaces an earlier one. Rank type 0 rows are all appended in table order.
                if (rankType == 1L)
                {
                    RankTypeTID_First = tsoID_List[i];
                }
                else if(rankType == 2L)
                {
                    RankTypeTID_Second = tsoID_List[i];
                }
                else if(rankType == 0L)
                {
                    RewardInfoTIDList.Add(tsoID_List[i]);
                }
            }
        }

        
        // The order of these two inserts matters. For rank 0 rows [B, D] with rank 2 row C and
        // rank 1 row A, inserting C gives [C, B, D], and inserting A then gives [A, C, B, D]. A
        // slot still at 0 is skipped.
        if (RankTypeTID_Second > 0)
        {
            RewardInfoTIDList.Insert(0, RankTypeTID_Second);
        }

        if (RankTypeTID_First > 0)
        {
            RewardInfoTIDList.Insert(0, RankTypeTID_First);
        }
        

        return RewardInfoTIDList;
    }

    /// <summary>
    /// Builds an entry's heading. Rank types 1 and 2 each get a fixed localized string. Rank type 0
    /// uses a localized string as a format filled with the row's rank range. Any other rank type
    /// returns an empty string.
    /// </summary>
    private string GetRewardName(long rewardTID)
    {
        string value = string.Empty;

        long rankType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TYPE",  rewardTID);

        if (rankType == 1L)
        {
            value = CSUtils.GetLocalString("CSG46_10__2");
        }
        else if (rankType == 2L)
        {
            value = CSUtils.GetLocalString("CSG46_10__3");
        }
        else if (rankType == 0L)
        {
            value = CSUtils.GetLocalString("CSG46_10__4");

             long rankFrom = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_FROM", rewardTID);
             long rankTo = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TO", rewardTID);

             string rankInfo = string.Empty;

             // Equal ends show a single number, so FROM 3 and TO 3 give "3". Otherwise a tilde
             // range is shown, so FROM 4 and TO 10 give "4~10".
             if (rankFrom == rankTo)
             {
                 rankInfo = rankFrom.ToString();
             }
             else
             {
                 rankInfo = rankFrom + "~" + rankTo;
             }

             // The localized string is the format and rankInfo its only argument.
             value = string.Format(value, rankInfo);
        }

        return value;
    }





    /// <summary>
    /// Entry point for showing the list. The ID and level must be stored before UpdateList runs,
    /// because UpdateList reads both fields.
    /// </summary>
    public void InitUI(long a_BossTposID, long a_BossLevel = 1)
    {
        m_BossTposID = a_BossTposID;
        m_BossLevel = a_BossLevel;

        UpdateList();
    }
}

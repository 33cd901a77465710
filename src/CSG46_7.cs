/*
 * Builds a raid screen for the nation picked from the dungeon state's JewelNationTID: a boss
 * header, summon details, attack and summon buttons, and a ranked list of players' attack counts
 * and accumulated damage. InitUIManager ties named controls to Onxxx_ handlers, each of which
 * returns a string plus a ScriptNameType that says how to use it (text, image, texture or
 * nothing). The shared mRaidID is filled in lazily by OnMsg2 from the nation's last raid and then
 * keys most handlers, the reward and ban-skill popups. The nation index is looked up again in each
 * handler from the Nation table rather than cached.
 */
using UnityEngine;

using System.Collections;

using System.Collections.Generic;



public class CSG46_7 : UIManager2
{
    /// <summary>
    /// Raid whose info most handlers read through CSRaidInfo.GetGuildRaidInfo; 0 or below means not
    /// yet resolved, and OnMsg2 keeps trying to resolve it until a raid is found.
    /// </summary>
    private long mRaidID = 0;

    public CSG46_7()
    {
    }

    /// <summary>
    /// Calls Release when Unity destroys the object, so this screen's teardown runs on that path
    /// too.
    /// </summary>
    protected override void OnDestroy()
    {
        Release();
    }

    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    /// <summary>
    /// Maps each named control to the handler that supplies its content, then wires click and
    /// toggle events. The attack button control is in both maps: its handler sets visibility, while
    /// InitButtonHandler sets its click action.
    /// </summary>
    protected override void InitUIManager()
    {
        // Header controls: title plus boss portrait, name, power and HP bar; all of them except
        // the title depend on mRaidID.
        SpecialControlHandler.Add("g46_7_1_1_0_Label", Onxxx_TitleLabel);

        SpecialControlHandler.Add("g46_7_1_2_0_1_1_Sprite", Onxxx_RaidBossIcon);
        SpecialControlHandler.Add("g46_7_1_2_0_2_Name", Onxxx_RaidBossName);
        SpecialControlHandler.Add("g46_7_1_2_0_3_Power", Onxxx_RaidBossPower);
        SpecialControlHandler.Add("g46_7_1_2_0_4_HP", Onxxx_RaidBossHPSlider);

        //buttons
        SpecialControlHandler.Add("g46_7_1_2_5_AttackBtn", Onxxx_g46_7_1_2_3_AttackBtn);
        SpecialControlHandler.Add("g46_7_1_2_5_0_Label", Onxxx_AttackBtnLabel);
        SpecialControlHandler.Add("g46_7_1_2_5_1_Icon", Onxxx_AttackItemIcon);
        SpecialControlHandler.Add("g46_7_1_2_5_2_Count", Onxxx_AttackItemAmount);
        SpecialControlHandler.Add("g46_7_1_2_6_SummonBtn", Onxxx_g46_7_1_2_4_SummonBtn);
        SpecialControlHandler.Add("g46_7_1_2_6_0_Label", Onxxx_SummonBtnLabel);

        //labels
        SpecialControlHandler.Add("g46_7_1_2_1_1_1_0_Rank", Onxxx_RankColumnLabel);
        SpecialControlHandler.Add("g46_7_1_2_1_1_1_1_Name", Onxxx_NameColumnLabel);
        SpecialControlHandler.Add("g46_7_1_2_1_1_1_3_Level", Onxxx_LevelColumnLabel);
        SpecialControlHandler.Add("g46_7_1_2_1_1_1_4_Attempt", Onxxx_TryColumnLabel);
        SpecialControlHandler.Add("g46_7_1_2_1_1_1_5_Point", Onxxx_AccumDmgColumnLabel);
        SpecialControlHandler.Add("g46_7_1_2_1_1_1_6_Info", Onxxx_InfoColumnLabel);

        //content
        SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_0_BG", Onxxx_GridItemBG);
        SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_1_Rank", Onxxx_RaidBossRank);
        SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_3_Name", Onxxx_PlayerName);
        SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_5_Level", Onxxx_PlayerLevel);
        SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_6_Attempt", Onxxx_RaidBossTry);
        SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_7_AccDamage", Onxxx_RaidBossPoint);
        SpecialControlHandler.Add("g46_7_1_2_1_0_1_0_0_8_InfoBtn", Onxxx_PlayerInfoBtn);

        //Reid labels
        SpecialControlHandler.Add("g46_7_1_2_2_0_Label", Onxxx_RaidBossSummonerLabel);
        SpecialControlHandler.Add("g46_7_1_2_2_2_Name", Onxxx_RaidBossSummoner);
        SpecialControlHandler.Add("g46_7_1_2_3_0_Label", Onxxx_RaidBossSummonTimeLabel);
        SpecialControlHandler.Add("g46_7_1_2_3_1_Name", Onxxx_RaidBossSummonTime);
        SpecialControlHandler.Add("g46_7_1_2_4_0_Label", Onxxx_RaidBossLastLabel);
        SpecialControlHandler.Add("g46_7_1_2_4_2_Name", Onxxx_RaidBossLast);

        InitButtonHandler();
        InitToggleHandler();
    }

    /// <summary>
    /// Resolves the raid ID before forwarding the message. The assignment happens ahead of
    /// base.OnMsg2, so anything that call runs already sees the new mRaidID. Once a positive ID is
    /// stored, later messages skip the lookup.
    /// </summary>
    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        if (0 >= mRaidID)
        {
            // Converts the dungeon's JewelNationTID into a nation index through the Nation table's
            // NAT_INDEX column; the same conversion is repeated throughout the file.
            long natIdx = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID);
            CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetLastRaidInfoByNationGID(natIdx);
            // If the nation has no raid yet, mRaidID stays at 0 and the handlers keyed on it
            // return their empty or default values.
            if (null != raidInfo)
            {
                mRaidID = raidInfo.REID;
            }
        }

        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    /// <summary>
    /// Rebuilds the ranking grid from the nation's last raid. The grid is initialized on first use,
    /// emptied, filled with one row per entry of the raid's user deal point list, refreshed once,
    /// and scrolled back to the start. If the grid object or its UIReuseGrid is missing, nothing
    /// happens.
    /// </summary>
    public void UpdateList()
    {
        GameObject contGo = GetGameObject("g46_7_1_2_1_0_1_0_Grid");
        if (null == contGo)
        {
            return;
        }

        UIReuseGrid gridInfo = contGo.GetComponent<UIReuseGrid>();
        if (null == gridInfo)
        {
            return;
        }
        if (false == gridInfo.IsInit())
        {
            // InitData is only called the first time, so later calls reuse the same grid setup.
            gridInfo.InitData(null);
        }

        // Clearing first keeps repeated UpdateList calls from appending duplicate rows.
        gridInfo.ClearItem(false);

        // This looks up the last raid directly instead of using mRaidID, so the list follows the
        // nation's latest raid even before OnMsg2 has run.
        long natIdx = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID);
        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetLastRaidInfoByNationGID(natIdx);
        if (null != raidInfo)
        {
            List<long> dealPointList = raidInfo.GetMyGuildraidInfoUserDealPoint();
            for (int i = 0; i < dealPointList.Count; ++i)
            {
                UIReuseContentsData cont = new UIReuseContentsData();
                cont.SetKeyValue(dealPointList[i]); // 플레이어 aid
                // Each row carries the raid ID as KeyName and the player as KeyValue.
                // Onxxx_RaidBossTry and Onxxx_RaidBossPoint pass exactly this pair to
                // GetMyGuildRaidUserDealPoint.
                cont.SetKeyName(raidInfo.REID); // Reid
                // Passes the 1-based list position, so the first entry gets 1, the second 2, and
                // so on.
                cont.SetParam(i + 1, 0);
                gridInfo.AddItem(cont, false);
            }

            // All cells are refreshed together after every row has been added.
            gridInfo.UpdateAllCellData();
        }

        // The scroll view is reset even when there is no raid info and the grid was left empty.
        UIReuseScrollView view = gridInfo.GetComponentInParent<UIReuseScrollView>();
        if (view)
        {
            view.ResetPosition();
        }
    }

    /// <summary>
    /// Binds each button control to a method of this class by name; the names must match the
    /// methods exactly, including OnClicRewardInfoBtn.
    /// </summary>
    protected void InitButtonHandler()
    {
        EventButtonAdder("g46_7_1_1_1_CloseBtn", "OnBackButton");
        EventButtonAdder("g46_7_1_2_0_5_RewardBtn", "OnClicRewardInfoBtn");
        EventButtonAdder("g46_7_1_2_5_AttackBtn", "OnClickAttackBtn");
        EventButtonAdder("g46_7_1_2_6_SummonBtn", "OnClickSummonBtn");
    }

    protected void InitToggleHandler()
    {
        // The ban-skill toggle reaches OnChangeBanSkill with parameter 0.
        EventToggleAdder("g46_7_1_2_7_Banskill", "OnChangeBanSkill", 0);
    }

    private void OnClickPlayerInfoBtn(GameObject a_GO)
    {
        UIContents comp = a_GO.GetComponent<UIContents>();
        if (null != comp)
        {
            long aid = comp.GetKeyValue();
            if (0 <= aid)
            {
            }
        }
    }

    /// <summary>
    /// Opens the reward popup for the current raid's troop position, passing 1 as its second
    /// argument. Nothing opens while mRaidID has no matching raid info.
    /// </summary>
    private void OnClicRewardInfoBtn()
    {
        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
        if (null != raidInfo)
        {
            long tposId = raidInfo.TroopPosID;
            // The cast assumes the prefab opened under "g46_10" returns a CSG46_10.
            CSG46_10 rewardUi = (CSG46_10)TSingleton<UIPrefabManager>.Instance.UIOpen("g46_10", true, false);
            rewardUi.InitUI(tposId, 1);
        }
    }

    /// <summary>
    /// Clicking attack goes straight to the attack request; the two computed indices are not used.
    /// </summary>
    private void OnClickAttackBtn()
    {
        long natDungeonIdx = LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID;
        long natIdx = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID);

        OnCheckSquadFormationStateConfirm();
    }

    /// <summary>
    /// Asks the dungeon manager to summon a raid for this nation once the player's accumulated
    /// reputation reaches 10000, then closes this screen by its own object name. For example, 9999
    /// points does nothing and 10000 sends the request.
    /// </summary>
    private void OnClickSummonBtn()
    {
        long natDungeonIdx = LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID;
        long natIdx = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID);

        int repNeedPoint = 10000;
        int ownedRepPoint = 0;
        // Reads the reputation of the local player's nation for the raid's nation index; if none
        // is returned, the owned points stay 0 and the summon is refused.
        LanvoTra.PlayerData.CSReputation reputation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetReputation(natIdx);
        if (null != reputation)
        {
            ownedRepPoint = (int)reputation.GetVarValue(SGDefine.ECSREPUTATIONVAR.ACC);
        }

        // Same threshold as Onxxx_g46_7_1_2_4_SummonBtn, which greys the button out below it; the
        // click checks it again.
        if (repNeedPoint <= ownedRepPoint)
        {
            LanvoTra.PlayerData.DungeonManager.Instance.RequestSummonRaid(natIdx);
            TSingleton<UIPrefabManager>.Instance.UIDelete(this.name);
        }
    }

    /// <summary>
    /// Sends an attack request in the dungeon against whatever object is currently selected on the
    /// local map view, not against an ID held by this screen.
    /// </summary>
    public void OnCheckSquadFormationStateConfirm()
    {
        long toId = CSLocalMapViewController.Instance.SelectObectID;

        MelbeTra.GUIManager.Instance.RequestAttackInDungeon(toId);
    }

    /// <summary>
    /// While the toggle is on, the ban-skill popup "g46_12" is opened for the raid's troop
    /// position; switching it off deletes that popup. Without toggle or raid info nothing happens,
    /// so the popup's state can drift from the toggle.
    /// </summary>
    private void OnChangeBanSkill(int a_Param, GameObject a_GO)
    {
        if (null != a_GO)
        {
            UIToggle toggle = a_GO.GetComponent<UIToggle>();
            if (null != toggle)
            {
                CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
                if (null != raidInfo)
                {
                    long tposId = raidInfo.TroopPosID;

                    if (toggle.value)
                    {                        
                        CSG46_12 banSkilUi = (CSG46_12)TSingleton<UIPrefabManager>.Instance.UIOpen("g46_12", true, false);
                        banSkilUi.InitUI(tposId, 1);
                    }
                    else
                    {
                        TSingleton<UIPrefabManager>.Instance.UIDelete("g46_12");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks one of two localized title templates depending on whether this nation already has a
    /// summoned raid, and then fills in the nation group's name. With a nation index of 0 or less
    /// the title is empty.
    /// </summary>
    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        string retValue = string.Empty;

        long natIdx = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID);
        if (0 < natIdx)
        {
            bool isSummonedRaidNation = LanvoTra.PlayerData.DungeonManager.Instance.IsSummonRaidByNationGID(natIdx);
            string natName = CSVDataParser.Instance.GetKoreanName("NationGroup", "NATG_NAME", natIdx);
            if (isSummonedRaidNation)
            {
                retValue = CSUtils.GetLocalString("CSG46_7__15");
            }
            else
            {
                retValue = CSUtils.GetLocalString("CSG46_7__1");
            }

            // The chosen template is used as a format string with the nation name as {0}.
            retValue = string.Format(retValue, natName);
        }

        return retValue;
    }

    private string Onxxx_ExchangeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG46_6__2");
    }

    private string Onxxx_BtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG46_6__3");
    }

    /// <summary>
    /// Shows the attack button only while the nation has a summoned raid; its empty string with
    /// ScriptNameType.None sets no text.
    /// </summary>
    private string Onxxx_g46_7_1_2_3_AttackBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string buttonLabel = string.Empty;
        long natIdx = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID);

        bool isSummonedRaidNation = LanvoTra.PlayerData.DungeonManager.Instance.IsSummonRaidByNationGID(natIdx);
        cgo.SetActive(isSummonedRaidNation);

        return buttonLabel;
    }

    private string Onxxx_AttackBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG46_7__12");
    }

    /// <summary>
    /// Always returns the same icon path for the item that an attack costs.
    /// </summary>
    private string Onxxx_AttackItemIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;
        return "Img/CompulsoryImg/Icon/Icon_64_JewelOrder";
    }

    /// <summary>
    /// Shows how many orders an attack needs, read from the TroopsPosition table's TPOS_NEED_ORDER
    /// for the raid's troop position and formatted as a currency string.
    /// </summary>
    private string Onxxx_AttackItemAmount(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
        if (null != raidInfo)
        {
            long tposId = raidInfo.TroopPosID;
            long needOrder = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", tposId);
            retValue = CSUtils.Instance.GetString_Currency(needOrder);
        }

        return retValue;
    }

    /// <summary>
    /// The summon button is the counterpart of the attack button: shown only while no raid is
    /// summoned, and when shown it is set to disabled if accumulated reputation is under 10000.
    /// Nothing here sets it back to enabled.
    /// </summary>
    private string Onxxx_g46_7_1_2_4_SummonBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string buttonLabel = string.Empty;

        long natIdx = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", LanvoTra.PlayerData.DungeonManager.Instance.JewelNationTID);
        bool isSummonedRaidNation = LanvoTra.PlayerData.DungeonManager.Instance.IsSummonRaidByNationGID(natIdx);
        cgo.SetActive(!isSummonedRaidNation);

        // activeSelf reflects the SetActive call just above, so the reputation check only runs
        // when the button is shown.
        if (cgo.activeSelf)
        {
            int repNeedPoint = 10000;
            int ownedRepPoint = 0;
            LanvoTra.PlayerData.CSReputation reputation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetReputation(natIdx);
            if (null != reputation)
            {
                ownedRepPoint = (int)reputation.GetVarValue(SGDefine.ECSREPUTATIONVAR.ACC);
            }

            if (repNeedPoint > ownedRepPoint)
            {
                TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
            }
        }

        return buttonLabel;
    }

    private string Onxxx_SummonBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG46_7__13");
    }

    /// <summary>
    /// Returns the boss portrait texture name. It starts from a fixed default portrait, which is
    /// kept when there is no raid info or the troop position has no positive commander ID.
    /// </summary>
    private string Onxxx_RaidBossIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.TextureName;

        string illuName = string.Empty;
        illuName = "CMD_00208_MR";

        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
        if (null != raidInfo)
        {
            long tposId = raidInfo.TroopPosID;
            // The boss is the commander listed in the TroopsPosition table's TPOS_GENERAL_CMD
            // column for the raid's troop position.
            long cmdId = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", tposId);
            if (0 < cmdId)
            {
                illuName = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", cmdId);
            }
        }

        return illuName;
    }

    /// <summary>
    /// Resolves the boss name along the same troop position to commander path as the portrait;
    /// empty when either lookup fails.
    /// </summary>
    private string Onxxx_RaidBossName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string bossName = string.Empty;
        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
        if (null != raidInfo)
        {
            long tposId = raidInfo.TroopPosID;
            long cmdId = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", tposId);
            if (0 < cmdId)
            {
                bossName = CSCMDBasicInfo.Instance.GetCMDName_BYTID(cmdId);
            }
        }

        return bossName;
    }

    /// <summary>
    /// The power text is the localized TPOS_ADVICE entry for the raid's troop position.
    /// </summary>
    private string Onxxx_RaidBossPower(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string bossPower = string.Empty;

        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
        if (null != raidInfo)
        {
            long tposId = raidInfo.TroopPosID;
            bossPower = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_ADVICE", tposId);
        }

        return bossPower;
    }

    /// <summary>
    /// Every refresh of the HP control first stops any running UpdateHP coroutine, so refreshes
    /// never stack. A new one is started only if the map's selected object exists as a dungeon
    /// troop; otherwise the bar is set to 0.
    /// </summary>
    private string Onxxx_RaidBossHPSlider(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string value = string.Empty;

        long toId = CSLocalMapViewController.Instance.SelectObectID;

        // Stopping by string name only affects coroutines started by name, which matches the
        // StartCoroutine call below.
        StopCoroutine("UpdateHP");
        LanvoTra.PlayerData.DunTroopsObject dungeonTroops = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(toId);
        if (null != dungeonTroops)
        {
            StartCoroutine("UpdateHP", toId);
        }
        else
        {
            UISlider hpSlider = cgo.GetComponent<UISlider>();
            if (hpSlider)
            {
                hpSlider.value = 0.0f;
            }
        }

        return value;
    }

    /// <summary>
    /// Polls the target troop's current HP every 0.3 seconds and shows it on the bar and its value
    /// label. If the troop or either control or component is missing, it ends at once.
    /// </summary>
    private IEnumerator UpdateHP(long a_TargetTOID)
    {
        LanvoTra.PlayerData.DunTroopsObject toObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(a_TargetTOID);
        if (null == toObj)
        {
            yield break;
        }

        GameObject hpSliderObj = GetGameObject("g46_7_1_2_0_4_HP");
        if (null == hpSliderObj)
        {
            yield break;
        }

        GameObject hpValueObj = GetGameObject("g46_7_1_2_0_4_2_Value");
        if (null == hpValueObj)
        {
            yield break;
        }

        UISlider slider = hpSliderObj.GetComponent<UISlider>();
        if (null == slider)
        {
            yield break;
        }

        UILabel label = hpValueObj.GetComponent<UILabel>();
        if (null == label)
        {
            yield break;
        }

        long hp = toObj.GetVarValue(SGDefine.ECSFORCESVAR.CUR_HP);
        // One WaitForSeconds instance is created and yielded on every pass instead of allocating a
        // new one each loop.
        WaitForSeconds waiSeconds = new WaitForSeconds(0.3f);
        while (toObj != null)
        {
            hp = toObj.GetVarValue(SGDefine.ECSFORCESVAR.CUR_HP);
            // CUR_HP is treated as a percentage: an HP of 45 gives a bar value of 0.45 and the
            // text "45%".
            slider.value = hp / 100.0f;
            label.text = hp + "%";

            yield return waiSeconds;
        }

        yield return null;
    }

    private string Onxxx_RaidBossSummonerLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG46_7__2");
    }

    /// <summary>
    /// Name of the player who summoned the raid, looked up from CallerAID; empty without raid info.
    /// </summary>
    private string Onxxx_RaidBossSummoner(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;

        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
        if (null != raidInfo)
        {
            long aid = raidInfo.CallerAID;
            retValue = CSUsersInfo.Instance.GetPlayerName(aid);
        }

        return retValue;
    }

    private string Onxxx_RaidBossSummonTimeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG46_7__3");
    }

    /// <summary>
    /// Formats the raid's spawn time as month/day and 24-hour time, for example "03/07, 14:05".
    /// </summary>
    private string Onxxx_RaidBossSummonTime(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;

        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
        if (null != raidInfo)
        {
            long time = raidInfo.spawnTime;
            retValue = string.Format("{0:MM/dd, HH:mm}", CSUtils.GetConvertedDateTimeFromLong(time));
        }

        return retValue;
    }

    private string Onxxx_RaidBossLastLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        return CSUtils.GetLocalString("CSG46_7__4");
    }

    /// <summary>
    /// Name of the last attacker. A LastAID of 0 or below shows "-", while missing raid info shows
    /// an empty string.
    /// </summary>
    private string Onxxx_RaidBossLast(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;

        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
        if (null != raidInfo)
        {
            long aid = raidInfo.LastAID;
            if (0 < aid)
            {
                retValue = CSUsersInfo.Instance.GetPlayerName(aid);
            }
            else
            {
                retValue = "-";
            }
        }

        return retValue;
    }

    private string Onxxx_RankColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        retValue = CSUtils.GetLocalString("CSG46_7__5");

        return retValue;
    }

    private string Onxxx_NameColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        retValue = CSUtils.GetLocalString("CSG46_7__6");

        return retValue;
    }

    private string Onxxx_ForceColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        retValue = CSUtils.GetLocalString("CSG46_7__7");

        return retValue;
    }

    private string Onxxx_LevelColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        retValue = CSUtils.GetLocalString("CSG46_7__8");

        return retValue;
    }

    private string Onxxx_TryColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        retValue = CSUtils.GetLocalString("CSG46_7__9");

        return retValue;
    }

    private string Onxxx_AccumDmgColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        retValue = CSUtils.GetLocalString("CSG46_7__10");

        return retValue;
    }

    private string Onxxx_InfoColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        retValue = CSUtils.GetLocalString("CSG46_7__11");

        return retValue;
    }

    private string Onxxx_RewardColumnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        retValue = CSUtils.GetLocalString("CSG46_7__14");

        return retValue;
    }

    /// <summary>
    /// Builds the rank cell from the first row parameter plus a localized suffix; rows without a
    /// positive player key or without parameters stay empty.
    /// </summary>
    private string Onxxx_RaidBossRank(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;

        if (0 < keyValue && null != xxxPar && 0 < xxxPar.Count)
        {
            long rank = xxxPar[0];
            retValue = rank + CSUtils.GetLocalString("CSG31_1__22");
        }

        return retValue;
    }

    /// <summary>
    /// Attack count for the row's raid (KeyVar) and player (keyValue). If both keys are positive
    /// but no record exists, it shows "0" rather than an empty cell.
    /// </summary>
    private string Onxxx_RaidBossTry(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;

        if (0 < KeyVar && 0 < keyValue)
        {
            CSRaidInfo.MyGuildRaidUserDealPoint userInfo = CSRaidInfo.Instance.GetMyGuildRaidUserDealPoint(KeyVar, keyValue);

            long attCount = 0L;
            if (null != userInfo)
            {
                attCount = userInfo.attackCount;
            }

            retValue = attCount.ToString();
        }

        return retValue;
    }

    /// <summary>
    /// Accumulated damage for the same raid and player pair, formatted as currency; a missing
    /// record shows zero.
    /// </summary>
    private string Onxxx_RaidBossPoint(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;

        if (0 < KeyVar && 0 < keyValue)
        {
            CSRaidInfo.MyGuildRaidUserDealPoint userInfo = CSRaidInfo.Instance.GetMyGuildRaidUserDealPoint(KeyVar, keyValue);

            long dmgPoint = 0L;
            if (null != userInfo)
            {
                dmgPoint = userInfo.dealPoint;
            }

            retValue = CSUtils.Instance.GetString_Currency(dmgPoint);
        }

        return retValue;
    }

    /// <summary>
    /// Disables the info button on the local player's own row; other rows keep their state.
    /// </summary>
    private string Onxxx_PlayerInfoBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        string retValue = string.Empty;

        if (0 < keyValue && keyValue == CSPlayer.Instance.GetAID())
        {
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
        }

        return retValue;
    }

    /// <summary>
    /// Alternates the row background by the parity of the first row parameter: 2 gives "UI_1704", 3
    /// gives "UI_1705". Without parameters no image name is returned.
    /// </summary>
    private string Onxxx_GridItemBG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.ImageName;

        string retValue = string.Empty;
        if (null != xxxPar && 0 < xxxPar.Count)
        {
            long index = xxxPar[0];
            if (0 == (index % 2))
            {
                retValue = "UI_1704";
            }
            else
            {
                retValue = "UI_1705";
            }
        }

        return retValue;
    }

    /// <summary>
    /// Player name for the row's key; empty when the key is 0 or below.
    /// </summary>
    private string Onxxx_PlayerName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        if (0 < keyValue)
        {
            retValue = CSUsersInfo.Instance.GetPlayerName(keyValue);
        }

        return retValue;
    }

    private string Onxxx_PlayerForce(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        if (0 < keyValue)
        {
        }

        return retValue;
    }

    /// <summary>
    /// Player level for the row's key; empty when the key is 0 or below.
    /// </summary>
    private string Onxxx_PlayerLevel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string retValue = string.Empty;
        if (0 < keyValue)
        {
            retValue = CSUsersInfo.Instance.GetPlayerLevel(keyValue).ToString();
        }

        return retValue;
    }

    /// <summary>
    /// Finds the reward tier for a player rank among the RaidRandomReward rows whose
    /// RAIDRANDOM_REWARD_TPOS_ID matches the raid's troop position. Only rows with rank type 0 are
    /// considered, and the first whose inclusive range holds the rank wins. It returns 0 when there
    /// is no raid info or no match.
    /// </summary>
    private int GetRewardRank(long playerRank)
    {
        int retValue = 0;

        CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(mRaidID);
        if (null != raidInfo)
        {
            long tposId = raidInfo.TroopPosID;

            List<long> rewardIndexList = CSVDataParser.Instance.GetColumnSameList("RaidRandomReward", "RAIDRANDOM_REWARD_TPOS_ID", tposId.ToString());
            for (int i = 0; i < rewardIndexList.Count; ++i)
            {
                long rewardIdx = rewardIndexList[i];

                long rankType = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TYPE", rewardIdx);
                long rankFrom = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_FROM", rewardIdx);
                long rankTo = CSVDataParser.Instance.GetCSVIntData("RaidRandomReward", "RAIDRANDOM_REWARD_RANK_TO", rewardIdx);
                if (0 != rankType)
                {
                    continue;
                }

                if (rankFrom <= playerRank && playerRank <= rankTo)
                {
                    // The tier is the row's 1-based place in the full list, skipped rows included.
                    // With rows [type 0, 1..1] and [type 0, 2..5], rank 3 gives 2.
                    retValue = i + 1;
                    break;
                }
            }
        }

        return retValue;
    }

    /// <summary>
    /// Maps tiers 1 to 5 onto fixed sprite names; any other value, including the 0 from
    /// GetRewardRank, yields an empty string.
    /// </summary>
    private string GetRewardIcon(int rewardRank)
    {
        string retValue = string.Empty;

        switch (rewardRank)
        {
            case 1:
                retValue = "UI_1829";
                break;
            case 2:
                retValue = "UI_1830";
                break;
            case 3:
                retValue = "UI_1831";
                break;
            case 4:
                retValue = "UI_1885";
                break;
            case 5:
                retValue = "UI_1886";
                break;
        }

        return retValue;
    }
}

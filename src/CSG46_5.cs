/*
 * Drives a dungeon HUD. InitUIManager maps control names to handlers, and each handler either
 * returns a string or sets a slider; InitButtonHandler maps buttons to click methods. Handlers
 * read player totals from CSPlayer, the current nation from DungeonManager.JewelNationTID, and a
 * troops object from DungeonManager by the id that arrives as a_KeyValue. OpenInfoUI sends that id
 * to the g46_5_0 target panel and CloseInfoUI hides the panel. The UpdateHP coroutine refreshes
 * the panel's HP bar; one handler restarts it for each target, and OnDisable and OnDestroy stop
 * it. The reputation handlers share a 10000 cap and the m_ReputeEffect highlight, which this class
 * both creates and destroys.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MelbeTra;
using LanvoTra.PlayerData;
////////////////////////////////////////////////////////////////////////////////////
//permanent block LocalWorldInfo
public class CSG46_5 : CSHUDController
{
    /// <summary>
    /// Highlight effect shown while the nation reputation is at the 10000 cap.
    /// Onxxx_ReputationProgress creates it once, and it is destroyed when reputation falls below
    /// the cap or in OnDestroy.
    /// </summary>
    private GameObject m_ReputeEffect = null;
    //////////////////////////////////////////////////
    long m_TargetAID;
    long m_TargetTOID;
    //////////////////////////////////////////////////
    protected override void OnDestroy()
    {
        //UI Release

        this.Release();

        // The coroutine must be stopped by name because UpdateHP is started with the string
        // overload of StartCoroutine, and Unity's StopCoroutine(string) only stops coroutines
        // started that way.
        StopCoroutine("UpdateHP");

        // Tears down the reputation highlight this HUD created, so it does not outlive the HUD.
        GameObject.DestroyImmediate(m_ReputeEffect);
    }

    public void OnDisable()
    {
        // Stops the HP polling loop when the component is disabled, so no slider writes happen
        // until a handler starts it again.
        StopCoroutine("UpdateHP");
    }

    protected override void InitUIManager()
    {
        // Each control name is mapped to the handler that returns its text, texture or image path;
        // the colon handler is also reused by the g46_5_2_1_1 and g46_5_2_2_1 labels.
        SpecialControlHandler.Add("g46_5_2_0_1_Label", Onxxx_g46_5_2_0_1_Label);
        SpecialControlHandler.Add("g46_5_2_0_2_Label", Onxxx_g46_5_2_0_2_Label);
        SpecialControlHandler.Add("g46_5_2_0_3_Progress", Onxxx_g46_5_2_0_3_Progress);
        SpecialControlHandler.Add("g46_5_2_1_1_Label", Onxxx_g46_5_2_0_1_Label);
        SpecialControlHandler.Add("g46_5_2_1_2_Label", Onxxx_g46_5_2_1_2_Label);
        SpecialControlHandler.Add("g46_5_2_1_3_Progress", Onxxx_g46_5_2_1_3_Progress);
        SpecialControlHandler.Add("g46_5_2_2_1_Label", Onxxx_g46_5_2_0_1_Label);
        SpecialControlHandler.Add("g46_5_2_2_2_Label", Onxxx_g46_5_2_2_2_Label);
        SpecialControlHandler.Add("g46_5_2_2_3_Progress", Onxxx_g46_5_2_2_3_Progress);
        SpecialControlHandler.Add("g46_5_2_4_0_Label", Onxxx_g46_5_2_4_0_Label);
        SpecialControlHandler.Add("g46_5_2_5_1_Label", Onxxx_g46_5_2_5_1_Label);
        SpecialControlHandler.Add("g46_5_2_6_1_Label", Onxxx_g46_5_2_6_1_Label);
        SpecialControlHandler.Add("g46_5_2_8_Label", Onxxx_NationNameLabel);

        // The g46_5_0 target panel reuses the g38_3_4_6 name, HP and caption handlers, and each of
        // them looks up the troops object by a_KeyValue.
        SpecialControlHandler.Add("g46_5_0_Window", Onxxx_g46_5_0_Window);
        SpecialControlHandler.Add("g46_5_0_1_1_Icon", Onxxx_g46_5_0_1_1_Icon);
        SpecialControlHandler.Add("g46_5_0_3_Name", Onxxx_g38_3_4_6_3_Name);
        SpecialControlHandler.Add("g46_5_0_5_HP", Onxxx_g38_3_4_6_5_HP);
        SpecialControlHandler.Add("g46_5_0_6_0_Name", Onxxx_g38_3_4_6_6_0_Name);
        SpecialControlHandler.Add("g46_5_0_7_0_Name", Onxxx_g38_3_4_6_7_0_Name);

        SpecialControlHandler.Add("g46_5_0_6_1_Icon", Onxxx_g46_5_0_6_1_Icon);
        SpecialControlHandler.Add("g46_5_0_6_2_Count", Onxxx_g46_5_0_6_2_Count);

        // The reputation icon, progress bar and percent label all depend on
        // DungeonManager.JewelNationTID and show nothing useful while it is 0 or below.
        SpecialControlHandler.Add("g46_5_1_Window", Onxxx_g46_5_1_Window);
        SpecialControlHandler.Add("g46_5_1_0_0_1_Icon", Onxxx_BossIcon);
        SpecialControlHandler.Add("g46_5_1_0_1_Slider", Onxxx_ReputationProgress);
        SpecialControlHandler.Add("g46_5_1_0_1_2_Value", Onxxx_ReputationValue);

        // Buttons are wired after all control handlers have been registered.
        InitButtonHandler();
    }

    public override void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // Removes this window from the UI stack before the base class processes the message.
        TSingleton<UIPrefabManager>.Instance.RemoveUIStack(gameObject.name);
        base.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }
    //----------------------------------------------------
    /// <summary>
    /// 버튼 이벤트 핸들러 등록.
    /// </summary>
    //----------------------------------------------------
    protected void InitButtonHandler()
    {
        EventButtonAdder("g46_5_2_0_0_Btn", "OnClick_OrderBtn");
        EventButtonAdder("g46_5_2_1_0_Btn", "OnClick_TroopsBtn");
        EventButtonAdder("g46_5_2_3_0_Btn", "OnClick_LetterBtn");
        EventButtonAdder("g46_5_2_4_LeaveBtn", "OnClick_LeaveBtn");
        EventButtonAdder("g46_5_1_0_0_0_BG", "OnClickReputeIcon");

        EventButtonAdder("g46_5_1_1_AutoSelectBtn", "OnClick_AutoSelectBtn");

        // These two buttons use the GameObject variant, so the click handler receives the pressed
        // button and can read the target id from its UIContents.
        EventButtonAdder_ParamGameObject("g46_5_0_6_AttackBtn", "OnClick_AttackBtn");
        EventButtonAdder_ParamGameObject("g46_5_0_7_InfoBtn", "OnClick_Info");
    }

    //-여명석보두
    //이동력 구매 버튼
    private void OnClick_OrderBtn()
    {
        // The required jewel amount comes from CSPlayer and is passed, together with 100L, as the
        // arguments of the SYS_RECHARGE_JEWELORDER message.
        long reqJewelCount = CSPlayer.Instance.GetReqGoldJewelOrder();
        MsgSystem.Instance.OnMsg("SYS_RECHARGE_JEWELORDER", new object[] { reqJewelCount, 100L });
    }
    //-전투병력
    //전투병력 열기
    private void OnClick_TroopsBtn()
    {
        //열기
        GUIManager.Instance.OpenSubMenu(100);	// 두번 이전의 UI로 가기.
        // Opens the barracks window only after OpenSubMenu(100) has run.
        GUIManager.Instance.Open_5390_WIN_Barracks();
    }
    //-보상
    //메일버튼
    private void OnClick_LetterBtn()
    {
        // The button toggles the mailbox. If its window is found it is deleted; otherwise the menu
        // is stepped back and mail is requested through CSGameConnector instead of a window being
        // opened here.
        string FilePath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox");
        BitWindow ChkFile = GUIManager.Instance.FindGUIWindow(FilePath);
        if (ChkFile != null)
        {
            //닫기
            GUIManager.Instance.DeleteGUIObject(FilePath);
        }
        else
        {
            //열기
            GUIManager.Instance.OpenSubMenu(100);	// 두번 이전의 UI로 가기.
            CSGameConnector.Instance.RequestLoadMail();
        }
    }
    /// <summary>
    /// Sends the leave request with argument 1L; the HUD itself changes nothing.
    /// </summary>
    private void OnClick_LeaveBtn()
    {
        //던전에서 나가기 패킷전송
        DungeonManager.Instance.RequestLeaveJewelDun(1L);
    }
    private void OnClickReputeIcon()
    {
        // No message is shown when the nation id is 0 or below.
        long nationTID = DungeonManager.Instance.JewelNationTID;

        if (nationTID > 0)
        {
            // Reputation is looked up by nation index, so the nation TID is first mapped through
            // the NAT_INDEX column of the Nation table.
            long nationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", nationTID);
            long required = 10000L;
            int curRepute = 0;
            CSReputation repute = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetReputation(nationIndex);

            if (repute != null)
            {
                // Unlike the progress handlers, this value is not clamped. Any reading of 10000 or
                // more, for example 12000, selects the max message.
                curRepute = (int)repute.GetVarValue(21608L);
            }

            //평판도 플레이어가 바라보는 쓰는 평판은 변수 21608

            if (curRepute >= required)
            {
                MsgSystem.Instance.OnMsg("TEXTBOX_DUNGEON_REPUTE_MAX", new object[] { });
            }
            else
            {
                MsgSystem.Instance.OnMsg("TEXTBOX_DUNGEON_REPUTE", new object[] { });
            }
        }
    }
    //자동선택 버튼
    private void OnClick_AutoSelectBtn()
    {
        if (CSUtils.IsDebug())
        {
            Debug.LogError("가까운 적 선택 버튼");
        }
        // Clears the current selection first, so SelectJewelDun starts with no object selected.
        CSLocalMapViewController.Instance.FreeSelectObject();
        CSLocalMapViewController.Instance.SelectJewelDun();
    }

    private void OnClick_AttackBtn(GameObject a_GO)
    {
        // The pressed button's UIContents supplies the target troops object id; if the component
        // is missing, nothing happens.
        UIContents alarmContents = a_GO.GetComponent<UIContents>();

        if (alarmContents != null)
        {
            long targetTOID = alarmContents.GetKeyValue();

            DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(targetTOID);

            if (to != null)
            {
                //DetailState
                long toState = to.GetVarValue(23660L);

                // No attack is requested when var 23660 reads 3, which is the same value at which
                // UpdateHP empties the HP bar.
                if (toState != 3L)
                {
                    //DetailType
                    long toDetailType = to.GetVarValue(23665L);

                    //일반
                    if (toDetailType == 1L)
                    {
                        //토벌 제한
                        long position = to.GetVarValue(23655L);
                        // The cost is looked up in the TroopsPosition table by the object's var
                        // 23655. For example, a cost of 5 with 3 jewel orders shows
                        // SYS_DUNGEON_NOSUPPRESS, while 5 or more sends the attack request.
                        long contentsValue = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NEED_ORDER", position);
                        long curJewelOrder = CSPlayer.Instance.GetMyJewelOrder();
                        //이동력이 충분할때
                        if (curJewelOrder >= contentsValue)
                        {
                            GUIManager.Instance.RequestAttackInDungeon(targetTOID);
                        }
                        else
                        {
                            MsgSystem.Instance.OnMsg("SYS_DUNGEON_NOSUPPRESS");
                        }
                    }
                    else if (toDetailType == 0L) //유저
                    {
                        // Type 0 targets are attacked without a cost check; any other type value
                        // does nothing.
                        GUIManager.Instance.RequestAttackInDungeon(targetTOID);
                    }
                }
            }
        }
    }

    //토벌군
    private void OnClick_Info(GameObject a_GO)
    {
        // Uses the same id lookup as the attack button, and the object's type chooses between a
        // table-driven troops info window and a player info request.
        UIContents alarmContents = a_GO.GetComponent<UIContents>();

        if (alarmContents != null)
        {
            long targetTOID = alarmContents.GetKeyValue();
            DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(targetTOID);

            if (to != null)
            {
                long toDetailType = to.GetVarValue(23665L);

                if (toDetailType == 1L)
                {
                    // Type 1 opens the enemy corps window using the object's own var 23656 and its
                    // position var 23655.
                    long troopsTID = to.GetVarValue(23656L);
                    long toPosition = to.GetVarValue(23655L);

                    GUIManager.Instance.OpenAssetUI_5292_WIN_GoToWarEnemyCorps(troopsTID, toPosition);
                }
                else if (toDetailType == 0L)
                {
                    // The account id comes from DungeonManager here, not from var 23654 as in the
                    // icon and name handlers, and no request is made when it is 0 or below.
                    long targetAID = DungeonManager.Instance.GetUserAIDByDunTroopsObject(targetTOID);

                    if (targetAID > 0)
                    {
                        GUIManager.Instance.Request_OtherPlayerInfo(targetAID, FormationType.DEFENSE);
                    }
                }
            }
        }
    }

    //placeholder 설정 함수. special가 중요
    private string Onxxx_g46_5_2_0_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        // Shared by three label controls, and always returns a fixed colon string.
        a_ResultType = ScriptNameType.StringName;
        return ":";
    }

    private string Onxxx_g46_5_2_0_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        string order = string.Empty;
        // Current and maximum jewel order are joined as "current/max", for example "3/10".
        order = CSPlayer.Instance.GetMyJewelOrder() + "/" + CSPlayer.Instance.GetMyMaxJewelOrder();

        return order;
    }

    private string Onxxx_g46_5_2_0_3_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string order = string.Empty;

        // The same "current/max" text is returned with ScriptNameType.None, while the slider is
        // set below.
        order = CSPlayer.Instance.GetMyJewelOrder() + "/" + CSPlayer.Instance.GetMyMaxJewelOrder();

        UISlider slider = a_GO.GetComponent<UISlider>();

        if (slider)
        {
            // The ratio is clamped to 0..1, so a current value above max still shows a full bar;
            // for example, 3 of 10 gives 0.3.
            float progressRatio = (float)CSPlayer.Instance.GetMyJewelOrder() / CSPlayer.Instance.GetMyMaxJewelOrder();
            progressRatio = Mathf.Clamp01(progressRatio);
            slider.value = progressRatio;
        }

        return order;
    }

    private string Onxxx_g46_5_2_1_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // Player data 21024 is read for the id in a_KeyValue. On GlobalVar.ErrorValue the pair
        // becomes 0 and 1, so the label reads "0/1" instead of showing the error value.
        long contain = CSPlayer.Instance.GetPlayerData(a_KeyValue, 21024L);
        long max = CSPlayer.Instance.GetMaxCallUpCount();

        if (contain == GlobalVar.ErrorValue)
        {
            contain = 0;
            max = 1;
        }

        // Both sides are formatted with GetCommaNumberK before being joined with a slash.
        return  GUIManager.Instance.GetCommaNumberK(contain) + "/" + GUIManager.Instance.GetCommaNumberK(max);
    }

    private string Onxxx_g46_5_2_1_3_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string poll = string.Empty;

        // Same read as the label handler above. With the error fallback the ratio is 0/1 = 0, an
        // empty bar, and the returned string stays empty because this control only shows the
        // slider.
        long contain = CSPlayer.Instance.GetPlayerData(a_KeyValue, 21024L);
        long max = CSPlayer.Instance.GetMaxCallUpCount();

        if (contain == GlobalVar.ErrorValue)
        {
            contain = 0;
            max = 1;
        }

        UISlider slider = a_GO.GetComponent<UISlider>();

        if (slider)
        {
            float progressRatio = (float)contain / max;
            progressRatio = Mathf.Clamp01(progressRatio);
            slider.value = progressRatio;
        }

        return poll;
    }

    private string Onxxx_g46_5_2_2_2_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // Same pattern as the 21024 label, using player data 21027 against GetMaxFood.
        long contain = CSPlayer.Instance.GetPlayerData(a_KeyValue, 21027L);
        long max = CSPlayer.Instance.GetMaxFood();

        if (contain == GlobalVar.ErrorValue)
        {
            contain = 0;
            max = 1;
        }

        return GUIManager.Instance.GetCommaNumberK(contain) + "/" + GUIManager.Instance.GetCommaNumberK(max);
    }

    private string Onxxx_g46_5_2_2_3_Progress(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string poll = string.Empty;


        // Mirrors the 21024 progress handler with 21027 and GetMaxFood; for example, 250 of 1000
        // sets the slider to 0.25.
        long contain = CSPlayer.Instance.GetPlayerData(a_KeyValue, 21027L);
        long max = CSPlayer.Instance.GetMaxFood();

        if (contain == GlobalVar.ErrorValue)
        {
            contain = 0;
            max = 1;
        }

        UISlider slider = a_GO.GetComponent<UISlider>();

        if (slider)
        {
            float progressRatio = (float)contain / max;
            progressRatio = Mathf.Clamp01(progressRatio);
            slider.value = progressRatio;
        }

        return poll;
    }

    private string Onxxx_g46_5_2_4_0_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // Fixed localized text from the key CSG46_5__3.
        return CSUtils.GetLocalString("CSG46_5__3");
    }

    private string Onxxx_g46_5_2_5_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // Reads 21019 for player id 0, shows an error reading as 0, and formats the result as
        // currency.
        long value = CSPlayer.Instance.GetPlayerData(0, 21019L);

        if (value == GlobalVar.ErrorValue)
        {
            value = 0;
        }

        return CSUtils.Instance.GetString_Currency(value);
    }

    private string Onxxx_g46_5_2_6_1_Label(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        // Same as the handler above, but for player data 21020.
        long value = CSPlayer.Instance.GetPlayerData(0, 21020L);

        if (value == GlobalVar.ErrorValue)
        {
            value = 0;
        }

        return CSUtils.Instance.GetString_Currency(value);
    }

    private string Onxxx_NationNameLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string nationName = string.Empty;

        // The name stays empty when no nation is set, that is, when the TID is 0 or below.
        long nationTID = DungeonManager.Instance.JewelNationTID;

        if (nationTID > 0)
        {
            nationName = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_PARTS_STRING", nationTID);
        }

        return nationName;
    }

    private string Onxxx_g46_5_0_Window(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        // On mobile the panel moves to a fixed local position; on other platforms the prefab's
        // placement is kept.
        if (GlobalConfig.Instance.IsMobile())
        {
            a_GO.transform.localPosition = new Vector3(-200f, -321f, 0f);
        }

        return null;
    }

    private string Onxxx_g46_5_0_1_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.TextureName;
        string icon = string.Empty;

        // a_KeyValue is the troops object id. An unknown id, or a type other than 0 or 1, yields
        // an empty texture name.
        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);

        if (to != null)
        {
            long toDetailType = to.GetVarValue(23665L);

            if (toDetailType == 1L)
            {
                long toPosition = to.GetVarValue(23655L);
                // For type 1, the position (var 23655) gives the commander TID from
                // TroopsPosition, which then selects the Commander2 portrait; a commander TID of 0
                // or below leaves the icon empty.
                long commanderTID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", toPosition);

                if (commanderTID > 0)
                {
                    icon = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", commanderTID);
                }
            }
            else if (toDetailType == 0L)
            {
                // For type 0, var 23654 is used as the player id, and that player's data 21075 is
                // used as the Commander2 key.
                long targetAID = to.GetVarValue(23654L);
                PlayerInfoManager playerInfoMgr = CSPlayer.Instance.GetPlayerInfo(targetAID);

                if (playerInfoMgr != null)
                {
                    long bodyTID = CSPlayer.Instance.GetPlayerInfo(targetAID).GetPlayerData(0L, 21075L);
                    icon = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", bodyTID);
                }
            }
        }

        return icon;
    }

    private string Onxxx_g38_3_4_6_2_RankIcon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string icon = string.Empty;


        return icon;
    }

    private string Onxxx_g38_3_4_6_3_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string label = "";

        // Type 1 shows the localized TroopsPosition name for var 23655, and type 0 shows the
        // player name for var 23654; any other case gives an empty label.
        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);

        if (to != null)
        {
            long toDetailType = to.GetVarValue(23665L);

            if (toDetailType == 1L)
            {
                long toPosition = to.GetVarValue(23655L);

                label = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", toPosition);
            }
            else if (toDetailType == 0L)
            {
                long targetAID = to.GetVarValue(23654L);

                label = CSUsersInfo.Instance.GetPlayerName(targetAID);
            }
        }

        return label;
    }

    private string Onxxx_g38_3_4_6_4_Power(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string label = string.Empty;



        return label;
    }

    private string Onxxx_g38_3_4_6_5_HP(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;
        string label = string.Empty;

        // Any loop started for a previous target is stopped first, so only one UpdateHP runs and
        // it follows the latest a_KeyValue.
        StopCoroutine("UpdateHP");
        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);

        if (to != null)
        {
            long toDetailType = to.GetVarValue(23665L);

            if (toDetailType == 1L)
            {
                // Both known types poll HP the same way. For other types or an unknown id, no loop
                // runs after the stop above and the bar is left as it was.
                StartCoroutine("UpdateHP", a_KeyValue);
            }
            else if (toDetailType == 0L)
            {
                StartCoroutine("UpdateHP", a_KeyValue);
            }
        }

        return label;
    }

    private string Onxxx_g38_3_4_6_6_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // Layout depends on type: type 1 uses font size 16 raised 10 units, and type 0 uses size
        // 18 at the origin. The text is the same localized CSG46_5__1 string in every case, even
        // without a UILabel.
        UILabel label = a_GO.GetComponent<UILabel>();
        if (label)
        {
            DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);

            if (to != null)
            {
                long detailType = to.GetVarValue(23665L);

                if (detailType == 1L)
                {
                    label.fontSize = 16;
                    a_GO.transform.localPosition = new Vector3(0, 10, 0);
                }
                else if (detailType == 0L)
                {
                    label.fontSize = 18;
                    a_GO.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
        }

        return CSUtils.GetLocalString("CSG46_5__1");
    }

    private string Onxxx_g38_3_4_6_7_0_Name(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;

        // Fixed localized caption from the key CSG46_5__2.
        return CSUtils.GetLocalString("CSG46_5__2");
    }

    private string Onxxx_g46_5_0_6_1_Icon(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.ImageName;

        string icon = string.Empty;

        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);

        if (to != null)
        {
            long toDetailType = to.GetVarValue(23665L);

            if (toDetailType == 1L)
            {
                // Only type 1 targets show the jewel order icon; other types get an empty image
                // name.
                icon = "Img/CompulsoryImg/Icon/Icon_64_JewelOrder";
            }
            else if (toDetailType == 0L)
            {

            }
        }

        return icon;
    }

    private string Onxxx_g46_5_0_6_2_Count(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.StringName;
        string val = string.Empty;

        DunTroopsObject to = DungeonManager.Instance.GetDunTroopsObject(a_KeyValue);

        if (to != null)
        {
            long toDetailType = to.GetVarValue(23665L);

            if (toDetailType == 1L)
            {
                // This holds var 23655, the same key OnClick_AttackBtn uses as position. The
                // returned TPOS_NEED_ORDER text is therefore the same cost the attack button
                // checks against the player's jewel order.
                long troopsTID = to.GetVarValue(23655L);

                val = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_NEED_ORDER", troopsTID);
            }
            else if (toDetailType == 0L)
            {

            }
        }

        return val;
    }

    private IEnumerator UpdateHP(long a_TargetTOID)
    {
        // Each early exit (no object, no HP control, no UISlider) ends the coroutine without
        // touching the bar.
        DunTroopsObject toObj = DungeonManager.Instance.GetDunTroopsObject(a_TargetTOID);

        if (toObj == null)
        {
            yield break;
        }

        GameObject hpSliderObj = GetGameObject("g46_5_0_5_HP");

        if (hpSliderObj == null)
        {
            yield break;
        }

        UISlider slider = hpSliderObj.GetComponent<UISlider>();

        if (slider == null)
        {
            yield break;
        }

        // The bar starts empty until the first poll.
        slider.value = 0f;

        long hp = toObj.GetVarValue(23658L);

        // One WaitForSeconds instance is reused for every 0.3 second wait instead of allocating a
        // new one on each pass.
        WaitForSeconds waitSeconds = new WaitForSeconds(0.3f);

        while (toObj != null)
        {
            // When var 23660 reads 3, the bar is emptied and the loop ends.
            long state = toObj.GetVarValue(23660L);

            if (state == 3L)
            {
                slider.value = 0f;
                break;
            }

            hp = toObj.GetVarValue(23658L);
            // Var 23658 is divided by 100 without a clamp; for example, 75 gives 0.75.
            slider.value = hp / 100f;

            yield return waitSeconds;
        }

        yield return null;
    }

    //국경선에서 보상 부분
    private string Onxxx_g46_5_1_Window(GameObject a_GO, long a_KeyName, long a_KeyValue, out ScriptNameType a_ResultType, List<long> a_Par)
    {
        a_ResultType = ScriptNameType.None;

        if (GlobalConfig.Instance.IsMobile())
        {
            // Mobile-only fixed placement for the reputation panel, as with the target panel.
            a_GO.transform.localPosition = new Vector3(-366f, -296f, 0f);
        }

        return null;
    }

    private string Onxxx_BossIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string image = string.Empty;

        long nationTID = DungeonManager.Instance.JewelNationTID;

        if (nationTID > 0)
        {
            long nationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", nationTID);
            // The image path is the fixed folder plus the NationGroup NATG_IMG_REPUTE entry for
            // the nation's index; it stays empty when no nation is set.
            image = "SecondBundles/Img/JewelNation/DescImg/" + CSVDataParser.Instance.GetCSVData("NationGroup", "NATG_IMG_REPUTE", nationIndex);
        }

        return image;
    }

    private string Onxxx_ReputationProgress(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        string image = string.Empty;

        long nationTID = DungeonManager.Instance.JewelNationTID;

        if (nationTID > 0)
        {
            long nationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", nationTID);
            long required = 10000L;
            int curRepute = 0;
            // Reputation var 21608 is clamped to 0..10000, so 2500 sets the slider to 0.25, and a
            // missing reputation stays at 0.
            CSReputation repute = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetReputation(nationIndex);
    
            if (repute != null)
            {
                curRepute = (int)repute.GetVarValue(21608L);
                curRepute = Mathf.Clamp(curRepute, 0, (int)required);
            }

            /////////////////////////////
            UISlider slider = cgo.GetComponent<UISlider>();

            if (slider)
            {
                slider.value = (float)curRepute / required;
            }

            // The null check keeps a single highlight while reputation is at the cap. The
            // highlight is spawned at this control's world position with a scale of 1.2, and
            // destroyed as soon as reputation reads below the cap.
            if (curRepute >= required)
            {
                if (m_ReputeEffect == null)
                {
                    m_ReputeEffect = TSingleton<CSEffectManager>.Instance.OnPlay("Effect/Environment/IconHighlight/eff_timepvp_icon", Vector3.zero);
                    m_ReputeEffect.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    m_ReputeEffect.transform.localPosition = new Vector3(cgo.transform.position.x, cgo.transform.position.y, cgo.transform.position.z);
                }
            }
            else
            {
                if (m_ReputeEffect != null)
                {
                    GameObject.DestroyImmediate(m_ReputeEffect);
                }
            }
        }

        return image;
    }

    private string Onxxx_ReputationValue(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string value = string.Empty;

        long nationTID = DungeonManager.Instance.JewelNationTID;

        if (nationTID > 0)
        {
            long nationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", nationTID);
            long required = 10000L;
            int curRepute = 0;
            CSReputation repute = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetReputation(nationIndex);

            if (repute != null)
            {
                curRepute = (int)repute.GetVarValue(21608L);
                curRepute = Mathf.Clamp(curRepute, 0, (int)required);
            }

            // Float division followed by truncation: 2500 gives 25%, and 9999 gives 99.99
            // truncated to 99%, so 100% appears only at the cap.
            long percent = (long)((float)curRepute / required * 100f);

            value = percent + "%";
        }

        return value;
    }
    /////////////////////////////////////////////////////
    public void OpenInfoUI(long targetTOID)
    {
        GameObject infoWindow = GetGameObject("g46_5_0_Window");

        // Asks UIPrefabManager to update the g46_5_0_Window control of the g46_5 UI, passing
        // targetTOID in the key-value slot that the panel's handlers read as a_KeyValue.
        TSingleton<UIPrefabManager>.Instance.SendMsg(string.Empty, "g46_5", UIMessage.UI_UPDATE_PAR_GAMEOBJECT, 0L, targetTOID, "g46_5_0_Window");
    }

    /////////////////////////////////////////////////////
    public void CloseInfoUI()
    {
        // Hides the same panel with a disable message; no id is needed.
        TSingleton<UIPrefabManager>.Instance.SendMsg(string.Empty, "g46_5", UIMessage.UI_DISABLEACTIVE_GAMEOBJECT, 0L, 0L, "g46_5_0_Window");
    }

    /////////////////////////////////////////////////////
    /// <summary>
    /// 우편물의 알림표시 설정
    /// </summary>
    public void UpdateAlarm(bool state)
    {
        // Nothing happens if the alarm control is not found.
        GameObject alarmObj = GetGameObject("g46_5_2_3_1_Alarm");

        if (alarmObj)
        {
            TweenAlpha ta = alarmObj.GetComponent<TweenAlpha>();
            UIBasicSprite us = alarmObj.GetComponent<UIBasicSprite>();

            if (state)
            {
                us.enabled = true;
                ta.enabled = true;
            }
            else
            {
                us.enabled = false;
                ta.enabled = false;
                // When hiding, alpha is reset to the tween's from value, so the sprite starts from
                // the tween's start value when it is shown again.
                us.alpha = ta.from;
            }
        }
    }
}

/*
 * A popup for summoning a raid for the nation chosen by DungeonManager's JewelNationTID, open once
 * the player's reputation with that nation reaches 10000. InitUIManager registers content
 * callbacks keyed by control name, then button listeners keyed by method name. Each callback and
 * click handler maps JewelNationTID to a nation index through the "Nation" CSV column NAT_INDEX,
 * so they all follow the current JewelNationTID. The summon button's content callback greys the
 * button out below the threshold, and the click handler checks the same threshold again before
 * sending the request and closing the popup. The reward button opens the g46_10 popup for the raid
 * boss of that nation.
 */
using UnityEngine;
using System.Collections.Generic;
using MelbeTra;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG46_8 : UIManager2  
{
	protected override void OnDestroy()
	{
		Release();
	}

	public override void OnBackButton()
	{
		base.OnBackButton();
	}

	// UI 초기화
	protected override void InitUIManager()
	{
        // 입력값 초기화
        SpecialControlHandler.Add("g46_8_1_1_0_Label", Onxxx_TitleLabel);
        SpecialControlHandler.Add("g46_8_1_2_0_Label", Onxxx_DescLabel);
        SpecialControlHandler.Add("g46_8_1_2_2_SummonBtn", Onxxx_SummonBtn);
        SpecialControlHandler.Add("g46_8_1_2_2_0_Label", Onxxx_SummonBtnLabel);
           
        // Runs after the content callbacks are added, so the summon button has both a state
        // callback and a click listener.
        InitButtonHandler();
	}

	// SpecditialControlHandler에서 처리안한 size Button관련 작업
	protected void InitButtonHandler()
	{
		// add button listener
		EventButtonAdder("g46_8_1_1_1_CloseBtn", "OnBackButton");
        // Listeners are bound by method name as a string, so renaming OnClickSummonBtn or
        // OnClicRewardInfoBtn also needs this string changed.
        EventButtonAdder("g46_8_1_2_2_SummonBtn", "OnClickSummonBtn");
        EventButtonAdder("g46_8_1_2_3_RewardBtn", "OnClicRewardInfoBtn");
    }

    private void OnClickSummonBtn()
    {
        long NTableIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", (long)DungeonManager.Instance.JewelNationTID);
        // 소환하려면 필요한 평판은 1만
        int SummonNeedValueFame = 10000;

        // Stays 0 when the nation has no reputation record, which blocks the summon.
        int MyFameValue = 0;
        CSReputation nationFame = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetReputation(NTableIndex);
        if(nationFame != null)
        {
            // 현재 평판은 GetVarValue에 GlobalDef에서 21608 VarType로 받아옴
            MyFameValue = (int)nationFame.GetVarValue(21608L);
        }

        // 평판 값이 SummonNeedValueFame만큼 있으면 소환 요청
        if (MyFameValue >= SummonNeedValueFame)
        {
            DungeonManager.Instance.RequestSummonRaid(NTableIndex);
            TSingleton<UIPrefabManager>.Instance.UIDelete(name);
        }
    }

    private void OnClicRewardInfoBtn()
    {
        long NTableIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", (long)DungeonManager.Instance.JewelNationTID);
        long MTID = DungeonManager.Instance.GetJewelRaidBossTposID(NTableIndex);
        // A boss ID of 0 or less means there is nothing to show, so the click is ignored.
        if (MTID > 0)
        {
            // The opened prefab is cast to CSG46_10, and InitUI must follow the open so that it
            // gets the boss ID and the raid dungeon type.
            CSG46_10 unit = (CSG46_10)TSingleton<UIPrefabManager>.Instance.UIOpen("g46_10", true, false);
            unit.InitUI(MTID, (long)DBDEF.DungeonType.TYPE_RAID);
        }
    }

    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {

        // 반환되는 리소스 타입을 Xxx로 세팅해준다
        resultType = ScriptNameType.StringName;
        // Stays empty when the nation index is 0 or less, which leaves the title blank.
        string rValue = string.Empty;

        long NTableIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", (long)DungeonManager.Instance.JewelNationTID);

        if(NTableIndex > 0 )
        {
            // NATION_GROUP에 이름 띄우도록, 한국말로 키
            string NationName = CSVDataParser.Instance.GetKoreanName("NationGroup","NATG_NAME", NTableIndex);
            rValue = CSUtils.GetLocalString("CSG46_8__1");
            // The localized template takes the nation name as its first format argument.
            rValue = string.Format(rValue, NationName);

        }

        return rValue;
    }

    private string Onxxx_DescLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // 반환되는 리소스 타입을 Xxx로 세팅해준다
        resultType = ScriptNameType.StringName;

        // Picks the description by comparing JewelNationTID with the BSS_TYPE_RAID value, and any
        // other value gets the default text.
        if (DungeonManager.Instance.JewelNationTID == (int)DBDEF.SERVER_BOSS_RAID_TYPE.BSS_TYPE_RAID)
        {
            return CSUtils.GetLocalString("CSG46_8__2_1");
        }
        else
        {
            return CSUtils.GetLocalString("CSG46_8__2");
        }

    }


    /// <summary>
    /// Returns an empty string with ScriptNameType.None, so this callback only changes the button
    /// state and sets no content.
    /// </summary>
    private string Onxxx_SummonBtn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {

        // 반환되는 리소스 타입을 Xxx로 세팅해준다
        resultType = ScriptNameType.None;
        string rValue = string.Empty;

        long NTableIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", (long)DungeonManager.Instance.JewelNationTID);

        // Must match the threshold in OnClickSummonBtn, or the button state and the click check
        // would disagree.
        int SummonNeedValueFame = 10000;
        int MyFameValue = 0;

        CSReputation nationFame = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetReputation(NTableIndex);
        if (nationFame != null)
        {
            MyFameValue = (int)nationFame.GetVarValue(21608L);
        }


        // 평판 낮으면 버튼 비활성화
        if (MyFameValue < SummonNeedValueFame)
        {
            // Only disables; when reputation is high enough the button's state is left as it is.
            TSingleton<CSUtilManager>.Instance.SetButtonState(cgo, false);
        }


        return rValue;
    }

    private string Onxxx_SummonBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        return CSUtils.GetLocalString("CSG46_8__3");

    }

    

}

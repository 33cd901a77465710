/*
 * A revive prompt: Confirm requests a revive when the player holds at least one revive item
 * (DEF_ITEM_TID_REVIVE). Otherwise it sends the player to the silver tab of the store and runs a
 * special-quest check. Cancel requests leaving the jewel dungeon. Two labels change their text on
 * the same count > 0 test that Confirm uses, so what the prompt says matches what Confirm does.
 * The back key is overridden to do nothing, so only the two buttons end the prompt.
 */
using System.Collections.Generic;
using DBDEF;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSG46_9 : UIManager2
{
    protected override void OnDestroy()
	{
		Release();
	}

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("g46_9_1_0_1_Label", Onxxx_g46_9_1_0_1_Label);
        SpecialControlHandler.Add("g46_9_1_1_0_Label", Onxxx_g46_9_1_1_0_Label);
        // The g45_3-named callbacks are the ones bound to the g46_9_1_2 and g46_9_1_3 labels.
        SpecialControlHandler.Add("g46_9_1_2_0_Label", Onxxx_g45_3_1_3_0_Label);
        SpecialControlHandler.Add("g46_9_1_3_0_Label", Onxxx_g45_3_1_4_0_Label);

        InitButtonHandler();
    }

    /// <summary>
    /// Empty on purpose of the code: the base back behaviour is not run, so the back key cannot
    /// close the prompt.
    /// </summary>
    public override void OnBackButton()
    {
    }

    protected void InitButtonHandler()
    {
		// add button listener
		EventButtonAdder("g46_9_1_2_Btn", "OnClickCancel");
        EventButtonAdder("g46_9_1_3_Btn", "OnClickConfirm");
	}

    private void OnClickConfirm()
    {
       
        // 부활시키려면 필요한 다이아
        long NeedJewel = CSReadOnly.DEF_ITEM_TID_REVIVE;
        // Read again at click time, so items gained or spent while the prompt is open are counted.
        long MyJewelCount = CSItemBasicInfo.Instance.GetItemAmountTID(NeedJewel);

        if (MyJewelCount > 0)
        {
            DungeonManager.Instance.RequestRevive();

            // The prompt closes only after a revive request, not in the store path.
            TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
        }
        else
        {
            // The shopping submenu is opened first, then the Silver tab of the store is added to
            // it.
            MelbeTra.GUIManager.Instance.OpenSubMenu((int)DBDEF.DB_MODE.MODE_SHOPPING);
            MelbeTra.GUIManager.Instance.Add_5367_WIN_Store("5367_TAB_Silver");
            CSPlayer.Instance.CheckSpecialQuestComplete((long)DBDEF.CSVD_SPEQ.Column.AN);
        }
    }
    private void OnClickCancel()
    {
        // Sends the leave request only; this handler does not close the prompt itself.
        DungeonManager.Instance.RequestLeaveJewelDun((int)DBDEF.SERVER_BOSS_RAID_LEAVE.LEAVE_FILED);
    }

    private string Onxxx_g46_9_1_0_1_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // 반환되는 리소스 타입을 Xxx로 세팅해준다
        resultType = ScriptNameType.StringName;
        string rValue = string.Empty;

        rValue = CSUtils.GetLocalString("CSG46_9__1");

        return rValue;
    }

    private string Onxxx_g46_9_1_1_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // 반환되는 리소스 타입을 Xxx로 세팅해준다
        resultType = ScriptNameType.StringName;
        string rValue = string.Empty;

        // 부활시키려면 필요한 다이아
        long NeedJewel = CSReadOnly.DEF_ITEM_TID_REVIVE;
        long MyJewelCount = CSItemBasicInfo.Instance.GetItemAmountTID(NeedJewel);

        if (MyJewelCount > 0)
        {
            rValue = CSUtils.GetLocalString("CSG46_9__2");
            // The held count goes into the localized template as its first format argument.
            rValue = string.Format(rValue, MyJewelCount);    
        }
        else
        {
            rValue = CSUtils.GetLocalString("CSG46_9__6");
        }

        return rValue;
    }

    private string Onxxx_g45_3_1_3_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // 반환되는 리소스 타입을 Xxx로 세팅해준다
        resultType = ScriptNameType.StringName;
        string rValue = string.Empty;

        rValue = CSUtils.GetLocalString("CSG46_9__3");

        return rValue;
    }

    private string Onxxx_g45_3_1_4_0_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        // 반환되는 리소스 타입을 Xxx로 세팅해준다
        resultType = ScriptNameType.StringName;
        string rValue = string.Empty;

        // 부활시키려면 필요한 다이아
        long NeedJewel = CSReadOnly.DEF_ITEM_TID_REVIVE;
        long MyJewelCount = CSItemBasicInfo.Instance.GetItemAmountTID(NeedJewel);

        // Same count > 0 test as OnClickConfirm, so the button text matches the action a click
        // will take.
        if (MyJewelCount > 0)
        {
            rValue = CSUtils.GetLocalString("CSG46_9__4");
        }
        else
        {
            rValue = CSUtils.GetLocalString("CSG46_9__5");
        }

        return rValue;
    }





}

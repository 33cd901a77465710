/*
 * Runs the detail panel for one nation group on top of CSHUDController. InitUIManager registers a
 * text or image callback for each named control and wires the close and enter buttons. Each
 * callback uses the key value it is given as a NationGroup row key and returns the content,
 * reporting its type through the out parameter. The enter button resolves its stored index to a
 * Nation row and requests entry with that key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSG46_3 : CSHUDController
{
	////////////////////////
	// Unity Event
	protected override void OnDestroy()
	{
		// Cleanup on destroy goes through Release.
		Release();
	}

	////////////////////////
	// Interface Method

	protected override void InitUIManager()
	{
		// Each control name maps to the callback that produces its content, so the names must
		// match the control names in the panel.
		SpecialControlHandler.Add("g46_3_1_1_0_0_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_3_1_1_0_0_Name));
		SpecialControlHandler.Add("g46_3_1_2_1_Image", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_3_1_2_1_Image));
		SpecialControlHandler.Add("g46_3_1_3_0_1_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_3_1_3_0_1_Label));
		SpecialControlHandler.Add("g46_3_1_3_0_2_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_3_1_3_0_2_Label));
		SpecialControlHandler.Add("g46_3_1_3_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_g46_3_1_3_1_0_Label));

		/// 1. 버튼은 이곳에서 등록하세요.
		InitButtonHandler();
	}

	protected void InitButtonHandler()
	{
		/// 2. 버튼 매칭
		EventButtonAdder("g46_3_1_1_3_CloseBtn", "OnBackButton");
		// This handler receives the clicked GameObject, so it can read the index from that
		// object's UIContents.
		EventButtonAdder_ParamGameObject("g46_3_1_3_1_EnterBtn", "OnClick_EnterBtn");
	}
	
	public override void OnBackButton()
	{
		base.OnBackButton();
	}

	/// 2. 콜백
	void OnClick_EnterBtn(GameObject a_GO)
	{
		// If the button has no UIContents component, nothing happens.
		UIContents contents = a_GO.GetComponent<UIContents>();
		if (CSUtils.IsDebug() == true)
		{
			Debug.Log("OnClick_EnterBtn");
		}
		// 입장 시킬 aa인덱스가 있으면
		if(contents != null)
		{
			Int64 nIndex = contents.GetKeyValue();

			// NationCSV find nation to GIDIndex가 파라미터인 놈들
			List<Int64> list = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX", nIndex.ToString());

			if(list.Count > 0)
			{
				// Only the first matching row is used as the raid key; an empty list sends no
				// request.
				Int64 nRaidKey = list[0];
				
				// 레이드 입장
				LanvoTra.PlayerData.DungeonManager.Instance.RequestEnterJewelDun(nRaidKey, 0);
			}
		}
	}

	// 이름
	string Onxxx_g46_3_1_1_0_0_Name(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string result = string.Empty;
		
		// A non-positive key leaves the label empty.
		if (keyValue > 0)
		{
			string strName = CSVDataParser.Instance.GetKoreanName("NationGroup", "NATG_NAME", keyValue);
			// The localized template receives the group name as its first format argument.
			result = CSUtils.GetLocalString("CSG46_3__1");
			result = string.Format(result, strName);
		}
		
		return result;
	}

	// 이미지
	string Onxxx_g46_3_1_2_1_Image(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
	{
		resultType = ScriptNameType.ImageName;
		
		string result = string.Empty;
		
		if (keyValue > 0)
		{
			// The NATG_BG value is a file name appended to the description image folder; a
			// non-positive key yields an empty path.
			result = "SecondBundles/Img/JewelNation/DescImg/" + CSVDataParser.Instance.GetCSVData("NationGroup", "NATG_BG", keyValue);
		}
		
		return result;
	}

	/// <summary>
	/// Fixed caption text; the key value is not consulted.
	/// </summary>
	string Onxxx_g46_3_1_3_0_1_Label(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string result = string.Empty;

		// 추천전투력
		result = CSUtils.GetLocalString("CSG46_3__3");
		
		return result;
	}

	string Onxxx_g46_3_1_3_0_2_Label(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string result = string.Empty;

		if (keyValue > 0)
		{
			// The recommended power is read as a localized string from NATG_RECOM_POWER rather
			// than as a number.
			result = CSVDataParser.Instance.GetKoreanName("NationGroup", "NATG_RECOM_POWER", keyValue);
		}

		return result;
	}
	
	/// <summary>
	/// Enter button caption, independent of the key.
	/// </summary>
	string Onxxx_g46_3_1_3_1_0_Label(GameObject cgo, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, List<Int64> xxxPar)
	{
		resultType = ScriptNameType.StringName;
		
		string result = string.Empty;

		// 입장
		result = CSUtils.GetLocalString("CSG46_3__2");
		
		return result;
	}


}

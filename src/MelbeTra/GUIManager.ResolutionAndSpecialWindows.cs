/*
 * Drives three similar selection windows: the 5516 window, which merges commanders, and the 5802
 * and 6010 windows, which build special abilities from commander materials. Picking a target row
 * stores its table id and target id on the window's material group. It then refills the candidate
 * commander table, clears the numbered material slots and recomputes whether the action button is
 * enabled. Placing a material in a slot reruns the button check. The Request methods read the ids
 * stored on these groups and send them to the server as data vars followed by a command packet.
 * The 5516 window also chains timed animation steps through SGTimer before its merge request is
 * sent.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using System;
using System.Collections.Generic;



namespace MelbeTra
{
    public partial class GUIManager
    {
	/// <summary>
	/// Player id passed to GetPlayerInfo in every player-data lookup in this file; it equals
	/// AID.NONE.
	/// </summary>
	const long AID_MYSELF = AID.NONE;
	/// <summary>
	/// Returns true only when cmdID already sits in one of slots 1 to 4 of the 5516 material group.
	/// It returns false for a missing window, an edit-mode control, or a commander the player does
	/// not have.
	/// </summary>
	private bool IsMyCmdListInCmdState(BitControl control, long cmdID)
	{
		BitWindow window = GetWindow(control);
		if (window == null) return false;

		// VarKeyName=1 일 때가 편집캐리어 모드임.
		if (control.VarKeyName == (long)eCommanderType.EDIT) return false;

		// The commander must exist in the player's data before any slot is checked.
		Commander my_target = CSPlayer.Instance.GetCommander(cmdID);
		if (my_target == null) return false;

		// Slots are reached through the ActionGaResolutionMove component on the material group, by
		// index starting at 1.
		BitGroup group = window.GetControlByType<BitGroup>("5516_GRP_Material");
		if (group != null)
		{
			ActionGaResolutionMove move = (ActionGaResolutionMove)group.GetComponent(typeof(ActionGaResolutionMove));
			for (int i = 1;i < 5; i++)
			{
				BitGroup childGroup;
				if (move.GetGroup(i, out childGroup))
				{
					// A slot whose VarKeyName is 0 or negative is treated as empty and skipped.
					if (childGroup.VarKeyName <= 0) continue;
					if (childGroup.VarKeyName == cmdID) return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Handles picking a row in the 5516 target list. The order matters: the material group's keys
	/// are set before the slots and the button are refreshed, because Update_5516_BTN_Resolution
	/// reads those keys back.
	/// </summary>
	private void OnClicked_5516_TXT_TargetCmdList(BitWindow window, long gaID)
	{
		CSGaResolution ga_resolution = CSVDataParser.Instance.GetGaResolution(gaID);
		#region //개행은 다이얼로그로 안 옮김
		// Rebuilds the candidate table for this resolution row before anything else reads it.
		Update_5516_TXT_MyCmdList(window, gaID, ga_resolution);
		#endregion
		#region //완성도행
		// VarKeyName holds the resolution id and VarkeyValue holds its target commander id. The
		// button check and IsMyCmdListInCmdState later read these through the same group.
		BitGroup resultGroup = window.GetControlByType<BitGroup>("5516_GRP_Material");
		resultGroup.VarKeyName = gaID;
		resultGroup.VarkeyValue = ga_resolution.TargetID;
		UpdateContentsGroup(window, "5516_GRP_SelectCmd", gaID, ga_resolution.TargetID);
		// 보상 필드 표시
		Update_5516_BTN_Reward(window);
		// Reapplies the currently selected detail tab so the goods view matches the new target.
		BitToggle btn = CmdDetailGoodsViewController.Instance.GetCurToggle2(window);
		CmdDetailGoodsViewController.Instance.SelectDetailGoodsListViewMenu2(window, btn);
		Update_5516_GRP_SelectCmdDesc(window, ga_resolution.TargetID);
		#endregion
		#region //재료행
		// Clears all five material slots, so an earlier selection does not stay in the new one.
		Update_5516_GRP_Material(window);
		#endregion
		#region //버튼 클릭여부
		// Runs last, after the slots are reset, so the button sees empty slots and is disabled.
		Update_5516_BTN_Resolution(window);
		#endregion
	}

	/// <summary>
	/// Same flow as the 5516 handler, but driven by the MosSpecialAbility row and without the
	/// reward and detail tab steps. It also refreshes the condition group.
	/// </summary>
	private void OnClicked_5802_TXT_TargetCmdList(BitWindow window, long mosSpecialID)
	{
		CSGaResolution moss_resolution = CSVDataParser.Instance.GetMosSpecial(mosSpecialID);
		Update_5802_TXT_MyCmdList(window, mosSpecialID, moss_resolution);
		// The material group keeps the special id in VarKeyName. Request_5802_Make_MosSpecial
		// sends that value as the ability to build.
		BitGroup resultGroup = window.GetControlByType<BitGroup>("5802_GRP_Material");
		resultGroup.VarKeyName = mosSpecialID;
		resultGroup.VarkeyValue = moss_resolution.TargetID;
		UpdateContentsGroup(window, "5802_GRP_SelectCmd", mosSpecialID, moss_resolution.TargetID);
		UpdateContentsGroup(window, "5802_GRP_SelectCmdCondition", mosSpecialID, moss_resolution.TargetID);
		#region //재료행
		Update_5802_GRP_Material(window);
		#endregion
		#region //버튼 클릭여부
		Update_5802_BTN_Resolution(window);
		#endregion
	}

	/// <summary>
	/// Copy of the 5802 handler for the 6010 window, using the same MosSpecial data source.
	/// </summary>
	private void OnClicked_6010_TXT_TargetCmdList(BitWindow window, long mosSpecialID)
	{
		CSGaResolution moss_resolution = CSVDataParser.Instance.GetMosSpecial(mosSpecialID);
		Update_6010_TXT_MyCmdList(window, mosSpecialID, moss_resolution);
		BitGroup resultGroup = window.GetControlByType<BitGroup>("6010_GRP_Material");
		resultGroup.VarKeyName = mosSpecialID;
		resultGroup.VarkeyValue = moss_resolution.TargetID;
		UpdateContentsGroup(window, "6010_GRP_SelectCmd", mosSpecialID, moss_resolution.TargetID);
		UpdateContentsGroup(window, "6010_GRP_SelectCmdCondition", mosSpecialID, moss_resolution.TargetID);
		#region //재료행
		Update_6010_GRP_Material(window);
		#endregion
		#region //버튼 클릭여부
		Update_6010_BTN_Resolution(window);
		#endregion
	}

	/// <summary>
	/// Fills the 5802 candidate table with the commanders the player's nation offers for this
	/// special. Candidates are filtered by the row's required enhance level.
	/// </summary>
	private void Update_5802_TXT_MyCmdList(BitWindow window, long gaID, CSGaResolution resolution)
	{
		BitTextureTable table = window.GetControlByType<BitTextureTable>("5802_TXT_MyCmdList");
		if (table == null) return;
		table.Visible = true;
		table.InitDataWithoutDelete();
		table.IntKeyVarName = (long)eCommanderType.MY_COMMANDER;
		// Reads the required enhance value from the MosSpecialAbility row keyed by gaID.
		long req_enhance = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_ReqCMD_Enhance", gaID);
		List<long> material_list = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().GetMosSpecialMaterialList(resolution, req_enhance);
		for (int i = 0, max = material_list.Count; i < max; i++)
		{
			// Each candidate commander id becomes the key of row i, with a widget generated for
			// it.
			table.AddData(i, null, material_list[i], SortingDataType.SDT_Normal, generate_widget: true);
		}
		table.ReMakeTable();
		// The list is emptied only after ReMakeTable, so every row has already been added.
		material_list.Clear();
		material_list = null;
	}

	/// <summary>
	/// Resets slots 1 to 5 of the 5802 material group and makes each one visible.
	/// </summary>
	private void Update_5802_GRP_Material(BitWindow window)
	{
		BitGroup group = window.GetControlByType<BitGroup>("5802_GRP_Material");
		if (group != null)
		{
			ActionGaResolutionMove move = (ActionGaResolutionMove)group.GetComponent(typeof(ActionGaResolutionMove));
			for (int i = 1; i < 6; i++)
			{
				BitGroup childGroup;
				if (move.GetGroup(i, out childGroup))
				{
					childGroup.Visible = true;
					// Material id 0 with slot index i. The single-slot overload uses the same call
					// shape with a real material id and the slot's VarkeyValue.
					UpdateContentsGroup(childGroup, 0, i);
				}
			}
		}
	}
	/// <summary>
	/// Puts one material into a slot. It shows the slot's contents, updates that commander's state
	/// label in the candidate table, then recomputes the button.
	/// </summary>
	private void Update_5802_GRP_Material(BitGroup group, long materialID)
	{
		if (group == null) return;
		BitWindow window = GetWindow(group);

		group.Visible = true;
		UpdateContentsGroup(group, materialID, group.VarkeyValue);
		Update_MyCmdStateInTXTMyCmdList_5802(window, materialID);
		Update_5802_BTN_Resolution(window);
	}

	/// <summary>
	/// The 5802 button is enabled only when several conditions hold. Every slot from 1 to 4 that
	/// exists must be filled. The select group's VarkeyValue must be positive. The player must own
	/// enough of the first required item. The special must not already be active.
	/// </summary>
	private void Update_5802_BTN_Resolution(BitWindow window)
	{
		BitGroup group = window.GetControlByType<BitGroup>("5802_GRP_SelectCmd");
		bool btn_clickable = true;
		BitGroup group_material = window.GetControlByType<BitGroup>("5802_GRP_Material");
		if (group_material != null)
		{
			ActionGaResolutionMove move = (ActionGaResolutionMove)group_material.GetComponent(typeof(ActionGaResolutionMove));
			// Only slots 1 to 4 are checked here, although the reset loop covers 1 to 5.
			for (int i = 1; i < 5; i++)
			{
				BitGroup tmp_g;
				if (move.GetGroup(i, out tmp_g))
				{
					if (tmp_g.VarKeyName <= 0) btn_clickable = false;
				}
			}

			BitButton btn = window.GetControlByType<BitButton>("5802_BTN_Resolution");
			// If either condition fails, the else branch disables the button without any item
			// lookup.
			if (group.VarkeyValue > 0 && btn_clickable == true)
			{
				long val_out;
				long varKeyName = group_material.VarKeyName;
				long varkeyvalue = group_material.VarkeyValue;
				CSVDataParser.Instance.GetMosSpecial_Mat(varKeyName, varkeyvalue, GaResolutionValueType.MATID_05, out val_out);
				// The required count and item id come from the special's row, keyed by the id
				// stored on the material group.
				long item_count = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_Material_ITEM_Count1", varKeyName);
				long item_id_temp = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_Material_ITEM_1", varKeyName);
				long cur_item_count = 0;
				// When the player owns none of the item, the count stays 0. A required count of 3
				// with 0 owned disables the button.
				ItemComponent pItemComp = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().GetFirstItem(item_id_temp);
				if (pItemComp != null)
				{
					pItemComp.GetData(DATA_VARNAME.ITEMCOMPONENT_ITEM_COUNT, out cur_item_count);
				}

				// A required count of 0 passes this test even with no item owned. The 6010 version
				// rejects that case.
				if (cur_item_count >= item_count)
				{
					btn.Enabled = true;
				}
				else
				{
					btn.Enabled = false;
				}

				// Runs after the item test, so an active special always ends with the button
				// disabled.
				bool isActive = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().IsOnMosSpecial(varKeyName);
				if (isActive)
				{
					btn.Enabled = false;
				}
			}
			else
			{
				btn.Enabled = false;
			}
		}
	}

	/// <summary>
	/// Copy of the 5802 candidate table builder, bound to the 6010 table.
	/// </summary>
	private void Update_6010_TXT_MyCmdList(BitWindow window, long gaID, CSGaResolution resolution)
	{
		BitTextureTable table = window.GetControlByType<BitTextureTable>("6010_TXT_MyCmdList");
		if (table == null) return;
		table.Visible = true;
		table.InitDataWithoutDelete();
		table.IntKeyVarName = (long)eCommanderType.MY_COMMANDER;
		long req_enhance = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_ReqCMD_Enhance", gaID);
		List<long> material_list = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().GetMosSpecialMaterialList(resolution, req_enhance);
		for (int i = 0, max = material_list.Count; i < max; i++)
		{
			table.AddData(i, null, material_list[i], SortingDataType.SDT_Normal, generate_widget: true);
		}
		table.ReMakeTable();
		material_list.Clear();
		material_list = null;
	}

	/// <summary>
	/// Resets slots 1 to 5 of the 6010 material group, as the 5802 version does.
	/// </summary>
	private void Update_6010_GRP_Material(BitWindow window)
	{
		BitGroup group = window.GetControlByType<BitGroup>("6010_GRP_Material");
		if (group != null)
		{
			ActionGaResolutionMove move = (ActionGaResolutionMove)group.GetComponent(typeof(ActionGaResolutionMove));
			for (int i = 1; i < 6; i++)
			{
				BitGroup childGroup;
				if (move.GetGroup(i, out childGroup))
				{
					childGroup.Visible = true;
					UpdateContentsGroup(childGroup, 0, i);
				}
			}
		}
	}
	/// <summary>
	/// Places one material in a 6010 slot, updates its state label, then recomputes the 6010
	/// button.
	/// </summary>
	private void Update_6010_GRP_Material(BitGroup group, long materialID)
	{
		if (group == null) return;
		BitWindow window = GetWindow(group);

		group.Visible = true;
		UpdateContentsGroup(group, materialID, group.VarkeyValue);
		Update_MyCmdStateInTXTMyCmdList_6010(window, materialID);
		Update_6010_BTN_Resolution(window);
	}

	/// <summary>
	/// Like the 5802 check, but the state starts disabled and is written once at the end. The item
	/// count must also be above zero, and an already active special is not checked.
	/// </summary>
	private void Update_6010_BTN_Resolution(BitWindow window)
	{
		BitGroup group = window.GetControlByType<BitGroup>("6010_GRP_SelectCmd");		
		if(CSUtils.IsDebug())
			Debug.Log("Update_6010_BTN_Resolution 1");
		bool btn_clickable = true;
		bool isbtnEnable = false;
		BitGroup group_material = window.GetControlByType<BitGroup>("6010_GRP_Material");
		BitButton btn = window.GetControlByType<BitButton>("6010_BTN_Resolution");
		// A missing button or material group leaves the button untouched.
		if (group_material != null && btn != null)
		{
			ActionGaResolutionMove move = (ActionGaResolutionMove)group_material.GetComponent(typeof(ActionGaResolutionMove));
			for (int i = 1; i < 5; i++)
			{
				if (CSUtils.IsDebug())
					Debug.Log("Update_6010_BTN_Resolution 2. " + i);
				BitGroup tmp_g;
				if (move.GetGroup(i, out tmp_g))
				{
					if (tmp_g.VarKeyName <= 0) btn_clickable = false;
				}
			}

			// If no target is selected or a slot is empty, isbtnEnable stays false.
			if (group.VarkeyValue > 0 && btn_clickable == true)
			{
				long val_out;
				long varKeyName = group_material.VarKeyName;
				long varkeyvalue = group_material.VarkeyValue;
				CSVDataParser.Instance.GetMosSpecial_Mat(varKeyName, varkeyvalue, GaResolutionValueType.MATID_05, out val_out);
				long item_count = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_Material_ITEM_Count1", varKeyName);
				long item_id_temp = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_Material_ITEM_1", varKeyName);
				long cur_item_count = 0;
				if (CSUtils.IsDebug())
					Debug.Log("Update_6010_BTN_Resolution 3. gaID"+ varKeyName+", targetID: " + varkeyvalue);
				ItemComponent pItemComp = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().GetFirstItem(item_id_temp);
				if (pItemComp != null)
				{
					pItemComp.GetData(DATA_VARNAME.ITEMCOMPONENT_ITEM_COUNT, out cur_item_count);
				}

				// With a required count of 2, owning 2 or more enables the button. A required
				// count of 0 never enables it.
				if (cur_item_count >= item_count && item_count > 0)
				{
					isbtnEnable = true;
				}
				else
				{
					isbtnEnable = false;
				}

				if (CSUtils.IsDebug())
					Debug.Log("Update_6010_BTN_Resolution 4. isbtnEnable:" + isbtnEnable);
			}

			// Single assignment, so every path through the checks above sets the button's state.
			btn.Enabled = isbtnEnable;
		}
	}

	/// <summary>
	/// Refreshes the detail area for a commander according to the active tab. The item tab shows
	/// the private item list; any other tab shows the buff list table.
	/// </summary>
	private void Update_5516_GRP_SelectCmdDesc(BitWindow window, long CMDOID)
	{
		bool isItemGoods = false;
		BitToggle btn = CmdDetailGoodsViewController.Instance.GetCurToggle2(window);
		// The tab is identified by comparing the toggle's object name.
		if (btn.name == "5516_TAB_DetailItem")
		{
			isItemGoods = true;
		}

		if (isItemGoods)
		{
			if (CSUtils.IsDebug())
				Debug.Log("전용아이템 업데이트 해라:" + CMDOID);
			Update_5516_TXT_PrivateItemList(window, CMDOID);
		}
		else
		{
			if (CSUtils.IsDebug())
				Debug.Log("장수궁합 업데이트 해라:" + CMDOID);
			BitTextureTable table = window.GetControlByType<BitTextureTable>("5516_TXT_CmdBufList");			
			Update_5516_TXT_CmdBufList(table, CMDOID);
		}
	}

	/// <summary>
	/// Resets slots 1 to 5 of the 5516 material group with empty material ids.
	/// </summary>
	private void Update_5516_GRP_Material(BitWindow window)
	{
		BitGroup group = window.GetControlByType<BitGroup>("5516_GRP_Material");
		if (group != null)
		{
			ActionGaResolutionMove move = (ActionGaResolutionMove)group.GetComponent(typeof(ActionGaResolutionMove));
			for (int i = 1; i < 6; i++)
			{
				BitGroup childGroup;
				if (move.GetGroup(i, out childGroup))
				{
					childGroup.Visible = true;
					UpdateContentsGroup(childGroup, (long)0, (long)i);
				}
			}
		}
	}
	/// <summary>
	/// Places one material in a 5516 slot, updates its label in the 5516 candidate table, then
	/// recomputes the 5516 button.
	/// </summary>
	private void Update_5516_GRP_Material(BitGroup group, long materialID)
	{
        if (group == null) return;
		BitWindow window = GetWindow(group);

		group.Visible = true;
		UpdateContentsGroup(group, materialID, group.VarkeyValue);
		Update_MyCmdStateInTXTMyCmdList(window, materialID);
		Update_5516_BTN_Resolution(window);
	}

	/// <summary>
	/// The 5516 button requires slots 1 to 4 to be filled and a positive target on the select
	/// group. It then depends only on whether the player holds the item id given by the resolution
	/// row's MATID_05 value.
	/// </summary>
	private void Update_5516_BTN_Resolution(BitWindow window)
	{
		BitGroup group = window.GetControlByType<BitGroup>("5516_GRP_SelectCmd");
		bool btn_clickable = true;
		BitGroup group_material = window.GetControlByType<BitGroup>("5516_GRP_Material");
		if (group_material != null)
		{
			ActionGaResolutionMove move = (ActionGaResolutionMove)group_material.GetComponent(typeof(ActionGaResolutionMove));
			for (int i = 1; i < 5; i++)
			{
				BitGroup tmp_g;
				if (move.GetGroup(i, out tmp_g))
				{
					if (tmp_g.VarKeyName <= 0) btn_clickable = false;
				}
			}

			BitButton btn = window.GetControlByType<BitButton>("5516_BTN_Resolution");
			if (group.VarkeyValue > 0 && btn_clickable == true)
			{
				long val_out;
				long varKeyName = group_material.VarKeyName;
				long varkeyvalue = group_material.VarkeyValue;
				// The item id comes from the resolution id and target id stored on the material
				// group.
				CSVDataParser.Instance.GetGaResolution_Mat(varKeyName, varkeyvalue, GaResolutionValueType.MATID_05, out val_out);

				btn.Enabled = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().IsItemInMyItemList(val_out);
			}
			else
			{
				btn.Enabled = false;
			}
		}
	}

	/// <summary>
	/// Rebuilds the 5516 target list either from a name search or from the full list of resolution
	/// keys.
	/// </summary>
	private void Update_5516_TXT_TargetCmdList(BitTextureTable table)
	{
		table.InitDataWithoutDelete();

		BitTextField txf_search = table.ParentWindow.GetControlByType<BitTextField>("5516_TXF_Search");
		string str_temp = txf_search.Text;
		// The search runs only for non-empty text that differs from string 3901089; any other text
		// shows the full list.
		if (str_temp.Length > 0 && str_temp != StringManager.Instance.GetString_KR(3901089))
		{
			List<long> outList = CSVDataSearch.Instance.GetList_SearchName(SearchType.RESOLUTION_CMD, str_temp);
			if (outList != null)
			{
				for (int i = 0, max = outList.Count; i < max; i++)
				{
					table.AddData(i, null, outList[i], SortingDataType.SDT_Normal, generate_widget: true);
				}
			}
		}
		else
		{
			// The full list is sorted before rows are added, so row order follows the key
			// ordering.
			List<CSComanderOID> list = CSVDataParser.Instance.GetKeyList_GaResolution(KeyOption._01);
			list.Sort();
			if (list != null)
			{
				for (int i = 0, max = list.Count; i < max; i++)
				{
					table.AddData(i, null, list[i].Value, SortingDataType.SDT_Normal, generate_widget: true);
				}
			}
		}
		table.ReMakeTable();
	}

	/// <summary>
	/// Lists MosSpecialAbility rows for the 5802 window. A row is shown only when its nation id is
	/// 4 or the player's country, its release flag is 1 and its type is 1.
	/// </summary>
	private void Update_5802_TXT_TargetCmdList(BitTextureTable table)
	{
		table.InitDataWithoutDelete();
		long myCountryID = CSPlayer.Instance.GetMyCountryID();
		List<CSPairStruct> list = CSVDataParser.Instance.GetKeyList_MosSpecial(KeyOption._01);
		if (list != null)
		{
			for (int i = 0, max = list.Count; i < max; i++)
			{
				long index = list[i].Value;
				// 치안과 전력강화 만 보여준다. 재배치랑 내정강화는 제외
				long specialType = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_Type", index);
				long freeRelease = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_Release", index);
				long nationID = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_NationID", index);
				// For example, a row with nation 2 is skipped when the player's country is 3. Rows
				// with nation 4 always pass this check.
				if(nationID != 4 && nationID !=myCountryID)
				{
					continue;
				}
				if (freeRelease == 1 && specialType == 1)
				{
					// The row index is the position in the full key list, so skipped rows leave
					// gaps in the indices.
					table.AddData(i, null, list[i].Value, SortingDataType.SDT_Normal, generate_widget: true);
				}
			}
		}
		list = null;
		table.ReMakeTable();
	}
	
	/// <summary>
	/// Builds a map from group id to one type 2 special id with release flag 1, choosing one entry
	/// per group. Update_6010_TXT_TargetCmdList then shows that choice.
	/// </summary>
	private void GetMosSpecial_Formation_Dic(out Dictionary<long, long> gaDic)
	{
		gaDic = new Dictionary<long, long>();
		List<CSPairStruct> list = CSVDataParser.Instance.GetKeyList_MosSpecial(KeyOption._01);
		if (list != null)
		{
			for (int i = 0, max = list.Count; i < max; i++)
			{
				long index = list[i].Value;
				// 재배치 만 보여준다.
				long specialType = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_Type", index);
				long freeRelease = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_Release", index);
				long Mos_SPAbility_GroupID = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_GroupID", index);

				// Only type 2 rows with release flag 1 take part.
				if (freeRelease == 1 && specialType == 2)
				{
					long value = 0;
					// The first id seen for a group is stored directly. Later ids can only replace
					// it through the checks below.
					if (gaDic.TryGetValue(Mos_SPAbility_GroupID, out value))
					{
						// An active id always replaces the stored one, even if the stored one is
						// also active.
						bool isGroupOn = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().IsOnMosSpecial(index);
						if(isGroupOn)
						{
							gaDic[Mos_SPAbility_GroupID] = index;
						}else
						{
							// For an inactive id, the stored one is replaced only when it is
							// inactive and the new id is smaller. With 3011 stored and 3001
							// arriving, both inactive, 3001 is kept.
							bool isValueGroupOn = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().IsOnMosSpecial(value);
							// 이전 value가 활성화 되지 않았고 index가 value보다 낮은 것이어야 교체 한다.
							if (!isValueGroupOn )
							{
								if(index < value)
									gaDic[Mos_SPAbility_GroupID] = index;
							}
						}
					}
					else
					{
						gaDic.Add(Mos_SPAbility_GroupID, index);
					}
				}
			}
		}
	}
	/// <summary>
	/// Shows one entry per formation group. For a group whose chosen special is active, it offers
	/// the next level instead when such an entry exists.
	/// </summary>
	private void Update_6010_TXT_TargetCmdList(BitTextureTable table)
	{
		table.InitDataWithoutDelete();

		if (CSUtils.IsDebug())
			Debug.Log("Update_6010_TXT_TargetCmdList");
		Dictionary<long, long> gaDic;
		GetMosSpecial_Formation_Dic(out gaDic);
		int i = 0;
		foreach (KeyValuePair<long, long> item in gaDic)
		{ 
			long index = item.Value;
			// The activity check uses the chosen id from the map.
			bool isActive = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().IsOnMosSpecial(item.Value);
			if (isActive)
			{
				// The next level is looked up ten ids higher. If 3011 is active, row 3021 is
				// examined.
				index += 10;
				// 해당 집합의 다음것이 있다면 보여준다.
				long Mos_SPAbility_ReqID = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_ReqID", index);
				long freeRelease = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_Release", index);
				// The higher row is used only if its release flag is 1 and its ReqID points back
				// to the active id. Otherwise the active id itself is listed again.
				if (freeRelease == 1 && Mos_SPAbility_ReqID == item.Value) 
				{
					table.AddData(i, null, index, SortingDataType.SDT_Normal, generate_widget: true);
				}
				else
				{
					table.AddData(i, null, item.Value, SortingDataType.SDT_Normal, generate_widget: true);
				}
			}
			else
			{
				table.AddData(i, null, item.Value, SortingDataType.SDT_Normal, generate_widget: true);
			}
			if (CSUtils.IsDebug())
				Debug.Log("gaID:" + item.Value);
			i++;
		}
		table.ReMakeTable();
	}
	/// <summary>
	/// Fills the 5516 candidate table with the material commanders the player's nation offers for
	/// this resolution. There is no enhance filter here.
	/// </summary>
	private void Update_5516_TXT_MyCmdList(BitWindow window, long gaID, CSGaResolution resolution)
	{
        BitTextureTable table = window.GetControlByType<BitTextureTable>("5516_TXT_MyCmdList");

		if (table == null) return;

		table.Visible = true;
		table.InitDataWithoutDelete();
		table.IntKeyVarName = (long)eCommanderType.MY_COMMANDER;
		// The candidate list comes from the nation data for the given resolution row.
		List<long> material_list = CSPlayer.Instance.GetPlayerInfo(AID_MYSELF).GetMyNation().GetGAResolutionMaterialList(resolution);
		for (int i = 0, max = material_list.Count; i < max; i++)
		{
			table.AddData(i, null, material_list[i], SortingDataType.SDT_Normal, generate_widget:true);
		}
		table.ReMakeTable();
		material_list.Clear();
		material_list = null;
	}

	/// <summary>
	/// Refreshes the state label for commander cmdID inside its cell of the 5516 candidate table.
	/// Ids of 0 or less are ignored.
	/// </summary>
	private void Update_MyCmdStateInTXTMyCmdList(BitWindow window, long cmdID)
	{
		if (window == null || cmdID <= 0) return;
        BitTextureTable table = window.GetControlByType<BitTextureTable>("5516_TXT_MyCmdList");
		if (table != null)
		{
			int r, c;
			// The cell is located by the row key, which is the commander id added in
			// Update_5516_TXT_MyCmdList.
			table.GetRowAndColumnByKeyValue(cmdID, out r, out c);
			BitGroup group = table.GetChild(r, c);
			if (group != null)
			{
				BitLabel lbl = group.GetControlByTypeOfContainer<BitLabel>("5516_LBL_MyCmdState");
				if (lbl != null)
				{
					lbl.Visible = true;
					// Key 0 with value cmdID, the same argument shape used for the 5802 and 6010
					// labels.
					UpdateContentsControl(lbl, null, (long)0, cmdID);
				}
			}
		}
	}

	/// <summary>
	/// Same label refresh as the 5516 version, for the 5802 table and label names.
	/// </summary>
	private void Update_MyCmdStateInTXTMyCmdList_5802(BitWindow window, long cmdID)
	{
		if (window == null || cmdID <= 0) return;
		BitTextureTable table = window.GetControlByType<BitTextureTable>("5802_TXT_MyCmdList");
		if (table != null)
		{
			int r, c;
			table.GetRowAndColumnByKeyValue(cmdID, out r, out c);
			BitGroup group = table.GetChild(r, c);
			if (group != null)
			{
				BitLabel lbl = group.GetControlByTypeOfContainer<BitLabel>("5802_LBL_MyCmdState");
				if (lbl != null)
				{
					lbl.Visible = true;
					UpdateContentsControl(lbl, null, (long)0, cmdID);
				}
			}
		}
	}

	/// <summary>
	/// Same label refresh as the 5516 version, for the 6010 table and label names.
	/// </summary>
	private void Update_MyCmdStateInTXTMyCmdList_6010(BitWindow window, long cmdID)
	{
		if (window == null || cmdID <= 0) return;
		BitTextureTable table = window.GetControlByType<BitTextureTable>("6010_TXT_MyCmdList");
		if (table != null)
		{
			int r, c;
			table.GetRowAndColumnByKeyValue(cmdID, out r, out c);
			BitGroup group = table.GetChild(r, c);
			if (group != null)
			{
				BitLabel lbl = group.GetControlByTypeOfContainer<BitLabel>("6010_LBL_MyCmdState");
				if (lbl != null)
				{
					lbl.Visible = true;
					UpdateContentsControl(lbl, null, (long)0, cmdID);
				}
			}
		}
	}

	/// <summary>
	/// Starts the 5516 merge animation sequence. Later steps run from SGTimer callbacks named by
	/// string.
	/// </summary>
	public void RequestGAResolutionUI()
	{
		UpdateGAResolutionEffect(true);
		// Schedules the named step 1.4 seconds after the slot movement starts.
		SGTimer.ReserveFunctions(1.4f, "StartEffectGAResolution", null);
	}

	// 오른쪽에서 왼쪽으로 이동시킨다
	private void UpdateGAResolutionEffect(bool isStart)
	{        
		// The window is found by path; if it is not open, nothing happens.
		string filename = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution");        
		BitWindow window = FindGUIWindow(filename);
		if (window != null)
		{
			BitGroup group = window.GetControlByType<BitGroup>("5516_GRP_Material");
			ActionGaResolutionMove move = (ActionGaResolutionMove)group.GetComponent(typeof(ActionGaResolutionMove));
			if (isStart)
			{
				// The window stays disabled while the slots move. A second named step is scheduled
				// 1.6 seconds later.
				window.Enabled = false;
				move.StartGroupMove();
				SGTimer.ReserveFunctions(1.6f, "EndEffectGAResolution2", null);
			}
			else
			{
				move.EndGroupMove();
			}
		}
	}

	/// <summary>
	/// Starts or stops the second effect box. Starting it schedules the named stop step after 1.0
	/// second; stopping it also ends the slot movement.
	/// </summary>
	public void Update_5516_BOX_EffectAni2(bool isStartAni)
	{
		string filename = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution");
		BitWindow window = FindGUIWindow(filename);
		if (window != null)
		{
			BitAniBox aniBox = window.GetControlByType<BitAniBox>("5516_BOX_EffectAni2");
			if (isStartAni)
			{
				aniBox.StartBoxAni();
				// The callback name is a string, so it must match the handler SGTimer resolves.
				SGTimer.ReserveFunctions(1.0f, "EndEffectGAResolutionTwo", null);
			}
			else
			{
				aniBox.StopBoxAni();
				UpdateGAResolutionEffect(false);
			}
		}
	}

	// 완성도에서 실제로 반듯하게 완성도를 줄이는 함수
	public void Update_5516_BOX_EffectAni1(bool isStartAni)
	{
		// Starts or stops the first effect box. Stopping it is the point where the merge request
		// is sent.
		string filename = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution");
		BitWindow window = FindGUIWindow(filename);
		if (window != null)
		{
			BitAniBox aniBox = window.GetControlByType<BitAniBox>("5516_BOX_EffectAni1");
			if (isStartAni)
			{
				aniBox.StartBoxAni();
				SGTimer.ReserveFunctions(1.6f, "EndEffectGAResolutionOne", null);
			}
			else
			{
				aniBox.StopBoxAni();
				BitGroup group = window.GetControlByType<BitGroup>("5516_GRP_SelectCmd");
				BitGroup group1 = window.GetControlByType<BitGroup>("5516_GRP_Material1");
				BitGroup group2 = window.GetControlByType<BitGroup>("5516_GRP_Material2");
				BitGroup group3 = window.GetControlByType<BitGroup>("5516_GRP_Material3");
				BitGroup group4 = window.GetControlByType<BitGroup>("5516_GRP_Material4");
				// The origin is the select group's target id and the four materials are the slot
				// groups' VarKeyName values. An empty slot sends its stored value as it is.
				RequestCMDUnite(group.VarkeyValue, group1.VarKeyName, group2.VarKeyName, group3.VarKeyName, group4.VarKeyName);
			}
		}
	}

	/// <summary>
	/// Sends a commander merge to the server as five data vars followed by one command packet, all
	/// tagged with the player's AID.
	/// </summary>
	public void RequestCMDUnite(long originCmdID, long matCmdID1, long matCmdID2, long matCmdID3, long matCmdID4)
	{
		long attacker_aid = CSPlayer.Instance.GetAID();
		// The vars go out in ELU to ELY order, matching the parameter order.
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELU, originCmdID, VarOwnerType.DataVarValueList, attacker_aid); // orgcmdID
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELV, matCmdID1, VarOwnerType.DataVarValueList, attacker_aid); // matcmdID1
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELW, matCmdID2, VarOwnerType.DataVarValueList, attacker_aid); // matcmdID2
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELX, matCmdID3, VarOwnerType.DataVarValueList, attacker_aid); // matcmdID3
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELY, matCmdID4, VarOwnerType.DataVarValueList, attacker_aid); // matcmdID4
		// The command goes out after all five vars have been sent.
		CSGameConnector.Instance.SendCommandOne(PacketCommandID.Packet_CMD_CS_COMMANDERITEMTUNCONFITM, VarOwnerType.CommandOwnerType, attacker_aid);
	}

	/// <summary>
	/// Gathers the 5802 special id and the four slot material ids from the open window and sends
	/// the build request.
	/// </summary>
	public void Request_5802_Make_MosSpecial()
	{
		string filename = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5802_WIN_MOSSpecial");
		BitWindow window = FindGUIWindow(filename);
		if(window != null)
		{
			BitGroup group = window.GetControlByType<BitGroup>("5802_GRP_Material");
			BitGroup group1 = window.GetControlByType<BitGroup>("5802_GRP_Material1");
			BitGroup group2 = window.GetControlByType<BitGroup>("5802_GRP_Material2");
			BitGroup group3 = window.GetControlByType<BitGroup>("5802_GRP_Material3");
			BitGroup group4 = window.GetControlByType<BitGroup>("5802_GRP_Material4");
			// The special id comes from the material group's VarKeyName, set when the target row
			// was clicked.
			RequestMakeMosSpecial(group.VarKeyName, group1.VarKeyName, group2.VarKeyName, group3.VarKeyName, group4.VarKeyName);
		}
	}

	/// <summary>
	/// Sends a special ability build request in the same var-then-command pattern as
	/// RequestCMDUnite, with one extra var.
	/// </summary>
	public void RequestMakeMosSpecial(long a_mosSpecialID, long matCmdID1, long matCmdID2, long matCmdID3, long matCmdID4)
	{
		long attacker_aid = CSPlayer.Instance.GetAID();
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELU, a_mosSpecialID, VarOwnerType.DataVarValueList, attacker_aid); // orgcmdID
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELV, matCmdID1, VarOwnerType.DataVarValueList, attacker_aid); // matcmdID1
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELW, matCmdID2, VarOwnerType.DataVarValueList, attacker_aid); // matcmdID2
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELX, matCmdID3, VarOwnerType.DataVarValueList, attacker_aid); // matcmdID3
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELY, matCmdID4, VarOwnerType.DataVarValueList, attacker_aid); // matcmdID4
		// ELZ is always sent as 0 before the command.
		CSGameConnector.Instance.SendVarOne((long)LanvoTra.TDataVarName.DATA_VARNAME_ELZ, 0, VarOwnerType.DataVarValueList, attacker_aid);
		CSGameConnector.Instance.SendCommandOne(PacketCommandID.Packet_CMD_CS_REQUEST_MOSSPECIAL_SYNTHESIS, VarOwnerType.CommandOwnerType, attacker_aid);
	}

	/// <summary>
	/// Refreshes the 5802 window after a special ability result arrives. It reruns the target click
	/// for the select group's stored id and then updates the flag picture in the selected target
	/// cell.
	/// </summary>
	public void OnReceiveMosSpecial(long mosSpecialID)
	{
		string filename = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5802_WIN_MOSSpecial");
		BitWindow window = FindGUIWindow(filename);
		if (window != null)
		{
			BitGroup group = window.GetControlByType<BitGroup>("5802_GRP_SelectCmd");

			// Reusing the click handler resets the slots and rebuilds the candidate table.
			OnClicked_5802_TXT_TargetCmdList(window, group.VarKeyName);

			//현재 5802윈도우에서 선택된 아이템 테이블 group 을 찾는다.
			Update_5802_BTN_Resolution(window);
			BitTextureTable table = window.GetControlByType<BitTextureTable>("5802_TXT_TargetCmdList");
			int r, c;
			SortingData sortingdata;
			// The flag is refreshed only when the target table has a selected item.
			if (table != null && window.GetSelectedItemInTable(table, out sortingdata, out r, out c))
			{

				BitGroup tableselectgroup = table.GetChild(r, c);
				// The picture is looked up inside the selected cell's group.
				BitDrawTexture tex_Flag = tableselectgroup.GetControlByType<BitDrawTexture>("5802_PIC_TargetCmdFlag");
				{
					UpdateContentsControl(tex_Flag, null, (long)0, group.VarKeyName);
				}
			}
		}
	}


	/// <summary>
	/// Gathers the 6010 special id and slot material ids in the same way as the 5802 request.
	/// </summary>
	public void Request_6010_Make_FormSpecial()
	{
		string filename = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/6010_WIN_FormSpecial");
		BitWindow window = FindGUIWindow(filename);
		if (window != null)
		{
			BitGroup group = window.GetControlByType<BitGroup>("6010_GRP_Material");
			BitGroup group1 = window.GetControlByType<BitGroup>("6010_GRP_Material1");
			BitGroup group2 = window.GetControlByType<BitGroup>("6010_GRP_Material2");
			BitGroup group3 = window.GetControlByType<BitGroup>("6010_GRP_Material3");
			BitGroup group4 = window.GetControlByType<BitGroup>("6010_GRP_Material4");
			// The material group's VarKeyName is passed first, followed by slots 1 to 4 in order.
			RequestMakeFormSpecial(group.VarKeyName, group1.VarKeyName, group2.VarKeyName, group3.VarKeyName, group4.VarKeyName);
		}
	}
    }
}

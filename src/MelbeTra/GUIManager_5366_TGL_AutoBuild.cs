/*
 * Drives two equipment screens of the GUI manager: the gear strengthening window and the gem
 * strengthening window. For gear, CheckAbleStrengthen gates a request on the enchant cap, a
 * building-level ceiling and silver. The two Request methods send a commander-held or inventory
 * variant of the request, and the OnReceive handlers redraw the gear layer once a result or update
 * arrives. GuiUtil.IsRequestStrengthen is state shared by several methods, which read it to decide
 * whether effect-value and build-up buttons may be re-enabled; the shown item is always re-read
 * from the item box's key value. For gems, the table methods rebuild rows from the player's nation
 * items and commanders, filtered by tab and two drop-down lists, while the button methods check
 * material, count and money.
 */
using UnityEngine;

using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections.Generic;

namespace MelbeTra
{
	public partial class GUIManager
	{
		/// <summary>
		/// Applies the auto-build toggle. When isFlag is true, both effect buttons and both value
		/// buttons are disabled and the auto-enabled group is shown. When it is false, effect
		/// buttons are enabled, value buttons are re-evaluated against their caps, and the
		/// auto-disabled group is shown.
		/// </summary>
		public void Update_5366_TGL_AutoBuild(BitWindow window, bool isFlag)
		{
			if( window == null )
				return;

			window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffects", !isFlag);
			window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffects2", !isFlag);
			// Value buttons go through the helper rather than a plain enable, so turning
			// auto-build off re-enables a value button only while its option is still below its
			// maximum.
			SetEnable5366_BTN_StrengthenEffectsValue(window, !isFlag);
			
			window.SetVisibleControl<BitGroup>("5366_GRP_AutoEnable", isFlag);
			window.SetVisibleControl<BitGroup>("5366_GRP_AutoDisable", !isFlag);
		}

		/// <summary>
		/// Returns true only if three checks pass in this order, each failing one posting its own
		/// system message and returning false. The enchant must be below the item's max enchant,
		/// the transcend-boosted store building level must exceed the enchant, and silver must
		/// cover the cost for this grade and enchant. A null window or item returns false with no
		/// message.
		/// </summary>
		public bool CheckAbleStrengthen(BitWindow window, ItemComponent item)
		{
			if( window == null || item == null)
				return false;
	
			long nItemID=0; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID, out nItemID );

			// The store building level acts as an enchant ceiling; it is raised by transcend tier
			// before the comparison below.
			long nStoreLV = CSPlayer.Instance.GetBuildingLV(GlobalVar.StoreBuildingID);
			long nEnchantLevel;	item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_ENCHANT, out nEnchantLevel );
			long nMaxEnchantLevel = CSItemBasicInfo.Instance.GetMaxEnchantLevelOfItem(item);
			if( nMaxEnchantLevel <= nEnchantLevel)
			{
				MsgSystem.Instance.OnMsg("NSYS_ITEM_LIMIT_ENCHANT");	//레벨만큼 강화 불가
				return false; 
			}

			long nTranscend;item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_TRANSCEND, out nTranscend );
			// Integer math with store level 10: tier 2 or higher adds 10*80/100 = 8, giving 18,
			// and tier 1 adds 10/2 = 5, giving 15. Odd levels truncate, so 7 at tier 1 becomes 7+3
			// = 10.
			if( nTranscend >= 2 )		//2차 초월
				nStoreLV += nStoreLV * 80 / 100;
			else if( nTranscend >= 1 )	//1차 초월
				nStoreLV += nStoreLV / 2;

			// Equality blocks: a boosted level of 15 with enchant 15 fails, so the enchant must be
			// strictly lower than the boosted level.
			if(  nStoreLV <= nEnchantLevel )
			{	
				if( CSUtils.IsDebug() )
					Debug.Log("StoreBldLv, FIN_ITEM_CUR_ENCHANT " + nStoreLV + " " + nEnchantLevel );

				MsgSystem.Instance.OnMsg("NSYS_BUILDUP_SHOPLV");	//건물 레벨 만큼 강화 불가
				return false;
			}

			long nItemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", nItemID);
			// The cost is looked up with the current enchant level, that is, the level being
			// upgraded from.
			long nSilverValue = CSItemBasicInfo.Instance.GetStrengthItemSilverValue((LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)nItemGrade, nEnchantLevel);

			// Silver is read the same way CheckStrengthenGem reads it, so both windows compare
			// against one balance.
			long silverValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (int)Player.DataKeyP.DATAKEY_P_SILVER);

			if (silverValue < nSilverValue)
			{
				MsgSystem.Instance.OnMsg("NSYS_BUILDUP_NOSILVER");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Handles a strengthen result. If the gear window is not open, nothing happens. Otherwise
		/// it plays a fail or success sound and briefly shows the matching result label; on success
		/// it also runs the effect animation. It then redraws the gear layer.
		/// </summary>
		public void OnReceive_Result_Strength(long isSuccess, long itemID)
		{
			string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
			
			BitWindow window = Instance.FindGUIWindow(windowPath);
			if( window == null )
				return;
			// The label and animation last 0.6 seconds when IsRequestStrengthen is false and 0.4
			// seconds when it is set.
			float delayTime = (GuiUtil.IsRequestStrengthen == false) ? 0.6f : 0.4f;
			// Only 0 counts as failure; any other value takes the success branch.
			if( isSuccess == 0 )
			{
				CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/e_upgrade_fail", false);

				BitLabel label = window.GetControlByType<BitLabel>("5366_LBL_ResultFailed");
				label.SetHidableControl(true);
				label.SetDelayHidable(false, delayTime);
			}	
			else
			{
				CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/e_upgrade_success", false);

				BitLabel label = window.GetControlByType<BitLabel>("5366_LBL_ResultSuccessful");
				label.SetHidableControl(true);
				label.SetDelayHidable(false, delayTime);		
				
				BitAniBox aniBox = window.GetControlByType<BitAniBox>("5366_BOX_EffectAniCom");
				aniBox.StartBoxAni();
				aniBox.DelayStopBoxAni(delayTime);
			}
			// Runs for both outcomes so price, enchant label and button states match the item's
			// new data. The layer ignores itemID and re-reads the item from the window's box.
			Update_5366_GRP_StrengthenGearLayer(window, itemID);
		}

		/// <summary>
		/// Sends a strengthen request; an item whose ID is 0 or less sends nothing. If a positive
		/// commander ID is found for the item's EID, the request is keyed by commander and item
		/// type; otherwise it is keyed by item ID and inventory index. Enchant, level and silver
		/// limits are not checked here but in CheckAbleStrengthen.
		/// </summary>
		public void RequestStrengthenItem(ItemComponent item)
		{
			if (item == null)
				return;

			long nItemID = 0; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID, out nItemID);	
			if (nItemID > 0)			// 0 -> None
			{
				long cmdID = CSPlayer.Instance.Find_CmdIDbyItemEID_Me(item.GetEID());
				if (cmdID > 0)
				{
					// The item type is cast through int and then widened to long for the request
					// parameter.
					long itemType = (int)CSItemBasicInfo.GetItemType(nItemID);
					//채집 중에도 강화 가능
					GuiUtil.RequestCG_STRENGTH_ITEMINCMD_PAR2(cmdID, itemType);
				}
				else
				{
					long itemIndex; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMINDEX, out itemIndex);
					GuiUtil.RequestCG_STRENGTH_ITEM_PAR2(nItemID, itemIndex);
				}			
			}
		}

		/// <summary>
		/// Asks to reset an item's strengthening. It returns without a request when both enchant
		/// and revive are 0, since there is nothing to reset, and it routes to a commander or
		/// inventory the same way RequestStrengthenItem does. The zero check runs before the ID
		/// check, so an item with ID 0 and nonzero enchant logs the request line and still sends
		/// nothing.
		/// </summary>
		public void RequestInitStrengthenItem(ItemComponent item)
		{
			if (item == null)
				return;
			
			long nItemID = 0; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID, out nItemID);	

			long reviveValue; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_REVIVE, out reviveValue);
			long enchantValue; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ENCHANT, out enchantValue);
	
			if (enchantValue == 0 && reviveValue == 0)
			{
				if( CSUtils.IsDebug() )
					Debug.Log("아이템 초기화 필요 없음."+ nItemID);
				return;
			}
			
			if( CSUtils.IsDebug() )
			Debug.Log("아이템 초기화 요청."+ nItemID);		
			
			if (nItemID > 0)			// 0 -> None
			{
				long cmdID = CSPlayer.Instance.Find_CmdIDbyItemEID_Me(item.GetEID());
				if (cmdID > 0) //채집 시
				{
					long itemType = (int)CSItemBasicInfo.GetItemType(nItemID);
					GuiUtil.RequestCG_InitItem_Reinforce_INCMD_PAR2(cmdID, itemType);
				}
				else //인벤에 있을 시
				{
					long itemIndex; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMINDEX, out itemIndex);
					GuiUtil.RequestCG_InitItem_Reinforce_PAR2(nItemID, itemIndex);
				}
					
			}
		}

		/// <summary>
		/// Entry point for item updates pushed to the gear window; it does nothing while the window
		/// is closed.
		/// </summary>
		public void OnReceive_Update_5366_GRP_StrengthenGearLayer(long itemID)
		{
			string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");

			BitWindow window = FindGUIWindow(windowPath);

			if (window == null)
				return;

			Update_5366_GRP_StrengthenGearLayer(window, itemID);
		}

		/// <summary>
		/// Redraws the gear window for the item currently in the item box: info groups and
		/// transcend slot keyed by EID, the two added-option rows, the build-up button and the
		/// transcend button. keyValue is not read, and a box that resolves to no item stops the
		/// whole refresh.
		/// </summary>
		public void Update_5366_GRP_StrengthenGearLayer(BitWindow window, long keyValue)
		{
			ItemComponent item = Get5366_BOX_Item(window);
			if (item == null)
				return;

			long itemID;
			item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID, out itemID);
			
			ItemType nType = (ItemType)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemID);
			// Grade feeds the per-option maximum lookups below.
			long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);

			//기본정보
			UpdateContentsGroup(window, "5366_GRP_StrengthenGearLayer", (long)(int)BitControl.KeyType.KEY_EID, item.GetEID());
			UpdateContentsGroup(window, "5366_GRP_StrengthenPrice", (long)(int)BitControl.KeyType.KEY_EID, item.GetEID());
			UpdateContentsControl<BitBox>(window, "5366_PIC_SlotTranscend", null, (long)(int)BitControl.KeyType.KEY_EID, item.GetEID() );

			// The enchant-level label and transcend picture live inside the texture table and are
			// refreshed by the item's EID as key value.
			UpdateControlOfTextureTable_ByKeyValue(window, "5366_TXT_AllKind","5366_LBL_EnchantLv", item.GetEID());
			UpdateControlOfTextureTable_ByKeyValue(window, "5366_TXT_AllKind","5366_PIC_Transcend", item.GetEID());

			//추가 옵션
			long efxID_plus1; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_EFX_ID_PLUS1, out efxID_plus1 );		
			long efxID_plus2; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_EFX_ID_PLUS2, out efxID_plus2 );		

			// Option row 1 exists only for a positive effect ID. In that case both buttons are
			// shown, their contents are refreshed and the "no option" label is hidden; otherwise
			// the buttons are hidden and the label is shown.
			if (efxID_plus1 > 0)
			{
				window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffects", true);
				window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffectsValue", true);

				BitButton btn_effect_1 	     = window.GetControlByType <BitButton>("5366_BTN_StrengthenEffects" );
				BitButton btn_effect_1_value = window.GetControlByType <BitButton>("5366_BTN_StrengthenEffectsValue");
				if( btn_effect_1 != null && btn_effect_1_value != null)
				{
					UpdateContentsControl(btn_effect_1,       null,0,0);
					UpdateContentsControl(btn_effect_1_value, null,0,0);
				}
				
				long plusVal1; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_PLUS_VAL1, out plusVal1  );			
				float maxValue = CSItemBasicInfo.Instance.GetMaxPlusValueOfItem(item, itemGrade, (ItemPlusEffectVarType)efxID_plus1);	

				// Once the stored plus value reaches the maximum for this grade and effect type,
				// the value button is disabled even while a request is flagged. Below the cap it
				// is re-enabled only when no request is flagged; otherwise its enabled state is
				// left as it was.
				if (plusVal1 >= maxValue)
					window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue", false);
				else if( GuiUtil.IsRequestStrengthen == false  )
					window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue", true);

				window.SetHidableControl<BitLabel>("5366_LBL_NoneItemOption1", false);
			}
			else
			{ 		
				window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffects", false);
				window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffectsValue", false);
				window.SetHidableControl<BitLabel>("5366_LBL_NoneItemOption1", true);
			}
		
			// Row 2 repeats row 1's rules with the second effect ID and plus value.
			if (efxID_plus2 > 0)
			{
				window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffects2", true);
				window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffectsValue2", true);
				
				BitButton btn_effect_2 	     = window.GetControlByType <BitButton>("5366_BTN_StrengthenEffects2" );
				BitButton btn_effect_2_value = window.GetControlByType <BitButton>("5366_BTN_StrengthenEffectsValue2");
				if( btn_effect_2 != null && btn_effect_2_value != null)
				{
					UpdateContentsControl(btn_effect_2,       null,0,0);
					UpdateContentsControl(btn_effect_2_value, null,0,0);
				}
				
				window.SetHidableControl<BitLabel>("5366_LBL_NoneItemOption2", false);
				
				long plusVal2; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_PLUS_VAL2, out plusVal2  );	
				float maxValue = CSItemBasicInfo.Instance.GetMaxPlusValueOfItem(item, itemGrade, (ItemPlusEffectVarType)efxID_plus2);	
				
				if (plusVal2 >= maxValue)
					window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue2", false);
				else if( GuiUtil.IsRequestStrengthen == false  )
					window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue2", true);
			}
			else
			{ 		
				window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffects2", false);
				window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffectsValue2", false);
				window.SetHidableControl<BitLabel>("5366_LBL_NoneItemOption2", true);
			}

			//강화 가능 -> 결과 돌아온 이후에만 강화 가능.
			if( GuiUtil.IsRequestStrengthen == false )
			{
				long enchantValue			; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_ENCHANT, out enchantValue  );				
				long maxEnchantLevelOfItem 	= CSItemBasicInfo.Instance.GetMaxEnchantLevelOfItem(item);
				window.SetEnableControl<BitButton>("5366_BTN_BuildUp", (enchantValue < maxEnchantLevelOfItem) );
			}
			
			//초월 버튼
			long transcend	 ; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_TRANSCEND, out transcend  );

			long enchantOption = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TSEND_OPTION", itemID);
			
			BitButton btnTranscend = window.GetControlByType<BitButton>("5366_BTN_Transcend");

			// Tier 1 enables the transcend button only if the item row's revive option is 1. Tier
			// 0 enables it only if the transcend option is 1. Any other tier or option value
			// disables it. The caption is set only in the two enabled cases, so a disabled button
			// keeps whatever text it had.
			if (transcend == 1)
			{
				long reviveOption = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REVIVE_OPTION", itemID);

				if (reviveOption == 1)
				{
					window.SetEnableControl<BitButton>("5366_BTN_Transcend", true);
					if (btnTranscend != null)
						btnTranscend.Text = StringManager.Instance.GetString_KR(3941057);

				}
				else
				{
					window.SetEnableControl<BitButton>("5366_BTN_Transcend", false);
				}
			}
			else if (transcend == 0 && enchantOption == 1)
			{
				window.SetEnableControl<BitButton>("5366_BTN_Transcend", true);
				if (btnTranscend != null)
					btnTranscend.Text = StringManager.Instance.GetString_KR(3901114);
			}
			else
			{
				window.SetEnableControl<BitButton>("5366_BTN_Transcend", false);
			}
		}

		/// <summary>
		/// Disabling turns off both value buttons unconditionally. Enabling re-reads the boxed item
		/// and sets each row's value button by the same cap rule as the layer update, but without
		/// consulting IsRequestStrengthen. A row whose effect ID is 0 or less is left untouched
		/// when enabling.
		/// </summary>
		public void SetEnable5366_BTN_StrengthenEffectsValue(BitWindow window, bool isEnable)
		{
			if( window == null)
				return;
		
			if( isEnable == false)
			{
				window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue", isEnable);
				window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue2", isEnable);
			}
			else
			{
				ItemComponent item = Get5366_BOX_Item(window);
				if (item == null)
					return;
				
				long itemID;
				item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID, out itemID);
				
				ItemType nType = (ItemType)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemID);
				long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
				
				long efxID_plus1; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_EFX_ID_PLUS1, out efxID_plus1 );		
				long efxID_plus2; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_EFX_ID_PLUS2, out efxID_plus2 );
				
				if (efxID_plus1 > 0)
				{
					long plusVal1				  ; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_PLUS_VAL1, out plusVal1  );
					float maxValue = CSItemBasicInfo.Instance.GetMaxPlusValueOfItem(item, itemGrade, (ItemPlusEffectVarType)efxID_plus1);	
					
					if (plusVal1 >= maxValue)
						window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue", false);
					else
						window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue", true);
				}
				if (efxID_plus2 > 0)
				{
					long plusVal2				  ; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_PLUS_VAL2, out plusVal2  );
					float maxValue = CSItemBasicInfo.Instance.GetMaxPlusValueOfItem(item, itemGrade, (ItemPlusEffectVarType)efxID_plus2);	
					
					if (plusVal2 >= maxValue)
						window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue2", false);
					else
						window.SetEnableControl<BitButton>("5366_BTN_StrengthenEffectsValue2", true);
				}
			}
		}

		/// <summary>
		/// The item box holds the item's EID in VarkeyValue, which is resolved to the player's item
		/// here; a null window yields null.
		/// </summary>
		public ItemComponent Get5366_BOX_Item(BitWindow window)
		{
			if (window == null)
				return null;

			BitBox box = window.GetControlByType<BitBox>("5366_BOX_Item");
			return CSPlayer.Instance.GetItemByEID(box.VarkeyValue);
		}

        /// <summary>
        /// Works as a toggle: it opens the gem window when none is found and deletes it otherwise.
        /// On opening it selects the view for the current toggle and, while the player has quest
        /// 170 in progress, places a tutorial highlight.
        /// </summary>
        public void Open_5362_WIN_StrengthenGem()
        {
			string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");

			BitWindow window = FindGUIWindow(windowPath);
			if( window == null ) 
			{
				window = AddGUIObject(windowPath, 0, 0) as BitWindow;

				BitToggle curToggle = StrengthenGemViewController.Instance.GetCurToggle(window);						
				StrengthenGemViewController.Instance.SelectStrengthenGemViewMenu(curToggle);	
				// The highlight applies only when the first cell of the gem table is filled. On
				// mobile, if cell (0,0) is already selected, the highlight moves from the gem box
				// to the select button; otherwise the box is highlighted. Non-mobile uses the
				// other tutorial constant.
				if( CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(170) == true)
				{	
					BitTextureTable table 	  = window.GetControlByType<BitTextureTable>("5362_TXT_KindOfGem");
					if (table != null)
					{
						BitGroup group = table.GetChild(0,0);
						if (group != null  && table.IsEmpty(0,0) == false)
						{
							BitBox box = group.GetControlByTypeOfContainer<BitBox>("5362_PIC_InItem");

							if( GlobalConfig.Instance.IsMobile() )
							{
								int row, column;
								table.GetFirstSelectedItem(out row,out column);
								if( row == 0 && column == 0)
								{
									BitButton btn = window.GetControlByType<BitButton>("5362_BTN_Select");
									DeHighLightControl(box);
									HighLightControl(window, btn, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
								}
								else
									HighLightControl(window, box, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
							}
							else
								HighLightControl(window, box, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RS);
						}
					}
				}
			}
			else
			{
				DeleteGUIObject(windowPath);
			}

        }

		/// <summary>
		/// Refreshes the gem window after a gem change. A delete resets the current tab. Otherwise
		/// the item is found by ID and index in the nation, and tab 01 refreshes its group by tab
		/// and EID plus the info panel when the ID is positive. Tab 05 refreshes the holding group,
		/// and other tabs are left alone. A missing item refreshes nothing.
		/// </summary>
		public void Update_5362_WIN_StrengthenGem(long itemID, long itemIndex, bool isDelete)
		{
			string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");

			BitWindow window = FindGUIWindow(windowPath);
			if( window == null) 
				return;

			GUITAB curTab = StrengthenGemViewController.Instance.GetTab_Current(window);

			if (isDelete)
				Reset_5362_WIN_StrengthenGem(window, curTab);
			else
			{
				ItemComponent item = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(itemID, itemIndex);
				if( item == null )
					return;

				switch( curTab)
				{
					case GUITAB._01:
					{
						UpdateContentsGroup(window, "5362_GRP_KindOfGem", (long)curTab, item.GetEID());
						if (itemID > 0)
							Update_StrengthenGemInfo(window, 0, itemID, itemIndex, true);
						break;
					}
					case GUITAB._05:// 보유보석강화 창에서도 update	
					{
						UpdateContentsGroup(window, "5362_GRP_HoldingGem", 0, 0);		
						break;
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds rows from every gem in the nation's item list, in list order. Row numbers come
		/// from j, so skipped non-gems leave no gaps: gems at list positions 0, 3 and 4 become rows
		/// 0, 1 and 2.
		/// </summary>
		private void Update_5362_TXT_MaterialItemList(BitTextureTable table, long itemEID)
		{
			BitWindow window = GetWindow(table);

			if( window == null)
				return;

			Nation nation = GetPlayerInfo().GetMyNation();

			// Rows are reset first, and the visible table is rebuilt by ReMakeTable only after
			// every row is added.
			table.InitDataWithoutDelete();
			table.IntKeyVarName = itemEID;

			int j = 0;
			for (int i = 0; i < nation.m_ItemComponentData.Count; i++)
			{
				ItemComponent item = nation.m_ItemComponentData[i];

				long itemID; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID, out itemID );
				long itemIndex; item.GetData( (int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMINDEX, out itemIndex );

				ItemType itemType = CSItemBasicInfo.GetItemType(itemID);
				if (CSItemBasicInfo.Instance.IsGem(itemType) == false)
					continue;

                table.AddData(j, null, (long)itemID, (long)itemIndex, item.GetEID());
				j++;
			}
			table.ReMakeTable();
		}

		/// <summary>
		/// One row per EID from GetDecomposeItemList; an empty list yields an empty table.
		/// </summary>
		private void Update_5362_TXT_PieceItemList(BitTextureTable table)
		{
			List<long> listItemEID = GetDecomposeItemList();

			table.InitDataWithoutDelete();
			
			if (listItemEID != null)
			{
				for (int i = 0; i < listItemEID.Count; i++)
				{ 
					long itemEID = listItemEID[i];
					table.AddData(i, null, itemEID);     	
				}
			}
			
			table.ReMakeTable();
		}

		/// <summary>
		/// Collects the EIDs of nation items flagged as gem materials, skipping null entries. When
		/// there is no nation it returns an empty list, never null.
		/// </summary>
		private List<long> GetDecomposeItemList()
		{
			List<long> listItemEID = new List<long>();

			Nation nation = GetPlayerInfo().GetMyNation();
			
			if (null != nation)				
			{
				for (int i=0, cnt=nation.m_ItemComponentData.Count; i<cnt; ++i)		
				{
					ItemComponent item = nation.m_ItemComponentData[i];
					if (null != item)							
					{
						long itemID; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID		, out itemID);	

						if (CSItemBasicInfo.Instance.IsMaterialFromGem(itemID) == true)
						{
							long itemEID = item.GetEID();
							listItemEID.Add(itemEID);				// EID로 저장한다.
						}
					}
				}
			}		
			return listItemEID;
		}

		/// <summary>
		/// Same row building as the material list but filtered by tab. Tab 01 drops gems whose myth
		/// grade is 2, tab 03 keeps only mix-grade gems, and other tabs keep every gem.
		/// </summary>
		private void Update_5362_TXT_KindOfGem(BitTextureTable table, GUITAB tab, long itemEID)
		{
			BitWindow window = GetWindow(table);
			if( window == null)
				return;
			
			Nation nation = GetPlayerInfo().GetMyNation();
	
			table.InitDataWithoutDelete();
			table.IntKeyVarName = itemEID;
			
			int j = 0;
			for (int i=0, cnt=nation.m_ItemComponentData.Count; i<cnt; ++i)		
			{
				ItemComponent item = nation.m_ItemComponentData[i];
				long itemID; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID		, out itemID);				
				long itemIndex; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMINDEX	, out itemIndex);	

				ItemType itemType = CSItemBasicInfo.GetItemType(itemID);
				if (CSItemBasicInfo.Instance.IsGem(itemType) == false)
					continue;
				
				if( tab == GUITAB._01 )
				{
					long grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", itemID);
					if (grade == 2)
						continue;
				}
				else if ( tab == GUITAB._03)
				{
					ItemComponent.ItemGradeGlobalInfo itemGrade = (ItemComponent.ItemGradeGlobalInfo)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
					if ( itemGrade != ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Mix)
						continue;
				}
				
				table.AddData(j, null, (long)itemID, (long)itemIndex, item.GetEID());
				j++;
			}
			
			table.ReMakeTable();
		}	
		
		/// <summary>
		/// Builds rows in two passes: first gems equipped on usable commanders, then loose gems in
		/// the nation's items. j carries across both passes, so rows run 0..n-1 with equipped gems
		/// first. Equipped rows carry origin and current commander IDs, and loose rows carry 0 and
		/// 0.
		/// </summary>
		private void Update_5362_TXT_HoldingGem(BitTextureTable table)
		{
			BitWindow window = GetWindow(table);
			if( window == null)
				return;

			Nation nation = GetPlayerInfo().GetMyNation();
				
			table.InitDataWithoutDelete();

			// The two filter values come from the lists filled by the DDL methods;
			// CONST_STRENGTHEN_FILTER_ALL turns a filter off.
			long typeFilterValue0 = window.GetSelectedDownListValue("5362_DDL_TypeFilter_01");
			long typeFilterValue1 = window.GetSelectedDownListValue("5362_DDL_TypeFilter_02");

			//보석 장착
			int j = 0;
			foreach( Commander commander in nation.m_CommanderData.Values)
			{
				if (commander.IsUsable() == false)
					continue;
				
				// With the slot filter on "all", every slot from weapon to sensor is read,
				// stepping by Common_ItemOffset. Otherwise the filter value itself is used as the
				// single item type read.
				if ( typeFilterValue0 == GlobalVar.CONST_STRENGTHEN_FILTER_ALL)
				{ 
					//장비 하나씩 검사. 예) 무기, 갑옷,.....
					for (ItemType type = ItemType.TYPE_11Weapon; type <= ItemType.TYPE_16Sensor; type +=GlobalVar.Common_ItemOffset)
					{
						ItemComponent item = commander.GetItemByType(type);
						if (item != null)
						{		
							long itemID; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID		, out itemID);			
							long itemIndex; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMINDEX, out itemIndex);		
							// This continue skips only the current slot and moves to the next
							// type.
							if (typeFilterValue1 != GlobalVar.CONST_STRENGTHEN_FILTER_ALL && typeFilterValue1 != CSItemBasicInfo.Instance.GetItemBasicPropery(itemID))//명중, 치명타 등
								continue;
								
							//구 버전 테이블을 GetOriginCMDID로 변경 - 능력치 계산 시 원 보유 장군에게로 붙임
							long cmdID = commander.GetCMDID();		//원 장군  - 쌓이는 능력치는 원 장군에게로 반영
							long originCMDID = commander.GetOriginCMDID(); //현재 장군 - 예전 보유 장군의 능력치는 계승 장군에게로 반영. 진급 장군은 진급받은 장군의 효과를 누림
							table.AddData(j, null, (long)itemID, (long)itemIndex, originCMDID, cmdID);
							j++;
						}
					}						
				}
				else
				{ 
					ItemComponent item = commander.GetItemByType((ItemType)typeFilterValue0);
					if (item != null)
					{
						long itemID; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID		, out itemID);			
						long itemIndex; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMINDEX	, out itemIndex);		
						// Here continue moves on to the next commander.
						if (typeFilterValue1 != GlobalVar.CONST_STRENGTHEN_FILTER_ALL && typeFilterValue1 != CSItemBasicInfo.Instance.GetItemBasicPropery(itemID))//명중, 치명타 등
							continue;
						
						long cmdID = commander.GetCMDID();
						long originCMDID = commander.GetOriginCMDID();
						table.AddData(j, null, (long)itemID, (long)itemIndex, originCMDID, cmdID);
						j++;
					}
				}
			}
			
			//보유 보석
			for (int i=0, cnt=nation.m_ItemComponentData.Count; i<cnt; ++i)		
			{
				ItemComponent item = nation.m_ItemComponentData[i];
				long itemID; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID		, out itemID);				
				long itemIndex; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMINDEX	, out itemIndex);	

				ItemType itemType = CSItemBasicInfo.GetItemType(itemID);
				if (CSItemBasicInfo.Instance.IsGem(itemType) == false)
					continue;
				// A loose gem passes the first filter only if the filter is "all" or equals the
				// gem's own item type.
				if ( typeFilterValue0 != GlobalVar.CONST_STRENGTHEN_FILTER_ALL && typeFilterValue0 != (int)itemType)
					continue;
				if (typeFilterValue1 != GlobalVar.CONST_STRENGTHEN_FILTER_ALL && typeFilterValue1 != CSItemBasicInfo.Instance.GetItemBasicPropery(itemID))//명중, 치명타 등
					continue;
				
				table.AddData(j, null, (long)itemID, (long)itemIndex, 0, 0);
				j++;
			}

			table.ReMakeTable();
		}

		/// <summary>
		/// Fills the slot filter with one entry per type from weapon to sensor, stepping by 10. It
		/// then adds entry 500 as the preselected default and leaves the list collapsed.
		/// </summary>
		public void Update_5362_DDL_TypeFilter_01(BitWindow window)
		{
			if( window == null)
				return;

			BitDropDownList ddl = window.GetControlByType<BitDropDownList>("5362_DDL_TypeFilter_01");
			if (ddl == null)
				return;

			ddl.Clear();

			//착용
			for (long i = (long)ItemType.TYPE_11Weapon; i <= (long)ItemType.TYPE_16Sensor; i += 10)
			{
				ddl.AddItem(i, ItemSymbolicManager.Instance.GetStrItemType(i));
			}	

			//전체 보석
			long itemType = 500;
			ListItem listItem = ddl.AddItem(itemType, ItemSymbolicManager.Instance.GetStrItemType(itemType));
			listItem.Selected = true;

			ddl.DropDown = false;
		}
	
		/// <summary>
		/// Fills the property filter with entries 1 through 18, each named from the
		/// ItemPlusProperty row keyed by the number as a string. Entry 500 is inserted right after
		/// entry 8 and preselected.
		/// </summary>
		public void Update_5362_DDL_TypeFilter_02(BitWindow window)
		{
			if( window == null)
				return;

			BitDropDownList ddl = window.GetControlByType<BitDropDownList>("5362_DDL_TypeFilter_02");
			if (ddl == null)
				return;
		
			ddl.Clear();

			//능력치
			CSVStream table = CSVDataParser.Instance.GetCSVTable("ItemPlusProperty");

			for (long i = 1; i < 19; i++)
			{
				string strKind = table.GetStringData(i.ToString(), "IPP_KORNAME");
			
				ddl.AddItem(i,  LanvoTra.StringManager.Instance.GetString_KR(strKind) );
			
				if (i == 8)
				{
					long itemType = 500;
					ListItem listItem = ddl.AddItem(itemType, ItemSymbolicManager.Instance.GetStrItemType(itemType));
					listItem.Selected = true;
				}
			}		
			ddl.DropDown = false;
			table = null;
		}	
		
		/// <summary>
		/// True when the required-gem box holds a positive item ID and the nation has an item of
		/// that gem's material ID. Unlike CheckStrengthenGem, it ignores grade, count and silver.
		/// </summary>
		private bool CheckStrengthenGemOnlyItem(BitWindow window)
		{
			if( window != null)
			{
				BitBox box = window.GetControlByType<BitBox>("5362_BOX_ReqGem");
				long itemID = box.VarkeyValue;
				if (itemID > 0)
				{
					long materialID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_MATRL", itemID);
					ItemComponent item = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFirstItem(materialID);
					if (item != null)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Full gem check. reqItemID starts at 0 and is set to the material ID once the box holds a
		/// non-mix gem, so callers get it even when a later check fails. Returns false for a closed
		/// window, an empty box, mix grade, no material, too few materials or too little silver.
		/// For example, with 3 required and 2 held, the result is false with reqItemID set.
		/// </summary>
		bool CheckStrengthenGem(out long reqItemID)
		{
			reqItemID = 0;
			//항목 - 보석, 재료, 실버 체크해써 버튼의 상태를 결정하기에 메서드로 관리
			string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
			BitWindow window = FindGUIWindow(windowPath);

			if( window != null)
			{
				//보석
				BitBox box = window.GetControlByType<BitBox>("5362_BOX_ReqGem");
				long itemID = box.VarkeyValue;
				if (itemID > 0)
				{
					ItemComponent.ItemGradeGlobalInfo itemGrade = (ItemComponent.ItemGradeGlobalInfo)(int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
					if ( itemGrade == ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Mix) // 종합 등급일 경우 리턴
						return false;

					//재료
					reqItemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_MATRL", itemID);
					ItemComponent item = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFirstItem(reqItemID);
					if (item == null)
						return false;
				
					long reqCnt = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_COUNT", itemID);
					// Only the count of the single item GetFirstItem returned is compared with the
					// required count.
					long cnt; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_COUNT, out cnt);
					if (cnt < reqCnt)
						return false;

					//실버
					long mySilverValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (int)Player.DataKeyP.DATAKEY_P_SILVER);							
					long nSilverReq	 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_REQ_SILVER", itemID);	

					if (mySilverValue < nSilverReq)
						return false;

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Enables manufacture from the material-only check. When that passes and quest 170 is in
		/// progress, it clears highlights on every box control and highlights the manufacture
		/// button.
		/// </summary>
		public void Update_5362_BTN_Manufacture()
		{
			string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
			BitWindow window = FindGUIWindow(windowPath);
			if (window != null)
			{
				bool isOk = CheckStrengthenGemOnlyItem(window);
				window.SetEnableControl<BitButton>("5362_BTN_Manufacture", isOk);

				
				if (isOk && CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(170) == true)
				{
					List<BitControl> controls = window.GetControlByTypes<BitBox>();
					if (controls != null)
					{	
						for (int i=0, cnt=controls.Count; i<cnt; ++i)
						{
							BitControl control = controls[i];
							
							DeHighLightControl(control);
						}
					}
					
					BitButton button = window.GetControlByType<BitButton>("5362_BTN_Manufacture");	
					if (button != null)
					{
						HighLightControl(window, button, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
					}
				}
			}
		}

		/// <summary>
		/// Binds the change button to itemEID. The button is enabled only when an item resolves and
		/// the player's money covers the change cost, which is derived from grade and myth grade;
		/// when no item resolves, it is disabled.
		/// </summary>
		public void Update_5362_BTN_Change(long itemEID = 0)
		{
			string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
			
			BitWindow window = FindGUIWindow(windowPath);
			if( window == null)
				return;

			bool isOk = false;
			BitButton control = window.GetControlByType<BitButton>("5362_BTN_Change");
			UpdateContentsControl(control, null, (long)(int)BitControl.KeyType.KEY_EID, itemEID );
			ItemComponent item = CSPlayer.Instance.GetItemByEID(itemEID);
			if (item != null )
			{
				long nItemID; item.GetData((int)ItemComponent.DataKeyIC.DATAKEY_IC_ITEMID	, out nItemID);			
				long nItemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", nItemID);
				long nItemGrade_Myth= CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", nItemID);
	        
				long silver = CSItemBasicInfo.Instance.GetChangeGemGold((LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)nItemGrade, nItemGrade_Myth);
				long nMoney = CSPlayer.Instance.GetMyMoney();
				if (nMoney >= silver)
					isOk = true;
			}
			control.Enabled = isOk;
		}

		/// <summary>
		/// Binds both change-result boxes to the same EID so item and grade display stay in step.
		/// </summary>
		void Update_BOX_ChangeResultItem(BitWindow window, long itemEID = 0)
		{
			if( window == null)
				return;

			BitBox itemControl = window.GetControlByType<BitBox>("5362_BOX_ChangeResultItem");
			BitBox itemGradeControl = window.GetControlByType<BitBox>("5362_BOX_ChangeResultItemGrade");
			
			UpdateContentsControl(itemControl, null, (long)(int)BitControl.KeyType.KEY_EID, itemEID );
			UpdateContentsControl(itemGradeControl, null, (long)(int)BitControl.KeyType.KEY_EID, itemEID );
		}

		/// <summary>
		/// Binds both result boxes to the same EID, as the change-result method does.
		/// </summary>
		void Update_BOX_ResultItem(BitWindow window, long itemEID)
		{
			if( window == null)
				return;

		    BitBox itemControl = window.GetControlByType<BitBox>("5362_BOX_ResultItem");
			BitBox itemGradeControl = window.GetControlByType<BitBox>("5362_BOX_ResultItemGrade");
			
			UpdateContentsControl(itemControl, null, (long)(int)BitControl.KeyType.KEY_EID, itemEID );
			UpdateContentsControl(itemGradeControl, null, (long)(int)BitControl.KeyType.KEY_EID, itemEID );
		}
	}
}

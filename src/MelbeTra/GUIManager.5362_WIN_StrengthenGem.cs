/*
 * Runs two strengthening windows: a gem window whose tabs take dropped items, refresh content
 * groups and buttons, and send gem requests, and a commander window whose tabs pick commanders and
 * materials. On the gem side, a drop or a tab reset updates controls, and a request method reads
 * the chosen item back from a box control's key values. It writes those values into numbered
 * data-value slots and then sends a command packet; the receive handlers find the window again by
 * its GUI path and either schedule a follow-up effect through SGTimer or rebuild the tab.
 * _isRequestJewel is shared gem state: starting an effect animation sets it, and while it is set,
 * drops are ignored. On the commander side, the m_* target, sacrifice and material fields hold the
 * player's picks, and every button-enable check reads them. Resets and the Init_* methods
 * therefore zero them before the buttons are re-evaluated.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;



namespace MelbeTra
{
    public partial class GUIManager : SingletonManager<GUIManager>
    {
        /// <summary>
        /// Shortcut to the string singleton; every use re-reads StringManager.Instance, so nothing
        /// is cached in this class.
        /// </summary>
        LanvoTra.StringManager m_strMgr { get { return LanvoTra.StringManager.Instance; } }
        /// <summary>
        /// Handles an item dropped into the gem material area. The drag source is read from
        /// CSPlayer and cast to BitTextureTable, and an explicit cast throws if the source is any
        /// other container. The row and column come from the same drag state, so they must describe
        /// that table.
        /// </summary>
        public void	OnDropUpdate_5362_GRP_MaterialGem()
        {
            // Drops are ignored while an effect animation is running; the flag is cleared by
            // stopping the animation or by Reset_5362_WIN_StrengthenGem.
            if (_isRequestJewel) return;
            
            BitTextureTable source = (BitTextureTable)CSPlayer.Instance.SourceContainer;
            
            // If no window is found for the source table, the drop is dropped silently.
            BitWindow window = GetWindow(source);
            if (window == null) return;
            
            int sourceRow       = CSPlayer.Instance.SourceRow;
            int sourceColumn    = CSPlayer.Instance.SourceColumn;
            
            LanvoTra.SortingData sourceData;
            // When the cell holds no sort data, GetSortData returns false and nothing is updated.
            // Otherwise KeyValue is used as the item ID and par3 as the item index.
            if (source.GetSortData(sourceRow, sourceColumn, out sourceData))
            {                
                long itemID     = sourceData.KeyValue;
                long itemIndex  = sourceData.par3;
                
                // The current tab decides what the dropped item means: the first tab works on item
                // ID and index, and the others first resolve the owned item to its EID.
                switch (StrengthenGemViewController.Instance.GetTab_Current(window))
                {
                case GUITAB._01:
                    {
                        // Only items whose ITEM_MYTH_GRADE value is below 1 are accepted here. For
                        // example, grade 0 fills the material area, while grade 2 is ignored
                        // without any message. EID 0 is passed because no result item exists yet,
                        // and isDrop true switches the panel to the material view.
                        long nMythGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", itemID);
                        if(nMythGrade < 1){
                            Update_StrengthenGemInfo(window, 0, itemID, itemIndex, true);
                        }
                    }
                    break;
                case GUITAB._02:
                    {
                        // The owned item is looked up by ID and index, and its EID is then passed
                        // on, because the change, myth-grade and decompose paths all identify
                        // items by EID.
                        LanvoTra.PlayerData.ItemComponent child_item = GetPlayerInfo().GetItem(itemID, itemIndex);
                        long changeGemCandidateEID                   = child_item.GetEID();
                        
                        Update_5362_GRP_ChangeGem(changeGemCandidateEID);
                      
                    }
                    break;
                case GUITAB._03:
                    {
                        LanvoTra.PlayerData.ItemComponent child_item = GetPlayerInfo().GetItem(itemID, itemIndex);
                        long mythGradeEID                            = child_item.GetEID();
                        
                        Update_5362_GRP_MythGradeGem(window, mythGradeEID);
                    }
                    break;
                case GUITAB._04:
                    {
                        LanvoTra.PlayerData.ItemComponent child_item = GetPlayerInfo().GetItem(itemID, itemIndex);
                        long decomposeEID                            = child_item.GetEID();

                        Update_5362_GRP_DecomposeGem(window, decomposeEID);
                    }
                    break;
               
                default:
                    break;
                }
            }            
        }

        /// <summary>
        /// Rebuilds the gem window for one tab and clears _isRequestJewel so drops are accepted
        /// again; OnReceive_Jewel_Decompose also calls it after a decompose. The title label is
        /// used in every listed tab without a null check, so the window must contain it. Any other
        /// tab value changes nothing except the flag.
        /// </summary>
        public void Reset_5362_WIN_StrengthenGem(BitWindow window, GUITAB tab)
        {
            if (window == null)
                return;
            _isRequestJewel = false;
  
            BitLabel title = window.GetControlByType<BitLabel>("5362_LBL_Title");

            switch (tab)
            {
            case GUITAB._01:
                {
                    UpdateContentsGroup(window, "5362_GRP_KindOfGem", (int)tab);

                    Update_BOX_ChangeResultItem(window);
                    // Zero EID, ID and index with isDrop false empty the material area and show
                    // the description group instead.
                    Update_StrengthenGemInfo(window, 0, 0, 0, false);
                    
                    title.Text = m_strMgr.GetString_KR(3900631);
                } 
                break;
            case GUITAB._02:
                {
                    UpdateContentsGroup(window, "5362_GRP_KindOfGem", (int)tab);

                    // Zeroing the request box's key value means RequestCarvesJewel, which reads
                    // this box, sends nothing until a new value is set there.
                    BitBox Box_ReqGem = window.GetControlByType<BitBox>("5362_BOX_ReqGem");
                    Box_ReqGem.VarkeyValue = 0;
                    
                    Update_BOX_ChangeResultItem(window);
                    Update_5362_BTN_Change();

                    title.Text = m_strMgr.GetString_KR(3900632);
                    UpdateContentsGroup(window, "5362_GRP_ChangeGemInfoLbl");
                } 
                break;
            case GUITAB._03:
                {                    
                    UpdateContentsGroup(window, "5362_GRP_KindOfGem", (int)tab);
                    UpdateContentsGroup(window, "5362_GRP_MythGradeMterial", 22302);
                    
                    // Passing EID 0 rebuilds the myth-grade list, which stays empty unless an item
                    // is found for that EID.
                    Update_5362_TXT_MythGradeList(window, 0);
                    
                    title.Text = m_strMgr.GetString_KR(1872);
                }
                break;
            case GUITAB._04:
                {
                    // Goes through the decompose update with EID 0, which refills its groups and
                    // then re-evaluates both decompose buttons from the slot box.
                    Update_5362_GRP_DecomposeGem(window, 0);
  
                    title.Text = m_strMgr.GetString_KR(1879);
                }
                break;
            case GUITAB._05:
                {
                    // The fifth tab only refreshes the two type filters and the holding-gem group;
                    // it sets no request box.
                    Update_5362_DDL_TypeFilter_01(window);
                    Update_5362_DDL_TypeFilter_02(window);
                    UpdateContentsGroup(window, "5362_GRP_HoldingGem");
                    title.Text = m_strMgr.GetString_KR(3900983);
                    
                }
                break;               
               
            default:
                break;
            }
        }

        /// <summary>
        /// Shared refresher for the first tab's panel. isDrop switches between the description
        /// group (false) and the material group (true). The success label is hidden on every call,
        /// so a previous success message never survives a new selection. The manufacture button is
        /// re-evaluated last, after the material and result boxes hold their new values.
        /// </summary>
        void Update_StrengthenGemInfo(BitWindow window, long itemEID, long itemID, long itemIndex, bool isDrop)
        {
            if (window == null)
                return;
            
            window.SetHidableControl<BitGroup>("5362_GRP_ReqMaterialDesc", !isDrop);
            window.SetHidableControl<BitGroup>("5362_GRP_ReqMaterial", isDrop);
            window.SetHidableControl<BitLabel>("5362_LBL_ResultSuccessful", false);
            
            UpdateContentsGroup(window, "5362_GRP_MaterialGem", itemIndex, itemID);
            Update_BOX_ResultItem(window, itemEID);
            
            Update_5362_BTN_Manufacture();
 
        }        
        
        /// <summary>
        /// Finds the gem window by its GUI path and shows the result item for the given EID with
        /// the material area cleared; it does nothing if the window is closed.
        /// </summary>
        public void Update_5362_GRP_StrengthenGem(long itemEID)
        {
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
            
            BitWindow window = FindGUIWindow(ctrlPath);
            if (window == null) return;
            
            Update_StrengthenGemInfo(window, itemEID, 0, 0, false);
        }
        
        /// <summary>
        /// Fills the conversion result box and info labels for a candidate EID, then re-evaluates
        /// the change button with that EID. RequestChangeJewel later reads the target back from the
        /// result box filled here.
        /// </summary>
        public void Update_5362_GRP_ChangeGem(long itemEID)
        {
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
            
            BitWindow window = FindGUIWindow(ctrlPath);
            if (window == null) return;
            
            Update_BOX_ChangeResultItem(window, itemEID);
            
            UpdateContentsGroup(window, "5362_GRP_ChangeGemInfoLbl", 22302, itemEID);
            Update_5362_BTN_Change(itemEID);
            

        }

        /// <summary>
        /// Starts or stops a named effect animation and keeps _isRequestJewel in step with it:
        /// starting sets the flag, which blocks drops, and stopping clears it. The control is used
        /// without a null check, so ctrlName must name an existing animation box. Only the
        /// completion animation "5362_BOX_EffectAniCom" also shows or hides the success label.
        /// </summary>
        public void Update_5362_BOX_EffectAni(BitWindow window, string ctrlName, bool isStartAni)
        {
            if (window == null)
                return;
            BitAniBox effectAni = window.GetControlByType<BitAniBox>(ctrlName);
            if (isStartAni)
            {
                    _isRequestJewel = true;

                    effectAni.StartBoxAni();
                    if(ctrlName == "5362_BOX_EffectAniCom"){
                        window.SetHidableControl<BitLabel>("5362_LBL_ResultSuccessful",true);
                    }
            }
            else
            {
                    _isRequestJewel = false;
                    if(ctrlName == "5362_BOX_EffectAniCom"){
                        window.SetHidableControl<BitLabel>("5362_LBL_ResultSuccessful",false);
                    }
                    effectAni.StopBoxAni();
            }
        }
        
        /// <summary>
        /// Fills the myth-grade material group for the item and then rebuilds the next-grade
        /// candidate list for it.
        /// </summary>
        public void Update_5362_GRP_MythGradeGem(BitWindow window, long itemEID)
        {
            UpdateContentsGroup(window, "5362_GRP_MythGradeMterial", 22302, itemEID);
            
            Update_5362_TXT_MythGradeList(window, itemEID);
        }
        
        /// <summary>
        /// Lists the item IDs one myth grade above the item's current grade. The table is
        /// re-initialised at the start, and ReMakeTable runs on every path, including when the item
        /// is missing or nothing is added.
        /// </summary>
        void Update_5362_TXT_MythGradeList(BitWindow window, long itemEID)
        {
            if(window == null) return;
            
            BitTextureTable table = window.GetControlByType<BitTextureTable>("5362_TXT_MythGradeList");
            table.InitDataWithoutDelete();
            
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByEID(itemEID);
            if(item != null){
                // The table's key is set to the item EID only when the item exists.
                table.IntKeyVarName = itemEID;
                
                // The grade is not read from the item itself. The item's ITEM_MYTH_ITEM_INDEX
                // value gives an item ID, and that ID's grade is looked up in the CSV data. For
                // example, a current grade of 2 lists the grade-3 entries for the same item type.
                // Grade 0 or below adds no rows.
                long mythGradeItemID = item.GetVarValue(VarName.ITEM_MYTH_ITEM_INDEX);
                long curMythGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", mythGradeItemID);
                
                if(curMythGrade > 0){
                    LanvoTra.ItemType itemType = CSItemBasicInfo.GetItemType(mythGradeItemID);
                    List<long> itemIDList = CSVDataParser.Instance.GetList_MythGrade(itemType,  curMythGrade + 1);
                    if(itemIDList != null){
                        for(int i = 0, max = itemIDList.Count ; i < max ; i++){
                            long itemID = itemIDList[i];

                            // The loop position is the row key, so rows are numbered 0..Count-1 in
                            // list order.
                            table.AddData(i, null, itemID, LanvoTra.SortingDataType.SDT_Normal, true);                                
                        }                        
                    }
                }
            }

            table.ReMakeTable();
        }
        
        /// <summary>
        /// Refreshes the decompose list, the gem and info groups for the EID, and finally the
        /// decompose buttons, which read the slot box those groups fill.
        /// </summary>
        public void Update_5362_GRP_DecomposeGem(BitWindow window, long itemEID)
        {
            UpdateContentsGroup(window, "5362_GRP_DecomposeList");
            UpdateContentsGroup(window, "5362_GRP_DecomposeGem", 22302, itemEID);
            UpdateContentsGroup(window, "5362_GRP_ItemInfo", 0, itemEID);
            
            Update_5362_BTN_Decompose();
        }
        
        /// <summary>
        /// Finds the window by its GUI path and enables both decompose buttons only when the slot
        /// box holds a positive key value. For example, 0 disables both buttons, and any positive
        /// EID enables both. The initial true is always overwritten by the comparison.
        /// </summary>
        public void Update_5362_BTN_Decompose()
        {
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
            BitWindow window = FindGUIWindow(ctrlPath);
            if(window != null)
            {
                bool jewelEnableOn = true;
                 
                BitBox slot = window.GetControlByType<BitBox>("5362_BOX_SlotItem");
                long itemEID = slot.VarkeyValue;

                if(itemEID > 0){
                    jewelEnableOn = true;
                }else{
                    jewelEnableOn = false;
                }

                window.SetEnableControl<BitButton>("5362_BTN_Decompose", jewelEnableOn);
                window.SetEnableControl<BitButton>("5362_BTN_DecomposeGold", jewelEnableOn);
            }
        }
        
        /// <summary>
        /// Sends a carving request for the item held in the request box. The value field gives the
        /// item ID and the name field gives the item index. An ID of 0 or below sends nothing and
        /// stops the plain effect animation instead, which also clears _isRequestJewel.
        /// </summary>
        public void RequestCarvesJewel()
        {
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
            
            BitWindow window = FindGUIWindow(ctrlPath);
            if(window == null) return;
            
            BitBox reqBox = window.GetControlByType<BitBox>("5362_BOX_ReqGem");
            long itemID = reqBox.VarkeyValue;
            long itemIndex = reqBox.VarKeyName;
            
            if(itemID > 0){                
                Request_Jewel_Carves(itemID, itemIndex);
            }else{                
                Update_5362_BOX_EffectAni(window, "5362_BOX_EffectAni",false);
            }
        }
        
        /// <summary>
        /// Sends a conversion request for the item in the change-result box. The target EID is
        /// resolved to an owned item, and that item's ITEM_MYTH_ITEM_INDEX and ITEM_INDEX values
        /// are sent. Nothing is sent when the item is missing or its myth index is not positive.
        /// </summary>
        public void RequestChangeJewel()
        {
            if(CSUtils.IsDebug()) Debug.Log("RequestChangeJewel 1");
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
            
            BitWindow window = FindGUIWindow(ctrlPath);
            if(window == null) return;
            
            BitBox reqBox = window.GetControlByType<BitBox>("5362_BOX_ChangeResultItem");
            long targetEID = reqBox.VarkeyValue;
            LanvoTra.PlayerData.ItemComponent targetItem = CSPlayer.Instance.GetItemByEID(targetEID);
            if(targetItem != null){
                if(CSUtils.IsDebug()) Debug.Log("RequestChangeJewel 2");
                long itemID = 0;
                targetItem.GetData(VarName.ITEM_MYTH_ITEM_INDEX, out itemID);

                long itemIndex = 0;
                targetItem.GetData(VarName.ITEM_INDEX, out itemIndex);
                
                if(itemID > 0){
                    if(CSUtils.IsDebug()) Debug.Log("RequestChangeJewel 3");
                    Request_Jewel_Change(itemID, itemIndex);
                }
            }
        }
        
        /// <summary>
        /// All four request methods follow the same order: the payload is written into numbered
        /// data-value slots owned by the account ID, and the command is sent last. The command call
        /// itself carries no item data, so the items travel only in those slots.
        /// </summary>
        void Request_Jewel_Carves(long itemID, long itemIndex)
        {
            long aid = CSPlayer.Instance.GetAID();
            
            CSGameConnector.Instance.SendVarOne(VarName.ECL_Data_Value_1 ,itemID ,LanvoTra.VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(VarName.ECL_Data_Value_2 ,itemIndex ,LanvoTra.VarOwnerType.DataVarValueList, aid);
            
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.C2S_REQ_PLYR_MYTH_ITEM_CARVING_R ,LanvoTra.VarOwnerType.CommandOwnerType, aid);
        }
        
        void Request_Jewel_Change(long itemID, long itemIndex)
        {
            long aid = CSPlayer.Instance.GetAID();
            
            CSGameConnector.Instance.SendVarOne(VarName.ECL_Data_Value_1 ,itemID ,LanvoTra.VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(VarName.ECL_Data_Value_2 ,itemIndex ,LanvoTra.VarOwnerType.DataVarValueList, aid);
            
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.C2S_REQ_PLYR_MYTH_ITEM_CONVERSION_R ,LanvoTra.VarOwnerType.CommandOwnerType, aid);
        }
        
        /// <summary>
        /// Uses three slots: item ID, item index, and the target in the third slot.
        /// </summary>
        public void Request_Jewel_UpdateMyth(long itemID, long itemIndex, long targetID)
        {
            long aid = CSPlayer.Instance.GetAID();
            
            CSGameConnector.Instance.SendVarOne(VarName.ECL_Data_Value_1 ,itemID ,LanvoTra.VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(VarName.ECL_Data_Value_2 ,itemIndex    ,LanvoTra.VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(VarName.ECL_Data_Value_3 ,targetID ,LanvoTra.VarOwnerType.DataVarValueList, aid);
            
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.C2S_REQ_PLYR_MYTH_ITEM_UPGRADE_R ,LanvoTra.VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// Unlike the carve and change requests, the first slot carries an item EID rather than an
        /// item ID, and the second carries the decompose type.
        /// </summary>
        public void Request_Jewel_Decompose(long itemEID, long type)
        {
            long aid = CSPlayer.Instance.GetAID();
            
            CSGameConnector.Instance.SendVarOne(VarName.ECL_Data_Value_1 ,itemEID ,LanvoTra.VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(VarName.ECL_Data_Value_2 ,type ,LanvoTra.VarOwnerType.DataVarValueList, aid);
            
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.C2S_REQ_PLYR_MYTH_ITEM_SEPARATE_R ,LanvoTra.VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// Stops the plain effect animation, which clears _isRequestJewel, and then schedules
        /// "StrengthenGemComAniEffect" with zero delay. The EID is passed under the "ItemEID" key.
        /// The function name and the key must match what the scheduled handler expects.
        /// </summary>
        public void OnReceive_Jewel_CompeCarveing(long itemEID)
        {
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
            
            BitWindow window = FindGUIWindow(ctrlPath);
            if(window == null) return;
            
            Update_5362_BOX_EffectAni(window, "5362_BOX_EffectAni",false);
            
            Hashtable hash = CSPlayer.Hash(
                new object[]{ "ItemEID", itemEID }
            );
            SGTimer.ReserveFunctions(0.0f, "StrengthenGemComAniEffect", hash);
        }
        
        /// <summary>
        /// Schedules the conversion completion effect with the EID under "ItemEID". Unlike the
        /// carve handler, it does not stop an animation or touch _isRequestJewel first.
        /// </summary>
        public void OnReceive_Jewel_ChangeGem(long itemEID)
        {            
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
            
            BitWindow window = FindGUIWindow(ctrlPath);
            if(window == null) return;
            
            Hashtable hash = CSPlayer.Hash(
                new object[]{ "ItemEID", itemEID }
            );
            SGTimer.ReserveFunctions(0.0f, "ChangeGemComAniEffect", hash);
        }

        /// <summary>
        /// Refreshes only when the myth-grade tab is still open and the item exists. If the player
        /// has switched tabs in the meantime, the reply changes nothing on screen.
        /// </summary>
        public void OnReceive_Jewel_UpdateMyth(long itemEID)
        {
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
            BitWindow window = FindGUIWindow(ctrlPath);
            if(window == null) return;
            
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByEID(itemEID);
            if(item == null) return;
            
            GUITAB tab = StrengthenGemViewController.Instance.GetTab_Current(window);
            
            if(tab == GUITAB._03){
                Update_5362_GRP_MythGradeGem( window, itemEID);
                UpdateContentsGroup(window, "5362_GRP_KindOfGem", (int)tab, item.GetEID());
            }
        }
        

        /// <summary>
        /// A finished decompose fully resets the decompose tab, which also re-enables drops.
        /// </summary>
        public void OnReceive_Jewel_Decompose(long itemEID)
        {
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
            BitWindow window = FindGUIWindow(ctrlPath);
            if(window == null) return;
            
            Reset_5362_WIN_StrengthenGem(window, GUITAB._04);
        }

        #region         
        /// <summary>
        /// Toggles the commander window: when it is closed, the window is created and initialised;
        /// when it is open, it is deleted. On creation the bonus box is hidden and the upgrade
        /// button is evaluated before the current toggle's menu is selected. The m_* selection
        /// fields are not reset here.
        /// </summary>
        public void Open_5361_WIN_StrengthenCmd()
        {
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");

            BitWindow window = FindGUIWindow(ctrlPath);
            if (window == null)
            {
                window = AddGUIObject(ctrlPath);
                
                window.SetHidableControl<BitBox>("5361_BOX_ResultBonus",false);
                               
                Update_5361_BTN_UpgradeCmd(window);
                
                BitToggle tog = StrengthenCmdViewController.Instance.GetCurToggle(window);
                StrengthenCmdViewController.Instance.SelectCmdViewMenu(tog);
            }
            else
            {
                DeleteGUIObject(window);
            }
        }


				/// <summary>
				/// Rebuilds the commander window for a tab. Each tab zeroes m_TargetCmdID,
				/// m_SacrificeResultCmdID and its own target field, resets the material groups and
				/// refills the commander picker. It then re-evaluates that tab's button and sets
				/// the title. The IDs are cleared before the buttons read them, so a switch never
				/// leaves a button enabled for a previous pick. The option description is visible
				/// only on the first tab.
				/// </summary>
				public void Reset_5361_WIN_StrengthenCmd(BitWindow window, GUITAB tab)
				{
						if (window == null)
								return;

						BitLabel title = window.GetControlByType<BitLabel>("5361_LBL_Title");

						
						switch (tab) {
						case GUITAB._01:
								{
										// With m_SacrificeResultCmdID at 0,
										// Update_5361_BTN_UpgradeCmd below always disables the
										// upgrade button.
										m_TargetCmdID = 0;
										m_SacrificeResultCmdID = 0;
                                        m_RTargetCmdID = 0;
                                        
										Reset_5361_GRP_Material(window);
										Reset_5361_GRP_SacrificeCmd(window);

										UpdateContentsGroup(window, "5361_GRP_StrengthenCmdInfo");
										
										BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable>("5361_TXT_KindOfCmd");
										Update_5361_TXT_KindOfCmd(kindOfCmdTable);
										
										window.SetHidableControl<BitBox>("5361_BOX_ResultBonus",false);
										
										Update_5361_BTN_UpgradeCmd(window);
						   
										title.Text = m_strMgr.GetString_KR(1223);
	                                    
                                        BitLabel optionDescLb = window.GetControlByType<BitLabel>("5361_LBL_OptionDesc");
                                        optionDescLb.Visible = true;
                                        
        
								}
								break;
						case GUITAB._02:
								{
										m_SacrificeResultCmdID = 0;
										m_TargetCmdID = 0;
                                        m_RTargetCmdID = 0;

										Reset_5361_GRP_SacrificeCmd(window);
										
										Reset_5361_GRP_Material(window);
	
										UpdateContentsGroup(window, "5361_GRP_TranscendCmd");
                                        // The transcend result group is refreshed after the target
                                        // was zeroed above.
                                        Update_5361_GRP_TranscendResult(window);
										
										BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable>("5361_TXT_KindOfCmd");
										Update_5361_TXT_KindOfCmd(kindOfCmdTable);
										
										Update_5361_BTN_TranscendCmd(window);

										title.Text = m_strMgr.GetString_KR(3901113);
                                        string changeGemInfo = m_strMgr.GetString_KR(3900632);
										
										UpdateContentsGroup(window, "5362_GRP_ChangeGemInfoLbl");

                                        BitLabel optionDescLb = window.GetControlByType<BitLabel>("5361_LBL_OptionDesc");
                                        optionDescLb.Visible = false;
								}
								break;
						case GUITAB._03:
								{
										m_SacrificeResultCmdID = 0;
										m_TargetCmdID = 0;
                                        m_RTargetCmdID = 0;
                    
										// Tabs three to five reset every material group (base, R,
										// A and EV), while the first two reset only the base and
										// sacrifice groups.
										Reset_5361_GRP_SacrificeCmd(window);
                    
										Reset_5361_GRP_Material(window);
										
										Reset_5361_GRP_RMaterial(window);
										Reset_5361_GRP_AMaterial(window);
										Reset_5361_GRP_EVMaterial(window);
										
										// Grp, Target    
										UpdateContentsGroup(window, "5361_GRP_ReviveInfo");
										
										BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable>("5361_TXT_KindOfCmd");
										Update_5361_TXT_KindOfCmd(kindOfCmdTable);
										
										Update_5361_BTN_ReviveCmd(window);

										title.Text = m_strMgr.GetString_KR(3901125);
										
										UpdateContentsGroup(window, "5362_GRP_ChangeGemInfoLbl");
										
										BitLabel optionDescLb = window.GetControlByType<BitLabel>("5361_LBL_OptionDesc");
										optionDescLb.Visible = false;
								}
								break;
			case GUITAB._04:        // Awake
								{
										m_SacrificeResultCmdID = 0;
										m_TargetCmdID = 0;
                                        // Only the awake target is cleared here; the revive and
                                        // evolution targets keep their values until their own tabs
                                        // or Init methods reset them.
                                        m_ATargetCmdID = 0;
                    
										Reset_5361_GRP_SacrificeCmd(window);
                    
										Reset_5361_GRP_Material(window);
										
										Reset_5361_GRP_RMaterial(window);
										Reset_5361_GRP_AMaterial(window);
										Reset_5361_GRP_EVMaterial(window);
										
										// Grp, Target    
										UpdateContentsGroup(window, "5361_GRP_AwakeInfo");
										
										BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable>("5361_TXT_KindOfCmd");
										Update_5361_TXT_KindOfCmd(kindOfCmdTable);
										
										Update_5361_BTN_AwakeCmd(window);
										
										title.Text = m_strMgr.GetString_KR(3901158);
										
										UpdateContentsGroup(window, "5362_GRP_ChangeGemInfoLbl");
										
										BitLabel optionDescLb = window.GetControlByType<BitLabel>("5361_LBL_OptionDesc");
										optionDescLb.Visible = false;
								}
								break;
						case GUITAB._05:    // Evolution
								{
										m_SacrificeResultCmdID = 0;
										m_TargetCmdID = 0;
                                        // Clears the evolution target so
                                        // Update_5361_BTN_EvolutionCmd checks
                                        // IsAvailableEvolution(0).
                                        m_EVTargetCmdID = 0;
                    
										Reset_5361_GRP_SacrificeCmd(window);
                    
										Reset_5361_GRP_Material(window);
										
										Reset_5361_GRP_RMaterial(window);
										Reset_5361_GRP_AMaterial(window);
										Reset_5361_GRP_EVMaterial(window);
										
										// Grp, Target    
										UpdateContentsGroup(window, "5361_GRP_EvolutionInfo");
										
										BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable>("5361_TXT_KindOfCmd");
										Update_5361_TXT_KindOfCmd(kindOfCmdTable);
										
										Update_5361_BTN_EvolutionCmd(window);
										
										title.Text = m_strMgr.GetString_KR(3901177);
										
										UpdateContentsGroup(window, "5362_GRP_ChangeGemInfoLbl");
										
										BitLabel optionDescLb = window.GetControlByType<BitLabel>("5361_LBL_OptionDesc");
										optionDescLb.Visible = false;
								}
								break;
					
						default:
								break;
						}
				}

        /// <summary>
        /// Removes the commander window by its GUI path.
        /// </summary>
        public void Delete_5361_WIN_StrengthenCmd()
        {
            string ctrlPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");

            DeleteGUIObject(ctrlPath);
        }
        
        /// <summary>
        /// Returns the mastery commander IDs of the player's nation, or null when the player has no
        /// nation; callers must handle null.
        /// </summary>
        private List<long> GetMasteryCmdList()
        {
            List<long> cmdList = null;
            
            LanvoTra.PlayerData.Nation playerNation = GetPlayerInfo().GetMyNation();
            
            if(playerNation != null){
                cmdList = playerNation.GetMasteryCommanderIDList();                
            }
            
            return cmdList;
        }

        /// <summary>
        /// Refreshes the transcend button and then refills the commander picker, in the same order
        /// as the tab reset.
        /// </summary>
        private void Update_5361_GRP_TranscendInfo(BitWindow window)
        {
            if (window != null)
            {
                // Confirm   
                Update_5361_BTN_TranscendCmd(window);

                // Picker   
                BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable> ("5361_TXT_KindOfCmd");
                Update_5361_TXT_KindOfCmd(kindOfCmdTable);
            }
        }

        /// <summary>
        /// Same refresh as the transcend variant, driven by the revive target.
        /// </summary>
        private void Update_5361_GRP_ReviveInfo(BitWindow window)
        {
            if (window != null)
            {
                // Confirm   
                Update_5361_BTN_ReviveCmd(window);      // Revive

                // Picker   
                BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable> ("5361_TXT_KindOfCmd");
                Update_5361_TXT_KindOfCmd(kindOfCmdTable);
            }
        }

        /// <summary>
        /// Same refresh, driven by the awake target.
        /// </summary>
        private void Update_5361_GRP_AwakeInfo(BitWindow window)
        {
            if (window != null)
            {
                // Confirm   
                Update_5361_BTN_AwakeCmd(window);      // Awake
                
                // Picker   
                BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable> ("5361_TXT_KindOfCmd");
                Update_5361_TXT_KindOfCmd(kindOfCmdTable);
            }
        }

        /// <summary>
        /// Same refresh, driven by the evolution target.
        /// </summary>
        private void Update_5361_GRP_EvolutionInfo(BitWindow window)
        {
            if (window != null)
            {
                // Confirm   
                Update_5361_BTN_EvolutionCmd(window);       // Evolution

                // Picker   
                BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable> ("5361_TXT_KindOfCmd");
                Update_5361_TXT_KindOfCmd(kindOfCmdTable);
            }
        }
        
        /// <summary>
        /// Refills the commander picker with the nation's mastery commanders, keyed by the
        /// commander weapon ID variable. The table must be non-null. A null list leaves the table
        /// empty, and ReMakeTable still runs. The counter j always equals i, so rows are numbered
        /// by list position.
        /// </summary>
        private void Update_5361_TXT_KindOfCmd(BitTextureTable table)
        {
            table.IntKeyVarName = VarName.PLYR_COMMANDER_WEAPON_ID;

            List<long> cmdList = GetMasteryCmdList();

            table.InitDataWithoutDelete();

            if (cmdList != null) {
                int j = 0;
                for (int i = 0; i < cmdList.Count; i++) {
                    long cmdID = cmdList [i];

                    table.AddData(j, null, cmdID, LanvoTra.SortingDataType.SDT_Normal, true);
                    j++;                    
                }
            }

				    table.ReMakeTable();
		}

        /// <summary>
        /// Refreshes the current-experience label, then the upgrade button, then the picker.
        /// </summary>
        private void Update_5361_GRP_StrengthenCmdInfo(BitWindow window)
        {       
						if (window != null)
						{
								BitLabel curLabel = window.GetControlByType<BitLabel>("5361_LBL_CurExp");
								UpdateContentsControl(curLabel);
								
								// Confirm   
								Update_5361_BTN_UpgradeCmd(window);
								
								// Picker   
								BitTextureTable kindOfCmdTable = window.GetControlByType<BitTextureTable> ("5361_TXT_KindOfCmd");
								Update_5361_TXT_KindOfCmd(kindOfCmdTable);
						}
		}
#endregion

#region        ,                 

    /// <summary>
    /// Zeroes the evolution target, its material commander and type, and all four material items
    /// and counts.
    /// </summary>
    public void Init_5361_GRP_EvolutionInfoValue()
    {
        m_EVTargetCmdID = 0;
        m_EVMaterialCmdID = 0;
        m_EVMaterialCmdType = 0;
        
        m_EVMaterialItem1 = 0;
        m_EVMaterialItem2 = 0;
        m_EVMaterialItem3 = 0;
        m_EVMaterialItem4 = 0;
        
        m_EVMaterialItem1Count = 0;
        m_EVMaterialItem2Count = 0;
        m_EVMaterialItem3Count = 0;
        m_EVMaterialItem4Count = 0;            
    }
    
    /// <summary>
    /// Same reset for the revive selection.
    /// </summary>
    public void Init_5361_GRP_ReviveInfoValue()
    {
        m_RTargetCmdID = 0;
        m_RMaterialCmdID = 0;
        m_RMaterialCmdType = 0;
        
        m_RMaterialItem1 = 0;
        m_RMaterialItem2 = 0;
        m_RMaterialItem3 = 0;
        m_RMaterialItem4 = 0;
        
        m_RMaterialItem1Count = 0;
        m_RMaterialItem2Count = 0;
        m_RMaterialItem3Count = 0;
        m_RMaterialItem4Count = 0;            
    }
    
    /// <summary>
    /// Same reset for the awake selection.
    /// </summary>
    public void Init_5361_GRP_AwakeInfoValue()
    {
        m_ATargetCmdID = 0;
        m_AMaterialCmdID = 0;
        m_AMaterialCmdType = 0;
                
        m_AMaterialItem1 = 0;
        m_AMaterialItem2 = 0;
        m_AMaterialItem3 = 0;
        m_AMaterialItem4 = 0;
        
        m_AMaterialItem1Count = 0;
        m_AMaterialItem2Count = 0;
        m_AMaterialItem3Count = 0;
        m_AMaterialItem4Count = 0;            
    }
    
    /// <summary>
    /// Same reset for the transcend selection, which uses the unprefixed fields.
    /// </summary>
    public void Init_5361_GRP_TranscendInfoValue()
    {
        m_TargetCmdID = 0;
        m_MaterialCmdID = 0;
        m_MaterialCmdType = 0;
        
        m_MaterialItem1 = 0;
        m_MaterialItem2 = 0;
        m_MaterialItem3 = 0;
        m_MaterialItem4 = 0;
        
        m_MaterialItem1Count = 0;
        m_MaterialItem2Count = 0;
        m_MaterialItem3Count = 0;
        m_MaterialItem4Count = 0;        
    }
    
    /// <summary>
    /// Clears the upgrade selection: the result commander, four sacrifice slots, the sacrifice
    /// value and the mastery flag. Update_5361_BTN_UpgradeCmd stays disabled while
    /// m_IsStartMasteryCmd is true, so clearing the flag lets it enable again.
    /// </summary>
    public void Init_5361_WIN_StrengthenCmdValue()
    {
        m_SacrificeResultCmdID  = 0;

        m_SacrificeCmdID1       = 0;
        m_SacrificeCmdID2       = 0;
        m_SacrificeCmdID3       = 0;
        m_SacrificeCmdID4       = 0;

        m_SacrificeValue        = 0;
        
        m_IsStartMasteryCmd     = false;
    }
    
    /// <summary>
    /// Returns false when cmdID already sits in the result box or any sacrifice slot, which
    /// prevents duplicates. For example, with result 101 and slot 2 holding 205, asking about 205
    /// gives false and 300 gives true. Empty slots hold 0, so asking about 0 gives false while any
    /// slot is empty.
    /// </summary>
    bool IsAddMasteryCmd(long cmdID)
    {
        if (m_SacrificeResultCmdID == cmdID) 
            return false;
        
        if (m_SacrificeCmdID1 == cmdID) 
            return false;
        
        if (m_SacrificeCmdID2 == cmdID) 
            return false;
        
        if (m_SacrificeCmdID3 == cmdID) 
            return false;
        
        if (m_SacrificeCmdID4 == cmdID) 
            return false;
        
        return true;
    }
    
    /// <summary>
    /// Stores a commander picked into one of the commander boxes and returns whether the pick was
    /// accepted. The result box applies an experience cap: 6 when the commander has no jewel slots,
    /// 10 otherwise. For example, 0 slots and EXP 6 shows NSYS_NO_BUILDUP and refuses, while 2
    /// slots and EXP 9 is accepted. An ID that matches no commander is still stored.
    /// </summary>
    bool Set_5361_CmdBoxKeyValue(string controlName, long cmdID)
    {
        if(controlName == "5361_BOX_ResultCmd")
        {
            LanvoTra.PlayerData.Commander cmdInfo = CSPlayer.Instance.GetCommander(cmdID);
            if(cmdInfo != null){
                // This initial value is always replaced by the slot-count check below.
                long MAX_EXP = 6;
                long EXP;
                cmdInfo.GetData(VarName.PLYR_COMMANDER_EXP, out EXP);
                              
                long jewelSlotcnt = cmdInfo.GetVarValue(VarName.PLYR_COMMANDER_JEWELSLOTCOUNT);                
                if(jewelSlotcnt == 0){
                    MAX_EXP = 6;
                }else{
                    MAX_EXP = 10;
                }
                
                if(EXP >= MAX_EXP)
                {
                    MsgSystem.Instance.OnMsg("NSYS_NO_BUILDUP");
                    return false;
                }

                m_SacrificeResultCmdID = cmdID;
            }else{            
                m_SacrificeResultCmdID = cmdID;
            }
        }
        else 
        {
            // Sacrifice slots accept picks only after a result commander is chosen. ID 0 always
            // clears a slot, and other IDs must pass IsAttachableCommander. A valid ID with an
            // unknown control name returns true but stores nothing.
            if(m_SacrificeResultCmdID == 0)
                return false;
            
            if (cmdID == 0 || CSPlayer.Instance.IsAttachableCommander(cmdID))
            {
                if (controlName == "5361_BOX_SlotData1")
                    m_SacrificeCmdID1 = cmdID;
                else if (controlName == "5361_BOX_SlotData2")
                    m_SacrificeCmdID2 = cmdID;
                else if (controlName == "5361_BOX_SlotData3")
                    m_SacrificeCmdID3 = cmdID;
                else if (controlName == "5361_BOX_SlotData4")
                    m_SacrificeCmdID4 = cmdID;
            }
            else
            {
                return false;
            }
        }

        return true;
    }
    
    /// <summary>
    /// Enables the upgrade button only when all of these hold: a result commander exists, its EXP
    /// is below the same 6 or 10 cap used when picking, no mastery run has started, and at least
    /// one sacrifice slot is positive. For example, 1 jewel slot, EXP 7 and slot 3 filled enables
    /// the button, while EXP 10 disables it. A result ID with no commander disables the button and
    /// returns early.
    /// </summary>
    void Update_5361_BTN_UpgradeCmd(BitWindow window)
    {
        // Confirm   
        bool isEnable = false;
        
        if (m_SacrificeResultCmdID > 0) 
        { 
            LanvoTra.PlayerData.Commander cmdInfo = CSPlayer.Instance.GetCommander(m_SacrificeResultCmdID);
            if (cmdInfo == null)
            {
                window.SetEnableControl<BitButton>("5361_BTN_UpgradeCmd", false);
                return;
            }
            long cmdEXP, cmdJewelSlotCnt;
            cmdInfo.GetData(VarName.PLYR_COMMANDER_EXP, out cmdEXP);
            cmdInfo.GetData(VarName.PLYR_COMMANDER_JEWELSLOTCOUNT, out cmdJewelSlotCnt);
            
            long MAX_EXP = 0;
            if (cmdJewelSlotCnt == 0)
            {
                MAX_EXP = 6;
            }
            else
            {
                MAX_EXP = 10;
            }
            
            if (cmdEXP < MAX_EXP && !m_IsStartMasteryCmd) 
            { 
                if (m_SacrificeCmdID1 > 0 || m_SacrificeCmdID2 > 0  || 
                    m_SacrificeCmdID3 > 0 || m_SacrificeCmdID4 > 0) 
                {
                    isEnable = true;
                }                
            }
        }
        
        window.SetEnableControl<BitButton>("5361_BTN_UpgradeCmd", isEnable);
    }
    
    /// <summary>
    /// Fills the current, next and gauge groups for the commander, all keyed by the commander
    /// weapon ID variable.
    /// </summary>
    void Update_5361_GRP_ResultCmdInfo(BitWindow window, long cmdID)
    {
        UpdateContentsGroup(window, "5361_GRP_CurCmdInfo", VarName.PLYR_COMMANDER_WEAPON_ID, cmdID);
        UpdateContentsGroup(window, "5361_GRP_NextCmdInfo", VarName.PLYR_COMMANDER_WEAPON_ID, cmdID);
        UpdateContentsGroup(window, "5361_GRP_CurGauge", VarName.PLYR_COMMANDER_WEAPON_ID, cmdID);
    }
    
    /// <summary>
    /// Refreshes only the gauge and the total slot experience label, not the current or next info
    /// groups; it does nothing without a window.
    /// </summary>
    public void Update_5361_GRP_PlusOverGauge(BitWindow window, long cmdID)
    {
        if(window != null)
        {
            UpdateContentsGroup(window, "5361_GRP_CurGauge", VarName.PLYR_COMMANDER_WEAPON_ID, cmdID);
            
            BitLabel consumeJT = window.GetControlByType<BitLabel>("5361_LBL_TotalSlotExp");
            UpdateContentsControl(consumeJT);
        }
    }
    
    /// <summary>
    /// The transcend button follows IsAvailableTranscend for the current transcend target; the
    /// initial false is always overwritten.
    /// </summary>
    private void Update_5361_BTN_TranscendCmd(BitWindow window)
    {
        // Confirm     
        bool isEnable = false;
        
        isEnable = IsAvailableTranscend(m_TargetCmdID);
        
        window.SetEnableControl<BitButton>("5361_BTN_TranscendCmd", isEnable);
    }
    
    /// <summary>
    /// Same rule for the revive button and m_RTargetCmdID.
    /// </summary>
    private void Update_5361_BTN_ReviveCmd(BitWindow window)
    {
        // Confirm     
        bool isEnable = false;
        
        isEnable = IsAvailableRevive(m_RTargetCmdID);
        
        window.SetEnableControl<BitButton>("5361_BTN_ReviveCmd", isEnable);
    }    
    
    /// <summary>
    /// Same rule for the awake button and m_ATargetCmdID.
    /// </summary>
    private void Update_5361_BTN_AwakeCmd(BitWindow window)
    {
        // Confirm     
        bool isEnable = false;
        
        isEnable = IsAvailableAwake(m_ATargetCmdID);  
        
        window.SetEnableControl<BitButton>("5361_BTN_AwakeCmd", isEnable);
    }
    
    /// <summary>
    /// Same rule for the evolution button and m_EVTargetCmdID, with the result logged in debug
    /// builds.
    /// </summary>
    private void Update_5361_BTN_EvolutionCmd(BitWindow window)
    {
        // Confirm     
        bool isEnable = false;
        
        isEnable = IsAvailableEvolution(m_EVTargetCmdID);  
        if(CSUtils.IsDebug()) Debug.Log("불렷음. Update_5361_BTN_EvolutionCmd:" + isEnable);
        window.SetEnableControl<BitButton>("5361_BTN_EvolutionCmd", isEnable);
    }
    #endregion
    }
}

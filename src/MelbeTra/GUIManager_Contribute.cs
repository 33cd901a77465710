/*
 * Builds the store, reward and gear-strengthening windows of the GUIManager partial class and
 * keeps their labels and tables filled. Most windows follow one pattern: an Open or Add method
 * loads the prefab through UIPathInfo and AddGUIObject, often closing it instead if FindGUIWindow
 * already finds it. Later, Update_ methods named after a control fill that control from player
 * data, CSV tables and StoreItemsInven. Values picked when a window opens, such as the store type
 * or the event flag, travel in window or control fields (Param, VarKeyName, VarkeyValue,
 * IntKeyVarName) and are read back by later handlers. Purchase and strengthen requests go out
 * through GuiUtil and MsgSystem, and the matching refresh methods redraw single controls once a
 * result comes back.
 */
using PlayerData = LanvoTra.PlayerData;
namespace MelbeTra
{
    using LanvoTra;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using UnityEngine.Rendering;
    using UnityEngine.UI;

    public partial class GUIManager
    {
        //지급받은 아이템창 열기
        public void OpenGainItem(long ItemID, long itemCount)
        {
            // Lowers the depth of the other windows before the new reward popup is created, so it
            // is not drawn beneath them.
            SetDepthLowResultWindow();  //2015.06 갱신, 뎁스우선처리 창이외엔 뎁스 낮춰져있음.
            // The reinforce alarm flag is only ever set here, never cleared, and only on mobile
            // when the main building is at level 13 or higher.
            if (GlobalConfig.Instance.IsMobile() == true)
            {
                long BuildingLevel = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                if (BuildingLevel >= 13)
                {                    
                    IsReinforceAlarmState = true;
                }                
            }
            string strPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5568_WIN_GainItem");
            // If the prefab cannot be loaded, the method gives up without any visible message; the
            // path is logged only in debug builds.
            GameObject loadresourcefile = (GameObject)ResourceMgr.Instance.Load("Prefabs/" + strPath, typeof(GameObject));
            if (loadresourcefile == null)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("CriticalError loadprefab is null " + strPath);
                return;
            }
            GameObject newobject = (GameObject)GameObject.Instantiate(loadresourcefile);
            if (newobject == null)
                return;

            ActionGainGoods actiongaingoods = (ActionGainGoods)newobject.GetComponent(typeof(ActionGainGoods));
            // DateTime.Now.Millisecond is always 0–999, so item 5000 gained at 237 ms gets key
            // 5237. Adding it gives gains of the same item made at different milliseconds
            // different keys, and therefore separate windows.
            long KeyValue = ItemID + DateTime.Now.Millisecond;
            // The combined key is handed to both the animation and the GUI object name, so each
            // popup is registered under its own path-plus-key entry.
            actiongaingoods.Move(KeyValue);

            // Passes the count and item ID as parameters of the new GUI object, so the popup's own
            // update code can show them.
            AddGUIObject(strPath + KeyValue.ToString(), newobject, itemCount, ItemID);
        }
        //아이템을 지급받은후 텍스트 박스로 출력한다.
        public void PrintTextBoxItem(long ItemID, long ItemCount)
        {
            //아이템을 지급받은후 텍스트 박스로 출력한다.
            CSTextBoard textboard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.NormalDesc);
            // The message is assembled even when no text board is available; in that case nothing
            // is shown and the string is thrown away.
            string name = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", (Int64)ItemID);
            string kormessage = "[" + name + "] ";
            // A count appears only for items where IsOverlapItemCounts is true and the count is
            // positive. For an item named Sword with count 3 the text becomes "[Sword] 3" followed
            // by the unit string, a space and the gain message. For other items the count is left
            // out.
            if (CSItemBasicInfo.Instance.IsOverlapItemCounts((Int64)ItemID) && ItemCount > 0)
                kormessage += ItemCount + StringManager.Instance.GetString_KR(3900166) + " ";  //개
            kormessage += StringManager.Instance.GetString_KR(3900344); //아이템을 획득하였습니다. 
            if (textboard != null)
            {
                // The item grade goes to the text board along with the text, so the message style
                // can depend on the grade.
                Int64 intGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", (Int64)ItemID);
                textboard.MakeTextBoard(kormessage, 4.8f, CSColors.TextBoarSystemColor, null, 6.5f, intGrade);//6.5초 동안
            }
        }
        // 아이템 구매 완료 텍스트박스
        public void OpenItemBuyTextMsg(long ItemID)
        {
            CSTextBoard textboard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.NormalDesc);
            string name = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", (Int64)ItemID);
            // Unlike PrintTextBoxItem, no count is ever shown here; the text is just the bracketed
            // name and the purchase string.
            string kormessage = "[" + name + "] " + StringManager.Instance.GetString_KR(3900442);//을(를) 구매하였습니다. 
            if (textboard != null)
            {
                Int64 intGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", (Int64)ItemID);
                textboard.MakeTextBoard(kormessage, 4.8f, CSColors.TextBoarSystemColor, null, 6.5f, intGrade);
            }
        }
        /// <summary>
        /// Shows a text board line describing an item option that changed from one type and value
        /// to another.
        /// </summary>
        public void TextMsgChangedItemOption(Int64 beforeType, Int64 beforeVal, Int64 afterType, Int64 afterVal)
        {
            if (CSUtils.IsDebug())
                Debug.Log("변경되었다beforeType = " + beforeType + "  beforeVal =" + beforeVal + "  afterType = " + afterType + "  afterVal = " + afterVal);
            // Any type or value of zero or below ends the method silently, so no message appears
            // for a missing option on either side.
            if (beforeType <= 0 || beforeVal <= 0 || afterType <= 0 || afterVal <= 0)
                return;
            CSTextBoard textboard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.NormalDesc);
            if (textboard != null)
            {
                // The before and after wording comes entirely from
                // CSItemBasicInfo.GetTextItemOption; this method only decides whether to show it.
                string kormessage = CSItemBasicInfo.Instance.GetTextItemOption(beforeType, beforeVal, afterType, afterVal);
                textboard.MakeTextBoard(kormessage, 4.8f, CSColors.TextBoarSystemColor);
            }
        }
        /// <summary>
        /// Works as a toggle: the first call opens the fame exchange window, and a call while it is
        /// open closes it.
        /// </summary>
        private void Open_5381_WIN_ExchangeResource()
        {
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5381_WIN_ExchangeResource");
            BitWindow window = GUIManager.Instance.FindGUIWindow(prefabPath);
            if (window == null)
            {
                // The 5202 gear window is deleted before the exchange window is added, so the two
                // are never open together.
                Delete_5202_WIN_Gear();
                window = AddGUIObject(prefabPath);
                BitTextField tfield = window.GetControlByType<BitTextField>("5381_TXF_InputText");

                string text = "0";
                // Reads the player's current fame, which sets the upper limit of the input field.
                long FameRequired = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (Int64)Mos5200100.KEY_CAST.FAME);

                // Integer division drops the remainder: 250 fame allows 2 exchanges, and 99 fame
                // allows 0, which caps the input field at 0.
                long canExchange = (FameRequired / 100); //100명성당 1 유물
                // The long is cast to int for MaxValue, so the cap only holds while the count fits
                // in an int.
                tfield.MaxValue = (int)canExchange;
                // The field always starts at "0" with the cursor at the end, so typing appends to
                // that value.
                tfield.Text = text;
                tfield.MoveCursorEndLine();
            }
            else
                DeleteGUIObject(window);
        }

        /// <summary>
        /// Redraws the open exchange window through UpdateContents, which reaches the per-control
        /// Update_ handlers such as Update_ReqExchangeFame.
        /// </summary>
        public void Update_5381_WIN_ExchangeResource()
        {
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5381_WIN_ExchangeResource");
            UpdateContents(prefabPath);
        }
        /// <summary>
        /// Recomputes both labels from the typed amount and the player's current fame each time the
        /// field changes.
        /// </summary>
        void Update_ReqExchangeFame(BitTextField tfield)
        {

            BitWindow window = GetWindow(tfield);
            if (window == null)
                return;
            BitLabel reqFame = window.GetControlByType<BitLabel>("5381_LBL_FameConts");
            BitLabel reqExchangeKeepsake = window.GetControlByType<BitLabel>("5381_LBL_KeepsakeConts");
            long FameRequired = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (Int64)Mos5200100.KEY_CAST.FAME);
            long canExchange = FameRequired / 100; //100명성당 1 유물

            // The typed amount is capped at what fame allows. With 250 fame and input 5 the value
            // becomes 2, the required fame is 200, and the labels read "2/2" and "200/250". Values
            // below the cap pass through unchanged.
            long nCurValue = Math.Min(CSVStream.GetInt(tfield.Text), canExchange);
            long requireFame = nCurValue * 100;
            reqExchangeKeepsake.Text = nCurValue + "/" + canExchange;
            reqFame.Text = requireFame + "/" + FameRequired;
        }

        /// <summary>
        /// Handles the step buttons of the exchange field: it parses the current text and replaces
        /// it with the result of GuiUtil.GetPossiblePurchaseItem for the given arithmetic type.
        /// </summary>
        private void Update_5381_TXF_InputTextNumber(BitWindow window, GUIUtils.ArithmeticType type)
        {
            if (window == null)
                return;
            BitTextField tfield = window.GetControlByType<BitTextField>("5381_TXF_InputText");

            // The field's MaxValue set when the window opened is left to the field itself; this
            // step adds no cap of its own.
            Int64 nCurValue = CSVStream.GetInt(tfield.Text);
            tfield.Text = GuiUtil.GetPossiblePurchaseItem(nCurValue, type).ToString();
            tfield.MoveCursorEndLine();
        }

        /// <summary>
        /// 골드상점창열기
        /// </summary>
        public void Open_5600_WIN_GoldStore()
        {
            // Toggle like the exchange window: opens the gold store if it is closed and closes it
            // if it is open.
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5600_WIN_GoldStore");
            BitWindow window = GUIManager.Instance.FindGUIWindow(prefabPath);
            if (window == null)
            {
                long iseve = 0; //이벤트중이냐 이벤트가 아니냐...
                long curstatus;
                // The event layout is chosen only when the global DONT_SHOW_GOLDSTORE_EVENT status
                // is 1 and the player has never bought from the gold shop (count 0). Any other
                // combination gives the normal layout.
                LanvoTra.PlayerData.GlobalInfo.Instance.GetData((long)Mos98100.KEY_CAST.DONT_SHOW_GOLDSTORE_EVENT, out curstatus);
                long buytotalcnt = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (Int64)Mos5200100.KEY_CAST.KEY_GOLDSHOP_BUY_CNT);
                if (curstatus == 1 && buytotalcnt == 0) iseve = 1;
                // The event flag is passed as a parameter of the window, so later updates of the
                // window get it back as isEvent.
                AddGUIObject(prefabPath, iseve);
            }
            else
                DeleteGUIObject(window);
        }

        //골드구매버튼들 채우기
        private void Update_5600_TXT_GoldBtnList(BitTextureTable table, Int64 isEvent)
        {
            // Clears the rows while keeping the existing child objects, then sets the event flag
            // as the table's key name, which the per-button getters receive as isEvent.
            table.InitDataWithoutDelete();
            table.IntKeyVarName = isEvent;

            // The button count depends only on the store type: 5 for StoreType.TSTORE and 6
            // otherwise.
            int size = 6;
            if (GlobalConfig.Instance.StoreType == StoreType.TSTORE)
                size = 5; //티스토어용 골드구매는 5개

            // Row index i gets key i + 1, so keys start at 1. The index-based getters below rely
            // on this: key 1 is the first button.
            for (int i = 0; i < size; i++)
                table.AddData(i, null, i + 1, SortingDataType.SDT_Normal, true);
            table.ReMakeTable();
        }

        //골드 구간별 아이콘경로지정
        private string GetImgPath_5600_TXT_GoldBtnList(Int64 isEvent, Int64 index)
        {
            //테이블의 키값은1부터 시작.
            if (isEvent == 1)
            {
                // Keys 1 to 3 map to icons 01 to 03, and any other key, including 0 or 5, falls
                // through to icon 04.
                if (index >= 1 && index <= 3)
                {
                    switch (index - 1)
                    {
                        case 0:
                            return "CompulsoryImg/UI/gold_icon_01";
                        case 1:
                            return "CompulsoryImg/UI/gold_icon_02";
                        case 2:
                            return "CompulsoryImg/UI/gold_icon_03";
                    }
                }
                return "CompulsoryImg/UI/gold_icon_04";
            }

            // This branch returns the same paths as the event branch, so the chosen icon depends
            // only on the index.
            if (index >= 1 && index <= 3)
            {
                switch (index - 1)
                {
                    case 0:
                        return "CompulsoryImg/UI/gold_icon_01";
                    case 1:
                        return "CompulsoryImg/UI/gold_icon_02";
                    case 2:
                        return "CompulsoryImg/UI/gold_icon_03";
                }
            }
            return "CompulsoryImg/UI/gold_icon_04";
        }

        //아이콘 위치값 가지고 옮기기
        private float GetPositionOf5600_BOX_InIcon(Int64 isEvent, Int64 index)
        {
            // The 1.0 starting value is kept for every non-event call and for event keys outside
            // 1–6.
            float iconSize = 1.0f; //SD800에서의 기본 아이콘 최대 크기다. 가로세로 정사각형이라 보면된다.

            if (isEvent == 1)
            {
                // Only in the event layout do keys get their own size: key 1 → 80, key 2 → 74, key
                // 3 → 72, keys 4–6 → 64.
                if (index >= 1 && index <= 6)
                {
                    switch (index - 1)
                    {
                        case 0: iconSize = 80; break;
                        case 1: iconSize = 74; break;
                        case 2: iconSize = 72; break;
                        case 3:
                        case 4:
                        case 5:
                            iconSize = 64; break;
                    }
                }
            }
            // The chosen value is converted through MainScreenController.GetXLength, so the result
            // is in screen units rather than the raw table value.
            return MainScreenController.GetXLength(iconSize);
        }

        /// <summary>
        /// Gives the bonus gold for a Billing row, which is always 0 in the event layout, whatever
        /// the CSV holds.
        /// </summary>
        private Int64 GetBonus01_ByIndexOFChargeGold(Int64 isEvent, Int64 index)
        {           
            Int64 goldBonus01 = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_BONUS_GOLD", index);
            // The CSV lookup runs even when the event flag then replaces its result with 0.
            if(isEvent==1)
                goldBonus01 = 0;
                      
            return goldBonus01;
        }
        /// <summary>
        /// The bonus item for a Billing row, read straight from the CSV with no event check.
        /// </summary>
        private Int64 GetBonus02_ByIndexOFChargeGold(Int64 index)
        {
            return CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_BONUS_ITEM", index);
        }

        //골드구매시..
        private void OnClicked_5600_TXT_GoldBtnList(BitTextureTable table, Int64 keyValue, int row, int column)
        {
            if (table == null)
                return;
            // The clicked button group is disabled at once. Update_5600_BOX_InIcon turns it back
            // on when the store is refreshed.
            BitGroup group = table.GetChild(row, column);
            if (group == null)
                return;
            group.Enabled = false;                

            // Only StoreType.TSTORE sends a purchase message from here. For every other store type
            // a click just disables the button.
            if (GlobalConfig.Instance.StoreType == StoreType.TSTORE)
            {
                // The table key, which is 1-based, is sent as both key values of the purchase
                // message.
                MsgSystem.Instance.OnMsgSetKeyvalue("SYS_PURCHASE_GOLD", 0, 1, keyValue, keyValue);
            }
        }

        //골드구매버튼 활성화 및 갱신
        public void Update_5600_BOX_InIcon()
        {
            // Does nothing when the gold store is closed, so it can be called safely after any
            // purchase result.
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5600_WIN_GoldStore");
            BitWindow window = GUIManager.Instance.FindGUIWindow(prefabPath);
            if (window == null)
                return;

            // Recomputes the event flag with the same rule as Open_5600_WIN_GoldStore, so a first
            // purchase made while the store is open switches it back to the normal layout on
            // refresh.
            Int64 isEvent = 0; //이벤트중이냐 이벤트가 아니냐...
            Int64 curstatus;
            LanvoTra.PlayerData.GlobalInfo.Instance.GetData((Int64)Mos98100.KEY_CAST.DONT_SHOW_GOLDSTORE_EVENT, out curstatus);
            Int64 buytotalcnt = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (Int64)Mos5200100.KEY_CAST.KEY_GOLDSHOP_BUY_CNT);
            if (curstatus == 1 && buytotalcnt == 0) isEvent = 1;

            //구매버튼들 테이블 채우기
            BitTextureTable table = window.GetControlByType<BitTextureTable>("5600_TXT_GoldBtnList");
            if (table == null)
                return;

            //활성화들 구성.
            int size = 6;
            if (GlobalConfig.Instance.StoreType == StoreType.TSTORE)
                size = 5; //티스토어용 골드구매는 5개            
            // The buttons lie in a three-column grid: i = 4 maps to row 1, column 1. Groups
            // missing from the table are skipped.
            for (int i = 0; i < size; i++)
            {
                BitGroup group = table.GetChild(i / 3, i % 3);
                if (group != null)
                    group.Enabled = true;
            }

            //구성UI활성화들..
            window.SetHidableControl<BitBox>("5600_BOX_EventCaption_01", true);
            // Both event captions are turned back on here whatever isEvent holds; the full
            // UpdateContents call below redraws the window with the new flag.
            window.SetHidableControl<BitBox>("5600_BOX_EventCaption_02", true);

            //클라이언트 갱신.... 전체
            UpdateContents(window, isEvent);
        }

        /// <summary>
        /// Opens the purchase window only when it is not already open; a second call while it is
        /// open does nothing.
        /// </summary>
        private void Open_5404_WIN_Purchase(Int64 storeType, Int64 reqItemType, Int64 itemID)
        {
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5404_WIN_Purchase");
            BitWindow window = GUIManager.Instance.FindGUIWindow(prefabPath);
            if (window == null)
            {
                // The store type and item ID become window parameters. The request item type is
                // stored in Param so that CallRequestBuyItem and Update_5404_TXF_InputText can
                // read it back later.
                window = AddGUIObject(prefabPath, storeType, itemID);
                window.Param.Set(reqItemType);
                BitTextField tfield = window.GetControlByType<BitTextField>("5404_TXF_InputText");
                // Items where IsOverlapItemCounts is true get a maximum from
                // GuiUtil.GetMaxBuyItemCount. All others are fixed at exactly 1, with the minus,
                // plus and max buttons disabled.
                if (CSItemBasicInfo.Instance.IsOverlapItemCounts((Int64)itemID))
                    tfield.MaxValue = GuiUtil.GetMaxBuyItemCount(storeType, reqItemType, (Int64)itemID);
                else
                {
                    tfield.Text = "1";
                    tfield.MinValue = 1;
                    tfield.MaxValue = 1;
                    window.SetEnableControl<BitButton>("5404_BTN_Minus", false);
                    window.SetEnableControl<BitButton>("5404_BTN_Plus", false);
                    window.SetEnableControl<BitButton>("5404_BTN_Max", false);
                }

                // An item that lists a required quest is capped at 1 even when it can overlap.
                // This branch sets only the maximum and leaves the text and minimum as the earlier
                // branch set them.
                Int64 reqQuest = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_BUY_QUEST", itemID);
                if (reqQuest > 0)
                {
                    tfield.MaxValue = 1;
                    window.SetEnableControl<BitButton>("5404_BTN_Minus", false);
                    window.SetEnableControl<BitButton>("5404_BTN_Plus", false);
                    window.SetEnableControl<BitButton>("5404_BTN_Max", false);
                }

                tfield.MoveCursorEndLine();
                // Runs the input handler once, so the price label is filled before the player
                // touches the field.
                Update_5404_TXF_InputText(tfield);
            }
        }

        /// <summary>
        /// Sends the purchase request using the control's key name and value together with the
        /// amount typed in the field.
        /// </summary>
        private void CallRequestBuyItem(BitControl control)
        {
            BitWindow window = GetWindow(control);
            if (window == null)
                return;
            Int64 reqItemType;
            // Reads back the request item type that Open_5404_WIN_Purchase stored in Param.
            window.Param.GetValue(out reqItemType);
            BitTextField tfield = window.GetControlByType<BitTextField>("5404_TXF_InputText");
            Int64 itemReqTypeID = StoreItemsInven.Instance.GetItemReqTypeID(reqItemType, control.VarkeyValue);
            Int64 inputMaxBuyItemCount = CSVStream.GetInt(tfield.Text);
            // The typed text is parsed as it stands, with no lower bound here, unlike the price
            // shown by Update_5404_TXF_InputText.
            GuiUtil.RequestBuyItem(control.VarkeyValue, control.VarKeyName, itemReqTypeID, inputMaxBuyItemCount);
            // The window is deleted right after the request call, before any server answer
            // arrives.
            DeleteGUIObject(window);
        }

        /// <summary>
        /// Step-button handler of the purchase field, working the same way as the 5381 version.
        /// </summary>
        private void Update_5404_TXF_InputTextNumber(BitWindow window, GUIUtils.ArithmeticType type)
        {
            if (window == null)
                return;
            BitTextField tfield = window.GetControlByType<BitTextField>("5404_TXF_InputText");

            Int64 nCurValue = CSVStream.GetInt(tfield.Text);
            tfield.Text = GuiUtil.GetPossiblePurchaseItem(nCurValue, type).ToString();
            tfield.MoveCursorEndLine();
        }

        private void Update_5404_TXF_InputText(BitTextField tfield)
        {
            BitWindow window = GetWindow(tfield);
            if (window == null)
                return;
            Int64 reqItemType;
            window.Param.GetValue(out reqItemType);
            BitLabel paymentGoods = window.GetControlByType<BitLabel>("5404_LBL_MoneyConts");
            // An empty field or a value of 0 is priced as 1 unit, so the label never shows a zero
            // total. An input of 3 at a unit price of 150 shows 450, formatted as currency.
            Int64 nCurValue = Math.Max(CSVStream.GetInt(tfield.Text), 1);
            // The unit price is looked up from the field's own key name and value together with
            // the stored request item type.
            Int64 unitPrice = StoreItemsInven.Instance.GetItemStorePrice(tfield.VarKeyName, reqItemType, tfield.VarkeyValue);
            paymentGoods.Text = CSUtils.Instance.GetString_Currency(nCurValue * unitPrice);
        }

        //캐쉬상점 공통아이템들외 이벤트 등..
        public void Open_5607_WIN_StoreFeatured()
        {
            // Sets IsDisalbeDisPlay before the window is created. Nothing in this method checks
            // whether the window is already open.
            CSUtils.Instance.IsDisalbeDisPlay = true;
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5607_WIN_StoreFeatured");
            BitWindow window = AddGUIObject(prefabPath);
            // Gives the new featured-store window focus right away.
            window.SetFocus();
        }

        /// <summary>
        /// Refreshes only the one row of the featured table that shows the item just bought.
        /// </summary>
        public void Update_5607_WIN_StoreFeatured(Int64 itemID)
        {
            //특별판매 아이템 1개 구매후 갱신.
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5607_WIN_StoreFeatured");
            BitWindow window = GUIManager.Instance.FindGUIWindow(prefabPath);
            if (window == null)
                return;
            BitTextureTable table = window.GetControlByType<BitTextureTable>("5607_TXT_Items");
            if (table == null)
                return;
            int row, column;
            // Finds the table cell whose key is the item ID; a null group for that cell ends the
            // update quietly.
            table.GetRowAndColumnByKeyValue(itemID, out row, out column);
            BitGroup group = table.GetChild(row, column);
            if (group != null)
            {
                BitBox onceCheck = group.GetControlByTypeOfContainer<BitBox>("5607_BOX_InOnceCheck");
                BitButton purchase = group.GetControlByTypeOfContainer<BitButton>("5607_BTN_InPurchase");
                if (onceCheck != null && purchase != null)
                {
                    // The once-only check box and the buy button are each redrawn from their own
                    // key name and value. This happens only when both controls exist.
                    UpdateContentsControl(onceCheck, null, onceCheck.VarKeyName, onceCheck.VarkeyValue);
                    UpdateContentsControl(purchase, null, purchase.VarKeyName, purchase.VarkeyValue);
                }
            }
        }

        /// <summary>
        /// Fills the featured table only with cash items whose flag equals
        /// SHOP_CASHITEM_FLAG.EVENT; all other flags are skipped.
        /// </summary>
        void Update_5607_TXT_Items(BitTextureTable table)
        {
            List<CashItem> list = StoreItemsInven.Instance.GetList_Contribute();
            int index = 0;
            table.InitDataWithoutDelete();
            StructSort sort = new StructSort();
            for (int i = 0, size = list.Count; i < size; ++i)
            {
                Int64 flag = list[i].flag;
                if (flag == (int)StoreItemsInven.SHOP_CASHITEM_FLAG.EVENT)
                {
                    Int64 oid = list[i].itemOID;
                    // The price given to the sort comes from GetGoldShopPrice_CheckingDiscount for
                    // a count of 1, so the order uses the price after any discount check.
                    Int64 price = CSItemBasicInfo.GetGoldShopPrice_CheckingDiscount(oid, 1);
                    sort.AddData(oid, price, flag);
                }
            }
            // Items are ordered by StructSort before being added. The AddData call stored the flag
            // as the third argument, and it comes back below as Key2.
            sort.Sort(true, false, false, false);

            for (int i = 0; i < sort.GetSize(); ++i)
            {
                LongSortingData data;
                sort.GetData(i, out data);
                Int64 itemId = data.KeyValue;
                Int64 flag = data.Key2;
                // Rows use a running index starting at 0 and the item OID as their key, which
                // Update_5607_WIN_StoreFeatured later looks up.
                table.AddData(index, null, itemId, flag, 0, 0, SortingDataType.SDT_Normal, true);
                ++index;
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Fills the formation table with the keys CSVDataParser returns for the given
        /// special-ability group, one row per key in the order returned.
        /// </summary>
        void Update_6016_TXT_Formation(BitTextureTable table, Int64 Mos_SPAbility_ID)
        {
            if (CSUtils.IsDebug())
                Debug.Log("Update_6016_TXT_Formation keyID:" + Mos_SPAbility_ID);
            table.InitDataWithoutDelete();
            // Row i gets key keys[i]. An empty list leaves the table empty after ReMakeTable.
            List<Int64> keys = CSVDataParser.Instance.GetKeyList_MosSpecial_GameGroup((Int64)Mos_SPAbility_ID);
            for (int i = 0; i < keys.Count; i++)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("FormID: " + keys[i]);
                table.AddData(i, null, keys[i]);
            }
            table.ReMakeTable();
        }

        //4090으로 구매가 가능한 이벤트용 아이템 구매창 열기
        public void Open_5608_WIN_StoreEvent()
        {
            // The window opens only when StoreItemsInven reports an event cash item, and that
            // item's ID becomes the window parameter. Otherwise nothing happens and the display
            // flag is left unchanged.
            Int64 itemID;
            if (StoreItemsInven.Instance.IsEventCashItem(out itemID))
            {
                CSUtils.Instance.IsDisalbeDisPlay = true;

                string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5608_WIN_StoreEvent");
                BitWindow window = AddGUIObject(prefabPath, 0, itemID);
                window.SetFocus();
            }
        }

        public void Close_5608_WIN_StoreEvent()
        {
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5608_WIN_StoreEvent");
            // Deletes the event store window by its resolved path; the method does not check first
            // whether the window is open.
            DeleteGUIObject(prefabPath);
        }

        /// <summary>
        /// Redraws the event window's once-only box and buy button after an event item is bought.
        /// </summary>
        public void Update_5608_WIN_StoreEvent(Int64 itemID)
        {

            //4090 이벤트용 아이템 1개 구매후 갱신.
            BitWindow window = GUIManager.Instance.FindGUIWindow("GUI/CompulsoryGUI/StoreUI/5608_WIN_StoreEvent");
            if (window == null)
                return;
            BitBox onceCheck = window.GetControlByTypeOfContainer<BitBox>("5608_BOX_OnceCheck");
            BitButton purchase = window.GetControlByTypeOfContainer<BitButton>("5608_BTN_Purchase");
            if (onceCheck != null && purchase != null)
            {
                UpdateContentsControl(onceCheck, null, onceCheck.VarKeyName, onceCheck.VarkeyValue);
                UpdateContentsControl(purchase, null, purchase.VarKeyName, purchase.VarkeyValue);
            }
        }

        #region Strengthen
        /// <summary>
        /// Resets the strengthen window to its empty state: no item in the slot, effect buttons
        /// hidden, and the action buttons and result labels turned off.
        /// </summary>
        private void InitAdd_5366_WIN_StrengthenGear(BitWindow window)
        {
            BitBox box = window.GetControlByType<BitBox>("5366_BOX_Item");
            box.SetImage(null);
            // An empty slot holds key value 0 with EID as its key name.
            // OnDropUpdate5366_GRP_StrengthenGearLayer later writes the dropped item's EID into
            // this box.
            box.VarkeyValue = 0;
            box.VarKeyName = (Int64)CSDefine.ITEM_COMPONENT.EID;

            window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffects", false);
            window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffects2", false);
            window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffectsValue", false);
            window.SetVisibleControl<BitButton>("5366_BTN_StrengthenEffectsValue2", false);
            window.SetHidableControl<BitLabel>("5366_LBL_NoneItemOption1", false);
            window.SetHidableControl<BitLabel>("5366_LBL_NoneItemOption2", false);
            window.SetEnableControl<BitButton>("5366_BTN_BuildUp", false);
            window.SetEnableControl<BitButton>("5366_BTN_Transcend", false);
            window.SetHidableControl<BitLabel>("5366_LBL_ResultSuccessful", false);
            window.SetHidableControl<BitLabel>("5366_LBL_ResultFailed", false);
            window.SetHidableControl<BitLabel>("5366_LBL_ResultTranscend", false);
            window.SetVisibleControl<BitGroup>("5366_GRP_AutoEnable", false);
            // Auto-build controls are enabled only after the SEQ_ITEM_PLUS quest is complete;
            // before that the toggle and its group stay disabled.
            if (CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestCom((Int64)GlobalVar.MOSQUEST_ID.SEQ_ITEM_PLUS))
        	{
        		window.SetEnableControl<BitToggle>("5366_TGL_AutoBuild", true);
        		window.SetEnableControl<BitGroup>("5366_GRP_AutoDisable", true);
        	}
        	else
            {
        		window.SetEnableControl<BitToggle>("5366_TGL_AutoBuild", false);
        		window.SetEnableControl<BitGroup>("5366_GRP_AutoDisable", false); 
        	}
            BitToggle toggle = window.GetControlByType<BitToggle>("5366_TAB_Helmet");
            // Selects the helmet tab through StrengthenItemViewController. The view type it stores
            // is what Update_5366_TXT_AllKind reads to filter the list.
            StrengthenItemViewController.Instance.SelectItemViewMenu(toggle);
        }


        /// <summary>
        /// Toggles the strengthen window, and while the SEQ_ITEM_PLUS quest is in progress it also
        /// places the tutorial highlight.
        /// </summary>
        private void Add_5366_WIN_StrengthenGear()
        {
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
            BitWindow window = GUIManager.Instance.FindGUIWindow(prefabPath);
            if (window != null)
            {
                DeleteGUIObject(window);
                return;
            }

            // The sound plays only on the opening path, since a close returns before reaching it.
            CSSoundController.Instance.AddAudioSource(null, "CompulsorySound/UISound/UI_GetItem_01");
            window = AddGUIObject(prefabPath);
            InitAdd_5366_WIN_StrengthenGear(window);

            long questID = (Int64)GlobalVar.MOSQUEST_ID.SEQ_ITEM_PLUS;
            bool bFlag = CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(questID);
            if (bFlag)
            {
                BitTextureTable texture = window.GetControlByType<BitTextureTable>("5366_TXT_AllKind");
                // The highlight logic acts only when the table has a group at row 0, column 0.
                BitGroup child = texture.GetChild(0, 0);
                if (child != null)
                {
                    BitBox box = child.GetControlByTypeOfContainer<BitBox>("5366_PIC_Item");
                    if (GlobalConfig.Instance.IsMobile() == true)
                    {
						int row, column;
						// On mobile, if the first item is already selected, the highlight moves
						// from that item to the select button. Otherwise the first item itself is
						// highlighted.
						texture.GetFirstSelectedItem(out row, out column);
						if (row == 0 && column == 0)
						{
                			BitButton Btn = window.GetControlByType<BitButton>("5366_BTN_Select");
							DeHighLightControl(box);
							HighLightControl( window, Btn, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
						}
						else
							HighLightControl(window, box, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
                    }
                    else
                        HighLightGridgroup(window, box, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RS);
                }
            }
        }

        /// <summary>
        /// Rebuilds the equipment list of the open strengthen window and does nothing when the
        /// window is closed.
        /// </summary>
        public void Update5366_TXT_AllKind()
        {
            string prefabPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
            BitWindow window = GUIManager.Instance.FindGUIWindow(prefabPath);
            if (window == null)
                return;
            BitTextureTable texture = window.GetControlByType<BitTextureTable>("5366_TXT_AllKind");
            if (texture != null)
                Update_5366_TXT_AllKind(texture, 0, 0);
        }

        //강화 가능한 장비 목록 채우기
        public void Update_5366_TXT_AllKind(BitTextureTable table, Int64 KeyVarName, Int64 KeyValue)
        {
            BitWindow window = GetWindow(table);
            if (window == null)
                return;
            // The table key name becomes EID, so every row's key value is an item EID.
            table.IntKeyVarName = (Int64)CSDefine.ITEM_COMPONENT.EID;
            PlayerData.Nation nation = GetPlayerInfo().GetMyNation();
            // The view type is the tab selected through StrengthenItemViewController, such as
            // helmet after InitAdd_5366_WIN_StrengthenGear.
            ItemType viewType = StrengthenItemViewController.Instance.GetCurViewItemType(table.ParentWindow);
            table.InitDataWithoutDelete();
            StructSort sort = new StructSort();
            if (viewType == ItemType.ALL)
            {
                //장착중인 장비
                foreach (PlayerData.Commander commander in nation.m_CommanderData.Values)
                {
                    // Commanders whose IsUsable returns false are skipped, so their equipment
                    // never appears.
                    if (!commander.IsUsable())
                        continue;
                    // Steps through the item types from WEAPON to ACCESSORY in steps of 10, asking
                    // each usable commander for the item in every slot.
                    for (ItemType type = ItemType.WEAPON; type <= ItemType.ACCESSORY; type += 10)
                    {
                        PlayerData.ItemComponent item = commander.GetItemByType(type);
                        if (item != null)
                        {
                            Int64 eid;
                            item.GetData((Int64)CSDefine.ITEM_COMPONENT.EID, out eid);
                            Int64 itemID;
                            item.GetData((Int64)CSDefine.ITEM_COMPONENT.ITEM_ID, out itemID);
                            Int64 plus;
                            item.GetData((Int64)CSDefine.ITEM_COMPONENT.ITEM_PLUS, out plus);
                            Int64 grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
                            Int64 ableEnchant = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_ABLE_ENCHANT", itemID);
                            // Only items whose ITEM_ABLE_ENCHANT value is exactly 1 are listed.
                            // Worn items carry slot index 0 and the commander ID.
                            if (ableEnchant == 1)
                                sort.AddData(eid, grade, plus, 0, commander.GetCMDID());
                        }
                    }
                }
                //인벤토리 장비
                for (int i = 0, size = nation.m_ItemComponentData.Count; i < size; i++)
                {
                    PlayerData.ItemComponent item = nation.m_ItemComponentData[i];
                    Int64 eid;
                    item.GetData((Int64)CSDefine.ITEM_COMPONENT.EID, out eid);
                    Int64 itemID;
                    item.GetData((Int64)CSDefine.ITEM_COMPONENT.ITEM_ID, out itemID);
                    ItemType itemType = CSItemBasicInfo.GetItemType(itemID);
                    // In the ALL view, inventory items must pass IsStrengthenable for their type;
                    // in a single view the type must match exactly.
                    if (CSItemBasicInfo.Instance.IsStrengthenable(itemType))
                    {
                        Int64 slotIndex;
                        item.GetData((Int64)CSDefine.ITEM_COMPONENT.SLOT_INDEX, out slotIndex);
                        Int64 plus;
                        item.GetData((Int64)CSDefine.ITEM_COMPONENT.ITEM_PLUS, out plus);
                        Int64 grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
                        Int64 ableEnchant = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_ABLE_ENCHANT", itemID);
                        if (ableEnchant == 1)
                            sort.AddData(eid, grade, plus, slotIndex, 0);
                    }
                }
            }
            else
            {
                //장착중인 장비
                foreach (PlayerData.Commander commander in nation.m_CommanderData.Values)
                {
                    if (!commander.IsUsable())
                        continue;
                    PlayerData.ItemComponent item = commander.GetItemByType(viewType);
                    if (item != null)
                    {
                        Int64 eid;
                        item.GetData((Int64)CSDefine.ITEM_COMPONENT.EID, out eid);
                        Int64 itemID;
                        item.GetData((Int64)CSDefine.ITEM_COMPONENT.ITEM_ID, out itemID);
                        Int64 plus;
                        item.GetData((Int64)CSDefine.ITEM_COMPONENT.ITEM_PLUS, out plus);
                        Int64 grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
                        Int64 ableEnchant = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_ABLE_ENCHANT", itemID);
                        if (ableEnchant == 1)
                            sort.AddData(eid, grade, plus, 0, commander.GetCMDID());
                    }
                }
                //인벤토리 장비
                for (int i = 0, size = nation.m_ItemComponentData.Count; i < size; i++)
                {
                    PlayerData.ItemComponent item = nation.m_ItemComponentData[i];
                    Int64 eid;
                    item.GetData((Int64)CSDefine.ITEM_COMPONENT.EID, out eid);
                    Int64 itemID;
                    item.GetData((Int64)CSDefine.ITEM_COMPONENT.ITEM_ID, out itemID);
                    ItemType itemType = CSItemBasicInfo.GetItemType(itemID);
                    if (itemType == viewType)
                    {
                        Int64 slotIndex;
                        item.GetData((Int64)CSDefine.ITEM_COMPONENT.SLOT_INDEX, out slotIndex);
                        Int64 plus;
                        item.GetData((Int64)CSDefine.ITEM_COMPONENT.ITEM_PLUS, out plus);
                        Int64 grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
                        Int64 ableEnchant = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_ABLE_ENCHANT", itemID);
                        if (ableEnchant == 1)
                            sort.AddData(eid, grade, plus, slotIndex, 0);
                    }
                }
            }
            // In Update_5607_TXT_Items the third AddData argument comes back as Key2. By that
            // layout, Key3 and Key4 here are the slot index and commander ID, which travel into
            // each row together with the EID and view type.
            sort.Sort(false, false, true, false);
            for (int i = 0; i < sort.GetSize(); i++)
            {
                LongSortingData data;
                sort.GetData(i, out data);
                table.AddData(i, null, data.KeyValue, data.Key3, (Int64)viewType, data.Key4, SortingDataType.SDT_Normal, true);
            }
            table.ReMakeTable();
            // The sort buffer is cleared after the table is built, and then the window selects its
            // default entry in the refreshed table.
            sort.Reset();
            window.GetDefaultSelectedKeyValueInTable("5366_TXT_AllKind");
        }

        //강화할 리스트에 카드를 드래그앤 드롭으로 적용하였다.
        public void OnDropUpdate5366_GRP_StrengthenGearLayer(BitWindow window, PlayerData.ItemComponent item, Int64 ItemID)
        {
            if (window == null)
                return;

            // Ignored while a strengthen request is still pending (GuiUtil.IsRequestStrengthen),
            // so the slot cannot change under a request in progress.
            if (item == null || GuiUtil.IsRequestStrengthen) // 보내고 있는중이면 클릭 못하게..
                return;

            BitBox box = window.GetControlByType<BitBox>("5366_BOX_Item");

            string fileFullPath = "Img/" + CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", ItemID);
            Texture2D image = ImgFactory.LoadImage(fileFullPath);
            box.SetImage(image);
            Int64 ItemEID = item.GetEID();
            // The slot box keeps the item's EID, which later handlers such as
            // RequestStrengthenEffect use to find the item again.
            box.VarkeyValue = ItemEID;
            box.VarKeyName = (Int64)CSDefine.ITEM_COMPONENT.EID;

            BitBox gradeBgBox = window.GetControlByType<BitBox>("5366_BOX_SoltItemGrade");
            // The grade background comes from ItemSymbolicManager for the item ID, so its path is
            // built independently of the icon path.
            fileFullPath = "Img/" + ItemSymbolicManager.Instance.GetItemGradeBgPath(ItemID);
            Texture2D gradeBgBoxImage = ImgFactory.LoadImage(fileFullPath);
            gradeBgBox.SetImage(gradeBgBoxImage);

            // The panel redraw happens only after the box already holds the new EID.
            Update_5366_GRP_StrengthenGearLayer(window, ItemID);

            long questId = (Int64)GlobalVar.MOSQUEST_ID.SEQ_ITEM_PLUS;
            bool bFlag = CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(questId);
            // During the SEQ_ITEM_PLUS tutorial, the highlight moves from the first list item to
            // the build-up button.
            if (bFlag)
            {
                BitTextureTable texture = window.GetControlByType<BitTextureTable>("5366_TXT_AllKind");
                BitGroup child = texture.GetChild(0, 0);
                if (child != null)
                {
                    BitBox box1 = child.GetControlByTypeOfContainer<BitBox>("5366_PIC_Item");
                    DeHighLightControl(box1, questId);
                }

                BitButton Btn2 = window.GetControlByType<BitButton>("5366_BTN_BuildUp");
                HighLightControl(window, Btn2, questId);
            }
        }

        /// <summary>
        /// Asks the server to re-roll a strengthen effect on the item currently in the slot.
        /// </summary>
        public void RequestStrengthenEffect(BitControl ctrl, Int64 number, Int64 option)
        {
            // Returns at once when GuiUtil.IsClickGoldUseBtn is true for the effects button.
            if (GuiUtil.IsClickGoldUseBtn("5366_BTN_StrengthenEffects"))
                return;
            PlayerData.ItemComponent item = Get5366_BOX_Item(GetWindow(ctrl));
            if (item == null || GuiUtil.IsRequestStrengthen) // 보내고 있는중이면 클릭 못하게..
                return;

            Int64 ItemID;
            item.GetData((Int64)CSDefine.ITEM_COMPONENT.ITEM_ID, out ItemID);
            // A positive commander ID means the item is worn. The request then names the commander
            // and the slot type derived from the item type, for example the type of a helmet.
            Int64 cmdID = CSPlayer.Instance.Find_CmdIDbyItemEID_Me(item.GetEID());
            if (cmdID > 0)
            {
                Int64 nSlotType = (int)CSItemBasicInfo.GetItemType(ItemID);
				MsgSystem.Instance.RequestInitItemPlusInCMD(cmdID, nSlotType, number, option);
            }
            else
            {
                // An item not worn by any commander is identified by its inventory slot index
                // instead.
                Int64 slotIndex;
                item.GetData((Int64)CSDefine.ITEM_COMPONENT.SLOT_INDEX, out slotIndex);

				MsgSystem.Instance.RequestInitItemPlus(ItemID, slotIndex, number, option);
            }
        }

        #endregion Strengthen
    }
}

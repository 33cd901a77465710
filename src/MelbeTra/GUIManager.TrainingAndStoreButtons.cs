/*
 * Handles button clicks for training, troop refill, shops, gear strengthening and transcending,
 * battle results, quests, chat, mail and dungeon windows. Each handler takes the clicked control
 * and finds its window through GetWindow or ParentWindow. It reads a key from the control, the
 * window, a selected table row or a text field, and checks it against player data or CSV tables.
 * It then shows a keyed message through MsgSystem, opens or deletes GUI windows, or sends a
 * request through CSGameConnector or a manager singleton. Shared state includes
 * MsgSystem.Instance.LastMSGKeyValue, GuiUtil.IsRequestStrengthen, CSPlayer.Instance.IsRepeatRaid
 * and m_IsQuestCom_12. Where SendVarOne is used, the variable packets are sent before the
 * SendCommandOne that acts on them.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System;
using System.Collections.Generic;
using ObscuredLong = System.Int64;
using ObscuredDouble = System.Double;
using UnityEngine;

namespace MelbeTra
{
    public partial class GUIManager
    {
        // '강제 훈련' 버튼 선택
        public void ButtonClicked_5554_BTN_FameTraining(BitControl source)
        {
            // GetWindow resolves the window that owns the clicked control. A null result ends the
            // handler without any message.
            BitWindow CMDTrainingWindow = GetWindow(source);

            if (CMDTrainingWindow == null)
                return;

            // 장수 훈련 시설 RP 를 사용하기 전체 테이블에 선택된 key 값을 가져 온다
            long selectedCMDID = CMDTrainingWindow.GetSelectedKeyValueInTable("5554_TXT_General");

            // if something selected
            if (selectedCMDID > 0)
            {
                // The key taken from the table row must match an owned commander. If none matches,
                // the handler returns silently.
                LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(selectedCMDID);
                if (cmd == null)
                {
                    return;
                }

                // The Commander2 row is looked up by the commander's origin ID, not by the
                // selected instance ID. A value of exactly 1 in CMD_REQ_MIX_1 blocks this
                // training; any other value lets it continue.
                long forbidForce = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_MIX_1", cmd.GetOriginCMDID());
                if (forbidForce == 1)
                {
                    MsgSystem.Instance.OnMsg("NSYS_ICCMDREINFORCE_DISABLE"); //강제훈련 금지
                }
                else
                {
                    // CheckCMDTrainingLevel gates both training modes in this file, and a failed
                    // check shows NSYS_NOEXP_MAXCASTLELV in both.
                    if (CheckCMDTrainingLevel(selectedCMDID))
                    {
                        long buildingLevel = CSPlayer.Instance.GetBuildingLV(GlobalVar.TrainingBuildingID);// 건물레벨
                        // The point value grows with the training building level. Level 3 gives
                        // 3*5+10 = 25 and level 0 gives 10. It is only passed to the message as an
                        // argument.
                        long rp = buildingLevel * 5 + 10;

                        // full reserve point
                        MsgSystem.Instance.LastMSGKeyValue = selectedCMDID;
                        // LastMSGKeyValue is stored on the message system before OnMsg runs, so
                        // the commander ID is already in place when the message opens. The ID is
                        // also passed as a message argument.
                        MsgSystem.Instance.OnMsg("NSYS_FAME_TRAINING", selectedCMDID, rp);
                    }
                    else
                    {
                        MsgSystem.Instance.OnMsg("NSYS_NOEXP_MAXCASTLELV");
                    }
                }
            }
        }

        // '일반 훈련' 버튼 선택. Blue 의 Gauge 를 1개 사용하여 '일반 훈련' 을 시작한다.
        public void ButtonClicked_5554_BTN_NomalMode(BitControl source)
        {
            // Unlike fame training, this mode takes the commander ID from the button's VarkeyValue
            // rather than the table selection. It does not look the commander up or check the
            // Commander2 ban column.
            long selectedCMDID = source.VarkeyValue;

            if (selectedCMDID > 0)
            {
                if (CheckCMDTrainingLevel(selectedCMDID))
                {
                    // Fixed at 150, whatever the building level.
                    long rp = 150; // 강화포인트

                    // '일반 훈련' 을 시작한다.
                    MsgSystem.Instance.LastMSGKeyValue = selectedCMDID;
                    MsgSystem.Instance.OnMsg("NSYS_TRAINING_FORCE", selectedCMDID, rp);
                }
                else
                {
                    MsgSystem.Instance.OnMsg("NSYS_NOEXP_MAXCASTLELV");
                }
            }
        }

        // '훈련 중지' 버튼 선택
        public void ButtonClicked_5554_BTN_TrainingCancel(BitControl source)
        {
            // The ID comes from the button itself. The debug log also prints the parent control's
            // VarkeyValue for comparison.
            long selectedCMDID = source.VarkeyValue;
            if (CSUtils.IsDebug())
            {
                Debug.Log("ButtonClicked_5554_BTN_TrainingCancel " + selectedCMDID + " " + source.Parent.VarkeyValue);
            }
            if (selectedCMDID > 0)
            {
                MsgSystem.Instance.LastMSGKeyValue = selectedCMDID;
                // The third argument passes the class member Min_CWarWinRateBattleCount to the
                // message unchanged.
                MsgSystem.Instance.OnMsg("NSYS_TRAINING_CENCEL", selectedCMDID, Min_CWarWinRateBattleCount);
            }
        }

        // '훈련 슬롯 추가' 버튼 선택
        public void ButtonClicked_5554_BTN_TrainingSlotAdd(BitControl source)
        {
            // '훈련 슬롯 추가' 에 필요한 gold 수를 가져 온다
            long needAddSlotGoldNum = CSPlayer.Instance.GetGoldTrainingAddSlot();
            // The gold cost is fetched from the player and only handed to the confirmation
            // message. No gold check happens here.
            MsgSystem.Instance.OnMsg("NSYS_ADDSLOT_TRAINING", needAddSlotGoldNum);
        }

        // '연성' 버튼 선택.
        public void ButtonClicked_5554_BTN_Mix(BitControl source)
        {
            // 왼쪽 장수의 등급.
            long cmdGrade = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", GuiUtil.MixLeftCMDID);
            // The grade comes from the Commander table for the left mix slot. Below 9 mixes at
            // once, exactly 10 shows the tenth warning, and 9 or anything above 10 falls to the
            // ninth warning. For example, grade 9 fails both first tests and reaches the else
            // branch.
            if (cmdGrade < 9)
            {
                // 장수 연성 요청.
                OnClicked_5554_BTN_MIX();
            }
            else if (cmdGrade == 10)
            {
                // '갈채' 장수를 영구히 얻게 될 수 있다는 경고창.
                MsgSystem.Instance.OnMsg("NSYS_MIX_TENTH_WARNING");
            }
            else
            {
                // '9성' 장수 두 명을 연성해도 '갈채' 장수를 얻을 수 있다는 경고창.
                MsgSystem.Instance.OnMsg("NSYS_MIX_NINTH_WARNING");
            }
        }

        #region Window 5390: Troop Refill

        // '최대' 버튼 선택.
        public void ButtonClicked_5390_BTN_Max(BitControl source)
        {
            // The refill handlers use the button's direct ParentWindow rather than GetWindow, so
            // the button must sit directly in window 5390.
            BitWindow draftWindow = source.ParentWindow;

            // 징집병 최대 수치로 징집병 수량을 갱신시킨다.
            Update_5390_TXF_DraftPersonnelNumber(draftWindow, GUIUtils.ArithmeticType.Max);

            // 기존 '최대' 버튼에 표현 되고 있는 highlight 제거
            StepOffHighLightWindowInBtn(draftWindow, "5390_BTN_Max", 32);

            // '확인' 버튼에 highlight 표시. '최대' 버튼에서 '확인' 버튼으로 수행을 유도한다.
            OnHighLightWindowInBtn(draftWindow, "5390_BTN_Confirm", 32);
        }

        /// <summary>
        /// Minus and Plus both go through Update_5390_TXF_DraftPersonnelNumber with an arithmetic
        /// type. The text field holds the count that Confirm later sends.
        /// </summary>
        public void ButtonClicked_5390_BTN_Minus(BitControl source)
        {
            //'-' 버튼 차감.
            Update_5390_TXF_DraftPersonnelNumber(source.ParentWindow, GUIUtils.ArithmeticType.Minus);
        }

        public void ButtonClicked_5390_BTN_Plus(BitControl source)
        {
            //'+' 버튼 증가.
            Update_5390_TXF_DraftPersonnelNumber(source.ParentWindow, GUIUtils.ArithmeticType.Plus);
        }

        /// <summary>
        /// Confirm sends the request, clears the highlight, deletes the window, then checks special
        /// quest 13006, in that order.
        /// </summary>
        public void ButtonClicked_5390_BTN_Confirm(BitControl source)
        {
            BitWindow draftWindow = source.ParentWindow;
            // The text field's Text is read without a null check, so this window must contain
            // 5390_TXF_DraftPersonnelNumber. CSVStream.GetInt turns the text into the troop count.
            BitTextField txF = draftWindow.GetControlByType<BitTextField>("5390_TXF_DraftPersonnelNumber");

            // 병력 충당 요청.
            GuiUtil.Request_CallUp(CSVStream.GetInt(txF.Text));

            // '최대' 버튼에서 '확인' 버튼으로 수행을 유도하기 위한 '확인' 버튼에 설정한 highlight 를 제거 한다.
            OffHighLightWindowInBtn(draftWindow, "5390_BTN_Confirm", 32);

            // The Confirm highlight is removed before the window is deleted, using the same value
            // 32 the Max handler used to set it.
            DeleteGUIObject(draftWindow);

            // Runs after the window is gone, once per confirmed refill request.
            CSPlayer.Instance.CheckSpecialQuestComplete(13006);
        }

        #endregion

        #region Window 5391: Troop Confirmation
        //Selfcallup
        public void ButtonClicked_5391_BTN_Confirm(BitControl source)
        {
            // The window is deleted first, whichever outcome follows, so any message below appears
            // without it.
            DeleteGUIObject(source.ParentWindow);

            long selfcallupAmount = 0;

            // Player normal data 21033 is read into selfcallupAmount. Zero or less shows
            // NSYS_NO_RAISEARMY and sends nothing.
            CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData(21033,out selfcallupAmount);
            if (selfcallupAmount > 0)
            {
                // Even with a positive amount, the request is sent only while the SELFCALLUP
                // timeline is available. Otherwise a cooldown message is shown.
                if (IsAvailableTimeLine(GlobalVar.SELFCALLUP_TimeLine_UNIQUEID))
                {
                    long playerAID = CSPlayer.Instance.GetAID();
                    // The request carries only the player's AID. Any amount is not sent from here.
                    CSGameConnector.Instance.SendCommandOne(PacketCommandID.PCI_REQ_Selfcallup, VarOwnerType.CommandOwnerType, playerAID);
                }
                else
                {
                    MsgSystem.Instance.OnMsg("NSYS_COOLTIME_LEFT");
                }                    
            }
            else
            {
                MsgSystem.Instance.OnMsg("NSYS_NO_RAISEARMY");
            }
        }
        #endregion

        #region Window 5367: Buy
        /// <summary>
        /// Both arrows reread the two type-filter dropdowns on every click, so a page turn keeps
        /// the current filters. The button's VarKeyName goes along to UpdateBuyList5367.
        /// </summary>
        public void ButtonClicked_5367_BTN_ArrowLeft(BitControl source)
        {
            BitWindow buyWindow = GetWindow(source);
            if (buyWindow == null)
                return;


            long filterValue1st = buyWindow.GetSelectedDownListValue("5367_DDL_TypeFilter_01");
            long filterValue2nd = buyWindow.GetSelectedDownListValue("5367_DDL_TypeFilter_02");

            // RPType_Before asks for the previous page; the right arrow below differs only in
            // RPType_After.
            UpdateBuyList5367(buyWindow, source.VarKeyName, filterValue1st, filterValue2nd, PageDataInven.RequestPageType.RPType_Before);
        }
        public void ButtonClicked_5367_BTN_ArrowRight(BitControl source)
        {
            BitWindow buyWindow = GetWindow(source);
            if (buyWindow == null)
                return;

            long filterValue1st = buyWindow.GetSelectedDownListValue("5367_DDL_TypeFilter_01");
            long filterValue2nd = buyWindow.GetSelectedDownListValue("5367_DDL_TypeFilter_02");

            UpdateBuyList5367(buyWindow, source.VarKeyName, filterValue1st, filterValue2nd, PageDataInven.RequestPageType.RPType_After);
        }

        #endregion

        #region Window 5375: Buy

        /// <summary>
        /// The 5375 list pages without filters and uses ParentWindow directly, with no null check.
        /// </summary>
        public void ButtonClicked_5375_BTN_ArrowLeft(BitControl source)
        {
            UpdateBuyList5375(source.ParentWindow, source.VarKeyName, PageDataInven.RequestPageType.RPType_Before);
        }
        public void ButtonClicked_5375_BTN_ArrowRight(BitControl source)
        {
            UpdateBuyList5375(source.ParentWindow, source.VarKeyName, PageDataInven.RequestPageType.RPType_After);
        }

        #endregion

        #region Window : Purchase
        /// <summary>
        /// The window is deleted first. m_IsQuestCom_12 then works as a one-shot flag for a
        /// tutorial highlight.
        /// </summary>
        public void ButtonClicked_5366_BTN_End(BitControl source)
        {
            DeleteGUIObject(source.ParentWindow);

            if (m_IsQuestCom_12)
            {
                // The GoToWar button on the main HUD is highlighted only outside the scenario map
                // state.
                if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Scenario)
                {
                    var guipath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                    HighLightControl(guipath, "5133_BTN_GoToWar", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
                }

                // The flag is cleared whether or not the highlight was shown, so this branch runs
                // at most once per time the flag is set.
                m_IsQuestCom_12 = false;
            }
        }
        #endregion

        #region Window 5367: Buy
        public void ButtonClicked_5367_BTN_Buy(BitControl source)
        {
            BitWindow buyWindow = GetWindow(source);
            if (buyWindow == null)
                return;

            // 구입할 아이템 선택
            SortingData kv;
            // Nothing happens when no row of 5367_TXT_Gear is selected.
            if (buyWindow.GetSelectedItemInTable("5367_TXT_Gear", out kv))
            {
                // Special free items are bought at once through RequestBuyItem, skipping the
                // purchase window. Other items open window 5404 with the row's par5 and key.
                if (CSVDataParser.Instance.IsSpecialFreeItem(kv.KeyValue))
                {
                    GuiUtil.RequestBuyItem(kv.KeyValue, source.VarKeyName);
                }
                else
                {
                    // 구입창 오픈
                    Open_5404_WIN_Purchase(source.VarKeyName, kv.par5, kv.KeyValue);
                }
            }
        }

        public void ButtonClicked_5367_BTN_Exchange(BitControl source)
        {
            // The shop's Exchange button only opens window 5381. The exchange itself happens in
            // ButtonClicked_5381_BTN_Exchange.
            Open_5381_WIN_ExchangeResource();
        }

        public void ButtonClicked_5381_BTN_Exchange(BitControl source)
        {
            // A null source skips everything, including deleting the window.
            if (source != null)
            {
                BitWindow exchangeWindow = source.ParentWindow;
                BitTextField inputText = exchangeWindow.GetControlByType<BitTextField>("5381_TXF_InputText");
                if (inputText != null)
                {
                    // ObscuredLong is aliased to System.Int64 at the top of the file, so this is a
                    // plain long read from player data 21022.
                    ObscuredLong myHon = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21022);
                    long inputValue = CSVStream.GetInt(inputText.Text);
                    // Each unit costs 100. Input 3 needs 300, so a balance of 250 shows
                    // NSYS_NO_FAME. An input of 0 or below, which GetInt may return for unreadable
                    // text, also takes the failure branch.
                    long needHon = inputValue * 100;
                    if (inputValue > 0 && myHon >= needHon)
                        GuiUtil.RequestExchangeResource(inputValue);
                    else
                        MsgSystem.Instance.OnMsg("NSYS_NO_FAME");
                }

                // The exchange window is deleted in every case, even when the text field is
                // missing or the exchange is refused.
                DeleteGUIObject(exchangeWindow);
            }
        }

        #endregion

        #region Window 5381: ExchangeResource
        /// <summary>
        /// These three step or set the input count through Update_5381_TXF_InputTextNumber. They
        /// use GetWindow, so the window may arrive as null.
        /// </summary>
        public void ButtonClicked_5381_BTN_Minus(BitControl source)
        {
            Update_5381_TXF_InputTextNumber(GetWindow(source), GUIUtils.ArithmeticType.Minus);
        }
        public void ButtonClicked_5381_BTN_Plus(BitControl source)
        {
            Update_5381_TXF_InputTextNumber(GetWindow(source), GUIUtils.ArithmeticType.Plus);
        }
        public void ButtonClicked_5381_BTN_Max(BitControl source)
        {
            Update_5381_TXF_InputTextNumber(GetWindow(source), GUIUtils.ArithmeticType.Max);
        }
        #endregion

        #region Window 5375: Buy
        /// <summary>
        /// Unlike the 5367 list, this list has no free-item shortcut, so any selected row opens the
        /// purchase window.
        /// </summary>
        public void ButtonClicked_5375_BTN_Buy(BitControl source)
        {
            BitWindow buyWindow = GetWindow(source);
            if (buyWindow == null)
                return;

            // 구입할 아이템 선택
            SortingData kv;
            if (buyWindow.GetSelectedItemInTable("5375_TXT_Gear", out kv))
            {
                // 구입창 오픈                
                Open_5404_WIN_Purchase(source.VarKeyName, kv.par5, kv.KeyValue);
            }
        }

        public void ButtonClicked_5375_BTN_Cash(BitControl source)
        {
            // Delegates straight to CallReChargeGold with no checks.
            CallReChargeGold();
        }
        public void ButtonClicked_5375_BTN_SpecialBuy(BitControl source)
        {
            BitWindow buyWindow = GetWindow(source);
            if (buyWindow == null)
                return;

            // The buy window is disabled before the featured store opens. Nothing in this handler
            // enables it again.
            buyWindow.Enabled = false;
            Open_5607_WIN_StoreFeatured();
        }
        public void ButtonClicked_5375_BTN_Probability(BitControl source)
        {
            // The button's VarkeyValue is the ID passed to the package window.
            long infoID = source.VarkeyValue;
            Open_5604_WIN_ItemPacakage(infoID);
        }
        #endregion

        #region Window 5202: Gear

        // 아이템 사용.
        public void ButtonClicked_5202_BTN_Use(BitControl source)
        {
            // Use and Sell pass the owning window, which may be null, straight to their request
            // methods.
            RequestItemUse(GetWindow(source));
        }

        // 아이템 판매.
        public void ButtonClicked_5202_BTN_Sell(BitControl source)
        {
            RequestItemSell(GetWindow(source));
        }

        // 인벤토리 확장.
        public void ButtonClicked_5202_BTN_SpaceExpansion(BitControl source)
        {
            // Inventory expansion needs no window or selection.
            RequestSpaceExpansion();
        }

        //[5366Window] ~ 전체창
        // 강화 효과보기.
        public void ButtonClicked_5366_BTN_StrengthenEffects(BitControl source)
        {
            // The second argument is 1 or 2 to pick the variant. The third is 1 from the
            // StrengthenEffects buttons and 2 from the StrengthenEffectsValue buttons.
            RequestStrengthenEffect(source, 1, 1);
        }

        public void ButtonClicked_5366_BTN_StrengthenEffects2(BitControl source)
        {
            RequestStrengthenEffect(source, 2, 1);
        }

        // [5921Window]
        // 강화 상세효과보기.
        public void ButtonClicked_5366_BTN_StrengthenEffectsValue(BitControl source)
        {
            RequestStrengthenEffect(source, 1, 2);
        }

        public void ButtonClicked_5366_BTN_StrengthenEffectsValue2(BitControl source)
        {
            RequestStrengthenEffect(source, 2, 2);
        }

        // 해제
        public void ButtonClicked_5366_BTN_UnEquipItem(BitControl source)
        {
            // 연출 중일시 클릭 무시
            if (GuiUtil.IsRequestStrengthen)
            {
                // IsRequestStrengthen is set by the strengthen, transcend and revive handlers
                // below. While it is set, unequip clicks are ignored.
                return;
            }
            BitWindow buildupWindow = GetWindow(source);
            if (buildupWindow == null)
                return;


            SortingData kv;
            if (buildupWindow.GetSelectedItemInTable("5366_TXT_AllKind", out kv))
            {
                // Only rows whose par5 is above 0 can be unequipped, and par5 is passed on as the
                // second request argument.
                if (kv.par5 > 0)
                {
                    // The item is found by the row key as its EID, but the request sends the
                    // item's GetID, a separate identifier.
                    ItemComponent myItem = CSPlayer.Instance.GetItemByEID(0, kv.KeyValue);
                    if (myItem != null)
                        CSGameConnector.Instance.RequestUnEquipItem(myItem.GetID(), kv.par5, 0);
                }
            }
        }

        // 강화
        public void ButtonClicked_5366_BTN_BuildUp(BitControl source)
        {
            BitWindow buildupWindow = GetWindow(source);
            if (buildupWindow == null)
                return;

            // The button is disabled before the checks so repeated clicks cannot send a second
            // request. In this handler it is enabled again only in the failure branch.
            source.Enabled = false;

            ItemComponent myItem = Get5366_BOX_Item(buildupWindow);

            // 강화에 필요한 데이터들을 체크.
            if (CheckAbleStrengthen(buildupWindow, myItem))
            {
                // The in-progress flag is set before the request, so unequip clicks are blocked
                // from this point.
                GuiUtil.IsRequestStrengthen = true;
                CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/e_upgrade", false);
                // Auto strengthening requests with a 0.8 s delay and no animation. Manual
                // strengthening uses 1.5 s and plays the box animation, which is stopped after the
                // same delay.
                if (GuiUtil.IsAutoStrengthen)
                {
                    float delay = 0.8f;
                    CSSupportManager.Instance.RequestStrengthen(delay);
                }
                else
                {
                    // 강화 요청.
                    float delay = 1.5f;
                    CSSupportManager.Instance.RequestStrengthen(delay);
                    BitAniBox box = buildupWindow.GetControlByType<BitAniBox>("5366_BOX_EffectAni");
                    // StartBoxAni runs on 5366_BOX_EffectAni, which is not null-checked, so manual
                    // strengthening needs that control in the window.
                    box.StartBoxAni();
                    box.DelayStopBoxAni(delay);
                }
            }
            else
            {
                //자동 강화 꺼짐.
                source.Enabled = true;
                // When the checks fail, the auto-build toggle is switched off if it was on, so
                // automatic repeats stop at the first failed check.
                BitToggle toggle = buildupWindow.GetControlByType<BitToggle>("5366_TGL_AutoBuild");
                if (toggle != null)
                {
                    if (toggle.Value)
                    {
                        toggle.Value = false;
                    }
                }
            }
        }
        #endregion

        #region Window 5366: Transcend

        // '초월' 버튼 선택.
        public void ButtonClicked_5366_BTN_Transcend(BitControl source)
        {
            BitWindow transcendWindow = GetWindow(source);
            if (transcendWindow == null)
                return;

            // 아이템.
            ItemComponent myItem = Get5366_BOX_Item(transcendWindow);

            // With no item in the box nothing opens. Otherwise the transcend window gets the
            // item's EID, which the 5930 handler later reads back from its button.
            if (myItem != null)
                Open_5930_WIN_TranscendGear(myItem.GetEID());
        }

        #endregion

        #region Window 5930: Transcend
        #region Window 5930: Transcend Gear
        // '초월' 장비 창 X 버튼 선택. 
        public void ButtonClicked_5930_BTN_End(BitControl source)
        {
            // Closing goes through Delete_5930_WIN_TranscendGear rather than a plain
            // DeleteGUIObject.
            Delete_5930_WIN_TranscendGear();
        }

        // '초월' 장비 창 '초월' 버튼 선택. 
        public void ButtonClicked_5930_BTN_Transend(BitControl source)
        {
            BitWindow transcendWindow = GetWindow(source);
            if (transcendWindow == null)
                return;

            // Same double-click guard as strengthening: the button is disabled and enabled again
            // only when a check fails.
            source.Enabled = false;
            // The item EID is stored on the button's VarkeyValue.
            long myItemEID = source.VarkeyValue;

            ItemComponent myItem = CSPlayer.Instance.GetItemByEID(0, myItemEID);

            // IsReviveMode picks between two paths, revive and transcend. Each has its own check,
            // request and failure message.
            if (IsReviveMode == true)
            {
                // 미행성(부활 리스트가 비어있고, 아이템 목록이 등록되어있는 경우)
                if (CheckReviveGear(transcendWindow, myItem) == true)
                {
                    // The flag is set before the revive request, just as for transcending.
                    GuiUtil.IsRequestStrengthen = true;
                    RequestReviveItem(myItem);
                }
                else
                {
                    source.Enabled = true;
                    MsgSystem.Instance.OnMsg("NSYS_ITEM_REVIVE_NOTENOUGH");
                }
            }
            else
            {
                if (CheckTranscendGear(transcendWindow, myItem))    // 초월에 필요한 데이터들을 체크.
                {
                    GuiUtil.IsRequestStrengthen = true;
                    RequestTranscendItem(myItem);
                }
                else
                {
                    source.Enabled = true;
                    MsgSystem.Instance.OnMsg("NSYS_TRANSCEND_NOTENOUGH");
                }
            }
        }

        #endregion
        #endregion
        

        #region Window : Troop

        #region Window 5322: End PVE

        public void ButtonClicked_5322_BTN_Cancel(BitControl source)
        {
            // During repeated raids this button only stops the repeat. It cancels the reserved
            // UpdatePVEResultBtn call, enables ViewRaidInfo2, clears the flag and returns with the
            // result window still open.
            if (CSPlayer.Instance.IsRepeatRaid == true)
            {
                // 레이드 반복 취소
                SGTimer.CancelReserveFunctions("UpdatePVEResultBtn");
                BitWindow pveResultWindow = source.ParentWindow;
                pveResultWindow.SetEnableControl<BitButton>("5322_BTN_ViewRaidInfo2", true);
                CSPlayer.Instance.IsRepeatRaid = false;
                return;
            }

            // When not repeating, Cancel behaves like the occupation result button and closes the
            // window.
            ButtonClicked_5322_BTN_ResultOccupation(source);
        }

        // 'x' 버튼 눌림.
        public void ButtonClicked_5322_BTN_ResultCancel(BitControl source)
        {
            ButtonClicked_5322_BTN_ResultOccupation(source);
        }

        public void ButtonClicked_5322_BTN_ResultOccupation(BitControl source)
        {
            // The repeat flag is cleared before the window is deleted, so a pending repeat cannot
            // continue after closing.
            CSPlayer.Instance.IsRepeatRaid = false; // 레이드 반복 중지 : 레이드 후보자 이동을 막음
            GuiUtil.ResetScenarioBoss();

            // 5322_WIN_ResultEndPVE 을 파기.
            DeleteGUIObject(source.ParentWindow);

            // Only after the tutorial win is CallTPhase_2 scheduled. Its delay is 1.5 s outside
            // the scenario map and 0.3 s inside it; the first 1.0 is always replaced.
            if (CSBattleObjectMgr.Instance.IsDocWuWinForTutorial == true)
            {
                float delayTime = 1.0f;
                if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Scenario)
                    delayTime = 1.5f;
                else
                    delayTime = 0.3f;

                SGTimer.ReserveFunctions(delayTime, "CallTPhase_2", null);
            }
        }

        public void ButtonClicked_5322_BTN_BattleAgain(BitControl source)
        {
            // 같은 곳으로 재출전.
            long posType = source.VarkeyValue;

            // The button's VarkeyValue is a TroopsPosition key whose TPOS_NAT column gives the
            // nation. The raid nation retries the dungeon; any other nation goes back to war in
            // the scenario.
            long nationID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", posType);
            if (nationID == GlobalVar.CONST_RAID_NATIONID)
            {
                // 던전 재출전 요청.
                if (DungeonManager.Instance.CurRaidBossToID > 0)
                {
                    // A retry happens only while DungeonManager still holds a boss target above 0.
                    // Otherwise the click does nothing.
                    RequestAttackInDungeon(DungeonManager.Instance.CurRaidBossToID);
                }
            }
            else
            {
                // 국가 전투 지역 이동.
                ReqeustGoToWarOnScenario(nationID, posType);
            }
        }

        // '레이드' 보기 버튼 선택.
        public void ButtonClicked_5322_BTN_ViewRaidInfo(BitControl source)
        {
            // 레이드 정보 리스트를 요청 한다.
            RequestRaidInfo(12);
        }

        #endregion

        #region Window 5292: Occupation

        // '초기화' 버튼.
        public void ButtonClicked_5292_BTN_CorpsInitialization(BitControl source)
        {
            // IsClickGoldUseBtn is given the button's own name, and a true result stops the
            // handler before any gold check.
            if (GuiUtil.IsClickGoldUseBtn(source.name))
            {
                return;
            }

            // 추가로 필요한 gold 수를 가져 온다.
            long addGold = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);

            // 본인의 gold 양 확인
            long myGold = CSPlayer.Instance.GetMyMoney();

            // The check compares gold with a fixed 5, while the cost actually sent is addGold from
            // player data 21044. For example, 4 gold shows NSYS_NOMONEY_GOLD whatever addGold
            // holds.
            long needGoldNum = 5;
            if (myGold < needGoldNum)
            {
                // '금화' 가 부족하다는 경고창.
                MsgSystem.Instance.OnMsg("NSYS_NOMONEY_GOLD");
            }
            else
            {
                // session 을 가져온다.
                BitWindow stageResetWindow = GetWindow(source);
                if (stageResetWindow != null)
                {
                    // The button stays disabled after the request; nothing in this handler enables
                    // it again.
                    source.Enabled = false;

                    // VarKey 값 가져오기
                    long varKey = stageResetWindow.VarkeyValue;
                    // Variable 17 carries the stage key and 18 the cost. Both are sent before
                    // PCI_REQ_ResetStage, and all three are addressed to the player's AID.
                    long aid = CSPlayer.Instance.GetAID();

                    // AID 전달 : 초기화 할 스테이지
                    CSGameConnector.Instance.SendVarOne(17, varKey, VarOwnerType.DataVarValueList, aid);

                    // AID 전달 : 초기화 금액
                    CSGameConnector.Instance.SendVarOne(18, addGold, VarOwnerType.DataVarValueList, aid);

                    // AID 로 필요한 재료 체크
                    CSGameConnector.Instance.SendCommandOne(PacketCommandID.PCI_REQ_ResetStage, VarOwnerType.CommandOwnerType, aid);
                }
            }
        }

        public void ButtonClicked_5292_BTN_AutoBattle(BitControl source)
        {
            BitWindow occupationWindow = GetWindow(source);
            if (occupationWindow == null)
                return;

            GuiUtil.ResetScenarioBoss();

            // 다른 윈도우 셋팅.
            long nationID, stageID;
            // The window's Param holds nation ID then stage ID. Auto battle uses only the stage.
            occupationWindow.Param.GetValue(out nationID, out stageID);
            Open_5282_WIN_AutoBattleScenario(stageID);
        }

        // 보스에게 돌격.
        public void ButtonClicked_5292_BTN_BossBattle(BitControl source)
        {
            BitWindow occupationWindow = GetWindow(source);
            if (occupationWindow == null)
                return;

            long nationID, stageID;
            occupationWindow.Param.GetValue(out nationID, out stageID);

            // The boss target is stored on GuiUtil rather than passed, because
            // RequestGoToWarScenarioBoss takes no arguments.
            GuiUtil.ScenarioBossNationID = nationID;
            GuiUtil.ScenarioBossID = stageID;
            RequestGoToWarScenarioBoss();
        }

        #endregion

        #region Window 5500: Common Member Info

        // 첩보.                    //맞공격전 첩보함.
        public void ButtonClicked_5500_BTN_Spy(BitControl source)
        {
            // The button's VarkeyValue is the other player's ID, and their defence formation is
            // requested.
            long otherGuid = source.VarkeyValue;

            Request_OtherPlayerInfo(otherGuid, FormationType.DEFENSE);
        }

        #endregion

        // '병력충당' 버튼 선택.
        public void ButtonClicked_5390_BTN_Draft(BitControl source)
        {
            long totalTroopNum, livingTroopNum;

            // The refill message shows only when CheckRefillTroops returns true, and it carries
            // the total and living counts it outputs.
            if (GuiUtil.CheckRefillTroops(out totalTroopNum, out livingTroopNum))
            {
                // '병력충당' 하는 다이얼로그 갯수 표시.
                MsgSystem.Instance.OnMsg("NSYS_REFILL_TROOPS", totalTroopNum, livingTroopNum);
            }
        }
        #endregion

        #region Window : Gear

        public void ButtonClicked_5202_BTN_End(BitControl source)
        {
            // Closing goes through Delete_5202_WIN_Gear rather than a plain DeleteGUIObject.
            Delete_5202_WIN_Gear();
        }

        // 정렬 버튼.
        public void ButtonClicked_5202_BTN_Sort(BitControl source)
        {
            // The cast needs the clicked control to be a BitButton; any other control type throws
            // InvalidCastException.
            RequestArrangeItem((BitButton)source);
        }

        #endregion

        #region Window : Mission
        /// <summary>
        /// 일괄 보상 
        /// </summary>
        public void ButtonClicked_5521_BTN_TAKEALL(BitControl source)
        {
            // The loop walks every in-progress quest of the player's nation and sends one finish
            // request per eligible quest. There is no batching, and an empty list sends nothing.
            List<long> questList = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestIngList();
            long curQuestID = 0;
            
            for (int i = 0; i < questList.Count; i++)
            {
                curQuestID = questList[i];
                // IDs of 0 or below are skipped, as are achievement-page quests and IDs with no
                // QuestIng entry.
                if (curQuestID <= 0)
                    continue;

                if (CSVDataParser.Instance.IsAchievePageQuest(curQuestID))
                    continue;

                QuestIng questIng = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestIng(curQuestID);
                if(questIng == null)
                    continue;

                long stateCode = 0;
                questIng.GetData(22807, out stateCode);
                // Only quests whose data 22807 equals 2 are finished. Any other state code is
                // skipped.
                if (stateCode != 2)
                    continue;

                CSGameConnector.Instance.ReqFinishQuest(curQuestID);                
            }
        }
        #endregion
        #region Window : 채팅
        // 전송 버튼 눌림
        public void ButtonClicked_ChatSendButton(BitControl source)
        {
            // The chat text is read from the input window found by path, not from the clicked
            // control's window, so the button can sit anywhere.
            BitWindow window = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/ChattingUI/5100_WIN_ChatingInput"));
            if (window == null)
                return;

            BitTextField msgtext = window.GetControlByType<BitTextField>("5100_TXF_ChatIn");
            if (msgtext != null)
            {
                CSChatManager.Instance.RequestChat(msgtext.Text);
                // The field is cleared right after the request is handed to CSChatManager.
                msgtext.Text = string.Empty;
            }
        }
        #endregion
        #region Window : 우편함 - 받은우편함
        // 닫기
        public void ButtonClicked_5261_BTN_End(BitControl source)
        {
            Close_5261_WIN_MailReceive();
        }
        // 아이템 받기
        public void ButtonClicked_5261_BTN_Get(BitControl source)
        {
            // The owning window, possibly null, is passed on to MailReceiveItem.
            MailReceiveItem(GetWindow(source));
        }
        // 아이템 모두 받기
        public void ButtonClicked_5261_BTN_GetAll(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
                return;
            // The mail is looked up by the window's VarkeyValue. SetRequestGetMailGoods is called
            // before RequestGetMailGoodsAll, and an unknown mail ID does nothing.
            CSMailManager.MailBasic_INFO mailInfo = CSMailManager.Instance.GetMailBasicInfo(window.VarkeyValue);
            if (mailInfo != null)
            {
                mailInfo.SetRequestGetMailGoods();
                mailInfo.RequestGetMailGoodsAll();
            }
        }
		// 받은메일 스크롤 Left button
        public void ButtonClicked_5557_BTN_MailArrowLeft(BitControl source)
        {
            // Both arrows page the mail list through CSMailManager, differing only in request page
            // type.
            CSMailManager.Instance.UpdateMailArrow(GetWindow(source),PageDataInven.RequestPageType.RPType_Before);
        }
        // 받은메일 스크롤 Right button
        public void ButtonClicked_5557_BTN_MailArrowRight(BitControl source)
        {
            CSMailManager.Instance.UpdateMailArrow(GetWindow(source),PageDataInven.RequestPageType.RPType_After);
        }
        #endregion
        #region Window : 우편함 - 아이템확인
        // 닫기
        public void ButtonClicked_5262_BTN_End(BitControl source)
        {
            // Closing the item view reopens the mailbox window.
            DeleteGUIObject(source.ParentWindow);
            Open_5557_WIN_MailBox();
        }
        // 아이템 받기
        public void ButtonClicked_5262_BTN_Attach(BitControl source)
        {
            // The current tab decides what is collected. A toggle name containing 5262_TAB_General
            // collects the general, and any other collects the item. The toggle is used without a
            // null check.
            BitToggle curToggle = AttatchedMailViewController.Instance.GetCurToggle(GetWindow(source));
            if(curToggle.name.Contains("5262_TAB_General"))
                AttatchGeneral();
            else
                AttatchItem();
        }
        // 삭제
        public void ButtonClicked_5261_BTN_DelCollect(BitControl source)
        {
            BitWindow window = GetWindow(source);
            // The window is not null-checked here. IsDeleteMail decides whether the delete request
            // goes out.
            long mailID = window.VarkeyValue;
            if(CSMailManager.Instance.IsDeleteMail(mailID))
            {
                CSGameConnector.Instance.RequestDeleteMail(mailID);
                // The receive window closes only when a delete request was sent.
                Close_5261_WIN_MailReceive();
            }
        }
        // 답장
        public void ButtonClicked_5261_BTN_Reply(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
                return;

            // Both strings stay null when their labels are missing, and the send window's fields
            // are then given null.
            string strSendmanContent = null;
            string strTitleLatterContent = null;

            BitLabel sendManText = window.GetControlByType<BitLabel>("5261_LBL_SendManContent");
            if (sendManText != null)
                strSendmanContent = sendManText.Text;

            BitLabel titleSendManText = window.GetControlByType<BitLabel>("5261_LBL_TitleLatterContent");
            if (titleSendManText != null)
            {
                // A title of "Hello" becomes "re: Hello". A title already starting with "re:"
                // leaves the prefix null, and null plus the title yields the title unchanged.
                if (!titleSendManText.Text.StartsWith("re:"))
                    strTitleLatterContent = "re: ";
                strTitleLatterContent += titleSendManText.Text;
            }
                
            string guipath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
            // The reply form is built only when no send window is open. If one exists, nothing
            // changes and the receive window stays open.
            BitWindow sendWindow = FindGUIWindow(guipath);
            if (sendWindow == null)
            {
                sendWindow = AddGUIObject(guipath);
                // The send-to-all label is hidden for replies.
                sendWindow.SetHidableControl<BitLabel>("5556_LBL_IsAllSend", false);

                BitTextField txt = sendWindow.GetControlByType<BitTextField>("5556_TXF_SendManContent");
                txt.Text = strSendmanContent;
                txt = sendWindow.GetControlByType<BitTextField>("5556_TXF_SendTitleLatterContent");
                txt.Text = strTitleLatterContent;

                BitTextArea latter = sendWindow.GetControlByType<BitTextArea>("5556_TXF_SendLatter");
                latter.SetFocus();

                // The attach controls are hidden first and shown again only for a GM. The letter
                // area is then resized to its width and its style's top margin.
                sendWindow.SetHidableControl<BitButton>("5556_BTN_Attach", false);
                sendWindow.SetHidableControl<BitGroup>("5556_GRP_AddItem", false);
                
                if(CSPlayer.Instance.IsGM())
                {
                    sendWindow.SetHidableControl<BitButton>("5556_BTN_Attach", true);
                    sendWindow.SetHidableControl<BitGroup>("5556_GRP_AddItem", true);
                    latter.ForceSetSize(latter.Size.Width, latter.Style.margin.top);
                }
                // The add-friend button is disabled in a reply, and the received mail closes once
                // the form is built.
                sendWindow.SetEnableControl<BitButton>("5556_BTN_AddFriend", false);
                Close_5261_WIN_MailReceive();
            }
        }
        #endregion
        #region Window : 우편함 - 보낸우편함
        // 닫기 or 답신
        public void ButtonClicked_5346_BTN_Send(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
                return;

            // The mail ID is read before the window is deleted, then used to open the reply.
            long mailID = window.VarkeyValue;
            DeleteGUIObject(window);
            ReplyLatter(mailID);
        }
        #endregion
        #region Window : Chat / Mail - 부가 기능들
        // 귓속말
        public void ButtonClicked_5346_BTN_Whisper(BitControl source)
        {
            // Zero or negative IDs and the player's own AID are ignored, so nobody can whisper or
            // ban themselves.
            if(source.VarkeyValue > 0 && source.VarkeyValue != CSPlayer.Instance.GetAID())
            {
                string playerName = CSUsersInfo.Instance.GetPlayerName(source.VarkeyValue);
                Set_ChatChannel_Wishper(playerName);
            }
        }
        public void ButtonClicked_5346_BTN_BanUser(BitControl source)
        {
            if (source.VarkeyValue > 0 && source.VarkeyValue != CSPlayer.Instance.GetAID())
            {
                string playerName = CSUsersInfo.Instance.GetPlayerName(source.VarkeyValue);
                // The ban is requested by player name, looked up from the ID on the button.
                CSGameConnector.Instance.RequestChatBan(playerName);
            }
        }
        #endregion
        #region Window : 연맹 관리
        // 답신
        public void ButtonClicked_5290_BTN_AllyLatter(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
                return;

            long unionAid, unionCaptailID;
            // Param holds the union AID and the captain ID. Only the captain ID is used, here and
            // in Spy.
            window.Param.GetValue(out unionAid, out unionCaptailID);

            DeleteGUIObject(window);
            // 연맹장 MailManData 요청 부분은 연맹원 동일, CMAIL 테이블안에 11(연맹장 > 연맹원), 20(연맹원 > 연맹장) 으로 분기처리 되어있다. 
            ReplyLatter(unionCaptailID);
        }
        // 첩보
        public void ButtonClicked_5290_BTN_Spy(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
                return;

            long unionAid, unionCaptailID;
            window.Param.GetValue(out unionAid, out unionCaptailID);

            // Spy needs a captain ID above 0; otherwise nothing is requested.
            if (unionCaptailID > 0)
            {
                Request_OtherPlayerInfo(unionCaptailID, FormationType.DEFENSE);
            }
        }
        #endregion
        #region Window : 스킵창
        public void ButtonClicked_5460_BTN_Skip(BitControl source)
        {
            // 스킵
            if (CSUtils.IsDebug())
            {
                Debug.Log("ButtonClicked_5460_BTN_Skip ");
            }
            // Skipping only moves the event controller to its next step.
            CSEventController.Instance.NextButtonClicked();
        }
        #endregion
        #region Window : 임무창 - 임무 정보
        public void ButtonClicked_5521_BTN_End(BitControl source)
        {            
            // Closing goes through Close_5521_WIN_MissionLeft.
            Close_5521_WIN_MissionLeft();
        }

        public void ButtonClicked_5521_BTN_Close(BitControl source)
        {
            // This handler deletes both the left and right mission windows by path.
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft"));
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight"));
        }
        #endregion
        #region Window : 임무창 - 임무 수락
        // 개별 수락
        public void ButtonClicked_5486_BTN_Skip(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
                return;

            // During auto battle the accept window is not opened, so quest steps cannot interrupt
            // it.
            if(CSPlayer.Instance.IsAutoBatting())           //자동사냥중 사용 안하게 수정
            {
                return;
            }

            long questID = window.VarkeyValue;
            Open_5520_WIN_MissionRight("5520_GRP_MissionAccept", questID);
            // The SenseSkip button routes here as well. When it is the one clicked, the highlight
            // on 5486_BTN_Skip is removed.
            if (source.name == "5486_BTN_SenseSkip")            //퀘스트 건너뛰기에서 옮김
            {
                BitButton btn = window.GetControlByType<BitButton>("5486_BTN_Skip");
                if (btn != null)
                {
                    DeHighLightControl(btn);
                }
            }
        }

        // 수락
        public void ButtonClicked_5520_BTN_Confirm(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
                return;

            long questID = window.VarkeyValue;
            // The accept request is sent before the window is deleted, using the quest ID stored
            // on the window.
            CSGameConnector.Instance.ReqAcceptQuest(questID);
            DeleteGUIObject(window);
        }
        
        public void ButtonClicked_5520_BTN_Complete(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
                return;

            long questID = window.VarkeyValue;
            // Finishing goes through CSPlayer.ReqFinishQuest, unlike the take-all loop, which
            // calls CSGameConnector directly. The window stays open.
            CSPlayer.Instance.ReqFinishQuest(questID);
        }
        public void ButtonClicked_5520_BTN_GiveUp(BitControl source)
        {
            BitWindow window = GetWindow(source);
            if (window == null)
                return;

            long questID = window.VarkeyValue;

            // Giving up only shows one of two confirmation messages, chosen by CheckQuestType. No
            // request is sent here.
            if(CheckQuestType(questID))
            {
                MsgSystem.Instance.OnMsg("QSYS_QUESTING_DELETE_WARNING");
            }
            else
            {
                MsgSystem.Instance.OnMsg("QSYS_QUESTING_REQDELETE");
            }            
        }
        #endregion
        #region Window : 던전창
        public void ButtonClicked_5522_BTN_End(BitControl source)
        {
            CloseDungeonMode();
        }

        // 던전 시작
        public void ButtonClicked_5522_BTN_NormalDun(BitControl source)
        {
            // Special quest 13023 is checked before the dungeon mode closes and the waiting room
            // opens.
            CSPlayer.Instance.CheckSpecialQuestComplete(13023);
            CloseDungeonMode();    
            OpenCombiWaitingRoom();
        }
        // 개인 던전 1
        public void ButtonClicked_5522_BTN_PrivateDun(BitControl source)
        {
            // Dungeon ranks are reset before the private dungeon list is requested.
            CSRankManager.Instance.ResetDunRank();
            DungeonManager.Instance.RequestPrivateDunAllInfoList();           
        }

        public void ButtonClicked_5523_BTN_Start(BitControl source)
        {
            BitWindow dungeonWindow = GetWindow(source);
            if (dungeonWindow != null)
            {
                BitGroup privateDun = dungeonWindow.GetControlByType<BitGroup>("5523_GRP_DungeonInfo");
                // The dungeon ID is stored on the 5523_GRP_DungeonInfo group, which is used
                // without a null check.
                long dungeonID = privateDun.VarkeyValue;

                // 던전 입장 제한 레벨을 검사 한다.
                long limitDunLevel = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_CMD_REQLV", dungeonID);
                long myLevel = CSUsersInfo.Instance.GetPlayerLevel(CSPlayer.Instance.GetAID());
                // The start is requested only when the player level is at or below DG_CMD_REQLV.
                // With a limit of 30, level 30 starts, while level 31 gets a warning carrying its
                // level and the dungeon ID.
                if (myLevel <= limitDunLevel)
                {
                    // 개인 던전을 시작 요청 한다
                    DungeonManager.Instance.RequestPrivateDunStart(dungeonID);

                }
                else
                {
                    MsgSystem.Instance.OnMsg("DSYS_DUNGEON_RECORD_WARNING", myLevel, dungeonID);
                }
            }
        }
        public void ButtonClicked_5523_BTN_AutoBattle(BitControl source)
        {
            BitWindow dungeonWindow = GetWindow(source);
            if (dungeonWindow == null)
                return;

            // Auto battle uses the dungeon selected in the grid list, not the info group's ID, and
            // opens window 5283 with mode 2.
            long dungeonID = dungeonWindow.GetSelectedGridGroupValue("5523_LST_DungeonList");
            Open_5283_WIN_AutoBattle(2, dungeonID);
        }

        public void ButtonClicked_5523_BTN_ChargeCompen(BitControl source)
        {
            // The gold-use check gets the literal button name here, where the stage reset handler
            // passes source.name.
            if (GuiUtil.IsClickGoldUseBtn("5523_BTN_ChargeCompen"))
            {
                return;
            }

            long ownerAID = CSPlayer.Instance.GetAID();
            // Variable 17 is set to 1 for the player's AID before PCI_REQ_RefreshDun is sent, in
            // the same vars-then-command order as the stage reset.
            CSGameConnector.Instance.SendVarOne(17, 1, VarOwnerType.DataVarValueList, ownerAID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PCI_REQ_RefreshDun, VarOwnerType.CommandOwnerType, ownerAID);
        }
        #endregion
    }
}

/*
 * Partial GUIManager methods that drive the commander troop window and the popups around it.
 * Formation IDs, set buffs, growth entries and disposition buffs are read from player data and CSV
 * tables and written into a BitTextureTable in a fixed order: reset, add rows, then ReMakeTable.
 * The two mix slots live in GuiUtil.MixLeftCMDID and MixRightCMDID; every add or remove handler
 * changes a slot, refreshes that card's box text and redraws the mix picture and button through
 * Update_5554_MIX_PICAndBTN. Gain-card popups are built from prefabs, registered under their path
 * plus the commander ID, placed by GetEventCmdIndex and later moved by MoveEventCmdCard, whose
 * callback can reset EventLastCMDEID to zero and so restore the HUD that IsEventCMDEffect switched
 * off. The remaining helpers map a commander's grade to card aura, background and star images, and
 * also handle nation flag string IDs, the troop threshold, and the tooltip and duel windows.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections.Generic;
using System;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Fills a two-row table with the formation IDs of two formation positions whose unique
        /// keys are stored in player data. Row 0 is the left one and row 1 the right one. Both rows
        /// are always added, holding 0 when the player info, the nation or either position is
        /// missing, so the table always ends up with exactly two entries.
        /// </summary>
        private void Update_5554_TXT_CurFormation(BitTextureTable table)
        {
            // Resets the table's data before any rows are added, and ReMakeTable at the end
            // applies the new rows. Every table filler in this class follows this same reset, add,
            // remake order.
            table.InitDataWithoutDelete();

            // These defaults of 0 are what both rows show when any lookup below fails.
            long LEFT_FormationID = 0;
            long RIGHT_FormationID = 0;

            PlayerInfoManager infoMgr = CSPlayer.Instance.GetPlayerInfo();
            if (infoMgr != null)
            {
                // Both values are unique keys of formation positions, not formation IDs; they only
                // become formation IDs after the nation resolves them below.
                long constAppointmentState_1Value = infoMgr.GetPlayerData(0L, 21037L);
                long constAppointmentState_2Value = infoMgr.GetPlayerData(0L, 21076L);

                Nation myNation = infoMgr.GetMyNation();
                if (myNation != null)
                {
                    FormationPos constAppointmentState_1 = myNation.GetFormationPosByUNIQ(constAppointmentState_1Value);
                    FormationPos constAppointmentState_2 = myNation.GetFormationPosByUNIQ(constAppointmentState_2Value);

                    // Both positions must resolve. If only one does, both IDs stay 0 rather than
                    // showing just one side.
                    if ((constAppointmentState_1 != null) && (constAppointmentState_2 != null))
                    {
                        LEFT_FormationID = constAppointmentState_1.GetVarValue(22403L);
                        RIGHT_FormationID = constAppointmentState_2.GetVarValue(22403L);
                    }
                }
            }

            // Real rows are added with SDT_Normal and true, while the filler rows elsewhere in
            // this class use SDT_Impossible and false.
            table.AddData(0, null, LEFT_FormationID, SortingDataType.SDT_Normal, true);
            table.AddData(1, null, RIGHT_FormationID, SortingDataType.SDT_Normal, true);

            table.ReMakeTable();
        }

        //편성명령이 가지고 있는 능력치 아이콘들 리스트 출력
        private void Update_5554_TXT_CmdBufList(BitTextureTable table, long formationID, long cmdID)
        {
            // Lists the set-buff IDs of the commander's origin card and pads the table to at least
            // three rows. For example, with two buffs, rows 0 and 1 carry the buff IDs and row 2
            // is an SDT_Impossible row with key 0; with four buffs no padding is added. If the
            // commander is not found, the table stays empty after the reset.
            table.InitDataWithoutDelete();

            Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
            
            if (cmd != null)
            {
                // The formation ID is stored as the table's IntKeyVarName, and only when the
                // commander exists.
                table.IntKeyVarName = formationID;

                // Buffs are looked up by the origin commander ID, not by the owned commander ID
                // that was passed in.
                long cmdSetNumber = cmd.GetOriginCMDID();
                
                // The list can be null. In that case max stays 0, the copy loop is skipped and
                // three placeholder rows are added.
                List<long> bufInfoList = CSCMDSetBufInfo.Instance.GetCMDSetBufList(cmdSetNumber);

                int max = 0;
                if(bufInfoList != null)
                {
                    max = bufInfoList.Count;
                }
                                
                
                // i is declared outside the loops so that the padding loop continues from the
                // first row index the buff loop did not use.
                int i = 0;
                if(bufInfoList != null)
                {
                    for (; i < max; i++)
                    {
                        // Each row keeps the buff ID as its key and cmdID as a second value.
                        table.AddData(i, null, bufInfoList[i], cmdID, 0, 0, SortingDataType.SDT_Normal, true);
                    }
                }
                                

                if( max < 3 )
                {
                    // Adds placeholder rows at indexes max through 2, so the table shows at least
                    // three slots.
                    for(; i < 3; ++i )
                    {
                        table.AddData(i, null, 0, cmdID, 0, 0, SortingDataType.SDT_Impossible, false);
                    }
                }
            }
            table.ReMakeTable();
        }

        //5516_WIN_CommanderDetail UI에서 편성능력치 그림으로 표현하기 위하여 작성 편성_능력치_리스트뽑기
        private void Update_5516_TXT_CmdBufList(BitTextureTable table, long cmdID)
        {            
            // Works like the 5554 buff list, but takes the ID straight from the caller, sets the
            // integer key to 0 and adds no padding, so a card with no buffs yields an empty table.
            table.InitDataWithoutDelete();

            table.IntKeyVarName = 0;

            // cmdID is used directly as the set number here, whereas the 5554 version first
            // converts it through GetOriginCMDID.
            long cmdSetNumber = cmdID;
            List<long> bufInfoList = CSCMDSetBufInfo.Instance.GetCMDSetBufList(cmdSetNumber);

            int max = 0;
            if(bufInfoList != null)
            {
                max = bufInfoList.Count;
            }
            
            
            int i = 0;
            if(bufInfoList != null)
            {
                for (; i < max; i++)
                {
                    table.AddData(i, null, bufInfoList[i], cmdID, 0, 0, SortingDataType.SDT_Normal, true);
                }
            }
                        

            table.ReMakeTable();
        }

        //5517UI에서 명령 배합을 덧칠하기 위하여 PIC 와 BTN 업데이트
        private void Update_5554_MIX_PICAndBTN()
        {
            // If the troop window is not open, nothing is redrawn. When it is open, Update5554_PIC
            // runs before Update5554_BTN_Mix.
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);

            if (window != null)
            {
                Update5554_PIC(window);
                Update5554_BTN_Mix(window);
            }            
        }

        //명령카드 추가 메시지 보내기
        public void MIX_5554_PIC_Card_CMD_1_Add(long CMDID)
        {            
            // AddCMDCardOnMix also receives the card currently in the right slot. Only when it
            // returns true is the left slot set and the card's box text refreshed.
            if (GuiUtil.AddCMDCardOnMix(CMDID, GuiUtil.MixRightCMDID, CmdMixPosition.MixPosition_Left))
            {
                GuiUtil.MixLeftCMDID = CMDID;

                UpdateCmdBoxInGeneralTXT(CMDID);
            }

            // The mix view is redrawn even when the card was rejected.
            Update_5554_MIX_PICAndBTN();            
        }

        //명령카드 제거 메시지 보내기
        public void MIX_5554_PIC_Card_CMD_1_Minus()
        {
            // Removal is ignored while IsMixCMDState or IsAutoMixing is set, and in that case the
            // view is not redrawn either.
            if( GuiUtil.IsMixCMDState || GuiUtil.IsAutoMixing )
            {
                return;
            }

            if (GuiUtil.MixLeftCMDID > 0)
            {
                // The ID is saved before the slot is cleared, so the box text is refreshed for the
                // card that was removed while the slot already reads 0.
                long savedCmdID = GuiUtil.MixLeftCMDID;
                GuiUtil.MixLeftCMDID = 0;

                UpdateCmdBoxInGeneralTXT(savedCmdID);
            }

            Update_5554_MIX_PICAndBTN();
        }

        /// <summary>
        /// Mirror of the left add: the left slot's card is passed as the partner and the result
        /// goes into MixRightCMDID.
        /// </summary>
        public void MIX_5554_PIC_Card_CMD_2_Add(long CMDID)
        {            
            if (GuiUtil.AddCMDCardOnMix(CMDID, GuiUtil.MixLeftCMDID, CmdMixPosition.MixPosition_Right))
            {
                GuiUtil.MixRightCMDID = CMDID;

                UpdateCmdBoxInGeneralTXT(CMDID);
            }
            
            Update_5554_MIX_PICAndBTN();            
        }

        /// <summary>
        /// Mirror of the left removal, with the same guard on mixing states.
        /// </summary>
        public void MIX_5554_PIC_Card_CMD_2_Minus()
        {
            if (GuiUtil.IsMixCMDState || GuiUtil.IsAutoMixing)
            {
                return;
            }

            if (GuiUtil.MixRightCMDID > 0)
            {
                long savedCmdID = GuiUtil.MixRightCMDID;
                GuiUtil.MixRightCMDID = 0;

                UpdateCmdBoxInGeneralTXT(savedCmdID);
            }

            Update_5554_MIX_PICAndBTN();
        }

        /// <summary>
        /// Puts the card held in CSPlayer.SourceKeyValue into the first empty slot, checking left
        /// before right. For example, with left 0 and right 0 the card goes left; with left 5 and
        /// right 0 it goes right. When both slots are full, nothing happens, not even a redraw.
        /// </summary>
        private void OnMultiMIX_5554_PIC_Card_CMD_Add()
        {
            long CMDID = CSPlayer.Instance.SourceKeyValue;

            if (GuiUtil.MixLeftCMDID == 0)
            {       
                if (GuiUtil.AddCMDCardOnMix(CMDID, GuiUtil.MixRightCMDID, CmdMixPosition.MixPosition_Left))
                {
                    GuiUtil.MixLeftCMDID = CMDID;

                    UpdateCmdBoxInGeneralTXT(CMDID);
                }

                Update_5554_MIX_PICAndBTN();
            }
            else if (GuiUtil.MixRightCMDID == 0)
            {        
                if (GuiUtil.AddCMDCardOnMix(CMDID, GuiUtil.MixLeftCMDID, CmdMixPosition.MixPosition_Right))
                {
                    GuiUtil.MixRightCMDID = CMDID;

                    UpdateCmdBoxInGeneralTXT(CMDID);
                }

                Update_5554_MIX_PICAndBTN();
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Right-click shortcut for adding a card. It is ignored during auto mixing, and also
        /// unless the window's current toggle is named 5554_TAB_Mix.
        /// </summary>
        public void OnRightClickMIX_5554_PIC_Card_CMD_Add(BitWindow window)
        {
            if(GuiUtil.IsAutoMixing)
            {
                return;
            }

            BitToggle toree = CmdDetailViewController2.Instance.GetCurToggle(window);
            if (toree.name != "5554_TAB_Mix")
            {
                return;
            }

            OnMultiMIX_5554_PIC_Card_CMD_Add();
        }

        /// <summary>
        /// Returns the build-up button text: "+N" when the commander has N remaining skill-up
        /// points, so 3 points gives "+3". A commander with 0 points, a missing commander or a
        /// closed troop window all give "-".
        /// </summary>
        public string Update_5554_BTN_BuildUp(long commanderID)
        {
            Commander cmd = CSPlayer.Instance.GetCommander(commanderID);

            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);

            if (cmd != null && window != null)
            {
                long remainSkilupPoint = 0;
                cmd.GetData(CommanderData.constIatnEmployedCommanderSkillUpRemain, out remainSkilupPoint);

                if (remainSkilupPoint > 0)
                {
                    return "+" + remainSkilupPoint.ToString();
                }
            }

            return "-";
        }
        /// <summary>
        /// Loads the 5558 gain popup prefab, instantiates it, starts its ActionGainGoods move with
        /// no completion callback and registers it under the path plus the commander ID, so each
        /// commander's popup gets its own name.
        /// </summary>
        public void OpenGainCmd(long CMDID)
        {
            string GUI_Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5558_WIN_GainCmd");

            GameObject loadprefab = (GameObject)ResourceMgr.Instance.Load("Prefabs/" + GUI_Name, typeof(GameObject));
            if (loadprefab == null)
            {
                // A missing prefab is logged only when CSUtils.IsDebug is true; either way the
                // method returns without opening anything.
                if (CSUtils.IsDebug())
                {
                    Debug.Log("CriticalError loadprefab is null " + GUI_Name);
                }

                return;
            }

            GameObject obj = UnityEngine.Object.Instantiate(loadprefab) as GameObject;
            if (obj == null)
            {
                return;
            }

            // The move is started before AddGUIObject registers the window.
            ActionGainGoods actionController = (ActionGainGoods)obj.GetComponent(typeof(ActionGainGoods));
            actionController.Move(CMDID, null);

            AddGUIObject(GUI_Name + CMDID.ToString(), obj, 22102L, CMDID);
        }

        //갱신 이벤트시 획득하는 명령카드 관련 UI
        public bool IsEventCMDEffect
        {
            get
            {
                return _isEventCMDEffect;
            }
            // The side effects run only when the value actually changes: the HUD, the toggled UI
            // and the 5202 gear window are disabled. Setting the flag to false through this setter
            // does not re-enable them; that happens only when EventLastCMDEID is set to 0.
            set
            {
                if (_isEventCMDEffect != value)
                {
                    _isEventCMDEffect = value;

                    DisableAllHUDUI();
                    DisableToogleedUI();
                    SetEndable_5202_WIN_Gear(false);
                }
            }
        }
        public long EventLastCMDEID
        {
            get
            {
                return _eventLastCMDEID;
            }
            set
            {
                // Zero ends the event display. The flag field is cleared directly, bypassing the
                // IsEventCMDEffect setter and its disabling calls, and then the HUD, the toggled
                // UI, the gear window, the war UI and the 5517 group are restored.
                if (value == 0)
                {
                    _isEventCMDEffect = false;

                    InitHUDMenu();//뒤로 갈수도 있어서 디스에이블 하기 보다는 다시 엥블 해야 한다.
                    EnableToogleedUI();
                    SetEndable_5202_WIN_Gear(true);
                    
                    UpdateCWarUI();
                    Update_5517_GRP_Laundry(0);
                }

                // The value is stored after the restore, so assigning 0 runs the restore again
                // even when the value was already 0.
                _eventLastCMDEID = value;
            }
        }
        /// <summary>
        /// Passed as the move callback of the last event card. It clears EventLastCMDEID only when
        /// the given ID still matches it, so if a different card has become the last one, nothing
        /// is reset.
        /// </summary>
        public void Reset_EventLastCmdEID(long cmdID)
        {
            if (cmdID == EventLastCMDEID)
            {
                EventLastCMDEID = 0;
            }
        }
        /// <summary>
        /// Maps a card's order to screen coordinates. Orders 0–4 form the first row, 5–9 the second
        /// row, and 10 or more share one fixed spot. On mobile the step is 192 from -16: order 3
        /// gives x = 192*3-16 = 560 with y = -16, and order 7 gives x = 192*2-16 = 368 with y =
        /// 344. Elsewhere the step is 136 from 88, so order 3 gives x = 496 with y = 140.
        /// </summary>
        public void GetEventCmdIndex(long order, out float xPos, out float yPos)
        {
            if (GlobalConfig.Instance.IsMobile())
            {
                // Defaults are assigned first because both out parameters must be set on every
                // path; first-row cards keep this y.
                xPos = -16f;
                yPos = -16f;

                if (order < 5)
                {
                    xPos = 192 * order - 16;
                }
                else if (order < 10)
                {
                    xPos = 192 * (order - 5) - 16;
                    yPos = 344f;
                }
                else
                {
                    xPos = 944f;
                    yPos = 164f;
                }
            }
            else
            {
                xPos = 88f;
                yPos = 140f;

                if (order < 5)
                {
                    xPos = 136 * order + 88;
                }
                else if (order < 10)
                {
                    xPos = 136 * (order - 5) + 88;
                    yPos = 360f;
                }
                else
                {
                    xPos = 784f;
                    yPos = 252f;
                }
            }
        }
        /// <summary>
        /// Opens one event gain-card popup for CMDID at the slot for Order, with the detail group
        /// hidden and the card-back box shown. When the card-back box exists, MovingGainEventCmd is
        /// scheduled with the ID 2.2 seconds later.
        /// </summary>
        public void OpenGainEventCmd(long CMDID, long Order)
        {
            string GUI_Name = UIPathInfo.Instance.GetGUIPath("GUI/Utils/5575_WIN_GainEventCmd");

            GameObject loadprefab = (GameObject)ResourceMgr.Instance.Load("Prefabs/" + GUI_Name, typeof(GameObject));
            if (loadprefab == null)
            {                               
                if (CSUtils.IsDebug())
                {
                    Debug.Log("CriticalError loadprefab is null " + GUI_Name);
                }

                return;
            }

            GameObject obj = UnityEngine.Object.Instantiate(loadprefab) as GameObject;
            if (obj == null)
            {                
                return;
            }

            // Placement and controls are set up only if AddGUIObject returns a window.
            BitWindow window = AddGUIObject(GUI_Name + CMDID.ToString(), obj, 22102L, CMDID);
            if (window != null)
            {
                float xPos = 0f;
                float yPos = 0f;

                // An order-0 card that is the event's last card goes to slot 2, the middle of the
                // first row. For example, off mobile that gives x = 136*2+88 = 360.
                if (Order == 0 && CMDID == EventLastCMDEID)
                    GetEventCmdIndex(2, out xPos, out yPos);
                else
                    GetEventCmdIndex(Order, out xPos, out yPos);

                window.Set_Location(xPos, yPos);

                window.SetHidableControl<BitGroup>("5575_GRP_DetailProfile", false);
                BitBox backBox = window.GetControlByType<BitBox>("5575_BOX_CardBack");
                if (backBox != null)
                {
                    backBox.Visible = true;
                    
                    // The scheduled call receives the ID under the hash key CMDID2.
                    SGTimer.ReserveFunctions(2.2f, "MovingGainEventCmd", CSPlayer.Hash(new object[] { "CMDID2", CMDID }));
                }

                BitBox effectBox_01 = window.GetControlByType<BitBox>("5575_BOX_EffectAni_01");
                BitBox effectBox_02 = window.GetControlByType<BitBox>("5575_BOX_EffectAni_02");

                Commander cmd = CSPlayer.Instance.GetCommander(CMDID);
                if (cmd != null)
                {
                    // The grade comes from the Commander2 table by origin ID. Only grades above 6
                    // start FadeColor(1) on the two effect boxes, so grade 7 fades and grade 6
                    // does not; both boxes must exist for either to fade.
                    long CSV_GRADE = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", cmd.GetOriginCMDID());

                    if (CSV_GRADE > 6)
                    {
                        int fadeTime = 1;

                        if (effectBox_01 != null && effectBox_02 != null)
                        {
                            SGBitBoxFadeColor c = effectBox_01.GetComponent<SGBitBoxFadeColor>();

                            c.FadeColor(fadeTime);

                            SGBitBoxFadeColor d = effectBox_02.GetComponent<SGBitBoxFadeColor>();

                            d.FadeColor(fadeTime);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Flips an opened event card face up and sends it off: the card back is hidden, the detail
        /// group is shown, a chat package request is made and the root object's ActionGainGoods
        /// moves the card. The window is looked up by the 5575 path with the commander ID appended.
        /// </summary>
        public void MoveEventCmdCard(long CMDID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/Utils/5575_WIN_GainEventCmd" + CMDID.ToString());
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                BitBox backBox = window.GetControlByType<BitBox>("5575_BOX_CardBack");
                if (backBox != null)
                {
                    backBox.Visible = false;
                }

                window.SetHidableControl<BitGroup>("5575_GRP_DetailProfile", true);

                // The chat request and the move both depend on the root object carrying an
                // ActionGainGoods component.
                GameObject obj = GetRootGameObject(window);

                ActionGainGoods actionController = (ActionGainGoods)obj.GetComponent(typeof(ActionGainGoods));
                if (actionController != null)
                {
                    CSChatManager.Instance.RequestChat_CommanderPackage(CMDID, 3900541, 3900542);
                    
                    // Only the event's last card gets Reset_EventLastCmdEID as its move callback;
                    // every other card moves with no callback.
                    if (EventLastCMDEID == CMDID)
                    {
                        actionController.Move(CMDID, Reset_EventLastCmdEID);
                    }
                    else
                    {
                        actionController.Move(CMDID, null);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the gain popup, then requests the chat package. The first string ID here differs
        /// from the one MoveEventCmdCard sends.
        /// </summary>
        public void GainCmdfromAppointment(long cmdID)
        {
            OpenGainCmd(cmdID);

            CSChatManager.Instance.RequestChat_CommanderPackage(cmdID, 3900607, 3900542);
        }

        /// <summary>
        /// Shows a timed text-board message made of "[name] " followed by string 3900392, coloured
        /// by the item colour that ConvertToItemColor derives from the card's grade in the
        /// Commander table.
        /// </summary>
        public void PrintTextBoxCmd(long CMDID)
        {
            CSTextBoard board = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.NormalDesc);

            string cmdName = CSVDataParser.Instance.GetKoreanName("Commander", "CMD_STRING", CMDID);
            long cmdGrade = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", CMDID);
            if (CSUtils.IsDebug())
            {
                Debug.Log("OpenGainCmd " + CMDID + " cmdName: " + cmdName);
            }

            string msg = "[" + cmdName + "] " + StringManager.Instance.GetString_KR(3900392);

            // The CSV lookups and the debug log run even when no board exists; only the display is
            // skipped.
            if (board != null)
            {
                long itemColor = CSItemBasicInfo.Instance.ConvertToItemColor(cmdGrade);
                board.MakeTextBoard(msg, 4.8f, CSColors.TextBoarSystemColor, null, 6.5f, itemColor);
            }
        }
        /// <summary>
        /// Collects set IDs for up to six commanders named in columns CSI_CMD1 to CSI_CMD6 of one
        /// CommanderSetInfo row. Columns holding 0 or less are skipped, so the list holds 0 to 6
        /// entries in column order. Each commander is mapped to its CMD_FORM_ID in Commander2.
        /// </summary>
        public List<long> GetCmdSetBufinfoCmdList(long bufID)
        {
            List<long> cmdSetIDList = new List<long>();

            int i = 0;
            // collumnNum runs from 1 to 6 alongside i because the column names are numbered from
            // 1.
            long collumnNum = 1;
            for (; i < 6; i++)
            {
                long cmdID = CSVDataParser.Instance.GetCSVIntData("CommanderSetInfo", "CSI_CMD" + collumnNum.ToString(), bufID);
                if (cmdID > 0)
                {
                    long cmdSetID = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_FORM_ID", cmdID);
                    cmdSetIDList.Add(cmdSetID);
                }
                collumnNum++;

            }

            return cmdSetIDList;
        }

        /// <summary>
        /// Toggles the 5559 window. If it is not open, the gear and formation windows are removed,
        /// the right HUD is enabled and the window is added; if it is open, it is deleted.
        /// </summary>
        public void Open_5559_WIN_DispositionBuff()
        {
            string GUI_Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5559_WIN_DispositionBuff");

            BitWindow window = FindGUIWindow(GUI_Name);
            if (window == null)
            {
                Delete_5202_WIN_Gear();
                Delete_5573_WIN_Formation();

                IsEnableRightHUD = true;

                AddGUIObject(GUI_Name, 0, 0);
            }
            else
            {
                DeleteGUIObject(window, 0);
            }
        }

        public void Delete_5559_WIN_DispositionBuff()
        {
            string GUI_Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5559_WIN_DispositionBuff");

            DeleteGUIObject(GUI_Name, 0);
        }

        /// <summary>
        /// Fills the disposition buff table for the selected formation. A buff ID of 0 or less gets
        /// no row but still uses up its index. The table is padded with placeholders up to index 5,
        /// so with four buffs, indexes 4 and 5 become placeholders.
        /// </summary>
        public void Update_5559_TXT_BufProperty(BitTextureTable ttable)
        {
            long selectedFormationID = GetSelectedFormationID();

            List<long> bufInfoList = CSCMDSetBufInfo.Instance.GetCMDSetBufListOnFormation(selectedFormationID);
            ttable.InitDataWithoutDelete();
            int i = 0;
            int max = 6;//maxBufInfoField
            int bufInfoCount = bufInfoList.Count;
            for (; i < bufInfoCount; i++)
            {
                long abilityID = 0;
                abilityID = bufInfoList[i];

                //출력을 할 때는 능력치가 있는 경우만 넣어준다.
                if (abilityID > 0)
                {
                    ttable.AddData(i, null, abilityID, SortingDataType.SDT_Normal, true);
                }
            }

            // Past six entries, one placeholder is appended when the count is odd, so seven
            // positive buffs end with a placeholder at index 7, giving eight rows.
            if( i < max )
            {
                for(; i < max; ++i )
                {
                    ttable.AddData(i, null, 0, SortingDataType.SDT_Impossible, false);
                }
            }
            else if(bufInfoCount % 2 == 1)
            {
                ttable.AddData(i, null, 0, SortingDataType.SDT_Impossible, false);
            }

            ttable.ReMakeTable();
        }

        public void Update_5559_WIN_DispositionBuff()
        {            
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5559_WIN_DispositionBuff");
            UpdateContents(path, 0, 0);
        }

        /// <summary>
        /// Returns the label text for a set-info row's ability at label index number_lbl. The
        /// control is coloured green when the out flag is true and dark pink otherwise. A null
        /// control or an ID of 0 or less returns an empty string and leaves the colour unchanged.
        /// </summary>
        private string GetString_CommanderSetInfo(BitControl c, long setInfoID, int number_lbl)
        {
            if (c != null && setInfoID > 0)
            {
                bool bOutOfEffect;

                // The set-info row refers to its ability through the CSI_CAE column.
                long abilityID = CSVDataParser.Instance.GetCSVIntData("CommanderSetInfo", "CSI_CAE", setInfoID);

                string labelStr = CSBuffBasicManager.Instance.GetString_NameOfAEPowerList(abilityID, number_lbl, out bOutOfEffect);

                if (bOutOfEffect)
                {
                    c.Style.normal.textColor = CSColors.GreenColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.DarkPinkColor;
                }

                return labelStr;
            }

            return string.Empty;
        }

        #region 성장(5201,5546)
        /// <summary>
        /// Opens the build-up window with 22102L and the commander ID as its key pair.
        /// </summary>
        public void Open_5201_WIN_BildUp(long fin_cmd_id)
        {
            string GUI_Name = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5201_WIN_BildUp");
            AddGUIObject(GUI_Name, 22102L, fin_cmd_id);
        }
        private void Close_5201_WIN_BildUp(BitControl control)
        {
            DeHighLightControl(control, 145L);

            string GUI_Name = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5201_WIN_BildUp");
            DeleteGUIObject(GUI_Name, 0);

            InitHUDMenu();
            SetWindowEnable(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"),true);
            UpdateCommanderList();
        }

        /// <summary>
        /// Finds the open build-up window and refreshes both its growth table and its skill point
        /// label; it does nothing when the window is closed.
        /// </summary>
        public void Update_5201_TXT_BildUp(long CmdID)
        {
            string GUI_Name = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5201_WIN_BildUp");

            BitWindow ParentWindow = FindGUIWindow(GUI_Name);
            if (ParentWindow != null)
            {
                BitTextureTable ttable = ParentWindow.GetControlByType<BitTextureTable>("5201_TXT_BildUp");
                Update_5201_TXT_BildUp(ttable, CmdID);

                BitLabel skillPointLabel = ParentWindow.GetControlByType<BitLabel>("5201_LBL_SkillPointConts");
                UpdateContentsControl(skillPointLabel, null, 0, 0);
            }
        }

        /// <summary>
        /// Adds one row per growth ID from GetGrowthSatisfiedList, in list order. Unlike the other
        /// fillers, it adds no placeholder rows.
        /// </summary>
        private void Update_5201_TXT_BildUp(BitTextureTable table, long CmdID)
        {
            List<long> grwID = CSPlayer.Instance.GetPlayerInfo().GetGrowthSatisfiedList(CmdID);
            table.InitDataWithoutDelete();

            for (int i = 0; i < grwID.Count; i++)
            {
                table.AddData(i, null, grwID[i], SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
        }

        /// <summary>
        /// Shows the skill-detail tooltip, but only for growth IDs 100–109.
        /// </summary>
        private void Update_5201_Tooltip(BitTextureTable ttable, SortingData data)
        {
            BitWindow Parentwindow = GetWindow(ttable);
            if (Parentwindow == null)
            {
                return;
            }
            // The commander ID is read from the parent window's VarkeyValue and the growth ID from
            // the clicked row's KeyValue.
            long cmdID = Parentwindow.VarkeyValue;
            long grwID = data.KeyValue;

            if (grwID >= 100 && grwID < 110)
            {
                string childGUIName = "ToolTips/5343_TLT_Growth_SkillDetail";
                // The tooltip is placed at the parent's right edge and top. For example, a parent
                // at x 200 with width 400 puts the tooltip at x 600.
                float xPos = Parentwindow.Position.x + Parentwindow.Position.width;
                float topOffsetY = Parentwindow.Position.y;

                BitWindow childwindow = AddTooltip(ttable, childGUIName, ttable.VarKeyName, ttable.VarkeyValue, (long)xPos, (long)topOffsetY,true);
                if (childwindow != null)
                {
                    BitLabel lbl1 = childwindow.GetControlByType<BitLabel>("5343_LBL_Desc_1");
                    if (lbl1 != null)
                    {
                        lbl1.Text = GetSkillExplByGrowthID(cmdID, grwID, 0/*첫번째 라벨 정보*/);
                    }

                    BitLabel lbl2 = childwindow.GetControlByType<BitLabel>("5343_LBL_Desc_2");
                    if (lbl2 != null)
                    {
                        lbl2.Text = GetSkillExplByGrowthID(cmdID, grwID, 1/*두번째 라벨 정보*/);
                    }
                }
            }
        }



        /// <summary>
        /// Returns how many levels can be raised at once for a growth entry, capped by the
        /// remaining skill-up points. IDs 1–99 are also capped by
        /// GlobalVar.CONST_SKILLUP_ONCE_MAXLEVEL. No points, or an ID of 0 or less, gives 0.
        /// </summary>
        private long GetUpgradeCmdSkillOnceMaxLevel(long cmdID, long growthID)
        {
            long maxCount = 0;
            Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
            if (cmd != null)
            {
                long remainSkilupPoint = 0;
                cmd.GetData(CommanderData.constIatnEmployedCommanderSkillUpRemain, out remainSkilupPoint);

                if (remainSkilupPoint > 0)
                {
                    if (growthID > 0)//0보다 큰 값이 들어와야함.
                    {
                        if (growthID < 100)//공격력,지력,방어력,마방력
                        {
                            maxCount = Math.Min(remainSkilupPoint, GlobalVar.CONST_SKILLUP_ONCE_MAXLEVEL);
                        }
                        else//패시브 0,액티브 1~5
                        {
                            long nowSkillSlot = 0;
                            long nowSkillID = 0;

                            // ID 100 reads the passive slot and PSK_MAX_LV; IDs 101–105 read one
                            // of the five active slot fields and ASK_MAX_LV. In both cases
                            // nowSkillID holds the looked-up max value.
                            if (growthID >= 100 && growthID <= 105)
                            {
                                switch (growthID - 100)
                                {
                                    case 0: cmd.GetData(CommanderData.constIatnEmployedCommanderPassiveSkillSlot, out nowSkillSlot);
                                            nowSkillID = CSVDataParser.Instance.GetCSVIntData("Skill_Passive", "PSK_MAX_LV", nowSkillSlot); 
                                            break;
                                    case 1: cmd.GetData(22124L, out nowSkillSlot);
                                            nowSkillID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_LV", nowSkillSlot); 
                                            break;
                                    case 2: cmd.GetData(22125L, out nowSkillSlot);
                                            nowSkillID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_LV", nowSkillSlot); 
                                            break;
                                    case 3: cmd.GetData(22121L, out nowSkillSlot);
                                            nowSkillID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_LV", nowSkillSlot); 
                                            break;
                                    case 4: cmd.GetData(22122L, out nowSkillSlot);
                                            nowSkillID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_LV", nowSkillSlot); 
                                            break;
                                    case 5: cmd.GetData(22123L, out nowSkillSlot);
                                            nowSkillID = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_LV", nowSkillSlot); 
                                            break;
                                }
                            }

                            // The last decimal digit of the slot value is compared with that max.
                            // For example, slot 1234 gives 4; with a max of 10 and 3 points, the
                            // result is min(6, 3) = 3. For IDs above 105 both values stay 0, so
                            // the result is 0.
                            long columnValue = nowSkillSlot % 10;
                            if (columnValue < nowSkillID)
                            {
                                maxCount = Math.Min((nowSkillID - columnValue), remainSkilupPoint);
                            }
                        }
                    }
                }
            }
            return maxCount;
        }
        #endregion


        #region 전력공급
        /// <summary>
        /// Returns true when current troops are at least 10% of the max call-up count, using
        /// integer division. For example, a max of 95 gives 950/100 = 9, so 9 troops already pass.
        /// </summary>
        public bool CheckMinTroops()
        {
            long callUpCount = CSPlayer.Instance.GetMaxCallUpCount();
            long limitTroops = (callUpCount * 10) / 100;
            long currentTroops = GetPlayerData(0L, 21024L);

            if (currentTroops < limitTroops)
            {
                return false;
            }

            return true;
        }
        #endregion

        public void Open5346_TLT_TMail_UserInfo(long OtherAID)
        {
            long AID = CSPlayer.Instance.GetAID();

            // Nothing is opened for the player's own AID.
            if (AID == OtherAID)
            {
                return;
            }

            string GUI_Name = UIPathInfo.Instance.GetGUIPath("GUI/ToolTips/5346_TLT_TMail_UserInfo");
            BitWindow window = AddGUIObject(GUI_Name, 0, OtherAID);
            if (window != null)
            {
                long myLevel = CSUsersInfo.Instance.GetPlayerLevel(CSPlayer.Instance.GetAID());
                long otherLevel = CSUsersInfo.Instance.GetPlayerLevel(OtherAID);

                // Both the player's level and the other player's level must be at least 11 for the
                // buttons to stay visible.
                if (myLevel < 11 || otherLevel < 11)
                {
                    //공격, 결투신청 불가능
                    window.SetHidableControl<BitButton>("5346_BTN_Attack", false);
                    window.SetHidableControl<BitButton>("5346_BTN_Send", false);
                    window.SetHidableControl<BitButton>("5346_BTN_Whisper", false);
                }

                // This check runs after the level check, so under IsMobage the send and whisper
                // buttons stay hidden whatever the levels are, and the ban button is hidden too.
                if (GlobalConfig.Instance.IsMobage)
                {
                    window.SetHidableControl<BitButton>("5346_BTN_Send", false);
                    window.SetHidableControl<BitButton>("5346_BTN_Whisper", false);
                    window.SetHidableControl<BitButton>("5346_BTN_BanUser", false);
                }
            }
        }

        #region LUA_NEW_SINGLE_CW 1:1 결투 UI 
        /// <summary>
        /// Opens the duel window for otherAID only when the player has no special state; otherwise
        /// a refusal is sent back instead. On mobile the window is placed at the
        /// MainScreenController lengths for 0 and 60.
        /// </summary>
        public void Open5324_WIN_Duel(long otherAID)
        {
            if (CSUtils.IsDebug()) Debug.Log("CSPlayer.Instance.GetCurSpecialState() = " + CSPlayer.Instance.GetCurSpecialState());

            //1:1 중이 아니면
            if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.SPECIALSTATE_NONE)
            {
                DeleteQuestDialogPvpUI();
                string path = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5324_WIN_Duel");
                BitWindow window = AddGUIObject(path, 0, otherAID);
                if (GlobalConfig.Instance.IsMobile())
                {
                    window.ForceSetXPosition(MainScreenController.GetXLength(0.0f));
                    window.ForceSetYPosition(MainScreenController.GetYLength(60.0f));
                }
            }
            // 1:1 중이면 서버로 거절 보냄
            else
            {
                RequestDuleRefusal(otherAID);
            }

            return;
        }

        private void RequestDuleRefusal(long otherAID)
        {
            // Both sends carry the player's own AID, and the variable send goes out before the
            // command send.
            long AID = CSPlayer.Instance.GetAID();

            // 서버로 거절 보냄
            CSGameConnector.Instance.SendVarOne(17, otherAID, VarOwnerType.DataVarValueList, AID);

            // if two or more waiting pvp request exist, send refuse to latest request + shows tooltip on icon
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.Lua_New_Single_CW_RefuseOtherPlayer, VarOwnerType.CommandOwnerType, AID);
        }
        #endregion

        /// <summary>
        /// Maps a commander's nation, through its country flag ID, to a description string ID. An
        /// ID of 0 or less and a flag with no match both give 3900461.
        /// </summary>
        public int GetCmdFlagDescStrNum(long CmdID)
        {
            int str = 3900461;

            if (CmdID > 0)
            {
                long nationID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_NATION", CmdID);

                long countryFlagID = GetCountryIDtoCountryFlagID(nationID);
                if (countryFlagID == GlobalVar.CONST_COUNTRY_YUI)
                {
                    str = 3900458;
                }
                else if (countryFlagID == GlobalVar.CONST_COUNTRY_CHOC)
                {
                    str = 3900459;
                }
                else if (countryFlagID == GlobalVar.CONST_COUNTRY_O)
                {
                    str = 3900460;
                }
                else
                {
                    str = 3900461;
                }
            }
            return str;
        }
        /// <summary>
        /// Resolves an owned commander ID to its origin ID and returns that grade's aura path. A
        /// negative ID or an unknown commander falls back to the W aura; ID 0 is not rejected here
        /// and is passed on to GetCommander.
        /// </summary>
        public string GetCmdGradeAuraPath(long CmdID) //그림주소Return
        {
            string CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Aura_W";

            if (CmdID < 0)
            {
                return CmdAuraPath;
            }
            Commander cmdData = CSPlayer.Instance.GetCommander(CmdID);
            if (cmdData == null)
            {
                return CmdAuraPath;
            }
            return GetOriginCmdGradeAuraPath(cmdData.GetOriginCMDID());
        }
        public string GetOriginCmdGradeAuraPath(long OriginCmdID)
        {
            string CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Aura_W";

            if (OriginCmdID < 0)
            {
                return CmdAuraPath;
            }

            // Grade buckets: up to 2 keeps W, 3–4 gives G, 5–6 B, 7–8 O, 9 R and 10 the _10 image,
            // so grade 7 gives O. Grades above 10 also keep W because no branch matches them.
            long CSV_GRADE = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", OriginCmdID);
            if (CSV_GRADE <= 2)
            {
                
            }
            else if (CSV_GRADE <= 4)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Aura_G";
            }
            else if (CSV_GRADE <= 6)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Aura_B";
            }
            else if (CSV_GRADE <= 8)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Aura_O";
            }
            else if (CSV_GRADE <= 9)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Aura_R";
            }
            else if (CSV_GRADE <= 10)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Aura_10";
            }

            return CmdAuraPath;
        }

        /// <summary>
        /// Same resolution and fallback as the aura path, but it returns the background image.
        /// </summary>
        public string GetCmdGradeBgPath(long CmdID) //그림주소Return
        {
            string CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Bg_W";

            if (CmdID < 0)
            {
                return CmdAuraPath;
            }
            Commander cmdData = CSPlayer.Instance.GetCommander(CmdID);
            if (cmdData == null)
            {
                return CmdAuraPath;
            }
            return GetOriginCmdGradeBgPath(cmdData.GetOriginCMDID());
        }

        public string GetOriginCmdGradeBgPath(long OriginCmdID) //그림주소Return
        {
            string CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Bg_W";

            if (OriginCmdID < 0)
            {
                return CmdAuraPath;
            }

            // Uses the same grade buckets as the aura path, with the Bg images; grades above 10
            // keep W.
            long CSV_GRADE = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", OriginCmdID);
            if (CSV_GRADE <= 2)
            {
                
            }
            else if (CSV_GRADE <= 4)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Bg_G";
            }
            else if (CSV_GRADE <= 6)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Bg_B";
            }
            else if (CSV_GRADE <= 8)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Bg_O";
            }
            else if (CSV_GRADE <= 9)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Bg_R";
            }
            else if (CSV_GRADE <= 10)
            {
                CmdAuraPath = "Img/CompulsoryImg/UI/CmdCard_Bg_10";
            }

            return CmdAuraPath;
        }

        /// <summary>
        /// Sets nine star boxes named ControlName plus 1 to 9. Boxes numbered up to the grade get a
        /// silver star and the rest get Heart_Null, so grade 4 gives stars on boxes 1–4 and empty
        /// images on 5–9. Boxes that are not found are skipped.
        /// </summary>
        private void UpdateOriginCmdDetailInfoGrade(string GUIName, string ControlName, long OriginCmdID)
        {
            BitWindow newCmdWin = FindGUIWindow(GUIName);

            long CSV_GRADE = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", OriginCmdID);

            int i = 0;
            long collumnNum = 1;
            for (; i < 9; i++)
            {
                BitBox newStarBox = newCmdWin.GetControlByType<BitBox>(ControlName + collumnNum.ToString());

                if (newStarBox != null)
                {
                    string iconPath = null;
                    if (collumnNum <= CSV_GRADE)
                    {
                        iconPath = "Img/CompulsoryImg/UI/CmdCard_SilverStar";
                    }
                    else
                    {
                        iconPath = "Img/CompulsoryImg/UI/Heart_Null";
                    }

                    Texture2D iconTexture = ImgFactory.LoadImage(iconPath);
                    newStarBox.SetImage(iconTexture);
                }

                collumnNum++;

            }
        }

        /// <summary>
        /// Sets star boxes 6006_BOX_Grade_1 up to Min_CWarWinRateBattleCount in the 6006 tooltip
        /// from the origin commander's grade. Boxes numbered past the grade always get Heart_Null.
        /// </summary>
        private void UpdateCmdDetailInfoGrade_OID(long CmdOriginID)
        {
            string GUIName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TooltipUI/6006_TLT_CmdDetailInfo");
            BitWindow newCmdWin = FindGUIWindow(GUIName);

            long CSV_GRADE = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", CmdOriginID);

            int i = 0;
            long collumnNum = 1;
            for (; i < Min_CWarWinRateBattleCount; i++)
            {
                BitBox newStarBox = newCmdWin.GetControlByType<BitBox>("6006_BOX_Grade_" + collumnNum.ToString());

                if (newStarBox != null)
                {
                    long upgradedValue = 0;

                    string iconPath = null;
                    if (collumnNum <= CSV_GRADE)
                    {
                        // From grade 10 up, only boxes numbered at least
                        // Min_CWarWinRateBattleCount get a star image, and lower boxes get
                        // Heart_Null. Below grade 10, every box up to the grade gets a star image.
                        if (CSV_GRADE >= 10)
                        {
                            if (collumnNum >= Min_CWarWinRateBattleCount)
                            {
                                // The star image is chosen by upgradedValue: 1 selects the gold
                                // image, 2 the GodStar image, and any other value the silver
                                // image.
                                if (upgradedValue == 1)
                                {
                                    iconPath = "Img/CompulsoryImg/UI/CmdCard_GoldStar_02";
                                }
                                else if (upgradedValue == 2)
                                {
                                    iconPath = "Img/CompulsoryImg/UI/CmdCard_GodStar_03";
                                }
                                else
                                {
                                    iconPath = "Img/CompulsoryImg/UI/CmdCard_SilverStar_02";
                                }
                            }
                            else
                            {
                                iconPath = "Img/CompulsoryImg/UI/Heart_Null";
                            }
                        }
                        else
                        {
                            if (upgradedValue == 1)
                            {
                                iconPath = "Img/CompulsoryImg/UI/CmdCard_GoldStar";
                            }
                            else if (upgradedValue == 2)
                            {
                                iconPath = "Img/CompulsoryImg/UI/CmdCard_GodStar_04";
                            }
                            else
                            {
                                iconPath = "Img/CompulsoryImg/UI/CmdCard_SilverStar";
                            }

                        }
                    }
                    else
                    {
                        iconPath = "Img/CompulsoryImg/UI/Heart_Null";
                    }
                    
                    Texture2D iconTexture = ImgFactory.LoadImage(iconPath);
                    newStarBox.SetImage(iconTexture);
                }

                collumnNum++;

            }
        }
    }
}

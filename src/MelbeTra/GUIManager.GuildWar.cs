/*
 * Drives the guild war screens of the GUI manager: it sends the raid info request, turns guild war
 * state packets into round banners, countdowns and dungeon round state, places and removes
 * per-side buff icons, and keeps the HUD guild war button and the tabbed guild war window in step
 * with the weekly event value in GlobalInfo. Round state enters through OnReceiveGWarState, which
 * stores the remaining time, parses the roster bytes into the flat m_GWarStateList (six entries
 * per record) and opens or closes the VS and countdown panels. Buff icons are named by prefab path
 * plus buff ID, and those IDs are recorded per side in CSBattleObjectMgr, so DeleteGWarBuffUI can
 * find and remove exactly what AddGWarBuff created. The guild war window opens in two steps:
 * OpenGuildWarWindow asks for the rank list and ReceiveGuildWarRank builds the window when the
 * answer arrives. After that, UpdateGuildWar refreshes the selected tab and the my-rank panel.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

using LanvoTra;
using LanvoTra.PlayerData;
using DralaTec;

///////////////////////////////////////////////////////////////////////////////////////////
// Name : MelbeTra
// Desc : GUI 관리하는 클래스
///////////////////////////////////////////////////////////////////////////////////////////
namespace MelbeTra
{
    public partial class GUIManager
    {
#region RequestRaidInfo
        //! 레이드 정보 요청
        public void RequestRaidInfo(long nationGID)
        {
            // The cached raid info is cleared before the request goes out, so the screen cannot
            // keep showing the previous nation's data while the reply is pending.
            CSRaidInfo.Instance.ClearRaidInfo();

            // The buffer has a fixed size, but only the bytes the writer actually used
            // (req.Length()) are sent, so the variant-encoded nation GID decides the packet
            // length.
            byte[] byReqRaidInfo = new byte[VarParser.PACKETSIZE_64];
            COutputBuffer req = new COutputBuffer(byReqRaidInfo);
            req.WriteVariant64(nationGID);

            CSGameConnector.Instance.SendSerialPacket((PacketCommandID)PacketID.P_CashReqRaidInfo, req.Length(), byReqRaidInfo);
        }
#endregion
        #region GWar 
        //! 길드전 결과 테이블 처리 
        void ProcessGWarResultInfoList(BitGridGroup gridgroup)
        {
            // Colours every cell of the result grid row by row. Column 2 is centred and the other
            // columns copy the group's alignment. Font and size come from the group, and rows
            // whose column-0 sort key equals the local player's AID are drawn green, with all
            // other rows bright yellow.
            int startRow = 0;
            int endRow = gridgroup.GetRowSize();
            int startColumn = 0;
            int endColumn = gridgroup.GridItemColumn.Length;
            long AID = CSPlayer.Instance.GetAID();

            for(; startRow < endRow; startRow++)
            {
                BitLabel child = null;

                for(int i = startColumn; i < endColumn; i++)
                {
                    child = gridgroup.GetChild(startRow, i);
                    if(child != null)
                    {

                        SortingData item;
                        // The sort data is always read from column 0 of the row, so every cell in
                        // a row gets the same colour decision.
                        gridgroup.GetSortData(startRow, 0, out item);
                        // Each cell gets a fresh GUIStyle so changing its colour or alignment does
                        // not touch the group's shared style or any other cell.
                        child.Style = new GUIStyle();

                        if(i == 2)
                        {
                            child.Style.alignment = TextAnchor.MiddleCenter;
                        }
                        else
                        {
                            child.Style.alignment = gridgroup.Style.alignment;
                        }

                        child.Style.font = gridgroup.Style.font;
                        GlobalConfig.SetFontSize(child.Style, gridgroup.Style.fontSize);

                        if(AID == item.KeyValue)
                        {
                            child.Style.normal.textColor = CSColors.GreenColor;
                        }
                        else
                        {
                            child.Style.normal.textColor = CSColors.BrightYellowColor;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Winner team value handed to both result windows when they open. It is reset to 0 at the
        /// start of each round's ready state in OnReceiveGWarState.
        /// </summary>
        public long GWarwinnerTeamType
        {
            set { _gWarwinnerTeamType = value; }
            get { return _gWarwinnerTeamType; }
        }
        /// <summary>
        /// Opens the left and right result windows together, but only when neither is already on
        /// screen. The method returns true only in that case; if either window exists, nothing is
        /// added and it returns false.
        /// </summary>
        public bool OpenGwarResultInfo()
        {
            long winnerTeam = GWarwinnerTeamType;

            string strLeftResult = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5581_WIN_GWarLeftResultInfo");
            string strRightResult = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5582_WIN_GWarRightResultInfo");

            BitWindow LeftResultInfo  = FindGUIWindow(strLeftResult);
            BitWindow RightResultInfo = FindGUIWindow(strRightResult);

            if(LeftResultInfo == null && RightResultInfo == null)
            {
                // Both windows receive 0 as their first parameter and the stored winner team as
                // their second, so they show the same outcome.
                AddGUIObject(strLeftResult, 0L, winnerTeam);
                AddGUIObject(strRightResult, 0L, winnerTeam);
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Shows or hides the guide HUD button. While the right HUD is enabled, the button is
        /// disabled. Otherwise it is enabled once the main building level reaches the threshold
        /// read from the HUDMenu CSV, and it is left as it was below that level.
        /// </summary>
        public void UpdateGuideHUDUI()
        {
            BitWindow win = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen"));
            if(null == win)
            {
                return;
            }

            if(IsEnableRightHUD)
            {
                win.Enabled = false;
            }
            else
            {
                long nLv = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_Guide);
                long nBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                // Example: a CSV threshold of 10 and a main building at level 12 enables the
                // window; at level 9 neither branch runs and the window keeps its current state.
                if(nBuildingLv >= nLv)
                {
                    win.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Shows the HUD guild war button's state. It fetches the two animated boxes, the check box
        /// and five labels, and makes exactly one label visible for the current state: the
        /// right-HUD mode, the weekly event value and the player's own application state.
        /// </summary>
        public void UpdateGwarHUDUI()
        {
            BitWindow win = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5117_WIN_GuildWar"));
            if (null == win)
            {
                return;
            }

            BitAniBox applyReady = win.GetControlByType<BitAniBox>("5117_BOX_Gwar_1");
            BitAniBox apply = win.GetControlByType<BitAniBox>("5117_BOX_Gwar_2");
            BitBox applyCheck = win.GetControlByType<BitBox>("5117_BOX_Gwar_3");
            BitLabel applyReadyLbl = win.GetControlByType<BitLabel>("5117_LBL_Gwar_0");
            BitLabel applyLbl = win.GetControlByType<BitLabel>("5117_LBL_Gwar_1");
            BitLabel confirmLbl = win.GetControlByType<BitLabel>("5117_LBL_Gwar_2");
            BitLabel impossibleLbl = win.GetControlByType<BitLabel>("5117_LBL_Gwar_3");
            BitLabel openingLbl = win.GetControlByType<BitLabel>("5117_LBL_Gwar_4");

            // Returns early if any control is missing, so the branches below can use every control
            // without further checks.
            if (!applyReady || !apply || !applyCheck || !applyReadyLbl || !applyLbl || !confirmLbl || !impossibleLbl || !openingLbl)
            {
                return;
            }
            
            if (IsEnableRightHUD)
            {
                // Animations are stopped only if they are playing and started only if they are
                // not, so repeated refreshes never restart an animation that is already running.
                if (applyReady.IsPlayAni) applyReady.StopBoxAni();
                if (apply.IsPlayAni) apply.StopBoxAni();
                applyCheck.Visible = false;
                applyReadyLbl.Visible = false;
                applyLbl.Visible = false;
                confirmLbl.Visible = false;
                impossibleLbl.Visible = false;
                openingLbl.Visible = false;
                win.Enabled = false;
            }
            else
            {
                long nBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                // This branch only enables the window at or above the level threshold; below it
                // the window keeps whatever state it had, and disabling happens only in the
                // right-HUD branch above.
                if(nBuildingLv >= 31)
                {
                    win.Enabled = true;
                }

                // 길드전 이벤트가 열렸는지 확인
                long GwarIsOpen;
                GlobalInfo.Instance.GetData(GlobalInfo.eGWAR_WEEKLY_EVENT, out GwarIsOpen);
                if (GwarIsOpen == 1)
                {
                    // 길드전 이벤트가 열린 상태에서는 길드전 참여 신청을 받음
                    long AID = CSPlayer.Instance.GetAID();
                    // NOT_DECIDED and NOT_DECIDED_WAIT produce the same display: the ready
                    // animation and the apply label. APPLY shows the second animation with the
                    // confirm label, NOT_APPLY shows the check box with the impossible label, and
                    // any other state leaves the controls unchanged.
                    switch (GetGuildMemberWarState(AID))
                    {
                    case GWAR_APPLY_STATE.NOT_DECIDED: // 미확정.
                        {
                            if (apply.IsPlayAni) apply.StopBoxAni();
                            applyCheck.Visible = false;
                            applyReadyLbl.Visible = false;
                            confirmLbl.Visible = false;
                            impossibleLbl.Visible = false;
                            openingLbl.Visible = false;
                            if (!applyReady.IsPlayAni) applyReady.StartBoxAni();
                            applyLbl.Visible = true;
                        }
                        break;
                    case GWAR_APPLY_STATE.NOT_APPLY: // 불가능.
                        {
                            if (applyReady.IsPlayAni) applyReady.StopBoxAni();
                            if (apply.IsPlayAni) apply.StopBoxAni();
                            applyReadyLbl.Visible = false;
                            applyLbl.Visible = false;
                            confirmLbl.Visible = false;
                            openingLbl.Visible = false;
                            applyCheck.Visible = true;
                            impossibleLbl.Visible = true;
                        }
                        break;
                    case GWAR_APPLY_STATE.APPLY: // 확정됨.
                        {
                            if (applyReady.IsPlayAni) applyReady.StopBoxAni();
                            applyCheck.Visible = false;
                            applyReadyLbl.Visible = false;
                            applyLbl.Visible = false;
                            impossibleLbl.Visible = false;
                            openingLbl.Visible = false;
                            if (!apply.IsPlayAni) apply.StartBoxAni();
                            confirmLbl.Visible = true;
                        }
                        break;
                    case GWAR_APPLY_STATE.NOT_DECIDED_WAIT: // 미확정 대기열
                        {
                            if (apply.IsPlayAni) apply.StopBoxAni();
                            applyCheck.Visible = false;
                            applyReadyLbl.Visible = false;
                            confirmLbl.Visible = false;
                            impossibleLbl.Visible = false;
                            openingLbl.Visible = false;
                            if (!applyReady.IsPlayAni) applyReady.StartBoxAni();
                            applyLbl.Visible = true;
                        }
                        break;
                    default:
                        break;
                    }
                       
                }
                else if(GwarIsOpen == 2)
                {
                    // Event value 2 shows the second animation with the opening label, whatever
                    // the player's application state is.
                    if (applyReady.IsPlayAni) applyReady.StopBoxAni();
                    applyCheck.Visible = false;
                    applyReadyLbl.Visible = false;
                    applyLbl.Visible = false;
                    confirmLbl.Visible = false;
                    impossibleLbl.Visible = false;
                    if (!apply.IsPlayAni) apply.StartBoxAni();
                    openingLbl.Visible = true;
                }
                else // 길드전 이벤트가 이벤트 기간이 아니다.
                {
                    // Any event value other than 1 or 2, including 0, stops both animations and
                    // shows only the ready label.
                    if (applyReady.IsPlayAni) applyReady.StopBoxAni();
                    if (apply.IsPlayAni) apply.StopBoxAni();
                    applyCheck.Visible = false;
                    applyLbl.Visible = false;
                    confirmLbl.Visible = false;
                    impossibleLbl.Visible = false;
                    openingLbl.Visible = false;
                    applyReadyLbl.Visible = true;
                }
            }  
        }

        /// <summary>
        /// Rebuilds the buff icon row for one side from the buffs of the given player's nation. The
        /// old icons for that side are removed first, so calling this again replaces the row
        /// instead of adding to it, and any early return below leaves that side empty.
        /// </summary>
        void AddGWarBuff(SGDirection direction, long userAID)
        {
            DeleteGWarBuffUI(direction);

            // 시작할때 유저가 없었다면 아에 뭐 출력할지 없다.
            if (userAID <= 0)
            {
                return;
            }

            // 유저 인포를 찾고
            PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(userAID);
            if(player == null)
            {
                return;
            }

            // 유저가 속한 국가가 존재 하는지
            Nation mynation = player.GetMyNation();
            if(mynation == null)
            {
                return;
            }
            
            // Only buffs of the guild war type are listed, and an empty list ends the call with no
            // icons.
            List<long> BuffList = mynation.GetPlayerBufList(GUIManager.BuffType.BuffType_GWar);
            if(BuffList.Count <= 0)
            {
                return;
            }
            string strPrefabPath = null;
            if (direction == SGDirection.LEFT)
            {
                strPrefabPath = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5164_WIN_GWarLeftBuff");
            }
            else
            {
                strPrefabPath = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5168_WIN_GWarRightBuff");
            }

            // The prefab is loaded once and cloned for every buff, so a missing prefab aborts the
            // whole row.
            GameObject pObject = (GameObject)ResourceMgr.Instance.Load("Prefabs/" + strPrefabPath, typeof(GameObject));
            if (null == pObject)
            {
                return;
            }

            float fMoreWidth = 0;

            // The gap between icons is derived from a 2f length through MainScreenController, so
            // the spacing follows the screen scale used there.
            float fDistens = MainScreenController.GetYLength(2f);

            for (int nI = 0, nMax = BuffList.Count; nI < nMax; nI++)
            {
                GameObject pClone = GameObject.Instantiate(pObject) as GameObject;
                if (null != pClone)
                {
                    long nBuffID = BuffList[nI];
                    // The buff ID is recorded under this side before the window is added, because
                    // DeleteGWarBuffUI rebuilds the window names from this recorded list.
                    CSBattleObjectMgr.Instance.Add_GWarBuffID(direction, nBuffID);
                    // The window name is the prefab path plus the buff ID, which keeps the names
                    // unique per buff and lets DeleteGWarBuffUI rebuild them.
                    BitWindow info = AddGUIObject(strPrefabPath + nBuffID.ToString(), pClone, 21503L, nBuffID);

                    if (info != null)
                    {
                        // fMoreWidth is the running offset from the prefab's own x position. With
                        // width 50 and gap 10, left icons land at x, x+60, x+120, while right
                        // icons land at x, x-60, x-120, so each row grows away from its own edge.
                        info.ForceSetXPosition(info.Position.x + fMoreWidth);
                        if (direction == SGDirection.LEFT)
                        {
                            fMoreWidth += info.Position.width + fDistens;
                        }
                        else
                        {
                            fMoreWidth -= info.Position.width + fDistens;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Removes every buff window recorded for one side by rebuilding each name as prefab path
        /// plus buff ID, then clears that side's ID list so the next AddGWarBuff starts from
        /// nothing.
        /// </summary>
        public void DeleteGWarBuffUI(SGDirection direction)
        {
            string strPrefabPath;
            if (direction == SGDirection.LEFT)
            {
                strPrefabPath = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5164_WIN_GWarLeftBuff");
            }
            else
            {
                strPrefabPath = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5168_WIN_GWarRightBuff");
            }

            List<long> pList = CSBattleObjectMgr.Instance.GetList_GWarBuffID(direction);
            for (int i = 0, nMax = pList.Count; i < nMax; i++)
            {
                DeleteGUIObject(strPrefabPath + pList[i]);
            }

            CSBattleObjectMgr.Instance.Clear_GWarBuffID(direction);

            strPrefabPath = null;
            pList = null;
        }
        /// <summary>
        /// Clears both sides' buff rows; EndGWarExceptionHandling uses it during cleanup.
        /// </summary>
        public void DeleteAllGwarBuff()
        {
            DeleteGWarBuffUI(SGDirection.LEFT);
            DeleteGWarBuffUI(SGDirection.RIGHT);
        }
        /// <summary>
        /// Refreshes one side's buffs for the player AID stored in the battle object variables.
        /// LEFT reads the A entry and RIGHT reads the D entry; an AID of 0 or less just clears that
        /// side.
        /// </summary>
        public void UpdateGuildBuff(SGDirection direction)
        {
            long nPlayerAID = 0;
            if(direction == SGDirection.LEFT)
            {
                CSBattleObjectMgr.Instance.GetVarValue(CSBattleObjectMgr.GWarEffectRefreshA, out nPlayerAID);
            }
            else
            {
                CSBattleObjectMgr.Instance.GetVarValue(CSBattleObjectMgr.GWarEffectRefreshD, out nPlayerAID);
            }

            AddGWarBuff(direction, nPlayerAID);
        }

        /// <summary>
        /// Refreshes the main guild war info window's contents through the shared UpdateContents
        /// path.
        /// </summary>
        public void UpdateGWarHUDMainGauge()
        {
            UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5160_WIN_GWarMainInfo"));
        }
        public void Add_5169_WIN_RegenTime(long regenType)
        {
            string strPrefabPath = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5169_WIN_RegenTime");
            // The regen type is the first window parameter and the current war regen time is the
            // second.
            AddGUIObject(strPrefabPath, regenType, Get_RegenTime_War());
        }
        public void Delete_5169_WIN_RegenTime()
        {
            string strPrefabPath = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5169_WIN_RegenTime");
            DeleteGUIObject(strPrefabPath);
        }

        // 버프만 갱신 처리용
        public void UpdateGWarBuff(long OwnerID)
        {
            // Runs only in a dungeon match. The side is taken from the local player's own team,
            // not from OwnerID, and a team type other than left or right changes nothing.
            if(CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.DUNGEON_MATCH)
            {
                DunTroopsObject pObj = LanvoTra.PlayerData.DungeonManager.Instance.GetPlayerDunTroopsObject();
                if(pObj != null)
                {
                    DungeonTeamType teamType = pObj.GetMyTeamType();
                    if(teamType == DungeonTeamType.DunTeam_Left)
                    {
                        AddGWarBuff(SGDirection.LEFT, OwnerID);
                    }
                    else if(teamType == DungeonTeamType.DunTeam_Right)
                    {
                        AddGWarBuff(SGDirection.RIGHT, OwnerID);
                    }
                }
            }
        }

        /// <summary>
        /// Acts as a toggle. When the window is closed, it only requests the rank list, and
        /// ReceiveGuildWarRank opens the window once the data arrives. When the window is open, it
        /// closes it.
        /// </summary>
        public void OpenGuildWarWindow()
        {
            string strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5580_WIN_GuildWar");
            BitWindow win = FindGUIWindow(strPath);
            if (win == null)
            {
                GuildManager.Instance.RequestGWarRankList();
            }
            else
            {
                //! close
                DeleteGUIObject(strPath);
            }
        }

        /// <summary>
        /// Handles the rank list reply. If the window is not open, it creates the window and
        /// selects the guild war tab through the view controller. If it is already open, it
        /// refreshes the current tab instead.
        /// </summary>
        public void ReceiveGuildWarRank()
        {
            string strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5580_WIN_GuildWar");
            BitWindow win = FindGUIWindow(strPath);
            if (win == null)
            {
                win = AddGUIObject(strPath);
                BitToggle toggle = win.GetControlByType<BitToggle>("5580_TAB_GWar");

                GuildWarViewController.Instance.SelectGuildWarViewMenu(toggle);
            }
            else
            {
                // 창이 이미 떠있었으면 갱신한다.
                UpdateGuildWar();
            }
        }

        /// <summary>
        /// Applies a guild war state packet. The call returns before changing anything if there is
        /// no default dungeon. Otherwise it first stores the end time as now plus RemainTime, then
        /// adds or removes banners, panels and countdowns for the state. Round two mirrors round
        /// one except for the order value written to the dungeon.
        /// </summary>
        public void OnReceiveGWarState(GWAR_STATE gWarState, long RemainTime, int length, params byte[] inputBuf)
        {
            LanvoTra.PlayerData.Dungeon pDungeon = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeon();
            if (pDungeon == null)
            {
                return;
            }

            GWarDunRemainTime = DateTime.Now.AddSeconds(RemainTime);

            switch (gWarState)
            {
            case GWAR_STATE.ONE_START_READY:
                // The ready state starts a new round. It clears the winner, parses the roster into
                // m_GWarStateList before the VS panels read it, shows the top countdown and marks
                // the dungeon as before battle.
                GWarwinnerTeamType = 0;
                OnReceiveGWarStateArrived(length, inputBuf);
                AddCenterGWarStart(GWAR_STATE.ONE_START_READY);
                AddStartGWarStateShowVS();
                StartGWarStateShowTextBoardCount(SGDirection.TOP);
                pDungeon.M_GWarDun_Order = GWarDun_Order.GWarDun_Order_One;
                pDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Before;
                break;

            case GWAR_STATE.ONE_WAIT_ING:
                // The wait state swaps the banner, parses the roster again, moves the countdown to
                // the middle position and replaces the VS panels with the countdown panels.
                DeleteCenterGWarStart();
                OnReceiveGWarStateArrived(length, inputBuf);
                AddCenterGWarStart(GWAR_STATE.ONE_WAIT_ING);
                StartGWarStateShowTextBoardCount(SGDirection.MIDDLE);
                DeleteStartGWarStateShowVS();
                AddStartGWarStateShowCountDown();
                break;

            case GWAR_STATE.ONE_START_ING:
                // Battle start removes the text board count, the banner and the countdown panels,
                // which also restarts the main info timer, and marks the dungeon as in battle.
                CSTextBoardManager.Instance.DeleteTextBoardCountObj();
                DeleteCenterGWarStart();
                DeleteStartGWarStateShowCountDown();
                pDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Ing;
                break;

            case GWAR_STATE.TWO_START_READY:
                GWarwinnerTeamType = 0L;
                OnReceiveGWarStateArrived(length, inputBuf);
                AddCenterGWarStart(GWAR_STATE.TWO_START_READY);
                StartGWarStateShowTextBoardCount(SGDirection.TOP);
                AddStartGWarStateShowVS();
                pDungeon.M_GWarDun_Order = GWarDun_Order.GWarDun_Order_Two;
                pDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Before;
                break;

            case GWAR_STATE.TWO_WAIT_ING:
                DeleteCenterGWarStart();
                OnReceiveGWarStateArrived(length, inputBuf);
                AddCenterGWarStart(GWAR_STATE.TWO_WAIT_ING);
                StartGWarStateShowTextBoardCount(SGDirection.MIDDLE);
                DeleteStartGWarStateShowVS();
                AddStartGWarStateShowCountDown();
                break;

            case GWAR_STATE.TWO_START_ING:
                CSTextBoardManager.Instance.DeleteTextBoardCountObj();
                DeleteCenterGWarStart();
                DeleteStartGWarStateShowCountDown();
                pDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Ing;
                break;

            default:
                break;
            }
        }

        // 1라운드 끝나고 20초뒤에 2라운드가 시작할대, 이거 끊켰을때 로그인 처리 함수
        public void EndOneRoundViewCountDown()
        {
            // The end time is reset to the fixed round-gap constant rather than a server value,
            // and the middle countdown restarts from it.
            GWarDunRemainTime = DateTime.Now.AddSeconds(SGDefine.GW_EndOneRoundCountDown);
            StartGWarStateShowTextBoardCount(SGDirection.MIDDLE);
        }
        /// <summary>
        /// Cleanup after the war: it removes the regen timer window, the current state display and
        /// both buff rows.
        /// </summary>
        public void EndGWarExceptionHandling()
        {
            Delete_5169_WIN_RegenTime();
            Delete_CurGwarState();
            DeleteAllGwarBuff();
        }


        /// <summary>
        /// Handles a time refresh. The remaining time is decremented before use, so a time of 30
        /// sets the end time to now plus 29 seconds. A result of 1 also opens the result windows if
        /// they are not already shown.
        /// </summary>
        public void OnRecivereFreshTime(long gWarState, long time, long result)
        {
            DateTime curTime = DateTime.Now;
            GWarDunRemainTime = curTime.AddSeconds(--time);

            if (result == 1)
            {
                OpenGwarResultInfo();
            }

            // Only war state values 2 and 5 restart the main info timer label; the call returns
            // quietly if the window or label is missing.
            if(gWarState == 2 || gWarState == 5)
            {
                string strMainInfo_Path = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5160_WIN_GWarMainInfo");
                BitWindow pMainWin = FindGUIWindow(strMainInfo_Path);
                if(pMainWin == null)
                {
                    return;
                }
                BitLabel label_Time = pMainWin.GetControlByType<BitLabel>("5160_LBL_Time");
                if(label_Time == null)
                {
                    return;
                }
                SGBitLabelTimer Time5160 = label_Time.GetComponent<SGBitLabelTimer>();
                Time5160.StartUpdateTime();
            }
        }

        /// <summary>
        /// Reads one entry of the flat roster list. Entry r*6+f holds field f of record r in the
        /// order AID, AID2, AID3, TeamWin, GID, TeamLevel, so index 9 is the second record's
        /// TeamWin.
        /// </summary>
        public long GetGWarStateListValueOfIndex(long index)
        {
            return m_GWarStateList[(int)index];
        }
        #region OnReceiveGWarStateArrived Str
        /// <summary>
        /// Parses the roster bytes into six list entries per record, replacing the previous
        /// contents.
        /// </summary>
        void OnReceiveGWarStateArrived(int length, params byte[] inputBuf)
        {
            m_GWarStateList.Clear();

            int sPos = 0;
            // Each pass reads 36 bytes (three 8-byte AIDs and three 4-byte ints) and the loop runs
            // while the read position is below length, so a length of 72 yields two records and
            // twelve list entries.
            for (int i = 0; i < length; i = sPos)
            {
                long AID = (long)BitConverter.ToInt64(inputBuf, sPos); sPos += 8;
                long AID2 = (long)BitConverter.ToInt64(inputBuf, sPos); sPos += 8;
                long AID3 = (long)BitConverter.ToInt64(inputBuf, sPos); sPos += 8;
                int TeamWin = (int)BitConverter.ToInt32(inputBuf, sPos); sPos += 4;
                int GID = (int)BitConverter.ToInt32(inputBuf, sPos); sPos += 4;
                int TeamLevel = (int)BitConverter.ToInt32(inputBuf, sPos); sPos += 4;

                m_GWarStateList.Add(AID);
                m_GWarStateList.Add(AID2);
                m_GWarStateList.Add(AID3);
                m_GWarStateList.Add(TeamWin);
                m_GWarStateList.Add(GID);
                m_GWarStateList.Add(TeamLevel);
            }
        }
        #endregion
        #region StartGWarStateShowVS Str
        /// <summary>
        /// Opens the four VS panels. The offsets step by 6, the number of entries each record adds
        /// to m_GWarStateList, so the calls get 0, 6, 12 and 18 for the four corners.
        /// </summary>
        void AddStartGWarStateShowVS()
        {
            int count = 0;
            OpenGwarStart(count, SGDirection.LEFT_TOP);

            count += 6;
            OpenGwarStart(count, SGDirection.RIGHT_TOP);

            count += 6;
            OpenGwarStart(count, SGDirection.LEFT_BOTTOM);

            count += 6;
            OpenGwarStart(count, SGDirection.RIGHT_BOTTOM);
        }

        /// <summary>
        /// Closes the four VS panels with the same 0, 6, 12 and 18 offsets used when opening them.
        /// </summary>
        void DeleteStartGWarStateShowVS()
        {
            int count = 0;
            DeleteGWarStart(count, SGDirection.LEFT_TOP);

            count += 6;
            DeleteGWarStart(count, SGDirection.RIGHT_TOP);

            count += 6;
            DeleteGWarStart(count, SGDirection.LEFT_BOTTOM);

            count += 6;
            DeleteGWarStart(count, SGDirection.RIGHT_BOTTOM);
        }
        #endregion

        #region StartGWarStateShowCountDown Str
        /// <summary>
        /// Opens the two countdown panels at offsets 0 and 6 for the left and right middle
        /// positions.
        /// </summary>
        void AddStartGWarStateShowCountDown()
        {
            int count = 0;
            OpenGwarStart(count, SGDirection.LEFT_MIDDLE);

            count += 6;
            OpenGwarStart(count, SGDirection.RIGHT_MIDDLE);
        }

        /// <summary>
        /// Closes the two countdown panels, then restarts the timer on the main info window's time
        /// label. Missing windows or labels end the call quietly.
        /// </summary>
        void DeleteStartGWarStateShowCountDown()
        {
            int count = 0;
            DeleteGWarStart(count, SGDirection.LEFT_MIDDLE);

            count += 6;
            DeleteGWarStart(count, SGDirection.RIGHT_MIDDLE);

            string strMainInfo_Path = UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5160_WIN_GWarMainInfo");
            BitWindow pMainWin = FindGUIWindow(strMainInfo_Path);
            if (pMainWin == null)
            {
                return;
            }
            BitLabel label_Time = pMainWin.GetControlByType<BitLabel>("5160_LBL_Time");
            if (label_Time == null)
            {
                return;
            }
            SGBitLabelTimer Time5160 = label_Time.GetComponent<SGBitLabelTimer>();
            Time5160.StartUpdateTime();
        }
        #endregion

        /// <summary>
        /// Shows the count on the CountDesc text board, but only during a dungeon match. TOP uses y
        /// 0 and every other direction uses y -54, both at z -10 with a scale argument of 1.
        /// </summary>
        void StartGWarStateShowTextBoardCount(SGDirection startType)
        {
            if (CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.DUNGEON_MATCH)
            {
                return;
            }

            CSTextBoard textBoard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.CountDesc);
            if (textBoard != null)
            {
                if (startType == SGDirection.TOP)
                {
                    textBoard.MakeTextBoardCount(new Vector3(0f, 0f, -10f), 1f);
                }
                else
                {
                    textBoard.MakeTextBoardCount(new Vector3(0f, -54f, -10f), 1f);
                }
            }
        }

        #region ReceiveGwarApply Str
        // 길드전 신청 결과
        public void ReceiveGwarApply(long Command, long Result)
        {
            // A zero Result takes the first branch, where every command case is empty, so nothing
            // changes on screen. Any other Result shows a message chosen by the result and then
            // refreshes the guild war window.
            if (Result == 0)
            {
                switch ((GWAR_APPLY_COMMAND)Command)
                {
                case GWAR_APPLY_COMMAND.APPLY:
                    break;

                case GWAR_APPLY_COMMAND.CANCLE:
                    break;

                case GWAR_APPLY_COMMAND.GDMASTER_JOIN:
                    break;

                case GWAR_APPLY_COMMAND.GDMASTER_CLOSE:
                    break;

                case GWAR_APPLY_COMMAND.ADMIN_WARJOIN:
                    break;

                default:
                    break;
                }
            }
            else
            {
                switch ((GWAR_COMMAND_RESULT)Result)
                {
                case GWAR_COMMAND_RESULT.NOT_POSSIBLE:
                    MsgSystem.Instance.OnMsg("GWARSYS_IMPOSSIBLE_ORDER");
                    break;

                case GWAR_COMMAND_RESULT.NOT_FOUND_GUILD:
                    MsgSystem.Instance.OnMsg("GWARSYS_UNDFOUND_MEMBER");
                    break;

                case GWAR_COMMAND_RESULT.MAX_MEMBER_EXCEED:
                    MsgSystem.Instance.OnMsg("GDSYS_EXCESSIVE_MEMBER");
                    break;

                // Both leader-limit results show the same message key.
                case GWAR_COMMAND_RESULT.MAX_GDMASTER_EXCEED:
                    MsgSystem.Instance.OnMsg("GWARSYS_EXCESSIVE_LEADER");
                    break;

                case GWAR_COMMAND_RESULT.MAX_REVGDMASTER_EXCEED:
                    MsgSystem.Instance.OnMsg("GWARSYS_EXCESSIVE_LEADER");
                    break;

                case GWAR_COMMAND_RESULT.DUN_STATUS_NOT_POSSIBL:
                    MsgSystem.Instance.OnMsg("GWARSYS_IMPOSSIBLE_ORDER");
                    break;

                // Any result not listed above shows the opening-time message.
                default:
                    MsgSystem.Instance.OnMsg("GWARSYS_OPENING_TIME");
                    break;
                }

                UpdateGuildWar();
            }
        }
        #endregion
        #region UpdateGuildWar Str
        /// <summary>
        /// Refreshes the open guild war window. isGuild is false when the player's guild join is
        /// not complete or the event value is 0, so event values 1 and 2 both leave it true. The
        /// current tab is chosen by its toggle name and the right panel is refreshed afterwards.
        /// </summary>
        public void UpdateGuildWar()
        {
            string strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5580_WIN_GuildWar");
            BitWindow win = FindGUIWindow(strPath);
            if (win != null)
            {
                // 길드의 참여상태가 정상적이며, 길드전 이벤트가 열린 상태에서는 길드전 관련 신청이 가능하다.
                bool isGuild = true;
                long AID = CSPlayer.Instance.GetAID();
                long GwarEvent;
                GlobalInfo.Instance.GetData(GlobalInfo.eGWAR_WEEKLY_EVENT, out GwarEvent);
                if (!GuildManager.Instance.CheckGuildJoinComplete(AID) ||
                        GwarEvent == 0)
                {
                    isGuild = false;
                }

                BitToggle toggle = GuildWarViewController.Instance.GetCurToggle(win);
                // The toggle is dereferenced without a check, so the view controller must return a
                // toggle whenever the window exists.
                if (toggle.name == "5580_TAB_GWar")
                {
                    // 길드전 텝을 업데이트한다.
                    Update_5580_GRP_GWar(win, strPath, isGuild);
                }
                else if (toggle.name == "5580_TAB_GWarRank")
                {
                    UpdateContentsGroup(win, "5580_GRP_GRank");
                }
                else if (toggle.name == "5580_TAB_MyGWarInfo")
                {
                    UpdateContentsGroup(win, "5580_GRP_MyGWarInfo");
                }
                else if (toggle.name == "5580_TAB_EditGWar")
                {
                    // 길드전 편성 텝을 업데이트 한다.
                    Update_5580_GRP_EditGWar(win, strPath, isGuild);
                }
                else
                {
                    // error
                }

                // 오른쪽 창을 갱신한다.
                Update5580_GRP_MyRank(toggle.name);
            }
        }


        // 길드전 갱신사항
        void Update_5580_GRP_GWar(BitWindow window, string guiName, bool isGuild)
        {
            // 초기화.
            window.SetHidableControl<BitGroup>("5580_GRP_GWarBtn", false);
            // All four groups are hidden first, so exactly one set is visible after the event
            // value is checked.
            window.SetHidableControl<BitGroup>("5580_GRP_GWarEnd", false);
            window.SetHidableControl<BitGroup>("5580_GRP_GWarPlaying", false);
            window.SetHidableControl<BitGroup>("5580_GRP_GWarReady", false);

            long GwarEvent;
            GlobalInfo.Instance.GetData(GlobalInfo.eGWAR_WEEKLY_EVENT, out GwarEvent);

            // Event value 1 shows the button and ready groups. The button is enabled only when
            // isGuild is true; value 2 shows the playing group and any other value shows the end
            // group.
            if (GwarEvent == 1)
            {
                window.SetHidableControl<BitGroup>("5580_GRP_GWarBtn", true);
                window.SetHidableControl<BitGroup>("5580_GRP_GWarReady", true);
                // 일단 버튼을 비 활성화 처리 한다.
                window.SetEnableControl<BitButton>("5580_BTN_GWarBtn", false);
                if (isGuild)
                {
                    window.SetEnableControl<BitButton>("5580_BTN_GWarBtn", true);
                }
            }
            else if (GwarEvent == 2)
            {
                window.SetHidableControl<BitGroup>("5580_GRP_GWarPlaying", true);
            }
            else
            {
                window.SetHidableControl<BitGroup>("5580_GRP_GWarEnd", true);
            }
            

            UpdateContentsGroup(window, "5580_GRP_GWar");
        }


        // 길드전 편성 텝을 업데이트 한다.
        void Update_5580_GRP_EditGWar(BitWindow window, string guiName, bool isGuild)
        {
            // The participation button is enabled only when isGuild is true and the event value is
            // 1. Both list tables are shown when isGuild is true and hidden otherwise.
            window.SetEnableControl<BitButton>("5580_BTN_GWarParticipation", false);

            if (isGuild)
            {
                long GwarEvent;
                GlobalInfo.Instance.GetData(GlobalInfo.eGWAR_WEEKLY_EVENT, out GwarEvent);
                if (GwarEvent == 1)
                {
                    window.SetEnableControl<BitButton>("5580_BTN_GWarParticipation", true);
                }

                BitTextureTable tableApplicant = window.GetControlByType<BitTextureTable>("5580_TXT_ApplicantList");
                BitTextureTable tableParticipant = window.GetControlByType<BitTextureTable>("5580_TXT_ParticipantList");

                tableApplicant.Visible = true;
                tableParticipant.Visible = true;
            }
            else
            {
                BitTextureTable tableApplicant = window.GetControlByType<BitTextureTable>("5580_TXT_ApplicantList");
                BitTextureTable tableParticipant = window.GetControlByType<BitTextureTable>("5580_TXT_ParticipantList");
                // 창끄기.
                tableApplicant.Visible = false;
                tableParticipant.Visible = false;
            }

            UpdateContentsGroup(window, "5580_GRP_EditGWar");
        }

        /// <summary>
        /// Finds the first row whose last-column cell exists and whose column-0 sort key equals the
        /// local player's AID. Example: a match at row 4 returns 4, which the caller displays as
        /// rank 005.
        /// </summary>
        long Get5580_LST_MyGWarInfoListByRow(BitGridGroup gridgroup, long keyValue)
        {
            int startRow = 0;
            int endRow = gridgroup.GetRowSize();
            int AIDRow = gridgroup.GridItemColumn.Length - 1;

            long AID = CSPlayer.Instance.GetAID();
          
            for (; startRow < endRow; startRow++)
            {
                 BitLabel child = gridgroup.GetChild(startRow, AIDRow);
                 if (child != null)
                 {
                    SortingData item;
                    gridgroup.GetSortData(startRow, 0, out item);
                    if (AID == item.KeyValue)
                    {
                        return startRow;
                    }
                 }
            }

            // Returns -1 when no row matches. The caller adds 1, so that case shows as no rank.
            return -1;
        }

        /// <summary>
        /// Fills the right-side panel for the given tab name. The title, labels and values start
        /// from defaults, and each tab's branch replaces some of them. The guild war and edit tabs
        /// hide the info group and show the two option descriptions instead.
        /// </summary>
        public void Update5580_GRP_MyRank(string TlgName)
        {
            string strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5580_WIN_GuildWar");
            BitWindow win = FindGUIWindow(strPath);
            if (win != null)
            {
                BitLabel labelTitle = win.GetControlByType<BitLabel>("5580_LBL_Tilte");
                BitLabel labelMyRank = win.GetControlByType<BitLabel>("5580_LBL_MyRank");
                BitLabel labelMyRankConts = win.GetControlByType<BitLabel>("5580_LBL_MyRankConts");
                BitLabel labelMyScore = win.GetControlByType<BitLabel>("5580_LBL_MyScore");
                BitLabel labelMyScoreConts = win.GetControlByType<BitLabel>("5580_LBL_MySocreConts");

                if (labelTitle == null || labelMyRank == null || labelMyRankConts == null
                    || labelMyScore == null || labelMyScoreConts == null)
                {
                    return;
                }

                // 일단 초기화.
                int titleStrID = 3900590;
                string strMyRank = LanvoTra.StringManager.Instance.GetString_KR(3900418); // 나의 순위
                string resultString = string.Empty;
                long myRank = 0;
                long myScore = 0;

                long AID = CSPlayer.Instance.GetAID();

                win.SetHidableControl<BitGroup>("5580_GRP_MyInfomation", true);
                win.SetHidableControl<BitLabel>("5580_LBL_OptionDesc1", false);
                win.SetHidableControl<BitLabel>("5580_LBL_OptionDesc2", false);

                if (TlgName == "5580_TAB_GWar")
                {
                    win.SetHidableControl<BitGroup>("5580_GRP_MyInfomation", false);
                    win.SetHidableControl<BitLabel>("5580_LBL_OptionDesc1", true);
                    win.SetHidableControl<BitLabel>("5580_LBL_OptionDesc2", true);
                }
                else if (TlgName == "5580_TAB_GWarRank")
                {
                    titleStrID = 3900417;
                    strMyRank = strMyRank + LanvoTra.StringManager.Instance.GetString_KR(3900417) + " :";
                    resultString = LanvoTra.StringManager.Instance.GetString_KR(3900599) + " :";

                    Guild myGuild = GuildManager.Instance.GetGuildByAID(AID);

                    if (myGuild != null)
                    {
                        long nGwarPoint;
                        myGuild.GetData((int)GuildInfoKeyType.GD_GWarPoint, out nGwarPoint);
                        myGuild.GetData((int)GuildInfoKeyType.GD_GWarResult, out myScore);

                        long nGWeekScore;
                        myGuild.GetData((int)GuildInfoKeyType.GD_GWarWeekPoint, out nGWeekScore);
                        // Example: a guild war point of 3 and a weekly value of 2 give (3-1)*4+2 =
                        // 10, displayed as 010.
                        myRank = ((nGwarPoint - 1) * 4) + nGWeekScore;

                    }
                }
                else if (TlgName == "5580_TAB_MyGWarInfo")
                {
                    titleStrID = 3900556;
                    strMyRank = strMyRank + LanvoTra.StringManager.Instance.GetString_KR(3900557) + " :";
                    resultString = LanvoTra.StringManager.Instance.GetString_KR(3900598) + " :";

                    GuildMember gMem = GuildManager.Instance.FindGuildMemberByAID(AID);
                    if (gMem != null)
                    {
                        gMem.GetData((int)GuildMemberKeyType.GDMem_GwarPoint, out myScore);
                    }

                    BitGridGroup pList = win.GetControlByType<BitGridGroup>("5580_LST_MyGWarInfoList");

                    // 목록에서 내 행을 찾는다.
                    myRank = Get5580_LST_MyGWarInfoListByRow(pList, CSPlayer.Instance.GetAID()) + 1;
                }
              
                // This is a separate if rather than another else-if, but the tab names differ, so
                // at most one of the branches applies.
                if (TlgName == "5580_TAB_EditGWar")
                {
                    titleStrID = 3900577;
                    win.SetHidableControl<BitGroup>("5580_GRP_MyInfomation", false);
                    win.SetHidableControl<BitLabel>("5580_LBL_OptionDesc1", true);
                    win.SetHidableControl<BitLabel>("5580_LBL_OptionDesc2", true);
                }

                // 텍스트를 변경 한다.
                labelTitle.Text = LanvoTra.StringManager.Instance.GetString_KR(titleStrID);
                labelMyScore.Text = resultString;
                labelMyScoreConts.Text = CSUtils.Instance.GetString_Currency(myScore);
                labelMyRank.Text = strMyRank;
                // A rank of 0 or less shows the none text. Otherwise the rank is padded to three
                // digits, so 7 shows as 007 and 1234 stays 1234.
                if (myRank > 0)
                {
                    labelMyRankConts.Text = string.Format("{0:000}", myRank);
                }
                else
                {
                    labelMyRankConts.Text = GlobalConst.ItemNone;
                }
            }
        }
        #endregion
    }
}

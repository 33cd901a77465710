/*
 * Drives the guild base building windows (castle, mine, workshop), the base board and three
 * commander-material windows. A status packet rebuilds one building window and attaches an
 * AgitBldgInfo component holding its job slots. Single-slot updates later change that component
 * and redraw the window. Timers reserved by name through SGTimer call the upgrade-time and
 * remain-time methods again each second while a slot still has time left, and redraw the window
 * when the time runs out. The drop and right-click handlers check a commander against a table
 * lookup and against the slots already filled before writing it into a material slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
    public partial class GUIManager
    {

        // 제너럴 길드 아지트 성.
        public void Update_5511_WIN_AgitCastle(BitWindow window, long agitBldg)
        {
            // The slot list is read from the component that OnStatusGuildAgit attached to the
            // window root; if no component is there, the method returns and nothing is redrawn.
            GameObject go = GetRootGameObject(window);
            AgitBldgInfo agitInfo = (AgitBldgInfo)go.GetComponent(typeof(AgitBldgInfo));
            if (agitInfo == null)
            {
                return;
            }

            // Only the upgrade job slot matters for the castle. A missing slot, or a remaining
            // time of 0 or less, counts as idle. For example, 12.5 seconds left shows the progress
            // group, and 0.0 shows the idle group.
            AgitBldgSlot slot = agitInfo.GetSlot((JOB_TYPE)BSCommon.GAJobType.Job_Upgrade);
            bool isUpgrading = false;
            if (slot != null)
            {
                double remainTime = slot.GetCurRemainTime();
                if (remainTime > 0.0)
                {
                    isUpgrading = true;
                }
            }

            if (isUpgrading == true)
            {
                window.SetHidableControl<BitGroup>("5511_GRP_UpgradeIdle", false);
                window.SetHidableControl<BitGroup>("5511_GRP_UpgradeProgress", true);
                // Starts the once-a-second countdown. Update_5511_GRP_UpgradeTime reserves itself
                // again and calls back into this method when the time reaches zero.
                Update_5511_GRP_UpgradeTime();
            }
            else
            {
                window.SetHidableControl<BitGroup>("5511_GRP_UpgradeIdle", true);
                window.SetHidableControl<BitGroup>("5511_GRP_UpgradeProgress", false);
            }
            // Redraws the rest of the window with tab number 0 and the building value passed in.
            // This runs in both the idle and the upgrading case.
            UpdateContents(window, 0, agitBldg);
        }
        /// <summary>
        /// Timer target. It looks the window up by path on each tick instead of holding a
        /// reference, so a closed window makes this method return and the chain ends.
        /// </summary>
        public void Update_5511_GRP_UpgradeTime()
        {
            string strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5511_WIN_AgitCastle");
            BitWindow window = FindGUIWindow(strPath);
            if (window == null)
            {
                return;
            }

            GameObject go = GetRootGameObject(window);
            AgitBldgInfo buildingInfo = (AgitBldgInfo)go.GetComponent(typeof(AgitBldgInfo));
            if (buildingInfo == null)
            {
                return;
            }

            AgitBldgSlot slot = buildingInfo.GetSlot((JOB_TYPE)BSCommon.GAJobType.Job_Upgrade);
            if (slot == null)
            {
                return;
            }

            // While time remains, the time group is redrawn and this method is reserved again one
            // second later. The cancel by name comes first so that calls from
            // Update_5511_WIN_AgitCastle do not stack a second pending call. If the time group is
            // missing, nothing is reserved and the countdown stops.
            double remainTime = slot.GetCurRemainTime();
            if (remainTime > 0.0)
            {
                BitGroup grpTime = window.GetControlByType<BitGroup>("5511_GRP_UpgradeTime");
                if (grpTime != null)
                {
                    UpdateContentsGroup(window, "5511_GRP_UpgradeTime", grpTime.VarKeyName, grpTime.VarkeyValue);
                    SGTimer.CancelReserveFunctions("Update_5511_GRP_UpgradeTime");
                    SGTimer.ReserveFunctions(1.0f, "Update_5511_GRP_UpgradeTime", null);
                }
            }
            else
            {
                // At zero, the full castle redraw switches back to the idle group. That path
                // reserves no timer, so this is the last tick.
                Update_5511_WIN_AgitCastle(window, window.VarkeyValue);
            }
        }

        // 캐릭터 채굴장
        private void Delete_5512_WIN_AgitMine()
        {
            string strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5512_WIN_AgitMine");
            DeleteGUIObject(strPath);           
        }
        // 캐릭터 채굴공장
        private void Delete_5513_WIN_AgitWorkshop()
        {
            string strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5513_WIN_AgitWorkshop");
            DeleteGUIObject(strPath);
        }

        /// <summary>
        /// Fills four rows whose job types are consecutive from baseJobType. Row i shows the state
        /// of job baseJobType + i. For example, with base 200 the rows show jobs 200, 201, 202 and
        /// 203. Each row's data value is the slot state cast to long.
        /// </summary>
        private void Update_GAgitBld_TXT_MainList(BitTextureTable table, long agitBldg, JOB_TYPE baseJobType)
        {
            bool isActiveRemainTime = false;
            table.InitDataWithoutDelete();
            table.IntKeyVarName = (int)baseJobType;

            for (int i = 0; i < 4; ++i)
            {
                GABldInSlotState state = GetSlotState(table, (JOB_TYPE)((int)baseJobType + i), agitBldg, 0, i);
                table.AddData(i, null, (long)state, SortingDataType.SDT_Normal, true);

                if (state == GABldInSlotState.Slot_Active)
                {
                    isActiveRemainTime = true;
                }
            }
            table.ReMakeTable();

            // If any row is active, this starts the remain-time chain and passes the base type in
            // a hash under the key "JobTpye". Cancelling by name first keeps a rebuild from
            // leaving two chains under the same name.
            if (isActiveRemainTime == true)
            {
                // 임시로 1초 단위로 활성화한다.
                SGTimer.CancelReserveFunctions("Update_GldAgitTXTInRemainTime");
                SGTimer.ReserveFunctions(1.0f, "Update_GldAgitTXTInRemainTime", CSPlayer.Hash("JobTpye", (long)baseJobType));
            }
        }

        // 남은 시간만 업데이트 하게 한다.
        public void Update_GldAgitTXTInRemainTime(long baseJobType)
        {
            // Maps the base job type back to its window, table and time label. 100 is the mine
            // list; 200 and 300 are the workshop's decompose and make lists. Any other value
            // returns before touching a window, which ends the chain.
            string strRootPath = null;
            string strTextTablePath = null;
            string strTimeLabelPath = null;
            if (baseJobType == 100)
            {
                strRootPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5512_WIN_AgitMine");
                strTextTablePath = "5512_TXT_MiningList";
                strTimeLabelPath = "5512_LBL_MiningTime";
            }
            else if (baseJobType == 200)
            {
                strRootPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5513_WIN_AgitWorkshop");
                strTextTablePath = "5513_TXT_DecomposeList";
                strTimeLabelPath = "5513_LBL_DecomposeTime";
            }
            else if (baseJobType == 300)
            {
                strRootPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5513_WIN_AgitWorkshop");
                strTextTablePath = "5513_TXT_MakeList";
                strTimeLabelPath = "5513_LBL_MakeTime";
            }
            else
            {
                return;
            }

            BitWindow win = FindGUIWindow(strRootPath);
            if (win == null)
            {
                return;
            }

            BitTextureTable table = win.GetControlByType<BitTextureTable>(strTextTablePath);
            if (table == null)
            {
                return;
            }

            // The window's key value is the building value that every row's state is queried with,
            // the same value the main list was filled with.
            long curAgitBldg = win.VarkeyValue;

            // The active flags from the previous tick are kept per base type across ticks. The
            // first tick for a type starts with all four flags false, so no slot counts as just
            // finished on that tick.
            bool[] prevSlotActives;
            if (_agitSlotActivePrev.TryGetValue(baseJobType, out prevSlotActives) == false)
            {
                prevSlotActives = new bool[4];
                _agitSlotActivePrev[baseJobType] = prevSlotActives;
            }

            bool curAnySlotActive = false;
            bool prevAnySlotActive = false;

            // A row without a group or a time label is skipped and keeps its stored flag
            // unchanged.
            for (int i = 0; i < 4; ++i)
            {
                BitGroup slotGroup = table.GetChild(i, (int)BSCommon.GALoopRow.LoopRowStart);
                if (slotGroup != null)
                {
                    BitLabel lblTime = slotGroup.GetControlByTypeOfContainer<BitLabel>(strTimeLabelPath);
                    if (lblTime != null)
                    {
                        // 현재 상태를 확인한다.
                        GABldInSlotState currState = GetSlotState(table, (JOB_TYPE)((int)baseJobType + i), curAgitBldg, 0, i);

                        // 상태에 따라서 시간을 갱신해 준다.
                        UpdateContentsControl(lblTime, null, baseJobType, (long)currState, i);

                        // prevAnySlotActive is set only by a row that was active on the last tick
                        // and is not active now, that is, a job that just ended. For example,
                        // flags {true, true, false, false} becoming {false, true, false, false}
                        // set both prevAnySlotActive and curAnySlotActive.
                        bool currSlotActive = (currState == GABldInSlotState.Slot_Active);
                        if (currSlotActive)
                        {
                            curAnySlotActive = true;
                        }
                        else if (prevSlotActives[i])
                        {
                            prevAnySlotActive = true;
                        }

                        prevSlotActives[i] = currSlotActive;
                    }
                }
            }


            // There are three outcomes. If a row is still active and another just ended, the whole
            // window is redrawn and ticking continues. If a row is active and none ended, ticking
            // simply continues. If no row is active, the window is redrawn once and nothing is
            // reserved, so the chain stops.
            if (curAnySlotActive == true)
            {
                if (prevAnySlotActive == true)
                {
                    // 활성화 상태였던 슬롯이 끝나면 갱신한다. (뒤의 슬롯 상태 목록 표시 용도)
                    Update_GAgitBld_WIN_AgitMineAndWorkshop(win, curAgitBldg, win.VarKeyName);
                }

                // 다음 갱신을 예약한다.
                SGTimer.ReserveFunctions(1.0f, "Update_GldAgitTXTInRemainTime", CSPlayer.Hash("JobTpye", baseJobType));
            }
            else
            {
                // 활성화 상태에 있던게 없음으로 바뀌었다면 무조건 1번 갱신해준다.
                Update_GAgitBld_WIN_AgitMineAndWorkshop(win, curAgitBldg, win.VarKeyName);
            }            

        }
        /// <summary>
        /// Redraws a mine or workshop window for the given tab. Like the castle, it needs the slot
        /// component on the window root and returns without it.
        /// </summary>
        public void Update_GAgitBld_WIN_AgitMineAndWorkshop(BitWindow window, long agitBldg, long tabNumber)
        {
            GameObject go = GetRootGameObject(window);
            AgitBldgInfo agitInfo = (AgitBldgInfo)go.GetComponent(typeof(AgitBldgInfo));
            if (agitInfo == null)
            {
                return;
            }

            UpdateContents(window, tabNumber, agitBldg);
        }

        /// <summary>
        /// Lists the guild members in ascending order of the value tied to this building. A
        /// negative key from the building lookup returns before the table is cleared, so the old
        /// rows stay.
        /// </summary>
        private void Update_GAgitBld_TXT_RankList(BitTextureTable table, long keyValue)
        {
            List<long> guildClanRank = null;
            long memberRankTabKeyValue = GetstrBldExpKeyNameByAgitBldID(keyValue);
            if (memberRankTabKeyValue < 0)
            {
                return;
            }
            guildClanRank = GuildManager.Instance.GetMyGuildInMemberListAscendValue(memberRankTabKeyValue);
            // Rows are numbered 0 to n-1 in list order. The building value is kept on the table as
            // its key name.
            table.InitDataWithoutDelete();
            table.IntKeyVarName = keyValue;
            for (int i = 0; i < guildClanRank.Count; ++i)
            {
                table.AddData(i, null, guildClanRank[i], SortingDataType.SDT_Normal, true);
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Deletes all three building windows. OnStatusGuildAgit calls this before adding the
        /// requested window, so that window is created anew.
        /// </summary>
        void Delete_Win_GuildAgitBld()
        {
            Delete_5511_WIN_AgitCastle();
            Delete_5512_WIN_AgitMine();
            Delete_5513_WIN_AgitWorkshop();
        }

        /// <summary>
        /// Picks the window and its info group by building type. The dungeon uses the guild-dungeon
        /// window and its basic-info group instead of an info group of the same pattern.
        /// </summary>
        public void Update_GuildAgitBld_GaugeExp(long agitBldg)
        {
            string strViewWindow = null;
            string strStructurePath = null;

            if (agitBldg == (long)BSCommon.GAAgitBldgType.Bldg_Castle)
            {
                strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5511_WIN_AgitCastle");
                strStructurePath = "5511_GRP_Info";
            }
            else if (agitBldg == (long)BSCommon.GAAgitBldgType.Bldg_Mine)
            {
                strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5512_WIN_AgitMine");
                strStructurePath = "5512_GRP_Info";
            }
            else if (agitBldg == (long)BSCommon.GAAgitBldgType.Bldg_Workshop)
            {
                strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5513_WIN_AgitWorkshop");
                strStructurePath = "5513_GRP_Info";
            }
            else if (agitBldg == (long)BSCommon.GAAgitBldgType.Bldg_Dungeon)
            {
                strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5510_WIN_GuildDungeon");
                strStructurePath = "5510_GRP_BasicInfo";
            }
            BitWindow view = FindGUIWindow(strViewWindow);
            if (view != null)
            {
                BitGroup grpInfo = view.GetControlByType<BitGroup>(strStructurePath);
                // The group is redrawn with its own key name and value, and only while it is
                // visible. A hidden group is left as it is.
                if (grpInfo.Visible == true)
                {
                    UpdateContentsGroup(view, strStructurePath, grpInfo.VarKeyName, grpInfo.VarkeyValue);
                }
            }
        }

        public void OnStatusGuildAgit(int length, byte[] buffer)
        {
            // The packet holds a header followed by slot records laid back to back. Records are
            // read until offset reaches length.
            int offset = 0;

            // The header holds two little-endian-as-platform Int32 values, the building type and
            // then the tab asked for, read in that order; each read moves the offset by 4 bytes.
            int agitType = BitConverter.ToInt32(buffer, offset);
            offset += sizeof(Int32);
            int slotCount = BitConverter.ToInt32(buffer, offset);
            offset += sizeof(Int32);

            // Arena, battlefield and guild war statuses return here, before any building window is
            // deleted or added.
            string strPath = null;
            if (agitType == (int)BSCommon.GAAgitBldgType.Bldg_Castle)
            {
                strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5511_WIN_AgitCastle");
            }
            else if (agitType == (int)BSCommon.GAAgitBldgType.Bldg_Mine)
            {
                strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5512_WIN_AgitMine");
            }
            else if (agitType == (int)BSCommon.GAAgitBldgType.Bldg_Workshop)
            {
                strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5513_WIN_AgitWorkshop");
            }
            else if (agitType == (int)BSCommon.GAAgitBldgType.Bldg_Arena)
            {
                return;
            }
            else if (agitType == (int)BSCommon.GAAgitBldgType.Bldg_Battlefield)
            {
                return;
            }
            else if (agitType == (int)BSCommon.GAAgitBldgType.Bldg_GuildWar)
            {
                return;
            }

            // The building windows are deleted before the new one is added. The AgitBldgInfo
            // component added below therefore starts empty and holds only this packet's slots.
            Delete_Win_GuildAgitBld();

            // The window is built without its initial update pass. The slots are attached first,
            // and the view controller's tab selection follows.
            BitWindow window = AddGUIObjectWithoutUpdate(strPath);
            // The slot component goes on the window's root object, which is where every updater in
            // this class reads it from.
            GameObject go = GetRootGameObject(window);
            if (go == null)
            {
                return;
            }

            AgitBldgInfo agitInfo = (AgitBldgInfo)go.AddComponent(typeof(AgitBldgInfo));
            // Each FromBinary call returns the offset just past its record, and the loop stops
            // once that offset reaches length. For example, a length of 8 covers only the header
            // and leaves an empty slot list.
            while (offset < length)
            {
                AgitBldgSlot slot = new AgitBldgSlot();
                offset = slot.FromBinary(offset, buffer);
                agitInfo.AddSlot(slot);
            }

			// The castle and the mine always open on their first tab. The workshop chooses its tab
			// from the second header value, as described above.
			if (agitType == (int)BSCommon.GAAgitBldgType.Bldg_Castle)
			{
				BitToggle tab = window.GetControlByType<BitToggle>("5511_TAB_01");
				GuildAgitCastleViewController.Instance.SelectGuildAgitCastleViewMenu(tab, agitType);
			}
			else if (agitType == (int)BSCommon.GAAgitBldgType.Bldg_Mine)
			{
				BitToggle tab = window.GetControlByType<BitToggle>("5512_TAB_01");
				GuildAgitMineViewController.Instance.SelectGuildAgitMineViewMenu(tab, agitType);
			}
			else if (agitType == (int)BSCommon.GAAgitBldgType.Bldg_Workshop)
			{
				string strTabName = "5513_TAB_01";
				// The workshop opens the tab asked for: 1 (making) the second tab, any other the
				// first, and the number is passed to the view controller as its tab.
				if (slotCount == 1)
				{
					strTabName = "5513_TAB_02";
				}
				BitToggle tab = window.GetControlByType<BitToggle>(strTabName);
				GuildAgitWorkshopViewController.Instance.SelectGuildAgitWorkshopViewMenu(tab, agitType, slotCount);
			}		
        }

        public void OnUpdateStatusGuildAgit(AgitBldgSlot slot)
        {
            string strPath = null;

            // A single slot update is routed by job type. JOB_BASE goes to the castle, the mine
            // range to the mine window and the workshop range to the workshop window. Anything
            // else is only logged, in debug builds.
            if (slot.jobType == JOB_TYPE.JOB_BASE)
            {
                strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5511_WIN_AgitCastle");
            }
            else if (slot.jobType >= JOB_TYPE.JOB_MINE_IRON && slot.jobType <= JOB_TYPE.JOB_MINE_BLUESTONE)
            {
                strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5512_WIN_AgitMine");
            }
            else if (slot.jobType >= JOB_TYPE.JOB_WORKSHOP_SPEEDBOOST_IMMEDIATELY && slot.jobType <= JOB_TYPE.JOB_WORKSHOP_RANDEFFECT12)
            {
                strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5513_WIN_AgitWorkshop");
            }
            else
            {
                // 알수 없는 n번째 슬롯이다.
                if (CSUtils.IsDebug() == true)
                {
                    Debug.Log(slot.jobType);
                }
                return;
            }

            // If the matching window is not open, the update is dropped. It is not stored anywhere
            // for later.
            BitWindow window = FindGUIWindow(strPath);
            if (window == null)
            {
                return;
            }

            GameObject go = GetRootGameObject(window);
            AgitBldgInfo agitInfo = (AgitBldgInfo)go.GetComponent(typeof(AgitBldgInfo));
            if (agitInfo == null)
            {
                return;
            }
            // The stored slots are updated first, so the redraw below reads the new state.
            agitInfo.UpdateSlot(slot);

            // A castle update goes through Update_5511_WIN_AgitCastle, which also restarts or
            // stops the upgrade countdown. Mine and workshop updates redraw the window's current
            // tab.
            if (slot.jobType == JOB_TYPE.JOB_BASE)
            {
                Update_5511_WIN_AgitCastle(window, window.VarkeyValue);
            }
            else if (slot.jobType >= JOB_TYPE.JOB_MINE_IRON && slot.jobType <= JOB_TYPE.JOB_WORKSHOP_RANDEFFECT12)
            {
                Update_GAgitBld_WIN_AgitMineAndWorkshop(window, window.VarkeyValue, window.VarKeyName);
            }
        }



        
        public void Open5906_WIN_AWarAlert()
        {
            // The alert opens only when it is not already showing. Its deletion is reserved 120
            // seconds later in that case only, so opening it again while it shows does not extend
            // the time.
            string strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5906_WIN_AWarAlert");
            BitWindow window = FindGUIWindow(strViewWindow);
            if (window == null)
            {
                window = AddGUIObject(strViewWindow, 0, 0);
                float time = 120f;
                SGTimer.ReserveFunctions(time, "Delete5906_WIN_AWarAlert", null);
            }
        }

        public void Open_5515_WIN_AgitBoard()
        {
            // When newly added, the board is built without its update pass and its first tab is
            // handed to the board view controller. A board that is already open is left alone.
            string strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5515_WIN_AgitBoard");
            BitWindow window = FindGUIWindow(strViewWindow);
            if (window == null)
            {
                window = AddGUIObjectWithoutUpdate(strViewWindow);
                BitToggle tab = window.GetControlByType<BitToggle>("5515_TAB_01");
                GuildAgitBoardViewController.Instance.SelectGuildAgitBoardViewMenu(tab);
            }
        }


        public void Update_5515_WIN_AgitBoard(BitWindow window)
        {            
            // Redraws the board contents with tab number 21017 for the player's own guild, then
            // refreshes the flag-war log with a refresh page request.
            long guildID = GuildManager.Instance.GetMyGuildID();
            UpdateContents(window, 21017, guildID);
            Update_5515_GRP_LogPageSelect(window, PageDataInven.RequestPageType.RPType_Refresh);
        }

        // 깃발 점령전 페이지 slot에 대한 갱신 추가
        private void Update_5515_GRP_LogPageSelect(BitWindow window, PageDataInven.RequestPageType pageType)
        {
            BitLabel logLable = window.GetControlByType<BitLabel>("5515_TXO_Log");
            // Only a visible log label is refreshed. When the label is hidden, the page buttons
            // and the page label also keep their current state.
            if (logLable != null && logLable.Visible == true)
            {                
                logLable.Text = CSContentsLogManager.Instance.GetGuildFlagLog(pageType);

                // Before is disabled at or below the minimum page, and Next is disabled exactly at
                // the last page. For example, page 3 of 3 enables Before, disables Next and shows
                // "3 / 3".
                int currentPageNum, maxNum;
                CSContentsLogManager.Instance.GetInven_PageNumber(ContentsLogType.GUILDFLAGWAR, out currentPageNum, out maxNum);

                // 페이지 넘기기 버튼 활성화 체크
                if (currentPageNum <= (int)PageDataInven.SetPageNumber.MIN_PAGE)
                {
                    window.SetEnableControl<BitButton>("5515_BTN_Before", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5515_BTN_Before", true);
                }

                if (currentPageNum == maxNum)
                {
                    window.SetEnableControl<BitButton>("5515_BTN_Next", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5515_BTN_Next", true);
                }

                // 현재 페이지 / 마지막 페이지
                BitLabel pageNumberLabel = window.GetControlByType<BitLabel>("5515_LBL_PageNumber");
                if (pageNumberLabel != null)
                {
                    pageNumberLabel.Text = currentPageNum.ToString() + " / " + maxNum.ToString();
                }
            }
        }

        private void Update_5515_TXT_GRankList(BitTextureTable table, int maxCount)
        {
            // A maxCount of zero or less means no limit. For example, with 10 guilds and maxCount
            // 5, only rows 0 to 4 are added.
            List<long> guildFlagWarranklist = GuildManager.Instance.GetguildFlagwarRankGuildIDList();
            table.InitDataWithoutDelete();

            for (int i = 0; i < guildFlagWarranklist.Count; ++i)
            {
                if (maxCount > 0 && i >= maxCount)
                {
                    break;
                }

                table.AddData(i, null, guildFlagWarranklist[i], SortingDataType.SDT_Normal, true);
            }
            table.ReMakeTable();
        }

        private void Update_5515_TXT_PRankList(BitTextureTable table, int maxCount)
        {
            // Uses the same member ranking call as the building rank list, with the fixed key
            // 24172, and the same maxCount rule.
            List<long> clanRank = GuildManager.Instance.GetMyGuildInMemberListAscendValue(24172);
            table.InitDataWithoutDelete();

            for (int i = 0; i < clanRank.Count; ++i)
            {
                if (maxCount > 0 && i >= maxCount)
                {
                    break;
                }

                table.AddData(i, null, clanRank[i], SortingDataType.SDT_Normal, true);
            }
            table.ReMakeTable();
        }

        // 꼬시기 윈도우
        public void Open_5516_WIN_AgitResolution()
        {
            // Setup happens only when the window is newly added. An already open window keeps its
            // current material slots.
            string strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution");
            BitWindow window = FindGUIWindow(strViewWindow);
            if (window == null)
            {
                window = AddGUIObject(strViewWindow, 0, 0);

                BitTextField commander_Search = window.GetControlByType<BitTextField>("5516_TXF_Search");
                window.GetDefaultSelectedKeyValueInTable("5516_TXT_TargetCmdList");

                // The reward button is refreshed once, right after the window is created.
                Update_5516_BTN_Reward(window);
            }
        }

        public void Open_5802_WIN_AgitResolution()
        {
            // Follows the same open-once pattern as Open_5516_WIN_AgitResolution for the MOS
            // special window, without the reward refresh.
            string strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5802_WIN_MOSSpecial");
            BitWindow window = FindGUIWindow(strViewWindow);
            if (window == null)
            {
                window = AddGUIObject(strViewWindow, 0, 0);
                window.GetDefaultSelectedKeyValueInTable("5802_TXT_TargetCmdList");
            }
        }

        public void Open_6010_WIN_FormSpecial()
        {
            // Follows the same open-once pattern for the form special window, reading the default
            // of its target commander table.
            string strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/6010_WIN_FormSpecial");
            BitWindow window = FindGUIWindow(strViewWindow);
            if (window == null)
            {
                window = AddGUIObject(strViewWindow, 0, 0);
                window.GetDefaultSelectedKeyValueInTable("6010_TXT_TargetCmdList");
            }
        }

        void Delete_5516_WIN_AgitResolution()
        {
            // The close methods resolve the same paths their open methods use, so each deletes
            // exactly the window its open method created.
            string strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution");
            DeleteGUIObject(strViewWindow);
        }
        void Delete_5802_WIN_AgitResolution()
        {
            string strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5802_WIN_MOSSpecial");
            DeleteGUIObject(strViewWindow);
        }
        void Delete_6010_WIN_FormSpecial()
        {
            string strViewWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/6010_WIN_FormSpecial");
            DeleteGUIObject(strViewWindow);
        }
        /// <summary>
        /// The control's parent is the slot group being dropped on, and that group's parent is the
        /// material group that holds all slots and their move component.
        /// </summary>
        public void OnDrop_5516_BOX_Material(BitControl control, long cmdID, bool isInsert)
        {
            BitWindow win = GetWindow(control);
            if (win == null)
            {
                return;
            }

            BitGroup grpItem = control.Parent as BitGroup;
            if (grpItem == null)
            {
                return;
            }

            BitGroup grpMaterial = grpItem.Parent as BitGroup;
            if (isInsert == true)
            {
                // Only an attachable commander is considered. Any other commander is ignored and
                // nothing changes.
                if (CSPlayer.Instance.IsAttachableCommander(cmdID) == true)
                {
                    LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
                    long originType = cmd.GetVarValue(22157L);

                    long serverKey = 0;
                    long cmdApproved;
                    bool isMine = false;
                    long replacedCmdID = 0;

                    // The material group's key and value, together with the slot's value read as a
                    // GaResolutionValueType, select the table row for this particular slot.
                    long matBaseKey = grpMaterial.VarKeyName;
                    long matBaseValue = grpMaterial.VarkeyValue;

                    // Resolution 서버용 테이블에서 특별 ㅣ 리졸루션을 찾는다.
                    if (CSVDataParser.Instance.GetGaResolution_Mat(matBaseKey, matBaseValue
                                                                    , (GaResolutionValueType)grpItem.VarkeyValue
                                                                    , out cmdApproved) == true)
                    {
                        // When the table has an entry, the commander qualifies only if its 22157
                        // value equals the approved value. Only then is its 22165 value read for
                        // the warning below.
                        if (originType == cmdApproved)
                        {        
                            cmd.GetData(22165L, out serverKey);
                            isMine = true;
                        }
                    }
                    else if (cmdApproved == cmd.GetOriginCMDID())    // Resolution 서버용 테이블엔 특별 꼬시기가 존재하지 않는다.
                    {
                        // When there is no table entry, the commander's origin id is compared with
                        // whatever value the lookup left in cmdApproved.
                        isMine = true;
                    }

                    // 드랍 가능 여부 판단 및 교체될 커맨더 확인
                    if (grpMaterial != null)
                    {
                        ActionGaResolutionMove moveSys = grpMaterial.GetComponent(typeof(ActionGaResolutionMove)) as ActionGaResolutionMove;
                        // Scans every slot type from Str up to, but not including, End. A
                        // commander already in any slot blocks the drop. A commander sitting in
                        // the target slot itself, matched by object name, is recorded as the one
                        // being replaced.
                        for (int i = (int)GaResolutionValueType.GaResolutionValueType_Str; i < (int)GaResolutionValueType.GaResolutionValueType_End; ++i)
                        {
                            BitGroup slot;
                            if (moveSys.GetGroup(i, out slot) == true)
                            {
                                // 타입 + Str or Int or Hp or Avd
                                if (slot.VarKeyName > 0 && slot.VarKeyName == cmdID)
                                {
                                    isMine = false;
                                    break;
                                }
                                else if (slot.name == grpItem.name && slot.VarKeyName > 0)
                                {
                                    replacedCmdID = slot.VarKeyName;
                                }
                            }
                        }
                    }

                    // Resolution 넣기...
                    if (isMine == true)
                    {
                        // A value of 2 only adds a warning message; the commander is still placed.
                        if(serverKey == 2)
                        {
                            MsgSystem.Instance.OnMsg("NSYS_RESOLUTION_WARNING", cmd.GetOriginCMDID());
                        }
                        Update_5516_GRP_Material(grpItem, cmdID);
                        // For example, dropping commander 7 on a slot holding 5 sets replacedCmdID
                        // to 5. The slot then holds 7, and commander 5's row in the commander list
                        // is refreshed.
                        if (replacedCmdID > 0)
                        {
                            Update_MyCmdStateInTXTMyCmdList(GetWindow(control), replacedCmdID);
                        }
                    }
                }
            }
            else
            {
                // When isInsert is false, the slot is written with 0, and the commander's row in
                // the list is refreshed so it shows as free again.
                Update_5516_GRP_Material(grpItem, 0);
                Update_MyCmdStateInTXTMyCmdList(GetWindow(control), cmdID);
            }
        }

        
        /// <summary>
        /// Same flow as OnDrop_5516_BOX_Material. The approved commander comes from
        /// GetMosSpecial_Mat, and the 5802 slot and list updaters are used.
        /// </summary>
        public void OnDrop_5802_BOX_Material(BitControl control, long cmdID, bool isInsert)
        {
            BitWindow win = GetWindow(control);
            if (win == null)
            {
                return;
            }

            BitGroup grpItem = control.Parent as BitGroup;
            if (grpItem == null)
            {
                return;
            }

            BitGroup grpMaterial = grpItem.Parent as BitGroup;
            if (isInsert == true)
            {
                if (CSPlayer.Instance.IsAttachableCommander(cmdID) == true)
                {
                    LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
                    long originType = cmd.GetVarValue(22157L);

                    long serverKey = 0;
                    long cmdApproved;
                    bool isMine = false;
                    long replacedCmdID = 0;

                    long matBaseKey = grpMaterial.VarKeyName;
                    long matBaseValue = grpMaterial.VarkeyValue;

                    // Resolution 서버용 테이블에서 특별 ㅣ 리졸루션을 찾는다.
                    if (CSVDataParser.Instance.GetMosSpecial_Mat(matBaseKey, matBaseValue
                                                                    , (GaResolutionValueType)grpItem.VarkeyValue
                                                                    , out cmdApproved) == true)
                    {
                        // Only a table match reads the 22165 value, so the warning can appear only
                        // on that path and never on the origin-id path below.
                        if (originType == cmdApproved)
                        {
                            cmd.GetData(22165L, out serverKey);
                            isMine = true;
                        }
                    }
                    else if (cmdApproved == cmd.GetOriginCMDID())    // Resolution 서버용 테이블엔 특별 꼬시기가 존재하지 않는다.
                    {
                        isMine = true;
                    }

                    // 드랍 가능 여부 판단 및 교체될 커맨더 확인
                    if (grpMaterial != null)
                    {
                        ActionGaResolutionMove moveSys = grpMaterial.GetComponent(typeof(ActionGaResolutionMove)) as ActionGaResolutionMove;
                        for (int i = (int)GaResolutionValueType.GaResolutionValueType_Str; i < (int)GaResolutionValueType.GaResolutionValueType_End; ++i)
                        {
                            BitGroup slot;
                            if (moveSys.GetGroup(i, out slot) == true)
                            {
                                // 타입 + Str or Int or Hp or Avd
                                if (slot.VarKeyName > 0 && slot.VarKeyName == cmdID)
                                {
                                    // A duplicate anywhere in the group stops the scan and leaves
                                    // both the slot and the list untouched.
                                    isMine = false;
                                    break;
                                }
                                else if (slot.name == grpItem.name && slot.VarKeyName > 0)
                                {
                                    replacedCmdID = slot.VarKeyName;
                                }
                            }
                        }
                    }

                    // Resolution 넣기...
                    if (isMine == true)
                    {
                        if (serverKey == 2)
                        {
                            MsgSystem.Instance.OnMsg("NSYS_RESOLUTION_WARNING", cmd.GetOriginCMDID());
                        }
                        Update_5802_GRP_Material(grpItem, cmdID);
                        if (replacedCmdID > 0)
                        {
                            Update_MyCmdStateInTXTMyCmdList_5802(GetWindow(control), replacedCmdID);
                        }
                    }
                }
            }
            else
            {
                Update_5802_GRP_Material(grpItem, 0);
                Update_MyCmdStateInTXTMyCmdList_5802(GetWindow(control), cmdID);
            }
        }

        /// <summary>
        /// Same flow as OnDrop_5802_BOX_Material, including the GetMosSpecial_Mat lookup, with the
        /// 6010 slot and list updaters.
        /// </summary>
        public void OnDrop_6010_BOX_Material(BitControl control, long cmdID, bool isInsert)
        {
            BitWindow win = GetWindow(control);
            if (win == null)
            {
                return;
            }
            BitGroup grpItem = control.Parent as BitGroup;
            if (grpItem == null)
            {
                return;
            }
            BitGroup grpMaterial = grpItem.Parent as BitGroup;
            if (isInsert == true)
            {
                if (CSPlayer.Instance.IsAttachableCommander(cmdID) == true)
                {
                    LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
                    long originType = cmd.GetVarValue(22157L);

                    long serverKey = 0;
                    long cmdApproved;
                    bool isMine = false;
                    long replacedCmdID = 0;

                    long matBaseKey = grpMaterial.VarKeyName;
                    long matBaseValue = grpMaterial.VarkeyValue;

                    // Resolution 서버용 테이블에서 특별 ㅣ 리졸루션을 찾는다.
                    if (CSVDataParser.Instance.GetMosSpecial_Mat(matBaseKey, matBaseValue
                                                                    , (GaResolutionValueType)grpItem.VarkeyValue
                                                                    , out cmdApproved) == true)
                    {
                        if (originType == cmdApproved)
                        {
                            cmd.GetData(22165L, out serverKey);
                            isMine = true;
                        }
                    }
                    else if (cmdApproved == cmd.GetOriginCMDID())    // Resolution 서버용 테이블엔 특별 꼬시기가 존재하지 않는다.
                    {
                        isMine = true;
                    }

                    // 드랍 가능 여부 판단 및 교체될 커맨더 확인
                    if (grpMaterial != null)
                    {
                        ActionGaResolutionMove moveSys = grpMaterial.GetComponent(typeof(ActionGaResolutionMove)) as ActionGaResolutionMove;
                        for (int i = (int)GaResolutionValueType.GaResolutionValueType_Str; i < (int)GaResolutionValueType.GaResolutionValueType_End; ++i)
                        {
                            BitGroup slot;
                            if (moveSys.GetGroup(i, out slot) == true)
                            {
                                // 타입 + Str or Int or Hp or Avd
                                if (slot.VarKeyName > 0 && slot.VarKeyName == cmdID)
                                {
                                    isMine = false;
                                    break;
                                }
                                else if (slot.name == grpItem.name && slot.VarKeyName > 0)
                                {
                                    // If the same target slot is matched more than once, the last
                                    // match wins. Only a commander with an id above 0 counts as
                                    // occupying a slot.
                                    replacedCmdID = slot.VarKeyName;
                                }
                            }
                        }
                    }

                    // Resolution 넣기...
                    if (isMine == true)
                    {
                        if (serverKey == 2)
                        {
                            MsgSystem.Instance.OnMsg("NSYS_RESOLUTION_WARNING", cmd.GetOriginCMDID());
                        }
                        Update_6010_GRP_Material(grpItem, cmdID);
                        if (replacedCmdID > 0)
                        {
                            Update_MyCmdStateInTXTMyCmdList_6010(GetWindow(control), replacedCmdID);
                        }
                    }
                }
            }
            else
            {
                // Removal takes the same steps as in the 5516 and 5802 handlers: the slot is
                // cleared to 0 and the commander's list row is refreshed.
                Update_6010_GRP_Material(grpItem, 0);
                Update_MyCmdStateInTXTMyCmdList_6010(GetWindow(control), cmdID);
            }
        }

        /// <summary>
        /// Right-click places the commander without a drop target. The first empty slot it
        /// qualifies for is chosen from the window's material group.
        /// </summary>
        public void OnRightClicked_5516_BOX_Material(BitControl control, long cmdID)
        {
            BitWindow win = GetWindow(control);
            if (win == null)
            {
                return;
            }

            if (CSPlayer.Instance.IsAttachableCommander(cmdID) == false)
            {
                return;
            }

            LanvoTra.PlayerData.Commander targetCmd = CSPlayer.Instance.GetCommander(cmdID);
            // Here originType holds the origin commander id and serverKey holds the 22157 value.
            // The table match below compares serverKey, and the fallback compares originType.
            long originType = targetCmd.GetOriginCMDID();
            long serverKey = targetCmd.GetVarValue(22157L);

            bool isLoyaltyEmpty = true;
            long cmdApproved;
            long serverLoyalty = 0;
            BitGroup grp = null;
            BitGroup grpMaterial = win.GetControlByType<BitGroup>("5516_GRP_Material");
            if (grpMaterial != null)
            {
                ActionGaResolutionMove moveSys = grpMaterial.GetComponent(typeof(ActionGaResolutionMove)) as ActionGaResolutionMove;
                // Slots are tried in type order starting from Str, and the first qualifying empty
                // slot ends the scan. For example, if Str is filled and Int's entry approves this
                // commander, Int is chosen and the slots after it are not examined.
                for (int i = (int)GaResolutionValueType.GaResolutionValueType_Str; i < (int)GaResolutionValueType.GaResolutionValueType_End; ++i)
                {
                    BitGroup slot;
                    if (moveSys.GetGroup(i, out slot) == true)
                    {
                        // 커맨더 존재 중복 여부
                        if (slot.VarKeyName > 0 && slot.VarKeyName == cmdID)
                        {
                            // A slot already holding this commander ends the scan, and nothing is
                            // placed.
                            isLoyaltyEmpty = false;
                            break;
                        }
                        // 타입 + Str or Int or Hp or Avd
                        else if (slot.VarKeyName == 0)
                        {
                            // For an empty slot, a table entry requires the 22157 value to match
                            // and also reads the 22165 value. Without an entry, the origin id must
                            // equal the value the lookup left in cmdApproved.
                            if (CSVDataParser.Instance.GetGaResolution_Mat(grpMaterial.VarKeyName, grpMaterial.VarkeyValue, (GaResolutionValueType)i, out cmdApproved) == true)
                            {
                                if (serverKey == cmdApproved)
                                {
                                    grp = slot;
                                    targetCmd.GetData(22165L, out serverLoyalty);
                                    break;
                                }
                            }
                            else if (originType == cmdApproved)
                            {
                                grp = slot;
                                break;
                            }
                        }
                    }
                }
            }

            if (isLoyaltyEmpty == true)
            {
                // The warning needs both a chosen slot and a 22165 value of 2.
                if (grp != null && serverLoyalty == 2)
                {
                    MsgSystem.Instance.OnMsg("NSYS_RESOLUTION_WARNING", originType);
                }
                Update_5516_GRP_Material(grp, cmdID);
            }
        }

        /// <summary>
        /// Same selection as OnRightClicked_5516_BOX_Material, using GetMosSpecial_Mat and the 5802
        /// material group and updater.
        /// </summary>
        public void OnRightClicked_5802_BOX_Material(BitControl control, long cmdID)
        {
            BitWindow win = GetWindow(control);
            if (win == null)
            {
                return;
            }

            if (CSPlayer.Instance.IsAttachableCommander(cmdID) == false)
            {
                return;
            }

            LanvoTra.PlayerData.Commander targetCmd = CSPlayer.Instance.GetCommander(cmdID);
            long originType = targetCmd.GetOriginCMDID();
            long serverKey = targetCmd.GetVarValue(22157L);

            bool isLoyaltyEmpty = true;
            long cmdApproved;
            long serverLoyalty = 0;
            BitGroup grp = null;
            BitGroup grpMaterial = win.GetControlByType<BitGroup>("5802_GRP_Material");
            if (grpMaterial != null)
            {
                ActionGaResolutionMove moveSys = grpMaterial.GetComponent(typeof(ActionGaResolutionMove)) as ActionGaResolutionMove;
                for (int i = (int)GaResolutionValueType.GaResolutionValueType_Str; i < (int)GaResolutionValueType.GaResolutionValueType_End; ++i)
                {
                    BitGroup slot;
                    if (moveSys.GetGroup(i, out slot) == true)
                    {
                        // 커맨더 존재 중복 여부
                        if (slot.VarKeyName > 0 && slot.VarKeyName == cmdID)
                        {
                            isLoyaltyEmpty = false;
                            break;
                        }
                        // 타입 + Str or Int or Hp or Avd
                        else if (slot.VarKeyName == 0)
                        {
                            // The lookup is keyed by the loop's slot type i rather than by a
                            // clicked slot, because there is no target slot here.
                            if (CSVDataParser.Instance.GetMosSpecial_Mat(grpMaterial.VarKeyName, grpMaterial.VarkeyValue, (GaResolutionValueType)i, out cmdApproved) == true)
                            {
                                if (serverKey == cmdApproved)
                                {
                                    grp = slot;
                                    targetCmd.GetData(22165L, out serverLoyalty);
                                    break;
                                }
                            }
                            else if (originType == cmdApproved)
                            {
                                grp = slot;
                                break;
                            }
                        }
                    }
                }
            }

            if (isLoyaltyEmpty == true)
            {
                if (grp != null && serverLoyalty == 2)
                {
                    MsgSystem.Instance.OnMsg("NSYS_RESOLUTION_WARNING", originType);
                }
                Update_5802_GRP_Material(grp, cmdID);
            }
        }

        /// <summary>
        /// Same selection as OnRightClicked_5802_BOX_Material, using the 6010 material group and
        /// updater.
        /// </summary>
        public void OnRightClicked_6010_BOX_Material(BitControl control, long cmdID)
        {
            BitWindow win = GetWindow(control);
            if (win == null)
            {
                return;
            }

            if (CSPlayer.Instance.IsAttachableCommander(cmdID) == false)
            {
                return;
            }

            LanvoTra.PlayerData.Commander targetCmd = CSPlayer.Instance.GetCommander(cmdID);
            long originType = targetCmd.GetOriginCMDID();
            long serverKey = targetCmd.GetVarValue(22157L);

            bool isLoyaltyEmpty = true;
            long cmdApproved;
            long serverLoyalty = 0;
            BitGroup grp = null;
            BitGroup grpMaterial = win.GetControlByType<BitGroup>("6010_GRP_Material");
            if (grpMaterial != null)
            {
                ActionGaResolutionMove moveSys = grpMaterial.GetComponent(typeof(ActionGaResolutionMove)) as ActionGaResolutionMove;
                for (int i = (int)GaResolutionValueType.GaResolutionValueType_Str; i < (int)GaResolutionValueType.GaResolutionValueType_End; ++i)
                {
                    BitGroup slot;
                    if (moveSys.GetGroup(i, out slot) == true)
                    {
                        // 커맨더 존재 중복 여부
                        if (slot.VarKeyName > 0 && slot.VarKeyName == cmdID)
                        {
                            isLoyaltyEmpty = false;
                            break;
                        }
                        // 타입 + Str or Int or Hp or Avd
                        else if (slot.VarKeyName == 0)
                        {
                            if (CSVDataParser.Instance.GetMosSpecial_Mat(grpMaterial.VarKeyName, grpMaterial.VarkeyValue, (GaResolutionValueType)i, out cmdApproved) == true)
                            {
                                if (serverKey == cmdApproved)
                                {
                                    grp = slot;
                                    targetCmd.GetData(22165L, out serverLoyalty);
                                    break;
                                }
                            }
                            else if (originType == cmdApproved)
                            {
                                grp = slot;
                                break;
                            }
                        }
                    }
                }
            }

            // Placement happens only when the commander was not already found in a slot. The
            // placed slot is the one chosen by the scan above.
            if (isLoyaltyEmpty == true)
            {
                if (grp != null && serverLoyalty == 2)
                {
                    MsgSystem.Instance.OnMsg("NSYS_RESOLUTION_WARNING", originType);
                }
                Update_6010_GRP_Material(grp, cmdID);
            }
        }
    }
}

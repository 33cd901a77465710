/*
 * Button-click handlers for many windows. They cover auto battle, support requests,
 * recommender-name entry, guild territory entry and movement, territory decompose and manufacture,
 * the guild dungeon, gem and commander strengthening, and commander equipment. Each handler gets
 * the clicked BitControl, usually finds its window with GetWindow, and reads keys from the control
 * or window (VarkeyValue, VarKeyName), player data and CSV tables. It then sends a named MsgSystem
 * message, calls a request on CSPlayer, CSGameConnector or CSBackGroundViewController, or opens,
 * updates or deletes a window. Shared state passes between handlers through m_AutoBattleTargetID,
 * LastGDunFloor, CSPlayer.Instance.SourceKeyValue and CSUtils.Instance.TempString.
 */
using PlayerData = LanvoTra.PlayerData;
using LanvoTra;
using LanvoTra.PlayerData;
using System;
using System.Timers;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region 자동전투
        /// <summary>
        /// Fills the auto-battle count field with the largest allowed value. The source of that
        /// value depends on the appear type stored in the window's Param.
        /// </summary>
        public void ButtonClicked_5283_BTN_Max(BitControl source)
        {
            BitWindow bitWindow = GetWindow(source);
            // Without a window there is no field to update, so the click is ignored.
            if (bitWindow == null)
            {
                return;
            }
            long nAppearType;
            // The appear type comes from the window's own Param, not from the player data read by
            // the 5284 quick auto-battle handler.
            bitWindow.Param.GetValue(out nAppearType);
            long lValue = 0;
            if (nAppearType == 2) // 정예일 경우
            {
                // Appear type 2 reads account-level data 21169, with no battle target involved.
                lValue = CSPlayer.Instance.GetPlayerData(0, 21169);
            }
            else
                lValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(m_AutoBattleTargetID, 22203);
            // The chosen maximum replaces whatever count the field held.
            Update_5283_TXF_AutoBattleCount(bitWindow, lValue, true);
        }

        /// <summary>
        /// 자동전투 진행을 멈추는 버튼
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5284_BTN_End(BitControl source)
        {
            // Only sends the stop message. This handler does not close or change the progress
            // window.
            MsgSystem.Instance.OnMsg("NSYS_AUTOBATTLE_STOP");
        }

        /// <summary>
        ///  5284 자동전투 진행 상황을 진행하는 UI에서 퀵 자동전투를 하는 버튼
        /// </summary>
        public void ButtonClicked_5284_BTN_QuickAutoBattle(BitControl source)
        {
            // 남은 회차를 가져온다
            long autoBattleMaxRemainValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21173);
            // 전투 타입을 가져온다 2: 정예
            long nAppearType = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21172);
            // Only type 2 takes the 10-second wait; every other value, including 0, takes the
            // 5-second path.
            long autoBattleSecond = 0;
            if (nAppearType == 2)
            {
                autoBattleSecond = 10; // 정예는 10초대기
            }
            else
            {
                autoBattleSecond = 5; // 일반은 5초대기
            }

            // The prompt receives total seconds, not a round count. For example, 12 remaining
            // rounds of a normal battle send 5 * 12 = 60, and the same rounds of an elite battle
            // send 120.
            MsgSystem.Instance.OnMsg("NSYS_AUTOBATTLE_PROMPT", autoBattleSecond * autoBattleMaxRemainValue);
        }


        /// <summary>
        /// Opens submenu 100 first, then one of two achievement-reward windows depending on whether
        /// this is a PK server.
        /// </summary>
        public void ButtonClicked_5156_BTN_AchieveCompen(BitControl source)
        {
            OpenSubMenu(100);
            if (GlobalConfig.Instance.IsPKServer)
            {
                Open_5751_WIN_AchieveCompenUI();
            }
            else
            {
                Open_5592_WIN_AchieveCompenUI();
            }
        }

        /// <summary>
        /// Finishes the quest whose ID is carried in the button's VarkeyValue. An unlock-gated
        /// quest is blocked while player data 21219 is 0.
        /// </summary>
        public void ButtonClicked_5592_BTN_Complete(BitControl source)
        {
            long RID = source.VarkeyValue;
            // The 21219 check runs only when the CSV marks the quest's page as unlock-checked
            // (value 1). Any other value goes straight to the finish request.
            if (CSVDataParser.Instance.GetAchievePageQuestCheckUnlock(RID) == 1)
            {
                long nUnLockAchiveLevel = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21219);
                if (nUnLockAchiveLevel == 0)
                {
                    // A locked player gets the message with argument 5000 and no request is sent.
                    MsgSystem.Instance.OnMsg("NSYS_GETRIGHT_GAINLEVELQUEST", 5000L);
                    return;
                }
            }

            // This request is reached for every quest that passes the check above.
            CSPlayer.Instance.ReqFinishQuest(RID);
        }

        #endregion

        #region 지원요청

        /// <summary>
        /// 지원요청 ui의 부관리스트를 눌렀을때
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5554_BTN_InSupportorActive(BitControl source)
        {
            // The parent control's name encodes a table cell. It is converted into a flat index,
            // three cells per row.
            int row, col;
            BitTextureTable.GetRowColumnFromName(source.Parent.name, out row, out col);
            // Row-major index with three columns, for example row 2, column 1 gives 2 * 3 + 1 = 7.
            long nIndex = row * 3 + col;
            
            // The flat index is passed to the support-request window so it knows which adjutant
            // cell was pressed.
            Opne_5204_WIN_ReqSupptor(nIndex);
        }
        
        /// <summary>
        ///부관을 요청으로 지원요청 UI를 열어 부관을 지원요청할 때의 동작
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5204_BTN_End(BitControl source)
        {
            // Deletes the 5204 window with zero delay before the troops window is refreshed.
            DeleteGUIObject(GetWindow(source), 0.0f);
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            // If the 5554 troops window is not open, there is nothing to refresh and the handler
            // ends.
            BitWindow troopsWnd = FindGUIWindow(path);
            if (troopsWnd != null)
            {
                long selectedFormationID = CSPlayer.Instance.CurSelectedFormationID;

                // A formation ID of 0 or below on CSPlayer falls back to the row currently
                // selected in the troops window's formation table.
                if (selectedFormationID <= 0)
                {
                    selectedFormationID = troopsWnd.GetSelectedKeyValueInTable("5554_TXT_CurFormation");
                }
                
                Nation newNation = GetPlayerInfo().GetMyNation();
                // The formation is looked up by its unique ID on the player's nation. A null
                // result skips the refresh.
                PlayerData.FormationPos selectedFormationPos = newNation.GetFormationPosByUNIQ(selectedFormationID);

                if (selectedFormationPos != null)
                {
                    // Redraws the support disposition for the chosen formation after the request
                    // window has closed.
                    Update_5554_TXT_DispositionSupport(troopsWnd, selectedFormationPos);
                }
            }
        }

        /// <summary>
        /// 5204에서 정의 1등급 0 사용을 눌렀을때
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5204_BTN_Use_01(BitControl source)
        {
            // 구분하는 string값으로 사용할 갯수를 판단
            long lCnt = source.VarkeyValue; // UI 상의 갯수 구분 값

            // Keys above 2 return without sending anything and without closing the window.
            if (lCnt > 2)
                return;

            long nUseCount = 0;
            // Key 1 spends 10000 and key 2 spends 20000. A key of 0 or below falls to default, so
            // the message is still sent with 0 and the window still closes.
            switch (lCnt)
            {
                case 1:
                    nUseCount = 10000;
                    break;
                case 2:
                    nUseCount = 20000;
                    break;
                default:
                    break;
            }

            // No balance check is made here, unlike the three currency handlers below.
            MsgSystem.Instance.OnMsg("NSYS_CMDRF_USEJUSTICE", nUseCount);

            // 지원요청 UI 닫기
            Delete_5204_WIN_ReqSupptor();
        }

        /// <summary>
        /// 5204에서 돈 사용을 눌렀을때 
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5204_BTN_Use_02(BitControl source)
        {
            long lCnt = source.VarkeyValue; // UI 상의 갯수 구분 값

            // Keys above 5 are ignored and leave the window open. All other keys end by closing
            // it.
            if (lCnt > 5)
                return;

            // Despite the name, nReqGold holds the money the player owns and is compared with the
            // price.
            long nReqGold = CSPlayer.Instance.GetMyMoney();
            long lUseGold = 0;
            // Price table by key: 1 costs 500, 2 costs 1000, 3 and 4 cost 2000, 5 costs 7000. Any
            // other key costs 0.
            switch (lCnt)
            {
                case 1:
                    lUseGold = 500;
                    break;
                case 2:
                    lUseGold = 1000;
                    break;
                case 3:
                    lUseGold = 2000;
                    break;
                case 4:
                    lUseGold = 2000;
                    break;
                case 5:
                    lUseGold = 7000;
                    break;
                default:
                    break;
            }

            // For example, key 3 with 1500 owned fails 1500 >= 2000, so the no-money message is
            // shown instead. The window closes either way.
            if (nReqGold >= lUseGold)
            {
                MsgSystem.Instance.OnMsg("NSYS_CMDRF_USEGOLD2", lUseGold);
            }
            else
            {
                MsgSystem.Instance.OnMsg("NSYS_NOMONEY_GOLD");
            }

            // 지원요청 UI 닫기
            Delete_5204_WIN_ReqSupptor();
        }

        /// <summary>
        /// 5204에서 금화 사용을 눌렀을때
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5204_BTN_Use_03(BitControl source)
        {
            // Same key limit and price table as the previous handler, but the balance is a
            // different player-data value and a different message is sent.
            long lCnt = source.VarkeyValue; // UI 상의 갯수 구분 값

            if (lCnt > 5)
                return;

            long nReqGold = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21020); // 현재 보유한 금화의 수 가져오기
            long lUseGold = 0;
            switch (lCnt)
            {
                case 1:
                    lUseGold = 500;
                    break;
                case 2:
                    lUseGold = 1000;
                    break;
                case 3:
                    lUseGold = 2000;
                    break;
                case 4:
                    lUseGold = 2000;
                    break;
                case 5:
                    lUseGold = 7000;
                    break;
                default:
                    break;
            }

            // A key of 0 or below prices at 0, which always passes this comparison.
            if (nReqGold >= lUseGold)
            {
                // The amount that passed the balance check goes with the message.
                MsgSystem.Instance.OnMsg("NSYS_CMDRF_USESILVERCHECK", lUseGold);
            }
            else
            {
                MsgSystem.Instance.OnMsg("NSYS_NOMONEY_GOLD");
            }

            // 지원요청 UI 닫기
            Delete_5204_WIN_ReqSupptor();
        }

        /// <summary>
        /// 5204에서 황금 사용을 눌렀을때
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5204_BTN_Use_04(BitControl source)
        {
            // Keys above 5 return early with the window left open.
            long lCnt = source.VarkeyValue;

            if (lCnt > 5)
                return;

            // The balance for this button is player data 21019.
            long nReqGold = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21019); // 현재 보유한 황금의 수 가져오기
            long lUseGold = 0;
            // This table differs from the other two: 1 costs 500, 2 to 4 cost 1000, and 5 costs
            // 3500.
            switch (lCnt)
            {
                case 1:
                    lUseGold = 500;
                    break;
                case 2:
                    lUseGold = 1000;
                    break;
                case 3:
                    lUseGold = 1000;
                    break;
                case 4:
                    lUseGold = 1000;
                    break;
                case 5:
                    lUseGold = 3500;
                    break;
                default:
                    break;
            }

            // For example, key 5 with 3000 owned fails 3000 >= 3500 and shows the no-money
            // message.
            if (nReqGold >= lUseGold)
            {
                MsgSystem.Instance.OnMsg("NSYS_CMDRF_USEGOLD", lUseGold);
            }
            else
            {
                MsgSystem.Instance.OnMsg("NSYS_NOMONEY_GOLD");
            }

            // 지원요청 UI 닫기
            Delete_5204_WIN_ReqSupptor();
        }
        #endregion

        #region 추천인 입력창
        /// <summary>
        /// Closes the recommender window without sending anything.
        /// </summary>
        public void ButtonClicked_5593_BTN_End(BitControl source)
        {
            Delete_5593_WIN_Recommend();
        }

        /// <summary>
        /// 추천인 이름 입력 창
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5151_BTN_Recommend(BitControl source)
        {
            // Opens the window where the recommender's name is typed.
            Open_5594_WIN_RecommendName();
        }
        #endregion

        #region 추천인 이름 입력창
        /// <summary>
        /// Closes the name-entry window and discards what was typed.
        /// </summary>
        public void ButtonClicked_5594_BTN_End(BitControl source)
        {
            Delete_5594_WIN_RecommendName();
        }

        /// <summary>
        /// 추천인 이름을 입력하고 확인 이 버튼을 클릭했을때
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5594_BTN_Confirm(BitControl source)
        {
            // Validates the typed recommender name locally. It only sends the confirm message when
            // every check passes.
            BitWindow bitWindow = GetWindow(source);
            if (bitWindow != null)
            {
                BitTextField textField = bitWindow.GetControlByType<BitTextField>("5594_TXF_NameInput");
                BitLabel bitLabel = bitWindow.GetControlByType<BitLabel>("5594_LBL_Warning");
                String Name = textField.Text;
                {
                    // Splitting on a single space means any space gives two or more parts. Even a
                    // trailing space turns "abc " into "abc" and an empty string, so it is
                    // rejected.
                    string[] check = Name.Split(' ');
                    if (check.Length >= 2)
                    {
                        // Every rejection shows the same string-table entry and re-enables the
                        // button so the player can try again.
                        String Msg = GetStringFromStringTable(3900041.ToString());
                        bitLabel.Text = Msg;
                        source.Enabled = true;  // 다시 버튼을 누를수있게 해준다.
                        if (CSUtils.IsDebug())
                            Debug.Log("ButtonClicked_5594_BTN_Confirm 1");
                        return;
                    }
                    else
                    {
                        // With exactly one part, the name is the whole input.
                        Name = check[0];
                        // An empty field gives one empty part. That returns quietly with no
                        // warning and the button state unchanged.
                        if (Name.Length < 1)
                        {
                            return;
                        }
                        String ProbeName = Name;
                        // The field is cleared before the remaining checks, so a name rejected
                        // below must be typed again.
                        textField.Text = String.Empty;
                        // Names containing banned words are rejected.
                        if (CSBanString.Instance.IsContainingBanName(ProbeName))
                        {
                            String Msg = GetStringFromStringTable(3900041.ToString());
                            bitLabel.Text = Msg;
                            source.Enabled = true;  // 다시 버튼을 누를수있게 해준다.
                            if (CSUtils.IsDebug())
                                Debug.Log("ButtonClicked_5594_BTN_Confirm 2 " + ProbeName);
                            return;
                        }

                        // The name must pass IsCharNonCompelete. A false result is treated as
                        // invalid.
                        if (!CSTextBoardManager.Instance.IsCharNonCompelete(ProbeName))
                        {
                            String Msg = GetStringFromStringTable(3900041.ToString());
                            bitLabel.Text = Msg;
                            source.Enabled = true;  // 다시 버튼을 누를수있게 해준다.
                            if (CSUtils.IsDebug())
                                Debug.Log("ButtonClicked_5594_BTN_Confirm 3 " + ProbeName);
                            return;
                        }

                        // The player cannot name themselves. The player's own name is looked up by
                        // account ID.
                        if (ProbeName == CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetAID()))
                        {
                            String Msg = GetStringFromStringTable(3900041.ToString());
                            bitLabel.Text = Msg;
                            source.Enabled = true;  // 다시 버튼을 누를수있게 해준다.
                            if (CSUtils.IsDebug())
                                Debug.Log("ButtonClicked_5594_BTN_Confirm 4 " + ProbeName);
                            return;
                        }
                        if (CSUtils.IsDebug())
                            Debug.Log("아이디 만들어 달라고 서버에 요청했는데.....");
                        // The button stays disabled after a successful submit. Only the rejection
                        // paths above turn it back on.
                        source.Enabled = false; // 중복 체크를 완료 하지 않았으므로 더이상 버튼을 누를수 없다.
                        // The name is passed in TempString rather than as a message argument, so
                        // it is stored before the message fires.
                        CSUtils.Instance.TempString = ProbeName;
                        MsgSystem.Instance.OnMsg("SYS_Recommand_Confirm");
                    }
                }
            }
        }

        #endregion

        #region  5598 B영지 입장
        /// <summary>
        /// Closes the territory-entry window.
        /// </summary>
        public void ButtonClicked_5598_BTN_End(BitControl source)
        {
            Delete_5598_WIN_EnterGuild();
        }

        /// <summary>
        /// 자신의 길드 영지 입장
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5598_BTN_GuildAgit(BitControl source)
        {
            // Always enters the player's own guild territory, then closes the entry window.
            var GuildID = GuildManager.Instance.GetMyGuildID();
            RequestEnterGuildAgit(GuildID);
            Delete_5598_WIN_EnterGuild();
        }


        /// <summary>
        /// Requests the chaos rank list, then moves to guild area 0, then closes the window.
        /// </summary>
        public void ButtonClicked_5598_BTN_GuildArea(BitControl source)
        {
            GuildManager.Instance.RequestGuildChaosRankList();
            CSBackGroundViewController.Instance.RequestMoveGuildArea(0);
            Delete_5598_WIN_EnterGuild();
        }
        #endregion

        #region 5599 A영지 정보
        /// <summary>
        /// Closes the guild area info window.
        /// </summary>
        public void ButtonClicked_5599_BTN_End(BitControl source)
        {
            Delete_5599_WIN_GuildAreaInfo();
        }

        /// <summary>
        /// 길드의 영지 입장
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5599_BTN_GuildAgit(BitControl source)
        {
            // The guild to enter comes from the button's key. A key of 0 or below does nothing.
            long lGuildID = source.VarkeyValue;
            if (lGuildID > 0)
            {
                var MyguildID = GuildManager.Instance.GetMyGuildID();
                // The player's own guild is entered directly. Another guild is entered only if
                // Check_EnterOtherGuildAgit allows it. This window is not closed here.
                if (lGuildID == MyguildID)
                {
                    RequestEnterGuildAgit(lGuildID);
                }
                else
                {
                    if (CSPlayer.Instance.Check_EnterOtherGuildAgit(lGuildID))
                    {
                        RequestEnterGuildAgit(lGuildID);
                    }
                }
            }
        }

        /// <summary>
        /// 길드 카오스로 이동 시도..
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5599_BTN_GuildChaos(BitControl source)
        {
            // Sends the chaos request for the guild in the button's key, then deletes the window
            // without giving a delay.
            long lGuildID = source.VarkeyValue;
            RequestGuildChaos(lGuildID);
            DeleteGUIObject(GetWindow(source));
        }
        #endregion

        #region 5291 길드이동
        public void ButtonClicked_5291_BTN_GuildArea(BitControl source)
        {
            // Moves to the area number typed in the text field, parsed with CSVStream.GetInt.
            BitWindow bitWindow = GetWindow(source);
            if (bitWindow != null)
            {
                BitTextField textField = bitWindow.GetControlByType<BitTextField>("5291_TXF_GAreaNumber");
                long idx = CSVStream.GetInt(textField.Text);
                CSBackGroundViewController.Instance.RequestMoveGuildArea(idx);
            }
        }

        public void ButtonClicked_5291_BTN_LeftArrow(BitControl source)
        {
            // The button's key holds the current area index. The arrows move one down or one up,
            // and no bound is checked here.
            CSBackGroundViewController.Instance.RequestMoveGuildArea(source.VarkeyValue - 1);
        }

        public void ButtonClicked_5291_BTN_RightArrow(BitControl source)
        {
            // For example, a key of 7 requests area 8.
            CSBackGroundViewController.Instance.RequestMoveGuildArea(source.VarkeyValue + 1);
        }

        #endregion

        #region 5596 영지분해
        public void ButtonClicked_5596_BTN_End(BitControl source)
        {
            Delete_5596_WIN_AgitDecompose();
        }

        /// <summary>
        /// 5596분해 UI에서 분해 버튼을 클릭
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5596_BTN_Decompose(BitControl source)
        {
            // The button is disabled before anything else. Nothing in this handler enables it
            // again, even on the early return.
            source.Enabled = false;
            BitWindow bitWindow = GetWindow(source);
            if (bitWindow == null)
                return;

            // The slot number comes from the button's VarKeyName and is offset by 200, so slot 3
            // becomes index 203.
            int nSlot = (int)source.VarKeyName; // 슬롯 넘버
            long nIndex = 200 + nSlot;
            // The button's VarkeyValue is sent as the item EID. The CSV lookups below use the item
            // group's VarkeyValue instead.
            long nItemEID = source.VarkeyValue;
            long nValue = 0;
            BitGroup item = bitWindow.GetControlByType<BitGroup>("5596_GRP_ItemInfo");
            long gainItem = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM", item.VarkeyValue);
            long gainCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT", item.VarkeyValue);
            long gainExp = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINEXP", item.VarkeyValue);
            // The required time is divided by 60 with integer division, so 150 becomes 2 and 59
            // becomes 0.
            long reqTime = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_REQ_TIME", item.VarkeyValue) / 60;

            // The experience from the CSV is doubled before display, so 40 becomes 80.
            gainExp *= 2;

            // The message carries index, item EID, a zero value, the gained item and count, the
            // doubled experience and the time.
            MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_DECOMPOSE_GACRAFT", 0, 3, nIndex, nItemEID, nValue, gainItem, gainCount, gainExp, reqTime);
        }

        #endregion

        #region 5597 영지제조(제조UI)
        /// <summary>
        /// Closes the manufacture window.
        /// </summary>
        public void ButtonClicked_5597_BTN_End(BitControl source)
        {
            Delete_5597_WIN_AgitMaking();
        }

        /// <summary>
        /// 5597제조UI에서 제조 버튼을 클릭
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5597_BTN_Making(BitControl source)
        {
            // Disabled first and not re-enabled here, as with the decompose button.
            source.Enabled = false;
            BitWindow bitWindow = GetWindow(source);
            if (bitWindow == null)
                return;

            BitGroup item = bitWindow.GetControlByType<BitGroup>("5597_GRP_ItemInfo");
            // Unlike decompose, the slot and building EID are read from the window's keys, not the
            // button's. The index is 300 + slot, so slot 2 gives 302.
            int nSlot = (int)bitWindow.VarKeyName; // 슬롯 넘버
            long nIndex = 300 + nSlot;
            long nBuildingEID = bitWindow.VarkeyValue;
            long nMakingItemID = item.VarkeyValue;
            // The required time is again divided by 60 with integer division.
            long reqTime = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_TIME", nMakingItemID) / 60;
            long nValue = 0;
            ItemComponent.ItemGradeGlobalInfo eItemlevel = (ItemComponent.ItemGradeGlobalInfo)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", nMakingItemID);
            long nLegendGearExp = CSVDataParser.Instance.GetCSVIntData("ConfigVar", "CF_PAR1", "AGit_MakingExp_Legend");
            long nMythGearExp = CSVDataParser.Instance.GetCSVIntData("ConfigVar", "CF_PAR1", "AGit_MakingExp_Myth");
            // Mix grade uses the myth experience config and Legend grade uses the legend config.
            // Every other grade keeps 0.
            if (eItemlevel == ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Mix)
            {
                nValue = nMythGearExp;
            }
            else if (eItemlevel == ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Legend)
            {
                nValue = nLegendGearExp;
            }
            // Doubled after the choice, so grades other than Mix and Legend still send 0.
            nValue = nValue * 2;
            // The making item ID appears twice in the message arguments.
            MsgSystem.Instance.OnMsgSetKeyvalue("GASYS_MANUFACTURE_GACRAFT", 0, 3, nIndex, nBuildingEID, nMakingItemID, nMakingItemID, nValue, reqTime);
        }

        public void ButtonClicked_5597_BTN_Search(BitControl source)
        {
            // Refreshes the gain-item list of the window that owns the button.
            Update_5597_TXT_GainItemList(source.ParentWindow);
        }
        #endregion

        #region GuildDungeon

        public void ButtonClicked_5510_BTN_End(BitControl source)
        {
            // Closes the guild dungeon window.
            Delete_5510_WIN_GuildDungeon();
        }

        /// <summary>
        /// 5510길드던전 UI에서 전투버튼을 눌렀을때의 기능 구현
        /// </summary>
        /// <param name="source"></param>
        public void ButtonClicked_5510_BTN_Battle(BitControl source)
        {
            BitWindow bitWindow = GetWindow(source);
            if (bitWindow == null)
                return;

            BitGroup troopsSlot = bitWindow.GetControlByType<BitGroup>("5510_GRP_GDunTroops");
            
            // The floor value in the troop slot group's key is compared with 35110. 35110 itself
            // may be entered, 35111 shows the not-open message.
            if (troopsSlot.VarkeyValue > 35110)                
            {
                MsgSystem.Instance.OnMsg("GASYS_LEGACY_NOTOPEN");
            }
            else
            {
                // The floor is stored in LastGDunFloor before the battle starts, so it is
                // available after the battle.
                LastGDunFloor = troopsSlot.VarkeyValue;
                long lMapID = 3002;
                // Every guild dungeon battle uses map 3002. The floor is passed as the scenario
                // value.
                GoToWarOnScenario(lMapID, troopsSlot.VarkeyValue);
            }
        }

        public void ButtonClicked_5510_BTN_AutoBattle(BitControl source)
        {
            // Only players with the VIP buff can toggle auto battle. Others get the error message
            // and the button text is left as is.
            if (CSPlayer.Instance.IsHavingVIPbuf())
            {
                // Acts as a toggle: an existing GUILD_HellGate reservation is cancelled, otherwise
                // a new HellGate reservation with argument 3 is made.
                if (RENNOTIA.Reservation.Reservation.Instance.IsReserved(RENNOTIA.Reservation.ContentsEnum.GUILD_HellGate) == true)
                {
                    RENNOTIA.Reservation.Reservation.Instance.cancel(RENNOTIA.Reservation.ContentsEnum.GUILD_HellGate);
                }
                else
                {
                    RENNOTIA.Reservation.HellGate hellGate = new RENNOTIA.Reservation.HellGate(3);
                    RENNOTIA.Reservation.Reservation.Instance.reserve(RENNOTIA.Reservation.ContentsEnum.GUILD_HellGate, hellGate);
                }
                (source as BitButton).Text = GetStr_5510_BTN_AutoBattle();
            }
            else
            {
                // Shown only when the VIP buff check fails.
                MsgSystem.Instance.OnMsg("NSYS_RAID_CON_BATTLE_ERROR");
            }
        }
        #endregion

        #region 군단창
        public void ButtonClicked_5133_BTN_MainMenu(BitControl source)
        {
            // Removes the highlight from the button before opening submenu 4.
            DeHighLightControl(source);
            OpenSubMenu(4);
        }
        #endregion
        #region 5107 유저정보 창
        public void ButtonClicked_5107_BTN_DetailUserInfo(BitControl source)
        {
            // Opens the detailed user-info window.
            Open_5108_WIN_DetailUserInfo();
        }

        #endregion

        #region 5366 강화
        public void ButtonClicked_5366_BTN_Select(BitControl source)
        {
            // Moves the selected item from the list into the strengthen layer. This happens only
            // on mobile.
            BitWindow bitWindow = this.GetWindow(source);

            if (bitWindow == null)
                return;

            SortingData item;
            // Nothing happens unless a row in the item table is selected.
            if (bitWindow.GetSelectedItemInTable("5366_TXT_AllKind", out item) == true)
            {
                // The row's key is an item EID, looked up with 0 as the first argument.
                ItemComponent selectedItem = CSPlayer.Instance.GetItemByEID(0, item.KeyValue);
                if (selectedItem != null && GlobalConfig.Instance.IsMobile() == true && selectedItem != null)
                {
                    this.DeHighLightControl<BitButton>(bitWindow, "5366_BTN_Select");
                    // The item and its ID are dropped into the strengthen layer as a drag-and-drop
                    // would do. The select button is un-highlighted first.
                    OnDropUpdate5366_GRP_StrengthenGearLayer(bitWindow, selectedItem, selectedItem.GetID());
                }
            }
        }

        #endregion

        #region 강화 젬
        public void ButtonClicked_5362_BTN_Select(BitControl source)
        {
            BitWindow bitWindow = this.GetWindow(source);

            if (bitWindow == null)
                return;

            SortingData item;
            // The gem list is checked first. The material list is used only when no gem row is
            // selected.
            if (bitWindow.GetSelectedItemInTable("5362_TXT_KindOfGem", out item) == true)
            {
                long nItemID = item.KeyValue;
                long nSlotID = item.par5;
                long nKind = item.par3;
                ItemComponent selectedItem = null;
                // A positive par5 means the gem sits on the commander identified by par3, so it is
                // fetched from that commander. Otherwise it comes from the nation's inventory by
                // ID and kind.
                if (nSlotID > 0)
                {
                    selectedItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommander(nKind).GetItem(nItemID);                    
                }
                else
                {
                    selectedItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(nItemID, nKind);
                }

                if (selectedItem != null)
                {
                    GUITAB eTab = StrengthenGemViewController.Instance.GetTab_Current(bitWindow);
                    // The current tab decides what the selected gem is loaded into. An unknown tab
                    // does nothing.
                    switch (eTab)
                    {
                        case GUITAB._01: // 강화탭 - 보유젬
                            {
                                //강화된 명패 젬은 강화되지않도록 한다.
                                long nMythGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", nItemID);
                                // Only gems with a myth grade below 1 reach the strengthen info.
                                // Others are ignored on this tab.
                                if (nMythGrade < 1)
                                {
                                    this.DeHighLightControl<BitButton>(bitWindow, "5362_BTN_Select");
                                    Update_StrengthenGemInfo(bitWindow, 0, nItemID, nKind, true);
                                }
                            }
                            break;
                        // The conversion tab loads the gem by its EID.
                        case GUITAB._02: // 전환탭
                            {
                                //비교탭
                                long nEID = selectedItem.GetEID();
                                this.DeHighLightControl<BitButton>(bitWindow, "5362_BTN_Select");
                                Update_5362_GRP_ChangeGem(nEID);
                            }
                            break;
                        // The inspection and decompose tabs load the gem without un-highlighting
                        // the select button.
                        case GUITAB._03: // 명패 인스펙션
                            {
                                long nEID = 0;
                                nEID = selectedItem.GetEID();
                                Update_5362_GRP_MythGradeGem(bitWindow, nEID);
                            }
                            break;
                        case GUITAB._04: //분해 
                            {
                                long nEID = 0;
                                nEID = selectedItem.GetEID();
                                Update_5362_GRP_DecomposeGem(bitWindow, nEID);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (bitWindow.GetSelectedItemInTable("5362_TXT_MaterialItemList", out item) == true)
            {
                long nItemID = item.KeyValue;
                long nSlotID = item.par5;
                long nKind = item.par3;
                ItemComponent selectedItem = null;

                // Same location rule as above: par5 above 0 means the gem is on commander par3.
                if (nSlotID > 0)
                {
                    selectedItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommander(nKind).GetItem(nItemID);                    
                }
                else
                {
                    selectedItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(nItemID, nKind);
                }

                if (selectedItem != null)
                {
                    GUITAB eTab = StrengthenGemViewController.Instance.GetTab_Current(bitWindow);
                    switch (eTab)
                    {
                        case GUITAB._04:
                            {
                                long nEID = 0;
                                nEID = selectedItem.GetEID();
                                Update_5362_GRP_DecomposeGem(bitWindow, nEID);

                            }
                            break;
                        default:
                            break;
                    }
                }
            }

        }

        public void ButtonClicked_5362_BTN_UnEquipGem(BitControl source)
        {
            BitWindow bitWindow = this.GetWindow(source);

            if (bitWindow == null)
                return;

            // Unequips every gem selected in the holding-gem table, one request per gem.
            BitTextureTable item = bitWindow.GetControlByType<BitTextureTable>("5362_TXT_HoldingGem");

            if (item == null)
                return;

            List<SortingData> selectedItemList = item.GetSelectedItemList();
            // An empty selection sends no request.
            if (selectedItemList != null)
            {
                for (int i = 0; i < selectedItemList.Count; i++)
                {
                    SortingData sortingData = selectedItemList[i];
                    // Each request uses the row's key and par5.
                    CSGameConnector.Instance.RequestUnEquipItem(sortingData.KeyValue, sortingData.par5);                    
                }
            }
        }

        public void ButtonClicked_5362_BTN_MythApply(BitControl source)
        {
            // The button's VarKeyName holds the EID of the item whose myth gem is being upgraded.
            // If no item is found, nothing happens.
            ItemComponent sourceItem = CSPlayer.Instance.GetItemByEID(source.VarKeyName);

            if (sourceItem != null)
            {
                // The variable values for the equipped gem's ID and grade are read from the item.
                long nSourceID = sourceItem.GetVarValue(22303); // 현재 착용하고 있는 명패의 ID 
                long nMythGrade = sourceItem.GetVarValue(22304); // 현재 착용하고 있는 명패의 등급 

                long nNeedConversionGemID = source.VarkeyValue;

                // The gem count and silver cost come from the CSV row of the conversion gem in the
                // button's key.
                long nGemCnt = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_COUNT", nNeedConversionGemID);
                long nSilver = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_REQ_SILVER", nNeedConversionGemID);

                long nJewelSourceID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_UMATRL", nNeedConversionGemID);
                // When the equipped gem's ID matches the conversion row's material ID, both costs
                // go through the jewel discount before being shown.
                if (nSourceID == nJewelSourceID) // 할인되는 보석
                {
                    nGemCnt = CSItemBasicInfo.Instance.GetCost_Jewel_Discount(nGemCnt);
                    nSilver = CSItemBasicInfo.Instance.GetCost_Jewel_Discount(nSilver);
                }

                // The conversion gem ID is sent twice, along with the possibly discounted costs.
                MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_CRV_UPGRADE", 0, 3, nSourceID, nMythGrade, nNeedConversionGemID, nGemCnt, nSilver, nNeedConversionGemID);
            }

        }

        public void ButtonClicked_5362_BTN_Decompose(BitControl source)
        {
            BitWindow bitWindow = this.GetWindow(source);

            if (bitWindow == null)
                return;

            // A key of 0 or below means no gem is loaded, so nothing happens.
            if (source.VarkeyValue <= 0)
                return;

            // Both decompose buttons are disabled before the item lookup, whichever path follows.
            bitWindow.SetEnableControl<BitButton>("5362_BTN_Decompose", false);
            bitWindow.SetEnableControl<BitButton>("5362_BTN_DecomposeGold", false);
            int index = (int)source.VarKeyName;
            long nValue1 = source.VarkeyValue;

            ItemComponent selectedItem = CSPlayer.Instance.GetItemByEID(nValue1);
            if (selectedItem != null)
            {
                long nSourceID = 0;
                // The gem's source ID is read from variable 22303 of the item. The CSV gain counts
                // are looked up by that source ID, not by the EID.
                selectedItem.GetData(22303, out nSourceID);

                BitGroup group = bitWindow.GetControlByType<BitGroup>("5362_GRP_ItemSlotInfo");

                long gainItem = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM", nSourceID);
                long gainCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT", nSourceID);
                long gainCount2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT2", nSourceID);

                // The normal decompose message carries mode 0 with the gem's EID, source ID and
                // both gain counts.
                MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_JEWEL_DECOMPOSITION_NM", 0, 2, nValue1, 0, nSourceID, gainCount, gainCount2);
            }
        }

        public void ButtonClicked_5362_BTN_DecomposeGold(BitControl source)
        {
            BitWindow bitWindow = this.GetWindow(source);

            if (bitWindow == null)
                return;

            // Same guard and button disabling as the normal decompose.
            if (source.VarkeyValue <= 0)
                return;

            bitWindow.SetEnableControl<BitButton>("5362_BTN_Decompose", false);
            bitWindow.SetEnableControl<BitButton>("5362_BTN_DecomposeGold", false);
            int index = (int)source.VarKeyName;
            long nValue1 = source.VarkeyValue;
            ItemComponent selectedItem = CSPlayer.Instance.GetItemByEID(nValue1);
            if (selectedItem != null)
            {
                long nSourceID = 0;
                selectedItem.GetData(22303, out nSourceID);

                BitGroup group = bitWindow.GetControlByType<BitGroup>("5362_GRP_ItemSlotInfo");

                long gainItem = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM", nSourceID);
                long gainCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT", nSourceID);
                long gainCount2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT2", nSourceID);
                // The gold price for this decompose is computed from the gem's source ID.
                long nGold = CSItemBasicInfo.Instance.GetReqGoldDecomposeJewel(nSourceID);
                // The gold version sends mode 1 with the gold cost and triples both gain counts,
                // so a gain count of 4 is shown as 12.
                MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_JEWEL_DECOMPOSITION_SP", 0, 2, nValue1, 1, nGold, nSourceID, gainCount * 3, gainCount2 * 3);
            }
        }


        #endregion

        #region 명부
        public void ButtonClicked_5361_BTN_SelectResultCmd(BitControl source)
        {
            BitWindow bitWindow = this.GetWindow(source);

            if (bitWindow == null)
                return;

            // A selected commander key of 0 or below does nothing.
            long nTarget = bitWindow.GetSelectedKeyValueInTable("5361_TXT_KindOfCmd");
            if (nTarget > 0)
            {
                // SourceKeyValue is set before any box is chosen, because the drop update receives
                // only the target box. It stays set even when no box is found.
                CSPlayer.Instance.SourceKeyValue = nTarget;

                BitBox resultSlot = null;
                GUITAB eTab = StrengthenCmdViewController.Instance.GetTab_Current(bitWindow);
                // The first tab drops into the result box; other tabs use their own boxes, and an
                // unmatched tab does nothing.
                if (eTab == GUITAB._01)
                {
                    resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_ResultCmd");
                }
                else if (eTab == GUITAB._02)
                {
                    resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_TranscendCol");
                }
                else if (eTab == GUITAB._03)
                {
                    resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_ReviveCol");
                }
                else if (eTab == GUITAB._04)
                {
                    resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_AwakeCol");
                    if (CSUtils.IsDebug())
                        Debug.Log("5361_BOX_AwakeCol ..");
                }
                else if (eTab == GUITAB._05)
                {
                    resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_EvolutionCol");
                    if (CSUtils.IsDebug())
                        Debug.Log("5361_BOX_EvolutionCol ..");
                }

                if (resultSlot != null)
                {
                    // Loads the selected commander into the box as a drop would.
                    this.OnDropUpdate_5361_WIN_StrengthenCmd(resultSlot);
                }
            }

        }

        public void ButtonClicked_5361_BTN_SelectSacrificeCmd(BitControl source)
        {
            BitWindow bitWindow = this.GetWindow(source);

            if (bitWindow == null)
                return;

            // Same commander selection and SourceKeyValue handoff as the result-commander button.
            long nTarget = bitWindow.GetSelectedKeyValueInTable("5361_TXT_KindOfCmd");
            if (nTarget > 0)
            {
                CSPlayer.Instance.SourceKeyValue = nTarget;
                GUITAB eTab = StrengthenCmdViewController.Instance.GetTab_Current(bitWindow);
                if (eTab == GUITAB._01)
                {
                    // On the first tab the sacrifice goes into the first empty slot from 1 to 4; if all
                    // four are full, nothing happens.
                    for (int i = 1; i <= 4; ++i)
                    {
                        BitBox resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_SlotData" + i.ToString());
                        if (resultSlot != null)
                        {
                            // A slot counts as empty when its key is 0 or below.
                            if (resultSlot.VarkeyValue <= 0)
                            {

                                this.OnDropUpdate_5361_WIN_StrengthenCmd(resultSlot);
                                break;
                            }
                        }
                    }
                }
                else if (eTab == GUITAB._02)
                {
                    // Tabs 2 to 5 each have a single material box, which is loaded whether or not
                    // it already holds a commander.
                    BitBox resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_MaterialCmdCol0");
                    if (resultSlot != null)
                    {
                        this.OnDropUpdate_5361_WIN_StrengthenCmd(resultSlot);
                    }
                }
                else if (eTab == GUITAB._03)
                {
                    BitBox resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_RMaterialCmdCol0");
                    if (resultSlot != null)
                    {
                        this.OnDropUpdate_5361_WIN_StrengthenCmd(resultSlot);
                    }
                }
                else if (eTab == GUITAB._04)
                {
                    BitBox resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_AMaterialCmdCol0");
                    if (resultSlot != null)
                    {
                        this.OnDropUpdate_5361_WIN_StrengthenCmd(resultSlot);
                    }
                }
                else if (eTab == GUITAB._05)
                {
                    BitBox resultSlot = bitWindow.GetControlByType<BitBox>("5361_BOX_EVMaterialCmdCol0");
                    if (resultSlot != null)
                    {
                        this.OnDropUpdate_5361_WIN_StrengthenCmd(resultSlot);
                    }
                }

            }
        }
        #endregion

        #region 5556 부관

        public void ButtonClicked_5554_BTN_Equip(BitControl source)
        {
            BitWindow bitWindow = this.GetWindow(source);

            if (bitWindow == null)
                return;

            // If the gear table control is missing, the handler ends.
            BitTextureTable gear = bitWindow.GetControlByType<BitTextureTable>("5554_TXT_Gear");

            if (gear == null)
                return;

            SortingData sortData;
            // The selected gear row gives the item ID in its key and the item kind in par3.
            if (bitWindow.GetSelectedItemInTable("5554_TXT_Gear", out sortData) == true)
            {
                long lItemID = sortData.KeyValue;
                long nKind = sortData.par3;
                // The target commander is the row selected in the general table. If no Commander
                // is found, nothing is equipped.
                long nSelected = bitWindow.GetSelectedKeyValueInTable("5554_TXT_General");
                Commander pTargetCommander = CSPlayer.Instance.GetCommander(nSelected);
                if (pTargetCommander == null)
                    return;

                long party_cmd1 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER", lItemID);
                long party_cmd2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER2", lItemID);
                long party_cmd3 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER3", lItemID);
                long party_cmd4 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER4", lItemID);
                long party_cmd5 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER5", lItemID);
                long party_cmd6 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER6", lItemID);

                // Six CSV columns name which commanders may use the item. If all are 0 or below,
                // anyone can equip it.
                if (party_cmd1 > 0 || party_cmd2 > 0 || party_cmd3 > 0 || party_cmd4 > 0 || party_cmd5 > 0 || party_cmd6 > 0)
                {
                    long nCnt = pTargetCommander.GetOriginCMDID();

                    // The commander's original ID must equal one of the six entries. For example,
                    // entries 101 and 0 accept commander 101 and reject 102.
                    if ((nCnt == party_cmd1) || (nCnt == party_cmd2) || (nCnt == party_cmd3) || (nCnt == party_cmd4) || (nCnt == party_cmd5) || (nCnt == party_cmd6))
                    {

                    }
                    else
                    {
                        long lGrade = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", party_cmd1);
                        // The rejection message shows the grade and ID of the first listed
                        // commander only.
                        MsgSystem.Instance.OnMsg("NSYS_ITEM_CMD_NA", lGrade, party_cmd1);
                        return;
                    }
                }

                CSGameConnector.Instance.RequestEquipItem(lItemID, nSelected, nKind);                
                // The special quest check runs directly after the equip request is sent, without
                // waiting for any reply in this handler.
                CSPlayer.Instance.CheckSpecialQuestComplete(13010);
            }
        }

        public void ButtonClicked_5554_BTN_EquipCancel(BitControl source)
        {
            BitWindow bitWindow = this.GetWindow(source);

            if (bitWindow == null)
                return;

            long lItemEID = 0;
            // The active toggle picks the list. The item tab reads the item list, and any other
            // toggle reads the gem list.
            BitToggle curToggle = CmdDetailGoodsViewController.Instance.GetCurToggle(bitWindow);
            if (curToggle != null)
            {
                if (curToggle.name == "5554_TAB_DetailItem")
                {
                    lItemEID = bitWindow.GetSelectedKeyValueInTable("5554_TXT_DetailItemList");
                }
                else
                {
                    lItemEID = bitWindow.GetSelectedKeyValueInTable("5554_TXT_DetailGemList");
                }
            }
            // With no toggle or no selected row, the EID stays at or below 0 and nothing is
            // requested.
            if (lItemEID > 0)
            {
                long selected = bitWindow.GetSelectedKeyValueInTable("5554_TXT_General");
                // Unequips the chosen item from the commander selected in the general table.
                CSGameConnector.Instance.RequestUnEquipItem(lItemEID, selected);
            }
        }

        public void ButtonClicked_5554_BTN_EquipCancelAll(BitControl source)
        {
            // Removes all equipment from the commander currently selected in the commander list.
            long lCommanderID = GetSelectedCommanderInCommanderListT();
            CSPlayer.Instance.EquipCancelAll(lCommanderID);
        }

        #endregion
    }
}

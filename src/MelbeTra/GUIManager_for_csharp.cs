/*
 * Supplies the text or image path shown by many screen controls. Each handler takes a control, two
 * key values and a list index, sets resultType to say whether the returned string is display text
 * or an image path, and builds that string from player data, CSV tables, rank and dungeon managers
 * and StringManager lookups. Some handlers also change the control they are given: they recolor
 * its normal text style, start or stop a BitAniBox highlight, or fill a BitGauge through
 * UpdateGaugeBar. The CorpsSpeech handler checks c.name, so one handler can serve more than one
 * control. No state is kept between calls, so each result depends only on the arguments and on
 * what the shared singletons hold at that moment.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;
using LitJson;
using LanvoTra.PlayerData;

namespace MelbeTra
{
    public partial class GUIManager
    {
        // 지휘관_세트_정보

        // 5372_LBL_Property_1~7
        string Onxxx_5372_LBL_Property_1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // All seven Property handlers differ only in the index 1 to 7 they pass to
            // GetString_CommanderSetInfo. Label N shows entry N for the set chosen by KeyValue, so
            // adding an eighth label means adding a handler with index 8.
            resultType = ScriptNameType.StringName;
            return GetString_CommanderSetInfo(c, KeyValue, 1);
        }
        string Onxxx_5372_LBL_Property_2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return GetString_CommanderSetInfo(c, KeyValue, 2);
        }
        string Onxxx_5372_LBL_Property_3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return GetString_CommanderSetInfo(c, KeyValue, 3);
        }
        string Onxxx_5372_LBL_Property_4(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return GetString_CommanderSetInfo(c, KeyValue, 4);
        }
        string Onxxx_5372_LBL_Property_5(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return GetString_CommanderSetInfo(c, KeyValue, 5);
        }
        string Onxxx_5372_LBL_Property_6(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return GetString_CommanderSetInfo(c, KeyValue, 6);
        }
        string Onxxx_5372_LBL_Property_7(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return GetString_CommanderSetInfo(c, KeyValue, 7);
        }
        // 출석 누적 시스템 문자열 나타내기
        string Onxxx_5335_LBL_TotalPresent(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The count is read from the player info at index 0 under data key 21091.
            // Onxxx_5335_BOX_Check reads the same key, so the total shown here and the check marks
            // on the reward boxes always agree.
            long iData = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21091);

            // The result is the localized prefix, a space, the count, and then the same suffix
            // string that LBL_Day appends to each day number.
            string retString = LanvoTra.StringManager.Instance.GetString_KR(3900509) + " ";
            retString += iData.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900510);

            return retString;
        }
        // (보상받기 Click) 이벤트 아이콘 이미지 변경.
        string Onxxx_5335_BOX_Icon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // The image path for the reward slot comes from GetEventIconPath, based only on
            // KeyValue.
            resultType = ScriptNameType.ImageName;
            return GetEventIconPath(KeyValue);
        }
        // (보상받기 Click) 하트 체크.
        string Onxxx_5335_BOX_Check(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            // Each box compares the player's accumulated count with its own threshold in KeyValue.
            long iData = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21091);

            string retString = "CompulsoryImg/UI/Heart_Null";

            // For example, with an accumulated count of 5, the boxes for days 1 to 5 get a check
            // image and the box for day 7 keeps Heart_Null. Equality counts as reached.
            if (iData >= KeyValue)
            {
				// The reached image differs by region: check_on when GlobalConfig reports Japan,
				// and check_on_2 everywhere else.
				if (GlobalConfig.Instance.IsJapan())
				{
					retString = "CompulsoryImg/UI/check_on";
				}
				else
				{
					retString = "CompulsoryImg/UI/check_on_2";
				}
            }

            return retString;
        }
        // (보상받기 Click) 누적 출석 일수 텍스트로 출력.
        string Onxxx_5335_LBL_Day(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // KeyValue is printed raw, followed by the suffix string 3900510. For example,
            // KeyValue 7 gives "7" plus that suffix.
            string retString = KeyValue.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900510);

            return retString;
        }
        // (보상받기 Click) 보상 요소 텍스트로 출력.
        string Onxxx_5335_LBL_Compensation(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            // The reward text for the slot comes from GetEventCompensation, keyed by KeyValue.
            return GetEventCompensation(KeyValue);
        }

        // 유저_컨페티(승점) 유저티어컨텐츠 설명
        string Onxxx_5336_LBL_RankConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = "-";

            // These three handlers look up the player by GetAID(), not by index 0, and fall back
            // to a placeholder when no player info is found.
            var playerInfo = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
            if (playerInfo != null)
            {
                long myOrder = playerInfo.GetPlayerData(0, 21099);

                // An order of 0 or below is shown as "-", so only a real positive rank is printed.
                if (myOrder > 0)
                    retStr = myOrder.ToString();
            }

            return retStr;
        }
        // 유저_컨페티(승점) 승점
        string Onxxx_5336_LBL_ScoreConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = "0";

            var playerInfo = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
            if (playerInfo != null)
            {
                long point = playerInfo.GetPlayerData(0, 21050);
                
                // A point value of 0 or below leaves the default "0".
                if (point > 0)
                    retStr = point.ToString();
            }

            return retStr;
        }
        // 유저_컨페티(승점) 조별점수
        string Onxxx_5336_LBL_AccCompeteConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = "0";

            var playerInfo = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
            if (playerInfo != null)
            {
                long accPoint = playerInfo.GetPlayerData(0, 21048);
                
                // Key 21048 is handled the same way as the points above: only positive values
                // replace "0".
                if (accPoint > 0)
                    retStr = accPoint.ToString();
            }

            return retStr;
        }
        // 유저_컨페티(승점) 기간 설정
        string Onxxx_5336_LBL_CompeteDateConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // A positive settle time from the rank manager is converted to a DateTime and
            // formatted. Otherwise the text comes from GlobalInfo.
            long settleTime = CSRankManager.Instance.GetSettleTime(SettleContentType.COMPETE);

            if (settleTime > 0)
            {
                DateTime dt = CSUtils.GetConvertedDateTimeFromLong(settleTime);

                // Month and day are not zero-padded but the time is. For example, March 7 at
                // 14:05:00 gives "3/7 14:05:00 )". Both branches end with " )".
                return dt.Month + "/" + dt.Day + " " + dt.ToString("HH:mm:ss") + " )";
            }

            return GlobalInfo.Instance.GetFIN_GLOVAR_COMPE_ENDTIME() + " )";
        }

        // 명성도 부족 경험치 바.
        string Onxxx_5133_GAU_MainExp(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            // 플레이어 명성도 영어 변수명은 PlayerFame. csv 파일의 BLD_BASE_INFO_REQ_FAME
            long playerFame = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21022);

            // 본진의 레벨.
            long level = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);

            // 건물 데이터.
            string mainBuildingFilename = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_FILENAME", GlobalVar.MainBuildingID);
            // The name of the fame column is built from the building's base column name plus
            // "_REQ_FAME". That column is then read from the building's own CSV file.
            string maxFameColName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_COLNAME", GlobalVar.MainBuildingID) + "_REQ_FAME";
            // The row used is level + 1, which is the fame required for the next level. For
            // example, at level 4 row 5 is read.
            long maxFame = CSVDataParser.Instance.GetCSVIntData(mainBuildingFilename, maxFameColName, level + 1);

            // If the fame read fails, the gauge becomes 0 out of 1. That shows an empty bar and
            // avoids a zero maximum.
            if (playerFame == GlobalVar.ErrorValue)
            {
                playerFame = 0;
                maxFame = 1;
            }

            // The value is clamped so the gauge never goes past full. For example, fame 1500 with
            // a maximum of 1200 is drawn as 1200/1200.
            if (playerFame > maxFame)
                playerFame = maxFame;

            if (c is BitGauge)
            {
                // Both values are cast to int before the gauge is filled. UpdateGaugeBar sets
                // resultType on this path.
                return UpdateGaugeBar((BitGauge)c, out resultType, (int)playerFame, (int)maxFame);
            }
            else
            {
                // If the control is not a BitGauge, nothing is drawn and null is returned as text.
                resultType = ScriptNameType.StringName;
                return null;
            }

        }

        // 5102_BTN_FreeUser
        string Onxxx_5102_BTN_FreeUser(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The button caption is a fixed localized string; the arguments are ignored.
            return LanvoTra.StringManager.Instance.GetString_KR(3900561);
        }

        // 5102_LBL_UserCount
        string Onxxx_5102_LBL_UserCount(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The count is the current size of the player's chat ban list.
            long count = CSPlayer.Instance.GetChatBanList().Count;
            long maxChatFreeCount = 10;         // 이건 10명 고정

            string retStr = LanvoTra.StringManager.Instance.GetString_KR(3900630);
            // For example, 3 entries give the label followed by " (3 / 10)". The maximum of 10 is
            // a literal, not read from data.
            retStr += " (" + count.ToString() + " / " + maxChatFreeCount.ToString() + ")";

            return retStr;
        }

        /// <summary>
        /// Returns a fixed localized string whatever control or key is passed.
        /// </summary>
        string Onxxx_WIN_TBattleTurnInfo(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            return LanvoTra.StringManager.Instance.GetString_KR(3900183);
        }
        
		/// <summary>
		/// The dialog text is the localized QUEST_STRING of the quest row given by KeyValue.
		/// </summary>
		string Onxxx_5486_LBL_Dialog(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
		{
			resultType = ScriptNameType.StringName;

			return CSVDataParser.Instance.GetKoreanName("Quest", "QUEST_STRING", KeyValue); 
		}

        string Onxxx_5521_LST_MissionList0(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // QUEST_TYPE is read as a long and cast through int to QuestListType. GetStrQuestType
            // then gives the name shown in square brackets.
            long lValue = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", KeyValue);
            LanvoTra.QuestListType eType = (LanvoTra.QuestListType)(int)lValue;

            return "[" + GetStrQuestType(eType) + "]";
        }

        string Onxxx_5521_LST_MissionList1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

             // The quest name comes straight from the localized QUEST_NAME column.
             return CSVDataParser.Instance.GetKoreanName("Quest", "QUEST_NAME", KeyValue);
        }
		string Onxxx_5521_LST_MissionList2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
		{
			resultType = ScriptNameType.StringName;
			string retStr = string.Empty;
			long lIngQuestState = 0;
			int  iDatum = 0;
			// The in-progress quest record comes from the nation of the player at index 0, and its
			// state is read under data key 22807.
			LanvoTra.PlayerData.QuestIng datumInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestIng(KeyValue);
			datumInfo.GetData(22807, out lIngQuestState);
			// States 1 to 4 map in order to four consecutive string IDs through the switch on
			// state − 1. For example, state 2 gives case 1, which is 3900199. Any other state
			// leaves iDatum at 0, and 0 is then passed to GetString_KR.
			if(lIngQuestState >= 1 && lIngQuestState <= 4)
			{
				//1:진행:3900198 / 2:달성완료(보상미수령):3900199 / 3: 완료후 다시수행 가능:3900200 / 4: 시간초과로 실패:3900201
				switch (lIngQuestState-1)
				{
					case 0:
						iDatum = 3900198;
						break;
					case 1:
						iDatum = 3900199;
						break;
					case 2:
						iDatum = 3900200;
						break;
					case 3:
						iDatum = 3900201;
						break;
				}
			}
			retStr = LanvoTra.StringManager.Instance.GetString_KR(iDatum);
			return retStr;
		}

		// 미션보드 진행(BOX) / 달성(하이라이트) / 미달성 
		string Onxxx_5139_BOX_Mission(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
		{
            // A KeyValue of 0 or below returns an empty string and leaves the box animation and
            // color as they are.
            resultType = ScriptNameType.StringName;

       		long lIngQuestState = 0;
            if(KeyValue > 0)
            {
                LanvoTra.PlayerData.QuestIng datumInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestIng(KeyValue);
                // The same quest-state key 22807 drives both the highlight and the
                // MissionHighLight handler below.
                datumInfo.GetData(22807, out lIngQuestState);

                BitAniBox box = (c as BitAniBox);
                // The IsPlayAni checks mean repeated refreshes do not restart a running highlight
                // or stop an idle one. Only state 2 highlights.
                if(lIngQuestState == 2)
                {
                    // 달성 : 하이라이트 애니메이션 시작.
                    if(!box.IsPlayAni)
                        box.StartBoxAni();
                }
                else
                {
                    // 하이라이트 해제.
                    if(box.IsPlayAni)
                        box.StopBoxAni();
                }

		        // 텍스트 색상 변경.
                box.Style.normal.textColor = GetQuestFlagColor(KeyValue);

                // Only EventMission quests get a "[type]" prefix before the name. Every other type
                // shows the bare QUEST_NAME.
                LanvoTra.QuestListType eType = (LanvoTra.QuestListType)(int)CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", KeyValue);
                if (eType == LanvoTra.QuestListType.EventMission)
                    return "[" + GetStrQuestType(eType) + "]" + CSVDataParser.Instance.GetKoreanName("Quest", "QUEST_NAME", KeyValue);

                return CSVDataParser.Instance.GetKoreanName("Quest", "QUEST_NAME", KeyValue);
            }
            return string.Empty;
		}

        // 미션보드 애니메이션 AID (BOX)
        string Onxxx_5139_BOX_MissionHighLight(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // This handler repeats the highlight toggling from Onxxx_5139_BOX_Mission but never
            // sets text or color. It returns an empty string on every path.
            resultType = ScriptNameType.StringName;

            long lIngQuestState = 0;
            if(KeyValue > 0)
            {
                LanvoTra.PlayerData.QuestIng datumInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestIng(KeyValue);
                datumInfo.GetData(22807, out lIngQuestState);

                BitAniBox box = (c as BitAniBox);
                if(lIngQuestState == 2)
                {
                    // 달성 : 하이라이트 애니메이션 시작.
                    if(!box.IsPlayAni)
                        box.StartBoxAni();
                }
                else
                {
                    // 하이라이트 해제.
                    if(box.IsPlayAni)
                        box.StopBoxAni();
                }
            }
            return string.Empty;
        }

        // 5524_LBL_RoomLeader
        string Onxxx_5524_LBL_RoomLeader(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            // A fixed localized label, which Onxxx_5526_LBL_InUserState also uses inside
            // parentheses.
            return LanvoTra.StringManager.Instance.GetString_KR(3900435);
        }

        // 5524_LBL_InRoomNumber
        string Onxxx_5524_LBL_InRoomNumber(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = string.Empty;

            if (KeyValue > 0)
            {

                // Only the last four digits of the channel key are shown, zero-padded. For
                // example, 1230045 gives 45, shown as "0045". Keys of 0 or below give an empty
                // string.
                long jValue = (KeyValue % 10000);
                retStr = string.Format("{0:0000}", jValue);
                if (CSUtils.IsDebug())
                {
                    // The formatted number is logged only when CSUtils.IsDebug() is true.
                    Debug.Log(retStr);
                }
            }

            return retStr;
        }

        // 5524_LBL_InDunName
        string Onxxx_5524_LBL_InDunName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = "Missing";

            // The channel key is turned into a dungeon ID first. "Missing" stays when that ID is 0
            // or below.
            long lValue = GetChannelIDToDungeonID(KeyValue);
            if (lValue > 0)
            {
                retStr = CSVDataParser.Instance.GetKoreanName("Dungeon", "DG_NAME", lValue);
            }

            return retStr;
        }

        // 5524_LBL_InRoomName   게릴라 던전명
        string Onxxx_5524_LBL_InRoomName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The room name comes from GetChannelIDToChannelName with the same channel key.
            return GetChannelIDToChannelName(KeyValue);
        }

        // 5524_LBL_InRoomLeader
        string Onxxx_5524_LBL_InRoomLeader(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The leader's name comes from GetString_RoomLeaderName with the channel key.
            return GetString_RoomLeaderName(KeyValue);
        }

        // 5524_PIC_InPassword
        string Onxxx_5524_PIC_InPassword(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;
            // Password rooms show the lock image. Others get Heart_Null, the same image used
            // elsewhere in this file for an unreached slot.
            if (CheckPasswordRoom(KeyValue))
            {
                return "CompulsoryImg/UI/PartPlay_Lock";
            }

            return "CompulsoryImg/UI/Heart_Null";
        }

        // 5524_LBL_InCompleteSce
        string Onxxx_5524_LBL_InCompleteSce(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // Which text and color are used depends on CheckDunTroop for the channel's dungeon.
            if (CheckDunTroop(GetChannelIDToDungeonID(KeyValue)))
            {
                // The control's hover and active text colors act as a two-color palette. The
                // chosen one is copied into the normal style, so the label keeps that color until
                // the next refresh.
                c.Style.normal.textColor = c.Style.hover.textColor;
                return LanvoTra.StringManager.Instance.GetString_KR(3900452);
            }

            c.Style.normal.textColor = c.Style.active.textColor;
            return LanvoTra.StringManager.Instance.GetString_KR(3900453);
        }

        //  5524_LBL_PlayCountConts
        string Onxxx_5524_LBL_PlayCountConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = string.Empty;
            // This count is read from key 21195. The similar handler Onxxx_5523_LBL_PlayCount
            // reads key 21170 instead.
            long iPlayCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21195);   // CWarDailyCount
            var minPlayCount = Min_CWarWinRateBattleCount;

            // Text appears only when the count is not negative and the two class-level limits pass
            // the check. Otherwise the label is empty. The output looks like "2/5".
            if (iPlayCount >= 0 && minPlayCount < Max_CWarRankDisplayCount)
            {
                retStr = iPlayCount.ToString() + "/" + minPlayCount.ToString();
            }

            return retStr;
        }

        // 5524_LBL_Mark
        string Onxxx_5524_LBL_Mark(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1) 
        {
            resultType = ScriptNameType.StringName;

            // Shows the current page and page count of the dungeon channel inventory, for example
            // "2 / 6".
            PageDataInven inven = CSDungeonChannelMgr.Instance.GetDunChInven();
            
            return inven.CurPageNumber.ToString() + " / " + inven.MaxPageCount.ToString();
        }

        // 5525_LST_DungeonList0
        string Onxxx_5525_LST_DungeonList0(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = CSVDataParser.Instance.GetKoreanName("Dungeon", "DG_NAME", KeyValue);
            long iMaxLv = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_CMD_REQLV", KeyValue);
            // Only DG_MODE 1 appends a level cap taken from DG_CMD_REQLV. For example, a cap of 30
            // gives the name followed by "(~30Lv)".
            long iMold = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MODE", KeyValue);
            if (iMold == 1)
            {
                return retStr + "(~" + iMaxLv + "Lv)";
            }

            return retStr;
        }

        // 5525_PIC_Cmd
        string Onxxx_5525_PIC_Cmd(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;
            string path = null;

            if (KeyValue > 0)
            {
                // The portrait is found through a chain: dungeon row, then the required troop
                // position, then that position's general commander, then that commander's
                // CMD_PORTRAIT_FR. The flag image and country-name handlers below follow the same
                // chain.
                long iTpos_id = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", KeyValue);
                long iOriginCommanderID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", iTpos_id);
				// A commander ID of 0 or below leaves path null, so no image path is returned.
				if(iOriginCommanderID > 0)
				{
					path = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", iOriginCommanderID);
				}
            }
            return path;
        }

        // 5525_LBL_CorpsSpeechConts   
        // 5523_LBL_CorpsSpeechConts ( 나머지는 100으로 나누어지는 구조임.)
		string Onxxx_5525_LBL_CorpsSpeechConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
		{
            resultType = ScriptNameType.StringName;
			
			int sIdx = 3900544;     // 기본 값
									// 5523_LBL_CorpsSpeechConts에서 불릴 때는 100의 자리수는 던전의 종류를 표시해서, 100의 자리를 지워준다.
            if (KeyValue > 0)
            {
				// Only the control with this exact name has its key reduced modulo 100, so the
				// same handler works for both windows.
				if(c.name == "5523_LBL_CorpsSpeechConts")
				{
					// For example, 305 becomes 5, which falls in case 4 and gives 3900526.
					KeyValue = KeyValue % 100;
				}

                // Values outside 1 to 9 keep the default 3900544, which case 5 (key 6) also uses.
                if (KeyValue >= 1 && KeyValue <= 9)
                {
                    switch (KeyValue - 1)
                    {
                        case 0:
                            sIdx = 3900522;
                            break;
                        case 1:
                            sIdx = 3900523;
                            break;
                        case 2:
                            sIdx = 3900524;
                            break;
                        case 3:
                            sIdx = 3900525;
                            break;
                        case 4:
                            sIdx = 3900526;
                            break;
                        case 5:
                            sIdx = 3900544;
                            break;
                        case 6:
                            sIdx = 3900621;
                            break;
                        case 7:
                            sIdx = 3900872;
                            break;
                        case 8:
                            sIdx = 3901001;
                            break;
                    }
                }
            }


            return LanvoTra.StringManager.Instance.GetString_KR(sIdx);

		}

        // 5525_PIC_CountryFlag
        string Onxxx_5525_PIC_CountryFlag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
			resultType = ScriptNameType.ImageName;
			string path = null;

            if(KeyValue > 0)
            {
                // This is the same dungeon-to-commander chain as the portrait handler, but here
                // the commander gives a flag image path.
                long iTpos_id = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", KeyValue);
                long iOriginCommanderID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", iTpos_id);
                if(iOriginCommanderID > 0)
                {
                    path = GetCountryFlagPathFromOriginCmdID(iOriginCommanderID);
                }
            }

			return path;
        }

        //5525_LBL_CountryFlag
        string Onxxx_5525_LBL_CountryFlag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            string path = null;

            if (KeyValue > 0)
            {
                // The same chain again, this time giving a country name as plain text. It stays
                // null when no commander is found.
                long iTpos_id = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TPOS_ID", KeyValue);
                long iOriginCommanderID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", iTpos_id);
                if (iOriginCommanderID > 0)
                {
                    path = GetCountryNameFromOriginCmdID(iOriginCommanderID);
                }
            }

            return path;
        }

        // 5525_LBL_MaxPersonsConts
        string Onxxx_5525_LBL_MaxPersonsConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string path = string.Empty;

            if (KeyValue > 0)
            {
                // DG_MAX_USER is printed as a raw integer. Keys of 0 or below give an empty
                // string.
                path = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_MAX_USER", KeyValue).ToString();
            }

            return path;
        }

        // 5525_LBL_LimitTimeConts
        string Onxxx_5525_LBL_LimitTimeConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string path = string.Empty;

            if (KeyValue > 0)
            {
                // DG_REQ_TIME is shown as the bare number with no unit added.
                path = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_REQ_TIME", KeyValue).ToString();
            }

            return path;
        }

        // 5525_LBL_ReturnItemValue
        string Onxxx_5525_LBL_ReturnItemValue(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string path = string.Empty;

            if (KeyValue > 0)
            {

                long dropItemNum = KeyValue;
                long iColorNum = 0;
                // The drop string call returns the item text and also fills iColorNum. That one
                // number then picks both the hex color prefix and the ITEM_STRGRADE row.
                string dropName = ItemSymbolicManager.Instance.GetDungeonDropItemStr(dropItemNum, out iColorNum);

                string strRtn = CSItemBasicInfo.Instance.GetStrItemColorToHex(iColorNum);       // 등급 색깔 붙이기
                // The grade appears in brackets in its own color. The inline {C ...} tag then
                // switches to a fixed color before the item name.
                path = strRtn + "[" + CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRGRADE", iColorNum) + "]{C 321F18FF}" + dropName;
            }

            return path;
        }

        // 5525_LBL_OptionDesc
        string Onxxx_5525_LBL_OptionDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            // A fixed localized description; the key arguments are ignored.
            return LanvoTra.StringManager.Instance.GetString_KR(990);
        }

        // 5523_LST_DunRankList0
        string Onxxx_5523_LST_DunRankList0(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // par1 is the list row index, so row 0 shows "1".
            resultType = ScriptNameType.StringName;

            // 리스트 컨트롤의 인덱스는 0부터 기록되고, 순위는 1부터 시작하기 때문에 인덱스에 +1하여 순위를 출력합니다
            return (par1 + 1).ToString();
        }

        // The week's ranks of a dungeon (KeyVar the dungeon, KeyValue the lord): his name, then his level of the run.
        string Onxxx_5523_LST_DunRankList1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            // The name comes from CSUsersInfo for the user ID in KeyValue.
            return CSUsersInfo.Instance.GetPlayerName(KeyValue);
        }

        string Onxxx_5523_LST_DunRankList2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = "-";

            // The week ranking is found by KeyVar and the entry by KeyValue. If the ranking is
            // missing, "-" is shown.
            CSPDunWeekRank weekrank = CSRankManager.Instance.GetPDunWeekRank(KeyVar);
            if (weekrank != null)
            {
                retStr = "Lv" + weekrank.GetLevel(KeyValue).ToString();
            }

            return retStr;
        }

        string Onxxx_5523_LST_DunRankList3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = "-";

            // The time is shown only if the control belongs to a window. Otherwise it stays "-".
            BitWindow win = GetWindow(c);
            if( win != null)
            {
                CSPDunWeekRank weekrank = CSRankManager.Instance.GetPDunWeekRank(KeyVar);
                if(weekrank != null)
                {
                    // The stored value is divided by 1000 and added as seconds to
                    // DateTime.MinValue. For example, 83450 becomes 83.45 s and is shown as
                    // "01:23.45". Whole hours are dropped by the mm:ss format.
                    double time = weekrank.GetTime(KeyValue) / 1000.0f;
                    DateTime dt = new DateTime();
                    dt = dt.AddSeconds(time);

                    retStr = string.Format("{0:mm:ss.ff}", dt);
                }
            }

            return retStr;
        }
        string Onxxx_5523_BOX_RankBox(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            long lIdx = 0;

            // 자신의 랭킹이 10위 밖이면 10위 이미지로.
            CSPDunWeekRank weekrank = CSRankManager.Instance.GetPDunWeekRank(KeyValue); 
            // If there is no ranking, lIdx stays 0 and the path ends in "_00".
            if(weekrank != null)
            {
                // The zero-based order becomes a one-based rank capped at 10. For example, order 0
                // gives "_01" and order 14 gives "_10".
                lIdx = Math.Min(weekrank.GetOrder( CSPlayer.Instance.GetAID() ) + 1, 10);
            }            
            
            return string.Format("Dungeon/solodungeon_Ranking_{0:00}", lIdx);
        }        
        string  Onxxx_5523_LBL_MyRecordConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = "-";

            // Rank type 3 is read for the dungeon in KeyValue. If the rank is missing or of
            // another type, the cast gives null and "-" is shown.
            CSPDunRank dunrank = CSRankManager.Instance.GetCSRank(3, KeyValue) as CSPDunRank;
            if(dunrank != null)
            {
                // The best time is converted the same way as in DunRankList3, but the format adds
                // spaces: "01 : 23 . 45".
                double time = dunrank.Best / 1000.0f;

                DateTime dt = new DateTime();
                dt = dt.AddSeconds(time);
                retStr = string.Format("{0:mm : ss . ff}", dt);
            }

            return retStr;
        }        
        string Onxxx_5523_LBL_WeekRecordConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = "-";

            CSPDunRank dunrank = CSRankManager.Instance.GetCSRank(3, KeyValue) as CSPDunRank;
            if (dunrank != null)
            {
                // Same as MyRecordConts, but it reads WeekBest instead of Best.
                double time = dunrank.WeekBest / 1000.0f;

                DateTime dt = new DateTime();
                dt = dt.AddSeconds(time);
                retStr = string.Format("{0:mm : ss . ff}", dt);
            }


            return retStr;
        }
        string  Onxxx_5523_LBL_PlayCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = string.Empty;
            // Uses key 21170 and the same limit check as LBL_PlayCountConts. The label is followed
            // by an inline color tag, and then the "count/min" pair.
            long iPlayCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21170);
            var minPlayCount = Min_CWarWinRateBattleCount;

            if (iPlayCount >= 0 && minPlayCount < Max_CWarRankDisplayCount)
            {
                retStr = LanvoTra.StringManager.Instance.GetString_KR(3900646) + " : {C 32FF00FF} ";
                retStr += iPlayCount.ToString() + "/" + minPlayCount.ToString();
            }

            return retStr;
        }
        string  Onxxx_5523_LBL_CompensCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            // 보상횟수 : 1
            long iCompensCount = CSPlayer.Instance.GetPlayerData(0, 21169);

            // The reward count is read through CSPlayer.GetPlayerData directly rather than through
            // a player info object. It follows the label and " : ".
            string retStr = LanvoTra.StringManager.Instance.GetString_KR(3900648) + " : ";
            retStr += iCompensCount.ToString();

            return retStr;
        }
        string  Onxxx_5523_BTN_ChargeCompen(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // 필요 라이브 및 충전되는 라이브 수.
            int iNeedLive = 30;
            // Both numbers are literals, so the caption is always "30", three spaces, the label,
            // and then " +1".
            int iChargeCount = 1;

            // The string ID 3900648 is the same reward-count label that LBL_CompensCount uses.
            return iNeedLive.ToString() + "   " + LanvoTra.StringManager.Instance.GetString_KR(3900648) + " +" + iChargeCount.ToString();
        }

        // 5527_LST_ChartList0
        string Onxxx_5527_LST_ChartList0( BitControl c , long KeyVar , long KeyValue , out ScriptNameType resultType , int par1 )
        {
            // 순위
            resultType = ScriptNameType.StringName;

            // The troop object for KeyValue gives its order, padded to three digits. For example,
            // 7 becomes "007".
            DunTroopsObject dunTroops = DungeonManager.Instance.GetDunTroopsObject( KeyValue );

            return string.Format( "{0:000}", dunTroops.GetMyOrder() );
        }

        // 5527_LST_ChartList3 
        string Onxxx_5527_LST_ChartList3( BitControl c , long KeyVar , long KeyValue , out ScriptNameType resultType , int par1 )
        {
            // 피해량
            resultType = ScriptNameType.StringName;

            DunTroopsObject dunTroops = DungeonManager.Instance.GetDunTroopsObject( KeyValue );

            long dmg;
            // Each of ChartList3 to ChartList6 reads a different data key from the same troop
            // object and prints the raw value.
            dunTroops.GetData( 23663 , out dmg );

            return dmg.ToString();
        }

		// 5527_LST_ChartList4
		string Onxxx_5527_LST_ChartList4( BitControl c , long KeyVar , long KeyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;

			DunTroopsObject dunTroops = DungeonManager.Instance.GetDunTroopsObject( KeyValue );

			long dmg;
			// Same pattern as ChartList3, but with key 23664.
			dunTroops.GetData( 23664 , out dmg );

			return dmg.ToString();
		}

        // 5527_LST_ChartList5
        string Onxxx_5527_LST_ChartList5( BitControl c , long KeyVar , long KeyValue , out ScriptNameType resultType , int par1 )
        {
            resultType = ScriptNameType.StringName;

            DunTroopsObject dunTroops = DungeonManager.Instance.GetDunTroopsObject( KeyValue );
            long dmg;
            // Same pattern, but with key 23661.
            dunTroops.GetData( 23661 , out dmg );

            return dmg.ToString();
        }

        // 5527_LST_ChartList6
        string Onxxx_5527_LST_ChartList6( BitControl c , long KeyVar , long KeyValue , out ScriptNameType resultType , int par1 )
        {
            resultType = ScriptNameType.StringName;

            DunTroopsObject dunTroops = DungeonManager.Instance.GetDunTroopsObject( KeyValue );
            long dmg;
            // Same pattern, but with key 23662.
            dunTroops.GetData( 23662 , out dmg );

            return dmg.ToString();
        }

        // 5527_LST_ChartList7
        string Onxxx_5527_LST_ChartList7( BitControl c , long KeyVar , long KeyValue , out ScriptNameType resultType , int par1 )
        {
            resultType = ScriptNameType.StringName;

            DunTroopsObject dunTroops = DungeonManager.Instance.GetDunTroopsObject( KeyValue );

            // The points come from the troop object's GetMyPoint instead of a data key.
            return dunTroops.GetMyPoint().ToString();
        }

        // 5526_LBL_Title
        string Onxxx_5526_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            // The same channel-name lookup as the room list entry and the subject label.
            return GetChannelIDToChannelName(KeyValue);
        }

        // 5526_LBL_RoomNumber
        string Onxxx_5526_LBL_RoomNumber(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = string.Empty;

            if (KeyValue > 0)
            {
                // This also keeps the last four digits of the key, but pads to five. For example,
                // 45 becomes "00045".
                long jValue = (KeyValue % 10000);
                retStr = string.Format("{0:00000}", jValue);
            }

            return retStr;
        }

        // 5526_LBL_UserListTitle
        string Onxxx_5526_LBL_UserListTitle(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            return LanvoTra.StringManager.Instance.GetString_KR(3900436);
        }

        // 5526_LBL_InUserState (방장 표시)
        string Onxxx_5526_LBL_InUserState(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = string.Empty;
            BitWindow win = GetWindow(c);
            // The window's VarkeyValue gives the room, and KeyValue gives the user being checked.
            // The leader gets the parenthesized label and everyone else gets an empty string.
            long lRoomKindKey = win.VarkeyValue;
            if (CheckRoomLeader(lRoomKindKey, KeyValue))
            {
                retStr = "(" + LanvoTra.StringManager.Instance.GetString_KR(3900435) + ")";
            }

            return retStr;
        }

        // 5526_LBL_InUserGuild
        string Onxxx_5526_LBL_InUserGuild(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = LanvoTra.StringManager.Instance.GetString_KR(3900109) + " : ";

            // The guild is looked up by the user's AID. With no guild, the label ends in "-".
            Guild iGuild = GuildManager.Instance.GetGuildByAID(keyValue);
            if (iGuild != null)
            {
                retStr += iGuild.GuildName;
            }
            else
            {
                retStr += "-";
            }

            return retStr;
        }

        // 5526_LBL_ReservistValue
        string Onxxx_5526_LBL_ReservistValue(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = string.Empty;

            // Unlike most handlers here, the player is looked up by KeyValue. If no info is found,
            // the result is empty.
            PlayerInfoManager iPlayer = CSPlayer.Instance.GetPlayerInfo(KeyValue);
            if (iPlayer != null)
            {
                retStr = iPlayer.GetPlayerData(0, 21024).ToString();
            }

            return retStr;
        }

        string Onxxx_5526_LBL_CompenDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            BitWindow win = GetWindow(c);
            long lRoomKindKey = win.VarkeyValue;
            // The dungeon comes from the owning window's key, not from KeyValue. The result is ":
            // " plus the dungeon name, followed by a localized suffix.
            long lDefaultDungeonOID = GetChannelIDToDungeonID(lRoomKindKey);

            string retStr = ": " + CSVDataParser.Instance.GetKoreanName("Dungeon", "DG_NAME", lDefaultDungeonOID);

            return retStr + LanvoTra.StringManager.Instance.GetString_KR(3900655);
        }

        // 5529_LBL_SubjectConts
        string Onxxx_5529_LBL_SubjectConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // Uses the same channel-name lookup with KeyValue as the channel key.
            return GetChannelIDToChannelName(KeyValue);
        }

        // 5550_LBL_ChannelName        
        string Onxxx_5550_LBL_ChannelName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // KeyValue is cast through int to ChatChannel. The same channel value picks both the
            // text color and the displayed name.
            c.Style.normal.textColor = CSChatManager.Instance.GetChattingTextcolor((ChatChannel)(int)KeyValue);

            return CSChatManager.Instance.GetStringChatChannle((ChatChannel)(int)KeyValue);
        }

        // 5550_LBL_ChannelKey
        string Onxxx_5550_LBL_ChannelKey(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // Same color rule as ChannelName. Only the text differs: it shows the channel's
            // shortcut key.
            c.Style.normal.textColor = CSChatManager.Instance.GetChattingTextcolor((ChatChannel)(int)KeyValue);

            return CSChatManager.Instance.GetChattingChannelShortuctKey((ChatChannel)(int)KeyValue);
        }

        string Onxxx_5534_GAU_StrongholdHP(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // The gauge is drawn only when the left team's shield object exists and the control is
            // a BitGauge. Otherwise null is returned as text.
            DunTroopsObject team = DungeonManager.Instance.GetLeftTeamShield();
            if(team != null)
            {
                long value;
                team.GetData(23658, out value);     // Shield_HP

                long oid = DungeonManager.Instance.GetDefaultDungeonOID();
                // The maximum comes from DG_SHIELD_HP of the manager's default dungeon. The
                // current value comes from the team data under key 23658.
                long total = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_SHIELD_HP", oid);

                // A negative shield value is shown as an empty bar, not passed on to the gauge.
                if(value < 0)
                {
                    value = 0;
                }

                if(c is BitGauge)
                {
                    // UpdateGaugeBar sets resultType here. Both values are narrowed to int.
                    return UpdateGaugeBar(c as BitGauge, out resultType, (int)value, (int)total);
                }
            }

            resultType = ScriptNameType.StringName;
            return null;
        }
    }
}

/*
 * Supplies the text and image-path callbacks that GUI controls call to fill labels, list cells and
 * boxes for ranking rows, the mail list and mail reading screens, battle stat labels, item
 * tooltips, item list cells and tradability notes. Each callback takes the control, two long keys
 * and an optional int. It sets the out resultType to StringName or ImageName so the caller knows
 * how to use the returned string, and may also recolour, resize, re-background or hide the
 * control. Data comes from shared singletons: CSFreeWar for rankings, CSMailManager for mail,
 * CSPlayer and CSBattleObjectMgr for owned objects, CSVDataParser for table columns and
 * StringManager for localized text. When a record is missing the callbacks return an empty string
 * or null, and which one differs per callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LanvoTra;
using LanvoTra.PlayerData;

using LitJson;

namespace MelbeTra
{
    public partial class GUIManager
    {
        ///1. ToolTip. criticl
        //-----------------------------------Command Script
        private string Onxxx_5500_LBL_InName_03(BitControl c, long KeyVar, long AID, out ScriptNameType resultType, int par1 = -1)
        {
            // Name cell of a ranking row. AID selects the user and KeyVar is not read. The text
            // colour is set before any lookup, so the row is coloured even when the returned
            // string stays empty.
            resultType = ScriptNameType.StringName;
            c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(AID);
            string retString = string.Empty;

            // The row always reads the newest shared ranking, found through the latest basic
            // number. If that ranking or the user in it is missing, the empty string set above is
            // returned.
            long iLastestRankingNum = CSFreeWar.Instance.GetLatestShareFreeWarBasicNumber();
            CSFreeWar.FreeWarBasicInfo freeWarBasicInfo = CSFreeWar.Instance.GetShareFreeWarBasicInfo(iLastestRankingNum);
            if (freeWarBasicInfo != null)
            {
                CSFreeWar.FreeWarOneUserInfo info = freeWarBasicInfo.GetFreeWarOneUserInfo(AID);
                if (info != null)
                {
                    // The stored name can carry a prefix closed by ")". Only the piece after the
                    // first ")" is kept: "(ABC)Name" splits into ["(ABC", "Name"] and gives
                    // "Name".
                    retString = info.name;
                    // ------ 문자열 자르기
                    string[] strAssociationSplit = { ")" };
                    string[] strCutList = retString.Split(strAssociationSplit, System.StringSplitOptions.None);

                    // With no ")" the split has one piece and the full name is kept. With ")" as
                    // the last character the second piece is "" and the cell is blank. With two
                    // ")" only the text between them is kept, so "(A)B)C" gives "B".
                    if (strCutList.Length > 1)
                    {
                        retString = strCutList[1].ToString();
                    }
                }
            }           

            return retString;
        }

        /// <summary>
        /// Win count cell of the same ranking row. It uses the same colour and the same
        /// latest-ranking lookup as the name cell, and formats wincount with GetString_Currency.
        /// </summary>
        private string Onxxx_5500_LBL_InWin_03(BitControl c, long KeyVar, long AID, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(AID);
            string retString = string.Empty;

            long iLastestRankingNum = CSFreeWar.Instance.GetLatestShareFreeWarBasicNumber();
            CSFreeWar.FreeWarBasicInfo freeWarBasicInfo = CSFreeWar.Instance.GetShareFreeWarBasicInfo(iLastestRankingNum);
            if (freeWarBasicInfo != null)
            {
                CSFreeWar.FreeWarOneUserInfo info = freeWarBasicInfo.GetFreeWarOneUserInfo(AID);
                if (info != null)
                {
                    retString = CSUtils.Instance.GetString_Currency(info.wincount);
                }
            }

            return retString;
        }

        /// <summary>
        /// Loss count cell. The lookup and colouring are the same as the win cell, but it shows
        /// losecount.
        /// </summary>
        private string Onxxx_5500_LBL_InLose_03(BitControl c, long KeyVar, long AID, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(AID);
            string retString = string.Empty;

            long iLastestRankingNum = CSFreeWar.Instance.GetLatestShareFreeWarBasicNumber();
            CSFreeWar.FreeWarBasicInfo freeWarBasicInfo = CSFreeWar.Instance.GetShareFreeWarBasicInfo(iLastestRankingNum);
            if (freeWarBasicInfo != null)
            {
                CSFreeWar.FreeWarOneUserInfo info = freeWarBasicInfo.GetFreeWarOneUserInfo(AID);
                if (info != null)
                {
                    retString = CSUtils.Instance.GetString_Currency(info.losecount);
                }
            }

            return retString;
        }

        /// <summary>
        /// Score cell. The lookup and colouring are the same as the win cell, but it shows
        /// gainpoint.
        /// </summary>
        private string Onxxx_5500_LBL_InScore_03(BitControl c, long KeyVar, long AID, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(AID);
            string retString = string.Empty;

            long iLastestRankingNum = CSFreeWar.Instance.GetLatestShareFreeWarBasicNumber();
            CSFreeWar.FreeWarBasicInfo freeWarBasicInfo = CSFreeWar.Instance.GetShareFreeWarBasicInfo(iLastestRankingNum);
            if (freeWarBasicInfo != null)
            {
                CSFreeWar.FreeWarOneUserInfo info = freeWarBasicInfo.GetFreeWarOneUserInfo(AID);
                if (info != null)
                {
                    retString = CSUtils.Instance.GetString_Currency(info.gainpoint);
                }
            }

            return retString;
        }

        //-----------------------------------Mail Script
        /*1. 메일함 내 List*/
        //1-a. 메일함 리스트
        private string Onxxx_5260_LST_MaillList0(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Read-state text for one mail list row, keyed by mail key KeyValue. It is empty when
            // the mail is not found.
            resultType = ScriptNameType.StringName;
            CSMailManager.MailBasic_INFO mInfo = CSMailManager.Instance.GetMailBasicInfo(KeyValue);
            string retString = string.Empty;

            if (mInfo != null)
            {
                //읽음 표시
                if (mInfo.GMB_Read == 0)
                {
                    retString = StringManager.Instance.GetString_KR(3900164);
                }
                else
                {
                    retString = StringManager.Instance.GetString_KR(3900163);
                }
            }

            return retString;
        }

        //1-c. 메일함 리스트
        private string Onxxx_5260_LST_MaillList1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            string retString = string.Empty;
            CSMailManager.MailBasic_INFO mInfo = CSMailManager.Instance.GetMailBasicInfo(KeyValue);

            if (mInfo != null)
            {
                // 에러 메시지일 때는 con.GMB_Title을 DB에 다른 정보로 출력할 것임.
                if (CheckTypeOfSystemMail((MailType)mInfo.GMB_Type))
                {
                    retString = GetStrMSGS_STRING(mInfo.GMB_Title);
                }
                else
                {
                    retString = mInfo.GMB_Title;
                }
            }

            return retString;
        }

        //1-d. 메일함 리스트
        private string Onxxx_5260_LST_MaillList2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            // GetDeadline's value is followed by a suffix string. There is no null check on the
            // mail here, so whatever GetDeadline gives for an unknown key is shown.
            return GetDeadline(KeyValue).ToString() + StringManager.Instance.GetString_KR(3900069);
        }

        /*2. 페이지 수*/
        //2-a. 메일함
        private string Onxxx_5260_LBL_MailMark(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            // Start 1, end 10 and total 37 give "1-10" + string 3900165 + "37" + string 3900166 +
            // ")". The closing parenthesis is appended as a literal.
            string cMark = CSMailManager.Instance.GetCurStartMailOrder().ToString() + "-" + CSMailManager.Instance.GetCurEndMailOrder().ToString() +
            StringManager.Instance.GetString_KR(3900165) + CSMailManager.Instance.GetTotalMailCount().ToString() + StringManager.Instance.GetString_KR(3900166) + ")";
            return cMark;
        }

        //2-b. 메일 보내기
        private string Onxxx_5557_LBL_MailMark(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            // This single space is returned whenever the start order is 0 or less.
            string cMark = " "; // 분명 XML로 보낼 게 있으니 공백이 필요함.

            // The value read here is the current start order, not the max page. The page text
            // appears only while that order is positive.
            long maxPage = CSMailManager.Instance.GetCurStartMailOrder();
            if (maxPage > 0)
            {
                // Current page 2, max page 4 and total 37 give "2/4 - (" + string 3900165 + "37" +
                // string 3900166 + ")".
                cMark = (CSMailManager.Instance.GetMailCurPage().ToString() + "/" + CSMailManager.Instance.GetMailMaxPage().ToString() + " - (" +
                           StringManager.Instance.GetString_KR(3900165) + CSMailManager.Instance.GetTotalMailCount().ToString() + StringManager.Instance.GetString_KR(3900166) + ")");
            }

            return cMark;
        }

        //메일 비용 표시
        private string Onxxx_5556_LBL_Charge(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            // The charge from CSPlayer is appended with plain ToString, after the label and ": ".
            return StringManager.Instance.GetString_KR(3900310) + ": " + CSPlayer.Instance.GetEmailCharge().ToString();
        }

        /*3. 읽기*/
        //3-a. 보낸 사람
        private string Onxxx_5261_LBL_SendManContent(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            string retString = string.Empty;
            // Sender label of an opened mail. It stays empty if the mail key is not found.
            CSMailManager.MailBasic_INFO mInfo = CSMailManager.Instance.GetMailBasicInfo(KeyValue);

            if (mInfo != null)
            {
                //(AID = 0)일 때는 "시스템" retString 출력
                if (mInfo.GMB_SrcAID > 0)
                {
                    if (CSPlayer.Instance.IsGM((long)mInfo.GMB_SrcAID))
                    {
                        retString = StringManager.Instance.GetString_KR(3900020);
                    }
                    else
                    {
                        retString = CSUsersInfo.Instance.GetPlayerName((long)mInfo.GMB_SrcAID);
                    }
                }
                else
                {
                    retString = StringManager.Instance.GetString_KR(3900020);
                }
            }

            return retString;
        }

        //3-b. 날아온 날짜
		private string Onxxx_5261_LBL_DayContent(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
		{
			// Receive-time label of an opened mail. In debug builds it logs KeyValue and KeyVar
			// joined with no separator.
			resultType = ScriptNameType.StringName;
			string retString = string.Empty;
			CSMailManager.MailBasic_INFO mInfo = CSMailManager.Instance.GetMailBasicInfo(KeyValue);

			if (CSUtils.IsDebug())
			{
				Debug.Log("DayCountent" + KeyValue.ToString() + KeyVar.ToString());
			}
			if (mInfo != null)
			{
				// The pattern gives year-month-day, a comma and a space, then 24-hour hour:minute.
				// It is empty when the mail is not found.
				retString = string.Format("{0:yyyy-MM-dd, HH:mm}", mInfo.GMB_GetTime);
			}

			return retString;
		}

        //3-c. 제목
        private string Onxxx_5261_LBL_TitleLatterContent(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Title of the opened mail. It uses the same system-mail rule as the list title cell.
            resultType = ScriptNameType.StringName;
            string retString = string.Empty;
            CSMailManager.MailBasic_INFO mInfo = CSMailManager.Instance.GetMailBasicInfo(KeyValue);

            if (mInfo != null)
            {
                // 에러 메시지일 때는 con.GMB_Title을 DB에 다른 정보로 출력할 것임.
                if (CheckTypeOfSystemMail((MailType)mInfo.GMB_Type))
                {
                    retString = GetStrMSGS_STRING(mInfo.GMB_Title);
                }
                else
                {
                    retString = mInfo.GMB_Title;
                }
            }
            
            return retString;
        }

        //3-d. 첨부파일 감싸는 박스
        private string Onxxx_5261_BOX_InIcon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Attachment box image. KeyValue chooses the slot and KeyVar is passed to the
            // attachment checks as the mail key. Slot 0 shows the check icon and slot 1 the silver
            // icon, but only when the matching check passes.
            resultType = ScriptNameType.ImageName;
            if (KeyValue == 0)
            {
                if (IsMailReceiveSilverCheck(KeyVar))
                {
                    return "CompulsoryImg/Icon/Icon_64_Check";
                }
            }
            else if (KeyValue == 1)
            {
                if (IsMailReceiveSilver(KeyVar))
                {
                    return "CompulsoryImg/Icon/Icon_64_Silver";
                }
            }
            // Any other slot, or a failed check, returns null, so the box gets no image.
            return null;
        }

        //3-e-1. 편지 내용 출력
        private string Onxxx_5261_LBL_SendLatter(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Mail body text, built differently for each mail type.
            resultType = ScriptNameType.StringName;
            string retString = string.Empty;
            BitWindow window = GetWindow(c);

            // A control with no owning window returns empty before the mail is looked up at all.
            if (window == null)
            {
                return retString;
            }

            CSMailManager.MailBasic_INFO mInfo = CSMailManager.Instance.GetMailBasicInfo(KeyValue);
            if (mInfo != null)
            {
                // GMB_Type is cast to MailType. Types without a case fall to default and show
                // GMB_Contents raw.
                switch ((MailType)mInfo.GMB_Type)
                {
                    case MailType.System:           // 시스템 디폴트
                        {
                            // MSGS_STRING을 체크 & 출력 해야 함
                            string strMSGSString = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_STRING", mInfo.GMB_Contents);
                            // A lookup that is null or shorter than 2 characters is treated as no
                            // entry, so the contents are shown as written.
                            if (strMSGSString == null || strMSGSString.Length < 2)
                            {
                                retString = mInfo.GMB_Contents;
                            }
                            else
                            {
                                // Otherwise the entry is a string key, and its text is passed
                                // through MakeString with null and zero arguments. MakeString's
                                // own resultType is discarded, and this method stays StringName.
                                retString = StringManager.Instance.GetString_KR(strMSGSString);
                                ScriptNameType resultType1;
                                retString = StringManager.Instance.MakeString(retString, null, 0, 0, out resultType1);
                            }
                        }
                        break;
                    case MailType.AllianceFound:    // 동맹 생성 시
                        {
                            // A fresh argument list is built on each call and filled from the
                            // mail's numeric parameters.
                            List<long> Msgsquestlist = new List<long>();

                            // Contents equal to "MSYSM_AFCon" take one argument, Par1, then a line
                            // with string 3900130 followed directly by Par3. Other contents take
                            // Par1 and Par2, then a line "string 3901032 : Par3".
                            if (mInfo.GMB_Contents == "MSYSM_AFCon")
                            {
                                // 동맹 초대
                                Msgsquestlist.Add((long)mInfo.GMB_Par1);
                                retString = GetStrMSGS_STRING2(mInfo.GMB_Contents, Msgsquestlist);
                                retString = retString + "\n" + StringManager.Instance.GetString_KR(3900130) + mInfo.GMB_Par3;
                            }
                            else
                            {
                                // 동맹 신청
                                Msgsquestlist.Add((long)mInfo.GMB_Par1);
                                Msgsquestlist.Add((long)mInfo.GMB_Par2);
                                retString = GetStrMSGS_STRING2(mInfo.GMB_Contents, Msgsquestlist);
                                retString = retString + "\n" + StringManager.Instance.GetString_KR(3901032) + " : " + mInfo.GMB_Par3;
                            }
                        }
                        break;
                    case MailType.AllianceBattleWin:    // 동맹 전쟁 승리
                        // Adds three lines below the message, each "label : value", for Par1, Par2
                        // and Par3 in that order.
                        retString = GetStrMSGS_STRING2(mInfo.GMB_Contents);
                        retString = retString + "\n" + StringManager.Instance.GetString_KR(3900643) + " : " + mInfo.GMB_Par1;    // 동맹 전쟁
                        retString = retString + "\n" + StringManager.Instance.GetString_KR(3900644) + " : " + mInfo.GMB_Par2;    // 쓰러뜨린 적 수
                        retString = retString + "\n" + StringManager.Instance.GetString_KR(3900645) + " : " + mInfo.GMB_Par3;    // 획득한 동맹전 점수
                        break;
                    case MailType.RancedBattleWin:      // 천명전 승리
                        // Adds one "label : value" line for Par1.
                        retString = GetStrMSGS_STRING2(mInfo.GMB_Contents);
                        retString = retString + "\n" + StringManager.Instance.GetString_KR(3900644) + " : " + mInfo.GMB_Par1;    //쓰러뜨린 적 수
                        break;
                    case MailType.StrategyMatchBattleWin:       // 천하패업
                        // Par1 is cast to Dun_ReturnType and named by GetRetLableName. The second
                        // line reads label, a space, that name, " : ", then Par2.
                        retString = GetStrMSGS_STRING2(mInfo.GMB_Contents);
                        retString = retString + "\n" + StringManager.Instance.GetString_KR(3900514) + " ";
                        retString = retString + GetRetLableName((Dun_ReturnType)mInfo.GMB_Par1) + " : " + mInfo.GMB_Par2;
                        break;
                    case MailType.HorseRacingBattleEND:     // 승마 경주
                        {
                            // Adds two lines. The first is string 3900669, Par1, string 3900670.
                            // The second is string 142, Par2, string 3900671, Par3, string
                            // 3900672.
                            retString = GetStrMSGS_STRING2(mInfo.GMB_Contents);
                            string scrHorese1 = StringManager.Instance.GetString_KR(3900669);
                            string scrHorese2 = StringManager.Instance.GetString_KR(3900670);

                            string scrShooting = StringManager.Instance.GetString_KR(142);
                            string scrShooting1 = StringManager.Instance.GetString_KR(3900671);
                            string scrShooting2 = StringManager.Instance.GetString_KR(3900672);

                            retString = retString + "\n" + scrHorese1 + mInfo.GMB_Par1.ToString() + scrHorese2;
                            retString = retString + "\n" + scrShooting + mInfo.GMB_Par2.ToString() + scrShooting1 + mInfo.GMB_Par3.ToString() + scrShooting2;
                        }
                        break;
                    case MailType.ShittingGameBattleEND:    // 만천과해
                        {
                            // Adds two lines. The first is string 3900673 then Par1. The second is
                            // string 3900674, Par2 and string 3900670, the same suffix string used
                            // in the case above.
                            retString = GetStrMSGS_STRING2(mInfo.GMB_Contents);

                            string scrShooting1 = StringManager.Instance.GetString_KR(3900673);
                            string scrShooting2 = StringManager.Instance.GetString_KR(3900674);
                            string scrShooting3 = StringManager.Instance.GetString_KR(3900670);

                            retString = retString + "\n" + scrShooting1 + mInfo.GMB_Par1.ToString();
                            retString = retString + "\n" + scrShooting2 + mInfo.GMB_Par2.ToString() + scrShooting3;
                        }
                        break;
					case MailType.RList_CWarWinRate:
						{
							// Par1, Par2 and Par3 become, in that order, the arguments filled into
							// the message text. No extra lines are added.
							List<long> questTemp = new List<long>();
							questTemp.Add((long)mInfo.GMB_Par1);
							questTemp.Add((long)mInfo.GMB_Par2);
							questTemp.Add((long)mInfo.GMB_Par3);

							retString = GetStrMSGS_STRING2(mInfo.GMB_Contents, questTemp);
						}
						break;
                    default:
                        retString = mInfo.GMB_Contents;
                        break;
                }
            }
            return retString;
        }

        //3-e2. 첨부 곡식
        private string Onxxx_5261_LBL_SendGrain(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Attached amount from GMB_SilverCheck. It is empty when the mail is missing.
            resultType = ScriptNameType.StringName;
            CSMailManager.MailBasic_INFO mInfo = CSMailManager.Instance.GetMailBasicInfo(KeyValue);
            string retString = string.Empty;

            if (mInfo != null)
            {
                // Zero and negative values both show "0", so -5 gives "0" and 120 gives "120".
                if (mInfo.GMB_SilverCheck <= 0)
                {
                    retString = "0";
                }
                else if (mInfo.GMB_SilverCheck > 0)
                {
                    retString = mInfo.GMB_SilverCheck.ToString();
                }
            }
            return retString;
        }

        //3-e3. 첨부 은냥
        private string Onxxx_5261_LBL_SendSilver(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Attached amount from GMB_Silver, with the same clamping as the field above. In debug
            // builds it logs the raw value.
            resultType = ScriptNameType.StringName;
            CSMailManager.MailBasic_INFO mInfo = CSMailManager.Instance.GetMailBasicInfo(KeyValue);
            string retString = string.Empty;

            if (mInfo != null)
            {
                if (mInfo.GMB_Silver <= 0)
                {
                    retString = "0";
                }
                else if (mInfo.GMB_Silver > 0)
                {
                    retString = mInfo.GMB_Silver.ToString();
                }

                if(CSUtils.IsDebug()) Debug.Log("Silver = " + mInfo.GMB_Silver);
            }

            return retString;
        }

		//복수하기
		private string Onxxx_5261_BTN_Revenge(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
		{
			// Button label callback. It always returns string 3900396, whether or not the mail is
			// found.
			CSMailManager.MailBasic_INFO mInfo = CSMailManager.Instance.GetMailBasicInfo(KeyValue);

            if (mInfo != null)
			{
				// The control is hidden when the mail's type is not AllianceFound. This callback
				// only ever sets Visible to false and never sets it back to true.
				if (mInfo.GMB_Type != (int)MailType.AllianceFound)
				{
					c.Visible = false;
				}
			}
			
			resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR(3900396);
		}

        //-----------------------------------G&G Script
        //1. 공격력 명중률
        private string Onxxx_3003_LBL_Desc2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // KeyValue is a battle object id. The label is string 3900477 followed by the object's
            // attack value, and it stays empty when the object is not found.
            resultType = ScriptNameType.StringName;
            string huName = string.Empty;

            CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject((long)KeyValue);

            if (battleObject != null)
            {
                long Attack, Accurate;
                battleObject.GetVarValue((long)SelectedBattleInfoVar.BATTLE_ATTACK, out Attack);
                battleObject.GetVarValue((long)SelectedBattleInfoVar.BATTLE_ACCURATE, out Accurate);
                huName = StringManager.Instance.GetString_KR(3900477) + Attack.ToString();
            }

            return huName;
        }

        //2. 군통명
        private string Onxxx_3003_LBL_Desc3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // KeyValue is a commander id owned by CSPlayer. The label is string 3900478 followed
            // by the command point value read with GetData, and it stays empty when the commander
            // is missing.
            resultType = ScriptNameType.StringName;
            string huName = string.Empty;

            LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander((long)KeyValue);

            if (commander != null)
            {
                long Command;
                commander.GetData((long)SelectedBattleInfoVar.BATTLE_CMD_POINT, out Command);
                huName = huName + StringManager.Instance.GetString_KR(3900478) + Command.ToString();
            }

            return huName;
        }

        //-----------------------------------Item Script
        //2. 아이템 등급
        private string Onxxx_5370_LBL_Grade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // KeyValue is an item type id used directly in the table, unlike the list callbacks
            // that first resolve an instance EID. The result is type name, then "[" + grade name +
            // "]", in the type's colour.
            resultType = ScriptNameType.StringName;
            string huName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", KeyValue);

            // An empty type name returns null and leaves the colour unchanged.
            if (!string.IsNullOrEmpty(huName))
            {
                huName = huName + "[" + CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRGRADE", KeyValue) + "]";
                c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(KeyValue);

                return huName;
            }
            return null;
        }

        //3. 잠삽 능력치
        private string Onxxx_5370_LBL_ReqLevel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Reads the required level from ITEM_REQ_UP_LV. Zero or less returns null. A value of
            // 30 gives string 3900119 + ":  30", with two spaces after the colon.
            resultType = ScriptNameType.StringName;
            long lvup;

            lvup = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", (long)KeyValue);

            if (lvup > 0)
            {
                return StringManager.Instance.GetString_KR(3900119) + ":  " + lvup.ToString();
            }

            return null;
        }

        //4. 능력치 정보
        private string Onxxx_5370_LBL_AbilityDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
           
            // Builds the full ability text for the type id, passing the control through to
            // GetStringOfitemAbility.
            return CSItemBasicInfo.Instance.GetStringOfitemAbility(c, (long)KeyValue, CSItemBasicInfo.ItemDescType.ID_ALL);
        }

        //5. 아이템 개수
        private string Onxxx_5370_LBL_ItemCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            // Always returns null and only swaps the control's background for the Heart_Null
            // image.
            c.Style.normal.background = ImgFactory.LoadImage("Img/CompulsoryImg/UI/Heart_Null");
            return null;
        }

        //6. 강화 횟수
        private string Onxxx_5370_LBL_EnchantCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            // KeyValue is an item type id here, not an item instance, so the max level is the
            // type's own limit in the item table (a type has no transcend level to raise it).
            ItemType itemtype = CSItemBasicInfo.GetItemType(KeyValue);
            // When the limit is positive, a limit of 15 gives string 3900322 + ": 15" in dark
            // orange. A limit of zero or less shows string 3900470 in dark pink.
            if (CSItemBasicInfo.Instance.IsView_MaxEnchant(itemtype))
            {
                long maxenchantLv = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_LIMIT_ENCHANT", KeyValue);
                if (maxenchantLv > 0)
                {
                    c.Style.normal.textColor = CSColors.DarkOrangeColor;
                    return StringManager.Instance.GetString_KR(3900322) + ": " + maxenchantLv;
                }
                c.Style.normal.textColor = CSColors.DarkPinkColor;
                return StringManager.Instance.GetString_KR(3900470);
            }

            // Item kinds that do not show max enchant give an empty string instead of null.
            return string.Empty;
        }

        //-----------------------------------Item List Script
        //1. 아이템 이미지
        private string Onxxx_5371_PIC_Item(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row = -1)
        {
            // keyValue is an item instance EID, searched through all of the player's items. The
            // item's type then picks the icon path from the ITEM_ICON column.
            resultType = ScriptNameType.ImageName;
                        
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All((long)keyValue);
            if (itemComponent != null)
            {
                long itemtype = 0;
                
                itemtype = itemComponent.GetVarValue((long)ItemVar.Type);
          
                return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", (long)itemtype);
            }

            // No image is given when the EID is not found.
            return null;
        }

        /// <summary>
        /// Grade background image for an item instance. It resolves the EID to a type and asks
        /// ItemSymbolicManager for the path, or returns null when the item is missing.
        /// </summary>
        private string Onxxx_5371_BOX_ItemGrade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.ImageName;

            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All(KeyValue);
            if (itemComponent != null)
            {
                long itemType = itemComponent.GetVarValue((long)ItemVar.Type);
                return ItemSymbolicManager.Instance.GetItemGradeBgPath((long)itemType);
            }

            return null;
        }

        //2-2 초월 (장수) 박스
        private string Onxxx_5371_BOX_Transcend(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Overlay box picked from the item's Exceed value.
            resultType = ScriptNameType.ImageName;

            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All((long)KeyValue);
            if (itemComponent != null)
            {
                long exceed = itemComponent.GetVarValue((long)ItemVar.Exceed);
                // 2 is tested first because it also satisfies the positive test below. 2 shows the
                // revive image, while 1, 3 or any other positive value shows the up image. Zero or
                // negative gives null.
                if (exceed == 2)
                {
                    return "CompulsoryImg/UI/CMD_Revive";
                }
                else if (exceed > 0)
                {
                    return "CompulsoryImg/UI/Cmd_Up_10";
                }
            }
            return null;
        }

        //3-2. 강화 단계
        private string Onxxx_5606_LBL_ItemEnLv(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Enchant level text of an item instance.
            resultType = ScriptNameType.StringName;

            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All((long)KeyValue);
            if (itemComponent != null)
            {
                long enchantLv;
                itemComponent.GetData((long)ItemVar.Level, out enchantLv);

                // A level of 3 returns "3". Zero or less hides the control and returns null. A
                // missing item returns null without touching visibility.
                if (enchantLv > 0)
                {
                    return enchantLv.ToString();
                }
                else
                {
                    c.Visible = false;
                }
            }

            return null;
        }

        //4. 아이템 요구레벨
        private string Onxxx_5606_LBL_ItemReqLv(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Required level tag of an item instance. A required level of 30 gives "Lv30".
            resultType = ScriptNameType.StringName;

            string retString = string.Empty;

            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All((long)KeyValue);
            if (itemComponent != null)
            {
                long type;
                itemComponent.GetData((long)ItemVar.Type, out type);

                // A type of 0 or less returns the empty string without hiding. A positive type
                // whose required level is 0 or less hides the control and still returns empty.
                if (type > 0)
                {
                    long requireLV = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", type);
							
                    if (requireLV > 0)
                    {
                        retString = "Lv" + requireLV.ToString();
                    }
                    else
                    {
                        c.Visible = false;
                    }
                }
            }
				
            return retString;

        }

        /// <summary>
        /// Same type-and-grade text as the type-id variant, but keyed by instance EID. It resolves
        /// the type first, and a missing item or an empty type name gives null.
        /// </summary>
        private string Onxxx_5371_LBL_Grade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            resultType = ScriptNameType.StringName;
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All(KeyValue);
            if (itemComponent != null)
            {
                long type = itemComponent.GetVarValue((long)ItemVar.Type);
                string huName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", type);
                if (!string.IsNullOrEmpty(huName))
                {
                    huName = huName + "[" + CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRGRADE", type) + "]";
                    c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(type);

                    return huName;
                }
            }

            return null;
        }

        //2. 아이템 이름
        private string Onxxx_5371_LBL_ItemName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row = -1)
        {
            // Item name cell. An enchant level of 3 turns "Name" into "Name +3", and level 0 adds
            // nothing. The text takes the type's colour.
            resultType = ScriptNameType.StringName;
            string retString = string.Empty;
                        
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All((long)keyValue);
            if (itemComponent != null)
            {
                long itemType;
                long itemEnChantLv;
                itemComponent.GetData((long)ItemVar.Type, out itemType);
                itemComponent.GetData((long)ItemVar.Level, out itemEnChantLv);

                retString = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemType);

                if (itemEnChantLv > 0)
                {
                    retString = retString + " +" + itemEnChantLv.ToString();
                }
                c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(itemType);

                // GM viewers also see the numeric type id in parentheses after the name.
                if (CSPlayer.Instance.IsGM())
                {
                    retString = retString + " (" + itemType + ")";
                }
            }

            return retString;
        }

        //3. 아이템 요구레벨
        private string Onxxx_5371_LBL_ReqLevel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Same required level text as the type-id variant, keyed by EID. It returns null when
            // the item is missing or the level is 0 or less.
            resultType = ScriptNameType.StringName;
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All(KeyValue);

            if (itemComponent != null)
            {
                long type = itemComponent.GetVarValue((long)ItemVar.Type);
                long lvup = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", type);
                if (lvup > 0)
                {
                    return StringManager.Instance.GetString_KR(3900119) + ":  " + lvup.ToString();
                }
            }

            return null;
        }

        //4. 강화 횟수
        private string Onxxx_5371_LBL_EnchantCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Max enchant line for an item instance. It follows the same display rule and colours
            // as the type-id variant.
            resultType = ScriptNameType.StringName;
            
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All((long)KeyValue);
            if (itemComponent != null)
            {
                long itemtype = itemComponent.GetVarValue((long)ItemVar.Type);
                ItemType itemType = CSItemBasicInfo.GetItemType(itemtype);
                if (CSItemBasicInfo.Instance.IsView_MaxEnchant(itemType))
                {                    
                    // The limit comes from the item instance through GetMaxEnchantLevelOfItem, not
                    // from the ITEM_LIMIT_ENCHANT column. A missing item or a kind that hides the
                    // limit returns the empty string.
                    long maxenchantLv = CSItemBasicInfo.Instance.GetMaxEnchantLevelOfItem(itemComponent);
                    if (maxenchantLv > 0)
                    {                       
                        c.Style.normal.textColor = CSColors.DarkOrangeColor;
                        return StringManager.Instance.GetString_KR(3900322) + ": " + maxenchantLv;
                    }
                    c.Style.normal.textColor = CSColors.DarkPinkColor;
                    return StringManager.Instance.GetString_KR(3900470);
                }
            }

            return string.Empty;
        }

        //5. 사용 가능 여부 문구
        private string Onxxx_5371_LBL_UseState(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Always returns the empty string and leaves the control untouched.
            resultType = ScriptNameType.StringName;
            return string.Empty;
        }

        //5-2. 사용 가능 여부 문구 내용
        private string Onxxx_5371_LBL_UseStateConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Use-state note for an item instance.
            resultType = ScriptNameType.StringName;
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All(KeyValue);

            if (itemComponent != null)
            {
                long type;
                itemComponent.GetData((long)ItemVar.Type, out type);

                long exceed;
                itemComponent.GetData((long)ItemVar.Exceed, out exceed);

                long tradeable = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TRADE_AVAILABLE", type);
				
                // String 3941042 is returned only when the item exists, its type's
                // ITEM_TRADE_AVAILABLE is 0 and Exceed is 0 or less. This branch leaves the text
                // colour as it was.
                if (tradeable == 0 && exceed <= 0)
                {
                    return StringManager.Instance.GetString_KR(3941042);
                }
            }

            // Every other case, including an EID that is not found, shows string 3941043 in the
            // utmost-grade colour.
            c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor((long)LanvoTra.ItemGrade.Utmost);
            return StringManager.Instance.GetString_KR(3941043);
        }

        //-----------------------------------장수 툴팁
        private string Onxxx_5374_LBL_UseState(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Commander note keyed by EID. When IsTradableCMD_EID holds it shows string 3941042 in
            // bright green, and otherwise string 3941043 in the utmost-grade colour.
            resultType = ScriptNameType.StringName;
            if (CSPlayer.Instance.IsTradableCMD_EID(KeyValue))
            {
                c.Style.normal.textColor = CSColors.BrightGreenColor;
                return StringManager.Instance.GetString_KR(3941042);
            }

            c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor((long)LanvoTra.ItemGrade.Utmost);
            return StringManager.Instance.GetString_KR(3941043);
        }

        //-----------------------------------장수 정보
        private string Onxxx_5364_LBL_UseState(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Same note as the EID variant, but KeyValue is checked with IsTradableCMD_OriginID.
            // Debug builds log both keys.
            resultType = ScriptNameType.StringName;
            if (CSUtils.IsDebug()) UnityEngine.Debug.Log("CMD Tooltip. keyValue:" + KeyValue + " KeyVar:" + KeyVar);

            if (CSPlayer.Instance.IsTradableCMD_OriginID(KeyValue))
            {
                c.Style.normal.textColor = CSColors.BrightGreenColor;
                return StringManager.Instance.GetString_KR(3941042);
            }

            c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor((long)LanvoTra.ItemGrade.Utmost);
            return StringManager.Instance.GetString_KR(3941043);
        }

        //-----------------------------------Tradeable Hero
        //if gacha
        private string Onxxx_5516_LBL_Tradable(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Identical in logic to the origin-id commander note above: same check, colours and
            // strings.
            resultType = ScriptNameType.StringName;
            if (CSUtils.IsDebug()) UnityEngine.Debug.Log("CMD Tooltip. keyValue:" + KeyValue + " KeyVar:" + KeyVar);
            if (CSPlayer.Instance.IsTradableCMD_OriginID(KeyValue))
            {
                c.Style.normal.textColor = CSColors.BrightGreenColor;
                return StringManager.Instance.GetString_KR(3941042);
            }
            c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor((long)LanvoTra.ItemGrade.Utmost);
            return StringManager.Instance.GetString_KR(3941043);
        }

        //if revive
        private string Onxxx_5554_LBL_Tradable(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // Identical in logic to the EID-keyed commander note. Only the debug log is added.
            resultType = ScriptNameType.StringName;
            if (CSUtils.IsDebug()) UnityEngine.Debug.Log("CMD Tooltip. keyValue:" + KeyValue + " KeyVar:" + KeyVar);
            if (CSPlayer.Instance.IsTradableCMD_EID(KeyValue))
            {
                c.Style.normal.textColor = CSColors.BrightGreenColor;
                return StringManager.Instance.GetString_KR(3941042);
            }
            c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor((long)LanvoTra.ItemGrade.Utmost);
            return StringManager.Instance.GetString_KR(3941043);
        }


        //-----------------------------------Tradeable Item
        private string Onxxx_5370_LBL_Trade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1)
        {
            // KeyValue is an item type id. A table value of 0 gives string 3941042 without
            // recolouring, and any other value, including negatives, gives string 3941043 in the
            // utmost-grade colour.
            resultType = ScriptNameType.StringName;
            if (CSUtils.IsDebug()) UnityEngine.Debug.Log("item Tooltip. keyValue:" + KeyValue + " KeyVar:" + KeyVar);
            long tradeable = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TRADE_AVAILABLE", KeyValue);
            if (tradeable == 0)
            {
                return StringManager.Instance.GetString_KR(3941042);
            }
            c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor((long)LanvoTra.ItemGrade.Utmost);
            return StringManager.Instance.GetString_KR(3941043);
        }


        // 아이템 갯수
        private string Onxxx_5371_LBL_ItemCount(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row = -1)
        {
            // Stack count cell for an item instance. It returns null when the item is missing or
            // its type does not stack.
            resultType = ScriptNameType.StringName;

            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All((long)keyValue);
            if (itemComponent != null)
            {
                long type = itemComponent.GetVarValue((long)ItemVar.Type);

                if (CSItemBasicInfo.Instance.IsOverlapItemCounts(type))
                {
                    // The active count is formatted with GetString_Currency before it is measured.
                    long activeCount = itemComponent.GetVarValue((long)ItemVar.ActiveCount);
                    string retString = CSUtils.Instance.GetString_Currency(activeCount);
                    // The control only ever grows to fit. Text measuring 58 wide in a 40-wide
                    // control forces the width to 58 and keeps the height, while narrower text
                    // leaves the size alone.
                    Vector2 Len = c.Style.CalcSize(new GUIContent(retString));
                    if (Len.x > c.Size.Width)
                    {
                        c.ForceSetSize(Len.x, c.Size.Height);
                    }

                    long owner;
                    owner = itemComponent.GetVarValue((long)ItemVar.Owner);
                    // GM viewers always see the count. Other viewers see it only for their own
                    // items, and anyone else's stack returns the empty string after the resize has
                    // already been applied.
                    if (!CSPlayer.Instance.IsGM())
                    {
                        if (!CSPlayer.Instance.IsMyItem(keyValue))
                        {
                            if (CSUtils.IsDebug()) Debug.Log("타 유저 아이템. 갯수 표시 하지 말자. " + retString);
                            retString = string.Empty;
                        }
                    }
                    return retString;
                }
                else
                {
                    // Items that do not stack get the Heart_Null background and a null result.
                    const string emptyImg = "Img/CompulsoryImg/UI/Heart_Null";
                    c.Style.normal.background = ImgFactory.LoadImage(emptyImg);
                }
            }

            return null;
        }

        //SkillBook
        private string Onxxx_5371_LBL_ItemMosType(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row = -1)
        {
            // Skill book type label for an item instance.
            resultType = ScriptNameType.StringName;

            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID_All((long)keyValue);
            if (itemComponent != null)
            {
                long itemType = 0;
                itemComponent.GetData((long)ItemVar.Type, out itemType);

                long skillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", itemType);
                // Only an ITEM_SKILLBOOK value of exactly 1 counts. Its ITEM_USE_CMD_TYPE value is
                // then turned into text by ItemSymbolicManager, and every other case returns null.
                if (skillBook == 1)
                {
                    long mosType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_CMD_TYPE", itemType);
                    return ItemSymbolicManager.Instance.GetStrSkillbookMosType(mosType);
                }
            }
            return null;
        }
    }
}

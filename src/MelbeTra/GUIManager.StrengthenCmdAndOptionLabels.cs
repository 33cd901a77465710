/*
 * Supplies the per-control callbacks that fill commander upgrade, settings, battle and clan
 * property widgets. Each callback gets the control c and two keys, KeyVar and keyValue, whose
 * meaning differs per callback. It sets resultType to mark its return value as text or as an image
 * path, and it may restyle c directly. The material callbacks read up to four item requirements
 * from a CMDTranscend or CMDRevival row, or from the m_EVMaterialItem fields for evolution. They
 * compare each requirement with the items held by the player's own nation. Met, partial and
 * missing states use the control's own active, hover and focused style entries.
 */
using System;
using System.Text;
using UnityEngine;

using LanvoTra;
using LanvoTra.PlayerData;
using RENNOTIA.Reservation;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region CallBack 함수
        string Onxxx_5361_LBL_CurrentMaxGrade(BitControl c,
											long KeyVar,
											long keyValue,
											out ScriptNameType resultType,
											int row
											)
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;

            StringBuilder stringDesc = new StringBuilder();

            return stringDesc.ToString();
        }

        string Onxxx_5361_LBL_NextMaxGrade(BitControl c,
											long KeyVar,
											long keyValue,
											out ScriptNameType resultType,
											int row
										 )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;

            StringBuilder stringDesc = new StringBuilder();
            
            return stringDesc.ToString();
        }

        /// <summary>
        /// Colours a transcend material slot by whether the player holds enough of one item. KeyVar
        /// is the CMDTranscend row and keyValue the item ID. With a keyValue of 0 or below the box
        /// keeps the active background set below. The returned text is always empty, so only the
        /// background changes what the player sees.
        /// </summary>
        string Onxxx_5361_BOX_MaterialOver(BitControl c,
                                            long KeyVar,
                                            long keyValue,
                                            out ScriptNameType resultType,
                                            int row
                                        )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            // Every box starts from the active background. It is cleared when the requirement is
            // met and switched to focused when it is not. Non-matching items keep active.
            c.Style.normal.background = c.Style.active.background;

            if (keyValue > 0)
            {
                // Materials come from four numbered columns, 01 to 04, of the row KeyVar. Every
                // column whose item equals keyValue is checked, and the last match decides the
                // result.
                for (int i = 0; i < 4; ++i)
                {
                    // The column name is the prefix plus 1 to 4, so the loop reads CMD_TSD_ITEM_01
                    // through CMD_TSD_ITEM_04 of the same row.
                    long reqID = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_0" + (i + 1), KeyVar);
                    if (reqID == keyValue)
                    {
                        // The count column uses the same suffix as the matched item column. A
                        // match in CMD_TSD_ITEM_03 therefore reads CMD_TSD_ITEMCOUNT_03.
                        long reqCount = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_0" + (i + 1), KeyVar);
						// The item is looked up by ID in the player's own nation. When the player
						// doesn't hold it at all, the else branch below marks the slot as missing
						// with the focused background.
						ItemComponent itemCompo = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().GetItemByID(keyValue);
						if (itemCompo != null)
						{
							long nItemType = itemCompo.GetVarValue(22303);
							// Items whose counts don't stack leave the background unchanged.
							if (CSItemBasicInfo.Instance.IsOverlapItemCounts(nItemType))
							{
								// Var 22303 is read as the item type and 22310 as the held count.
								// The requirement is met when the held count is greater than or
								// equal to the required count.
								long itemCount = itemCompo.GetVarValue(22310);
								// With 5 held and 5 required the slot is cleared. With 4 held
								// against 5 required it switches to the focused background.
								if (itemCount >= reqCount)
								{
									c.Style.normal.background = null;
								}
								else
								{
									c.Style.normal.background = c.Style.focused.background;
								}
							}
						}
                        else
                        {
                            c.Style.normal.background = c.Style.focused.background;
                        }
                    }
                }
            }

            return str;
        }

        /// <summary>
        /// Marks a commander requirement slot from a flag. The flag is read only when keyValue is
        /// positive. With keyValue 0 or below the slot stays on the active background whatever
        /// KeyVar holds.
        /// </summary>
        string Onxxx_5361_BOX_CmdOver(BitControl c,
                                            long KeyVar,
                                            long keyValue,
                                            out ScriptNameType resultType,
                                            int row
                                        )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            c.Style.normal.background = c.Style.active.background;

            // KeyVar acts as a flag. 1 clears the background, 0 sets focused, and any other value
            // keeps active.
            if (keyValue > 0)
            {
                if (KeyVar == 1)
                {
                    c.Style.normal.background = null;
                }
                else if (KeyVar == 0)
                {
                    c.Style.normal.background = c.Style.focused.background;
                }
            }
            
            return str;
        }

        string Onxxx_5361_LBL_MaterialCount(BitControl c,
                                            long KeyVar,
                                            long keyValue,
                                            out ScriptNameType resultType,
                                            int row
                                            )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            // This returns the required count as raw table text from the first matching column. It
            // returns an empty string when nothing matches or either key is 0.
            if (keyValue > 0 && KeyVar > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    string strItemName = "CMD_TSD_ITEM_0";
                    // The same four CMD_TSD_ITEM_0n columns are scanned as in the box callback, so
                    // the count shown lines up with the slot that was coloured.
                    long reqID = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", strItemName + (i + 1), KeyVar);
                    if (reqID == keyValue)
                    {
                        str = CSVDataParser.Instance.GetCSVData("CMDTranscend", "CMD_TSD_ITEMCOUNT_0" + (i + 1), KeyVar);
                        // The break keeps the first matching column. In the box callbacks a later
                        // match overwrites an earlier one instead.
                        break;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Text counterpart of BOX_MaterialOver, using the same lookup. When the requirement is met
        /// it sets the active text colour and returns string 3900871. When the player is short, or
        /// doesn't hold the item, it sets the focused text colour and returns string 3900367.
        /// </summary>
        String Onxxx_5361_LBL_MaterialStatus(BitControl c,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									int row
								 )
        {
            resultType = ScriptNameType.StringName;

			// This returns null when keyValue is 0 or no column matches. It also returns null for
			// a non-stacking item, which leaves the text colour untouched.
			if (keyValue > 0)
			{
				for (int i = 0; i < 4; ++i)
				{
					long reqID = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_0" + (i + 1), KeyVar);
					// Unlike the box callback, this returns at the first matching column, so only
					// that column's required count is checked.
					if (reqID == keyValue)
					{
						long reqCount = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_0" + (i + 1), KeyVar);
						ItemComponent itemCompo = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().GetItemByID(keyValue);
                        if (itemCompo != null)
                        {
                            long nItemType = itemCompo.GetVarValue(22303);
                            if (CSItemBasicInfo.Instance.IsOverlapItemCounts(nItemType))
                            {
                                long itemCount = itemCompo.GetVarValue(22310);
                                if (itemCount >= reqCount)
                                {
                                    // The colour is written into the normal style before the
                                    // return, so the label keeps it until the callback runs again.
                                    c.Style.normal.textColor = c.Style.active.textColor;
                                    return StringManager.Instance.GetString_KR(3900871);
                                }
                                else
                                {
                                    c.Style.normal.textColor = c.Style.focused.textColor;
                                    return StringManager.Instance.GetString_KR(3900367);
                                }
                            }
                        }
                        else
                        {
                            c.Style.normal.textColor = c.Style.focused.textColor;
                            return StringManager.Instance.GetString_KR(3900367);
                        }
					}
				}
			}
            return null;
        }

        /// <summary>
        /// KeyVar and keyValue play different roles here. KeyVar says whether the requirement is
        /// already satisfied, and keyValue is the commander checked against the player's list.
        /// </summary>
        string Onxxx_5361_LBL_CmdStatus(    BitControl c,
                                            long KeyVar,
                                            long keyValue,
                                            out ScriptNameType resultType,
                                            int row
                                        )
        {
            resultType = ScriptNameType.StringName;

			// A positive KeyVar means the requirement is already met, and keyValue is not checked.
			if (KeyVar > 0)
			{
                c.Style.normal.textColor = c.Style.active.textColor;
				return StringManager.Instance.GetString_KR(3900871);
			}
			else if (keyValue > 0)
			{
                // When the player owns this commander, except for the one being excluded, the
                // label shows the hover colour and a middle status between met and missing.
                bool bIsRor = false;
                bIsRor = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().IsCmdInMyListExcept(keyValue);

				if (bIsRor)
				{
                    // The hover colour and string 3900587 mark the owned-but-not-yet-satisfied
                    // state. Focused and 3900367 mark a commander the player doesn't have.
                    c.Style.normal.textColor = c.Style.hover.textColor;
					return StringManager.Instance.GetString_KR(3900587);
				}
				else
				{
                    c.Style.normal.textColor = c.Style.focused.textColor;
					return StringManager.Instance.GetString_KR(3900367);
				}
			}
            return null;
        }

        /// <summary>
        /// Picks an image path, not text. A positive keyValue is looked up as an owned commander
        /// only when KeyVar is exactly 1.
        /// </summary>
        string Onxxx_5361_BOX_CmdMasteryAllImg(  BitControl c,
											        long KeyVar,
											        long keyValue,
											        out ScriptNameType resultType,
											        int row
										        )
        {
            // The heart icon is the fallback whenever no owned commander is shown.
            resultType = ScriptNameType.ImageName;

			if ((keyValue > 0) && (KeyVar == 1))
			{
				// If the owned commander can't be found, the code falls through to the heart icon,
				// just as it does for other KeyVar values.
				Commander cmdInfo = CSPlayer.Instance.GetCommander(keyValue);
				if (cmdInfo != null)
				{
					long nReason = 0;
					cmdInfo.GetData(22173, out nReason);
					long time = 0;
					cmdInfo.GetData(22184, out time);

					// A zero revive time shows the mastery icon. Any other value shows the revive
					// icon. The value read into nReason is not used.
					if (time == 0)
					{
						return Get_CMDMSTR_ICON(cmdInfo);
					}
					else
					{
						// GetReviveIcon gets the raw value read from var 22184. Any nonzero value,
						// negative ones included, takes this branch.
						return GetReviveIcon(time);
					}
				}
			}
			return "CompulsoryImg/UI/Heart_Null";
        }

        string Onxxx_5361_BOX_RMaterial0(BitControl c,
                                            long keyVar,
                                            long keyValue,
                                            out ScriptNameType resultType,
                                            int row
                                        )
        {
            resultType = ScriptNameType.ImageName;
            // str starts as null. So keyValue 0, a keyVar other than 0 or 1, or an owned commander
            // that can't be found all give no image path.
            string str = null;
            if (keyValue > 0)
            {
                // keyVar 0 treats keyValue as a table commander ID. keyVar 1 treats it as an owned
                // commander whose origin ID selects the portrait.
                if (keyVar == 0)
                {
                    str = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", keyValue);
                }
                else if (keyVar == 1)
                {
                    Commander cmdInfo = CSPlayer.Instance.GetCommander(keyValue);
                    if (cmdInfo != null)
                    {
                        long originCmd = cmdInfo.GetOriginCMDID();
                        // For an owned commander the portrait row is its origin ID from
                        // GetOriginCMDID. keyValue itself is an owned-commander ID, not a
                        // Commander2 row.
                        str = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", originCmd);
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Uses the same flag rule as BOX_CmdOver. With a positive keyValue, KeyVar 1 clears the
        /// background and 0 sets focused. Any other KeyVar, or a keyValue of 0, leaves the active
        /// background.
        /// </summary>
        string Onxxx_5361_BOX_RMaterialOver0(BitControl c,
                                    long KeyVar,
                                    long keyValue,
                                    out ScriptNameType resultType,
                                    int row
                                )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            c.Style.normal.background = c.Style.active.background;

            if (keyValue > 0)
            {
                if (KeyVar == 1)
                {
                    c.Style.normal.background = null;
                }
                else if (KeyVar == 0)
                {
                    c.Style.normal.background = c.Style.focused.background;
                }
            }

            return str;
        }

        string Onxxx_5361_LBL_RMaterialName0(BitControl c,
                                            long keyVar,
                                            long keyValue,
                                            out ScriptNameType resultType,
                                            int row
                                        )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;

            if (keyValue > 0)
            {
                // This stays 0 if the commander can't be found, and the name lookup runs with ID
                // 0.
                long origindCmd = 0;

                // The origin ID is resolved the same way as in BOX_RMaterial0, so the name and
                // portrait of one slot come from the same Commander2 row.
                if (keyVar == 0)
                {
                    origindCmd = keyValue;
                }
                else if (keyVar == 1)
                {
                    Commander cmdInfo = CSPlayer.Instance.GetCommander(keyValue);
                    if (cmdInfo != null)
                    {
                        origindCmd = cmdInfo.GetOriginCMDID();
                    }
                }
                // GetCommanderName returns a string key that is looked up again in STR_STRING_KR
                // for the display text. A null key leaves the empty string.
                String strID = GetCommanderName(origindCmd);
                if (strID != null)
                {
                    str = StringManager.Instance.GetStringData(strID, "STR_STRING_KR");
                }
            }

            return str;
        }

        /// <summary>
        /// Same three-way status as LBL_CmdStatus. Here ownership is checked by origin commander ID
        /// through IsOrigindCmdInMyCmdList, with 0 as its second argument.
        /// </summary>
        string Onxxx_5361_LBL_RMaterialStatus0(  BitControl c,
                                            long KeyVar,
                                            long keyValue,
                                            out ScriptNameType resultType,
                                            int row
                                        )
        {
            resultType = ScriptNameType.StringName;

            if (KeyVar > 0)
            {
                c.Style.normal.textColor = c.Style.active.textColor;
                return StringManager.Instance.GetString_KR(3900871);
            }
            else if (keyValue > 0)
            {
                bool bIsRor = false;
                bIsRor = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().IsOrigindCmdInMyCmdList(keyValue, 0);

                if (bIsRor)
                {
                    c.Style.normal.textColor = c.Style.hover.textColor;
                    return StringManager.Instance.GetString_KR(3900587);
                }
                else
                {
                    c.Style.normal.textColor = c.Style.focused.textColor;
                    return StringManager.Instance.GetString_KR(3900367);
                }
            }

            return null;
        }

        string Onxxx_5361_LBL_EVMaterialStatus0(BitControl c,
                                             long KeyVar,
                                             long keyValue,
                                             out ScriptNameType resultType,
                                             int row
                                         )
        {
            // The keys are logged only when CSUtils.IsDebug is true, so release play pays only
            // that check.
            if (CSUtils.IsDebug())
            {
                Debug.Log("Onxxx_5361_LBL_EVMaterialStatus0. KeyVar:" + KeyVar + ", keyValue: " + keyValue);
            }
            
            resultType = ScriptNameType.StringName;
            if (KeyVar > 0)
            {
                c.Style.normal.textColor = c.Style.active.textColor;
                return StringManager.Instance.GetString_KR(3900871);
            }
            else if (keyValue > 0)
            {
                bool bIsRor = false;
                // The mastery level needed for evolution comes from the CMDRevival row keyed by
                // grade times 100. Grade 3, for example, reads row 300.
                long grade = CSCMDBasicInfo.Instance.GetCMDGrade(m_EVTargetCmdID);
                long key = grade * 100;
                long mastery = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_CMD_STRENGTH_LV", key);

                // The mastery from the CMDRevival row and the evolution target ID are passed along
                // with keyValue. The ownership check inside that method decides between the hover
                // and focused states below.
                bIsRor = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().IsOrigindCmdInMyCmdListExcept_Evolution(keyValue, mastery, m_EVTargetCmdID);

                if (bIsRor)
                {
                    c.Style.normal.textColor = c.Style.hover.textColor;
                    return StringManager.Instance.GetString_KR(3900587);
                }
                else
                {
                    c.Style.normal.textColor = c.Style.focused.textColor;
                    return StringManager.Instance.GetString_KR(3900367);
                }
            }

            return null;
        }

        /// <summary>
        /// Makes the same image choice as BOX_CmdMasteryAllImg. It returns the mastery icon when
        /// var 22184 is 0 and the revive icon otherwise. The heart icon is returned when there is
        /// no owned commander or KeyVar isn't 1.
        /// </summary>
        string Onxxx_5361_BOX_RMaterialEnchant0(BitControl c,
											long KeyVar,
											long keyValue,
											out ScriptNameType resultType,
											int row
										)
        {
            resultType = ScriptNameType.ImageName;

			if ((keyValue > 0) && (KeyVar == 1))
			{
				Commander cmdInfo = CSPlayer.Instance.GetCommander(keyValue);
				if (cmdInfo != null)
				{
					long nReason = 0;
					cmdInfo.GetData(22173, out nReason);
					long time = 0;
					cmdInfo.GetData(22184, out time);

					if (time == 0)
					{
						return Get_CMDMSTR_ICON(cmdInfo);
					}
					else
					{
						return GetReviveIcon(time);
					}
				}
			}
			return "CompulsoryImg/UI/Heart_Null";
        }

        /// <summary>
        /// KeyVar is the CMDRevival row. As in the transcend box, every matching column is visited
        /// and the last match sets the background. A non-stacking item leaves whatever an earlier
        /// match set.
        /// </summary>
        string Onxxx_5361_BOX_RMaterialOver(BitControl c,
                                    long KeyVar,
                                    long keyValue,
                                    out ScriptNameType resultType,
                                    int row
                                        )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            c.Style.normal.background = c.Style.active.background;

            if (keyValue > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    // This is the same as the transcend check, but it reads the CMDRevival revival
                    // columns CMD_RV_ITEM_01 to 04.
                    long reqID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_0" + (i + 1), KeyVar);
                    if (reqID == keyValue)
                    {
                        long reqCount = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_0" + (i + 1), KeyVar);
                        ItemComponent itemCompo = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().GetItemByID(keyValue);
                        if (itemCompo != null)
                        {
                            long nItemType = itemCompo.GetVarValue(22303);
                            if (CSItemBasicInfo.Instance.IsOverlapItemCounts(nItemType))
                            {
                                long itemCount = itemCompo.GetVarValue(22310);
                                if (itemCount >= reqCount)
                                {
                                    c.Style.normal.background = null;
                                }
                                else
                                {
                                    c.Style.normal.background = c.Style.focused.background;
                                }
                            }
                        }
                        else
                        {
                            c.Style.normal.background = c.Style.focused.background;
                        }
                    }
                }
            }

            return str;
        }

        /// <summary>
        /// Same loop and colour rules as the revival box. Only the column prefix differs, so one
        /// CMDRevival row can list different items for revival and awakening.
        /// </summary>
        string Onxxx_5361_BOX_AMaterialOver(BitControl c,
                            long KeyVar,
                            long keyValue,
                            out ScriptNameType resultType,
                            int row
                                )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            c.Style.normal.background = c.Style.active.background;

            if (keyValue > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    // The awakening requirements use the CMD_AW_ columns of the same CMDRevival
                    // row.
                    long reqID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_0" + (i + 1), KeyVar);
                    if (reqID == keyValue)
                    {
                        long reqCount = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_0" + (i + 1), KeyVar);
                        ItemComponent itemCompo = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().GetItemByID(keyValue);
                        if (itemCompo != null)
                        {
                            long nItemType = itemCompo.GetVarValue(22303);
                            if (CSItemBasicInfo.Instance.IsOverlapItemCounts(nItemType))
                            {
                                long itemCount = itemCompo.GetVarValue(22310);
                                if (itemCount >= reqCount)
                                {
                                    c.Style.normal.background = null;
                                }
                                else
                                {
                                    c.Style.normal.background = c.Style.focused.background;
                                }
                            }
                        }
                        else
                        {
                            c.Style.normal.background = c.Style.focused.background;
                        }
                    }
                }
            }

            return str;
        }

        string Onxxx_5361_BOX_EVMaterialOver(BitControl c,
										long KeyVar,
										long keyValue,
										out ScriptNameType resultType,
										int row
											)
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            c.Style.normal.background = c.Style.active.background;

            if (keyValue > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    // Evolution requirements come from the m_EVMaterialItem fields rather than a
                    // table row. KeyVar is ignored here.
                    long reqID = Get_CMD_EV_ITEM_ID(i + 1);
                    if (reqID == keyValue)
                    {
                        // Both getters take i + 1, so the item and count come from the same slot.
                        // A match on m_EVMaterialItem2 is compared with m_EVMaterialItem2Count.
                        long reqCount = Get_CMD_EV_ITEM_COUNT(i+1);
                        ItemComponent itemCompo = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().GetItemByID(keyValue);
                        if (itemCompo != null)
                        {
                            long nItemType = itemCompo.GetVarValue(22303);
                            if (CSItemBasicInfo.Instance.IsOverlapItemCounts(nItemType))
                            {
                                long itemCount = itemCompo.GetVarValue(22310);
                                if (itemCount >= reqCount)
                                {
                                    c.Style.normal.background = null;
                                }
                                else
                                {
                                    c.Style.normal.background = c.Style.focused.background;
                                }
                            }
                        }
                        else
                        {
                            c.Style.normal.background = c.Style.focused.background;
                        }
                    }
                }
            }

            return str;
        }

        /// <summary>
        /// Returns the raw CMD_RV_ITEMCOUNT text of the first column whose item matches. Both keys
        /// must be positive, otherwise the empty string is returned without reading the table.
        /// </summary>
        string Onxxx_5361_LBL_RMaterialCount(BitControl c,
                                        long KeyVar,
                                        long keyValue,
                                        out ScriptNameType resultType,
                                        int row
                                        )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            if (keyValue > 0 && KeyVar > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    string strItemName = "CMD_RV_ITEM_0";
                    long reqID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", strItemName + (i + 1), KeyVar);
                    if (reqID == keyValue)
                    {
                        str = CSVDataParser.Instance.GetCSVData("CMDRevival", "CMD_RV_ITEMCOUNT_0" + (i + 1), KeyVar);
                        break;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// The awakening version of the count label reads the CMD_AW_ columns of the same row. It
        /// keeps the first match and returns the table text unchanged.
        /// </summary>
        string Onxxx_5361_LBL_AMaterialCount(BitControl c,
                                    long KeyVar,
                                    long keyValue,
                                    out ScriptNameType resultType,
                                    int row
                                    )
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            if (keyValue > 0 && KeyVar > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    string strItemName = "CMD_AW_ITEM_0";
                    long reqID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", strItemName + (i + 1), KeyVar);
                    if (reqID == keyValue)
                    {
                        str = CSVDataParser.Instance.GetCSVData("CMDRevival", "CMD_AW_ITEMCOUNT_0" + (i + 1), KeyVar);
                        break;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Order is 1-based, from 1 to 4. Any value outside that range gives 0, and 0 never matches
        /// a positive keyValue.
        /// </summary>
        private long Get_CMD_EV_ITEM_ID(long order)
        {
            if (order < 1 || order > 4)
                return 0;

            // Subtracting 1 maps order 1 to case 0 and m_EVMaterialItem1, through to order 4 and
            // m_EVMaterialItem4.
            switch (order - 1)
            {
                case 0:
                    return m_EVMaterialItem1;
                case 1:
                    return m_EVMaterialItem2;
                case 2:
                    return m_EVMaterialItem3;
                case 3:
                    return m_EVMaterialItem4;
                default:
                    break;
            }
  
            return 0;
        }

        /// <summary>
        /// This uses the same 1 to 4 order as Get_CMD_EV_ITEM_ID. Any other order gives a count of
        /// 0.
        /// </summary>
        private long Get_CMD_EV_ITEM_COUNT(long order)
        {
            if (order < 1 || order > 4)
                return 0;

            // Uses the same mapping as the ID getter, so order 3 returns m_EVMaterialItem3Count.
            switch (order - 1)
            {
                case 0:
                    return m_EVMaterialItem1Count;
                case 1:
                    return m_EVMaterialItem2Count;
                case 2:
                    return m_EVMaterialItem3Count;
                case 3:
                    return m_EVMaterialItem4Count;
                default:
                    break;
            }

            return 0;
        }

        string Onxxx_5361_LBL_EVMaterialCount(BitControl c,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									int row
									)
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            // This still requires KeyVar > 0 even though the evolution lookup doesn't use it.
            if (keyValue > 0 && KeyVar > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    string strItemName = "CMD_EV_ITEM_0";
                    // Suppose keyValue equals m_EVMaterialItem3. The loop stops at i = 2 and
                    // formats m_EVMaterialItem3Count.
                    long reqID = Get_CMD_EV_ITEM_ID(i+1); 
                    if (reqID == keyValue)
                    {
                        // The count is formatted from the stored long, unlike the revival and
                        // awakening labels, which return the table text.
                        str = Get_CMD_EV_ITEM_COUNT(i+1).ToString();
                        break;
                    }
                }
            }
            return str;
        }

        /// <summary>
        /// Text counterpart of BOX_RMaterialOver for revival. It returns at the first matching
        /// column instead of letting the last match win. A non-stacking item, or no match, returns
        /// null.
        /// </summary>
        String Onxxx_5361_LBL_RMaterialStatus(BitControl c,
									long KeyVar,
									long keyValue,
									out ScriptNameType resultType,
									int row
								 )
        {
            resultType = ScriptNameType.StringName;

            if (keyValue > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    long reqID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_0" + (i + 1), KeyVar);
                    if (reqID == keyValue)
                    {
                        long reqCount = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_0" + (i + 1), KeyVar);
                        ItemComponent itemCompo = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().GetItemByID(keyValue);
                        if (itemCompo != null)
                        {
                            long nItemType = itemCompo.GetVarValue(22303);
                            if (CSItemBasicInfo.Instance.IsOverlapItemCounts(nItemType))
                            {
                                long itemCount = itemCompo.GetVarValue(22310);
                                if (itemCount >= reqCount)
                                {
                                    c.Style.normal.textColor = c.Style.active.textColor;
                                    return StringManager.Instance.GetString_KR(3900871);
                                }
                                else
                                {
                                    c.Style.normal.textColor = c.Style.focused.textColor;
                                    return StringManager.Instance.GetString_KR(3900367);
                                }
                            }
                        }
                        else
                        {
                            c.Style.normal.textColor = c.Style.focused.textColor;
                            return StringManager.Instance.GetString_KR(3900367);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Awakening version of the status label, reading the CMD_AW_ columns of the KeyVar row
        /// with the same met, short and not-held results.
        /// </summary>
        String Onxxx_5361_LBL_AMaterialStatus(BitControl c,
                                    long KeyVar,
                                    long keyValue,
                                    out ScriptNameType resultType,
                                    int row
                                    )
        {
            resultType = ScriptNameType.StringName;

            if (keyValue > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    long reqID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_0" + (i + 1), KeyVar);
                    if (reqID == keyValue)
                    {
                        long reqCount = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_0" + (i + 1), KeyVar);
                        ItemComponent itemCompo = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().GetItemByID(keyValue);
                        if (itemCompo != null)
                        {
                            long nItemType = itemCompo.GetVarValue(22303);
                            if (CSItemBasicInfo.Instance.IsOverlapItemCounts(nItemType))
                            {
                                long itemCount = itemCompo.GetVarValue(22310);
                                if (itemCount >= reqCount)
                                {
                                    c.Style.normal.textColor = c.Style.active.textColor;
                                    return StringManager.Instance.GetString_KR(3900871);
                                }
                                else
                                {
                                    c.Style.normal.textColor = c.Style.focused.textColor;
                                    return StringManager.Instance.GetString_KR(3900367);
                                }
                            }
                        }
                        else
                        {
                            c.Style.normal.textColor = c.Style.focused.textColor;
                            return StringManager.Instance.GetString_KR(3900367);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Evolution status reads its requirements from the m_EVMaterialItem fields through the
        /// 1-based getters. KeyVar isn't read, so every KeyVar gives the same result for a given
        /// keyValue.
        /// </summary>
        string Onxxx_5361_LBL_EVMaterialStatus(BitControl c,
                                    long KeyVar,
                                    long keyValue,
                                    out ScriptNameType resultType,
                                    int row
                                    )
        {
            resultType = ScriptNameType.StringName;

            if (keyValue > 0)
            {
                for (int i = 0; i < 4; ++i)
                {
                    long reqID = Get_CMD_EV_ITEM_ID(i+1);
                    if (reqID == keyValue)
                    {
                        long reqCount = Get_CMD_EV_ITEM_COUNT(i+1);
                        ItemComponent itemCompo = CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetMyNation().GetItemByID(keyValue);
                        if (itemCompo != null)
                        {
                            long nItemType = itemCompo.GetVarValue(22303);
                            if (CSItemBasicInfo.Instance.IsOverlapItemCounts(nItemType))
                            {
                                long itemCount = itemCompo.GetVarValue(22310);
                                if (itemCount >= reqCount)
                                {
                                    c.Style.normal.textColor = c.Style.active.textColor;
                                    return StringManager.Instance.GetString_KR(3900871);
                                }
                                else
                                {
                                    c.Style.normal.textColor = c.Style.focused.textColor;
                                    return StringManager.Instance.GetString_KR(3900367);
                                }
                            }
                        }
                        else
                        {
                            c.Style.normal.textColor = c.Style.focused.textColor;
                            return StringManager.Instance.GetString_KR(3900367);
                        }
                    }
                }
            }
            return null;
        }
        #endregion
        #region SettingWindow
        string Onxxx_5148_HSR_EffectVolume(BitControl c,
												long KeyVar,
												long keyValue,
												out ScriptNameType resultType,
												int row
													)
        {
            resultType = ScriptNameType.StringName;
			long nVal;
			// The effect volume slider is filled from player data 21193. The BGM volume slider
			// below reads 21192.
			CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetPlayerNormalData(21193, out nVal);
            // The cast means this callback must be bound to a horizontal slider. Any other control
            // type makes the cast throw InvalidCastException.
            BitHorizontalSlider horizontalSlider = (BitHorizontalSlider)c;
			horizontalSlider.Value = nVal;
			return string.Empty;
        }

		string Onxxx_5148_HSR_BgmVolume(    BitControl c,
											long KeyVar,
											long keyValue,
											out ScriptNameType resultType,
											int row
										)
		{
			resultType = ScriptNameType.StringName;
			long nVal;
			// Player data 21192 also drives the BGM toggle below, so the slider and the toggle
			// read one stored value.
			CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetPlayerNormalData(21192, out nVal);
            BitHorizontalSlider horizontalSlider = (BitHorizontalSlider)c;
			horizontalSlider.Value = nVal;
			return string.Empty;
		}

		/// <summary>
		/// Any positive stored BGM volume shows the toggle as on. A value of 0 or below shows it as
		/// off.
		/// </summary>
		string Onxxx_5148_TGL_BgmVolume(   BitControl c,
											long KeyVar,
											long keyValue,
											out ScriptNameType resultType,
											int row
										)
		{
			resultType = ScriptNameType.StringName;
			long nVal;
			CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetPlayerNormalData(21192, out nVal);
            BitToggle tgl = (BitToggle)c;
			// SetValueWithoutEvent is used so that filling the toggle from saved data doesn't fire
			// its change handler and write the value back.
			if (nVal > 0)	tgl.SetValueWithoutEvent(true);
			else			tgl.SetValueWithoutEvent(false);
			return string.Empty;
		}

		string Onxxx_5148_TGL_EffectVolume(BitControl c,
											long KeyVar,
											long keyValue,
											out ScriptNameType resultType,
											int row
											)
		{
			resultType = ScriptNameType.StringName;
			long nVal;
			// Reads the same 21193 value that fills the effect volume slider. A stored 0 shows the
			// effect toggle as off.
			CSPlayer.Instance.GetPlayerInfo((long)TeamType.OUR).GetPlayerNormalData(21193, out nVal);
            BitToggle tgl = (BitToggle)c;
			if (nVal > 0)	tgl.SetValueWithoutEvent(true);
			else			tgl.SetValueWithoutEvent(false);
			return string.Empty;
		}

		string Onxxx_5148_TGL_BattleViewEffect(BitControl c,
														long KeyVar,
														long keyValue,
														out ScriptNameType resultType,
														int row
														)
		{
            BitToggle tgl = (BitToggle)c;
			// The toggle mirrors the in-memory flag on CSParticleEffectMgr, not saved player data.
			tgl.SetValueWithoutEvent(CSParticleEffectMgr.Instance.IsViewBattleEffect);
			resultType = ScriptNameType.StringName;
			return string.Empty;
		}

		string Onxxx_5148_TGL_BattleViewBuff(	BitControl c,
														long KeyVar,
														long keyValue,
														out ScriptNameType resultType,
														int row
													)
		{
            BitToggle tgl = (BitToggle)c;
			// The buff toggle mirrors CSBuffBasicManager.IsBattleBuffView in the same way.
			// SetValueWithoutEvent keeps redraws from changing the flag.
			tgl.SetValueWithoutEvent(CSBuffBasicManager.Instance.IsBattleBuffView);
			resultType = ScriptNameType.StringName;
			return string.Empty;
		}

        string Onxxx_5533_TGL_AutoBattle(       BitControl c,
                                                long KeyVar,
                                                long keyValue,
                                                out ScriptNameType resultType,
                                                int row
                                            )
        {
            // The VIP check runs only after the saved option matches, so a stored "true" still
            // shows off once the VIP buff is gone.
            BitToggle tgl = (BitToggle)c;
            // The stored option is compared against the exact text "true". Auto battle shows on
            // only when it is set and the player also has the VIP buff.
            if (PlayerPrefsInfo.Instance.GetAutoBattleOptionInDungeon().Equals("true"))
			{
				if (CSPlayer.Instance.IsHavingVIPbuf())
				{
					tgl.SetValueWithoutEvent(true);
				}
				else
				{
                    tgl.SetValueWithoutEvent(false);
				}
			}
			else
			{
				tgl.SetValueWithoutEvent(false);
			}

            resultType = ScriptNameType.StringName;
            return string.Empty;
        }

        string Onxxx_5533_TGL_AutoDungeon( BitControl c,
                                                long KeyVar,
                                                long keyValue,
                                                out ScriptNameType resultType,
                                                int row
                                            )
        {
            BitToggle tgl = (BitToggle)c;
			// The auto dungeon toggle shows on only when a multi-dungeon reservation exists and
			// the player has the VIP buff.
			if (Reservation.Instance.IsReserved(ContentsEnum.MULTI_DUNGEON))
			{
				if (CSPlayer.Instance.IsHavingVIPbuf())
				{
					tgl.SetValueWithoutEvent(true);
				}
				else
				{
                    tgl.SetValueWithoutEvent(false);
				}
			}
			else
			{
                tgl.SetValueWithoutEvent(false);
			}

            resultType = ScriptNameType.StringName;
            return string.Empty;
        }

        string Onxxx_5148_LBL_BgmVolume(    BitControl c,
                                            long KeyVar,
                                            long keyValue,
                                            out ScriptNameType resultType,
                                            int row
                                        )
        {
            resultType = ScriptNameType.StringName;
			// GetWindow finds the window that owns this label. With no window the label gets null
			// and the slider isn't read.
			BitWindow window = GetWindow(c);
			if (window != null)
			{
				// The label reads the slider's current value, so it shows unsaved drags. The value
				// is truncated to int for display.
				BitHorizontalSlider hslider = window.GetControlByType<BitHorizontalSlider>("5148_HSR_BgmVolume");
				int val = (int)hslider.Value;
				// A slider value of 42.7 is cast to 42, so the label shows string 3900640 followed
				// by "( 42 )".
				return StringManager.Instance.GetString_KR(3900640) + "( "+val.ToString()+" )";
			}
            return null;
        }

		string Onxxx_5148_LBL_EffectVolume(BitControl c,
											long KeyVar,
											long keyValue,
											out ScriptNameType resultType,
											int row
											)
        {
            resultType = ScriptNameType.StringName;
			BitWindow window = GetWindow(c);
			if (window != null)
			{
				BitHorizontalSlider hslider = window.GetControlByType<BitHorizontalSlider>("5148_HSR_EffectVolume");
				int val = (int)hslider.Value;
				return StringManager.Instance.GetString_KR(3900641) + "( " + val.ToString() + " )";
			}
            return null;
        }

        string Onxxx_692_BTN_Act(BitControl c,
                                                long KeyVar,
                                                long keyValue,
                                                out ScriptNameType resultType,
                                                int row
                                        )
        {
            resultType = ScriptNameType.StringName;
            if (keyValue > 0)
            {
                // keyValue is a Skill_Active row ID. A keyValue of 0 or a null name returns null.
                string strName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);
                if (strName != null)
                {
                    // Drops the last space-separated word of the skill name. A name with no space
                    // is shown whole. Otherwise each kept word is followed by one space, so "A B
                    // C" becomes "A B ".
                    string[] arrName = strName.Split(' ');
                    string rightStrName = string.Empty;

                    if (arrName.Length <= 1)
                    {
                        rightStrName = strName;
                    }
                    else
                    {
                        for (int res = 0; res < arrName.Length - 1; ++res)
                        {
                            rightStrName += arrName[res];
                            rightStrName += " ";
                        }
                    }
                    return rightStrName;
                }
            }
            return null;
        }

        string Onxxx_692_LBL_SkillAct(BitControl c,
										long KeyVar,
										long keyValue,
										out ScriptNameType resultType,
										int row
									)
        {
            resultType = ScriptNameType.StringName;
            // keyValue selects the Skill_Active row, and KeyVar is used only as the battle object
            // ID in the fallback below.
            long nVal = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", keyValue);
            if (nVal < 0)
            {
                // If no battle object matches KeyVar, nVal keeps the negative table value and that
                // is what gets formatted.
                CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(KeyVar);
                if (battleObj != null)
                {
                    battleObj.GetVarValue(23157, out nVal);			// 액티브 스킬 코스트(집무력)
                }
            }
            // The cost is shown as "(    -N)". A table cost below zero means the skill's cost is
            // read from the battle object's var 23157 instead.
            return "(    -" + nVal.ToString() + ")";
        }

		string Onxxx_InBattle_BOX_CurBact(		BitControl c,
														long KeyVar,
														long keyValue,
														out ScriptNameType resultType,
														int row
													)
		{
			// The return value is CONST_STR_NULL. What the player sees is the width applied to c
			// further down.
			resultType = ScriptNameType.ImageName;
			long curBact = 0;
			long cmdBact = 0;
			long actBact = 0;
			float pixel = 0.0f;

            if (keyValue > 0)
			{
                // Here keyValue is the battle object ID, whereas the skill cost label takes it
                // from KeyVar.
                CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
                if (battleObj != null)
                {
                    battleObj.GetVarValue(23157, out curBact);
                    battleObj.GetVarValue(23164, out actBact);
                    battleObj.GetVarValue(23160, out cmdBact);
					// While a command cost is pending, the action part is drawn at the current
					// cost value. That overrides the value read from 23164.
					if (cmdBact > 0)
					{
						actBact = curBact;
					}

                    // A nonzero KeyVar other than 23153 is itself the command cost to preview.
                    // 23153 and 0 keep the cost read from the battle object.
                    if (KeyVar != 23153 && KeyVar != 0)
                    {
                        cmdBact = KeyVar;
                    }
                }
			}
			
			// This runs even when no battle object was found, so the bar is sized from zeros
			// rather than left at its old width.
			GetWidthSizeOfCurBact(c, curBact, actBact, cmdBact, out pixel);
			// Update_InBattle_BOX_CmdBact applies the width computed from the current, action and
			// command costs.
			Update_InBattle_BOX_CmdBact(c, pixel);
			return GlobalVar.CONST_STR_NULL;
		}

		/// <summary>
		/// Draws only the current cost read from var 23157, and KeyVar isn't read. The width comes
		/// from GetWidthSizeOfActBact, not from the three-cost calculation above.
		/// </summary>
		string Onxxx_InBattle_BOX_ActBact(	BitControl c,
														long KeyVar,
														long keyValue,
														out ScriptNameType resultType,
														int row
													)
		{
			resultType = ScriptNameType.ImageName;
			long actBact = 0;
			float pixel = 0.0f;

            if (keyValue > 0)
			{
                CSBattleObject battleObj = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
                if (battleObj != null)
                {
                    battleObj.GetVarValue(23157, out actBact);
                    GetWidthSizeOfActBact(c, actBact, out pixel);
                }
			}
			
			// With no battle object, pixel stays 0.0 and the bar is collapsed.
			Update_InBattle_BOX_CmdBact(c, pixel);
			return GlobalVar.CONST_STR_NULL;
		}

        #region Clan Property Count
        /// <summary>
        /// City and battle properties share one display rule.
        /// </summary>
        string Onxxx_5562_LBL_CityPropertyCount(BitControl c,
                                                long KeyVar,
                                                long keyValue,
                                                out ScriptNameType resultType,
                                                int row)
        {
			return Onxxx_5562_LBL_BattlePropertyCount(c, KeyVar, keyValue, out resultType, row);
        }

        string Onxxx_5562_LBL_BattlePropertyCount(BitControl c,
                                                   long KeyVar,
                                                   long keyValue,
                                                   out ScriptNameType resultType,
                                                   int row)
        {
            long propertyID = keyValue;

            // The accumulated affair and battle tech counts come from CSStipendInfo and are passed
            // to IsUpgradableStipend below. They are read even when the window or ID check later
            // skips the work.
            long nAccCountAffairTech = CSStipendInfo.Instance.AccUsingAffairCount;
            long nAccCountBattleTech = CSStipendInfo.Instance.AccUsingBattleCount;

            resultType = ScriptNameType.StringName;
            string str = string.Empty;

			BitWindow window = GetWindow(c);
			if (window != null)
			{
				// A property ID of 0 or below has nothing to show. The else branch hides the
				// parent instead of leaving an empty label.
				if (propertyID > 0)
				{
					// The last decimal digit of the property ID is read as its current level, so
					// 5203 shows level 3. A digit of 0 means no level yet.
					long nLarge = propertyID % 10;
					long maxLv = 0;
					if (nLarge > 0)
					{
						maxLv = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", propertyID);
					}
					else
					{
						// A level-0 ID has no row of its own here, so the max level comes from the
						// level-1 row instead. For 5200 that row is 5201.
						maxLv = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", propertyID + 1);
					}

					bool isUpgradableProperty;
					// The out flag is not used here. Only the return value decides the label.
					if (IsUpgradableStipend(propertyID, nAccCountAffairTech, nAccCountBattleTech, out isUpgradableProperty))
					{
						// For ID 5200 on an upgradable stipend the label shows "0/" followed by
						// the max level read from row 5201.
						str = nLarge.ToString() + "/" + maxLv.ToString();
					}
					else
					{
						// If the stipend can't be upgraded and the level is 0, the label stays
						// empty.
						if (nLarge != 0)
						{
							str = nLarge.ToString() + "/" + maxLv.ToString();
						}
					}
				}
				else
				{
					// With no property ID the whole parent group is hidden, not just this label.
					c.Parent.Visible = false;
				}
			}
            
            return str;
        }
        #endregion
        #endregion
    }

}

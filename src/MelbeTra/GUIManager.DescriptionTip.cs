/*
 * Builds the text for a shared description tooltip on each update and shows it.
 * On_Update5131_TLT_DescriptionTip stops early when the source control is hidden or the build-up
 * window is open. Otherwise it picks the text by the control's name: a fixed string-table ID, a
 * CSV description row filled in by MakeString with the control's key name and value, or text built
 * from player, commander, item or global buff data. Text that is not empty goes to
 * Open_5131_TLT_DescriptionTip, which adds the tooltip window, measures the text with the
 * tooltip's label and sizes the window and label to fit. CheckBoxSpecialProcessMouseOut has an
 * empty body.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;

namespace MelbeTra
{
    public partial class GUIManager
    {
        //5131_TLT_DescriptionTip OnUpdate 함수
        private void On_Update5131_TLT_DescriptionTip(BitControl source)
        {
            //보이지 않으면 
            if (source.Visible == false) return;

            // While the build-up window can be found, no description tooltip is opened for any
            // control, so the check runs before any text is built.
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5201_WIN_BildUp");
            GameObject windowObj = FindGUIObject(guiPath);
            if (windowObj != null)
            {
                return;
            }

            //tooltip 설정 할표시 할 컨트롤이름
#region 5131_TLT_DescriptionTip OnUpdate
            ScriptNameType strParamType;
            // Stays empty unless a branch below assigns it, and the empty check at the end then
            // skips opening the tooltip.
            string desc = string.Empty;

            if (source.name == "5367_LBL_RetainJustice")
            {
                // The control's key name is cast to a shop type, and the price-description string
                // number for that shop is looked up.
                int idx = StoreItemsInven.Instance.GetItemStorePriceDescStrNum((StoreItemsInven.ShopType)source.VarKeyName);
                desc = StringManager.Instance.GetString_KR(idx);

            }
            else if (source.name == "5554_LBL_DetailCmdFlag")
            {
                // Here the control's key value holds the flag combination, and it is mapped to one
                // string number.
                long combination = source.VarkeyValue;

                desc = StringManager.Instance.GetString_KR(GetCmdFlagDescStrNum(combination));
            }
            else if (source.name == "5554_LBL_DetailInGrade")
            {
                long unitIndex = source.VarkeyValue;
                // The key value is the unit index. Grade 1 and grade 2 each get their own string,
                // and every other grade gets the default one.
                long playerUnitGrade = GetPlayerData(unitIndex, MTA.INFO.UNITINFO_GRADE);

                //소속이 미확장일 경우
                if (playerUnitGrade == 1)
                {
                    desc = StringManager.Instance.GetString_KR(3900468);
                }
                //소속이 자유일 경우
                else if (playerUnitGrade == 2)
                {
                    desc = StringManager.Instance.GetString_KR(3900881);
                }
                else
                {
                    desc = StringManager.Instance.GetString_KR(3900467);
                }
            }
            else if (source.name == "5366_BTN_Transcend")
            {
                // This is the default text. It is replaced only when an item is present, the item
                // reports ITEM_GRADEUP_RET 1, and its Item CSV row has ITEM_REVIVE_OPTION 1.
                int costumeIndex = 3941071;//UPDATE_Item_TranscendenceButton_2

                BitWindow window = GetWindow(source);
                LanvoTra.PlayerData.ItemComponent itemData = Get5366_BOX_Item(window);
                if (itemData != null)
                {
                    //아이템 아이디를 읽어온다. 
                    long itemId = itemData.GetID();
                    //승급 가능여부를 알아낸다. 
                    long retValue;
                    // retValue is read from the item's data and compared with 1 below.
                    itemData.GetData(MTA.INFO.ITEM_GRADEUP_RET, out retValue);

                    //승급 불가능 하면
                    if (retValue == 1)
                    {
                        //SP부활 코스튬이면
                        if (CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REVIVE_OPTION", itemId) == 1)
                        {
                            costumeIndex = 3941072;//실패 시 SP 116% 부활합니다.
                        }
                    }
                }

                desc = StringManager.Instance.GetString_KR(costumeIndex);
            }
            else if (source.name == "WIN_LBL_Entrust")
            {
                bool bIsEmptyEntrust = false;

                // The nation ID comes from the TroopsPosition row for position 30, and that ID and
                // position are then used to look up the first player's troop slot.
                long natID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", (long)TPOS_POSITION.TPOS_POSITION_30);
                LanvoTra.PlayerData.TroopsPos troopsPos = CSPlayer.Instance.GetPlayerInfo((long)PlayerIndexType.PLAYER_1).GetTroopsPos(natID, (long)TPOS_POSITION.TPOS_POSITION_30);
                if (troopsPos == null)
                {
                    // A missing slot and a slot whose NPOS_CMD value is zero or less both count as
                    // empty and show the same string.
                    bIsEmptyEntrust = true;
                }
                else
                {
                    long memNum = troopsPos.GetVarValue(MTA.INFO.NPOS_CMD);
                    if (memNum <= 0)
                    {
                        bIsEmptyEntrust = true;
                    }
                }

                if (bIsEmptyEntrust)
                {
                    desc = LanvoTra.StringManager.Instance.GetString_KR(3900628);    //아무도 임명 되어 있지 않다
                }
                else
                {
                    string str = CSVDataParser.Instance.GetKoreanName("Description", "DESC_DETAIL", source.name);
                    desc = StringManager.Instance.MakeString(str, 
                        null, source.VarKeyName, source.VarkeyValue, out strParamType);
                }

            }
            else if (source.name == "5554_BOX_DetailLock")
            {
                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(source.VarkeyValue);
                if(commander==null)
                {
                    return;
                }
                // The rank-based CSV template is chosen first. A CMD_REQ_MIX_1 value of 1 or 2
                // then replaces it, and if neither sets a template, no tooltip opens.
                string strTemplate = null;

                // 계급에 따라
                long reqPLevel = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_PLV", commander.GetOriginCMDID());
                if(reqPLevel>0)
                { 
                    strTemplate = CSVDataParser.Instance.GetKoreanName("Description", "DESC_DETAIL", source.name);                 
                }

                //전용무기
                long reqMix1 = CSVDataParser.Instance.GetCSVIntData("Commander2","CMD_REQ_MIX_1",commander.GetOriginCMDID());
                if(reqMix1==1)
                {
                    strTemplate = LanvoTra.StringManager.Instance.GetString_KR(3901065);
                }
                else if(reqMix1==2)
                {
                    strTemplate = LanvoTra.StringManager.Instance.GetString_KR(3901070);
                }
                if(strTemplate==null)
                    return;
                
                desc = StringManager.Instance.MakeString(strTemplate, 
                    null, source.VarKeyName, source.VarkeyValue, out strParamType);
            }
            else if (source.name == "5554_BOX_DetailMastery")
            {
                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(source.VarkeyValue);
                if (commander == null)
                {
                    return;
                }

                long charAddValue = 0;
                // Mastery rows are keyed by this value plus one. For example, an argument of 3
                // reads CMDMastery row 4, and a value of zero or less shows no tooltip.
                commander.GetData(MTA.INFO.CMDMSTR_RET_ARG1, out charAddValue);

                if (charAddValue <= 0)
                {
                    return;
                }

                charAddValue += 1;

                long cmdpwrAdd;
                commander.GetData(MTA.INFO.CMD_MASTERY_DMG_B_POW_GRADE, out cmdpwrAdd);

                long unitKind;
                commander.GetData(MTA.INFO.CMD_UNIT_KIND, out unitKind);

                // When the mastery power grade is 3, the row is chosen by unit kind instead: kinds
                // up to 8 use row 311, kind 9 uses row 312 and higher kinds use row 313.
                if (cmdpwrAdd == 3)
                {
                    if (unitKind <= 8)
                    {
                        charAddValue = 311;
                    }
                    else if (unitKind <= 9)
                    {
                        charAddValue = 312;
                    }
                    else
                    {
                        charAddValue = 313;
                    }
                }

                string strTemplate = CSVDataParser.Instance.GetKoreanName("CMDMastery", "CMDMSTR_DESC", charAddValue);

                desc = StringManager.Instance.MakeString(strTemplate,
                   null, source.VarKeyName, source.VarkeyValue, out strParamType);
            }
            else if (source.name == "5299_BOX_Buff")
            {
                List<LanvoTra.PlayerData.GlobalInfo.GMBufInfo> gmInfoData = LanvoTra.PlayerData.GlobalInfo.Instance.GetGlobaGMBufConstStringList();
                if (gmInfoData.Count > 0)
                {
                    StringBuilder temp = new StringBuilder();
                    // The weekly buff title goes before the first entry only. "{N}" separates the
                    // entries and is left off after the last one. For example, two buffs where
                    // only the first has the value 5 give title{N}name0 +5%{N}name1.
                    for (int i = 0, count = gmInfoData.Count; i < count; i++)
                    {
                        if (i == 0)
                        {
                            temp.Append(LanvoTra.PlayerData.GlobalInfo.Instance.GetConstWeekBufTitle());
                            temp.Append("{N}");


                        }

                        long gmBufValue = 0;
                        string bufValue = string.Empty;
                        LanvoTra.PlayerData.GlobalInfo.Instance.GetData(gmInfoData[i].BufID, out gmBufValue);
                        if (gmBufValue > 0)
                        {
                            // The percentage is shown only for a buff value above zero, so a buff
                            // at zero shows just its name.
                            bufValue = " +" + gmBufValue.ToString() + "%";
                        }                        
                        temp.Append(StringManager.Instance.GetString_KR(gmInfoData[i].constrID) + bufValue);
                        if (i + 1 < count)
                        {
                            temp.Append("{N}");
                        }

                    }

                    desc = temp.ToString();
                    temp.Length = 0;
                    temp.Capacity = 0;
                    temp = null;
                }

            }
            else
            {
                //CWar or Gwar mode disabled
                if (source.name == "5142_BTN_CWar" || source.name == "5117_BTN_GWar")
                {
                    // Disabled war-mode buttons show no tooltip, while enabled ones fall through
                    // to the generic CSV lookup.
                    if (!source.Enabled)
                        return;
                }
                else if (source.name == "5202_BTN_Sell")
                {
                    // The sell button shows no tooltip on mobile.
                    if (GlobalConfig.Instance.IsMobile())
                    {
                        return;
                    }
                }

                // Every other control looks up its description row by control name and fills it
                // with the control's key name and value.
                string str = CSVDataParser.Instance.GetKoreanName("Description", "DESC_DETAIL", source.name);
                desc = StringManager.Instance.MakeString(str, 
                    null, source.VarKeyName, source.VarkeyValue, out strParamType);
            }
#endregion 5131_TLT_DescriptionTip OnUpdate

            if (desc != null && desc != string.Empty)
            {
                // This control's tooltip is suppressed on mobile even after its text has been
                // built.
                if (GlobalConfig.Instance.IsMobile() && source.name == "5121_TGL_CoolStrengthen")
                {
                    return;
                }
                Open_5131_TLT_DescriptionTip(source, desc);
            }

        }

		//5131_TLT_DescriptionTip Open 함수 
        private void Open_5131_TLT_DescriptionTip(BitControl ctrl, string description)
        {
            string filepath = UIPathInfo.Instance.GetGUIPath(@"GUI/CompulsoryGUI/TooltipUI/5131_TLT_DescriptionTip");

            // The tooltip is tied to the control and carries the control's key name and value. The
            // two WindowType flags are passed as stated.
            BitWindow window = AddTooltipWithFullPath(ctrl, filepath, ctrl.VarKeyName, ctrl.VarkeyValue, (long)WindowType.GET_REAL_RECT, (long)WindowType.USE_LAST_SIZE);

            // If the window or its 5131_LBL_Tip label cannot be obtained, the text is not shown.
            if (window == null) return;

            BitLabel label = window.GetControlByType<BitLabel>("5131_LBL_Tip");
            if (label == null) return;

            float min_Width;
            float min_Height;

            // The size is measured with the label itself, so the label's style affects the result.
            StringManager.Instance.GetParsingStrLength(description, label, out min_Width, out min_Height);

            window.ForceSetSize(min_Width, min_Height);
            // The window is sized to the measured text, while the label is made 64 units wider and
            // placed at its style's left and top margins.
            label.ForceSetSize(min_Width + 64, min_Height);
            label.ForceSetXPosition(label.Style.margin.left);
            label.ForceSetYPosition(label.Style.margin.top );

            label.Text = description;
        }

        private void CheckBoxSpecialProcessMouseOut(BitBox box)
        {
        }

    }
}

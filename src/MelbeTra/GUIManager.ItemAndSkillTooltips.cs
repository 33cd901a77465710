/*
 * Builds, fills and sizes tooltip windows for items, commander skills, buffs, trade goods and
 * battle icons, and also handles some button clicks and grid events. Entry points such as
 * ProcessTooltip and DrawTextureMouseOver pick a branch from the control's name, call AddTooltip
 * with a layout path or with the control's key name and value, and then fill labels that they look
 * up by name in the returned window. Skill strings come from CSV tables through GetSkillHead,
 * GetSkillName and GetSkillExpl. These are keyed by a GrowthMappedSkillEnum slot and by a skill ID
 * read from the commander. Once text is set, label and window sizes are recomputed from
 * GetParsingStrLength measurements. No fields are used; all shared state comes from singletons
 * such as CSPlayer, CSVDataParser and StringManager.
 */
using UnityEngine;

using Zenmelix.Unity.Gui;

using LanvoTra;
using LanvoTra.PlayerData;

using UnityEngine.UI;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region ProcessTooltip

        //젬아이템 툴팁
        private void OpenGemItemTooltip( BitBox box )
        {
            // The item is looked up in player 0's nation using both box keys. The tooltip is then
            // keyed by the component's EID, not by the raw box value.
            long varKeyValue = box.VarkeyValue;
            long VarKeyName = box.VarKeyName; //Item 테이블에 있는 item ID

            ItemComponent ic = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(varKeyValue, VarKeyName);
            // When the nation holds no such item, no tooltip is opened at all.
            if (ic == null)
                return;

            long EIDVar = ic.GetEID();

            // The EID item layout is resolved through UIPathInfo and opened with offsets 20 and
            // 10. The box's key name is passed through unchanged.
            string pathStr = UIPathInfo.Instance.GetGUIPath( "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo" );
            //EIDItemInfo
            AddTooltip( box, pathStr, box.VarKeyName, EIDVar, 20, 10);
        }

        //강화석중첩용툴팁
        private void OpenGemItemEIDTooltip( BitBox box )
        {
            // Unlike OpenGemItemTooltip, the box value is used directly as the EID and no nation
            // lookup is made. A zero or negative value opens nothing.
            long varKeyValue = box.VarkeyValue;
            if (varKeyValue > 0)
            {
                string pathStr = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo");
                //EIDItemInfo
                AddTooltip(box, pathStr, box.VarKeyName, varKeyValue, 20, 10);
            }
        }
   
        //아이템 툴팁
        private void OpenItemTooltip_Both( BitBox box )
        {
            // The layout is chosen by which key is set. A positive value opens the EID layout
            // keyed by that value. Otherwise a positive key name opens the ID layout, with the key
            // name passed as both key and value. Example: VarkeyValue 0 and VarKeyName 5 give the
            // ID layout with (5, 5). When both are zero or negative, nothing opens.
            if (box.VarkeyValue > 0)
            {
                string pathStr = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo");
                //EIDItemInfo
                AddTooltip(box, pathStr, box.VarKeyName, box.VarkeyValue, 20, 10);
            }
            else if (box.VarKeyName > 0)
            {
                string pathStr = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
                //InItemInfo
                AddTooltip(box, pathStr, box.VarKeyName, box.VarKeyName, 20, 10);
            }
            else
            {
            }
        }

        /// <summary>
        /// The key name is a row of the Item table. The tooltip shows the row's gain item rather
        /// than the row itself, and a count from the same row is written into its count label.
        /// </summary>
        private void OpenTooltip_ItemID_AgitPieceIte( BitBox box )
        {
            long intKey = box.VarKeyName;
            if( intKey > 0 )
            {
                // Both columns come from the same Item row. The gain item ID becomes the tooltip's
                // key value, and the count is used only for the label below.
                long GainItemId = CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_DCP_GAINITEM", intKey );
                long ItemCount = CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_MNF_REQ_ADDCOUNT", intKey );

                string pathStr = UIPathInfo.Instance.GetGUIPath( "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo" );
                // AddTooltip can return null, so the label is only written when a window came
                // back.
                BitWindow tooltipWin = AddTooltip( box, pathStr, box.VarKeyName, GainItemId, 20, 10 );

                if( tooltipWin != null )
                {
                    BitLabel itemCHidded = tooltipWin.GetControlByType<BitLabel>( "5370_LBL_ItemCount" );
                    // If the layout has no count label, the tooltip is shown without the count.
                    if( itemCHidded != null )
                    {
                        itemCHidded.Text = CSUtils.Instance.GetString_Currency( ItemCount );
                    }
                }
            }
        }

        //지휘관 장비 툴팁 - 지휘관의 장비는 비영구적이라서 EID를 갖는다.
        private void OpenItemTooltipOnCMD(long CMDID, LanvoTra.ItemType itemType, BitBox box)
        {
            // No equipment tooltip is opened while the commander build-up window is open.
            string pathStr = UIPathInfo.Instance.GetGUIPath( "GUI/CommanderUI/5201_WIN_BildUp" );
            BitWindow win = FindGUIWindow(pathStr);
            if (win != null)
                return;

            // The tooltip only appears while the player's mouse state is CMD. In any other state
            // the hover is ignored.
            if (CSPlayer.Instance.CurMouseState != CSPlayer.MouseState.CMD)
                return;

            // The commander is found by CMDID, and the equipped item by slot type. A missing
            // commander or an empty slot ends the method without a tooltip.
            Commander cmmander = CSPlayer.Instance.GetCommander(CMDID);
            if (cmmander == null)
                return;

            ItemComponent ic = cmmander.GetItemByType(itemType);
            if (ic == null)
                return;

            // The EID is read from the item's ItemType_XID attribute through GetData, not from the
            // box. It becomes the tooltip's key value.
            long EIDVar = 0;
            ic.GetData((long)ItemAttribute.ItemType_XID, out EIDVar);

            // This tooltip uses offsets 10 and 10, where the other item tooltips in this file use
            // 20 and 10.
            string pathStr2 = UIPathInfo.Instance.GetGUIPath( "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo" );
            //EIDItemInfo
            AddTooltip(box, pathStr2, box.VarKeyName, EIDVar, 10, 10);

        }

        //지휘관 스킬툴팁
        protected void ProcessTooltip_skill( BitControl source, Commander commander, long PassiveSkillID, long xdifPos, long ydifPos )
        {
            // No path is given here, so AddTooltip picks the layout from the source's key name and
            // value. The labels below are then looked up by name in that window.
            BitWindow TipWin = AddTooltip( source, source.VarKeyName, source.VarkeyValue, xdifPos, ydifPos );
            if( TipWin != null )
            {
                BitLabel headTxt = TipWin.GetControlByType<BitLabel>( "5501_LBL_Head" );
                BitLabel descTxt = TipWin.GetControlByType<BitLabel>( "5501_LBL_Desc" );
                BitLabel nameTxt = TipWin.GetControlByType<BitLabel>("5501_LBL_Name");

                bool is_own = false;

                // All three labels must exist. If any one is missing, the window is left as
                // AddTooltip created it.
                if (descTxt != null && headTxt != null && nameTxt != null)
                {
                    long skillIndex = 0;

                    // The source label name selects the growth slot. The 5554, 5374 and 5402
                    // prefixes each map to the same slot. is_own marks the slots whose description
                    // label is pushed down below. Property labels use slot 0 and the
                    // PassiveSkillID argument. Any other name returns without filling the window.
                    if (source.name == "5554_LBL_DurationSkillName" || source.name == "5374_LBL_DurationSkillName" || source.name == "5402_LBL_DurationSkillName")
                    {
                        skillIndex = (long)GrowthMappedSkillEnum.GROWTH_QUEST_PASSIVE_SKILLID;
                    }
                    else if (source.name == "5554_LBL_OwnSkillName_1" || source.name == "5374_LBL_OwnSkillName_1" || source.name == "5402_LBL_OwnSkillName_1")
                    {
                        is_own = true;
                        skillIndex = (long)GrowthMappedSkillEnum.GROWTH_COMMAND_PASSIVE_SKILLID_1;
                    }
                    else if (source.name == "5554_LBL_OwnSkillName_2" || source.name == "5374_LBL_OwnSkillName_2" || source.name == "5402_LBL_OwnSkillName_2")
                    {
                        is_own = true;
                        skillIndex = (long)GrowthMappedSkillEnum.GROWTH_COMMAND_PASSIVE_SKILLID_2;
                    }
                    else if (source.name == "5554_LBL_TroopsSkillName_1" || source.name == "5374_LBL_TroopsSkillName_1" || source.name == "5402_LBL_TroopsSkillName_1")
                    {
                        skillIndex = (long)GrowthMappedSkillEnum.GROWTH_SOLDIER_PASSIVE_SKILLID_1;
                    }
                    else if (source.name == "5554_LBL_TroopsSkillName_2" || source.name == "5374_LBL_TroopsSkillName_2" || source.name == "5402_LBL_TroopsSkillName_2")
                    {
                        is_own = true;
                        skillIndex = (long)GrowthMappedSkillEnum.GROWTH_SOLDIER_PASSIVE_SKILLID_2;
                    }
                    else if (source.name == "5554_LBL_TroopsSkillName_3" || source.name == "5374_LBL_TroopsSkillName_3" || source.name == "5402_LBL_TroopsSkillName_3")
                    {
                        is_own = true;
                        skillIndex = (long)GrowthMappedSkillEnum.GROWTH_SOLDIER_PASSIVE_SKILLID_3;
                    }
                    else if (source.name == "5554_LBL_SkillBookName" || source.name == "5374_LBL_SkillBookName" || source.name == "5402_LBL_SkillBookName")
                    {
                        is_own = true;
                        skillIndex = (long)GrowthMappedSkillEnum.GROWTH_PCSFLAG_PASSIVE_SKILLID;
                    }
                    else if (source.name.Contains("5372_LBL_Property_"))
                    {
                        // The passed passive skill ID is logged only in debug builds. It matters
                        // only in the property branch further down, where no commander is given.
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("Passed PassiveSkillID:" + PassiveSkillID.ToString());
                        }
                        skillIndex = 0;
                    }
                    else
                        return;

                    string skillText = string.Empty;
                    string headerStr = string.Empty;
                    string nameStr = string.Empty;

                    // With a commander, the skill ID is commander.GetVarValue(skillIndex) and the
                    // CMDID argument is source.VarkeyValue. All three strings come from the same
                    // slot and ID.
                    if (commander != null)
                    {
                        skillText = GetSkillExpl(source.VarkeyValue, commander, skillIndex, 0, commander.GetVarValue(skillIndex));
                        headerStr = GetSkillHead(source.VarkeyValue, commander, skillIndex, 0, commander.GetVarValue(skillIndex));
                        nameStr = GetSkillName(source.VarkeyValue, commander, skillIndex, 0, commander.GetVarValue(skillIndex));
                    }
                    else if (source.name.Contains("5372_LBL_Property_"))
                    {
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("Passed PassiveSkillID:" + PassiveSkillID.ToString());
                        }
                        skillText = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", PassiveSkillID);
                        nameStr = StringManager.Instance.GetString_KR(3941034);
                        headerStr = "{C 1FBD32FF}" + CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", PassiveSkillID);
                    }

                    // The description is measured with the description label's own settings. The
                    // width and height obtained drive both resizes below.
                    float tWidth;
                    float tHeight;

                    // 영역 계산
                    StringManager.Instance.GetParsingStrLength(skillText, descTxt, out tWidth, out tHeight);

                    // For own-skill slots the description label is moved down by its own height.
                    // This happens before the window height is taken from descTxt.Position.y.
                    // Example: label y 40 and height 30 give y 70, and the window becomes tHeight
                    // + 70 tall.
                    if (is_own)
                    {
                        descTxt.ForceSetYPosition(descTxt.Position.y + descTxt.Position.height);
                    }

                    // 윈도우의 사이즈를 조절한다.
                    try
                    {
                        // The window keeps its width and becomes as tall as the text plus the
                        // label's top offset. The description label gets the text width plus 64.
                        // Any exception from resizing or from setting text is swallowed by the
                        // empty catch.
                        TipWin.ForceSetSize(TipWin.Position.width, tHeight + descTxt.Position.y);
                        descTxt.ForceSetSize(tWidth + 64, tHeight);
                        descTxt.Text = skillText;
                        headTxt.Text = headerStr;
                        nameTxt.Text = nameStr;
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Hover entry point for generic controls. Commander skill labels are handed to
        /// ProcessTooltip_skill. The select-commander skill label is filled here directly. Every
        /// other control goes to a generic AddTooltip whose resulting window name picks any
        /// post-processing.
        /// </summary>
        protected void ProcessTooltip( BitControl source )
        {
            // A null source ends processing before any name check.
            if( source == null )
            {
                return;
            }

            // 지휘관 대표 스킬
            if( source.name.Contains( "5554_LBL_" ) || source.name.Contains("5374_LBL_") || source.name.Contains("5402_LBL_"))
            {
                // Only enabled labels get a skill tooltip. The label's VarkeyValue is the
                // commander key, and an unknown commander opens nothing.
                if( source.Enabled == true )
                {
                    Commander commander = CSPlayer.Instance.GetCommander( source.VarkeyValue );

                    if( commander == null )
                    {
                        return;
                    }

                    // For skill-book labels the end time is read from the commander. When that
                    // time is not after the current sync time, no tooltip is shown.
                    if( source.name == "5554_LBL_SkillBookName" || source.name == "5374_LBL_SkillBookName" || source.name == "5402_LBL_SkillBookName" ) // 스킬북
                    {
                        // 타입 딤이 끝나지 않았으면 툴팁을 띄우지 않는다.
                        long nSkillEndTime = 0;
                        commander.GetData((long)GrowthMappedSkillEnum.GROWTH_PCSFLAG_PASSIVE_DUR, out nSkillEndTime);

                        System.DateTime endTime = CSUtils.GetConvertedDateTimeFromLong(nSkillEndTime);
                        if( (endTime - CSPlayer.Instance.GetCurSyncTime()).CompareTo( System.TimeSpan.Zero ) <= 0 ) // 아직 스킬북이 장착되지 않았다
                        {
                            return;
                        }
                    }

                    // These offsets place skill tooltips 30 across and -40 vertically.
                    // PassiveSkillID is 0 because a commander is always passed from here.
                    long xdifPos = 30;
                    long ydifPos = -40;
                    ProcessTooltip_skill( source, commander, 0, xdifPos, ydifPos );
                }
            }
            else if (source.name == "5516_LBL_SelectCmdSkill")
            {
                // The skill ID is the Commander2 CMD_TPSK_SP value for the commander in
                // VarkeyValue, plus 4. Example: a column value of 1000 reads passive row 1004 for
                // both the name and the description.
                BitWindow TipWin = AddTooltip(source, source.VarKeyName, source.VarkeyValue, 30, -40);
                if (TipWin != null)
                {
                    BitLabel headTxt = TipWin.GetControlByType<BitLabel>("5501_LBL_Head");
                    BitLabel descTxt = TipWin.GetControlByType<BitLabel>("5501_LBL_Desc");
                    BitLabel nameTxt = TipWin.GetControlByType<BitLabel>("5501_LBL_Name");


                    // These labels are sized the same way as in ProcessTooltip_skill, but without
                    // its try/catch or the own-skill shift.
                    if (descTxt != null && headTxt != null && nameTxt != null)
                    {
                        long skillID = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TPSK_SP", source.VarkeyValue) + 4;
                        string skillText = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", skillID);
                        string headerStr = "{C 1FBD32FF}" + StringManager.Instance.GetString_KR(3900147);//패시브
                        string nameStr = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", skillID);

                        float tWidth;
                        float tHeight;

                        // 영역 계산
                        StringManager.Instance.GetParsingStrLength(skillText, descTxt, out tWidth, out tHeight);

                        // 윈도우의 사이즈를 조절한다.
                        TipWin.ForceSetSize(TipWin.Position.width, tHeight + descTxt.Position.y);
                        // The description label width is the measured text width plus 64, matching
                        // the other skill tooltips.
                        descTxt.ForceSetSize(tWidth + 64, tHeight);
                        descTxt.Text = skillText;
                        headTxt.Text = headerStr;
                        nameTxt.Text = nameStr;
                    }
                }
            }
            else
            {
                // A count label with empty text opens no tooltip. A count label with text falls
                // through to the generic AddTooltip below. The cast assumes this control is a
                // BitLabel.
                if (source.name == "5485_LBL_Count")
                {
                    BitLabel lbl = (BitLabel)source;
                    string str = lbl.Text;
                    if (str.Length == 0)
                    {
                        return;
                    }
                }
                else if( source.name == "Name_Label_1" )
                {
                    // The turn-info window name must equal its prefix followed by that window's
                    // own VarkeyValue. Both the commander and enemy variants open the same
                    // action-point layout, keyed by the window rather than by the label. Execution
                    // then continues to the generic AddTooltip below as well.
                    BitWindow win = GetWindow( source );
                    if( win != null )
                    {
                        // 타임 바에서 
                        if( win.name == "WIN_TBattleTurnInfoCmd" + win.VarkeyValue.ToString() )
                        {
                            string pathStr = UIPathInfo.Instance.GetGUIPath( "CompulsoryGUI/TooltipUI/TLT_TBattle_CmdApInfo" );
                            AddTooltip( win, pathStr, win.VarKeyName, win.VarkeyValue, 20, 10 );
                        }
                        else if( win.name == "WIN_TBattleTurnInfoEnemy" + win.VarkeyValue.ToString() )
                        {
                            string pathStr = UIPathInfo.Instance.GetGUIPath( "CompulsoryGUI/TooltipUI/TLT_TBattle_CmdApInfo" );
                            AddTooltip( win, pathStr, win.VarKeyName, win.VarkeyValue, 20, 10 );
                        }
                    }
                }
                // 전투 : 프로필 / 에너미 프로필
                else if( source is BitGroup )
                {
                    // 전투 아이콘
                    if( source.name == "692_GRP_BattleGroup" || source.name == "693_GRP_BattleGroup" || source.name == "692_GRP_CmdPortrait" || source.name == "693_GRP_EnemyPortrait" )
                    {
                        // Hovering a battle group or portrait notifies the battle object manager.
                        // Commander windows go to the left-icon handler and enemy windows to the
                        // right-icon handler. The generic tooltip still follows.
                        BitWindow battleWin = GetWindow( source );
                        if( battleWin != null )
                        {
                            if( battleWin.name.Contains( "WIN_TBattleGroup_InBattleCmd" ) ) // 커멘더
                            {
                                CSBattleObjectMgr.Instance.MouseOnLeftIcon( battleWin );
                            }
                            else if( battleWin.name.Contains( "WIN_TBattleGroup_InBattleEnemy" ) ) // 에너미
                            {
                                CSBattleObjectMgr.Instance.MouseOnRightIcon( battleWin );
                            }
                        }
                    }
                }

                // Generic tooltip with offsets 20 and -40. The returned window's name decides
                // which post-processing branch runs.
                BitWindow tooltipWin = AddTooltip( source, source.VarKeyName, source.VarkeyValue, 20, -40);
                if( tooltipWin != null )
                {
                    // 버프 정보
                    if( tooltipWin.name == "5342_TLT_BuffToolTip" )
                    {
                        // Both the buff name and the description come from AE_Commander, keyed by
                        // the tooltip window's VarkeyValue. Each is measured with the same
                        // description label.
                        BitLabel PBuffDesc = tooltipWin.GetControlByType<BitLabel>( "5342_LBL_BuffToolTip" );
                        if( PBuffDesc != null )
                        {
                            string PBuffName = CSVDataParser.Instance.GetKoreanName( "AE_Commander", "CAE_NAME", tooltipWin.VarkeyValue );
                            string PBuffExpl = CSVDataParser.Instance.GetKoreanName( "AE_Commander", "CAE_DESC", tooltipWin.VarkeyValue );

                            float tTitleWidth;
                            float tTitleHeight;

                            float tExplWidth;
                            float tExplHeight;



                            // 영역 계산
                            LanvoTra.StringManager.Instance.GetParsingStrLength( PBuffName, PBuffDesc, out tTitleWidth, out tTitleHeight );
                            LanvoTra.StringManager.Instance.GetParsingStrLength( PBuffExpl, PBuffDesc, out tExplWidth, out tExplHeight );

                            // The wider of the two measured strings sets the width. Example: a
                            // name 120 wide and a description 200 wide give 200.
                            tTitleWidth = Mathf.Max( tTitleWidth, tExplWidth );


                            // The window keeps its x and y. Its width becomes the text width plus
                            // the label's x, and its height becomes the description height plus
                            // the label's y. The label itself gets an extra 64 in width and 32 in
                            // height.
                            Rect overValue = new Rect( tooltipWin.Position.x, tooltipWin.Position.y, tTitleWidth + PBuffDesc.Position.x, tExplHeight + PBuffDesc.Position.y);

                            // 윈도우의 사이즈를 조절한다.
                            PBuffDesc.ForceSetSize( tTitleWidth + 64, tExplHeight + 32 );
                            tooltipWin.ForceSetPosition( overValue );
                        }
                    }
                    else if( tooltipWin.name == "5347_TLT_GWarBuff" )
                    {
                        // The buff label is found in the guild-war buff layout. PBuffName reads
                        // the PBUFF_DESC column and PBuffExpl reads the PBUFF_NAME column, both
                        // keyed by the window's VarkeyValue.
                        BitLabel PBuffDesc = tooltipWin.GetControlByType<BitLabel>( "5347_LBL_BuffToolTip" );
                        if( PBuffDesc != null )
                        {
                            string PBuffName = CSVDataParser.Instance.GetKoreanName( "PBuff", "PBUFF_DESC", tooltipWin.VarkeyValue );
                            string PBuffExpl = CSVDataParser.Instance.GetKoreanName( "PBuff", "PBUFF_NAME", tooltipWin.VarkeyValue );

                            float tTitleWidth;
                            float tTitleHeight;

                            float tExplWidth;
                            float tExplHeight;

                            // When PBuffExpl is the longer string, it supplies the width and
                            // PBuffName supplies the height. Otherwise PBuffName supplies both
                            // values.
                            if( PBuffExpl.Length > PBuffName.Length )
                            {
                                // 영역 계산
                                LanvoTra.StringManager.Instance.GetParsingStrLength( PBuffExpl, PBuffDesc, out tTitleWidth, out tTitleHeight );
                                LanvoTra.StringManager.Instance.GetParsingStrLength( PBuffName, PBuffDesc, out tExplWidth, out tExplHeight );
                            }
                            else
                            {
                                // 영역 계산
                                LanvoTra.StringManager.Instance.GetParsingStrLength( PBuffName, PBuffDesc, out tTitleWidth, out tExplHeight );
                            }

                            // The window rect is built as in the AE_Commander branch. Here,
                            // though, the label height is the measured height without the extra
                            // 32.
                            Rect overValue = new Rect( tooltipWin.Position.x, tooltipWin.Position.y, tTitleWidth + PBuffDesc.Position.x, tExplHeight + PBuffDesc.Position.y );

                            // 윈도우의 사이즈를 조절한다.
                            PBuffDesc.ForceSetSize( tTitleWidth + 64, tExplHeight );
                            tooltipWin.ForceSetPosition( overValue );
                        }
                    }
                    else if( tooltipWin.name == "TLT_TBattle_Count" )
                    {
                        // At main building levels of 10 or below, the description label is
                        // overwritten with a fixed string-table entry. The label is not
                        // null-checked before it is written.
                        long MainLVNum = CSPlayer.Instance.GetBuildingLV( GlobalVar.MainBuildingID );

                        if( MainLVNum <= 10 ) // 본진 레벨 10미만일경우.
                        {
                            BitLabel lblCountDesc = tooltipWin.GetControlByType<BitLabel>( "3012_LBL_Desc" );//CSV.StarSystemID
                            lblCountDesc.Text = StringManager.Instance.GetString_KR( 3900629 );
                        }
                    }
                }
            }
        }

        // 자원 해소 툴팁
        private void Open_5401_TLT_EIDCmdResol(BitControl ctrl)
        {
            // The commander is looked up from the control's VarkeyValue. The tooltip, however, is
            // keyed by the commander's origin CMD ID rather than by that lookup key.
            Commander cmmander = CSPlayer.Instance.GetCommander(ctrl.VarkeyValue);
            if (cmmander == null)
                return;

            string pathStr = UIPathInfo.Instance.GetGUIPath( "CompulsoryGUI/TooltipUI/5401_TLT_EIDCmdResol" );
            AddTooltip(ctrl, pathStr, ctrl.VarKeyName, cmmander.GetOriginCMDID(), 20, 10);
        }

        /// <summary>
        /// Maps a growth category to the skill slot that holds its ID. An unlisted category becomes
        /// GlobalVar.ErrorValue and is still passed on to GetGrothSkillExpl.
        /// </summary>
        private string GetSkillExplByGrowthID( long CMDID, long GrowthID, long plusLv )
        {
            long enumIndex;
            switch( GrowthID )
            {
                case (long)GrowthMappedSkillEnum.GROWTH_BASIC:
                    enumIndex = (long)GrowthMappedSkillEnum.GROWTH_QUEST_PASSIVE_SKILLID;
                    break;
                case (long)GrowthMappedSkillEnum.GROWTH_ULTIMATE:
                    enumIndex = (long)GrowthMappedSkillEnum.GROWTH_COMMAND_PASSIVE_SKILLID_1;
                    break;
                case (long)GrowthMappedSkillEnum.GROWTH_ACTIVE:
                    enumIndex = (long)GrowthMappedSkillEnum.GROWTH_COMMAND_PASSIVE_SKILLID_2;
                    break;
                case (long)GrowthMappedSkillEnum.GROWTH_COMBAT1:
                    enumIndex = (long)GrowthMappedSkillEnum.GROWTH_SOLDIER_PASSIVE_SKILLID_1;
                    break;
                case (long)GrowthMappedSkillEnum.GROWTH_COMBAT2:
                    enumIndex = (long)GrowthMappedSkillEnum.GROWTH_SOLDIER_PASSIVE_SKILLID_2;
                    break;
                case (long)GrowthMappedSkillEnum.GROWTH_COMBAT3:
                    enumIndex = (long)GrowthMappedSkillEnum.GROWTH_SOLDIER_PASSIVE_SKILLID_3;
                    break;
                default:
                    enumIndex = GlobalVar.ErrorValue;
                    break;
            }

            return GetGrothSkillExpl( CMDID, enumIndex, plusLv );
        }

        //스킬제한/소모 표시
        public string GetASK_USE_BACTStr( long SkillID )
        {
            // A value of -1 in ASK_USE_BACT selects one fixed entry. Any other value shows a
            // second entry followed by the number, for example " / <entry> : 3". The leading " / "
            // lets the caller append this after other header parts.
            long skillLimit = CSVDataParser.Instance.GetCSVIntData( "Skill_Active", "ASK_USE_BACT", SkillID );
            if( skillLimit == -1 )
            { // 평시사용 가능.
                return " / " + StringManager.Instance.GetString_KR( 3900018 );
            }
            else
            {
                return " / " + StringManager.Instance.GetString_KR( 3900017 ) + " : " + skillLimit.ToString();
            }
        }

        // 스킬 분석툴팁 설명 문자열구하기
        private string GetSkillHead( long CMDID, Commander commander, long enumKey, long plusLv, long skillID )
        {
            // The header opens with a colour tag. The skill row used is skillID + plusLv. Example:
            // ID 2001 with plusLv 1 reads row 2002.
            string headerStr = "{C 1FBD32FF}";
            long GoalSkillID = skillID;
            GoalSkillID += plusLv;
            // The quest passive slot gets only a fixed label. The skill-book slot gets a label and
            // may add an expiry line. Every other slot is treated as an active skill.
            if( enumKey == (long)GrowthMappedSkillEnum.GROWTH_QUEST_PASSIVE_SKILLID ) // 임무 스킬
            {
                headerStr += StringManager.Instance.GetString_KR( 3900147 ); // 패시브
            }
            else if( enumKey == (long)GrowthMappedSkillEnum.GROWTH_PCSFLAG_PASSIVE_SKILLID ) // 스킬북
            {
                // 스킬북 스킬
                headerStr += StringManager.Instance.GetString_KR( 3900917 ) + "{N}";
                // The expiry line is shown only to a GM or to the commander's owner. A future end
                // time is printed as "yyyy-MM-dd , HH:mm" in one colour; otherwise only the entry
                // appears in another colour.
                if (CSPlayer.Instance.IsGM() || CSPlayer.Instance.IsMyCommander(commander.GetCMDEID()))
                {
                    long nSkillEndTime;
                    commander.GetData((long)GrowthMappedSkillEnum.GROWTH_PCSFLAG_PASSIVE_DUR, out nSkillEndTime);

                    System.DateTime endTime = CSUtils.GetConvertedDateTimeFromLong(nSkillEndTime);
                    if ((endTime - CSPlayer.Instance.GetCurSyncTime()).CompareTo(System.TimeSpan.Zero) > 0)
                    {
                        headerStr += "{C 5BAAC9FF}" + string.Format("{0:yyyy-MM-dd , HH:mm}", endTime) + " " + StringManager.Instance.GetString_KR(3900553);
                    }
                    else
                    {
                        headerStr += "{C DB1B1AFF}" + StringManager.Instance.GetString_KR(3900553);
                    }
                }
            }
            else  // 액티브스킬
            {
                // Range and AP are read from Skill_Active for the adjusted skill ID. Four slots
                // add their own label line, while GROWTH_SOLDIER_PASSIVE_SKILLID_1 gets none. All
                // of them then append the range, the use limit and the AP.
                long skillRange = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_DIST", GoalSkillID);
                long AP = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_AP", GoalSkillID);

                if (enumKey == (long)GrowthMappedSkillEnum.GROWTH_COMMAND_PASSIVE_SKILLID_1) // 액티브1
                {
                    headerStr += StringManager.Instance.GetString_KR(3900143) + "{N}";
                }
                else if (enumKey == (long)GrowthMappedSkillEnum.GROWTH_COMMAND_PASSIVE_SKILLID_2) // 액티브2
                {
                    headerStr += StringManager.Instance.GetString_KR(3900145) + "{N}";
                }
                else if (enumKey == (long)GrowthMappedSkillEnum.GROWTH_SOLDIER_PASSIVE_SKILLID_2) // 전투2
                {
                    headerStr += StringManager.Instance.GetString_KR(3900144) + "{N}";
                }
                else if (enumKey == (long)GrowthMappedSkillEnum.GROWTH_SOLDIER_PASSIVE_SKILLID_3) // 전투3
                {
                    headerStr += StringManager.Instance.GetString_KR(3900146) + "{N}";
                }

                headerStr += "{C 53A616FF}" + StringManager.Instance.GetString_KR(3900395) + " : " + skillRange.ToString();
                headerStr += " " + GetASK_USE_BACTStr( GoalSkillID );
                headerStr += " / " + StringManager.Instance.GetString_KR(3900476) + AP.ToString();
            }

            return headerStr;
        }

        // 스킬 분석툴팁 타이틀 문자열구하기
        private string GetSkillName(long CMDID, Commander commander, long enumKey, long plusLv, long skillID)
        {
            // The name row is skillID + plusLv. Both passive slots read Skill_Passive names, and
            // every other slot reads Skill_Active names.
            long GoalSkillID = 0;
            GoalSkillID = skillID;
            GoalSkillID += plusLv;
            if (enumKey == (long)GrowthMappedSkillEnum.GROWTH_QUEST_PASSIVE_SKILLID)// 임무스킬
            {
                return CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", GoalSkillID);
            }
            else if (enumKey == (long)GrowthMappedSkillEnum.GROWTH_PCSFLAG_PASSIVE_SKILLID)
            {
                return CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", GoalSkillID);
            }

            return CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", GoalSkillID);
        }

        // 스킬 분석툴팁 설명 문자열구하기
        private string GetSkillName(long CMDID, long SkillID)
        {
            // Despite the shared name, this overload returns the active skill's description. The
            // ASK_DESC text is passed through MakeString with the commander ID, and the returned
            // type is discarded.
            string commentLocalTxt = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_DESC", SkillID);

            ScriptNameType type;
            string strMake = StringManager.Instance.MakeString(commentLocalTxt, null, (long)SystemStringTablemappedEnum.ENUM_ASK_DESC, CMDID, out type);

            return strMake;
        }


        // 스킬 분석툴팁 설명 문자열구하기
        private string GetSkillExpl( long CMDID, Commander commander, long enumKey, long plusLv, long skillID )
        {
            // Only the two passive slots read Skill_Passive text. Every other slot gets the active
            // description built by GetSkillName(CMDID, id).
            long GoalSkillID = 0;
            string skillText = null;
            GoalSkillID = skillID;
            GoalSkillID += plusLv;
            if( enumKey == (long)GrowthMappedSkillEnum.GROWTH_QUEST_PASSIVE_SKILLID ) // 임무 스킬
            {
                skillText = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", GoalSkillID);
            }
            else if( enumKey == (long)GrowthMappedSkillEnum.GROWTH_PCSFLAG_PASSIVE_SKILLID ) // 스킬북
            {
                //timeout 처리는 위에서 했으니 패스.
                if( GoalSkillID > 0 )
                {
                    // A skill-book ID of zero or less shows a fixed entry instead of a table
                    // lookup. The expiry check is left to the callers.
                    skillText = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", GoalSkillID);
                }
                else
                {
                    skillText = StringManager.Instance.GetString_KR( 3900918 );  // 스킬북을 장착하지 않았습니다.
                }
            }
            else  // 액티브스킬
            {
                skillText = GetSkillName(CMDID, GoalSkillID);
            }

            return skillText;
        }

        // 스킬 분석툴팁 설명 문자열구하기
        private string GetGrothSkillExpl( long CMDID, long enumKey, long plusLv )
        {
            // Unlike GetSkillExpl, the skill ID is read here from player 0's stored data for this
            // commander and slot. plusLv is then added to it.
            long GoalSkillID = 0;
            string skillText = null;
            GoalSkillID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(CMDID, enumKey);
            GoalSkillID += plusLv;
            if( enumKey == (long)GrowthMappedSkillEnum.GROWTH_QUEST_PASSIVE_SKILLID || enumKey == (long)GrowthMappedSkillEnum.GROWTH_PCSFLAG_PASSIVE_SKILLID ) // 임무패시브스킬
            {
                skillText = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", GoalSkillID);
            }
            else
            {
                // Active skills get their description, plus an AP line when ASK_REQ_AP is
                // positive. A zero AP adds nothing.
                skillText = GetSkillName( CMDID, GoalSkillID );

                // 액티브 스킬 AP정보 추가.
                long AP = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_AP", GoalSkillID);
                if( AP > 0 )
                {
                    skillText += "{N}" + StringManager.Instance.GetString_KR( 3900527 ) + " " + AP.ToString();
                }
            }

            return skillText;
        }
        #endregion



        /// <summary>
        /// Thin pass-through to the player's current special state.
        /// </summary>
        private SPECIALSTATE GetCurSpecialState()
        {
            return CSPlayer.Instance.GetCurSpecialState();
        }

        #region BattleGUI

        #region DrawTextureMouseOver DrawTextureMouseOut

        /// <summary>
        /// Snaps both coordinates to 0, 2 or 4: values up to 1 become 0, 2 to 3 become 2, and 4 or
        /// more become 4. Example: (3, 5) becomes (2, 4). The snapped values are returned through
        /// the out parameters and also used for the map position.
        /// </summary>
        public int GetMapPositionOfBattlePos( int r, int c, out int row, out int column )
        {
            row = r;
            column = c;
            if( row <= 1 )
            {
                row = 0;
            }
            else if( row <= 3 )
            {
                row = 2;
            }
            else
            {
                row = 4;
            }

            if( column <= 1 )
            {
                column = 0;
            }
            else if( column <= 3 )
            {
                column = 2;
            }
            else
            {
                column = 4;
            }

            return CSBattleData.GetMapPosition( row, column );
        }


        /// <summary>
        /// The result depends only on CMDID. It is true when the Commander table's CMD_TPSK_SP is
        /// positive, and a CMDID of zero or less gives false.
        /// </summary>
        private bool CheckDrawTextureName( string txtureName, long CMDID )
        {
            if (CMDID > 0)
            {
                long hasSkill = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_TPSK_SP", CMDID);
                if (hasSkill > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 마우스가 텍스쳐 위에 있을 때 위치 처리 변경.
        /// </summary>
        /// <param name="txture"></param>
        public void DrawTextureMouseOver( BitDrawTexture txture, ClickEventArgs e )
        {
            // On smartphones, a hover raised by a touch is skipped. The mouse-out that follows one
            // frame later removes any tooltip.
            if( GlobalConfig.IsSmartPhone() )
            {
                // 클릭으로 이벤트 발생한 경우에는 마우스 오버 툴팁은 보여주지 않음.
                // 클릭으로 마우스 오버 발생한 경우 취소하는 것은 1 frame 뒤 MouseOut이 실행되면서 제거.
                if (CSCameraManager.Instance.IsLastTouchButtoned())
                    return;
            }

            //BattleData 정보
            long VarKeyName = 0;
            // The keys start from GetKeyValueFromDrawTextureUI, which remaps MOS pictures. Some
            // branches below replace them before the generic AddTooltip.
            long VarKeyValue = 0;
            GetKeyValueFromDrawTextureUI( txture, out VarKeyName, out VarKeyValue );
            // Per-name pre-steps. Some return early, one replaces the keys, and others open an
            // extra tooltip. All of those that do not return still reach the generic AddTooltip
            // below.
            if( txture.name == "5554_PIC_GeneralResol" ) // 딸려온 자원에 마우스 오버시 정보창의 방식이 바뀜.
            {
                // The resource tooltip opens only when the parent window's current toggle is the
                // mix tab.
                BitToggle toggle = CmdDetailViewController2.Instance.GetCurToggle(txture.ParentWindow);
                if( toggle != null && toggle.name == "5554_TAB_Mix" )
                {
                    Open_5401_TLT_EIDCmdResol( txture ); // 혼합 됬다'했을 시 오버시 나타나는 툴팁
                }
            }
            else if( txture.name == "5555_PIC_DuranSkill" ) // 지휘관 정보 
            {
                // The duration-skill picture shows a tooltip only when its commander has a skill
                // value in the Commander table.
                if( !CheckDrawTextureName( txture.name, txture.VarkeyValue ) )
                    return;
            }
            else if( txture.name == "5554_PIC_Card_CMD_Result" )
            {
                if( !Check5554_PIC_Card_CMD_Result() )
                {
                    return;
                }
            }
            else if( txture.name == "5520_PIC_Cmd" )  // 임무 획득 커멘더
            {
                // The key name becomes the return-commander string entry. The value becomes the
                // quest's return commander, read from the Quest table using the texture's
                // VarkeyValue.
                VarKeyName = (long)StringTableEnum.StringTable_m_Return_CMD_Info;
                VarKeyValue = CSVDataParser.Instance.GetCSVIntData( "Quest", "QUEST_RETURN_CMD", txture.VarkeyValue );
            }
            else if( txture.name == "5607_PIC_InItem" )  //임무수행 창 상단에 있는 목표 아이템 
            {
                // The ID item tooltip opens first, and the generic tooltip below is still added
                // afterwards.
                OpenIDItemTooltip( txture );
            }
            else if( txture.name == "5608_PIC_Item" )  //임무성공 창 아이템 get
            {
                OpenIDItemTooltip( txture );
            }
            else
            {
            }

            // The generic tooltip uses offsets 10 and 10. If it cannot be created, the name-based
            // filling below is skipped.
            BitWindow TipWin = AddTooltip( txture, VarKeyName, VarKeyValue, 10, 10);
            if( TipWin == null )
            {
                return;
            }

            // 거래 - 패시브 스킬을 가지고 있는지 진단한다.
            if( txture.name == "5576_PIC_CmdSkill" )
            {
                // The trade commander is found through the trade manager, not the player, using
                // the possibly remapped key value. The quest passive skill ID is then read from
                // it.
                Commander cmmander = TradeManager.Instance.FindTradeCmd(VarKeyValue);
                if( cmmander == null )
                {
                    return;
                }

                long currentSkillID = 0;
                cmmander.GetData( (long)GrowthMappedSkillEnum.GROWTH_QUEST_PASSIVE_SKILLID, out currentSkillID );

                //******* 제목 + 설명 *******

                //제목
                BitLabel titleWin = TipWin.GetControlByType<BitLabel>( "5501_LBL_Head" );

                //설명
                BitLabel descWin = TipWin.GetControlByType<BitLabel>( "5501_LBL_Desc" );

                //이름
                BitLabel nameWin = TipWin.GetControlByType<BitLabel>("5501_LBL_Name");

                // The text is set before measuring because the measurement reads descWin.Text.
                descWin.Text = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", currentSkillID);
                titleWin.Text = "{C 1FBD32FF}" + StringManager.Instance.GetString_KR( 3900147 ); // 패시브
                nameWin.Text = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", currentSkillID);

                float _tWidth;
                float _tHeight;

                // 영역 계산
                StringManager.Instance.GetParsingStrLength( descWin.Text, descWin, out _tWidth, out _tHeight );

                // 윈도우의 사이즈를 조절한다.
                try
                {
                    // The window height becomes the text height plus the label's top offset. The
                    // label width becomes the text width plus 64.
                    TipWin.ForceSetSize( TipWin.Position.width, _tHeight + descWin.Position.y );
                    descWin.ForceSetSize( _tWidth + 64, _tHeight );

                    // This check runs after the resize, so the window's new height is the one
                    // tested. If the bottom plus a 64 margin reaches the screen height, y is
                    // shifted up by the overshoot. Example: with y=500, height=300 and a screen
                    // of 800, y becomes 800-364 = 436.
                    float yPos = TipWin.Position.y;

                    if( TipWin.Position.y + TipWin.Position.height + 64 >= MainScreenController.CurScreen_Height )
                    {
                        yPos = MainScreenController.CurScreen_Height - (TipWin.Position.height + 64);
                    }

                    TipWin.ForceSetPosition( TipWin.Position.x, yPos );
                }
                catch
                {
                }
            }
            else if( txture.name == "5555_PIC_DuranSkill" ) // 지휘관 정보
            {
                // The commander comes from the player here. Its quest passive skill ID, read
                // through GetVarValue, supplies both the title and the description.
                Commander cmmander = CSPlayer.Instance.GetCommander( VarKeyValue );
                if( cmmander == null )
                {
                    return;
                }

                BitLabel titleWin = TipWin.GetControlByType<BitLabel>( "5358_LBL_DuranSkillName" );

                //설명
                BitLabel descWin = TipWin.GetControlByType<BitLabel>( "5358_LBL_DuranSkillDesc" );

                long currentSkillID = cmmander.GetVarValue((long)GrowthMappedSkillEnum.GROWTH_QUEST_PASSIVE_SKILLID);

                titleWin.Text = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", currentSkillID);
                descWin.Text = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_DESC", currentSkillID);

                float tTitleWidth;
                float tTitleHeight;

                float tExplWidth;
                float tExplHeight;

                // When the title is longer, the title gives the width and the description gives
                // the height. Otherwise the description measurement fills both the width and the
                // height.
                if( titleWin.Text.Length > descWin.Text.Length )
                {
                    // 영역 계산
                    StringManager.Instance.GetParsingStrLength( titleWin.Text, titleWin, out tTitleWidth, out tTitleHeight );
                    StringManager.Instance.GetParsingStrLength( descWin.Text, descWin, out tExplWidth, out tExplHeight );
                }
                else
                {
                    // 영역 계산
                    StringManager.Instance.GetParsingStrLength( descWin.Text, descWin, out tTitleWidth, out tExplHeight );
                }


                // The window keeps its x and y. Its size becomes the text width plus the label's x
                // by the height plus the label's y, and the label is then sized to width + 64.
                Rect overValue = new Rect( TipWin.Position.x, TipWin.Position.y, tTitleWidth + descWin.Position.x, tExplHeight + descWin.Position.y );

                // 윈도우의 사이즈를 조절한다.
                descWin.ForceSetSize( tTitleWidth + 64, tExplHeight );
                TipWin.ForceSetPosition( overValue );
            }
            else if( txture.name == "5520_PIC_Item" && VarKeyName > 1 ) // 아이템 갯수
            {
                // For this picture the key name doubles as the item count. For example, a
                // VarKeyName of 3 writes 3, currency-formatted, into the count label. A count of 1
                // or less leaves the label as it is.
                BitLabel itemCHidded = TipWin.GetControlByType<BitLabel>( "5370_LBL_ItemCount" );
                if( itemCHidded != null )
                {
                    itemCHidded.Text = CSUtils.Instance.GetString_Currency( VarKeyName );
                }
            }
        }

        /// <summary>
        /// 거래에 대한 툴팁 정보를 보여준다.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="tradeID"></param>
        private void OpenTradeGoodsInfo(BitTextureTable table, long tradeID)
        {
            // No trade tooltip is shown while the trade registration window is open.
            string pathStr = UIPathInfo.Instance.GetGUIPath( "GUI/TradeUI/5577_WIN_TradeRegistration" );
            // 현재 상태 확인
            BitWindow win = FindGUIWindow(pathStr);
            if( win != null )
            {
                return;
            }

            // Commander and item trades use fixed tooltip paths instead of going through
            // UIPathInfo. An unknown trade or any other trade type opens nothing.
            Trade trade = TradeManager.Instance.FindTrade( tradeID );
            if( trade != null )
            {
                if( trade.GetMyType() == TRADE_TYPE.COMMANDER )
                {
                    string pathStr1 = "ToolTips/5345_TLT_TradeCmdInfo";
                    //TradeCmdInfo
                    AddTooltip( table, pathStr1, table.VarKeyName, tradeID, 20, 10 );
                }
                else if (trade.GetMyType() == TRADE_TYPE.ITEM)
                {
                    string pathStr2 = "ToolTips/5344_TLT_TradeItemInfo";
                    //TradeItemInfo
                    AddTooltip( table, pathStr2, table.VarKeyName, tradeID, 20, 10 );
                }
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Both MOS picture prefixes map to the MOS string entry as the key name. The value is
        /// player 0's MOS growth data for the commander in VarkeyValue. Every other texture passes
        /// its own keys through unchanged.
        /// </summary>
        private void GetKeyValueFromDrawTextureUI( BitDrawTexture control, out long KeyVar, out long KeyValue )
        {
            if( control.name.Contains( "692_PIC_CmdMos" ) )
            {
                long EID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(control.VarkeyValue, (long)GrowthMappedSkillEnum.GROWTH_MOS);
                KeyVar = (long)StringTableEnum.StringTable_MOS_Num;
                KeyValue = EID;
            }
            else if( control.name.Contains( "693_PIC_CmdMos" ) )
            {
                long EID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(control.VarkeyValue, (long)GrowthMappedSkillEnum.GROWTH_MOS);
                KeyVar = (long)StringTableEnum.StringTable_MOS_Num;
                KeyValue = EID;
            }
            else
            {
                KeyVar = control.VarKeyName;
                KeyValue = control.VarkeyValue;
            }
        }

        /// <summary>
        /// 마우스가 텍스쳐 밖에 있을 때
        /// </summary>
        /// <param name="txture"></param>
        public void DrawTextureMouseOut( BitDrawTexture txture, ClickEventArgs e )
        {
            // 툴팁 창을 제거한다.
            DeleteTooltipGUI( GetWindow( txture ) );


            // Besides removing the tooltip, this picture's image is restored to its style's normal
            // background.
            if (txture.name == "5524_PIC_InCompensationQ")
            {
                txture.Image = txture.Style.normal.background;
            }
        }



        /// <summary>
        /// 버튼 클릭 이벤트 로직 160_BTN_Select
        /// </summary>
        /// <param name="source"></param>
        private void ButtonClicked_160_BTN_Select( BitControl source )
        {
            // The click is forwarded as Select only when the window carries a message-system ID.
            // Otherwise the click does nothing.
            BitWindow win = GetWindow(source);
            if( win != null )
            {
                if( win.Param.MsgSystemID != null )
                {
                    MsgSystem.Instance.MsgUIButtonClicked(win.Param.MsgSystemID, MsgSystem.MSGButtonClickType.Select, win);
                }
            }
        }

        /// <summary>
        /// 버튼 클릭 이벤트 로직 160_BTN_Cancel
        /// </summary>
        /// <param name="source"></param>
        private void ButtonClicked_160_BTN_Cancel( BitControl source )
        {
            // Same forwarding as the select handler, but reported as Cancel.
            BitWindow win = GetWindow(source);
            if( win != null )
            {
                if( win.Param.MsgSystemID != null )
                {
                    MsgSystem.Instance.MsgUIButtonClicked(win.Param.MsgSystemID, MsgSystem.MSGButtonClickType.Cancel, win);
                }
            }
        }

        /// <summary>
        /// 버튼 클릭 이벤트 로직 140_BTN_Confirm
        /// </summary>
        /// <param name="source"></param>
        private void newButtonClicked_140_BTN_Confirm( BitControl source )
        {
            // Same forwarding as the select handler, but reported as Confirm.
            BitWindow win = GetWindow(source);
            if( win != null )
            {
                if( win.Param.MsgSystemID != null )
                {
                    MsgSystem.Instance.MsgUIButtonClicked(win.Param.MsgSystemID, MsgSystem.MSGButtonClickType.Confirm, win);
                }
            }
        }

        #region ------ GridGroup 처리

        /// <summary>
        /// Unselecting a grid cell is handled exactly like the mouse leaving that cell.
        /// </summary>
        public void GridGroupUnSelected(BitGridGroup gridgroup, int row, int column)
        {
            GridGroupMouseOut(gridgroup, row, column);
        }
        #endregion

    }

}

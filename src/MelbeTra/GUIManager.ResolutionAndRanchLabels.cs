/*
 * Supplies display values for UI controls: each method returns a string that is either text or an
 * image name or path, and says which through the out ScriptNameType. All methods except the
 * infantry-icon helper share one signature: a BitControl, two long keys, the out result type and a
 * row index. Values come from CSVDataParser table lookups, StringManager strings and the local
 * player's state on CSPlayer. Many methods also change the control itself as they run, setting
 * Visible, text colours, backgrounds, alpha or an image. The material-row methods read a special
 * ID and a material number from the control's grandparent and cast keyValue to
 * GaResolutionValueType, so they expect a container two levels up whose VarKeyName and VarkeyValue
 * are already set.
 */
using System;
using LanvoTra;
using UnityEngine;

namespace MelbeTra
{
    public partial class GUIManager 
    {
        /// <summary>
        /// Looks up the MosSpecialAbility explanation text for the ability ID in keyVar. A keyVar
        /// of zero or less returns null, but resultType is still set to StringName.
        /// </summary>
        string Onxxx_5802_LBL_SelectCmdDesc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if(keyVar > 0)
                return CSVDataParser.Instance.GetKoreanName("MosSpecialAbility" , "Mos_SPAbility_Explanation" , keyVar );
            return null;
        }
        /// <summary>
        /// Visibility comes from IsMyCmdListInCmdState for keyValue, and the text is fixed, so only
        /// Visible changes from row to row. The string is returned even when the label is hidden.
        /// </summary>
        string Onxxx_5516_LBL_MyCmdState(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            c.Visible = IsMyCmdListInCmdState(c , keyValue);
			return StringManager.Instance.GetString_KR( 3900638 );
        }
        /// <summary>
        /// Reads GA_RESOL_SCRIPT from the GAResolution table for the ID in keyVar. A non-positive
        /// keyVar returns null.
        /// </summary>
        string Onxxx_5516_LBL_SelectCmdDesc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if(keyVar > 0)
                return CSVDataParser.Instance.GetKoreanName("GAResolution" , "GA_RESOL_SCRIPT" , keyVar );
            return null;
        }
        /// <summary>
        /// Two lookups: the commander row keyValue gives a passive skill ID from its CMD_TPSK_SP
        /// column, and that ID gives PSK_NAME. Both keys must be positive, and a null name also
        /// ends in null.
        /// </summary>
        string Onxxx_5516_LBL_SelectCmdSkill(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if(keyVar > 0 && keyValue > 0)
            {
                long passiveSkillID = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TPSK_SP", keyValue);
                string passiveSkillName = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", passiveSkillID);
                if( passiveSkillName != null )
                {
                    // Only the text before the first space is kept. If the name has no space
                    // (IndexOf gives -1) or starts with one (index 0), the whole name is used. A
                    // name "Guard Lv3" becomes "Guard".
                    int findSpaceIndex = passiveSkillName.IndexOf(' ');
                    if(findSpaceIndex > 0)
                    {
                        // GM players also see the commander ID. With keyValue 1201 the label is
                        // "Guard 1201" instead of "Guard".
                        if(CSPlayer.Instance.IsGM())
                            return passiveSkillName.Substring( 0 , findSpaceIndex) + " " + keyValue;
                        else
                            return passiveSkillName.Substring( 0 , findSpaceIndex);
                    }

                    // This is the no-space case, with the same GM rule applied to the full name.
                    if(CSPlayer.Instance.IsGM())
                        return passiveSkillName + " " + keyValue;
                    else
                        return passiveSkillName;
                }
            }
            

            return null;
        }
        /// <summary>
        /// SpecialID and MatNo come from the grandparent control, and keyValue selects which
        /// material value GetGaResolution_Mat writes into itemID. The bool that call returns is not
        /// used here.
        /// </summary>
        string Onxxx_5516_LBL_MaterialStatus5(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            long itemID;
            CSVDataParser.Instance.GetGaResolution_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out itemID);
            // The status follows whether the item is in the player's item list. The normal text
            // colour is overwritten on every call, so it keeps up with possession changes.
            if(CSPlayer.Instance.GetPlayerInfo().GetMyNation().IsItemInMyItemList(itemID))
            {
                // The active style slot holds the colour for the owned state, and the focused slot
                // below holds the colour for the missing state.
                c.Style.normal.textColor = c.Style.active.textColor;
                return StringManager.Instance.GetString_KR( 3900871 );
            }
            else
            {
                c.Style.normal.textColor = c.Style.focused.textColor;
                return StringManager.Instance.GetString_KR( 3900367 );
            }
        }
        /// <summary>
        /// Resolves the material item the same way as the status label, then hands it to the shared
        /// item-icon handler, which also sets resultType.
        /// </summary>
        string Onxxx_5516_BOX_Material5(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            long itemID;
            CSVDataParser.Instance.GetGaResolution_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out itemID);
            return Onxxx_ItemID_BOX_ItemIconImg(c , keyVar , itemID , out resultType , row);
        }
        /// <summary>
        /// This overlay is visible only while the player does not own the material item, so it
        /// covers the icon of a missing material.
        /// </summary>
        string Onxxx_5516_BOX_MaterialOver5(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long itemID;
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            CSVDataParser.Instance.GetGaResolution_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out itemID);
            c.Visible = !CSPlayer.Instance.GetPlayerInfo().GetMyNation().IsItemInMyItemList(itemID);
            return null;
        }
        /// <summary>
        /// Builds the column name from a suffix, so "3" reads Mos_SPAbility_TargetMos3 for ability
        /// gaID. A positive result is stored in both keys of the control and its MOS_ICON is
        /// returned. Otherwise the control's keys are left unchanged and null is returned.
        /// </summary>
        string Onxxx_5802_PIC_DetailInfantry_basic(BitControl c, long gaID, string fieldPlusName)
        {
            long mosID = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility" , "Mos_SPAbility_TargetMos"+fieldPlusName , gaID);
            if(mosID > 0)
            {
                c.VarKeyName = mosID;
                c.VarkeyValue = mosID;
                return CSVDataParser.Instance.GetCSVData("Mos" , "MOS_ICON" , mosID);
            }
            return null;
        }
        /// <summary>
        /// The five slot wrappers differ only in the suffix passed to the helper. keyValue and row
        /// are not used.
        /// </summary>
        string Onxxx_5802_PIC_DetailInfantry1(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            string result = Onxxx_5802_PIC_DetailInfantry_basic(c , keyVar , "1");
            return result;
        }
        string Onxxx_5802_PIC_DetailInfantry2(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
             resultType = ScriptNameType.ImageName;
            string result = Onxxx_5802_PIC_DetailInfantry_basic(c , keyVar , "2");
             return result;
            
        }
        string Onxxx_5802_PIC_DetailInfantry3(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            string result = Onxxx_5802_PIC_DetailInfantry_basic(c , keyVar , "3");            
            return result;
        }
        string Onxxx_5802_PIC_DetailInfantry4(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            string result = Onxxx_5802_PIC_DetailInfantry_basic(c , keyVar , "4");
            return result;
        }
        string Onxxx_5802_PIC_DetailInfantry5(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
             resultType = ScriptNameType.ImageName;
           string result = Onxxx_5802_PIC_DetailInfantry_basic(c , keyVar , "5");
            return result;
        }
        /// <summary>
        /// Fetches itemID through GetMosSpecial_Mat, but the counts shown come from the
        /// first-material columns of SpecialID. The text has the form "have/required".
        /// </summary>
        string Onxxx_5802_LBL_MaterialStatus5(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            long itemID;
            CSVDataParser.Instance.GetMosSpecial_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out itemID);
            // effectNum is the required amount and materialItemID is the item whose owned amount
            // is checked.
            long effectNum = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility" , "Mos_SPAbility_Material_ITEM_Count1" , SpecialID);
            long materialItemID = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility" , "Mos_SPAbility_Material_ITEM_1" , SpecialID);
            long haveNum = 0;
            // If the player has no such item, haveNum stays 0 and the label reads, for example,
            // "0/5".
            LanvoTra.PlayerData.ItemComponent itemInfo = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetFirstItem(materialItemID);
            if(itemInfo != null)
                itemInfo.GetData(22310L , out haveNum);
            // The text is the same in both branches; the comparison only picks the colour.
            // Equality counts as enough, so 5 of 5 gets the active colour and 3 of 5 gets the
            // focused one.
            if(haveNum >= effectNum)
            {
                c.Style.normal.textColor = c.Style.active.textColor;

                return haveNum.ToString() + "/" + effectNum.ToString();
            }
            else
            {
                c.Style.normal.textColor = c.Style.focused.textColor;

                return haveNum.ToString() + "/" + effectNum.ToString();
            }

        }
        /// <summary>
        /// Works like the 5516 material icon, but resolves the item through GetMosSpecial_Mat.
        /// </summary>
        string Onxxx_5802_BOX_Material5(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            long itemID;
            CSVDataParser.Instance.GetMosSpecial_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out itemID);
            return Onxxx_ItemID_BOX_ItemIconImg(c , keyVar , itemID , out resultType , row);
        }
        /// <summary>
        /// The overlay is visible only while the item from GetMosSpecial_Mat is missing from the
        /// player's item list.
        /// </summary>
        string Onxxx_5802_BOX_MaterialOver5(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long itemID;
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            CSVDataParser.Instance.GetMosSpecial_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out itemID);
            c.Visible = !CSPlayer.Instance.GetPlayerInfo().GetMyNation().IsItemInMyItemList(itemID);
            return null;
        }
        /// <summary>
        /// A positive keyVar goes straight to the commander-image handler, with keyValue and keyVar
        /// passed in swapped order. Otherwise the material entry is read from the grandparent's
        /// keys.
        /// </summary>
        string Onxxx_5516_BOX_Material(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if(keyVar > 0)
            {
                return Onxxx_CmdID_BOX_CmdImgMR(c , keyValue , keyVar , out resultType , row);
            }
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            long cmdID;
            // When GetGaResolution_Mat returns true, no specific commander image is looked up. A
            // generic CMD_00000_MR texture is set directly on the control and CONST_STR_NULL is
            // returned. The cast to BitBox throws if the control is of another type.
            if(CSVDataParser.Instance.GetGaResolution_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out cmdID))
            {
                 resultType = ScriptNameType.ImageName;
                ((BitBox)c).SetImage((Texture2D)ResourceMgr.Instance.NoLoadBundle(UIPathInfo.Instance.GetGUIPath("StartView/Image/CMD_00000_MR") , typeof(Texture2D)));
                return GlobalVar.CONST_STR_NULL;
            }
            else
            {
                // A false result means cmdID is passed on as an original-commander ID, and that
                // handler sets resultType.
                return Onxxx_OriginCmdID_BOX_CmdImgMR(c , keyVar , cmdID , out resultType , row);
            }
        }
        /// <summary>
        /// Same branching as the material icon: a positive keyVar uses the unique-and-grade name
        /// handler, with its keys swapped.
        /// </summary>
        string Onxxx_5516_LBL_MaterialName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if(keyVar > 0)
            {
                return Onxxx_CmdID_LBL_UniqueAndGradeCmdName(c, keyValue, keyVar, out resultType , row);
            }
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            long cmdID;
            
            // In the true branch, cmdID is printed as a number followed by a fixed localized
            // suffix and coloured by GetCMDColor. For example, 5 becomes "5" plus the suffix.
            if(CSVDataParser.Instance.GetGaResolution_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out cmdID))
            {
                resultType = ScriptNameType.StringName;
                // Only this branch checks for a null Style before setting the colour.
                if(c.Style != null )
                    c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColor(cmdID);

                return cmdID.ToString() + StringManager.Instance.GetString_KR( 3900079 );
            }
            else
                return Onxxx_OriginCmdID_LBL_GradeCmdName(c, keyVar, cmdID, out resultType, row);
        }
        /// <summary>
        /// keyVar is passed as both keys to the mastery-image handler. keyValue is not used.
        /// </summary>
        string Onxxx_5516_PIC_MaterialEnchant(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            return Onxxx_CmdID_BOX_CmdMasteryImg(c , keyVar , keyVar , out resultType , row);
        }
        /// <summary>
        /// Hides the overlay when a commander is already set in keyVar and shows it otherwise. It
        /// returns null with StringName in both cases.
        /// </summary>
        string Onxxx_5516_BOX_MaterialOver(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if(keyVar > 0 )
            {
                c.Visible = false;
            }
            else
            {
                c.Visible = true;
            }
            return null;
        }
        /// <summary>
        /// Colours and labels a material row by ownership. A positive keyVar counts as satisfied
        /// without any lookup.
        /// </summary>
        string Onxxx_5516_LBL_MaterialStatus(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            if(keyVar > 0)
            {
                c.Style.normal.textColor = c.Style.active.textColor;
                return StringManager.Instance.GetString_KR( 3900871 );
            }
            else
            {
                long SpecialID = c.Parent.Parent.VarKeyName;
                long MatNo = c.Parent.Parent.VarkeyValue;
                // ret starts false, and one of the two checks below always sets it.
                bool ret = false;
                long cmdID;
                // The bool from GetGaResolution_Mat picks the ownership check. True uses
                // IsNoShadowCmdGradeInMyCmdList on cmdID; false uses IsOrigindCmdInMyCmdList with
                // 0 as the second argument.
                if(CSVDataParser.Instance.GetGaResolution_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out cmdID))
                {
                    ret = CSPlayer.Instance.GetPlayerInfo().GetMyNation().IsNoShadowCmdGradeInMyCmdList(cmdID);
                }
                else
                {
                    ret = CSPlayer.Instance.GetPlayerInfo().GetMyNation().IsOrigindCmdInMyCmdList(cmdID , 0);
                }

                // Owned materials use the hover colour slot and missing ones the focused slot. The
                // keyVar branch above uses the active slot instead.
                if(ret)
                {
                    c.Style.normal.textColor = c.Style.hover.textColor;
                    return StringManager.Instance.GetString_KR( 3900587 );
                }
                else
                {
                    c.Style.normal.textColor = c.Style.focused.textColor;
                    return StringManager.Instance.GetString_KR( 3900367 );
                }
            }
        }
        /// <summary>
        /// Mirrors the 5516 material icon, but reads the entry through GetMosSpecial_Mat. The same
        /// generic texture is used for a true result.
        /// </summary>
        string Onxxx_5802_BOX_Material(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if(keyVar > 0)
            {
                return Onxxx_CmdID_BOX_CmdImgMR(c , keyValue , keyVar , out resultType , row);
            }
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            long cmdID;
            if(CSVDataParser.Instance.GetMosSpecial_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out cmdID))
            {
                resultType = ScriptNameType.ImageName;
                ((BitBox)c).SetImage((Texture2D)ResourceMgr.Instance.NoLoadBundle(UIPathInfo.Instance.GetGUIPath("StartView/Image/CMD_00000_MR") , typeof(Texture2D)));
                return GlobalVar.CONST_STR_NULL;
            }
            else
            {
                return Onxxx_OriginCmdID_BOX_CmdImgMR(c , keyVar , cmdID , out resultType , row);
            }
        }
        /// <summary>
        /// Mirrors the 5516 material name for special-ability materials, including the numeric form
        /// of cmdID when GetMosSpecial_Mat returns true.
        /// </summary>
        string Onxxx_5802_LBL_MaterialName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if(keyVar > 0)
            {
                return Onxxx_CmdID_LBL_UniqueAndGradeCmdName(c, keyValue, keyVar, out resultType , row);
            }
            long SpecialID = c.Parent.Parent.VarKeyName;
            long MatNo = c.Parent.Parent.VarkeyValue;
            long cmdID;
            if(CSVDataParser.Instance.GetMosSpecial_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out cmdID))
            {
                resultType = ScriptNameType.StringName;
                if(c.Style != null )
                    c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColor(cmdID);
                return cmdID.ToString() + StringManager.Instance.GetString_KR( 3900079 );
            }
            else
                return Onxxx_OriginCmdID_LBL_GradeCmdName(c, keyVar, cmdID, out resultType, row);
        }
        /// <summary>
        /// As in the 5516 version, keyVar fills both keys of the mastery-image call.
        /// </summary>
        string Onxxx_5802_PIC_MaterialEnchant(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            return Onxxx_CmdID_BOX_CmdMasteryImg(c , keyVar , keyVar , out resultType , row);
        }
        /// <summary>
        /// Shown only while no commander is set in keyVar.
        /// </summary>
        string Onxxx_5802_BOX_MaterialOver(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if(keyVar > 0 )
            {
                c.Visible = false;
            }
            else
            {
                c.Visible = true;
            }
            return null;
        }
        /// <summary>
        /// Follows the same flow as the 5516 status label. The only change is in the
        /// original-commander check, which takes a value from the ability row.
        /// </summary>
        string Onxxx_5802_LBL_MaterialStatus(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
             if(keyVar > 0)
            {
                c.Style.normal.textColor = c.Style.active.textColor;
                return StringManager.Instance.GetString_KR( 3900871 );
            }
            else
            {
                long SpecialID = c.Parent.Parent.VarKeyName;
                long MatNo = c.Parent.Parent.VarkeyValue;
                bool ret = false;
                long cmdID;
                if(CSVDataParser.Instance.GetMosSpecial_Mat(SpecialID , MatNo ,(GaResolutionValueType)keyValue , out cmdID))
                {
                    ret = CSPlayer.Instance.GetPlayerInfo().GetMyNation().IsNoShadowCmdGradeInMyCmdList(cmdID);
                }
                else
                {
                    // Mos_SPAbility_ReqCMD_Enhance for SpecialID becomes the second argument of
                    // IsOrigindCmdInMyCmdList, where the 5516 version passes 0.
                    long orignCMD =  CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility" , "Mos_SPAbility_ReqCMD_Enhance" , SpecialID);
                    ret = CSPlayer.Instance.GetPlayerInfo().GetMyNation().IsOrigindCmdInMyCmdList(cmdID , orignCMD);
                }

                if(ret)
                {
                    c.Style.normal.textColor = c.Style.hover.textColor;
                    return StringManager.Instance.GetString_KR( 3900587 );
                }
                else
                {
                    c.Style.normal.textColor = c.Style.focused.textColor;
                    return StringManager.Instance.GetString_KR( 3900367 );
                } 
            }
        }
        /// <summary>
        /// Returns the ability name for keyVar, or null when keyVar is not positive.
        /// </summary>
        string Onxxx_5802_LBL_SelectCmdName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if(keyVar > 0)
                return CSVDataParser.Instance.GetKoreanName("MosSpecialAbility" , "Mos_SPAbility_NAME" , keyVar);
            return null;
        }
        /// <summary>
        /// Both button captions below are fixed localized strings and ignore their keys.
        /// </summary>
        string Onxxx_5516_BTN_Search(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR( 3901091 );
        }
        string Onxxx_5516_BTN_AllFree(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR( 3901110 );
        }
        /// <summary>
        /// The title always comes from row 6 of GaBldgList, whatever keys are passed.
        /// </summary>
        string Onxxx_5705_LBL_Title(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return CSVDataParser.Instance.GetKoreanName("GaBldgList" , "GA_BLD_BASE_NAME" , 6);
        }
        /// <summary>
        /// A positive itemEID selects the instance icon with IsAlpha off. Otherwise the icon is
        /// built from the item ID alone, passed twice, with IsAlpha on. Both paths need the control
        /// to be a BitBox.
        /// </summary>
        string Onxxx_5705_BOX_SlotItem(BitControl c, long itemID, long itemEID, out ScriptNameType resultType, int row)
        {
            if(itemEID > 0)
            {
                ((BitBox)c).IsAlpha = false;
                return Onxxx_ItemEID_BOX_ItemIconImg(c , itemID , itemEID , out resultType , row);
            }
            else
            {
                ((BitBox)c).IsAlpha = true;
                return Onxxx_ItemID_BOX_ItemIconImg(c , itemID , itemID , out resultType , row);
            }
        }
         /// <summary>
         /// Chooses between the instance-grade and item-grade handlers by the same itemEID test as
         /// the slot icon.
         /// </summary>
         string Onxxx_5705_BOX_SoltItemGrade(BitControl c, long itemID, long itemEID, out ScriptNameType resultType, int row)
        {
            if(itemEID > 0)
            {
                return Onxxx_ItemEID_BOX_ItemGrade(c , itemID , itemEID , out resultType , row);
            }
            else
            {
                return Onxxx_ItemID_BOX_ItemGradeImg(c , itemID , itemID , out resultType , row);
            }
        }
        
        /// <summary>
        /// Shows the caption only when the parent window's VarKeyName is 1. Any other value returns
        /// an empty string, not null.
        /// </summary>
        string Onxxx_5705_LBL_GainlItemList(BitControl c , long keyVar , long keyValue , out ScriptNameType resultType , int row)
        {
	        resultType = ScriptNameType.StringName;

	        if( c.ParentWindow.VarKeyName == 1 )
	        {			
                return StringManager.Instance.GetString_KR( 3901061 );		
	        } 
                
	        return string.Empty;
        }

        /// <summary>
        /// When the parent window's VarKeyName is 0, the text stays empty. For any other value, the
        /// fixed string appears only if IsRandomGainItem is true for keyVar.
        /// </summary>
        string Onxxx_5705_LBL_ItemSlotDesc(BitControl c , long keyVar , long keyValue , out ScriptNameType resultType , int row)
        {
	        resultType = ScriptNameType.StringName;

	        string szResult = string.Empty;

	        if( c.ParentWindow.VarKeyName == 0 )
	        {
	        }
	        else
	        {
		        bool bGain = CSItemBasicInfo.Instance.IsRandomGainItem( keyVar );

		        if( bGain == true )
		        {
			        szResult =StringManager.Instance.GetString_KR( 3901062 );
		        }
	        }

	        return szResult;
        }
        /// <summary>
        /// Shows ITEM_DCP_GAINCOUNT of the item in keyValue. Non-positive keys give null.
        /// </summary>
        string Onxxx_5705_LBL_ButcheryItemNum(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if( keyValue > 0 )
                return CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_DCP_GAINCOUNT" , keyValue).ToString();
            return null;
        }
        /// <summary>
        /// The BOX control shows the icon of the item named by ITEM_DCP_GAINITEM, and the matching
        /// PIC control shows that item's grade background.
        /// </summary>
        string Onxxx_5705_BOX_ButcheryItem(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            if( keyValue > 0 )
            {
                long gainItemID = CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_DCP_GAINITEM" , keyValue);
               return CSVDataParser.Instance.GetCSVData("Item" , "ITEM_ICON" , gainItemID);
            }
            return null;
        }
         string Onxxx_5705_PIC_ButcheryItem(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            if( keyValue > 0 )
            {
                long gainItemID = CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_DCP_GAINITEM" , keyValue);
                return ItemSymbolicManager.Instance.GetItemGradeBgPath(gainItemID);
            }
            return null;
        }
        /// <summary>
        /// Shows the ITEM_MNF_REQ_ADDCOUNT of itemID, formatted by GetString_Currency.
        /// </summary>
        string Onxxx_5705_LBL_CarvePieceItemNum(BitControl c, long itemID, long itemEID, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if( itemID > 0 )
            {
                long haveItemnum = CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_MNF_REQ_ADDCOUNT" , itemID);
                return CSUtils.Instance.GetString_Currency( haveItemnum );
            }
            return null;
        }
        /// <summary>
        /// Icon and grade background of the item's ITEM_DCP_GAINITEM, following the same pattern as
        /// the butchery pair but keyed by itemID.
        /// </summary>
        string Onxxx_5705_BOX_CarvePieceItem(BitControl c, long itemID, long itemEID, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            if( itemID > 0 )
            {
                long gainItemID = CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_DCP_GAINITEM" , itemID);
                 return CSVDataParser.Instance.GetCSVData("Item" , "ITEM_ICON" , gainItemID);
            }
            return null;
        }
        string Onxxx_5705_PIC_CarvePieceItem(BitControl c, long itemID, long itemEID, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            if( itemID > 0 )
            {
                long gainItemID = CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_DCP_GAINITEM" , itemID);
                return ItemSymbolicManager.Instance.GetItemGradeBgPath(gainItemID);
            }
            return null;
        }
        /// <summary>
        /// Both IDs must be positive. Here the BOX control gets the grade image and the PIC control
        /// below gets the icon; otherwise null is returned as an image name.
        /// </summary>
        string Onxxx_5705_BOX_CarveGainItem(BitControl c, long itemID, long itemEID, out ScriptNameType resultType, int row)
        {
            if( itemID > 0  && itemEID > 0)
            {
                return Onxxx_ItemID_BOX_ItemGradeImg(c , itemID , itemID , out resultType , row);
            }
            resultType = ScriptNameType.ImageName;
            return null;
        }
        string Onxxx_5705_PIC_CarveGainItem(BitControl c, long itemID, long itemEID, out ScriptNameType resultType, int row)
        {
            if( itemID > 0  && itemEID > 0)
            {
                 return Onxxx_ItemID_BOX_ItemIconImg(c , itemID , itemID , out resultType , row);
            }
             resultType = ScriptNameType.ImageName;
            return null;
        }
        /// <summary>
        /// Colours the name by item grade and formats it as "[grade] name", so grade "Rare" and
        /// name "Hide" give "[Rare] Hide". The trailing space is part of the prefix.
        /// </summary>
        string Onxxx_5705_LBL_CarveGainItemName(BitControl c, long itemID, long itemEID, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if( itemID > 0  && itemEID > 0)
            {
                c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(itemID);
                long GradeID = CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_GRADE" , itemID);
                string text = "["+ ItemSymbolicManager.Instance.GetStrGradeName(GradeID) + "] ";
                return  text + CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME" , itemID);
            }
            return null;
        }
        /// <summary>
        /// Chooses the background from three cases: no itemID, or enough of the gain item owned,
        /// gives onFocused; a positive itemID with too little or none owned gives active. The
        /// method always returns CONST_STR_NULL.
        /// </summary>
        string Onxxx_5705_BOX_CarvePieceItemOver(BitControl c, long itemID, long itemEID, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            if( itemID > 0  )
            {
                long gainItemID = CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_DCP_GAINITEM" , itemID);
                // Possession is checked on the gain item through GetItemByID, while the
                // requirement is read from itemID's own row.
                LanvoTra.PlayerData.ItemComponent itemInfo = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(gainItemID);
                if(itemInfo != null)
                {
                    long haveNum = 0;
                    itemInfo.GetData(22310L , out haveNum);
                    long reqNum = CSVDataParser.Instance.GetCSVIntData("Item" , "ITEM_MNF_REQ_ADDCOUNT" , itemID);
                    // Having 4 against a requirement of 5 falls through to the active background,
                    // and 5 against 5 returns early with onFocused.
                    if(haveNum >= reqNum)
                    {
                        c.Style.normal.background = c.Style.onFocused.background;
                        return GlobalVar.CONST_STR_NULL;
                    }
                }
                

                c.Style.normal.background = c.Style.active.background;
            }
            else
                c.Style.normal.background = c.Style.onFocused.background;

            return GlobalVar.CONST_STR_NULL;
        }
        /// <summary>
        /// Gets the ability text for the instance in KeyValue and puts each " / " separated part on
        /// its own line. "ATK +5 / DEF +3" becomes two lines.
        /// </summary>
        string Onxxx_5705_LBL_ChangeItemOption(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if( KeyValue > 0 )
            {
                string szResult = CSItemBasicInfo.Instance.GetStringOfitemAbility(c , KeyValue , CSItemBasicInfo.ItemDescType.EID_VALUESECOND );

                if( szResult.Contains(" / ") )
                {
                    szResult = szResult.Replace(" / " , "\n");      
                }

                return szResult;
            }
            return null;
        }
        /// <summary>
        /// Always returns the digits "200" as text, whatever the keys.
        /// </summary>
        string Onxxx_5705_BTN_ChangeHorse(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;		
	        return 200.ToString();
        }
        /// <summary>
        /// KeyValue 1 selects the first title string, and any other value, including 0, selects the
        /// second.
        /// </summary>
        string Onxxx_5181_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName; 
            if( KeyValue == 1 )
            {
		        return StringManager.Instance.GetString_KR( 3900886 );
	        }
            else
            {
                return StringManager.Instance.GetString_KR( 3900887 );
            }
           
        }
        /// <summary>
        /// The three description labels each return a text from a static getter on another class,
        /// with no use of the keys.
        /// </summary>
        string Onxxx_5181_TXO_Desc_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;  
            return CSMobage.GetMainString();  
        }
        string Onxxx_5181_TXO_Desc_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;  
            return CSMobage.Get1stString();  
        }
        string Onxxx_5181_TXO_Desc_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;  
            return CSMobage.Get2andString();  
        }
        /// <summary>
        /// Returns a literal caption rather than a StringManager string.
        /// </summary>
        string Onxxx_5462_BTN_Skip(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return "Skip";
        }
        /// <summary>
        /// Gets the guild raid entry for KeyValue, maps its TroopPosID through TPOS_GENERAL_CMD to
        /// a commander key, and returns that commander's MR portrait. A missing entry or a
        /// non-positive key gives null.
        /// </summary>
        string Onxxx_5518_BOX_InRaidBoss(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if(raidInfo != null)
            {
                long troopsPosCmdKey = CSVDataParser.Instance.GetCSVIntData("TroopsPosition" , "TPOS_GENERAL_CMD" , raidInfo.TroopPosID );
                if(troopsPosCmdKey > 0)
                {
                    return CSVDataParser.Instance.GetCSVData("Commander2" , "CMD_PORTRAIT_MR" ,troopsPosCmdKey);
                } 
            }

            return null;
        }

        /// <summary>
        /// Joins the raid's current step with "Lv", so step 3 shows "3Lv".
        /// </summary>
        string Onxxx_5518_LBL_InRaidBossLv(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if(raidInfo != null)
                return raidInfo.curStep + "Lv";

            return null;

        }
        /// <summary>
        /// Needs both a raid entry and a positive TroopPosID before reading TPOS_STRING.
        /// </summary>
        string Onxxx_5518_LBL_InRaidBossName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if(raidInfo != null && raidInfo.TroopPosID > 0)
                return CSVDataParser.Instance.GetKoreanName("TroopsPosition" , "TPOS_STRING" , raidInfo.TroopPosID);
            
            return null;
        }
        /// <summary>
        /// WIN uses the active background, LOSE the focused one, and any other result clears the
        /// background. With no raid entry the style is left as it was, so a reused control keeps
        /// its previous background.
        /// </summary>
        string Onxxx_5518_BOX_InRaidBossResult(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if(raidInfo != null)
            {
                if(raidInfo.finishingType == (int)CSRaidInfo.RaidBattleResult.WIN)
                {
                    c.Style.normal.background = c.Style.active.background;
                }
                else if(raidInfo.finishingType == (int)CSRaidInfo.RaidBattleResult.LOSE)
                {
                    c.Style.normal.background = c.Style.focused.background;
                }
                else
                    c.Style.normal.background = null;
            }

            return GlobalVar.CONST_STR_NULL;
        }
        /// <summary>
        /// The row whose keyValue equals the player's AID is green and the others bright yellow.
        /// The deal point for the KeyVar and keyValue pair is formatted as currency, and a missing
        /// entry shows 0 in that format.
        /// </summary>
        string Onxxx_5518_LBL_InBossNum_01(BitControl c, long KeyVar, long keyValue,  out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            if(CSPlayer.Instance.GetAID() == keyValue)
                c.Style.normal.textColor = CSColors.GreenColor;
            else
                c.Style.normal.textColor = CSColors.BrightYellowColor;

            long totalDelPoint = 0;
            CSRaidInfo.MyGuildRaidUserDealPoint userData = CSRaidInfo.Instance.GetMyGuildRaidUserDealPoint(KeyVar , keyValue);
            if(userData != null)
                totalDelPoint = userData.dealPoint;
            
            return CSUtils.Instance.GetString_Currency(totalDelPoint);
        }
        /// <summary>
        /// Uses the same colouring as the deal-point label, but shows the attack count as plain
        /// digits, or "0" when there is no entry.
        /// </summary>
        string Onxxx_5518_LBL_InBossNum_02(BitControl c, long KeyVar, long keyValue,  out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            if(CSPlayer.Instance.GetAID() == keyValue)
                c.Style.normal.textColor = CSColors.GreenColor;
            else
                c.Style.normal.textColor = CSColors.BrightYellowColor;

            int useCount = 0;
            CSRaidInfo.MyGuildRaidUserDealPoint userData = CSRaidInfo.Instance.GetMyGuildRaidUserDealPoint(KeyVar , keyValue);
            if(userData != null)
                useCount = userData.attackCount;
            
            return useCount.ToString();
        }
        /// <summary>
        /// Resolves the commander the same way as the in-raid portrait, but returns the FR portrait
        /// column instead of MR.
        /// </summary>
        string Onxxx_5518_BOX_RaidBossInfo(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if(raidInfo != null)
            {
                long troopsPosCmdKey = CSVDataParser.Instance.GetCSVIntData("TroopsPosition" , "TPOS_GENERAL_CMD" , raidInfo.TroopPosID );
                if(troopsPosCmdKey > 0)
                {
                    return CSVDataParser.Instance.GetCSVData("Commander2" , "CMD_PORTRAIT_FR" ,troopsPosCmdKey);
                } 
            }

            return null;
        }
        /// <summary>
        /// Same level text as the in-raid label, for the boss info panel.
        /// </summary>
        string Onxxx_5518_LBL_RaidBossInfoLv(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if(raidInfo != null)
                return raidInfo.curStep + "Lv";

            return null;
        }
        /// <summary>
        /// Same name lookup as the in-raid label, again requiring a positive TroopPosID.
        /// </summary>
        string Onxxx_5518_LBL_RaidBossInfoName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if(raidInfo != null && raidInfo.TroopPosID > 0)
                return CSVDataParser.Instance.GetKoreanName("TroopsPosition" , "TPOS_STRING" , raidInfo.TroopPosID);
            
            return null;
        }
        /// <summary>
        /// Uses the same background rules as the in-raid result box. A missing entry leaves the
        /// style untouched, and CONST_STR_NULL is returned in every case.
        /// </summary>
        string Onxxx_5518_BOX_RaidBossInfoResult(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            CSRaidInfo.MyGuildRaidInfo raidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if(raidInfo != null)
            {
                if(raidInfo.finishingType == (int)CSRaidInfo.RaidBattleResult.WIN)
                {
                    c.Style.normal.background = c.Style.active.background;
                }
                else if(raidInfo.finishingType == (int)CSRaidInfo.RaidBattleResult.LOSE)
                {
                    c.Style.normal.background = c.Style.focused.background;
                }
                else
                    c.Style.normal.background = null;
            }

            return GlobalVar.CONST_STR_NULL;
        }
    }
}

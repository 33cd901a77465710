/*
 * Adds gear transcend and revive handling and a set of small value and string helpers to the
 * partial GUIManager. Open_5930_WIN_TranscendGear chooses revive or transcend mode for an item and
 * fills four material groups. It then disables the action button when CheckReviveGear or
 * CheckTranscendGear rejects the item. RequestTranscendItem and RequestReviveItem send one of two
 * request forms, depending on whether one of the player's commanders has the item equipped. The
 * matching Update...Result handlers close the 5930 window on success, play effects on the 5366
 * strengthen window and refresh it after a delay. The FUN_STR_ and FUN_VAL_ methods turn an index
 * or ID into a display string or number from fixed tables, CSV data or player state.
 */
using System;
using System.Text; //encoding
using System.Net.Sockets;
using System.Net.NetworkInformation;

using UnityEngine;

using LanvoTra;
using LanvoTra.PlayerData;

using UI = UnityEngine.UI;
using Object = UnityEngine.Object;
using LitJson;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Returns true only when four things hold: the item is below the maximum transcend level,
        /// its item-table row has a nonzero ITEM_TSEND_OPTION, every configured material in slots 1
        /// to 3 is held in at least the required count, and the player's ePC_SMELT value covers
        /// ITEM_TSEND_IRON. The window argument is only null-checked. Example: if slot 2 needs 5
        /// and the player holds 4, it returns false at that slot and never reaches the cost check.
        /// </summary>
        public bool CheckTranscendGear(BitWindow window, ItemComponent item)
        {
            if (null == window || null == item)
            {
                return false;
            }

            long ItemTID = 0;
            item.GetData((long)ePCR.PCR_TID, out ItemTID);

            long MaxTranscendLevel = CSItemBasicInfo.Instance.GetMaxTranscendLevel();
            long CurrTranscendLevel = 0;
            item.GetData((long)ePCR.PRC_ITEM_TRANSCENDLEVEL, out CurrTranscendLevel);

            // An item at or above the cap fails here, and a message is raised through MsgSystem
            // before returning, unlike the later material and cost failures, which return
            // silently.
            if (CurrTranscendLevel >= MaxTranscendLevel)
            {
                MsgSystem.Instance.OnMsg("", new System.Object[] { });
                return false;
            }

            //재료아이템 정보를 가져온다.
            long TransOption = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TSEND_OPTION", ItemTID);
            // A zero option value stops the check with a message, so only items whose row sets
            // ITEM_TSEND_OPTION can go on to the material check.
            if (TransOption == 0)
            {
                MsgSystem.Instance.OnMsg("", new System.Object[] { });
                return false;
            }

            //재료아이템이 충분한지 확인한다.
            {
                // Slots are read as paired columns, for example ITEM_TSEND_MATITEM_2 with
                // ITEM_TSEND_MATITEM_COUNT_2. A slot whose ID is zero or negative is skipped, so
                // unused slots never block the result.
                for (int Number = 1; Number <= 3; ++Number)
                {
                    string SubItem_Column_Name = "ITEM_TSEND_MATITEM_" + Number;
                    string SubItem_Count_Column_Name = "ITEM_TSEND_MATITEM_COUNT_" + Number;

                    long SubItemID = CSVDataParser.Instance.GetCSVIntData("Item", SubItem_Column_Name, ItemTID);
                    long SubItemCount = CSVDataParser.Instance.GetCSVIntData("Item", SubItem_Count_Column_Name, ItemTID);
                    if (0 < SubItemID)
                    {
                        // The held amount is looked up by the material's template ID taken from
                        // the item table. An equal count passes because only a strictly smaller
                        // count fails.
                        long CurrItemCount = CSItemBasicInfo.Instance.GetItemAmountTID(SubItemID);
                        if (CurrItemCount < SubItemCount)
                        {
                            return false;
                        }
                    }
                }
            }

            long NeedCost = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TSEND_IRON", ItemTID);
            // The smelt resource is read from player info 0 and compared with the ITEM_TSEND_IRON
            // cost. Equal amounts pass, so a cost of 0 always passes for a non-negative balance.
            long PlayerCost = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0 ,(long)RENNOTIA.ePlayerData.ePC_SMELT);
            if (PlayerCost < NeedCost)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same shape as CheckTranscendGear, but for revive. The item's revive state must be
        /// exactly 1, ITEM_REVIVE_OPTION must be nonzero, and materials are checked over four
        /// slots. No level cap or resource cost is checked, and every failure returns false without
        /// a message.
        /// </summary>
        public bool CheckReviveGear(BitWindow window, ItemComponent item)
        {
            if (null == window || null == item)
            {
                return false;
            }

            long ItemTID = 0;
            item.GetData((long)ePCR.PCR_TID, out ItemTID);

            long CurrReviveState = 0;
            item.GetData((long)ePCR.PRC_ITEM_REVIVESTATE, out CurrReviveState);
            if (1 != CurrReviveState)
            {
                return false;
            }

            //재료아이템 정보를 가져온다.
            long ReviveOption = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REVIVE_OPTION", ItemTID);
            if (ReviveOption == 0)
            {
                return false;
            }

            //재료아이템이 충분한지 확인한다.
            {
                // Uses four revive slots, one more than transcend, read as ITEM_REVIVE_MATITEM_n
                // and ITEM_REVIVE_MATITEM_COUNT_n. Any slot whose ID is not positive is skipped.
                for (int Number = 1; Number <= 4; ++Number)
                {
                    string SubItem_Column_Name = "ITEM_REVIVE_MATITEM_" + Number;
                    string SubItem_Count_Column_Name = "ITEM_REVIVE_MATITEM_COUNT_" + Number;

                    long SubItemID = CSVDataParser.Instance.GetCSVIntData("Item", SubItem_Column_Name, ItemTID);
                    long SubItemCount = CSVDataParser.Instance.GetCSVIntData("Item", SubItem_Count_Column_Name, ItemTID);
                    if (0 < SubItemID)
                    {
                        long CurrItemCount = CSItemBasicInfo.Instance.GetItemAmountTID(SubItemID);
                        if (CurrItemCount < SubItemCount)
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Index 1 maps to 10000 and index 2 to 20000, both formatted through GetString_Currency.
        /// Any other index returns null, so callers must handle a missing string.
        /// </summary>
        public string FUN_STR_OPENSUPPORT_REQJUSTICE(long index)
        {
            if (index == 1)
                return CSUtils.Instance.GetString_Currency(10000);
            else if (index == 2)
                return CSUtils.Instance.GetString_Currency(20000);
            else
                return null;

        }
        /// <summary>
        /// Fixed amounts for indexes 1 to 5 are 500, 1000, 2000, 2000 and 7000. Any other index
        /// keeps 0, which is still passed to GetString_Currency rather than returning null.
        /// </summary>
        public string FUN_STR_OPENSUPPORT_REQSILVERCHECK(long index)
        {
            long nReqMOS = 0;
            switch (index)
            {
                case 1:
                    {
                        nReqMOS = 500;
                        break;
                    }
                case 2:
                    {
                        nReqMOS = 1000;
                        break;
                    }
                case 3:
                    {
                        nReqMOS = 2000;
                        break;
                    }
                case 4:
                    {
                        nReqMOS = 2000;
                        break;
                    }
                case 5:
                    {
                        nReqMOS = 7000;
                        break;
                    }
            }
            return CSUtils.Instance.GetString_Currency(nReqMOS);

        }

        /// <summary>
        /// Same lookup pattern, with amounts 500, 1000, 1000, 1000 and 3500 for indexes 1 to 5.
        /// Other indexes format 0.
        /// </summary>
        public string FUN_STR_OPENSUPPORT_REQGOLD(long index)
        {
            long nReqMOS = 0;
            switch (index)
            {
                case 1:
                    {
                        nReqMOS = 500;
                        break;
                    }
                case 2:
                    {
                        nReqMOS = 1000;
                        break;
                    }
                case 3:
                    {
                        nReqMOS = 1000;
                        break;
                    }
                case 4:
                    {
                        nReqMOS = 1000;
                        break;
                    }
                case 5:
                    {
                        nReqMOS = 3500;

                        break;
                    }
            }
            return CSUtils.Instance.GetString_Currency(nReqMOS);
        }
        /// <summary>
        /// Returns whatever CSUtils.Instance.TempString holds at call time, so the result depends
        /// on what was stored there beforehand.
        /// </summary>
        public  string FUN_STR_RECOMMEND_NAME()
        {
           
                return CSUtils.Instance.TempString;

        }

        /// <summary>
        /// This method and FUN_VAL_REQLV_TRAININGBLD both call GetNextDispositionMaxNumber with the
        /// current level of the training building. This one returns the second out value, and
        /// keyValue is not read.
        /// </summary>
        public long FUN_VAL_NEXT_DISPOSTION(long keyValue)
        {
            long cmdID = 0;
            long trainingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.TrainingBuildingID);
            long var = 0;
            GetNextDispositionMaxNumber(trainingLv, out cmdID, out var);
            return var;
        }

        /// <summary>
        /// Returns the first out value of the same call, named cmdID here. keyValue is not read, so
        /// both helpers always agree for a given building level.
        /// </summary>
        public long FUN_VAL_REQLV_TRAININGBLD(long keyValue)
        {
            long var = 0;
            long trainingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.TrainingBuildingID);
            long cmdID = 0;
            GetNextDispositionMaxNumber(trainingLv, out cmdID, out var);
            return cmdID;
        }

        /// <summary>
        /// Reads CMD_TYPE_TMOS from the Commander2 table through the commander's origin ID, along
        /// with a var value and a data value from the commander. It then lets GetPlusMStrValue
        /// write the result into var. If no commander exists for cmdID, 0 is returned.
        /// </summary>
        public long FUN_VAL_CMD_MSTR(long cmdID)
        {
            //+ 값
            long var = 0;

            LanvoTra.PlayerData.Commander pCMD = CSPlayer.Instance.GetCommander(cmdID);
            if (pCMD != null)
            {
                long originCmdID = pCMD.GetOriginCMDID();
                long commandType = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS",  originCmdID);

                long varSet = pCMD.GetVarValue(22157);//MSTR , MINT , MWIL 단위 값
                long trainingLV;
                pCMD.GetData(22173, out trainingLV);

                GetPlusMStrValue(trainingLV,commandType, varSet, ref var);
            }
            return var;
        }
        /// <summary>
        /// Takes the same three inputs as FUN_VAL_CMD_MSTR and hands them to GetPlusMIntValue
        /// instead. Returns 0 when the commander is missing.
        /// </summary>
        public long FUN_VAL_CMD_MINT(long cmdID)
        {
            //+ 값
            long var = 0;
            LanvoTra.PlayerData.Commander pCMD = CSPlayer.Instance.GetCommander(cmdID);
            if (pCMD != null)
            {
                long originCmdID = pCMD.GetOriginCMDID();
                long commandType = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS", originCmdID);

                long varSet = pCMD.GetVarValue(22157);//MSTR , MINT , MWIL 단위 값
                long trainingLV;
                pCMD.GetData(22173, out trainingLV);

                GetPlusMIntValue(trainingLV, commandType, varSet, ref var);
            }
            return var;
        }
        /// <summary>
        /// Takes the same three inputs again, computed through GetPlusMWilValue. Returns 0 when the
        /// commander is missing.
        /// </summary>
        public long FUN_VAL_CMD_MWIL(long cmdID)
        {
            //+ 값
            long var = 0;

            LanvoTra.PlayerData.Commander pCMD = CSPlayer.Instance.GetCommander(cmdID);
            if (pCMD != null)
            {
                long originCmdID = pCMD.GetOriginCMDID();
                long commandType = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS", originCmdID);

                long varSet = pCMD.GetVarValue(22157);//MSTR , MINT , MWIL 단위 값
                long trainingLV;
                pCMD.GetData(22173, out trainingLV);

                GetPlusMWilValue(trainingLV, commandType, varSet, ref var);
            }
            return var;
        }


        /// <summary>
        /// Shows the commander's var value 22126 as text, capped for display: values below 5 print
        /// as the number, while 5 or more becomes "5+" (for example, 7 shows as "5+"). An unknown
        /// commander gives an empty string.
        /// </summary>
        public string FUN_STR_INITMOSCOUNT_CMDID(long keyValue)
        {
            string strMOS = string.Empty;
            LanvoTra.PlayerData.Commander pCMD = CSPlayer.Instance.GetCommander(keyValue);
            if (pCMD != null)
            {
                long var = pCMD.GetVarValue(22126);
                if (var >= 5)
                    strMOS = "5+";
                else
                    strMOS = var.ToString();
            }

            return strMOS;
        }

        /// <summary>
        /// Same display rule, but the commander is found through TradeManager.FindTradeCmd with the
        /// trade key rather than among the player's own commanders.
        /// </summary>
        public string FUN_STR_INITMOSCOUNT_TRADID(long keyValue)
        {
            string strMOS = string.Empty;
            LanvoTra.PlayerData.Commander pCMD = LanvoTra.PlayerData.TradeManager.Instance.FindTradeCmd(keyValue);
            if (pCMD != null)
            {
                long var = pCMD.GetVarValue(22126);
                if (var >= 5)
                    strMOS = "5+";
                else
                    strMOS = var.ToString();
            }

            return strMOS;
        }

        /// <summary>
        /// keyValue chooses the path. 4031 returns the raid buff name, and any ID other than 4001,
        /// 4011, 4021 and 4031 returns the plain CAE_DESC text. Only those first three go on to the
        /// supporter lookup, with tempVar set to Min_CWarWinRateBattleCount, 11 or 12 respectively.
        /// </summary>
        public string FUN_STR_AEDESC_AEID(long keyName, long keyValue)
        {
            //특정 어빌리티는 tempVar로 N연전에 따른 스트링값을 심어서 표시한다.
            int tempVar = Min_CWarWinRateBattleCount;
            if (keyValue == 4001)
                tempVar = Min_CWarWinRateBattleCount;
            else if(keyValue == 4011)
                tempVar = 11;
            else if(keyValue == 4021)
                tempVar = 12;
            else if (keyValue == 4031)      // 레이드버프 : AE4031 의 AEDESC = AE4031_Raid_Buffpoint 에 대해서만 예외처리.
            {
                return CSBuffBasicManager.Instance.GetStringNameOfRaidBuff(keyValue, keyName);
            }
            else
            {
                return CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", keyValue);
            }

            // This description is replaced below when a supporter commander is found, and
            // discarded when none is, because that branch returns null.
            string strFormat = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_DESC", keyValue);

            long toSubCommandEID = 0;
            long toEID = 0;
            // When the read toEID is not positive, toSubCommandEID stays 0. The result is then
            // null unless GetCommander(0) returns a commander.
            CSBattleObjectMgr.Instance.GetVarValue(23004, out toEID);
            if(toEID > 0)
            {
                // Matching the player's AID selects the left side, and anything else selects the
                // right. tempVar is the slot passed to GetCMD on that side's supporter.
                SGDirection toSide = (toEID == CSPlayer.Instance.GetAID()) ? SGDirection.SGD_LEFT : SGDirection.SGD_RIGHT;

                //toEID 가 나와 반대방향이면 상대방 정보를 참조하기 때문에, 서브CMD에 따른 어빌리티 정보가 상이하다.
                //즉, 호위 내 상세정보보기시 서브CMD의 MOS에 따른 상태를 보여주고, 상대 무력카드 상세정보보기시 상대 서브CMD의 MOS에 따른 정보를 보여준다.
                toSubCommandEID = CSBattleObjectMgr.Instance.m_Battledata.Get_Supportor(toSide).GetCMD(tempVar);
            }

            LanvoTra.PlayerData.Commander toSubCmd = CSPlayer.Instance.GetCommander(toSubCommandEID);
            if (toSubCmd != null)
                strFormat = CSBuffBasicManager.Instance.GetStringNameOfSupprotBuff(tempVar, toSubCmd);
            else
                return null;

            return strFormat;
        }

        /// <summary>
        /// Does nothing if the window is already open. Otherwise IsReviveMode becomes true only
        /// when the item exists, its revive state is 1 and its ITEM_REVIVE_OPTION is exactly 1. The
        /// mode needs exactly 1, while CheckReviveGear accepts any nonzero option.
        /// </summary>
        public void Open_5930_WIN_TranscendGear(long itemEID)
        {
            string fullPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5930_WIN_TranscendGear");
            BitWindow window = FindGUIWindow(fullPath);
            if (null == window)
            {
                IsReviveMode = false;
                ItemComponent item = CSPlayer.Instance.GetItemByEID(0, itemEID);
                if (item != null)
                {
                    long reviveSate;
                    item.GetData((long)ePCR.PRC_ITEM_REVIVESTATE, out reviveSate);
                    if (reviveSate == 1)//부활
                    {
                        long ItemTid = item.GetID();
                        long reviveOption = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REVIVE_OPTION", ItemTid);
                        if (reviveOption == 1)
                        {
                            IsReviveMode = true;
                        }
                    }
                }

                // The window is created before the groups are filled so that UpdateContentsGroup
                // has a window instance. Each group receives a slot number and the item EID.
                window = AddGUIObject(fullPath, 0, itemEID);
                if (IsReviveMode)
                {
                    // Revive fills four material slots, matching the four revive columns in
                    // CheckReviveGear, then relabels the button and title with the revive string.
                    UpdateContentsGroup(window, "5930_GRP_Material1", 1, itemEID);
                    UpdateContentsGroup(window, "5930_GRP_Material2", 2, itemEID);
                    UpdateContentsGroup(window, "5930_GRP_Material3", 3, itemEID);
                    UpdateContentsGroup(window, "5930_GRP_Material4", 4, itemEID);

                    BitButton bitbtn = window.GetControlByType<BitButton>("5930_BTN_Transend");
                    if (null != bitbtn)
                    {
                        bitbtn.Text = StringManager.Instance.GetString_KR(3941057);//부활
                    }
                    BitLabel bittitle = window.GetControlByType<BitLabel>("5930_LBL_Title");
                    if (null != bittitle)
                    {
                        bittitle.Text = StringManager.Instance.GetString_KR(3941057);//부활
                    }
                }
                else
                {
                    UpdateContentsGroup(window, "5930_GRP_Material1", 1, itemEID);
                    UpdateContentsGroup(window, "5930_GRP_Material2", 2, itemEID);
                    UpdateContentsGroup(window, "5930_GRP_Material3", 3, itemEID);
                    // In transcend mode the fourth group gets 0 instead of a slot number, matching
                    // the three transcend material columns read in CheckTranscendGear.
                    UpdateContentsGroup(window, "5930_GRP_Material4", 0, itemEID);
                }

                if(item != null)
                {
                    // The check result only ever disables the button here and never enables it. If
                    // the item was not found, no check runs and the button stays as created.
                    bool Correct_for_quality = IsReviveMode ? CheckReviveGear(window, item) : CheckTranscendGear(window, item);
                    if (false == Correct_for_quality)
                    {
                        window.SetEnableControl<BitButton>("5930_BTN_Transend", false);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the window using the same resolved path that opened it. Both result handlers
        /// call this on success.
        /// </summary>
        public void Delete_5930_WIN_TranscendGear()
        {
            string fullPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5930_WIN_TranscendGear");
            DeleteGUIObject(fullPath, 0);
        }

        /// <summary>
        /// Sends nothing for a null item or a non-positive template ID. An item equipped by one of
        /// the player's commanders is requested by commander EID and equip type; any other item is
        /// requested by template ID and its PRC_ITEM_WEIGHT value.
        /// </summary>
        public void RequestTranscendItem(ItemComponent item)
        {
            if (item == null)
            {
                return;
            }

            long ItemTID = 0;
            item.GetData(((int)ePCR.PCR_TID), out ItemTID);

            if (0 < ItemTID)
            {
                long CmdEID = CSPlayer.Instance.Find_CmdIDbyItemEID_Me(item.GetEID());
                if (0 < CmdEID)
                {
                    long EquipType = (long)CSItemBasicInfo.GetItemType(ItemTID);
                    GuiUtil.RequestCG_Transcend_ITEMINCMD_PAR2(CmdEID, EquipType);
                }
                else
                {
                    long Weight;
                    item.GetData((int)ePCR.PRC_ITEM_WEIGHT, out Weight);
                    GuiUtil.RequestCG_Transcend_ITEM_PAR2(ItemTID, Weight);
                }
            }
        }

        /// <summary>
        /// Acts only when the 5366 strengthen window is open and result is 1; any other result
        /// changes nothing. On success the 5930 window is closed and the first effect plays and
        /// stops after 1.5 seconds. Then a delayed call shows the result label for 0.4 seconds,
        /// plays the completion effect, resets the texture table and rebuilds the gear layer for
        /// itemID.
        /// </summary>
        public void UpdateTranscendItemResult(long result, long itemID)
        {
            string StrengthenWindow = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
            BitWindow window = Instance.FindGUIWindow(StrengthenWindow);
            if (null == window)
            {
                return;
            }

            if (result == 1)//성공일겨우
            {
                Delete_5930_WIN_TranscendGear();

                float effectStartDelay = 1.50f;
                float effectProgressTime = 0.4f;

                //성공 연출
                BitAniBox anibox = window.GetControlByType<BitAniBox>("5366_BOX_EffectAniT");
                anibox.StartBoxAni();
                anibox.DelayStopBoxAni(effectStartDelay);

                // The delay equals the first effect's stop time, so the completion effect starts
                // only as the first one is stopped. The closure reuses the anibox variable for the
                // second effect.
                LeanTween.delayedCall(window.gameObject, effectStartDelay, () =>
                {
                    //완료텍스트출력
                    BitLabel result_label = window.GetControlByType<BitLabel>("5366_LBL_ResultTranscend");
                    result_label.SetHidableControl(true);
                    result_label.SetDelayHidable(false, effectProgressTime);

                    anibox = window.GetControlByType<BitAniBox>("5366_BOX_EffectAniCom");
                    anibox.StartBoxAni();
                    anibox.DelayStopBoxAni(effectProgressTime);

                    BitTextureTable TextureExpArea = window.GetControlByType<BitTextureTable>("5366_TXT_AllKind");
                    if (TextureExpArea != null)
                        Update_5366_TXT_AllKind(TextureExpArea, 0, 0);

                    // 강화 및 초월 로직에서는 재료 아이템 설정/해제 후 재료 체크를 "서버" 에서 하므로, false 로 해주어야 하고,
                    // 초월의 경우, 클라이언트에서 정상 요청 가능 상태임을 미리 체크하기 때문에도
                    // false 로 해주어야 한다.
                    Instance.GuiUtil.IsRequestStrengthen = false;
                    // The layer is rebuilt only after IsRequestStrengthen has been cleared, so the
                    // refresh sees the request flag already reset.
                    Update_5366_GRP_StrengthenGearLayer(window, itemID);

                });
            }
        }

        /// <summary>
        /// Mirror of RequestTranscendItem that calls the revive request variants with the same two
        /// argument forms. It uses the commander path when the item is equipped and the template ID
        /// and weight otherwise.
        /// </summary>
        public void RequestReviveItem(ItemComponent item)
        {
            if (item == null)
            {
                return;
            }

            long ItemTID = 0;
            item.GetData(((int)ePCR.PCR_TID), out ItemTID);

            if (0 < ItemTID)
            {
                long CmdEID = CSPlayer.Instance.Find_CmdIDbyItemEID_Me(item.GetEID());
                if (0 < CmdEID)
                {
                    long EquipType = (long)CSItemBasicInfo.GetItemType(ItemTID);
                    GuiUtil.RequestCG_Revive_ITEMINCMD_PAR2(CmdEID, EquipType);
                }
                else
                {
                    long Weight;
                    item.GetData((int)ePCR.PRC_ITEM_WEIGHT, out Weight);
                    GuiUtil.RequestCG_Revive_ITEM_PAR2(ItemTID, Weight);
                }
            }
        }

        /// <summary>
        /// Same success sequence and timings as UpdateTranscendItemResult, except that the result
        /// label's text is set to the revive string before the label is shown.
        /// </summary>
        public void UpdateReviveItemResult(long result, long itemID)
        {
            string StrengthenWindow = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
            BitWindow window = Instance.FindGUIWindow(StrengthenWindow);
            if (null == window)
            {
                return;
            }

            if (result == 1)//성공일겨우
            {
                Delete_5930_WIN_TranscendGear();

                float effectStartDelay = 1.50f;
                float effectProgressTime = 0.4f;
                //성공 연출
                BitAniBox anibox = window.GetControlByType<BitAniBox>("5366_BOX_EffectAniT");
                anibox.StartBoxAni();
                anibox.DelayStopBoxAni(effectStartDelay);

                LeanTween.delayedCall(window.gameObject, effectStartDelay, () =>
                {
                    //완료텍스트출력
                    BitLabel result_label = window.GetControlByType<BitLabel>("5366_LBL_ResultTranscend");
                    if (result_label != null)
                    {
                        result_label.Text = StringManager.Instance.GetString_KR(3941057);//부활
                    }
                    result_label.SetHidableControl(true);
                    result_label.SetDelayHidable(false, effectProgressTime);

                    anibox = window.GetControlByType<BitAniBox>("5366_BOX_EffectAniCom");
                    anibox.StartBoxAni();
                    anibox.DelayStopBoxAni(effectProgressTime);

                    BitTextureTable TextureExpArea = window.GetControlByType<BitTextureTable>("5366_TXT_AllKind");
                    if (TextureExpArea != null)
                        Update_5366_TXT_AllKind(TextureExpArea, 0, 0);

                    // 강화 및 초월 로직에서는 재료 아이템 설정/해제 후 재료 체크를 "서버" 에서 하므로, false 로 해주어야 하고,
                    // 초월의 경우, 클라이언트에서 정상 요청 가능 상태임을 미리 체크하기 때문에도
                    // false 로 해주어야 한다.
                    Instance.GuiUtil.IsRequestStrengthen = false;
                    Update_5366_GRP_StrengthenGearLayer(window, itemID);

                });
            }
        }

        /// <summary>
        /// Maximum name input length. The GlobalConfig platform flag selects the alternate
        /// constant; otherwise the default constant is used.
        /// </summary>
        public long FUN_VAL_NAME_LIMIT()
        {
            if (GlobalConfig.Instance.IsMobage)
            {
                return GlobalVar.CONST_MOBAGE_MAXINPUT;
            }
            else
            {
                return GlobalVar.CONST_DEFAULT_MAXINPUT;
            }
        }

        /// <summary>
        /// Makes the two detail boxes visible only when both exist, then fills the info and
        /// remaining-time groups for the tab. Tab 1 shows the use button and hides the gain button
        /// and direction box, and every other tab does the opposite.
        /// </summary>
        void Update_5402_GRP_CmdInfoAndRemainTime(BitWindow window, Int64 tabNumber, Int64 cmdEID)
        {
            if (null == window)
            {
                return;
            }

            BitBox detailRevertBox = window.GetControlByType<BitBox>("5402_BOX_DetailRevert");
            BitBox detailResolBox = window.GetControlByType<BitBox>("5402_BOX_DetailResol");
            if (null != detailRevertBox && null != detailResolBox)
            {
                detailRevertBox.Visible = true;
                detailResolBox.Visible = true;
            }
            
            this.UpdateContentsGroup(window, "5402_GRP_CmdInfo", tabNumber, cmdEID);
            this.UpdateContentsGroup(window, "5402_GRP_RemainTime", tabNumber, cmdEID);

            if (tabNumber == 1)
            {
                window.SetHidableControl<BitButton>("5402_BTN_UseSkillBook", true);
                window.SetHidableControl<BitButton>("5402_BTN_GainSkillBook", false);

                window.SetHidableControl<BitBox>("5402_BOX_Direction", false);
            }
            else
            {
                window.SetHidableControl<BitButton>("5402_BTN_UseSkillBook", false);
                window.SetHidableControl<BitButton>("5402_BTN_GainSkillBook", true);

                window.SetHidableControl<BitBox>("5402_BOX_Direction", true);
            }
        }

        /// <summary>
        /// Passes the tab number and item EID straight to UpdateContentsGroup for the item info
        /// group.
        /// </summary>
        void Update_5402_GRP_ItemInfo(BitWindow window, Int64 tabNumber, Int64 itemEID)
        {
            this.UpdateContentsGroup(window, "5402_GRP_ItemInfo", tabNumber, itemEID);
        }

        /// <summary>
        /// Key 0 and key 1 come from the string table, and key 2 is the ITEM_NAME of fixed item
        /// 60030. Any other key returns an empty string.
        /// </summary>
        public string FUN_STR_AGITRESOURCE_TYPE(long keyValue)
        {
            switch (keyValue)
            {
                case 0:
                    {
                        return StringManager.Instance.GetString_KR(3900054);
                    }
                case 1:
                    {
                        return StringManager.Instance.GetString_KR(3900187);
                    }
                case 2:
                    {
                        return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", 60030);
                    }
            }

            return string.Empty;
        }

        /// <summary>
        /// Does nothing on smartphones when the last touch hit a button. Only the table named
        /// 5202_TXT_Gear updates the sell screen's item detail, and only when that cell has sort
        /// data. The tooltip is built separately whenever IsMakeTooltip is true.
        /// </summary>
        void UpdateDetailOfTextureTableOnMouseOver(BitTextureTable ttable, int row, int column, bool IsMakeTooltip)
        {
            if (GlobalConfig.IsSmartPhone() && CSCameraManager.Instance.IsLastTouchButtoned())
            {
                return;
            }

            SortingData NullData = null;
            ttable.GetSortData(row, column, out NullData);

            //판매 화면에서, 장비를 선택하면, 상단에 그 장비 아이템정보 표시된다.
            //해당 gui_ttable의 name이 "5202_TXT_Gear"인지 체크.
            SortingData sortData;
            if (ttable.name == "5202_TXT_Gear" && ttable.GetSortData(row, column, out sortData))
            {
                UpdateItemDetailInfoOnSellItem(ttable, row, column, sortData.KeyValue);
            }
            

            if (IsMakeTooltip)
            {
                MakeTooltip(ttable, row, column);
            }
        }

        /// <summary>
        /// Delegates to GetRecommendCompenstionItemLevel with the same item ID.
        /// </summary>
        public long FUN_VAL_RECOMMEND_ITEMLEVEL(long itemID)
        {
            return GetRecommendCompenstionItemLevel(itemID);
        }

        //구매
        public string FUN_STR_PURCHASE_GOLD(long index)
        {
            // The index is used directly as the row key for BILL_PRODUCT_NAME in the Billing
            // table.
            return CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_NAME", index);   //구매
        }

        public string FUN_STR_USETICKET2(long fin_cmd_intpar1)
        {
            return null;
        }

        /// <summary>
        /// Builds a colored item label by concatenating three parts: the color hex string from
        /// CSItemBasicInfo, the item name from the Item table, and a fixed {C F0DCBE} tag appended
        /// after the name.
        /// </summary>
        public string FUN_STR_CASHITEM(long itemID)
        {
            return(CSItemBasicInfo.Instance.GetStrItemColorToHex(itemID)+CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemID)+"{C F0DCBE}");
        }
    }
}

/*
 * Works out the player's costs, limits and yes/no gates from the player data that
 * myPlayerInfoManager and its Nation hold: resource and troop caps, commander and slot costs,
 * formation membership, and whether a commander, item or attack may go ahead. Most methods read a
 * few player values, look up level-based numbers with CSVDataParser, and return a number or a
 * flag; a few also send requests through CSGameConnector or show messages through MsgSystem.
 * Several checks build on each other: the caps use IsHavingVIPbuf, the formation-size rules use
 * GetBuildingLV and GetDispositionMaxNumber, and IsAttackState runs two of those rules before its
 * troop check. IsUniquPositionByLackTraningGroundBldLv reads and sets the
 * m_isNocmdState_LowlevelMSG field, so the order of its calls changes later results.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;

using LanvoTra;
using LanvoTra.PlayerData;
using LitJson;

using System.Text;

public partial class CSPlayer : MonoBehaviour
{
    /// <summary>
    /// Starts from the commander's mos type, converts the table seed count at 500 per seed, then
    /// takes off the tavern culture points as a percentage. For example, a seed count of 3 gives
    /// 1500, and 20 culture points take off 300, giving 1200. Returns 0 when no commander has this
    /// ID.
    /// </summary>
    public long GetReqSilverOnTavern(long CommanderID)
    {
        Commander CurCommander = GetCommander(CommanderID);

        if (CurCommander != null)
        {
            long MosType = CurCommander.GetVarValue(InfoEnum.PC_CMD_MOSTYPE);

            // A negative culture value is clamped to zero so it cannot raise the price. Values are
            // not capped above, so 100 points already make the cost 0.
            int CulturePoint = (int)myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_CMD_TAVERN_CULTURE_POINT);
            if (CulturePoint < 0)
                CulturePoint = 0;

            long ReqSeed = CSCMDBasicInfo.Instance.GetReqSeedOnTavern(MosType);
            long ReqGold = ReqSeed * 500;


            long ReqGoldDiscount = ReqGold - (ReqGold * CulturePoint / 100);


            return ReqGoldDiscount;
        }

        return 0;
    }

    /// <summary>
    /// True only when the commander exists and has at least one equipped item; an unknown ID gives
    /// false.
    /// </summary>
    public bool IsEquipedItem(long CMDID)
    {
        Commander CurCommander = GetCommander(CMDID);

        if (CurCommander != null)
        {
            if (CurCommander.GetEquipedItemCount() > 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Unequips every item on one commander, but only when all of them fit in the inventory at
    /// once. When there is no nation or no such commander, nothing happens.
    /// </summary>
    public void EquipCancelAll(long cmdID)
    {
        Nation MyNation = myPlayerInfoManager.GetMyNation();

        if (MyNation == null)
            return;

        Commander CurCommander = GetCommander(cmdID);

        if (CurCommander == null)
            return;

        long MaxItemCount = myPlayerInfoManager.GetPlayerData(0, InfoEnum.FIN_PC_ITEM_MAX);

        List<long> EquipItemIDList = CurCommander.GetAllEquipedItemIDList();
        int EquipItemCount = EquipItemIDList.Count;

        if (EquipItemCount > 0)
        {
            // The room check covers all equipped items together, so nothing is sent when they
            // would not all fit. For example, 95 items held, 5 equipped and a maximum of 100 gives
            // 100 >= 100, so MSYS_ITEM_FULL is shown and no requests go out.
            if ((MyNation.m_ItemComponentData.Count + EquipItemCount) >= MaxItemCount)
            {
                MsgSystem.Instance.OnMsg("MSYS_ITEM_FULL");

                return;
            }
        }

        // Sends one separate unequip request per item ID. This method does not change the local
        // equipment list itself.
        for (int count = 0; count < EquipItemCount; count++)
        {
            CSGameConnector.Instance.RequestUnEquipItem(EquipItemIDList[count], cmdID);
        }
    }

    /// <summary>
    /// Asks the nation whether this commander is in training.
    /// </summary>
    public bool IsTraingingCMD(long CMDID)
    {
        Nation MyNation = myPlayerInfoManager.GetMyNation();

        return MyNation.IsTraingingCMD(CMDID);
    }

    /// <summary>
    /// Gives how many troops can be recruited now: the room left under GetMaxCallUpCount, cut down
    /// to what the current food can pay for.
    /// </summary>
    public long GetPossibleCallUpCount()
    {
        long maxValue = GetMaxCallUpCount();
        long localData_hun = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_TROOP);
        if (CSUtils.IsDebug())
        {
            Debug.Log("maxValue " + maxValue + " 현재값 " + localData_hun);
        }

        // At or above the cap, the result is 0 and never negative.
        if (localData_hun >= maxValue)
            return 0;

        // For example, a cap of 4000 with 3000 troops leaves 1000. If the food for those 1000
        // (from GetFoodOfTroops, after its saving) is more than the food held, the answer comes
        // from the food instead.
        long diff = maxValue - localData_hun;
        long foodOfTroops = GetFoodOfTroops(diff);
        long CurrentFood = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_FOOD);
        if( foodOfTroops > CurrentFood )
        {
            // Turns all current food into troops with GetTroopsOfFood, which applies no saving.
            // Because of that, it is not an exact inverse of GetFoodOfTroops.
            return GetTroopsOfFood(CurrentFood);
        }
        return (maxValue - localData_hun);
    }

    /// <summary>
    /// Food cap: 5000 when the bread storage is not built, otherwise the table value for its level
    /// takes the place of that base. Holding any VIP buff triples the result, so an unbuilt storage
    /// gives 15000.
    /// </summary>
    public long GetMaxFood()
    {
        long foodStorageLv = GetBuildingLV(GlobalVar.CONST_Bread_BID);

        long maxFood = 5000;
        if (foodStorageLv > 0)
        {
            maxFood = CSVDataParser.Instance.GetCSVIntData("BldBreadbasket", "BLD_BRED_MAX_FOOD", foodStorageLv);
        }

        if (IsHavingVIPbuf())
        {
            maxFood *= 3;
        }

        return maxFood;
    }


    /// <summary>
    /// Iron cap: the table value for the storage level is added on top of a 6000 base, unlike food
    /// where it takes the place of the base. For example, a table value of 4000 gives 10000, and
    /// 20000 with a VIP buff.
    /// </summary>
    public long GetMaxIron()
    {
        long ironstorageLv = GetBuildingLV(GlobalVar.CONST_IronStorage_BID);

        long maxIron = 0;
        if (ironstorageLv > 0)
        {
            maxIron = CSVDataParser.Instance.GetCSVIntData("BldIronStorage", "BLD_IRON_MAX_IRON", ironstorageLv);
        }

        maxIron = 6000 + maxIron;

        if (IsHavingVIPbuf())
        {
            maxIron *= 2;
        }

        return maxIron;
    }

    /// <summary>
    /// 내 버프값을받아온다 
    /// </summary>
    public bool IsHavingVIPbuf()
    {
        // Checks the five buff IDs from 40145 down to 40141 and stops at the first one the player
        // holds. The answer does not depend on the order because only presence matters.
        bool bFlag = false;

        for (int i = 40145; i >= 40141; i--)
        {
            PlayerBuf buf = Instance.GetMyPlayerBuf(i);

            if (buf != null)
            {
                bFlag = true;
                break;
            }
        }

        return bFlag;
    }

    /// <summary>
    /// Recruit cap: 4000 when the barracks is not built, otherwise the table value for its level. A
    /// VIP buff multiplies it by five, so a table value of 6000 becomes 30000.
    /// </summary>
    public long GetMaxCallUpCount()
    {
        //용병소 레벨
        long nlevel = GetBuildingLV(GlobalVar.CallUPBuildingID);
        long maxTroops = 0;

        //각 레벨에따라 maxvalue결정
        if (nlevel <= 0)
        {
            maxTroops = 4000;
        }
        else
        {
            maxTroops = CSVDataParser.Instance.GetCSVIntData("BldBarracks", "BLD_BARC_MAX_TROOPS", nlevel);
        }

        if (IsHavingVIPbuf())
        {
            maxTroops *= 5;
        }

        return maxTroops;
    }

    /// <summary>
    /// Grows by 100 per barracks level from a 2000 base, with no table lookup and no VIP factor.
    /// For example, level 5 gives 2500.
    /// </summary>
    public long GetMaxSelfCallUpCount()
    {
        //용병소 레벨
        long nlevel = GetBuildingLV(GlobalVar.CallUPBuildingID);

        long maxTroops = 2000 + (nlevel * 100);

        return maxTroops;
    }

    /// <summary>
    /// Plain multiplication by the food-to-troops constant, with no rounding and no saving applied.
    /// </summary>
    public long GetTroopsOfFood(long food)
    {
        return food * GlobalVar.CONST_FOODTOTROOPS;
    }

    /// <summary>
    /// Food for a troop count, rounded up, then reduced by the player's saving percentage.
    /// </summary>
    public long GetFoodOfTroops(long Troops)
    {
        // Integer division plus one when there is a remainder is a ceiling division. With a
        // constant of 10, for instance, 25 troops give 2 remainder 5, so 3 food.
        long food = Troops / GlobalVar.CONST_FOODTOTROOPS;
        if (Troops % GlobalVar.CONST_FOODTOTROOPS > 0)
        {
            food += 1;
        }

        int CulturePoint = (int)myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_SUB_BASIC_EXP_UP);//양식절약도값..
        if (CulturePoint < 0)
        {
            CulturePoint = 0;
        }

        // The percentage cut is truncated toward zero, so small amounts may get no saving at all.
        // For example, 3 food at 20 percent cuts 3*20/100 = 0 and stays 3.
        long ReqRubber = food - (food * CulturePoint / 100);

        return ReqRubber;
    }

    /// <summary>
    /// Builds a Hashtable from alternating key, value arguments. ReqFinishQuestComOnMsg uses it to
    /// pass ESSName to SGTimer.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        // The capacity is half the argument count, one slot per pair.
        Hashtable hashTable = new Hashtable(args.Length / 2);

        // An odd argument count returns null instead of a table, with a log line only in debug
        // builds. Hashtable.Add throws on a repeated or null key.
        if (args.Length % 2 != 0)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("Tween Error: Hash requires an even number of arguments!");
            }
            return null;
        }
        else
        {
            for (int i = 0; i < args.Length - 1; i += 2)
            {
                hashTable.Add(args[i], args[i + 1]);
            }
            return hashTable;
        }
    }

    #region CMD position IDList by FormationPos

    /// <summary>
    /// Scans the disposition list from GetDisposIDList(0). It reports the first formation key that
    /// holds the commander and how many formations hold it. Both outputs stay 0 when none do.
    /// </summary>
    public void GetDisposInCMD(long cmdid, out long FirstDisposID, out long TotalDisposCount)
    {
        FirstDisposID = 0;
        TotalDisposCount = 0;

        Nation MyNation = myPlayerInfoManager.GetMyNation();
        List<long> objKeyList = MyNation.GetDisposIDList(0);

        for (int i = 0; i < objKeyList.Count; ++i)
        {
            long curKey = objKeyList[i];

            FormationPos CurPos = MyNation.GetFormationPosByUNIQ(curKey);

            if (CurPos != null)
            {
                if (CurPos.IsHavingAllCommander(cmdid) == true)
                {
                    // The first match is kept because 0 marks "not found yet", so only the
                    // earliest key in list order is recorded.
                    if (FirstDisposID == 0)
                        FirstDisposID = curKey;

                    TotalDisposCount++;
                }
            }
        }
    }

    /// <summary>
    /// 모든 배치에 해당cmd가 있느냐 CMD_EID로 검사한다. ////
    /// </summary>
    public bool IsCMDInAllPos(long cmdid)
    {
        // Runs the same scan as GetDisposInCMD but returns at the first formation holding the
        // commander. Any match makes the commander count as placed.
        Nation MyNation = myPlayerInfoManager.GetMyNation();
        List<long> objKeyList = MyNation.GetDisposIDList(0);

        for (int i = 0; i < objKeyList.Count; ++i)
        {
            long curKey = objKeyList[i];

            FormationPos CurPos = MyNation.GetFormationPosByUNIQ(curKey);

            if (CurPos != null)
            {
                if (CurPos.IsHavingAllCommander(cmdid) == true)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsCMDInPos(long cmdID, long formationID)
    {
        // Checks a single formation looked up by its unique ID. A formation that does not exist
        // gives false.
        Nation MyNation = myPlayerInfoManager.GetMyNation();
        FormationPos CurPos = MyNation.GetFormationPosByUNIQ(formationID);
        if (CurPos != null)
        {
            if (CurPos.IsHavingAllCommander(cmdID) == true)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Collects the formation IDs of the commanders in the main slots, from slot 0 up to
    /// FIN_PC_Commander_MAXSLOT - 1. Empty slots (ID 0 or below) and IDs with no matching commander
    /// are skipped. A missing formation gives an empty list.
    /// </summary>
    public List<long> GetCmdFormIDListOnFormation(long curFormationID)
    {
        Nation MyNation = myPlayerInfoManager.GetMyNation();
        List<long> list = new List<long>();

        FormationPos curFormationPos = MyNation.GetFormationPosByUNIQ(curFormationID);
        if (curFormationPos != null)
        {
            long tempCMDID = 0;
            for (int count = 0; count < (int)Fin_Pos_Cmd.FIN_PC_Commander_MAXSLOT; count++)
            {
                tempCMDID = curFormationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(count));
                if (tempCMDID > 0)
                {
                    Commander tempCMD = MyNation.GetCommander(tempCMDID);
                    if (tempCMD != null)
                    {
                        list.Add(tempCMD.GetCmdFormID());
                    }
                }
            }
        }

        return list;
    }


    public List<long> GetCmdFormIDListOnSupport(long curFormationID)
    {
        Nation MyNation = myPlayerInfoManager.GetMyNation();
        List<long> list = new List<long>();

        FormationPos curFormationPos = MyNation.GetFormationPosByUNIQ(curFormationID);
        if (curFormationPos != null)
        {
            long tempCMDID = 0;
            for (int count = 0; count < (int)Fin_Pos_Cmd.FIN_PC_Commander_Support_MAXSLOT; count++)
            {
                // Support slots come after the main slots in the same enum sequence, so support
                // slot 0 reads enum index FIN_PC_Commander_MAXSLOT.
                tempCMDID = curFormationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(count + (int)Fin_Pos_Cmd.FIN_PC_Commander_MAXSLOT));
                if (tempCMDID > 0)
                {
                    Commander tempCMD = MyNation.GetCommander(tempCMDID);
                    if (tempCMD != null)
                    {
                        list.Add(tempCMD.GetCmdFormID());
                    }
                }
            }
        }
        return list;
    }


    /// <summary>
    /// True as soon as any main slot holds an ID above 0. Support slots are not looked at, and a
    /// missing formation gives false.
    /// </summary>
    public bool CheckUseDisposition(long curFormationID)
    {
        //DisPositionBtn로 배치를사용중인지?
        Nation MyNation = myPlayerInfoManager.GetMyNation();
        FormationPos curFormationPos = MyNation.GetFormationPosByUNIQ(curFormationID);
        if (curFormationPos != null)
        {
            long tempCMDID = 0;
            for (int count = 0; count < (int)Fin_Pos_Cmd.FIN_PC_Commander_MAXSLOT; count++)
            {
                tempCMDID = curFormationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(count));
                if (tempCMDID > 0)
                {
                    //DisPositionBtn로 배치를사용중.
                    return true;
                }
            }
        }

        //DisPositionBtn로 배치를미사용중.
        return false;
    }


    /// <summary>
    /// Only the default attack and default defense formations are checked: each needs at least two
    /// filled main slots. Any other formation passes.
    /// </summary>
    public bool CheckMinCMDInfaultPos(long curFormationID)
    {
        long OffPos = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_ATTACK_FIRSTPOS);//기본
        long DefPos = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_DEFENSE_FIRSTPOS);//기본

        // Drops the last digit so a sub-formation ID matches its base, for example 1234 becomes
        // 1230.
        long fixFormID = ConvertFormIDToPosUniqID(curFormationID);

        if (fixFormID == OffPos || fixFormID == DefPos)//기본
        {
            FormationPos curFormationPos = myPlayerInfoManager.GetMyNation().GetFormationPosByUNIQ(fixFormID);
            long tempCMDID = 0;
            int usingCMDCount = 0;
            for (int count = 0; count < (int)Fin_Pos_Cmd.FIN_PC_Commander_MAXSLOT; count++)
            {
                tempCMDID = curFormationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(count));
                if (tempCMDID > 0)
                {
                    usingCMDCount++;
                }
            }

            // With fewer than two commanders in a default formation, the check fails.
            if (usingCMDCount < 2)
            {
                return false;
            }
        }

        return true;
    }

    #endregion

    #region EmailCompensate
    //Compensate
    public long GetEmailCharge()
    {
        // Charge is 200 per active invite plus 50, so 3 gives 650. Any negative value falls back
        // to 50.
        long num = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_INVITE_ACTIVE);//획득중인용사

        if (num >= 0)
        {
            return (200 * num) + 50;
        }
        return 50;
    }
    #endregion
    #region 대표 용사관련.
    // 대표 용사 바꾸기 요청
    public void RequestLeaderCommander(long CMDID)
    {
        // The local leader value is written right after the request is sent, so GetLeaderCommander
        // returns the new ID before any server reply.
        CSGameConnector.Instance.RequestChangeLeaderCMD(CMDID);

        UpdateNormalData(myPlayerInfoManager, InfoEnum.USER_PC_LEADER_COMMANDER, CMDID);
    }

    /// <summary>
    /// 아이템이 장착되어있거나 던전에 참여했는지 체크해서아이템을 대기중으로 돌림.
    /// </summary>
    public bool IsPackingItem(long itemID, long ItemIndex)
    {

        // True only when the item is found and reports itself as packing. An unknown ID and index
        // pair gives false.
        ItemComponent CurItem = myPlayerInfoManager.GetMyNation().GetItem(itemID, ItemIndex);

        if (CurItem != null)
        {
            if (CurItem.IsPackingItem())
                return true;
        }

        return false;
    }

    public bool IsPackingItem(long itemEID)
    {

        // Same test as the overload above, but the item is looked up by its EID.
        ItemComponent CurItem = myPlayerInfoManager.GetMyNation().GetItemByEID(itemEID);

        if (CurItem != null)
        {
            if (CurItem.IsPackingItem())
                return true;
        }

        return false;
    }

    //장수가 대기중이냐?
    public bool IsPackingCommander(long cmdEID)
    {
        // EIDs of 0 or below are refused before any lookup.
        if (cmdEID > 0)
        {
            Commander CurCommander = GetCommander(cmdEID);

            if (CurCommander != null)
            {
                if (CurCommander.IsPackingCommander())
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks in a fixed order: exists, not training, in no formation, no equipped item, not in a
    /// mix. The first failure shows its own message and returns false, so when several apply only
    /// the earliest message appears.
    /// </summary>
    public bool IsAttachableCommander(long CMDID)
    {
        if (CMDID > 0)
        {
            Commander CurCommander = GetCommander(CMDID);

            if (CurCommander == null)
            {
                if (CSUtils.IsDebug())
                {
                    UnityEngine.Debug.Log(" commander is null ");
                }
                return false;
            }

            Nation MyNation = myPlayerInfoManager.GetMyNation();

            if (MyNation.IsTraingingCMD(CMDID))//수련중이라면,
            {
                MsgSystem.Instance.OnMsg("MSYS_COMMANDER_TRAINING");

                return false;
            }
            else if (IsCMDInAllPos(CMDID))//포메이션에배치 되어있다면,
            {
                MsgSystem.Instance.OnMsg("MSYS_COMMANDER_FORMATION");

                return false;
            }
            else if (CurCommander.IsEquipedItem())//이펙트 장비중이라면
            {
                MsgSystem.Instance.OnMsg("MSYS_COMMANDER_EQUIPITEM");

                return false;
            }
            else if (MelbeTra.GUIManager.Instance.GuiUtil.CheckSameMixCmdValue(CMDID))//합류중이라면
            {
                MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_SUBMIX");

                return false;
            }

            return true;
        }

        return false;
    }
	
    /// <summary>
    /// The same conditions as IsAttachableCommander plus the packing check, done silently with no
    /// messages. True only when every check passes.
    /// </summary>
    public bool IsIdleCommander(long CmdEID)
    {
        if (CmdEID > 0)
        {
            Commander CurCommander = GetCommander(CmdEID);

            if (CurCommander == null)
                return false;

            if (CurCommander.IsPackingCommander())
                return false;

            Nation MyNation = myPlayerInfoManager.GetMyNation();

            if (MyNation.IsTraingingCMD(CmdEID))
                return false;
            
            if (IsCMDInAllPos(CmdEID))
                return false;
            
            if (CurCommander.IsEquipedItem())
                return false;

            if (MelbeTra.GUIManager.Instance.GuiUtil.CheckSameMixCmdValue(CmdEID))
                return false;

            return true;
        }

        return false;
    }

    /// <summary>
    /// 대표 용사 
    /// </summary>
    public long GetLeaderCommander()
    {
        // With no player info manager, 0 stands for "no leader".
        if (myPlayerInfoManager == null)
        {
            return 0;
        }
        
        long tempCMDID;
        myPlayerInfoManager.GetPlayerNormalData(InfoEnum.USER_PC_LEADER_COMMANDER, out tempCMDID);

        Commander CurCommander = myPlayerInfoManager.GetCommander(tempCMDID);

        // When the stored leader is 0 or below, or names no commander, a random commander is
        // chosen and made leader through RequestLeaderCommander. Because that also updates local
        // data, later calls return the same ID instead of picking again.
        if (tempCMDID <= 0 || CurCommander == null)
        {
            // 업어치기..대표장수가 없으면 랜덤용사를 설정해주자...

            Commander RandCommander = myPlayerInfoManager.GetMyNation().GetRandomCommander();

            long curCMDID = RandCommander.GetCMDID();

            RequestLeaderCommander(curCMDID);

            return curCMDID;
        }
        else
        {
            return tempCMDID;
        }
    }

    /// <summary>
    /// Reads the login commander ID. When the manager is missing, it falls back to
    /// GetLeaderCommander, which returns 0 in that case.
    /// </summary>
    public long GetLeaderOriginID()
    {
        long orginID = 0;

        if( myPlayerInfoManager != null )
        {
            myPlayerInfoManager.GetPlayerNormalData(InfoEnum.USER_PC_LOGIN_CMDID, out orginID);
        }
        else
        {
            return GetLeaderCommander();
        }

        return orginID;
    }
    #endregion

    public void CheckSpecialQuestComplete(long QuestCondiType)
    {
        // Passes the condition type on to the nation's quest check.
        myPlayerInfoManager.GetMyNation().CheckSpecialQuestComplete(QuestCondiType);
    }

    // GM 이냐...
    public bool IsGM(long AID)
    {
        // Returns false for every AID; only the overload with no arguments reads GM data.
        return false;
    }
	
    // GM 이냐...
    public bool IsGM()
    {
        // Before the database data is downloaded, the GM flag is read from GlobalVar slot 36;
        // after that, from USER_PC_GM. In both cases only a value of exactly 1 counts.
        if( IsDBDataDownLoaded )
        {
            long gm;
            myPlayerInfoManager.GetPlayerNormalData(InfoEnum.USER_PC_GM, out gm);

            if( gm == 1 )
                return true;
            else
                return false;
        }
        else
        {
            // 로그인시 GM 값 먼저 체크를 한다..
            // Export GM
            long gm;
            GlobalVar.Instance.GetMyVar(36, out gm);

            if (gm == 1)
                return true;
            else
                return false;
        }
    }

    #region for ReqFinishQuest_USInfoID

    //1116 보상을 받았음 //퀘스트 완료 요청
    public void ReqFinishQuest(long QuestID)
    {
        // Closes the mission panel before sending the finish request.
        string moveGuiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight");
        MelbeTra.GUIManager.Instance.DeleteGUIObject(moveGuiPath);            
        CSGameConnector.Instance.ReqFinishQuest(QuestID);
    }

    public void ReqFinishQuestComOnMsg(long QuestID)
    {
        //ESS 추가
        string CutScenePath = CSVDataParser.Instance.GetCSVData("Quest", "QUEST_END_TYPE", QuestID);
        long QuestType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", QuestID);

        // A cut-scene path must be longer than two characters to be played.
        if (CutScenePath != null && CutScenePath.Length > 2)
        {
            // Plot quests whose path lacks "_SP" go through MakeQuestESS after 0.2 seconds; every
            // other path goes through CallESS after 0.1 seconds.
            if (QuestType == (long)QuestData.fin_EQuestType.QUEST_TYPE_PLOT && !CutScenePath.Contains("_SP"))
            {
                SGTimer.ReserveFunctions(0.2f, "MakeQuestESS",
                                         Hash("ESSName", CutScenePath));
            }
            else
            {
                SGTimer.ReserveFunctions(0.1f, "CallESS",
                                         Hash("ESSName", CutScenePath));
            }
        }

        // The GUI is told right away, whether or not a cut scene was scheduled, so this runs
        // before either timer fires.
        MelbeTra.GUIManager.Instance.CatchFinishQuestCom(QuestID);
    }
    #endregion

    #region Selectable Contury
    //한번선택불가능?
    public bool IsSelectableCountry()
    {
        // A country can be chosen only while none is set (0), the located city is level 20 or
        // higher, and HSM_PC_BUILDING3 read under the fixed key 131 equals 1.
        long available = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_COUNTRY);
        if (available == 0)
        {
            long cityLevel1 = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_LOCATEDCITY_LEVEL);
            if (cityLevel1 >= 20)
            {
                //기반 시설까지 지었음 HSM_PC_BUILDING3
                long conAID = 131;
                long cityLevel2 = myPlayerInfoManager.GetPlayerData(conAID, InfoEnum.HSM_PC_BUILDING3);
                if (cityLevel2 == 1)
                {
                    return true;
                }
            }
        }

        return false;
    }
    #endregion
    // 버프 알아온다
    public PlayerBuf GetMyPlayerBuf(long BufID)
    {
        // Returns null when the player does not hold this buff; IsHavingVIPbuf relies on that
        // null.
        PlayerBuf tempPlayerBuf = myPlayerInfoManager.GetMyNation().GetPlayerBuf(BufID);

        return tempPlayerBuf;
    }
    /// <summary>
    /// id에따른 버프 체크 
    /// </summary>
    public bool IsMyPlayerBuff_GuildSKill(long buffID, long maxLevel)
    {
        // Passes the check to the nation with the same buff ID and maximum level.
        return myPlayerInfoManager.GetMyNation().IsPlayerBuff_GuildPBuff(buffID, maxLevel);
    }
    /// <summary>
    /// 적용중인 길드 스킬을 인덱스 작은것으로 Merge해서 리턴해준다.////
    /// </summary>
    public PlayerBuf GetUseGuildPBuf(long buffID, long maxLevel)
    {
        // Passes the lookup to the nation and returns its buff as is.
        return myPlayerInfoManager.GetMyNation().GetUseGuildPBuff(buffID, maxLevel);
    }
    /// <summary>
    /// 내가 획득 한 버프이냐?.. //
    /// </summary>
    public PlayerBuf GetMyPlayerBufBySameTypes(long BufID)
    {
        // Drops the last digit of the ID and tries the nine IDs above that base in order,
        // returning the first buff held. For example, 12345 becomes 12340 and then 12341 to 12349
        // are tried. The base ID ending in 0 is never tried.
        long diffNum = BufID % 10;
        BufID -= diffNum;
        for (int i = 1; i <= 9; i++)
        {
            PlayerBuf tempPlayerBuf = myPlayerInfoManager.GetMyNation().GetPlayerBuf(BufID + i);

            if (tempPlayerBuf != null)
                return tempPlayerBuf;
        }

        return null;
    }


    // ======================================== 돈관련 ========================================
    public long GetMyMoney()
    {
        // Money is the sum of two separate silver fields.
        long localData_silv = GetPlayerData(0, InfoEnum.FIN_PC_MONEY_SILV);
        long localData_silvMng = GetPlayerData(0, InfoEnum.GB_PC_MONEY_S);

        return (localData_silv + localData_silvMng);
    }

    /// <summary>
    /// Cost depends on both the mos type and the reset slot count, each cast to int. An unknown
    /// commander gives 0.
    /// </summary>
    public int GetReqGoldOfInitCMDMOS(long cmdID)
    {
        Commander tempCMD = GetCommander(cmdID);

        if (tempCMD != null)
        {
            int mosType = (int)tempCMD.GetVarValue((long)InfoEnum.PC_CMD_MOSTYPE);
            int SlotCnt = (int)tempCMD.GetVarValue((long)InfoEnum.PC_CMD_MOS_RESET_SLOT);

            int reqGold = CSCMDBasicInfo.Instance.GetReqGoldOfInitCMDMOS_Kor(mosType, SlotCnt);

            return reqGold;
        }

        return 0;
    }

    /// <summary>
    /// The order maximum is the sum of two separate fields.
    /// </summary>
    public long GetMyMaxOrder()
    {
        long localData_white = GetPlayerData(0, InfoEnum.FIN_PC_MAX_ORDER);
        long localData_grey = GetPlayerData(0, InfoEnum.CBE_PC_MAX_ORDER);

        return (localData_white + localData_grey);
    }

    /// <summary>
    /// Only the mos type decides the silver check amount. An unknown commander gives 0.
    /// </summary>
    public int GetReqSilverCheckOfInitCMDSkill(long cmdID)
    {
        Commander tempCMD = GetCommander(cmdID);

        if (tempCMD != null)
        {
            int mosType = (int)tempCMD.GetVarValue((long)InfoEnum.PC_CMD_MOSTYPE);

            int reqSilverCeh = CSCMDBasicInfo.Instance.GetReqSilverCheck_InitCmdSkill(mosType);

            return reqSilverCeh;
        }

        return 0;
    }

    /// <summary>
    /// Only the mos type decides the skill reset gold. An unknown commander gives 0.
    /// </summary>
    public int GetReqGoldOfInitCMDSkill(long cmdID)
    {
        Commander tempCMD = GetCommander(cmdID);

        if (tempCMD != null)
        {
            int mosType = (int)tempCMD.GetVarValue((long)InfoEnum.PC_CMD_MOSTYPE);

            int reqGold = CSCMDBasicInfo.Instance.GetReqGold_InitCmdSkill(mosType);

            return reqGold;
        }

        return 0;
    }

    public long GetGoldTrainingAddSlot()
    {
        long GoldAddlot = 50;

        long trainingslot = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_TRAINING_SLOT);
        // A stored 1 gives 100 and 2 gives 200. Any other value, including 0 and 3, ends at 400,
        // because every branch overwrites the starting 50.
        if (trainingslot == 1) //1이면 2슬롯 사용중
        {
            GoldAddlot = 100;
        }
        else if (trainingslot == 2) //2면 3슬롯 사용중
        {
            GoldAddlot = 200;
        }
        else if (trainingslot == 3) //3면 4슬롯 사용중
        {
            GoldAddlot = 400;
        }
        else //4슬롯 풀확보시.
        {
            GoldAddlot = 400;
        }

        return GoldAddlot;
    }



    /// <summary>
    /// The buffer holds the client IP and then the bill ticket, both ASCII with lengths given
    /// separately. Each decoded string is stored in GlobalConfig. Encoding.GetString throws when an
    /// offset plus length runs past the buffer.
    /// </summary>
    public void OnRecvChaBillTicketInfo(long ipLength, long BillTicketLength, int length, params byte[] inputBuf)
    {
        int offset = 0;

        GlobalConfig.Instance.Cha_MyClientIP = System.Text.Encoding.ASCII.GetString(inputBuf, offset, (int)ipLength);

        // Moves the offset past the IP so the ticket is read from the bytes right after it.
        offset = offset + (int)ipLength;

        if (CSUtils.IsDebug())
        {
            Debug.Log("ClientIP : " + GlobalConfig.Instance.Cha_MyClientIP);
        }

        GlobalConfig.Instance.Cha_BillTicket = System.Text.Encoding.ASCII.GetString(inputBuf, offset, (int)BillTicketLength);
        offset = offset + (int)BillTicketLength;
        if (CSUtils.IsDebug())
        {
            Debug.Log("length:" + GlobalConfig.Instance.Cha_BillTicket.Length);
        }
    }
    #region GetAutoBoolean
    public bool IsAutoBatting()
    {
        // Any positive flag means auto play is on; 0 or below means off.
        long autoFlag = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_AUTO_PLAY_FLAG);
        if (autoFlag <= 0)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    #endregion

    #region General
    /// <summary>
    ///  내나라 유저이냐?
    /// </summary>
    public bool IsSameCountryUser(long OtherAID)
    {
        // Compares the two users' USER_PC_COUNTRY values. Two users who both have 0 also count as
        // the same.
        long myfin_pc_country = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_COUNTRY);
        long otherfin_pc_country = GetPlayerInfo(OtherAID).GetPlayerData(0, InfoEnum.USER_PC_COUNTRY);
        if (CSUtils.IsDebug())
        {
            Debug.Log("IsSameCountryUser " + myfin_pc_country + "otherfin_pc_country: " + otherfin_pc_country);
        }

        if (myfin_pc_country == otherfin_pc_country)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the requirement row for the next level (buildingLv + 1). Both silver and iron must meet
    /// it.
    /// </summary>
    public bool IsMainBuildingResource(long buildingLv)
    {
        long curSilver = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_SILVER);
        long curIron = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_IRON);

        long reqSilver = CSVDataParser.Instance.GetCSVIntData("BldCastle", "BLD_CAST_REQ_SILVER", buildingLv + 1);
        long reqIron = CSVDataParser.Instance.GetCSVIntData("BldCastle", "BLD_CAST_REQ_IRON", buildingLv + 1);

        if (curSilver >= reqSilver &&
            curIron >= reqIron)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only fame is checked, again against the next level's row.
    /// </summary>
    public bool IsCanMainBuildingLevelUP(long buildingLv)
    {
        long curFame = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_FAME);

        long reqFame = CSVDataParser.Instance.GetCSVIntData("BldCastle", "BLD_CAST_REQ_FAME", buildingLv + 1);

        if (curFame >= reqFame)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns 0 both when there is no nation and when the building is not built, so callers treat
    /// 0 as "not built".
    /// </summary>
    public long GetBuildingLV(long BuildingID)
    {
        Nation nation = myPlayerInfoManager.GetMyNation();

        if (nation == null)
        {
            return 0;
        }

        UserBuilding userBuilding = nation.GetUserBuilding(BuildingID);

        if (userBuilding != null)
        {
            long lv;
            userBuilding.GetData(InfoEnum.BFT_CUR_LV, out lv);

            return lv;
        }

        return 0;
    }

    public void CheckMainBuildingLevelUP()
    {
        //캐슬 레벨에 맞는 군수품 체크	
        if (!MelbeTra.GUIManager.Instance.IsPossibleAttatchSpriteArrow())
        {
            return;
        }

        if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
        {
            long buildingLV = Instance.GetBuildingLV(GlobalVar.MainBuildingID);
            
            if (!CSSceneController.Instance.IsHavingArrowBtns() && buildingLV <= 9 && !IsESSOpened && MelbeTra.GUIManager.Instance.FindGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building")) == null )
            {
                if (IsCanMainBuildingLevelUP(buildingLV))
                {
                    GameObject mainBuildingSprite = CSLocalMapViewController.Instance.FindBuildingSprite(GlobalVar.MainBuildingID);

                    if (mainBuildingSprite != null)
                    {
                        // The fixed offset places the arrow relative to the main building sprite.
                        // Nothing is attached when that sprite is not found.
                        Vector3 pivotOffset = new Vector3(-38, 1.8f, -2.0f);

                        CSSceneController.Instance.AttatchArrowSpriteToSprite(mainBuildingSprite, CSSceneController.ArrowBtnPos.ABP_East, 632, 160, pivotOffset);
                    }
                }
            }
        }
    }

    #endregion

    #region CWaring
    public CWaringState GetCWaringState()
    {
        CWaringState state = CWaringState.CWaringState_Default;

        // Without a player info manager, the state stays Default.
        if (myPlayerInfoManager != null)
        {
            long CWaring_on_off;
            GlobalInfo.Instance.GetData(InfoEnum.CW_ON_OFF, out CWaring_on_off);

            long CWaring_Entry_Start = myPlayerInfoManager.GetPlayerData(0, InfoEnum.HSM_PC_READY_STATE);
            long CWaring_MatchingState = myPlayerInfoManager.GetPlayerData(0, InfoEnum.HSM_PC_MATCHING_STATE);

            // With the feature off, the state is Default. With it on, a ready state of 1 gives
            // Matching when the matching state is 1 and Readying otherwise; any other ready state
            // gives Idle.
            if (CWaring_on_off == 1) // CW ON
            {
                if (CWaring_Entry_Start == 1) // idle 상태 x
                {
                    if (CWaring_MatchingState == 1)
                    {
                        state = CWaringState.CWaringState_Matching;
                    }
                    else
                    {
                        state = CWaringState.CWaringState_Readying;
                    }
                }
                else
                {
                    state = CWaringState.CWaringState_Idle;
                }
            }
            else // CW OFF
            {
                state = CWaringState.CWaringState_Default;
            }
        }

        return state;
    }
    #endregion

    #region Equip Item
    /// <summary>
    /// CW상태??
    /// </summary>
    public bool IsItemEquipEffect()
    {
        // Equipping is refused in the Default and Readying states and during an applied or
        // registered guild war, all with the same message.
        CWaringState CState = GetCWaringState();

        if (CState == CWaringState.CWaringState_Default || CState == CWaringState.CWaringState_Readying)
        {
            MsgSystem.Instance.OnMsg("NSYS_NOEQUIP_CWARING");

            return false;
        }

        GWAR_APPLY_STATE GuildState = MelbeTra.GUIManager.Instance.GetGuildMemberWarState(Instance.GetAID());
        
        if (GuildState == GWAR_APPLY_STATE.GWAR_APPLIED || GuildState == GWAR_APPLY_STATE.GWAR_REGIST)
        {
            MsgSystem.Instance.OnMsg("NSYS_NOEQUIP_CWARING");

            return false;
        }

        // Only outside the revolt state is the dungeon or dungeon channel checked. In revolt the
        // dungeon check is skipped entirely.
        if (CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.SPECIALSTATE_REVOLT) //폭동 상태
        {
            if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.SPECIALSTATE_DUNGEON || CSDungeonChannelMgr.Instance.CurDunChannelID > 0) //던전 상태
            {
                MsgSystem.Instance.OnMsg("NSYS_NOEQUIP_INDUNGEON");

                return false;
            }
        }

        // While a support material request is pending, the answer is false with no message.
        if (CSSupportManager.Instance.IsRequestConsumeMaterial)
        {
            return false;
        }

        return true;
    }
    #endregion

    #region pakageItem - Check whether success or not
    /// <summary>
    /// 트레이닝 그라운드를 또 지어야 하나?
    /// </summary>
    public bool IsUniquPositionByLackTraningGroundBldLv()
    {
        // Once the flag is set, this always returns false, so the low-level warning stops for the
        // rest of the session's object state.
        if (m_isNocmdState_LowlevelMSG)
            return false;

        long castleLv = GetBuildingLV(GlobalVar.MainBuildingID);
        long traingingGroundLv = GetBuildingLV(GlobalVar.TrainingBuildingID);

        long castleAbility = GetDispositionMaxNumber(castleLv);
        long traingingAbility = GetDispositionMaxNumber(traingingGroundLv);

        // The training ground must allow as many commanders per formation as the castle level
        // does. For example, castle 25 allows 4 and training ground 15 allows 3, so the result is
        // true. Since 15 is above 11, the flag is also set, and the next call gives false.
        if (castleAbility > 1 && traingingAbility < castleAbility)
        {
            if (traingingGroundLv > 11)
            {
                m_isNocmdState_LowlevelMSG = true;
            }

            return true;    // 원정갈 수 있으나, 배속 못함.
        }

        return false;
    }

    /// <summary>
    /// 공격가능?.. 
    /// </summary>
    public bool IsAttackState(long type,long par_01,long par_02 = 0,long par_03 = 0)
    {
        // Three checks in order, each showing its own message with the caller's four values. The
        // first check can change the flag, so calling this also changes later results.
        if (IsUniquPositionByLackTraningGroundBldLv())  // 캐슬 레벨보다, 트레이닝그라운드 레벨이 낮으면 원정 못감.
        {
            MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_WARNING_NOCMDSTATE_LOWLEVEL", 0, 4, new object[] { type, par_01, par_02, par_03 });

            return false;
        }

        if (IsUniquPositionInLackOfPersonnel()) //원스탯형이고, 인원 모자르면 못감
        {
            MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_WARNING_NOCMDSTATE", 0, 4, new object[] { type, par_01, par_02, par_03 });

            return false;
        }

        long localData_hun = GetPlayerData(0, InfoEnum.USER_PC_TROOP);
        // No troops means no attack.
        if (localData_hun <= 0)//병사가없으면,
        {
            MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_WARNING_LACKTROOPS", 0, 4, new object[] { type, par_01, par_02, par_03 });

            return false;
        }

        return true;
    }
    /// <summary>
    /// 단일배치에서 수용할 수 있는 최대 장수수
    /// BLD_BTRA_ABLE_DEPLOY_NO
    /// </summary>
    public long GetDispositionMaxNumber()
    {
        // Uses the training ground's current level.
        return GetDispositionMaxNumber(GetBuildingLV(GlobalVar.TrainingBuildingID));
    }

    public long GetDispositionMaxNumber(long buildLevel)
    {
        long Num = -1;

        // Upper level bounds per band: below 4 gives 1, below 11 gives 2, below 21 gives 3, below
        // 41 gives 4, below 61 gives 5, below 71 gives 6, below 101 gives 7, anything else gives
        // 8. For example, 10 gives 2 and 11 gives 3; zero and negative levels give 1.
        if (buildLevel < 4)
        {
            Num = 1;
        }
        else if (buildLevel < 11)
        {
            Num = 2;
        }
        else if (buildLevel < 21)
        {
            Num = 3;
        }
        else if (buildLevel < 41)
        {
            Num = 4;
        }
        else if (buildLevel < 61)
        {
            Num = 5;
        }
        else if (buildLevel < 71)
        {
            Num = 6;
        }
        else if (buildLevel < 101)
        {
            Num = 7;
        }
        else
        {
            Num = 8;
        }

        return Num;
    }


    #endregion

    #region UserLeader

    public bool GetUserLeaderCmdPath(long userAID, out string cmdPath)
    {
        PlayerInfoManager CurPlayerInfo = GetPlayerInfo(userAID);

        if (CurPlayerInfo != null)
        {
            long curLeaderCMD = CurPlayerInfo.GetPlayerData(0, InfoEnum.USER_PC_LEADER_COMMANDER);

            // The skin is read under the leader commander's ID as the key. A value above 0 selects
            // that skin's sprite.
            long SkinCmdKind = CurPlayerInfo.GetPlayerData(curLeaderCMD, InfoEnum.ETC_PC_SKIN_COMMANDER);//용사스킨..ID

            if (SkinCmdKind > 0)
            {
                cmdPath = CSVDataParser.Instance.GetCSVData("Mos", "MOS_SPR", SkinCmdKind);
            }
            else
            {
                // Without a skin, the sprite comes from the login commander's current mos type,
                // with 10 used when the table gives 0 or below.
                long OriginCMD = CurPlayerInfo.GetPlayerData(0, InfoEnum.USER_PC_LOGIN_CMDID);

                long OriginMosType = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", OriginCMD);

                if( OriginMosType <= 0 )
                    OriginMosType = 10;

                cmdPath = CSVDataParser.Instance.GetCSVData("Mos", "MOS_SPR", OriginMosType);
            }

            return true;
        }

        // An unknown user gives false and a null path.
        cmdPath = null;

        return false;
    }

    #endregion

    #region 자동배치 TroopsCmd

    /// <summary>
    /// 배치관련 가져옴. ////
    /// </summary>
    public long GetMatchingTroopsCommander(long index)
    {
        // The index is 1-based into the main slots of the default attack formation, so index 1
        // reads slot 0. An index of 0 or below, or a missing formation, gives
        // GlobalVar.ErrorValue.
        long offPos = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_ATTACK_FIRSTPOS);//기본

        FormationPos curFormationPos = myPlayerInfoManager.GetMyNation().GetFormationPosByUNIQ(offPos);

        if (curFormationPos != null && index > 0)
        {
            return curFormationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd((int)index - 1));
        }

        return GlobalVar.ErrorValue;
    }


    /// <summary>
    /// pc_user_info에 Attack_T_Count = Selected 된 장수수,  USER_PC_DISPOS_IN_MINIMUM =단일배치시 등록가능 장수수..!
    /// 단일배치시 일꾼수 모자르면 전쟁 못함 
    /// </summary>
    public bool IsUniquPositionInLackOfPersonnel()
    {
        long traingingGroundLv = GetBuildingLV(GlobalVar.TrainingBuildingID);

        long traingingAbility = GetDispositionMaxNumber(traingingGroundLv);

        long offPos = GetPlayerData(0, InfoEnum.USER_PC_ATTACK_FIRSTPOS);//기본

        Nation CurrenNation = Instance.myPlayerInfoManager.GetMyNation();

        if( CurrenNation != null )
        {
            // True when the training ground allows more than one commander per formation and the
            // default attack formation holds fewer than that. For example, level 15 allows 3, so 2
            // commanders gives true. Below level 4 only 1 is allowed, so this never applies. No
            // nation gives false.
            long CmdCnt = CurrenNation.GetCountCMDOnFormation(offPos);

            if (traingingAbility > 1 && CmdCnt < traingingAbility)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// 포메이션 유니크 id로 돌려준다.  ////
    /// </summary>
    public long ConvertFormIDToPosUniqID(long formID)
    {
        // Integer division truncates toward zero, so 1234 becomes 1230, and a negative ID like -15
        // becomes -10.
        return (formID / 10 * 10);
    }
    /// <summary>
    ///현재포지션이 메인 공격위치 인지? ////
    /// </summary> 
    public bool IsEqualPosUniqOffenseID(long formID)
    {
        long offPos = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_ATTACK_FIRSTPOS);//기본//

        // The ID is normalised first, so every sub-ID in the same ten matches.
        if (ConvertFormIDToPosUniqID(formID) == offPos)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 이배치가 사용가능?
    /// </summary>
    public bool IsEnabledFormation(long formID)
    {
        //101~1k
        if (formID < 1000)
        {
            return true;
        }

        long mosSPID = CSVDataParser.Instance.GetCSVIntData("Formation", "FORM_REQ_MOSSPECIAL", formID);
        
        if (CSUtils.IsDebug())
        {
            Debug.Log("IsEnabledFormation FormID: " + formID + ", mosSPID:" + mosSPID);
        }

        if (mosSPID > 0)
        {
            CSReputation reputation = Instance.GetPlayerInfo(0).GetMyNation().GetReputation(mosSPID);
            if (reputation != null)
            {
                int onOff = (int)reputation.GetVarValue(InfoEnum.HSM_REPU_ON_OFF);
                if (CSUtils.IsDebug())
                {
                    Debug.Log(mosSPID + " onOff : " + onOff);
                }
                if (onOff == 1)
                {
                    return true;
                }
            }

            return false;
        }


        return true;
    }
 
    /// <summary>
    /// 현재배치가 메인 방어위치 인지? ////
    /// </summary>
    public bool IsEqualPosUniqDefenseID(long formID)
    {
        long DefPos = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_DEFENSE_FIRSTPOS);//기본////

        // Same normalised comparison, against the default defense position.
        if (ConvertFormIDToPosUniqID(formID) == DefPos)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 현재배치가 메인 포메이션인지?
    /// </summary>
    public bool IsEqualPosUniqID(long formID)
    {
        long offPos = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_ATTACK_FIRSTPOS);//기본////
        long DefPos = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_DEFENSE_FIRSTPOS);//기본////

        long fixFormID = ConvertFormIDToPosUniqID(formID);

        // Matches either default position after normalising.
        if (fixFormID == offPos || fixFormID == DefPos)
        {
            return true;
        }

        return false;
    }

    public List<long> RequestAllSubCmdPos(long cmdID, out bool isMessage)
    {
        long offPos = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_ATTACK_FIRSTPOS);
        long DefPos = myPlayerInfoManager.GetPlayerData(0, InfoEnum.USER_PC_DEFENSE_FIRSTPOS);

        // Passes both default positions so the nation can set isMessage and build the list.
        return myPlayerInfoManager.GetMyNation().GettCmdInDisposIDList(cmdID, offPos, DefPos, out isMessage);
    }


    /// <summary>
    /// 1대1 대전시 필요한 최대 장수수 < 전장의 대담왕>
    /// </summary>
    public long GetManToManMinCoount()
    {
        // Returns 8 whether or not the PK server flag is set.
        if (GlobalConfig.Instance.IsPKServer)
        {
            return 8;
        }

        return 8;
    }
    #endregion


    #region 명성도 관련 //Steal정보를 가져온다.?

    public long GetStealPopularPoint(long userAID)
    {
        long maxWin = 0;
        if (userAID > 0)
        {
            PlayerInfoManager CurrentUserInfo = GetPlayerInfo(userAID);
            if (CurrentUserInfo != null)
            {
                // Own fame is read with a raw numeric key; the other user's king fame comes from
                // USER_PC_KING_FAME.
                long myFame = Instance.myPlayerInfoManager.GetPlayerData(0, 21208);//내명성치
                long otherFame = CurrentUserInfo.GetPlayerData(0, InfoEnum.USER_PC_KING_FAME);//공성시 방어측의 왕명성치.
                // Integer steps with a floor of 10 before adding 10, so any known user gives at
                // least 20. For example, fames of 55000 and 55000 give (13750 + 13750 + 0) / 550 =
                // 50, and then 60. An AID of 0 or below, or an unknown user, gives 0.
                maxWin = System.Math.Max(((otherFame / 4) + (myFame / 4) + ((otherFame - myFame) / 5)) / 550, 10) + 10;
            }
        }

        return maxWin;
    }

    #endregion
}

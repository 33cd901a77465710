/*
 * Stores one nation's player data in collections keyed by long IDs and answers the game's queries
 * over them. The data covers commanders, inventory items, troop and formation positions, user
 * commands, buildings, in-progress and completed quests, buffs, halidoms and reputations. Most
 * AddNew methods look the ID up first: they return the stored entry with IsNew false, or insert a
 * new empty object and report IsNew true. Items are kept in a list instead and are found by
 * scanning. Many queries combine stored entries with static table columns read through
 * CSVDataParser.Instance and with player-wide state on CSPlayer and GUIManager. The quest methods
 * turn in-progress quest state into server requests via CSGameConnector, and drive tutorial
 * highlights, arrows and scripted events through the scene, GUI and timer singletons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace LanvoTra.PlayerData {
    /// <summary>
    /// Extends InventoryBase. The UpdateDataPair override below runs the base handling first and
    /// then reacts to one variable.
    /// </summary>
    public class Nation : InventoryBase {
        // Value of the auto-battle state (variable 23006). The code shows no number: a plain value.
        public enum AutoState
        {
            AUTO = 1
        }
        /// <summary>
        /// Backing field for NationID. Neither Reset nor Reset_ItemAndCmd touches it, so the ID
        /// survives a reset of the collections.
        /// </summary>
        private long _nationID = 0;
        /// <summary>
        /// A list, not a dictionary. The same item ID (the value under variable 22303) can appear
        /// several times, and the entries are told apart by their variable 22304 value. Every item
        /// lookup in this class is a linear scan of this list.
        /// </summary>
        public System.Collections.Generic.List<ItemComponent> m_ItemComponentData = new System.Collections.Generic.List<ItemComponent>();
        /// <summary>
        /// Keyed by the ID that the other methods pass to CSPlayer.Instance.GetCommander as a
        /// commander EID. Entries whose IsUsable() is false stay in the map, but most list queries
        /// skip them.
        /// </summary>
        public System.Collections.Generic.Dictionary<long, Commander> m_CommanderData = new System.Collections.Generic.Dictionary<long, Commander>();
        public System.Collections.Generic.Dictionary<long, TroopsPos> m_TroopsPosDataHT = new System.Collections.Generic.Dictionary<long, TroopsPos>();
        public System.Collections.Generic.Dictionary<long, UserCommand> m_UserCommandDataHT = new System.Collections.Generic.Dictionary<long, UserCommand>();
        public System.Collections.Generic.Dictionary<long, UserBuilding> m_BuildingInfoDataHT = new System.Collections.Generic.Dictionary<long, UserBuilding>();
        /// <summary>
        /// GetFormationPosByUNIQ rounds a requested ID down to a multiple of ten before looking it
        /// up here. GetDisposIDList reports each entry's variable 22403 rather than its key.
        /// </summary>
        public System.Collections.Generic.Dictionary<long, FormationPos> m_FormationPosDataHT =
            new System.Collections.Generic.Dictionary<long, FormationPos>();
        /// <summary>
        /// Quests in progress. GetQuestIngList leaves out any quest ID that also has an entry in
        /// m_QuestComDataHT.
        /// </summary>
        public System.Collections.Generic.Dictionary<long, QuestIng> m_QuestIngDataHT = new System.Collections.Generic.Dictionary<long, QuestIng>();
        public System.Collections.Generic.Dictionary<long, QuestCom> m_QuestComDataHT = new System.Collections.Generic.Dictionary<long, QuestCom>();
        /// <summary>
        /// Buffs keyed by buff ID. The guild buff lookups scan a numeric ID range in this map, and
        /// the PBUFF_TYPE table column decides which buffs count as type 4, type 5 or a GUI buff
        /// category.
        /// </summary>
        public System.Collections.Generic.Dictionary<long, PlayerBuf> m_PlayerBufDataHT = new System.Collections.Generic.Dictionary<long, PlayerBuf>();
        /// <summary>
        /// The halidom set helpers count IDs in the range just above a set ID, and
        /// IsAllCollectHalidomPieces derives that set ID by rounding down to the tens.
        /// </summary>
        public System.Collections.Generic.Dictionary<long, Halidom> m_HalidomDataHT = new System.Collections.Generic.Dictionary<long, Halidom>();
        /// <summary>
        /// IsOnMosSpecial reads variable 21604 from these entries.
        /// </summary>
        public System.Collections.Generic.Dictionary<long, CSReputation> m_ReputationDataHT = new System.Collections.Generic.Dictionary<long, CSReputation>();
        public Nation() {
        }
        /// <summary>
        /// Empties every collection of this nation, including quests, buffs and reputations, and
        /// keeps NationID. Unlike Reset_ItemAndCmd, it drops commanders without calling
        /// Clear_EquipedItem on them first.
        /// </summary>
        public void Reset() {
            m_CommanderData.Clear();
            m_ItemComponentData.Clear();
            m_TroopsPosDataHT.Clear();
            m_UserCommandDataHT.Clear();
            m_BuildingInfoDataHT.Clear();
            m_FormationPosDataHT.Clear();
            m_QuestIngDataHT.Clear();
            m_QuestComDataHT.Clear();
            m_PlayerBufDataHT.Clear();
            m_HalidomDataHT.Clear();
            m_ReputationDataHT.Clear();
        }
        /// <summary>
        /// Clears only commanders and items. Each stored commander first gets Clear_EquipedItem, so
        /// its own equipment state is reset before the map forgets it. The item list is emptied
        /// afterwards.
        /// </summary>
        public void Reset_ItemAndCmd () {
            System.Collections.IDictionaryEnumerator CmdEnum = m_CommanderData.GetEnumerator();
            while (CmdEnum.MoveNext()) {
                long commandID = (long)CmdEnum.Key;
                // The commander is read from the map by key rather than from the enumerator. The
                // null check covers a key that was stored with a null value.
                Commander commander = (Commander)m_CommanderData[commandID];
                if (commander != null) {
                    commander.Clear_EquipedItem();

                }

            }
            // The clear happens after the loop, not inside it, so the dictionary stays unchanged
            // while it is being enumerated, as the .NET enumerator requires.
            m_CommanderData.Clear();
            m_ItemComponentData.Clear();
        }
        /// <summary>
        /// When BuffID is already stored, the existing buff comes back with IsNew false, so a
        /// duplicate add changes nothing and skips the stipend update. Otherwise an empty PlayerBuf
        /// is stored under BuffID and returned with IsNew true.
        /// </summary>
        public PlayerBuf AddNewPlayerBuf(long userAID, long BuffID, System.Collections.Generic.List<VarDataPair> DataList, out bool IsNew) {
            PlayerBuf playerBuff = GetPlayerBuf(BuffID);
            if (playerBuff != null) {
                IsNew = false;
                return playerBuff;
            }
            PlayerBuf newPlayerBuf = new PlayerBuf();
            m_PlayerBufDataHT.Add(BuffID, newPlayerBuf);

            long buffType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", BuffID);

            // The stipend is updated only for buffs whose PBUFF_TYPE column is 4, and only when
            // userAID equals the local player's AID. Buffs added for another user leave the
            // stipend alone.
            if (buffType == 4 && CSPlayer.Instance.GetAID() == userAID) {
                CSStipendInfo.Instance.UpdateStipendByBuffID(BuffID, true);
            }
            IsNew = true;
            return newPlayerBuf;
        }
        /// <summary>
        /// An unknown ID returns false and changes nothing. For a stored ID whose PBUFF_TYPE is 4,
        /// the stipend call runs before the entry is removed; this path makes no user check.
        /// </summary>
        public bool DeletePlayerBuf(long buffID) {
            if (m_PlayerBufDataHT.ContainsKey(buffID)) {
                long buffType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", buffID);
                if(buffType == 4)
                {
                    CSStipendInfo.Instance.UpdateStipendByBuffID(buffID, true);
                }
                m_PlayerBufDataHT.Remove(buffID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes every stored buff whose PBUFF_TYPE is 5, going through DeletePlayerBuf so its
        /// stipend handling still applies.
        /// </summary>
        public void InitGWarBufList()
        {
            // IDs are collected first and deleted afterwards. Removing entries from a Dictionary
            // while enumerating it makes the next MoveNext throw InvalidOperationException.
            List<long> GlobalBufList = new List<long>();
            System.Collections.IDictionaryEnumerator en = m_PlayerBufDataHT.GetEnumerator();
            while (en.MoveNext())
            {
                long BuffID = (long)en.Key;
                long Type = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", BuffID);
                if(Type == 5)
                {
                    GlobalBufList.Add(BuffID);
                }
            }


            for ( int i =0,max = GlobalBufList.Count; i < max; i ++)
            {
                DeletePlayerBuf(GlobalBufList[i]);
            }
            
        }

        public bool IsHavingQuestCom() {
            if (m_QuestComDataHT.Count > 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// An existing completed-quest entry is returned with IsNew false; otherwise an empty
        /// QuestCom is stored under QuestID and returned with IsNew true.
        /// </summary>
        public QuestCom AddNewQuestCom(long QuestID, System.Collections.Generic.List<VarDataPair> DataList, out bool IsNew) {
            QuestCom questCom = GetQuestCom(QuestID);
            if (questCom != null) {
                IsNew = false;
                return questCom;
            }
            QuestCom newQuestCom = new QuestCom();
            m_QuestComDataHT.Add(QuestID, newQuestCom);

            IsNew = true;
            return newQuestCom;
        }

        /// <summary>
        /// Returns null for an unknown ID. Callers such as GetQuestIngList use that null to tell a
        /// quest that is not completed.
        /// </summary>
        public QuestCom GetQuestCom(long QuestID) {
            if (m_QuestComDataHT.ContainsKey(QuestID)) {
                return m_QuestComDataHT[QuestID];
            }
            return null;
        }

        public void DeleteQuestCom(long QuestID) {
            if (m_QuestComDataHT.ContainsKey(QuestID)) {
                m_QuestComDataHT.Remove(QuestID);

            }
        }

        /// <summary>
        /// Returns null when the buff is not stored. AddNewPlayerBuf relies on that to decide
        /// whether to create a new entry.
        /// </summary>
        public PlayerBuf GetPlayerBuf(long BuffID) {
            if (m_PlayerBufDataHT.ContainsKey(BuffID)) {
                return m_PlayerBufDataHT[BuffID];
            }
            return null;
        }

        /// <summary>
        /// Computes the half-open ID range [startBuffID, maxBuffID) that the guild buff lookups
        /// scan. gvType is the first ID of buffID's hundred block plus one. Example: buffID 1215
        /// with maxLevel 10 gives gvType 1201, startBuffID max(1201, 1206) = 1206 and maxBuffID
        /// 1212, so IDs 1206 to 1211 are checked.
        /// </summary>
        void GetGuildPBuffLoopValue(long buffID, long maxLevel, out long startBuffID, out long maxBuffID) {
            //웬만하면 buffID로 바로 찾을 수 있으므로 아래 startBuffID -9를 통해 아주 조금만 앞에서부터 조회하도록 했음. 
            long gvType = buffID / 100 * 100 + 1;
            // Starting no lower than gvType keeps the scan inside buffID's own hundred block. For
            // buffID 1203 the start is 1201, not 1194.
            startBuffID = System.Math.Max(gvType, buffID - 9);
            // The +1 puts gvType + maxLevel itself inside the range, because the loops test i <
            // maxBuffID.
            maxBuffID = gvType + maxLevel + 1;
        }

        /// <summary>
        /// True if any buff ID in the range from GetGuildPBuffLoopValue is stored. When startBuffID
        /// is not below maxBuffID the loop runs zero times and the result is false. Example: buffID
        /// 1250 with maxLevel 10 gives start 1241 and end 1212.
        /// </summary>
        public bool IsPlayerBuff_GuildPBuff(long buffID, long maxLevel) {
            long startBuffID, maxBuffID;
            GetGuildPBuffLoopValue(buffID, maxLevel, out startBuffID, out maxBuffID);

            for (long i = startBuffID, max = maxBuffID; i < max; i++) {
                if (m_PlayerBufDataHT.ContainsKey(i)) {
                    return true;                    
                }
            }
            return false;
        }

        /// <summary>
        /// Same scan as IsPlayerBuff_GuildPBuff, but returns the stored buff with the lowest ID in
        /// the range, or null if there is none.
        /// </summary>
        public PlayerBuf GetUseGuildPBuff(long buffID, long maxLevel) {
            long startBuffID, maxBuffID;
            GetGuildPBuffLoopValue(buffID, maxLevel, out startBuffID, out maxBuffID);

            for (long i = startBuffID, max = maxBuffID; i < max; i++) {
                if (m_PlayerBufDataHT.ContainsKey(i)) {
                    return m_PlayerBufDataHT[i];
                }
            }
            return null;
        }       

        /// <summary>
        /// Copies the buff IDs and sorts them ascending, so the order does not depend on dictionary
        /// order.
        /// </summary>
        public List<long> GetPlayerBufList() {
            System.Collections.Generic.List<long> playerBufList = new System.Collections.Generic.List<long>();

            System.Collections.Generic.Dictionary<long, PlayerBuf>.KeyCollection keyColl = m_PlayerBufDataHT.Keys;
            foreach (long buffID in keyColl) {
                playerBufList.Add(buffID);
            }
            playerBufList.Sort();
            
            return playerBufList;
        }

        /// <summary>
        /// Builds the buff ID list for a GUI buff category. BuffType_Country gives only the value
        /// from GetMyCwarSilverBuff. BuffType_Default gives that value plus every stored buff ID.
        /// Any other category gives the stored buffs whose PBUFF_TYPE column equals the enum's
        /// integer value. The result is sorted ascending.
        /// </summary>
        public List<long> GetPlayerBufList(MelbeTra.GUIManager.BuffType BuffType) {
            System.Collections.Generic.List<long> playerBufList = new System.Collections.Generic.List<long>();
            
            if (BuffType == MelbeTra.GUIManager.BuffType.BuffType_Country) {
                long cwarBuff = MelbeTra.GUIManager.Instance.GetMyCwarSilverBuff();
                playerBufList.Add(cwarBuff);
            }
            else {
                if (BuffType == MelbeTra.GUIManager.BuffType.BuffType_Default) {
                    long cwarBuff = MelbeTra.GUIManager.Instance.GetMyCwarSilverBuff();
                    playerBufList.Add(cwarBuff);
                }

                System.Collections.IDictionaryEnumerator en = m_PlayerBufDataHT.GetEnumerator();
                while (en.MoveNext()) {
                    long BuffID = (long)en.Key;
                    if (BuffType == MelbeTra.GUIManager.BuffType.BuffType_Default) {
                        playerBufList.Add(BuffID);
                    }
                    else {
                        // Both sides are cast to int, so a category's enum number is compared
                        // directly with the PBUFF_TYPE number. A category that no buff's column
                        // matches contributes nothing.
                        long Type = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", BuffID);
                        if ((int)BuffType == (int)Type) {
                            playerBufList.Add(BuffID);
                        }
                    }
                }
            }
            playerBufList.Sort();
            return playerBufList;
        }

        /// <summary>
        /// Mirrors GetPlayerBufList(BuffType) but only asks whether the list would be non-empty.
        /// Country and Default return true at once without looking at the map. Other categories
        /// return true on the first stored buff whose PBUFF_TYPE matches the enum value.
        /// </summary>
        public bool IsPlayerBuff(MelbeTra.GUIManager.BuffType BuffType) {
            
            if (BuffType == MelbeTra.GUIManager.BuffType.BuffType_Country) {
                long cwarBuff = MelbeTra.GUIManager.Instance.GetMyCwarSilverBuff();
                return true;
            }
            else {
                if (BuffType == MelbeTra.GUIManager.BuffType.BuffType_Default) {
                    long cwarBuff = MelbeTra.GUIManager.Instance.GetMyCwarSilverBuff();
                    return true; 
                }

                System.Collections.IDictionaryEnumerator en = m_PlayerBufDataHT.GetEnumerator();
                while (en.MoveNext()) {
                    long BuffID = (long)en.Key;
                    if (BuffType == MelbeTra.GUIManager.BuffType.BuffType_Default) {
                        return true;
                    }
                    else {
                        long Type = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", BuffID);
                        if ((int)BuffType == (int)Type) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Requests completion for in-progress quests whose QUEST_COM_SORT1 column equals
        /// QuestCondiType and whose variable 22807 is present and equal to 1.
        /// </summary>
        public void CheckSpecialQuestComplete(long QuestCondiType) {
            System.Collections.IDictionaryEnumerator en = m_QuestIngDataHT.GetEnumerator();
            while (en.MoveNext()) {
                long QuestID = (long)en.Key;
                long checkQuestCondiType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COM_SORT1", QuestID);
                long questState = 0;
                // GetData must return true, so a quest that holds no 22807 value is skipped even
                // though questState stays 0.
                if (checkQuestCondiType == QuestCondiType && ((QuestIng)en.Value).GetData(22807, out questState) && questState == 1) {
                    RequestCompleteQuest(QuestID);
                }
            }
        }

        /// <summary>
        /// If the QUEST_FINISH_EVENT column holds a name longer than two characters, the quest's
        /// finish event is scheduled 0.2 seconds later through SGTimer, with the name passed in a
        /// hash under "ESSName".
        /// </summary>
        public void Check_QUEST_FINISH_EVENT(long QuestID) {
            string ally_event_name = CSVDataParser.Instance.GetCSVData("Quest", "QUEST_FINISH_EVENT", QuestID);
            if (ally_event_name != null && ally_event_name.Length > 2) {
                long Type = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", QuestID);
                //어라이언스 퀘스트의 경우 ess보다 우선이 되야 하므로  멤버변수로 저장하고 코루틴에서 시작. 
                if (Type == (long)GlobalVar.QuestType.QuestType_Verticality && ally_event_name.Contains("_SP") == false) {
                    // Vertical quests whose event name lacks "_SP" go to "MakeQuestESS". Every
                    // other case, including vertical quests with "_SP", goes to "CallESS".
                    SGTimer.ReserveFunctions(0.2f, "MakeQuestESS", CSPlayer.Hash("ESSName", ally_event_name));
                }
                else {
                    SGTimer.ReserveFunctions(0.2f, "CallESS", CSPlayer.Hash("ESSName", ally_event_name));
                }
            }
        }

        /// <summary>
        /// Sends the completion request to the server first, then acts on the QUEST_COMPLETE_TYPE
        /// column. A value of 0 only schedules the finish event locally. A positive value also
        /// sends a finish request and shows the reward text. A negative value does neither.
        /// </summary>
        public void RequestCompleteQuest(long QuestID) {
            CSGameConnector.Instance.ReqCompleteQuest(QuestID);
            //완료 타입 0:자동 1:수동 2:완료조건 체크(UPDATE OR EVENT) 3:자동 EVENT 체크, ps 누적 퀘스트는 서버에서 체크 하고 자동완료 보냈음. 
            long completeType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COMPLETE_TYPE", QuestID);
            if (completeType == 0) {
                Check_QUEST_FINISH_EVENT(QuestID);
            }
            // The two conditions exclude each other, so at most one branch runs per call.
            if (completeType > 0) {
                CSGameConnector.Instance.ReqFinishQuest(QuestID); 

                string compensationString = MelbeTra.GUIManager.Instance.GetQuestCompensationString(QuestID);
                // An empty compensation string shows nothing. Otherwise the system chat line (with
                // a bracketed prefix from StringManager) and the board text are both produced only
                // when a NormalDesc text board is available.
                if (compensationString.Length > 0) {
                    CSTextBoard textBoard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.NormalDesc);
                    if (textBoard != null) {
                        CSChatManager.Instance.Update_Chat(ChatType.SYSTEM, ChatChannel.DEFAULT, "[" + StringManager.Instance.GetString_KR((long)AppTextID.CommonSetting.Setting + 1) + "] " + compensationString, AccountUserGrade.Normal);
                        
                        textBoard.MakeTextBoard(compensationString, 4.8f, CSColors.TextBoarSystemColor, "CompulsorySound/UISound/UI_Good_01", 6.5f, 0);

                    }                    
                }
            }            
        }

        /// <summary>
        /// Handles in-progress quests whose QUEST_TU_START_CON column equals TutorialCondiType and
        /// whose QUEST_TU_EVENT_NAME is longer than three characters. Each such quest schedules its
        /// event through "CallESS" after 0.2 seconds, so one call can schedule several events.
        /// </summary>
        public void CheckTutorialQuestEvent(long TutorialCondiType) {
            System.Collections.IDictionaryEnumerator en = m_QuestIngDataHT.GetEnumerator();
            while (en.MoveNext()) {
                long QuestID = (long)en.Key;
                string event_name = CSVDataParser.Instance.GetCSVData("Quest", "QUEST_TU_EVENT_NAME", QuestID);
                long EventType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TU_START_CON", QuestID);
                if (event_name.Length > 3 && EventType == TutorialCondiType) {
                    SGTimer.ReserveFunctions(0.2f, "CallESS", CSPlayer.Hash("ESSName", event_name));
                }
            }
        }

        /// <summary>
        /// Re-applies tutorial guidance for in-progress tutorial quests, but only while no ESS is
        /// open. A quest that names a GUI control prefab gets a GUI highlight. A quest with a
        /// positive QUEST_ARROW_XPOS gets an on-map arrow, if the GUI allows arrows. Some quest IDs
        /// get special arrow placement; the rest point at the building from QUEST_COM_TYPE1.
        /// </summary>
        public void CheckTutorialQuestGUIHighLight() {
            System.Collections.IDictionaryEnumerator en = m_QuestIngDataHT.GetEnumerator();
            if (CSPlayer.Instance.IsESSOpened == false) {
                while (en.MoveNext()) {
                    long QuestID = (long)en.Key;
                    long Type = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", QuestID);
                    // Non-tutorial quests are skipped before any GUI or arrow columns are read.
                    if (Type != (long)GlobalVar.QuestType.QuestType_Tutorial) {
                        continue;
                    }
                    string GUIcleanConPrefab = CSVDataParser.Instance.GetCSVData("Quest", "QUEST_GUI_CON_NAME", QuestID);
                    // The null and length test treats a missing or very short value as "no
                    // control", so no highlight is made.
                    if (GUIcleanConPrefab != null && GUIcleanConPrefab.Length > 2) {
                        string ClickableGUIPath = UIPathInfo.Instance.GetGUIPath(CSVDataParser.Instance.GetCSVData("Quest", "QUEST_GUI_NAME", QuestID));
                        MelbeTra.GUIManager.Instance.CheckHighLightUIFromQuestData(QuestID, ClickableGUIPath, GUIcleanConPrefab);
                    }
                    
                    // When arrows cannot be attached the loop moves on, but the GUI highlight
                    // above has already been applied for this quest.
                    if (!MelbeTra.GUIManager.Instance.IsPossibleAttatchSpriteArrow()) {
                        continue;
                    }

                    long ArrowPosX = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_ARROW_XPOS", QuestID);
                    if (ArrowPosX > 0) {
                        long ArrowPosY = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_ARROW_YPOS", QuestID);
                        //서버가 보내준 ID를 하드코딩함. 실제로 보내주는 ID는 각각 다음을 나타낸다. 
                        //14		광산 점령해라 =>seoul
                        //17		요새 조사해라 =>seoul
                        //23,162	기초 훈련 중인것 과 일일 훈련 중인것.  =>seoul
                        //28		기초 훈련설명해라 =>seoul
                        //32		일일 훈련해라 =>seoul
                        //31		건물관리해라 =>seoul
                        if (QuestID == 17) {
                            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_World) {
                                long TutorialNationID = 2; //서울.
                                // The arrow is attached to the world-map sprite of nation 2.
                                // Nothing happens on other map states or when that sprite is
                                // missing.
                                GameObject TempButton = CWorldMapViewController.Instance.GetCitySprite(TutorialNationID);
                                if (TempButton != null) {
                                    Vector3 FixPos = new Vector3(-25.39f, -0.63f, -2.0f);
                                    // The table offsets are shifted by +110 and +26 for this
                                    // sprite, and FixPos is passed along as a fixed extra offset.
                                    CSSceneController.Instance.AttatchArrowSpriteToSprite(TempButton, CSSceneController.ArrowBtnPos.ABP_East, ArrowPosX + 110, ArrowPosY + 26, FixPos);
                                }
                            }
                        }
                        else if (QuestID == 14) {
                            // On the farm map, DeHighLightTutorialQuestGUI runs first. Because
                            // ArrowPosX is positive here, it clears the arrow buttons when the
                            // quest has no GUI control prefab.
                            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Farm) {
                                DeHighLightTutorialQuestGUI(QuestID);
                            }
                            //이번에 농지를 갔다. 
                            long isLorded = 0;
                            // The quest is read again through CSPlayer's own nation rather than
                            // taken from the enumerator value.
                            QuestIng Quest = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetQuestIng(QuestID);
                            if (Quest != null) {
                                Quest.GetData(22807, out isLorded);
                                // Arrows are added only when the quest's variable 22807 is 1 and
                                // the farm map is showing.
                                if (isLorded == 1 && CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Farm) {
                                    if (CSUtils.IsDebug()) {
                                        Debug.Log("농지 점령해라 화살표 넣기");
                                    }

                                    //현재 10개의 땅 조각이 있다고 가정. 
                                    int maxLands = 10;
                                    // mulX runs from 1 to 10 alongside i, which indexes rows 0 to
                                    // 9 of the LocalEstate_Farm table. Each arrow points south and
                                    // sits 30 units below its row's Y coordinate.
                                    int mulX = 1;
                                    for (int i = 0; i < maxLands; i++) {
                                        float freshX = CSVDataParser.Instance.GetCSVIntData("LocalEstate_Farm", "LOCAL_ESTATE_FARM_X", i);
                                        float freshY = CSVDataParser.Instance.GetCSVIntData("LocalEstate_Farm", "LOCAL_ESTATE_FARM_Y", i);
                                        
                                        CSSceneController.Instance.AttatchArrowSeveralSprite(CSSceneController.ArrowBtnPos.ABP_South, mulX, freshX, freshY- 30f);
                                        mulX++;
                                    }
                                }
                            }
                        }
                        else {

                            //28		기초 훈련설명해라 =>seoul
                            long Building_ID = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COM_TYPE1", QuestID);

                            //테스트용 (조건 완료를 바꾸기가 힘들어서..)                            
                            if (QuestID == 28)
                                Building_ID = GlobalVar.TavernBuildingID;
                            else if (QuestID == 32)
                                Building_ID = GlobalVar.CallUPBuildingID;
                            else if (QuestID == 31)
                                Building_ID = GlobalVar.MainBuildingID;

                            // Building arrows are placed only while the player's own city map is
                            // showing.
                            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity) {
                                // Quests 23 and 162 point at the training building, and only while
                                // quest 10301 is in progress. In both cases they skip the generic
                                // building lookup below.
                                if (QuestID == 23 || QuestID == 162) {
                                    //23,162	기초 훈련 중인것 과 일일 훈련 중인것.  =>seoul
                                    if (CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng(10301)) {
                                        GameObject trainingButton = CSLocalMapViewController.Instance.FindBuildingSprite(GlobalVar.TrainingBuildingID);
                                        Vector3 FixPos = new Vector3(-33.0f, -3.20f, -2.0f);
                                        CSSceneController.Instance.AttatchArrowSpriteToSprite(trainingButton, CSSceneController.ArrowBtnPos.ABP_East, ArrowPosX - 68, ArrowPosY + 14, FixPos);
                                    }
                                    continue;
                                }
                                // If the building sprite is not found, the quest gets no arrow.
                                GameObject TutorialBuilding = CSLocalMapViewController.Instance.FindBuildingSprite(Building_ID);
                                if (TutorialBuilding != null) {
                                    Vector3 FixPos = new Vector3(-33.0f, -3.20f, -2.0f);
                                    CSSceneController.ArrowBtnPos ArrowBTNPos = CSSceneController.ArrowBtnPos.ABP_East;
                                    // The castle building gets a south-facing arrow and its own
                                    // FixPos. Other buildings get an east-facing arrow with the
                                    // default FixPos. Both use the table offsets shifted by -68
                                    // and +14.
                                    if(Building_ID== (long)GlobalVar.tutorial_building_id.xtb_castle)
                                        ArrowBTNPos= CSSceneController.ArrowBtnPos.ABP_South; //성일 경우 
                                    if (Building_ID == (int)GlobalVar.tutorial_building_id.xtb_castle)
                                        FixPos= new Vector3(-2.0f, 35.0f, -2.0f);
                                    CSSceneController.Instance.AttatchArrowSpriteToSprite(TutorialBuilding, ArrowBTNPos, ArrowPosX - 68, ArrowPosY + 14, FixPos);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Undoes the guidance from CheckTutorialQuestGUIHighLight for one quest. A quest whose GUI
        /// control prefab name is longer than two characters has its UI switched through
        /// UpdateQuestComUI. Otherwise the arrow buttons are cleared, if the quest defines an arrow
        /// position.
        /// </summary>
        public void DeHighLightTutorialQuestGUI(long QuestID) {
            string GUIcleanConPrefab = CSVDataParser.Instance.GetCSVData("Quest", "QUEST_GUI_CON_NAME", QuestID);
            if (GUIcleanConPrefab != null && GUIcleanConPrefab.Length  > 2) {
                string ClickableGUIPath = UIPathInfo.Instance.GetGUIPath(CSVDataParser.Instance.GetCSVData("Quest", "QUEST_GUI_NAME", QuestID));
                MelbeTra.GUIManager.Instance.UpdateQuestComUI(QuestID, ClickableGUIPath, GUIcleanConPrefab);
            }
            else {
                long ArrowPosX = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_ARROW_XPOS", QuestID);
                //ArrowBtn을 없애준다. 
                if (ArrowPosX > 0) {
                    if (CSUtils.IsDebug()) {
                        Debug.Log("Call ClearArrowBtns ");
                    }
                    CSSceneController.Instance.ClearArrowBtns();
                }

            }
        }

        /// <summary>
        /// For every in-progress quest that passes CSQuestUpdate's completion check and whose
        /// variable 22807 is 1, asks the server to complete it and then sets 22807 to 3 locally.
        /// </summary>
        public void CheckQuestCompleteCondi() {
            long aid = CSPlayer.Instance.GetAID();

            System.Collections.IDictionaryEnumerator en = m_QuestIngDataHT.GetEnumerator();
            while (en.MoveNext()) {
                long QuestID = (long)en.Key;
                if (CSQuestUpdate.Instance.CheckQuestCompleteCondi(aid, QuestID)) {
                    QuestIng Quest = (QuestIng)en.Value;
                    long isComplete = 0;
                    if (Quest.GetData(22807, out isComplete) && isComplete == 1) {
                        RequestCompleteQuest(QuestID); // 서버에서도 따라서 Complete로 처리한다.
                        bool IsNew;
                        // Moving 22807 off 1 right after the request stops a later call from
                        // requesting the same quest again, because the test above needs the value
                        // 1. Update changes the QuestIng object, not the dictionary, so the
                        // enumeration continues normally.
                        Quest.Update(22807, 3, out IsNew);
                    }
                }
            }
        }


        /// <summary>
        /// Returns the stored in-progress entry with IsNew false, or stores a new empty QuestIng
        /// under QuestID.
        /// </summary>
        public QuestIng AddNewQuestIng(long QuestID, System.Collections.Generic.List<VarDataPair> DataList, out bool IsNew) {
            QuestIng questIng = GetQuestIng(QuestID);
            if (questIng != null) {
                IsNew = false;
                return questIng;
            }
            QuestIng newQuestIng = new QuestIng();
            m_QuestIngDataHT.Add(QuestID, newQuestIng);

            IsNew = true;
            return newQuestIng;
        }

        /// <summary>
        /// The ID ranges 153 to 158 and 171 to 182 (both inclusive) count as achievement quests
        /// without any table lookup. Other IDs fall back to CSVDataParser's achievement page check.
        /// </summary>
        public bool IsAchieveQuest(long questID) {
            if (153 <= questID && questID <= 158) {
                return true;
            }
            else if (171 <= questID && questID <= 182) {
                return true;
            }
            else if (CSVDataParser.Instance.IsAchievePageQuest(questID)) {
                return true;
            }
            return false;
        }

        public bool isOnceCompleteQuest(long questID) {
            if (questID == 184 // 가입신청 퀘스트
                || questID == 185) { // 전체 완료하기 버튼 튜토리얼 퀘스트
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the list of quests shown as in progress. It skips achievement quests by ID, the
        /// two once-complete quests, mileage event quests unless the player is a GM, quests whose
        /// QUEST_TYPE is achievement, and quests already in the completed map. The rest go through
        /// StructSort keyed on variable 22807, quest type and quest ID, and only the quest IDs are
        /// returned.
        /// </summary>
        public List<long> GetQuestIngList() {
            System.Collections.Generic.List<long> questList = new System.Collections.Generic.List<long>();
            StructSort sort = new StructSort();
            System.Collections.IDictionaryEnumerator en = m_QuestIngDataHT.GetEnumerator();
            while (en.MoveNext()) {
                long questID = (long)en.Key;
                if (IsAchieveQuest(questID)) {
                    continue;
                }
                if (isOnceCompleteQuest(questID)) {
                    continue;
                }
                long Type = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", questID);
				if( Type == (long)GlobalVar.QuestType.QuestType_MileageEvent && !CSPlayer.Instance.IsGM() ){
					continue;
				}
                
                
                
                // 퀘스트 타입이 업적이면 Quest 리스트에서 뺀다
                if (Type == (long)GlobalVar.QuestType.QuestType_Achievement) {
                    continue;
                }
                // A quest with entries in both maps is treated as completed and left out.
                if (GetQuestCom(questID) == null) {
                    long questState = 0;
                    ((QuestIng)en.Value).GetData(22807, out questState); //complete 먼저 
                    // GetData's return value is ignored here, so a quest with no 22807 value is
                    // sorted with state 0.
                    sort.AddData(questID, questState, Type, questID, 0);
                }
            }
            sort.Sort(false, true, true);
            for (int i = 0; i < sort.GetSize(); i++) {
                LongSortingData curData;
                sort.GetData(i, out curData);
                questList.Add(curData.KeyValue);
            }
            sort.Reset();
            sort = null;
            return questList;

        }

        public QuestIng GetQuestIng(long QuestID) {
            if (m_QuestIngDataHT.ContainsKey(QuestID)) {
                QuestIng quest = m_QuestIngDataHT[QuestID];
                return quest;
            }
            return null;
        }

        public void DeleteQuestIng(long QuestID) {
            if (m_QuestIngDataHT.ContainsKey(QuestID)) {
                m_QuestIngDataHT.Remove(QuestID);

            }
        }

        public UserCommand AddNewUserCommand(long UserCommandID, System.Collections.Generic.List<VarDataPair> DataList, out bool IsNew) {
            UserCommand userCommand = GetUserCommand(UserCommandID);
            if (userCommand != null) {
                IsNew = false;
                return userCommand;
            }
            UserCommand newUserCommand = new UserCommand();
            m_UserCommandDataHT.Add(UserCommandID, newUserCommand);

            IsNew = true;
            return newUserCommand;
        }

        public UserCommand GetUserCommand(long UserCommandID) {
            if (m_UserCommandDataHT.ContainsKey(UserCommandID)) {
                return m_UserCommandDataHT[UserCommandID];
            }
            return null;
        }

        /// <summary>
        /// True only if the quest is in progress and its variable 22807 equals QuestState_Complete.
        /// A quest that is not in m_QuestIngDataHT gives false.
        /// </summary>
        public bool IsQuestCompleteByQuestIng(long QuestID) {
            QuestIng findQuest = GetQuestIng(QuestID);
            if (findQuest != null) {
                long findState = 0;
                findQuest.GetData(22807, out findState);
                if (findState == (long)GlobalVar.QuestState.QuestState_Complete) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the training user commands stored under Training_TimeLine_UNIQUEID + 1 to + 9 of
        /// the player's nation, fetched through CSPlayer rather than this instance. The scan stops
        /// at the first missing slot, so slots after a gap are never checked.
        /// </summary>
        public bool IsTraingingCMD(long CMDID) {
            Nation nation = CSPlayer.Instance.GetPlayerInfo().GetMyNation();
            for (int i = 1; i < 10; i++) {
                UserCommand trainingcmd = nation.GetUserCommand(GlobalVar.Training_TimeLine_UNIQUEID + i);
                if (trainingcmd == null) {
                    break;
                }
                long commandType;
                trainingcmd.GetData(22606, out commandType);
                // Only commands with time left are compared. A finished command is skipped even if
                // its 22604 value equals CMDID.
                if (trainingcmd.IsLeftTime()) {
                    if (CSUtils.IsDebug()) {
                        Debug.Log("현재 훈련 중인 명령어 찾음. ");
                    }
                    long trainingCMDID = 0;
                    trainingcmd.GetData(22604, out trainingCMDID);
                    if (trainingCMDID == CMDID) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the stored troop position with IsNew false, or stores a new empty TroopsPos
        /// under TroopsPosID.
        /// </summary>
        public TroopsPos AddNewTroopsPos(long TroopsPosID, System.Collections.Generic.List<VarDataPair> DataList, out bool IsNew) {
            TroopsPos troopsPos = GetTroopsPos(TroopsPosID);
            if (troopsPos != null) {
                IsNew = false;
                return troopsPos;
            }
            TroopsPos newTroopsPos = new TroopsPos();
            m_TroopsPosDataHT.Add(TroopsPosID, newTroopsPos);

            IsNew = true;
            return newTroopsPos;
        }

        /// <summary>
        /// Returns the 22202 value of whichever entry the dictionary enumerates first, or 0 when
        /// the map is empty. Dictionary does not promise which entry comes first when there are
        /// several.
        /// </summary>
        public long GetFirstTroopsPosID() {
            System.Collections.IDictionaryEnumerator en = m_TroopsPosDataHT.GetEnumerator();
            while (en.MoveNext()) {
                long troopsPosID = 0;
                ((TroopsPos)en.Value).GetData(22202, out troopsPosID);
                return troopsPosID;
            }
            return 0;
        }

        public TroopsPos GetTroopsPos(long TroopsPosID) {
            if (m_TroopsPosDataHT.ContainsKey(TroopsPosID)) {
                return m_TroopsPosDataHT[TroopsPosID];
            }
            return null;
        }

        /// <summary>
        /// Returns the stored building with IsNew false, or stores a new empty UserBuilding under
        /// UserBuildingID.
        /// </summary>
        public UserBuilding AddNewUserBuilding(long UserBuildingID, System.Collections.Generic.List<VarDataPair> DataList, out bool IsNew) {
            UserBuilding userBuilding = GetUserBuilding(UserBuildingID);
            if (userBuilding != null) {
                IsNew = false;
                return userBuilding;
            }
            UserBuilding newUserBuilding = new UserBuilding();
            m_BuildingInfoDataHT.Add(UserBuildingID, newUserBuilding);

            IsNew = true;
            return newUserBuilding;
        }

        public UserBuilding GetUserBuilding(long UserBuildingID) {
            if (m_BuildingInfoDataHT.ContainsKey(UserBuildingID)) {
                return m_BuildingInfoDataHT[UserBuildingID];
            }
            return null;
        }

        /// <summary>
        /// The duplicate check goes through GetFormationPosByUNIQ, which rounds the ID down to a
        /// multiple of ten, but a new entry is stored under FormationPosID exactly as given.
        /// Example: adding 1023 returns an entry keyed 1020 if one exists; otherwise it creates one
        /// keyed 1023.
        /// </summary>
        public FormationPos AddNewFormationPos(long FormationPosID, System.Collections.Generic.List<VarDataPair> DataList, out bool IsNew) {
            FormationPos formationPos = GetFormationPosByUNIQ(FormationPosID);
            if (formationPos != null) {
                IsNew = false;
                return formationPos;
            }
            FormationPos newFormationPos = new FormationPos();
            m_FormationPosDataHT.Add(FormationPosID, newFormationPos);

            IsNew = true;
            return newFormationPos;
        }

        /// <summary>
        /// Rounds the ID down to its multiple of ten, so 1020, 1023 and 1027 all map to key 1020.
        /// C#'s remainder keeps the sign, so -13 becomes -10.
        /// </summary>
        public FormationPos GetFormationPosByUNIQ(long FormationPosID) {
            FormationPosID = FormationPosID - FormationPosID % 10;
            if (m_FormationPosDataHT.ContainsKey(FormationPosID)) {
                return m_FormationPosDataHT[FormationPosID];
            }
            return null;
        }

        //전개 몰에서 출전 몰이 몇개나 있는지 확인한다.
        //0이면  1로 default인 몰 넣어줘야해서. 
        public long GetCountCMDOnFormation(long formationID) {
            // Counts the filled main slots 0 to 8 (values above 0) of the formation. Returns 0
            // when the formation is not found.
            FormationPos myFormationPos = GetFormationPosByUNIQ(formationID);
            if (myFormationPos == null) {
                return 0;
            }
            long returnValue = 0;

            for (int i = 0; i < 9; i++) {
                long cmdID = myFormationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                if (cmdID > 0) {
                    returnValue++;
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Same count over slots 0 to 14, which adds the slots after the first nine.
        /// </summary>
        public long GetTotalCountCMDOnFormation(long formationID)
        {
            FormationPos myFormationPos = GetFormationPosByUNIQ(formationID);
            if (myFormationPos == null)
            {
                return 0;
            }
            long returnValue = 0;

            for (int i = 0; i < 15; i++)
            {
                long cmdID = myFormationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                if (cmdID > 0)
                {
                    returnValue++;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Looks through slots 0 to 8 for a commander whose origin CMD ID equals CMDID, so any copy
        /// of the same base commander matches. Negative slot values are skipped. A zero value is
        /// passed to GetCommander and matches only if a commander is stored under 0. Precondition:
        /// formationID must resolve to a stored formation.
        /// </summary>
        public bool IsCmdInDisposition(long formationID, long CMDID) {
            FormationPos pos = GetFormationPosByUNIQ(formationID);
            for (int i = 0; i < 9; i++) {
                long cmdEID = pos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                if(cmdEID < 0) {
                    continue;
                }
                Commander infoCmd = CSPlayer.Instance.GetCommander(cmdEID);
                if (infoCmd != null) {
                    long originCMDID = infoCmd.GetOriginCMDID();
                    if (originCMDID == CMDID) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns slot values 0 to 8 of the formation currently selected in GUIManager. Zeros are
        /// kept and only negative values are dropped.
        /// </summary>
        List<long> GetSelectedDisPositionCmdIdList() {
            System.Collections.Generic.List<long> cmdIDList = new System.Collections.Generic.List<long>();
            long selFormationPosID = MelbeTra.GUIManager.Instance.GetSelectedFormationID();
            FormationPos formationPos = GetFormationPosByUNIQ(selFormationPosID);
            
            for (int i = 0; i < 9; i++) {
                long cmdEID = formationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                if (cmdEID < 0) {
                    continue;
                }
                cmdIDList.Add(cmdEID);
            }
            return cmdIDList;
        }
        /// <summary>
        /// Same as GetSelectedDisPositionCmdIdList for slots 9 to 11, read by adding nine to the
        /// loop index.
        /// </summary>
        List<long> GetSelectedSupporterCmdIdList()
        {
            System.Collections.Generic.List<long> cmdIDList = new System.Collections.Generic.List<long>();
            long selFormationPosID = MelbeTra.GUIManager.Instance.GetSelectedFormationID();
            FormationPos formationPos = GetFormationPosByUNIQ(selFormationPosID);

            for (int i = 0; i < 3; i++)
            {
                long cmdEID = formationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i+9));
                if (cmdEID < 0)
                {
                    continue;
                }
                cmdIDList.Add(cmdEID);
            }
            return cmdIDList;
        }

        /// <summary>
        /// True when a usable commander has the given origin CMD ID and either a nonzero evolution
        /// value (22184) or an enhance value (22173) of at least reqEnhanceLevel. With the default
        /// of 0, any non-negative enhance value passes.
        /// </summary>
        public bool IsOrigindCmdInMyCmdList(long originCmdID, long reqEnhanceLevel = 0) {
            List<long> cmdEIDList = GetCommanderIDList();
            
            for (int i = 0; i < cmdEIDList.Count; i++) {
                long cmdEID = cmdEIDList[i];

                if (cmdEID < 0) {
                    continue;
                }
                Commander infoCmd = CSPlayer.Instance.GetCommander(cmdEID);
                
                if (infoCmd != null) {
                    if (infoCmd.GetOriginCMDID() == originCmdID) {
                        long enchanceLevel = infoCmd.GetVarValue(22173);
                        long evolutionLevel = infoCmd.GetVarValue(22184);
                        // An evolved commander passes whatever its enhance value is.
                        if(evolutionLevel == 0 && enchanceLevel < reqEnhanceLevel) {
                            continue;
                        }
                        return true;
                    }

                }
            }

            return false;
        }

        /// <summary>
        /// Same test as IsOrigindCmdInMyCmdList, but the commander keyed exceptCMD_EID is left out,
        /// so the question becomes whether another qualifying copy exists.
        /// </summary>
        public bool IsOrigindCmdInMyCmdListExcept_Evolution(long originCmdID, long reqEnhanceLevel, long exceptCMD_EID) {
            List<long> cmdEIDList = GetCommanderIDList();

            for (int i = 0; i < cmdEIDList.Count; i++) {
                long cmdEID = cmdEIDList[i];

                if (cmdEID < 0) {
                    continue;
                }

                if(cmdEID == exceptCMD_EID) {
                    if (CSUtils.IsDebug()) {
                        Debug.Log("IsOrigindCmdInMyCmdListExcept. Same. CMDEID:"+exceptCMD_EID);
                    }
                    continue; //해당 cmd는 건너뛰어야함.
                }
                Commander infoCmd = CSPlayer.Instance.GetCommander(cmdEID);

                if (infoCmd != null) {
                    if (infoCmd.GetOriginCMDID() == originCmdID) {
                        long enchanceLevel = infoCmd.GetVarValue(22173);
                        long evolutionLevel = infoCmd.GetVarValue(22184);
                        if (evolutionLevel == 0 && enchanceLevel < reqEnhanceLevel) {
                            continue;
                        }
                        return true;
                    }

                }
            }

            return false;
        }

        /// <summary>
        /// True when another usable commander, not cmdID itself, shares cmdID's origin CMD ID.
        /// Returns false when cmdID resolves to no commander.
        /// </summary>
        public bool IsCmdInMyListExcept(long cmdID) {
            List<long> cmdEIDList = GetCommanderIDList();

            for (int i = 0; i < cmdEIDList.Count; i++) {
                long cmdEID = cmdEIDList[i];

                if (cmdEID < 0) {
                    continue;
                }
                if (cmdEID == cmdID) {
                    continue;
                }
                Commander infoCmd = CSPlayer.Instance.GetCommander(cmdEID);
                Commander ExceptCmd = CSPlayer.Instance.GetCommander(cmdID);
                
                if (infoCmd != null && ExceptCmd!=null) {
                    if (ExceptCmd.GetOriginCMDID() == infoCmd.GetOriginCMDID()) {
                        return true;
                    }

                }
            }
            return false;
        }

        //해당 CMD의 등급이 내에 1마리라도 있나. 
        public bool IsNoShadowCmdGradeInMyCmdList(long grade) {
            // Looks for a usable commander that IsLock_Commander does not report as locked and
            // whose variable 22157 equals grade.
            List<long> cmdEIDList = GetCommanderIDList();

            for (int i = 0; i < cmdEIDList.Count; i++) {
                long cmdEID = cmdEIDList[i];

                if (cmdEID < 0) {
                    continue;
                }
                Commander infoCmd = CSPlayer.Instance.GetCommander(cmdEID);

                if (infoCmd != null) {
                    if(CSVDataParser.Instance.IsLock_Commander(infoCmd.GetOriginCMDID())) {
                        continue;
                    }

                    if (infoCmd.GetVarValue(22157) == grade) {
                        return true;
                    }
                }
            }

            return false;
        }

        //사실상 Origin이 맞기는 하는데.. forEvolution, 진화 갱신시에는 originCmd가 변한다.
        public bool IsOrigindCmdFormIDInMyCmdList(long originCmdID) {
            // Matches on GetCmdFormID instead of GetOriginCMDID.
            List<long> cmdEIDList = GetCommanderIDList();

            for (int i = 0; i < cmdEIDList.Count; i++) {
                long cmdEID = cmdEIDList[i];
                if (cmdEID < 0) {
                    continue;
                }
                Commander infoCmd = CSPlayer.Instance.GetCommander(cmdEID);

                if (infoCmd != null) {
                    if (infoCmd.GetCmdFormID() == originCmdID) {
                        return true;
                    }

                }
            }

            return false;
        }

        /// <summary>
        /// True as soon as any item's 22303 value equals OriginItemID.
        /// </summary>
        public bool IsItemInMyItemList(long OriginItemID) {
            for (int i = 0; i < m_ItemComponentData.Count; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);
                if (ID == OriginItemID) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the EID of the first item in list order whose 22303 value equals OriginItemID,
        /// or GlobalVar.NonSelectedValue when there is none.
        /// </summary>
        public long GetItemEIDInMyItemList(long OriginItemID) {
            for (int i = 0; i < m_ItemComponentData.Count; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);
                if (ID == OriginItemID) {
                    return item.GetEID();                    
                }
            }
            return GlobalVar.NonSelectedValue;
        }

        //해당 재료아이템을 선택해서 아이템만들기 메뉴에 넣을 수 있는지 확인한다.
        public System.Collections.Generic.List<long> GetList_MaterialItem(long reqItemID) {
            // Returns EIDs of stored items whose ID equals reqItemID and that appear in
            // CSVDataParser's make-material list. A reqItemID of 0 or below returns an empty list
            // without scanning.
            System.Collections.Generic.List<long> itemList = new System.Collections.Generic.List<long>();
            if (reqItemID > 0) {
                for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                    ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                    
                    if(item != null) {
                        long itemID;
                        item.GetData(22303, out itemID);
                        
                        if (CSVDataParser.Instance.ListMakeMaterialItem.Contains(itemID) && itemID == reqItemID) {
                            itemList.Add(item.GetEID());
                        }                        
                    }
                }
            }
            return itemList;
        }

        //황금제단에서 획득가능한 재료인지 확인한다. 
        public System.Collections.Generic.List<long> GetList_GainItem(ItemType itemType, long reqGrade, bool isMultGrade) {
            // Returns EIDs of items of itemType. With isMultGrade, IsAbleToMultiSellOfGrade
            // decides for each item and reqGrade is ignored. Without it, the ITEM_GRADE column
            // must equal reqGrade.
            System.Collections.Generic.List<long> itemList = new System.Collections.Generic.List<long>();
            for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long itemID;
                item.GetData(22303, out itemID);
                ItemType curItemType = CSItemBasicInfo.GetItemType(itemID);
                if (curItemType == itemType) {
                    //장비 타입일 경우만 다중 판매시에 이 코드를 사용하므로 더 좀 봐줘도 될듯. 
                    if (isMultGrade) {
                        if (CSItemBasicInfo.Instance.IsAbleToMultiSellOfGrade(itemID)) {
                            itemList.Add(item.GetEID());
                        }
                    }
                    else {
                        long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
                        if (itemGrade == reqGrade) {
                            
                            itemList.Add(item.GetEID());
                        }
                    }
                }
            }
            return itemList;
        }

        /// <summary>
        /// Returns the 1-based slot number (1 to 15) holding CMDID in the formation. Returns 0 when
        /// CMDID is absent or the formation is missing, so 0 never means the first slot.
        /// </summary>
        public long GetPosIndexOfCommander(long formationID, long CMDID) {
            FormationPos pos = GetFormationPosByUNIQ(formationID);
            if (pos != null) {
                for (int i = 0; i < 15; i++) {
                    long cmdEID = pos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
                    if (cmdEID == CMDID) {
                        return i + 1;
                    }
                }
            }
            else {
                if (CSUtils.IsDebug()) {
                    Debug.LogError("formation is null " +formationID);
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the first item in list order whose 22303 value equals ItemID, or null.
        /// </summary>
        public ItemComponent GetFirstItem(long ItemID) {
            for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);
                if (ItemID == ID) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns every item with that ID in list order. An empty list is returned when none
        /// match, never null.
        /// </summary>
        public System.Collections.Generic.List<ItemComponent> GetItems(long ItemID) {
            System.Collections.Generic.List<ItemComponent> returnComps = new System.Collections.Generic.List<ItemComponent>(); ;
            for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);
                if (ItemID == ID) {
                    returnComps.Add(item);
                }
            }
            return returnComps;
        }

        /// <summary>
        /// Same scan as GetItems, returning item EIDs instead of the items.
        /// </summary>
        public System.Collections.Generic.List<long> GetItemEIDListByItemID(long ItemID) {
            System.Collections.Generic.List<long> returnComps = new System.Collections.Generic.List<long>(); ;
            for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);
                if (ItemID == ID) {
                    returnComps.Add(item.GetEID());
                }
            }
            return returnComps;
        }

        /// <summary>
        /// Returns skill books usable for the given type. ITEM_SKILLBOOK must be nonzero, and
        /// ITEM_USE_CMD_TYPE must be 0 (which passes for any mosType) or equal to mosType.
        /// </summary>
        public System.Collections.Generic.List<long> GetSkillBookItemListByMosType(long mosType) {
            System.Collections.Generic.List<long> returnComps = new System.Collections.Generic.List<long>();
            for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);

                long isSkillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", ID);
                if (isSkillBook == 0) {
                    continue;
                }
                long shopType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_CMD_TYPE", ID);
                if (shopType != 0 && shopType != mosType) {
                    continue;
                }
                returnComps.Add(item.GetEID());
            }
            return returnComps;
        }

        /// <summary>
        /// Returns skill book item EIDs with items of ID CONST_ITEMID_SBEXCHANGE placed at the
        /// front. Each exchange item is inserted at index 0, so several of them end up in reverse
        /// list order ahead of the skill books.
        /// </summary>
        public System.Collections.Generic.List<long> GetSBookAndExchangeItemList() {
            System.Collections.Generic.List<long> returnComps = new System.Collections.Generic.List<long>(); ;
            for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);
                if (ID == GlobalVar.CONST_ITEMID_SBEXCHANGE) {
                    returnComps.Insert(0, item.GetEID());                    
                }
                else {
                    long isSkillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", ID);
                    if (isSkillBook == 0) {
                        continue;
                    }
                    returnComps.Add(item.GetEID());
                }
            }
            return returnComps;
        }

        //황금제단이 1레벨일때는 아무재료도 획득할수없다가 있어서. 아예  0건지 확인
        public bool IsHavingItem() {
            if (m_ItemComponentData.Count > 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches on variable 22302, not 22303, against ItemEID.
        /// </summary>
        public ItemComponent GetItemByEID(long ItemEID) {
            for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22302, out ID);
                if (ItemEID == ID) {
                    return item;
                }
            }
            return null;
        }
        
        public ItemComponent GetItemByID(long itemID)
        {
            for (int i = 0; i < m_ItemComponentData.Count; i++)
            {
                ItemComponent item = m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);
                if (ID == itemID)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// An item is identified by both its ID (22303) and its index value (22304), and both must
        /// match.
        /// </summary>
        public ItemComponent GetItem(long ItemID, long ItemIndex) {
            for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);

                long compIndex;
                item.GetData(22304, out compIndex);
                if (ItemID == ID && ItemIndex == compIndex) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes the first item matching both values. Returning right after RemoveAt means the
        /// shifted positions and the cached max are not used again.
        /// </summary>
        public bool DeleteItem(long ItemID, long ItemIndex) {
            for (int i = 0, max = m_ItemComponentData.Count; i < max; i++) {
                ItemComponent item = (ItemComponent)m_ItemComponentData[i];
                long ID;
                item.GetData(22303, out ID);
                long compIndex;
                item.GetData(22304, out compIndex);
                if (ItemID == ID && ItemIndex == compIndex) {
                    m_ItemComponentData.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        public void DeleteAllItem() {
            m_ItemComponentData.Clear();
        }

        /// <summary>
        /// Looks for a stored item with this ID whose 22304 value equals a 22304 entry in DataList;
        /// if found, it is returned with IsNew false and itemIndex set to that value. Otherwise a
        /// new item is appended with 22303 set to itemID, and itemIndex stays 0.
        /// </summary>
        public ItemComponent AddNewItem(long itemID, System.Collections.Generic.List<VarDataPair> DataList, out bool IsNew, out long itemIndex) {
            itemIndex = 0;
            System.Collections.Generic.List<ItemComponent> tempCompList = GetItems(itemID);
            for(int i = 0 , max= tempCompList.Count; i< max; i ++) {
                ItemComponent TempItem = tempCompList[i];
                for (int j = 0; j < DataList.Count; j++) {
                    VarDataPair varData = (VarDataPair)DataList[j];
                    // Only DataList entries for variable 22304 take part in matching. If DataList
                    // has none, every call creates a new item.
                    if (varData.Var == 22304) {
                        long compIndex;
                        TempItem.GetData(varData.Var, out compIndex);
                        if(compIndex == varData.Value) {
                            itemIndex = compIndex;
                            IsNew = false;
                            return TempItem;
                        }
                    }
                }
            }
            ItemComponent item = new ItemComponent();
            m_ItemComponentData.Add(item);

            item.Update(22303, itemID, out IsNew);

            // Overwrites whatever Update reported, so a newly appended item is always returned as
            // new.
            IsNew = true;
            return item;
        }

        public long NationID
        {
            get { return _nationID; }
            set { _nationID = value; }
        }

        /// <summary>
        /// Applies the pairs through InventoryBase first. Once CSPlayer reports the DB data as
        /// downloaded, it calls Update5293_WIN_GoToWarScenario on the local map once for every pair
        /// with variable 22003; before that only the base update happens.
        /// </summary>
        public override void UpdateDataPair(System.Collections.Generic.List<VarDataPair> DataList) {
            base.UpdateDataPair(DataList);
            if (CSPlayer.Instance.IsDBDataDownLoaded) {
                for (int i = 0; i < DataList.Count; i++) {
                    VarDataPair pair = (VarDataPair)DataList[i];

                    if (pair.Var == 22003) {
                        CSLocalMapViewController.Instance.Update5293_WIN_GoToWarScenario();
                    }

                }
            }
        }

        //출전,전개,지원 에서 활성화된 분대ID만 얻어 오자. 
        //0 normal, 1 = 출전 , 2 = 전개, 3= 지원, 
        public System.Collections.Generic.List<long> GetDisposIDList(int option = 0) {
            // Lists the 22403 values of the formation entries. Option 1 drops values above 1000,
            // option 2 drops values below 1000, and other options keep everything. Only values not
            // ending in 0 are returned. Example: 1023 appears for options 0 and 2, 23 for options
            // 0 and 1, and 1020 never.
            System.Collections.Generic.List<long> posUNIQIDList = new System.Collections.Generic.List<long>();
            System.Collections.IDictionaryEnumerator en = m_FormationPosDataHT.GetEnumerator();
            while (en.MoveNext()) {
                long posUNIQID;
                ((FormationPos)en.Value).GetData(22403, out posUNIQID);
                if (option == 1) {
                    if (posUNIQID > 1000) {
                        continue;
                    }
                }
                else if (option == 2) {
                    if (posUNIQID < 1000) {
                        continue;
                    }
                }
                if (posUNIQID % 10 > 0) {
                    posUNIQIDList.Add(posUNIQID);
                }
            }
            return posUNIQIDList;
        }

        /// <summary>
        /// Adds a formation's key once for each slot (0 to 14) that holds reqCmdID. When that
        /// formation is fin_pc_pos_uniqid or fin_pc_defpos_uniqid and would be left with fewer than
        /// two commanders, the last added key is removed again and isMessage is set to true.
        /// </summary>
        public System.Collections.Generic.List<long> GettCmdInDisposIDList(long reqCmdID, long fin_pc_pos_uniqid, long fin_pc_defpos_uniqid, out bool isMessage) {
            isMessage = false;
            System.Collections.Generic.List<long> posUNIQIDList = new System.Collections.Generic.List<long>();
            int count = 0;
            System.Collections.IDictionaryEnumerator en = m_FormationPosDataHT.GetEnumerator();
            while (en.MoveNext()) {
                long posUNIQID = (long)en.Key;

                FormationPos formationPos = (FormationPos)en.Value;
                int supporterCount = 0;
                bool isSupport = false;
                for (int i = 0; i < 15; i++) {
                    long cmdID = formationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));

                    // supporterCount counts the filled slots 0 to 8, plus one more when reqCmdID
                    // sits in slot 9 or higher. Examples: reqCmdID alone in slot 3 gives 1; alone
                    // in slot 10 gives 1; in slot 3 with another commander in slot 0 gives 2.
                    if (i < 9 && cmdID > 0)
                    {
                        supporterCount++;
                    }

                    if (reqCmdID == cmdID) {
                        posUNIQIDList.Add(posUNIQID);
                        count++;
                        isSupport = true;


                        if (i >= 9)
                        {
                            supporterCount++;
                        }
                    }
                }

                if (isSupport && supporterCount < 2) {
                    //출전, 요새 fin_pc_defpos_uniqid=0 return;
                    //ex)출전,요새 이므로 리턴고 삭제한다. 
                    if (posUNIQID == fin_pc_pos_uniqid || posUNIQID == fin_pc_defpos_uniqid) {
                        // Only the most recent key is removed, which is this formation's key when
                        // reqCmdID occurs once in it.
                        posUNIQIDList.RemoveAt(posUNIQIDList.Count - 1);
                        isMessage = true;
                    }
                    
                }
            }
            return posUNIQIDList;
        }

        /// <summary>
        /// A commander counts as mix material only if it passes all of these checks. Its origin ID
        /// is not 564 or 581, and it is not locked. cmdID has no equipped item, is not already
        /// added to the mix, is not training and is not placed in any formation. Variables 22173
        /// and 22184 are 0, 22165 is at most 1 and 22183 is at most 0. Its grade is not above
        /// GlobalVar.COMMANDER_GRADE.E.
        /// </summary>
        bool IsMixable(Commander commander, long cmdID, long grade) {

            if (commander.GetOriginCMDID() == 564 || commander.GetOriginCMDID() == 581) {
                return false;
            }

            if(CSVDataParser.Instance.IsLock_Commander(commander.GetOriginCMDID())){                
                return false;
            }
            if (CSPlayer.Instance.IsEquipedItem(cmdID)) {
                return false;
            }
            if (MelbeTra.GUIManager.Instance.GuiUtil.IsAlreadyAddedOnMix(cmdID)) {
                return false;
            }

            //트레이딩 강화 중인 장군 
            if (CSPlayer.Instance.IsTraingingCMD(cmdID)) {
                return false;
            }

            // 출전/전개/지원에 배치된 CMD
            if (CSPlayer.Instance.IsCMDInAllPos(cmdID)) {
                return false;
            }

            long chucnCount;
            commander.GetData(22173, out chucnCount);
            if (chucnCount > 0) {
                return false;
            }
            long trade_count;
            commander.GetData(22184, out trade_count);
            if (trade_count > 0) {
                return false;
            }
            long chuncCount;
            commander.GetData(22165, out chuncCount);
            if (chuncCount > 1) {
                return false;
            }
            long trainCount;
            commander.GetData(22183, out trainCount);
            if (trainCount > 0) {
                return false;
            }
            if (grade > (int)GlobalVar.COMMANDER_GRADE.E) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Maps a filter type onto one test. CST_Mixable reuses IsMixable, and any unlisted filter
        /// value rejects every commander.
        /// </summary>
        bool isAddableCmdFilter(global::GUIUtils.CommanderFilterType filterType, Commander commander, long cmdID, long originCmdID, long grade) {
            switch (filterType) {
                case global::GUIUtils.CommanderFilterType.CST_All:
                    return true;
                case global::GUIUtils.CommanderFilterType.CST_Resolution:
                    return CSVDataParser.Instance.IsContains_GaResoutionMaterial(originCmdID);
                case global::GUIUtils.CommanderFilterType.CST_NoResolution:
                    return (!CSVDataParser.Instance.IsContains_GaResoutionMaterial(originCmdID));
                case global::GUIUtils.CommanderFilterType.CST_Disposition:
                    return CSPlayer.Instance.IsCMDInAllPos(cmdID);
                case global::GUIUtils.CommanderFilterType.CST_EquipItem:
                    return commander.IsEquipedItem();
                case global::GUIUtils.CommanderFilterType.CST_Mixable:
                    return IsMixable(commander, cmdID, grade);
                default:
                    return false;

            }
        }

        /// <summary>
        /// Returns usable commanders whose level (22105) is at least limitLevel and that pass
        /// filterType. When fieldName is given, the commander must also have a positive value in
        /// that Commander2 column. Sort keys: whether it is the leader, then level (CST_LevelGrade)
        /// or grade (CST_GradeLevel), then origin CMD ID. Any other sortingType adds nothing, so
        /// the result is empty.
        /// </summary>
        public System.Collections.Generic.List<long> GetCommanderIDList(global::GUIUtils.CommanderSortingType sortingType, global::GUIUtils.CommanderFilterType filterType, string fieldName, long limitLevel = 0) {
            System.Collections.Generic.List<long> commanderList = new System.Collections.Generic.List<long>();
            long mainCmdID = CSPlayer.Instance.GetLeaderCommander();
            StructSort sort = new StructSort();
            int count = 0;
            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
            
            while (en.MoveNext()) {
                long cmdID = (long)en.Key;
                Commander command = (Commander)m_CommanderData[cmdID];
                if (command.IsUsable()) {
                    long isMainCommand = 0;                    
                    if (mainCmdID == cmdID) {
                        isMainCommand = 1;
                    }
                    long level = command.GetVarValue(22105);
                    if(level < limitLevel) {
                        continue;
                    }
                    long grade = command.GetVarValue(22157);
                    long originCmdID = command.GetOriginCMDID();
                    
                    if(!isAddableCmdFilter(filterType, command, cmdID, originCmdID, grade)) {
                        continue;
                    }
                    // A null fieldName skips this table filter.
                    if (fieldName != null) {
                        long isValueTrue = CSVDataParser.Instance.GetCSVIntData("Commander2", fieldName, originCmdID);
                        if(isValueTrue <= 0) {
                            continue;
                        }
                    }
                    if (sortingType == global::GUIUtils.CommanderSortingType.CST_LevelGrade) {
                        sort.AddData(cmdID, isMainCommand, level, originCmdID, 0);
                    }
                    else if (sortingType == global::GUIUtils.CommanderSortingType.CST_GradeLevel) {
                        sort.AddData(cmdID, isMainCommand, grade, originCmdID, 0);
                    }
                    count++;
                }
            }
            // StructSort decides the order. The list is then filled from each entry's KeyValue,
            // and the sort is reset.
            sort.Sort(false);
            
            for (int i = 0; i < sort.GetSize(); i++) {
                LongSortingData curData;
                sort.GetData(i, out curData);
                commanderList.Add(curData.KeyValue);
            }
            sort.Reset();
            return commanderList;
        }

        /// <summary>
        /// The result is unsorted and follows dictionary order. A commander must pass filterType,
        /// have a grade (22157) equal to Grade and pass IsMixable, so with CST_Mixable the mix
        /// checks run twice.
        /// </summary>
        public System.Collections.Generic.List<long> GetMixableCommanderIDList(global::GUIUtils.CommanderFilterType filterType, int Grade) {
            System.Collections.Generic.List<long> commanderList = new System.Collections.Generic.List<long>();

            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();

            while (en.MoveNext()) {
                long cmdID = (long)en.Key;
                Commander command = (Commander)m_CommanderData[cmdID];
                if (command.IsUsable()) {
                    long grade = command.GetVarValue(22157);
                    long originCmdID = command.GetOriginCMDID();

                    if (!isAddableCmdFilter(filterType, command, cmdID, originCmdID, grade)) {
                        continue;
                    }

                    if (grade == Grade && IsMixable(command, cmdID, grade)) {
                        commanderList.Add(cmdID);
                    }
                }
            }
            return commanderList;
        }

        //return commander EID
        public System.Collections.Generic.List<long> GetCommanderIDList() {
            // Returns the keys of usable commanders in dictionary order. Several queries above,
            // and GetCommanderCount, build on this list.
            System.Collections.Generic.List<long> commanderList = new System.Collections.Generic.List<long>();
            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
            while (en.MoveNext()) {
                long cmdID = (long)en.Key;
                Commander command = (Commander)m_CommanderData[cmdID];

                if (command.IsUsable()) {
                    commanderList.Add(cmdID);
                }
            }
            return commanderList;
        }

        //쉐도우 제외제련 장군 명단 
        public System.Collections.Generic.List<long> GetNoShadowCommanderIDList() {

            // Returns usable commanders that are unlocked and have CMD_REQ_TRADE 0, sorted by
            // grade then level.
            StructSort sort = new StructSort();

            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
            while (en.MoveNext()) {
                long cmdEID = (long)en.Key;
                Commander command = (Commander)m_CommanderData[cmdEID];

                if (command.IsUsable()) {
                    long ID = command.GetOriginCMDID();
                    bool CS_lock = CSVDataParser.Instance.IsLock_Commander(ID);
                    long enhanceType = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_TRADE", ID);

                    // && binds tighter than ||, so for a GM every usable commander is included
                    // regardless of the lock and trade tests.
                    if (!CS_lock && enhanceType == 0 || CSPlayer.Instance.IsGM()) {
                        long CMDGrade = command.GetVarValue(22157);
                        long CMDLevel = command.GetVarValue(22105);
                        sort.AddData(cmdEID, CMDGrade, CMDLevel, 0, 0);
                    }
                }
            }
            sort.Sort(false);
            List<long> commanderList = new List<long>();
            for (int i = 0; i < sort.GetSize(); i++) {
                LongSortingData curData;
                sort.GetData(i, out curData);
                commanderList.Add(curData.KeyValue);
            }
            sort.Reset();

            return commanderList;
        }
        /// <summary>
        /// Returns usable commanders sorted by grade (22157), then by 22173 plus the evolution
        /// bonus, then by level (22105).
        /// </summary>
        public System.Collections.Generic.List<long> GetMasteryCommanderIDList() {
            StructSort sort = new StructSort();

            List<long> commanderList = new List<long>();
            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
            while (en.MoveNext()) {
                long cmdEID = (long)en.Key;
                Commander command = (Commander)m_CommanderData[cmdEID];

                if (command.IsUsable()) {
                    long myGradeP1;
                    long myLevel;
                    long myEvolutionP1;
                    //흥행등급 + exp + 진화단계, 레벨
                    long CMDGrade = command.GetVarValue(22157);
                    command.GetData(22173, out myGradeP1);
                    command.GetData(22184, out myEvolutionP1);
                    long evolutionP1 = 0;
                    if (myEvolutionP1 > 0) {
                        // Multiplying by 11 (ten times plus itself) weights evolution. With 22184
                        // = 2 and 22173 = 5 the second key is 22 + 5 = 27. A value of zero adds
                        // nothing.
                        evolutionP1 = myEvolutionP1 * 10 + myEvolutionP1;
                    }
                    command.GetData(22105, out myLevel);
                    sort.AddData(cmdEID, CMDGrade, myGradeP1 + evolutionP1, myLevel, 0);
                    
                }
            }
            sort.Sort(false);
            for (int i = 0; i < sort.GetSize(); i++) {
                LongSortingData curData;
                sort.GetData(i, out curData);
                long CMDEID = curData.KeyValue;
                commanderList.Add(CMDEID);
            }
            sort.Reset();
            return commanderList;
        }

        /// <summary>
        /// Collects unlocked usable commanders that IsGaResolution_Mat accepts for the given
        /// resolution. Non-disposition matches are appended at once, in dictionary order, using
        /// GetCMDID(). Disposition matches go through StructSort (grade, level, origin ID) and are
        /// appended after them by key.
        /// </summary>
        public List<long> GetGAResolutionMaterialList(CSGaResolution resolution) {
            System.Collections.Generic.List<long> commanderList = new System.Collections.Generic.List<long>();
            StructSort sort = new StructSort();
            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
            while (en.MoveNext()) {

                long cmdEID = (long)en.Key;
                Commander command = (Commander)m_CommanderData[cmdEID];

                if (command.IsUsable()) {
                    long cmdID = command.GetOriginCMDID();
                    if(CSVDataParser.Instance.IsLock_Commander(cmdID)) {
                        continue;
                    }

                    long grade = command.GetVarValue(22157);
                    bool isDisposition;


                    if (CSVDataParser.Instance.IsGaResolution_Mat(resolution, cmdID, grade, out isDisposition)) {
                        if (isDisposition) {
                            sort.AddData(cmdEID, grade, command.GetVarValue(22105), cmdID, 0);
                        }
                        else {
                            commanderList.Add(command.GetCMDID());

                        }
                    }
                }
            }


            sort.Sort(false);
            for (int i = 0; i < sort.GetSize(); i++) {
                LongSortingData curData;
                sort.GetData(i, out curData);
                commanderList.Add(curData.KeyValue);
            }


            sort.Reset();
            return commanderList;
        }

        /// <summary>
        /// Same layout as GetGAResolutionMaterialList, but uses IsMosSpecial_Mat and adds an
        /// enhance requirement: unevolved commanders need a 22173 value of at least Enchancelevel.
        /// </summary>
        public List<long> GetMosSpecialMaterialList(CSGaResolution resolution, long Enchancelevel) {
            System.Collections.Generic.List<long> commanderList = new System.Collections.Generic.List<long>();
            StructSort sort = new StructSort();
            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
            while (en.MoveNext()) {

                long cmdEID = (long)en.Key;
                Commander command = (Commander)m_CommanderData[cmdEID];

                if (command.IsUsable()) {
                    long cmdID = command.GetOriginCMDID();
                    if (CSVDataParser.Instance.IsLock_Commander(cmdID)) {
                        continue;
                    }
                    long grade = command.GetVarValue(22157);

                    //재료 체크
                    long enhanceLevel = command.GetVarValue(22173);
                    long evolutionLevel = command.GetVarValue(22184);
                    if (evolutionLevel == 0 && enhanceLevel < Enchancelevel) {
                        continue;
                    }

                    bool isDisposition;

                    if (CSVDataParser.Instance.IsMosSpecial_Mat(resolution, cmdID, grade, out isDisposition)) {
                        if (isDisposition) {
                            sort.AddData(cmdEID, grade, command.GetVarValue(22105), cmdID, 0);
                        }
                        else {
                            commanderList.Add(command.GetCMDID());
                        }
                    }
                }
            }


            sort.Sort(false);
            for (int i = 0; i < sort.GetSize(); i++) {
                LongSortingData curData;
                sort.GetData(i, out curData);
                commanderList.Add(curData.KeyValue);
            }


            sort.Reset();
            return commanderList;
        }


        /// <summary>
        /// Asks each commander in turn, through Commander.GetItemByEID, for ItemEID and returns the
        /// first item found. Returns null when no commander holds it.
        /// </summary>
        public ItemComponent GetItemInCMDByEID(long ItemEID) {
            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
            while (en.MoveNext()) {
                ItemComponent item = ((Commander)en.Value).GetItemByEID(ItemEID);
                if (item != null) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search, returning the key of the commander that holds the item, or
        /// GlobalVar.NonSelectedValue.
        /// </summary>
        public long GetCmdIDInCmdByEID(long ItemEID) {
            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
            while (en.MoveNext()) {
                long CommandID = (long)en.Key;
                Commander curCMD = (Commander)m_CommanderData[CommandID];
                ItemComponent item = curCMD.GetItemByEID(ItemEID);
                if (item != null) {
                    return CommandID;
                }
            }
            return GlobalVar.NonSelectedValue;
        }

        /// <summary>
        /// Same search, returning the commander itself, or null.
        /// </summary>
        public Commander Find_CommanderInCmdByItemEID(long ItemEID) {
            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
            while (en.MoveNext()) {
                long CommandID = (long)en.Key;
                Commander curCMD = (Commander)m_CommanderData[CommandID];
                ItemComponent item = curCMD.GetItemByEID(ItemEID);
                if (item != null) {
                    return curCMD;
                }
            }
            return null;
        }

        /// <summary>
        /// Counts usable commanders only, through GetCommanderIDList.
        /// </summary>
        public long GetCommanderCount()
        {
            List<long> cmdList = GetCommanderIDList();
            if (cmdList != null)
            {
                return cmdList.Count;
            }
            return 0;
        }
        
        /// <summary>
        /// Unlike the other commander lists, this one does not test IsUsable. It keeps commanders
        /// whose GetUseState equals cmdUseState and sorts their keys ascending.
        /// </summary>
        public List<long> GetStoreCommanderIDList(long cmdUseState) {
            System.Collections.Generic.List<long> commanderList = new System.Collections.Generic.List<long>();            
            System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();            
            
            while (en.MoveNext()) {
                long cmdID = (long)en.Key;
                Commander command = (Commander)m_CommanderData[cmdID];
                if (command.GetUseState() == cmdUseState) {
                    commanderList.Add(cmdID);
                }
            }
            commanderList.Sort();
            return commanderList;
        }

        public void DeleteAllCommander() {
            m_CommanderData.Clear();
        }

        public bool DeleteCommander(long commanderID) {
            if (m_CommanderData.ContainsKey(commanderID)) {
                m_CommanderData.Remove(commanderID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks a random position among all stored commanders, usable or not, and returns null
        /// when the map is empty. Unity's integer Random.Range excludes its upper bound, so rand
        /// runs from 0 to count-1 and the loop returns the entry at that position. With 3
        /// commanders and rand 2, the third enumerated commander is returned.
        /// </summary>
        public Commander GetRandomCommander() {
            int count = m_CommanderData.Count;
            if (count>0) {
                int rand = UnityEngine.Random.Range(0, count);
                int number = 0;
                System.Collections.IDictionaryEnumerator en = m_CommanderData.GetEnumerator();
                while (en.MoveNext()) {
                    if (number >= rand) {
                        return ((Commander)en.Value);
                    }
                    number++;
                }
            }
            return null;
        }

        public Commander GetCommander(long commanderID) {
            if (m_CommanderData.ContainsKey(commanderID)) {
                Commander Commander = m_CommanderData[commanderID];
                return Commander;
            }
            return null;
        }
       
        /// <summary>
        /// Returns the stored commander with IsNew false, or stores a new empty Commander under
        /// commandID.
        /// </summary>
        public Commander AddNewCommander(long commandID, out bool IsNew) {
            if (m_CommanderData.ContainsKey(commandID)) {
                IsNew = false;
                return GetCommander(commandID);
            }

            Commander newCommand = new Commander();
            m_CommanderData.Add(commandID, newCommand);            

            IsNew = true;
            return newCommand;

        }

        public Halidom GetHalidom(long halidomID) {
            if (m_HalidomDataHT.ContainsKey(halidomID)) {
                return m_HalidomDataHT[halidomID];
            }
            return null;
        }
        /// <summary>
        /// Returns all halidom IDs sorted ascending.
        /// </summary>
        public List<long> GetHalidomList() {
            System.Collections.Generic.List<long> HalidomList = new System.Collections.Generic.List<long>();
            System.Collections.IDictionaryEnumerator en = m_HalidomDataHT.GetEnumerator();
            while (en.MoveNext()) {
                HalidomList.Add((long)en.Key);
            }
            HalidomList.Sort();
            return HalidomList;
        }

        /// <summary>
        /// Returns stored IDs strictly above HalidomSetID and at most HalidomSetID +
        /// CONST_MAX_BALLIDOMCOUNT. The set ID itself is excluded.
        /// </summary>
        public List<long> GetHalidomSetList(long HalidomSetID) {
            System.Collections.Generic.List<long> HalidomList = GetHalidomList();
            List<long> HalidomSetList = new List<long>();
            long halidomMaxCount = HalidomSetID + GlobalVar.CONST_MAX_BALLIDOMCOUNT;
            for (int i = 0; i < HalidomList.Count; i++) {
                long halidomID = HalidomList[i];
                if (halidomID > HalidomSetID && halidomID <= halidomMaxCount) {
                    HalidomSetList.Add(halidomID);
                }
            }
            HalidomSetList.Sort();
            return HalidomSetList;
        }

        /// <summary>
        /// Counts the same range as GetHalidomSetList without building the filtered list.
        /// </summary>
        public long GetHalidomSetCount(long HalidomSetID) {
            System.Collections.Generic.List<long> HalidomList = GetHalidomList();
            long count = 0;
            long halidomMaxCount = HalidomSetID + GlobalVar.CONST_MAX_BALLIDOMCOUNT;
            for (int i = 0; i < HalidomList.Count; i++) {
                if (HalidomList[i] > HalidomSetID && HalidomList[i] <= halidomMaxCount) {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the stored halidom with IsNew false, or stores a new empty Halidom under
        /// halidomID.
        /// </summary>
        public Halidom AddNewHalidom(long halidomID, out bool IsNew) {
            if (m_HalidomDataHT.ContainsKey(halidomID)) {
                IsNew = false;
                return GetHalidom(halidomID);
            }

            Halidom newHalidom = new Halidom();
            m_HalidomDataHT.Add(halidomID, newHalidom);

            IsNew = true;
            return newHalidom;
        }

        public bool DeleteHalidom(long halidomID) {
            if (m_HalidomDataHT.ContainsKey(halidomID)) {
                m_HalidomDataHT.Remove(halidomID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empties only the reputation map, logging before and after in debug builds.
        /// </summary>
        public void InitReputation() {
            if (CSUtils.IsDebug()) {
                Debug.Log("Init Reputation Data ");
            }
            m_ReputationDataHT.Clear();
            if (CSUtils.IsDebug()) {
                Debug.Log("After Reputation Data " + m_ReputationDataHT.Count);
            }

        }

        /// <summary>
        /// Returns the existing entry with IsNew false, with a debug log, or stores a new
        /// CSReputation.
        /// </summary>
        public CSReputation AddReputation(long id, out bool IsNew) {
            if (m_ReputationDataHT.ContainsKey(id)) {
                if (CSUtils.IsDebug()) {
                    Debug.Log("CSReputation Already Exist" + id);
                }
                IsNew = false;
                return m_ReputationDataHT[id];
            }

            CSReputation newEffect = new CSReputation();
            m_ReputationDataHT.Add(id, newEffect);

            IsNew = true;
            return newEffect;
        }

        public CSReputation GetReputation(long id) {
            if (m_ReputationDataHT.ContainsKey(id)) {
                return m_ReputationDataHT[id];
            }
            return null;
        }
        public bool DeleteReputation(long id) {
            if (m_ReputationDataHT.ContainsKey(id)) {
                m_ReputationDataHT.Remove(id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when a reputation entry exists for id and its variable 21604 is positive.
        /// </summary>
        public bool IsOnMosSpecial(long id) {
            if (m_ReputationDataHT.ContainsKey(id)) {
                long mosSpecialCount = 0;
                //Effect Tyype
                mosSpecialCount = m_ReputationDataHT[id].GetVarValue(21604);
                if (mosSpecialCount > 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rounds halidomID down to its tens to get the set ID, then checks whether the set has
        /// exactly CONST_MAX_BALLIDOMCOUNT pieces. Example: 347 gives set 340, which counts stored
        /// IDs above 340 up to 340 plus the constant.
        /// </summary>
        public bool IsAllCollectHalidomPieces(long halidomID) {
            long halidomStartID = halidomID / 10 * 10;
            long slidomCount = GetHalidomSetCount(halidomStartID);
            
            if (slidomCount == GlobalVar.CONST_MAX_BALLIDOMCOUNT) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Checks the sets starting at 10, 20, 30, 40, 50 and 60 and returns true as soon as one
        /// holds exactly CONST_MAX_BALLIDOMCOUNT pieces. It returns false only when none of the six
        /// does.
        /// </summary>
        public bool IsAllCollectHalidom() {
            int i = 0;
            int j = 1;
            for (; i < 6; i++) {
                long halidomStartID = 10 * j;
                long slidomCount = GetHalidomSetCount(halidomStartID);

                if (slidomCount == GlobalVar.CONST_MAX_BALLIDOMCOUNT) {
                    return true;
                }
                j++;
            }
            return false;
        }
    }
}

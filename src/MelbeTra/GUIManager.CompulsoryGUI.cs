/*
 * Fills and reacts to list-style GUI controls in a partial GUI manager. A name-keyed dispatcher
 * picks the refill routine for a texture table, and the drop-down, slider and table-click handlers
 * also choose their branch by matching the control's name string. Tables are refilled in a fixed
 * order: init, one AddData per row, then ReMakeTable. After that, some routines resize the parent
 * window or select a row. A group of methods builds the item-comparison tooltip, where the
 * selected commander, the item found by its EID and a level check decide what is compared.
 * OpenSubMenu clears shared pop-up windows before switching which side panel is open.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Routes a texture table to its refill routine by exact match on table.name. A name with
        /// no branch falls through to the empty else, so that table is only reset. KeyVarName and
        /// KeyValue are forwarded unchanged to the routines that take them. Some branches instead
        /// cast KeyVarName to GUITAB or read their keys from the parent window or from drop-downs.
        /// </summary>
        private void UpdateContentsTextureTable( BitTextureTable table, long KeyVarName, long KeyValue )
        {
            // Runs before every branch, including the no-match case, so each refill routine starts
            // from a reset image state.
            table.ResetImageDataAll();
            // Order matters only where names repeat; each name here appears in one condition, so
            // the first match is the only match.
            if (table.name == "5202_TXT_Gear")
                // 무기 - 창고
                Update5202_TXT_Gear(table);
            else if (table.name == "5554_TXT_DetailItemList")
                // 지휘관 상세정보 무기 List 5554->5548
                Update5554_TXT_DetailItemList(KeyValue, table, GUIUtils.CommanderEquipType.Item);
            else if (table.name == "5554_TXT_DetailGemList")
                // 지휘관 상세정보 Gem List 5554->5548
                Update5554_TXT_DetailItemList(KeyValue, table, GUIUtils.CommanderEquipType.Jewel);
            else if (table.name == "5261_TST_GeneralGoods")
                // 기병 상세정보 기병 물품창 List
                Update5261_TST_GeneralGoods(KeyValue, table);
            else if (table.name == "5261_TST_ItemGoods")
                // 기병 상세정보 무기 Item List
                Update5261_TST_ItemGoods(KeyValue, table);
            else if (table.name == "5261_TST_Resource")
                // 기병 상세정보 Resource List
                Update5261_TST_Resource(KeyValue, table);
            else if (table.name == "5556_TST_GeneralGoods")
                // 무기 슬롯  5556 - TST_GeneralGoods
                Update_5556_TST_GeneralGoods(table);
            else if (table.name == "5556_TST_ItemGoods")
                // 무기 슬롯  5556 - 보석 보유량
                Update_5556_TST_ItemGoods(table);
            else if (table.name == "5538_TST_MOS")
                // 용병술 슬롯
                Update_5538_TST_MOS(table);
            else if (table.name == "5538_TST_SubMos")
                // 부용병술 슬롯
                Update_5538_TST_SubMos(table);
            else if (table.name == "5292_TST_MOS")
                // 용병술 슬롯
                Update_5292_TST_MOS(table);
            else if (table.name == "5292_TST_SubMos")
                // 부용병술 슬롯
                Update_5292_TST_SubMos(table);
            else if (table.name == "5544_TXT_Banner")
                // 군단정보 - 멤버 정보
                Update_5544_TXT_Banner(table, PageDataInven.RequestPageType.RPType_Refresh);
            else if (table.name == "5554_TXT_General")
                // 보유 지휘관
                Update_5554_TXT_General(table);
            else if (table.name == "5554_TST_Disposition")
                //지휘관 배치
                Update_5554_TST_Disposition(table, KeyValue);
            else if (table.name == "5554_TXT_Traning")
                //훈련하기
                Update_5554_TXT_Traning(table);
            else if (table.name == "5201_TXT_BildUp")
                //강화하기
                Update_5201_TXT_BildUp(table, KeyValue);
            else if (table.name == "5555_TXT_PubSlot")
                // 건물, 병사 생산 - 편성
                Update5555_TXT_PubSlot(table);
            else if (table.name == "5555_TXT_OfficePubSlot")
                Update5555_TXT_OfficePubSlot(table);
            else if (table.name == "5557_TXT_MailBox")
                //우편함
                Update5557_TXT_MailBox(table, KeyValue);
            else if (table.name == "5367_TXT_Gear")
            {
                // 상점 - 전술골드 리스트
                BitWindow win      = GetWindow(table);
                // The shop list is filtered by the two drop-downs currently selected on the
                // table's window rather than by KeyValue, which this branch does not pass on.
                long      moneyKey = win.GetSelectedDownListValue("5367_DDL_TypeFilter_01");
                long      itemType = win.GetSelectedDownListValue("5367_DDL_TypeFilter_02");

                // Passes RPType_Refresh, the same request type used by the other paged lists in
                // this chain such as the 5375, 5544 and 5524 tables.
                Update5367_TXT_Gear(table, KeyVarName, moneyKey, itemType, PageDataInven.RequestPageType.RPType_Refresh);
            }
            else if (table.name == "5375_TXT_Gear")
                // 컵 상점 아이템 리스트 업데이트
                Update_5375_TXT_Gear(table, KeyVarName, KeyValue, PageDataInven.RequestPageType.RPType_Refresh);
            else if (table.name == "5366_TXT_AllKind")
                // 상점 - 기물 - 전체 품목
                Update_5366_TXT_AllKind(table, KeyVarName, KeyValue);
            else if (table.name == "5362_TXT_KindOfGem")
                // 보석상점 보석리스트
                Update_5362_TXT_KindOfGem(table, (GUITAB)KeyVarName, KeyValue);
            else if (table.name == "5362_TXT_MaterialItemList")
                //재료보유리스트
                Update_5362_TXT_MaterialItemList(table, KeyValue);
            else if (table.name == "5362_TXT_PieceItemList")
                //재료조각리스트
                Update_5362_TXT_PieceItemList(table);
            else if (table.name == "5362_TXT_HoldingGem")
                //보유보석리스트
                Update_5362_TXT_HoldingGem(table);
            else if (table.name == "5361_TXT_KindOfCmd")
                // 주장상점
                Update_5361_TXT_KindOfCmd(table);
            else if (table.name == "5559_TXT_BufProperty")
                Update_5559_TXT_BufProperty(table);
            else if (table.name == "5139_TXT_MissionViewList")
                //미션리스트
                Update_5139_TXT_MissionViewList(table);
            else if (table.name == "5540_TXT_PublicizeList")
                Update_5540_TXT_PublicizeList(table);
            else if (table.name == "5540_TXT_MemberList")
                Update_5540_TXT_MemberList(table);
            else if (table.name == "5540_TXT_ApplicantList")
                Update_5540_TXT_ApplicantList(table);
            else if (table.name == "5540_TXT_EstablishmentUse")
                Update_5540_TXT_EstablishmentUse(table);
            else if (table.name == "5540_TXT_Items")
                Update_5540_TXT_Items(table);
            else if (table.name == "5420_TXT_VassalLst")
                //군단정보,지방징수 속령리스트
                Update_5420_TXT_VassalLst(table);
            else if (table.name == "5565_TXT_PlayerBuffList")
                //관직 확인
                Update_5565_TXT_PlayerBuffList(table, KeyValue);
            else if (table.name == "5421_TXT_HalidomSet")
                Update_5421_TXT_HalidomSet(table, KeyValue);
            else if (table.name == "5325_TXT_CompeteList")
                Update_5325_TXT_CompeteList(table);
            else if (table.name == "5325_TXT_SeriesOfVictories")
                Update_5325_TXT_SeriesOfVictories(table);
            else if (table.name == "5335_TXT_DayEventList")
                Update_5335_TXT_DayEventList(table);
            else if (table.name == "5150_TXT_ServerTypeList")
                Update_5150_TXT_ServerTypeList(table);
            else if (table.name == "5577_TXT_CmdKind")
                Update_5577_TXT_CmdKind(table);
            else if (table.name == "5577_TXT_ItemKind")
                Update_5577_TXT_ItemKind(table);
            else if (table.name == "5580_TXT_ApplicantList")
                // 공성전 지원부대 리스트
                Update_5580_TXT_ApplicantList(table);
            else if (table.name == "5580_TXT_ParticipantList")
                // 공성전 참전부대 리스트
                Update_5580_TXT_ParticipantList(table);
            else if (table.name == "5580_TXT_GRankList")
                // 군단 랭킹리스트
                Update_5580_TXT_GRankList(table);
            else if (table.name == "5102_TXT_BanUserList")
                // 참가 거부 리스트
                Update_5102_TXT_BanUserList(table);
            else if (table.name == "5341_TXT_AddComepnItem")
                // 부족한 용병술 리스트
                Update_5341_TXT_AddComepnItem(table, KeyValue);
                else if (table.name == "6018_TXT_AddComepnItem")
                    // 부족한 용병술 리스트
                    Update_6018_TXT_AddComepnItem(table, KeyValue);
            else if (table.name == "5524_TXT_RoomList")
                // 방 목록
                Update_5524_TXT_RoomList(table, PageDataInven.RequestPageType.RPType_Refresh);
            else if (table.name == "5592_TXT_AchieveItemList")
                // 성과급 - 보급품
                Update_5592_TXT_AchieveItemList(table);
            else if (table.name == "5592_TXT_AchieveCmdList")
                // 성과급 - 용병술
                Update_5592_TXT_AchieveCmdList(table);
            else if (table.name == "5751_TXT_AchieveItemList")
                // 성과급 - 보급품
                Update_5751_TXT_AchieveItemList(table);
            else if (table.name == "5751_TXT_AchieveCmdList")
                // 성과급 - 용병술
                Update_5751_TXT_AchieveCmdList(table);
            else if (table.name == "5589_TXT_ReqGoldList")
                //건설 요구금 리스트
                Update_5589_TXT_ReqGoldList(table);
            else if (table.name == "5173_TXT_Support")
                // 전투 연합 정보 업데이트
                CSBattleObjectMgr.Instance.Update_BattleUI_TXT_Support(table, SGDirection.LEFT);
            else if (table.name == "5174_TXT_Support")
                // 전투 연합 정보 업데이트
                CSBattleObjectMgr.Instance.Update_BattleUI_TXT_Support(table, SGDirection.RIGHT);
            else if (table.name == "5593_TXT_CompenIntrodList")
                // 보상 소개
                Update_5593_TXT_CompenIntrodList(table);
            else if (table.name == "5593_TXT_CompensRecommList")
                // 보상 인증
                Update_5593_TXT_CompensRecommList(table);
            else if (table.name == "5593_TXT_RecommUserList")
                // 추천 인증
                Update_5593_TXT_RecommUserList(table);
            else if (table.name == "5596_TXT_MaterialItemList")
                Update_5596_TXT_MaterialItemList(table);
            else if (table.name == "5596_TXT_PieceItemList")
                Update_5596_TXT_PieceItemList(table);
            else if (table.name == "5597_TXT_MakingSlotList")
                Update_5597_TXT_MakingSlotList(table, KeyValue);
            else if (table.name == "5597_TXT_MaterialItemList")
                Update_5597_TXT_MaterialItemList(table, KeyValue);
            else if (table.name == "5510_TXT_GDungeonList")
                // 군단 던전
                Update_5510_TXT_GDungeonList(table, KeyValue);
            else if (table.name == "5510_TXT_RankList")
                // 군단 던전 랭킹리스트
                Update_5510_TXT_RankList(table);
            else if (table.name == "5510_TST_MOS")
                // 군단 던전 용병술 설정
                Update_5510_TST_MOS(table, KeyValue);
            else if (table.name == "5550_TXT_ChatingChannelList")
                Update_5550_TXT_ChatingChannelList(table);
            else if (table.name == "5600_TXT_GoldBtnList")
                Update_5600_TXT_GoldBtnList(table, KeyVarName);
            else if (table.name == "5158_TXT_AccountList")
                Update_5158_TXT_AccountList(table);
            else if (table.name == "5800_TXT_NumberList")
                Update_5800_TXT_NumberList(table);
            //프리워즈 2018/12/06
            else if (table.name == "5800_TXT_1stEntrantList")
                Update_5800_TXT_EntrantList(table);
            else if (table.name == "5800_TXT_2ndEntrantList")
                Update_5800_TXT_EntrantList(table);
            else if (table.name == "5800_TXT_3rdEntrantList")
                Update_5800_TXT_EntrantList(table);
            else if (table.name == "5800_TXT_FreeWarScore")
                Update_5800_TXT_FreeWarScore(table, KeyVarName);
            else if (table.name == "5500_TXT_Ranking_01" || table.name == "5500_TXT_Ranking_02" || table.name == "5500_TXT_Ranking_03")
                Update_5500_TXT_Ranking(table, KeyVarName);
            else if (table.name == "5554_TXT_CurFormation")
                Update_5554_TXT_CurFormation(table);
            else if (table.name == "5554_TXT_CmdBufList")
                Update_5554_TXT_CmdBufList(table, KeyVarName, KeyValue);
            else if (table.name == "5511_TXT_StatusList")
                Update_5511_TXT_StatusList(table);
            else if (table.name == "5511_TXT_RankList")
                Update_GAgitBld_TXT_RankList(table , KeyValue);
            else if (table.name == "5512_TXT_MiningList")
                Update_GAgitBld_TXT_MainList(table, KeyValue, LanvoTra.JOB_TYPE.JOB_AGIT_DRILL);
            else if (table.name == "5512_TXT_RankList")
                Update_GAgitBld_TXT_RankList(table, KeyValue);
            else if (table.name == "5513_TXT_MakeList")
                Update_GAgitBld_TXT_MainList(table, KeyValue, LanvoTra.JOB_TYPE.JOB_GUILD_LEARNING);
            else if (table.name == "5513_TXT_DecomposeList")
                Update_GAgitBld_TXT_MainList(table, KeyValue, LanvoTra.JOB_TYPE.JOB_TRAINING_CENTER);
            else if (table.name == "5513_TXT_RankList")
                Update_GAgitBld_TXT_RankList(table, KeyValue);

            else if (table.name == "5515_TXT_SumGRankList" || table.name == "5515_TXT_GRankList")
                // 전쟁 결과 보고 - 군단 랭킹리스트
                Update_5515_TXT_GRankList(table, table.name == "5515_TXT_SumGRankList" ? 5 : 0);
            else if (table.name == "5515_TXT_SumPRankList" || table.name == "5515_TXT_PRankList")
                // 전쟁 결과 보고 - 공헌도 랭킹리스트
                Update_5515_TXT_PRankList(table, table.name == "5515_TXT_SumPRankList" ? 5 : 0);
            else if (table.name == "5323_TXT_PositionList")
                Update_5323_TXT_PositionList(table, KeyValue);
            else if (table.name == "5323_TXT_PositionSupportList")
                Update_5323_TXT_PositionSupportList(table, KeyValue);
            else if (table.name == "5323_TXT_BanSkillList")
                Update_TXT_BanSkillList(table, KeyValue);
            else if (table.name == "5516_TXT_TargetCmdList")
                Update_5516_TXT_TargetCmdList(table);
            else if (table.name == "5802_TXT_TargetCmdList")
                Update_5802_TXT_TargetCmdList(table);
            else if (table.name == "6010_TXT_TargetCmdList")
                Update_6010_TXT_TargetCmdList(table);
            else if (table.name == "5705_TXT_MaterialItemList")
                Update_5705_TXT_MaterialItemList(table, (GUITAB)GetWindow(table).VarKeyName);
            else if (table.name == "5705_TXT_GainItemList")
                Update_5705_TXT_GainItemList(table);
            else if (table.name == "5705_TXT_PieceItemList")
                Update_5705_TXT_PieceItemList(table);
            else if (table.name == "5518_TXT_RaidBossList")
                Update_5518_TXT_RaidBossList(table);
            else if (table.name == "5518_TXT_RaidRankList")
                Update_5518_TXT_RaidRankList(table, KeyVarName);
            else if (table.name == "5912_TST_MOS")
                Update_5912_TST_MOS(table, KeyVarName);
            else if (table.name == "5912_TXT_BanSkillList")
                Update_TXT_BanSkillList(table, KeyVarName);
            else if (table.name == "5517_TXT_GainItemList")
                Update_5517_TXT_GainItemList(table, table.ParentWindow.VarKeyName);
            else if (table.name == "5517_TXT_MaterialItemList")
                Update_5517_TXT_MaterialItemList(table, table.ParentWindow.VarKeyName);
            else if (table.name == "5517_TXT_PieceItemList")
                Update_5517_TXT_PieceItemList(table, KeyValue);
            else if (table.name == "5401_TXT_CmdList")
                Update_5401_TXT_CmdList(table, KeyValue);
            else if (table.name == "5402_TXT_CmdList")
                Update_5402_TXT_CmdList(table, KeyVarName); // 용병술효과 상세보기 ( 하단에 붙어 있는 효과 리스트 UI )
            else if (table.name == "5402_TXT_ItemList")
                Update_5402_TXT_ItemList(table, KeyVarName, KeyValue); // 용병술효과 상세보기 ( 하단에 붙어 있는 효과 리스트 UI )
            else if (table.name == "5405_TXT_UserList")
                //용병술 목록바로가기
                Update_5405_TXT_UserList(table);
            else if (table.name == "5526_TXT_UserList")
                //우편함 수신인
                Update_5526_TXT_UserList(table, KeyValue);
            else if (table.name == "5537_TXT_CMD")
                // 용병술 아이콘들을 밑에 깔아주기 위한 테이블
                Update_5537_TXT_CMD(table, KeyVarName);
            else if (table.name == "5537_TXT_CMD_Support")
                // 용병술 아이콘들을 밑에 깔아주기 위한 테이블
                Update_5537_TXT_CMD_Support(table, KeyVarName);
            else if (table.name == "5573_TXT_FormationList") // 5573_WIN_Formation
                // 진형선택
                Update_5573_TXT_FormationList(table, KeyValue, 1);
            else if (table.name == "5573_TXT_FormationList_A") // 5573_WIN_Formation
                // 진형선택
                Update_5573_TXT_FormationList(table, KeyValue, 2);
            else if (table.name == "5607_TXT_Items")
                //마일리지상점 보상리스트
                Update_5607_TXT_Items(table);
            else if(table.name == "6016_TXT_Formation")
                Update_6016_TXT_Formation(table, KeyVarName);
            else {}
        }
        
        /// <summary>
        /// Lists the item IDs returned for originCmdID, one per row, then sizes the parent window
        /// in three steps by row count. Heights come from the window style's margin values
        /// converted with GetYLength, so the margins act as stored heights. More than 6 rows uses
        /// margin.right, 4 to 6 uses margin.top, and 0 to 3 uses margin.bottom; for example, 5 IDs
        /// select margin.top.
        /// </summary>
        private void Update_5401_TXT_CmdList(BitTextureTable table, long originCmdID)
        {
            // Reinitialises the rows through InitDataWithoutDelete before refilling; rows are then
            // added from index 0.
            table.InitDataWithoutDelete();

            List<long> itemIDs = CSVDataParser.Instance.GetContainsValueList_GaResolution(originCmdID);

            // Count is incremented on every pass, so it always equals the number of IDs and each
            // row index matches its position in itemIDs.
            int Count = 0;
            for (int i = 0, icount = itemIDs.Count; i < icount; ++i)
            {
                table.AddData(Count, null, itemIDs[i], LanvoTra.SortingDataType.SDT_Normal, true);
                ++Count;
            }

            // The returned list is emptied and the local reference dropped once its IDs have been
            // copied into table rows.
            itemIDs.Clear();
            itemIDs = null;

            // ReMakeTable is called once, after all AddData calls, so the layout is built from the
            // full set of rows.
            table.ReMakeTable();

            BitWindow window = GetWindow(table);
            // The thresholds compare the final row count; an empty ID list falls to the
            // margin.bottom height.
            if (Count > 6)
            {
                window.ForceSetSize(window.Position.width, MainScreenController.GetYLength(window.Style.margin.right));
            }
            else if (Count > 3)
            {
                window.ForceSetSize(window.Position.width, MainScreenController.GetYLength(window.Style.margin.top)); 
            }
            else
            {
                window.ForceSetSize(window.Position.width, MainScreenController.GetYLength(window.Style.margin.bottom));            
            }
        }

        /// <summary>예전에 사용하던 계정 목록</summary>
        private void Update_5158_TXT_AccountList(BitTextureTable table)
        {
            // Rows come from the character numbers held by the global game server info.
            List<long> charList = LanvoTra.CSGlobalGameServerInfo.Instance.GetUserCharacterList();

            // With an empty list the table is neither initialised nor rebuilt, so whatever rows it
            // held stay as they were.
            if (charList.Count > 0)
            {
                table.InitDataWithoutDelete();

                for (int i = 0; i < charList.Count; i++)
                {
                    long charNum = charList[i];

                    // Entries of zero or less are skipped, but i still advances, so rows keep
                    // their list position and gaps are left; a list of [0, 42] fills only row
                    // index 1.
                    if (charNum > 0)
                    {
                        // Uses SDT_Normal and, unlike the 5401 list, omits the final AddData
                        // argument.
                        table.AddData(i, null, charNum, LanvoTra.SortingDataType.SDT_Normal);
                    }
                }

                table.ReMakeTable();

                int chArrayX;
                int chArrayY;
                // After the rebuild the first non-empty row is selected, which lands on the first
                // positive character number; the returned coordinates are not used.
                table.SelectFirstNotEmptyChild(out chArrayX, out chArrayY);
            }
        }
        
        /// <summary>
        /// Opens the ability-variation tooltip for the item with EID ItemEID next to window, filled
        /// with the comparison against the selected commander's item of the same type. It returns
        /// early if window is null or no commander is selected. It also returns early if the EID is
        /// not found in the player's nation, if the item type is not equipable, or if the tooltip
        /// could not be added.
        /// </summary>
        public void OpenItemChangedTooltip(BitTextureTable ttable, long ItemEID, BitWindow window)
        {
            if (window == null) return;

            // The commander comes from the selection in the commander list; a number of 0 or less
            // means none is selected.
            long commanderNo = GetSelectedCommanderInCommanderListT();

            if (commanderNo <= 0) return;

            // The item is looked up by its entity ID in the nation of player info index 0; its
            // catalogue item ID is then read from the PD_I_ID field.
            LanvoTra.PlayerData.ItemComponent newItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByEID(ItemEID);
            if (newItem != null)
            {
                long newItemID = 0;
                newItem.GetData((long)RENNOTIA.ePlayerData.PD_I_ID, out newItemID);

                // The item type derived from the catalogue ID decides both equipability and which
                // commander slot the old item is taken from.
                LanvoTra.ItemType itemtype = CSItemBasicInfo.GetItemType(newItemID);

                if (CSItemBasicInfo.Instance.IsEquipable(itemtype) == false)
                    return;

                // 툴팁 창 초기화
                long posX, posY;
                // On mobile the tooltip goes to a fixed position, with both axes converted through
                // GetXLength. Elsewhere it is placed against the right edge of window by
                // GUIRelativelyRePosition.
                if (GlobalConfig.Instance.IsMobile())
                {
                    posX = (long)MainScreenController.GetXLength(405 + 2);
                    posY = (long)MainScreenController.GetXLength(362);
                }
                else
                    GUIRelativelyRePosition(window, out posX, out posY);

                // The tooltip resource path is resolved through UIPathInfo and added under window,
                // keyed by ItemEID, at the computed position.
                string fullNameWIN2 = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5349_TLT_AbilityVariation");
                BitWindow WIN2 = AddTooltip(window, fullNameWIN2, 0, ItemEID, posX, posY);

                if (WIN2 == null)
                    return;

                // CheckUsedItem only compares the commander's level with the item's required
                // level, so the comparison path is taken whenever the commander meets that level.
                // Otherwise the tooltip gets null items and isUse false, which writes to the title
                // label instead.
                if (CheckUsedItem(newItemID, commanderNo) == true)
                {
                    // 끼고 있는 아이템도 가지고 있다.
                    LanvoTra.PlayerData.ItemComponent oldItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommander(commanderNo).GetItemByType(itemtype);

                    // The commander's item of the same type is passed as oldItem, and the property
                    // label then shows the variation between the two items.
                    UpdateItemChangedTooltip(WIN2, newItem, oldItem, true);
                }
                else
                {
                    // 연상 용병술을 사용할 수 없는 경우 
                    UpdateItemChangedTooltip(WIN2, null, null, false);
                }
            }
        }

        /// <summary>
        /// Computes a pop-up position for a child group inside a scrolled area. On mobile the
        /// position is fixed. Otherwise it defaults to (0, 0); when childGroup is given, x is the
        /// group's absolute x moved left by GetXLength(50 + 245), and y is its local y minus
        /// scrollPosY. This keeps the pop-up with the group as the list scrolls: a group at local y
        /// 400 with scrollPosY 150 gives posY 250.
        /// </summary>
        private void GUIExceptionPosition(BitGroup childGroup, float scrollPosY,  out long posX, out long posY)
        {
            if (GlobalConfig.Instance.IsMobile())
            {
                posX = (long)MainScreenController.GetXLength(234);
                posY = (long)MainScreenController.GetYLength(56);
            }
            else
            {
                posX = 0;
                posY = 0;
                if (childGroup != null)
                {
                    float childGroupValue = MainScreenController.GetXLength(50 + 245);
                    posX = (long)(childGroup.AbsolutePosition.x - childGroupValue);
                    posY = (long)(childGroup.Position.y - scrollPosY);
                }
            }
        }

        /// <summary>
        /// Despite their names, Width and Height receive an x and y position. x is the window's
        /// right edge pulled in by GetXLength(6), and y is its top pushed down by GetYLength(94).
        /// If GetXLength(6) returned 6, a window at x 100 with width 300 would give 394. Both stay
        /// 0 when window is null.
        /// </summary>
        private void GUIRelativelyRePosition(BitWindow window, out long Width, out long Height)
        {
            Width = 0;
            Height = 0;
            if (window != null)
            {
                Width = (long)(window.Position.x + window.Position.width - MainScreenController.GetXLength(6));
                Height = (long)(window.Position.y + MainScreenController.GetYLength(94));
            }
        }

        /// <summary>
        /// Writes property-variation text into one of the tooltip's labels: 5349_LBL_Property when
        /// isUse is true, 5349_LBL_Title otherwise. A missing label leaves the tooltip unchanged.
        /// </summary>
        public void UpdateItemChangedTooltip(BitWindow window, LanvoTra.PlayerData.ItemComponent newItem, LanvoTra.PlayerData.ItemComponent oldItem, bool isUse)
        {
            if (window == null) return;
            BitLabel label = null;

            if (isUse == true)
                label = window.GetControlByType<BitLabel>("5349_LBL_Property");
            else
                label = window.GetControlByType<BitLabel>("5349_LBL_Title");

            if (label != null)
            {
                // The text is built by GetStringOfPropertyVariation from the label and both items;
                // on the isUse false path it receives null for both.
                label.Text = CSItemBasicInfo.Instance.GetStringOfPropertyVariation(label, newItem, oldItem);
            }
        }

        /// <summary>
        /// Returns true only when itemID is positive and the commander's PD_C_LV level is at least
        /// the item's ITEM_REQ_UP_LV value from the Item CSV. It checks the level requirement, not
        /// whether the item is actually equipped. With a required level of 10, a level-12 commander
        /// gives true and a level-9 one gives false.
        /// </summary>
        public bool CheckUsedItem(long itemID, long CMDID)
        {
            // 연상에 사용한 아이템이 있는지 검증, True = 아이템을 장비한 상태, False = 장비한 아이템 없음
            if (itemID > 0)
            {
                // Reached only for a positive itemID; itemID 0 returns false without reading
                // either value.
                long itemLVLimitRequired = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemID);
                long playerCMDLV = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(CMDID, (long)RENNOTIA.ePlayerData.PD_C_LV);

                if (playerCMDLV >= itemLVLimitRequired)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 텍스쳐테이블 클릭 가능 여부
        /// </summary>
        public bool IsAbleTextureTableSeleted(BitTextureTable table, long itemID, Zenmelix.Unity.Gui.ClickEventArgs e, bool isSelected)
        {
            if (table.SelectionMode == BitTextureTable.CSTxTable_SelectionMode.MULTIPLE)
            {
                // Multi-select tables accept only left-button clicks.
                if (e.MouseButton != Zenmelix.Unity.Gui.MouseButton.LeftButton)
                {
                    return false;
                }

                // The cap only blocks adding a row. When isSelected is true, the click passes this
                // check even at the limit. With the count at CONST_MULTISELECT_MAXCOUNT, a click
                // with isSelected false shows TEXTBOX_NOMORE_SELLBLOCK and is refused.
                if (isSelected == false && table.GetSelectedItemCount() >= GlobalVar.CONST_MULTISELECT_MAXCOUNT)
                {
                    MsgSystem.Instance.OnMsg("TEXTBOX_NOMORE_SELLBLOCK");
                    return false;
                }

                // In the 5202_TXT_Gear table, an item that IsAbleToSell rejects cannot be
                // selected, and a message is shown instead.
                if (table.name == "5202_TXT_Gear")
                {
                    if (CSItemBasicInfo.Instance.IsAbleToSell(itemID) == false)
                    {
                        MsgSystem.Instance.OnMsg("TEXTBOX_NO_SELLBLOCK");
                        return false;
                    }
                }    
            }

            return true;
        }

        /// <summary>
        /// Handles a drop-down selection change by matching sender.name after resolving the
        /// sender's window. Nothing happens when no window is found or the name has no branch.
        /// </summary>
        public void DropListValueChanged(BitControl sender, Zenmelix.Unity.Gui.SelectionChangeEventArgs e)
        {
            BitWindow window = GetWindow(sender);
            if (window == null) return;

            // The sender is cast directly to BitDropDownList, so this handler expects only
            // drop-down lists; the selected key is read once and shared by all branches.
            BitDropDownList dropDownList = (BitDropDownList)sender;
            long key = dropDownList.GetSelectedKeyLong();

            if (sender.name == "5576_DDL_CmdSearchTypeList")
            {
                // Negative keys are ignored here, but key 0 is still passed on, unlike the 5367
                // filters, which require a key above 0.
                if (key >= 0)
                    Update_5576_DDL_CmdSearchMosList(key);
            }
            else if (sender.name == "5577_DDL_PeriodList")		// 기간 선택 리스트
            {
                Update5577_GRP_RegistrationLable();
            }
            else if (sender.name == "5367_DDL_TypeFilter_01")   //5367 통화 구분
            {
                if (key > 0)
                {
                    // The first filter's new key is combined with the current value of the second
                    // filter, so the list is refiltered on both.
                    OnClicked_5367_DDL_TypeFilter(window, sender.VarKeyName, key, window.GetSelectedDownListValue("5367_DDL_TypeFilter_02"));
                    if (CSUtils.IsDebug()) Debug.Log("Clicked 5367_DDL_TypeFilter_01 = " + key);

                    // The money-type drop-down is refreshed only on the GUITAB_5361_SHOP_CGEAR tab
                    // and only for a currency other than gold; choosing gold leaves it as it was.
                    if ((int)sender.VarKeyName == (int)GUITAB.GUITAB_5361_SHOP_CGEAR && key != (long)LanvoTra.BuyCost.KIND.GK_GOLD)
                    {
                        Update_5367_DDL_MoneyType(window, key);
                    }
                }
            }
            else if (sender.name == "5367_DDL_MoneyType")   //5367 종류별 통화
            {
                if (key > 0)
                {
                    // A positive key updates the label showing the value for the chosen currency
                    // type.
                    Update_5367_LBL_MoneyValue(window, key);
                    if (CSUtils.IsDebug()) Debug.Log("Clicked 5367_DDL_MoneyType = " + key);
                }
            }
            else if (sender.name == "5597_DDL_Filter_01")
            {
                // Both 5597 filters trigger the same rebuild of the gain-item list, which takes
                // the whole window rather than the key.
                Update_5597_TXT_GainItemList(window);
            }
            else if (sender.name == "5597_DDL_Filter_02")
            {
                Update_5597_TXT_GainItemList(window);
            }
            else if (sender.name == "5554_DDL_GeneralFilterList")
            {
                // The commander filter rebuilds the commander list without using the key.
                UpdateCommanderList();
            }
            else if (sender.name == "5362_DDL_TypeFilter_01")          //5362 보석 - 종류 필터(보석리스트 테이블 조건 연계)
            {
                // Both 5362 filters refresh the same holding-gem table, looked up by name in the
                // sender's window.
                BitTextureTable table = window.GetControlByType<BitTextureTable>("5362_TXT_HoldingGem");

                Update_5362_TXT_HoldingGem(table);
            }
            else if (sender.name == "5362_DDL_TypeFilter_02")          //5362 보석 - 색상 필터(보석리스트 테이블 조건 연계)
            {
                BitTextureTable table = window.GetControlByType<BitTextureTable>("5362_TXT_HoldingGem");

                Update_5362_TXT_HoldingGem(table);
            }
            else if(sender.name == "5570_DDL_ScenairoList")
            {
                if(key >= 0)
                {
                    // Non-negative keys update the scenario group of the window for the chosen
                    // scenario.
                    Instance.Update_5570_GRP_Scenario(window, key);
                }
            }
            else
            {
                
            }
        }
        
        /// <summary>
        /// Maps volume sliders to sound settings: the slider value is divided by 100, so 75 becomes
        /// 0.75, and the value label is refreshed. The matching toggle is then kept in step with
        /// the stored volume, on when it is above 0 and off at 0. The toggle is set through
        /// SetValueWithoutEvent, and only when it disagrees.
        /// </summary>
        public void SilderValueChanged(BitControl sender, Zenmelix.Unity.Gui.ValueChangedEventArgs e)
        {
            BitWindow window = GetWindow(sender);
            if (window == null) return;

            // e.Value is cast to float once and used by both slider branches.
            float value = (float)e.Value;

            if (sender.name == "5148_HSR_BgmVolume")
            {
                CSSoundController.Instance.BGSountVolume = value / 100;

                BitLabel label = window.GetControlByType<BitLabel>("5148_LBL_BgmVolume");
                // The label is refreshed through UpdateContentsControl after the volume is stored.
                UpdateContentsControl(label);

                BitToggle toggle = window.GetControlByType<BitToggle>("5148_TGL_BgmVolume");
                // The toggle follows the stored volume rather than the raw slider value.
                if (CSSoundController.Instance.BGSountVolume > 0)
                {
                    if (toggle.Value == false)
                        toggle.SetValueWithoutEvent(true);
                }
                else
                {
                    if (toggle.Value == true)
                        toggle.SetValueWithoutEvent(false);
                }
            }
            else if (sender.name == "5148_HSR_EffectVolume")
            {
                CSSoundController.Instance.EffectSountVolume = value / 100;

                BitLabel label = window.GetControlByType<BitLabel>("5148_LBL_EffectVolume");
                UpdateContentsControl(label);

                BitToggle toggle = window.GetControlByType<BitToggle>("5148_TGL_EffectVolume");
                if (CSSoundController.Instance.EffectSountVolume > 0)
                {
                    if (toggle.Value == false)
                        toggle.SetValueWithoutEvent(true);
                }
                else
                {
                    if (toggle.Value == true)
                        toggle.SetValueWithoutEvent(false);
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Switches which side panel is open for a menu type. Every call first removes the quest
        /// dialog, the 5129 building window and the resource sub-info window. Cases 1 to 4 then
        /// each set a different combination of the main-menu, cool-group, strengthen and
        /// player-buff panels. Type 5 and unknown types do only the cleanup, and type 100 passes
        /// false to all four panel calls.
        /// </summary>
        public void OpenSubMenu(int type = 0)
        {
            DeleteQuestDialogPvpUI();

			// The building window path is resolved through UIPathInfo and deleted with index 0
			// before the switch, so it is closed whatever type is passed.
			string menu3DName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building");
			DeleteGUIObject(menu3DName, 0);
            DeleteResourceSubInfoWindow();

			switch (type)
            {
                case 1:
                    OpenCoolMainMenuOnSmartPhone(false, true);
                    OpenMainMenuOnSmartPhone(false, false);
                    Toggle5565_WIN_PlayerBuff(false, false);
                    Set_5121_TGL_CoolStrengthen(false);
                    break;
                case 2:
                    Open_5149_WIN_StrengtheningBtn();
                    Set_5126_TGL_CoolGroup(false);
                    OpenMainMenuOnSmartPhone(false, false);
                    Toggle5565_WIN_PlayerBuff(false, false);
                    break;
                case 3:
                    Toggle5565_WIN_PlayerBuff(true, true);
                    OpenMainMenuOnSmartPhone(false, false);
                    Set_5126_TGL_CoolGroup(false);
                    Set_5121_TGL_CoolStrengthen(false);
                    break;
                case 4:
                    OpenMainMenuOnSmartPhone(true, true);
                    Set_5126_TGL_CoolGroup(false);
                    Set_5121_TGL_CoolStrengthen(false);
                    Toggle5565_WIN_PlayerBuff(false, false);

                    // Case 4 also re-evaluates which HUD controls are enabled from the main
                    // building's level and refreshes the main-menu alarms.
                    long mainLV = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                    CheckHUDEnableDisableUI(mainLV);

                    RefreshMainMenuAlarmOnSmartPhone();
                    break;
                case 5:
                    break;
                case 100:
                    OpenMainMenuOnSmartPhone(false, false);
                    Set_5126_TGL_CoolGroup(false);
                    Set_5121_TGL_CoolStrengthen(false);
                    Toggle5565_WIN_PlayerBuff(false, false);
                    break;
                default:
                    break;
            }
        }
    }
}

/*
 * Routes toggle value changes from the Zenmelix GUI to the feature they belong to, and runs paging
 * and list refresh for the trade window. ToggleValueChanged matches the sender by its own name or
 * by its parent group's name in a fixed if/else order, and the first match wins; each branch hands
 * off to a view controller, a manager or a server request. The trade code shares the current-page,
 * total-page, sort-column and request-page fields. A tab switch or page change sets these fields
 * and sends a list request, and Receive5576_WIN_Trade handles the reply: it clamps the page,
 * builds or refreshes the window and clears the in-flight flags. Most trade helpers find the
 * window by its 5576_WIN_Trade path and do nothing when it isn't open.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Security.Cryptography;
using Zenmelix.Unity.Gui;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Single handler for every toggle in the GUI. Own-name checks and parent-group checks are
        /// mixed in one chain, and some use Contains rather than equality, so order matters. For
        /// example, "5540_TGL_AutoJoin" is caught by its own-name branch before the later
        /// "5540_GRP_TAB" parent branch is tested. A new branch placed above an existing one can
        /// take over that control's events.
        /// </summary>
        public void ToggleValueChanged(BitControl sender, ValueChangedEventArgs e)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("toggle value changed " + sender.name + " value: " + e.Value);
            }

            // The two menu toggles below work in pairs: switching on removes the control's
            // highlight and then opens the submenu for its button type, and switching off closes
            // the matching menu.
            if (sender.name == "5126_TGL_CoolGroup")
            {
                if ((bool)e.Value)
                {
                    DeHighLightControl(sender);
                    OpenSubMenu((byte)MT_BUTTON_TYPE.MBT_COOR_GROUP);
                }
                else
                {

                    OpenCoolMainMenuOnSmartPhone(false, false);
                }
            }
            else if (sender.name == "5121_TGL_CoolStrengthen")
            {
                if ((bool)e.Value)
                {
                    DeHighLightControl(sender);
                    OpenSubMenu((byte)MT_BUTTON_TYPE.MBT_STRENGTHEN_GROUP);
                }
                else
                {
                    Close_5149_WIN_StrengtheningBtn();
                }
            }
            else if (sender.name.Contains("WIN_TGL_Entrust")) //위임 설정
            {
                // Any toggle whose name contains this text sends its new on/off state straight to
                // the battle object manager, without checking the sender type.
                CSBattleObjectMgr.Instance.RequestChangeEntrust((bool)e.Value);
            }
            else if (sender.name == "5540_TGL_AutoJoin")
            {
                Debug.Log("5540_TGL_AutoJoin toggled: " + e.Value);

                // A non-toggle sender with this name is ignored, because the cast yields null.
                var toggle = sender as BitToggle;
                if (toggle != null)
                {
                    // The server takes the join type as a number: on becomes 1 and off becomes 0.
                    long nValue = ((bool)e.Value) ? 1 : 0;

                    // The toggle is put back to its previous look without raising another event,
                    // and then it is disabled. Nothing in this method re-enables it or applies the
                    // new value, so the visible change depends on whatever handles the guild
                    // request.
                    toggle.SetValueWithoutEvent(!(bool)e.Value);

                    toggle.Enabled = false;

                    
                    LanvoTra.PlayerData.GuildManager.Instance.RequestUpdateGuildJoinType(nValue);
                    Debug.Log("5540_TGL_AutoJoin request sent: " + nValue);
                }
            }
            else if (sender.name == "5602_TGL_InWatchedLord_Option_4")
            {
                var toggle = sender as BitToggle;
                if (toggle != null)
                {
                    // Same 1/0 encoding as the auto-join toggle. The toggle is disabled before the
                    // request, and the toggle's VarkeyValue identifies which lord the option
                    // applies to.
                    long nValue = ((bool)e.Value) ? 1 : 0;
                    toggle.Enabled = false;

                    CSGameConnector.Instance.RequestWatchedLordAutoAttack(toggle.VarkeyValue, nValue);
                }
            }
            else if (sender.name.Contains("5564_TGL_AutoCWarFreeWarOption"))
            {
                CSBattleObjectMgr.Instance.RequestAutoCWarFreewarJoin((bool)e.Value);
            }
            else if (sender.Parent.name.Contains("5101_GRP_TAB"))
            {
                ChatoutViewController.Instance.SelectChatoutViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name.Contains("5367_GRP_TAB"))
            {
                StoreTabViewController.Instance.SelectStoreViewMenu(sender as BitToggle);

            }
            else if (sender.Parent.name.Contains("5375_GRP_TAB"))
            {
                CashStoreTabViewController.Instance.SelectStoreViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name.Contains("5202_GRP_TAB"))
            {
                OnClick_5202_TAB(sender as BitToggle);
            }
            else if (sender.Parent.name.Contains("5366_GRP_TAB"))
            {
                // 제련
                StrengthenItemViewController.Instance.SelectItemViewMenu(sender as BitToggle);


                // After the item view changes, the 5366_TXT_AllKind table is redrawn with
                // arguments 0, 0, but only if the window actually has that table.
                BitWindow window = GetWindow(sender);

                BitTextureTable texTable = window.GetControlByType<BitTextureTable>("5366_TXT_AllKind");

                if (texTable != null)
                {
                    Update_5366_TXT_AllKind(texTable, 0, 0);
                }
            }
            else if (sender.name.Contains("5295_TAB_Grain"))
            {
                // Grain, iron and silver tabs all go to the same local-map call, which receives
                // the sender and so can tell them apart.
                CSCurLocalMapInfo.Instance.SetResourceToggleChanged(sender);
            }
            else if (sender.name.Contains("5295_TAB_Iron"))
            {
                CSCurLocalMapInfo.Instance.SetResourceToggleChanged(sender);
            }
            else if (sender.name.Contains("5295_TAB_Silver"))
            {
                CSCurLocalMapInfo.Instance.SetResourceToggleChanged(sender);
            }
            else if (sender.name.Contains("5101_TGL_ChattingCheckBox"))
            {
                // Both chat windows are hidden whether the box was checked or unchecked; e.Value
                // is not read.
                SetActive_5101_WIN_ChatingOutput(false);
                SetActive_5100_WIN_ChatingInput(false);
            }
            else if (sender.Parent.name.Contains("5592_GRP_TAB"))
            {
                //적국정보 성향 탭
                OnClick_5592_TAB_Step(sender as BitToggle);
            }
            else if (sender.Parent.name.Contains("5500_GRP_TAB"))
            {
                //적국정보 순위정보
                RankDetailViewController.Instance.SelectRankDetailViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name.Contains("5262_GRP_GearTAB"))
            {
                //우편 등록
                AttatchedMailViewController.Instance.SelectSendMailViewMenu(sender as BitToggle);

            }
            else if (sender.name == "5554_TGL_DetailCheckBox")
            {
                if ((bool)e.Value == true)
                {
                    // Only checking the box sends the leader request. Unchecking does nothing.
                    CSPlayer.Instance.RequestLeaderCommander(sender.VarkeyValue);
                }
            }
            else if (sender.name == "5554_TGL_GeneralList")
            {
                // The list is resorted only while auto-mixing is off. During auto-mixing the
                // toggle change is dropped, and the sort flag keeps its old value.
                if (GuiUtil.IsAutoMixing == false)
                {
                    // The toggle state becomes the sort flag, which UpdateCommanderList then
                    // reads. The flag must be stored before that call.
                    m_IsCommanderSortingTypeLevel = (bool)e.Value;
                    UpdateContentsControl(sender, null, 0, sender.VarkeyValue);
                    UpdateCommanderList();
                }
            }
            else if (sender.name.Contains("5554_TGL_OwnSkillBox_1"))
            {
                // Each skill checkbox passes its own packet type together with its own control
                // name, so the shared handler knows which box changed and which view to request.
                ChangedSkillCheckBox(iPacketType.ownSkill1View, "5554_TGL_OwnSkillBox_1", (bool)e.Value);
            }
            else if (sender.name.Contains("5554_TGL_OwnSkillBox_2"))
            {
                ChangedSkillCheckBox(iPacketType.ownSkill2View, "5554_TGL_OwnSkillBox_2", (bool)e.Value);
            }
            else if (sender.name.Contains("5554_TGL_TroopsSkillBox_1"))
            {
                ChangedSkillCheckBox(iPacketType.troopsSkill1View, "5554_TGL_TroopsSkillBox_1", (bool)e.Value);
            }
            else if (sender.name.Contains("5554_TGL_TroopsSkillBox_2"))
            {
                ChangedSkillCheckBox(iPacketType.troopsSkill2View, "5554_TGL_TroopsSkillBox_2", (bool)e.Value);
            }
            else if (sender.name.Contains("5554_TGL_TroopsSkillBox_3"))
            {
                ChangedSkillCheckBox(iPacketType.troopsSkill3View, "5554_TGL_TroopsSkillBox_3", (bool)e.Value);
            }
            else if (sender.name == "5148_TGL_BgmVolume")
            {
                BitWindow window = GetWindow(sender);
                if (window != null)
                {
                    // The volume toggle only moves its slider: on sets it to 50 and off sets it to
                    // 0. Any volume change then comes from the slider's own handling.
                    if ((bool)e.Value)
                    {
                        BitHorizontalSlider slider = window.GetControlByType<BitHorizontalSlider>("5148_HSR_BgmVolume");
                        slider.Value = 50;
                    }
                    else
                    {
                        BitHorizontalSlider slider = window.GetControlByType<BitHorizontalSlider>("5148_HSR_BgmVolume");
                        slider.Value = 0;
                    }
                }
            }
            else if (sender.name == "5148_TGL_EffectVolume")
            {
                BitWindow window = GetWindow(sender);
                if (window != null)
                {
                    if ((bool)e.Value)
                    {
                        BitHorizontalSlider slider = window.GetControlByType<BitHorizontalSlider>("5148_HSR_EffectVolume");
                        slider.Value = 50;
                    }
                    else
                    {
                        BitHorizontalSlider slider = window.GetControlByType<BitHorizontalSlider>("5148_HSR_EffectVolume");
                        slider.Value = 0;
                    }
                }
            }
            else if (sender.name == "5148_TGL_BattleViewEffect")
            {
                // Whether battle particle effects are shown follows the toggle directly.
                CSParticleEffectMgr.Instance.IsViewBattleEffect = (bool)e.Value;
            }
            else if (sender.name == "5148_TGL_BattleViewBuff")
            {
                bool hasValue = (bool)e.Value;
                CSBuffBasicManager.Instance.IsBattleBuffView = hasValue;
            }
            else if (sender.name == "5533_TGL_AutoBattle")
            {
                if ((bool)e.Value)
                {
                    CSPlayer csPlayer = CSPlayer.Instance;
                    // Auto battle in dungeons needs the VIP buff. Without it the toggle is
                    // switched back off silently (no second event fires) and a refusal message is
                    // shown. The setting is saved as the string "true" or "false".
                    if (csPlayer.IsHavingVIPbuf())
                    {
                        PlayerPrefsInfo.Instance.SetAutoBattleOptionInDungeon("true");
                        MsgSystem.Instance.OnMsg("TEXTBOX_On_AUTOBAT_DUN");
                    }
                    else
                    {
                        BitToggle controller = (BitToggle)sender;
                        controller.SetValueWithoutEvent(false);
                        MsgSystem.Instance.OnMsg("TEXTBOX_CANT_AUTOBAT");
                    }
                }
                else
                {
                    MsgSystem.Instance.OnMsg("TEXTBOX_Off_AUTOBAT_DUN");
                    PlayerPrefsInfo.Instance.SetAutoBattleOptionInDungeon("false");
                }

            }
            else if (sender.name == "5533_TGL_AutoDungeon")
            {
                if ((bool)e.Value)
                {
                    CSPlayer csPlayer = CSPlayer.Instance;
                    if (csPlayer.IsHavingVIPbuf())
                    {
                        RENNOTIA.Reservation.MultiDungeon multiDungeon = new RENNOTIA.Reservation.MultiDungeon(3); //auto dungeon 시도 횟수 3
                        // The DungeonID assignment is written inside the Debug.Log argument, so
                        // deleting or changing this log line would also drop the dungeon ID on the
                        // reservation. The ID comes from the player's current dungeon and is cast
                        // to long.
                        Debug.Log("on AutoDungeon dungeonID:" + (multiDungeon.DungeonID = (long)LanvoTra.PlayerData.DungeonManager.Instance.GetDungeonOID(CSPlayer.Instance.CurDunID)));
                        // The reservation is filed under MULTI_DUNGEON, and switching the toggle
                        // off cancels the same key.
                        RENNOTIA.Reservation.Reservation.Instance.reserve(RENNOTIA.Reservation.ContentsEnum.MULTI_DUNGEON, multiDungeon);
                        MsgSystem.Instance.OnMsg("TEXTBOX_On_AUTO_DUN");
                    }
                    else
                    {
                        // As with auto battle, a player without the VIP buff gets the toggle reset
                        // without an event, plus the shared refusal message.
                        BitToggle controller = (BitToggle)sender;
                        controller.SetValueWithoutEvent(false);
                        MsgSystem.Instance.OnMsg("TEXTBOX_CANT_AUTOBAT");
                    }
                }
                else
                {
                    MsgSystem.Instance.OnMsg("TEXTBOX_Off_AUTO_DUN");
                    RENNOTIA.Reservation.Reservation.Instance.cancel(RENNOTIA.Reservation.ContentsEnum.MULTI_DUNGEON);
                }
            }
            else if (sender.name.Contains("5524_TGL_RoomCheckBox"))
            {
                // Any room checkbox change reloads the room list with a refresh request, whatever
                // its new value.
                Update_5524_TXT_RoomList(PageDataInven.RequestPageType.RPType_Refresh);
            }
            else if (sender.Parent.name.Contains("5540_GRP_TAB"))
            {
                // 길드가입 Tab변경 이벤트
                BitToggle lastToggle;
                var toggle = (BitToggle)sender;
                var group = (BitGroup)toggle.Parent;
                // IsEqualToggle tells whether the pressed tab is the one already selected. A
                // different tab switches the view, and pressing the same tab again only keeps it
                // drawn as selected.
                if (group != null && group.IsEqualToggle(toggle, out lastToggle) == false)
                {
                    // Choosing the Publicize tab does not open it here. The tab is set back to
                    // unselected, guild paging is reset to (1, 1) and the guild list is requested.
                    if (toggle.name == "5540_TAB_Publicize")
                    {
                        // 길드까지 불러오는 패킷을 전송해야 하므로 오픈하지 않는다.
                        toggle.SetTABValueWithoutEvent(false);

                        LanvoTra.PlayerData.GuildManager.Instance.ResetGuildPage(1, 1);
                        LanvoTra.PlayerData.GuildManager.Instance.RequestGuildInfoList();
                    }
                    else
                    {
                        // Other guild tabs switch the view first and then refresh the guild window
                        // for that tab.
                        GuildViewController.Instance.SelectGuildViewMenu(toggle);
                        Update_5540_WIN_Guild(toggle);
                    }
                }
                else
                {
                    // 해당 Tab의 외관을 계속 Click된것 처럼 해주기 위해
                    toggle.SetTABValueWithoutEvent(true);
                }
            }
            else if (sender.Parent.name.Contains("5554_GRP_TAB"))
            {
                // 병사/영웅 - SelectCmdDetailViewMenu는 callback을 이용하지 않고
                // 아래 있는 ToggleValueChanged가 callBack을 대체함
                CmdDetailViewController2.Instance.SelectCmdDetailViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name.Contains("5554_GRP_DetailEtcTAB"))
            {
                // 잡병 상세정보창 Tab 선택에 따른 상세정보 Table변경
                CmdDetailViewController3.Instance.SelectCmdDetailViewMenu3(sender as BitToggle);
            }
            else if (sender.Parent.name == "5554_GRP_DetailGoodsTAB")
            {
                BitWindow window = GetWindow(sender);
                CmdDetailGoodsViewController.Instance.SelectDetailGoodsListViewMenu(window, sender as BitToggle);

                // The gear table is redrawn after the goods tab selection has changed, so it shows
                // the new tab's contents.
                Update5554_TXT_Gear(window);
            }
            else if (sender.Parent.name == "5516_GRP_DetailGoodsTAB")
            {
                // 상세 정보창 별도 Event관리
                BitWindow window = GetWindow(sender);
                BitToggle lastToggle =  CmdDetailGoodsViewController.Instance.GetCurToggle2(window);
                CmdDetailGoodsViewController.Instance.SelectDetailGoodsListViewMenu2(window, sender as BitToggle);
                
                // The description area is refreshed using the pressed tab's VarkeyValue.
                Update_5516_GRP_SelectCmdDesc(window, sender.VarkeyValue);
            }
            else if (sender.name.Contains("5101_TGL_ChSizeLevelBox"))
            {
                // 채팅 확대 버튼 클릭시
                Resize_5101_WIN_ChatingOutput(!(bool)e.Value);
            }
            else if (sender.Parent.name.Contains("5565_GRP_TAB"))
            {
                //버프 창
                PlayerBuffViewController.Instance.SelectPlayerBuffViewMenu(sender as BitToggle);
            }
            else if (sender.name == "5366_TGL_AutoBuild")
            {
                // The auto-strengthen flag is stored globally first, and the window then shows the
                // stored value.
                GuiUtil.IsAutoStrengthen = (bool)e.Value;
                Update_5366_TGL_AutoBuild(GetWindow(sender), GuiUtil.IsAutoStrengthen);
            }
            else if (sender.Parent.name == "5576_GRP_TAB")
            {
                // Tab changes are ignored while a trade request is in flight. The send-request
                // flag is cleared in Receive5576_WIN_Trade.
                if (LanvoTra.PlayerData.TradeManager.Instance.IsTradeSendRequest == false)
				{
                    // Switching to a different tab resets paging to page 1 and the sort column to
                    // 0, requests the default list, and marks ToggleChanged so that
                    // Receive5576_WIN_Trade clears that tab's search fields. Pressing the current
                    // tab again only keeps it drawn as selected.
                    if (sender.name != TradeViewController.Instance.CurSelectedTogglName)
					{
						_tradeCurpage = 1;
						_tradeSortcolumn = 0;
                        SelectedTradeViewTabRequestList(sender.name, true);
                        TradeViewController.Instance.ToggleChanged = true;
					}
					else
					{
                        BitToggle controller = (BitToggle)sender;
                        controller.SetTABValueWithoutEvent(true);
                    }
				}
            }
            else if (sender.Parent.name == "5577_GRP_TAB")
            {
                // 거래소 - 사품목록
                TradeRegistrationViewController.Instance.SelectTradeViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name == "5564_GRP_TAB")
            {
                //칸 버틀
                CwarViewController.Instance.SelectCwarViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name == "6003_GRP_TAB")
            {
                Select6003_GRP_TAB(sender as BitToggle);
            }
            else if (sender.Parent.name == "5573_GRP_TAB")
            {
                Select5573_GRP_TAB(sender as BitToggle);
            }
            else if (sender.name == "5576_TGL_ItemSortPrice")
            {
                // 전체이벤트를 막지 않으므로, 로직적으로 Enable / Disable을 수행하면서 2통이상의 리퀘이트 방지
                sender.Enabled = false;
                // Each sort toggle picks one of a pair of column codes depending on its state,
                // here 1 when on and 2 when off. The control is disabled before the request so a
                // second click can't send a duplicate; this method does not re-enable it.
                if ((bool)e.Value)
                {
                    _tradeSortcolumn = 1;
                }
                else
                {
                    _tradeSortcolumn = 2;
                }
                RequestItemList(false);
            }
            else if (sender.name == "5576_TGL_CmdSortCountry")
            {
                // 전체이벤트를 막지 않으므로, 로직적으로 Enable / Disable을 수행하면서 2통이상의 리퀘이트 방지
                sender.Enabled = false;
                // Country sort uses codes 5 and 6 and reloads the commander list, not the item
                // list.
                if ((bool)e.Value)
                {
                    _tradeSortcolumn = 5;
                }
                else
                {
                    _tradeSortcolumn = 6;
                }
                RequestCommanderList(false);
            }
            else if (sender.name == "5576_TGL_CmdSortSkill")
            {
                // 전체이벤트를 막지 않으므로, 로직적으로 Enable / Disable을 수행하면서 2통이상의 리퀘이트 방지
                sender.Enabled = false;
                // Skill sort uses codes 7 and 8 with the commander list.
                if ((bool)e.Value)
                {
                    _tradeSortcolumn = 7;
                }
                else
                {
                    _tradeSortcolumn = 8;
                }
                RequestCommanderList(false);
            }
            else if (sender.name == "5576_TGL_CmdSortPrice")
            {
                // 전체이벤트를 막지 않으므로, 로직적으로 Enable / Disable을 수행하면서 2통이상의 리퀘이트 방지
                sender.Enabled = false;
                // Commander price sort uses codes 3 and 4, separate from the item price pair 1 and
                // 2.
                if ((bool)e.Value)
                {
                    _tradeSortcolumn = 3;
                }
                else
                {
                    _tradeSortcolumn = 4;
                }
                RequestCommanderList(false);
            }
            else if (sender.Parent.name == "5580_GRP_TAB")
            {
                //길드 전
                GuildWarViewController.Instance.SelectGuildWarViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name == "5523_GRP_TAB")
            {
                //대전투
                BitWindow window = GetWindow(sender);
                if (window != null)
                {
                    PrivateDunViewController.Instance.SelectPrivateDunViewMenu(sender as BitToggle);
                    // Besides switching the view, choosing the rank tab removes the highlight from
                    // the Start button under the guild dungeon attack button type.
                    if (sender.name == "5523_TAB_DunRank")
                    {
                        BitButton btn = window.GetControlByType<BitButton>("5523_BTN_Start");
                        DeHighLightControl(btn, (long)MT_BUTTON_TYPE.MBT_GUILD_DUNGEON_ATTACK);
                    }
                }
            }
            else if (sender.Parent.name == "5555_GRP_TAB")
            {
                // 술집
                PubViewController.Instance.SelectPubViewMenu((BitToggle)sender);
            }
            else if (sender.Parent.name == "5297_GRP_TAB")
            {
                //Scenario 던전 탭
                ScenarioModeViewController.Instance.SelectScenarioModeViewMenu((BitToggle)sender, true);
            }
            else if (sender.Parent.name == "5362_GRP_TAB")
            {
                // 보석 강화
                StrengthenGemViewController.Instance.SelectStrengthenGemViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name == "5361_GRP_TAB")
            {
                // 병사 강화
                StrengthenCmdViewController.Instance.SelectCmdViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name == "5147_GRP_TAB")
            {
                // 도움말
                TutorialTipViewController.Instance.SelectTutorialTipViewMenu(sender as BitToggle);
            }else if (sender.Parent.name == "5511_GRP_TAB")
            {//길드성
                // The castle, mine and workshop tabs need the window's VarkeyValue, and the
                // workshop tab also needs its VarKeyName. If the window can't be found, the tab
                // change is dropped.
                BitWindow window = GetWindow(sender);
                if (window != null)
                    GuildAgitCastleViewController.Instance.SelectGuildAgitCastleViewMenu(sender as BitToggle, window.VarkeyValue);
            }
            else if (sender.Parent.name == "5512_GRP_TAB")
            {//길드 광산
                BitWindow window = GetWindow(sender);
                if (window != null)
                    GuildAgitMineViewController.Instance.SelectGuildAgitMineViewMenu(sender as BitToggle, window.VarkeyValue);
            }
            else if (sender.Parent.name == "5513_GRP_TAB")
            {//길드 작업장
                BitWindow window = GetWindow(sender);
                if (window != null)
                    GuildAgitWorkshopViewController.Instance.ReqeustGuildAgitWorkshopViewMenu(sender as BitToggle, window.VarkeyValue, window.VarKeyName);
            }
            else if (sender.Parent.name == "5515_GRP_TAB")
            {//길드 집의민원실
                GuildAgitBoardViewController.Instance.SelectGuildAgitBoardViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name == "5510_GRP_TAB")
            {//길드 용사의 시련
                // The third tab doesn't switch the view here. It clears the cached guild dungeon
                // rank list and requests it again. The other tabs go to the dungeon view
                // controller.
                if (sender.name == "5510_TAB_03")
                {
                    CSRankManager.Instance.ResetGDungeonList();
                    RequestGuildDungeonRankList();
                }
                else
                {
                    GuildDungeonViewController.Instance.SelectGuildDungeonViewMenu(sender as BitToggle);
                }
            }
            else if (sender.Parent.name == "5705_GRP_TAB")
            {
                GuildAgitRanchViewController.Instance.SelectGuildAgitRanchViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name == "5518_GRP_TAB")
            {
                GuildAgitRaidRankViewController.Instance.SelectRaidRankViewMenu(GetWindow(sender), sender as BitToggle);
            }
            else if (sender.Parent.name == "5517_GRP_TAB")
            {//길드 우사
                GuildAgitLaundryViewController.Instance.SelectGuildAgitLaundryViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name == "5402_GRP_TAB")
            {//기술서 버튼
                SkillBookCmdViewController.Instance.SelectSkillBookCmdViewMenu(sender as BitToggle);
            }
            else if (sender.Parent.name == "5800_GRP_TAB")
            {//명예의 전당
                HallofFameViewController.Instance.SelectHallofFame(sender as BitToggle);
            }
            else if (sender.Parent.name == "5602_GRP_TAB")
            {
                //길드 혼란 순위 보드

                GuildChaosRankViewController.Instance.SelectGuildChaosRankViewMenu(sender as BitToggle);
            }
            else if (sender.name == "5606_TGL_Fomation")
            {
                // The formation toggle passes its state and its window to the setter.
                SetTgl_5606_TGL_Fomation(GetWindow(sender), (bool)e.Value);
            }
        }

        /// <summary>
        /// Previous trade page. It is written by the TradeCurpage setter just before the page
        /// changes.
        /// </summary>
        public long TradePreviouspage
        {
            get { return _tradePreviouspage; }
            set { _tradePreviouspage = value; }
        }

        /// <summary>
        /// True from a page change in TradeCurpage until Receive5576_WIN_Trade finishes handling
        /// the reply.
        /// </summary>
        public bool IsTradeRequestPage
        {
            get { return _isTradeRequestPage; }
            set { _isTradeRequestPage = value; }
        }

        /// <summary>
        /// Setting the page clamps it or triggers a request. With 5 total pages, 0 becomes 1 and 7
        /// becomes 5, and neither clamped case records a previous page or sends a request. Setting
        /// 3 while on page 2 stores previous = 2 and current = 3, marks a page request, disables
        /// the active tab's arrows and requests that tab's list.
        /// </summary>
        public long TradeCurpage
        {
            get { return _tradeCurpage; }
            set
            {
                // Values of zero or below become page 1.
                if (value <= 0)
                {
                    _tradeCurpage = 1;
                }
                else if (value > _tradeTotalpage)
                {
                    // Values above the total become the last page.
                    _tradeCurpage = _tradeTotalpage;
                }
                else
                {
                    _tradePreviouspage = _tradeCurpage;

                    _tradeCurpage = value;
                    _isTradeRequestPage = true;
                    // 거래소 페이지 메뉴에서 검색
                    if (TradeViewController.Instance.CurSelectedTogglName == "5576_TAB_BuyItem")
                    {
                        // The arrows stay disabled until the reply reaches UpdateTradeGroup, which
                        // enables them again. This blocks a second page change while one request
                        // is pending.
                        UpdateTradeItemArrowBtn(false);
                        RequestItemList(false);
                    }
                    else if (TradeViewController.Instance.CurSelectedTogglName == "5576_TAB_BuyCmd")
                    {
                        UpdateTradeCmdArrowBtn(false);
                        RequestCommanderList(false);
                    }
                }
            }
        }

        public long TradeTotalpage
        {
            get { return _tradeTotalpage; }
            set { _tradeTotalpage = value; }
        }

        public long TradeSortcolumn
        {
            get { return _tradeSortcolumn; }
            set { _tradeSortcolumn = value; }
        }

        public bool IsTradeRegistrationUI
        {
            get { return _isTradeRegistrationUI; }
            set { _isTradeRegistrationUI = value; }
        }



        public void ResultTradeRequestList(long commandResult)
        {
            // The raw result is cast to the trade result enum only for the debug log. The checks
            // below compare the raw long.
            var result = (LanvoTra.TRADE_RESULT)commandResult;

            if (CSUtils.IsDebug())
            {
                Debug.Log(result);
            }

            string path = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
            BitWindow tuWindow = FindGUIWindow(path);
            // With the trade window closed, nothing is reloaded.
            if (tuWindow == null)
                return;
            // After a successful register, direct register or trade request, the current tab's
            // list is fetched again without resetting to defaults.
            if (commandResult == (long)LanvoTra.TRADE_RESULT.TR_SUCCESS_REGISTER_TRADE ||
                    commandResult == (long)LanvoTra.TRADE_RESULT.TR_SUCCESS_REGISTER_DIRECT ||
                    commandResult == (long)LanvoTra.TRADE_RESULT.TR_SUCCESS_REQUEST_TRADE)
            {
                SelectedTradeViewTabRequestList(TradeViewController.Instance.CurSelectedTogglName, false);
            }
        }

        public void SelectedTradeViewTabRequestList(string toggleName, bool isDefault)
        {
            // The tab name is saved before any request, because Receive5576_WIN_Trade and the page
            // setter read it to decide which list to use. An unknown name is still saved, but no
            // request is sent.
            TradeViewController.Instance.CurSelectedTogglName = toggleName;
            if (toggleName == "5576_TAB_BuyItem")
            {
                RequestItemList(isDefault);
            }
            else if (toggleName == "5576_TAB_BuyCmd")
            {
                RequestCommanderList(isDefault);
            }
            else if (toggleName == "5576_TAB_Goods")
            {
                // The goods tab always asks for page 1 of the player's own listings.
                LanvoTra.PlayerData.TradeManager.Instance.RequestTraadeMyList(1);
            }
        }

        //=================================== 거래소 창 Method 부분 ================================

        private void Open5576_WIN_Trade()
        {
            // Works as an open/close switch. If the window is closed, it requests the default item
            // list, and the window itself is built when that reply arrives. If the window is open,
            // it is deleted.
            string path = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
            BitWindow tuWindow = FindGUIWindow(path);

            if (tuWindow == null)
            {
                RequestItemList(true);
            }
            else
            {
                DeleteGUIObject(tuWindow, 0);
            }
        }

        /// <summary>
        /// Handles the list reply. If the current page is past the reported total, it clamps the
        /// page, requests again and returns without touching the window. For example, on page 4 of
        /// the item tab with a total of 3, the page becomes 3 and the item list is requested again.
        /// Otherwise it stores the total, opens the window if needed, and redraws the selected tab.
        /// </summary>
        public void Receive5576_WIN_Trade(long count, long TotalPage)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log(" count = " + count + "   TotalPage = " + TotalPage);
            }

			if (_tradeCurpage > TotalPage)
			{
                // The in-flight flag is cleared before the new request so that the follow-up
                // request isn't blocked.
                LanvoTra.PlayerData.TradeManager.Instance.IsTradeSendRequest = false;

                if (TradeViewController.Instance.CurSelectedTogglName == "5576_TAB_BuyItem")
                {
                    _tradeCurpage = TotalPage;
                    RequestItemList(false);
                }
                else if (TradeViewController.Instance.CurSelectedTogglName == "5576_TAB_BuyCmd")
                {
                    _tradeCurpage = TotalPage;
                    RequestCommanderList(false);
                }
                else
                {
                    // On the goods tab, or any other tab, the page just goes back to 1 and no new
                    // request is sent.
                    _tradeCurpage = 1;
                }
                return;
			}

            _tradeTotalpage = TotalPage;


            string path = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");

            BitWindow tWindow = FindGUIWindow(path);

            if (tWindow == null)
            {
                // Before the trade window is first created, the gear window is removed.
                Delete_5202_WIN_Gear();
                tWindow = AddGUIObject(path);

                // 거래소 - 사용안하는 토글 숨김.
                if (GlobalConfig.Instance.IsPKServer)
                {
                    // On a PK server, the goods tab is moved to where the commander tab was, and
                    // the commander tab is hidden and disabled.
                    BitToggle buyCmdTGL = tWindow.GetControlByType<BitToggle>("5576_TAB_BuyCmd");
                    BitToggle goodTGL = tWindow.GetControlByType<BitToggle>("5576_TAB_Goods");

                    goodTGL.ForceSetPosition(buyCmdTGL.Position.x, buyCmdTGL.Position.y);
                    buyCmdTGL.Visible = false;
                    buyCmdTGL.Enabled = false;
                }

                // A newly created window always starts on the item tab, whatever tab name was
                // stored before.
                TradeViewController.Instance.CurSelectedTogglName = "5576_TAB_BuyItem";
            }
			

            // change toggle but window is exist
            if (TradeViewController.Instance.ToggleChanged == true)
            {
                // ToggleChanged is set by a tab switch in ToggleValueChanged. Only then are the
                // item or commander search fields reset, and the flag is cleared so that paging
                // within a tab keeps the search.
                if (TradeViewController.Instance.CurSelectedTogglName == "5576_TAB_BuyItem")
                {
                    InitTradeItemSearch();
                }
                else if (TradeViewController.Instance.CurSelectedTogglName == "5576_TAB_BuyCmd")
                {
                    InitTradeCmdSearch();
                }

                TradeViewController.Instance.ToggleChanged = false;
            }

            TradeViewController.Instance.SelectTradeViewMenu(TradeViewController.Instance.CurSelectedTogglName);
            UpdateTradeGroup(tWindow, TradeViewController.Instance.CurSelectedTogglName);

            // These flags are cleared last, after the window is redrawn, to close the request
            // cycle begun by a tab switch or page change.
            LanvoTra.PlayerData.TradeManager.Instance.IsTradeSendRequest = false;
            _isTradeRequestPage = false;
        }

        /// <summary>
        /// The left and right item arrows are enabled or disabled together, and only if the trade
        /// window is open. The commander arrows below work the same way.
        /// </summary>
        public void UpdateTradeItemArrowBtn(bool isEnable)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
            BitWindow window = FindGUIWindow(path);

            if (window != null)
            {
                window.SetEnableControl<BitButton>("5576_BTN_ItemArrowLeft", isEnable);
                window.SetEnableControl<BitButton>("5576_BTN_ItemArrowRight", isEnable);
            }
        }

        public void UpdateTradeCmdArrowBtn(bool isEnable)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
            BitWindow window = FindGUIWindow(path);

            if (window != null)
            {
                window.SetEnableControl<BitButton>("5576_BTN_CmdArrowLeft", isEnable);
                window.SetEnableControl<BitButton>("5576_BTN_CmdArrowRight", isEnable);
            }
        }

        // Tab 메뉴별 리스트 Update 함수를 Tab Event에서 이동시킴
        public void UpdateTradeGroup(BitWindow window, string tglName)
        {
			// Redraws the list group for the given tab. For the grid lists, the selected key is
			// read before the group is rebuilt and selected again afterwards, so the user's choice
			// survives the refresh. An unknown tab name does nothing.
			if (window == null) 
			{
				return;
			}
			
            if (tglName == "5576_TAB_BuyItem")
            {
                // 아이템 안에서 Page이동시 View갱신은 다른 함수에서 수행해야함.
                UpdateTradeItemArrowBtn(true);
                // Item list buttons are rebuilt, then the grade dropdown, then the item type grid.
                UpdateContentsGroup(window, "5576_GRP_ItemListButton");
                Update_5576_DDL_ItemSearchGradeList();

                long prevSelectedData = window.GetSelectedGridGroupValue("5576_LST_ItemTypeList");
                UpdateContentsGroup(window, "5576_GRP_ItemTypeList");
                window.SetSelectedGridGroupDefaultKeyValue("5576_LST_ItemTypeList", prevSelectedData);
            }
            else if (tglName == "5576_TAB_BuyCmd")
            {
                // 아이템 안에서 Page이동시 View갱신은 다른 함수에서 수행해야함.
                UpdateTradeCmdArrowBtn(true);
                // Commander list buttons are rebuilt, then the type and country dropdowns, then
                // the grade grid.
                UpdateContentsGroup(window, "5576_GRP_CMDListButton");
                Update_5576_DDL_CmdSearchTypeList();
                Update_5576_DDL_CmdSearchCountryList();

                long prevSelectedData = window.GetSelectedGridGroupValue("5576_LST_CmdGradeList");
                UpdateContentsGroup(window, "5576_GRP_CmdGradeList");
                window.SetSelectedGridGroupDefaultKeyValue("5576_LST_CmdGradeList", prevSelectedData);
            }
            else if (tglName == "5576_TAB_Goods")
            {
                Update5576_GoodsRegistrationList(window);
            }
        }

        /// <summary>
        /// Clears every item search field, puts focus on the name field, resets the grade dropdown,
        /// and selects key 500 in the item type grid. It does nothing if the trade window is
        /// closed.
        /// </summary>
        public void InitTradeItemSearch()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
            BitWindow window = FindGUIWindow(path);

            if (window == null)
            {
                return;
            }

            // 검색조건 초기화
            BitTextField itemName = window.GetControlByType<BitTextField>("5576_TXF_ItemSearchName");
            BitTextField minLevel = window.GetControlByType<BitTextField>("5576_TXF_ItemSearchMinLevel");
            BitTextField maxLevel = window.GetControlByType<BitTextField>("5576_TXF_ItemSearchMaxLevel");
            BitTextField minEnchant = window.GetControlByType<BitTextField>("5576_TXF_ItemSearchMinEnchant");
            BitTextField maxEnchant = window.GetControlByType<BitTextField>("5576_TXF_ItemSearchMaxEnchant");

            // Every field is cleared to empty. A field missing from the window's layout would come
            // back as null here.
            itemName.Text=string.Empty;
            minLevel.Text = string.Empty;
            maxLevel.Text = string.Empty;
            minEnchant.Text = string.Empty;
            maxEnchant.Text = string.Empty;

            itemName.SetFocus();

            BitDropDownList dropDownList = window.GetControlByType<BitDropDownList>("5576_DDL_ItemSearchGradeList");
            dropDownList.SetSelectedAllFree();

            // 아이템 종류 리스트도 -> 전체 버튼으로
            window.SetSelectedGridGroupDefaultKeyValue("5576_LST_ItemTypeList", 500);
        }

        /// <summary>
        /// Commander version of the search reset. It clears the name and level fields, resets both
        /// dropdowns, and sets the grade grid to GlobalVar.CONST_DOWNLIST_DEFAULT.
        /// </summary>
        public void InitTradeCmdSearch()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
            BitWindow window = FindGUIWindow(path);

            if (window == null)
            {
                return;
            }

            // 검색조건 초기화
            BitTextField itemName = window.GetControlByType<BitTextField>("5576_TXF_CmdSearchName");
            BitTextField minLevel = window.GetControlByType<BitTextField>("5576_TXF_CmdSearchMinLevel");
            BitTextField maxLevel = window.GetControlByType<BitTextField>("5576_TXF_CmdSearchMaxLevel");

            itemName.Text = string.Empty;
            minLevel.Text = string.Empty;
            maxLevel.Text = string.Empty;

            itemName.SetFocus();

			BitDropDownList typeDDL   = window.GetControlByType<BitDropDownList>("5576_DDL_CmdSearchTypeList");
			BitDropDownList countryDDL= window.GetControlByType<BitDropDownList>("5576_DDL_CmdSearchCountryList");
			countryDDL.SetSelectedAllFree();
			typeDDL.SetSelectedAllFree();

			// 병종 리스트도 -> 전체 버튼으로 
            window.SetSelectedGridGroupDefaultKeyValue("5576_LST_CmdGradeList", GlobalVar.CONST_DOWNLIST_DEFAULT);
        }

        /// <summary>
        /// Rebuilds the goods registration list and keeps the selected entry across the rebuild. A
        /// null window is ignored.
        /// </summary>
        public void Update5576_GoodsRegistrationList(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            long prevSelectedData = window.GetSelectedGridGroupValue("5576_LST_GoodsRegistrationList");
            UpdateContentsGroup(window, "5576_GRP_GoodsRegistrationList");
            window.SetSelectedGridGroupDefaultKeyValue("5576_LST_GoodsRegistrationList", prevSelectedData);
        }

        /// <summary>
        /// Overload for callers without a window reference. It finds the trade window by path and
        /// redraws the goods list only if the window is open.
        /// </summary>
        public void Update5576_GoodsRegistrationList()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
            BitWindow window = FindGUIWindow(path);

            if (window != null)
            {
                Update5576_GoodsRegistrationList(window);
            }
        }
    }
}

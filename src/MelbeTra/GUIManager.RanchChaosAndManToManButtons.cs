/*
 * Handles clicks from many numbered GUI windows: ranch butchery and evolution, terms of use, raid
 * and dungeon attacks, man-to-man duels, guild chaos and watched lords, mail, formations, event
 * store, lottery, coupons and the guide tabs. Most handlers take the clicked control's window or
 * VarkeyValue, read item or player data from CSPlayer and the CSV tables, and then either raise a
 * keyed system message with computed arguments through MsgSystem or send a request through
 * CSGameConnector or another manager. State shared between handlers sits on CSPlayer (repeat
 * flags, source container and key, selected formation) and in SGTimer functions reserved by name.
 * Later sections of the guide tab code deliberately override groups that earlier sections set.
 */
using System;
using UnityEngine;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;


namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Resolves the item in the window's slot by EID, reads the value stored under key 22303L
        /// as the item id, looks up that item's ITEM_DCP_GAINCOUNT column and raises the
        /// GASYS_RANCH_BUTCHERY message with both numbers; an empty slot (no item found) exits
        /// silently.
        /// </summary>
        public void ButtonClicked_5705_BTN_Butchery( BitControl source )
        {
            long lItemEID = GetItemEIDBy_5705_GRP_ItemSlotInfo( GetWindow( source ) );
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID( lItemEID );
            // The EID lookup returns null when the slot holds nothing or the item left the
            // inventory, so no message is raised in that case.
            if( null == itemComponent )
            {
                return;
            }
            long lItemID = 0;
            itemComponent.GetData( 22303L, out lItemID );
            // The CSV value is looked up by the item id read above, not by the EID, so the two ids
            // must not be swapped.
            long lDpcItemID = CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_DCP_GAINCOUNT", lItemID );
            MsgSystem.Instance.OnMsg( "GASYS_RANCH_BUTCHERY", lItemID, lDpcItemID );
        }

        /// <summary>
        /// Gold variant of butchery: same item lookup, but the gain count is tripled and a
        /// grade-dependent value is passed first to GASYS_RANCH_BUTCHERY_SP.
        /// </summary>
        public void ButtonClicked_5705_BTN_ButcheryGold( BitControl source )
        {
            long lItemEID = GetItemEIDBy_5705_GRP_ItemSlotInfo( GetWindow( source ) );
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID( lItemEID );
            if( null == itemComponent )
            {
                return;
            }
            long lItemID = 0;
            itemComponent.GetData( 22303L, out lItemID );
            long lDpcItemID = CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_DCP_GAINCOUNT", lItemID );
            // Example: an ITEM_DCP_GAINCOUNT of 4 becomes 12 in the message.
            lDpcItemID *= 3;
            long lReturnID = 0;
            // The ITEM_GRADE column is cast straight to the enum, so a CSV value with no matching
            // member falls through to the final else branch.
            ItemComponent.ItemGradeGlobalInfo eGrade = ( ItemComponent.ItemGradeGlobalInfo )CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_GRADE", lItemID );
            // Mix grade gives 200 and Legend gives 50; every other grade, including unknown
            // values, gives 10.
            if( eGrade == ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Mix )
            {
                lReturnID = 200;
            }
            else if( eGrade == ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Legend )
            {
                lReturnID = 50;
            }
            else
            {
                lReturnID = 10;
            }
            MsgSystem.Instance.OnMsg( "GASYS_RANCH_BUTCHERY_SP", lReturnID, lItemID, lDpcItemID );
        }

        /// <summary>
        /// Looks up the item that this horse turns into through GetGainItemID, reads how many
        /// pieces that evolved item requires, and raises GASYS_RANCH_EVOLUTION with the count first
        /// and the source item id second.
        /// </summary>
        public void ButtonClicked_5705_BTN_CarveHorse( BitControl source )
        {
            long lItemEID = GetItemEIDBy_5705_GRP_ItemSlotInfo( GetWindow( source ) );
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID( lItemEID );
            if( null == itemComponent )
            {
                return;
            }

            long lItemID = 0;
            itemComponent.GetData( 22303L, out lItemID );
            //진화된 아이템 id추출
            long lEvolveItemID = CSVDataParser.Instance.GetGainItemID( ItemType.Horse, lItemID );
            //진화된 아이템 id의 필요 조각수
            long lItemNum = CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_MNF_REQ_ADDCOUNT", lEvolveItemID );
            // If the evolved id has no CSV row, the count is whatever GetCSVIntData returns for
            // it; nothing here checks for zero.
            MsgSystem.Instance.OnMsg( "GASYS_RANCH_EVOLUTION", lItemNum, lItemID );
        }

        /// <summary>
        /// Raises the GASYS_RANCH_CHANGE keyed message for the slot's item with a fixed gold value
        /// of 200; the 5517 ability change uses the same key with a 1 in place of this 0 and a
        /// value of 300.
        /// </summary>
        public void ButtonClicked_5705_BTN_ChangeHorse( BitControl source )
        {
            long lItemEID = GetItemEIDBy_5705_GRP_ItemSlotInfo( GetWindow( source ) );
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID( lItemEID );
            if( null == itemComponent )
            {
                return;
            }

            // No initializer is needed here because GetData assigns it through the out parameter.
            long lItemID;
            itemComponent.GetData( 22303L, out lItemID );
            long lCurGold = 200;
            MsgSystem.Instance.OnMsgSetKeyvalue( "GASYS_RANCH_CHANGE", 0, 1, 0, lCurGold, lItemID );
        }

        /// <summary>
        /// The terms window is removed before the server selection request, so the web view is gone
        /// when server selection begins.
        /// </summary>
        public void ButtonClicked_5181_BTN_Agree( BitControl source )
        {
            //게임 시작 전 웹뷰 창을 그대로 띄워 놓는 현상을 방지하기 위함.
            Delete_5181_WIN_TermsOfUse(GetRootGameObject(source));
            // Only the agree path requests server selection directly; disagree reaches it later
            // through a reserved timer.
            RequestSelectServer();
        }

        /// <summary>
        /// Declining does not block entry; after removing the window it reserves
        /// "NonSelectedServer" to run after 1.0 seconds.
        /// </summary>
        public void ButtonClicked_5181_BTN_Disagree( BitControl source )
        {
            //게임 시작 전 웹뷰 창을 그대로 띄워 놓는 현상을 방지하기 위함.
            Delete_5181_WIN_TermsOfUse( GetRootGameObject( source ) );
            //서버 선택 UI 갈 수 있도록 타이머를 하나 만들고, 그 타이머를 부를 때 강제로 서버 선택창을 띄운다.
            SGTimer.ReserveFunctions( 1.0f, "NonSelectedServer" );
        }

        /// <summary>
        /// Switches the description group of the terms window back to view 1.
        /// </summary>
        public void ButtonClicked_5181_BTN_Back( BitControl source )
        {
            UpdateView_5181_GRP_Desc( GetWindow( source ), 1 );
        }

        public void ButtonClicked_5462_BTN_Skip( BitControl source )
        {
            RequestSkipDockwu();
        }

        public void ButtonClicked_5518_BTN_End( BitControl source )
        {
            Delete_5518_WIN_RaidRank( GetWindow( source ) );
        }

        /// <summary>
        /// The button's VarkeyValue carries the dungeon target and is passed unchanged to the
        /// attack request.
        /// </summary>
        public void ButtonClicked_5912_BTN_Attack( BitControl source )
        {
            RequestAttackInDungeon( source.VarkeyValue );
        }

        /// <summary>
        /// Repeat raid requires the VIP buff. The repeat flag is set before the attack request so
        /// that it is already true when the request runs; without the buff only the error message
        /// is shown and the flag stays as it was.
        /// </summary>
        public void ButtonClicked_5912_BTN_RepeatAttack( BitControl source )
        {
            if( CSPlayer.Instance.IsHavingVIPbuf() )
            {
                CSPlayer.Instance.IsRepeatRaid = true ;
                RequestAttackInDungeon( source.VarkeyValue );
            }
            else
            {
                MsgSystem.Instance.OnMsg( "NSYS_RAID_CON_BATTLE_ERROR" );
            }
        }

        /// <summary>
        /// Weaving upgrade: looks up the product of the slot item through GetGainItemID and its
        /// required piece count, and asks for confirmation only when both are positive.
        /// </summary>
        public void ButtonClicked_5517_BTN_Making( BitControl source )
        {
            long lItemEID = GetItemEIDBy_5517_GRP_ItemSlotInfo( GetWindow( source ) );
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID( lItemEID );
            if( null == itemComponent )
            {
                // The button is disabled on an empty slot and also when the CSV lookup fails, so
                // it stays unusable until other code enables it again.
                source.Enabled = false;
                return;
            }

            long lItemID = 0 ;
            itemComponent.GetData( 22303L, out lItemID );
            long lMakeItemID = CSVDataParser.Instance.GetGainItemID( ItemType.WeaveEquipment, lItemID );
            long lItemNum = CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_MNF_REQ_ADDCOUNT", lMakeItemID );
            // Example: a product id of 0 (no recipe) or a required count of 0 disables the button
            // instead of raising GASYS_WEAVE_UPGRADE.
            if( 0 < lMakeItemID && 0 < lItemNum )
            {
                MsgSystem.Instance.OnMsg( "GASYS_WEAVE_UPGRADE", lItemNum, lItemID );
            }
            else
            {
                source.Enabled = false;
            }
        }

        /// <summary>
        /// Picks the table that matches the active trade registration tab, stores it as
        /// CSPlayer.SourceContainer, and, if a row is selected, stores its key and refreshes the
        /// goods box as if an item had been dropped.
        /// </summary>
        public void ButtonClicked_5577_BTN_Select( BitControl source )
        {
            BitWindow window = GetWindow( source );
            if( null == window )
            {
                return;
            }

            BitToggle curToggle = TradeRegistrationViewController.Instance.GetCurToggle( window );
            if( null == curToggle )
            {
                return;
            }

            // Tabs are told apart by the exact toggle name; any other tab leaves SourceContainer
            // at its previous value.
            if( curToggle.name == "5577_TAB_Item" )
            {
                CSPlayer.Instance.SourceContainer = window.GetControlByType<BitTextureTable>( "5577_TXT_ItemKind" );
            }
            else if( curToggle.name == "5577_TAB_Cmd" )
            {
                CSPlayer.Instance.SourceContainer = window.GetControlByType<BitTextureTable>( "5577_TXT_CmdKind" );
            }

            // SourceContainer must be assigned before this line, because the selected key is read
            // from that container; a key of 0 or less means no selection and nothing is updated.
            long lSelectedVarKeyValue = window.GetSelectedKeyValueInTable( CSPlayer.Instance.SourceContainer as BitTextureTable );
            if( 0 < lSelectedVarKeyValue )
            {
                CSPlayer.Instance.SourceKeyValue = lSelectedVarKeyValue ;
                OnDropUpdate5577_GRP_GoodsBox( true );
            }
        }

        /// <summary>
        /// Treats choosing a row in the material list like dropping that item into slot 0 of the
        /// ranch item slot group.
        /// </summary>
        public void ButtonClicked_5705_BTN_Select( BitControl source )
        {
            BitWindow window = GetWindow( source );
            if( null == window )
            {
                return;
            }

            long lSelectedVarKeyValue = window.GetSelectedKeyValueInTable( "5705_TXT_MaterialItemList" );
            if( 0 < lSelectedVarKeyValue )
            {
                OnDropUpdate_5705_GRP_ItemSlotInfo( source, 0, lSelectedVarKeyValue );
            }
        }

        /// <summary>
        /// Same as the 5705 select handler, but for the 5517 material list and item slot group.
        /// </summary>
        public void ButtonClicked_5517_BTN_Select( BitControl source )
        {
            BitWindow window = GetWindow( source );
            if( null == window )
            {
                return;
            }

            long lSelectedVarKeyValue = window.GetSelectedKeyValueInTable( "5517_TXT_MaterialItemList" );
            if( 0 < lSelectedVarKeyValue )
            {
                OnDropUpdate_5517_GRP_ItemSlotInfo( source, 0, lSelectedVarKeyValue );
            }
        }

        /// <summary>
        /// Uses the same GASYS_RANCH_CHANGE message as the horse change, with 1 in the fourth
        /// argument and a fixed value of 300 instead of 0 and 200.
        /// </summary>
        public void ButtonClicked_5517_BTN_ChangeAbility( BitControl source )
        {
            long lItemEID = GetItemEIDBy_5517_GRP_ItemSlotInfo( GetWindow( source ) );
            ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID( lItemEID );
            if( null == itemComponent )
            {
                return;
            }

            long lItemID ;
            itemComponent.GetData( 22303L, out lItemID );
            long lCurGold = 300;
            MsgSystem.Instance.OnMsgSetKeyvalue( "GASYS_RANCH_CHANGE", 0, 1, 1, lCurGold, lItemID );
        }

        /// <summary>
        /// Acts only while the player is in the STANDBYPVP special state; in any other state the
        /// click does nothing.
        /// </summary>
        public void ButtonClicked_5913_BTN_SerchNearEnemy( BitControl source )
        {
            if ( SPECIALSTATE.STANDBYPVP == CSPlayer.Instance.PlayerSpecialState )
            {
                CSLocalMapViewController.Instance.SelectGuiltAgitOtherNpc();
            }
        }

        // 스킬북을 사용한다.
        public void ButtonClicked_5402_BTN_UseSkillBook( BitControl source )
        {
            OnClicked_5402_BTN_UseSkillBook( source );
        }

        // 스킬북을 획득한다.
        public void ButtonClicked_5402_BTN_GainSkillBook( BitControl source )
        {
            OnClicked_5402_BTN_GainSkillBook( source );
        }

        /// <summary>
        /// Purchase, minus, plus and max handlers on window 5404 pass straight through; the count
        /// arithmetic lives in Update_5404_TXF_InputTextNumber.
        /// </summary>
        public void ButtonClicked_5404_BTN_Purchase( BitControl source )
        {
            CallRequestBuyItem(source);
        }

        public void ButtonClicked_5404_BTN_Minus( BitControl source )
        {
            Update_5404_TXF_InputTextNumber(GetWindow( source ), GUIUtils.ArithmeticType.Minus );
        }

        public void ButtonClicked_5404_BTN_Plus( BitControl source )
        {
            Update_5404_TXF_InputTextNumber(GetWindow( source ), GUIUtils.ArithmeticType.Plus );
        }

        public void ButtonClicked_5404_BTN_Max( BitControl source )
        {
            Update_5404_TXF_InputTextNumber(GetWindow( source ), GUIUtils.ArithmeticType.Max );
        }

        /// <summary>
        /// Repeat duel needs both the VIP buff and a free man-to-man entry left. The repeat flag is
        /// set before the compete request, and each failed check raises its own message; the
        /// missing-VIP case reuses the raid error key.
        /// </summary>
        public void ButtonClicked_5405_BTN_RepeatCompete( BitControl source )
        {
            if( CSPlayer.Instance.IsHavingVIPbuf() )
            {
                if( IsLeftFreeMantoMan() )
                {
                    CSPlayer.Instance.IsRepeatManToMan = true ;
                    CSUsersInfo.Instance.RequestManToManCompete();
                }
                else
                {
                    MsgSystem.Instance.OnMsg( "SYS_ManToMan_Repeat" );
                }
            }
            else
            {
                MsgSystem.Instance.OnMsg( "NSYS_RAID_CON_BATTLE_ERROR" );
            }
        }

        public void ButtonClicked_5405_BTN_Compete( BitControl source )
        {
            MsgSystem.Instance.OnMsg( "DUELSYS_COMPETE" );
        }

        public void ButtonClicked_5405_BTN_CompeteGold( BitControl source )
        {
            MsgSystem.Instance.OnMsg( "DUELSYS_COMPETE_GOLD" );
        }

        public void ButtonClicked_5405_BTN_InRevenge( BitControl source )
        {
            CSUsersInfo.Instance.RequestManToManRevenge( source.VarkeyValue );
        }

        /// <summary>
        /// The reward request is given the window as well as the key, unlike the revenge request,
        /// which takes only the key.
        /// </summary>
        public void ButtonClicked_5405_BTN_InReward( BitControl source )
        {
            CSUsersInfo.Instance.RequestManToManReward( GetWindow( source ), source.VarkeyValue );
        }

        /// <summary>
        /// The halidom window is opened before the current duel window is deleted with no delay.
        /// </summary>
        public void ButtonClicked_5405_BTN_Halidom( BitControl source )
        {
            Open5421_WIN_Halidom();
            DeleteGUIObject( GetWindow( source ), 0 );
        }

        public void ButtonClicked_5601_BTN_Attack( BitControl source )
        {
            RequestAttackPopularWar( source.VarkeyValue );
        }

        /// <summary>
        /// Both the defender player id and the defender item id passed to SYS_ChaosMock_Battle are
        /// taken from the same VarkeyValue; the last argument is the fixed value 100000.
        /// </summary>
        public void ButtonClicked_5601_BTN_AttackMock( BitControl source )
        {
            long lDefPlayerAID = source.VarkeyValue;
            long lDefItemAID = source.VarkeyValue;
            MsgSystem.Instance.OnMsgSetKeyvalue( "SYS_ChaosMock_Battle", 0, 1, lDefPlayerAID, lDefItemAID, 100000L );
        }

        /// <summary>
        /// Requests the target's info with the defense formation type, so the defending lineup is
        /// what gets shown.
        /// </summary>
        public void ButtonClicked_5601_BTN_Spy( BitControl source )
        {
            Request_OtherPlayerInfo( source.VarkeyValue, FormationType.DEFENSE );
        }

        //Register watched lord
        public void ButtonClicked_5601_BTN_WatchedLord_Register( BitControl source )
        {
            CSGameConnector.Instance.RequestAddWatchedLord( source.VarkeyValue );
        }

        //Remove watched lord
        public void ButtonClicked_5601_BTN_WatchedLord_Remove( BitControl source )
        {
            CSGameConnector.Instance.RequestRemoveWatchedLord( source.VarkeyValue );
        }

        //Attack watched lord
        public void ButtonClicked_5602_BTN_InWatchedLord_Atk( BitControl source )
        {
            CSPlayer.Instance.ShouldReopenWatchedLordWindow = true;
            UnityEngine.Debug.Log("[WatchedLord] Atk clicked, ShouldReopen=true");
            RequestAttackPopularWar( source.VarkeyValue );
        }

        //See watched lord
        public void ButtonClicked_5602_BTN_InWatchedLord_See( BitControl source )
        {
            Instance.Open_5601_WIN_GuildChaosUserInfo( source.VarkeyValue );
        }

        //Out Watch List
        public void ButtonClicked_5602_BTN_InWatchedLord_Remove( BitControl source )
        {
            CSGameConnector.Instance.RequestRemoveWatchedLord( source.VarkeyValue );
        }

        //Auto attack watched lord
        public void ButtonClicked_5602_BTN_InWatchedLord_AutoAttack( BitControl source )
        {
            long remainCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21196L);
            if (remainCount <= 0)
            {
                MsgSystem.Instance.OnMsg( "NSYS_CHAOS_CON_NOLEFTCOUNT" );
                return;
            }
            // This handler only shows a message: the auto-attack prompt with the VIP buff, the
            // error message without it. It does not set any repeat flag itself.
            if( CSPlayer.Instance.IsHavingVIPbuf() )
            {
                MsgSystem.Instance.OnMsg( "NSYS_Chaos_AutoAttack" );
            }
            else
            {
                MsgSystem.Instance.OnMsg( "NSYS_CHAOS_CON_BATTLE_ERROR" );
            }
        }

        //Cancel Repeat atk
        public void ButtonClicked_5602_BTN_InWatchedLord_Cancel( BitControl source )
        {
            CSPlayer.Instance.IsRepeatChaosAttack = false;
            //Attack timer cancle
            SGTimer.CancelReserveFunctions("RequestChaosAutoAttackTimer");
            SGTimer.CancelReserveFunctions("ChaosAutoAttackWatchdog");
            string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank");
            BitWindow window = Instance.FindGUIWindow(windowPath);
            // The window may already be closed; the flag and timers are reset anyway, and only the
            // button swap depends on the window being found.
            if (window != null)
            {
                window.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_AutoAttack", true);
                window.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_Cancel", false);
            }
        }

        public void ButtonClicked_5914_BTN_Back( BitControl source )
        {
            CSBackGroundViewController.Instance.RequestMoveGuildArea( CSCurLocalMapInfo.Instance.LastRequestGuildCityLayer );
        }

        /// <summary>
        /// IsGChaosRankButton is set before the rank list request, so the flag is in place by the
        /// time the rank data is requested.
        /// </summary>
        public void ButtonClicked_5917_BTN_Rank( BitControl source )
        {
            GuiUtil.IsGChaosRankButton = true;
            GuildManager.Instance.RequestGuildChaosRankList() ;
        }

        /// <summary>
        /// The three rank buttons differ only in the zero-based rank index they read: 0, 1 and 2
        /// for the first, second and third guild.
        /// </summary>
        public void ButtonClicked_5917_BTN_Rank_01( BitControl source )
        {
            long lGuildID = GuildManager.Instance.GetGuildChaosGuildRank( 0 );
            RequestGuildChaos( lGuildID );
        }

        public void ButtonClicked_5917_BTN_Rank_02( BitControl source )
        {
            long lGuildID = GuildManager.Instance.GetGuildChaosGuildRank( 1 );
            RequestGuildChaos( lGuildID );
        }

        public void ButtonClicked_5917_BTN_Rank_03( BitControl source )
        {
            long lGuildID = GuildManager.Instance.GetGuildChaosGuildRank( 2 );
            RequestGuildChaos( lGuildID );
        }

        /// <summary>
        /// VarkeyValue 0 collects all mail items of category 0; any other value clears the cached
        /// mail info and asks the server to delete all mail of that category. The window closes in
        /// both cases.
        /// </summary>
        public void ButtonClicked_5603_BTN_Act_01( BitControl source )
        {
            if( 0 == source.VarkeyValue )
            {
                GetAllMailItem( 0 );
            }
            else
            {
                CSMailManager.Instance.ResetMailBasicInfo();
                CSGameConnector.Instance.RequestDeleteAllMaill( 0 );
            }

            DeleteGUIObject(source.ParentWindow, 0f);
        }

        /// <summary>
        /// Same as Act_01, but for mail category 1.
        /// </summary>
        public void ButtonClicked_5603_BTN_Act_02( BitControl source )
        {
            if( 0 == source.VarkeyValue )
            {
                GetAllMailItem( 1 );
            }
            else
            {
                CSMailManager.Instance.ResetMailBasicInfo();
                CSGameConnector.Instance.RequestDeleteAllMaill( 1 );
            }

            DeleteGUIObject(source.ParentWindow, 0f);
        }

        //GuildChaotic 상세정보보기
        public void ButtonClicked_5602_BTN_InPRank_01( BitControl source )
        {
            // Nothing happens while the HUD main button state is set.
            if (CSUtils.Instance.IsHUDMainBtnState)
                {
                return;
                }
            //GuildChaosUser AID값 받아옴
            long lGuildChaosUserAID = source.VarkeyValue;
            //GuildChaosUser AID값으로 GuildAID값 구하기
            long lGuildAID = GuildManager.Instance.GetGuildID(lGuildChaosUserAID);
            // A guild id of 0 or less means the user's guild could not be resolved, so the click
            // is ignored.
            if( lGuildAID <= 0 )
            {
                return;
            }

            //현재 gld옥타곤 이면서, 자신이 있는 옥타곤의 정보 보기 클릭
            if( ( CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_Chaos )
                && ( CSLocalMapViewController.Instance.GetGuildChaosGuildID() == lGuildAID ) )
            {
                // Inside a guild chaos map whose guild is already the one shown, the user's city
                // info is requested directly instead of travelling to that guild's chaos area.
                CSPlayer.Instance.RequestOtherUserinfo( CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_CITY, lGuildChaosUserAID );
                return;
            }

            // The user AID is stored before the guild chaos request, so it is already set when
            // that request is handled.
            CSLocalMapViewController.Instance.SetGuildChaosUserAID( lGuildChaosUserAID );
            RequestGuildChaos( lGuildAID );
        }

        public void ButtonClicked_5602_BTN_Before( BitControl source )
        {
            // VarkeyValue is narrowed to int before the enum cast, so the button's key must hold a
            // valid ContentsLogType value.
            Update_5602_GRP_LogPageSelect( GetWindow( source ), ( ContentsLogType )(int)source.VarkeyValue, PageDataInven.RequestPageType.RPType_Before );
        }

        public void ButtonClicked_5602_BTN_Next( BitControl source )
        {
            Update_5602_GRP_LogPageSelect( GetWindow( source ), ( ContentsLogType )(int)source.VarkeyValue, PageDataInven.RequestPageType.RPType_After );
        }

        public void ButtonClicked_5604_BTN_Help( BitControl source )
        {
            Open_5605_WIN_ItemPacakageLink();
        }

        /// <summary>
        /// The window argument is not read; the result is always CSPlayer's current selected
        /// formation id.
        /// </summary>
        long GetSelectedFormationID( BitWindow window )
        {
      	    return CSPlayer.Instance.CurSelectedFormationID;
        }

        /// <summary>
        /// Sends the selected formation as the offense lineup, unless it already is the offense
        /// lineup. The formation must pass CheckUseDisposition, otherwise the minimum-command
        /// message is shown instead.
        /// </summary>
        void ButtonClicked_5573_BTN_Offense( BitControl source )
        {
            BitWindow window = GetWindow( source );
            if( null == window )
            {
                return;
            }

            long curSelectedFormationID = GetSelectedFormationID( window );
            if( false == CSPlayer.Instance.IsEqualPosUniqOffenseID( curSelectedFormationID ) )
            {
                if(CSPlayer.Instance.CheckUseDisposition(curSelectedFormationID))
                {
                    // The id is rounded down to a multiple of 10 before sending; for example 1234
                    // becomes 1234 - 4 = 1230.
                    CSGameConnector.Instance.RequestUseDispositionOffense( curSelectedFormationID - curSelectedFormationID % 10 );
                }
                else
                {
                    MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM" );
                }
            }
        }

        /// <summary>
        /// Defense counterpart of the offense handler, with the same checks and the same rounding
        /// to a multiple of 10 (for example 57 becomes 50).
        /// </summary>
        void ButtonClicked_5573_BTN_Defense( BitControl source )
        {
            BitWindow window = GetWindow( source );
            if( null == window )
            {
                return;
            }

            long curSelectedFormationID = GetSelectedFormationID( window );
            if( false == CSPlayer.Instance.IsEqualPosUniqDefenseID( curSelectedFormationID ) )
            {
                if(CSPlayer.Instance.CheckUseDisposition(curSelectedFormationID))
                {
                    CSGameConnector.Instance.RequestUseDispositionDefense( curSelectedFormationID - curSelectedFormationID % 10 );
                }
                else
                {
                    MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_MINIMUM");
                }
            }
        }

        /// <summary>
        /// Passes the selected formation id to the 5554 formation group before closing this window;
        /// unlike offense and defense, no rounding is applied here.
        /// </summary>
        void ButtonClicked_5573_BTN_Select( BitControl source )
        {
            long curSelectedFormationID = GetSelectedFormationID( source.ParentWindow );
            Update_5554_GRP_SelectFormation( curSelectedFormationID );
            DeleteGUIObject(source.ParentWindow, 0f);
        }

        /// <summary>
        /// The window only closes once the purchase button has been disabled, which the purchase
        /// handlers do after a successful check. While the button is still enabled, the no-chance
        /// message is shown and the window stays open.
        /// </summary>
        void ButtonClicked_5608_BTN_End( BitControl source )
        {
            BitButton purchaseBtn = source.ParentWindow.GetControlByType<BitButton>( "5608_BTN_Purchase" );
            if( purchaseBtn.Enabled )
            {
                MsgSystem.Instance.OnMsg( "NSYS_NO_BUYITEM_CHANCE" );
            }
            else
            {
                DeleteGUIObject(source.ParentWindow, 0f);
            }
        }

        /// <summary>
        /// When IsClickGoldUseBtn returns true, the click stops here with nothing sent. Otherwise
        /// the item must pass the event store check, which also reports which shop type to buy
        /// from.
        /// </summary>
        void ButtonClicked_5607_BTN_InPurchase( BitControl source )
        {
            long lPurchaseItemID = source.VarkeyValue;

            if( GuiUtil.IsClickGoldUseBtn( "5607_BTN_InPurchase" ) )
            {
                return;
            }

            StoreItemsInven.ShopType eReturnShopType;
            if( CSItemBasicInfo.Instance.CheckPurchase_EventStore( lPurchaseItemID, out eReturnShopType ) )
            {
                // The button is disabled before the buy request, and the returned shop type is
                // passed to the request as an int.
                source.Enabled = false;
                GuiUtil.RequestBuyItem( lPurchaseItemID, ( int )eReturnShopType, 0, 1 );
            }
        }

        /// <summary>
        /// Same flow as 5607, except that the gold check raises NSYS_USEDGOLDONLY_PURCHASE, with
        /// the item id in both key slots, before returning.
        /// </summary>
        void ButtonClicked_5608_BTN_Purchase( BitControl source )
        {
            long lPurchaseItemID = source.VarkeyValue;

            if( GuiUtil.IsClickGoldUseBtn( "5608_BTN_Purchase" ) )
            {
                MsgSystem.Instance.OnMsgSetKeyvalue( "NSYS_USEDGOLDONLY_PURCHASE", 0, 1, lPurchaseItemID, lPurchaseItemID );
                return;
            }

            StoreItemsInven.ShopType eReturnShopType;
            if( CSItemBasicInfo.Instance.CheckPurchase_EventStore( lPurchaseItemID, out eReturnShopType ) )
            {
                source.Enabled = false;
                GuiUtil.RequestBuyItem( lPurchaseItemID, ( int )eReturnShopType, 0, 1 );
            }
        }

        public void ButtonClicked_5801_BTN_End( BitControl source )
        {
            Delete_5801_WIN_LotteryMission();
        }

        /// <summary>
        /// Player data key 21214L is the number of lottery attempts so far. A count of 10 or more
        /// is rejected; a count of 5 to 9 passes the gold check and sends flag 1; a count below 5
        /// sends flag 0. For example, a count of 7 sends 1.
        /// </summary>
        public void ButtonClicked_5801_BTN_Lottery( BitControl source )
        {
            long TimesFlag = 0;
            long LotteryCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21214L);

            // 10번 이상 시도시 출력 불가능
            if (LotteryCount >= 10)
            {
                 MsgSystem.Instance.OnMsg("TEXTBOX_Reject_Get_LotteryQUESTItem");
                return;
            }

            // 5번 이상 10번 미만 시도시 골드 패킷 전송
            if(LotteryCount >= 5)
            {
                if( GuiUtil.IsClickGoldUseBtn( "5801_BTN_Lottery" ) )
                {
                    return;
                }
                
                TimesFlag = 1;
            }

            // The flag is written as a variant into a buffer of PACKETSIZE_64 bytes, and only
            // packet.Length() bytes of it are sent.
            byte[] aPacket = new byte[VarParser.PACKETSIZE_64];
            COutputBuffer packet = new COutputBuffer( aPacket );
            packet.WriteVariant64( TimesFlag );
            CSGameConnector.Instance.SendSerialPacket( PacketCommandID.gc_LOTTERY_QUEST, packet.Length(), aPacket );

        }
        public void ButtonClicked_5133_BTN_Coupon( BitControl source )
        {
            // Asks the server for the coupon inventory with a single command value of 0.
            CSGameConnector.Instance.SendCommandOne( PacketCommandID.gc_COUPONINVENTORY, VarOwnerType.CommandOwnerType, 0 );
        }
        
       
        public void ButtonClicked_5609_BTN_Close(BitControl source)
        {
            Delete_5609_WIN_Coupon();
        }
        
        /// <summary>
        /// Reads the coupon text and sends it as an ASCII string in a PACKETSIZE_2048 buffer. A
        /// missing window, a missing field or empty text sends nothing, and the window stays open
        /// either way.
        /// </summary>
        public void ButtonClicked_5609_BTN_Confirm(BitControl source)
        {
            BitWindow window = source.ParentWindow;
            if(null != window)
            {
                BitTextField couponTextField = window.GetControlByType<BitTextField>("5609_TXF_CouponIn");

                if( null != couponTextField )
                {
                    string strCouponCode = couponTextField.Text;
                            
                    if(false == string.IsNullOrEmpty( strCouponCode ))
                    {
                        byte[] aPacket = new byte[VarParser.PACKETSIZE_2048];
                        COutputBuffer packet = new COutputBuffer( aPacket );
                        packet.WriteASCIIString( strCouponCode );
                        CSGameConnector.Instance.SendSerialPacket( PacketCommandID.gc_UNI_COUPON, packet.Length(), aPacket );  
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the prefab path through UIPathInfo before deleting, so the path matches the one
        /// the window was created with.
        /// </summary>
        public void Delete_5609_WIN_Coupon()
        {
            string path = UIPathInfo.Instance.GetGUIPath( "StartView/Prefabs/5609_WIN_Coupon" );
            DeleteGUIObject( path );
        }
        
        /// <summary>
        /// The tabName argument is not read; when the guide window is open, its daily guide toggle
        /// is passed to the toggle overload.
        /// </summary>
        public void Select6003_GRP_TAB( string tabName )
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath( "GUI/Utils/6003_WIN_Guide" );
            BitWindow window = FindGUIWindow( windowPath );
            if( null != window )
            {
                Select6003_GRP_TAB( window.GetControlByType<BitToggle>( "6003_TAB_DailyGuide" ) );
            }
        }

        /// <summary>
        /// Makes the toggle c the only checked guide tab and sets the visible boxes and groups to
        /// match. Toggles are changed without events, so this does not call itself again. Sections
        /// run in a fixed order, and later sections override groups that earlier sections set.
        /// </summary>
        public void Select6003_GRP_TAB( BitToggle c )
        {
            if( null != c )
            {
                BitWindow window = c.ParentWindow;

                // - Daily Guide			
                BitToggle tab = window.GetControlByType<BitToggle>( "6003_TAB_DailyGuide" );	
                // Tabs are matched with Contains on the control name, not by equality.
                if ( c.name.Contains( "6003_TAB_DailyGuide" ) ) 
                {
                    tab.SetTABValueWithoutEvent( true );
                    window.SetHidableControl<BitBox>( "6003_BOX_WeekConts", true );
                }
                else 
                {
                    tab.SetTABValueWithoutEvent( false );
                    window.SetHidableControl<BitBox>( "6003_BOX_WeekConts", false );
                }

                // - Weekly Guide
                tab = window.GetControlByType<BitToggle>( "6003_TAB_WeekGuide" );
                if ( c.name.Contains( "6003_TAB_WeekGuide" ) ) 
                {
                    tab.SetTABValueWithoutEvent( true );
                    window.SetHidableControl<BitBox>( "6003_BOX_WeekConts2", true );
                }
                else 
                {
                    tab.SetTABValueWithoutEvent( false );
                    window.SetHidableControl<BitBox>( "6003_BOX_WeekConts2", false );
                }

                // - Monthly Guide
                tab = window.GetControlByType<BitToggle>( "6003_TAB_MonthGuide" );
                if ( c.name.Contains( "6003_TAB_MonthGuide" ) ) 
                {
                    tab.SetTABValueWithoutEvent( true );
                    window.SetHidableControl<BitBox>( "6003_BOX_WeekConts3", true );
                }
                else 
                {
                    tab.SetTABValueWithoutEvent( false );
                    window.SetHidableControl<BitBox>( "6003_BOX_WeekConts3", false );
                }
                
                // - Rotation Week
                tab = window.GetControlByType<BitToggle>( "6003_TAB_RotationWeek" );
                // Only the rotation week tab sends the order request and starts polling. Every
                // other tab stops polling and restores the guide state and image groups, and the
                // three content boxes are set again from the name of c.
                if ( c.name.Contains( "6003_TAB_RotationWeek" ) ) 
                {
                    tab.SetTABValueWithoutEvent( true );
                    window.SetHidableControl<BitGroup>("6003_GRP_GuideState", false);
                    window.SetHidableControl<BitGroup>("6003_GRP_ImageInfo", false);
                    window.SetHidableControl<BitGroup>("6003_GRP_RotationWeek", true);
                    Update_6003_BOX_RotationWeekRight(window);
                    
                    // API 연동: 내 로테이션 위크 신청 조회 요청
                    CSRotationManager.Instance.RequestMyOrder();
                    
                    // 폴링 시작
                    CSRotationManager.Instance.StartPolling(window);
                }
                else 
                {
                    tab.SetTABValueWithoutEvent( false );
                    window.SetHidableControl<BitGroup>("6003_GRP_GuideState", true);
                    window.SetHidableControl<BitGroup>("6003_GRP_ImageInfo", true);
                    window.SetHidableControl<BitGroup>("6003_GRP_RotationWeek", false);
                    window.SetHidableControl<BitBox>( "6003_BOX_WeekConts", c.name.Contains( "6003_TAB_DailyGuide" ));
                    window.SetHidableControl<BitBox>( "6003_BOX_WeekConts2", c.name.Contains( "6003_TAB_WeekGuide" ));
                    window.SetHidableControl<BitBox>( "6003_BOX_WeekConts3", c.name.Contains( "6003_TAB_MonthGuide" ));
                    UpdateContentsCompleteLabels(window);
                    CSRotationManager.Instance.StopPolling();
                }
                
                // - Community
                tab = window.GetControlByType<BitToggle>( "6003_TAB_Community" );
                // The community tab may be absent from the window, so this section is skipped when
                // it is not found.
                if ( tab != null )
                {
                    // This block runs after the rotation week block. Selecting community therefore
                    // hides the guide state and image groups that the rotation week else branch
                    // has just shown.
                    if( c.name.Contains( "6003_TAB_Community" ) ) 
                    {
                        tab.SetTABValueWithoutEvent( true );
                        window.SetHidableControl<BitGroup>("6003_GRP_GuideState", false);
                        window.SetHidableControl<BitGroup>("6003_GRP_ImageInfo", false);
                        window.SetHidableControl<BitGroup>("6003_GRP_RotationWeek", false);
                        window.SetHidableControl<BitGroup>( "6003_GRP_Community", true );
                    }
                    else 
                    {
                        tab.SetTABValueWithoutEvent( false ); 
                        window.SetHidableControl<BitGroup>( "6003_GRP_Community", false );
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the first checked tab in the order daily, weekly, monthly, rotation week,
        /// community. If none is checked, daily is checked without an event and returned; a null
        /// window gives null.
        /// </summary>
        public BitToggle GetCurToggle_6003_WIN_Guide( BitWindow window )
        {
            if( null != window )
            {
                BitToggle tab = window.GetControlByType<BitToggle>( "6003_TAB_DailyGuide" );
                if( true == tab.Value )
                {
                    return tab;
                }

                tab = window.GetControlByType<BitToggle>( "6003_TAB_WeekGuide" );
                if( true == tab.Value )
                {
                    return tab;
                }

                tab = window.GetControlByType<BitToggle>( "6003_TAB_MonthGuide" );
                if( true == tab.Value )
                {
                    return tab;
                }
            
                tab = window.GetControlByType<BitToggle>( "6003_TAB_RotationWeek" );
                if( tab != null && true == tab.Value )
                {
                    return tab;
                }

                tab = window.GetControlByType<BitToggle>( "6003_TAB_Community" );
                if( tab != null && true == tab.Value )
                {
                    return tab;
                }
            
                // 어떤 Toggle도 선택되어있지 않는 상황이면 매번 리턴 되는 Toggle을 임시로 결정한다.
                tab = window.GetControlByType<BitToggle>( "6003_TAB_DailyGuide" );
                tab.SetValueWithoutEvent(true);
                return tab;  // 항상 daily 리턴처리 
            }
            return null;  
        }
    }
}

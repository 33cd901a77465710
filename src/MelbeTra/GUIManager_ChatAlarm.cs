/*
 * Drives the chat alarm badges, the chat ban list windows and the dungeon room and private dungeon
 * screens, all as GUIManager members that look a window up by path through UIPathInfo and
 * FindGUIWindow and then refill its controls. The whisper and guild alarm properties each keep a
 * flag and call Update_HUDAlarm only when it changes, moving the badge to a bottom HUD spot chosen
 * by GetPathOfSetChattingAlarmBottom when the chat output window exists but is hidden. Tables are
 * rebuilt the same way each time: InitDataWithoutDelete, one AddData per key using the list index
 * as the row id, then ReMakeTable. Dungeon and room data come from CSVDataParser,
 * CSDungeonChannelMgr and CSPlayer, and the Open_ methods and OpenDungeonMode toggle their window,
 * adding it when absent and deleting it when present.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region IsWhisperAlarm
        /// <summary>
        /// Setting true raises the whisper badge unless the player is already reading the whisper
        /// tab; the getter returns the stored flag and does not check any window.
        /// </summary>
        public bool IsWhisperAlarm
        {
            set
            {
                // The badge defaults to the whisper alarm box inside the chat output window; the
                // steps below may replace both the path and the box name.
                string aGUIPath     = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5101_WIN_CHATINGOUTPUT);
                string aAniBoxName  = UIPathInfo.NAME5101_BOX_WHISPERALARM;
                // Only raising the alarm looks at the window; clearing it always targets the
                // default chat output location.
                if (value == true)
                {
                    BitWindow aWindow = FindGUIWindow(aGUIPath);
                    if (aWindow != null)
                    {
                        // A visible window with the whisper tab selected means the message is
                        // already on screen, so the setter returns and the flag stays as it was.
                        if (aWindow.Visible == true)
                        {
                            BitToggle aToggle = aWindow.GetControlByType<BitToggle>(UIPathInfo.NAME5101_TAB_WHISPER);
                            if (aToggle.Value == true)
                            {
                                return;
                            }
                        }
                        else
                        {
                            // When the chat output window exists but is hidden, the badge goes to
                            // the bottom HUD location instead; if the window does not exist at
                            // all, the default path is kept.
                            GetPathOfSetChattingAlarmBottom(out aGUIPath, out aAniBoxName);
                        }
                    }
                }

                // Update_HUDAlarm runs only on a real change, so setting true twice plays the
                // animation once.
                if (_isWhisperAlarm != value)
                {
                    _isWhisperAlarm = value;
                    Update_HUDAlarm(aGUIPath, aAniBoxName, _isWhisperAlarm);
                }
            }

            get
            {
                return _isWhisperAlarm;
            }
        }
        #endregion

        #region IsGuildAlarm
        /// <summary>
        /// Same rules as IsWhisperAlarm, applied to the guild tab and the guild alarm box.
        /// </summary>
        public bool IsGuildAlarm
        {
            set
            {
                string aGUIPath     = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5101_WIN_CHATINGOUTPUT);
                string aAniBoxName  = UIPathInfo.NAME5101_BOX_GUILDALARM;
                if (value == true)
                {
                    BitWindow aWindow = FindGUIWindow(aGUIPath);
                    if (aWindow != null)
                    {
                        if (aWindow.Visible == true)
                        {
                            BitToggle aToggle = aWindow.GetControlByType<BitToggle>(UIPathInfo.NAME5101_TAB_GUILD);
                            if (aToggle.Value == true)
                            {
                                // The guild tab is selected and visible, so the guild message is
                                // already in view and no badge is raised.
                                return;
                            }
                        }
                        else 
                        {
                            // The bottom location comes from the same helper the whisper alarm
                            // uses, so both alarms share one bottom box name.
                            GetPathOfSetChattingAlarmBottom(out aGUIPath, out aAniBoxName);
                        }
                    }
                }

                if (_isGuildAlarm != value)
                {
                    _isGuildAlarm = value;
                    Update_HUDAlarm(aGUIPath, aAniBoxName, _isGuildAlarm);
                }
            }

            get
            {
                return _isGuildAlarm;
            }
        }
        #endregion

        /// <summary>
        /// Picks where the chat alarm appears when the chat output window is hidden: desktop always
        /// uses the main bottom bar, while mobile depends on the player's special state.
        /// </summary>
        private void GetPathOfSetChattingAlarmBottom(out string guiPath, out string aniBoxName)
        {
            // Both outputs start null and stay null on mobile in any special state not listed
            // below, so callers may receive a null path and box name.
            guiPath = null;
            aniBoxName = null;

            if (GlobalConfig.Instance.IsMobile() == true)
            {
                SPECIALSTATE specialstate = CSPlayer.Instance.GetCurSpecialState();

                // While viewing or waiting for a guild war on mobile, the alarm is shown on the
                // profile window.
                if (specialstate == SPECIALSTATE.SPECIALSTATE_GWAR_VIEWER ||
                    specialstate == SPECIALSTATE.SPECIALSTATE_GWAR_STANDBY)
                {
                    guiPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5107_WIN_PROFILE);
                    aniBoxName = UIPathInfo.NAME5107_BOX_WHISPERALARM;
                }
                else if (specialstate == SPECIALSTATE.SPECIALSTATE_GWAR_PLAY ||
                         specialstate == SPECIALSTATE.SPECIALSTATE_TWAR_PLAY)
                {
                    guiPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5172_WIN_GWARCHAT);
                    aniBoxName = UIPathInfo.NAME5172_BOX_WHISPERALARM;
                }
                else
                {
                   
                }
            }
            else
            {
                guiPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5134_WIN_MAINDECO_BOTTOM);
                aniBoxName = UIPathInfo.NAME5134_BOX_WHISPERALARM;
            }

        }

        /// <summary>
        /// Plays or stops the alarm animation at the bottom location directly, without touching the
        /// whisper or guild alarm flags.
        /// </summary>
        public void SetChattingAlarmBottom(bool isAniPlay)
        {
            string guiPath;
            string aniBoxName;
            GetPathOfSetChattingAlarmBottom(out guiPath, out aniBoxName);
            Update_HUDAlarm(guiPath, aniBoxName, isAniPlay);
        }

        #region 5102_WIN_ChatingBanUser
        /// <summary>
        /// Toggles the ban user window: opens it when it is not found and deletes it when it is
        /// already open.
        /// </summary>
        public void Open_5102_WIN_ChatingBanUser()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath( UIPathInfo.PATH5102_WIN_CHATINGBANUSER );
            BitWindow aWindow = FindGUIWindow( aPanelPath );
            if ( aWindow == null )
            {
                AddGUIObject( aPanelPath, 0, 0 );
            }
            else
            {
                DeleteGUIObject( aWindow, 0f );
            }
        }

        /// <summary>
        /// Removing the ban list also removes the ban name input window so the input popup is not
        /// left behind without its list.
        /// </summary>
        private void Delete_5102_WIN_ChatingBanUser()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath( UIPathInfo.PATH5102_WIN_CHATINGBANUSER );
            DeleteGUIObject( aPanelPath, 0f );
            Delete_5119_WIN_ChatingBanInput();
        }
       
        /// <summary>
        /// Refreshes the ban list table only while the ban user window is open.
        /// </summary>
        public void Update_5102_GRP_BanUserList()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath( UIPathInfo.PATH5102_WIN_CHATINGBANUSER );
            BitWindow aWindow = FindGUIWindow( aPanelPath );
            if ( aWindow != null )
            {
                // table
                BitTextureTable aTable = aWindow.GetControlByType<BitTextureTable>( UIPathInfo.NAME5102_TXT_BANUSERLIST );
                Update_5102_TXT_BanUserList( aTable );
            }
        }

        /// <summary>
        /// GetWindow resolves the window that owns the table; without it the count label cannot be
        /// reached, so nothing is updated.
        /// </summary>
        private void Update_5102_TXT_BanUserList( BitTextureTable table )
        {
            BitWindow aWindow = GetWindow( table );
            if ( aWindow == null )
            {
                return;
            }

            List<long> banList = CSPlayer.Instance.GetChatBanList();
          
            // user table
            table.InitDataWithoutDelete();
            // The list index becomes the row id, so skipped entries leave gaps: a ban list of 10,
            // 0, 22 adds rows 0 and 2 only.
            for ( int index = 0; index < banList.Count ; index++ )
            {
                long aID = banList[index];
                // Only positive IDs are treated as banned users; zero or negative slots are
                // skipped.
                if ( aID > 0 )
                {
                    table.AddData( index, null, aID , SortingDataType.SDT_Normal, true );
                }
            }
            table.ReMakeTable();

            // 설정된 user 수
            BitLabel aLabel = aWindow.GetControlByType<BitLabel>( UIPathInfo.NAME5102_LBL_USERCOUNT );
            // Refreshes the user count label through the generic content updater after the table
            // is rebuilt.
            UpdateContentsControl( aLabel, null, 0, 0 );
        }
        #endregion

        #region 5119_WIN_ChatingBanInput
        /// <summary>
        /// Toggles the ban name input window in the same add-or-delete way as the ban user window.
        /// </summary>
        public void Open_5119_WIN_ChatingBanInput()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath( UIPathInfo.PATH5119_WIN_CHATINGBANINPUT );
            BitWindow aWindow = FindGUIWindow( aPanelPath );
            if ( aWindow == null )
            {
                AddGUIObject( aPanelPath, 0, 0 );
            }
            else
            {
                DeleteGUIObject( aWindow, 0f );
            }
        }
        
        private void Delete_5119_WIN_ChatingBanInput()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath( UIPathInfo.PATH5119_WIN_CHATINGBANINPUT );
            DeleteGUIObject( aPanelPath, 0f );
        }

        /// <summary>
        /// Sends a ban request for the name typed in the ban input window, if that window is open.
        /// </summary>
        private void RequestChatBanUI()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath( UIPathInfo.PATH5119_WIN_CHATINGBANINPUT );
            BitWindow aWindow = FindGUIWindow( aPanelPath );
            if ( aWindow != null )
            {
                BitTextField aField = aWindow.GetControlByType<BitTextField>( UIPathInfo.NAME5119_TXF_INPUT );
                string banName = aField.Text;
                // Names need at least two characters: "A" is ignored, "AB" is sent.
                if ( banName.Length > 1 )
                {
                    CSGameConnector.Instance.RequestChatBan( banName );                     
                }             
            }
        }
       
        /// <summary>
        /// Maps a displayed name back to its AID through the player's ban list and sends the
        /// removal only when a positive AID is found.
        /// </summary>
        public void RequestDeleteChatBanUI( string userName )
        {
            long banaid = CSPlayer.Instance.GetAIDByHavingChatBanName( userName );
            if ( banaid > 0 )
            {           
                CSGameConnector.Instance.RequestDeleteChatBan( banaid );                
            }
        }
        #endregion

        /// <summary>
        /// Returns the shared m_DungeonList, cleared and refilled on every call, so a caller that
        /// keeps the list sees it change on the next call.
        /// </summary>
        public List<long> GetDungeonList(DUNGEON_TYPE dungeonMode)
        {
            m_DungeonList.Clear();
            // Walks every key of the Dungeon CSV table, parsing each key string as the dungeon ID.
            List<string> dungeonIDList = CSVDataParser.Instance.GetCSVTable("Dungeon").GetKeyList();
            for (int index1 = 0, maxCount1 = dungeonIDList.Count; (index1 < maxCount1); ++index1)
            {
                long dungeonID = CSVStream.GetInt(dungeonIDList[index1]);
                long dungeonmode = CSVDataParser.Instance.GetCSVIntData(CSVFile.CSVFILE_DUN, "DG_MODE", dungeonID);
                // Keeps a dungeon only when its DG_MODE equals the requested type and the player
                // has the required troops position activated.
                if (dungeonmode == (int)dungeonMode)
                {
                    if (CheckDunTroop(dungeonID))
                    {
                        m_DungeonList.Add(dungeonID);
                    }
                }
            }

            dungeonIDList = null;
            return m_DungeonList;
        }

        /// <summary>
        /// Returns GlobalVar.NonSelectedValue when the channel is not known to CSDungeonChannelMgr.
        /// </summary>
        private long GetChannelIDToDungeonID( long channelID )
        {
            CSDungeonChannelMgr.DunChannelInfo dunChannelInfo;
            if ( CSDungeonChannelMgr.Instance.FindChannelInfo_Dun( channelID, out dunChannelInfo ) == true )
            {
                return dunChannelInfo.dungeonID;
            }
            return GlobalVar.NonSelectedValue;
        }

        /// <summary>
        /// Returns null when the channel is not found.
        /// </summary>
        private string GetChannelIDToChannelName( long channelID )
        {
            CSDungeonChannelMgr.DunChannelInfo dunChannelInfo;
            if ( CSDungeonChannelMgr.Instance.FindChannelInfo_Dun( channelID, out dunChannelInfo ) == true )
            {
                return dunChannelInfo.channelName;
            }
            return null;
        }

        /// <summary>
        /// Resolves the channel leader's AID to a player name; null when the channel is not found.
        /// </summary>
        private string GetString_RoomLeaderName( long channelID )
        {
            CSDungeonChannelMgr.DunChannelInfo dunChannelInfo;
            if ( CSDungeonChannelMgr.Instance.FindChannelInfo_Dun( channelID, out dunChannelInfo ) == true )
            {
                return CSUsersInfo.Instance.GetPlayerName( dunChannelInfo.LeaderAID );
            }
            return null;
        }

        /// <summary>
        /// Reads the key of the selected row in the join room user list, or
        /// GlobalVar.NonSelectedValue when that window is closed.
        /// </summary>
        public long GetSelectedUserInDunChannelIn()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5526_WIN_COMBIJOINROOM);
            BitWindow aWindow = FindGUIWindow(aPanelPath);
            if (aWindow != null)
            {
                return aWindow.GetSelectedKeyValueInTable(UIPathInfo.NAME5526_TXT_USERLIST);
            }
            return GlobalVar.NonSelectedValue;
        }

        /// <summary>
        /// Returns the waiting room check box state, falling back to false when the window or the
        /// toggle is missing.
        /// </summary>
        public bool Get5524_TGL_RoomCheckBox()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5524_WIN_COMBIWAITINGROOM);
            BitWindow aWindow = FindGUIWindow(aPanelPath);
            if (aWindow != null)
            {
                BitToggle aToggle = aWindow.GetControlByType<BitToggle>(UIPathInfo.NAME5524_TGL_ROOMCHECKBOX);
                if (aToggle != null)
                {
                    return aToggle.Value;
                }
            }
            return false;
        }

        /// <summary>
        /// Colours every label of the room grid by who leads the room in that row: green for the
        /// local player, blue for a leader in the player's guild, sandy brown for anyone else.
        /// </summary>
        private void Process5527_LST_ChartList(BitGridGroup gridgroup)
        {
            int rowIndex = 0, rowSize = gridgroup.GetRowSize();
            int colIndex = 0, colSize = gridgroup.GridItemColumn.Length;
            long UserAID = CSPlayer.Instance.GetAID();//자기용 체크
            for (; (rowIndex < rowSize); ++rowIndex)
            {
                BitLabel aLable = null;
                for (int columnIndex = colIndex; (columnIndex < colSize); ++columnIndex)
                {
                    // The key column holds the row key, not text, so it gets no styling.
                    if (columnIndex == (int)DUNCHANNEL_TABLE.COL_KEYVALUE)
                        continue;
                    aLable = gridgroup.GetChild(rowIndex, columnIndex);
                    if (aLable != null)
                    {
                        SortingData aData;
                        // Column 0 of the row holds the sort data whose KeyValue identifies the
                        // troop object for that row.
                        gridgroup.GetSortData(rowIndex, 0, out aData);
                        // A new GUIStyle per label keeps colour changes on one label from
                        // affecting others that might share a style.
                        aLable.Style = new GUIStyle();

                        // The name column is centred; other columns follow the grid group's
                        // alignment.
                        if (columnIndex == (int)DUNCHANNEL_TABLE.COL_NAME)
                        {
                            aLable.Style.alignment = TextAnchor.MiddleCenter;
                        }
                        else
                        {
                            aLable.Style.alignment = gridgroup.Style.alignment;
                        }
                        aLable.Style.font = gridgroup.Style.font;
                        GlobalConfig.SetFontSize(aLable.Style, gridgroup.Style.fontSize);

                        DunTroopsObject aDunTroopObject = DungeonManager.Instance.GetDunTroopsObject(aData.KeyValue);
                        long leaderAID;
                        // ChiefAID is the troop's leader, compared against the local player's AID
                        // read once before the loops.
                        aDunTroopObject.GetData((long)DUNTROOPVAR.ChiefAID, out leaderAID);

                        if (UserAID == leaderAID)
                        {
                            aLable.Style.normal.textColor = CSColors.GreenColor;
                        }
                        else if (DungeonManager.Instance.CheckDunPlayerIsMyGuild(leaderAID) == true)
                        {
                            aLable.Style.normal.textColor = CSColors.BlueColor;
                        }
                        else
                        {
                            aLable.Style.normal.textColor = CSColors.SandyBrownColor;
                        }
                    }
                }
            }
        }//Process5527_LST_ChartList()

        /// <summary>
        /// True only when the player's troops position required by the dungeon has ACTIVATION_USER
        /// equal to 1.
        /// </summary>
        public bool CheckDunTroop(long DungeonID)
        {
            // The dungeon row names the required troops position ID, and the TroopsPosition table
            // gives its TPOS_NAT, which is passed as the race type.
            long troopspos = CSVDataParser.Instance.GetCSVIntData(CSVFile.CSVFILE_DUN, "DG_REQ_TPOS_ID", DungeonID);
            long RaceType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", troopspos);
            LanvoTra.PlayerData.TroopsPos aTroopPos = CSPlayer.Instance.GetPlayerInfo(0L).GetTroopsPos(RaceType, troopspos);
            if(aTroopPos != null)
            {
                long ActiveType = aTroopPos.GetVarValue((long)TROOPSPOSVAR.ACTIVATION_USER);
                // Any value other than 1, or a missing troops position, counts as not activated.
                if(ActiveType == 1)
                {
                    return true;
                }
            }
            return false;
        }//CheckDunTroop(long DungeonID)

        //채널 방장은 AID가 일치함으로 채널방장인지 알 수 있다.
        private bool CheckRoomLeader(long channelID, long AID)
        {
            // An unknown channel yields false, so no one counts as its leader.
            CSDungeonChannelMgr.DunChannelInfo dunChannelInfo;
            if (CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(channelID, out dunChannelInfo) == true)
            {
                if (dunChannelInfo.LeaderAID == AID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A room counts as password protected only when its stored password is above 1000: 1000
        /// gives false, 1001 gives true.
        /// </summary>
        private bool CheckPasswordRoom(long channelID)
        {
            CSDungeonChannelMgr.DunChannelInfo dunChannelInfo;
            if (CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(channelID, out dunChannelInfo) == true)
            {
                if (dunChannelInfo.password > 1000)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A join room can be created only while no join room window is open.
        /// </summary>
        public bool CheckCreateJoinRoom()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5526_WIN_COMBIJOINROOM);
            BitWindow aWindow = FindGUIWindow(aPanelPath);
            if (aWindow != null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Refills the open join room window for the channel and then applies the table's default
        /// selection in the user list.
        /// </summary>
        public void UpdateCombiJoinRoom(long channelID)
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5526_WIN_COMBIJOINROOM);
            BitWindow aWindow = FindGUIWindow(aPanelPath);
            if (aWindow == null)
            {
                return;
            }
            UpdateContents(aWindow, 0, channelID);
            aWindow.GetDefaultSelectedKeyValueInTable(UIPathInfo.NAME5526_TXT_USERLIST);
        }

        /// <summary>
        /// Enables the page arrows from the room list inventory and writes the page mark.
        /// </summary>
        private void Update_5524_DunRoomListBtn(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            PageDataInven pageData = CSDungeonChannelMgr.Instance.GetDunChInven();
            // The left arrow is disabled on page 1 or below, the right arrow from the last page
            // on.
            if (pageData.CurPageNumber <= 1)
            {
                window.SetEnableControl<BitButton>(UIPathInfo.NAME5524_BTN_ARROWLEFT, false);
            }
            else
            {
                window.SetEnableControl<BitButton>(UIPathInfo.NAME5524_BTN_ARROWLEFT, true);
            }

            if (pageData.CurPageNumber >= pageData.MaxPageCount)
            {
                window.SetEnableControl<BitButton>(UIPathInfo.NAME5524_BTN_ARROWRIGHT, false);
            }
            else
            {
                window.SetEnableControl<BitButton>(UIPathInfo.NAME5524_BTN_ARROWRIGHT, true);
            }

            BitLabel aLabel = window.GetControlByType<BitLabel>(UIPathInfo.NAME5524_LBL_MARK);
            // Page 2 of 5 shows as "2 / 5".
            aLabel.Text = pageData.CurPageNumber.ToString() + " / " + pageData.MaxPageCount.ToString();
        }

        /// <summary>
        /// Rebuilds the room list only when the waiting room window and its table both exist.
        /// </summary>
        private void Update_5524_TXT_RoomList(PageDataInven.RequestPageType type)
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5524_WIN_COMBIWAITINGROOM);
            BitWindow aWindow = FindGUIWindow(aPanelPath);
            if (aWindow != null)
            {
                BitTextureTable aTable = aWindow.GetControlByType<BitTextureTable>(UIPathInfo.NAME5524_TXT_ROOMLIST);
                if (aTable != null)
                {
                    Update_5524_TXT_RoomList(aTable, type);
                }
            }
        }

        /// <summary>
        /// Unlike the other tables, room IDs are added without a positive check, one row per entry
        /// of the list returned for the request type.
        /// </summary>
        private void Update_5524_TXT_RoomList(BitTextureTable table, PageDataInven.RequestPageType type)
        {
            List<long> roomList = CSDungeonChannelMgr.Instance.GetDunChannelList(type);

            table.InitDataWithoutDelete();
            for (int index = 0; index < roomList.Count; index++)
            {
                long aRoomID = roomList[index];
                table.AddData(index, null, aRoomID, SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
            // The arrows are refreshed after the table so they reflect the page just fetched.
            Update_5524_DunRoomListBtn(GetWindow(table));
        }

        /// <summary>
        /// Shows the room info for the given player and sets which buttons are visible for the
        /// local player.
        /// </summary>
        private void Update5526_GRP_RoomInfo(BitWindow window, long AID)
        {
            if (window == null)
            {
                return;
            }

            // Fills the room info group using the create room string key and the selected AID.
            UpdateContentsGroup(window, UIPathInfo.NAME5526_GRP_ROOMINFO, (long)StrKey_Int.STRKEY_INT_COMBINEDDUN_CREATEROOM, AID);

            // 사용되는 커맨드
            Update_5526_TXT_CMD(window, AID);
            Update_5526_TXT_CMD_Support(window, AID);

            // 버튼들의 활성화상태는 방장일떄 활성화 여부에 관계되는 값임으로. 
            long channelID = window.VarkeyValue;
            // The window's VarkeyValue is the channel ID; only its leader sees the banish and
            // start buttons.
            bool leaderrequest = CheckRoomLeader(channelID, CSPlayer.Instance.GetAID());
            window.SetHidableControl<BitButton>(UIPathInfo.NAME5526_BTN_BANISHMENT, leaderrequest);
            window.SetHidableControl<BitButton>(UIPathInfo.NAME5526_BTN_START, leaderrequest);
            window.SetHidableControl<BitButton>(UIPathInfo.NAME5526_BTN_MULTISTART, leaderrequest);

            // Runs after the leader check so that, when the selected player is the local player,
            // banish stays hidden even for the leader.
            if (AID == CSPlayer.Instance.GetAID())
            {
                window.SetHidableControl<BitButton>(UIPathInfo.NAME5526_BTN_WHISPER, false);
                window.SetHidableControl<BitButton>(UIPathInfo.NAME5526_BTN_BANISHMENT, false);
            }
            else
            {
                // Whisper is offered for other players except when IsMobage is set.
                if (GlobalConfig.Instance.IsMobage == false)
                {
                    window.SetHidableControl<BitButton>(UIPathInfo.NAME5526_BTN_WHISPER, true);
                }
                else
                {
                    window.SetHidableControl<BitButton>(UIPathInfo.NAME5526_BTN_WHISPER, false);
                }
            }
        }

        /// <summary>
        /// Public entry that ignores non-positive AIDs and works only while the join room window is
        /// open.
        /// </summary>
        public void Update5526_GRP_RoomInfo(long aid)
        {
            if (aid > 0)
            {
                string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5526_WIN_COMBIJOINROOM);
                BitWindow aWindow = FindGUIWindow(aPanelPath);
                if (aWindow == null)
                {
                    return;
                }
                Update5526_GRP_RoomInfo(aWindow, aid);
            }
        }

        /// <summary>
        /// The table is cleared and rebuilt even when the channel is not found, leaving it empty.
        /// </summary>
        private void Update_5526_TXT_UserList(BitTextureTable table, long channelID)
        {
            table.InitDataWithoutDelete();

            CSDungeonChannelMgr.DunChannelInfo dunChannelInfo;
            if (CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(channelID, out dunChannelInfo) == true)
            {
                // Row ids follow the channel's user slot index, and empty slots (AID 0 or below)
                // are skipped.
                for (int index = 0, maxuser = dunChannelInfo.UserList.Count; index < maxuser; index++)
                {
                    long aUserAID = dunChannelInfo.UserList[index];
                    if (aUserAID > 0)
                    {
                        table.AddData(index, null, aUserAID, SortingDataType.SDT_Normal, true);
                    }
                }
            }

            table.ReMakeTable();
        }

        /// <summary>
        /// Lists the player's offense formation commanders; if the player info is missing the table
        /// is left as it was.
        /// </summary>
        private void Update_5526_TXT_CMD(BitWindow window, long AID)
        {
            if (window == null)
            {
                return;
            }

            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(AID);
            if (playerInfo != null)
            {
                BitTextureTable table = window.GetControlByType<BitTextureTable>(UIPathInfo.NAME5526_TXT_CMD);

                List<long> cmdKeys = playerInfo.GetFormationCMDs(FormationType.OFFENSE);

                table.InitDataWithoutDelete();

                for (int index = 0, maxSize = cmdKeys.Count; index < maxSize; index++)
                {
                    long aCmdEID = cmdKeys[index];
                    if (aCmdEID > 0)
                    {
                        table.AddData(index, null, aCmdEID, SortingDataType.SDT_Normal, true);
                    }
                }
                table.ReMakeTable();
            }
        }

        /// <summary>
        /// Same as Update_5526_TXT_CMD but for the offense formation's support commanders and the
        /// support table.
        /// </summary>
        private void Update_5526_TXT_CMD_Support(BitWindow window, long AID)
        {
            if (window == null)
            {
                return;
            }

            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(AID);
            if (playerInfo != null)
            {
                BitTextureTable table = window.GetControlByType<BitTextureTable>(UIPathInfo.NAME5526_TXT_CMD_SUPPORT);

                List<long> cmdKeys = playerInfo.GetFormationCMD_Support(FormationType.OFFENSE);

                table.InitDataWithoutDelete();

                for (int index = 0, maxSize = cmdKeys.Count; index < maxSize; ++index)
                {
                    long aCmdEID = cmdKeys[index];
                    if (aCmdEID > 0)
                    {
                        table.AddData(index, null, aCmdEID, SortingDataType.SDT_Normal, true);
                    }
                }
                table.ReMakeTable();
            }
        }

        #region 던전리스트
        /// <summary>
        /// Updates the dungeon info for the clicked dungeon and fills the create room subject
        /// field.
        /// </summary>
        public void OnNormalDungeonListClicked(BitWindow window, long DungeonID)
        {
            if (window != null)
            {
                BitTextField aTextField = window.GetControlByType<BitTextField>(UIPathInfo.NAME5525_TXF_SUBJECTCONTS);
                // The subject typed in the clicked window is read before the group update.
                string roomSubject = String.Empty;
                if (aTextField != null)
                {
                    roomSubject = aTextField.Text;
                }

                UpdateContentsGroup(window, UIPathInfo.NAME5525_GRP_DUNGEONINFO, 0L, DungeonID);
               
                string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5525_WIN_COMBICREATEROOM);
                BitWindow aWindow = FindGUIWindow(aPanelPath);
                if (aWindow != null)
                {
                    BitTextField aTmpTextField = aWindow.GetControlByType<BitTextField>(UIPathInfo.NAME5525_TXF_SUBJECTCONTS);
                    if (aTmpTextField != null)
                    {
                        // Subject falls back to the saved dungeon name, then to the local player's
                        // name.
                        string name = PlayerPrefsInfo.Instance.GetDungeonName();
                        if (String.IsNullOrEmpty(name))
                        {
                            name = CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetAID());
                        }

                        // A typed subject different from the fallback replaces it and is saved:
                        // with nothing saved and player name "Hero", typing "Fast run" stores and
                        // shows "Fast run", while an empty field shows "Hero".
                        if (!String.IsNullOrEmpty(roomSubject))
                        {
                            if (!roomSubject.Equals(name))
                            {
                                name = roomSubject;
                                PlayerPrefsInfo.Instance.SetDungeonName(name);
                            }
                        }
                        aTmpTextField.Text = name;
                    }
                }
            }
        }

        /// <summary>
        /// Re-applies the private dungeon view for the row currently selected in the dungeon list,
        /// ignoring non-positive selections.
        /// </summary>
        public void UpdatePrivateDun(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            long DungeonID = window.GetSelectedGridGroupValue(UIPathInfo.NAME5523_LST_DUNGEONLIST);
            if (DungeonID > 0)
            {
                OnPrivateDungeonListClicked(window, DungeonID);
            }
        }

        /// <summary>
        /// Refreshes the compensation count label and the charge button while the private dungeon
        /// window is open.
        /// </summary>
        public void UpdatePirvetDunLeftCount()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5523_WIN_PRIVATEDUNGEON);
            BitWindow aWindow = FindGUIWindow(aPanelPath);
            if (aWindow != null)
            {
                BitLabel aLabel = aWindow.GetControlByType<BitLabel>(UIPathInfo.NAME5523_LBL_COMPENSCOUNT);
               
                UpdateContentsControl(aLabel, null, 0, 0);
               
                Update_5523_BTN_ChargeCompen(aWindow);
            }
        }

        /// <summary>
        /// Disables charging once the charged total reaches the maximum: max 5 with total 5
        /// disables, total 4 enables; nothing changes when the player info is missing.
        /// </summary>
        public void Update_5523_BTN_ChargeCompen(BitWindow window)
        {
            PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(0);
            if (playerInfo != null)
            {
                long maxCompensation       = playerInfo.GetPlayerData(0, (long)ShopVarName_Int.SHOPINT_COMPENSATION_MAX);
                long chargedCompensation   = playerInfo.GetPlayerData(0, (long)ShopVarName_Int.SHOPINT_COMPENSATION_TOTAL);
                if (chargedCompensation >= maxCompensation)
                {
                    window.SetEnableControl<BitButton>(UIPathInfo.NAME5523_BTN_CHARGECOMPEN, false);
                }
                else
                {
                    window.SetEnableControl<BitButton>(UIPathInfo.NAME5523_BTN_CHARGECOMPEN, true);
                }
            }
        }

        /// <summary>
        /// Which groups are refreshed depends on the tab currently selected in the window; any
        /// other tab updates nothing.
        /// </summary>
        public void OnPrivateDungeonListClicked( BitWindow window, long DungeonID )
        {
            if (window != null)
            {
                BitToggle aToggle = PrivateDunViewController.Instance.GetCurToggle(window);
                if (aToggle.name == UIPathInfo.NAME5523_TAB_PRIVATEDUN)
                {
                    // The private dungeon tab shows dungeon info and the charge button state.
                    UpdateContentsGroup(window, UIPathInfo.NAME5523_GRP_DUNGEONINFO, 0L, DungeonID);
                    Update_5523_BTN_ChargeCompen(window);
                }
                else if (aToggle.name == UIPathInfo.NAME5523_TAB_DUNRANK)
                {
                    // The ranking tab refreshes both the rank group and its description.
                    UpdateContentsGroup(window, UIPathInfo.NAME5523_GRP_DUNGEONRANK, 0L, DungeonID);
                    UpdateContentsGroup(window, UIPathInfo.NAME5523_GRP_RANKDESC, 0L, DungeonID);
                }
                else
                {

                }
            }
        }
        #endregion

        /// <summary>
        /// Toggles the dungeon mode window: adds it when absent, deletes it when present.
        /// </summary>
        public void OpenDungeonMode()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath( UIPathInfo.PATH5522_WIN_DUNGEONMODE );
            BitWindow aWindow = FindGUIWindow( aPanelPath );
            if ( aWindow == null )
            {
                AddGUIObject( aPanelPath, 0, 0 );
            }
            else
            {
                DeleteGUIObject( aWindow, 0f );
            }
        }

    }
}

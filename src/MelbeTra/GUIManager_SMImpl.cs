/*
 * Builds and refreshes the guild screens and their dialogs for this partial GUIManager. Tables are
 * filled from GuildManager, store and flag inventories, and CSV data, and server-side guild
 * changes are forwarded as attribute keys to CSObserverProcess. The same part also checks guild
 * creation and guild-skill conditions, and manages the info windows for another guild's agit
 * buildings. Most methods resolve a window through UIPathInfo and FindGUIWindow, and the Open_
 * methods create a window with AddGUIObject only when none is open. Table fills follow the order
 * InitDataWithoutDelete, then AddData per row, then ReMakeTable, so rows are staged before the
 * table is rebuilt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
	// ==========================================================
    // Guild
    // ==========================================================

    public partial class GUIManager
    {
    
        /// <summary>
        /// Fills the applicant table from the local player's guild, then shows or hides the
        /// applicant detail group depending on whether the table has a default selection.
        /// </summary>
        private void Update_5540_TXT_ApplicantList(BitTextureTable table)
        {
            BitWindow window = GetWindow(table);		
            if (window == null)
                return;
            
            long myGuildID = GuildManager.Instance.GetMyGuildID();
            Guild guild = GuildManager.Instance.FindGuild(myGuildID);
            // Stays null when the player has no guild, so the table is cleared and rebuilt with no
            // rows instead of keeping stale applicants.
            List<long> listApplicant = null;
            
            if(guild != null)
                listApplicant = guild.GetApplicantList();
            
            table.InitDataWithoutDelete();
            if (listApplicant != null)
            {
                for (int i = 0; i < listApplicant.Count; i++)
                {
                    long applicant = listApplicant[i];
                    // Non-positive IDs are skipped. The row index stays the list position i, so a
                    // skipped entry leaves its index unused. For the list [7, 0, 9], rows are
                    // added at 0 and 2.
                    if (applicant <= 0)
                        continue;

                    table.AddData( i,  null, applicant ,SortingDataType.SDT_Normal, true);                
                }
            }
            
            // The rows must be rebuilt before the default selection is read, because that value
            // comes from the freshly built table.
            table.ReMakeTable();
            
            // A value above zero is read as the selected applicant's account ID. Zero or less
            // means nothing is selected.
            long defaultSelectedApplicantAID = window.GetDefaultSelectedKeyValueInTable("5540_TXT_ApplicantList");
            
            if(defaultSelectedApplicantAID > 0)
            {                
                window.SetHidableControl<BitGroup>("5540_GRP_ApplicantInfo", true);
                // Binds the info group to the selected applicant's ID so its child controls show
                // that applicant.
                UpdateContentsGroup(window, "5540_GRP_ApplicantInfo", 0, defaultSelectedApplicantAID);
                
                long myAID = CSPlayer.Instance.GetAID();
                // The applicant buttons depend on the local player's duty in the guild, not on the
                // applicant's.
                long myDutyID = GuildManager.Instance.GetDutyID( myAID );
                Update_ApplicantBTNHidable( window, myDutyID );
            }
            else
            {
                window.SetHidableControl<BitGroup>("5540_GRP_ApplicantInfo", false);
            }

        }
        
        /// <summary>
        /// Fills the building table from the local guild's building list. With no guild, or a null
        /// list, the table is left untouched because the method returns before
        /// InitDataWithoutDelete.
        /// </summary>
        public void Update_5540_TXT_EstablishmentUse(BitTextureTable table)
        {
            long myGuildID = GuildManager.Instance.GetMyGuildID();
            Guild guild = GuildManager.Instance.FindGuild(myGuildID);
            List<long> listBldgList = null;

            if (guild != null)
            {
                listBldgList = guild.GetBuildingList();

                if (listBldgList == null)
                    return;

                table.InitDataWithoutDelete();
                for (int i = 0; i < listBldgList.Count; i++)
                {
                    long listBldg = listBldgList[i];
                    if (listBldg <= 0)
                        continue;

                    table.AddData(i, null, listBldg, SortingDataType.SDT_Normal, true);
                }
                
                // PossibleCount uses the full list length, including entries skipped for being
                // non-positive. For example, [3, 0, 5] gives 2 rows but a PossibleCount of 3.
                table.PossibleCount = listBldgList.Count;
                table.ReMakeTable();
            }
        }


        /// <summary>
        /// Fills the guild store item table from the buy-item inventory's refresh page. Each row
        /// key is the item ID, and the row also carries that item's par5 value.
        /// </summary>
        public void Update_5540_TXT_Items(BitTextureTable table)
        {
            table.InitDataWithoutDelete();
            // randering방식은 expKey 형태였으므로 그냥 키값을 아이템ID로 사용할수있게함
            table.IntKeyVarName = 10;

            List<LanvoTra.SortingData> itemDataList = StoreItemsInven.Instance.GetBuyItemInven().GetItemList(PageDataInven.RequestPageType.RPType_Refresh);

            for (int i = 0, count = itemDataList.Count; i < count; i++)
            {
                long itemID = itemDataList[i].KeyValue;
                // The par5 field of the sorting data is passed into the row's third numeric slot
                // alongside the item ID.
                long count2 = itemDataList[i].par5;

                table.AddData(i, null, itemID, 0, 0, count2, SortingDataType.SDT_Normal, true);
            }

            // Every returned item becomes a row, so PossibleCount equals the list length.
            table.PossibleCount = itemDataList.Count;
            table.ReMakeTable();
        }
        
        /// <summary>
        /// Refreshes one cell of the guild store table after an item changes. It finds the cell by
        /// using the item ID as the table key value. Nothing happens if the guild window or table
        /// is not open.
        /// </summary>
        public void Update_5540_TXT_InItems(long itemID)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
                return;

            BitTextureTable memberTable = window.GetControlByType<BitTextureTable>("5540_TXT_Items");
            
            if (memberTable == null)
                return;
            
            int rowIndex, colIndex;
            memberTable.GetRowAndColumnByKeyValue(itemID, out rowIndex, out colIndex);            
            
            // The cell must be a BitGroup. Any other control, or no control at the looked-up
            // position, leaves the cell untouched.
            BitGroup itemUnit = memberTable.GetChild(rowIndex, colIndex) as BitGroup;
            if (itemUnit != null)
            {
                BitBox check = itemUnit.GetControlByTypeOfContainer<BitBox>("5540_BOX_InOnceCheck");
                BitButton button = itemUnit.GetControlByTypeOfContainer<BitButton>("5540_BTN_InExchange");

                // Both controls are refreshed only when both exist. If either is missing, neither
                // is updated.
                if( check != null && button != null )
                {
                    // Each control is refreshed with its own bound key name and value, so the
                    // update uses whatever item the control was built for.
                    UpdateContentsControl( check, null, check.VarKeyName, check.VarkeyValue );
                    UpdateContentsControl( button, null, button.VarKeyName, button.VarkeyValue );
                }
            }
        }
        
        /// <summary>
        /// Store-window counterpart of Update_5540_TXT_InItems. It refreshes only the once-check
        /// box in the gear cell keyed by itemID.
        /// </summary>
        public void Update_5367_TXT_inGear(long itemID)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5367_WIN_Store");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
                return;

            BitTextureTable memberTable = window.GetControlByType<BitTextureTable>("5367_TXT_Gear");
            
            if (memberTable == null)
                return;
            
            int rowIndex, colIndex;
            memberTable.GetRowAndColumnByKeyValue(itemID, out rowIndex, out colIndex);            
            
            BitGroup itemUnit = memberTable.GetChild(rowIndex, colIndex) as BitGroup;
            if (itemUnit != null)
            {
                BitBox check = itemUnit.GetControlByTypeOfContainer<BitBox>("5367_BOX_InOnceCheck");

                if( check != null )
                {
                    UpdateContentsControl( check, null, check.VarKeyName, check.VarkeyValue );
                }
            }
        }

        /// <summary>
        /// Re-renders the store score label from its own bound key and value. A hidden label is
        /// skipped, so a later show must refresh it separately.
        /// </summary>
        public void Update_5540_LBL_StoreScoreConts_02()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
                return;

            BitLabel storeScoreConts = window.GetControlByType<BitLabel>("5540_LBL_StoreScoreConts_02");

            if (storeScoreConts == null)
                return;

            if (!storeScoreConts.Visible)
                return;

            UpdateContentsControl(storeScoreConts, null, storeScoreConts.VarKeyName, storeScoreConts.VarkeyValue);
        }
        
        /// <summary>
        /// Forwards a guild's changed attributes to CSObserverProcess. This happens only while the
        /// guild window is open and the guild is known locally; otherwise every entry in DataList
        /// is ignored.
        /// </summary>
        public void OnGuildDataUpdated(long GuildID, List<LanvoTra.VarDataPair> DataList)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
                return;

            Guild guild = GuildManager.Instance.FindGuild(GuildID);
            if (guild == null)
                return;

            for (int i = 0; i < DataList.Count; i++)
            {
                LanvoTra.VarDataPair data = DataList[i];

                // A flag ID change also passes the guild's current flag name along with the new
                // value. The other handled attributes send only their key.
                if (data.Var == (int)LanvoTra.DL_GUILD_ATTRIBUTE.GuildFlagID)
                {
                    CSObserverProcess.Instance.ProcessRespons(data.Var, data.Value, guild.FlagName);
                }
                else if (data.Var == (int)LanvoTra.DL_GUILD_ATTRIBUTE.GuildIntro)
                {
                    CSObserverProcess.Instance.ProcessRespons(data.Var);
                }
                else if (data.Var == (int)LanvoTra.DL_GUILD_ATTRIBUTE.GuildProsperity)
                {
                    CSObserverProcess.Instance.ProcessRespons(data.Var);
                }
                else if (data.Var == (int)LanvoTra.DL_GUILD_ATTRIBUTE.JoinType)
                {
                    CSObserverProcess.Instance.ProcessRespons(data.Var);
                }
                else if (data.Var == (int)LanvoTra.DL_GUILD_ATTRIBUTE.CampLogo)
                {
                    CSObserverProcess.Instance.ProcessRespons(data.Var);
                }
                else if (data.Var == (int)LanvoTra.DL_GUILD_ATTRIBUTE.LeaderName)
                {
                    CSObserverProcess.Instance.ProcessRespons(data.Var);
                }
            }
            
        }
        /// <summary>
        /// Forwards member-level changes. Intro and announce changes are sent once per entry.
        /// Master and level changes are collected and sent as a single Level response after the
        /// loop.
        /// </summary>
        public void OnGuildMemberDataUpdated(long GuildID,  long MemberAID, List<LanvoTra.VarDataPair> DataList)
        {
            bool masterChanged = false;

            for (int i = 0; i < DataList.Count; i++)
            {
                LanvoTra.VarDataPair data = DataList[i];

                if (data.Var == (int)LanvoTra.DL_GUILD_MEMBER_ATTRIBUTE.MemberIntro)
                {
                    CSObserverProcess.Instance.ProcessRespons(data.Var);
                }
                else if (data.Var == (int)LanvoTra.DL_GUILD_MEMBER_ATTRIBUTE.MemberAnnounce)
                {
                    CSObserverProcess.Instance.ProcessRespons(data.Var);
                }
                else if (data.Var == (int)LanvoTra.DL_GUILD_MEMBER_ATTRIBUTE.MemberMaster)//멤번마스터지급
                {
                    masterChanged = true;
                }
                else if (data.Var == (int)LanvoTra.DL_GUILD_ATTRIBUTE.Level)//길드 레벨
                {
                    masterChanged = true;
                }
                else
                {
                }
            }
            // Sends at most one Level response per call, even when several master or level entries
            // arrive in the same list.
            if(masterChanged)
                CSObserverProcess.Instance.ProcessRespons((int)LanvoTra.DL_GUILD_ATTRIBUTE.Level);
        }
        
        public void OnGuildBuildingDataUpdated(long GuildID, long buildingID, List<LanvoTra.VarDataPair> DataList)
        {
        }

        /// <summary>
        /// Forwards only the first slot-info change, tagged with the building ID. The return stops
        /// the scan, so any later entries in DataList are not examined.
        /// </summary>
        public void OnGuildAgitBldDataUpdated(long GuildID, long buildingID, List<LanvoTra.VarDataPair> DataList)
        {         
            for (int i = 0; i < DataList.Count; i++)
            {
                LanvoTra.VarDataPair data = DataList[i];

                if (data.Var == (int)LanvoTra.DL_GUILD_AGITBLDG_ATTRIBUTE.AGBLD_SLOTINFO)
                {
                    CSObserverProcess.Instance.ProcessRespons(data.Var, buildingID );
                    return;
                }
            }
        }
        

        /// <summary>
        /// Handles a removed guild member while the guild window is open. If the removed member is
        /// the local player, the window is reopened on the publicize tab. Otherwise the currently
        /// selected tab is redrawn so the member list drops the entry.
        /// </summary>
        public void OnDeletedMember(long GuildID, long MemberAID)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow window = FindGUIWindow(GUIPath);
            if (window != null)
            {
                if (MemberAID == CSPlayer.Instance.GetAID())     // 길드 탈퇴당함
                {
                    Open_5540_WIN_Guild("5540_TAB_Publicize");
                }
                else
                {
                    BitToggle curToggle = GuildViewController.Instance.GetCurToggle(window);
                    Update_5540_WIN_Guild(curToggle);
                }
            }
        }
        
        /// <summary>
        /// Opens the guild creation dialog once. Calling it again while the dialog is open does
        /// nothing.
        /// </summary>
        public void Open_5541_WIN_GuildCreate()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5541_WIN_GuildCreate");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            { // Creation            
                window = AddGUIObject(GUIPath, 0, 0);

                // On Mobage builds, the guild name field's input length is capped by the platform
                // constant. This happens only at creation, so an already-open dialog keeps its
                // setting.
                if (GlobalConfig.Instance.IsMobage)
                {
                    BitTextField guildName = window.GetControlByType<BitTextField>("5541_TXF_NameConts");
                    if (guildName != null)
                        guildName.MaxLenght = GlobalVar.CONST_MOBAGE_MAXINPUT;
                }
            }
        }
        
        public void Open_5542_WIN_GuildPassword()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5542_WIN_GuildPassword");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            { // Creation
                AddGUIObject(GUIPath, 0, 0);
            }
        }
        
        /// <summary>
        /// Opens the commission dialog with its password input group hidden at first.
        /// </summary>
        public void Open_5543_WIN_GuildCommission()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5543_WIN_GuildCommission");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            { // Creation
                window = AddGUIObject(GUIPath, 0, 0);
                window.SetHidableControl<BitGroup>("5543_GRP_InputPW", false);
            }
        }

        /// <summary>
        /// Opens the banner dialog, preloaded with the guild's current flag image and flag name.
        /// While it is open, the main guild window is disabled.
        /// </summary>
        public void Open_5544_WIN_GuildBanner()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5544_WIN_GuildBanner");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            {
                window = AddGUIObject(GUIPath, 0, 0);

                long myGuildID = GuildManager.Instance.GetMyGuildID();
                Guild guild = GuildManager.Instance.FindGuild(myGuildID);
                if (guild != null)
                {
                    long flagID;
                    // Reads the stored flag ID through the out parameter, then draws the banner
                    // box from it.
                    guild.GetData((int)LanvoTra.DL_GUILD_ATTRIBUTE.GuildFlagID, out flagID);
                    Update_5544_WIN_GuildBanner(flagID);

                    BitLabel name = window.GetControlByType<BitLabel>("5544_LBL_Banner");
                    name.Text = guild.FlagName;
                }
                // The buy button starts hidden whether or not the guild was found.
                window.SetHidableControl<BitButton>("5544_BTN_Buy", false);

                // 5540 창 Enable == false

                string guildGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
                BitWindow guildWindow = FindGUIWindow(guildGUIPath);
                if (guildWindow != null)
                {
                    // Disables the guild window so it cannot take input while the banner dialog is
                    // up. Whatever closes the banner dialog is responsible for enabling it again.
                    guildWindow.Enabled = false;
                }

                if (window != null)
                {
                    window.SetFocus();
                }

			}
        }
        
        public void Open_5545_WIN_Invitation()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5545_WIN_Invitation");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            {
                AddGUIObject(GUIPath, 0, 0);
            }
        }
        
        /// <summary>
        /// Opens the join dialog bound to the given guild, using the GuildID attribute as key name
        /// and GuildID as value.
        /// </summary>
        public void Open_5546_WIN_GuildJoin(long GuildID)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5546_WIN_GuildJoin");
            BitWindow window = FindGUIWindow(GUIPath);
            
            if (window == null)
            {
                window = AddGUIObject(GUIPath, (int)LanvoTra.DL_GUILD_ATTRIBUTE.GuildID, GuildID);
                
                // On Mobage builds the greetings group is removed. The window is shortened by the
                // group's height and both buttons move up by the same amount. For a group 80 tall,
                // a 300-high window becomes 220 and a button at y 250 moves to 170.
                if( GlobalConfig.Instance.IsMobage )
                {
                    BitGroup grpGreetings = window.GetControlByType<BitGroup>("5546_GRP_Greetings");
                    BitButton btnOK = window.GetControlByType<BitButton>("5546_BTN_Confirm");
                    BitButton btnCancel = window.GetControlByType<BitButton>("5546_BTN_Cancel");
                    if( grpGreetings != null && window != null && btnOK != null && btnCancel != null )
                    {
                        window.ForceSetSize( window.Position.width, window.Position.height - grpGreetings.Position.height );
                        btnOK.ForceSetYPosition( btnOK.Position.y - grpGreetings.Position.height );
                        btnCancel.ForceSetYPosition( btnCancel.Position.y - grpGreetings.Position.height );
                    }
                    window.SetHidableControl<BitGroup>("5546_GRP_Greetings", false);
                }
            }
        }
        
        /// <summary>
        /// Opens the guild introduction editor with its text field prefilled from the guild's
        /// current intro, if the guild is known.
        /// </summary>
        public void Open_5547_WIN_GuildIntroduction()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5547_WIN_GuildIntroduction");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            {
                window = AddGUIObject(GUIPath, 0, 0);
                long myGuildID = GuildManager.Instance.GetMyGuildID();
                Guild guild = GuildManager.Instance.FindGuild(myGuildID);
                if (guild != null)
                {
                    BitTextField text = window.GetControlByType<BitTextField>("5547_TXF_InputIntrod");
                    if (text != null)
                    {
                        text.Text = guild.GuildIntro;
                    }
                }
            }
        }
        
        /// <summary>
        /// Opens the announcement editor with its field prefilled from the guild's current notice.
        /// </summary>
        public void Open_5548_WIN_GuildAnnounce()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5548_WIN_GuildAnnounce");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            {
                window = AddGUIObject(GUIPath, 0, 0);
                long myGuildID = GuildManager.Instance.GetMyGuildID();
                Guild guild = GuildManager.Instance.FindGuild(myGuildID);
                if (guild != null)
                {
                    BitTextField text = window.GetControlByType<BitTextField>("5548_TXF_InputAnnounce");
                    if (text != null)
                    {
                        text.Text = guild.GuildNotice;
                    }
                }
            }
        }
        
        /// <summary>
        /// Opens the personal introduction editor prefilled with the local player's member intro.
        /// The guild is found by the player's account ID rather than through GetMyGuildID.
        /// </summary>
        public void Open_5549_WIN_UserIntrodcution()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5549_WIN_UserIntrodcution");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            {
                window = AddGUIObject(GUIPath, 0, 0);
                long myAID = CSPlayer.Instance.GetAID();
                long myGuildID = GuildManager.Instance.GetGuildID(myAID);
                GuildMember member = GuildManager.Instance.FindGuildMember(myGuildID, myAID);
                if(member != null)
                {
                    BitTextField text = window.GetControlByType<BitTextField>("5549_TXF_InputUserIntrod");
                    if (text != null)
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("member.MemberIntro = " + member.MemberIntro);
                        text.Text = member.MemberIntro;
                    }
                }
            }
        }
        
        /// <summary>
        /// Opens the banish confirmation bound to the member currently selected in the member list.
        /// The MemberName attribute key lets the window display that member's name.
        /// </summary>
        public void Open_5551_WIN_GuildBanishment()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5551_WIN_GuildBanishment");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            {
                long AID = GetSelectedGuildInMemberListT();
                AddGUIObject(GUIPath, (int)LanvoTra.DL_GUILD_MEMBER_ATTRIBUTE.MemberName, AID);
            }
        }
        
        /// <summary>
        /// Opens the join-accept prompt bound to the inviting player's account ID, keyed by
        /// MemberName so the window can show who invited.
        /// </summary>
        public void Open_5552_WIN_JoinAccept(long invitorAID)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5552_WIN_JoinAccept");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            {
                window = AddGUIObject(GUIPath, (int)LanvoTra.DL_GUILD_MEMBER_ATTRIBUTE.MemberName, invitorAID);
            }
        }

        /// <summary>
        /// Opens the silver contribution dialog and limits the input field to 100000000.
        /// </summary>
        public void Open_5553_WIN_SilverContribute()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5553_WIN_SilverContribute");
            BitWindow window = FindGUIWindow(GUIPath);

            if (window == null)
            {
                window = AddGUIObject(GUIPath, 0, 0);
				BitTextField textField = window.GetControlByType<BitTextField>("5553_TXF_SilverConts");
				if(textField != null)
				{
					textField.MaxValue = 100000000;
				}
            }
        }
        
        /// <summary>
        /// Shows the score for the silver amount typed into the contribution field. The score is 1
        /// percent of the amount, truncated toward zero. For example, 12345 becomes 123.45, which
        /// is shown as 123.
        /// </summary>
        private void Update_5553_LBL_ContributeConts(BitTextField tfield)
        {
            BitWindow window = GetWindow(tfield);
            if (window == null)
            return;
            
            BitLabel scoreLabel = window.GetControlByType<BitLabel>("5553_LBL_ContributeConts");
            
            var conts = CSVStream.GetInt( tfield.Text );
            float convertedConts = conts * 0.01f;
            scoreLabel.Text = CSUtils.Instance.GetString_Currency( (long)convertedConts );
        }
        /// <summary>
        /// Mirrors the banner text field into the creation dialog's banner label. Only a
        /// single-character entry is shown; an empty field or two or more characters leaves the
        /// label empty. For example, "A" is shown and "AB" clears the label.
        /// </summary>
        public void Update_5541_LBL_Banner()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5541_WIN_GuildCreate");
            BitWindow window = FindGUIWindow(GUIPath);

            string TempBanner = string.Empty;

            if (window != null)
            {
                BitTextField bitTextField = window.GetControlByType<BitTextField>("5541_TXF_InputBanner");
                string szTempBanner = bitTextField.Text;
                BitLabel banner = window.GetControlByType<BitLabel>("5541_LBL_Banner");
                if (CSUtils.IsDebug())
                    Debug.Log("TempBanner.Length = " + szTempBanner.Length);

                if (szTempBanner != string.Empty && szTempBanner.Length < 2)
                {
                    TempBanner = szTempBanner;
                }
                banner.Text = TempBanner;
            }
        }
        
        /// <summary>
        /// Checks the local player's fame and silver against the guild creation requirements. Fame
        /// is checked first, so when both fall short only the fame message is shown. Returns true
        /// only when both values are at or above their constants.
        /// </summary>
        private bool CheckCreateGuildResource()
        {
            long userfame = (long)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (int)LanvoTra.DL_PLAYER_DATA.Fame);

            long userSilver = (long)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (int)LanvoTra.DL_PLAYER_DATA.Silver);

            if (userfame < (long)GlobalVar.CONST_GLD_REQ_FAME)
            {
                MsgSystem.Instance.OnMsg("NSYS_NO_FAME");
                return false;
            }

            if (userSilver < (long)GlobalVar.CONST_GLD_REQ_SILVER)
            {
                MsgSystem.Instance.OnMsg("NSYS_NOMONEY_SILVER");
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Same single-character banner preview as Update_5541_LBL_Banner, applied to the banner
        /// dialog's field and label.
        /// </summary>
        public void Update_5544_LBL_Banner()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5544_WIN_GuildBanner");
            BitWindow window = FindGUIWindow(GUIPath);

            string TempBanner = string.Empty;

            if (window != null)
            {
                BitTextField bitTextField = window.GetControlByType<BitTextField>("5544_TXF_InputBanner");
                string szTempBanner = bitTextField.Text;
                BitLabel banner = window.GetControlByType<BitLabel>("5544_LBL_Banner");
                if (CSUtils.IsDebug())
                    Debug.Log("TempBanner.Length = " + szTempBanner.Length);

                if (szTempBanner != string.Empty && szTempBanner.Length < 2)
                {
                    TempBanner = szTempBanner;
                }
                banner.Text = TempBanner;
            }
        }
        
        /// <summary>
        /// Draws the banner box from the flag's image path in the GuildFlag CSV, prefixed with
        /// "Img/". The flag ID and the GuildFlagID key are stored on the box so later reads of that
        /// control carry the chosen flag.
        /// </summary>
        public void Update_5544_WIN_GuildBanner(long FlagID)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5544_WIN_GuildBanner");
            BitWindow window = FindGUIWindow(GUIPath);
            BitBox guildFalg = window.GetControlByType<BitBox>("5544_BOX_Banner");            
              
			guildFalg.SetImage(	ImgFactory.LoadImage("Img/" + CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", FlagID)));
			guildFalg.VarkeyValue = FlagID;
            guildFalg.VarKeyName = (int)LanvoTra.DL_GUILD_ATTRIBUTE.GuildFlagID;
        }
        
        /// <summary>
        /// Looks up the banner table in the banner dialog and refills it for the requested page
        /// type. Nothing happens when the dialog is closed.
        /// </summary>
        private void Update_5544_TXT_BannerList(PageDataInven.RequestPageType type)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5544_WIN_GuildBanner");
            string controlName = "5544_TXT_Banner";
            BitWindow window = FindGUIWindow(GUIPath);
            if (window != null)
            {
                BitTextureTable memberTable = window.GetControlByType<BitTextureTable>(controlName);
                Update_5544_TXT_Banner(memberTable, type);
            }
        }
        
        /// <summary>
        /// Fills the banner table with the flag IDs for the requested page, skipping non-positive
        /// IDs, then updates the paging arrows and page label on the table's window.
        /// </summary>
        public void Update_5544_TXT_Banner(BitTextureTable table, PageDataInven.RequestPageType type)
        {
            List<long> flagList = GuildFlagInven.Instance.GetGuildFlagList(type);
            if (CSUtils.IsDebug())
                Debug.Log("flagList = " + flagList.Count);

            table.InitDataWithoutDelete();
            
            for (int i = 0; i < flagList.Count; i++)
            {
                long id = flagList[i];

                if (id <= 0)
                    continue;

                table.AddData(i, null, id , SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
            Update_5544_FlagListBtn(GetWindow(table));
        }
        
        /// <summary>
        /// Enables or disables the paging arrows from the flag inventory's page state and writes
        /// "current / max". For example, page 1 of 3 disables the left arrow, enables the right
        /// one, and shows "1 / 3".
        /// </summary>
        private void Update_5544_FlagListBtn(BitWindow window)
        {
            PageDataInven inven = GuildFlagInven.Instance.GetGuildFlagInven();
            if (inven.CurPageNumber <= 1)
            {
                window.SetEnableControl<BitButton>("5544_BTN_ArrowLeft", false);
            }
            else
            {
                window.SetEnableControl<BitButton>("5544_BTN_ArrowLeft", true);
            }

            // The right arrow is disabled only on an exact match with the last page, so a page
            // number of 0 with a page count of 0 also disables it.
            if (inven.CurPageNumber == inven.MaxPageCount)
            {
                window.SetEnableControl<BitButton>("5544_BTN_ArrowRight", false);
            }
            else
            {
                window.SetEnableControl<BitButton>("5544_BTN_ArrowRight", true);
            }

            BitLabel label = window.GetControlByType<BitLabel>("5544_LBL_Mark");
            label.Text = inven.CurPageNumber.ToString() + " / " + inven.MaxPageCount.ToString();
        }
        
        /// <summary>
        /// Checks whether the local guild can level up a guild building or skill, using GuildSkill
        /// CSV values. Returns false when the guild is unknown.
        /// </summary>
        private bool CheckGuildBuildingLevelUp(long BuildingID)
        {
            long key = GuildManager.Instance.GetMyGuildID();
      
            // The CSV row read is the building ID plus one, so building 4 is checked against row
            // 5. CheckUseGuildSkill reads the unshifted row.
            ++BuildingID;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(key);
			if (guild != null)
			{
				long lv;
				guild.GetData((int)LanvoTra.DL_GUILD_ATTRIBUTE.GuildLevel, out lv);
				long pResource;
				guild.GetData((int)LanvoTra.DL_GUILD_ATTRIBUTE.GuildProsperity, out pResource);

				long reqLv = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_COST_VALUE", BuildingID);
				long nowLv = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_CURLV", BuildingID);
				long reqGLv = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_LV_VALUE", BuildingID);
				long maxLv = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_MAXLV", BuildingID);

				// Any negative CSV value rejects the level-up outright.
				if (reqLv < 0 || nowLv < 0 || reqGLv < 0 || maxLv < 0)
					return false;

				// All three conditions must hold: prosperity covers the cost, the current level
				// does not exceed the maximum, and the guild level meets the requirement. A
				// current level equal to the maximum still passes.
				if (pResource >= reqLv && nowLv <= maxLv && lv >= reqGLv)
					return true;
			}
            
            return false;
        }

        /// <summary>
        /// Checks whether the local player's presentment is at least the GuildSkill requirement for
        /// that ID. Returns false when the player is not found as a member of their guild.
        /// </summary>
        private bool CheckUseGuildSkill(long BuildingID)
        {
            long guildID = GuildManager.Instance.GetMyGuildID();
            GuildMember guildMember = GuildManager.Instance.FindGuildMember(guildID, CSPlayer.Instance.GetAID());
			if (guildMember != null)
			{
				long myPresentment;
				guildMember.GetData((int)LanvoTra.DL_GUILD_MEMBER_ATTRIBUTE.MemberPresentment, out myPresentment);
				long reqPresentment = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_REQ_PRES", BuildingID);

				if (myPresentment >= reqPresentment)
					return true;
			}

            return false;
        }
        
        /// <summary>
        /// Adds the guild skill tooltip at offset 10, 10. The variant ending in 1 is used when the
        /// skill's current level equals its maximum; otherwise the variant ending in 2 is used.
        /// </summary>
        public void Update_5331_TLT_GuildSkill(BitTextureTable table, long guildSkillID)
        {
            string tooltipGUIPath = "ToolTips/5331_TLT_GuildSkill2";
            long nowLevel = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_CURLV", guildSkillID);
            long maxLevel = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_MAXLV", guildSkillID);

            if(nowLevel == maxLevel)
                tooltipGUIPath = "ToolTips/5331_TLT_GuildSkill1";
            
            AddTooltip( table, tooltipGUIPath, table.VarKeyName, guildSkillID, 10, 10, false);
        }
        
        /// <summary>
        /// Refreshes every open info window for another guild's agit buildings, one per building
        /// type below GAB_MAX, passing the building index as the value. The swaguard info window is
        /// refreshed after them.
        /// </summary>
        public void UpdateGuildAgitUIOnOtherAgit()
        {
            for (int i = 0; i < (int)LanvoTra.GUILD_AGITBLDG.GAB_MAX; ++i)
            {
                string GUIPath = CSLocalMapViewController.Instance.GetOtherGuildAgitBuildingInfo((LanvoTra.GUILD_AGITBLDG)i);
                
                BitWindow buildingInfo = FindGUIWindow(GUIPath);
                
                if( buildingInfo != null )
                {
                    UpdateContents( buildingInfo, 0, i );
                } 
            }
            
            //For Swaguard
            string swaguardGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5904_WIN_AWarSwagInfo");
            BitWindow swaguard = FindGUIWindow(swaguardGUIPath);	
            
            if( swaguard != null )
            {
                UpdateContents( swaguard, 0, 0 );
            }
        }
        
        /// <summary>
        /// Closes agit war info windows that no longer apply. The flag and raid boss windows close
        /// when their bound troop object is gone. Building info windows close when the player's map
        /// object is more than 50 units from the building sprite.
        /// </summary>
        public void UdpateGuildAgitFlagWarUI()
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5905_WIN_AWarSelectInfo");
            BitWindow FlagInfo = FindGUIWindow(GUIPath);
            
            if( FlagInfo != null && LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(FlagInfo.VarkeyValue) == null )
            {
                DeleteGUIObject( FlagInfo );
            }
            
            string raidBossGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5912_WIN_RaidBossInfo");
            BitWindow raidBossInfo = FindGUIWindow(raidBossGUIPath);
            
            if( raidBossInfo != null && LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(raidBossInfo.VarkeyValue) == null )
            {
                DeleteGUIObject( raidBossInfo );
            }	

          
            // Building windows are checked only when the player's troop has a map object. Without
            // one, every building window stays open.
            LanvoTra.PlayerData.DunTroopsObject playerTroopObj = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(LanvoTra.PlayerData.DungeonManager.Instance.PlayerTOID);    
            GameObject playerObj = CSLocalMapViewController.Instance.GetInDunObject(playerTroopObj);
            if( playerObj != null )
            {
                for (int i = 0; i < (int)LanvoTra.GUILD_AGITBLDG.GAB_MAX; ++i)
                {
                    string bldgGUIPath = CSLocalMapViewController.Instance.GetOtherGuildAgitBuildingInfo((LanvoTra.GUILD_AGITBLDG)i);
                    
                    BitWindow buildingInfo = FindGUIWindow(bldgGUIPath);
                    
                    if( buildingInfo != null )
                    {
                        // Building CSV rows are one-based, so building index 0 reads row 1 of
                        // GaBldgList.
                        long bldNo = i + 1;
                        
                        string spriteKey = CSVDataParser.Instance.GetCSVData("GaBldgList", "GA_BLD_SPR_1", bldNo);
                        GameObject spriteObj = CSCharacterObjectInfoManager.Instance.FindSpriteObject( CSLocalMapViewController.Instance.GetSpriteKeyName( spriteKey, bldNo ) );
                        if( spriteObj != null )
                        {
                            float positionX = playerObj.transform.position.x - spriteObj.transform.position.x;
                            float positionY = playerObj.transform.position.y - spriteObj.transform.position.y;
                            // This is the straight-line map distance from the player to the
                            // building sprite. A dx of 30 and dy of 40 give exactly 50, which is
                            // not above the limit, so that window stays open.
                            float D = Mathf.Sqrt(positionX*positionX+positionY*positionY);
                
                            if( D > 50.0f )
                            {
                                DeleteGUIObject( buildingInfo );                        
                            }
                        }
                    }
                }
            }      
        } 
        
        /// <summary>
        /// Closes all four building info windows and both agit war windows when leaving another
        /// guild's agit. The fourth building path comes from the enum value right after GAB_GRUTTO.
        /// </summary>
        public void DeleteUIOnExitOtherGuildAgit()
        {
            DeleteGUIObject( CSLocalMapViewController.Instance.GetOtherGuildAgitBuildingInfo( LanvoTra.GUILD_AGITBLDG.GAB_CASTLEOFSAKADAKI ) );
            DeleteGUIObject( CSLocalMapViewController.Instance.GetOtherGuildAgitBuildingInfo( LanvoTra.GUILD_AGITBLDG.GAB_TOYNBEECIRCUIT ) );
            DeleteGUIObject( CSLocalMapViewController.Instance.GetOtherGuildAgitBuildingInfo( LanvoTra.GUILD_AGITBLDG.GAB_GRUTTO ) );
            DeleteGUIObject( CSLocalMapViewController.Instance.GetOtherGuildAgitBuildingInfo( LanvoTra.GUILD_AGITBLDG.GAB_GRUTTO + 1 ) );
            
            DeleteGUIObject( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5905_WIN_AWarSelectInfo") ); 
            DeleteGUIObject( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5912_WIN_RaidBossInfo") ); 
        }
        
        /// <summary>
        /// Returns the AgitBldgInfo component on the root game object of the control's hierarchy,
        /// or null when there is no root object or no such component.
        /// </summary>
        public AgitBldgInfo GetComponentAgitBldgInfo( BitControl c )
        {   
            GameObject obj = GetRootGameObject(c);
            if( obj != null )
            {
                AgitBldgInfo abi = (AgitBldgInfo) obj.GetComponent( typeof(AgitBldgInfo) );
                if( abi != null )
                    return abi;
            }
            
            return null;
        }
        
        /// <summary>
        /// Returns the slot for the given job type from the control's AgitBldgInfo. It is null when
        /// either the component or the slot is missing.
        /// </summary>
        private AgitBldgSlot GetAgitBldgSlotInAgitBldgInfo( BitControl c, LanvoTra.JOB_TYPE jobType )
        {
            AgitBldgInfo abi = GetComponentAgitBldgInfo( c );
            
            if( abi != null )
            {
                AgitBldgSlot slot = abi.GetSlot( jobType );
                if( slot != null )
                    return slot;
            }
            
            return null;
        }
        
        /// <summary>
        /// True only when the job type's slot exists and still has remaining time above zero. A
        /// missing slot counts as no time left.
        /// </summary>
        private bool IsAgitBldRemainTime( BitControl c, LanvoTra.JOB_TYPE jobType )
        {
            AgitBldgSlot slot = GetAgitBldgSlotInAgitBldgInfo( c, jobType );
            
            if( slot != null && slot.GetCurRemainTime() > 0.0f )
            {
                return true;    
            }
            
            return false;
        }
    }
}

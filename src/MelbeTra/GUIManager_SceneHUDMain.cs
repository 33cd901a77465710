/*
 * Runs the chat input and output HUD: showing and hiding the input form, colouring it for the
 * current channel, the channel list popup, channel switches, a one-line chat preview on mobile,
 * and item or commander links typed into the input. The fields _form_ChatInput, _window_ChatInput,
 * _window_ChatOutput and _component_ChatOutline are shared by these methods. Opening the channel
 * popup disables the chat output window, and closing the popup, picking a channel or hiding the
 * input re-enables it. Each channel switch first asks CSPlayer.SetCheckChatChannel, and only on
 * true refreshes the input styling and the output view.
 */
using System;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region 5100_WIN_ChatingInput
        /// <summary>
        /// Does nothing until the chat input form exists; the text field is looked up on
        /// _window_ChatInput.
        /// </summary>
        public void SetActive_5100_WIN_ChatingInput( bool isActive )
        {
            if (_form_ChatInput != null)
            {
                BitTextField aTextField = _window_ChatInput.GetControlByType<BitTextField>();
                if (aTextField == null)
                {
                    return;
                }
                if ( GlobalConfig.Instance.IsMobile() && !CSPlayer.Instance.IsAutoBatting())
                {
                    // Mobile Only Disable UI display
                    CSUtils.Instance.IsDisalbeDisPlay = isActive;
                }

                // The form is toggled after the mobile display flag so the flag matches the new
                // state.
                _form_ChatInput.gameObject.SetActive( isActive );

                if ( isActive )
                {
                    // The window is focused before the field so typing goes straight into the
                    // input.
                    _window_ChatInput.SetFocus();
                    aTextField.SetFocus();
                }

                // Hiding the input drops typed text and, if the channel popup had disabled the
                // output, re-enables it and closes the popup.
                if ( isActive == false )
                {
                    aTextField.Text = String.Empty;
                    if (_window_ChatOutput.Enabled == false)
                    {
                        _window_ChatOutput.Enabled = true;
                        string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5550_WIN_CHATINGCHANNEL);
                        DeleteGUIObject(aPanelPath, 0f);
                    }
                }
            }
        }

        /// <summary>
        /// Restyles the input for a channel: the button shows the channel name and both controls
        /// take the channel colour.
        /// </summary>
        public void Update_5100_WIN_ChatingInput(ChatChannel chatChannel )
        {
            if ( _window_ChatInput == null )
            {
                return;
            }

            BitButton aButton = _window_ChatInput.GetControlByType<BitButton>( UIPathInfo.NAME5100_BTN_SELECTCHANNEL );
            BitTextField aTextField = _window_ChatInput.GetControlByType<BitTextField>( UIPathInfo.NAME5100_TXF_CHATIN );
            if ( ( aButton == null ) || ( aTextField == null ) )
            {
                return;
            }

            aButton.Text = CSChatManager.Instance.GetStringChatChannle( chatChannel );
            Color aColor = CSChatManager.Instance.GetChattingTextcolor( chatChannel );

            // Normal, hover and active states all get the same colour so the button does not
            // change colour on interaction.
            aButton.Style.normal.textColor = aColor;
            aButton.Style.hover.textColor  = aColor;
            aButton.Style.active.textColor = aColor;

            aTextField.Style.focused.textColor = aColor;
            aTextField.Style.normal.textColor  = aColor;

            // Switching channel always clears the text being typed.
            aTextField.Text = String.Empty;
        }
        #endregion

        #region 5550_WIN_ChatingChannelList
        /// <summary>
        /// Toggles the channel list popup, disabling the chat output while it is open and
        /// re-enabling it when closing.
        /// </summary>
        private void Open_5550_WIN_ChatingChannel()
        {
            string aPanelPath = UIPathInfo.Instance.GetGUIPath( UIPathInfo.PATH5550_WIN_CHATINGCHANNEL );
            BitWindow aWindow = FindGUIWindow( aPanelPath );
            if ( aWindow == null )
            {
                _window_ChatOutput.Enabled = false;
                aWindow = AddGUIObject( aPanelPath, 0, 0 );
            }
            else
            {
                _window_ChatOutput.Enabled = true;
                DeleteGUIObject( aWindow, 0f );
            }
        }

        /// <summary>
        /// Fills the channel list with fixed rows 0 to 4; the party row 5 is added only when
        /// IsMobage is false.
        /// </summary>
        private void Update_5550_TXT_ChatingChannelList( BitTextureTable talbe )
        {
            talbe.InitDataWithoutDelete();
            talbe.AddData( 0, null, (long)ChatChannel.ALL   , SortingDataType.SDT_Normal, true );
            talbe.AddData( 1, null, (long)ChatChannel.NORMAL, SortingDataType.SDT_Normal, true );
            talbe.AddData( 2, null, (long)ChatChannel.WORLD , SortingDataType.SDT_Normal, true );
            talbe.AddData( 3, null, (long)ChatChannel.GUILD , SortingDataType.SDT_Normal, true );
            talbe.AddData( 4, null, (long)ChatChannel.WHISPER, SortingDataType.SDT_Normal, true );
            if (GlobalConfig.Instance.IsMobage == false)
            {
                talbe.AddData(5, null, (long)ChatChannel.PARTY, SortingDataType.SDT_Normal, true);
            }
            talbe.ReMakeTable();
        }
        #endregion

        /// <summary>
        /// Closes the popup and re-enables the output first, so a rejected channel still leaves the
        /// popup closed with the old channel kept.
        /// </summary>
        public void OnClicked_5550_TXT_ChatingChannelList( BitWindow window, ChatChannel chatChannel )
        {
            _window_ChatOutput.Enabled = true;
            DeleteGUIObject( window, 0f );
            if ( CSPlayer.Instance.SetCheckChatChannel( chatChannel ) == true )
            {
                Update_5100_WIN_ChatingInput( chatChannel );
                ChatoutViewController.Instance.ChangeChatoutViewMenu( _window_ChatOutput , chatChannel ) ;
            }
        }

        /// <summary>
        /// ChatChannel.DEFAULT from the shortcut lookup means the key matched no channel, and
        /// nothing changes.
        /// </summary>
        public void CheckChatShortuctKey( string ShortuckKey )
        {
            ChatChannel chatChannel = CSChatManager.Instance.GetChatChannelShortuctKey( ShortuckKey );
            if ( ( chatChannel != ChatChannel.DEFAULT ) && 
                 ( CSPlayer.Instance.SetCheckChatChannel( chatChannel ) == true ) )
            {
                Update_5100_WIN_ChatingInput( chatChannel );
                ChatoutViewController.Instance.ChangeChatoutViewMenu(_window_ChatOutput, chatChannel);
            }
        }

        /// <summary>
        /// The whisper target is stored before the channel check, so it stays set even when the
        /// switch is refused.
        /// </summary>
        public void Set_ChatChannel_Wishper( string userName )
        {
            CSChatManager.Instance.WhisperUserName = userName;
            if ( CSPlayer.Instance.SetCheckChatChannel( ChatChannel.WHISPER ) == true )
            {
                Update_5100_WIN_ChatingInput( ChatChannel.WHISPER );
                // Both the output and the input are shown so the player can type the whisper at
                // once.
                SetActive_5101_WIN_ChatingOutput(true);
                SetActive_5100_WIN_ChatingInput(true);
                ChatoutViewController.Instance.ChangeChatoutViewMenu(_window_ChatOutput, ChatChannel.WHISPER);
            }
        }

        public void Set_ChatChannel_WORLD()
        {
            if ( CSPlayer.Instance.SetCheckChatChannel( ChatChannel.WORLD ) == true )
            {
                Update_5100_WIN_ChatingInput( ChatChannel.WORLD );
                ChatoutViewController.Instance.ChangeChatoutViewMenu(_window_ChatOutput, ChatChannel.WORLD);
            }
        }

        #region 5103_WIN_ChatingOutputMainMenu
        /// <summary>
        /// Mobile only: creates the one-line chat window once, caches its SGChatOutLine component,
        /// then refreshes it without activating.
        /// </summary>
        public void Add_5103_WIN_ChatingOutputOneLine()
        {
            if (GlobalConfig.Instance.IsMobile() == false)
            {
                return;
            }

            string aPanelPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.PATH5103_WIN_CHATINGOUTPUTONELINE);
            BitWindow aWindow = FindGUIWindow(aPanelPath);
            if ( aWindow == null )
            {
                aWindow = AddGUIObject(aPanelPath, 0, 0);
                GameObject aOwner = GetGUIGameObject(aWindow);
                if (aOwner != null)
                {
                    _component_ChatOutline = aOwner.GetComponent<SGChatOutLine>();
                    if (_component_ChatOutline != null)
                    {
                        _component_ChatOutline.SetBitControl(aWindow);
                    }
                }
            }
            
            Update_5103_WIN_ChatingOutputOneLine( false );
        }
        
        /// <summary>
        /// Moves the one-line chat by map state; defaults are x 0 and z order 562 for any state not
        /// matched below.
        /// </summary>
        public void RePosition_5103_WIN_ChatingOutputOneLine(BGMapState before, BGMapState state)
        {
            if (GlobalConfig.Instance.IsMobile() == false)
            {
                return;
            }

            float aResX = 0f;
            float aZOrder = 562;
            // 町
            if (state == BGMapState.BGMapS_Town)
            {
                aResX = 320f;
                aZOrder = 344;
            }
            // 公会房屋地图
            else if (state == BGMapState.BGMapS_Guild_House)
            {
                // In the player's own guild house the defaults are kept; only another guild's agit
                // uses x 64 and z order 698.
                if (GuildManager.Instance.IsInOtherGuildAgit() == true)
                {
                    aResX = 64f;
                    aZOrder = 698;
                }
            }
            // 副本
            else if (state == BGMapState.BGMapS_Dungeon)
            {
                // Guild war dungeons use x 320 and z order 35; party and guild dungeons use x 64
                // and z order 698; other types keep the defaults.
                switch (DungeonManager.Instance.GetDefaultDungeonType())
                {
                    case DUNGEON_TYPE.DUNGEON_TYPE_GWAR:
                        aResX = 320f;
                        aZOrder = 35;
                        break;
                    case DUNGEON_TYPE.DUNGEON_TYPE_PARTY:
                    case DUNGEON_TYPE.DUNGEON_TYPE_GUILD:
                        aResX = 64f;
                        aZOrder = 698;
                        break;
                    default:
                        break;
                }
            }
            else
            {

            }

            // Unity's object truth test also treats a destroyed component as false, so no position
            // is set then.
            if (_component_ChatOutline)
            {
                _component_ChatOutline.Set_WindowPosition(aResX, aZOrder);
            }
        }

        /// <summary>
        /// Mobile only, and skipped without the one-line component or while the HUD is inactive.
        /// </summary>
        public void Update_5103_WIN_ChatingOutputOneLine( bool isActive )
        {
            if (GlobalConfig.Instance.IsMobile() == false)
            {
                return;
            }

            if (_component_ChatOutline == null)
            {
                return;
            }

            if (_isActive_HUD == false)
            {
                return;
            }

            // Activation is refused while the full chat output form is showing, so the one-line
            // preview does not duplicate it; deactivation always passes.
            if (isActive == true && _form_ChatOutput != null && _form_ChatOutput.gameObject.activeSelf == true)
            {
                return;
            }

            _component_ChatOutline.Update_OUtlineText(isActive);
        }
        #endregion

        /// <summary>
        /// Works only while the chat input form is shown; a successful link appends the item name,
        /// and focus and cursor move to the end either way.
        /// </summary>
        private void LinkChat_Item( long itemID, long itemIndex )
        {
            if ( ( _form_ChatInput != null ) && ( _form_ChatInput.gameObject.activeSelf == true ) )
            {
                BitTextField aTextField = _window_ChatInput.GetControlByType<BitTextField>();
                if ( aTextField == null )
                {
                    return;
                }
               
                string aItemName;
                if ( CSChatManager.Instance.AddLinkChat_Item( itemID, itemIndex, ref aTextField, out aItemName ) == true )
                {
                    aTextField.Text = aTextField.Text + aItemName;
                    aItemName = null;
                }
               
                _window_ChatInput.SetFocus();
                aTextField.SetFocus();
                aTextField.MoveCursorEndLine();
            }
        }

        /// <summary>
        /// Same flow as LinkChat_Item for a commander link.
        /// </summary>
        private void LinkChat_Commander( long cmdEID )
        {
            if ( ( _form_ChatInput != null ) && ( _form_ChatInput.gameObject.activeSelf == true ) )
            {
                BitTextField aTextField = _window_ChatInput.GetControlByType<BitTextField>();
                if ( aTextField == null )
                {
                    return;
                }

                string aName;
                if ( CSChatManager.Instance.AddLinkChat_Commander( cmdEID, ref aTextField, out aName ) == true )
                {
                    aTextField.Text = aTextField.Text + aName;
                    aName = null;
                }

                _window_ChatInput.SetFocus();
                aTextField.SetFocus();
                aTextField.MoveCursorEndLine();
            }
        }
    }
}

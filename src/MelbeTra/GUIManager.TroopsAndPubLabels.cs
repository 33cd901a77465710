/*
 * Supplies text or image paths for scripted GUI controls in store, guild, commander, pub, mail,
 * battle and item-enhancement windows. Each handler takes the control, a key variable, a key value
 * and an extra int, and reports through the out parameter whether its string is display text or an
 * image path. Values come from singleton managers (player, guild, mail, CSV tables, string
 * tables), and many handlers also set the control's Enabled, Visible or style while returning a
 * caption. The gauge handlers read a current/maximum pair, turn an error marker into 0 of 1, and
 * pass the pair to UpdateGaugeBar only when the control is a BitGauge. Some handlers read the
 * owning window's VarkeyValue through GetWindow(c) instead of their own key value, so they only
 * work inside that window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;



namespace MelbeTra
{
	// Scripted GUI 매니저 클래스.
	public partial class GUIManager
	{
		/// <summary>
		/// The third parameter is a guild ID, not an item. The handler finds the current player's
		/// own membership record in that guild, using the account ID from CSPlayer, and formats
		/// member variable 24154 as currency. It returns null when the player is not a member of
		/// that guild.
		/// </summary>
		private string Onxxx_5540_LBL_StoreScoreConts_02( BitControl c, long KeyVar, long guildID, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			long aid = CSPlayer.Instance.GetAID();
			var guildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMember( guildID, aid );
			if ( guildMember != null )
			{
				long point = guildMember.GetVarValue( 24154L );
				return CSUtils.Instance.GetString_Currency( point );
			}
			return null;
		}

		/// <summary>
		/// Returns the item's localized name only for a positive item ID. Zero or a negative ID
		/// gives null, which leaves an empty slot empty.
		/// </summary>
		private string Onxxx_5540_LBL_InName( BitControl c, long storeType, long itemID, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			if ( itemID > 0 )
				return CSVDataParser.Instance.GetKoreanName( "Item", "ITEM_NAME", itemID );
			return null;
		}

		private string Onxxx_5540_LBL_InPrice( BitControl c, long storeType, long itemID, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			if ( itemID > 0 )
			{
				// The caption is looked up by the same (storeType, 0, itemID) key that
				// Onxxx_5540_LBL_InPriceConts uses for the amount, so the caption and the price
				// always describe the same store entry.
				int stringID = StoreItemsInven.Instance.GetStringNumberOfItemStore( (long)storeType, 0, itemID );
				// The trailing " :" turns the looked-up caption into a label placed in front of
				// the price value.
				return ( LanvoTra.StringManager.Instance.GetString_KR( Convert.ToInt32( stringID.ToString() ) ) + " :" );
			}
			return null;
		}

		private string Onxxx_5540_LBL_InPriceConts( BitControl c, long storeType, long itemID, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			if ( itemID > 0 )
			{
				// Same key as the caption handler. The amount is formatted by GetString_Currency,
				// as the guild score is.
				long itemPrice = StoreItemsInven.Instance.GetItemStorePrice( storeType, 0, itemID );
				return CSUtils.Instance.GetString_Currency( itemPrice );
			}
			return null;
		}

		/// <summary>
		/// Handles items that can be exchanged only once. The item maps to a quest ID, and a
		/// completed quest disables the button. The out date from the completion check is appended
		/// to the caption.
		/// </summary>
		private string Onxxx_5540_BTN_InExchange( BitControl c, long KeyVar, long itemID, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			long quest_ID = CSItemBasicInfo.Instance.Get_QuestID_OnceItem( itemID );
			string date = string.Empty;
			// When the item has no quest ID (zero or less), Enabled is left as it was and date
			// stays empty, so only caption 877 is shown.
			if ( quest_ID > 0 )
			{
				if ( GetPlayerInfo().Is_QuestCom_OnceItem( quest_ID, out date ) )
				{
					c.Enabled = false;
				}
				else
				{
					c.Enabled = true;
				}
			}
			return LanvoTra.StringManager.Instance.GetString_KR( 877 ) + date;
		}

		// 길드 가입 신청 창에서 설명.
		private string Onxxx_5540_LBL_ApplicantIntrodConts( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			// The placeholder stays in place when the applicant, passed as KeyValue, is not found
			// among the members of the player's own guild.
			string introd = "missing";
			long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
			var guildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMember( guildID, KeyValue );
			if ( guildMember != null )
				introd = guildMember.MemberIntro;
			return introd;
		}

		// 길드 창조 창에서 평판.
		private string Onxxx_5541_LBL_FameConts( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			// Returns the fixed requirement constant unformatted, so large values show without
			// currency separators.
			return GlobalVar.CONST_GLD_REQ_FAME.ToString();
		}

		// 길드 창조 창에서 요구 은.
		private string Onxxx_5541_LBL_SilverConts( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			return GlobalVar.CONST_GLD_REQ_SILVER.ToString();
		}

		// 길드 창조 창에서 무늬.
		private string Onxxx_5541_BOX_Banner( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.ImageName;
			// Always shows row 1 of the GuildFlag table as the default banner. The list handler
			// below picks its row by KeyValue instead.
			return CSVDataParser.Instance.GetCSVData( "GuildFlag", "GFG_IMG_PATH", 1 );
		}

		// 문장 리스트의 무늬
		private string Onxxx_5544_BOX_ListBanner( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.ImageName;
			return CSVDataParser.Instance.GetCSVData( "GuildFlag", "GFG_IMG_PATH", KeyValue );
		}
		
		// 문장 리스트의 요구 레벨.
		private string Onxxx_5544_LBL_LevelConts( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			// KeyValue is the GuildFlag row ID shared by the banner, level and score handlers in
			// the same list row.
			resultType = ScriptNameType.StringName;
			return CSVDataParser.Instance.GetCSVIntData( "GuildFlag", "GFG_BUY_LV", KeyValue ).ToString();
		}
		
		// 문장 리스트의 요구 공헌도.
		private string Onxxx_5544_LBL_ScoreConts( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			return CSVDataParser.Instance.GetCSVIntData( "GuildFlag", "GFG_REQ_GPOINT", KeyValue ).ToString();
		}

		// 문장 리스트의 페이지 번호.
		private string Onxxx_5544_LBL_Mark( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			PageDataInven invenData = GuildFlagInven.Instance.GetGuildFlagInven();
			// The page numbers come from the flag inventory's paging state, giving text such as "2
			// / 5".
			return invenData.CurPageNumber + " / " + invenData.MaxPageCount;
		}

		// 소식 윈도우의 내용.
		private string Onxxx_5552_LBL_Notification( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			string str = LanvoTra.StringManager.Instance.GetString_KR( 3900316 );
			// The sender's name comes first and the localized sentence follows it directly, with
			// no added space.
			return CSUsersInfo.Instance.GetPlayerName( KeyValue ) + str;
		}

		private string Onxxx_5554_BOX_GeneralDeco( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.ImageName;
			// KeyValue matching either mix slot's commander ID gives the red frame. Every other
			// value, including zero, gets the plain frame.
			if( KeyValue == GuiUtil.MixLeftCMDID || KeyValue == GuiUtil.MixRightCMDID )
			{
				return "CompulsoryImg/UI/photo_Box_Red_01";
			}
			else
			{
				return "CompulsoryImg/UI/photo_Box_01";
			}
		}

		/// <summary>
		/// The visible result is the background texture, not the text: the handler always returns
		/// an empty string. For KeyValue of zero or less the previous background is kept.
		/// </summary>
		private string Onxxx_5571_LBL_GradeAura( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 =-1 )
		{
			resultType = ScriptNameType.StringName;
			string str = string.Empty;
			if( KeyValue > 0 )
			{
				string path = GetCmdGradeAuraPath( KeyValue );
				c.Style.normal.background = (Texture2D)ImgFactory.LoadImage( path );
			}
			return str;
		}

		private string Onxxx_5571_LBL_GradeBg( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 =-1 )
		{
			resultType = ScriptNameType.StringName;
			string str = string.Empty;
			if( KeyValue > 0 )
			{
				// Same pattern as the aura handler, but the path comes from the grade background
				// lookup.
				string path = GetCmdGradeBgPath( KeyValue );
				c.Style.normal.background = (Texture2D)ImgFactory.LoadImage( path );
			}
			return str;
		}

		private string Onxxx_5554_LBL_DetailInfoMilitaryValue( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			// The pair is formatted as "cur/max", for example 120 and 300 give "120/300". Unlike
			// the military gauge, no error-marker check is made here.
			long curValue = GetPlayerData( KeyValue, 22117L );
			long maxValue = GetPlayerData( KeyValue, 22118L );

			return curValue + "/" + maxValue;
		}

		/// <summary>
		/// The caption comes from Update_5554_BTN_BuildUp, and "-" means no build-up is possible,
		/// so the button is disabled. Otherwise the button is re-enabled only while the 5201
		/// build-up window is not open. If that window is open, Enabled is left unchanged. KeyValue
		/// of zero or less returns an empty caption.
		/// </summary>
		private string Onxxx_5554_BTN_GeneralBuildUp( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			string str = string.Empty;
			if( KeyValue > 0 )
			{
				str = Update_5554_BTN_BuildUp( KeyValue );
				if( str == "-" )
				{
					c.Enabled = false;
				}
				else
				{
					string wp = UIPathInfo.Instance.GetGUIPath( "GUI/CommanderUI/5201_WIN_BildUp" );
					BitWindow win = FindGUIWindow( wp );
					if( win == null )
					{
						c.Enabled = true;
					}
				}
			}
			return str;
		}

		// 현재/보유 무장 컨트롤의 텍스트 업데이트.
		private string Onxxx_5554_LBL_General( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			string str = null;

			// The maximum commander count is player variable 21005. The current count comes from
			// the nation's commander list.
			var player = CSPlayer.Instance.GetPlayerInfo( 0 );
			long maxCommanderCount = player.GetPlayerData( 0, 21005L );

			var nation = CSPlayer.Instance.GetPlayerInfo( 0 ).GetMyNation();
			// Without a nation the handler returns null, so the label gets no count text.
			if( nation != null )
			{
				long curCommanderCount = nation.GetCommanderCount();
				str = LanvoTra.StringManager.Instance.GetString_KR( 3900560 ) + "(" + curCommanderCount + "/" + maxCommanderCount + ")";
			}

			return str;
		}

		/// <summary>
		/// Only curValue is checked for the error marker. Setting max to 1 makes the bar show 0 of
		/// 1, an empty bar, instead of dividing by a bad maximum.
		/// </summary>
		private string Onxxx_5554_GAU_GeneralExp( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 =-1 )
		{
			long curValue = GetPlayerData( KeyValue, 22113L );
			long maxValue = GetPlayerData( KeyValue, 22114L );
			if( curValue == GlobalVar.ErrorValue )
			{
				curValue = 0;
				maxValue = 1;
			}
			// A control that is not a gauge gets null text. resultType must still be assigned on
			// that path because it is an out parameter.
			if( c is BitGauge )
			{
				return UpdateGaugeBar( c as BitGauge, out resultType, (int)curValue, (int)maxValue );
			}
			resultType = ScriptNameType.StringName;
			return null;
		}

		/// <summary>
		/// Same current/maximum pair as the military "cur/max" label, drawn as a bar with the same
		/// error fallback as the experience gauge.
		/// </summary>
		private string Onxxx_5554_GAU_DetailMilitary( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			long curValue = GetPlayerData( keyValue, 22117L );
			long maxValue = GetPlayerData( keyValue, 22118L );
			if( curValue == GlobalVar.ErrorValue )
			{
				curValue = 0;
				maxValue = 1;
			}
			if( c is BitGauge )
			{
				return UpdateGaugeBar( c as BitGauge, out resultType, (int)curValue, (int)maxValue );
			}
			resultType = ScriptNameType.StringName;
			return null;
		}

		private string Onxxx_5554_TGL_DetailCheckBox( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			// The toggle is checked only on the row whose commander is the leader.
			// SetValueWithoutEvent changes the state without firing the toggle's change handler,
			// so a refresh does not act like a user click.
			if( keyValue == CSPlayer.Instance.GetLeaderCommander() )
			{
				var toggle = c as BitToggle;
				toggle.SetValueWithoutEvent( true );
			}
			else
			{
				var toggle = c as BitToggle;
				toggle.SetValueWithoutEvent( false );
				
			}
			// The toggle is enabled on every refresh, whatever its checked state.
			c.Enabled = true;
			// A caption is shown only on mobile. Other platforms get an empty label next to the
			// toggle.
			if( GlobalConfig.Instance.IsMobile() == true )
			{
				return LanvoTra.StringManager.Instance.GetString_KR( 3900820 );
			}
			else
				return string.Empty;
		}

		private string Onxxx_5554_TGL_GeneralList( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			// The caption follows the current sort flag. String 3900564 is shown while sorting by
			// level is off, and 3900667 while it is on.
			if(m_IsCommanderSortingTypeLevel == false)
				return LanvoTra.StringManager.Instance.GetString_KR( 3900564 );
			else
				return LanvoTra.StringManager.Instance.GetString_KR( 3900667 );
		}

		// 무장 500명 도감 윈도우 보유기재 카운트.
		private string Onxxx_5554_LBL_OwnDisposition( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1 =-1 )
		{
			resultType = ScriptNameType.StringName;
			// The count is appended right after the localized caption, with no separator.
			long haveAmount = CSPlayer.Instance.GetDispositionMaxNumber();

			return LanvoTra.StringManager.Instance.GetString_KR( 3900349 ) + haveAmount;
		}

		// 친선 버튼.
		private string Onxxx_5554_BTN_FameTraining( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			// The button is shown only when the training building is level 18 or higher. While
			// shown, it is enabled only when the fame training timeline is currently available. A
			// hidden button keeps whatever Enabled state it last had.
			long build_Level = CSPlayer.Instance.GetBuildingLV( GlobalVar.TrainingBuildingID );
			if( build_Level >= 18 )
			{
				c.Visible = true;
				if( IsAvailableTimeLine( GlobalVar.FameTraining_TimeLine_UNIQUEID ) == true )
				{
					c.Enabled = true;
				}
				else
				{
					c.Enabled = false;
				}
			}
			else
			{
				c.Visible = false;
			}

			resultType = ScriptNameType.StringName;
			return LanvoTra.StringManager.Instance.GetString_KR( 3900077 ); // "친선교우";
		}

		// 일반모드 버튼.
		private string Onxxx_5554_BTN_NomalMode( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			string str = LanvoTra.StringManager.Instance.GetString_KR( 3900014 ); // "일반교우";

			// 열린 윈도우에서 친선모드 체크.
			var playerCmd = GetTrainingCommand( keyValue );
			if( playerCmd != null )
			{
				long isFavorTrainingMode;
				// Variable 22605 is zero for normal training. Any other value disables this
				// button.
				playerCmd.GetData( 22605L , out isFavorTrainingMode );
				if( isFavorTrainingMode == 0 ) // 일반교우인가? 안했으면 0.
				{
					c.Enabled = true;
				}
				else
				{
					c.Enabled = false;
				}
			}
			resultType = ScriptNameType.StringName;
			return str;
		}

		// 교우슬롯 추가 버튼.
		private string Onxxx_5554_BTN_TrainingSlotAdd( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType,
			int par1 = -1 )
		{
			// Player variable 21007 is the number of slots owned, and GetAvailableMaxSlotCount is
			// the cap. For example, 3 of 5 keeps the button enabled, while 5 of 5 disables it.
			long haveSlotAmount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21007L);
			long maxTrainSlotAmount = CSCMDBasicInfo.Instance.GetAvailableMaxSlotCount();
			string str = LanvoTra.StringManager.Instance.GetString_KR( 3900320 ); // "교우슬롯추가";
			if( haveSlotAmount < maxTrainSlotAmount )
			{
				c.Enabled = true;
			}
			else
			{
				c.Enabled = false;
			}
			resultType = ScriptNameType.StringName;
			return str; // "교우슬롯추가";
		}

		// <친선> 창에서 <친선수행> 문자 리턴.
		private string Onxxx_5554_LBL_FameTraining( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			return LanvoTra.StringManager.Instance.GetString_KR( 3900078 ); // "친선수행";
		}

		/// <summary>
		/// Reads the same experience pair as Onxxx_5554_GAU_GeneralExp, with the same error-marker
		/// fallback to 0 of 1.
		/// </summary>
		private string Onxxx_5554_GAU_TrainingExp( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 =-1 )
		{
			long curValue = GetPlayerData( KeyValue, 22113L );
			long maxValue = GetPlayerData( KeyValue, 22114L );
			if( curValue == GlobalVar.ErrorValue )
			{
				curValue = 0;
				maxValue = 1;
			}
			if( c is BitGauge )
			{
				return UpdateGaugeBar( c as BitGauge, out resultType, (int)curValue, (int)maxValue );
			}
			resultType = ScriptNameType.StringName;
			return null;
		}

		/// <summary>
		/// The commander in the mix slot gives its CMD_GRADE number, followed by a localized
		/// suffix; grade 6 gives "6" and then the suffix. With no mix commander the label is empty.
		/// </summary>
		private string Onxxx_5554_LBL_MixBuffGrade( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			long cmd = GetMixCMDID();
			string str = string.Empty;
			if (cmd > 0)
			{
				str = ( CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", cmd) + LanvoTra.StringManager.Instance.GetString_KR(3900079) );
			}
			return str;
		}

		private string Onxxx_5554_GAU_MixBuff4( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			// Gauges 4 through 8 differ only in the player variable they pass: 21080 through
			// 21084, in order. UpdateMixBufGauge does the reading and drawing.
			return UpdateMixBufGauge(c as BitGauge, 21080L, out resultType);
		}

		private string Onxxx_5554_GAU_MixBuff5( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			return UpdateMixBufGauge(c as BitGauge, 21081L, out resultType);
		}

		private string Onxxx_5554_GAU_MixBuff6( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			return UpdateMixBufGauge(c as BitGauge, 21082L, out resultType);
		}

		private string Onxxx_5554_GAU_MixBuff7( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			return UpdateMixBufGauge(c as BitGauge, 21083L, out resultType);
		}

		private string Onxxx_5554_GAU_MixBuff8( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			return UpdateMixBufGauge(c as BitGauge, 21084L, out resultType);
		}

		private string Onxxx_5554_GAU_CurMixBuff( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			// The default is 0 of 5. It is replaced only when a mix commander exists and its grade
			// is 4 through 8. For example, grade 6 reads the player variable that
			// GetEnum_PC_Mix_FCount(6) returns, while grade 3 keeps an empty 0 of 5 bar.
			long curValue = 0;
			long maxValue = 5;
			long cmd = GetMixCMDID();
			long mixCMDCount = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", cmd);
			if (cmd > 0 && mixCMDCount > 3 && mixCMDCount < 9)
				curValue = GetPlayerData(0, CSVDataParser.Instance.GetEnum_PC_Mix_FCount(mixCMDCount));
			// This error check applies only after a real read. The default 0 of 5 never matches
			// the marker unless the marker is 0.
			if( curValue == GlobalVar.ErrorValue )
			{
				curValue = 0;
				maxValue = 1;
			}
			if( c is BitGauge )
			{
				return UpdateGaugeBar( c as BitGauge, out resultType, (int)curValue, (int)maxValue );
			}
			resultType = ScriptNameType.StringName;
			return null;
		}
		
		private string Onxxx_5201_BTN_Plus( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			// The commander comes from the owning window's VarkeyValue, not from this control's
			// key value. Without a window, the handler returns null and changes nothing else.
			var win = GetWindow( c );
			if ( win == null )
			{
				return null;
			}


			long varkv = win.VarkeyValue;
			if( varkv > 0 )
			{
				var cmd = CSPlayer.Instance.GetCommander( varkv );
				if ( cmd != null )
				{
					long skillPoint;
					// Commander variable 22116 is the unspent skill point count shown by
					// Onxxx_5201_LBL_SkillPointConts. A positive count enables the button.
					cmd.GetData( 22116L, out skillPoint );
					if( skillPoint > 0 )
					{
						c.Enabled = true;
					}
					else
					{
						c.Enabled = false;
					}
				}
			}
			// The button keeps its caption (the view's "+ 1").
			return c.BitControlText;
		}

		private string Onxxx_5201_BTN_PlusMax( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;

			var win = GetWindow( c );
			// Needs both the window and a positive commander UID. Otherwise it returns null
			// without touching Enabled.
			if ( win == null || win.VarkeyValue <= 0 )
			{
				return null;
			}

			long cmdUID = win.VarkeyValue;
			// The skill to raise is stored on the button's own VarkeyValue, while the commander
			// comes from the window.
			long skillCMDID = c.VarkeyValue;

			long maxLevel = GetUpgradeCmdSkillOnceMaxLevel( cmdUID, skillCMDID );
			if( maxLevel > 0 )
			{
				c.Enabled = true;
				// Rich-text color markup highlights the number, so 4 levels give "+ " followed by
				// a colored "4". Zero levels disables the button and returns null.
				return "+ <color=#aafaa0ff>" + maxLevel + "</color>";
			}
			else
			{
				c.Enabled = false;
			}

			return null;
		}

		private string Onxxx_5201_LBL_SkillPointConts( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 =-1 )
		{
			resultType = ScriptNameType.StringName;
			string text = string.Empty;

			// The value comes from commander variable 22116, which is also what enables the "+1"
			// button. The label is empty when there is no window or commander.
			var win = GetWindow( c );
			if ( win == null ) return text;
			long varkv = win.VarkeyValue;
			if( varkv > 0 )
			{
				var cmd = CSPlayer.Instance.GetCommander( varkv );
				if ( cmd != null )
				{
					long skillpoint;
					cmd.GetData( 22116L, out skillpoint );
					text = skillpoint.ToString();
				}
			}
			return text;
		}

		private string Onxxx_5555_BTN_FreeInitializationVisit( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			// 무료초빙
			return LanvoTra.StringManager.Instance.GetString_KR( 3900517 );// 무료초빙
		}

		private string Onxxx_5555_BTN_Promotion( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			string s = LanvoTra.StringManager.Instance.GetString_KR( 3900491 );
			// The button is enabled on every refresh, so its clickability is not checked here.
			c.Enabled = true;
			return s;
		}

		private string Onxxx_5555_LBL_CostMoney( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1  )
		{
			resultType = ScriptNameType.StringName;

			// The silver cost comes from the tavern requirement for this KeyValue and is shown
			// without currency formatting.
			return CSPlayer.Instance.GetReqSilverOnTavern( KeyValue ).ToString();
		}

		private string Onxxx_5555_PIC_MosType( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1  )
		{
			resultType = ScriptNameType.ImageName;
			// The question-mark image is the fallback when KeyValue is not positive or no
			// commander exists for it. Otherwise the icon is chosen by the commander's origin ID.
			string s = "CompulsoryImg/UI/Question";
			if ( KeyValue > 0 )
			{
				LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander( KeyValue );
				if ( cmd != null )
				{
					long orgCMDID = cmd.GetOriginCMDID();
					s = GetOrgCmdIDKindofMosTypeIcon(orgCMDID);
				}
			}
			return s;
		}

		private string Onxxx_5555_PIC_DuranSkill( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.ImageName;
			string s = null;
			if ( KeyValue > 0 )
			{
				// Three table lookups run in a chain: the commander's CMD_TPSK_SP passive skill,
				// that skill's PSK_CAE_1 effect, and that effect's CAE_ICON path. A missing
				// passive skill ID (zero or less) leaves the image null.
				long cmdSlotPskID = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_TPSK_SP", KeyValue);
				if ( cmdSlotPskID > 0 )
				{
					long pskCAE = CSVDataParser.Instance.GetCSVIntData("Skill_Passive", "PSK_CAE_1", cmdSlotPskID);
					s = CSVDataParser.Instance.GetCSVData("AE_Commander", "CAE_ICON", pskCAE);
				}

			}
			return s;
		}

		private string Onxxx_5555_LBL_Name( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1  )
		{
			resultType = ScriptNameType.StringName;
			string s = string.Empty;
			if ( KeyValue > 0 )
			{
				// KeyValue is a Commander table row. Its nation picks the flag texture set as the
				// label background, and its localized name becomes the text.
				long orgCMDNation = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_NATION", KeyValue);
				long flagID = GetCountryIDtoCountryFlagID( orgCMDNation );
				string flagPath = GetPubFlagPath( flagID );
				c.Style.normal.background = (Texture2D)ImgFactory.LoadImage( flagPath );

				s = CSVDataParser.Instance.GetKoreanName( "Commander", "CMD_STRING", KeyValue );
			}
			return s;
		}

		private string Onxxx_5555_BOX_OfficeBlank( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			if ( KeyValue > 0 )
			{
				// Compares the main building level with the commander's CMD_REQ_PLV from the
				// Commander2 table. When the level is reached, the focused-state image is copied
				// into the normal state; otherwise the active-state image is. This overwrites the
				// normal background on every refresh.
				long buildLevel = CSPlayer.Instance.GetBuildingLV( GlobalVar.MainBuildingID );
				long orgOfficeLevel = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_PLV", KeyValue );
				if ( buildLevel >= orgOfficeLevel )
				{
					c.Style.normal.background = c.Style.focused.background;
				}
				else
				{
					c.Style.normal.background = c.Style.active.background;
				}
			}
			else
			{
				// An empty slot (KeyValue of zero or less) is hidden.
				c.Visible = false;
			}
			// BitButton 의 Update호출에는 반환되는 값에 따라서 텍스트를 설정하지만 문자열을 반환하지 않지만 이렇게 해야함.
			return string.Empty;
		}

		private string Onxxx_5555_BOX_OfficeLock( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1  )
		{
			resultType = ScriptNameType.StringName;
			if ( KeyValue > 0 )
			{
				// The lock overlay uses the same level test as the blank box, reversed. For
				// example, building level 10 against a requirement of 12 shows the lock, and level
				// 12 hides it.
				long buildLevel = CSPlayer.Instance.GetBuildingLV( GlobalVar.MainBuildingID );
				long orgOfficeLevel = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_PLV", KeyValue );
				if ( buildLevel >= orgOfficeLevel )
				{
					c.Visible = false;
				}
				else
				{
					c.Visible = true;
				}
			}
			else
			{
				c.Visible = false;
			}
			return string.Empty;
		}

		private string Onxxx_5555_LBL_OfficeUsed( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1  )
		{
			resultType = ScriptNameType.StringName;
			if ( KeyValue > 0 )
			{
				// The "owned" caption is always returned. Only its visibility depends on whether
				// an owned commander has this origin ID. Without a nation, visibility is left
				// unchanged.
				var nation = GetPlayerInfo().GetMyNation();
				if ( nation != null )
				{
					if ( nation.IsOrigindCmdInMyCmdList( KeyValue, 0 ) == true )
					{
						c.Visible = true;
					}
					else
					{
						c.Visible = false;
					}
				}
			}
			return LanvoTra.StringManager.Instance.GetString_KR( 3900019 ); // "[보유중]"
		}
		
		private string Onxxx_5357_LBL_MosTypeExplain( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			// CMD_TYPE_TMOS values 1 to 3 select a localized unit-type explanation. Any other
			// value gives an empty string.
			long movType = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_TYPE_TMOS", KeyValue);
			switch ( movType )
			{
				case 1:
					return LanvoTra.StringManager.Instance.GetString_KR( 3900122 ); // 성기병

				case 2:
					return LanvoTra.StringManager.Instance.GetString_KR( 3900123 ); // 속기병

				case 3:
					return LanvoTra.StringManager.Instance.GetString_KR( 3900124 ); // 수군

				default:
					break;
			}

			return string.Empty;
		}

		private string Onxxx_5557_PIC_State( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 =-1 )
		{
			resultType = ScriptNameType.ImageName;

			string s = string.Empty;
			// Mail with GMB_Read equal to zero gets the closed-envelope image, and read mail gets
			// the open one. Unknown mail IDs give an empty path.
			var messageData = CSMailManager.Instance.GetMailBasicInfo( KeyValue );
			if ( messageData != null )
			{
				if ( messageData.GMB_Read == 0 )
				{
					s = "CompulsoryImg/UI/post_close";
				}
				else
				{
					s = "CompulsoryImg/UI/post_open";
				}
			}
			return s;
		}

		private string Onxxx_5557_LBL_ThemeConts( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1  )
		{
			resultType = ScriptNameType.StringName;
			string s = string.Empty;
			var messageData = CSMailManager.Instance.GetMailBasicInfo( KeyValue );
			if ( messageData != null )
			{
				// System mail stores a message-string key as its title, which GetStrMSGS_STRING
				// resolves. Player mail shows the title as written.
				if ( CheckTypeOfSystemMail( (LanvoTra.MailType)messageData.GMB_Type ) == true )
				{
					s = GetStrMSGS_STRING( messageData.GMB_Title );
				}
				else
				{
					s = messageData.GMB_Title;
				}
			}
			return s;
		}
		
		private string Onxxx_5557_LBL_SendManConts( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
	    {
		    resultType = ScriptNameType.StringName;
		    string s = string.Empty;
		    var messageData = CSMailManager.Instance.GetMailBasicInfo( KeyValue );
		    if ( messageData != null )
		    {
		        // A positive sender account gives either the administrator label, for a GM, or the
		        // sender's player name. A sender ID of zero or less is also shown with the
		        // administrator label.
		        if ( messageData.GMB_SrcAID > 0 )
		        {
		            if ( CSPlayer.Instance.IsGM( messageData.GMB_SrcAID ) )
		            {
		                s = LanvoTra.StringManager.Instance.GetString_KR( 3900020 );// 관리자
		            }
		            else
		            {
						s = CSUsersInfo.Instance.GetPlayerName( messageData.GMB_SrcAID );
		            }
		        }
		        else
		        {
		            s = LanvoTra.StringManager.Instance.GetString_KR( 3900020 );// 관리자
		        }
		    }
		    return s;
		}

		private string Onxxx_5557_LBL_DeadLIneConts( BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1 = -1 )
		{
			resultType = ScriptNameType.StringName;
			// GetDeadline supplies the number, and the localized "days left" suffix is appended
			// directly.
			return ( GetDeadline( KeyValue ) + LanvoTra.StringManager.Instance.GetString_KR( 3900069 ) );// 일 남음
		}
		
		private string Onxxx_5485_LBL_Count( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
		{
			resultType = ScriptNameType.StringName;

			// 최대 명수 지정
			long team_count = 0;
			CSBattleObjectMgr.Instance.GetVarValue( 23005L, out team_count );
			// PVP battles always show 8 squads, and castle invasions show 15. Every other battle
			// type leaves the label empty.
			if ( CSBattleObjectMgr.Instance.IsPVP() == true )
			{
				// 쟁패전 8부대
				return LanvoTra.StringManager.Instance.GetString_KR( 3900566 ) + ": " + ( 8 ).ToString();
			}
			else
			{
				var battleFormType = CSBattleObjectMgr.Instance.GetBattleDetailType();
				if ( battleFormType == LanvoTra.BattleDetailType.BATTLE_DETAIL_TC_INVADE )
				{
					// 성침공전 15부대
					return LanvoTra.StringManager.Instance.GetString_KR( 3900566 ) + ": " + ( 15 ).ToString();
				}
			}
		
			return string.Empty;
		}

		private string Onxxx_780_LBL_Arrow( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
		{
			resultType = ScriptNameType.StringName;

			// Always shows the fixed value 500, whatever the key value.
			return 500.ToString();
		}

		private string Onxxx_5366_PIC_Transcend( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
		{
			resultType = ScriptNameType.ImageName;
			string s = null;
			if ( keyValue > 0 )
			{
				var item = CSPlayer.Instance.GetItemByEID( keyValue );
				if ( item != null )
				{
					long count;
					// Item variable 22313 equal to 2 gives the revive image. Any other positive
					// value gives the upgrade image. Zero or less leaves null, so no image is
					// shown.
					item.GetData( 22313L, out count );
					if ( count == 2 )
					{
						s = "CompulsoryImg/UI/CMD_Revive";
					}
					else if ( count > 0 )
					{
						s = "CompulsoryImg/UI/Cmd_Up_10";
					}
				}
			}
			return s;
		}
		
		private string Onxxx_5366_BTN_StrengthenEffects( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
		{
			resultType = ScriptNameType.StringName;
			string s = string.Empty;
			{
				// The item comes from the window's 5366 item box, not from keyValue. Its grade
				// variable 22303 indexes the Item table's ITEM_GRADE, which is cast to the grade
				// enum for the effect lookup. Index 1 is used here, and index 2 in the Value
				// handler.
				var item = Get5366_BOX_Item( GetWindow( c ) );
				if ( item != null )
				{
					long grade;
					item.GetData( 22303L , out grade );
					long itemGrade = CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_GRADE", grade );

					// 강화효과1.
					s = ( (long)CSItemBasicInfo.Instance.GetReqGoldChangePlusEffect( (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)(int)itemGrade, 1 ) ).ToString();
				}
			}
			return s;
		}

		private string Onxxx_5366_BTN_StrengthenEffectsValue( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row = -1 )
		{
			resultType = ScriptNameType.StringName;
			string s = string.Empty;
			{
				var item = Get5366_BOX_Item( GetWindow( c ) );
				if ( item != null )
				{
					long grade;
					item.GetData( 22303L , out grade );
					long itemGrade = CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_GRADE", grade );
					// Same lookup as Onxxx_5366_BTN_StrengthenEffects, but with effect index 2.
					// The (long) cast formats the result as a whole number.
					s = ( (long)CSItemBasicInfo.Instance.GetReqGoldChangePlusEffect( (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)(int)itemGrade, 2 ) ).ToString();
				}
			}
			return s;
		}

		private string Onxxx_5366_LBL_UseCmd( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
		{
			resultType = ScriptNameType.StringName;
			string s = string.Empty;

			var window = GetWindow( c );
			if ( window != null )
			{
				// Finds the texture table in the same window. The row and column are read from the
				// name of this control's parent cell, and sortingData.par5 of that cell holds the
				// commander ID. Any failed step leaves the label empty.
				var txtAll = window.GetControlByType<BitTextureTable>( "5366_TXT_AllKind" );
				if ( txtAll != null )
				{
					int row_Temp = BitTextureTable.GetRowFromName( c.Parent.name );
					int col_Temp = BitTextureTable.GetColumnFromName( c.Parent.name );
					LanvoTra.SortingData sortingData;
					if ( txtAll.GetSortData( row_Temp, col_Temp, out sortingData ) == true )
					{
						long cmdUID_C = sortingData.par5;
						if ( cmdUID_C > 0 )
						{
							s = CSVDataParser.Instance.GetKoreanName( "Commander", "CMD_STRING", cmdUID_C );
							// The text color follows the commander's color, so it is set together
							// with the name.
							c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByID( cmdUID_C );
						}
					}
				}
			}

			return s;
		}

		private string Onxxx_5366_LBL_EnchantLv( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
		{
			resultType = ScriptNameType.StringName;
			string s = string.Empty;
			var item = CSPlayer.Instance.GetItemByEID( keyValue );
			if ( item != null )
			{
				long enhanceLevel = 0;
				// The enhancement level (variable 22305) is shown as a bare number. An unknown
				// item gives an empty label.
				item.GetData( 22305L, out enhanceLevel );
				s = string.Empty + enhanceLevel.ToString();
			}
			return s;
		}

		private string Onxxx_5366_PIC_SlotTranscend( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
		{
			resultType = ScriptNameType.ImageName;
			string s = null;
			if ( keyValue > 0 )
			{
				var item = CSPlayer.Instance.GetItemByEID( keyValue );
				if ( item != null )
				{
					long count;
					// Same image rule as Onxxx_5366_PIC_Transcend, applied to the item in a slot.
					item.GetData( 22313L, out count );
					if ( count == 2 )
					{
						s = "CompulsoryImg/UI/CMD_Revive";
					}
					else if ( count > 0 )
					{
						s = "CompulsoryImg/UI/Cmd_Up_10";
					}
				}
			}
			return s;
		}

		private string Onxxx_5366_LBL_StrengthenLv( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
		{
			resultType = ScriptNameType.StringName;
			string s = string.Empty;
			var item = CSPlayer.Instance.GetItemByEID( keyValue );
			if ( item != null )
			{
				long grade;
				item.GetData( 22303L, out grade );
				// Variable 22303 indexes the ITEM_REQ_UP_LV column, giving text such as "Lv 30".
				long Req_up_level = CSVDataParser.Instance.GetCSVIntData( "Item", "ITEM_REQ_UP_LV", grade );
				s = "Lv " + Req_up_level.ToString();
			}
			return s;
		}

		private string Onxxx_5366_LBL_StrengthenrGrade( BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row )
		{
			resultType = ScriptNameType.StringName;
			var item = CSPlayer.Instance.GetItemByEID( keyValue );
			if ( item != null )
			{
				// The grade is read through GetVarValue rather than GetData. An empty grade name
				// returns null, so neither color nor brackets are applied. Otherwise the text is
				// colored by grade and wrapped as "[name]".
				long grade = item.GetVarValue( 22303L );
				string s = CSVDataParser.Instance.GetKoreanName( "Item", "ITEM_STRGRADE", grade );
				if ( !string.IsNullOrEmpty( s ) )
				{
					c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor( grade );
					return "[" + s + "]";
				}
			}
			return null;
		}
	}
}

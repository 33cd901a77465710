/*
 * Supplies display text and image paths for UI controls that show player, guild, commander and
 * dungeon-troop details. Every handler shares one signature: it takes the control, two keys and a
 * row index, sets resultType to StringName for text or ImageName for an asset path, and returns
 * the string. Each handler treats keyValue as a player AID, a guild ID, a commander ID or a
 * dungeon troop object ID, depending on which lookup it passes the key to. Data comes from shared
 * singletons such as CSPlayer, CSUsersInfo, GuildManager, CSCWarManager, DungeonManager and
 * CSVDataParser, with numeric fields read by key through GetData or GetPlayerData. The Color_
 * handlers first set the control's normal text colour, green for the local player or own guild and
 * bright yellow otherwise, then return whatever the plain handler they wrap returns.
 */
using UnityEngine;

namespace MelbeTra
{
	public partial class GUIManager
	{
		/// <summary>
		/// Builds the level text for the local player. The level comes from the local AID, not from
		/// keyValue. On the GM branch only, keyValue is read as a commander ID.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_MyLevel(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string text = string.Empty;
			long playerLevel = CSUsersInfo.Instance.GetPlayerLevel(CSPlayer.Instance.GetAID());
			// A level of zero or less leaves the text empty. A level of 12 gives "Lv12", with no
			// space after the prefix. The later handlers that use "Lv. " do add a dot and a space.
			if (playerLevel > 0L)
			{
				text = "Lv" + playerLevel;
			}
			// The suffix is added only when this handler is bound to the control with exactly this
			// name and the local player is a GM. Every other control that uses the handler gets
			// just the level.
			if (c.name == "5364_LBL_CmdLevel" && CSPlayer.Instance.IsGM())
			{
				// keyValue is the fallback number. If the commander is missing, or its value under
				// key 22103 is not positive, the raw key is shown instead. With keyValue 7 and a
				// stored value of 30, level 12 gives "Lv12 (30)". With no commander it gives "Lv12
				// (7)".
				long num = keyValue;
				LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(keyValue);
				if (commander != null)
				{
					long num2 = 0L;
					commander.GetData(22103L, out num2);
					if (num2 > 0L)
					{
						num = num2;
					}
				}
				text += " (" + num + ")";
			}
			return text;
		}

		/// <summary>
		/// Here keyValue is a commander ID. The text is "Lv. " followed by the value stored under
		/// key 22105, and it is shown even when that value is 0, which gives "Lv. 0". A missing
		/// commander gives an empty string.
		/// </summary>
		private string Onxxx_5374_LBL_CmdLevel(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string str = string.Empty;
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(keyValue);
			if (commander != null)
			{
				long num = 0L;
				commander.GetData(22105L, out num);
				str = "Lv. " + num;
				// GMs also see the commander's origin ID in parentheses, for example "Lv. 5
				// (1234)" when GetOriginCMDID returns 1234.
				if (CSPlayer.Instance.IsGM())
				{
					str += " (" + commander.GetOriginCMDID() + ")";
				}
			}
			return str;
		}

		/// <summary>
		/// Returns the local player's level as a bare number with no prefix. Unlike MyLevel, it
		/// does not blank out a level of zero, so 0 shows as "0".
		/// </summary>
		private string Onxxx_PlayerAID_LBL_MyLevelValue(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return CSUsersInfo.Instance.GetPlayerLevel(CSPlayer.Instance.GetAID()).ToString();
		}

		/// <summary>
		/// A keyValue of zero or less shows "-" and skips the name lookup. Any positive AID is
		/// passed to GetPlayerName as is, and its result is returned even if that is null or empty.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_Name(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = "-";
			if (keyValue > 0L)
			{
				result = CSUsersInfo.Instance.GetPlayerName(keyValue);
			}
			return result;
		}

		/// <summary>
		/// Colour wrapper: the text turns green when keyValue equals the local player's AID, and
		/// bright yellow for anyone else. The colour is written to the control's normal style
		/// before delegating. resultType is assigned by the wrapped handler through the forwarded
		/// out parameter.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_Color_Name(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (CSPlayer.Instance.GetAID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_PlayerAID_LBL_Name(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// Ignores keyValue and always resolves the name of the local player. The empty-string
		/// start value is overwritten right away.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_MyName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			result = CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetAID());
			return result;
		}

		/// <summary>
		/// Country name lookup by AID is left entirely to GetCountryNameFromAID.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_CountryName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return this.GetCountryNameFromAID(keyValue);
		}

		/// <summary>
		/// Reads the player's value under key 21069 and maps it through
		/// GetCountryIDtoCountryFlagID. The mapped key drives both the Country table's COUNTRY_NAME
		/// column and the text colour.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_CountryColorAndName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string text = null;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
			if (playerInfo != null)
			{
				long playerData = playerInfo.GetPlayerData(0L, 21069L);
				long countryIDtoCountryFlagID = this.GetCountryIDtoCountryFlagID(playerData);
				text = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", countryIDtoCountryFlagID);
				c.Style.normal.textColor = this.GetCountryIDByColor(countryIDtoCountryFlagID);
			}
			// With no player info, text stays null and the concatenation yields "[]". The
			// control's colour is then not changed, so it keeps whatever colour it had before.
			return "[" + text + "]";
		}

		private string Onxxx_PlayerAID_PIC_CountryFlagImg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			return this.GetCountryFlagPathFromAID(keyValue);
		}

		/// <summary>
		/// Front portrait of the player's lead commander. The commander ID comes from key 21075 and
		/// is looked up in the Commander2 table. Null is returned when keyValue is zero or less,
		/// when the player info is missing, or when the commander ID is not positive.
		/// </summary>
		private string Onxxx_PlayerAID_PIC_LeaderCmdImgFR(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result = null;
			if (keyValue > 0L)
			{
				LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
				if (playerInfo != null)
				{
					long playerData = playerInfo.GetPlayerData(0L, 21075L);
					if (playerData > 0L)
					{
						result = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", playerData);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Same chain as the FR handler but reads the CMD_PORTRAIT_MR column. This handler has no
		/// keyValue &gt; 0 check, so any key, including zero or negative, is passed to
		/// GetPlayerInfo.
		/// </summary>
		private string Onxxx_PlayerAID_PIC_LeaderCmdImgMR(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result = null;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
			if (playerInfo != null)
			{
				long playerData = playerInfo.GetPlayerData(0L, 21075L);
				if (playerData > 0L)
				{
					result = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", playerData);
				}
			}
			return result;
		}

		/// <summary>
		/// FR portrait for the local player: keyValue is ignored and the local AID is used.
		/// </summary>
		private string Onxxx_PlayerAID_PIC_MyLeaderCmdImgFR(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result = null;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
			if (playerInfo != null)
			{
				long playerData = playerInfo.GetPlayerData(0L, 21075L);
				if (playerData > 0L)
				{
					result = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", playerData);
				}
			}
			return result;
		}

		/// <summary>
		/// Shows "-" for a non-positive key or missing player info. Otherwise it shows the value
		/// under key 21168, formatted through GetString_Currency. MyDefensePower reads the same
		/// key.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_PublicOffice(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = "-";
			if (keyValue > 0L)
			{
				LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
				if (playerInfo != null)
				{
					long playerData = playerInfo.GetPlayerData(0L, 21168L);
					result = CSUtils.Instance.GetString_Currency(playerData);
				}
			}
			return result;
		}

		/// <summary>
		/// Same green/yellow rule as the name wrapper, applied before the public office text is
		/// built.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_Color_PublicOffice(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (CSPlayer.Instance.GetAID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_PlayerAID_LBL_PublicOffice(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// A missing player falls back to 0, which is still passed through GetString_Currency, so
		/// the label shows the formatted zero rather than "-".
		/// </summary>
		private string Onxxx_PlayerAID_LBL_AttackPower(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
			if (playerInfo != null)
			{
				num = playerInfo.GetPlayerData(0L, 21208L);
			}
			return CSUtils.Instance.GetString_Currency(num);
		}

		/// <summary>
		/// Same value as AttackPower (key 21208), prefixed with string 3901014 and " : ".
		/// </summary>
		private string Onxxx_PlayerAID_LBL_AttackPower_Str(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
			if (playerInfo != null)
			{
				num = playerInfo.GetPlayerData(0L, 21208L);
			}
			return LanvoTra.StringManager.Instance.GetString_KR(3901014) + " : " + CSUtils.Instance.GetString_Currency(num);
		}

		/// <summary>
		/// Local-player version of AttackPower_Str; keyValue is ignored.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_MyAttackPower(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
			if (playerInfo != null)
			{
				num = playerInfo.GetPlayerData(0L, 21208L);
			}
			return LanvoTra.StringManager.Instance.GetString_KR(3901014) + " : " + CSUtils.Instance.GetString_Currency(num);
		}

		/// <summary>
		/// Uses string 3901015 as the prefix and reads key 21168 from the local player's info,
		/// formatted as currency.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_MyDefensePower(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
			if (playerInfo != null)
			{
				num = playerInfo.GetPlayerData(0L, 21168L);
			}
			return LanvoTra.StringManager.Instance.GetString_KR(3901015) + " : " + CSUtils.Instance.GetString_Currency(num);
		}

		/// <summary>
		/// The value comes from the guild member record found by AID (key 24164), not from player
		/// info. A player with no guild member record shows the formatted zero.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_GWarAttackPower(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMemberByAID(keyValue);
			if (guildMember != null)
			{
				guildMember.GetData(24164L, out num);
			}
			return CSUtils.Instance.GetString_Currency(num);
		}

		/// <summary>
		/// GetGuildByAID resolves the guild that contains this player. The GuildID_ handlers below
		/// use FindGuild with a guild ID instead.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_GuildName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.GetGuildByAID(keyValue);
			if (guild != null)
			{
				result = guild.GuildName;
			}
			return result;
		}

		/// <summary>
		/// Raw guild level (key 24103) for the player's guild. No guild gives an empty string,
		/// where the GuildID_ level handlers show "-".
		/// </summary>
		private string Onxxx_PlayerAID_LBL_GuildLevel(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string text = string.Empty;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.GetGuildByAID(keyValue);
			if (guild != null)
			{
				long num;
				guild.GetData(24103L, out num);
				text = num.ToString();
			}
			return text;
		}

		private string Onxxx_PlayerAID_LBL_GuildFlagName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.GetGuildByAID(keyValue);
			if (guild != null)
			{
				result = guild.FlagName;
			}
			return result;
		}

		/// <summary>
		/// The player's duty ID selects a row in the GuildMGrade table. A duty ID of zero or less,
		/// for example when the player is not in a guild as GetDutyID reports it, leaves the label
		/// empty.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_GuildGrade(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string text = string.Empty;
			long dutyID = LanvoTra.PlayerData.GuildManager.Instance.GetDutyID(keyValue);
			if (dutyID > 0L)
			{
				text = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", dutyID);
			}
			return text;
		}

		/// <summary>
		/// Green/yellow by local AID, then the grade name.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_Color_GuildGrade(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (CSPlayer.Instance.GetAID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_PlayerAID_LBL_GuildGrade(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// Shows "-" unless the member exists and the value under key 24171 is positive.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_GuildDungeonMaxFloor(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMemberByAID(keyValue);
			if (guildMember != null)
			{
				long num;
				guildMember.GetData(24171L, out num);
				if (num > 0L)
				{
					// Floor n maps to the row CONST_GDUNGEON_TROOPS_START + n - 1. Floor 1
					// therefore reads the start row itself, and floor 3 reads start + 2.
					long key = GlobalVar.CONST_GDUNGEON_TROOPS_START + num - 1L;
					return CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", key);
				}
			}
			return "-";
		}

		/// <summary>
		/// The civil-war record is looked up by AID. Its point value (key 20605) is
		/// currency-formatted, and a missing record shows the formatted zero.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_CwarUserPoint(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			CSCWarUserInfo cswarUserInfo = CSCWarManager.Instance.FindCWarUserInfo(keyValue);
			long num = 0L;
			if (cswarUserInfo != null)
			{
				cswarUserInfo.GetData(20605L, out num);
			}
			return CSUtils.Instance.GetString_Currency(num);
		}

		/// <summary>
		/// Win count (key 20603) is shown as a plain number, with 0 for a missing record.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_CwarUserWinCount(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			CSCWarUserInfo cswarUserInfo = CSCWarManager.Instance.FindCWarUserInfo(keyValue);
			long num = 0L;
			if (cswarUserInfo != null)
			{
				cswarUserInfo.GetData(20603L, out num);
			}
			return num.ToString();
		}

		/// <summary>
		/// Lose count (key 20604) is shown the same way as the win count.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_CwarUserLoseCount(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			CSCWarUserInfo cswarUserInfo = CSCWarManager.Instance.FindCWarUserInfo(keyValue);
			long num = 0L;
			if (cswarUserInfo != null)
			{
				cswarUserInfo.GetData(20604L, out num);
			}
			return num.ToString();
		}

		/// <summary>
		/// The guild-war counters read from the guild member record: wins under 24162, losses under
		/// 24163 and points under 24165. All three are shown as plain numbers, unlike the
		/// currency-formatted civil-war points.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_GWarUserWinCount(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMemberByAID(keyValue);
			if (guildMember != null)
			{
				guildMember.GetData(24162L, out num);
			}
			return num.ToString();
		}

		private string Onxxx_PlayerAID_LBL_GWarUserLoseCount(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMemberByAID(keyValue);
			if (guildMember != null)
			{
				guildMember.GetData(24163L, out num);
			}
			return num.ToString();
		}

		private string Onxxx_PlayerAID_LBL_GWarUserPointCount(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMemberByAID(keyValue);
			if (guildMember != null)
			{
				guildMember.GetData(24165L, out num);
			}
			return num.ToString();
		}

		/// <summary>
		/// The role value under key 24161 is cast to int and then to GWAR_ROLE. A missing member
		/// passes role 0. In an unchecked context, the int cast keeps only the low 32 bits of the
		/// long.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_GWarUserRoleName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMemberByAID(keyValue);
			if (guildMember != null)
			{
				guildMember.GetData(24161L, out num);
			}
			return this.GetStrGuildWarRole((LanvoTra.GWAR_ROLE)((int)num));
		}

		/// <summary>
		/// This is the only handler here that reads keyVar itself. keyVar is mapped by
		/// GetstrBldExpKeyNameByAgitBldID to the data key for that building's experience. A missing
		/// guild member returns null rather than "0".
		/// </summary>
		private string Onxxx_PlayerAID_LBL_GuildMemberAgitBldExp(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			LanvoTra.PlayerData.GuildMember guildMember = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMemberByAID(keyValue);
			if (guildMember != null)
			{
				long num = this.GetstrBldExpKeyNameByAgitBldID(keyVar);
				long num2 = 0L;
				guildMember.GetData(num, out num2);
				return num2.ToString();
			}
			return null;
		}

		/// <summary>
		/// Green/yellow by local AID, then the building experience for the building chosen by
		/// keyVar.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_Color_GuildMemberAgitBldExp(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (CSPlayer.Instance.GetAID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_PlayerAID_LBL_GuildMemberAgitBldExp(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// Reads key 24172 for this AID through GuildManager's GetKeyValueByKeyName. There is no
		/// member null check here, and the number is returned as a plain string.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_AllFlagWarPoint(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return LanvoTra.PlayerData.GuildManager.Instance.GetKeyValueByKeyName(keyValue, 24172L).ToString();
		}

		private string Onxxx_PlayerAID_LBL_Color_AllFlagWarPoint(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (CSPlayer.Instance.GetAID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_PlayerAID_LBL_AllFlagWarPoint(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// Only the colour is decided here, by local AID. The text comes from
		/// Onxxx_NoData_RankValueRowPlusOne, which receives the same arguments, including row.
		/// </summary>
		private string Onxxx_PlayerAID_LBL_Color_RankValueRowPlusOne(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (CSPlayer.Instance.GetAID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_NoData_RankValueRowPlusOne(c, keyVar, keyValue, out resultType, row);
		}

		private string Onxxx_PlayerAID_LBL_Color_GuildName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (CSPlayer.Instance.GetAID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_PlayerAID_LBL_GuildName(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// keyValue is a guild ID here. An unknown ID gives an empty string.
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				result = guild.GuildName;
			}
			return result;
		}

		/// <summary>
		/// Guild-ID colour wrapper: green when keyValue equals the local player's guild ID from
		/// GetMyGuildID, and bright yellow otherwise.
		/// </summary>
		private string Onxxx_GuildID_LBL_Color_GuildName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_GuildID_LBL_GuildName(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// Appends a space and string 3900109 after the guild name. An unknown guild gives an empty
		/// string with no suffix.
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildNameStr(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				result = guild.GuildName + " " + LanvoTra.StringManager.Instance.GetString_KR(3900109);
			}
			return result;
		}

		private string Onxxx_GuildID_LBL_GuildFlagName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				result = guild.FlagName;
			}
			return result;
		}

		/// <summary>
		/// The guild's flag ID under key 24110 selects GFG_IMG_PATH in the GuildFlag table,
		/// returned as an image name. An unknown guild returns null.
		/// </summary>
		private string Onxxx_GuildID_BOX_GuildFlagImg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result = null;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				long num;
				guild.GetData(24110L, out num);
				result = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", num);
			}
			return result;
		}

		/// <summary>
		/// The guild's country value under key 24104 goes through the same flag-ID mapping as the
		/// player country handler before the Country table lookup.
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildCountryName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string text = string.Empty;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				long num;
				guild.GetData(24104L, out num);
				long countryIDtoCountryFlagID = this.GetCountryIDtoCountryFlagID(num);
				text = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", countryIDtoCountryFlagID);
			}
			return text;
		}

		/// <summary>
		/// Although the name says LBL, this handler returns an image path: the COUNTRY_FLAG_PATH
		/// column for the mapped country key.
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildCountryFlagImg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result = null;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				long num;
				guild.GetData(24104L, out num);
				long countryIDtoCountryFlagID = this.GetCountryIDtoCountryFlagID(num);
				result = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", countryIDtoCountryFlagID);
			}
			return result;
		}

		/// <summary>
		/// Ignores keyValue and always shows the flag name of the local player's own guild. It is
		/// empty when FindGuild finds nothing for that ID.
		/// </summary>
		private string Onxxx_GuildID_LBL_MyGuildFlagName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			long myGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(myGuildID);
			if (guild != null)
			{
				result = guild.FlagName;
			}
			return result;
		}

		/// <summary>
		/// An unknown guild shows "-". Otherwise the text is "Lv" plus the level with no space, for
		/// example "Lv8".
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildLevel(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = "-";
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				long num = 0L;
				guild.GetData(24103L, out num);
				result = "Lv" + num;
			}
			return result;
		}

		/// <summary>
		/// Same level value, but as a bare number, so level 8 shows "8".
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildLevelValue(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = "-";
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				long num;
				guild.GetData(24103L, out num);
				result = num.ToString();
			}
			return result;
		}

		private string Onxxx_GuildID_LBL_Color_GuildLevelValue(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_GuildID_LBL_GuildLevelValue(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// The leader's AID is read from the guild under key 24105 and then resolved to a name.
		/// Only an unknown guild shows "-".
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildLeaderName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = "-";
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				long playerAID;
				guild.GetData(24105L, out playerAID);
				result = CSUsersInfo.Instance.GetPlayerName(playerAID);
			}
			return result;
		}

		private string Onxxx_GuildID_LBL_Color_GuildLeaderName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_GuildID_LBL_GuildLeaderName(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// The text is string 3900615, then " : ", then the leader's name. An unknown guild leaves
		/// just "-".
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildLeaderNameStr(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = "-";
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				long playerAID;
				guild.GetData(24105L, out playerAID);
				result = LanvoTra.StringManager.Instance.GetString_KR(3900615) + " : ";
				result += CSUsersInfo.Instance.GetPlayerName(playerAID);
			}
			return result;
		}

		/// <summary>
		/// A guild ID of zero or less returns a fixed image path straight away, without any lookup.
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildLeaderCmdImgFR(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result = null;
			if (keyValue <= 0L)
			{
				result = "CompulsoryImg/UI/Compete_Die";
			}
			else
			{
				// Otherwise the portrait follows a chain: guild, then leader AID (key 24105), then
				// player info, then lead commander (key 21075), then the Commander2 FR portrait.
				// If any step is missing or not positive, null is returned.
				LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
				if (guild != null)
				{
					long playerAID;
					guild.GetData(24105L, out playerAID);
					LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(playerAID);
					if (playerInfo != null)
					{
						long playerData = playerInfo.GetPlayerData(0L, 21075L);
						if (playerData > 0L)
						{
							result = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", playerData);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The score comes from GetGuildACCScore and is currency-formatted. An unknown guild shows
		/// the formatted zero.
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildACCScore(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				num = guild.GetGuildACCScore();
			}
			return CSUtils.Instance.GetString_Currency(num);
		}

		/// <summary>
		/// When GlobalConfig's IsMobage flag is set, string 551 is returned before the guild is
		/// looked up at all. Otherwise the guild's intro is returned, or null for an unknown guild.
		/// </summary>
		private string Onxxx_GuildID_LBL_GuildIntroduction(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (GlobalConfig.Instance.IsMobage)
			{
				return LanvoTra.StringManager.Instance.GetString_KR(551);
			}
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				return guild.GuildIntro;
			}
			return null;
		}

		/// <summary>
		/// The flag-war point comes from the Guild object itself. An unknown guild returns null.
		/// </summary>
		private string Onxxx_GuildID_LBL_AllFlagWarPoint(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
			if (guild != null)
			{
				return guild.GetFlagwarPoint().ToString();
			}
			return null;
		}

		/// <summary>
		/// The Pair variant reads the point from GuildManager's flag-war rank list by guild ID
		/// instead of from a Guild object. It has no null branch and returns whatever number that
		/// lookup yields.
		/// </summary>
		private string Onxxx_GuildID_Pair_LBL_AllFlagWarPoint(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return LanvoTra.PlayerData.GuildManager.Instance.GetFlagwarPointAtGFlagWarRankList(keyValue).ToString();
		}

		private string Onxxx_GuildID_Pair_LBL_Color_AllFlagWarPoint(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_GuildID_Pair_LBL_AllFlagWarPoint(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// Guild-ID colour rule, then the same rank text handler the player-AID variant uses.
		/// </summary>
		private string Onxxx_GuildID_LBL_Color_RankValueRowPlusOne(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID() == keyValue)
			{
				c.Style.normal.textColor = CSColors.GreenColor;
			}
			else
			{
				c.Style.normal.textColor = CSColors.BrightYellowColor;
			}
			return this.Onxxx_NoData_RankValueRowPlusOne(c, keyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// keyValue is a dungeon troop object ID. The owning player's AID is read under key 23654
		/// and resolved to a name. A missing object gives an empty string.
		/// </summary>
		private string Onxxx_TROOPOBJID_LBL_UesrName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			LanvoTra.PlayerData.DunTroopsObject dunTroopsObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(keyValue);
			if (dunTroopsObject != null)
			{
				long playerAID;
				dunTroopsObject.GetData(23654L, out playerAID);
				result = CSUsersInfo.Instance.GetPlayerName(playerAID);
			}
			return result;
		}

		/// <summary>
		/// Shows "-" when the troop object is missing or the owner's level is zero or less.
		/// Otherwise it shows the level as a bare number.
		/// </summary>
		private string Onxxx_TROOPOBJID_LBL_UesrLevelValue(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = "-";
			LanvoTra.PlayerData.DunTroopsObject dunTroopsObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(keyValue);
			if (dunTroopsObject != null)
			{
				long playerAID;
				dunTroopsObject.GetData(23654L, out playerAID);
				long playerLevel = CSUsersInfo.Instance.GetPlayerLevel(playerAID);
				if (playerLevel > 0L)
				{
					result = playerLevel.ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// No level check here: a found object with level 0 shows "Lv. 0", and only a missing
		/// object shows "-".
		/// </summary>
		private string Onxxx_TROOPOBJID_LBL_UesrLevel(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = "-";
			LanvoTra.PlayerData.DunTroopsObject dunTroopsObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(keyValue);
			if (dunTroopsObject != null)
			{
				long playerAID;
				dunTroopsObject.GetData(23654L, out playerAID);
				result = "Lv. " + CSUsersInfo.Instance.GetPlayerLevel(playerAID).ToString();
			}
			return result;
		}

		/// <summary>
		/// Combines both values for the same owner, for example "Lv. 5 " followed by the name. A
		/// missing object shows "-".
		/// </summary>
		private string Onxxx_TROOPOBJID_LBL_UesrLevelAndName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = "-";
			LanvoTra.PlayerData.DunTroopsObject dunTroopsObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(keyValue);
			if (dunTroopsObject != null)
			{
				long playerAID;
				dunTroopsObject.GetData(23654L, out playerAID);
				result = "Lv. " + CSUsersInfo.Instance.GetPlayerLevel(playerAID).ToString();
				result = result + " " + CSUsersInfo.Instance.GetPlayerName(playerAID);
			}
			return result;
		}
	}
}

/*
 * Supplies per-control display callbacks for the guild agit, guild resource, commander-slot,
 * badge-rank and special-ability screens, as part of the shared GUIManager class. Every handler
 * has the same shape: it takes the control being drawn, the two keys KeyVar and KeyValue, and a
 * row index, and returns a string, setting resultType to mark that string as display text or as an
 * image path. The values come from singletons such as GuildManager, CSPlayer and CSVDataParser, or
 * from localized strings by id. Some handlers also change the control directly by recoloring text,
 * swapping a background, hiding it or filling a gauge. Most handlers depend only on their
 * arguments and those singletons; the 5361 handler also reads the m_EVTargetCmdID field.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LanvoTra;
using LanvoTra.PlayerData;


using MelbeTra;

namespace MelbeTra
{
// 전력 지수에 대한 레이아웃 매니저
public partial class GUIManager
{
	/// <summary>
	/// Ignores all of its inputs and returns one fixed localized string by id, as the ViewRaidInfo2
	/// handler below does with a different id.
	/// </summary>
	private string Onxxx_5322_BTN_BattleAgain2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		return LanvoTra.StringManager.Instance.GetString_KR (1856);
	}
	
	private string Onxxx_5322_BTN_ViewRaidInfo2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		return LanvoTra.StringManager.Instance.GetString_KR(1761);
	}

	/// <summary>
	/// Returns the flag name of the guild tied to the agit view, or an empty string when no guild
	/// is found for the chosen id.
	/// </summary>
	private string Onxxx_5903_LBL_GuildBanner(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string guildFlagName = string.Empty;
		
		long guildID = 0;
		
		// KeyVar carries the agit menu kind: the chaos-field menu takes its guild id from the
		// local map view, and every other menu uses the guild of the agit currently open.
		if( (AgitMenu)KeyVar == AgitMenu.GuildChaosField )
		{
			guildID = CSLocalMapViewController.Instance.GetGuildChaosGuildID();
		}
		else
		{
			guildID = LanvoTra.PlayerData.GuildManager.Instance.CurGuildAgit_GuildID;
		}
		
		Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(guildID);
		if(guild != null)
		{
			guildFlagName = guild.FlagName;
		}
		return guildFlagName;
	}

	/// <summary>
	/// Resolves the guild id the same way as the banner label, then hands the flag image work to
	/// the shared guild-id handler.
	/// </summary>
	private string	Onxxx_5903_BOX_GuildBanner(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		long guildID = 0;
		
		if( (AgitMenu)KeyVar == AgitMenu.GuildChaosField )
		{
			guildID = CSLocalMapViewController.Instance.GetGuildChaosGuildID();
		}
		else
		{
			guildID = LanvoTra.PlayerData.GuildManager.Instance.CurGuildAgit_GuildID;
		}
		// The resolved guildID is passed in the KeyValue slot, so the delegate sees a guild id
		// there instead of this control's own KeyValue.
		return Onxxx_GuildID_BOX_GuildFlagImg( c, KeyVar, guildID, out resultType, row );
	}
	
	private string Onxxx_5903_LBL_GuildName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string guildName = string.Empty;
		
		long guildID = 0;
		
		if( (AgitMenu)KeyVar == AgitMenu.GuildChaosField )
		{
			guildID = CSLocalMapViewController.Instance.GetGuildChaosGuildID();
		}
		else
		{
			guildID = LanvoTra.PlayerData.GuildManager.Instance.CurGuildAgit_GuildID;
		}
		
		Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(guildID);
		if(guild != null)
		{
			guildName = guild.GuildName;
		}
		return guildName;
	}

	/// <summary>
	/// Shows the value stored under key 24125 on the current agit's guild, formatted as currency.
	/// If the guild is not found, the result is an empty string rather than a formatted zero, and
	/// the Silver and BattleSoul labels behave the same way with keys 24124 and 24126.
	/// </summary>
	private string Onxxx_5908_LBL_Iron(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string strValue = string.Empty;

		long guildID = LanvoTra.PlayerData.GuildManager.Instance.CurGuildAgit_GuildID;
		long iron = 0;
		Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(guildID);
		if(guild != null)
		{
			// GetData writes into iron through an out parameter, and the value is formatted only
			// inside this branch.
			guild.GetData(24125L, out iron);
			strValue = CSUtils.Instance.GetString_Currency(iron);
		}
		return strValue;
	}
	private string Onxxx_5908_LBL_Silver(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string strValue = string.Empty;
		
		long guildID = LanvoTra.PlayerData.GuildManager.Instance.CurGuildAgit_GuildID;
		long silver = 0;
		Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(guildID);
		if(guild != null)
		{
			guild.GetData(24124L, out silver);
			strValue = CSUtils.Instance.GetString_Currency(silver);
		}
		return strValue;
	}
	private string Onxxx_5909_LBL_BattleSoul(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string strValue = string.Empty;
		
		long guildID = LanvoTra.PlayerData.GuildManager.Instance.CurGuildAgit_GuildID;
		long BattleSoul = 0;
		Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(guildID);
		if(guild != null)
		{
			guild.GetData(24126L, out BattleSoul);
			strValue = CSUtils.Instance.GetString_Currency(BattleSoul);
		}
		return strValue;
	}

	/// <summary>
	/// The four Plunder buttons differ only in the agit building value they pass, castle, iron,
	/// silver or battle soul, to the shared GAgitPluderBtn helper, which builds the result.
	/// </summary>
	private string Onxxx_5907_BTN_Plunder(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		return GAgitPluderBtn(c, GUILD_AGITBLDG.GUILD_AGITBLDG_CASTLE);
	}

	private string Onxxx_5908_BTN_Plunder(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		return GAgitPluderBtn(c, GUILD_AGITBLDG.GUILD_AGITBLDG_IRON);
	}
	
	private string Onxxx_5909_BTN_Plunder(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		return GAgitPluderBtn(c, GUILD_AGITBLDG.GUILD_AGITBLDG_SILVER);
	}
	
	private string Onxxx_5910_BTN_Plunder(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		return GAgitPluderBtn(c, GUILD_AGITBLDG.GUILD_AGITBLDG_BATTLE_SOUL);
	}
	
	/// <summary>
	/// The four 5904 labels read the player-info entry at index 0 with their own data key (21202,
	/// 21205, 21204 or 21203) and format that number as currency.
	/// </summary>
	private string Onxxx_5904_LBL_ForceSoulVal(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string ResultText = "";
		long TotalValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21202L);
		ResultText = CSUtils.Instance.GetString_Currency(TotalValue);
		return ResultText;
	}
	
	private string Onxxx_5904_LBL_BattleSoulVal(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string ResultText = "";
		long TotalValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21205L);
		ResultText = CSUtils.Instance.GetString_Currency(TotalValue);
		return ResultText;
	}
	
	private string Onxxx_5904_LBL_IronVal(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string ResultText = "";
		long TotalValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21204L);
		ResultText = CSUtils.Instance.GetString_Currency(TotalValue);
		return ResultText;
	}
	
	private string Onxxx_5904_LBL_SilverVal(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string ResultText = "";
		long TotalValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21203L);
		ResultText = CSUtils.Instance.GetString_Currency(TotalValue);
		return ResultText;
	}
	
	/// <summary>
	/// Picks the normal or disabled box background by comparing the guild's building level with
	/// KeyValue. KeyValue is the zero-based level row, so with curLv 3 the rows 0, 1 and 2 draw as
	/// normal and row 3 draws as disabled.
	/// </summary>
	private string Onxxx_5511_BOX_StatusBg(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.ImageName;
		
		long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(0, 24303);
		if(curLv > KeyValue )
		{
			string imgPath = "Img/CompulsoryImg/UI/Box_01_normal";
			
			// The image is loaded and set on the control's style here as a side effect, while the
			// returned value is only GlobalVar.CONST_STR_NULL.
			c.Style.normal.background = ImgFactory.LoadImage(imgPath);
		}
		else
		{
			string imgPath = "Img/CompulsoryImg/UI/Box_01_disable";
			
			c.Style.normal.background = ImgFactory.LoadImage(imgPath);
		}
		return GlobalVar.CONST_STR_NULL;
	}
	
	/// <summary>
	/// Uses the same level test as the background: unlocked rows return null, and locked rows
	/// return the lock image path.
	/// </summary>
	private string Onxxx_5511_BOX_StatusLock(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.ImageName;
		
		long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(0, 24303);
		if(curLv > KeyValue )
		{
			return null;
		}
		
		return "CompulsoryImg/UI/Box_Lock_01";
	}
	
	/// <summary>
	/// Uses the same unlocked test to copy either the style's active or focused text color into its
	/// normal state, so unlocked and locked rows draw in different colors.
	/// </summary>
	private string Onxxx_5511_LBL_StatusLevel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(0, 24303);
		if(curLv > KeyValue )
		{
			c.Style.normal.textColor = c.Style.active.textColor;
		}
		else
		{
			c.Style.normal.textColor = c.Style.focused.textColor;
		}

		// The zero-based row is shown one-based, so KeyValue 0 reads "Lv 1".
		return "Lv " + (KeyValue + 1).ToString();
	}
	
	private string Onxxx_5511_LBL_StatusName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(0, 24303);
		if(curLv > KeyValue )
		{
			c.Style.normal.textColor = c.Style.active.textColor;
		}
		else
		{
			c.Style.normal.textColor = c.Style.focused.textColor;
		}

		// The building name is looked up with KeyValue + 2 as its row key, so level row 0 reads
		// name row 2.
		return CSVDataParser.Instance.GetKoreanName("GaBldgList", "GA_BLD_BASE_NAME", KeyValue+2);
	}
	
	/// <summary>
	/// Fills the upgrade progress gauge on a fixed scale of 7200 units, or 60 in the editor,
	/// measured against the remaining time of the home-build job slot.
	/// </summary>
	private string Onxxx_5511_GAU_UpgradeTime(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		int curValue = 0;
		
		int maxValue = 7200;
		
		if(GlobalConfig.IsEditor()) maxValue = 60;
		
		AgitBldgSlot bldgProc = GetAgitBldgSlotInAgitBldgInfo(c, JOB_TYPE.JOB_TYPE_HOMEBUILD);
		
		if(bldgProc != null)
		{
			int remainTime = (int)bldgProc.GetCurRemainTime();
			if(remainTime > 0)
			{
				// Progress is scale minus remaining: with 1800 remaining on the 7200 scale the
				// gauge shows 5400 of 7200.
				curValue = maxValue - remainTime;
			}
		}
		
		// With no running job, or a remaining time larger than the scale, curValue is 0 or below;
		// the gauge is then reset to 0 out of 2, which draws it empty.
		if(curValue <= 0)
		{
			curValue = 0;
			maxValue = 2;
			
		}
		
		// Only a BitGauge control gets filled, through UpdateGaugeBar, which also sets resultType.
		// Any other control gets a null string.
		if(c is BitGauge)
		{
			BitGauge gauge = (BitGauge)c;
			
			return UpdateGaugeBar(gauge, out resultType, curValue, maxValue);
		}
		
		resultType = ScriptNameType.StringName;
		
		return null;
	}

	/// <summary>
	/// Shows the remaining home-build time as hours, minutes and seconds, or null when there is no
	/// slot or no time is left.
	/// </summary>
	private string Onxxx_5511_LBL_UpgradeTime(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		AgitBldgSlot bldgProc = GetAgitBldgSlotInAgitBldgInfo(c, JOB_TYPE.JOB_TYPE_HOMEBUILD);
		
		if(bldgProc != null)
		{
			double remainTime = bldgProc.GetCurRemainTime();
			if(remainTime > 0)
			{
				
				System.DateTime date, reach;
				// A default DateTime is midnight of its first day, so adding the remaining seconds
				// and formatting only HH:mm:ss gives a clock reading: 3725 seconds shows
				// "01:02:05". Whole days are not part of the format.
				reach = new System.DateTime();

				date = reach.AddSeconds(remainTime);
				return String.Format("{0:HH:mm:ss}", date );
			}
		}
		
		return null;
	}

	/// <summary>
	/// Reads the building level with KeyValue as the first argument, then returns that level's
	/// required-food cell from the castle table.
	/// </summary>
	private string Onxxx_5511_LBL_Food(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(KeyValue, 24303);
		return CSVDataParser.Instance.GetCSVData("GaCastle", "GA_CASTLE_REQFOOD", curLv);
	}

	/// <summary>
	/// Reads the level with 1 as the first argument and returns the castle item-count cell for it,
	/// or null while that level is 0.
	/// </summary>
	private string Onxxx_5511_LBL_RewardItem1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(1, 24303);
		if(curLv > 0)
		{
			return CSVDataParser.Instance.GetCSVData("GaCastle", "GA_CASTLE_GETITEM_COUNT", curLv);
		}
		return null;
	}

	/// <summary>
	/// The RewardItem2 and SaveItem1 labels return the fixed counts 1 and 8 whatever their inputs
	/// are.
	/// </summary>
	private string Onxxx_5511_LBL_RewardItem2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		return 1.ToString();
	}

	private string Onxxx_5511_LBL_SaveItem1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		return 8.ToString();
	}
	
	private string Onxxx_5511_LBL_SaveItem2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(1, 24303);
		if(curLv > 0)
		{
			return CSVDataParser.Instance.GetCSVData("GaCastle", "GA_CASTLE_GETEXP", curLv);
		}
		return null;
	}

	/// <summary>
	/// Reads the player's own guild, not the agit being viewed. Unlike the 5908 labels, a missing
	/// guild leaves ironValue at 0, so "0" formatted as currency is still returned; the Silver and
	/// BattleSoul labels here do the same.
	/// </summary>
	private string Onxxx_5512_LBL_Iron(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName; 
		
		long ironValue = 0;
		long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
		
		Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(guildID);
		if(guild != null)
		{
			guild.GetData(24125L, out ironValue);
		}
		
		return CSUtils.Instance.GetString_Currency(ironValue);
	}
	private string Onxxx_5512_LBL_Silver(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName; 
		
		long silverValue = 0;
		long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
		
		Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(guildID);
		if(guild != null)
		{
			guild.GetData(24124L, out silverValue);
		}

		return CSUtils.Instance.GetString_Currency(silverValue);
	}
	
	/// <summary>
	/// Only the KeyValue 1 state gets a value. The building level is read with the parent window's
	/// VarkeyValue as the first argument, so the result depends on which window holds this control.
	/// </summary>
	private string Onxxx_5512_LBL_Food(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		BitWindow parentWnd = GetWindow(c);
		
		if(parentWnd != null && KeyValue == 1)
		{
			long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(parentWnd.VarkeyValue, 24303);
			
			// The column name carries the one-based row: row 0 reads "GA_MINE_REQFOOD1" and row 2
			// reads "GA_MINE_REQFOOD3".
			return CSVDataParser.Instance.GetCSVData("GaMine", "GA_MINE_REQFOOD" + (row + 1).ToString(), curLv);
		}
		
		return null;
	}

	/// <summary>
	/// In the KeyValue 2 state, the icon for each row comes from GetIconPathOfGuildAgitBld by row
	/// index; in any other state the result is null.
	/// </summary>
	private string Onxxx_5512_PIC_RewardItem1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.ImageName;
		
		if(KeyValue == 2)
		{
			return GetIconPathOfGuildAgitBld(row);
		}
		
		return null;
	}
	
	/// <summary>
	/// Shows the mine's per-row yield at the level of the building picked by the parent window,
	/// only in the KeyValue 2 state.
	/// </summary>
	private string Onxxx_5512_LBL_RewardItem1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		BitWindow parentWnd = GetWindow(c);
		
		if(parentWnd != null && KeyValue == 2)
		{
			float mineRevolution = 1f;
			
			long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(parentWnd.VarkeyValue, 24303);
			
			long value = 0;
			// Rows 0 and 1 read the silver columns GA_MINE_SILVER1 and GA_MINE_SILVER2, and rows 2
			// and up read item columns, with row 2 reading GA_MINE_ITEM3.
			if( row<2 )
			{
				value = CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_SILVER" + (row + 1).ToString(), curLv);
			}
			else
			{
				value = CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_ITEM" + (row + 1).ToString(), curLv);
			}
			
			// mineRevolution is fixed at 1, so the value passes through a float multiply and a
			// floor: a cell of 250 shows "250".
			return Mathf.FloorToInt(value * mineRevolution).ToString();
		}
		
		return null;
	}

	private string Onxxx_5512_PIC_SaveItem1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.ImageName;
		
		if(KeyValue == 2)
		{
			return GetIconPathOfGuildAgitBld(row);
		}
		
		return null;
	}

	/// <summary>
	/// Reads the same per-row mine cell as the reward label, then scales it by
	/// GlobalVar.CONST_GABGAIN_ACCRATE and floors the result toward negative infinity.
	/// </summary>
	private string Onxxx_5512_LBL_SaveItem1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		BitWindow parentWnd = GetWindow(c);
		
		if(parentWnd != null && KeyValue == 2)
		{
			long curLv = LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild(parentWnd.VarkeyValue, 24303);
			
			long value = 0;
			if( row<2 )
			{
				value = CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_SILVER" + (row + 1).ToString(), curLv);
			}
			else
			{
				value = CSVDataParser.Instance.GetCSVIntData("GaMine", "GA_MINE_ITEM" + (row + 1).ToString(), curLv);
			}
			
			return Mathf.FloorToInt(value * GlobalVar.CONST_GABGAIN_ACCRATE).ToString();
		}
		
		return null;
	}

	/// <summary>
	/// In the KeyValue 2 state, returns the fixed count 4; in other states it returns null.
	/// </summary>
	private string Onxxx_5512_LBL_SaveItem2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		if(KeyValue == 2)
		{
			return 4.ToString();
		}
		
		return null;
	}

	/// <summary>
	/// The status text is one localized string shown only in the KeyValue 2 state, while the status
	/// picture just below uses the row icon in every state.
	/// </summary>
	private string Onxxx_5512_LBL_MiningStatus(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		if(KeyValue == 2)
		{
			return LanvoTra.StringManager.Instance.GetString_KR(3900751);
		}
		
		return null;
	}

	private string Onxxx_5512_PIC_MiningStatus(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.ImageName;
		
		return GetIconPathOfGuildAgitBld(row);
	}
	
	/// <summary>
	/// Reads the battle-soul value under key 24126 from the player's own guild, and shows a
	/// formatted 0 when the guild is not found.
	/// </summary>
	private string Onxxx_5513_LBL_BattleSoul(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName; 
		
		long BattleSoul = 0;
		long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
		
		Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(guildID);
		if(guild != null)
		{
			guild.GetData(24126L, out BattleSoul);
		}
		
		return CSUtils.Instance.GetString_Currency(BattleSoul);
	}
	
	/// <summary>
	/// The 5513 handlers work only in the KeyValue 2 state, and each row is one production slot
	/// with an item in it (itemOID above 0).
	/// </summary>
	private string Onxxx_5513_PIC_RewardItem1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.ImageName;
		
		if(KeyValue == 2)
		{	
			// The job type is KeyVar plus row, so KeyVar gives the first slot's job type and each
			// further row moves to the next value.
			AgitBldgSlot equipSlot = GetAgitBldgSlotInAgitBldgInfo(c, (JOB_TYPE)(KeyVar + row));
			
			if(equipSlot != null && equipSlot.itemOID > 0)
			{
				// Two lookups: the slot item's ITEM_DCP_GAINITEM cell gives another item key, and
				// that key's ITEM_ICON cell gives the image path.
				long iconKeyValue = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM", equipSlot.itemOID);
				
				return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", iconKeyValue);
			}
			
			return null;
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns the slot item's ITEM_DCP_GAINCOUNT cell as text, or null when the state is not 2 or
	/// the slot has no item.
	/// </summary>
	private string Onxxx_5513_LBL_RewardItem1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		if(KeyValue == 2)
		{
			AgitBldgSlot equipSlot = GetAgitBldgSlotInAgitBldgInfo(c, (JOB_TYPE)(KeyVar + row));
			
			if(equipSlot != null && equipSlot.itemOID > 0)
			{
				return CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT", equipSlot.itemOID).ToString();
			}
		}
		
		return null;
	}

	/// <summary>
	/// Same slot test as the reward count, but reads the ITEM_DCP_GAINSPIRIT cell.
	/// </summary>
	private string Onxxx_5513_LBL_SaveItem1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		if(KeyValue == 2)
		{
			AgitBldgSlot equipSlot = GetAgitBldgSlotInAgitBldgInfo(c, (JOB_TYPE)(KeyVar + row));
			
			if(equipSlot != null && equipSlot.itemOID > 0)
			{
				return CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINSPIRIT", equipSlot.itemOID).ToString();
			}
		}
		
		return null;
	}

	/// <summary>
	/// The scale is the slot item's ITEM_MNF_REQ_TIME, and progress is that value minus the
	/// remaining time. An item needing 600 with 150 left shows 450 of 600. With no item, no time
	/// left or a negative result, it shows 0 of 2.
	/// </summary>
	private string Onxxx_5513_GAU_MakeTime(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		if(KeyValue == 2)
		{
			int curValue = 0;
			int maxValue = 0;
			
			AgitBldgSlot itemMaker = GetAgitBldgSlotInAgitBldgInfo(c, (JOB_TYPE)(KeyVar + row));

			if(itemMaker != null && itemMaker.itemOID > 0)
			{
				maxValue = (int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_TIME", itemMaker.itemOID);
				
				int remainTime = (int)itemMaker.GetCurRemainTime();
				if(remainTime > 0)
				{
					curValue = maxValue - remainTime;
				}
				
			}
			
			if(curValue <= 0)
			{
				curValue = 0;
				maxValue = 2;
			}
			
			// The gauge is found with GetComponent and its fields are set directly instead of
			// going through UpdateGaugeBar. The handler always returns null and leaves resultType
			// as StringName.
			BitGauge gauge = (BitGauge)c.GetComponent(typeof(BitGauge));
			if(gauge != null)
			{
				gauge.Max_Value = maxValue;
				gauge.CurrentValue = curValue;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Shows one localized caption in the KeyValue 2 state only.
	/// </summary>
	private string Onxxx_5513_LBL_MakeTimeCap(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		if(keyValue == 2)
		{
			return LanvoTra.StringManager.Instance.GetString_KR(3900652);
		}
		
		return null;
	}
	/// <summary>
	/// Shows the flag-war settle time when the rank manager has one above 0. Otherwise it falls
	/// back to the end-time string held by GlobalInfo.
	/// </summary>
	private string Onxxx_5515_LBL_SumTime(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		long endTime = CSRankManager.Instance.GetSettleTime(SettleContentType.FLAGWAR);
		if(endTime > 0)
		{
			System.DateTime dtEndtime = CSUtils.GetConvertedDateTimeFromLong(endTime);
			
			// Month and day are not zero-padded while the time is, so the seventh of March at
			// 14:05:09 reads "3/7 14:05:09".
			return dtEndtime.Month + "/" + dtEndtime.Day + " " + dtEndtime.ToString("HH:mm:ss") ;
		}
				
		return LanvoTra.PlayerData.GlobalInfo.Instance.GetFIN_GLOVAR_FLAGWAR_ENDTIME();
	}
	
	/// <summary>
	/// Passes on the short guild-flag log text from the contents log manager unchanged.
	/// </summary>
	private string Onxxx_5515_TXO_SumLog(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;

		return CSContentsLogManager.Instance.GetGuildFlagShortLog();
	}

	/// <summary>
	/// keyValue 1 shows the player's troop commander for this grid cell, values above 1 are treated
	/// as a commander id themselves, and 0 or below shows the lock image.
	/// </summary>
	private string Onxxx_5323_PIC_PositionCommander(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		if(keyValue == 1)
		{
			long column = BitTextureTable.GetColumnFromName(c.Parent.name);
			
			// Cells are numbered one-based in rows of three, with the column taken from the parent
			// control's name: row 1 column 2 gives slot 1*3 + 2 + 1 = 6.
			long cmdID = CSPlayer.Instance.GetMatchingTroopsCommander( (row * 3) + column + 1 );
			
			if(cmdID > 0)
				return Onxxx_CmdID_BOX_CmdImgMR(c, keyVar, cmdID, out resultType, row);
			
			resultType = ScriptNameType.ImageName;
			return "CompulsoryImg/UI/Heart_Null";
		}
		else if(keyValue > 1)
		{
			// Here keyValue goes in as the commander id to the origin-id image handler, which also
			// sets resultType.
			return Onxxx_OriginCmdID_BOX_CmdImgMR(c, keyVar, keyValue, out resultType, row);
		}
		
		resultType = ScriptNameType.ImageName;
		return "CompulsoryImg/UI/Box_Lock_01";
	}
	
	/// <summary>
	/// Hides the control when keyValue is 1 or less, and returns "NPC" in every case.
	/// </summary>
	private string Onxxx_5323_BOX_InNPC(BitControl c, long keyVar,  long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		if(keyValue <= 1)
		{
			c.Visible = false;
		}
			
		return "NPC";
	}
	
	/// <summary>
	/// Any keyValue above 0 shows the support commander for this cell, and 0 or below shows the
	/// lock image.
	/// </summary>
	private string Onxxx_5323_PIC_PositionSupportCommander(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		if(keyValue > 0)
		{
			long column = BitTextureTable.GetColumnFromName(c.Parent.name);
			column = column + (row * 3);
			
			// Support slots are numbered from 10 on: row 0 column 0 is slot 10, and row 1 column 2
			// is 2 + 3 + 10 = 15.
			long cmdID = CSPlayer.Instance.GetMatchingTroopsCommander( column + 10 );
			
			if(cmdID > 0)
				return Onxxx_CmdID_BOX_CmdImgMR(c, keyVar, cmdID, out resultType, row);
			
			resultType = ScriptNameType.ImageName;
			return "CompulsoryImg/UI/Heart_Null";
		}
		
		resultType = ScriptNameType.ImageName;
		return "CompulsoryImg/UI/Box_Lock_01";
	}

	/// <summary>
	/// Shows only the first space-separated word of the active skill name: "Fire Storm" gives
	/// "Fire", and a single word comes back whole. It returns null when keyValue is 0 or below or
	/// the name lookup gives null.
	/// </summary>
	private string Onxxx_5323_LBL_BanSkill(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		if(keyValue > 0)
		{
			string banSkillName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);
			
			if(banSkillName != null)
			{
				string[] banSkillNameArray = banSkillName.Split(new char[]{' '});
				
				if(banSkillNameArray.Length <= 1)
					return banSkillName;
					
				return banSkillNameArray[0];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns the badge rank icon path for keyValue, or null when keyValue is 0 or below.
	/// </summary>
	private string Onxxx_6015_PIC_BadgeImg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.ImageName;
		string ResultPath = null;
		if(keyValue > 0)
		{
			ResultPath = CSVDataParser.Instance.GetCSVData("Badge", "BG_RANK_ICON", keyValue);
		}
		
		return ResultPath;
	}
	
	private string Onxxx_6015_LBL_MinAttPower(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		return CSVDataParser.Instance.GetCSVData("Badge", "BG_RANK_MIN", keyValue);
	}
	
	/// <summary>
	/// A rank maximum of 20000000 or more is shown as "-" in place of the number; smaller maxima
	/// are shown as the table cell's text.
	/// </summary>
	private string Onxxx_6015_LBL_MaxAttPower(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		long maxAttPower = CSVDataParser.Instance.GetCSVIntData("Badge", "BG_RANK_MAX", keyValue);
		if(maxAttPower >= 20000000)
		{
			return "-";
		}
		return CSVDataParser.Instance.GetCSVData("Badge", "BG_RANK_MAX", keyValue);
	}
	/// <summary>
	/// Each 5516 handler loads the resolution row for keyValue and works from its TargetID. The
	/// label shows the commander name, and the other handlers pass TargetID to the shared origin-id
	/// commander handlers as their key.
	/// </summary>
	private string Onxxx_5516_LBL_TargetCmdName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		CSGaResolution tData = CSVDataParser.Instance.GetGaResolution(keyValue);
		return GetCommanderName(tData.TargetID);
	}
	
	private string Onxxx_5516_PIC_TargetCmd(BitControl c,long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		CSGaResolution tData = CSVDataParser.Instance.GetGaResolution(keyValue);
		return Onxxx_OriginCmdID_BOX_CmdImgMR(c,keyVar, tData.TargetID, out resultType, row);
	}
	
	private string Onxxx_5516_PIC_TargetCmdFlag(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		CSGaResolution tData = CSVDataParser.Instance.GetGaResolution(keyValue);
		return Onxxx_OriginCmdID_PIC_CmdCountryFlagImg(c, keyVar, tData.TargetID, out resultType, row);
	}
	
	private string Onxxx_5516_LBL_TargetCmdFlag(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		CSGaResolution tData = CSVDataParser.Instance.GetGaResolution(keyValue);
		return Onxxx_OriginCmdID_LBL_CmdCountryName(c, keyVar, tData.TargetID, out resultType, row);
	}
	
	private string Onxxx_5516_LBL_TargetCmdGrade(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		CSGaResolution tData = CSVDataParser.Instance.GetGaResolution(keyValue);
		return Onxxx_OriginCmdID_LBL_GradeStr(c, keyVar, tData.TargetID, out resultType, row);
	}
	
	/// <summary>
	/// Returns the localized special-ability name for keyValue.
	/// </summary>
	private string Onxxx_5802_LBL_TargetCmdName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string resultText = CSVDataParser.Instance.GetKoreanName("MosSpecialAbility", "Mos_SPAbility_NAME", keyValue);
		return resultText;
	}
	
	/// <summary>
	/// Maps the ability's nation index to the commander that stands for that nation, then reuses
	/// the commander country-name handler to show it.
	/// </summary>
	private string Onxxx_5802_LBL_TargetCmdFlag(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		long nationIndex = CSVDataParser.Instance.GetCSVIntData("MosSpecialAbility", "Mos_SPAbility_NationID", keyValue);
		long cmdID = GetRepresentCMDIDOfNation(nationIndex);
		return Onxxx_OriginCmdID_LBL_CmdCountryName(c, keyVar, cmdID, out resultType, row);
	}
	
	/// <summary>
	/// Unlike the 5516 handlers, the row here comes from the special-ability data through
	/// GetMosSpecial, and its TargetID is passed on as the commander id.
	/// </summary>
	private string Onxxx_5802_PIC_TargetCmd(BitControl c,long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		CSGaResolution tData = CSVDataParser.Instance.GetMosSpecial(keyValue);
		return Onxxx_OriginCmdID_BOX_CmdImgMR(c,keyVar, tData.TargetID, out resultType, row);
	}

	/// <summary>
	/// Shows the check-box image only when the player's own nation has this ability, which keyValue
	/// names, switched on; otherwise the result is null.
	/// </summary>
	private string Onxxx_5802_PIC_TargetCmdFlag(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.ImageName;
		long mosSpecialAbilityID = keyValue;
		bool onAbility = CSPlayer.Instance.GetPlayerInfo (0).GetMyNation ().IsOnMosSpecial (mosSpecialAbilityID);
		if (onAbility)
		{
			return "GuildIcon/startview_checkbox_01";
		}
		return null;
	}

	/// <summary>
	/// This label takes the ability id from keyVar, not keyValue. When the nation has it on, the
	/// text becomes string 3941019 in the focused color; otherwise it stays string 3941020's
	/// neighbour 3941018 in the active color.
	/// </summary>
	private string Onxxx_5802_LBL_MosTile(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string resultText = LanvoTra.StringManager.Instance.GetString_KR (3941018);
		long mosSpecialAbilityID = keyVar;
		bool onAbility = CSPlayer.Instance.GetPlayerInfo (0).GetMyNation ().IsOnMosSpecial (mosSpecialAbilityID);
		if (onAbility)
		{
			c.Style.normal.textColor = c.Style.focused.textColor;
			resultText = LanvoTra.StringManager.Instance.GetString_KR (3941019);
		}
		else
		{
			c.Style.normal.textColor = c.Style.active.textColor;
		}
		
		return resultText;
	}
	/// <summary>
	/// Builds the off-state text by filling template 3941031 with a one-item list holding the
	/// ability id. When the nation has the ability on, that text is replaced by string 3941019.
	/// </summary>
	private string Onxxx_6010_LBL_MosTile(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		long mosSpecialAbilityID = keyVar;
		string onText = LanvoTra.StringManager.Instance.GetString_KR (3941031);
		List<long> folder = new List<long>(); folder.Add(mosSpecialAbilityID);
		if(CSUtils.IsDebug()) { Debug.Log ("Onxxx_6010_LBL_MosTile " + mosSpecialAbilityID); }
		// MakeString sets resultType through its out parameter, so the value assigned above does
		// not hold after this call.
		string resultText =  LanvoTra.StringManager.Instance.MakeString (onText,folder,0,0,out resultType);
		
		bool onAbility = CSPlayer.Instance.GetPlayerInfo (0).GetMyNation ().IsOnMosSpecial (mosSpecialAbilityID);
		if (onAbility)
		{
			c.Style.normal.textColor = c.Style.focused.textColor;
			resultText = LanvoTra.StringManager.Instance.GetString_KR (3941019);
		}
		else
		{
			c.Style.normal.textColor = c.Style.active.textColor;
		}
		
		return resultText;
	}

	/// <summary>
	/// Returns one fixed localized string whatever the keys are.
	/// </summary>
	private string Onxxx_5802_LBL_MosTile2(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		string resultText = LanvoTra.StringManager.Instance.GetString_KR (3941020);
		return resultText;
	}
	/// <summary>
	/// Puts the ability's required commander-enhancement count before localized string 3941021,
	/// with keyVar as the table key.
	/// </summary>
	private string Onxxx_5802_LBL_MosTile2_Sub(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		long reqCmdEnhance = CSVDataParser.Instance.GetCSVIntData ("MosSpecialAbility", "Mos_SPAbility_ReqCMD_Enhance", keyVar);
		
		string resultText = reqCmdEnhance.ToString() +  LanvoTra.StringManager.Instance.GetString_KR (3941021);
		return resultText;
	}
	/// <summary>
	/// Works from the m_EVTargetCmdID field rather than its arguments, and returns an empty string
	/// while that id is 0 or below.
	/// </summary>
	private string Onxxx_5361_LBL_MosTile2_Sub(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
	{
		resultType = ScriptNameType.StringName;
		
		if( m_EVTargetCmdID <= 0  ) return string.Empty;
		
		long cmdStrengthAbilityGrade = CSCMDBasicInfo.Instance.GetCMDGrade(m_EVTargetCmdID);
		// The commander grade times 100 forms the row key, so grade 3 reads row 300 of the
		// CMDRevival table, and that cell's number comes before string 3941021.
		long gradeKeyValue = cmdStrengthAbilityGrade * 100;
		
		long tacticalPoint = CSVDataParser.Instance.GetCSVIntData ("CMDRevival", "CMD_EV_CMD_STRENGTH_LV", gradeKeyValue);
		
		string resultText = tacticalPoint.ToString() +  LanvoTra.StringManager.Instance.GetString_KR (3941021);
		return resultText;
	}
}
}

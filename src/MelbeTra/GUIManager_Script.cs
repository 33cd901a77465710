/*
 * Supplies the per-control text and image callbacks for guild-war, dungeon, commander-reset,
 * auto-battle and reward windows. Each callback receives the control being drawn, two keys
 * (KeyVar, KeyValue) and a list row, and returns either a display string or an image path, with
 * resultType telling the caller which one it is. The values come from singleton managers and CSV
 * tables. Several callbacks also change the control itself: its visibility, its normal background,
 * or a sibling label in the same window. Shared state is read from GetGWarStateListValueOfIndex,
 * m_AutoBattleTargetID and the PDungeonLeftTime/PDungeonClearTime pair.
 */
using System;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using System.Collections.Generic;
using System.Text;

namespace MelbeTra
{
  public partial class GUIManager
  {
    private string Onxxx_5580_LBL_GRankPower(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      // Falls back to an empty string when no guild has id KeyValue. In that case the rank list
      // refresh below is also skipped.
      resultType = ScriptNameType.StringName;
      string format = string.Empty;
      Guild guild = GuildManager.Instance.FindGuild(KeyValue);
      if (guild != null)
      {
        long data;
        // The guild value under key 24117 is formatted with currency grouping. Every time this
        // label is evaluated, it also calls Process5580_TXT_GRankList for the same guild, so the
        // rank list is refreshed as a side effect of drawing this label.
        guild.GetData(24117L, out data);
        format = CSUtils.Instance.GetString_Currency(data);
        Process5580_TXT_GRankList(c, KeyValue);
      }
      return format;
    }

    private string Onxxx_5580_LBL_MyGWarInfomationDesc(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      // Delegates to the shared guild-name formatter with the player's own guild id, so this label
      // always names the player's guild no matter what key it was given. resultType is set by that
      // formatter.
      long myGuildId = GuildManager.Instance.GetMyGuildID();
      return this.Onxxx_GuildID_LBL_GuildNameStr(c, 21017L, myGuildId, out resultType, row);
    }

    // The guild's fighters of the last war (keyed by the member's AID, GetMyGWarResultInfoList's order): his place
    // and name, then the war points, result rank and class the list ranks him by; column 4 is his win rate.
    private string Onxxx_5580_LST_MyGWarInfoList0(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // Rows are shown 1-based, so row 0 renders as "1. " followed by the player's name.
      return (row + 1).ToString() + ". " + CSUsersInfo.Instance.GetPlayerName(KeyValue);
    }

    private string Onxxx_5580_LST_MyGWarInfoList1(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // War points are grouped as currency, while the rank and class columns print the raw number.
      return CSUtils.Instance.GetString_Currency(Get5580_MyGWarFigure(KeyValue, Enums.PDGuild.GWarPoint));
    }

    private string Onxxx_5580_LST_MyGWarInfoList2(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      return Get5580_MyGWarFigure(KeyValue, Enums.PDGuild.GwarResultRank).ToString();
    }

    private string Onxxx_5580_LST_MyGWarInfoList3(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      return Get5580_MyGWarFigure(KeyValue, Enums.PDGuild.GwarClass).ToString();
    }

    /// <summary>
    /// Reads one member field by enum key. If no member has this AID the result is 0, so the list
    /// shows 0 rather than failing.
    /// </summary>
    private long Get5580_MyGWarFigure(long memberAID, Enums.PDGuild key)
    {
      long value = 0;
      GuildMember guildMemberByAid = GuildManager.Instance.FindGuildMemberByAID(memberAID);
      if (guildMemberByAid != null)
        guildMemberByAid.GetData((long) key, out value);
      return value;
    }

    private string Onxxx_5580_LST_MyGWarInfoList4(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // Win rate is data1 / (data1 + data2) * 100 over the member keys 24162 and 24163. For
      // example, 3 and 1 give 75, shown as "75%". 2 and 1 give 66.67, which the "0.#" format
      // rounds to "66.7%".
      GuildMember guildMemberByAid = GuildManager.Instance.FindGuildMemberByAID(KeyValue);
      long data1 = 0;
      long data2 = 0;
      float winRate = 0.0f;
      if (guildMemberByAid != null)
      {
        guildMemberByAid.GetData(24162L, out data1);
        guildMemberByAid.GetData(24163L, out data2);
        // When both counts are 0 the total is 0. The zero check keeps the division from producing
        // NaN, so "0%" is shown instead. A missing member also gives "0%".
        float totalCount = (float) (data1 + data2);
        winRate = (double) totalCount != 0.0 ? (float) data1 / totalCount * 100f : 0.0f;
      }
      return string.Format("{0:0.#}", (object) winRate) + "%";
    }

    private string Onxxx_5581_BOX_Result(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      // KeyValue 1 marks this box, 5581, as the selected result and any other positive value marks
      // it as not selected. Which texture counts as selected depends on IsKoreaServer:
      // active/focused when it returns true, onActive/onFocused otherwise.
      resultType = ScriptNameType.StringName;
      if (KeyValue > 0L)
      {
        // Without a player troops object the style is left as it was, so the box keeps whatever
        // background it last had.
        if (DungeonManager.Instance.GetPlayerDunTroopsObject() != null)
        {
          if ((int) KeyValue == 1)
            c.Style.normal.background = !GlobalConfig.Instance.IsKoreaServer() ? c.Style.onActive.background : c.Style.active.background;
          else
            c.Style.normal.background = !GlobalConfig.Instance.IsKoreaServer() ? c.Style.onFocused.background : c.Style.focused.background;
        }
      }
      else
        c.Style.normal.background = c.Style.onNormal.background;
      // Only the background is changed, so the returned text is always empty.
      return string.Empty;
    }

    private string Onxxx_5582_BOX_Result(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      // Mirror of the 5581 box, but here KeyValue 2 selects it. Together the two boxes highlight
      // one side or the other from the same key. KeyValue of 0 or below resets both to onNormal.
      resultType = ScriptNameType.StringName;
      if (KeyValue > 0L)
      {
        if (DungeonManager.Instance.GetPlayerDunTroopsObject() != null)
        {
          if ((int) KeyValue == 2)
            c.Style.normal.background = !GlobalConfig.Instance.IsKoreaServer() ? c.Style.onActive.background : c.Style.active.background;
          else
            c.Style.normal.background = !GlobalConfig.Instance.IsKoreaServer() ? c.Style.onFocused.background : c.Style.focused.background;
        }
      }
      else
        c.Style.normal.background = c.Style.onNormal.background;
      return string.Empty;
    }

    // A war team's ranking (keyed by the player's AID, GetKeyListByGWarRank's order): his place, name and
    // war points of his guild member record.
    private string Onxxx_5581_LST_ChartList0(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // Point stays 0 when the AID has no member record. Name and points are joined by two spaces,
      // so row 2 renders as "3. name  1,000".
      long point = 0;
      GuildMember guildMemberByAid = GuildManager.Instance.FindGuildMemberByAID(KeyValue);
      if (guildMemberByAid != null)
        guildMemberByAid.GetData((long) DefineVarInt.TV_GUILD_MEMBER_MY_POINT, out point);
      return (row + 1).ToString() + ". " + CSUsersInfo.Instance.GetPlayerName(KeyValue) + "  " + CSUtils.Instance.GetString_Currency(point);
    }

    private string Onxxx_5582_LST_ChartList0(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      // Same list layout as 5581, so both charts share one formatter.
      return this.Onxxx_5581_LST_ChartList0(c, KeyVar, KeyValue, out resultType, row);
    }

    private string Onxxx_5166_PIC_Cmd(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      // KeyValue is a base index into the guild-war state list, and this entry's fields sit at
      // fixed offsets from it: +0 guild id, +1 commander id, +2 country id, +3 a flag read by the
      // default label. This picture reads offset +1.
      long listValueOfIndex = GetGWarStateListValueOfIndex(KeyValue + 1L);
      if (listValueOfIndex > 0L)
        return this.Onxxx_OriginCmdID_BOX_CmdImgFR(c, 22103L, listValueOfIndex, out resultType, row);
      // With no commander id at offset +1, a fixed image path is returned and resultType is
      // ImageName.
      resultType = ScriptNameType.ImageName;
      return "CompulsoryImg/UI/Compete_Die";
    }

    private string Onxxx_5166_LBL_Name(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      // Offset +0 holds the guild id. 0 or less leaves the name empty.
      long listValueOfIndex = GetGWarStateListValueOfIndex(KeyValue);
      if (listValueOfIndex > 0L)
        return this.Onxxx_GuildID_LBL_GuildNameStr(c, 21017L, listValueOfIndex, out resultType, row);
      resultType = ScriptNameType.StringName;
      return string.Empty;
    }

    private string Onxxx_5166_PIC_CountryFlag(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.ImageName;
      // Offset +2 is the Country table key used for both the flag image and the country name. A
      // non-positive value returns null here but an empty string in the label below.
      long listValueOfIndex = GetGWarStateListValueOfIndex(KeyValue + 2L);
      return listValueOfIndex <= 0L ? (string) null : CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", listValueOfIndex);
    }

    private string Onxxx_5166_LBL_CountryFlag(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      long listValueOfIndex = GetGWarStateListValueOfIndex(KeyValue + 2L);
      return listValueOfIndex <= 0L ? string.Empty : CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", listValueOfIndex);
    }

    private string Onxxx_5166_LBL_Default(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // The label is hidden only when offset +3 is below 1. Nothing here sets Visible back to
      // true, and the default text is returned in either case.
      if (GetGWarStateListValueOfIndex(KeyValue + 3L) < 1L)
        c.Visible = false;
      return StringManager.Instance.GetString_KR(3900593);
    }

    private string Onxxx_5160_GAU_LeftTeam(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      // The home-team gauge needs its window to reach the sibling value label. Without a window,
      // guild or gauge control, it returns null as a string result.
      BitWindow window = GetWindow((BitObject) c);
      if ((UnityEngine.Object) window != (UnityEngine.Object) null)
      {
        long dunTeamGuildId = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DUNGEON_TEAM_HOME);
        if (dunTeamGuildId > 0L)
        {
          Guild guild = GuildManager.Instance.FindGuild(dunTeamGuildId);
          if (guild != null)
          {
            // The score under guild key 24119 is shown against a cap of 500000. A negative score
            // becomes 0 of 1, an empty gauge. A score above the cap is clamped, so 612000 shows
            // "500,000/500,000". Because of the clamp, the int casts passed to UpdateGaugeBar
            // cannot overflow.
            long max = 500000;
            long data;
            guild.GetData(24119L, out data);
            if (data < 0L)
            {
              data = 0L;
              max = 1L;
            }
            if (data > max)
              data = max;
            // Writing the sibling label here keeps the text in step with the gauge on the same
            // refresh. The value label also has its own callback below that repeats the clamp.
            BitLabel controlByType = window.GetControlByType<BitLabel>("5160_LBL_LeftTeamValue");
            if ((UnityEngine.Object) controlByType != (UnityEngine.Object) null)
              controlByType.Text = CSUtils.Instance.GetString_Currency(data) + "/" + CSUtils.Instance.GetString_Currency(max);
            if ((BitObject) c is BitGauge)
              return this.UpdateGaugeBar((BitGauge) c, out resultType, (int) data, (int) max);
          }
        }
      }
      resultType = ScriptNameType.StringName;
      return (string) null;
    }

    private string Onxxx_5160_LBL_LeftTeamValue(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // Same clamp and format as the gauge, for when the label is evaluated by itself. It returns
      // empty when there is no home-team guild id or no guild.
      long dunTeamGuildId = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DUNGEON_TEAM_HOME);
      if (dunTeamGuildId > 0L)
      {
        Guild guild = GuildManager.Instance.FindGuild(dunTeamGuildId);
        if (guild != null)
        {
          long max = 500000;
          long data;
          guild.GetData(24119L, out data);
          if (data < 0L)
          {
            data = 0L;
            max = 1L;
          }
          if (data > max)
            data = max;
          return CSUtils.Instance.GetString_Currency(data) + "/" + CSUtils.Instance.GetString_Currency(max);
        }
      }
      return string.Empty;
    }

    private string Onxxx_5160_LBL_Time(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // Values outside 1..3600 seconds are shown as zero. KeyValue is added as seconds to
      // DateTime's zero value and formatted as minutes:seconds, so 125 renders "02:05".
      if (KeyValue <= 0L || KeyValue > 3600L)
        KeyValue = 0L;
      return string.Format("{0:mm:ss}", (object) new DateTime().AddSeconds((double) KeyValue));
    }

    private string Onxxx_5160_GAU_RightTeam(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      // Away-team counterpart of the left gauge. It uses the same 500000 cap, the same
      // negative-to-0-of-1 rule, and its own sibling label.
      BitWindow window = GetWindow((BitObject) c);
      if ((UnityEngine.Object) window != (UnityEngine.Object) null)
      {
        long dunTeamGuildId = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DUNGEON_TEAM_AWAY);
        if (dunTeamGuildId > 0L)
        {
          Guild guild = GuildManager.Instance.FindGuild(dunTeamGuildId);
          if (guild != null)
          {
            long max = 500000;
            long data;
            guild.GetData(24119L, out data);
            if (data < 0L)
            {
              data = 0L;
              max = 1L;
            }
            if (data > max)
              data = max;
            BitLabel controlByType = window.GetControlByType<BitLabel>("5160_LBL_RightTeamValue");
            if ((UnityEngine.Object) controlByType != (UnityEngine.Object) null)
              controlByType.Text = CSUtils.Instance.GetString_Currency(data) + "/" + CSUtils.Instance.GetString_Currency(max);
            if ((BitObject) c is BitGauge)
              return this.UpdateGaugeBar((BitGauge) c, out resultType, (int) data, (int) max);
          }
        }
      }
      resultType = ScriptNameType.StringName;
      return (string) null;
    }

    private string Onxxx_5160_LBL_RightTeamValue(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // Away-team value text, clamped exactly like the gauge.
      long dunTeamGuildId = DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DUNGEON_TEAM_AWAY);
      if (dunTeamGuildId > 0L)
      {
        Guild guild = GuildManager.Instance.FindGuild(dunTeamGuildId);
        if (guild != null)
        {
          long max = 500000;
          long data;
          guild.GetData(24119L, out data);
          if (data < 0L)
          {
            data = 0L;
            max = 1L;
          }
          if (data > max)
            data = max;
          return CSUtils.Instance.GetString_Currency(data) + "/" + CSUtils.Instance.GetString_Currency(max);
        }
      }
      return string.Empty;
    }

    private string Onxxx_5161_LBL_GWarSummonItem(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // Always shows "1", whatever keys are passed.
      return 1L.ToString();
    }

    private string Onxxx_5169_LBL_Title(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // KeyVar 1 and 2 share one title and description. Any other KeyVar, including 0, uses the
      // alternative strings.
      return KeyVar == 1L || KeyVar == 2L ? StringManager.Instance.GetString_KR(3900600) : StringManager.Instance.GetString_KR(3900604);
    }

    private string Onxxx_5169_LBL_Desc1(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      return KeyVar == 1L || KeyVar == 2L ? StringManager.Instance.GetString_KR(3900601) : StringManager.Instance.GetString_KR(3900605);
    }

    private string Onxxx_5169_LBL_Desc2(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // KeyVar 0 and 1 prefix the war regen time from GetRegenTime_War_Init to different texts.
      // KeyVar 2 uses a fixed text with no time, and any other value gives an empty string.
      if (KeyVar == 0L)
        return GetRegenTime_War_Init(KeyVar, 0.0) + StringManager.Instance.GetString_KR(3900606);
      if (KeyVar == 1L)
        return GetRegenTime_War_Init(KeyVar, 0.0) + StringManager.Instance.GetString_KR(3900602);
      return KeyVar == 2L ? StringManager.Instance.GetString_KR(3941032) : string.Empty;
    }

    private string Onxxx_5169_LBL_Time(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      string str = (string) null;
      // KeyVar 0 and 1 pick a prefix, and the countdown is appended below. For any KeyVar other
      // than 0, 1 or 2 the prefix stays null, so only the countdown is returned. If KeyValue is
      // also negative, null is returned.
      if (KeyVar == 0L)
        str = StringManager.Instance.GetString_KR(3900603) + " ";
      else if (KeyVar == 1L)
        str = StringManager.Instance.GetString_KR(3900595) + " ";
      else if (KeyVar == 2L)
      {
        // For KeyVar 2 the revive count comes from the ConfigVar table row Gwar_Buhwal_Count and
        // is substituted into the format string by MakeString. This path returns early, and
        // MakeString sets resultType.
        long csvIntData = CSVDataParser.Instance.GetCSVIntData("ConfigVar", "CF_PAR1", "Gwar_Buhwal_Count");
        List<long> numList = new List<long>();
        if (CSUtils.IsDebug())
          Debug.Log((object) ("Gwar_Buhwal_Count " + (object) csvIntData));
        string format = StringManager.Instance.GetString_KR(3941033);
        numList.Add(csvIntData);
        return StringManager.Instance.MakeString(format, numList, 0L, 0L, out resultType);
      }
      if (KeyValue >= 0L)
      {
        DateTime dateTime = new DateTime().AddSeconds((double) KeyValue);
        // Only the seconds component is printed, so KeyValue 45 gives "45" followed by the unit
        // text.
        str = str + string.Format("{0:ss}", (object) dateTime) + " " + StringManager.Instance.GetString_KR(3900596);
      }
      return str;
    }

    private string Onxxx_5162_LBL_Class(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      string strGuildWarRole = "-";
      // Chain of lookups: troop object, then the AID stored under key 23654, then the guild member
      // with that AID, then the role value under 24161, converted to GWAR_ROLE text. Any missing
      // link leaves "-".
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
      if (dunTroopsObject != null)
      {
        long data1;
        dunTroopsObject.GetData(23654L, out data1);
        GuildMember guildMemberByAid = GuildManager.Instance.FindGuildMemberByAID(data1);
        if (guildMemberByAid != null)
        {
          long data2 = 0;
          guildMemberByAid.GetData(24161L, out data2);
          strGuildWarRole = this.GetStrGuildWarRole((GWAR_ROLE) data2);
        }
      }
      return strGuildWarRole;
    }

    private string Onxxx_5162_PIC_SelectImg(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.ImageName;
      string portraitPath = "-";
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
      if (dunTroopsObject != null)
      {
        long data;
        // Key 23655 is the troop position id. War troops take their commander from the
        // TroopsPosition table. Other troops use the owning player's commander id under 21075, and
        // that id must be positive before a portrait is looked up. "-" is returned as the image
        // name when nothing resolves.
        dunTroopsObject.GetData(23655L, out data);
        if (DunTroopsObject.CheckGWarTroops(data))
        {
          long csvIntData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", data);
          portraitPath = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", csvIntData);
        }
        else
        {
          PlayerInfoManager userInfoByDunTroopsObject = DungeonManager.Instance.GetUserInfoByDunTroopsObject(KeyValue);
          if (userInfoByDunTroopsObject != null)
          {
            long playerData = userInfoByDunTroopsObject.GetPlayerData(0L, 21075L);
            if (playerData > 0L)
              portraitPath = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", playerData);
          }
        }
      }
      return portraitPath;
    }

    private string Onxxx_5162_LBL_LevelAndName(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      string strLevelAndName = "-";
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
      if (dunTroopsObject != null)
      {
        long data;
        dunTroopsObject.GetData(23655L, out data);
        if (DunTroopsObject.CheckGWarTroops(data))
        {
          // Supply troops with a positive caller value under 23667 are named by GetCallerName and
          // return at once. Supply troops without a caller fall through to the position name, like
          // other war troops.
          if (DunTroopsObject.CheckGWarTroopsSupply(data))
          {
            long data2 = 0;
            dunTroopsObject.GetData(23667L, out data2);
            if (data2 > 0L)
            {
              strLevelAndName = CSLocalMapViewController.Instance.GetCallerName(data, data2);
              return strLevelAndName;
            }
          }
          strLevelAndName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", data);
        }
        else
        {
          // Non-war troops are named after the player whose AID is stored under 23654.
          long data2;
          dunTroopsObject.GetData(23654L, out data2);
          strLevelAndName = CSUsersInfo.Instance.GetPlayerName(data2);
        }
      }
      return strLevelAndName;
    }

    private string Onxxx_5905_PIC_SelectImg(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.ImageName;
      string portraitPath = "-";
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
      if (dunTroopsObject != null)
      {
        long commanderId = 0;
        // Unlike the 5162 picture, the branch here is chosen by IsPlayer rather than
        // CheckGWarTroops. Both branches resolve a commander id, and the single positive check
        // below gates the portrait lookup.
        if (!dunTroopsObject.IsPlayer())
        {
          long data;
          dunTroopsObject.GetData(23655L, out data);
          commanderId = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", data);
        }
        else
        {
          PlayerInfoManager userInfoByDunTroopsObject = DungeonManager.Instance.GetUserInfoByDunTroopsObject(KeyValue);
          if (userInfoByDunTroopsObject != null)
            commanderId = userInfoByDunTroopsObject.GetPlayerData(0L, 21075L);
        }
        if (commanderId > 0L)
          portraitPath = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", commanderId);
      }
      return portraitPath;
    }

    private string Onxxx_5905_LBL_LevelAndName(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      string str = "-";
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
      if (dunTroopsObject != null)
      {
        // Non-player troops take their name from the TroopsPosition table. Player troops are named
        // after the AID under 23654. "-" is shown when the troop object is missing.
        if (!dunTroopsObject.IsPlayer())
        {
          long data;
          dunTroopsObject.GetData(23655L, out data);
          str = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", data);
        }
        else
        {
          long data;
          dunTroopsObject.GetData(23654L, out data);
          str = CSUsersInfo.Instance.GetPlayerName(data);
        }
      }
      return str;
    }

    private string Onxxx_5905_LBL_Desc(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // The description is a fixed string and does not depend on the keys.
      return StringManager.Instance.GetString_KR(3901075);
    }

    private string Onxxx_5163_PIC_Item(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.ImageName;
      // Icon, name and description all follow the same chain: troop object, then position id under
      // 23655, then the GWar buff id in GWAR_OBJ_USEBUF, then the PBuff row. The troop object is
      // used without a null check, so KeyValue must name an existing troop object.
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
      long data;
      dunTroopsObject.GetData(23655L, out data);
      long csvIntData = CSVDataParser.Instance.GetCSVIntData("GWar", "GWAR_OBJ_USEBUF", data);
      return CSVDataParser.Instance.GetCSVData("PBuff", "PBUFF_ICON", csvIntData);
    }

    private string Onxxx_5163_LBL_ItemName(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
      long data;
      dunTroopsObject.GetData(23655L, out data);
      // Same buff lookup as the icon. Only the PBuff column differs.
      long csvIntData = CSVDataParser.Instance.GetCSVIntData("GWar", "GWAR_OBJ_USEBUF", data);
      return CSVDataParser.Instance.GetKoreanName("PBuff", "PBUFF_NAME", csvIntData);
    }

    private string Onxxx_5163_LBL_ItemDesc(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
      long data;
      dunTroopsObject.GetData(23655L, out data);
      // Same buff lookup again, reading the description column.
      long csvIntData = CSVDataParser.Instance.GetCSVIntData("GWar", "GWAR_OBJ_USEBUF", data);
      return CSVDataParser.Instance.GetKoreanName("PBuff", "PBUFF_DESC", csvIntData);
    }

    private string Onxxx_5165_LBL_Title(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // The league text comes from state-list index 4.
      return GuildManager.Instance.GetStrGWarLeagueByLeagueNum(this.GetGWarStateListValueOfIndex(4L)) + StringManager.Instance.GetString_KR(3900590);
    }

    private string Onxxx_5165_LBL_Desc(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // KeyValue 0 or 1 shows round "1" and 3 shows round "2". 4 shows "1,2" when state-list index
      // 5 equals 1, and "3,4" otherwise. Any other value, including 2, gives an empty string.
      if (KeyValue == 0L || KeyValue == 1L)
        return "1" + StringManager.Instance.GetString_KR(3900591);
      if (KeyValue == 3L)
        return "2" + StringManager.Instance.GetString_KR(3900591);
      return KeyValue == 4L ? (this.GetGWarStateListValueOfIndex(5L) == 1L ? "1,2" : "3,4") + StringManager.Instance.GetString_KR(3900592) : string.Empty;
    }

    private string Onxxx_5441_LBL_DunTime(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      long dunTime = KeyValue;
      resultType = ScriptNameType.StringName;
      string str;
      // A negative PDungeonLeftTime makes the stored clear time replace KeyValue. Both values are
      // treated as milliseconds: 83450 becomes 83.45 seconds and renders "01:23.45".
      if (this.PDungeonLeftTime < 0L)
      {
        DateTime dateTime = new DateTime().AddSeconds((double) (this.PDungeonClearTime / 1000f));
        str = string.Format("{0:mm:ss.ff}", (object) dateTime);
      }
      else
      {
        DateTime dateTime = new DateTime().AddSeconds((double) (dunTime / 1000f));
        str = string.Format("{0:mm:ss.ff}", (object) dateTime);
      }
      return str;
    }

    private string Onxxx_5589_BTN_ResetMosGold(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // A non-positive KeyValue shows the fallback string 3900516. Otherwise the required gold for
      // resetting with that key is shown. The two skill buttons below follow the same rule with
      // their own cost functions.
      return KeyValue <= 0L ? StringManager.Instance.GetString_KR(3900516) : CSPlayer.Instance.GetReqGoldOfInitCMDMOS(KeyValue).ToString();
    }

    private string Onxxx_5589_BTN_InitCmdSkill_01(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      return KeyValue <= 0L ? StringManager.Instance.GetString_KR(3900516) : CSPlayer.Instance.GetReqGoldOfInitCMDSkill(KeyValue).ToString();
    }

    private string Onxxx_5589_BTN_InitCmdSkill_02(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      return KeyValue <= 0L ? StringManager.Instance.GetString_KR(3900516) : CSPlayer.Instance.GetReqSilverCheckOfInitCMDSkill(KeyValue).ToString();
    }

    private string Onxxx_5589_BTN_ResetMosItem(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // The cost depends on the commander's basic id under var 22157. The fallback string is shown
      // when KeyValue names no commander.
      Commander commander = CSPlayer.Instance.GetCommander(KeyValue);
      return commander != null ? CSCMDBasicInfo.Instance.GetReqTicketOfInitCMDMOS((int) commander.GetVarValue(22157L)).ToString() : StringManager.Instance.GetString_KR(3900516);
    }

    private string Onxxx_5589_BTN_InitCmdStat(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      Commander commander = CSPlayer.Instance.GetCommander(KeyValue);
      return commander != null ? CSCMDBasicInfo.Instance.GetReqItemCountOfChangeStatus((int) commander.GetVarValue(22157L)).ToString() : StringManager.Instance.GetString_KR(3900516);
    }

    private string Onxxx_5589_LBL_InCount(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      string str = KeyValue.ToString();
      // Only 5 gets a "+", so the last count button reads "5+" and covers five or more.
      if (KeyValue == 5L)
        str += "+";
      return str;
    }

    private string Onxxx_5589_LBL_InReqGold(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      string empty = string.Empty;
      BitWindow window = GetWindow((BitObject) c);
      if ((UnityEngine.Object) window != (UnityEngine.Object) null)
      {
        // The window's VarkeyValue carries the commander id, while KeyValue is the count of this
        // row. Both feed the gold lookup. Without a window or commander the label is empty.
        long varkeyValue = window.VarkeyValue;
        Commander commander = CSPlayer.Instance.GetCommander(varkeyValue);
        if (commander != null)
        {
          int cmdBasicId = (int) commander.GetVarValue(22157L);
          empty = CSCMDBasicInfo.Instance.GetReqGoldOfInitCMDMOS_Kor(cmdBasicId, (int) KeyValue).ToString();
        }
      }
      return empty;
    }

    private string Onxxx_5589_BOX_InCurGold(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.ImageName;
      BitWindow window = GetWindow((BitObject) c);
      if ((UnityEngine.Object) window != (UnityEngine.Object) null)
      {
        long varkeyValue = window.VarkeyValue;
        Commander commander = CSPlayer.Instance.GetCommander(varkeyValue);
        if (commander != null)
        {
          // Commander var 22126 is the count being compared. The box whose KeyValue equals it gets
          // the focused background, and the rest get active. The box for 5 or more is focused
          // whenever the value is at least 5, so a value of 7 highlights only that box.
          long varValue = (int) commander.GetVarValue(22126L);
          if (KeyValue >= 5L)
          {
            c.Style.normal.background = varValue < 5L ? c.Style.active.background : c.Style.focused.background;
          }
          else
          {
            c.Style.normal.background = varValue != KeyValue ? c.Style.active.background : c.Style.focused.background;
          }
        }
      }
      return GlobalVar.CONST_STR_NULL;
    }

    private string Onxxx_5283_LBL_AutoType(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      BitWindow window = GetWindow((BitObject) c);
      // With no window the type defaults to 4. Otherwise the window's Param supplies the
      // auto-battle type, and it is named together with the current target id.
      long autoBattleType = 4;
      if ((UnityEngine.Object) window != (UnityEngine.Object) null)
        window.Param.GetValue(out autoBattleType);
      return GetStrAutoBattleType(autoBattleType, this.m_AutoBattleTargetID);
    }

    private string Onxxx_5283_LBL_CurBattleCount(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      long playerData = 0;
      BitWindow window = GetWindow((BitObject) c);
      if ((UnityEngine.Object) window != (UnityEngine.Object) null)
      {
        long data;
        window.Param.GetValue(out data);
        // Type 2 counts from player data 21169. Every other type reads 22203 for
        // m_AutoBattleTargetID. Without a window the count shown is 0.
        if (data == 2L)
          playerData = CSPlayer.Instance.GetPlayerData(0L, 21169L);
        else
          playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(this.m_AutoBattleTargetID, 22203L);
      }
      return "(" + StringManager.Instance.GetString_KR(3900649) + " : " + playerData.ToString() + ")";
    }

    private string Onxxx_5284_LBL_CurAutoType(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21172L);
      // The builder's maximum capacity is 64. The type name, tags and suffix together must fit in
      // 64 characters, or Append throws ArgumentOutOfRangeException.
      StringBuilder stringBuilder = new StringBuilder(64, 64);
      stringBuilder.Append(GetStrAutoBattleType(playerData, this.m_AutoBattleTargetID));
      stringBuilder.Append("<size=");
      // The suffix is drawn 4 points smaller than the label, so a 20-point font gives "<size=16>",
      // colored green through rich-text tags.
      stringBuilder.Append(c.Style.fontSize - 4);
      stringBuilder.Append("><color=#32ff00ff>");
      stringBuilder.Append(StringManager.Instance.GetString_KR(3901003));
      stringBuilder.Append("</color></size>");
      return ((object) stringBuilder).ToString();
    }

    private string Onxxx_5284_LBL_AutoBattleCount(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // Reads the auto-battle count from the local player's data under 21173.
      long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21173L);
      return StringManager.Instance.GetString_KR(3900653) + " : " + playerData.ToString();
    }

    private string Onxxx_5341_LBL_Title(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // KeyValue is the Dungeon table key, and the fixed suffix is wrapped in parentheses after
      // the dungeon name.
      string koreanName = CSVDataParser.Instance.GetKoreanName("Dungeon", "DG_NAME", KeyValue);
      return koreanName + " (" + StringManager.Instance.GetString_KR(3900655) + ")";
    }

    private string Onxxx_6018_LBL_Title(
      BitControl c,
      long KeyVar,
      long KeyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      // A reward state of 2 for reward KeyVar picks string 3941066. Any other state picks 3941065.
      return StringManager.Instance.GetString_KR(this.GetResolutionRewardState((int) KeyVar) == 2 ? 3941066 : 3941065);
    }

    private string Onxxx_6018_BOX_InItem(
      BitControl c,
      long KeyVar,
      long keyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.ImageName;
      // An item id of 0 or below hides the icon. Each later slot control repeats the same hide
      // rule except the grade frame.
      if (keyValue <= 0L)
      {
        c.Visible = false;
        return string.Empty;
      }
      c.Visible = true;
      return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", keyValue);
    }

    private string Onxxx_6018_BOX_InItemGrade(
      BitControl c,
      long KeyVar,
      long keyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.ImageName;
      // The grade frame is always made visible. For an empty slot it gets an empty image path
      // instead of being hidden.
      c.Visible = true;
      return keyValue <= 0L ? string.Empty : ItemSymbolicManager.Instance.GetItemGradeBgPath(keyValue);
    }

    private string Onxxx_6018_LBL_InItemName(
      BitControl c,
      long KeyVar,
      long keyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      if (keyValue <= 0L)
      {
        c.Visible = false;
        return string.Empty;
      }
      c.Visible = true;
      // The text color comes from the item's basic info, so the name is tinted per item.
      c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(keyValue);
      return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", keyValue);
    }

    private string Onxxx_6018_LBL_InItemCount(
      BitControl c,
      long KeyVar,
      long keyValue,
      out ScriptNameType resultType,
      int row)
    {
      resultType = ScriptNameType.StringName;
      if (keyValue <= 0L)
      {
        c.Visible = false;
        return string.Empty;
      }
      // Equipable items show no count, only consumables do.
      if (CSItemBasicInfo.Instance.IsEquipable(CSItemBasicInfo.GetItemType(keyValue)))
      {
        c.Visible = false;
        return string.Empty;
      }
      c.Visible = true;
      int rewardIndex = (int) KeyVar;
      // Searches the three reward slots of reward KeyVar for this item id and shows the count of
      // the first match. If no slot matches, the label stays visible with empty text.
      for (int itemSlot = 1; itemSlot <= 3; ++itemSlot)
      {
        if (this.GetResolutionRewardItemID(rewardIndex, itemSlot) == (int) keyValue)
          return this.GetResolutionRewardCount(rewardIndex, itemSlot).ToString();
      }
      return string.Empty;
    }
  }
}

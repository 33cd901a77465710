/*
 * Fills the cells of several list and panel screens: trade listings, a commission label, a waiting
 * gauge and guild-war panels. Each handler gets a UI control and a key (a trade, player or guild
 * ID, or a row selector) and returns either display text or an image path. The out parameter
 * resultType tells the caller which of the two was returned. Some handlers also change the control
 * directly: visibility, text colour or background. The data comes from shared singletons such as
 * TradeManager, GuildManager, CSPlayer, GlobalInfo, CSVDataParser and StringManager, so a handler
 * can only show what those already hold.
 */
using System;
using UnityEngine;
using LanvoTra.PlayerData;
using LanvoTra;

namespace MelbeTra {
public partial class GUIManager {
  /// <summary>
  /// Builds the "current/maximum" counter for registered trades. keyValue picks the category: 0
  /// counts equipment trades and 1 counts commander trades. Any other key leaves the result as an
  /// empty string.
  /// </summary>
  private string Onxxx_5576_LST_GoodsRegistrationList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {

    resultType = ScriptNameType.StringName;
    string result = string.Empty;

    //////////////////////////////////////////////////////////////////////
    // 등록 갯수
    long regMaxValue = GlobalVar.CONST_TRADESLOT_DEFAULT + 2 * CSPlayer.Instance.GetPlayerData((long)VIP_TYPE.VT_EXTRA_TRADECOUNT, (long)PlayerField.BIT_VIP);
    switch (keyValue) {
      case 0: {
          long curRegEquipValue = TradeManager.Instance.GetTradeTypeCount(TRADE_TYPE.TRADE_EQUIP);
          // Produces a label string, then " : ", the current count, "/" and the cap, e.g. "label :
          // 4/10".
          result = StringManager.Instance.GetString_KR(3900559) + " : " + curRegEquipValue + "/" + regMaxValue.ToString();
        }
        break;
      case 1: {
          long curRegCmdValue = TradeManager.Instance.GetTradeTypeCount(TRADE_TYPE.TRADE_CMD);
          result = StringManager.Instance.GetString_KR(3900560) + " : " + curRegCmdValue + "/" + regMaxValue.ToString();
        }
        break;
    }

    //////////////////////////////////////////////////////////////////////
    return result;
  }
  /// <summary>
  /// Returns the icon path for a trade row. Equipment trades use ITEM_ICON from the Item table and
  /// commander trades use CMD_PORTRAIT_MR from Commander2, both keyed by the original ID. A trade
  /// of any other type returns null.
  /// </summary>
  private string Onxxx_5576_PIC_Goods(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.ImageName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    if (trade.GetMyType() == TRADE_TYPE.TRADE_EQUIP) {
      long itemOID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
      return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemOID);
    }
    else if (trade.GetMyType() == TRADE_TYPE.TRADE_CMD) {
      long cmdMstrOID = TradeManager.Instance.GetTradeCmdOriginalID(keyValue);
      return CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", cmdMstrOID);
    }

    return null;
  }
  /// <summary>
  /// Only commander trades get an icon from Get_CMDMSTR_ICON. Every other trade type falls through
  /// to the fixed Heart_Null image path.
  /// </summary>
  private string Onxxx_5576_BOX_GoodLock(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {

    resultType = ScriptNameType.ImageName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);

    if (trade.GetMyType() == TRADE_TYPE.TRADE_CMD) {
      Commander commander = TradeManager.Instance.FindTradeCmd(keyValue);
      return Get_CMDMSTR_ICON(commander);
    }

    return "CompulsoryImg/UI/Heart_Null";
  }
  /// <summary>
  /// The Heart_Null path is the default. Only equipment trades replace it, with a grade background
  /// looked up by the item's original ID. The commander branch assigns the same default again, so
  /// commanders also show Heart_Null.
  /// </summary>
  private string Onxxx_5576_BOX_GoodsGrade(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.ImageName;
    string result = "CompulsoryImg/UI/Heart_Null";

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    if (trade.GetMyType() == TRADE_TYPE.TRADE_EQUIP) {
      // 장비 등급
      long itemOID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
      result = ItemSymbolicManager.Instance.GetItemGradeBgPath(itemOID);

    }
    else if (trade.GetMyType() == TRADE_TYPE.TRADE_CMD) {
      // 지휘관 등급
      result = "CompulsoryImg/UI/Heart_Null";
    }
    return result;
  }
  /// <summary>
  /// Shows a grade label only for commander trades; equipment rows hide the control and return an
  /// empty string.
  /// </summary>
  private string Onxxx_5576_LBL_GoodsGrade(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string result = string.Empty;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);

    if (trade.GetMyType() == TRADE_TYPE.TRADE_EQUIP) {
      c.Visible = false;
    }
    else if (trade.GetMyType() == TRADE_TYPE.TRADE_CMD) {
      c.Visible = true;
      long cmdID = TradeManager.Instance.GetTradeCmdOriginalID(keyValue);

      // The text colour comes from the commander's origin ID, so it has to be set on every
      // refresh, because the same control may be reused by another row.
      c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByOriginID(cmdID);
      // Produces the integer CMD_GRADE from Commander2 followed by a suffix string, e.g. grade 5
      // gives "5" plus the suffix.
      result = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", cmdID) + StringManager.Instance.GetString_KR(3900079);
    }

    return result;
  }
  /// <summary>
  /// Shows the item or commander name and sets the label colour to match the goods.
  /// </summary>
  private string Onxxx_5576_LBL_GoodsName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string result = string.Empty;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);

    if (trade.GetMyType() == TRADE_TYPE.TRADE_EQUIP) {
      // 장비명
      ItemComponent item = TradeManager.Instance.FindTradeItem(keyValue);
      long itemOID, enchantLevel;
      // Both values are read from the trade's ItemComponent through out parameters, keyed by
      // PlayerDataTypeWithIndex.
      item.GetData((long)PlayerDataTypeWithIndex.ITEM_ID, out itemOID);
      item.GetData((long)PlayerDataTypeWithIndex.ITEM_ENCHANTING_LV, out enchantLevel);

      result = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemOID);
      // Enchantment is appended only when it is positive. For example, level 3 gives "Name +3",
      // while level 0 leaves the name unchanged.
      if (enchantLevel > 0) {
        result += (" +" + enchantLevel.ToString());
      }

      c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(itemOID);
    }
    else if (trade.GetMyType() == TRADE_TYPE.TRADE_CMD) {
      // 지휘관명
      Commander commander = TradeManager.Instance.FindTradeCmd(keyValue);
      long cmdKeyID;
      // The commander's CMD_OID is the key passed to GetCommanderName.
      commander.GetData((long)Commander.CMD_OID, out cmdKeyID);

      result = GetCommanderName(cmdKeyID);

      long grade;
      commander.GetData((long)Commander.CMD_GRADE, out grade);
      // Grades 1 and 2 borrow item grade colours 60 and 70. Any other grade, including 0 and
      // grades above 2, shows in CSColors.GoldColor.
      if (grade == 1) //고급
      {
        c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(60); //청
      }
      else if (grade == 2) //영웅
      {
        c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(70); // 적
      }
      else {
        c.Style.normal.textColor = CSColors.GoldColor;
      }
    }
    return result;
  }
  /// <summary>
  /// The level column means different things by type. For equipment it is the required level
  /// (ITEM_REQ_UP_LV) from the Item table. For commanders it is the commander's current CMD_LEVEL.
  /// </summary>
  private string Onxxx_5576_LBL_GoodsLevel(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string result = string.Empty;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);

    if (trade.GetMyType() == TRADE_TYPE.TRADE_EQUIP) {
      long itemOID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
      result = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemOID).ToString();
    }
    else if (trade.GetMyType() == TRADE_TYPE.TRADE_CMD) {
      Commander commander = TradeManager.Instance.FindTradeCmd(keyValue);
      long cmdLv;
      commander.GetData((long)Commander.CMD_LEVEL, out cmdLv);

      result = cmdLv.ToString();
    }

    return result;
  }
  /// <summary>
  /// Equipment shows its ITEM_TYPE converted to text by ItemSymbolicManager. Commanders show the
  /// name of their CMD_MOS entry from the Mos table.
  /// </summary>
  private string Onxxx_5576_LBL_GoodsType(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    string result = string.Empty;

    if (trade.GetMyType() == TRADE_TYPE.TRADE_EQUIP) {
      long itemOID = TradeManager.Instance.GetTradeItemOriginalID(keyValue);
      long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemOID);

      result = ItemSymbolicManager.Instance.GetStrItemType(itemType);
    }
    else if (trade.GetMyType() == TRADE_TYPE.TRADE_CMD) {
      Commander commander = TradeManager.Instance.FindTradeCmd(keyValue);
      long mosID;
      commander.GetData((long)Commander.CMD_MOS, out mosID);

      result = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_NAME", mosID);

    }
    return result;
  }
  /// <summary>
  /// Shows either the trade's status or the time left. A fixed string is chosen for each of the
  /// WAIT, END, CANCEL and HOLD options. Only TRADE_TIME computes a countdown, and any other option
  /// value returns an empty string.
  /// </summary>
  private string Onxxx_5576_LBL_GoodsTime(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    string result = string.Empty;
    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    long option;
    // TRADE_OPTION is the state field that this label and the five button handlers below all
    // branch on.
    trade.GetData((long)Trade.TRADE_OPTION, out option);

    if (option == (long)TRADE_OPTION.TRADE_WAIT) {
      // 승인대기
      result = StringManager.Instance.GetString_KR(3900413);
    }
    else if (option == (long)TRADE_OPTION.TRADE_END) {
      // 거래완료
      result = StringManager.Instance.GetString_KR(3900552);
    }
    else if (option == (long)TRADE_OPTION.TRADE_CANCEL) {
      // 유찰
      result = StringManager.Instance.GetString_KR(3900553);
    }
    else if (option == (long)TRADE_OPTION.TRADE_HOLD) {
      // 대기중
      result = StringManager.Instance.GetString_KR(3900201);
    }
    else if (option == (long)TRADE_OPTION.TRADE_TIME) {
      long regEnd;
      trade.GetData((long)Trade.TRADE_REG_END_POINT_TIME, out regEnd);

      DateTime curTime = CSPlayer.Instance.GetCurSyncTime();
      // The stored long end point is converted to a DateTime and compared with CSPlayer's synced
      // current time, not the local clock.
      DateTime regEndTime = CSUtils.GetConvertedDateTimeFromLong(regEnd);

      TimeSpan? substractTime = (System.TimeSpan?)regEndTime.Subtract(curTime);
      if (substractTime != null) {
        // The countdown shows whole days above 24 hours, whole hours from 1 to 24 hours, and whole
        // minutes below 1 hour. For example, 30h gives 1 plus the day suffix, 2h30m gives 2 plus
        // the hour suffix, and 45m gives 45 plus the minute suffix.
        if (substractTime.Value.TotalHours > 24) {
          result = substractTime.Value.Days.ToString() + StringManager.Instance.GetString_KR(3900069); // 일
        }
        else if (substractTime.Value.TotalHours < 1) {
          // Once the end point has passed (zero or negative seconds), the row shows the same
          // string as the TRADE_CANCEL state instead of a negative minute count.
          if (substractTime.Value.TotalSeconds <= 0.0f) {
            // 유찰
            result = StringManager.Instance.GetString_KR(3900553);
          }
          else
            result = substractTime.Value.Minutes.ToString() + StringManager.Instance.GetString_KR(3900512); // 분
        }
        else {
          result = substractTime.Value.Hours.ToString() + StringManager.Instance.GetString_KR(3900511); //시간
        }
      }
    }

    return result;
  }
  private string Onxxx_5576_BOX_GoodsPrice(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    long originalPrice;
    trade.GetData((long)Trade.TRADE_INIT_PRICE, out originalPrice);

    // Shows TRADE_INIT_PRICE, the price read at registration, formatted by GetString_Currency.
    return CSUtils.Instance.GetString_Currency(originalPrice);
  }
  /// <summary>
  /// Five button handlers follow, and each one is visible for exactly one TRADE_OPTION value: TIME,
  /// END, CANCEL, WAIT and HOLD respectively. A trade in any of those states therefore shows
  /// exactly one of them. For any other option all five are hidden. Each handler returns its
  /// caption whether or not the button is visible.
  /// </summary>
  private string Onxxx_5576_BTN_GoodsCancel(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    long option;
    trade.GetData((long)Trade.TRADE_OPTION, out option);
    if (option == (long)TRADE_OPTION.TRADE_TIME) {
      c.Visible = true;
    }
    else {
      c.Visible = false;
    }

    return StringManager.Instance.GetString_KR(3900551);
  }
  private string Onxxx_5576_BTN_GoodsComplete(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    long option;
    trade.GetData((long)Trade.TRADE_OPTION, out option);
    if (option == (long)TRADE_OPTION.TRADE_END) {
      c.Visible = true;
    }
    else {
      c.Visible = false;
    }

    // This caption uses the same string ID as the TRADE_END text in the time label, so the button
    // and the status read alike.
    return StringManager.Instance.GetString_KR(3900552);
  }
  private string Onxxx_5576_BTN_GoodsPeriod(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    long option;
    trade.GetData((long)Trade.TRADE_OPTION, out option);
    if (option == (long)TRADE_OPTION.TRADE_CANCEL) {
      c.Visible = true;
    }
    else {
      c.Visible = false;
    }

    return StringManager.Instance.GetString_KR(3900553);
  }
  private string Onxxx_5576_BTN_GoodsWaiting(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    long option;
    trade.GetData((long)Trade.TRADE_OPTION, out option);
    if (option == (long)TRADE_OPTION.TRADE_WAIT) {
      c.Visible = true;
    }
    else {
      c.Visible = false;
    }

    return StringManager.Instance.GetString_KR(3900413);
  }
  private string Onxxx_5576_BTN_GoodsHold(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    long option;
    trade.GetData((long)Trade.TRADE_OPTION, out option);
    if (option == (long)TRADE_OPTION.TRADE_HOLD) {
      c.Visible = true;
    }
    else {
      c.Visible = false;
    }

    return StringManager.Instance.GetString_KR(3900201);
  }
  /// <summary>
  /// Looks up the commander directly by keyValue without checking the trade type. A failed lookup
  /// (null) yields an empty image name.
  /// </summary>
  private string Onxxx_5576_BOX_CmdRevive(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {

    resultType = ScriptNameType.ImageName;
    Commander commander = TradeManager.Instance.FindTradeCmd(keyValue);

    if (commander != null) {
      long revive;
      commander.GetData((long)Commander.CMD_REVIVE_COUNT, out revive);

      // The revive count is logged only when CSUtils.IsDebug() is true. The returned icon is the
      // same either way.
      if (CSUtils.IsDebug())
        Debug.Log(commander.GetCMDID() + "revive:" + revive.ToString());

      // 부활 이미지
      return GetReviveIcon(revive);
    }
    return string.Empty;
  }
  /// <summary>
  /// Same revive icon as BOX_CmdRevive, but shown only after confirming the trade is a commander
  /// trade. Equipment trades and missing commanders return an empty string.
  /// </summary>
  private string Onxxx_5576_BOX_GoodsRevive(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.ImageName;

    Trade trade = TradeManager.Instance.FindTrade(keyValue);
    if (trade.GetMyType() == TRADE_TYPE.TRADE_EQUIP) {
    }
    else if (trade.GetMyType() == TRADE_TYPE.TRADE_CMD) {
      Commander commander = TradeManager.Instance.FindTradeCmd(keyValue);
      if (commander != null) {
        long revive;
        commander.GetData((long)Commander.CMD_REVIVE_COUNT, out revive);

        // 부활 이미지
        return GetReviveIcon(revive);
      }
    }
    return string.Empty;
  }
  private string Onxxx_5577_LBL_CommissionSell(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {

    resultType = ScriptNameType.StringName;

    long commissionBuyPercent; //GlobalInfo
    // Reads the BIT_BUY_PER field from GlobalInfo. The number is shown as a percentage, e.g. 5
    // gives "label 5%".
    GlobalInfo.Instance.GetData((long)GLOBAL_FIELD.BIT_BUY_PER, out commissionBuyPercent);

    return StringManager.Instance.GetString_KR(3900619) + " " + commissionBuyPercent.ToString() + "%"; // 중개수수료
  }
  /// <summary>
  /// Resets the gauge to 0 out of 100 every time the cell refreshes, so any value set elsewhere is
  /// overwritten here. The cast throws InvalidCastException if the control is not a BitGauge.
  /// </summary>
  private string Onxxx_5579_GAU_WaitingGauge(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    BitGauge bitGauge = (BitGauge)c;
    bitGauge.CurrentValue = 0f;
    bitGauge.Max_Value = 100f;

    resultType = ScriptNameType.StringName;

    return string.Empty;
  }
  private string Onxxx_5579_LBL_VariableText(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    // Chooses one of two fixed strings depending on whether CSItemBasicInfo treats keyValue as a
    // silver box.
    if (CSItemBasicInfo.Instance.IsSilveBox(keyValue)) {
      return StringManager.Instance.GetString_KR(3900622);
    }
    else return StringManager.Instance.GetString_KR(3900570);
  }
  /// <summary>
  /// Shows the cancel-participation button on a member row only when all three conditions hold. The
  /// guild-war event flag must equal 1, the viewing player's duty must pass IsGuildVisMaster, and
  /// the row member's state must be GAS_JOIN. Enabled is reset to true on every refresh.
  /// </summary>
  private string Onxxx_5580_BTN_ParticipantCancel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    c.Enabled = true;
    bool visible = false;
    long BitEvent;
    GlobalInfo.Instance.GetData((long)GLOBAL_FIELD.BIT_GWAR_EVT_END, out BitEvent);
    if (BitEvent == 1) {
      long duty = GuildManager.Instance.GetDutyID(CSPlayer.Instance.GetAID());
      if (GuildManager.Instance.IsGuildVisMaster(duty) && GetGuildMemberWarState(KeyValue) == GWAR_APPLY_STATE.GAS_JOIN) {
        visible = true;
      }
    }
    c.Visible = visible;

    return string.Empty;
  }
  private string Onxxx_5580_DDL_ParticipantClass(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    // All drop-down setup is delegated to Update_5580_DDL_ParticipantClass. The cast throws if the
    // control is not a BitDropDownList.
    Update_5580_DDL_ParticipantClass((BitDropDownList)c, KeyValue);

    return string.Empty;
  }
  /// <summary>
  /// Uses the same gate as the cancel button, but requires the member state GAS_APPLY. The agree
  /// button and the cancel button therefore never show on the same row.
  /// </summary>
  private string Onxxx_5580_BTN_ApplicantAgree(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    c.Enabled = true;
    bool visible = false;
    long BitEvent;
    GlobalInfo.Instance.GetData((long)GLOBAL_FIELD.BIT_GWAR_EVT_END, out BitEvent);
    if (BitEvent == 1) {
      long duty = GuildManager.Instance.GetDutyID(CSPlayer.Instance.GetAID());
      if (GuildManager.Instance.IsGuildVisMaster(duty) && GetGuildMemberWarState(KeyValue) == GWAR_APPLY_STATE.GAS_APPLY) {
        visible = true;
      }
    }
    c.Visible = visible;

    return string.Empty;
  }
  /// <summary>
  /// The rank-1 to rank-3 leader, name and flag cells below resolve the guild at that guild-war
  /// rank. They then reuse the shared GuildID handlers, passing BIT_AID as KeyVar and the guild ID
  /// as the key. resultType is assigned by the called handler through its out parameter.
  /// </summary>
  private string Onxxx_5580_LBL_GWarRankLeader1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(1);
    return Onxxx_GuildID_LBL_GuildLeaderNameStr(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_LBL_GWarRankName1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(1);
    return Onxxx_GuildID_LBL_GuildName(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_LBL_GWarRankLeader2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    // This early assignment is overwritten by the called handler's out parameter.
    resultType = ScriptNameType.StringName;
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(2);
    return Onxxx_GuildID_LBL_GuildLeaderNameStr(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_LBL_GWarRankName2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(2);
    return Onxxx_GuildID_LBL_GuildName(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_LBL_GWarRankLeader3(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(3);
    return Onxxx_GuildID_LBL_GuildLeaderNameStr(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_LBL_GWarRankName3(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(3);
    return Onxxx_GuildID_LBL_GuildName(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_BOX_GWarRankFlag1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(1);
    return Onxxx_GuildID_BOX_GuildFlagImg(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_LBL_GWarRankFlag1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(1);
    return Onxxx_GuildID_LBL_GuildFlagName(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_BOX_GWarRankFlag2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(2);
    return Onxxx_GuildID_BOX_GuildFlagImg(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_LBL_GWarRankFlag2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(2);
    return Onxxx_GuildID_LBL_GuildFlagName(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_BOX_GWarRankFlag3(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(3);
    return Onxxx_GuildID_BOX_GuildFlagImg(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_LBL_GWarRankFlag3(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    long guildID = GuildManager.Instance.GetGuilDIdByGWarRank(3);
    return Onxxx_GuildID_LBL_GuildFlagName(c, (long)PlayerField.BIT_AID, guildID, out resultType, row);
  }
  private string Onxxx_5580_BTN_GWarBtn(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    // Chooses between two captions: one when the player has not applied (GAS_DONT_NOT) and another
    // for any other war state.
    if (GetGuildMemberWarState(CSPlayer.Instance.GetAID()) == GWAR_APPLY_STATE.GAS_DONT_NOT) {
      return StringManager.Instance.GetString_KR(3900577);
    }
    else {
      return StringManager.Instance.GetString_KR(3900594);
    }
  }
  /// <summary>
  /// A guild member gets a text for each of their three war states, and any other state gives an
  /// empty string. A player not yet in a guild gets a separate fixed text.
  /// </summary>
  private string Onxxx_5580_LBL_GWarDesc1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    long charID = CSPlayer.Instance.GetAID();
    if (GuildManager.Instance.CheckGuildJoinComplete(charID)) {
      // 내가 길드에 가입된 상태
      switch (GetGuildMemberWarState(charID)) {
        case GWAR_APPLY_STATE.GAS_DONT_NOT: // 미신청
          return StringManager.Instance.GetString_KR(3900608);
        case GWAR_APPLY_STATE.GAS_APPLY: // 참가 신청
          return StringManager.Instance.GetString_KR(3900610);
        case GWAR_APPLY_STATE.GAS_JOIN: // 참가
          return StringManager.Instance.GetString_KR(3900611);
        default:
          return string.Empty;
      }
    }
    else {
      // 길드에 가입되지 않은 상태
      return StringManager.Instance.GetString_KR(3900609);
    }
  }
  private string Onxxx_5580_LBL_GWarDesc2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    long charID = CSPlayer.Instance.GetAID();
    string result = string.Empty;
    // A guild member gets a text only after applying or joining. A member who has not applied gets
    // an empty string, while a player outside any guild gets a different fixed text.
    if (GuildManager.Instance.CheckGuildJoinComplete(charID)) {
      // 내가 길드에 가입된 상태
      GWAR_APPLY_STATE warApplyState = GetGuildMemberWarState(charID);
      if (warApplyState == GWAR_APPLY_STATE.GAS_APPLY || warApplyState == GWAR_APPLY_STATE.GAS_JOIN) {
        result = StringManager.Instance.GetString_KR(3900612);
      }
    }
    else {
      // 길드에 가입되지 않은 상태
      result = StringManager.Instance.GetString_KR(3900613);
    }

    return result;
  }
  /// <summary>
  /// Builds "label : value" for the player's league and position. The value stays "-" unless all
  /// four conditions hold: the player has a guild (ID &gt; 0), passes the duty check, the guild is
  /// found, and both the league number and war index are positive.
  /// </summary>
  private string Onxxx_5580_LBL_GWarEndDesc1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    // 참여리그
    string ret = StringManager.Instance.GetString_KR(3900417) + " : ";
    string result = "-";

    long myGuildID = GuildManager.Instance.GetMyGuildID();
    if (myGuildID > 0) {
      long myAID = CSPlayer.Instance.GetAID();
      if (GuildManager.Instance.CheckGuildMemberDutyID(myGuildID, myAID)) {
        Guild guild = GuildManager.Instance.FindGuild(myGuildID);
        if (guild != null) {
          long gLeage, gIdx;
          guild.GetData((long)GUILD_DB.BIT_G_WAR_LEAGUE_NUM, out gLeage);
          guild.GetData((long)GUILD_DB.BIT_G_WAR_IDX, out gIdx);

          if (gLeage > 0 && gIdx > 0) {
            // Combines the league name, a fixed string, the war index and a suffix. For example,
            // league 2 with index 3 gives "league-name text 3suffix".
            result = GuildManager.Instance.GetStrGWarLeagueByLeagueNum(gLeage) + " " + StringManager.Instance.GetString_KR(3900590);
            result = result + " " + gIdx.ToString() + StringManager.Instance.GetString_KR(3900670);
          }
        }
      }
    }

    return ret + result;
  }
  private string Onxxx_5580_LBL_GWarEndDesc2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    string ret = StringManager.Instance.GetString_KR(3900614) + " : ";
    string result = "-"; // 참여순위

    long charID = CSPlayer.Instance.GetAID();
    if (GuildManager.Instance.CheckGuildJoinComplete(charID)) {

      // A rank of 0 or less keeps the "-" placeholder, so the label never shows a non-positive
      // rank.
      long rank = GuildManager.Instance.GetGWarMemberRank(charID);
      if (rank > 0) {
        result = rank.ToString() + StringManager.Instance.GetString_KR(3900670);
      }
    }

    return ret + result;
  }
  /// <summary>
  /// Non-masters see an "awaiting approval" text for applicants. Masters get an empty string,
  /// because for them the same condition shows the agree button instead.
  /// </summary>
  private string Onxxx_5580_LBL_ApplicantState(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string result = string.Empty;

    long duty = GuildManager.Instance.GetDutyID(CSPlayer.Instance.GetAID());
    if (!GuildManager.Instance.IsGuildVisMaster(duty) && GetGuildMemberWarState(keyValue) == GWAR_APPLY_STATE.GAS_APPLY) {
      result = StringManager.Instance.GetString_KR(3900413); //승인 대기
    }
    return result;
  }
  private string Onxxx_5580_BOX_ParticipantOnline(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string result = string.Empty;

    // An unknown player (null info) leaves both visibility and text unchanged and returns an empty
    // string.
    PlayerInfoManager PlayerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
    if (PlayerInfo != null) {
      long cState;
      PlayerInfo.GetPlayerNormalData((long)PlayerField.BIT_CSTATE, out cState);
      // A BIT_CSTATE of 1 hides this marker. Any other value shows it with a fixed text.
      if (cState == 1) {
        c.Visible = false;
      }
      else {
        c.Visible = true;
        result = StringManager.Instance.GetString_KR(3900573);
      }
    }

    return result;
  }
  private string Onxxx_5580_LBL_ParticipantBG(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    PlayerInfoManager PlayerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
    if (PlayerInfo != null) {
      long cState;
      PlayerInfo.GetPlayerNormalData((long)PlayerField.BIT_CSTATE, out cState);
      // The row background is switched by copying the active or focused state's background into
      // the normal state, depending on whether BIT_CSTATE is 1.
      if (cState == 1) {
        c.Style.normal.background = c.Style.active.background;
      }
      else {
        c.Style.normal.background = c.Style.focused.background;
      }
    }

    return string.Empty;
  }
  private string Onxxx_5580_LBL_GRankOrder(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    // The displayed rank is the table row parsed from the parent's name plus one, zero-padded to
    // three digits. For example, row 4 gives "005", and row 1233 gives "1234" with no truncation.
    long rowindex = BitTextureTable.GetRowFromName(c.Parent.name) + 1;
    // Unlike the other GRank cells, this one calls Process5580_TXT_GRankList even when the guild
    // ID does not resolve.
    Process5580_TXT_GRankList(c, KeyValue);

    return string.Format("{0:000}", rowindex);
  }
  private string Onxxx_5580_LBL_GRankLeague(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;

    Guild guild = GuildManager.Instance.FindGuild(KeyValue);
    long leagueNum = 0;
    if (guild != null) {
      guild.GetData((long)GUILD_DB.BIT_G_WAR_LEAGUE_NUM, out leagueNum);

      // League numbers from GL_A to GL_C each copy a different state background into the normal
      // style. Any other number, including 0, uses the onFocused background. A missing guild
      // leaves the background untouched, but the league text is still returned.
      if (leagueNum >= (long)eGWAR_LEAGUE_NUM.GL_A && leagueNum <= (long)eGWAR_LEAGUE_NUM.GL_C) {
        switch ((int)(leagueNum - 1)) {
          case (int)eGWAR_LEAGUE_NUM.GL_A -1:
            c.Style.normal.background = c.Style.active.background;
            break;
          case (int)eGWAR_LEAGUE_NUM.GL_B -1:
            c.Style.normal.background = c.Style.focused.background;
            break;
          case (int)eGWAR_LEAGUE_NUM.GL_C -1:
            c.Style.normal.background = c.Style.onActive.background;
            break;
        }
      }
      else {
        c.Style.normal.background = c.Style.onFocused.background;
      }
    }

    return GuildManager.Instance.GetStrGWarLeagueByGuildID(KeyValue);
  }
  /// <summary>
  /// The name, flag, level, leader and country cells below return an empty string for an unknown
  /// guild, and call Process5580_TXT_GRankList only when the guild is found.
  /// </summary>
  private string Onxxx_5580_LBL_GRankFlag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string strResult = string.Empty;

    Guild pGuild = GuildManager.Instance.FindGuild(KeyValue);
    if (pGuild != null) {
      strResult = pGuild.FlagName;
      Process5580_TXT_GRankList(c, KeyValue);
    }

    return strResult;
  }
  private string Onxxx_5580_LBL_GRankLevel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string strResult = string.Empty;

    Guild pGuild = GuildManager.Instance.FindGuild(KeyValue);
    if (pGuild != null) {
      long lv;
      pGuild.GetData((long)GUILD_DB.BIT_GLEVEL, out lv);
      strResult = lv.ToString();
      Process5580_TXT_GRankList(c, KeyValue);
    }

    return strResult;
  }
  private string Onxxx_5580_LBL_GRankName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string strResult = string.Empty;

    Guild pGuild = GuildManager.Instance.FindGuild(KeyValue);
    if (pGuild != null) {
      strResult = pGuild.GuildName;
      Process5580_TXT_GRankList(c, KeyValue);
    }

    return strResult;
  }
  private string Onxxx_5580_LBL_GRankLeader(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string strResult = string.Empty;

    Guild pGuild = GuildManager.Instance.FindGuild(KeyValue);
    if (pGuild != null) {
      long aid;
      pGuild.GetData((long)GUILD_DB.BIT_G_MASTER_ID, out aid);
      // The leader's name is resolved from BIT_G_MASTER_ID through CSUsersInfo.
      strResult = CSUsersInfo.Instance.GetPlayerName(aid);
      Process5580_TXT_GRankList(c, KeyValue);
    }

    return strResult;
  }
  private string Onxxx_5580_LBL_GRankCountry(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row) {
    resultType = ScriptNameType.StringName;
    string strResult = string.Empty;

    Guild pGuild = GuildManager.Instance.FindGuild(KeyValue);
    if (pGuild != null) {
      long country;
      pGuild.GetData((long)GUILD_DB.BIT_COUNTRY_ID, out country);
      // The guild's country ID is first mapped to a country flag ID, and that flag ID is the key
      // used for the COUNTRY_NAME lookup.
      long countryFlagID = GetCountryIDtoCountryFlagID(country);
      strResult = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", countryFlagID);
      Process5580_TXT_GRankList(c, KeyValue);
    }

    return strResult;
  }
}
}

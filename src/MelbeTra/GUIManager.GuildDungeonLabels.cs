namespace MelbeTra
{
  using System;
  using LanvoTra;
  using LanvoTra.PlayerData;



  public partial class GUIManager  
  {
    //----------------------------------------------------------------------------------------------------------------------------------
    //길드 > 채집지 잠금해제 > 남은 시간
    private string Onxxx_5596_LBL_RemainTimeConts(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      // A zero or negative key skips the table lookup and returns null, which leaves the label
      // empty.
      if (KeyValue > 0) {

        // The ITEM_DCP_REQ_TIME integer is widened to double because AddSeconds takes a double, so
        // the table value is read as a count of seconds.
        double dReqTime = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_REQ_TIME", KeyValue);

        // 잠금해제 가능시간 구하기
        System.TimeSpan ts = System.DateTime.Now.AddSeconds(dReqTime).Subtract(System.DateTime.Now);
        // The span adds dReqTime seconds to the clock and then subtracts a second read of the
        // clock, so it comes out at about dReqTime seconds. For example, 5400 gives roughly one
        // hour and thirty minutes, which GetTimeStr then formats.
        return CSUtils.Instance.GetTimeStr(ts);
      }

      return null;
    }
    
    //길드 > 채집지 잠금해제 > 투자할 길드 코인
    private string Onxxx_5596_LBL_GuildDecompose(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;
   
      // Starting at zero means a player with no guild, or a guild ID that FindGuild cannot
      // resolve, still gets a formatted "0" rather than null.
      long guildCoin = 0;
      long myGuildID = GuildManager.Instance.GetMyGuildID();
      Guild myGuild  = GuildManager.Instance.FindGuild(myGuildID);
      if (myGuild != null) {
        // Because GetData fills guildCoin through an out parameter, the initial zero only survives
        // when myGuild is null.
        myGuild.GetData(24126, out guildCoin); 
      }
      return CSUtils.Instance.GetString_Currency(guildCoin);
    }

    //----------------------------------------------------------------------------------------------------------------------------------
    //길드 > 제작 > 제작 가능 아이템 리스트 등급
    private string Onxxx_5597_LBL_GainItemGrade(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      if (KeyValue > 0) {
        // The grade is taken from the crafted item's own row, so the label shows the tier of the
        // result and not of its materials.
        long grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", KeyValue);
    
        // The text color is changed as a side effect before the text is returned. The grade name
        // is wrapped in brackets with a trailing space, so a grade named X yields "[X] " to sit in
        // front of the name label.
        c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(KeyValue);
        return "[" + ItemSymbolicManager.Instance.GetStrGradeName(grade) + "] ";
      }

      return null;
    }
    //길드 > 제작 > 제작 가능 아이템 리스트 이름
    private string Onxxx_5597_LBL_GainItemName(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      if (KeyValue > 0) {      
        // The same GetItemColor call as the grade label keeps the grade and the name of one row in
        // matching colors.
        c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(KeyValue); 
        return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", KeyValue);
      }

      return null;
    }    
    // 남은 제작 시간
    private string Onxxx_5597_LBL_RemainTime(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      if (KeyValue > 0) {

        // This works like the unlock timer above but reads ITEM_MNF_REQ_TIME, so it shows the
        // crafting duration from the table, about dReqTime seconds, and not a countdown taken from
        // server state.
        double dReqTime = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_TIME", KeyValue);

        // 잠금해제 가능시간 구하기
        System.TimeSpan ts = System.DateTime.Now.AddSeconds(dReqTime).Subtract(System.DateTime.Now);
        return CSUtils.Instance.GetTimeStr(ts);
      }

      return null;
    }
    //보유량
    private string Onxxx_5597_LBL_Retention(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      if (KeyValue > 0) {
        // The crafted item's ID is looked up in the local player's nation inventory. A non-null
        // component selects the active text color and the first string, and a null component
        // selects the focused color and the second string.
        LanvoTra.PlayerData.ItemComponent playerItemInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(KeyValue);    
        if (playerItemInfo != null) {
          c.Style.normal.textColor = c.Style.active.textColor;
          return "[" + StringManager.Instance.GetString_KR(3900587) + "]";  //보유중
        }
        else {
          c.Style.normal.textColor = c.Style.focused.textColor;
          return "[" + StringManager.Instance.GetString_KR(3900367) + "]";  //장착하지 않음  
        }
      } 

      return null;
    }

    //----------------------------------------------------------------------------------------------------------------------------------
    //길드 제작 : 슬롯 아이템 이미지
    private string Onxxx_5597_BOX_SlotItem(BitControl c, Int64 KeyVar, Int64 keyValue, out ScriptNameType resultType, int row) {
      // This is an image handler, so the return value is an icon path rather than text.
      resultType = ScriptNameType.ImageName;

      // A filled slot shows its item's ITEM_ICON path, and an empty slot (key zero or less) falls
      // through to the lock image.
      if (keyValue > 0) {
        return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", keyValue);        
      }

      return "CompulsoryImg/UI/Box_Lock_01";
    }
    //길드 제작 : 슬롯 아이템 배경 색
    private string Onxxx_5597_BOX_SlotItemOver(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;
      BitWindow window = GetWindow(c);

      // A positive window key takes precedence over the slot's own key. Both that case and an
      // empty slot use onFocused, so only a filled slot in a window whose VarkeyValue is zero or
      // less gets the focused background.
      if (window != null && window.VarkeyValue > 0) {
        c.Style.normal.background = c.Style.onFocused.background;
      }
      else if (KeyValue > 0) {
        c.Style.normal.background = c.Style.focused.background;
      }
      else {
        c.Style.normal.background = c.Style.onFocused.background;
      }
      return GlobalVar.CONST_STR_NULL;
    }
    //길드 제작 : 제작에 필요한 슬롯 아이템 배경 색(3m)
    private string Onxxx_5597_BOX_MakingSlotItemGrade(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;

      if (KeyValue > 0) {

        // 몇번째 BOX인지 체크
        int idxBox = BitTextureTable.GetColumnFromName(c.Parent.name);
        // The column index comes from the parent control's name. Column 0 maps to
        // ITEM_MNF_REQ_ITEM_01, column 2 to ITEM_MNF_REQ_STONE and column 3 to ITEM_MNF_REQ_ADD.
        // Column 1, any other column, and a column 2 or 3 with no configured item all return null.
        switch (idxBox) {
          case 0:
            {
              // Unlike columns 2 and 3, column 0 returns a grade background even when the table
              // value is zero or less, because its result is not checked.
              long itemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ITEM_01", KeyValue);
              return ItemSymbolicManager.Instance.GetItemGradeBgPath(itemID);
            }
          case 2:
            {
              long itemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_STONE", KeyValue);
              if (itemID > 0)
                return ItemSymbolicManager.Instance.GetItemGradeBgPath(itemID);
            }
            break;
          case 3:
            {
              long itemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADD", KeyValue);
              if (itemID > 0)
                return ItemSymbolicManager.Instance.GetItemGradeBgPath(itemID);
            } 
            break;
        }
      }
      return null;
    }
    //길드 제작 : 제작에 필요한 슬롯 아이템 이미지(4m)
    private string Onxxx_5597_PIC_MakingSlotItemItem(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;

      if (KeyValue > 0) {

        // 몇번째 BOX인지 체크
        int idxBox = BitTextureTable.GetColumnFromName(c.Parent.name);
        // This uses the same column mapping as the grade backgrounds, but returns icons. Column 1
        // has a fixed iron icon that needs no table lookup, and columns 2 and 3 show the lock
        // image when no item is configured. Columns outside 0–3 fall out of the switch and return
        // null.
        switch (idxBox) {
          case 0:
            {
              long itemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ITEM_01", KeyValue);
              return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);              
            }
          case 1:
            {
              return "CompulsoryImg/Icon/Icon_64_Iron";
            }
          case 2:
            {
              // 제작 가능 상위템 체크
              long itemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_STONE", KeyValue);
              if (itemID > 0)
                return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
              else
                return "CompulsoryImg/UI/Box_Lock_01";
            }
          case 3: {
              // 추가 제작 아이템 체크
              long itemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADD", KeyValue);
              if (itemID > 0)
                return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
              else
                return "CompulsoryImg/UI/Box_Lock_01";
          }            
        }        
      }
   
      return null;
    }
    //길드 제작 : 제작에 필요한 슬롯 아이템 수량(5m)
    private string Onxxx_5597_LBL_MakingSlotItemCount(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;
      // count stays zero for a column outside 0–3, so such a column displays a formatted zero
      // rather than null.
      long count = 0;

      if (KeyValue > 0) {
        // 몇번째 BOX인지 체크
        int idxBox = BitTextureTable.GetColumnFromName(c.Parent.name);
        // Column 0 reads ITEM_MNF_REQ_COUNT_01, column 1 reads ITEM_MNF_REQ_IRON, column 2 reads
        // ITEM_MNF_REQ_COUNT and column 3 reads ITEM_MNF_REQ_ADDCOUNT. These match the columns
        // that the image handlers use.
        switch (idxBox) {
          case 0:
            {
              count = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_COUNT_01", KeyValue);              
            } break;

          case 1:
            {
              count = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_IRON", KeyValue);  
            } break;
  
          case 2:
            {
              count = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_COUNT", KeyValue);
              // Optional columns 2 and 3 return null when their count is zero or less, so an
              // unused slot shows no number. Columns 0 and 1 show their count even when it is
              // zero.
              if (count <= 0)
                return null;
            } break;

          case 3: {
              count = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADDCOUNT", KeyValue);
              if (count <= 0)
                return null;
            } break;
        }       

        return CSUtils.Instance.GetString_Currency(count);
        }

      return null;
    }
    //길드 제작 : 제작에 필요한 슬롯 아이템 상태(6m)
    private string Onxxx_5597_BOX_MakingSlotItemOver(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;

      if (KeyValue > 0) {

        // 몇번째 BOX인지 체크
        int idxBox = BitTextureTable.GetColumnFromName(c.Parent.name);
        // onFocused marks a requirement that is met or an optional slot that is unused, and active
        // marks a shortfall. An early return of CONST_STR_NULL keeps the onFocused choice from
        // being overwritten by the fallback below the switch.
        switch (idxBox) {
          case 0:
            {
              long itemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ITEM_01", KeyValue);
              LanvoTra.PlayerData.ItemComponent playerItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(itemID);
              if (playerItem != null) {
                long itemCount = 0;
                // The component's value under data key 22310 is read into itemCount and compared
                // with the table requirement for this column.
                playerItem.GetData(22310, out itemCount);

                long reqCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_COUNT_01", KeyValue);
                // For example, holding 5 against a requirement of 3 passes and returns here.
                // Holding 2 against 3, or not holding the item at all, drops to the active
                // background below the switch.
                if (itemCount >= reqCount) {
                  c.Style.normal.background = c.Style.onFocused.background;
                  return GlobalVar.CONST_STR_NULL;
                }              
              }
            } break;

          case 1:
            {
              // The player value under data key 21026 is compared with the ITEM_MNF_REQ_IRON cost.
              // Equality passes, so 500 against 500 counts as enough.
              long gold = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21026);
              long reqGold = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_IRON", KeyValue);
              if (gold >= reqGold) {
                c.Style.normal.background = c.Style.onFocused.background;
                return GlobalVar.CONST_STR_NULL;
              }
              else {
                c.Style.normal.background = c.Style.active.background;
              }
            }
            break;
            
            case 2:
              {
                long itemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_STONE", KeyValue);
                if (itemID > 0) {
                  LanvoTra.PlayerData.ItemComponent playerItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(itemID);
                  if (playerItem != null) {
                    long itemCount = 0;
                    playerItem.GetData(22310, out itemCount);

                    long reqCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_COUNT", KeyValue);
                    if (itemCount >= reqCount) {
                      c.Style.normal.background = c.Style.onFocused.background;
                      return GlobalVar.CONST_STR_NULL;
                    }                   
                  }                                
                } 
                else {
                  // A stone column with no configured item counts as satisfied, so an unused slot
                  // is not shown as missing. Column 3 below follows the same rule.
                  c.Style.normal.background = c.Style.onFocused.background;
                  return GlobalVar.CONST_STR_NULL;
                }

              }break;
            
              case 3: {
                long itemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADD", KeyValue);
                if (itemID > 0) {
                  LanvoTra.PlayerData.ItemComponent playerItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(itemID);
                  if (playerItem != null) {
                    long itemCount = 0;
                    playerItem.GetData(22310, out itemCount);

                    long reqCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADDCOUNT", KeyValue);
                    if (itemCount >= reqCount) {
                      c.Style.normal.background = c.Style.onFocused.background;
                      return GlobalVar.CONST_STR_NULL;
                    }
                  }
                }
                else {
                  c.Style.normal.background = c.Style.onFocused.background;
                  return GlobalVar.CONST_STR_NULL;
                }
              } break;
        }

        // This fallback is reached by any column whose check failed, by a required item that is
        // absent from the inventory, and by a column outside 0–3.
        c.Style.normal.background = c.Style.active.background;
      }
      else {
        // A row key of zero or less also gets onFocused, which is the same look as a satisfied
        // slot.
        c.Style.normal.background = c.Style.onFocused.background;
      }
      return GlobalVar.CONST_STR_NULL;
    }

    //길드 제작 : 제작 시작 슬롯 아이템 상태(7m)
    private string Onxxx_5597_BOX_GainItemOver(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;

      // 레벨 체크
      long aguitLevel = CSVDataParser.Instance.GetCSVIntData("GaCraft", "GA_MNF_ITEM_GRADE", KeyVar);
      // The level is read from the GaCraft row chosen by the window key, and the requirement from
      // the Item row chosen by the slot key. The next two handlers use the same pair of lookups.
      long itemReqLv = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_MINELV", KeyValue);

      // 적합한 레벨인지            
      if (aguitLevel >= itemReqLv) {      
        // 재료 체크(무조건 1번째 슬롯만 체크)     
        if (!IsMakeItme(KeyValue, true)) { 
          // The active background is set only when the level passes and IsMakeItme(KeyValue, true)
          // returns false. Every other path in this handler ends on the focused background.
          c.Style.normal.background = c.Style.active.background;
          return GlobalVar.CONST_STR_NULL;
        }
        
        // 제작시작 버튼 on
        c.Style.normal.background = c.Style.focused.background;
      }
      else {
        // 제작시작 버튼 off
        c.Style.normal.background = c.Style.focused.background; 
      }
      
      return GlobalVar.CONST_STR_NULL;
    }
    //길드 제작 : 후보 슬롯 자물쇠 이미지
    private string Onxxx_5597_BOX_GainItemLock(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;

      // 레벨 체크
      long aguitLevel = CSVDataParser.Instance.GetCSVIntData("GaCraft", "GA_MNF_ITEM_GRADE", KeyVar);
      long itemReqLv = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_MINELV", KeyValue);

      // 적합한 레벨인지            
      if (aguitLevel >= itemReqLv) {
        // An equal level counts as enough. For example, a level of 3 against a requirement of 3
        // hides the lock, and 2 against 3 shows it.
        c.Visible = false;  // 제작가능 목록에 자물쇠 감춤
      } 
      else {
        c.Visible = true;
      }

      return GlobalVar.CONST_STR_NULL;
    }
    //길드 제작 : 후보 슬롯 공방 레벨
    private string Onxxx_5597_LBL_GainItemReqLv(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
        resultType = ScriptNameType.StringName;
        string rtLvTx = null;

        // 레벨 체크
        long aguitLevel = CSVDataParser.Instance.GetCSVIntData("GaCraft", "GA_MNF_ITEM_GRADE", KeyVar);
        long itemReqLv = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_MINELV", KeyValue);
      
        // 아이템 체크
        long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", KeyValue);
        // Rows of item type 70 ignore the level check. They show the held count, read from key
        // 22310, bottom-centred in the quality color, or return null with no restyle when the item
        // is not held.
        if ((int)itemType == 70) {          
          // 장비 아이템
          LanvoTra.PlayerData.ItemComponent playerItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(KeyValue);
          long itemCount = 0;
          if (playerItem != null) {
            playerItem.GetData(22310, out itemCount);

            c.Style.normal.textColor = CSItemBasicInfo.Instance.m_ItemColorOfQuality;
            c.Style.alignment = UnityEngine.TextAnchor.LowerCenter;
            rtLvTx = string.Empty + itemCount.ToString();
          }
        }
        else if (aguitLevel < itemReqLv) {
          // 공방 레벨이 낮으면
          rtLvTx = "공방Lv " + itemReqLv.ToString();
          c.Style.normal.textColor = CSItemBasicInfo.Instance.m_ItemColorOfLegend;
        }
        else {
          // 아이템 제작에 필요한 공방 레벨
          long itemReqUpLv = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", KeyValue);
          // The ITEM_REQ_UP_LV value appears only when it is above 10. At 10 or below the control
          // is hidden and null is returned, because rtLvTx is never set.
          if (itemReqUpLv > 10)
            rtLvTx = "Lv " + itemReqUpLv.ToString();
          else
            c.Visible = false;
        }

        return rtLvTx;
    }
    //길드 제작 : 보유 슬롯 공방 레벨
    private string Onxxx_5516_LBL_PrivateItemReqLv(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;
      string rtLvTx = null;

      long itemReqUpLv = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", KeyValue);
      // Here any positive ITEM_REQ_UP_LV is shown, so a value of 5 reads "Lv 5". Zero or less
      // hides the control and returns null.
      if (itemReqUpLv > 0)
        rtLvTx = "Lv " + itemReqUpLv.ToString();
      else
        c.Visible = false;
        
      return rtLvTx;
    }


    //----------------------------------------------------------------------------------------------------------------------------------
    // 길드 > 부산물 제련 : 화로 레벨
    private string Onxxx_5510_LBL_GDungeonLevel(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      Int64 agitIdx = 3;    //화로
      // Building index 3 is the furnace, and data key 24303 is its level. The following dungeon
      // handlers read the same pair directly.
      Int64 aguitLevel = GuildManager.Instance.GetAgitBldgDataInMyGuild(agitIdx, 24303);    // 현재 건물 화로 레벨
      return "Lv " + aguitLevel.ToString();
    }
    // 길드 > 부산물 제련 : 경험치 게이지
    private string Onxxx_5510_GAU_ExpGauge(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      Int64 agitIdx = 3;    //화로
      Int64 aguitLevel = GuildManager.Instance.GetAgitBldgDataInMyGuild(agitIdx, 24303);    // 현재 건물 화로 레벨
      Int64 itemCount = GuildManager.Instance.GetAgitBldgDataInMyGuild(agitIdx, 24304);    // 현재 건물 화로 경험치      

      // The required experience for the gauge comes from the GaLegacy row indexed by the current
      // furnace level.
      Int64 guageMax = CSVDataParser.Instance.GetCSVIntData("GaLegacy", "GA_LEGACY_REQEXP", aguitLevel);
      // When the experience lookup returns ErrorValue, the gauge is drawn as 0 of 2, which gives
      // an empty bar without a zero maximum.
      if (itemCount == GlobalVar.ErrorValue) {
        itemCount = 0;
        guageMax  = 2;
      }
      else if (itemCount >= guageMax) {
        // Experience at or above the table maximum raises the maximum to match. For example, 120
        // experience against a maximum of 100 is drawn as 120/120, a full bar.
        guageMax = itemCount;
      }
          
      // Only a BitGauge gets a bar, and its values are narrowed to int. Any other control type
      // gets null text.
      if (c is BitGauge) {
        return UpdateGaugeBar((BitGauge)c, out resultType, (int)itemCount, (int)guageMax);
      } 
      else {
        resultType = ScriptNameType.StringName;
        return null; 
      }
    }
    // 길드 > 부산물 제련 : 보유 포스
    private string Onxxx_5510_LBL_ForceSoul(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row)
    {
        resultType = ScriptNameType.StringName;

        Int64 agitIdx = 3;    //화로
        // Data key 24305 of the furnace building is formatted as currency.
        Int64 nValue = GuildManager.Instance.GetAgitBldgDataInMyGuild(agitIdx, 24305);    // 현재 건물 포스         
        return CSUtils.Instance.GetString_Currency(nValue);
    }
    // 길드 > 부산물 제련 : 배경색(Line01)
    private string Onxxx_5510_BOX_InGDungeonBack(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;

      BitWindow parentWindow = GetWindow(c);
      if (parentWindow != null) {
        Int64 agitIdx = 3;    //화로
        Int64 aguitLevel = GuildManager.Instance.GetAgitBldgDataInMyGuild(agitIdx, 24303);    // 현재 건물 화로 레벨
        // Row KeyValue is open when the furnace level is greater than it, so level 3 opens rows 0,
        // 1 and 2.
        if (aguitLevel > KeyValue) { // 개방된 층인지 체크
          Int64 curFloor = parentWindow.VarkeyValue;
          // The current floor is divided by ten with integer division. A VarkeyValue of 25 gives
          // 2, which lights rows 0–2. Hover is set together with normal so that hovering does not
          // bring back the other look.
          if (KeyValue <= (curFloor/10)) {
            c.Style.normal.background = c.Style.onNormal.background;
            c.Style.hover.background = c.Style.onHover.background;
            return GlobalVar.CONST_STR_NULL;
          }
        }
      }

      c.Style.normal.background = c.Style.focused.background;
      c.Style.hover.background = c.Style.focused.background;
      return GlobalVar.CONST_STR_NULL;
    }
    // 길드 > 부산물 제련 : 배경색(Line02)
    private string Onxxx_5510_BOX_InGDungeonSelect(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;

      // A row is highlighted as selected when the window key equals the row key.
      if (KeyVar == KeyValue)
        c.Style.normal.background = c.Style.active.background;
      else
        c.Style.normal.background = c.Style.focused.background;

      return GlobalVar.CONST_STR_NULL;
    }
    // 길드 > 부산물 제련 : 던전명
    private string Onxxx_5510_LBL_InGDungeonName(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      // The title string ID is the base ID plus the row key whether or not a window is found.
      // Without a window, the text color is left unchanged.
      BitWindow parentWindow = GetWindow(c);
      if (parentWindow != null) {
        Int64 agitIdx = 3;    //화로
        Int64 aguitLevel = GuildManager.Instance.GetAgitBldgDataInMyGuild(agitIdx, 24303);    // 현재 건물 화로 레벨
        // For example, at furnace level 3 with VarkeyValue 14, curHotel is 1. Row 0 is orange,
        // because it is below and is not row 2. Row 1 is green, because it is the current row. Row
        // 2 is red, because it is open but above the current row.
        if (aguitLevel > KeyValue) { // 개방된 층인지 체크
          Int64 curFloor = parentWindow.VarkeyValue;
          Int64 curHotel = curFloor/10;
          if (KeyValue < curHotel) {
            if ((aguitLevel-1) == KeyValue) // 최신 해금 층
              c.Style.normal.textColor = UnityEngine.Color.green;
            else
              c.Style.normal.textColor = CSColors.OrangeColor;
          } 
          else if (KeyValue == curHotel) {
            c.Style.normal.textColor = UnityEngine.Color.green;
          }
          else {
            c.Style.normal.textColor = CSColors.BrightRedColor;
          }
        }
        else {
          c.Style.normal.textColor = CSColors.BrightRedColor;                // 미개방층 컬러
        }
      }

      // 던전 타이틀 : 아래 층부터 표시함
      return StringManager.Instance.GetString_KR(3900790 + (int)KeyValue);
    }

    // 길드 > 부산물 제련 : 보스 문양
    private string Onxxx_5510_BOX_InGDunFloorBoss(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row)
    {
      resultType = ScriptNameType.ImageName;

      // 보스 타입 판단
      Int64 tPosType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", KeyValue);
      // TPOS_TYPE 3 marks the boss emblem, and the normal emblem below takes types under 3. A type
      // above 3 hides both emblems.
      if (tPosType == 3) {
 
        BitWindow parentWindow = GetWindow(c);
        if (parentWindow != null) {
          Int64 openCount = parentWindow.VarkeyValue;       // 개방된 모델 갯수     
          // The offset from the dungeon start is compared with the window's open count. For
          // example, a VarkeyValue of 4 shows emblems at offsets 0–3 and hides those from offset 4
          // on.
          Int64 tPosLv = (KeyValue - GlobalVar.CONST_GDUNGEON_TROOPS_START);
          if (tPosLv < openCount) {
            c.Visible = true;
            return GlobalVar.CONST_STR_NULL;
          }
        }
      }

      c.Visible = false;
      return GlobalVar.CONST_STR_NULL;
    }

    // 길드 > 부산물 제련 : 일반 문양
    private string Onxxx_5510_BOX_InGDunFloorNormal(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row)
    {
      resultType = ScriptNameType.ImageName;

      // 보스 타입 판단
      Int64 tPosType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", KeyValue);
      // This uses the same visibility rule as the boss emblem, but for lower position types.
      if (tPosType < 3) {
 
        BitWindow parentWindow = GetWindow(c);
        if (parentWindow != null) {
          Int64 openCount = parentWindow.VarkeyValue;       // 개방된 모델 갯수     
          Int64 tPosLv = (KeyValue - GlobalVar.CONST_GDUNGEON_TROOPS_START);
          if (tPosLv < openCount) {
            c.Visible = true;
            return GlobalVar.CONST_STR_NULL;
          }
        }
      }

      c.Visible = false;
      return GlobalVar.CONST_STR_NULL;
    }
    // 길드 > 부산물 제련 : 배경색(Line01)
    private string Onxxx_5510_BOX_InGDunFloorLock(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row)
    {
      resultType = ScriptNameType.ImageName;

      BitWindow parentWindow = GetWindow(c);
      if (parentWindow != null) {
        Int64 curFloor   = parentWindow.VarkeyValue;                                            // 현재 층
        Int64 itemIDx    = (KeyValue - GlobalVar.CONST_GDUNGEON_TROOPS_START);    
        Int64 agitLevel  = GuildManager.Instance.GetAgitBldgDataInMyGuild(3, 24303);    // 현재 건물 화로 레벨, 층계산
        // The tens digit of the offset is the floor. On an open floor, the lock shows only for
        // cells past the current floor, and on an unopened floor it always shows. For example, at
        // level 2 with a current floor of 12, offsets 15 and 25 show a lock and offset 8 hides it.
        if (agitLevel > (itemIDx/10)) {
          if (itemIDx > curFloor) {
            c.Visible = true;
            return GlobalVar.CONST_STR_NULL;
          }       
        } else {
          c.Visible = true;
          return GlobalVar.CONST_STR_NULL;
        }
      }

      c.Visible = false;
      return GlobalVar.CONST_STR_NULL;
    }
    /// <summary>
    /// This uses the same equality rule as InGDungeonSelect, applied to the individual floor cells.
    /// </summary>
    private string Onxxx_5510_BOX_InGDunFloorSelect(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row)
    {
      resultType = ScriptNameType.ImageName;

        // 길드 층별 배경
      if (KeyVar == KeyValue)
        c.Style.normal.background = c.Style.active.background;
      else
        c.Style.normal.background = c.Style.focused.background;

      return GlobalVar.CONST_STR_NULL;
    }
    // 길드 > 부산물 제련 : 진행중인 층 (KeyValue : TroopsPosition in DB)
    private string Onxxx_5510_BOX_InGDunFloorStay(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row)
    {
      resultType = ScriptNameType.ImageName;

      BitWindow parentWindow = GetWindow(c);
      if (parentWindow != null) {
        Int64 curFloor    = parentWindow.VarkeyValue;                                            // 현재 층
        Int64 itemIDx     = (KeyValue - GlobalVar.CONST_GDUNGEON_TROOPS_START);             
        Int64 agitLevel = GuildManager.Instance.GetAgitBldgDataInMyGuild(3, 24303);       // 현재 건물 화로 레벨, 층계산
        // On open floors, the current cell uses the on-state backgrounds, later cells use focused,
        // and earlier cells fall through to hidden. Cells on unopened floors show with the focused
        // background.
        if (agitLevel > (itemIDx/10)) {  
          if (itemIDx == curFloor) {
            c.Style.normal.background = c.Style.onNormal.background;
            c.Style.hover.background  = c.Style.onHover.background;          
            c.Visible = true;
            return GlobalVar.CONST_STR_NULL;
          }
          else if (itemIDx > curFloor) {
            c.Style.normal.background = c.Style.focused.background;
            c.Style.hover.background  = c.Style.focused.background;          
            c.Visible = true;
            return GlobalVar.CONST_STR_NULL;
          }
        } else {
          c.Style.normal.background = c.Style.focused.background;
          c.Style.hover.background  = c.Style.focused.background;          
          c.Visible = true;
          return GlobalVar.CONST_STR_NULL;
        }
      }

      c.Visible = false;
      return GlobalVar.CONST_STR_NULL;
    }    
    // 길드 > 부산물 제련 : 층수
    private string Onxxx_5510_LBL_InGDunFloor(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      BitWindow parentWindow = GetWindow(c);
      if (parentWindow != null) {
        Int64 curFloor    = parentWindow.VarkeyValue;                                     // 현재 층
        Int64 itemIDx     = (KeyValue - GlobalVar.CONST_GDUNGEON_TROOPS_START);
        Int64 agitLevel = GuildManager.Instance.GetAgitBldgDataInMyGuild(3, 24303);       // 현재 건물 화로 레벨, 층계산
        // The floor number is blanked with null for cells past the current floor and for cells on
        // unopened floors.
        if (agitLevel > (itemIDx/10)) {                                                                 
          if (itemIDx > curFloor)                                     
            return null;                                                                          
        } else {
          return null;                                                                            
        }
      }
      
      // The label is the 1-based position of the parent's name in the floor list. This is also
      // used when no window is found, since that case skips the checks above.
      return (GetIndexOf5510_TXT_GDunFloorList(c.Parent.name) + 1).ToString();
    }

    // 길드 > 부산물 제련 : 대표 얼굴 이미지
    private string Onxxx_5510_PIC_Cmd(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;

      // 대장 인덱스
      Int64 commanderIDx = CSVDataParser.Instance.GetCSVIntData("TroopsPosition" , "TPOS_GENERAL_CMD" , KeyValue);
      // A zero or negative commander index returns null, so the portrait stays empty.
      if (commanderIDx > 0) {
        return CSVDataParser.Instance.GetCSVData("Commander2" , "CMD_PORTRAIT_FR", commanderIDx);
      }

      return null;
    }
    // 길드 > 부산물 제련 : 대표 얼굴 Lv
    private string Onxxx_5510_LBL_CmdLv(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      // 내부테이블 층 레벨
      Int64 commanderLv = CSVDataParser.Instance.GetCSVIntData("TroopsPosition" , "TPOS_LV", KeyValue);     
      // The level comes from the position row itself, so a TPOS_LV of 7 reads "Lv. 7".
      return "Lv. " + commanderLv.ToString();
    }
    // 길드 > 부산물 제련 : 장비 안내 설명 1
    private string Onxxx_5510_LBL_NonDesc_01(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;
      return StringManager.Instance.GetString_KR(3900807); //현재 예비 또는 보유중인 장비를 등록해주세요.        
    }
    // 길드 > 부산물 제련 : 장비 안내 설명 2
    private string Onxxx_5510_LBL_NonDesc_02(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      Int64 curTpos = (KeyValue - GlobalVar.CONST_GDUNGEON_TROOPS_START);   // 클릭한 TroopsPosition IDX는 CurIdx*10 + 1,2,3...임
      // The clicked offset's tens digit is compared with the window key's tens digit. For example,
      // an offset of 23 against a KeyVar of 14 compares 2 with 1, so the message names floor
      // string 3900790 + 1.
      if ((curTpos/10) > (KeyVar/10)) { // 던전 미개방일 때, 층/레벨
        int agitCurUnlockLv = (int)(KeyVar/10);
        string rtStr = "(" + StringManager.Instance.GetString_KR(3900808);  // 해금필요...
        rtStr += StringManager.Instance.GetString_KR(3900790 + agitCurUnlockLv) + " ";  // 층
        rtStr += StringManager.Instance.GetString_KR(3900811) + ")";              // 투자필요  
        return rtStr;
      }
      else {      
        Int64 agitIdx = 3;
        Int64 curAguitLv = GuildManager.Instance.GetAgitBldgDataInMyGuild(agitIdx, 24303);    // 현재 건물 화로 레벨
        // When the window key's floor is at or past the furnace level, the message names the
        // furnace building from GaBldgList row 4 (agitIdx + 1) and the next level, so a furnace at
        // level 3 asks for "Lv 4".
        if ((KeyVar/10) >= curAguitLv) {
          string rtStr = "(" + StringManager.Instance.GetString_KR(3900808);
          rtStr += CSVDataParser.Instance.GetKoreanName("GaBldgList", "GA_BLD_BASE_NAME", agitIdx+1) + " ";   // 화로
          rtStr += "Lv " + (curAguitLv+1).ToString() + " ";
          rtStr += StringManager.Instance.GetString_KR(3900811) + ")";              // 투자필요        
          return rtStr;
        } 
        else { // 문양 아래 표시(몇층 해금필요..)
          // Otherwise the message names the TroopsPosition row at the dungeon start plus the
          // window key.
          Int64 tPosIdx = (GlobalVar.CONST_GDUNGEON_TROOPS_START + KeyVar);
          string rtStr = "(" + StringManager.Instance.GetString_KR(3900808);
          rtStr += CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", tPosIdx) + " ";   // label
          rtStr += StringManager.Instance.GetString_KR(3900199) + ")";                        // 해금필요       
          return rtStr; 
        }
      }
    }
    // 길드 > 부산물 제련 : 남은 장비 슬롯수/전체 장비 슬롯 수
    private string Onxxx_5510_LBL_LeftCount(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      // 현재 TroopPosition에서 얻는 어빌리티 밸류 : 남은 슬롯수
      long curSlot = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData((long)KeyValue, 22203L);     
      // 현재 TroopPosition에서 com use : 최대 슬롯수
      long LeftSlot = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_MAX_BATTLE", KeyValue);
      
      // The current count is the player value under key 22203 for this position, and the maximum
      // is TPOS_MAX_BATTLE, giving a result such as "label : 3/5".
      string rtStr = StringManager.Instance.GetString_KR(3900647) + " : ";   // 장비 이름 : ,
      rtStr += curSlot.ToString() + "/" + LeftSlot.ToString();

      return rtStr;
    }    
    // 길드 > 부산물 제련 : 나의 기록
    private string Onxxx_5510_LBL_MyRecordConts(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      // 전적 : TroopsPosition Text
      BitWindow parentWindow = GetWindow(c);
      if (parentWindow != null) {
        Int64 curFloor  = parentWindow.VarkeyValue;                                     // 현재 층
        // The current floor is treated as 1-based here, so a VarkeyValue of 1 maps to the first
        // row, CONST_GDUNGEON_TROOPS_START itself.
        Int64 tPosIdx = (GlobalVar.CONST_GDUNGEON_TROOPS_START + curFloor - 1);
        return CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", tPosIdx);
      }

      return null;
    }    

    // 길드 > 부산물 제련 : 버프 아이콘    
    private string Onxxx_5510_PIC_GainBuff(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.ImageName;
   
      // 버프 아이콘
      if (KeyValue > 0) {
        // The icon takes two lookups: the GWar row gives a PBuff index, and that PBuff row gives
        // the icon path.
        Int64 nIdx = CSVDataParser.Instance.GetCSVIntData("GWar" , "GWAR_OBJ_USEBUF", KeyValue);
        return CSVDataParser.Instance.GetCSVData("PBuff" , "PBUFF_ICON", nIdx);    
      }

      return null;
    }
    // 길드 > 부산물 제련 : 버프 설명 1
    private string Onxxx_5510_LBL_GainBuffDesc_01(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      // Only the three configured buff IDs have descriptions. Any other key returns null.
      if (KeyValue == GlobalVar.CONST_GDUNGEON_BUFFID_01) {     // 루비해방석
        return StringManager.Instance.GetString_KR(3900800);    // 화력 상승의 버프 발생
      } 
      else if (KeyValue == GlobalVar.CONST_GDUNGEON_BUFFID_02) {  // 사파이어해방석
        return StringManager.Instance.GetString_KR(3900801);      // 체간 상승의 버프 발생
      } 
      else if (KeyValue == GlobalVar.CONST_GDUNGEON_BUFFID_03) {   // 에메랄드해방석
        return StringManager.Instance.GetString_KR(3900802);      // 전 능력치 상승의 버프 발생
      }        

      return null;
    }
    // 길드 > 부산물 제련 : 버프 설명 2
    private string Onxxx_5510_LBL_GainBuffDesc_02(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;

      if (KeyValue > 0 && KeyVar > 0) {
        // KeyVar is read as a 1-based floor here, as in MyRecordConts, so both keys must be
        // positive for the text to be built.
        Int64 curTpos = GlobalVar.CONST_GDUNGEON_TROOPS_START + KeyVar - 1;  // TPOS_STRING IDX

        string rtStr = StringManager.Instance.GetString_KR(3900805);
        rtStr += CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", curTpos);   // Title
        rtStr += StringManager.Instance.GetString_KR(3900806);   // 위한 기원
        return rtStr;
      }

      return null;
    }
    // 길드 > 부산물 제련 : 현재 진행층 
    private string Onxxx_5510_LBL_CurFloor(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;
      
      // Keys below the dungeon start, including zero, keep whatever text the label already shows.
      if (KeyValue >= GlobalVar.CONST_GDUNGEON_TROOPS_START)
      {
        return CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING" , KeyValue);        
      }
      else {
        // The cast requires that c is a BitLabel on this path. A different control type would
        // throw InvalidCastException.
        BitLabel tempLabel = (BitLabel)c;
        return tempLabel.Text;
      }
    }
    // 길드 > 부산물 제련 : 내 보유 포스
    private string Onxxx_5510_LBL_CurMySpirit(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;
      
      long curItemNum = 0;
      // Item 60030 is looked up in the nation inventory. When it is not held, curItemNum stays
      // zero, so the label still gets a formatted "0".
      long curItemIdx = 60030;
      LanvoTra.PlayerData.ItemComponent playerItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(curItemIdx);
      if (playerItem != null) {
        playerItem.GetData(22310L, out curItemNum);    
      }
      return StringManager.Instance.GetString_KR(3900809) + CSUtils.Instance.GetString_Currency(curItemNum);   // 포스 솔
    }       
    // 길드 > 부산물 제련 : 현재 나의 자격
    private string Onxxx_5510_LBL_CurReqSpirit(BitControl c, Int64 KeyVar, Int64 KeyValue, out ScriptNameType resultType, int row) {
      resultType = ScriptNameType.StringName;
      
      long reqCount = 0;    
      // This uses the same start check as CurFloor. Keys below the start return the label's
      // existing text, also through a BitLabel cast.
      if (KeyValue >= GlobalVar.CONST_GDUNGEON_TROOPS_START) {      
        reqCount = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_REQ_GUILDSPRIIT", KeyValue);         
      }
      else {
        BitLabel tempLabel = (BitLabel)c;
        return tempLabel.Text;
      }
 
      return "(" + StringManager.Instance.GetString_KR(3900810) + CSUtils.Instance.GetString_Currency(reqCount) + ")";   // 출전 포스:
    }    
  }
}

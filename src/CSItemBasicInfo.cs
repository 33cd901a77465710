/*
 * Looks up item data and formats it for display. A singleton, created lazily, reads columns of the
 * "Item" CSV table through CSVDataParser and turns them into grade colours, category checks, fixed
 * cost tables and rich-text descriptions. Most checks are stateless switches over ItemType or
 * ItemGradeGlobalInfo. The only shared state is _itemPropertyList, filled once when Instance first
 * creates the object, which fixes the order in which stat columns are scanned and printed.
 * Description text starts in GetStringOfitemAbility, which uses ItemDescType bit flags to resolve
 * a template id, a player item or a trade item, appends basic stats, plus effects and the
 * description, and then resizes the owning window. GetStringOfPropertyVariation adds one item's
 * stats and subtracts another's to show the net change.
 */
using System;
using LanvoTra;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using MelbeTra;
using UnityEngine;
using System.Text.RegularExpressions;
using ItemGradeGlobalInfo = LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo;
using System.Text;

/// <summary>
/// 아이템 기본 스펙에 대한 클래스 정의 기본 속성들은 CSV에서 불어옴.
/// </summary>
public class CSItemBasicInfo
{
    private bool IsInit = false;

    /// <summary>
    /// 아이템 설명 타입
    /// </summary>
    public enum ItemDescType
    {
        // ITEM_DESCTYPE_XXX/XXX.csv, HANDLER_DESC.cs 수정 주의.
        DEFAULT = 0,
        /// <summary>
        /// Each single flag is a distinct power of two, so flags can be OR-ed into one request.
        /// Within a group, the bits choose the first basic value, the second basic value, the plus
        /// effects or the description text. The group decides how GetStringOfitemAbility resolves
        /// its id argument.
        /// </summary>
        ID_VALUEFIRST = 1,      // ID는 OriginID
        ID_VALUESECOND = 2,     // ID는 OriginID
        ID_DESC = 4,            // ID는 OriginID
        EID_VALUEFIRST = 8,     // EID는 FinanlID
        EID_VALUESECOND = 16,   // EID는 FinanlID
        EID_PLUSFIRST = 32,     // EID는 FinanlID
        EID_PLUSSECOND = 64,    // EID는 FinanlID
        EID_DESC = 128,         // EID는 FinanlID
        TRADE_VALUEFIRST = 256, // TRADE는 Trade Code for Search in Itempool
        TRADE_VALUESECOND = 512,    // TRADE는 Trade Code for Search in Itempool
        TRADE_PLUSFIRST = 1024,     // TRADE는 Trade Code for Search in Itempool
        TRADE_PLUSSECOND = 2048,    // TRADE는 Trade Code for Search in Itempool
        TRADE_DESC = 4096,          // TRADE는 Trade Code for Search in Itempool

        /// <summary>
        /// Composite masks built from the single flags: ID_ALL is 1|2|4 = 7, EID_ALL is
        /// 8|16|32|64|128 = 248 and TRADE_ALL is 256|512|1024|2048|4096 = 7936. IsContainType tests
        /// a requested type against these masks to pick the group.
        /// </summary>
        ID_VALUE = ID_VALUEFIRST | ID_VALUESECOND,
        EID_VALUE = EID_VALUEFIRST | EID_VALUESECOND,
        TRADE_VALUE = TRADE_VALUEFIRST | TRADE_VALUESECOND,

        EID_PLUSVALUE = EID_PLUSFIRST | EID_PLUSSECOND,
        TRADE_PLUSVALUE = TRADE_PLUSFIRST | TRADE_PLUSSECOND,

        ID_ALL = ID_VALUE | ID_DESC,
        EID_ALL = EID_VALUE | EID_PLUSVALUE | EID_DESC,
        TRADE_ALL = TRADE_VALUE | TRADE_PLUSVALUE | TRADE_DESC,
    }

    /// <summary>
    /// 상항 값에 대해서 평문 값으로 변경해서 배준. 단 base_value의 1/1000 단위의 값을 가지고 있고, CSV에 있음.
    /// </summary>
    public enum ItemPlusProperty
    {
        /// <summary>
        /// Values start at 1 and run consecutively, so ITEM_EQP_END is 19. UpdatePropertyVariation
        /// relies on this when it adds a stored plus type to ITEM_EQP_PATK. Each name's ToString()
        /// is also used as an Item CSV column name, so renaming a member changes which column is
        /// read.
        /// </summary>
        ITEM_EQP_PATK = 1,

        ITEM_EQP_HIT,

        ITEM_EQP_CRI,

        ITEM_EQP_PDEF,

        ITEM_EQP_CATK,

        ITEM_EQP_PDOD,

        ITEM_EQP_TDOD,

        ITEM_EQP_GRD,

        ITEM_EQP_TATK,

        ITEM_EQP_TDEF,

        ITEM_EQP_PDMG_COR,

        ITEM_EQP_TDMG_COR,

        ITEM_EQP_SPD,

        ITEM_EQP_CURE,

        ITEM_EQP_MAX_FORCE,

        ITEM_EQP_STR,

        ITEM_EQP_INT,

        ITEM_EQP_WIL,

        /// <summary>
        /// Not placed in _itemPropertyList. GetStringOfItemBasicProperty uses it as the "no
        /// replacement field" marker.
        /// </summary>
        ITEM_EQP_END
    };

    /// <summary>
    /// 아이템 등급별 색상 
    /// ItemColor.csv 참고.
    /// </summary>
    public readonly Color m_ItemColorOfGeneral = new Color(192F / 255F, 177F / 255F, 144F / 255F);
    /// <summary>
    /// Each channel is a byte divided by 255, so this green is about 0.369, 0.659, 0.310. The same
    /// RGB for each grade appears again in the two string groups below.
    /// </summary>
    public readonly Color m_ItemColorOfQuality = new Color(94F / 255F, 168F / 255F, 79F / 255F);
    public readonly Color m_ItemColorOfNamed = new Color(55F / 255F, 126F / 255F, 234F / 255F);
    public readonly Color m_ItemColorOfRare = new Color(248F / 255F, 179F / 255F, 58F / 255F);
    public readonly Color m_ItemColorOfLegend = new Color(224F / 255F, 48F / 255F, 61F / 255F);
    public readonly Color m_ItemColorOfSet = new Color(176F / 255F, 91F / 255F, 234F / 255F);
    public readonly Color m_ItemColorOfMix = new Color(255F / 255F, 40F / 255F, 190F / 255F);

    /// <summary>
    /// "{C RRGGBBAA}" colour tags, one per grade tier, holding the same RGB as the Color fields
    /// above with full alpha. When a grade's colour changes, all three groups must be edited
    /// together or the different UI paths will disagree.
    /// </summary>
    readonly public string m_ItemHexColorOfGeneral = "{C C0B190FF}";        // 일반
    readonly public string m_ItemHexColorOfQuality = "{C 5EA84FFF}";        // 고급
    readonly public string m_ItemHexColorOfNamed = "{C 377EEAFF}";          // 명품
    readonly public string m_ItemHexColorOfRare = "{C F8B33AFF}";           // 희귀
    readonly public string m_ItemHexColorOfLegend = "{C E0303DFF}";         // 전설
    readonly public string m_ItemHexColorOfSet = "{C B05BEAFF}";            // 유일
    readonly public string m_ItemHexColorOfMix = "{C FF28BEFF}";            // 신화


    /// <summary>
    /// Rich-text &lt;color=#rrggbbaa&gt; openers with the same per-grade colours. Callers append
    /// the text and a closing &lt;/color&gt; themselves.
    /// </summary>
    readonly public string m_ItemHexColorOfGeneralByhtml = "<color=#c0b190ff>";        // 일반
    readonly public string m_ItemHexColorOfQualityByhtml = "<color=#5ea84fff>";        // 고급
    readonly public string m_ItemHexColorOfNamedByhtml = "<color=#377eeaff>";          // 명품
    readonly public string m_ItemHexColorOfRareByhtml = "<color=#f8b33aff>";           // 희귀
    readonly public string m_ItemHexColorOfLegendByhtml = "<color=#e0303dff>";         // 전설
    readonly public string m_ItemHexColorOfSetByhtml = "<color=#b05beaff>";            // 유일
    readonly public string m_ItemHexColorOfMixByhtml = "<color=#ff28beff>";            // 신화

    /// <summary>
    /// Stat columns in the order they are scanned and printed: attack and defence first, then the
    /// percent-style stats, then the rest. The order differs from the enum's numeric order and
    /// decides which entry the description code sees first or last.
    /// </summary>
    List<ItemPlusProperty> _itemPropertyList = new List<ItemPlusProperty>();
    ///////////////
    // Singleton
    static CSItemBasicInfo instance = null;

    /// <summary>
    /// Public, so extra instances can be made with new. Such instances skip Init_ItemPropertyList
    /// and keep an empty list, so every list-driven scan on them finds no stats.
    /// </summary>
    public CSItemBasicInfo()
    {
    }

    /// <summary>
    /// Creates the shared object on first access and fills the property list in the same step, so
    /// every caller after that sees a populated list.
    /// </summary>
    public static CSItemBasicInfo Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSItemBasicInfo();
                // Must follow construction: GetItemBasicPropery, GetStringOfItemBasicProperty and
                // UpdatePropertyVariation all iterate this list.
                instance.Init_ItemPropertyList();
            }
            return instance;
        }
    }

    /// <summary>
    /// Clears the list first, so calling it again rebuilds the same 18 entries instead of adding
    /// duplicates.
    /// </summary>
    void Init_ItemPropertyList()
    {
        _itemPropertyList.Clear();

        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_PATK);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_TATK);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_PDEF);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_TDEF);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_MAX_FORCE);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_HIT);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_CRI);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_CATK);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_PDOD);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_TDOD);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_GRD);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_PDMG_COR);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_TDMG_COR);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_SPD);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_CURE);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_STR);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_INT);
        _itemPropertyList.Add(ItemPlusProperty.ITEM_EQP_WIL);
    }

    // 기본함수들 - 아이템 기본 정보 함수들
    // FieldType 기본 아이템 스펙 평문화 시키기        
    /// <summary>
    /// 아이템 유형별로 가져 오기.
    /// </summary>
    /// <returns></returns>
    public static ItemType GetItemType(long ItemID)
    {
        // Casts the raw ITEM_TYPE integer of the given row straight to ItemType, without a range
        // check. Several instance checks below call this static helper.
        return (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", ItemID);
    }

    /// <summary>
    /// 등급에 대한 색상 가져 오기
    /// </summary>
    /// <returns></returns>
    public Color GetItemGradeColor(long gradeNum)
    {
        // Grades are stored in tens, so integer division gives the tier. For example, 45 / 10 = 4
        // selects the rare colour, and 72 / 10 = 7 selects the mix colour.
        long state = gradeNum / 10;
        if (state >= 1 && state <= 7)
        {
            switch (state)
            {
                case 1:
                    return m_ItemColorOfGeneral;
                case 2:
                    return m_ItemColorOfQuality;
                case 3:
                    return m_ItemColorOfNamed;
                case 4:
                    return m_ItemColorOfRare;
                case 5:
                    return m_ItemColorOfLegend;
                case 6:
                    return m_ItemColorOfSet;
                case 7:
                    return m_ItemColorOfMix;
            }
        }

        // Grades below 10, 80 and above, and negative grades (such as -15 / 10 = -1) all fall back
        // to the general colour.
        return m_ItemColorOfGeneral;
    }

    /// <summary>
    /// 아이템 등급에 대한 색상 가져 오기
    /// </summary>
    /// <returns></returns>
    public Color GetItemColor(long OriginID)
    {
        // 아이템 등급에 따른 Color값 리턴
        long iGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", OriginID);
        // Reads the ITEM_GRADE column of the template row and reuses the tier mapping of
        // GetItemGradeColor.
        return GetItemGradeColor(iGrade);
    }

    /// <summary>
    /// 아이템 희귀도 컬러에 대한 문자열 리턴하기
    /// </summary>
    public string GetStrItemColorToHex(long OriginID)
    {
        // 아이템 등급에 따른 Color값 리턴
        long iGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", OriginID) / 10;

        // Same divide-by-ten tier rule as GetItemGradeColor, but returns the "{C ...}" tag form.
        // Out-of-range grades give the general tag.
        if (iGrade >= 1 && iGrade <= 7)
        {
            switch (iGrade)
            {
                case 1:
                    return m_ItemHexColorOfGeneral;
                case 2:
                    return m_ItemHexColorOfQuality;
                case 3:
                    return m_ItemHexColorOfNamed;
                case 4:
                    return m_ItemHexColorOfRare;
                case 5:
                    return m_ItemHexColorOfLegend;
                case 6:
                    return m_ItemHexColorOfSet;
                case 7:
                    return m_ItemHexColorOfMix;
            }
        }

        return m_ItemHexColorOfGeneral;
    }

    /// <summary>
    /// 아이템 희귀도 컬러에 대한 html 코드 리턴
    /// </summary>
    public string GetIndexOfRichTextColor(long grade)
    {
        // 아이템 등급에 따른 Color값 리턴
        long iGrade = grade / 10;

        // Takes the grade value itself rather than an item id. Tiers 1 to 7 map to the rich-text
        // tag, so grade 33 gives the "Named" opener and anything outside the range gives the
        // general one.
        if (iGrade >= 1 && iGrade <= 7)
        {
            switch (iGrade)
            {
                case 1:
                    return m_ItemHexColorOfGeneralByhtml;
                case 2:
                    return m_ItemHexColorOfQualityByhtml;
                case 3:
                    return m_ItemHexColorOfNamedByhtml;
                case 4:
                    return m_ItemHexColorOfRareByhtml;
                case 5:
                    return m_ItemHexColorOfLegendByhtml;
                case 6:
                    return m_ItemHexColorOfSetByhtml;
                case 7:
                    return m_ItemHexColorOfMixByhtml;
            }
        }

        return m_ItemHexColorOfGeneralByhtml;
    }

    /// <summary>
    /// 아이템 카테고리 컬러에 대한 리턴
    /// </summary>
    public long ConvertToItemColor(long gradeNum)
    {
        // Folds a ten-step grade (1 to 10) onto the shared grade enum in pairs: 1–2 general, 3–4
        // quality, 5–6 named, 7–8 rare, 9 legend, 10 mix. Set is never produced here, and anything
        // outside 1 to 10 is treated as general.
        if (gradeNum >= 1 && gradeNum <= 10)
        {
            switch (gradeNum)
            {
                case 1:
                case 2:
                    return (long)ItemGradeGlobalInfo.ItemGradeGI_General;
                case 3:
                case 4:
                    return (long)ItemGradeGlobalInfo.ItemGradeGI_Quality;
                case 5:
                case 6:
                    return (long)ItemGradeGlobalInfo.ItemGradeGI_Named;
                case 7:
                case 8:
                    return (long)ItemGradeGlobalInfo.ItemGradeGI_Rare;
                case 9:
                    return (long)ItemGradeGlobalInfo.ItemGradeGI_Legend;
                case 10:
                    return (long)ItemGradeGlobalInfo.ItemGradeGI_Mix;
                default:
                    return (long)ItemGradeGlobalInfo.ItemGradeGI_General;
            }
        }

        return (long)ItemGradeGlobalInfo.ItemGradeGI_General;
    }

    /// <summary>
    /// 아이템 카테고리 컬러에 대한 html 코드 리턴
    /// </summary>
    /// <param name="cmd_grade"></param>
    /// <returns></returns>
    public string GetString_HexColor_CmdGrade(long cmd_grade)
    {
        // Two-step lookup: the ten-step grade becomes a grade enum value, and its numeric value
        // then goes through the divide-by-ten tier switch of GetIndexOfRichTextColor.
        return GetIndexOfRichTextColor(ConvertToItemColor(cmd_grade));
    }

    /// <summary>
    /// 아이템 속성 창 최고 강화수치 표시 여부
    /// </summary>
    public bool IsView_MaxEnchant(ItemType itemType)
    {
        // Covers the same equipment types as IsStrengthenable, plus the cape, so a cape still
        // shows its enchant limit line even though it cannot be strengthened.
        switch (itemType)
        {
            case ItemType.ITEM_EQUIPMENT_WEAPON:
            case ItemType.ITEM_EQUIPMENT_ARMOR:
            case ItemType.ITEM_EQUIPMENT_ACC:
            case ItemType.ITEM_EQUIPMENT_VEHICLE:
            case ItemType.ITEM_EQUIPMENT_HELMET:
            case ItemType.ITEM_EQUIPMENT_CAPE:
            case ItemType.ITEM_EQUIPMENT_NATION:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// 강화 가능한 장비
    /// </summary>
    public bool IsStrengthenable(ItemType itemType)
    {
        // The cape is the only equipment type listed that returns false. Jewels and every other
        // type also return false through default.
        switch (itemType)
        {
            case ItemType.ITEM_EQUIPMENT_WEAPON:
            case ItemType.ITEM_EQUIPMENT_ARMOR:
            case ItemType.ITEM_EQUIPMENT_ACC:
            case ItemType.ITEM_EQUIPMENT_VEHICLE:
            case ItemType.ITEM_EQUIPMENT_NATION:
                return true;
            case ItemType.ITEM_EQUIPMENT_CAPE:
                return false;
            case ItemType.ITEM_EQUIPMENT_HELMET:          // 투구
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// 분해 가능한 장비 아이템
    /// </summary>
    public bool IsDecomposeMaterial(ItemType itemType)
    {
        // Narrower than IsStrengthenable: accessories and capes cannot be decomposed, while
        // weapons, armour, vehicles, helmets and nation weapons can.
        switch (itemType)
        {
            case ItemType.ITEM_EQUIPMENT_WEAPON:
            case ItemType.ITEM_EQUIPMENT_ARMOR:
            case ItemType.ITEM_EQUIPMENT_VEHICLE:
            case ItemType.ITEM_EQUIPMENT_HELMET:
            case ItemType.ITEM_EQUIPMENT_NATION:
                return true;
            case ItemType.ITEM_EQUIPMENT_CAPE:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// 보석 아이템
    /// </summary>
    public bool IsGem(ItemType itemType)
    {
        // True only for the six jewel colours. IsEquipable and IsAbleToSell list the same six
        // types inside their larger sets.
        switch (itemType)
        {
            case ItemType.ITEM_JEWEL_RED:                 // 왕보석(빨강)
            case ItemType.ITEM_JEWEL_GREEN:               // 왕보석(초록)
            case ItemType.ITEM_JEWEL_BLUE:                // 왕보석(파랑)
            case ItemType.ITEM_JEWEL_YELLOW:              // 왕보석(노랑)
            case ItemType.ITEM_JEWEL_PURPLE:              // 왕보석(보라)
            case ItemType.ITEM_JEWEL_WHITE:               // 왕보석(하양)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 착용 가능 아이템인지 체크.
    /// </summary>
    /// <returns></returns>
    public bool IsEquipable(ItemType itemType)
    {
        // Equipment slots plus all jewel colours count as wearable. Materials, consumables and
        // packages do not.
        switch (itemType)
        {
            case ItemType.ITEM_EQUIPMENT_WEAPON:          // 무기
            case ItemType.ITEM_EQUIPMENT_ARMOR:           // 갑옷
            case ItemType.ITEM_EQUIPMENT_ACC:             // 장신구
            case ItemType.ITEM_EQUIPMENT_VEHICLE:         // 승용물
            case ItemType.ITEM_EQUIPMENT_HELMET:          // 투구
            case ItemType.ITEM_EQUIPMENT_CAPE:            // 망토
            case ItemType.ITEM_JEWEL_RED:                 // 왕보석(빨강)
            case ItemType.ITEM_JEWEL_GREEN:               // 왕보석(초록)
            case ItemType.ITEM_JEWEL_BLUE:                // 왕보석(파랑)
            case ItemType.ITEM_JEWEL_YELLOW:              // 왕보석(노랑)
            case ItemType.ITEM_JEWEL_PURPLE:              // 왕보석(보라)
            case ItemType.ITEM_JEWEL_WHITE:               // 왕보석(하양)
            case ItemType.ITEM_EQUIPMENT_NATION:          // 국가귀속 무기
                return true;
        }
        return false;
    }

    /// <summary>
    /// 판매할수 있는 아이템인지 확인.
    /// </summary>
    public bool IsAbleToSell(long ItemID)
    {
        // Looks up the type from the CSV row first, then allows equipment, jewels, consumable
        // materials and packages. Any other type, including plain equipment material, cannot be
        // sold.
        switch (GetItemType(ItemID))
        {
            case ItemType.ITEM_EQUIPMENT_WEAPON:          // 무기
            case ItemType.ITEM_EQUIPMENT_ARMOR:           // 갑옷
            case ItemType.ITEM_EQUIPMENT_ACC:             // 장신구
            case ItemType.ITEM_EQUIPMENT_VEHICLE:         // 승용물
            case ItemType.ITEM_EQUIPMENT_HELMET:          // 투구
            case ItemType.ITEM_EQUIPMENT_CAPE:            // 망토
            case ItemType.ITEM_CONSUME_MATERIAL:          // 소비용 재료
            case ItemType.ITEM_PACKAGE:                   // 이벤트 박스
            case ItemType.ITEM_JEWEL_RED:                 // 왕보석(빨강)
            case ItemType.ITEM_JEWEL_GREEN:               // 왕보석(초록)
            case ItemType.ITEM_JEWEL_BLUE:                // 왕보석(파랑)
            case ItemType.ITEM_JEWEL_YELLOW:              // 왕보석(노랑)
            case ItemType.ITEM_JEWEL_PURPLE:              // 왕보석(보라)
            case ItemType.ITEM_JEWEL_WHITE:               // 왕보석(하양)
            case ItemType.ITEM_EQUIPMENT_NATION:          // 국가귀속 무기
                return true;
        }

        return false;
    }

    public bool isLockGemSlot(ItemType itemType)
    {
        switch (itemType)
        {
            case ItemType.ITEM_JEWEL_RED:                 // 왕보석(빨강)
            case ItemType.ITEM_JEWEL_GREEN:               // 왕보석(초록)
            case ItemType.ITEM_JEWEL_BLUE:                // 왕보석(파랑)
            case ItemType.ITEM_JEWEL_YELLOW:              // 왕보석(노랑)
            case ItemType.ITEM_JEWEL_PURPLE:              // 왕보석(보라)
            case ItemType.ITEM_JEWEL_WHITE:               // 왕보석(하양)
                return false;
        }

        return false;
    }

    /// <summary>
    /// 등급을 기준으로 유일 등급 이상만 판매 가능하게 체크 
    /// </summary>
    public bool IsAbleToMultiSellOfGrade(long itemID)
    {
        // Reads the grade column and casts it to the enum. Only rare, legend, mix and set grades
        // qualify; general, quality and named items are excluded from multi-sell.
        ItemGradeGlobalInfo itemGrade = (ItemGradeGlobalInfo)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
        switch (itemGrade)
        {
            case ItemGradeGlobalInfo.ItemGradeGI_Rare:
            case ItemGradeGlobalInfo.ItemGradeGI_Legend:
            case ItemGradeGlobalInfo.ItemGradeGI_Mix:
            case ItemGradeGlobalInfo.ItemGradeGI_Set:
                return true;
        }

        return false;
    }

    /// <summary>
    /// 아이템 타입이 소비용인지 체크
    /// </summary>
    public bool IsConsumables(ItemType ItemType)
    {
        // Both material kinds count as consumables here, while IsOverlapItemCounts accepts only
        // the consumable material type.
        switch (ItemType)
        {
            case ItemType.ITEM_EQUIPMENT_MATERIAL:  // 재료 
            case ItemType.ITEM_CONSUME_MATERIAL:    // 소비 재료 
                return true;
        }

        return false;
    }

    /// <summary>
    /// 아이템 중복 체크
    /// </summary>
    public bool IsOverlapItemCounts(ItemType ItemType)
    {
        // Only consumable materials are treated as stacking items whose counts overlap.
        switch (ItemType)
        {
            case ItemType.ITEM_CONSUME_MATERIAL:    // 소비 재료 
                return true;
        }

        return false;
    }

    /// <summary>
    /// 아이템 중복 체크
    /// </summary>
    public bool IsOverlapItemCounts(long itemID)
    {
        // Convenience overload: resolves the type from the Item CSV and applies the type-based
        // check.
        return IsOverlapItemCounts(GetItemType(itemID));
    }

    /// <summary>
    /// 만들기 재료 체크
    /// </summary>
    /// <returns></returns>
    public bool IsMatiralOfMakingItem(long originItemID)
    {
        // Hard-coded template ids 60034 through 60040 inclusive are the only crafting materials
        // recognised. Any other id returns false without consulting the CSV.
        if (originItemID == 60034
            || originItemID == 60035
            || originItemID == 60036)
        {
            return true;
        }

        if (originItemID == 60037
            || originItemID == 60038
            || originItemID == 60039)
        {
            return true;
        }

        if (originItemID == 60040)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 왕보석에서 파생되는 아이템인지
    /// </summary>
    public bool IsMaterialFromGem(long itemID)
    {
        // Only the two fixed template ids listed here count as jewel-derived materials.
        if (itemID == 60019 || itemID == 60200)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 강화에 대한 필요 실버량  - 금액 단위는 '원' 을 베이스로 계산을 한다.
    /// </summary>
    public int GetReqSilverChangePlusEffect(ItemGradeGlobalInfo itemGrade)
    {
        int iReqItem = 0;
        // Flat silver cost per grade for changing a plus effect. Rare and set share 60000, legend
        // and mix share 180000, and an unmatched grade gives 0.
        switch (itemGrade)
        {
            case ItemGradeGlobalInfo.ItemGradeGI_General:
                {
                    iReqItem = 5000;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Quality:
                {
                    iReqItem = 10000;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Named:
                {
                    iReqItem = 20000;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Rare:
            case ItemGradeGlobalInfo.ItemGradeGI_Set:
                {
                    iReqItem = 60000;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Legend:
            case ItemGradeGlobalInfo.ItemGradeGI_Mix:
                {
                    iReqItem = 180000;
                }
                break;
            default:
                break;
        }

        // 아이템 타입에 따른 덧셈값
        return iReqItem;
    }

    /// <summary>
    /// 강화에 대한 필요 실버량  - 금액 단위는 '원' 을 베이스로 계산을 한다.
    /// </summary>
    public int GetReqGoldChangePlusEffect(ItemGradeGlobalInfo itemGrade, int Option)
    {
        int iReqItem = 0;

        // Option selects one of two price tables, and any option other than 1 or 2 returns 0. For
        // example, option 2 with a named item costs 15, while option 1 with the same item costs 6.
        if (Option == 1)
        {
            switch (itemGrade)
            {
                case ItemGradeGlobalInfo.ItemGradeGI_General:
                    {
                        iReqItem = 2;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Quality:
                    {
                        iReqItem = 4;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Named:
                    {
                        iReqItem = 6;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Rare:
                case ItemGradeGlobalInfo.ItemGradeGI_Set:
                    {
                        iReqItem = 8;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Legend:
                    {
                        iReqItem = 10;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Mix:
                    {
                        iReqItem = 12;
                    }
                    break;
                default:
                    break;
            }
        }
        else if (Option == 2)
        {
            switch (itemGrade)
            {
                case ItemGradeGlobalInfo.ItemGradeGI_General:
                    {
                        iReqItem = 5;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Quality:
                    {
                        iReqItem = 10;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Named:
                    {
                        iReqItem = 15;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Rare:
                case ItemGradeGlobalInfo.ItemGradeGI_Set:
                    {
                        iReqItem = 20;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Legend:
                    {
                        iReqItem = 25;
                    }
                    break;
                case ItemGradeGlobalInfo.ItemGradeGI_Mix:
                    {
                        iReqItem = 30;
                    }
                    break;
                default:
                    break;
            }
        }

        // 아이템 타입에 따른 덧셈값
        return iReqItem;
    }

    /// <summary>
    /// 강화 시킬 아이템 등록 - 금액 단위는 '원' 을 베이스로 계산을 한다.
    /// </summary>
    public int GetReqGoldInitStrengthItem(ItemGradeGlobalInfo itemGrade)
    {
        int iReqItem = 0;

        // Gold needed to register an item for strengthening, rising from 10 for general to 250 for
        // mix. Rare and set share 80, and an unmatched grade gives 0.
        switch (itemGrade)
        {
            case ItemGradeGlobalInfo.ItemGradeGI_General:
                {
                    iReqItem = 10;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Quality:
                {
                    iReqItem = 20;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Named:
                {
                    iReqItem = 40;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Rare:
            case ItemGradeGlobalInfo.ItemGradeGI_Set:
                {
                    iReqItem = 80;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Legend:
                {
                    iReqItem = 200;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Mix:
                {
                    iReqItem = 250;
                }
                break;
            default:
                break;
        }


        // 아이템 타입에 따른 덧셈값
        return iReqItem;
    }

    /// <summary>
    /// 강화 베이직값
    /// </summary>
    public int GetBasicValOfStrength(ItemGradeGlobalInfo itemGrade)
    {
        // Starts at 5 so that an unexpected grade still yields a usable multiplier. The known
        // grades map to squares: 1, 4, 9, 16 (rare and set), 25 and 36.
        int grade = 5;
        switch (itemGrade)
        {
            case ItemGradeGlobalInfo.ItemGradeGI_General:
                {
                    grade = 1;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Quality:
                {
                    grade = 4;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Named:
                {
                    grade = 9;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Rare:
            case ItemGradeGlobalInfo.ItemGradeGI_Set:
                {
                    grade = 16;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Legend:
                {
                    grade = 25;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Mix:
                {
                    grade = 36;
                }
                break;
            default:
                {
                    // The grade is logged only when CSUtils.IsDebug() is true; the default of 5 is
                    // returned either way.
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("CriticalError 아이템 grade이 잘못 들어 갔음 " + itemGrade);
                    }
                }
                break;
        }

        return grade;
    }

    /// <summary>
    /// 보석 분해 은 - 금액 단위는 '원' 을 베이스로 계산을 한다.
    /// </summary>
    public long GetReqGoldDecomposeJewel(long itemTID)
    {
        long cost = 0;
        // Both the grade and the ITEM_MYTH_GRADE column are read from the template row. The myth
        // grade affects the cost only for mix-grade jewels.
        ItemGradeGlobalInfo itemGrade = (ItemGradeGlobalInfo)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemTID);
        long mythGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", itemTID);
        switch (itemGrade)
        {
            case ItemGradeGlobalInfo.ItemGradeGI_General:
                {
                    cost = 1;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Quality:
                {
                    cost = 3;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Named:
                {
                    cost = 6;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Rare:
                {
                    cost = 13;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Legend:
                {
                    cost = 27;
                }
                break;
            case ItemGradeGlobalInfo.ItemGradeGI_Mix:
                {
                    // Mix jewels cost 72 at myth grade 1 and 144 at myth grade 2. Every other myth
                    // value, including 0, costs 288. The set grade is not listed, so it goes to
                    // default and costs 0.
                    if (mythGrade == 1)
                    {
                        cost = 72;
                    }
                    else if (mythGrade == 2)
                    {
                        cost = 144;
                    }
                    else
                    {
                        cost = 288;
                    }
                }
                break;
            default:
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("CriticalError 아이템 grade이 잘못 들어 갔음 " + itemGrade);
                    }
                }
                break;
        }

        return cost;
    }

    /// <summary>
    /// 강화 은 비용 단위는 '원' 을 베이스로 계산을 한다. 이전 강화 개념으로서 일단 공용 함수로 사용한다.
    /// </summary>
    /// <returns></returns>
    public long GetACCReqSilverOnStrengthenItem(long EnchangeLv, ItemGradeGlobalInfo itemGrade)
    {
        long totalSliver = 0;
        // Accumulates the per-level cost for each level from 0 up to EnchangeLv - 1, so a level of
        // 0 or below returns 0. For example, a general item at EnchangeLv 2 costs 60 + 60 = 120.
        for (int iIndex = 0; iIndex < EnchangeLv; iIndex++)
        {
            totalSliver += GetStrengthItemSilverValue(itemGrade, iIndex);
        }
        return totalSliver;
    }

    /// <summary>
    /// 강화 골드는 비용 단위는 '원' 을 베이스로 멜 플러스 계산에도 쓰인다
    /// </summary>
    /// <returns></returns>
    public long GetStrengthItemSilverValue(ItemGradeGlobalInfo itemGrade, long CurLevel)
    {
        // Works with the 1-based level. For CurLevel 0 the formula uses level 1.
        float fLevel = CurLevel + 1;
        int basicVal = GetBasicValOfStrength(itemGrade);
        // The quadratic term level²/200 is raised to at least 0.48. That floor holds for levels 1
        // to 9, because 9² / 200 = 0.405; level 10 gives 0.5 and from there the curve grows.
        float result = (fLevel * fLevel) / 200f;
        if (result < 0.48)
        {
            result = 0.48f;
        }
        // The product is truncated to int before multiplying by 3. For example, general at
        // CurLevel 0 gives (20 + 1 * 0.48) * 1 = 20.48 → 20 → 60, and rare at CurLevel 9 gives (20
        // + 10 * 0.5) * 16 = 400 → 1200.
        int iValue = (int)((20.0 + (fLevel * result)) * basicVal) * 3;
        return iValue;
    }

    /// <summary>
    /// 길드 기지 재료 분해 스킵 골드 비용
    /// </summary>
    public long GetReqGoldByGAgitDecomposeSkip(long itemID)
    {
        // The grade comes from the template row. Rare and set share the price of 10, and any grade
        // not listed costs 0.
        ItemGradeGlobalInfo itemGrade = (ItemGradeGlobalInfo)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
        switch (itemGrade)
        {
            case ItemGradeGlobalInfo.ItemGradeGI_General:
                {
                    return 1;
                }
            case ItemGradeGlobalInfo.ItemGradeGI_Quality:
                {
                    return 2;
                }

            case ItemGradeGlobalInfo.ItemGradeGI_Named:
                {
                    return 5;
                }
            case ItemGradeGlobalInfo.ItemGradeGI_Rare:
            case ItemGradeGlobalInfo.ItemGradeGI_Set:
                {
                    return 10;
                }
            case ItemGradeGlobalInfo.ItemGradeGI_Legend:
                {
                    return 50;
                }
            case ItemGradeGlobalInfo.ItemGradeGI_Mix:
                {
                    return 100;
                }
        }
        return 0;
    }

    /// <summary>
    /// 길드 기지 재료 제작 스킵 골드 비용
    /// </summary>
    public long GetReqGoldByGAgitMakingSkip(long itemID)
    {
        ItemGradeGlobalInfo itemGrade = (ItemGradeGlobalInfo)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
        // Relies on the numeric order of the grade enum: every grade whose value is at most that
        // of set costs 100, and all higher values cost 200.
        if (itemGrade <= ItemGradeGlobalInfo.ItemGradeGI_Set)
        {
            return 100;
        }
        return 200;
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        if (!IsInit)
        {
            IsInit = true;
        }
    }

    /// <summary>
    /// MaxPoint 가져오기 테스트 용도
    /// </summary>
    public long GetItemBasicPropery(long itemID)
    {
        // Scans every listed stat column of the template row and keeps overwriting lOption. The
        // result is therefore the enum number of the last column in _itemPropertyList order with a
        // positive value, or 0 if none is positive.
        CSVStream csvData = CSVDataParser.Instance.GetCSVTable("Item");
        long lOption = 0;
        for (int i = 0, count = _itemPropertyList.Count; i < count; ++i)
        {
            ItemPlusProperty filedType = _itemPropertyList[i];
            long iVal = csvData.GetIntData(itemID.ToString(), filedType.ToString());
            if (iVal > 0)
            {
                lOption = (int)filedType;
            }
        }

        csvData = null;
        return lOption;
    }

    /// <summary>
    /// 보석 제련 금액
    /// </summary>
    public long GetChangeGemGold(LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo itemGrade, long item_myth_grade)
    {
        // Jewel refining price per grade. The set grade and unknown grades fall through to 0.
        switch (itemGrade)
        {
            case ItemGradeGlobalInfo.ItemGradeGI_General:
                {
                    return 5;
                }
            case ItemGradeGlobalInfo.ItemGradeGI_Quality:
                {
                    return 10;
                }

            case ItemGradeGlobalInfo.ItemGradeGI_Named:
                {
                    return 20;
                }
            case ItemGradeGlobalInfo.ItemGradeGI_Rare:
                {
                    return 40;
                }
            case ItemGradeGlobalInfo.ItemGradeGI_Legend:
                {
                    return 100;
                }
            case ItemGradeGlobalInfo.ItemGradeGI_Mix:
                {
                    // Mix jewels cost 100 while the myth grade is below 5, and 300 from myth grade
                    // 5 upward.
                    if (item_myth_grade < 5)
                    {
                        return 100;
                    }
                    else
                    {
                        return 300;
                    }
                }
        }
        return 0;
    }

    /// <summary>
    /// +효과 기본 베이스를 가져옴
    /// </summary>
    int GetItemPlusEffectBasicValue(long itemGrade)
    {
        // Takes the grade as a long and compares it with the enum values cast to long. Any grade
        // that matches none of them yields 0, which GetMaxPlusValueOfItem later raises to its
        // minimum of 1.
        switch (itemGrade)
        {
            case (long)ItemGradeGlobalInfo.ItemGradeGI_General:
                return 2;

            case (long)ItemGradeGlobalInfo.ItemGradeGI_Quality:
                return 7;

            case (long)ItemGradeGlobalInfo.ItemGradeGI_Named:
                return 15;

            case (long)ItemGradeGlobalInfo.ItemGradeGI_Rare:
            case (long)ItemGradeGlobalInfo.ItemGradeGI_Set:
                return 25;

            case (long)ItemGradeGlobalInfo.ItemGradeGI_Legend:
                return 35;

            case (long)ItemGradeGlobalInfo.ItemGradeGI_Mix:
                return 50;
        }
        return 0;
    }

    /// <summary>
    /// 아이템 최대 강화 횟수
    /// ITEM_LIMIT_ENCHANT
    /// </summary>
    public long GetMaxEnchantLevelOfItem(LanvoTra.PlayerData.ItemComponent item)
    {
        long sprNO;
        // The value read here is used as the Item table row for the enchant limit.
        item.GetData(22303, out sprNO);

        long transcendLv;
        item.GetData(22313, out transcendLv);

        // Base limit from ITEM_LIMIT_ENCHANT, then scaled by transcend level with integer math.
        // For a base of 20, level 1 adds 20 / 2 = 10 for a total of 30, and level 2 or higher adds
        // 20 * 80 / 100 = 16 for a total of 36.
        long maxEnchant = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_LIMIT_ENCHANT", sprNO);

        if (transcendLv >= 2)
        {
            maxEnchant += (maxEnchant * 80) / 100;
        }
        else if (transcendLv >= 1)
        {
            maxEnchant += (maxEnchant / 2);
        }        

        return maxEnchant;
    }

    /// <summary>
    /// +효과 최대 수치
    /// </summary>
    public float GetMaxPlusValueOfItem(LanvoTra.PlayerData.ItemComponent item, long itemGrade, ItemPlusEffectVarType plusType)
    {
        // Both values read from the item decide the result: the first selects the template row for
        // type and required level, the second the transcend bonus.
        long sprNO;
        item.GetData(22303, out sprNO);

        long transcendLv;    
        item.GetData(22313, out transcendLv);        

        ItemType itemType = (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", sprNO);
        long itemReqLvUp = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", sprNO);

        // Required levels 101 to 110 all count as 110, so every item in that band gets the same
        // cap. Levels of 100 or lower, and above 110, are used unchanged.
        if (itemReqLvUp > 100 && itemReqLvUp <= 110)
            itemReqLvUp = 110;

        float iReqLvUp = itemReqLvUp;
        // The grade base value from GetItemPlusEffectBasicValue is multiplied by the required
        // level and by a per-type, per-stat factor. For example, a rare weapon (base 25) at level
        // 110 with physical attack gives 25 * 110 * 0.1 = 275.
        float iResult = GetItemPlusEffectBasicValue(itemGrade);
        float result = 0;

        // Item types not listed here, and plus types missing from a type's inner switch, leave
        // result at 0. After the final adjustment they return the minimum of 1.
        switch (itemType)
        {
            case ItemType.ITEM_EQUIPMENT_WEAPON:         // 무기 아이템 타입
            case ItemType.ITEM_EQUIPMENT_NATION:        // 국가 귀속 무기
                {
                    switch (plusType)
                    {
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_T_ATTACK:
                            result = iResult * iReqLvUp * 0.1f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_ATTACK:
                            result = iResult * iReqLvUp * 0.1f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_ACCURACY:
                            result = iResult * iReqLvUp * 0.05f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_CRITICAL:
                            result = iResult * iReqLvUp * 0.05f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_COUNTER:
                            result = iResult * iReqLvUp * 0.05f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_MaxForce:
                            result = iResult * iReqLvUp * 0.1f;
                            break;
                        default:
                            break;
                    }
                }
                break;

            case ItemType.ITEM_EQUIPMENT_ARMOR:          // 방어구 아이템 타입
                {
                    switch (plusType)
                    {
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_DEFFECE:
                            result = iResult * iReqLvUp * 0.1f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_DODGE:
                            result = iResult * iReqLvUp * 0.05f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_GUARD:
                            result = iResult * iReqLvUp * 0.05f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_MaxForce:
                            result = iResult * iReqLvUp * 0.1f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_CURE:
                            result = iResult * iReqLvUp * 0.05f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_CRITICALDAMAGE:
                            result = iResult * iReqLvUp * 0.05f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_T_CRITICALDAMAGE:
                            result = iResult * iReqLvUp * 0.05f;
                            break;
                        default:
                            break;
                    }
                }
                break;

            case ItemType.ITEM_EQUIPMENT_ACC:                // 악세사리 아이템 타입
                {
                    switch (plusType)
                    {
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_T_DEFFECE:
                            result = iResult * iReqLvUp * 0.1f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_MaxForce:
                            result = iResult * iReqLvUp * 0.1f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_T_DODGE:
                            result = iResult * iReqLvUp * 0.05f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_SPEED:
                            // Speed uses a factor ten times smaller than the other 0.05 stats, so
                            // its cap stays small. A legend accessory at level 100 gives 35 * 100
                            // * 0.005 = 17.5.
                            result = iResult * iReqLvUp * 0.005f;
                            break;
                        default:
                            break;
                    }
                }
                break;

            // Vehicles and helmets share one table with lower factors than the weapon, armour and
            // accessory tables (0.07 and below).
            case ItemType.ITEM_EQUIPMENT_VEHICLE:        // 탈것 아이템 타입
            case ItemType.ITEM_EQUIPMENT_HELMET:         // 투구 아이템 타입 
                {
                    switch (plusType)
                    {
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_ATTACK:
                            result = iResult * iReqLvUp * 0.07f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_T_ATTACK:
                            result = iResult * iReqLvUp * 0.07f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_DEFFECE:
                            result = iResult * iReqLvUp * 0.07f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_T_DEFFECE:
                            result = iResult * iReqLvUp * 0.07f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_MaxForce:
                            result = iResult * iReqLvUp * 0.07f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_CRITICAL:
                            result = iResult * iReqLvUp * 0.035f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_DODGE:
                            result = iResult * iReqLvUp * 0.025f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_T_DODGE:
                            result = iResult * iReqLvUp * 0.025f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_ACCURACY:
                            result = iResult * iReqLvUp * 0.035f;
                            break;
                        case ItemPlusEffectVarType.ITEM_PLUS_TYPE_P_COUNTER:
                            result = iResult * iReqLvUp * 0.035f;
                            break;
                        default:
                            break;
                    }
                }
                break;
        }        

        // Transcend level 1 adds half and level 2 adds 80 percent. Other levels, including 3 and
        // above, get no bonus here, unlike GetMaxEnchantLevelOfItem, which uses >= 2.
        if (transcendLv == 1)
        {
            result += result / 2;
        } else if (transcendLv == 2)
        {
            result += result * 80 / 100;
        }

        // Subtracts one and then floors at 1. Continuing the weapon example with transcend level
        // 1: 275 → 412.5 → 411.5 → floor 411.
        result -= 1;

        return Mathf.Floor(Mathf.Max(result, 1));
    }

    /// <summary>
    /// 강화량에 따라 속성이 달라지는지 체크
    /// </summary>    
    public bool IsAddableEnhancedValue(ItemPlusProperty field)
    {
        // Only these five base stats grow with enchant level. The description and variation code
        // add ITEM_ADD_ENCHANT × enchant level to them and to no other stat.
        switch (field)
        {
            // 강화 필드
            case ItemPlusProperty.ITEM_EQP_TATK:
                return true;
            case ItemPlusProperty.ITEM_EQP_TDEF:
                return true;
            case ItemPlusProperty.ITEM_EQP_PATK:
                return true;
            case ItemPlusProperty.ITEM_EQP_PDEF:
                return true;
            case ItemPlusProperty.ITEM_EQP_MAX_FORCE:
                return true;
            default:
                break;
        }

        return false;
    }

    public bool IsPercentValue(ItemPlusProperty field)
    {
        // These six stats are stored in thousandths and shown as percentages. All the percent
        // formatting code branches on this test.
        switch (field)
        {
            case ItemPlusProperty.ITEM_EQP_HIT:
            case ItemPlusProperty.ITEM_EQP_CRI:
            case ItemPlusProperty.ITEM_EQP_CATK:
            case ItemPlusProperty.ITEM_EQP_PDOD:
            case ItemPlusProperty.ITEM_EQP_TDOD:                
            case ItemPlusProperty.ITEM_EQP_CURE:
                return true;
        }

        return false;
    }

    public long GetExpectedEnchantValue(long CurEnchantValue)
    {
        // Integer half of the current value, truncated: 7 becomes 3 and 1 becomes 0.
        return CurEnchantValue * 50 / 100;
    }

    bool GetItemPropertyPercentValue(ItemPlusProperty type, float originValue, out float value)
    {
        // 소수점 2자리 문제. 1/1000의 단위로 저장되므로 0.001 단위로 반 올림 발생또, 10의 배수로 사용됨.
        value = originValue;
        if (IsPercentValue(type))
        {
            // Thousandths × 100 / 1000 means dividing by ten. For example, 125 becomes 12.5, which
            // is later printed as "12.5%". Non-percent stats return false with value left equal to
            // the input.
            value = (value / 1000.0f) * 100.0f;
            return true;
        }

        return false;
    }
    
    void GetStringOfItemPropertyPercentValue(long type, long value, ref StringBuilder strB)
    {
        // Writes "name : +value", where the name comes from the IPP_KORNAME column of the
        // ItemPlusProperty table keyed by the numeric type. Percent stats print with one decimal
        // and a percent sign; others print the raw integer.
        strB.Append(CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", type));        
        strB.Append(" : +");

        float valueP = 0;
        if (GetItemPropertyPercentValue((ItemPlusProperty)type, value, out valueP))
        {
            strB.AppendFormat("{0:F1}", valueP);

            strB.Append("%");
        }
        else
        {
            strB.Append(value.ToString());
        }                
    }

    public string GetTextItemOption(long beforeType, long beforeVal, long afterType, long afterValue)
    {
        // Builds "label[old option] -> [new option]". Each side is formatted independently, so the
        // old and new types may differ.
        StringBuilder strB = new StringBuilder(512);
        strB.Append(StringManager.Instance.GetString_KR(3900472));
        strB.Append("[");
        GetStringOfItemPropertyPercentValue(beforeType, beforeVal, ref strB);
        strB.Append("]");
        strB.Append(" -> ");
        strB.Append("[");
        GetStringOfItemPropertyPercentValue(afterType, afterValue, ref strB);
        strB.Append("]");
        
        return strB.ToString();
    }

    void GetStringOfItemBasicProperty(ItemDescType type, ItemType itemType, long fin_item_id, long fin_item_cur_enchant, ref StringBuilder strB)
    {
        Dictionary<ItemPlusProperty, long> itemValueDic = new Dictionary<ItemPlusProperty, long>();

        // Accessories always show the TDEF line and helmets the MAX_FORCE line first. For other
        // types, the column named ITEM_EQP_END is queried and added only if positive.
        ItemPlusProperty compRepType = ItemPlusProperty.ITEM_EQP_END;
        if (itemType == ItemType.ITEM_EQUIPMENT_ACC)
        {
            compRepType = ItemPlusProperty.ITEM_EQP_TDEF;            
        }
        else if (itemType == ItemType.ITEM_EQUIPMENT_HELMET)
        {
            compRepType = ItemPlusProperty.ITEM_EQP_MAX_FORCE;
        }

        long val_1 = CSVDataParser.Instance.GetCSVIntData("Item", compRepType.ToString(), fin_item_id);
        if (val_1 > 0)
        {
            // Added before the loop so it is the first key enumerated from the dictionary.
            itemValueDic.Add(compRepType, val_1);
        }

        CSVStream csvData = CSVDataParser.Instance.GetCSVTable("Item");

        for (int i = 0, count = _itemPropertyList.Count; i < count; ++i)
        {
            ItemPlusProperty fieldType = _itemPropertyList[i];

            // Skipping the replacement field prevents a second Add for the same key, which would
            // throw ArgumentException once it has already been inserted.
            if (compRepType == fieldType)
                continue;

            // TDMG_COR is never listed among the basic stats; GetStringOfPropertyVariation omits
            // it the same way.
            if (fieldType == ItemPlusProperty.ITEM_EQP_TDMG_COR)
                continue;

            long val = csvData.GetIntData(fin_item_id.ToString(), fieldType.ToString());
            if (val > 0)
            {
                itemValueDic.Add(fieldType, val);
            }
        }

        // When exactly a VALUEFIRST type is requested and more than one stat exists, the last key
        // enumerated is dropped. For example, an accessory with TDEF and HIT keeps TDEF.
        if (itemValueDic.Count > 1 && IsVlaueFirst(type))
        {
            ItemPlusProperty removeKey = ItemPlusProperty.ITEM_EQP_END;
            foreach (ItemPlusProperty key in itemValueDic.Keys)
            {
                removeKey = key;
            }
            itemValueDic.Remove(removeKey);
        }

        // When exactly a VALUESECOND type is requested, the first key enumerated is removed
        // instead, which leaves the remaining stats. A combined mask such as ID_VALUE matches
        // neither check and keeps everything.
        if (itemValueDic.Count > 1 && IsVlaueSecond(type))
        {
            ItemPlusProperty removeKey = ItemPlusProperty.ITEM_EQP_END;
            foreach (ItemPlusProperty key in itemValueDic.Keys)
            {
                removeKey = key;
                break;
            }
            itemValueDic.Remove(removeKey);
        }

        int curCount = 0;
        int maxCount = itemValueDic.Count;

        foreach (ItemPlusProperty fieldType in itemValueDic.Keys)
        {
            long value = itemValueDic[fieldType];

            long enchant_val = 0;
            long val_2 = 0;

            if (value > 0)
            {
                // The per-level enchant bonus is read for every stat, but it is added only to the
                // five enchant-scaled stats and only when the item is enchanted. For example, base
                // 100, bonus 5 and enchant 3 show 115(100 +15).
                long addEnhanceVal = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_ADD_ENCHANT", fin_item_id);                
                bool isAddableEnhancedVal = IsAddableEnhancedValue(fieldType);

                if (fin_item_cur_enchant > 0 && isAddableEnhancedVal)
                {
                    enchant_val = addEnhanceVal * fin_item_cur_enchant;
                    val_2 = value + enchant_val;
                }
                else
                {
                    val_2 = value;
                }

                strB.Append(CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", (long)fieldType));
                strB.Append(" ");

                float percentV;
                // Percent stats end their line here with AppendLine. The per-enchant note below is
                // reached only if the stat is also enchant-scaled, which none of the six percent
                // stats are.
                if (CSItemBasicInfo.Instance.GetItemPropertyPercentValue(fieldType, val_2, out percentV))
                {
                    strB.Append(": ");
                    strB.AppendFormat("{0:F1}", percentV);                    
                    strB.AppendLine("%");
                }
                else if (enchant_val > 0)
                {
                    strB.Append(": <color=#63b553ff>");
                    strB.Append(val_2);
                    strB.Append("</color><color=#a79a77ff>(");
                    strB.Append(value);
                    strB.Append("</color><color=#5b8254ff> +");
                    strB.Append(enchant_val);
                    strB.Append("</color>)");
                }
                else
                {
                    strB.Append(": ");
                    strB.Append(val_2.ToString());
                }

                curCount++;
                // Enchant-scaled stats with a positive per-level bonus get " / label+bonus" and a
                // line break, so they always sit on their own line.
                if (isAddableEnhancedVal && addEnhanceVal > 0)
                {
                    strB.Append(" / <color=#5b8254ff>");
                    strB.Append(StringManager.Instance.GetString_KR(3900348));
                    strB.Append(addEnhanceVal.ToString());
                    strB.AppendLine("</color>");                    
                }
                else if (!IsPercentValue(fieldType))
                {
                    // Enchant-scaled stats and PDMG_COR with no per-level bonus end the line at
                    // once, and continue skips the comma logic for them.
                    if (isAddableEnhancedVal || fieldType == ItemPlusProperty.ITEM_EQP_PDMG_COR)
                    {
                        if (addEnhanceVal == 0)
                        {
                            strB.AppendLine();
                            continue;
                        }
                    }

                    // Other non-percent stats are joined with ", " on one line, and the line
                    // breaks after the last entry. curCount counts every printed stat, so the
                    // break happens only if this stat is the last one overall.
                    if (curCount == maxCount)
                    {
                        strB.AppendLine();
                    }
                    else if (curCount >= 1 && maxCount > 1)
                    {
                        strB.Append(", ");
                    }
                }
            }
        }

        itemValueDic.Clear();
        itemValueDic = null;

        csvData = null;
    }

    void GetStringOfItemPlusProperty(long plusType, long plusMount, LanvoTra.PlayerData.ItemComponent item, long itemGrade, bool isAddLIne, ref StringBuilder strB)
    {
        // A plus type of 0 means the slot is empty, and nothing is written.
        if (plusType > 0)
        {
            // The same numeric plusType is read both as an ItemPlusEffectVarType for the cap and
            // as an ItemPlusProperty for name lookup and percent handling.
            float maxAbility = GetMaxPlusValueOfItem(item, itemGrade, (ItemPlusEffectVarType)plusType);

            strB.Append("<color=#63b553ff>");
            strB.Append(CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", plusType));
            strB.Append(" : +");

            float valueP = 0;
            if (GetItemPropertyPercentValue((ItemPlusProperty)plusType, plusMount, out valueP))
            {
                strB.AppendFormat("{0:F1}", valueP);

                strB.Append("%</color>");

                // The cap is converted with the same percent rule as the value, so both show in
                // the same unit. For example, a cap of 411 becomes 41.1%.
                GetItemPropertyPercentValue((ItemPlusProperty)plusType, maxAbility, out maxAbility);

                // When isAddLIne is set, the "(Max: …)" part follows on the same line after two
                // spaces; otherwise it starts a new line.
                if (isAddLIne)
                {
                    strB.Append("<color=#d2b4f0ff>  (Max: ");
                }
                else
                {
                    strB.Append("<color=#d2b4f0ff>\n(Max: ");
                }

                strB.AppendFormat("{0:F1}", maxAbility);

                strB.AppendLine("%)</color>");
            }
            else
            {
                strB.Append(plusMount);
                                
                if (isAddLIne)
                {
                    strB.Append("</color><color=#d2b4f0ff>  (Max: ");
                }
                else
                {
                    strB.Append("</color><color=#d2b4f0ff>\n(Max: ");
                }

                // Non-percent caps are truncated to a whole number. GetMaxPlusValueOfItem has
                // already floored them, so nothing further is lost.
                strB.Append((long)maxAbility);
                strB.AppendLine(")</color>");                
            }
        }
    }

    /// <summary>
    /// 아이템 설명 타입 체크
    /// </summary>
    bool IsEqualType(ItemDescType type, ItemDescType ckechType)
    {
        // True when every bit of ckechType is set in type. For example, EID_ALL contains
        // EID_PLUSFIRST, but EID_VALUE does not.
        return (type & ckechType) == ckechType;
    }
    bool IsContainType(ItemDescType type, ItemDescType ckechType)
    {
        // True when type has no bits outside ckechType, making type a subset. For example,
        // ID_VALUEFIRST (1) is within ID_ALL (7); DEFAULT (0) is within every mask, so it takes
        // the ID path in GetStringOfitemAbility.
        return (type | ckechType) == ckechType;
    }
    bool IsContainEqualType(ItemDescType type, ItemDescType ckechType)
    {
        // The intersection is always a subset of ckechType, so this returns true exactly when type
        // and ckechType share at least one bit. EID_ALL therefore matches EID_VALUE.
        ItemDescType Compresult = type & ckechType;
        if (Compresult != 0)
        {
            return IsContainType(Compresult, ckechType);
        }
        return false;
    }
    bool IsContainTypeReq(ItemDescType type, ItemDescType ckechType)
    {
        // ~(type ^ ckechType) marks the bits where the two values agree, so the test passes when
        // every bit set in ckechType is also set in type. This is the same result as IsEqualType
        // by another route.
        return ((~(type ^ ckechType)) & ckechType) == ckechType;
    }
    bool IsVlaueFirst(ItemDescType type)
    {
        // Matches only the exact single-flag values, never combined masks, so
        // GetStringOfItemBasicProperty trims its list only for single-value requests.
        if (type == ItemDescType.ID_VALUEFIRST || 
            type == ItemDescType.EID_VALUEFIRST || 
            type == ItemDescType.TRADE_VALUEFIRST)
        {
            return true;
        }
        return false;
    }
    bool IsVlaueSecond(ItemDescType type)
    {
        if (type == ItemDescType.ID_VALUESECOND || 
            type == ItemDescType.EID_VALUESECOND || 
            type == ItemDescType.TRADE_VALUESECOND)
        {
            return true;
        }
        return false;
    }

    public void GetStringOfitemSkillBookTime(long fin_item_id, int padLeft, ref StringBuilder strB)
    {
        // ITEM_USE_TIME is appended between two localized strings, and the first string is
        // left-padded to padLeft characters so the line lines up to the right inside the label.
        long use_time = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_TIME", fin_item_id);
        strB.Append("<color=#5baac9ff>");
        strB.Append(StringManager.Instance.GetString_KR(3900915).PadLeft(padLeft));
        strB.Append(use_time);
        strB.Append(StringManager.Instance.GetString_KR(3900069));
        strB.AppendLine("</color>");
    }

    public string GetStringOfitemAbility(BitControl c, long fin_item_eid, ItemDescType type)
    {
        // An id of zero or below produces null instead of text, so callers must handle a null
        // string.
        if (fin_item_eid <= 0)
        {
            return null;
        }
        
        LanvoTra.PlayerData.ItemComponent item = null;

        long fin_item_id;
        long fin_item_cur_enchant;

        long fin_item_plus_type_first;
        long fin_item_plus_mount_first;

        long fin_item_plus_type_second;
        long fin_item_plus_mount_second;

        // The ID group uses the argument directly as the template row. There is no enchant or plus
        // effect, so the plus-effect block below is skipped and item stays null.
        if (IsContainType(type, ItemDescType.ID_ALL))
        {
            fin_item_id = fin_item_eid;
            fin_item_cur_enchant = 0;

            fin_item_plus_type_first = 0;
            fin_item_plus_mount_first = 0;

            fin_item_plus_type_second = 0;
            fin_item_plus_mount_second = 0;
        }
        else 
        {
            // For the EID and TRADE groups the item is resolved from player data or the trade
            // manager. A type outside every group, or an item that is not found, returns null.
            if (IsContainType(type, ItemDescType.EID_ALL))
            {
                item = CSPlayer.Instance.GetItemByEID_All(fin_item_eid);
            }
            else if (IsContainType(type, ItemDescType.TRADE_ALL))
            {
                item = TradeManager.Instance.FindTradeItem(fin_item_eid);
            }
            else
            {
                return null;
            }

            if (item == null)
            {
                return null;
            }

            // The template id, enchant level and both plus types come from the item. The plus
            // amounts are read later, only when their flag is requested.
            item.GetData(22303, out fin_item_id);
            item.GetData(22305, out fin_item_cur_enchant);

            item.GetData(22306, out fin_item_plus_type_first);
            item.GetData(22308, out fin_item_plus_type_second);
        }

        long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", fin_item_id);
        ItemType itemType = (ItemType)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", fin_item_id);
        StringBuilder strB = new StringBuilder(512);

        // Basic stats are written when the request shares any value bit with a group. Because of
        // how GetStringOfItemBasicProperty trims, an exact VALUEFIRST or VALUESECOND shows only
        // part of the list.
        if (IsContainEqualType(type, ItemDescType.ID_VALUE) || IsContainEqualType(type, ItemDescType.EID_VALUE) || IsContainEqualType(type, ItemDescType.TRADE_VALUE))
        {
            GetStringOfItemBasicProperty(type, itemType, fin_item_id, fin_item_cur_enchant, ref strB);
        }

        if (fin_item_plus_type_first > 0 || fin_item_plus_type_second > 0)
        {
            bool isAddLine = false;
            // Only the full EID_ALL or TRADE_ALL requests put a blank line before the plus effects
            // and keep each "(Max: …)" on the same line. Partial requests place it on a new line.
            if (type == ItemDescType.EID_ALL || type == ItemDescType.TRADE_ALL)
            {
                isAddLine = true;
                strB.AppendLine();
            }

            // The plus flags need their exact bit. The ID group never reaches this point with an
            // item, because both plus types are 0 there.
            if (IsEqualType(type, ItemDescType.EID_PLUSFIRST) || IsEqualType(type, ItemDescType.TRADE_PLUSFIRST))
            {
                item.GetData(22307, out fin_item_plus_mount_first);

                GetStringOfItemPlusProperty(fin_item_plus_type_first, fin_item_plus_mount_first, item, itemGrade, isAddLine, ref strB);                
            }

            if (IsEqualType(type, ItemDescType.EID_PLUSSECOND) || IsEqualType(type, ItemDescType.TRADE_PLUSSECOND))
            {
                item.GetData(22309, out fin_item_plus_mount_second);

                GetStringOfItemPlusProperty(fin_item_plus_type_second, fin_item_plus_mount_second, item, itemGrade, isAddLine, ref strB);                
            }
        }

        if (IsEqualType(type, ItemDescType.ID_DESC) || IsEqualType(type, ItemDescType.EID_DESC) || IsEqualType(type, ItemDescType.TRADE_DESC))
        {
            // beginPos stays 0 when no text came before the description, and 0 later hides the
            // separator label.
            float beginPos = 0;
            if (strB.Length > 0)
            {
                // The separator's y position is the rendered height of the text so far at the
                // control's width, plus the control's top, minus half the font size. This places
                // it between the stats and the description.
                beginPos = c.Style.CalcHeight(new GUIContent(strB.ToString()), c.Position.width) + c.Position.y - c.Style.fontSize / 2;
                strB.AppendLine();
            }

            string itemDesc = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_DESC", fin_item_id);
            // Regex.Unescape turns escape sequences stored in the CSV text, such as \n, into real
            // characters before the text is appended.
            if(itemDesc != null)
                strB.AppendLine(Regex.Unescape(itemDesc));

            long isSkillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", fin_item_id);
            if (isSkillBook == 1)
            {
                // Counts how many "." characters fit across the control, and 90 percent of that
                // becomes the left padding. For example, a 300-wide control with a 4-wide dot
                // gives 75 → 67.
                float totalSpace = c.Size.Width / c.Style.CalcSize(new GUIContent(".")).x;
                int padLeft = (int)(totalSpace * 0.9);
                
                GetStringOfitemSkillBookTime(fin_item_id, padLeft, ref strB);
            }

            BitWindow window = GUIManager.Instance.GetWindow(c);
            if (window != null)
            {
                BitLabel tempLabel = window.GetControlByType<BitLabel>("ItemInfo_LBL_Line2");
                if (tempLabel != null)
                {                    
                    if (beginPos > 0)
                    {
                        tempLabel.ForceSetYPosition(beginPos);
                    }
                    else
                    {
                        tempLabel.Visible = false;
                    }

                    // The window is resized to fit the finished text only when both the window and
                    // its "ItemInfo_LBL_Line2" label exist.
                    window.ResizingWindow(c, strB, 0);                     
                }
            }
        }

        // The builder is returned through StringManager.getStringFromRemoveLastNewline instead of
        // a plain ToString.
        return StringManager.Instance.getStringFromRemoveLastNewline(strB);
    }

    void UpdatePropertyDic(ItemPlusProperty field, long value, ref Dictionary<ItemPlusProperty, long> itemPlusDic)
    {
        // Adds to an existing entry instead of replacing it, so calling it for the new and the old
        // item leaves the net difference for each stat.
        if (itemPlusDic.ContainsKey(field))
        {
            itemPlusDic[field] += value;
        }
        else
        {
            itemPlusDic.Add(field, value);
        }
    }

    /// <summary>
    /// sign is +1 for the item being compared and -1 for the current one. A null item adds nothing,
    /// so the other item's values appear as a pure gain or loss.
    /// </summary>
    void UpdatePropertyVariation(LanvoTra.PlayerData.ItemComponent item, long sign, ref Dictionary<ItemPlusProperty, long> itemPlusDic, ref List<ItemPlusProperty> plusTypeList)
    {
        if (item == null)
            return;

        long fin_item_id;
        item.GetData(22303, out fin_item_id);

        long fin_item_cur_enchant;
        item.GetData(22305, out fin_item_cur_enchant);        

        for (int i = 0, count = _itemPropertyList.Count; i < count; ++i)
        {
            ItemPlusProperty field = _itemPropertyList[i];
            long val = CSVDataParser.Instance.GetCSVIntData("Item", field.ToString(), fin_item_id);
            if (val > 0)
            {
                // Enchant-scaled stats include their enchant bonus, just as the description shows
                // them, so the difference covers the enchant levels as well as the base values.
                if (fin_item_cur_enchant > 0 && IsAddableEnhancedValue(field))
                {
                    long addEnhanceVal = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_ADD_ENCHANT", fin_item_id);                    
                    val += addEnhanceVal * fin_item_cur_enchant;
                }

                UpdatePropertyDic(field, val * sign, ref itemPlusDic);
            }
        }

        long fin_item_plus_type_first;
        item.GetData(22306, out fin_item_plus_type_first);
        if (fin_item_plus_type_first > 0)
        {
            long fin_item_plus_mount_first;
            item.GetData(22307, out fin_item_plus_mount_first);

            // Plus types start at 1, so the offset maps type 1 to ITEM_EQP_PATK and type 3 to
            // ITEM_EQP_CRI. The same property is also recorded in plusTypeList so its name can be
            // highlighted.
            UpdatePropertyDic(ItemPlusProperty.ITEM_EQP_PATK + (int)fin_item_plus_type_first - 1, fin_item_plus_mount_first * sign, ref itemPlusDic);
            plusTypeList.Add(ItemPlusProperty.ITEM_EQP_PATK + (int)fin_item_plus_type_first - 1);
        }

        long fin_item_plus_type_second;
        item.GetData(22308, out fin_item_plus_type_second);
        if (fin_item_plus_type_second > 0)
        {
            long fin_item_plus_mount_second;
            item.GetData(22309, out fin_item_plus_mount_second);

            UpdatePropertyDic(ItemPlusProperty.ITEM_EQP_PATK + (int)fin_item_plus_type_second - 1, fin_item_plus_mount_second * sign, ref itemPlusDic);
            plusTypeList.Add(ItemPlusProperty.ITEM_EQP_PATK + (int)fin_item_plus_type_second - 1);
        }
    }

    /// <summary>
    /// 변경된 속성을 보여주기 위한 '변경분'의 기준으로 아이템을 줄 수 있으므로 예외를 둔다.
    /// </summary>
    public string GetStringOfPropertyVariation(BitControl c, LanvoTra.PlayerData.ItemComponent newItem, LanvoTra.PlayerData.ItemComponent oldItem)
    {
        StringBuilder strB = new StringBuilder(256);

        // With no item on either side, only the localized notice in red is written, and the window
        // is still resized to that text.
        if (newItem == null && oldItem == null)
        {
            strB.Append("<color=#f05c5cff>");
            strB.Append(StringManager.Instance.GetString_KR(3900206));
            strB.AppendLine("</color>");
        }
        else
        {
            Dictionary<ItemPlusProperty, long> itemPlusDic = new Dictionary<ItemPlusProperty, long>();
            List<ItemPlusProperty> plusTypeList = new List<ItemPlusProperty>();

            // The new item is added and the old one subtracted in the same dictionary. A stat that
            // exists on both with equal values stays as a key with a net value of 0, which prints
            // as "+0".
            UpdatePropertyVariation(newItem, 1, ref itemPlusDic, ref plusTypeList);
            UpdatePropertyVariation(oldItem, -1, ref itemPlusDic, ref plusTypeList);

            // The values are aligned by left-padding the colour tag with spaces. With fontSize 20
            // the target is 37, and a four-character name reduces it by 12 to 25. The 17-character
            // tag then gets 8 spaces in front.
            int targetPos = 27 + c.Style.fontSize / 2;

            foreach (ItemPlusProperty field in itemPlusDic.Keys)
            {
                if (field == ItemPlusProperty.ITEM_EQP_TDMG_COR)
                    continue;

                string propName = CSVDataParser.Instance.GetKoreanName("ItemPlusProperty", "IPP_KORNAME", (long)field);
                int adder = propName.Length * 3;

                if (plusTypeList.Contains(field))
                {
                    strB.Append("<color=#63b553ff>");
                    strB.Append(propName);
                    strB.Append("</color>");
                }
                else
                {
                    strB.Append(propName);
                }

                // A net value of zero or more is shown in green with a leading "+"; a negative
                // value is shown in red, and its own minus sign comes from the number.
                if (itemPlusDic[field] >= 0)
                {
                    strB.Append("<color=#63b553ff>".PadLeft(targetPos - adder));
                    strB.Append("+");
                }
                else
                {
                    strB.Append("<color=#f05c5cff>".PadLeft(targetPos - adder));
                }

                float valueP;
                if (GetItemPropertyPercentValue(field, itemPlusDic[field], out valueP))
                {
                    strB.AppendFormat("{0:F1}", valueP);

                    strB.Append("%");
                }
                else
                {
                    strB.Append(itemPlusDic[field].ToString());
                }

                strB.AppendLine("</color>");
            }

            itemPlusDic.Clear();
            itemPlusDic = null;
        }

        BitWindow window = GUIManager.Instance.GetWindow(c);
        if (window != null)
        {
            window.ResizingWindow(c, strB, 0);            
        }

        return StringManager.Instance.getStringFromRemoveLastNewline(strB);
        
    }

    /// <summary>
    /// 실버 박스 체크
    /// </summary>    
    public bool IsSilveBox(long itemID)
    {
        // True only for the six silver-box ids defined in GlobalVar.
        if (itemID == GlobalVar.CONST_SILVERBOX_01 || itemID == GlobalVar.CONST_SILVERBOX_02)
        {
            return true;
        }

        if (itemID == GlobalVar.CONST_SILVERBOX_03 || itemID == GlobalVar.CONST_SILVERBOX_04)
        {
            return true;
        }

        if (itemID == GlobalVar.CONST_SILVERBOX_05 || itemID == GlobalVar.CONST_SILVERBOX_06)
        {
            return true;
        }

        return false;
    }

    public long Get_QuestID_OnceItem(long itemID)
    {
        // Four fixed item ids map straight to quest ids. Every other item uses its ITEM_BUY_QUEST
        // column, where 0 or less means no quest.
        switch(itemID)
        {
            case 52187: //거상의 경제학  영문
                return 185;
            case 52193: //거상의 경제학 러시아어
                return 186;
            case 52493: //거상의 경제학 중국어(간체자)
                return 200;
            case 52509: //거상의 경제학 일본어
                return 203;
            default:                
                long quest_id = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_BUY_QUEST", itemID);
                return quest_id;
        }    
    }

    public bool IsAllBuyCompleteOnSpecialStore()
    {
        // Starts as true, so an empty contribute list counts as fully bought. Items without a
        // quest are ignored, and the first linked quest that is not complete stops the scan with
        // false.
        bool result = true;
        List<CashItem> cash_items = StoreItemsInven.Instance.GetList_Contribute();
        for (int index = 0, max = cash_items.Count; index < max; ++index)
        {
           long quest_id = Get_QuestID_OnceItem(cash_items[index].itemOID);

            string realName;
           if(quest_id >0 &&
               CSPlayer.Instance.GetPlayerInfo(0).Is_QuestCom_OnceItem(quest_id, out realName) == false)

           {
               result = false;
               break;
           };
        }
        return result;
    }

    public long GetCost_Jewel_Discount(long cost)
    {
        float dc_per = 0.7f;
        // Keeps 70 percent of the cost, rounded down, so 15 becomes 10.5 and then 10. The float
        // multiply and int floor are done before returning the long.
        return Mathf.FloorToInt(cost * dc_per);
    }

    public bool IsEqual_Field_Jewel(long reqItemID, long targetID)
    {
        // Reads the ITEM_CRV_UMATRL column of the targetID row and compares it with reqItemID.
        long Itemid1 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_UMATRL", targetID);
        if (reqItemID == Itemid1)
            return true;
        
        return false;

    }

    public bool GetString_Cost_Jewel_Material(long targetItemEID, long itemID, out long item_crv_count, out string value)
    {
        item_crv_count = 0;
        bool result = false;
        value = null;
        // If the target item is not found, the method returns false with a count of 0 and a null
        // string.
        LanvoTra.PlayerData.ItemComponent target_item = CSPlayer.Instance.GetItemByEID(targetItemEID);
        if (target_item != null)
        {
            long target_id = target_item.GetVarValue(22303);
            // The target item's template id is checked against the material column of itemID. On a
            // match, the ITEM_CRV_COUNT cost is reduced by GetCost_Jewel_Discount; otherwise the
            // full count is used, and both cases are formatted as currency.
            result = IsEqual_Field_Jewel(target_id, itemID);
            long item_count = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_COUNT", itemID);

            if (result)
            {
                item_crv_count = GetCost_Jewel_Discount(item_count);
                value = CSUtils.Instance.GetString_Currency(item_crv_count);
            }
            else
            {
                item_crv_count = item_count;
                value = CSUtils.Instance.GetString_Currency(item_count);
            }
        }
        return result;
    }

    public bool CheckPurchase_EventStore(long itemID, out StoreItemsInven.ShopType storeType)
    {
        // Always checks the gold store. storeType is an out value so the caller learns which store
        // was checked.
        storeType = StoreItemsInven.ShopType.Gold;
        LanvoTra.PlayerData.PlayerInfoManager playerInfoManager = CSPlayer.Instance.GetPlayerInfo(0);
        if (playerInfoManager == null)
            return false;

        long haveMoney = StoreItemsInven.Instance.GetMyCurrentMoney((long)storeType);
        long reqMoney = StoreItemsInven.Instance.GetItemStoreReqPriceByStoreType_CheckingDiscount(storeType, itemID);

        // 돈이 부족함
        if (haveMoney < reqMoney)
        {
            MsgSystem.Instance.OnMsg("NSYS_NOMONEY_CASH");
            return false;
        }

        long capcity = playerInfoManager.GetPlayerData(0, 21004);
        long curItemCount = playerInfoManager.GetMyNation().m_ItemComponentData.Count;
        // 인벤토리가 다 찼을 경우 지급 되기
        if (capcity < 220 && curItemCount >= capcity)
        {
            long curSize = 20;
            long incSize = 5;
            MsgSystem.Instance.OnMsg("NSYS_NOINVENTORY_GETITEM", curSize, incSize);
            return false;
        }

        return true;
    }

    public long GetItemAmount(long a_EID)
    {
        long value = 0;
        // Returns 0 when the id is not positive or no item is found. Otherwise it returns the
        // value read from the item into value.
        if (a_EID > 0)
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByEID(a_EID);
            if (item != null)
            {
                item.GetData(22310, out value);
            }
        }
        return value;
    }

    public long GetItemAmountTID(long a_ID)
    {
        long value = 0;
        // Looks the item up by template id in the player's own nation data, not by instance id,
        // and returns 0 when either lookup fails.
        if (a_ID > 0)
        {
            LanvoTra.PlayerData.Nation databuilder = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation();
            if (databuilder != null)
            {
                LanvoTra.PlayerData.ItemComponent item = databuilder.GetItemByID(a_ID);
                if (item != null)
                {
                    item.GetData(22310, out value);
                }
            }
        }
        return value;
    }

    public long GetMaxTranscendLevel()
    {
        return 1;
    }

    public long GetMaxReviveLevel()
    {
        return 2;
    }

    public long GetItemTID(long a_UID)
    {
        long value = 0;
        // Converts a player item's instance id into its template id, or 0 if the id is not
        // positive or the item is missing.
        if (a_UID > 0)
        {
            LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByEID(a_UID);
            if (item != null)
                value = item.GetID();
        }
        return value;
    }

    /// <summary>
    /// Chains the instance-to-template lookup with the ITEM_ICON column. Any failed step leaves the
    /// empty string.
    /// </summary>
    public string GetItemIconName(long a_UID)
    {
        string value = string.Empty;
        if (a_UID > 0)
        {
            long itemTID = GetItemTID(a_UID);
            if (itemTID > 0)
            {
                value = GetItemIconName_TID(itemTID);
            }
        }
        return value;
    }

    /// <summary>
    /// Reads the ITEM_ICON column for a positive template id. Ids of zero or below give the empty
    /// string without touching the CSV.
    /// </summary>
    public string GetItemIconName_TID(long a_TID)
    {
        string value = string.Empty;
        if (a_TID > 0)
        {
            value = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", a_TID);
        }
        return value;
    }

    public string GetMoneyIconString(LanvoTra.MoneyType a_moneyType)
    {
        string value = string.Empty;
        // Only gold, diamond, silver, food and iron have icon paths. Cash, seal, trade ship,
        // saltpeter and any unlisted type return the empty string.
        switch (a_moneyType)
        {
            case MoneyType.STORE_MONEY_GOLD:
                value = "Img/CompulsoryImg/Icon/Icon_64_Gold";
                break;
            case MoneyType.STORE_MONEY_DIAMOND:
                value = "Img/CompulsoryImg/Icon/Icon_64_Check";
                break;
            case MoneyType.STORE_MONEY_SILVER:
                value = "Img/CompulsoryImg/Icon/Icon_64_Silver";
                break;
            case MoneyType.STORE_MONEY_FOODS:
                value = "Img/CompulsoryImg/Icon/Icon_64_Food";
                break;
            case MoneyType.STORE_MONEY_CASH:
                break;
            case MoneyType.STORE_MONEY_IRON:
                value = "Img/CompulsoryImg/Icon/Icon_64_Iron";
                break;
            case MoneyType.STORE_MONEY_SEAL:
                break;
            case MoneyType.STORE_MONEY_TRADESHIP:
                value = string.Empty;
                break;
            case MoneyType.STORE_MONEY_SALTPETER:
                value = string.Empty;
                break;
            default:
                break;
        }
        return value;
    }

    public bool IsRandomGainItem(long itemID)
    {
        bool result = false;
        // Items whose required level is below 110 count as random-gain items. Those at 110 or
        // above do not.
        long itemLv = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemID);
        if (itemLv < 110)
        {
            result = true;
        }
        return result;
    }

    // 다중판매 종류에 따른 보유 유무
    public bool IsAbleToSell_Group(long ItemID)
    {
        // Narrower than IsAbleToSell: multi-sell groups only cover the five basic equipment types,
        // leaving out capes, jewels, materials and packages.
        switch (GetItemType(ItemID))
        {
            case ItemType.ITEM_EQUIPMENT_WEAPON:          // 무기
            case ItemType.ITEM_EQUIPMENT_ARMOR:           // 갑옷
            case ItemType.ITEM_EQUIPMENT_ACC:             // 장신구
            case ItemType.ITEM_EQUIPMENT_VEHICLE:         // 승용물
            case ItemType.ITEM_EQUIPMENT_HELMET:          // 투구
                return true;
        }

        return false;
    }

    public static long GetGoldShopPrice_CheckingDiscount(long itemOID, long itemCount)
    {
        long itemUnitPrice = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_GOLD", itemOID);
        // The unit price is multiplied by the count first, then the global discount percent is
        // applied with integer math. For example, 300 × 2 = 600 with a 15 percent discount gives
        // 600 * 85 / 100 = 510.
        long reqItemPrice = itemUnitPrice * itemCount;
        long dc_percent = 0;
        LanvoTra.PlayerData.GlobalInfo.Instance.GetData(20434, out dc_percent);
        if (dc_percent > 0)
        {
            reqItemPrice = reqItemPrice * (100 - dc_percent) / 100;
        }
        return reqItemPrice;
    }

    /// <summary>
    /// Ascending id boundaries for each item category, from weapons through the six jewel colours.
    /// </summary>
    static long Max_WeaponIndex = 10000;
    static long Max_ArmorIndex = 20000;
    static long Max_AccessoryIndex = 30000;
    static long Max_VehicleIndex = 40000;
    static long Max_HelMetIndex = 45000;
    static long Max_CapeIndex = 50000;
    static long Max_ConsumeIndex = 55000;
    static long Max_MaterialIndex = 60000;
    static long Max_ConsumeMaterialIndex = 65000;
    static long Max_Jewel_Red_Index = 66000;
    static long Max_Jewel_Green_Index = 67000;
    static long Max_Jewel_Blue_Index = 68000;
    static long Max_Jewel_Yellow_Index = 69000;
    static long Max_Jewel_Purple_Index = 70000;
    static long Max_Jewel_White_Index = 71000;
}

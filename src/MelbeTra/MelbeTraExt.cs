/*
 * Gathers small UI and data helpers for the game client. A label-link dispatcher maps label names
 * to actions. A repeating timer refreshes the guild establishment table. An item helper turns
 * table rows from CSVDataParser into icon paths, background paths and localized names. The rest
 * covers agit building slots decoded from a byte buffer, a singleton that switches the NGUI
 * scrolling text as the map state changes, and a few GUIManager enums plus small parameter
 * holders. Most helpers read shared singletons, so they depend on those being ready first.
 */
using UnityEngine;
using System;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

/// <summary>
/// Runs a click action for a label, keyed by the label's name; labels whose names were never
/// registered are ignored.
/// </summary>
public class LabelLinkHandler
{
    private delegate void ProcessLinkFun(BitLabel label);

    private Dictionary<string, ProcessLinkFun> _processFunH = new Dictionary<string, ProcessLinkFun>();

    /// <summary>
    /// The handler table is filled only on the first access here, since Init runs once when the
    /// instance is created; an instance built directly with the public constructor has no entries,
    /// and ProcessFun on it does nothing.
    /// </summary>
    public static LabelLinkHandler Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LabelLinkHandler();
                _instance.Init();
            }
            return _instance;
        }
    }
    static LabelLinkHandler _instance;

    public LabelLinkHandler()
    {
    }

    void Init()
    {
        // Dictionary.Add throws on a duplicate key, so registering more handlers must use distinct
        // label names, and Init must not run twice on the same instance.
        _processFunH.Add("5605_LBL_Link_01", Process_5605_LBL_Link_01);
    }

    public void ProcessFun(BitLabel label)
    {
        // The name is looked up before indexing so that an unregistered label does not raise
        // KeyNotFoundException.
        if (_processFunH.ContainsKey(label.name))
        {
            _processFunH[label.name](label);
        }
    }

    void Process_5605_LBL_Link_01(BitLabel label)
    {
        Application.OpenURL(CSNoticeManager.Instance.GetString_HelpLink());
    }
}

/// <summary>
/// Refreshes the guild establishment usage table at a fixed interval while this component is
/// active.
/// </summary>
public class GUIGuildSkillTimer : MonoBehaviour
{
    public float frequency = 1.0f;

    void Start()
    {

        // The first refresh runs right away, because the coroutine calls OneSecondComplete before
        // its first wait.
        StartCoroutine(PassOneSecond());
    }
    IEnumerator PassOneSecond()
    {
        // The loop never ends by itself and stops only when the coroutine is stopped or the
        // GameObject is disabled or destroyed. frequency is read on each pass, so a new value
        // takes effect after the current wait ends.
        while (true)
        {
            OneSecondComplete();
            yield return new WaitForSeconds(frequency);
        }
    }
    void OneSecondComplete()
    {
        long guildID = GuildManager.Instance.GetMyGuildID();

        // A guild ID of zero or less is treated as having no guild, and nothing is refreshed.
        if (guildID > 0)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
            BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow(path);

            if (window != null)
            {
                BitToggle tgb = GuildViewController.Instance.GetCurToggle(window);

                // With no selected toggle the table is still refreshed; only a selected tab other
                // than the establishment tab stops the update.
                if (tgb != null)
                {
                    if (tgb.name != "5540_TAB_Establishment")
                        return;
                }

                BitTextureTable table = window.GetControlByType<BitTextureTable>("5540_TXT_EstablishmentUse");

                if (table != null)
                {
                    MelbeTra.GUIManager.Instance.Update_5540_TXT_EstablishmentUse(table);
                }
            }
        }
    }
}

public class ItemSymbolicManager
{
    private static ItemSymbolicManager instance;
    public static ItemSymbolicManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ItemSymbolicManager();
            }
            return instance;
        }
    }

    public string m_NullPath = "CompulsoryImg/UI/Heart_Null";

    string m_itemBgPathOfQuality = "CompulsoryImg/UI/item_up_01";
    string m_itemBgPathOfNamed = "CompulsoryImg/UI/item_up_02";
    string m_itemBgPathOfRare = "CompulsoryImg/UI/item_up_03";
    string m_itemBgPathOfLegend = "CompulsoryImg/UI/item_up_05";
    string m_itemBgPathOfSet = "CompulsoryImg/UI/item_up_04";
    string m_itemBgPathOfMix = "CompulsoryImg/UI/item_up_07";
    string m_itemBgPathOfConsume = "CompulsoryImg/UI/item_up_06";

    /// <summary>
    /// Finds the highest grade column (5 down to 1) with a positive value for this troop position
    /// and builds an icon path from the grade prefix and the item type suffix. Example: grades 5
    /// and 4 are zero, grade 3 is positive and the type is weapon, so the result is
    /// "Item/Symbol/fieldwar_Icon_c_weapon". It returns null when no grade column is positive.
    /// </summary>
    public string GetDropItemIconPath(long troopsPosID)
    {
        string path = null;
        for (int i = 5; i > 0; i--)
        {
            long canEarnItem = CSVDataParser.Instance.GetCSVIntData(
                            "TroopsPosition",
                            "TPOS_DROPITEM_PER_GRADE_" + i,
                            troopsPosID);

            if (canEarnItem > 0)
            {
                long type = CSVDataParser.Instance.GetCSVIntData(
                              "TroopsPosition",
                              "TPOS_DROPITEM_TYPE",
                              troopsPosID);

                path = GetItemIconGradePath(i);
                // An unknown type makes GetDropItemType return null, and C# concatenation treats
                // null as empty, so the result is then just the grade prefix.
                path = path + GetDropItemType(type);

                return path;
            }
        }

        return path;
    }

    /// <summary>
    /// Uses the same top-down grade scan, but reports the grade as ten times the column index
    /// (column 5 gives 50, column 3 gives 30) and returns the name GetStrGradeName gives for that
    /// value. That name is null if the value matches no GRADE member. With no positive column it
    /// returns an empty string and Grade stays 0.
    /// </summary>
    public string GetDropItemID(long troopsPosID, out long Grade)
    {
        string ItemName = string.Empty;
        Grade = 0;
        int i = 5;
        int tenGrade = 50;
        while(i > 0)
        {
            long ItemID = CSVDataParser.Instance.GetCSVIntData(
                                                "TroopsPosition",
                                                "TPOS_DROPITEM_PER_GRADE_" + i,
                                                troopsPosID);

            if(ItemID > 0)
            {
                Grade = tenGrade;
                ItemName = GetStrGradeName(Grade);
                return ItemName;
            }
            i--;
            tenGrade -= 10;
        }
        return ItemName;
    }

    /// <summary>
    /// Uses the same grade scan as GetDropItemIconPath but returns only the localized item type. It
    /// is empty when no grade column is positive or the type has no text.
    /// </summary>
    public string GetDropItemStrDesc(long troopsPosID)
    {
        string Desc = string.Empty;
        for (int i = 5; i > 0; i--)
        {
            long canEarnItem = CSVDataParser.Instance.GetCSVIntData(
                            "TroopsPosition",
                            "TPOS_DROPITEM_PER_GRADE_" + i,
                            troopsPosID);

            if (canEarnItem > 0)
            {
                long type = CSVDataParser.Instance.GetCSVIntData(
                              "TroopsPosition",
                              "TPOS_DROPITEM_TYPE",
                              troopsPosID);

                Desc = GetStrItemType(type);

                return Desc;
            }
        }

        return Desc;
    }

    /// <summary>
    /// Looks at the five DG_DROPITEM columns of a dungeon and picks the drop with the highest
    /// ITEM_GRADE, returning its type text and its ID through ItemID.
    /// </summary>
    public string GetDungeonDropItemStr(long DungeonID, out long ItemID)
    {
        string Desc = string.Empty;
        long heigthGrade = 0;
        ItemID = 0;
        for (int i = 0, j = 1; i < 5; i++, j++ )
        {
            long canEarnItem = CSVDataParser.Instance.GetCSVIntData("Dungeon",
                                                                    "DG_DROPITEM_" + j,
                                                                    DungeonID);
            if(canEarnItem > 0)
            {
                long thisGrade = CSVDataParser.Instance.GetCSVIntData("Item",
                                                                      "ITEM_GRADE",
                                                                      canEarnItem);
                // The comparison is <=, so on a tie the later column wins. For example, if columns
                // 1 and 4 both hold grade-3 items, ItemID ends up as the column-4 item. Since
                // heigthGrade starts at 0, an item with grade 0 is still chosen when it is the
                // only drop.
                if(heigthGrade <= thisGrade)
                {
                    heigthGrade =thisGrade;
                    ItemID = canEarnItem;

                    long type = CSVDataParser.Instance.GetCSVIntData("Item",
                                                                    "ITEM_TYPE",
                                                                    canEarnItem);
                    Desc = GetStrItemType(type);
                }
            }
        }
        return Desc;
    }
    


    /// <summary>
    /// Maps an equipment type to the file-name suffix added after the grade prefix; any other type
    /// gives null.
    /// </summary>
    private string GetDropItemType(long ItemType)
    {
        string path = null;

        if (ItemType == (long)ITEM_TYPE.ITEM_WEAPON)
        {
            path = "weapon";
        }
        else if (ItemType == (long)ITEM_TYPE.ITEM_SHIELD)
        {
            path = "shield";
        }
        else if (ItemType == (long)ITEM_TYPE.ITEM_ANIMAL)
        {
            path = "animal";
        }
        else if (ItemType == (long)ITEM_TYPE.ITEM_ACCESSORY)
        {
            path = "accessory";
        }
        else if (ItemType == (long)ITEM_TYPE.ITEM_HELMET)
        {
            path = "helmet";
        }
        else if (ItemType == (long)ITEM_TYPE.ITEM_CLOAK)
        {
            path = "cloak";
        }
        else
        {
            path = null;
        }

        return path;
    }

    /// <summary>
    /// Returns an empty string for a type with no text, whereas GetStrGradeName returns null for an
    /// unknown grade, so callers must handle both.
    /// </summary>
    public string GetStrItemType(long itemType)
    {
        if (itemType == (long)ITEM_TYPE.TYPE_COMMON)
        {
            return StringManager.Instance.GetString_KR(3900826);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_WEAPON)
        {
            return StringManager.Instance.GetString_KR(3900360);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_SHIELD)
        {
            return StringManager.Instance.GetString_KR(3900361);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_ANIMAL)
        {
            return StringManager.Instance.GetString_KR(3900363);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_ACCESSORY)
        {
            return StringManager.Instance.GetString_KR(3900362);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_HELMET)
        {
            return StringManager.Instance.GetString_KR(3900364);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_CLOAK)
        {
            return StringManager.Instance.GetString_KR(3900365);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_FOR_SKILLPOINTCHANGE)
        {
            return StringManager.Instance.GetString_KR(3900571);
        }
        else if(itemType == (long)ITEM_TYPE.ITEM_CONTINENTMOVESCROLL)
        {
            return StringManager.Instance.GetString_KR(3900984);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_ADDGUILDCOFFERSCROLL)
        {
            return StringManager.Instance.GetString_KR(3900985);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_ADDGUILDLEVELSCROLL)
        {
            return StringManager.Instance.GetString_KR(3900986);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_FIELDWARCLEARSCROLL)
        {
            return StringManager.Instance.GetString_KR(3900987);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_ADDMYTILEOCCUPYTIMESCROLL)
        {
            return StringManager.Instance.GetString_KR(3900988);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_MULTIFUNCTIONALSCROLL)
        {
            return StringManager.Instance.GetString_KR(3900989);
        }
        else if (itemType == (long)ITEM_TYPE.ITEM_QUICKREVIVESCROLL)
        {
            return StringManager.Instance.GetString_KR(3900545);
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetStrGradeName(long grade)
    {
        if (grade == (long)GRADE.COMMON)
        {
            return StringManager.Instance.GetString_KR(3900353);
        }
        else if (grade == (long)GRADE.RARE)
        {
            return StringManager.Instance.GetString_KR(3900354);

        }
        else if (grade == (long)GRADE.NAMED)
        {
            return StringManager.Instance.GetString_KR(3900355);

        }
        else if (grade == (long)GRADE.EPIC)
        {
            return StringManager.Instance.GetString_KR(3900356);

        }
        else if (grade == (long)GRADE.LEGEND)
        {
            return StringManager.Instance.GetString_KR(3900357);
        }
        else if (grade == (long)GRADE.MYTH)
        {
            return StringManager.Instance.GetString_KR(3900358);
        }
        else if (grade == (long)GRADE.MIXGRADE)
        {
            return StringManager.Instance.GetString_KR(3900775);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Skill books, which have a nonzero ITEM_SKILLBOOK, get one fixed label instead of a grade
    /// name; other items are named by ITEM_GRADE.
    /// </summary>
    public string GetStrGradeNameByItemID(long itemID)
    {
        long skillbookID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", itemID);

        if (skillbookID == 0) // 장비템             
        {
            long grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
            return GetStrGradeName(grade);
        }
        else // 스킬북인 경우,
        {
            return StringManager.Instance.GetString_KR(3900916);
        }
    }

    /// <summary>
    /// The range test runs before the switch, so values outside ALL..DEFENSEBACK and any value in
    /// range that has no case both return null.
    /// </summary>
    public string GetStrSkillbookMosType(long item_use_cmd_type)
    {
        if (item_use_cmd_type >= (long)CommandTypeForCharacter.ALL && item_use_cmd_type <= (long)CommandTypeForCharacter.DEFENSEBACK)
        {
            switch(item_use_cmd_type)
            {
                case (long)CommandTypeForCharacter.ALL:
                    return StringManager.Instance.GetString_KR(3900919);
                case (long)CommandTypeForCharacter.DEFENSEALL:
                    return StringManager.Instance.GetString_KR(3900912);
                case (long)CommandTypeForCharacter.DEFENSEFRONT:
                    return StringManager.Instance.GetString_KR(3900913);
                case (long)CommandTypeForCharacter.DEFENSEBACK:
                    return StringManager.Instance.GetString_KR(3900914);
            }
        }

        return null;
    }

    /// <summary>
    /// Turns a 1-based grade index into an icon path prefix. Indexes 5 and 6 map to "_f_" and "_e_"
    /// in that order, and anything outside 1..6 gives null. GetDropItemIconPath only passes 1 to 5.
    /// </summary>
    private string GetItemIconGradePath(long index)
    {
        string path = null;

        if (index >= 1 && index <= 6)
        {
            switch (index - 1)
            {

                case 0:
                    path = "Item/Symbol/fieldwar_Icon_a_";
                    break;

                case 1:
                    path = "Item/Symbol/fieldwar_Icon_b_";
                    break;

                case 2:
                    path = "Item/Symbol/fieldwar_Icon_c_";
                    break;

                case 3:
                    path = "Item/Symbol/fieldwar_Icon_d_";
                    break;

                case 4:
                    path = "Item/Symbol/fieldwar_Icon_f_";
                    break;

                case 5:
                    path = "Item/Symbol/fieldwar_Icon_e_";
                    break;
            }
        }
        else
        {
            path = null;
        }

        return path;
    }

    /// <summary>
    /// A negative ID returns the empty-slot image without a table lookup.
    /// </summary>
    public string GetItemGradeBgPath(long ItemID)
    {
        if(ItemID < 0)
        {
            return m_NullPath;
        }

        long lGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", ItemID);
        // Each test is an upper bound, so the chain treats the GRADE values as rising thresholds
        // in the order tested. A grade that falls between two members gets the next higher bucket,
        // and one above MIXGRADE falls back to m_NullPath.
        if(lGrade <= (int)GRADE.COMMON)
        {
            return m_NullPath;
        }
        else if(lGrade <= (int)GRADE.RARE)
        {
            return m_itemBgPathOfQuality;
        }
        else if (lGrade <= (int)GRADE.NAMED)
        {
            return m_itemBgPathOfNamed;
        }
        else if (lGrade <= (int)GRADE.EPIC)
        {
            return m_itemBgPathOfRare;
        }
        else if (lGrade <= (int)GRADE.LEGEND)
        {
            return m_itemBgPathOfLegend;
        }
        else if (lGrade <= (int)GRADE.MYTH)
        {
            return m_itemBgPathOfSet;
        }
        else if (lGrade <= (int)GRADE.MIXGRADE)
        {
            return m_itemBgPathOfMix;
        }
        else
        {
            return m_NullPath;
        }
    }

    /// <summary>
    /// Returns the frame image for a gained item. The paths here carry an "Img/" prefix, unlike
    /// those from GetItemGradeBgPath.
    /// </summary>
    public string GetGainItemGradeBgPath(long ItemID)
    {
        string path = "Img/CompulsoryImg/UI/Item_W";

        if (ItemID < 0)
            return path;

        // Items of type TYPE_COMMON always get the "Item_O" frame, whatever their grade; the grade
        // is read only for other types.
        if((ITEM_TYPE)CSItemBasicInfo.GetItemType(ItemID) == ITEM_TYPE.TYPE_COMMON)
        {
            path = "Img/CompulsoryImg/UI/Item_O";
        }
        else
        {
            long grade = CSVDataParser.Instance.GetCSVIntData("Item",
                                                              "ITEM_GRADE",
                                                              ItemID);

            // This branch is empty on purpose, so grades at or below COMMON keep the default
            // "Item_W" frame set above.
            if (grade <= (int)GRADE.COMMON)
            {
            }
            else if (grade <= (int)GRADE.RARE)
            {
                path = "Img/CompulsoryImg/UI/Item_G";
            }
            else if (grade <= (int)GRADE.NAMED)
            {
                path = "Img/CompulsoryImg/UI/Item_B";
            }
            else if (grade <= (int)GRADE.EPIC)
            {
                path = "Img/CompulsoryImg/UI/Item_Y";
            }
            else if (grade <= (int)GRADE.LEGEND)
            {
                path = "Img/CompulsoryImg/UI/Item_R";
            }
            else if (grade <= (int)GRADE.MYTH)
            {
                path = "Img/CompulsoryImg/UI/Item_P";
            }
            else if (grade <= (int)GRADE.MIXGRADE)
            {
                path = "Img/CompulsoryImg/UI/Item_S";
            }
        }

        return path;
    }
}


public class AgitBldgSlot
{
    public JOB_TYPE jobType;
    public System.DateTime DT;
    public int itemOID;

    /// <summary>
    /// Reads one slot record of 16 bytes starting at index: a 4-byte job type, an 8-byte remaining
    /// time in seconds and a 4-byte item OID. It returns the index just past the record so that
    /// records can be read back to back, for example 0 in gives 16 out. BitConverter uses the
    /// machine's byte order.
    /// </summary>
    public int FromBinary(int index, byte[] buffer)
    {
        jobType = (JOB_TYPE)System.BitConverter.ToInt32(buffer, index); index += 4;
        long remainTime = System.BitConverter.ToInt64(buffer, index); index += 8;
        itemOID = System.BitConverter.ToInt32(buffer, index); index += 4;

        if (remainTime > 0)
        {
            // The remaining seconds are turned into an absolute local end time now, so the
            // countdown runs from the moment of decoding, not from when the data was sent.
            DT = System.DateTime.Now.AddSeconds(remainTime);
        }
        else
        {
            // No remaining time leaves DT at the default DateTime, far in the past, so
            // GetCurRemainTime returns 0 for this slot.
            DT = new System.DateTime();
        }

        return index;
    }

    /// <summary>
    /// Gives the seconds left until DT, clamped to 0 once the time has passed. Because it uses
    /// DateTime.Now, a change to the system clock changes the result.
    /// </summary>
    public double GetCurRemainTime()
    {
        System.TimeSpan span = DT.Subtract(System.DateTime.Now);
        // 시간이 설정되지 않았은 때 0
        if (span.TotalSeconds > 0)
            return span.TotalSeconds;
        else
            return 0;
    }
}

/// <summary>
/// Holds at most one slot per job type for a building.
/// </summary>
public class AgitBldgInfo : MonoBehaviour
{

    Dictionary<JOB_TYPE, AgitBldgSlot> m_slots = new Dictionary<JOB_TYPE, AgitBldgSlot>();

    public void AddSlot(AgitBldgSlot slot)
    {
        // Dictionary.Add throws ArgumentException if a slot with the same job type already exists;
        // use UpdateSlot to replace one.
        m_slots.Add(slot.jobType, slot);
    }

    public bool Has(JOB_TYPE type)
    {
        return m_slots.ContainsKey(type);
    }

    public AgitBldgSlot GetSlot(JOB_TYPE type)
    {
        if (Has(type))
        { 
            return m_slots[type];
        }
        return null;
    }

    /// <summary>
    /// Replaces a slot only if its job type is already present. An unknown type is not added; it is
    /// only logged, and only in debug builds.
    /// </summary>
    public void UpdateSlot(AgitBldgSlot slot)
    {
        if (Has(slot.jobType))
            m_slots[slot.jobType] = slot;
        else
            if (CSUtils.IsDebug())
                Debug.LogError("UpdateSlot error type:" + slot.jobType);
    }

}

/// <summary>
/// Lazily created singleton that controls the NGUI scrolling text. Init must run after the NGUI
/// root with the "NGUI_Root" tag exists, and Release drops the instance, so the next Instance
/// access builds a new one that needs Init again.
/// </summary>
public class CSNGUIManager
{
    private static CSNGUIManager _instance = null;
    public static CSNGUIManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CSNGUIManager();
            }

            return _instance;
        }
    }

    GameObject _nguiRoot;
    CSNGUIScrollText _scrollText;

    public void Init()
    {
        // If no object has the tag, or it has no CSNGUIScrollText child, the next line throws a
        // NullReferenceException.
        _nguiRoot = GameObject.FindWithTag("NGUI_Root");
        _scrollText = _nguiRoot.GetComponentInChildren<CSNGUIScrollText>();
        _scrollText.Set_Active(false);
    }

    public void Release()
    {
        _scrollText = null;
        _nguiRoot = null;
        _instance = null;
    }

    /// <summary>
    /// The null check turns calls made before Init or after Release into no-ops.
    /// </summary>
    public void Set_Active_ScrollingText(NGUITextType type, bool flag)
    {
        if(_scrollText != null)
        {
            _scrollText.Update_ScrollingText(type, flag);
        }
    }

    /// <summary>
    /// The branches are tested in order and the first match wins. Entering a city or dungeon, or a
    /// guild house where IsEquipableGuildAgitID is true, hides the notice; entering chaos shows the
    /// chaos text. Leaving chaos, a city or such a guild house for any other state turns the notice
    /// back on, following the notice manager's flag. Any other transition leaves the text as it is.
    /// </summary>
    public void Update_NGUI_Text(BGMapState before, BGMapState state)
    {
        if (state == BGMapState.BGMapS_City || state == BGMapState.BGMapS_Dungeon)
        {
            Set_Active_ScrollingText(NGUITextType.SCROLL_NOTICE, false);
        }
        else if (state == BGMapState.BGMapS_Guild_House && GuildManager.Instance.IsEquipableGuildAgitID())
        {
            Set_Active_ScrollingText(NGUITextType.SCROLL_NOTICE, false);
        }
        else if (state == BGMapState.BGMapS_Guild_Chaos)
        {
            Set_Active_ScrollingText(NGUITextType.SCROLL_CHAOS, true);
        }
        else if (before == BGMapState.BGMapS_Guild_Chaos || before == BGMapState.BGMapS_City || (before == BGMapState.BGMapS_Guild_House && GuildManager.Instance.IsEquipableGuildAgitID()))
        {
            Set_Active_ScrollingText(NGUITextType.SCROLL_NOTICE, CSNoticeManager.Instance.IsScrollNotice);
        }
    }

    /// <summary>
    /// Re-applies the notice flag only when the background controller says a scrolling notice
    /// belongs in the current view.
    /// </summary>
    public void Update_NGUI_Text()
    {
        if (CSBackGroundViewController.Instance.IsScrollNotice())
        {
            Set_Active_ScrollingText(NGUITextType.SCROLL_NOTICE, CSNoticeManager.Instance.IsScrollNotice);
        }
    }
}

namespace MelbeTra
{
    public partial class GUIManager
    {
        public enum GABldInSlotState
        {
            Slot_Lock,
            Slot_Idle,
            Slot_Active,
            Slot_Default,
        }

        /// <summary>
        /// Signature for handlers that turn a control plus key data into a name string, reporting
        /// what kind of name was produced through resultType.
        /// </summary>
        private delegate string ProcessSpecialControlName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1);

        /// <summary>
        /// Numbering starts at 1, so slotMineSilver is 2 and slotCraftExp is 7.
        /// </summary>
        private enum GAgitBldSlotType
        {
            slotItem = 1,
            slotMineSilver,
            slotMineIron ,
            slotMineGain ,
            slotMineExp  ,
            slotCraftGain,
            slotCraftExp ,
        };


        /// <summary>
        /// _End follows the last real member and equals the number of HUD types before it (10), so
        /// it can size loops and arrays.
        /// </summary>
        public enum HUDType
        {
            _Default,
            _Scenario,
            _GCity,
            _GHouse_Me,
            _GHouse_Other,
            _GChaos,
            _Dungeon_Normal,
            _Dungeon_Private,
            _Dungeon_GWar,

            _Dungeon_Jewel,
            _End
        }
        public enum MLeftInventoryType
        {
            Sprite_Type,
            UI_Type,
        }

        public enum MouseCursorState
        {
            Cursor_Normal = 0,
            Cursor_Attack,
            Cursor_Defense,
            Cursor_Tactic,
        };

        /// <summary>
        /// Numbering starts at 1, so RecommUser is 4.
        /// </summary>
        enum ReCommendTooltipType
        {
            CompenIntrod = 1,
            CompensRecomm,
            Introduction,
            RecommUser,
        }
    }


    /// <summary>
    /// Used in Guild Item Compose. ButtonCallBack!!
    /// </summary>
    public class ItemInInventory
    {
        /// <summary>
        /// Both the item ID and its index are stored so that a callback can find the exact
        /// inventory entry, not only the item kind.
        /// </summary>
        public long m_itemID = 0;
        public long m_itemIndex = 0;

        public ItemInInventory(long itemID, long itemIndex)
        {
            m_itemID = itemID;
            m_itemIndex = itemIndex;
        }
    }
}

/// <summary>
/// Holds one string and two numeric parameters on a window's GameObject. The properties only store
/// and return their values, with no checks, and they default to null and 0 until they are set.
/// </summary>
public class WinParameter : MonoBehaviour
{
    private string   _strPar1;
    private long     _intPar1;
    private long     _intPar2;

    public string StrPar1
    {
        get { return _strPar1; }
        set { _strPar1 = value; }
    }

    public long IntPar1
    {
        get { return _intPar1; }
        set { _intPar1 = value; }
    }

    public long IntPar2
    {
        get { return _intPar2; }
        set { _intPar2 = value; }
    }
}

/*
 * Shows the current dungeon drops in a reusable grid and closes when the button is pressed.
 * InitUIManager registers the cell text callbacks. InitUI adds one cell per DropItemList entry,
 * keyed by its index. At render time the callbacks map that key back to the entry through GetDrop.
 */
using System.Collections.Generic;
using LanvoTra.PlayerData;
using UnityEngine;

/// <summary>
/// Dungeon reward result window (prefab s5_1): one grid cell per entry of
/// DungeonManager.DropItemList, showing the item name and amount; the button closes it.
/// </summary>
public class CSS5_1 : UIManager2
{
    protected override void OnDestroy()
    {
        Release();
    }

    protected override void InitUIManager()
    {
        SpecialControlHandler.Add("s5_1_Name", Onxxx_Name);
        SpecialControlHandler.Add("s5_1_Count", Onxxx_Count);
        // The handler is bound by its method name, so renaming OnClickConfirm breaks the button.
        EventButtonAdder("s5_1_Btn", "OnClickConfirm");
    }

    public void InitUI()
    {
        GameObject gridObj = GetGameObject("s5_1_Grid");
        UIReuseGrid grid = gridObj != null ? gridObj.GetComponent<UIReuseGrid>() : null;
        if (grid == null)
            return;

        if (!grid.IsInit())
            grid.InitData(null);
        // Clearing first stops a repeated InitUI from stacking new cells on top of old ones.
        grid.ClearItem(false);

        // The cell key is the index into the drop list.
        for (int i = 0; i < DungeonManager.Instance.DropItemList.Count; i++)
        {
            UIReuseContentsData item = new UIReuseContentsData();
            item.SetKeyValue(i);
            grid.AddItem(item, false);
        }
        grid.UpdateAllCellData();
    }

    private void OnClickConfirm()
    {
        TSingleton<UIPrefabManager>.Instance.UIDelete(gameObject.name);
    }

    private DropItemData GetDrop(long index)
    {
        List<DropItemData> list = DungeonManager.Instance.DropItemList;
        // A key out of range gives null, so the callbacks show empty text; for example, index 3 in
        // a three-item list.
        return index >= 0 && index < list.Count ? list[(int)index] : null;
    }

    private string Onxxx_Name(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        DropItemData drop = GetDrop(keyValue);
        // The name is looked up in the Item table by the drop's tid.
        return drop == null ? string.Empty : CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", drop.tid);
    }

    private string Onxxx_Count(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;
        DropItemData drop = GetDrop(keyValue);
        // An amount of 5 shows as "x5".
        return drop == null ? string.Empty : "x" + drop.amount;
    }
}

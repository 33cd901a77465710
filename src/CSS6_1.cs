using LanvoTra.PlayerData;
using UnityEngine;

/// <summary>
/// Name label (prefab s6_1) that follows a dungeon troop sprite: level and troop name from the
/// TroopsPosition table, placed on the UI root under the sprite each frame (CSCharacterObjectInfo).
/// </summary>
public class CSS6_1 : MonoBehaviour
{
    private DunTroopsObject _troops;
    private UILabel _lbl;

    public void SetDunTroopsObj(DunTroopsObject troops)
    {
        _troops = troops;
        Set_Name();
    }

    public void Set_Name()
    {
        if (_lbl == null)
            _lbl = GetComponentInChildren<UILabel>();
        if (_lbl == null || _troops == null)
            return;

        long tid = _troops.GetVarValue(23656L);
        long level = _troops.GetVarValue(23661L);
        _lbl.text = "Lv." + level + " " + CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_NAME", tid);
    }

    /// <summary>The world point is lowered by 20 units, so the label sits under the sprite.</summary>
    public void Update_Position(Vector3 worldPos)
    {
        UIRoot root = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.GetComponent<UIRoot>();
        Camera cam = CSCameraManager.Instance.MainCamera;
        if (root == null || cam == null)
            return;

        worldPos.y -= 20f;
        transform.localPosition = TSingleton<CSUtilManager>.Instance.GetWorldToScreenPosition(root, cam, worldPos);
    }
}

/// <summary>
/// Holds GUI prefab resource paths as constants, named after their folder and file. Because they
/// are const, other assemblies compile the values in and must be rebuilt when one changes.
/// </summary>
public static class GUIPath
{
    public const string GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear = "GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear";
    public const string GUI_StrengthenGearUI_5362_WIN_StrengthenGem = "GUI/StrengthenGearUI/5362_WIN_StrengthenGem";
    public const string GUI_StrengthenGearUI_5366_WIN_StrengthenGear = "GUI/StrengthenGearUI/5366_WIN_StrengthenGear";
    public const string GUI_Utils_5579_WIN_WaitingGauge = "GUI/Utils/5579_WIN_WaitingGauge";
    public const string GUI_Utils_5588_WIN_GainBoxItem = "GUI/Utils/5588_WIN_GainBoxItem";
}

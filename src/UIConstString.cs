// Small UI enums. ST_BONUS = 3: the player-buff button opens sub-menu 3, the player buff window
// (GUIManager.OpenSubMenu). The other numbers are not shown by the code; plain distinct values.

// The key variable a detail window is opened with: a commander or an item.
public enum UIConstString { UI_TYPE_CMD = 1, UI_TYPE_ITEM }

public enum SubMenuType { ST_BONUS = 3 }

// Key variables of string-table lookups.
public enum StringTableEnum { StringTable_m_Return_CMD_Info = 1, StringTable_MOS_Num }
public enum SystemStringTablemappedEnum { ENUM_ASK_DESC = 1 }

// A message to the NGUI windows (UIPrefabManager.SendMsg, UIManager2.OnMsg2).
public enum UIMessage { UI_UPDATE, UI_UPDATE_IN_CHILDRENS, UI_UPDATE_DE_CHILDRENS, UI_UPDATE_PAR_GAMEOBJECT, UI_DISABLEACTIVE_GAMEOBJECT }

// A window's tab (UIManager2.Update_UI, SetToggle).
public enum UITab { DEFAULT }

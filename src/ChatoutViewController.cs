/*
 * Manages the tabs of a chat window and remembers the chosen tab as a ChatType in CurSecelctedTab.
 * SelectChatoutViewMenu sets every toggle for the clicked one, records its type and clears the
 * whisper or guild alarm. It then refreshes the label through Update_5101_LBL_ChatOut.
 * ChangeChatoutViewMenu uses the stored tab and a channel to decide whether to switch tabs
 * automatically.
 */
using UnityEngine;

public class ChatoutViewController
{
	private static ChatoutViewController instance;
	
	public static ChatoutViewController Instance
	{
		get
		{
			if (instance == null)
			{	
				instance = new ChatoutViewController();
			}
			return instance;
		}
	}

	//此为开始地方
	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle toggle = window.GetControlByType<BitToggle>("5101_TAB_All");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5101_TAB_Chating");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5101_TAB_System");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5101_TAB_Guild");
			if (toggle.Value)
			{
				return toggle;
			}
            toggle = window.GetControlByType<BitToggle>("5101_TAB_Whisper");
            if (toggle.Value)
            {
                return toggle;
            }

			//默认初始化为ALL
			toggle = window.GetControlByType<BitToggle>("5101_TAB_All");
			toggle.SetValueWithoutEvent(true);
			
			return toggle;
		}
		return null;
	}

	/// <summary>
	/// Written only by SelectChatoutViewMenu; ChangeChatoutViewMenu reads it to decide whether to
	/// switch.
	/// </summary>
	public ChatType CurSecelctedTab
	{
		get;
		set;
	}
	
	public void SelectChatoutViewMenu(BitToggle c)
	{
		BitWindow parent = MelbeTra.GUIManager.Instance.GetWindow(c);
		if (parent != null)
		{
			BitToggle tab = parent.GetControlByType<BitToggle>("5101_TAB_All");
			if (c.name.Contains("5101_TAB_All"))
			{
				// These tabs use SetValueWithoutEvent, not the SetTABValueWithoutEvent used by
				// other windows.
				tab.SetValueWithoutEvent(true);
				CurSecelctedTab = ChatType.ALL;
			}
			else
			{
				tab.SetValueWithoutEvent(false);
			}
			
			tab = parent.GetControlByType<BitToggle>("5101_TAB_Chating");
			if (c.name.Contains("5101_TAB_Chating"))
			{
				tab.SetValueWithoutEvent(true);
				CurSecelctedTab = ChatType.NORMAL;
			}
			else
			{
				tab.SetValueWithoutEvent(false);
			}

			tab = parent.GetControlByType<BitToggle>("5101_TAB_System");
			if (c.name.Contains("5101_TAB_System"))
			{
				tab.SetValueWithoutEvent(true);
				CurSecelctedTab = ChatType.SYSTEM;
			}
			else
			{
				tab.SetValueWithoutEvent(false);
			}

            tab = parent.GetControlByType<BitToggle>("5101_TAB_Whisper");
            if (c.name.Contains("5101_TAB_Whisper"))
            {
                tab.SetValueWithoutEvent(true);
                CurSecelctedTab = ChatType.WHISPER;
                MelbeTra.GUIManager.Instance.IsWhisperAlarm = false;
            }
            else
            {
                tab.SetValueWithoutEvent(false);
            }

			//mobage에서는 whisper 탭 미노출
			if(GlobalConfig.Instance.IsMobage)
			{
				// tab still holds the Whisper toggle at this point, so this hide must come before
				// tab is reassigned to Guild.
				tab.Visible = false;
			}
			
			tab = parent.GetControlByType<BitToggle>("5101_TAB_Guild");
			if (c.name.Contains("5101_TAB_Guild"))
			{
				CurSecelctedTab = ChatType.GUILD;
				tab.SetValueWithoutEvent(true);
                MelbeTra.GUIManager.Instance.IsGuildAlarm = false;
            }
			else
			{
				tab.SetValueWithoutEvent(false);
			}

			// Runs after CurSecelctedTab is set, so the label matches the new tab.
			MelbeTra.GUIManager.Instance.Update_5101_LBL_ChatOut();
		}
	}

	public void ChangeChatoutViewMenu(BitWindow window, ChatChannel channel)
	{
		if (window == null)
		{
			return;
		}

		// No automatic switch happens while the stored tab is NULL or NORMAL, so the Chating tab
		// is never left this way.
		if (CurSecelctedTab == ChatType.NULL || CurSecelctedTab == ChatType.NORMAL)
			return;

		// Example: with System selected, a GUILD channel moves to the Guild tab, WHISPER keeps
		// System, and any other channel reselects All. All is reselected even when it is already
		// shown, which runs the label update again.
		if (channel == ChatChannel.GUILD)
		{
			if (this.CurSecelctedTab != ChatType.GUILD)
			{
				BitToggle tab = window.GetControlByType<BitToggle>("5101_TAB_Guild");
				this.SelectChatoutViewMenu(tab);
			}

		}
        else if (channel != ChatChannel.WHISPER)
		{
			BitToggle tab = window.GetControlByType<BitToggle>("5101_TAB_All");
			this.SelectChatoutViewMenu(tab);	
		}
	}
}

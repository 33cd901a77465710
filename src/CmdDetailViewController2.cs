/*
 * Controls the General, Disposition, Mix and Training tabs of the 5554_WIN_Troops window.
 * GetCurToggle returns whichever of Mix, Training or Disposition is on, and otherwise turns
 * General on. SelectCmdDetailViewMenu shows the group of the clicked tab and hides the others.
 * Choosing General also restores the item or gem sub-tab through CmdDetailGoodsViewController and
 * updates the mastery button. Afterwards the method can refresh the whole window and clears
 * tutorial flags for tabs that are not selected.
 */
using UnityEngine;
using LanvoTra.PlayerData;

public class CmdDetailViewController2
{
	private static CmdDetailViewController2 instance;
	
	public static CmdDetailViewController2 Instance
	{
		get
		{
			if (instance == null)
			{	
				instance = new CmdDetailViewController2();
			}
			return instance;
		}
	}
	
	//此为开始地方
	public BitToggle GetCurToggle(BitWindow window)
	{
		
		if (window != null)
		{
			BitToggle toggle = window.GetControlByType<BitToggle>("5554_TAB_Mix");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5554_TAB_Training");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5554_TAB_Disposition");
			if (toggle.Value)
			{
				return toggle;
			}
			// General is never tested; it is forced on whenever none of the other three tabs is
			// on.
			toggle = window.GetControlByType<BitToggle>("5554_TAB_General");
			toggle.SetValueWithoutEvent(true);			
			return toggle;
		}
		return null;
	}

    public BitToggle GetCurToggle()
    {
        // Resolves the window path through UIPathInfo and passes the window found, which may be
        // null, to the other overload.
        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
        return GetCurToggle(MelbeTra.GUIManager.Instance.FindGUIWindow(path));
    }
	
	public void SelectCmdDetailViewMenu(BitToggle c, bool isUpdate = true)
	{
		BitWindow parent = MelbeTra.GUIManager.Instance.GetWindow (c);
		if (parent != null)
		{
			// Read before the tabs are handled; only the General branch uses it, for the mastery
			// button.
			long CmdId =parent.GetSelectedKeyValueInTable("5554_TXT_General");
			
			//기술탭
			BitToggle tab = parent.GetControlByType<BitToggle> ("5554_TAB_General");
			// Every tab is checked for null, so a window without one of these tabs just skips it.
			if (tab != null)
			{
				if (c.name == "5554_TAB_General")
				{
					tab.SetTABValueWithoutEvent (true);
					parent.SetHidableControl<BitGroup> ("5554_GRP_DetailSkill", true);
					parent.SetEnableControl<BitGroup>("5554_GRP_DetailSkill", true);



					//아이템 켜지게 하기
					BitToggle groupTab = CmdDetailGoodsViewController.Instance.GetCurToggle(parent);
					CmdDetailGoodsViewController.Instance.SelectDetailGoodsListViewMenu(parent, groupTab);

					MelbeTra.GUIManager.Instance.Update_MasteryBtn(parent,CmdId) ;

					long tutorialEnd = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(20017);
					// The event picture is hidden only when global variable 20017 reads 0.
					if(tutorialEnd == 0)
					{
						BitDrawTexture drawTexture = parent.GetControlByType<BitDrawTexture>("5554_PIC_Event");
						if(drawTexture != null)
						{
							drawTexture.Visible = false;
						}
					}

				}
				else
				{
					// Leaving General also removes the reset window and hides the Dismiss and
					// Mastery buttons.
					MelbeTra.GUIManager.Instance.Delete_5589_WIN_ResetMos() ;

					tab.SetTABValueWithoutEvent (false);
					parent.SetHidableControl<BitGroup> ("5554_GRP_DetailSkill", false);
					parent.SetHidableControl<BitButton> ("5554_BTN_Dismiss", false);
					parent.SetHidableControl<BitButton> ("5554_BTN_Mastery", false);

				}
			}
			
			//지형탭
			tab = parent.GetControlByType<BitToggle> ("5554_TAB_Disposition");
			if (tab != null)
			{
				if (c.name == "5554_TAB_Disposition")
				{
					tab.SetTABValueWithoutEvent (true);
					parent.SetHidableControl<BitGroup> ("5554_GRP_Disposition", true);
					if(GlobalConfig.Instance.IsMobile())
					{
						// On mobile, opening Disposition also hides the formation-selection group.
						parent.SetHidableControl<BitGroup>("5554_GRP_SelectFormation", false);
					}
				}
				else
				{
					tab.SetTABValueWithoutEvent (false);
					parent.SetHidableControl<BitGroup> ("5554_GRP_Disposition", false);
				}
			}
			
			//합성탭
			tab = parent.GetControlByType<BitToggle> ("5554_TAB_Mix");
			if (tab != null)
			{
				if (c.name == "5554_TAB_Mix")
				{
					tab.SetTABValueWithoutEvent (true);
					parent.SetHidableControl<BitGroup>("5554_GRP_Mix", true);
					BitDrawTexture drawTexture = parent.GetControlByType<BitDrawTexture>("5554_PIC_Card_CMD_Result");
					if(drawTexture != null)
					{
						// The result picture's key name and value are reset to 0 every time Mix is
						// opened.
						drawTexture.VarKeyName =0 ;
					 	drawTexture.VarkeyValue=0;
					}
					BitLabel bitLabel = parent.GetControlByType<BitLabel> ("5554_LBL_MixQuestion");
					bitLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(3900678) ;
				}
				else
				{
					tab.SetTABValueWithoutEvent (false);
					parent.SetHidableControl<BitGroup>("5554_GRP_Mix", false);
				}
			}
			
			//훓련탭
			tab = parent.GetControlByType<BitToggle> ("5554_TAB_Training");
			if (tab != null)
			{
				// Training is matched with Contains, while the other three tabs need an exact
				// name.
				if (c.name.Contains("5554_TAB_Training"))
				{
					tab.SetTABValueWithoutEvent (true);
					parent.SetHidableControl<BitGroup>("5554_GRP_Training", true);
				}
				else
				{
					tab.SetTABValueWithoutEvent (false);
					parent.SetHidableControl<BitGroup>("5554_GRP_Training", false);
				}
			}

			// Passing false leaves the window contents as they were, so only tab states and groups
			// change.
			if(isUpdate){
				MelbeTra.GUIManager.Instance.UpdateContents_5554_WIN_Troops(parent);
			}

			// Each tutorial flag is cleared whenever its own tab is not the one selected.
			if (c.name != "5554_TAB_Disposition")
			{
				MelbeTra.GUIManager.Instance.IsDispositionTutorialUI = false ;
			}

            if (c.name != "5554_TAB_Mix")
            {
                MelbeTra.GUIManager.Instance.IsTutorialCmdMixUI = false;
            }

		}
	}
}

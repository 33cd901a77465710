/*
 * Moves the battlefield skill tooltip window back inside the screen when it crosses an edge, then
 * converts the position to default-resolution coordinates.
 */
using UnityEngine;
using MelbeTra;
using LanvoTra;

public class CSSkillTooltipOnBattleField : CSToolTipController
{
	#region implemented abstract members of CSToolTipController
	public override void CheckLocation ()
	{
		BitForm skillTooltip = (BitForm)gameObject.GetComponent (typeof(BitForm));
		BitWindow wnd = skillTooltip.SingleWindow;

		float width = wnd.Size.Width;
		float height = wnd.Size.Height;
		float posX = wnd.Location.X;
		float posY = wnd.Location.Y;

		if (posX <= 0) 
		{
			if(CSUtils.IsDebug())
				Debug.Log ("ChekLocation tempX < 0 " + posX);
			posX = MainScreenController.GetXLength (191) ;
		} 
		else if (!MainScreenController.Instance.IsWidthLineInRightScreen (wnd.Location.X, width))
		{
			posX = posX - width - MainScreenController.GetXLength (85);
		}
		// The vertical check is separate from the horizontal one. Once Y plus height reaches the
		// scaled 710 value, posY drops so that the sum lands on the scaled 645 value.
		if (wnd.Location.Y + height >= MainScreenController.GetYLength (710))
		{
			posY -= (wnd.Location.Y + height) - MainScreenController.GetYLength (645);
		}
		else if (!MainScreenController.Instance.IsHeightLineInTopScreen (wnd.Location.Y, height))
		{
			posY = posY + height + MainScreenController.GetYLength (m_yOffset);
		}

		float calcPosX, calcPosY;
		MainScreenController.Instance.GetDefaultResolutionPoint (posX, posY, out calcPosX, out calcPosY);
		wnd.Set_Location (calcPosX, calcPosY);
	}
	#endregion
}

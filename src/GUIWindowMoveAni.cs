/*
 * Moves a GUI window, found through the GUI manager by GUIPath, from a given start point to EndPos
 * with an iTween value tween, then deletes the window. StartMove chooses one of two callback
 * pairs. In the disposition pair, the update callback also stops the tween and deletes the window
 * once the manager's disposition tutorial flag turns false. Callbacks are named by string, so
 * renaming any of them breaks the tween with no compile error.
 */
using UnityEngine;

public class GUIWindowMoveAni : MonoBehaviour {
	private Vector2 StartPos;
	public Vector2 EndPos;
	public float PlayTime;
	public float DelayTime;

	public float DestroyDelayTime;


	public string GUIPath;

	private BitWindow myWindow;

	public string strEaseType = "easeInQuad";

	public GUIWindowMoveAni()
	{

		
	}
	
	public void StartMove(bool isMoveDispos, float StartX, float StartY)
	{
		myWindow = MelbeTra.GUIManager.Instance.GetWindow (GUIPath);
		if (myWindow != null) {
			StartPos.x = StartX;
			StartPos.y = StartY;

			// A zero vector handed to the completion callback, which ignores it and places the
			// window at EndPos instead.
			Vector2 newVec2 = new Vector2();

			if(isMoveDispos)
				iTween.ValueTo(this.gameObject, iTween.Hash ("from", StartPos, "to", EndPos, "easetype", strEaseType, "delay", DelayTime, "time", PlayTime, "onupdate", "OnSecUpdateDispos", "oncomplete", "OneSecondCompleteDisPos", "oncompleteparams", newVec2 ));
			else
				iTween.ValueTo(this.gameObject, iTween.Hash ("from", StartPos, "to", EndPos, "easetype", strEaseType, "delay", DelayTime, "time", PlayTime, "onupdate", "OnSecUpdate", "oncomplete", "OneSecondComplete", "oncompleteparams", newVec2 ));
		}
	}

	private void OnSecUpdate(Vector2 newPos)
	{
		if (myWindow != null) {
			myWindow.ForceSetXPosition (newPos.x);
			myWindow.ForceSetYPosition (newPos.y);
		}
	}

	private void OnSecUpdateDispos(Vector2 newPos)
	{
		if (myWindow != null) 
		{
			if(MelbeTra.GUIManager.Instance.IsDispositionTutorialUI == false)
			{
				StopMoveAni();
			}
			else
			{
				myWindow.ForceSetXPosition (newPos.x);
				myWindow.ForceSetYPosition (newPos.y);
			}

		}
	}

	void OneSecondCompleteDisPos(Vector2 newPos)
	{
		if (myWindow != null) 
		{
			myWindow.ForceSetXPosition (EndPos.x);
			myWindow.ForceSetYPosition (EndPos.y);

		}

		// With VarkeyValue 1, a timer call to OpenMouseCursorMoveOnDisPos with Number 2 is
		// reserved 1.3 seconds ahead, before the window is queued for deletion.
		if(myWindow.VarkeyValue == 1)
		{
			SGTimer.ReserveFunctions(1.3f, "OpenMouseCursorMoveOnDisPos", CSPlayer.Hash ( "Number", 2));
		}

		MelbeTra.GUIManager.Instance.DeleteGUIObject (myWindow, DestroyDelayTime);

	}

	void OneSecondComplete(Vector2 newPos)
	{
		if (myWindow != null) 
		{
			myWindow.ForceSetXPosition (EndPos.x);
			myWindow.ForceSetYPosition (EndPos.y);
		}
		
		MelbeTra.GUIManager.Instance.DeleteGUIObject (myWindow, DestroyDelayTime);
		
	}

	void OnScale(float value)
	{
		if (myWindow != null) 
		{
			// Each call shrinks the window by 7 in width and 9 in height, so repeated calls keep
			// shrinking it.
			myWindow.ForceSetSize(myWindow.Size.Width - 7, myWindow.Size.Height - 9);
		}
	}


	void OneScaleComplete(float value)
	{

	}
	
	void StopMoveAni()
	{
		// Stops every iTween on this object first so no later update callback touches the window,
		// which is then deleted with no delay.
		iTween.Stop (this.gameObject);
		MelbeTra.GUIManager.Instance.DeleteGUIObject (myWindow, 0);
	}

}

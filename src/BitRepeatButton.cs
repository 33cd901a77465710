/*
 * Draws a Unity GUI.RepeatButton from Content at Position, with Style when one is set, and raises
 * ButtonClick with the current event's mouse button on each draw where the button reports being
 * held.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;

//Do not directly instantiate this class, use BitControlFabric methods to create instance of this class.
public class BitRepeatButton: BitControl
{
	public BitRepeatButton ()
	{
	
	}
	
	public event MouseEventHandler ButtonClick;
	
	public override string GetTypeName ()
	{
		return "RepeatButton";
	}
	
	public string Text {
		get {
			return this.Content.text;
		} 
		set {
			
			this.Content.text = value;
		}
	}
	
	public Texture2D Image {
		get {
			return this.Content.image as Texture2D;
		} 
		set {
			this.Content.image = value;
		}
	}
	
	public override void DoDraw ()
	{
		bool bResult = false;
		int iButton = -1;
		if (this.Style == null) {
			bResult = GUI.RepeatButton (this.Position, this.Content);
		} else {
			bResult = GUI.RepeatButton (this.Position, this.Content, this.Style);
		}
		
		// Read after drawing, because GUI.RepeatButton returns true on every call while held, so
		// ButtonClick can fire many times during a single press.
		iButton = Event.current.button;
		if (bResult && ButtonClick != null) {
			ButtonClick.Invoke (this, new ClickEventArgs ((MouseButton)iButton));
		}
	}
	
	
	public override void Init ()
	{
		base.Init ();
	}
}

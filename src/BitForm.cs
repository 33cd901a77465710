/*
 * Wraps one child BitWindow as a form: most properties forward to that window, which is found
 * among the direct children on first use or created by AddWindow. Each GUI pass, DrawGUI applies
 * the form's transform and depth, draws the window, and then CheckEvent turns the current IMGUI
 * event into MouseClicked, MouseReleased or scroll calls. Those calls flip the screen position
 * into GUI space before hit-testing the window. Modal forms are pushed to BitFormsManager in Awake
 * or ShowModal and are taken out again in Close or OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using MelbeTra;
using Zenmelix.Unity.Gui;

[ExecuteInEditMode]
public class BitForm : MonoBehaviour
{

	/// <summary>
	/// Cached window. It stays null until GetWindow finds a child BitWindow or SingleWindow is
	/// assigned.
	/// </summary>
	private BitWindow _window;
	/// <summary>
	/// Seconds that DeleteGameObject waits. It is read once, when the coroutine creates its wait.
	/// </summary>
	private float _delayTiem;
	private string  _delayFunName;

	/// <summary>
	/// Form-level visibility, tested in DrawGUI before the window's own Visible flag. Show and Hide
	/// set it.
	/// </summary>
	[SerializeField]
	private bool _visible = true;
    [SerializeField] 
    private GUIDepth _windowDepth = GUIDepth.Middle;
    
	/// <summary>
	/// While true, both OnGUI and OnDrawFormGUI draw the form.
	/// </summary>
	private bool _isOutGUIManager = true;
	
	
	public GUIDepth FormDepth
	{
		get
		{
			return _windowDepth;
		}
		set
		{
			_windowDepth = value;
		}
	}

	public BitWindow SingleWindow
	{
		get
		{
		    return GetWindow();
		}

		set
		{
		    _window = value;
		}
	}

    /// <summary>
    /// Returns the cached window, or scans the direct children in order and caches the first
    /// BitWindow it finds. Grandchildren are not searched. If no child has one, _window stays null
    /// and the scan repeats on the next call.
    /// </summary>
    private BitWindow GetWindow()
	{
		if(_window != null)
			return _window;

		for (int countIndex = 0, countMax = transform.childCount; countIndex < countMax; ++countIndex)
		{
			Transform item = transform.GetChild(countIndex);
			_window = (BitWindow)item.GetComponent( typeof(BitWindow) );
			if(_window != null)
				break;
		}

	    return _window;
	}

	
	/// <summary>
	/// This and the forwarding properties below read SingleWindow with no null check, so they need
	/// a window to exist first.
	/// </summary>
	public long ID
	{
		get
		{
			return SingleWindow.ID;
		}
	}

	public int WindowID
	{
		get
		{
			return SingleWindow.WindowId;
		}
	}

	public object Tag
	{
		get
		{
			return SingleWindow.Tag;
		}
		set
		{
			SingleWindow.Tag = value;
		}
	}

	public WindowModes WindowMode
	{
		get
		{
			return SingleWindow.WindowMode;
		}
		set
		{
			SingleWindow.WindowMode = value;
		}
	}

	public GUIFormMode FormMode
	{
		get
		{
			return SingleWindow.FormMode;
		}
		private set
		{
			SingleWindow.FormMode = value;
		}
	}

	public string Text
	{
		get
		{
			return SingleWindow.Text;
		}
		set
		{
			SingleWindow.Text = value;
		}
	}

	public Size Size
	{
		get
		{
			return SingleWindow.Size;
		}
		set
		{
			SingleWindow.Set_Size(value.Width, value.Height);
		}
	}

	public Point Location
	{
		get
		{
			return SingleWindow.Location;
		}
		set
		{
			SingleWindow.Set_Location(value.X, value.Y);
		}
	}

	public bool Enabled
	{
		get
		{
			return SingleWindow.Enabled;
		}
		set
		{
			SingleWindow.Enabled = value;
		}
	}

	public bool Visible
	{
		get
		{
			return this._visible;
		}
		private set
		{
			this._visible = value;
		}
	}

	public GUISkin DefaultSkin
	{
		get
		{
			return SingleWindow.DefaultSkin;
		}
		set
		{
			SingleWindow.DefaultSkin = value;
		}
	}

	public bool Draggable
	{
		get
		{
			return SingleWindow.Draggable;
		}		
		set
		{
			SingleWindow.Draggable = value;
		}
	}

	/// <summary>
	/// Creates a child GameObject holding a new BitWindow that is its own Parent and ParentWindow
	/// and that takes the form's depth. The new window replaces the cached one, so a second call
	/// adds another child and the form then uses the newest window.
	/// </summary>
	public BitWindow AddWindow()
	{
		GameObject obj = new GameObject();
		BitWindow window = (BitWindow)obj.AddComponent(typeof(BitWindow));
		window.Parent = window;
		window.ParentWindow = window;
		window.FormDepth = FormDepth;
		obj.transform.parent = this.transform;
		obj.name = "SingleWindow";
		SingleWindow = window;
		
		return window;
	}

	
	private void Awake()
	{
		// A serialized depth whose integer value is outside 0 to 3 is reset to Middle before
		// anything else reads it.
		if ((int)FormDepth < 0 || (int)FormDepth > 3)
		{
			FormDepth = GUIDepth.Middle;
		}
		// A form saved as modal registers itself on load, and OnDestroy removes it again. A form
		// made in code has no window until AddWindow, so it has no mode here.
		if (SingleWindow != null && FormMode == GUIFormMode.Modal)
		{
			BitFormsManager.Instance.PushModal(this);
		}
	}
	
	private void OnDestroy()
	{
		// Removes this form's own entry, if Close has not removed it already.
		if (FormMode == GUIFormMode.Modal)
		{
			BitFormsManager.Instance.CloseForm(this);
		}
	}
	
	public bool IsOutGUIManager
	{
		get
		{
			return _isOutGUIManager;
		}		
		set
		{
			_isOutGUIManager = value;
		}
	}
	
	
	public void OnGUI()
	{
		if (IsOutGUIManager)
		{
			DrawGUI();
		}
	}

	public void OnDrawFormGUI()
	{
		if (IsOutGUIManager)
		{
			DrawGUI();
		}
	}

	/// <summary>
	/// A form with no window counts as active, so DrawGUI still runs CheckEvent; the event handlers
	/// then check for a null window themselves.
	/// </summary>
	public bool IsGUIActive()
	{
		if (SingleWindow != null)
		{
			return SingleWindow.IsGUIActive();
		}
		return true;
	}

	/// <summary>
	/// GUI.matrix takes the transform, so moving or scaling the GameObject moves or scales the
	/// drawn window. After drawing, Top brings the window to the front and Bottom sends it to the
	/// back; other depths leave the order alone. The event check sits outside the visibility test,
	/// so a hidden form still handles events.
	/// </summary>
	public void DrawGUI()
	{
		if (_visible)
		{
			if (SingleWindow != null && SingleWindow.Visible)
			{
	            GUI.matrix = transform.localToWorldMatrix;
	            GUI.depth = (int)FormDepth;

				SingleWindow.Draw();
				if (FormDepth == GUIDepth.Top)
				{
					GUI.BringWindowToFront(SingleWindow.WindowId);
				}
				else if (FormDepth == GUIDepth.Bottom)
				{
					GUI.BringWindowToBack(SingleWindow.WindowId);
				}
			}
		}

        if (IsGUIActive())
            CheckEvent();
	}

	private void MouseDragStart(Event e, Vector3 pos)
	{
		pos.y = Screen.height - pos.y;
		if (SingleWindow != null && SingleWindow.Enabled && SingleWindow.IsClickDetecting)
		{
			if (SingleWindow.AbsolutePosition.Contains(pos))
			{
			}
		}
	}

	/// <summary>
	/// The y flip is needed because Input.mousePosition counts from the bottom of the screen and
	/// GUI rects count from the top: with Screen.height 768, a mouse y of 700 becomes 68. Event
	/// buttons 0, 1 and 2 map to Left, Right and Middle; any other button, or a null event, stays
	/// Left. If the window rejects the release, the player's drag state is forced off and false is
	/// returned.
	/// </summary>
	public bool MouseReleased(ClickType clicktype, Vector3 pos, Event mouseevent)
	{
		pos.y = Screen.height - pos.y;
        if (SingleWindow != null && SingleWindow.IsClickDetecting && SingleWindow.Visible && SingleWindow.Enabled)
        {
			if (SingleWindow.AbsolutePosition.Contains(pos))
			{
				if(CSUtils.IsDebug())
					Debug.Log("MouseReleased " + this.name + " pos: " + pos);
				
				MouseButton mousebtn = MouseButton.Left;
				if(mouseevent != null)
				{
					if(mouseevent.button == 0)
						mousebtn = MouseButton.Left;
					else if(mouseevent.button == 1)
						mousebtn = MouseButton.Right;
					else if(mouseevent.button == 2)
						mousebtn = MouseButton.Middle;
				}
				if(!SingleWindow.Released(pos, new ClickEventArgs(mousebtn), clicktype))
				{
					if(CSUtils.IsDebug())
						Debug.Log("Released Failed ");
					CSPlayer.Instance.ReleaseDragStateOnForced();
					return false;
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The button is first set from the click type, where MouseRight and MouseRightDown both mean
	/// Right, and then the event's button overrides it. For example, MouseRight with event button 0
	/// ends as Left. Returns true only when the pointer is inside the window and the window's
	/// Clicked accepts it.
	/// </summary>
	public bool MouseClicked(ClickType clicktype, Vector3 pos,Event mouseevent)
	{
		pos.y = Screen.height - pos.y;
		if (SingleWindow != null && SingleWindow.IsClickDetecting && SingleWindow.Enabled && SingleWindow.Visible)
		{
			if (SingleWindow.AbsolutePosition.Contains(pos))
			{
				MouseButton mousebtn = MouseButton.Left;
				if(clicktype == ClickType.MouseRight)
					mousebtn = MouseButton.Right;
				else if(clicktype == ClickType.MouseRightDown)
					mousebtn = MouseButton.Right;

				if(mouseevent != null)
				{
					if(mouseevent.button == 0)
						mousebtn = MouseButton.Left;
					else if(mouseevent.button == 1)
						mousebtn = MouseButton.Right;
					else if(mouseevent.button == 2)
						mousebtn = MouseButton.Middle;
				}

				if(!SingleWindow.Clicked(pos, new ClickEventArgs(mousebtn), clicktype))
				{
					return false;
				}
				return true;
			}
		}
		return false;
	}

	
	/// <summary>
	/// Unlike the click handlers, this checks neither Enabled nor Visible; it only hit-tests and
	/// returns whatever control the window reports, or null.
	/// </summary>
	public BitControl CheckTouchDrag(ClickType clicktype, Vector3 pos, Event mouseevent)
	{
		pos.y = Screen.height - pos.y;
		if (SingleWindow != null)
		{
			if (SingleWindow.AbsolutePosition.Contains(pos))
			{
				BitControl result = SingleWindow.CheckTouchDrag(pos, clicktype);
				if(result != null)
				{
					if(CSUtils.IsDebug())
						Debug.Log("CheckTouchDrag Touched " + this.name);
					return result;
				}
			}
		}
		return null;
	}

	
	/// <summary>
	/// Runs only on desktop and reads Event.current, so it must be called during an IMGUI pass.
	/// </summary>
	private void CheckEvent()
	{
		if(GlobalConfig.IsDeskTop())
		{
			Event e = Event.current;	
			if (e == null)
			{
				return;
			}
			
			if(e.clickCount > 1 && e.type == EventType.Ignore && this.name.Contains("5202_WIN_Gear"))
			{
				MouseClicked(ClickType.MouseLeftDouble, Input.mousePosition,e);
				return;
			}

			// With the left button, MouseDown sends a single or double click by clickCount.
			// MouseUp sends a release while the player is dragging and otherwise another MouseLeft
			// click, so for most forms one left click reaches MouseClicked on both down and up.
			if (e.button == 0 && e.isMouse)
			{
				if (e.type == EventType.MouseDown)
				{
					if(e.clickCount == 1)
					{
						if(!this.name.Contains("5202_WIN_Gear")            // To prohibit MouseClick to Doubleclick
						   && !this.name.Contains("5362_WIN_StrengthenGem"))   // To prohibit MouseClick to Doubleclick
							MouseClicked(ClickType.MouseLeft, Input.mousePosition,e);
					}
					else if(e.clickCount > 1)
					{
						MouseClicked(ClickType.MouseLeftDouble, Input.mousePosition,e);
					}
				}
				else if (e.type == EventType.MouseUp)
				{
					if(CSPlayer.Instance.CurMouseState == CSPlayer.MouseState.Drag)
					{
						MouseReleased(ClickType.MouseReleased, Input.mousePosition, Event.current);
					}
					else
					{
						MouseClicked(ClickType.MouseLeft, Input.mousePosition, e);
					}
				}
			}
			else if (e.button == 1)
			{
				// Right-button up and down map to separate click types.
				if (e.type == EventType.MouseUp)
				{
					MouseClicked(ClickType.MouseRight, Input.mousePosition, Event.current);
				}
				else if (e.type == EventType.MouseDown)
				{
					MouseClicked(ClickType.MouseRightDown, Input.mousePosition, Event.current);
				}
			}
			// Scroll is checked whatever the button. When the pointer is inside the enabled
			// window, each direct child with a BitContainerControl under the pointer is scrolled,
			// and then the event is consumed. Outside the window the event is left for others.
			if (e.type == EventType.ScrollWheel)
			{
				Vector3 pos = Input.mousePosition;
				pos.y = Screen.height - pos.y;
				if(SingleWindow != null && SingleWindow.Enabled)
				{
					if (SingleWindow.AbsolutePosition.Contains(pos))
					{
						for (int countIndex = 0, countMax = transform.childCount; countIndex < countMax; ++countIndex)
						{
							Transform item = transform.GetChild(countIndex);
							BitContainerControl _ctrl = (BitContainerControl)item.GetComponent(typeof(BitContainerControl));
							
							if (_ctrl == null)
							{
								continue;
							}
							if (_ctrl.AbsolutePosition.Contains(pos))
							{
								_ctrl.Scrolled();
							}
						}
						
						UseEvent();
					}
				}
			}
		}
	}
	
	
	public static void UseEvent() {
		Event.current.Use();
	}
	
	
	public void ShowModal()
	{
		// The mode must be Modal before pushing, so that Close or OnDestroy removes it again.
		FormMode = GUIFormMode.Modal;
		BitFormsManager.Instance.PushModal(this);
		Show();
	}
	
	
	public void Show()
	{
		_visible = true;
	}
	
	/// <summary>
	/// Pops the modal stack first if the form is modal, then unregisters it and destroys only this
	/// component; the GameObject and its window remain.
	/// </summary>
	public void Close()
	{
		if (FormMode == GUIFormMode.Modal)
		{
			BitFormsManager.Instance.PopModal();
		}

		BitFormsManager.Instance.CloseForm(this);
		UnityEngine.Object.Destroy (this);
	}
	
	
	public void Hide()
	{
		_visible = false;
	}
	
	
	public virtual void Initialize()
	{
	}
	
	
	public virtual void OnLoad()
	{
	}
	
	/// <summary>
	/// Forwards OnClose to the BitControl on each direct child, if it has one.
	/// </summary>
	public virtual void OnClose()
	{
		for (int countIndex = 0, countMax = transform.childCount; countIndex < countMax; ++countIndex)
		{
			Transform item = transform.GetChild(countIndex);
			BitControl _ctrl = (BitControl)item.GetComponent(typeof(BitControl));
			
			if (_ctrl != null)
			{
				_ctrl.OnClose();
			}
		}
	}
	/// <summary>
	/// Starts the coroutine by name, so it can be stopped by name. After the delay, GUIManager
	/// removes the GUI registered under this GameObject's name.
	/// </summary>
	public void DeleteGameObject(float delay)
	{
		this._delayTiem = delay;
		StartCoroutine( "IEnumDeleteGameObject" );
	}
	
	private IEnumerator IEnumDeleteGameObject()
	{
		yield return new WaitForSeconds( this._delayTiem );
		GUIManager.Instance.RemoveGUI(name);
	}

    /// <summary>
    /// Restarts the named coroutine on re-enable, because disabling stops it; a null name means
    /// there is none to restart.
    /// </summary>
    void OnEnable()
    {
		if(this._delayFunName != null)
        	StartCoroutine(_delayFunName);
    }

    void OnDisable() 
    {
		if(this._delayFunName != null)
        	StopCoroutine(_delayFunName);
    }

}

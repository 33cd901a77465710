/*
 * Single-line text input on GUI.TextField that can act as a clamped integer field, an
 * alphabet-only field, or a submit-on-Enter input. Text validates and clamps a new value, stores
 * it, raises TextChanged and clears any pending cursor move. Init hooks GUIManager's
 * TextFieldValueChanged when no handler is set. DoDraw scales the font, trims a trailing invalid
 * character, draws, and on Enter strips newlines and passes the text to
 * GUIManager.OnClicked_Enter. A positive _moveKeyboardPos, set through MoveKeyboardPos or
 * MoveCursorEndLine, is applied to the TextEditor on each later draw.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;

//Do not directly instantiate this class, use BitControlFabric methods to create instance of this class.
public class BitTextField: BitControl
{
	ValueChangedEventArgs _valueArgs = new ValueChangedEventArgs ();
	[SerializeField]
	private bool _isIntField = false;
	[SerializeField]
	private int _maxLenght = 25;
	private int _minValue = 0;
	private int _maxValue = 1000000;
	[SerializeField]
	private bool _isOnlyAlpabet = false;
	/// <summary>
	/// Caret index to apply while drawing. 0 means no pending move, and every accepted Text change
	/// resets it to 0.
	/// </summary>
	private int  _moveKeyboardPos = 0;
	
	public BitTextField ()
	{
	}
	
	public event ValueChangedEventHandler TextChanged;
	
	
	public override string GetTypeName ()
	{
		return "TextField";
	}
	
	public bool IsIntField {
		get {
			return _isIntField;
		} 
		set {
			_isIntField = value;
		}
	}
	
	public int MaxValue {
		get{ return _maxValue;}
		set{ _maxValue = value;}
	}
	
	public int MinValue {
		get{ return _minValue;}
		set{ _minValue = value ;}
	}
	
	public bool IsOnlyAlpabet {
		get {
			return _isOnlyAlpabet;
		} 
		set {
			_isOnlyAlpabet = value;
		}
	}
	
	
	public int MaxLenght {
		get {
			return _maxLenght;
		} 
		set {
			_maxLenght = value;
		}
	}

	public int MoveKeyboardPos
	{
		set { _moveKeyboardPos = value; }
	}

	public void MoveCursorEndLine()
	{
		// One past the end of the text. SetMoveCursor later writes this value into both
		// selectIndex and cursorIndex.
		_moveKeyboardPos = Text.Length + 1;
	}
	
	public string Text {
		get {
			return this.Content.text;
		} 
		set {
			
			if (this.Content.text != value) {
				if (_isIntField) {
					try {
                        
						// Example with MaxValue 1000000 and MinValue 0: "2500000" is stored as
						// "1000000", while "-5" stays "-5" because the minimum applies only when
						// MinValue > 0.
						int iHeck = System.Convert.ToInt32 (value);
						// Maximum
						iHeck = Mathf.Min (MaxValue, iHeck);
						// Minimum
						if (MinValue > 0) {
							iHeck = Mathf.Max (MinValue, iHeck);
						}
						this.Content.text = iHeck.ToString ();
					} catch {
						// Unparsable input, or input outside the int range, keeps the old text.
						// The exception is an empty string, which becomes MinValue when that is
						// positive or is otherwise stored as empty. Returning here skips
						// TextChanged and the cursor reset.
						if (CSUtils.IsDebug())
							Debug.Log ("xxxint exception ");
						if (string.IsNullOrEmpty (value)) {
							if (MinValue > 0) {
								this.Content.text = MinValue.ToString ();
							} else {
								this.Content.text = value;
							}
						}
						return;
					}
				} else {
					this.Content.text = value;
				}
				if (TextChanged != null) {
					_valueArgs.Value = this.Content.text;
					TextChanged (this, _valueArgs);
				}
				_moveKeyboardPos = 0;
			}
		}
	}
	
	public void SetMoveCursor()
	{
		TextEditor te = (TextEditor)GUIUtility.GetStateObject (typeof(TextEditor), GUIUtility.keyboardControl);
		if (te != null) {
			// Writes only when the selection differs, so a caret that is already in place is not
			// reassigned on later draws.
			if(te.selectIndex != _moveKeyboardPos)
			{
				te.selectIndex = _moveKeyboardPos;
				te.cursorIndex = _moveKeyboardPos;
			}
			
		}
	}
	
	public void DebugLogKeyboardCursor()
	{
		TextEditor te = (TextEditor)GUIUtility.GetStateObject (typeof(TextEditor), GUIUtility.keyboardControl);
		if (te != null && CSUtils.IsDebug()) {
			Debug.LogError(te.selectIndex +" "+ te.cursorIndex);
		}
	}
	
	//--- Support English Alphabet
	
	public override void DoDraw ()
	{
		if (IsFocus) {
			GUI.SetNextControlName (this.name);
		}
		if (MaxLenght == -1)
			MaxLenght = 80;

		if (this.Style != null) {
			//--- width size
			int iWidthSize = 12;
			iWidthSize = GlobalConfig.GetFontSize (this.Style);
			GlobalConfig.SetFontSize (this.Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY (iWidthSize));
			
			// Removes just the last character when the text fails the alphabet check, undoing one
			// invalid keystroke per draw before GUI.TextField sees the text.
			if (_isOnlyAlpabet && !CSBanString.Instance.IsVaildCharNameStrAlphabet (this.Text)) {
				if (this.Text.Length > 0) {
					this.Text = this.Text.Substring (0, this.Text.Length - 1);
				}
			}
			
			// Assigning through Text applies integer clamping and raises TextChanged for every
			// user edit.
			this.Text = GUI.TextField (this.Position, this.Text, MaxLenght, this.Style);
			
			
			// On the OS X web player, only the field with this name submits, and only on an Enter
			// key-down. On other platforms, a Return or keypad Enter key-up submits any field of
			// this type.
			if (Application.platform == RuntimePlatform.OSXWebPlayer) {
				if (this.name == "5100_TXF_ChatIn" && Event.current.type == EventType.KeyDown && Event.current.Equals (Event.KeyboardEvent ("enter"))) {
					if (this.Text.Length > 0)
						if (this.Text.Contains ("\n")) {
							this.Text = this.Text.Replace ("\n", string.Empty);
						}
					MelbeTra.GUIManager.Instance.OnClicked_Enter (this, this.Text);
				}
			} else if (Event.current.keyCode == KeyCode.Return || Event.current.keyCode == KeyCode.KeypadEnter) {
				if (Event.current.type == EventType.KeyUp) {
					if (this.Text.Length > 0) {
						if (this.Text.Contains ("\n")) {
							this.Text = this.Text.Replace ("\n", string.Empty);
						}						
					}
					MelbeTra.GUIManager.Instance.OnClicked_Enter (this, this.Text);
				}
			} 							

			GlobalConfig.SetFontSize (this.Style, iWidthSize);

		} else {
			if (CSUtils.IsDebug())
						Debug.Log ("Style is Null criticalError ");
		}
		// only intelnal
		if (_moveKeyboardPos > 0) {
			SetMoveCursor ();
		}
		
		if (IsFocus) {
			GUI.FocusControl (this.name);
			IsFocus = false;
		}
	}
	
	public override void Init ()
	{
		// The guard stops repeated Init calls from refocusing the field or rerunning base
		// initialisation.
		if (IsInit) {
			return;
		}
		
		base.Init ();
		
		IsFocus = true;
		/// Very Important!! If assign delegate with other object's method ,
		/// Unity serializor store that's object type in connection.
		/// is possibile that other class's instance is destoyed , unity serializor could not find Targets.
		/// So, Make sure not to forget call destroy method immediatly!
		if (TextChanged == null) {
		
			TextChanged += MelbeTra.GUIManager.Instance.TextFieldValueChanged;				
		}
	}
}

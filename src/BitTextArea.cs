/*
 * Multi-line text input control built on GUI.TextArea. DoDraw draws with the style's font size
 * scaled through MainScreenController for that call only, then copies the edited text back through
 * Text. Text raises TextChanged only when the value really differs. When IsNextLine is set, a
 * Return key-up inserts the newline itself at the TextEditor selection. Init turns IsNextLine off
 * when GlobalConfig reports Japan.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;

//Do not directly instantiate this class, use BitControlFabric methods to create instance of this class.
public class BitTextArea : BitControl
{
	/// <summary>
	/// A single args instance is reused for every TextChanged raise, so its Value is overwritten by
	/// the next change.
	/// </summary>
	ValueChangedEventArgs _valueArgs = new ValueChangedEventArgs ();
	[SerializeField]
	private int _maxLenght = -1;
	[SerializeField]
	private bool _isNextLine = true;
	
	public BitTextArea ()
	{
	}
	
	public event ValueChangedEventHandler TextChanged;
	
	public override string GetTypeName ()
	{
		return "TextArea";
	}
	
	public bool IsNextLine {
		get {
			return _isNextLine;
		}
		set {
			_isNextLine = value;
		}
	}
	
	public string Text {
		get {
			return this.Content.text;
		} 
		set {
			if (this.Content.text != value) {
				this.Content.text = value;
				if (TextChanged != null) {
					_valueArgs.Value = this.Content.text;
					TextChanged (this, _valueArgs);
				}
			}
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
	
	public override void DoDraw ()
	{
		// default max lenght is -1.
		if (MaxLenght == -1) {
			// A -1 limit is replaced by 80 on the first draw and stays 80 afterwards.
			MaxLenght = 80;
		}
		if (IsFocus) {
			GUI.SetNextControlName ("thisTextField");
		}
		if (this.Style != null) {
			string sInput;
			//--- width size
			int iWidthSize = 12;
			iWidthSize = GlobalConfig.GetFontSize (this.Style);
			GlobalConfig.SetFontSize (this.Style, (int)MainScreenController.GetXLength (iWidthSize));
						
			sInput = GUI.TextArea (this.Position, this.Text, MaxLenght, this.Style);
			// Restored right after drawing so the scaled size does not remain in the style.
			GlobalConfig.SetFontSize (this.Style, iWidthSize);
			if (IsNextLine && Event.current.type == EventType.KeyUp && Event.current.keyCode == KeyCode.Return) {
				
				TextEditor te = (TextEditor)GUIUtility.GetStateObject (typeof(TextEditor), GUIUtility.keyboardControl);
				if (te != null) {
					// If the caret is at the end with nothing selected, the newline is appended.
					// Otherwise it is inserted at selectIndex. Both branches then move the caret
					// past the end.
					if (this.Text.Length == te.selectIndex && this.Text.Length == te.cursorIndex) {
						this.Text += "\n";
						te.selectIndex = this.Text.Length + 1;
						te.cursorIndex = this.Text.Length + 1;
					} else {
						this.Text = this.Text.Insert (te.selectIndex, "\n");
						te.selectIndex = this.Text.Length + 1;
						te.cursorIndex = this.Text.Length + 1;
					}
				}
			} 
			else if (this.Text != sInput) {
				this.Text = sInput;
			}
		} else {
			if (CSUtils.IsDebug())
				Debug.Log ("Style is Null criticalError ");
		}
		if (IsFocus) {
			GUI.FocusControl ("thisTextField");
			IsFocus = false;
		}
	}

	
	
	public override void Init ()
	{
		if(GlobalConfig.Instance.IsJapan())
		{
			IsNextLine = false;
		}
		base.Init ();
	}
}

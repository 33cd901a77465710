/*
 * Draws a bar gauge for a value between a minimum and a maximum. On each repaint, ReSize computes
 * the fill rect from GaugePercent, a fill texture is chosen from the list by percent, and a
 * BitLabel draws text chosen by TextViewOption. CurrentValue assigned directly is clamped at once.
 * UpdateCurValueWithAni instead runs a coroutine that moves the value toward a target at a signed
 * speed per second, and assignments made meanwhile only retarget it. Init attaches the label,
 * which the text drawing needs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class BitGauge : BitControl
{
	public enum GaugeTextViewMode
	{
		None,
		CurrentValue,
		All,
		CurrentValuePer,
		CurrentValueWithoutDisplay,
		OnlyText
	}
	
	[SerializeField]
	private Boolean _isReverse = false;
	
	/// <summary>
	/// Not serialized, so it starts at 0; the setter raises negative values to 0.
	/// </summary>
	private float _min_value = 0;
	
	[SerializeField]
	private float _max_value = 9999;
	
	[SerializeField]
	private float _currentValue = 4999.5f;

	[SerializeField]
	private bool _isCell = false;

	[SerializeField]
	private GUIStyle BGStyle = new GUIStyle();

	public BitLabel TextLabel;
	
	[SerializeField]
	private List<Texture2D> GaugeTexture = new List<Texture2D>();
	
	public float borderSize = 2;
	
	private Rect InnerPosition = new Rect();

	private Rect _textPosition = new Rect();


    [SerializeField]
    private GaugeTextViewMode TextViewOption = GaugeTextViewMode.All;
    
	private string OnlyText;
	
	[SerializeField]
	private RectOffset GaugeBorder;

	private GUIContent TempContents = new GUIContent();

	[SerializeField]
	private bool _isTextUsingOutPosition = true;

	/// <summary>
	/// True while the animation coroutine is moving the value; it changes what the CurrentValue
	/// setter does.
	/// </summary>
	private bool _isUpdate = false;
	
	private float _endValue;
	
	/// <summary>
	/// Signed units per second applied by the animation.
	/// </summary>
	private float _speed;

	public override string GetTypeName()
	{
		return "Gauge";
	}

	public Boolean IsReverse
	{
		get
		{
			return this._isReverse;
		}
		set
		{
			this._isReverse = value;
		}
	}

	public GUIStyle IBGStyle
	{
		get
		{
			return BGStyle;
		}
		set
		{
			BGStyle = value;
		}
	}

	public void AddGaugeTexture(Texture2D tex)
	{
		GaugeTexture.Add(tex);
	}
		

	private float GetRangeValue(float value)
	{
		if (value > _max_value)
			return _max_value;
		else if (value < _min_value)
			return _min_value;
		return value;
	}
	
	public float CurrentValue
	{
		get
		{
			return GetRangeValue(_currentValue);
		}
		// While animating, the setter only moves the target (capped at the maximum) and reverses
		// the speed when the target is now behind. For example, with current 50, speed +10 and a
		// new value of 20, (20-50)*10 < 0, so the speed becomes -10.
		set
		{
			if(_isUpdate == true)
			{
				_endValue = Mathf.Min(value, Max_Value);
				if ((_endValue - _currentValue) * _speed < 0)
					_speed = -_speed;
			}
			else
			{
				_currentValue = GetRangeValue(value);
			}
		}
	}
	
	public float Max_Value
	{
		get
		{
			return _max_value;
		}
		// A non-positive maximum becomes 1, and the current value is pulled down to fit.
		set
		{
			if (value <= 0)
				this._max_value = 1;
			else
				this._max_value = value;
			
			if (_currentValue > _max_value)
				_currentValue = _max_value;
		}
	}
	
	public float Min_Value
	{
		get
		{
			return _min_value;
		}
		set
		{
			if (value <= 0)
				this._min_value = 0;
			else
				this._min_value = value;
			
			if (_currentValue < _min_value)
				_currentValue = _min_value;
		}
	}
	
	/// <summary>
	/// Computed as (current - min) / max and clamped to 0..1. For example, min 20, max 100 and
	/// current 60 give 0.4.
	/// </summary>
	public float GaugePercent
	{
		get
		{
			if (Max_Value == 0) return 0;
			float gaugePercent = (CurrentValue - Min_Value) / Max_Value;
			if( gaugePercent <= 0 )
			{
				return 0;
			}
			else if( gaugePercent >= 1 )
			{
				return 1;
			}
			else
			{
				return gaugePercent;
			}
		}
	}

	private Rect TextPosition
	{
		get
		{
			return _textPosition;
		}
		set
		{
			_textPosition = value;
		}
	}
	
	private void UpdateTextPosition(float xPos, float yPos, float width, float height)
	{
		_textPosition.x = xPos;
		_textPosition.y = yPos;
		_textPosition.width = width;
		_textPosition.height = height;
	}
	
	public GaugeTextViewMode ITextViewOption
	{
		get
		{
			return TextViewOption;
		}
		set
		{
			TextViewOption = value;
		}
	}
	
	public void ForceSetText(string text)
	{
		OnlyText = text;
	}
	
	/// <summary>
	/// Draws only on Repaint. A maximum of 1 or less draws nothing at all. The fill is drawn only
	/// with a Style and a non-zero value, and the style's font size is scaled for the screen and
	/// then restored.
	/// </summary>
	public override void DoDraw()
	{
		if (Event.current.type != EventType.Repaint)
			return;

		ReSize();
		
		if (Max_Value <= 1)
			return;

        GUI.Box(this.Position, base.Content, this.BGStyle);

        if (Style != null && CurrentValue != 0)
        {
	        int fontsize = 12;
						fontsize = GlobalConfig.GetFontSize(Style);
	        GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(fontsize));
	        int gaugeTexCnt = GaugeTexture.Count;
	        if( gaugeTexCnt > 0 )
	        {
		        // The texture index falls as the percent rises, so the list runs from fullest to
		        // emptiest. With 4 textures the step is 25: 60% (non-cell) gives 59/25 = 2, so
		        // index 1; 100% gives 99/25 = 3, so index 0; 0% gives -1/25 = 0, so index 3.
		        int autoStepValue = 100/gaugeTexCnt;
						if(autoStepValue <= 0)
							autoStepValue = 1;
		        int curStepValue = (int)(_isCell ? GaugePercent*100+1 :GaugePercent*100-1);
		        int useStepValue = curStepValue/autoStepValue;
		        int gaugeIndex = Mathf.Min(gaugeTexCnt-1,(gaugeTexCnt-1-useStepValue));
		        if(gaugeIndex < 0) gaugeIndex = 0;
		        Style.normal.background = GaugeTexture[gaugeIndex];
	        }

			GUI.Box(InnerPosition, base.Content, this.Style);

	        GlobalConfig.SetFontSize(Style, (int)fontsize);
        }

        
		// Each mode widens the text rect to the text width plus 10 when it is too narrow.
		// CurrentValuePer shows the raw value with a percent sign, not GaugePercent, and OnlyText
		// shows the string from ForceSetText. CurrentValueWithoutDisplay sets the label's text and
		// position but does not draw it.
		if (TextViewOption != GaugeTextViewMode.None && TextLabel != null && Max_Value != 0)
		{
			string text = string.Empty;
			if (TextViewOption == GaugeTextViewMode.All)
			{
				text = string.Concat(CSUtils.Instance.GetString_Currency((Int64)CurrentValue), " / ", CSUtils.Instance.GetString_Currency((Int64)Max_Value));
				TempContents.text = text;
				Vector2 sizeInPixel1  = TextLabel.Style.CalcSize(TempContents);
				if(this.TextPosition.width < sizeInPixel1.x - 10 - borderSize*2)
				{
					_textPosition.width = sizeInPixel1.x + 10;
				}
			}
			else if (TextViewOption == GaugeTextViewMode.CurrentValuePer)
			{
				text = string.Concat(((int)CurrentValue).ToString(), " %");
				TempContents.text = text;
				Vector2 sizeInPixel2 = TextLabel.Style.CalcSize(TempContents);
				if(this.TextPosition.width < sizeInPixel2.x - 10-borderSize*2)
				{
					_textPosition.width = sizeInPixel2.x + 10;
				}
			}
			else if (TextViewOption == GaugeTextViewMode.CurrentValue ||TextViewOption == GaugeTextViewMode.CurrentValueWithoutDisplay)
			{
				text = ((int)CurrentValue).ToString();
				TempContents.text = text;
				Vector2 sizeInPixel3 = TextLabel.Style.CalcSize(TempContents);
				if(this.TextPosition.width < sizeInPixel3.x - 10-borderSize*2)
				{
					_textPosition.width = sizeInPixel3.x + 10;
				}
			}
			else if (TextViewOption == GaugeTextViewMode.OnlyText)
			{
				text = OnlyText;
				TempContents.text = text;
				Vector2 sizeInPixel4 = TextLabel.Style.CalcSize(TempContents);
				if(this.TextPosition.width < sizeInPixel4.x - 10-borderSize*2)
				{
					_textPosition.width = sizeInPixel4.x + 10;
				}
			}
			
			TextLabel.Content.text = text;
			
			float x, y, w, h;
			MainScreenController.Instance.GetDefaultResolutionPosition(TextPosition, out x, out y, out w, out h);
			
			TextLabel.Set_Position(x, y, w, h);
			
			if(TextViewOption != GaugeTextViewMode.CurrentValueWithoutDisplay)
				TextLabel.DoDraw();
		}
	}

	public Boolean IsTextUsingOutPosition
	{
		get
		{
			return this._isTextUsingOutPosition;
		}
		set
		{
			this._isTextUsingOutPosition = value;
		}
	}

	public RectOffset IGaugeBorder
	{
		get
		{
			return GaugeBorder;
		}
		set
		{
			GaugeBorder = value;
			
		}
	}
	
	/// <summary>
	/// The fill width is (width - 2*border) * percent. With x 10, width 100, border 2 and 50%, the
	/// fill is 48 wide at x 12, or, when reversed, right-anchored at 10 + 100 - 48 - 1 = 61. The
	/// text spans the whole bar or only the fill, at least 6 wide.
	/// </summary>
	void ReSize()
	{
		if (IsReverse)
		{
			InnerPosition.width = (Position.width - 2 * borderSize) * GaugePercent;

			InnerPosition.x = Position.width - InnerPosition.width + Position.x - 1;
		}
		else
		{
			InnerPosition.x = Position.x + borderSize;
			InnerPosition.width = (Position.width - 2 * borderSize) * GaugePercent;
		}
		
		InnerPosition.y = Position.y + borderSize;
		InnerPosition.height = Position.height - 2 * borderSize;
		
		CalculateBorder();

		if (IsTextUsingOutPosition)
		{
			UpdateTextPosition(Position.x + borderSize, InnerPosition.y, Mathf.Max(6, Position.width - 6), InnerPosition.height);
		}
		else
		{
			UpdateTextPosition(Position.x + borderSize, InnerPosition.y, Mathf.Max(6, InnerPosition.width - 6), InnerPosition.height);
		}
	}
	
	/// <summary>
	/// Shrinks the style's borders when the fill is narrower than them. With left 5 and right 5, a
	/// fill of 3 drops both, a fill of 8 drops only the right one, and a fill of 10 or more keeps
	/// both. GaugeBorder must be set whenever Style is.
	/// </summary>
	private void CalculateBorder()
	{
		if (Style == null)
			return;
		if(InnerPosition.width < GaugeBorder.left)
		{
			Style.border.left = 0;
			Style.border.right = 0;
			
		}
		else if(InnerPosition.width < GaugeBorder.left + GaugeBorder.right)
		{
			Style.border.right = 0;
		}
		else
		{
			Style.border = GaugeBorder;
		}
	}

	/// <summary>
	/// The first call only: it applies the border and font and reuses or adds a BitLabel on the
	/// same GameObject. base.Init runs every time.
	/// </summary>
	public override void Init()
	{
		if (!IsInit)
		{
			if(Style!=null)
			{
				Style.border = GaugeBorder;
				Style.font = FontManager.Instance.GetFont();
			}

			TextLabel = (BitLabel)gameObject.GetComponent(typeof(BitLabel));
			if (TextLabel == null)
			{
				TextLabel = (BitLabel)gameObject.AddComponent(typeof(BitLabel));
			}
			TextLabel.Init();
			TextLabel.IsUsingFancy = false;

		}
		
		base.Init();
	}
	
	/// <summary>
	/// The speed is distance over ptime, capped at the maximum: from 100 to 400 over 2 seconds
	/// gives 150 per second. A coroutine starts only for a non-zero speed on an active object with
	/// no animation running; otherwise the target and speed are still overwritten.
	/// </summary>
	public void UpdateCurValueWithAni(float delay, float ptime, float value)
	{
		this._endValue = Mathf.Min(value, Max_Value);
		this._speed = Mathf.Min((this._endValue - this._currentValue) / ptime, Max_Value);

		if(this._speed != 0 && this._isUpdate == false && gameObject.activeInHierarchy)
		{
			this._isUpdate = true;
			StartCoroutine("UpdateGaugeValue", delay);
		}
	}

	/// <summary>
	/// Each step uses the previous frame's deltaTime. Once the remaining distance is within one
	/// step, the value snaps to the clamped target and the state is cleared.
	/// </summary>
	private IEnumerator UpdateGaugeValue(float delay)
	{
		if(delay > 0.0f)
			yield return new WaitForSeconds(delay);

		while(this._isUpdate == true)
		{
			float speedValue = this._speed * Time.deltaTime;
			yield return null;
			
			if(Mathf.Abs(this._endValue - this._currentValue) <= Mathf.Abs(speedValue))
			{
				this._currentValue = GetRangeValue(this._endValue);
				ReSetValue();
			}
			else
			{
				this._currentValue += speedValue;
				continue;
			}

			break;
		}

		yield break;
	}

	private void ReSetValue()
	{
		this._isUpdate = false;
		this._speed = 0.0f;
		this._endValue = 0.0f;
	}

	/// <summary>
	/// Stops the named coroutine and clears the animation state.
	/// </summary>
	void OnDestroy()
	{
		StopCoroutine("UpdateGaugeValue");
		ReSetValue();
	}
}

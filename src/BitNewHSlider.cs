/*
 * Horizontal slider with a step button at each end, a track split at the current value into left
 * and right background segments, and a thumb centered on that split. Value changes only while
 * IsActivated is true and is clamped to Min..Max. Each accepted change recomputes all rectangles
 * through UpdatePositions and may raise ValueChanged. Update watches raw mouse input for a press
 * on the thumb in screen coordinates, and DoDraw turns the drag events that follow into values.
 */
using System;
using UnityEngine;

public class BitNewHSlider : BitControl
{
    #region defines
    public delegate void ValueChangedEventHandler(BitControl sender , float fpar );
    #endregion

    #region Event/Listeners
    /// <summary>
    /// Raised with the clamped value only when SetValue gets CallValueChanged true, which happens
    /// on drags and end-button clicks, not in the Min, Max or IsActivated setters.
    /// </summary>
    public ValueChangedEventHandler ValueChanged;
	#endregion

    #region Attributes
    [Serializable]
    public class ButtoninHS
    {
        public GUIStyle style;
        public GUIContent contents;
        /// <summary>
        /// Width in layout units; MainScreenController.GetXLength converts it to screen pixels
        /// wherever it is used.
        /// </summary>
        public float width = 15.0f;
    }

    [Serializable]
    public class BGLabelinHS
    {
        public GUIStyle style;
        public GUIContent contents;
    }
    #endregion

    #region Fields
    [SerializeField]
    private ButtoninHS LeftButton;
    [SerializeField]
    private ButtoninHS RightButton;

    private Rect LeftButtonPosition;
    private Rect RightButtonPosition;
    
    [SerializeField]
    private BGLabelinHS LeftBGLabel;
    [SerializeField]
    private BGLabelinHS RightBGLabel;

    [SerializeField]
    private ButtoninHS ThumbBox;

    [SerializeField]
    private float GapBetweenBtnAndSlider = 3.0f;

    private Rect ThumbPosition;
    /// <summary>
    /// Thumb rectangle shifted by the parent's absolute position, so Update can test it against
    /// screen mouse coordinates while ThumbPosition stays in the parent's space.
    /// </summary>
    private Rect ThumbAbsolutePosition;
    private Rect LeftBGPosition;
    private Rect RightBGPosition;
    
    [SerializeField]
    private int _value = 40;
    [SerializeField]
    private int _min = 0;
    [SerializeField]
    private int _max = 100;

    /// <summary>
    /// Starts false, and SetValue ignores every call until it is set true.
    /// </summary>
    private bool _isActivated;
    private bool IsBarClicked = false;
    #endregion

    #region Constructor
    #endregion

    #region Game Objects
    public override string GetTypeName()
    {
        return "NewHSlider";
    }
    #endregion

    #region Properties
    public bool IsActivated
    {

        get { return _isActivated; }
        // Deactivating first resets the value to Min, which works because the flag is still true
        // during that call. Deactivating an already inactive slider changes nothing, and
        // activating does not recompute positions.
        set
        {
            if (!value)
            {
                this.SetValue(Min, false);
            }
            _isActivated = value;
        }
    }

    public int Value
    {
        get { return _value; }
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Out-of-range input is clamped: with Min 0 and Max 100, 120 becomes 100 and -5 becomes 0.
    /// </summary>
    public void SetValue(int value, bool CallValueChanged)
    {
        if (IsActivated == true)
        {
            if (value < Min)
            {
                _value = Min;
            }
            else if (value > Max)
            {
                _value = Max;
            }
            else
            {
                _value = value;
            }

            this.UpdatePositions();

            if (CallValueChanged)
            {
                if (ValueChanged != null)
                {
                    ValueChanged(this, _value);
                }
            }
            
        }
    }
    #endregion

    #region Private Methods
    private void UpdatePositions()
    {
         LeftButtonPosition = new Rect(this.Location.X, 
                                       this.Location.Y, 
                                       MainScreenController.GetXLength(LeftButton.width),
                                       this.Size.Height);

         RightButtonPosition = new Rect(this.Location.X + this.Size.Width - MainScreenController.GetXLength(RightButton.width),
                                        this.Location.Y,
                                        MainScreenController.GetXLength(RightButton.width),
                                        this.Size.Height);

         ThumbPosition = new Rect(this.GetThumbStartXPos(),
                                    this.Location.Y,
                                    MainScreenController.GetXLength(ThumbBox.width),
                                    this.Size.Height
                                    );
        ThumbAbsolutePosition = new Rect(this.Parent.AbsolutePosition.x + this.GetThumbStartXPos(),
                                    this.Parent.AbsolutePosition.y + this.Location.Y,
                                    MainScreenController.GetXLength(ThumbBox.width),
                                    this.Size.Height
                                    );

         LeftBGPosition = new Rect(this.GetSliderStartXPos(),
                                    this.Location.Y,
                                    this.GetXBorderPos() - this.GetSliderStartXPos(),
                                    this.Size.Height);

         RightBGPosition = new Rect(this.GetXBorderPos(),
                                    this.Location.Y,
                                    this.GetSliderLength() - LeftBGPosition.width,
                                    this.Size.Height);
    }

    private float GetThumbStartXPos()
    {
        // Centers the thumb on the split point, then clamps it between the track's start and end.
        float retValue = this.GetXBorderPos() - MainScreenController.GetXLength(ThumbBox.width) / 2.0f;

        // 시작위치보다 작으면 시작위치로 잡아주고
        if (retValue < GetSliderStartXPos())
        {
            return GetSliderStartXPos();
        }
        //끝위치보다 크면 최대값의 렉트의 끝으로 잡아준다.
        else if (retValue > GetSliderStartXPos() + GetSliderLength() - MainScreenController.GetXLength(ThumbPosition.width))
        {
            return GetSliderStartXPos() + GetSliderLength() - MainScreenController.GetXLength(ThumbPosition.width);
        }
        else
            return retValue;
    }

    /// <summary>
    /// Split point = track start + track length × fraction. For example, start 20, length 200, Min
    /// 0, Max 100 and value 40 give 20 + 80 = 100.
    /// </summary>
    private float GetXBorderPos()
    {
        float SliderLenth = GetSliderLength();
        float xPos     = this.GetSliderStartXPos() + (SliderLenth * this.GetPercentageValue());

        return xPos;
    }
    /// <summary>
    /// Fraction of the range covered by Value. It is 0 when Min equals Max, which avoids a division
    /// by zero.
    /// </summary>
    private float GetPercentageValue()
    {
        if (this.Max - this.Min != 0)
        {
            return (float)(this.Value - this.Min) / (float)(this.Max - this.Min);
        }
        return 0.0f;
    }

    /// <summary>
    /// Reads LeftButtonPosition, so it is only valid after UpdatePositions has set that rectangle.
    /// </summary>
    private float GetSliderStartXPos()
    {
        float xPos = LeftButtonPosition.x 
                   + LeftButtonPosition.width
                   + MainScreenController.GetXLength(this.GapBetweenBtnAndSlider);
        return xPos;
    }

    /// <summary>
    /// Track length is the control width minus both button widths and two gaps.
    /// </summary>
    private float GetSliderLength()
    {
        float length = Size.Width 
                     - MainScreenController.GetXLength(LeftButton.width) 
                     - MainScreenController.GetXLength(RightButton.width)
                     - MainScreenController.GetXLength(GapBetweenBtnAndSlider) * 2;
        return length;
    }
    #endregion
    
    #region getter/setter
    /// <summary>
    /// Lowering Max pulls Value down to it, but only while activated, since SetValue ignores calls
    /// otherwise; Min works the same way upward.
    /// </summary>
    public int Max
    {
        get { return _max; }
        set
        {
            _max = value;
            if( this.Value > value)
            {
                this.SetValue(value, false);
            }
        }
    }

    public int Min
    {
        get { return _min; }
        set
        {
            _min = value;
            if ( this.Value < value)
            {
                this.SetValue(value, false);
            }
        }
    }
    #endregion
    
    #region Update Call-back method
    void Update()
    {
        Vector3 MousePosition = Input.mousePosition;
        // Input.mousePosition has its origin at the bottom left while GUI rectangles start at the
        // top left, so y is flipped.
        MousePosition.y = Screen.height - MousePosition.y;

        if (Input.GetMouseButtonDown(0))
        {
            if (ThumbAbsolutePosition.Contains(MousePosition))
            {
                this.IsBarClicked = true;
            }
        }
        else if (Input.GetMouseButtonUp(0) && this.IsBarClicked)
        {
            this.IsBarClicked = false;
        }
    }
    #endregion
    
    #region Draw method
    public override void DoDraw()
    {
        
        // A drag moves the value only after Update saw the press land on the thumb. The event is
        // consumed so other controls do not also react to it.
        if (Event.current.type == EventType.MouseDrag && this.IsBarClicked == true)
        {
            SetValue(GetCurValueFromMousePosition(Event.current.mousePosition.x, Event.current.delta.x), true);
            BitForm.UseEvent();
            if (CSUtils.IsDebug())
            {
                Debug.Log("Event Use");
            }
        }

        if (GUI.Button(this.LeftButtonPosition, this.LeftButton.contents, this.LeftButton.style))
        {
            if (CSUtils.IsDebug())
            {

                Debug.Log("LeftButton Clicked");
            }
            this.ButtonClicked(-1);
        }
        if (GUI.Button(this.RightButtonPosition, this.RightButton.contents, this.RightButton.style))
        {
            if (CSUtils.IsDebug())
            {

                Debug.Log("RightButton Clicked");
            }
            this.ButtonClicked(+1);
        }

        // A segment is skipped when it is no wider than its style's left and right borders
        // combined, for example the zero-width left segment when the value sits at Min.
        if (LeftBGPosition.width > LeftBGLabel.style.border.left + LeftBGLabel.style.border.right)
        {
            GUI.Label(this.LeftBGPosition, LeftBGLabel.contents, this.LeftBGLabel.style);
        }
        if (RightBGPosition.width > RightBGLabel.style.border.left + RightBGLabel.style.border.right)
        {
            GUI.Label(this.RightBGPosition, RightBGLabel.contents, RightBGLabel.style);
        }
        GUI.Box(this.ThumbPosition, ThumbBox.contents, ThumbBox.style);
    }

    private float GetOneMoveUnitLength()
    {
        if (Max - Min != 0)
        {
            return this.GetSliderLength() / (Max - Min);
        }
        return 0.0f;
    }

    /// <summary>
    /// Positions before the track give Min and positions past its end give Max. In between, the
    /// value is interpolated and rounded up only when the fraction exceeds 0.5, so 40.5 gives 40
    /// and 40.6 gives 41.
    /// </summary>
    private int GetCurValueFromMousePosition(float xPos, float Isleft)
    {
        
        float deltaX = 0;
        float startXPos = this.GetSliderStartXPos();
        float lastXPos = this.GetSliderStartXPos() + this.GetSliderLength();
        
        if (xPos <= startXPos)
        {
            return this.Min;
        }
        if (xPos >= lastXPos )
        {
            return this.Max;
        }

        float percentVal = ((xPos + deltaX) - startXPos) / this.GetSliderLength();
        float realValue = (this.Max - this.Min) * percentVal + this.Min;
        int RealValueRoundBelow = (int)realValue;
        int retValue = RealValueRoundBelow;
        if (realValue - RealValueRoundBelow > 0.5)
        {
            retValue = RealValueRoundBelow + 1;
        }
        else
        {
            retValue = RealValueRoundBelow;
        }
        return retValue;
    }

    /// <summary>
    /// Steps the value by one in the given direction; SetValue clamps it and raises ValueChanged.
    /// </summary>
    private void ButtonClicked(int plus)
    {
        SetValue(this.Value + plus, true);
    }
    #endregion

    #region Initialization and Parcing methods
    /// <summary>
    /// Positions are computed once on first init. While the slider is inactive, SetValue does not
    /// refresh them.
    /// </summary>
    public override void Init()
    {
        if (!IsInit)
        {
            this.UpdatePositions();
        }
        base.Init();
    }
    #endregion
}

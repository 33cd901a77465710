/*
 * Box that shows an integer followed by a fixed suffix and rewrites its text whenever CurrentValue
 * is set. UpdateCurValueWithAni has iTween step the value from the current one to a target,
 * calling OnUpdateValue on each step and OnCompleteValue with the target at the end. DoDraw scales
 * the style's font for the screen only while it draws.
 */
using UnityEngine;

public class BitNumAniBox : BitControl
{
    #region Fields
    public BitNumAniBox()
    {
        
    }

    public string Text
    {
        get { return this.Content.text; }
        set
        {
            this.Content.text = value;
        }
    }
    #endregion

    #region Game Objects
    public override string GetTypeName()
    {
        return "NumAniBox";
    }
    #endregion

    #region Properties
    public Texture2D Image
    {
        get
        {
            return this.Content.image as Texture2D;
        }
        set
        {
            this.Content.image = value;
        }
    }
    #endregion


    #region Draw method
    public override void DoDraw()
    {
        if (Style != null)
        {
            int curFontSize = 12;
            curFontSize = GlobalConfig.GetFontSize(Style);
            // The style's size is restored right after the draw, so the scaling never accumulates
            // across frames.
            GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(curFontSize));
            GUI.Box(Position, Content, Style);
            GlobalConfig.SetFontSize(Style, curFontSize);
        }
        else
        {
            GUI.Box(Position, Content);
        }
    }
    #endregion  

    #region Init and Parsing
    public override void Init()
    {
        if (!IsInit)
        {
            // First init shows 0 followed by the suffix.
            CurrentValue = 0;
        }
        this.InitialImage = Image;
        base.Init();
    }
    #endregion

    #region Betting Number
    [SerializeField]
    private int _currentValue = 0;
    [SerializeField]
    private string _addString = string.Empty;
    #endregion
    public int CurrentValue
    {
        get { return _currentValue; }
        // Every assignment rebuilds Text, so the suffix always follows the current number.
        set { 
            _currentValue = value;
            this.Text = _currentValue.ToString() + _addString;
        }
    }

    public void UpdateCurValueWithAni(float delay, float ptime, int value)
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", this.CurrentValue, "to", value, "delay", delay, "time", ptime,
            "onupdate", "OnUpdateValue", "oncomplete", "OnCompleteValue",
            "oncompleteparams", value));
    }

    public void OnUpdateValue(int curvalue)
    {
        this.CurrentValue = curvalue;
    }
    public void OnCompleteValue(int curvalue)
    {
        this.CurrentValue = curvalue;
    }
}

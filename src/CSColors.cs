/*
 * A shared palette of Unity Color values for UI text and widgets: colors grouped by hue, a few
 * named per country, two fade starting points, a dim overlay and two text board colors. The fields
 * are static readonly rather than const because Color is a struct, which C# cannot hold as a
 * compile-time constant.
 */
using UnityEngine;

public static class CSColors
{
    /// <summary>
    /// The three-argument Color constructor leaves alpha at 1, so every entry from here through the
    /// country colors is fully opaque.
    /// </summary>
    public static readonly Color RedColor = new Color(0.8509804f, 0.10980392f, 0.101960786f);
    public static readonly Color BrightRedColor = new Color(0.95686275f, 0.21176471f, 0.20392157f);
    public static readonly Color DarkRedColor = new Color(0.5647059f, 0f, 0.09411765f);
    public static readonly Color PinkColor = new Color(0.95686275f, 0.27058825f, 0.38431373f);
    public static readonly Color DarkPinkColor = new Color(0.9411765f, 0.36078432f, 0.36078432f);
    public static readonly Color GreenColor = new Color(0.32941177f, 0.64705884f, 0.09411765f);
    public static readonly Color BrightGreenColor = new Color(0.23529412f, 0.7764706f, 0.15686275f);
    public static readonly Color SeaGreenColor = new Color(0.33333334f, 0.47843137f, 0.34509805f);
    public static readonly Color DarkGreenColor = new Color(0.047058824f, 0.32941177f, 0.003921569f);
    public static readonly Color BlueColor = new Color(0.19607843f, 0.5882353f, 1f);
    public static readonly Color BrightYellowColor = new Color(1, 0.9019608f, 0.49019608f);
    public static readonly Color BrightBrownColor = new Color(0.7529412f, 0.69411767f, 0.5647059f);
    public static readonly Color SandyBrownColor = new Color(0.59607846f, 0.5411765f, 0.43137255f);
    public static readonly Color BeigeColor = new Color(0.9490196f, 0.8862745f, 0.7607843f);
    public static readonly Color DarkBeigeColor = new Color(0.85490197f, 0.7607843f, 0.6431373f);
    public static readonly Color IvoryColor = new Color(0.9529412f, 0.88235295f, 0.62352943f);
    public static readonly Color OrangeColor = new Color(1f, 0.54901963f, 0.078431375f);
    public static readonly Color DarkOrangeColor = new Color(0.8235294f, 0.627451f, 0.15686275f);
    public static readonly Color BrightOrangeColor = new Color(1f, 0.6666667f, 0f);
    public static readonly Color CoralColor = new Color(0.9137255f, 0.6f, 0.36862746f);
    public static readonly Color DarkGrayColor = new Color(0.28235295f, 0.2509804f, 0.20784314f);
    public static readonly Color GrayColor = new Color(0.39215687f, 0.39215687f, 0.39215687f);
    public static readonly Color GoldColor = new Color(1f, 0.78431374f, 0.3529412f);
    public static readonly Color Share_CountryColor = new Color(0.9411765f, 0.9019608f, 0.74509805f);
    public static readonly Color Yui_CountryColor = new Color(0.7058824f, 0f, 0f);
    public static readonly Color Choc_CountryColor = new Color(0f, 0.627451f, 0f);
    public static readonly Color O_CountryColor = new Color(0.88235295f, 0.64705884f, 0f);
    /// <summary>
    /// Alpha 0 makes these fully transparent while keeping white or black RGB, so changing only
    /// alpha changes only opacity.
    /// </summary>
    public static readonly Color FadeInColorwhite = new Color(1f, 1f, 1f, 0f);
    public static readonly Color FadeInColorblack = new Color(0f, 0f, 0f, 0f);
    /// <summary>
    /// Black at alpha 0.8; drawn over an element, it leaves a fifth of that element showing
    /// through.
    /// </summary>
    public static readonly Color DisableColor = new Color(0f, 0f, 0f, 0.8f);
    /// <summary>
    /// White at alpha 0.4; as a tint it keeps RGB unchanged and lowers opacity to 40 percent.
    /// </summary>
    public static readonly Color AlphaColor = new Color(1f, 1f, 1f, 0.4f);
    public static readonly Color AquaColor = new Color(0f, 1f, 1f, 1f);


    /// <summary>
    /// These literals carry more digits than a float can hold, and the f suffix rounds each one to
    /// single precision, so the extra digits have no effect.
    /// </summary>
    public static readonly Color TextBoarSystemColor = new Color(0.78431372549019607843137254901961f, 1.0f, 0.39215686274509803921568627450980f);
    public static readonly Color TextBoarNoticeColor = new Color(1f, 0.94117647058823529411764705882353f, 0.11764705882352941176470588235294f); 
}

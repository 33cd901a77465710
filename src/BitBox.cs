/*
 * Draws a box with GUI.Box, optionally translucent. While drawing, the global GUI color's alpha is
 * replaced by the stored alpha, and the previous color is restored afterwards so controls drawn
 * later keep their own alpha.
 */
using UnityEngine;

public class BitBox : BitControl
{
    private float _alpha = CSColors.AlphaColor.a;

    /// <summary>
    /// When set, the box is drawn translucent with the alpha of Set_Color_Alpha.
    /// </summary>
    public bool IsAlpha { get; set; }

    public override string GetTypeName()
    {
        return "Box";
    }

    public void Set_Color_Alpha(float alpha)
    {
        _alpha = alpha;
    }

    public override void DoDraw()
    {
        Color color = GUI.color;
        if (IsAlpha)
        {
            GUI.color = new Color(color.r, color.g, color.b, _alpha);
        }
        if (Style != null)
        {
            GUI.Box(Position, Content, Style);
        }
        else
        {
            GUI.Box(Position, Content);
        }
        GUI.color = color;
    }
}

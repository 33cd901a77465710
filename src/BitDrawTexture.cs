/*
 * Draws a texture stretched over the control's rectangle, optionally rotated about a pivot.
 * Nothing is drawn while no image is set. Init records the current image as the initial one before
 * the base setup runs.
 */
using UnityEngine;

/// <summary>
/// Draws its image over its rectangle, rotated by RotAngle degrees around PrivotPoint.
/// </summary>
public class BitDrawTexture : BitControl
{
    [SerializeField]
    private bool _alphaBlend = true;

    public override string GetTypeName()
    {
        return "DrawTexture";
    }

    public Texture2D Image
    {
        get { return Content.image as Texture2D; }
        set { Content.image = value; }
    }

    public bool AlphaBlend
    {
        get { return _alphaBlend; }
        set { _alphaBlend = value; }
    }

    public Vector2 PrivotPoint { get; set; }
    public float RotAngle { get; set; }

    public override void DoDraw()
    {
        if (Image == null)
        {
            return;
        }
        Matrix4x4 matrix = GUI.matrix;
        if (RotAngle != 0f)
        {
            // The existing matrix applies first, then the point moves by minus the pivot, rotates
            // about z, and moves back. GUI.matrix is restored after drawing so other controls are
            // not rotated.
            GUI.matrix = Matrix4x4.TRS(PrivotPoint, Quaternion.Euler(0f, 0f, RotAngle), Vector3.one)
                * Matrix4x4.TRS(-PrivotPoint, Quaternion.identity, Vector3.one) * matrix;
        }
        GUI.DrawTexture(Position, Image, ScaleMode.StretchToFill, AlphaBlend);
        GUI.matrix = matrix;
    }

    public override void Init()
    {
        InitialImage = Image;
        base.Init();
    }
}

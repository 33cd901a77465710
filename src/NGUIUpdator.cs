/*
 * Writes a string value into an NGUI control on a given GameObject, chosen by content type: label
 * text, 2D sprite or texture. A null GameObject, a missing component or any other content type
 * leaves the control unchanged. The component fields are looked up again on every call, so they
 * only hold the last control handled.
 */
using UnityEngine;
using DBDEF;

public class NGUIUpdator : MonoBehaviour
{
    private UILabel uiLabel;
    private UI2DSprite uiSprite;
    private UITexture uiTexture;

    public void UpdateNGUIControl(GameObject uigo, ScriptNameType contentsType, string a_Value)
    {
        if ( uigo != null )
        {
            if (contentsType == ScriptNameType.StringName)
            {
                uiLabel = uigo.GetComponent<UILabel>();
                if ( uiLabel != null )
                {
                    string strValue = a_Value;

                    // A null value becomes empty, so the label never gets null text.
                    if (string.IsNullOrEmpty(strValue))
                    {
                        strValue = string.Empty;
                    }

                    uiLabel.text = strValue;
                    // Marks the label dirty so that NGUI rebuilds it with the new text.
                    uiLabel.SetDirty();
                }
            }
            else if (contentsType == ScriptNameType.ImageName)
            {
                // An empty name clears the sprite instead of loading one.
                if (string.IsNullOrEmpty(a_Value))
                {
                    uiSprite = uigo.GetComponent<UI2DSprite>();
                    if (uiSprite != null)
                    {
                        uiSprite.sprite2D = null;
                    }
                }
                else
                {
                    uiSprite = uigo.GetComponent<UI2DSprite>();
                    if (uiSprite != null)
                    {
                        Sprite spriteImg = ResourceMgr.Instance.Load(a_Value, typeof(Sprite)) as Sprite;
                        if (spriteImg == null)
                        {
                            // Falls back to loading a plain texture and wrapping it in a sprite
                            // when no Sprite asset loads under that name.
                            Texture2D duplicatedTx = ResourceMgr.Instance.Load(a_Value, typeof(Texture2D)) as Texture2D;
                            if (duplicatedTx != null)
                            {
                                Rect rt = new Rect(0f, 0f, duplicatedTx.width, duplicatedTx.height);
                                // Covers the whole texture, pivots at the bottom-left corner and
                                // uses 100 pixels per unit; for example, a 256x128 texture gives a
                                // sprite 2.56 by 1.28 units in size.
                                spriteImg = Sprite.Create(duplicatedTx, rt, Vector2.zero, 100);
                            }
                        }

                        // Becomes null when neither load succeeds, which clears the sprite.
                        uiSprite.sprite2D = spriteImg;
                    }
                }
            }
            else if (contentsType == ScriptNameType.TextureName)
            {
                // Unlike the sprite case, an empty name leaves the current texture in place.
                if (!string.IsNullOrEmpty(a_Value))
                {
                    uiTexture = uigo.GetComponent<UITexture>();
                    if (uiTexture != null)
                    {
                        uiTexture.mainTexture = ResourceMgr.Instance.Load(a_Value, typeof(Texture2D)) as Texture2D;
                    }
                }
            }
        }
    }
}

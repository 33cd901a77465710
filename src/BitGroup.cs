/*
 * Draws child controls inside a Unity GUI group. It can give the group focus for one draw, store
 * its current rectangle as the initial layout, or remove its child controls.
 */
using Zenmelix.Unity.Gui;
using UnityEngine;

public class BitGroup : BitContainerControl
{
    public BitGroup()
    {
    }

    public override string GetTypeName()
    {
        return "Group";
    }

    public string Text
    {
        get
        {
            return Content.text;
        }
        set
        {
            Content.text = value;
        }
    }    

    public Texture2D Image
    {
        get
        {
            return Content.image as Texture2D;
        }
        set
        {
            Content.image = value;
        }
    }
    /// <summary>
    /// When IsFocus is set, the group is named before BeginGroup and focused after EndGroup, and
    /// the flag is cleared so focus is requested once.
    /// </summary>
    public override void DoDraw()
    {
        if (IsFocus)
        {
            GUI.SetNextControlName("thisgroup");
        }
        // 평상시 
        if (Style != null)
        {
            GUI.BeginGroup(Position, Content, Style);

        }
        else
        {
            GUI.BeginGroup(Position, Content);
        }

        // any objects that user has added using the Add() function

        DrawChildren();

        GUI.EndGroup();

        if (IsFocus)
        {
            GUI.FocusControl("thisgroup");
                IsFocus = false;
        }
    }

    public override void Init()
    {
        if (IsInit == false)
        {
            base.Init();
        }
    }

    /// <summary>
    /// Copies the Position rectangle into location and size, then records both as the initial size
    /// and location.
    /// </summary>
    public void UpdateSizePosition()
    {
        this.Set_Location(Position.x, Position.y);
        this.Set_Size(Position.width, Position.height);
        InitSize = this.Size;
        InitLocation = this.Location;
    }

    /// <summary>
    /// Each child with a BitControl is removed from the parent window's registry and its GameObject
    /// destroyed; failures are ignored so the other children are still processed. Unity defers
    /// Destroy to the end of the frame, so childCount and the indices stay valid during the loop.
    /// </summary>
    public void DeleteGroupInChild()
    {      
        for (int it = 0, max = this.transform.childCount; it < max; it++)
        {
            Transform trans = this.transform.GetChild(it);
            BitControl cons = (BitControl)trans.GetComponent(typeof(BitControl));
            if (cons != null)
            {
                try
                {
                    ParentWindow.DeleteDictionaryControl(cons);
                    Destroy(trans.gameObject);
                }
                catch
                { }
            }
        }
    }
}

/*
 * Event data that carries the number of the mouse button behind a click.
 */
using System;
using UnityEngine;

public class SPClickEventArgs : EventArgs
{

    private int _mouseButton;

    public SPClickEventArgs(int mouseButton)
    {
        _mouseButton = mouseButton;
    }

    public int MouseButton
    {
        get
        {
            return _mouseButton;
        }
    }
}

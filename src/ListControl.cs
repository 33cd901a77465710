using System.Collections.Generic;
using Zenmelix.Unity.Gui;
using MelbeTra;
using UnityEngine;

/// <summary>
/// The abstract list control.
/// </summary>
public abstract class ListControl : BitControl
{
    /// <summary>
    /// The items.
    /// </summary>
    private List<ListItem> _items = new List<ListItem>();

    /// <summary>
    /// The selection mode.
    /// </summary>
    private ListSelectionMode _selectionMode = ListSelectionMode.One;

    /// <summary>
    /// Triggers while or selection change.
    /// </summary>
    public event SelectionChangeEventHandler SelectionChange;

    /// <summary>
    /// Get / Sets the selection mode.
    /// </summary>
    public ListSelectionMode ListSelectionMode
    {
        get
        {
            return _selectionMode;
        }
        set
        {
            if (_selectionMode != value)
            {
                _selectionMode = value;
                // Leaving Multiple mode clears every selection and raises one SelectionChange per
                // cleared item. Entering Multiple mode keeps the current selection.
                if (_selectionMode != ListSelectionMode.Multiple)
                {
                    ClearSelection();
                }
            }
        }
    }

    /// <summary>
    /// Draws the control.
    /// </summary>
    public override void DoDraw()
    {
    }

    /// <summary>
    /// A list with Items in the control.
    /// </summary>
    public List<ListItem> Items
    {
        get
        {
            return _items;
        }
    }

    /// <summary>
    /// Clear the selection.
    /// </summary>
    public void ClearSelection()
    {
        ClearSelection(null);
    }

    /// <summary>
    /// Invert the selection.
    /// </summary>
    public void InvertSelection()
    {
        // Does nothing outside Multiple mode. Every item flips, so there is one event per item.
        if (_selectionMode == ListSelectionMode.Multiple)
        {
            for (int i = 0, count = _items.Count; i < count; i++)
            {
                ListItem item = _items[i];
                item.Selected = !item.Selected;
                if (SelectionChange != null)
                {
                    SelectionChange(this, new SelectionChangeEventArgs(item));
                }
            }
        }
    }

    /// <summary>
    /// Clears the Select Except item.
    /// </summary>
    /// <param name="except">The not clear item.</param>
    protected void ClearSelection(ListItem except)
    {
        // The except item keeps its state, and null clears all. Events are raised only for items
        // whose state actually changes.
        for (int i = 0, count = _items.Count; i < count; i++)
        {
            ListItem item = _items[i];
            if (item.Selected && item != except)
            {
                item.Selected = false;
                if (SelectionChange != null)
                {
                    SelectionChange(this, new SelectionChangeEventArgs(item));
                }
            }
        }
    }

    /// <summary>
    /// Select all items.
    /// </summary>
    public void SelectAll()
    {
        SelectAll(null);
    }

    /// <summary>
    /// Select all items.
    /// </summary>
    protected void SelectAll(ListItem except)
    {
        // The selection mode is not checked here. Only items that go from unselected to selected
        // raise an event.
        for (int i = 0, count = _items.Count; i < count; i++)
        {
            ListItem item = _items[i];
            if (item.Selected == false && item != except)
            {
                item.Selected = true;
                if (SelectionChange != null)
                {
                    SelectionChange(this, new SelectionChangeEventArgs(item));
                }
            }
        }
    }

    /// <summary>
    /// Trigger the selection change.
    /// </summary>
    protected void RaiseEventSelectionChange(SelectionChangeEventArgs e)
    {
        if (SelectionChange != null)
        {
            SelectionChange(this, e);
        }
    }

    /// <summary>
    /// Clears the items.
    /// </summary>
    public void Clear()
    {
        // Removes items without raising SelectionChange, even for selected ones.
        _items.Clear();
    }

    /// <summary>
    /// Add an item.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="keyvalue">The key value.</param>
    public ListItem AddItem(object key, object keyvalue)
    {
        // The new item starts unselected and raises no event. Duplicate keys are accepted.
        ListItem item = new ListItem(key, keyvalue);
        _items.Add(item);
        return item;
    }

    /// <summary>
    /// Initialize the component.
    /// </summary>
    public override void Init()
    {
        base.Init();
        // The default handler is attached only when nothing subscribed earlier.
        if (SelectionChange == null)
        {
            SelectionChange += GUIManager.Instance.DropListValueChanged;
        }
    }
}

/// <summary>
/// List item.
/// </summary>
public class ListItem
{
    /// <summary>
    /// Gets the key.
    /// </summary>
    public object Key;

    /// <summary>
    /// Gets the value.
    /// </summary>
    public object Value;

    /// <summary>
    /// Gets or sets a value indicating whether the ListItem is selected.
    /// </summary>
    public bool Selected;

    /// <summary>
    /// Initializes a new instance of the ListItem class with the specified key, value.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    public ListItem(object key, object value)
        : this(key, value, false)
    {
    }

    /// <summary>
    /// Initializes a new instance of the ListItem class with the specified key, value and Selected.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    /// <param name="selected">The value indicating where need to select this Item while added.</param>
    public ListItem(object key, object value, bool selected)
    {
        // These fields are public. Writing Selected directly skips the events ListControl raises.
        Key = key;
        Value = value;
        Selected = selected;
    }
}

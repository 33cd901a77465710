using System;

namespace Zenmelix.Unity.Gui
{
    /// <summary>
    /// The event argument for when user clicks a control.
    /// </summary>
    public class ClickEventArgs : EventArgs
    {
        /// <summary>
        /// The Mouse Button.
        /// </summary>
        private MouseButton _mouseButton;

        /// <summary>
        /// Initializes a new instance of the ClickEventArgs class.
        /// </summary>
        /// <param name="mouseButton">The mouse button was click.</param>
        public ClickEventArgs(MouseButton mouseButton)
        {
            // Fixed at construction, with no setter.
            _mouseButton = mouseButton;
        }

        /// <summary>
        /// Gets the Mouse Button.
        /// </summary>
        public MouseButton MouseButton 
        {
            get
            {
                return _mouseButton;
            }
        }
    }

    /// <summary>
    /// The event argument for when user enter a text to a TextArea component.
    /// </summary>
    public class KeyEnteredEventArgs : EventArgs
    {
        /// <summary>
        /// the value.
        /// </summary>
        private object _value;

        /// <summary>
        /// Initializes a new instance of the KeyEnteredEventArgs class.
        /// </summary>
        /// <param name="value">The Value.</param>
        public KeyEnteredEventArgs(object value)
        {
            // Stored as object, so readers must cast to the type the raising control supplies.
            _value = value;
        }

        /// <summary>
        /// Gets the Value.
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
        }
    }

    /// <summary>
    /// The event argument for when the component value is changed.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// the value.
        /// </summary>
        private object _value;

        /// <summary>
        /// Initializes a new instance of the ValueChangedEventArgs class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ValueChangedEventArgs(object value)
        {
            _value = value;
        }

        /// <summary>
        /// Initializes a new instance of the ValueChangedEventArgs class.
        /// </summary>
        public ValueChangedEventArgs()
        {
            // Value stays null until it is set. BitToggle reuses one instance and sets Value
            // before each raise.
            _value = null;
        }

        /// <summary>
        /// Get / Sets The value.
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Unlike the other argument types, this value is mutable, so a shared instance can
                // change after a handler receives it.
                _value = value;
            }
        }
    }

    /// <summary>
    /// The event argument for when the selection is change.
    /// </summary>
    public class SelectionChangeEventArgs : EventArgs
    {
        /// <summary>
        /// the value.
        /// </summary>
        private object _value;

        /// <summary>
        /// Initializes a new instance of the SelectionChangeEventArgs class.
        /// </summary>
        /// <param name="value">The value.</param>
        public SelectionChangeEventArgs(object value)
        {
            // ListControl passes the ListItem itself, and its Selected flag is already updated
            // when handlers run.
            _value = value;
        }

        /// <summary>
        /// Get the value.
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
        }
    }
}

namespace Zenmelix.Unity.Gui
{
    public delegate void MouseEventHandler(BitControl sender, ClickEventArgs e);

    public delegate void ClickEventHandler(BitControl sender, ClickEventArgs e);

    public delegate void ValueChangedEventHandler(BitControl sender, ValueChangedEventArgs e);

    public delegate void SelectionChangeEventHandler(BitControl sender, SelectionChangeEventArgs e);
}

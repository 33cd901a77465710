namespace Zenmelix.Unity.Gui
{
    // MostTop is 0, the default, so GUI.depth ordering and the container's last draw pass put it
    // on top. The info panel depths are drawn with Bottom and Top.
    public enum GUIDepth { MostTop, Top, Middle, Bottom, INFOPANEL = Bottom, INFOPANEL_FRONT = Top }

    // Values follow Event.button.
    public enum MouseButton { Left, Right, Middle, LeftButton = Left }

    // A left click counts as MouseLeftDown for the MouseClicked handlers, and its value is also
    // handed on as button 0.
    public enum ClickType { MouseLeft, MouseRight, MouseRightDown, MouseLeftDouble, MouseReleased, ShiftClick, MouseLeftDown = MouseLeft }

    public enum ListSelectionMode { None, One, Multiple }

    public enum GUIFormMode { Modeless, Modal, PassThrough }

    public enum WindowModes { Normal }

    public enum WindowDirectionAlignment { MiddleCenter }

    public struct Point
    {
        public float X, Y;

        public Point(float x, float y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Size
    {
        public float Width, Height;
    }
}

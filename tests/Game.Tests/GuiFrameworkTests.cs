/*
 * Tests for the GUI framework that build windows in code and drive them through the GUIManager
 * singleton with posted mouse and key events and Engine.Step frames. Open registers a root that
 * holds a BitForm, its BitWindow and the window's controls, so most clicks can land on a control
 * at a known screen point. The constructor deletes every GUI object before each test, since all
 * tests share the one manager. The "game" collection keeps these tests from running in parallel
 * with others in that collection over that shared state.
 */
using System;
using System.Collections.Generic;
using LanvoTra;
using MelbeTra;
using UnityEngine;
using Xunit;
using Zenmelix.Unity.Gui;

[Collection("game")]
public class GuiFrameworkTests
{
    // A window as its prefab holds it: a root with the BitForm, its single BitWindow, and the
    // window's controls, handed to GUIManager under its path.
    static BitWindow Open(string path, GUIFormMode mode, params (Type type, string name, Rect at)[] controls)
    {
        // The scene holds the player object that GUIManager reads.
        GameScene.PlayerAndFonts();
        GUIManager.Instance.Init();
        var windowObject = new GameObject("SingleWindow");
        var window = windowObject.AddComponent<BitWindow>();
        window.FormMode = mode;
        window.Set_Location(100, 100);
        window.Set_Size(300, 200);
        foreach (var c in controls)
        {
            var o = new GameObject(c.name);
            // AddComponent(Type) returns a Component, so every type passed in must derive from
            // BitControl or this cast throws.
            var control = (BitControl)o.AddComponent(c.type);
            // Controls go under the window object before the root and its BitForm exist, so the
            // form is added to a hierarchy that is already complete.
            o.transform.parent = windowObject.transform;
            control.Set_Location(c.at.x, c.at.y);
            control.Set_Size(c.at.width, c.at.height);
        }
        var root = new GameObject(path);
        windowObject.transform.parent = root.transform;
        root.AddComponent<BitForm>();
        // The BitWindow returned here is the one the manager resolves, which the tests compare by
        // reference with later lookups.
        return GUIManager.Instance.AddGUIObjectWithoutUpdate(path, root);
    }

    // A left click at a screen point (GUI coordinates, y from the top).
    static void Click(float x, float y, int button = 0)
    {
        // Unity's mouse position counts y from the bottom, so the GUI y is flipped: on a screen
        // 600 high, y 115 becomes 485.
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        // A full press and release with one click each, using the same button.
        Input.PostEvent(new Event(EventType.MouseDown) { button = button, clickCount = 1 });
        Input.PostEvent(new Event(EventType.MouseUp) { button = button, clickCount = 1 });
        Engine.Step(0.02f);
        Engine.Step(0.02f);
    }

    /// <summary>
    /// Both overloads take a params array, so Open(path) with no controls binds here and opens a
    /// modeless window.
    /// </summary>
    static BitWindow Open(string path, params (Type type, string name, Rect at)[] controls)
    {
        return Open(path, GUIFormMode.Modeless, controls);
    }

    // Windows left open by a test would take the next one's clicks.
    public GuiFrameworkTests()
    {
        GUIManager.Instance.DeleteAllGUIObject();
        // A frame passes after the deletion before the test opens its own windows.
        Engine.Step(0.02f);
    }

    static void Type(string text)
    {
        // Each character goes out as one KeyDown with no matching KeyUp, and a single step follows
        // for the whole string.
        foreach (char c in text) Input.PostEvent(new Event(EventType.KeyDown) { character = c });
        Engine.Step(0.02f);
    }

    [Fact]
    public void ClickOnCloseButtonDeletesTheWindow()
    {
        const string path = "GUI/Test/5281_WIN_City";
        var window = Open(path, (typeof(BitButton), "5281_BTN_CityEnd", new Rect(10, 10, 50, 20)));
        Assert.Same(window, GUIManager.Instance.FindGUIWindow(path));
        // With the window's origin at 100,100, this point is 20 right and 15 down from it, inside
        // the button at 10,10 of size 50 by 20.
        Click(120, 115);
        Assert.Null(GUIManager.Instance.FindGUIForm(path));
        Assert.Null(GUIManager.Instance.FindGUIWindow(path));
        // Unity's bool conversion of an object is false once it is destroyed, so the window
        // component itself is gone as well as unregistered.
        Assert.False(window);
    }

    [Fact]
    public void ControlsAreFoundByNameAndTypeWhileRegistered()
    {
        const string path = "GUI/Test/9001_WIN_Find";
        var window = Open(path, (typeof(BitButton), "9001_BTN_A", new Rect(0, 0, 10, 10)), (typeof(BitLabel), "9001_LBL_A", new Rect(0, 20, 10, 10)));
        var button = window.GetControlByType<BitButton>("9001_BTN_A");
        Assert.NotNull(button);
        Assert.Same(window, button.ParentWindow);
        // The lookup matches on type as well as name: the button's name asked for as a BitLabel
        // gives null.
        Assert.Null(window.GetControlByType<BitLabel>("9001_BTN_A"));
        Assert.Same(window.GetControlByType<BitLabel>("9001_LBL_A"), GUIManager.Instance.GetControlByType<BitLabel>(GUIManager.Instance.FindGUIObject(path), "9001_LBL_A"));

        var added = (BitLabel)window.AddControl(typeof(BitLabel), "9001_LBL_B");
        Assert.Same(added, window.GetControlByType<BitLabel>("9001_LBL_B"));
        // DeleteChild reports whether something was removed: true the first time, false once the
        // label is gone.
        Assert.True(window.DeleteChild<BitLabel>("9001_LBL_B"));
        Assert.Null(window.GetControlByType<BitLabel>("9001_LBL_B"));
        Assert.False(window.DeleteChild<BitLabel>("9001_LBL_B"));
    }

    // A grid's rows follow its data: an empty table is laid out, a row whose first cell is empty still shows its
    // second, and a table cut down to one row is one row tall.
    [Fact]
    public void GridGroupLaysOutTheRowsOfItsData()
    {
        var window = Open("GUI/Test/9004_WIN_Grid");
        var grid = (BitGridGroup)window.AddControl(typeof(BitGridGroup), "9004_LST_List");
        grid.GridItemColumn = new[] { 100, 100 };
        grid.GridItemHeight = 24;
        grid.Style = new GUIStyle();
        // Init runs after the column widths, row height and style are set.
        grid.Init();

        grid.ReMakeTable(false);
        // A table with no data lays out with zero rows.
        Assert.Equal(0, grid.GetRowSize());

        // Row 0 has a null first cell and "Morgan" in the second, which must still appear at 0,1.
        grid.AddData(0, 0, null, 1, SortingDataType.SDT_Normal, true);
        grid.AddData(0, 1, "Morgan", 1, SortingDataType.SDT_Normal, true);
        for (int row = 1; row < 3; row++)
            for (int column = 0; column < 2; column++)
                grid.AddData(row, column, "Bors", row + 1, SortingDataType.SDT_Normal, true);
        grid.ReMakeTable(false);
        Assert.Equal("Morgan", grid.GetChild(0, 1).Text);
        // Rows 0, 1 and 2 at 24 each give 3 × 24 = 72.
        Assert.Equal(72f, grid.RealTotalView.height);

        grid.DeleteRow(2);
        grid.DeleteRow(1);
        grid.ReMakeTable(false);
        Assert.Equal(1, grid.GetRowSize());
        // One row left: 1 × 24 = 24.
        Assert.Equal(24f, grid.RealTotalView.height);
    }

    [Fact]
    public void ToggleClickReachesGUIManagersHandler()
    {
        // The guild auto-join handler keeps the old value until the server answers and disables
        // the toggle meanwhile.
        var window = Open("GUI/Test/5540_WIN_Guild", (typeof(BitToggle), "5540_TGL_AutoJoin", new Rect(10, 10, 20, 20)));
        var toggle = window.GetControlByType<BitToggle>("5540_TGL_AutoJoin");
        // Inside the 20 by 20 toggle at 10,10: window-relative 15,15.
        Click(115, 115);
        Assert.False(toggle.Value);
        Assert.False(toggle.Enabled);
    }

    [Fact]
    public void TypingInTextFieldReachesGUIManagersHandler()
    {
        var window = Open("GUI/Test/5553_WIN_Contribute", (typeof(BitTextField), "5553_TXF_SilverConts", new Rect(10, 10, 100, 20)), (typeof(BitLabel), "5553_LBL_ContributeConts", new Rect(10, 40, 100, 20)));
        Engine.Step(0.02f);
        Type("12345");
        Assert.Equal("12345", window.GetControlByType<BitTextField>("5553_TXF_SilverConts").Text);
        // The expected label text comes from CSUtils' own currency formatting, not from a literal
        // string.
        Assert.Equal(CSUtils.Instance.GetString_Currency(123), window.GetControlByType<BitLabel>("5553_LBL_ContributeConts").Text);
    }

    [Theory]
    [InlineData("button hidden")]
    [InlineData("button disabled")]
    [InlineData("window disabled")]
    [InlineData("form hidden")]
    public void HiddenOrDisabledButtonTakesNoClick(string state)
    {
        const string path = "GUI/Test/5281_WIN_City";
        var window = Open(path, (typeof(BitButton), "5281_BTN_CityEnd", new Rect(10, 10, 50, 20)));
        var form = GUIManager.Instance.FindGUIForm(path);
        if (state == "button hidden") window.SetVisibleControl<BitButton>("5281_BTN_CityEnd", false);
        if (state == "button disabled") window.SetEnableControl<BitButton>("5281_BTN_CityEnd", false);
        if (state == "window disabled") GUIManager.Instance.SetWindowEnable(path, false);
        if (state == "form hidden") form.Hide();
        Click(120, 115);
        // In every case the click must not reach the close button, so the window stays registered.
        Assert.Same(window, GUIManager.Instance.FindGUIWindow(path));
    }

    [Fact]
    public void ModalWindowBlocksOtherWindowsUntilDeleted()
    {
        const string path = "GUI/Test/5281_WIN_City", modalPath = "GUI/Test/9002_WIN_Modal";
        Open(path, (typeof(BitButton), "5281_BTN_CityEnd", new Rect(10, 10, 50, 20)));
        var modal = Open(modalPath, GUIFormMode.Modal);
        // Moved to span 500–800 across and 400–600 down, the modal no longer covers 120,115, so
        // the next click is blocked only by its modality.
        modal.Set_Location(500, 400);
        Assert.True(BitFormsManager.Instance.IsModalWindowOpened());
        Click(120, 115);
        Assert.NotNull(GUIManager.Instance.FindGUIForm(path));

        Assert.True(GUIManager.Instance.DeleteGUIObject(modalPath));
        // A frame passes after the deletion before the modal state is checked again.
        Engine.Step(0.02f);
        Assert.False(BitFormsManager.Instance.IsModalWindowOpened());
        Click(120, 115);
        Assert.Null(GUIManager.Instance.FindGUIForm(path));
    }

    // A form shown with ShowModal over a modal window and then closed leaves that window the top
    // modal form.
    [Fact]
    public void ClosingAModalFormLeavesTheOneBelowOnTop()
    {
        const string below = "GUI/Test/9002_WIN_Modal", above = "GUI/Test/9005_WIN_Dialog";
        Open(below, GUIFormMode.Modal);
        Open(above);
        var form = GUIManager.Instance.FindGUIForm(above);
        form.ShowModal();
        Assert.Same(form, BitFormsManager.Instance.TopModalForm);
        form.Close();
        // A frame passes after Close before the top modal form is read.
        Engine.Step(0.02f);
        Assert.Same(GUIManager.Instance.FindGUIForm(below), BitFormsManager.Instance.TopModalForm);
    }

    // A form made in code wakes, is drawn and is scrolled over before AddWindow gives it its window, all
    // without an error (an error of the form's own names BitForm in its stack).
    [Fact]
    public void FormMadeInCodeWakesAndIsDrawnBeforeItsWindowIsAdded()
    {
        GameScene.PlayerAndFonts();
        var errors = new List<string>();
        // Only log entries of type Exception whose condition text contains "BitForm" are kept.
        Application.LogCallback cb = (c, s, t) => { if (t == LogType.Exception && c.Contains("BitForm")) errors.Add(c); };
        Application.logMessageReceived += cb;
        var form = new GameObject("GUI/Test/9006_WIN_Code").AddComponent<BitForm>();
        Engine.Step(0.02f);
        Input.PostEvent(new Event(EventType.ScrollWheel));
        Engine.Step(0.02f);
        // The handler is removed before AddWindow and the destroy, so errors from those steps are
        // not counted.
        Application.logMessageReceived -= cb;
        form.AddWindow();
        UnityEngine.Object.Destroy(form.gameObject);
        Engine.Step(0.02f);
        Assert.Empty(errors);
    }

    [Fact]
    public void TopFormTakesTheClickWhereFormsOverlap()
    {
        const string below = "GUI/Test/5286_WIN_Farm", above = "GUI/Test/5281_WIN_City";
        Open(below, (typeof(BitButton), "5286_BTN_FarmEnd", new Rect(10, 10, 50, 20)));
        Open(above, (typeof(BitButton), "5281_BTN_CityEnd", new Rect(10, 10, 50, 20)));
        GUIManager.Instance.FindGUIForm(below).FormDepth = GUIDepth.Bottom;
        GUIManager.Instance.FindGUIForm(above).FormDepth = GUIDepth.MostTop;
        // A frame passes after the depths change so the click is routed with the new order; both
        // buttons sit at the same point.
        Engine.Step(0.02f);
        Click(120, 115);
        Assert.Null(GUIManager.Instance.FindGUIForm(above));
        Assert.NotNull(GUIManager.Instance.FindGUIForm(below));
    }

    [Fact]
    public void WindowKnowsTheControlUnderTheMouse()
    {
        var window = Open("GUI/Test/9003_WIN_Hover", (typeof(BitLabel), "9003_LBL_A", new Rect(10, 10, 50, 20)));
        var label = window.GetControlByType<BitLabel>("9003_LBL_A");
        Input.mousePosition = new Vector3(120, Screen.height - 115, 0);
        Engine.Step(0.02f);
        Assert.True(window.IsMouseOn);
        // Over the label at window-relative 20,15, the tooltip holds the label's ID as a string.
        Assert.Equal(label.ID.ToString(), window.LastGUITooltip);
        // GUI point 150,250 lies inside the window's 100–400 by 100–300 area but below the label,
        // which spans y 110–130, so the tooltip falls back to the window's ID.
        Input.mousePosition = new Vector3(150, Screen.height - 250, 0);
        Engine.Step(0.02f);
        Assert.Equal(window.ID.ToString(), window.LastGUITooltip);
        // This is a raw bottom-origin position; x 1000 lies right of the window's 100–400 span.
        Input.mousePosition = new Vector3(1000, 10, 0);
        Engine.Step(0.02f);
        Assert.False(window.IsMouseOn);
    }
}

using System.Linq;
using MelbeTra;
using UnityEngine;
using Xunit;

// Windows as the game opens them: GUIManager loads the shipped view file, the engine stand-in
// makes the live copy, and the player's clicks and keys reach the window's controls and handlers.
[Collection("game")]
public class ViewTests
{
    const string Login = "StartView/Prefabs/5152_WIN_Login";

    // A click (mouse down, a frame, mouse up, a frame) at the middle of what the last frame drew.
    static void Click(GUI.DrawItem item)
    {
        Input.mousePosition = new Vector3(item.rect.x + item.rect.width / 2, Screen.height - item.rect.y - item.rect.height / 2, 0);
        Input.PostEvent(new Event(EventType.MouseDown) { button = 0, clickCount = 1 });
        Engine.Step(0.02f);
        Input.PostEvent(new Event(EventType.MouseUp) { button = 0, clickCount = 1 });
        Engine.Step(0.02f);
    }

    [Fact]
    public void LoginWindowOpensFromItsViewAndItsButtonLogsIn()
    {
        GameScene.Fresh();
        GUIManager.Instance.Open_5152_WIN_Login();
        Engine.Step(0.02f);

        BitWindow window = GUIManager.Instance.FindGUIWindow(Login);
        Assert.NotNull(window);
        var id = window.GetControlByType<BitTextField>("5152_TXF_IDIn");
        var select = window.GetControlByType<BitButton>("5152_BTN_Select");
        Assert.NotNull(window.GetControlByType<BitPasswordField>("5152_PWF_PWIn"));

        // Clicked where the last frame drew them.
        var drawn = GUI.LastFrameDrawn.Where(d => d.owner is BitForm && d.owner.gameObject.name == Login).ToList();
        Click(drawn.Single(d => d.kind == "TextField" && d.rect == id.AbsolutePosition));
        foreach (char c in "alice") Input.PostEvent(new Event(EventType.KeyDown) { character = c });
        Engine.Step(0.02f);
        Click(drawn.Single(d => d.kind == "Button" && d.rect == select.AbsolutePosition));

        Assert.Equal("alice", CSPlayer.Instance.myID);
        GUIManager.Instance.DeleteAllGUIObject();
    }

    [Fact]
    public void PathWithoutViewFileLoadsNothing()
    {
        Assert.Null(Resources.Load("StartView/Prefabs/0000_WIN_None", typeof(GameObject)));
    }
}

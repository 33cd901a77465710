using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Logging in and entering the game against the server stand-ins (stubs/Servers), which the session starts
// on free ports, with the game run as the start runs it (GameSession).
public class ServerTests : IDisposable
{
    readonly GameSession session = new GameSession();

    public void Dispose() { session.Dispose(); }

    Dictionary<string, List<string>> Screen(params string[] commands) { return session.Screen(commands); }
    static string Click(List<string> items, string kind, int n = 0, string text = null) { return GameSession.Click(items, kind, n, text); }
    string Log() { return session.Log(); }
    static string[] LogIn(Dictionary<string, List<string>> screen, string id, string password) { return GameSession.LogIn(screen, id, password); }
    static string[] ChooseServer(Dictionary<string, List<string>> screen) { return GameSession.ChooseServer(screen); }

    [Fact]
    public void LoggingInIsRefusedOnAWrongPasswordAndAcceptedWithTheAccountsOne()
    {
        var screen = session.Title();
        screen = Screen(LogIn(screen, "tester", "wrong"));
        Assert.Contains("login: RequestLogin ID=\"tester\" refused", Log());
        var refusal = screen.Single(w => w.Key.StartsWith("GUI/Utils/160_WIN_SelectNormal")).Value;
        Assert.Contains(refusal, i => i.StartsWith("Label [") && !i.EndsWith("]"));
        Assert.DoesNotContain("StartView/Prefabs/5150_WIN_GServer_List", screen.Keys);

        // The message closed, the account without a lord: accepted, the server list, then its name window.
        screen = Screen(Click(refusal, "Button"), "wait 1");
        screen = Screen(LogIn(screen, "newbie", "new123"));
        Assert.Contains("login: RequestLogin ID=\"newbie\" accepted", Log());
        Assert.DoesNotContain("StartView/Prefabs/5152_WIN_Login", screen.Keys);
        screen = Screen(ChooseServer(screen));
        var naming = screen["StartView/Prefabs/5151_WIN_NameGeneration"];
        Assert.DoesNotContain("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top", screen.Keys);

        // A random name: the server sends the new lord's data and the game goes on to the map.
        screen = Screen(Click(naming, "Button", 1), "wait 4");
        Assert.Contains("game: PCOMMANDID_CG_SEND_NICKNAME 1 ", Log());
        Assert.Contains("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top", screen.Keys);
        Assert.DoesNotContain("StartView/Prefabs/5151_WIN_NameGeneration", screen.Keys);
    }

    [Fact]
    public void EnteringTheGameShowsTheMainHudWithThePlayersData()
    {
        var screen = session.Title();
        screen = Screen(LogIn(screen, "tester", "test123"));
        screen = Screen(ChooseServer(screen).Concat(new[] { "wait 2" }).ToArray());

        Assert.Contains("game: PCOMMANDID_CG_REQUEST_LOGIN 1001 ", Log());
        Assert.Contains("web: GET /SGNotices/SGNotice.txt", Log());
        Assert.DoesNotContain("StartView/Prefabs/5150_WIN_GServer_List", screen.Keys);
        // players/lord.txt: gold 500, food 5,000, fame 3,000 (shown 3K), the year 3 and the server's name.
        var top = screen["GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top"];
        Assert.Contains("500", top.Select(i => i.Substring(i.IndexOf(']') + 1).Trim()));
        Assert.Contains(top, i => i.EndsWith("] 5,000 / 15,000"));
        Assert.Contains(top, i => i.EndsWith("] 3K/600"));
        Assert.Contains(screen["GUI/CompulsoryGUI/HUDMainUI/5107_WIN_Profile"], i => i.StartsWith("Label [") && i.Contains("] 3"));
        Assert.Contains(screen["GUI/CompulsoryGUI/HUDMainUI/5155_WIN_CurServer"], i => i.Contains("Stand-in"));
        Assert.Contains("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom", screen.Keys);
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Logging in and entering the game against the server stand-ins (stubs/Servers), which the test starts
// on free ports. The game runs as the start runs it, in a process of its own: a copy of the program
// whose settings name those ports. It is driven with typed commands; controls are found on its screen.
public class ServerTests : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly StandInServers servers;
    readonly string dir = Path.Combine(Path.GetTempPath(), "servertests_" + Guid.NewGuid().ToString("N"));
    Process game;

    public ServerTests()
    {
        servers = StandInServers.Start(AppContext.BaseDirectory, 0, 0, 0, log);
        Directory.CreateDirectory(dir);
        foreach (var f in Directory.GetFiles(AppContext.BaseDirectory).Where(f => f.EndsWith(".dll") || f.EndsWith(".json")))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        foreach (var f in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), "*", SearchOption.AllDirectories))
        {
            var to = Path.Combine(dir, Path.GetRelativePath(AppContext.BaseDirectory, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        var settings = Path.Combine(dir, "Resources", "Configuration", "SGConfiguration.txt");
        File.WriteAllText(settings, File.ReadAllText(settings).Replace("17001", servers.LoginPort.ToString())
            .Replace("17003", servers.WebPort.ToString()));

        game = Process.Start(new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "start.dll")
        {
            WorkingDirectory = dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        });
    }

    public void Dispose()
    {
        try { game.StandardInput.WriteLine("quit"); game.StandardInput.Close(); } catch (IOException) { }
        if (!game.WaitForExit(20000)) game.Kill();
        game.Dispose();
        servers.Dispose();
        Directory.Delete(dir, true);
    }

    // The screen after the commands: each window's heading with its drawn items.
    Dictionary<string, List<string>> Screen(params string[] commands)
    {
        foreach (var c in commands) game.StandardInput.WriteLine(c);
        game.StandardInput.WriteLine("screen");
        game.StandardInput.WriteLine("end-of-screen");     // answered with "unknown command": the end of the screen
        game.StandardInput.Flush();
        var windows = new Dictionary<string, List<string>>();
        List<string> cur = null;
        string line;
        while ((line = game.StandardOutput.ReadLine()) != null && !line.Contains("end-of-screen"))
        {
            Assert.DoesNotContain("Exception", line);
            if (line.StartsWith("== ")) windows[line.Substring(3)] = cur = new List<string>();
            else if (cur != null && line.StartsWith("  ")) cur.Add(line.Trim());
        }
        return windows;
    }

    // A click on the centre of the n-th item of the kind (and text) in the window's items.
    static string Click(List<string> items, string kind, int n = 0, string text = null)
    {
        var item = items.Where(i => i.StartsWith(kind + " [") && (text == null || i.Contains(text))).ElementAt(n);
        var r = Regex.Match(item, @"\[([-\d.]+) ([-\d.]+) ([-\d.]+) ([-\d.]+)\]").Groups;
        Func<int, float> f = i => float.Parse(r[i].Value, CultureInfo.InvariantCulture);
        return string.Format(CultureInfo.InvariantCulture, "click {0} {1}", f(1) + f(3) / 2, f(2) + f(4) / 2);
    }

    string Log()
    {
        lock (log) return log.ToString();
    }

    // The login window: ID and password typed, then its first button (log in).
    string[] LogIn(Dictionary<string, List<string>> screen, string id, string password)
    {
        var login = screen["StartView/Prefabs/5152_WIN_Login"];
        var clear = Enumerable.Repeat("key Backspace", 12);
        return new[] { Click(login, "TextField") }.Concat(clear).Concat(new[] { "type " + id, Click(login, "PasswordField") })
            .Concat(clear).Concat(new[] { "type " + password, Click(login, "Button"), "wait 2" }).ToArray();
    }

    // The stand-in game server in the server list, then the list's first button (enter).
    static string[] ChooseServer(Dictionary<string, List<string>> screen)
    {
        var list = screen["StartView/Prefabs/5150_WIN_GServer_List"];
        return new[] { Click(list, "Label", 0, "Stand-in"), Click(list, "Button"), "wait 3" };
    }

    [Fact]
    public void LoggingInIsRefusedOnAWrongPasswordAndAcceptedWithTheAccountsOne()
    {
        var screen = Screen("wait 5");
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
        var screen = Screen("wait 5");
        screen = Screen(LogIn(screen, "tester", "test123"));
        screen = Screen(ChooseServer(screen).Concat(new[] { "wait 2" }).ToArray());

        Assert.Contains("game: PCOMMANDID_CG_REQUEST_LOGIN 1001 ", Log());
        Assert.Contains("web: GET /SGNotices/SGNotice.txt", Log());
        Assert.DoesNotContain("StartView/Prefabs/5150_WIN_GServer_List", screen.Keys);
        // players/lord.txt: gold 500, food 5,000, fame 300, the year 3 and the server's name.
        var top = screen["GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top"];
        Assert.Contains("500", top.Select(i => i.Substring(i.IndexOf(']') + 1).Trim()));
        Assert.Contains(top, i => i.EndsWith("] 5,000 / 15,000"));
        Assert.Contains(top, i => i.EndsWith("] 300/600"));
        Assert.Contains(screen["GUI/CompulsoryGUI/HUDMainUI/5107_WIN_Profile"], i => i.StartsWith("Label [") && i.Contains("] 3"));
        Assert.Contains(screen["GUI/CompulsoryGUI/HUDMainUI/5155_WIN_CurServer"], i => i.Contains("Stand-in"));
        Assert.Contains("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom", screen.Keys);
    }
}

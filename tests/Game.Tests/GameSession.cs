using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// A player's session for the job tests: the server stand-ins (stubs/Servers) on free ports, and the game as the
// start runs it, in a process of its own (a copy of the program whose settings name those ports), driven with typed
// commands. The screen is read back window by window; the servers' log tells what the game sent.
public sealed class GameSession : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly StandInServers servers;
    readonly string dir = Path.Combine(Path.GetTempPath(), "gamesession_" + Guid.NewGuid().ToString("N"));
    Process game;

    public GameSession()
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

        game = Run();
    }

    // The game in a process of its own, in the session's folder.
    Process Run()
    {
        return Process.Start(new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "start.dll")
        {
            WorkingDirectory = dir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
            Environment = { ["XDG_DATA_HOME"] = dir },     // the session's own PlayerPrefs
        });
    }

    // The game quit and started again against the same servers, with the same PlayerPrefs.
    public void Restart()
    {
        game.StandardInput.WriteLine("quit");
        game.StandardInput.Close();
        if (!game.WaitForExit(Bound)) game.Kill();
        game.Dispose();
        game = Run();
    }

    // The server stand-ins stopped, their connections closed: the game server goes down under the game.
    public void StopServers() { servers.Dispose(); }

    public void Dispose()
    {
        try { game.StandardInput.WriteLine("quit"); game.StandardInput.Close(); } catch (IOException) { }
        if (!game.WaitForExit(Bound)) game.Kill();
        game.Dispose();
        servers.Dispose();
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }

    // The game's output (its log) since the last screen, up to that screen.
    public string Output { get; private set; } = "";

    // The screen after the commands: each window's heading with its drawn items ("Kind [x y w h] text").
    // After each wait the servers' answers to what the game sent are waited for, and the game's handling of them.
    public Dictionary<string, List<string>> Screen(params string[] commands)
    {
        var output = new System.Text.StringBuilder();
        foreach (var c in commands)
        {
            game.StandardInput.WriteLine(c);
            if (c.StartsWith("wait ")) Settle(output);
        }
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
            else { cur = null; output.AppendLine(line); }
        }
        Output = output.ToString();
        return windows;
    }

    // The longest a session waits for the servers' answers, or the game to quit (ms).
    const int Bound = 120000;

    // Until the servers have answered all that the game sent them and the game has read and handled the answers:
    // the servers idle, then the game's settle command run (frames while its traffic is under way), until it needed
    // no frame and the servers sent nothing meanwhile. The game's output meanwhile is kept.
    void Settle(System.Text.StringBuilder output)
    {
        var clock = Stopwatch.StartNew();
        for (;;)
        {
            long sent = Quiet(clock);
            game.StandardInput.WriteLine("settle " + Bound / 1000);
            game.StandardInput.WriteLine("end-of-settle");
            game.StandardInput.Flush();
            int frames = -1;
            string line;
            while ((line = game.StandardOutput.ReadLine()) != null && !line.Contains("end-of-settle"))
            {
                Assert.DoesNotContain("Exception", line);
                if (line.StartsWith("settled ")) frames = int.Parse(line.Substring(8));
                else output.AppendLine(line);
            }
            Assert.NotNull(line);
            if (frames == 0 && Quiet(clock) == sent) return;
            Assert.True(clock.ElapsedMilliseconds < Bound, "the game and the servers still busy after " + Bound + " ms");
        }
    }

    // The bytes the servers sent, once they are idle.
    long Quiet(Stopwatch clock)
    {
        while (!servers.Idle)
        {
            Assert.True(clock.ElapsedMilliseconds < Bound, "the servers still busy after " + Bound + " ms");
            System.Threading.Thread.Sleep(2);
        }
        return servers.Sent;
    }

    // The command that clicks the centre of the n-th item of the kind (and holding the text) in the window's items.
    public static string Click(List<string> items, string kind, int n = 0, string text = null)
    {
        var item = items.Where(i => i.StartsWith(kind + " [") && (text == null || i.Contains(text))).ElementAt(n);
        var r = Regex.Match(item, @"\[([-\d.]+) ([-\d.]+) ([-\d.]+) ([-\d.]+)\]").Groups;
        Func<int, float> f = i => float.Parse(r[i].Value, CultureInfo.InvariantCulture);
        return string.Format(CultureInfo.InvariantCulture, "click {0} {1}", f(1) + f(3) / 2, f(2) + f(4) / 2);
    }

    // Whether an item of the window's shows exactly the text.
    public static bool Shows(List<string> items, string text) { return items.Any(i => i.EndsWith("] " + text)); }

    // The items of the one open window whose path starts so.
    public static List<string> Window(Dictionary<string, List<string>> screen, string path)
    {
        return screen.Single(w => w.Key.StartsWith(path)).Value;
    }

    // What the servers printed so far: one line for each request they received.
    public string Log()
    {
        lock (log) return log.ToString();
    }

    // The login window: ID and password typed, then its first button (log in).
    public static string[] LogIn(Dictionary<string, List<string>> screen, string id, string password)
    {
        var login = screen["StartView/Prefabs/5152_WIN_Login"];
        var clear = Enumerable.Repeat("key Backspace", 12);
        return new[] { Click(login, "TextField") }.Concat(clear).Concat(new[] { "type " + id, Click(login, "PasswordField") })
            .Concat(clear).Concat(new[] { "type " + password, Click(login, "Button"), "wait 2" }).ToArray();
    }

    // The stand-in game server, which the server list selects itself (its first row; a click on that row would
    // deselect it), then the list's first button (enter).
    public static string[] ChooseServer(Dictionary<string, List<string>> screen)
    {
        var list = screen["StartView/Prefabs/5150_WIN_GServer_List"];
        Assert.True(Shows(list, "Stand-in"));
        return new[] { Click(list, "Button"), "wait 3" };
    }

    // The title up to the login window: the desktop client first offers its login choices (5157), whose
    // second button opens the game's own login window (5152).
    public Dictionary<string, List<string>> Title()
    {
        var screen = Screen("wait 2.5");
        List<string> select;
        return screen.TryGetValue("StartView/Prefabs/5157_WIN_LoginSelect", out select) ? Screen(Click(select, "Button", 1), "wait 1") : screen;
    }

    // From the start to the map scene's HUD, as the account of stubs/Servers/accounts.txt (a lord of its own).
    public Dictionary<string, List<string>> Enter(string id = "tester", string password = "test123")
    {
        var screen = Title();
        screen = Screen(LogIn(screen, id, password));
        return Screen(ChooseServer(screen));
    }
}

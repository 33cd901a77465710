using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

// The start: the program's first scene and its frames run the title chain up to the login window.
// It runs as a player starts it, in a process of its own, so no other test's scene is in the way.
public class StartTests
{
    [Fact]
    public void TheStartBringsUpTheLoginWindow()
    {
        var info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "start.dll")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        string output;
        using (var p = Process.Start(info))
        {
            p.StandardInput.Write("wait 5\nsettle 60\nscreen\nquit\n");
            p.StandardInput.Close();
            output = p.StandardOutput.ReadToEnd();
            Assert.True(p.WaitForExit(60000));
        }

        Assert.DoesNotContain("Exception", output);
        // The desktop client's login window (its login choices) on the screen, then its items up to the next heading.
        var login = output.Split('\n').Select(l => l.TrimEnd('\r'))
            .SkipWhile(l => l != "== StartView/Prefabs/5157_WIN_LoginSelect").Skip(1)
            .TakeWhile(l => !l.StartsWith("==")).ToList();
        Assert.Contains(login, l => l.StartsWith("  Toggle "));
        Assert.Equal(4, login.Count(l => l.StartsWith("  Button ")));
    }
}

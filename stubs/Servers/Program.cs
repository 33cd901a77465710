// Stand-in for the game's login, game and web servers: one console program that listens on
// 127.0.0.1 only, speaks the game's packet protocol (DralaTec.CSConnector2) and answers from its
// data files: accounts.txt (IDs, passwords, lords), players/*.txt (the player data sent on entering
// the game), replies.txt (the packets sent for each later request) and web/ (the files served over
// HTTP). It computes no game rules. Start it from the repository root before the game:
//     dotnet run --project stubs/Servers
// The login server listens on the port that Resources/Configuration/SGConfiguration.txt names
// (LOGINPORT), the game server on 17002, the web server on 17003.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

public static class Program
{
    public const int GamePort = 17002, WebPort = 17003;

    public static int Main(string[] args)
    {
        string dir = DataDir();
        int loginPort = LoginPort("Resources/Configuration/SGConfiguration.txt");
        StandInServers servers;
        try { servers = StandInServers.Start(dir, loginPort, GamePort, WebPort, Console.Out); }
        catch (System.Net.Sockets.SocketException e)
        {
            Console.Error.WriteLine("cannot listen on 127.0.0.1:" + loginPort + ", " + GamePort + ", " + WebPort + ": " + e.Message);
            return 1;
        }
        using (var s = servers)
        {
            Console.WriteLine("login 127.0.0.1:" + s.LoginPort + ", game 127.0.0.1:" + s.GamePort + ", web http://127.0.0.1:" + s.WebPort + "/ (data: " + Path.GetFullPath(dir) + ")");
            Console.Out.Flush();
            // Runs until stopped (Ctrl+C) or, with stdin closed, for ever.
            Thread.Sleep(Timeout.Infinite);
        }
        return 0;
    }

    // The data files beside the sources when started from the repository root, else beside the program.
    public static string DataDir()
    {
        string src = Path.Combine("stubs", "Servers");
        return File.Exists(Path.Combine(src, "accounts.txt")) ? src : AppContext.BaseDirectory;
    }

    // LOGINPORT of the game's settings file; 17001 when the file or the key is missing.
    public static int LoginPort(string settings)
    {
        try
        {
            using (var doc = JsonDocument.Parse(File.ReadAllText(settings)))
            {
                JsonElement e;
                if (doc.RootElement.TryGetProperty("LOGINPORT", out e))
                    return e.ValueKind == JsonValueKind.Number ? e.GetInt32() : int.Parse(e.GetString());
            }
        }
        catch (IOException) { }
        catch (JsonException) { }
        return 17001;
    }
}

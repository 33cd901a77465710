// Stand-in servers: the login, game and web servers of Program.cs, started together on 127.0.0.1.
// They answer from the data files only and compute no game rules.
//
// accounts.txt, one account a line:   ID PASSWORD AID DATAFILE LORD
//   DATAFILE is the file in players/ sent on entering the game; LORD is "yes" when the account has
//   a lord, "no" when the game must first ask for the new lord's name (the file is then sent with
//   {NAME} replaced by the name typed, or by the account ID when the game asks for a random name);
//   "event" for an event account: the game server answers its login with the reply section
//   [PCOMMANDID_CG_REQUEST_LOGIN] (the list of its characters), then sends the data file of the
//   account whose AID the player chooses (PCOMMANDID_CG_REQUEST_SELECT_AID). DATAFILE may name further
//   files joined by "+", whose lines are sent before the first one's last line.
// players/*.txt: packet lines (Wire.cs), sent in order; the last one is normally
//   "cmd PCCOMMAND_GC_LOAD", which moves the game on to the map scene.
// replies.txt: for each later request, the packets sent back (format at the top of that file); a reply line
//   marked "keep" is stored for the account and sent again, before the data file's last line, when it enters;
//   "mark KEY" and "unmark KEY" lines, not sent, set and clear a key for the account until it enters again,
//   which leaves out the reply lines "unless KEY" (e.g. an item that left the bag, in the bag's sort) and lets "if KEY" ones be sent.
// In every packet line {ID}, {AID} and {NAME} are the account's ID, AID and new lord's name; in replies also
// {OWNER}, {P1}..{P5} (the request's owner and parameters in the order printed; of a serialized request, its
// data read as varints), {TEXT} (its string; {TEXT[0]} its first letter, {TEXT[1..]} the rest), {NOW+S} (the
// time S seconds from now, as the game's end-time vars hold it: ticks, 1600 years back) and {SLOT} (the number
// of the reply's lines sent with {SLOT} before it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LanvoTra;

public sealed class StandInServers : IDisposable
{
    // The one game server the login server lists.
    const int ServerID = 1, ServerFlag = 1;
    const string ServerName = "Stand-in(Local)";

    readonly string dir;
    readonly TextWriter log;
    readonly List<TcpListener> listeners = new List<TcpListener>();
    readonly List<TcpClient> clients = new List<TcpClient>();
    int session;
    // The reply lines marked "keep" that each account's requests were answered with, by request: what the
    // server stores for the account and sends again when it enters the game (e.g. the options set).
    readonly Dictionary<string, Dictionary<string, List<string>>> kept = new Dictionary<string, Dictionary<string, List<string>>>();

    public int LoginPort { get; private set; }
    public int GamePort { get; private set; }
    public int WebPort { get; private set; }

    StandInServers(string dir, TextWriter log) { this.dir = dir; this.log = log; }

    // Starts the three servers (a port of 0 takes a free one); Dispose stops them.
    public static StandInServers Start(string dir, int loginPort, int gamePort, int webPort, TextWriter log)
    {
        var s = new StandInServers(dir, log);
        s.LoginPort = s.Listen(loginPort, s.ServeLogin);
        s.GamePort = s.Listen(gamePort, s.ServeGame);
        s.WebPort = s.Listen(webPort, s.ServeWeb);
        return s;
    }

    int Listen(int port, Action<TcpClient> serve)
    {
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        listeners.Add(l);
        new Thread(() =>
        {
            while (true)
            {
                TcpClient c;
                try { c = l.AcceptTcpClient(); } catch (SocketException) { return; } catch (ObjectDisposedException) { return; }
                lock (clients) clients.Add(c);
                new Thread(() =>
                {
                    try { serve(c); }
                    catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
                    catch (Exception e) { Log("error: " + e.Message); }    // a data file the server cannot read: the connection ends
                    finally { c.Close(); Done(); }
                }) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)l.LocalEndpoint).Port;
    }

    public void Dispose()
    {
        foreach (var l in listeners) l.Stop();
        lock (clients) foreach (var c in clients) c.Close();
    }

    // Requests being answered (read and not yet followed by the next read), and bytes sent: whether the servers are
    // idle, and what they have sent, for a session that waits for their answers.
    int answering;
    long sent;
    [ThreadStatic] static bool reading;

    // The next request of a connection; the one before it is answered.
    byte[] Read(Stream s)
    {
        Done();
        var p = Wire.Read(s);
        if (p != null)
        {
            reading = true;
            Interlocked.Increment(ref answering);
        }
        return p;
    }

    void Done()
    {
        if (reading)
            Interlocked.Decrement(ref answering);
        reading = false;
    }

    // Whether no request is being answered or waits unread on a connection.
    public bool Idle
    {
        get
        {
            if (Volatile.Read(ref answering) > 0)
                return false;
            lock (clients)
                foreach (var c in clients)
                    try { if (c.Connected && c.Available > 0) return false; }
                    catch (ObjectDisposedException) { }
            return true;
        }
    }

    // The bytes the login and game servers have sent so far.
    public long Sent { get { return Interlocked.Read(ref sent); } }

    void Log(string line)
    {
        lock (log) { log.WriteLine(line); log.Flush(); }
    }

    class Account { public string ID, Password, DataFile, Name; public long AID; public bool HasLord, Event; }

    List<Account> Accounts()
    {
        return Lines(Path.Combine(dir, "accounts.txt")).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
            .Select(f => new Account { ID = f[0], Password = f[1], AID = long.Parse(f[2]), DataFile = f[3], HasLord = f[4] == "yes", Event = f[4] == "event" }).ToList();
    }

    // The lines of a data file without blank lines and # comments.
    static IEnumerable<string> Lines(string file)
    {
        return File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#"));
    }

    void Send(Stream s, IEnumerable<byte[]> packets)
    {
        lock (s)
        {
            foreach (var p in packets) { s.Write(p, 0, p.Length); Interlocked.Add(ref sent, p.Length); }
            s.Flush();
        }
    }

    static IEnumerable<byte[]> Packets(IEnumerable<string> lines, Func<string, string> fill)
    {
        return lines.SelectMany(l => Wire.Packets(fill(l))).ToList();
    }

    // ---- login server: ID and password (string packets), then RequestLogin ----

    void ServeLogin(TcpClient c)
    {
        var s = c.GetStream();
        string id = null, pw = null;
        byte[] p;
        while ((p = Read(s)) != null)
        {
            var r = Wire.Decode(p);
            if (r.Type == 3 && r.VarType == (int)DataVarValueListType.ID) id = r.Text;
            else if (r.Type == 3 && r.VarType == (int)DataVarValueListType.PW) pw = r.Text;
            if (r.Type != 2 || r.Command != PacketCommandID.RequestLogin.ToString()) continue;

            var a = Accounts().FirstOrDefault(x => x.ID == id && x.Password == pw);
            Log("login: RequestLogin ID=\"" + id + "\" " + (a != null ? "accepted" : "refused"));
            if (a == null)
            {
                Send(s, new[] { Wire.Command(PacketCommandID.PCCOMMAND_LC_REQUEST_LOGIN_DENY, VarOwnerType.CommandOwnerType, 0) });
                continue;
            }
            // The IDs the game hands on to the game server, the server list (binary 414), then the
            // bind ID (binary 1), on which the game closes this connection and shows the list.
            Send(s, new[]
            {
                Wire.Data(VarOwnerType.DataVarValueList, 0, new[]
                {
                    new KeyValuePair<long, long>((long)PLAYERVAR_TYPE.INT_PARAMETER1, a.AID),
                    new KeyValuePair<long, long>((long)PLAYERVAR_TYPE.INT_SESSIONID, Interlocked.Increment(ref session)),
                }),
                Wire.Binary(new long[] { 414, 0, 0, 0, 0, 0 }, ServerList()),
                Wire.Binary(new long[] { 1, 0, 0, 0, 0, 0 }, Encoding.ASCII.GetBytes(a.ID)),
            });
        }
    }

    // One record of CSPlayer.OnGameServerListArrived (address as a number): the game server here.
    byte[] ServerList()
    {
        var b = new List<byte>();
        var name = Encoding.Unicode.GetBytes(ServerName);
        b.AddRange(BitConverter.GetBytes(ServerID));
        b.AddRange(BitConverter.GetBytes((int)ServerDataType.NORMAL));
        b.AddRange(BitConverter.GetBytes(name.Length));
        b.AddRange(name);
        b.AddRange(BitConverter.GetBytes((long)BitConverter.ToUInt32(IPAddress.Loopback.GetAddressBytes(), 0)));
        b.AddRange(BitConverter.GetBytes(GamePort));
        b.AddRange(BitConverter.GetBytes(1));                       // users
        b.AddRange(BitConverter.GetBytes(ServerFlag));
        b.AddRange(BitConverter.GetBytes(0));                       // the player's level there
        b.Add(1);                                                    // last played
        b.Add(0);                                                    // corporate
        b.AddRange(BitConverter.GetBytes(0));                       // trade type
        b.AddRange(BitConverter.GetBytes((int)CSGlobalGameServerInfo.ServerRoleType.GameServerType));
        b.AddRange(BitConverter.GetBytes(0));                       // leading country
        return b.ToArray();
    }

    // ---- game server: RequestLoginToGameServer, the new lord's name, then the reply file ----

    void ServeGame(TcpClient c)
    {
        var s = c.GetStream();
        Account a = null;
        var vars = new List<KeyValuePair<long, long>>();
        var texts = new List<string>();
        byte[] p;
        while ((p = Read(s)) != null)
        {
            var r = Wire.Decode(p);
            // Data and strings are the parameters of the command that follows them.
            if (r.Type == 1) { vars.AddRange(r.Vars); continue; }
            if (r.Type == 3) { texts.Add(r.Text); continue; }

            var pars = r.Type == 2 ? vars.Select(v => v.Value).ToList() : r.Type == 10 ? Varints(r.Payload) : r.Params;
            string text = r.Type == 4 ? r.Text : string.Join(" ", texts);
            Log("game: " + Describe(r, vars, texts));
            vars.Clear(); texts.Clear();

            if (r.Command == PacketCommandID.PCOMMANDID_CG_REQUEST_LOGIN.ToString())
            {
                a = Accounts().FirstOrDefault(x => x.AID == r.Params[0]);
                if (a == null)
                    Send(s, new[] { Wire.Command(PacketCommandID.PCCOMMAND_GC_DENY_LOGIN, VarOwnerType.CommandOwnerType, 0) });
                else if (a.Event)   // an event account: the list of its characters, from the reply files
                    Send(s, Packets(Replies(r.Command), l => Fill(l, a, r, r.Params, text)));
                else if (!a.HasLord)
                    Send(s, new[] { Wire.Command(PacketCommandID.PCCOMMAND_GC_INSERT_NEWCHARRACTER_NAME, VarOwnerType.CommandOwnerType, 0) });
                else
                    Send(s, Packets(Entering(a), l => Fill(l, a, null, null, null)));
                continue;
            }
            if (a != null && a.Event && r.Command == PacketCommandID.PCOMMANDID_CG_REQUEST_SELECT_AID.ToString())
            {
                // The character chosen (par3): the account of that AID and its data file.
                var chosen = Accounts().FirstOrDefault(x => pars.Count > 2 && x.AID == pars[2]);
                Send(s, chosen == null ? new[] { Wire.Command(PacketCommandID.PCCOMMAND_GC_DENY_LOGIN, VarOwnerType.CommandOwnerType, 0) }
                    : Packets(Entering(chosen), l => Fill(l, chosen, null, null, null)));
                continue;
            }
            if (a != null && !a.HasLord && r.Command == PacketCommandID.PCOMMANDID_CG_SEND_NICKNAME.ToString())
            {
                // par1 1 asks for a random name: the stand-in names the lord after the account.
                a.Name = r.Params[0] == 1 ? a.ID : r.Text;
                a.HasLord = true;
                Send(s, Packets(Entering(a), l => Fill(l, a, null, null, null)));
                continue;
            }
            var reply = Marked(a, Replies(r.Command, a?.ID, pars).Select(l => Fill(l, a, r, pars, text)));
            var keep = reply.Where(l => l.StartsWith("keep ")).Select(l => l.Substring(5)).ToList();
            if (a != null && keep.Count > 0)
                lock (kept)
                {
                    if (!kept.ContainsKey(a.ID)) kept[a.ID] = new Dictionary<string, List<string>>();
                    kept[a.ID][r.Command] = keep;
                }
            Send(s, Packets(reply.Select(l => l.StartsWith("keep ") ? l.Substring(5) : l), l => l));
        }
    }

    // The marks that reply lines "mark KEY" set and "unmark KEY" clear for each account, until it next enters the
    // game: what its requests changed since its data file was sent (e.g. an item worn), read by "unless KEY LINE".
    readonly Dictionary<string, HashSet<string>> marks = new Dictionary<string, HashSet<string>>();

    // A reply's lines to send: without its mark lines, the "unless" lines of keys marked and the "if" lines of keys not
    // marked, {SLOT} in those sent numbered from 0.
    List<string> Marked(Account a, IEnumerable<string> reply)
    {
        var sent = new List<string>();
        int slot = 0;
        lock (marks)
        {
            HashSet<string> mine;
            if (!marks.TryGetValue(a?.ID ?? "", out mine)) marks[a?.ID ?? ""] = mine = new HashSet<string>();
            foreach (var l in reply)
            {
                var f = l.Split(new[] { ' ' }, 3);
                if (f[0] == "mark") mine.Add(f[1]);
                else if (f[0] == "unmark") mine.Remove(f[1]);
                else if (f[0] != "unless" && f[0] != "if" || mine.Contains(f[1]) == (f[0] == "if"))
                {
                    var line = f[0] == "unless" || f[0] == "if" ? f[2] : l;
                    sent.Add(line.Contains("{SLOT}") ? line.Replace("{SLOT}", (slot++).ToString()) : line);
                }
            }
        }
        return sent;
    }

    // The data file sent when the account enters the game, with the lines of its further files (DATAFILE
    // "a.txt+b.txt") and the lines kept for it before its last line (the load command).
    List<string> Entering(Account a)
    {
        var files = a.DataFile.Split('+');
        var lines = Lines(Path.Combine(dir, "players", files[0])).ToList();
        var more = files.Skip(1).SelectMany(f => Lines(Path.Combine(dir, "players", f))).ToList();
        lock (marks) marks.Remove(a.ID);
        lock (kept)
            if (kept.ContainsKey(a.ID))
                more.AddRange(kept[a.ID].Values.SelectMany(l => l));
        lines.InsertRange(Math.Max(lines.Count - 1, 0), more);
        return lines;
    }

    // The parameters of a serialized request: its data read as varints (what the game writes first).
    static List<long> Varints(byte[] p)
    {
        var r = new List<long>();
        for (int i = 0; i < p.Length && r.Count < 5; )
            r.Add((long)Wire.Varint(p, ref i));
        return r;
    }

    // The request as one line: its command, owner and parameters, strings decoded.
    static string Describe(Wire.Request r, List<KeyValuePair<long, long>> vars, List<string> texts)
    {
        var b = new StringBuilder();
        switch (r.Type)
        {
            case 2: b.Append(r.Command).Append(" owner=").Append(r.Owner); break;
            case 4: b.Append(r.Command).Append(" ").Append(string.Join(" ", r.Params)).Append(" \"").Append(r.Text).Append("\""); break;
            case 5: b.Append(r.Command).Append(" ").Append(string.Join(" ", r.Params)).Append(" ").Append(Bytes(r.Payload)); break;
            case 10: b.Append("serialized ").Append(r.Command).Append(" ").Append(Bytes(r.Payload)); break;
            default: b.Append("packet type ").Append(r.Type); break;
        }
        foreach (var v in vars) b.Append(" ").Append(v.Key).Append("=").Append(v.Value);
        foreach (var t in texts) b.Append(" \"").Append(t).Append("\"");
        return b.ToString();
    }

    // A payload as its text runs (4 or more printable ASCII characters, or 2 or more UTF-16 ones at either byte
    // alignment), else as hex.
    static string Bytes(byte[] p)
    {
        Func<string, IEnumerable<string>> found = t => System.Text.RegularExpressions.Regex.Matches(t, "[^\\0]{4,}")
            .Cast<System.Text.RegularExpressions.Match>().Select(m => "\"" + m.Value + "\"");
        Func<int, string> wide = at => new string(Encoding.Unicode.GetString(p, at, (p.Length - at) & ~1).Select(c => c >= 32 && c < 0xD800 ? c : '\0').ToArray());
        var runs = found(Encoding.ASCII.GetString(p.Select(x => x >= 32 && x < 127 ? x : (byte)0).ToArray()))
            .Concat(System.Text.RegularExpressions.Regex.Matches(wide(0) + "\0" + (p.Length > 1 ? wide(1) : ""), "[^\\0]{2,}")
                .Cast<System.Text.RegularExpressions.Match>().Where(m => m.Value.Any(char.IsLetter) && m.Value.All(c => c < 0x2000 || c >= 0xAC00 && c < 0xD7A4)).Select(m => "u\"" + m.Value + "\""))
            .Distinct().ToList();
        return p.Length + " bytes " + (runs.Count > 0 ? string.Join(" ", runs) : BitConverter.ToString(p.Take(64).ToArray()));
    }

    static string Fill(string line, Account a, Wire.Request r, List<long> pars, string text)
    {
        if (a != null)
            line = line.Replace("{ID}", a.ID).Replace("{AID}", a.AID.ToString()).Replace("{NAME}", a.Name ?? a.ID);
        if (r != null)
        {
            string t = text ?? "";
            line = line.Replace("{OWNER}", r.Owner.ToString()).Replace("{TEXT[0]}", t.Substring(0, Math.Min(1, t.Length)))
                .Replace("{TEXT[1..]}", t.Substring(Math.Min(1, t.Length))).Replace("{TEXT}", text);
            for (int i = 0; i < 5; i++)
                line = line.Replace("{P" + (i + 1) + "}", i < pars.Count ? pars[i].ToString() : "0");
        }
        // {NOW+S}: the time S seconds from now as the game stores an end time (ticks, 1600 years back).
        return System.Text.RegularExpressions.Regex.Replace(line, @"\{NOW\+(\d+)\}",
            m => DateTime.Now.AddSeconds(long.Parse(m.Groups[1].Value)).AddYears(-1600).Ticks.ToString());
    }

    // The packet lines replies.txt and the files of replies/ give under [COMMAND], and under [COMMAND ID] for the
    // account of that ID alone; none when they have no such section. A section [COMMAND Pn=V] is given instead of
    // those when the request's parameter n is V (an empty one: no answer); [COMMAND Pn=V Pm=W] when both are.
    List<string> Replies(string command, string account = null, List<long> pars = null)
    {
        var r = new List<string>();
        List<string> only = null;
        string cur = null;
        bool mine = false;      // the section is a [COMMAND Pn=V] that the request matches
        var more = Directory.Exists(Path.Combine(dir, "replies")) ? Directory.GetFiles(Path.Combine(dir, "replies"), "*.txt").OrderBy(f => f) : Enumerable.Empty<string>();
        foreach (var l in new[] { Path.Combine(dir, "replies.txt") }.Concat(more).SelectMany(f => { cur = null; mine = false; return Lines(f); }))
        {
            if (l.StartsWith("[") && l.EndsWith("]"))
            {
                cur = l.Substring(1, l.Length - 2).Trim();
                var m = System.Text.RegularExpressions.Regex.Match(cur, @"^(\S+)(?: P([1-5])=(-?\d+))+$");
                mine = m.Success && m.Groups[1].Value == command && pars != null && Enumerable.Range(0, m.Groups[2].Captures.Count).All(k =>
                    int.Parse(m.Groups[2].Captures[k].Value) <= pars.Count && pars[int.Parse(m.Groups[2].Captures[k].Value) - 1] == long.Parse(m.Groups[3].Captures[k].Value));
                if (mine) only = only ?? new List<string>();
                if (m.Success) cur = null;
            }
            else if (mine) only.Add(l);
            else if (cur == command || account != null && cur == command + " " + account) r.Add(l);
        }
        return only ?? r;
    }

    // ---- web server: the files under web/ by their path ----

    void ServeWeb(TcpClient c)
    {
        var s = c.GetStream();
        var reader = new StreamReader(s, Encoding.ASCII);
        string request = reader.ReadLine();
        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
        if (request == null) return;
        string path = Uri.UnescapeDataString(request.Split(' ')[1].Split('?')[0]).TrimStart('/');
        string root = Path.GetFullPath(Path.Combine(dir, "web"));
        string file = Path.GetFullPath(Path.Combine(root, path));
        bool found = file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file);
        byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
        Log("web: GET /" + path + (found ? "" : " (not found)"));
        var head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
            "\r\nContent-Length: " + body.Length + "\r\nContent-Type: text/plain; charset=utf-8\r\nConnection: close\r\n\r\n");
        s.Write(head, 0, head.Length);
        s.Write(body, 0, body.Length);
        s.Flush();
    }
}

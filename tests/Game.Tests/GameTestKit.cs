using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LanvoTra;
using MelbeTra;
using UnityEngine;
using Xunit;

// Helpers shared by the test classes: the scene the game's singletons need, a connector that feeds
// data as the network would, and loopback sockets that read back what the game sends.

// The scene objects the game's singletons look up.
internal static class GameScene
{
    // The player object that CSPlayer.Instance and GUIManager read.
    public static void Player()
    {
        if (UnityEngine.Object.FindObjectOfType<CSPlayer>() == null)
            new GameObject("CSPlayer").AddComponent<CSPlayer>();
    }

    // The player and the font holder that windows expect beside it.
    public static void PlayerAndFonts()
    {
        Player();
        if (UnityEngine.Object.FindObjectOfType<FontManager>() == null)
            new GameObject("FontManager").AddComponent<FontManager>();
    }

    // Tables loaded, the scene made, GUIManager initialised and emptied, and one frame run.
    public static void Fresh()
    {
        _ = T2Tables.Parser;
        PlayerAndFonts();
        GUIManager.Instance.Init();
        GUIManager.Instance.DeleteAllGUIObject();
        Engine.Step(0.02f);
    }
}

// Packets arriving the way the network delivers them, through CSGameConnector's own handlers.
internal sealed class GameFeed : CSGameConnector
{
    // Category data: var/value pairs under one owner.
    public void Cat(long owner, params long[] pairs)
    {
        var l = new List<VarDataPair>();
        for (int i = 0; i < pairs.Length; i += 2) l.Add(new VarDataPair { Var = pairs[i], Value = pairs[i + 1] });
        OnCatagorieData(ref l, owner);
    }

    // A command whose parameters arrive first as data in Var_7, Var_7 + 1, ...
    public void Cmd(PacketCommandID id, params long[] vars)
    {
        for (int i = 0; i < vars.Length; i++) OnData(Quest.Var_7 + i, vars[i]);
        OnCommand(id, VarOwnerType.CommandOwnerType, 0);
    }

    public void Str(long cmd, long p1, long p2, long p3, long p4, byte[] b)
    {
        var h = new CommandPacketWithVariableLenStringHeaderPart();
        h.Param.commandID = cmd; h.Param.par1 = p1; h.Param.par2 = p2; h.Param.par3 = p3; h.Param.par4 = p4;
        OnCommandWithVariableLengthString(h, b.Length, b);
    }

    public void Bin(long cmd, long p1, byte[] b)
    {
        var h = new BinaryPacketHeaderPart();
        h.Param.commandID = cmd; h.Param.par1 = p1;
        OnBinaryPacketArrived(h, b.Length, b);
    }

    public void Bin(long cmd, byte[] b) { Bin(cmd, 0, b); }
}

// The game connector joined to a loopback socket; what it sends is read back through VarParser's
// own packet readers, as "data V=v", "cmd ID", "str CMD P1 P2 P3 TEXT", "bin CMD P1 LEN" and
// "ser CMD PAYLOAD" lines.
internal sealed class GameWire : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly TcpClient peer;
    readonly List<byte> got = new List<byte>();

    // A connection kept open across several requests; read it with Sent().
    public GameWire()
    {
        listener.Start();
        Exception ex;
        Assert.True(CSGameConnector.Instance.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, out ex));
        peer = listener.AcceptTcpClient();
        peer.ReceiveTimeout = 300;
    }

    // Packets sent since the last call.
    public List<string> Sent()
    {
        var buf = new byte[65536];
        try { int n; while ((n = peer.GetStream().Read(buf, 0, buf.Length)) > 0) got.AddRange(new ArraySegment<byte>(buf, 0, n)); }
        catch (System.IO.IOException) { }
        var all = got.ToArray();
        got.Clear();
        return Decode(all);
    }

    public void Dispose()
    {
        CSGameConnector.Instance.Disconnect();
        peer.Close();
        listener.Stop();
    }

    // The packets the game sends while `act` runs, on a connection opened and closed around it.
    public static List<string> SentDuring(Action act)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var got = new List<byte>();
        bool acted = false;
        var reader = new Thread(() =>
        {
            using (var s = listener.AcceptTcpClient())
            {
                var st = s.GetStream();
                st.ReadTimeout = 400;
                var buf = new byte[4096];
                // reads until the connection ends, or goes quiet once the action is over (a slow action is waited for)
                for (;;)
                {
                    try { int n = st.Read(buf, 0, buf.Length); if (n <= 0) break; lock (got) got.AddRange(buf.Take(n)); }
                    catch (Exception) { if (Volatile.Read(ref acted)) break; }
                }
            }
        });
        reader.Start();
        var c = CSGameConnector.Instance;
        Exception ex;
        Assert.True(c.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, out ex));
        try { act(); Volatile.Write(ref acted, true); reader.Join(5000); }
        finally { c.Close(); listener.Stop(); }
        byte[] all;
        lock (got) all = got.ToArray();
        return Decode(all);
    }

    // Whole packets (each at least the 7-byte basic header) read one after another.
    static List<string> Decode(byte[] all)
    {
        var r = new List<string>();
        for (int o = 0; o + 7 <= all.Length; )
        {
            int len = BitConverter.ToUInt16(all, o + 1);
            var p = new byte[len];
            Array.Copy(all, o, p, 0, len);
            o += len;
            var body = new byte[len];
            int blen;
            switch ((PacketCommandID)p[0])
            {
                case PacketCommandID.PacketCommand_Data:
                    VarDataPacketHeaderPart dh;
                    foreach (var d in VarParser.ParseDataPacket(len, p, out dh)) r.Add("data " + d.Var + "=" + d.Value);
                    break;
                case PacketCommandID.PacketCommand_Command:
                    CommandPacketHeaderPart ch;
                    foreach (var c in VarParser.ParseCommandPacket(len, out ch, p)) r.Add("cmd " + c.CommandID);
                    break;
                case PacketCommandID.PacketCommand_CommandWithVariableLengthString:
                    CommandPacketWithVariableLenStringHeaderPart sh;
                    VarParser.ParseCommandPacketWithVariableLenString(out sh, out blen, body, len, p);
                    r.Add("str " + (PacketCommandID)sh.Param.commandID + " " + sh.Param.par1 + " " + sh.Param.par2 + " " + sh.Param.par3 + " " + Encoding.Unicode.GetString(body, 0, blen));
                    break;
                case PacketCommandID.PacketCommand_Binary:
                    BinaryPacketHeaderPart bh;
                    VarParser.ParseBinaryPacket(out bh, out blen, body, len, p);
                    r.Add("bin " + (PacketCommandID)bh.Param.commandID + " " + bh.Param.par1 + " " + blen);
                    break;
                case PacketCommandID.PacketCommand_Serialized:
                    r.Add("ser " + (PacketCommandID)BitConverter.ToInt32(p, 3) + " " + Encoding.ASCII.GetString(p, 7, len - 7));
                    break;
            }
        }
        return r;
    }
}

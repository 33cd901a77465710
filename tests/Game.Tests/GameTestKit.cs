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
// "ser CMD PAYLOAD" lines. A read ends at an end mark sent through the connector after the action
// (its sends go out in order), or when the game closes the connection; it waits up to Bound for it.
internal sealed class GameWire : IDisposable
{
    const int Bound = 60000;
    static readonly byte[] Mark = { 0xEE, 7, 0, 0x7E, 0x57, 0xE7, 0x0D };
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    readonly TcpClient peer;

    // A connection kept open across several requests; read it with Sent().
    public GameWire()
    {
        listener.Start();
        Exception ex;
        Assert.True(Fresh().Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, out ex));
        peer = listener.AcceptTcpClient();
        peer.ReceiveTimeout = Bound;
    }

    // Packets sent since the last call.
    public List<string> Sent()
    {
        bool marked = CSGameConnector.Instance.Send(Mark.Length, (byte[])Mark.Clone());
        return Decode(ReadToMark(peer.GetStream(), marked));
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
        var c = Fresh();
        try
        {
            var accepted = listener.AcceptTcpClientAsync();
            Exception ex;
            Assert.True(c.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, out ex));
            Assert.True(accepted.Wait(Bound));
            using (var s = accepted.Result)
            {
                s.ReceiveTimeout = Bound;
                act();
                // the game may have closed the connection itself; else the mark follows what it sent
                bool marked = c.IsConnected() && c.Send(Mark.Length, (byte[])Mark.Clone());
                return Decode(ReadToMark(s.GetStream(), marked));
            }
        }
        finally { c.Close(); listener.Stop(); }
    }

    // A connector of its own for each connection, made the game's: the socket callbacks of the one before, which
    // may still be on their way on a busy machine, find their own connector closed.
    static CSGameConnector Fresh()
    {
        var field = typeof(CSGameConnector).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var c = new CSGameConnector { DisableAlert = CSGameConnector.Instance.DisableAlert };
        field.SetValue(null, c);
        return c;
    }

    // The bytes read up to the end mark (when one was sent), else up to the end of the connection.
    static byte[] ReadToMark(System.IO.Stream s, bool marked)
    {
        var got = new List<byte>();
        var buf = new byte[65536];
        for (;;)
        {
            if (marked)
                for (int o = 0, len; o + 7 <= got.Count; o += len)
                {
                    if (got.Skip(o).Take(Mark.Length).SequenceEqual(Mark))
                        return got.Take(o).ToArray();
                    if ((len = got[o + 1] | got[o + 2] << 8) < 7)
                        break;
                }
            int n = s.Read(buf, 0, buf.Length);     // waits up to Bound for more (an IOException past it)
            if (n <= 0)
                return got.ToArray();
            got.AddRange(new ArraySegment<byte>(buf, 0, n));
        }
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

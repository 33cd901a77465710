/*
 * Checks the connector and the wire format end to end. One test sends a packet of every kind over
 * a loopback socket and expects each to reach its Recorder handler in send order. The others drive
 * VarParser, the COutputBuffer and CInputBuffer codecs and the two receive queues directly. The
 * sizes asserted fix the layout: a 16-byte header before data and command packets, varints for
 * variable IDs and values, and two bytes per character for strings.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DralaTec;
using LanvoTra;
using Xunit;

[Collection("game")]
public class PacketTests
{
    // A connector whose handlers record what arrives; a loopback server echoes every packet back
    // in two pieces, so packets also arrive split.
    class Recorder : CSConnector2
    {
        /// <summary>
        /// Handlers append here as packets arrive, so the list shows both what came back and in
        /// which order.
        /// </summary>
        public readonly List<string> Got = new List<string>();
        public void Ascii(int varType, string s) { SendASCIIString(varType, s); }
        protected override void OnData(long Var, long Value) { Got.Add("data " + Var + "=" + Value); }
        /// <summary>
        /// Logs the owner, the pair count, the second pair's value and the last pair, which checks
        /// both ends of a list. Every category packet sent here has the two pairs that l[1] needs.
        /// </summary>
        protected override void OnCatagorieData(ref List<VarDataPair> l, long owner) { var z = l[l.Count - 1]; Got.Add("cat " + owner + " " + l.Count + " " + l[1].Value + " " + z.Var + "=" + z.Value); }
        protected override void OnCommand(PacketCommandID id, VarOwnerType t, long owner) { Got.Add("cmd " + id + " " + t + " " + owner); }
        protected override void OnVariableString(int varType, int len, VarOwnerType t, long owner, params byte[] b)
        { Got.Add("str " + varType + " " + Encoding.ASCII.GetString(b, 0, len)); }
        protected override void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart h, int len, params byte[] b)
        { Got.Add("cmdstr " + h.Param.commandID + " " + h.Param.par5 + " " + h.OwnerID + " " + Encoding.Unicode.GetString(b, 0, len)); }
        protected override void OnBinaryPacketArrived(BinaryPacketHeaderPart h, int len, params byte[] b)
        { Got.Add("bin " + h.Param.par1 + " " + len + " " + b[len - 1]); }
        protected override void OnSerializedPacketArrived(int id, int len, params byte[] b) { Got.Add("ser " + id + " " + len + " " + b[0]); }
    }

    [Fact]
    public void PacketsSentComeBackToTheirHandlers()
    {
        // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(() =>
        {
            using (var s = listener.AcceptTcpClient())
            {
                var st = s.GetStream();
                var buf = new byte[65536];
                int n;
                while ((n = st.Read(buf, 0, buf.Length)) > 0)
                {
                    // Echoing five bytes, pausing 30 ms and then sending the rest splits even the
                    // 16-byte header across reads. The connector therefore has to join the pieces
                    // before it parses.
                    int half = Math.Min(5, n);
                    st.Write(buf, 0, half); st.Flush(); Thread.Sleep(30);
                    st.Write(buf, half, n - half); st.Flush();
                }
            }
        });
        var c = new Recorder();
        Exception ex;
        Assert.True(c.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, out ex));
        try
        {
            var p = new VariableStringPacket_Parameter { commandID = 77, par1 = -3, par5 = long.MaxValue };
            // This raw packet is dropped, so the expected list has no entry for it; an entry from
            // it would shift every later one.
            c.Send(7, new byte[] { 0, 7, 0, 0, 0, 0, 0 });            // unknown packet type: dropped
            c.SendVarOne(12, -9876543210, VarOwnerType.DataVarValueList, 5);
            c.SendVar(new List<VarDataPair> { new VarDataPair { Var = 2600, Value = 1 }, new VarDataPair { Var = 2601, Value = 300 },
                new VarDataPair { Var = 1, Value = 2 } }, VarOwnerType.VarOwnerType_Catagorie, 42);
            c.SendCommandOne(PacketCommandID.CMD_WANT_ITEM, VarOwnerType.CommandOwnerType, 5);
            c.Ascii(9, "hello");
            c.SendCommandWithVariableUnicodeString(p, "이름", VarOwnerType.VarStringOwnerType, 6);
            c.SendBinaryPacket(p, 3, new byte[] { 1, 2, 250 }, VarOwnerType.DataVarValueList, 7);
            c.SendSerialPacket((PacketCommandID)5000, 1, new byte[] { 33 });
            // Its second byte, 46, equals the final d4.Count. After owner 11 and a zero byte come
            // 2600=1 and 2601=9, each as a 2-byte ID and an 8-byte value, and the tail ends with
            // 0xAC 0x02, the varint of 300. "cat 11 4 9 109=300" is those two pairs plus the two
            // bit-set IDs.
            var d4 = new List<byte> { 6, 46, 0, 0, 0, 0, 0 };           // bit-set data: IDs 101 and 109 of 100..109
            d4.AddRange(BitConverter.GetBytes(11L)); d4.Add(0);
            d4.AddRange(BitConverter.GetBytes((short)2600)); d4.AddRange(BitConverter.GetBytes(1L));
            d4.AddRange(BitConverter.GetBytes((short)2601)); d4.AddRange(BitConverter.GetBytes(9L));
            d4.AddRange(new byte[] { 100, 0, 10, 0, 2, 0x02, 0x02, 5, 0xAC, 0x02 });
            c.Send(d4.Count, d4.ToArray());
            var want = new[] { "data 12=-9876543210", "cat 42 3 300 1=2", "cmd CMD_WANT_ITEM CommandOwnerType 5", "str 9 hello",
                "cmdstr 77 " + long.MaxValue + " 6 이름", "bin -3 3 250", "ser 5000 1 33", "cat 11 4 9 109=300" };
            // Pumps ProcessNetwork every 10 ms until eight entries are in or 60 s pass, so a lost
            // packet fails the assertion instead of hanging the run.
            for (var t = System.Diagnostics.Stopwatch.StartNew(); t.ElapsedMilliseconds < 60000 && c.Got.Count < want.Length; ) { c.ProcessNetwork(); Thread.Sleep(10); }
            // Compares the whole list, so a wrong order, a missing entry or a logged dropped
            // packet all fail.
            Assert.Equal(want, c.Got);
        }
        finally
        {
            // Closing the client lets the echo task's blocking Read return or fail, so the task
            // ends.
            c.Close();
            listener.Stop();
        }
    }

    // A game server that refuses the connection (nothing listens on its port): Connect reports the failure when the
    // refusal comes, not after its five-second wait, and the connector connects to the next server it is given.
    [Fact]
    public void ARefusedConnectFailsAtOnceAndTheNextConnectSucceeds()
    {
        var closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int port = ((IPEndPoint)closed.LocalEndpoint).Port;
        // The listener is stopped once its port is known, so nothing listens there and the connect
        // is refused.
        closed.Stop();
        var c = new Recorder();
        Exception ex;
        var t = System.Diagnostics.Stopwatch.StartNew();
        Assert.False(c.Connect("127.0.0.1", port, out ex));
        // Under 4000 ms shows that Connect returns on the refusal, not after a full five-second
        // wait.
        Assert.True(t.ElapsedMilliseconds < 4000);
        Assert.IsType<SocketException>(ex);

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            // The handshake completes against the listener's backlog, so Connect succeeds without
            // AcceptTcpClient.
            Assert.True(c.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, out ex));
            c.Close();
        }
        finally
        {
            listener.Stop();
        }
    }

    [Fact]
    public void DataPacketRoundTripsThroughVarParser()
    {
        var pairs = new List<VarDataPair> { new VarDataPair { Var = 300, Value = 300 }, new VarDataPair { Var = 1, Value = -1 },
            new VarDataPair { Var = int.MaxValue, Value = long.MinValue } };
        var buf = new byte[VarParser.MAX_PACKETSIZE];
        int len;
        Assert.True(VarParser.MakeDataPacket(pairs, out len, buf, VarOwnerType.DataList, 99, 4));
        VarDataPacketHeaderPart h;
        var back = VarParser.ParseDataPacket(len, buf, out h);
        // A data packet carries PacketHeader 1 (command packets carry 2), and PacketLength equals
        // the length MakeDataPacket returned.
        Assert.Equal((1, len, 4, (byte)VarOwnerType.DataList, 99L), (h.hbasic.PacketHeader, (int)h.hbasic.PacketLength, h.hbasic.PacketCommanderID, h.OwnerType, h.OwnerID));
        Assert.Equal(3, back.Count);
        for (int i = 0; i < 3; i++) Assert.Equal((pairs[i].Var, pairs[i].Value), (back[i].Var, back[i].Value));
        // The total is 46 bytes. It is the 16-byte header, then 300 and 300 in two varint bytes
        // each, then ID 1 in one byte and -1 in ten, since negatives fill all ten varint bytes.
        // Last come int.MaxValue in five bytes and long.MinValue in ten.
        Assert.Equal(16 + (2 + 2) + (1 + 10) + (5 + 10), len);   // header; 300 as 0xAC 0x02; negatives in ten bytes
    }

    [Fact]
    public void CommandPacketRoundTripsAndRejectsBadInput()
    {
        var buf = new byte[VarParser.MAX_PACKETSIZE];
        int len;
        Assert.False(VarParser.MakeCommandPacket(new List<CommandDataPair>(), out len, buf, VarOwnerType.CommandOwnerType, 1));
        var cmds = new List<CommandDataPair> { new CommandDataPair { CommandID = PacketCommandID.TRADE_REQ_BUY },
            new CommandDataPair { CommandID = PacketCommandID.PCCOMMAND_GC_BATTLE_UPDATE_DATA_VAR_BIN } };
        Assert.True(VarParser.MakeCommandPacket(cmds, out len, buf, VarOwnerType.CommandOwnerType, 8));
        // Two commands after the 16-byte header take 8 bytes, four each.
        Assert.Equal(16 + 8, len);
        CommandPacketHeaderPart h;
        var back = VarParser.ParseCommandPacket(len, out h, buf);
        Assert.Equal(new[] { PacketCommandID.TRADE_REQ_BUY, PacketCommandID.PCCOMMAND_GC_BATTLE_UPDATE_DATA_VAR_BIN },
            back.ConvertAll(d => d.CommandID));
        Assert.Equal((2, 8L), (h.hbasic.PacketHeader, h.OwnerID));
        Assert.Null(VarParser.ParseCommandPacket(3, out h, buf));   // shorter than its header
    }

    [Fact]
    public void StringIsCutToHalfTheByteLimit()
    {
        int len;
        // The limit counts bytes and each UTF-16 character takes two, so 6 bytes keep "abc" and
        // len reports the 6 bytes.
        var b = VarParser.GetByteOfString("abcdef", 6, out len);
        Assert.Equal(6, len);
        Assert.Equal("abc", Encoding.Unicode.GetString(b));
    }

    [Fact]
    public void BuffersWriteAndReadBack()
    {
        var buf = new byte[5000];
        var o = new COutputBuffer(buf);
        o.WriteVariant32(300);
        o.WriteInt16(-2); o.WriteInt32(70000); o.WriteInt64(-5);
        o.WriteFloat(1.2345f);
        o.WriteUnicodeString("ab가");
        // 300 is written as 0xAC, its low seven bits with the continuation bit, then 0x02 for the
        // rest (2 × 128 + 44).
        Assert.Equal(new byte[] { 0xAC, 0x02 }, new[] { buf[0], buf[1] });
        var i = new CInputBuffer(buf, 0);
        Assert.Equal(300, i.ReadVarint32());
        Assert.Equal((-2, 70000, -5L), (i.ReadInt16(), i.ReadInt32(), i.ReadInt64()));
        // 1.2345f reads back as exactly 1.234f, so the float does not survive the trip unchanged.
        Assert.Equal(1.234f, i.Readfloat());
        Assert.Equal("ab가", i.ReadUnicodeString());
        // After every value is read, both sides report the same length, so the reads consumed
        // exactly what was written.
        Assert.Equal(o.Length(), i.Length());

        var big = new byte[5000];
        var full = new COutputBuffer(big);
        full.WriteArray(ref big, 4047);
        // With 4047 bytes held, a four-byte int no longer fits although the array has 5000, so the
        // write limit is below 4051. A write that would pass it is skipped whole.
        full.WriteInt32(1);                                       // past the limit: not written
        Assert.Equal(4047, full.Length());
        // 0xFF sets the continuation bit with nothing after it, so ReadVarint64 stops and returns
        // the seven bits it has, 0x7F.
        Assert.Equal(0x7F, new CInputBuffer(new byte[] { 0xFF }, 0).ReadVarint64());   // cut short: what was read
    }

    [Fact]
    public void ReceiveQueueWrapsAround()
    {
        var q = new PacketQueue2();
        // With capacity 8, adding 6 and taking 4 leaves bytes 5 and 6, and adding 5 more wraps
        // past the end to hold 7. Two more would make 9, so that add fails, and taking 7 returns
        // the bytes in order across the wrap.
        q.Initialize(8);
        Assert.True(q.Add(6, new byte[] { 1, 2, 3, 4, 5, 6 }));
        var d = new byte[8];
        q.Get(4, d);
        Assert.True(q.Add(5, new byte[] { 7, 8, 9, 10, 11 }));      // wraps past the end
        Assert.False(q.Add(2, new byte[2]));                       // 7 of 8 used
        q.Get(7, d);
        Assert.Equal(new byte[] { 5, 6, 7, 8, 9, 10, 11 }, new ArraySegment<byte>(d, 0, 7).ToArray());
        Assert.Equal(0, q.GetLength());
    }

    [Fact]
    public void ByteQueueWrapsAroundAndPeeks()
    {
        var q = new PacketQueue();
        // This queue can be filled completely: 1 left plus 3 added is 4 of 4, so one more fails.
        // Peek copies all 4 without taking them, a Get of 5 fails as more than held, and a Get of
        // 4 empties it.
        q.Initialize(4);
        Assert.True(q.Add(3, new byte[] { 1, 2, 3 }));
        var d = new byte[4];
        Assert.True(q.Get(2, d));
        Assert.True(q.Add(3, new byte[] { 4, 5, 6 }));
        Assert.False(q.Add(1, new byte[] { 7 }));
        Assert.True(q.Peek(4, d));
        Assert.Equal(new byte[] { 3, 4, 5, 6 }, d);
        Assert.False(q.Get(5, d));
        Assert.True(q.Get(4, d));
        Assert.Equal(0, q.GetLength());
    }
}

// Stand-in servers: the game's packet protocol as DralaTec.CSConnector2 reads and writes it (packet
// types 1 data, 2 command, 3 string, 4 command with string, 5 binary, 10 serialized; the header
// layouts of LanvoTra's header parts), and the plain text lines the data and reply files give
// packets in. Packets are built here, not with VarParser's Make*/Parse* of data and command packets,
// because those share static buffers with the game (the tests run the game in the same process).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using LanvoTra;

public static class Wire
{
    // One whole packet from the stream (7-byte header: type, length of the whole packet, commander
    // ID), or null when the peer has closed.
    public static byte[] Read(Stream s)
    {
        var head = new byte[7];
        if (!Fill(s, head, 0, 7)) return null;
        int len = BitConverter.ToUInt16(head, 1);
        if (len < 7) return null;
        var p = new byte[len];
        Array.Copy(head, p, 7);
        return Fill(s, p, 7, len - 7) ? p : null;
    }

    static bool Fill(Stream s, byte[] b, int o, int n)
    {
        while (n > 0)
        {
            int r;
            try { r = s.Read(b, o, n); } catch (IOException) { return false; } catch (ObjectDisposedException) { return false; }
            if (r <= 0) return false;
            o += r; n -= r;
        }
        return true;
    }

    // ---- reading what the game sends ----

    // A packet the game sent, decoded: its kind, command (name or number), parameters and text.
    public class Request
    {
        public int Type;
        public string Command;                 // PacketCommandID name (or number) of a command, string or binary packet
        public List<long> Params = new List<long>();
        public string Text;                    // decoded string (ASCII for type 3, UTF-16 for type 4)
        public int VarType;                    // type 3: the string's var type
        public long Owner;
        public List<KeyValuePair<long, long>> Vars = new List<KeyValuePair<long, long>>();   // type 1
        public byte[] Payload;                 // type 5 and 10
    }

    public static Request Decode(byte[] p)
    {
        var r = new Request { Type = p[0] };
        int len = p.Length;
        switch (r.Type)
        {
            case 1: // data: owner type, owner ID, then varint pairs
                r.Owner = BitConverter.ToInt64(p, 8);
                for (int i = 16; i < len; )
                {
                    long v = (long)Varint(p, ref i), x = (long)Varint(p, ref i);
                    r.Vars.Add(new KeyValuePair<long, long>(v, x));
                }
                break;
            case 2: // command: owner type, owner ID, then 4-byte command IDs
                r.Owner = BitConverter.ToInt64(p, 8);
                r.Command = CommandName(BitConverter.ToInt32(p, 16));
                break;
            case 3: // string: owner, var type, ASCII text
                r.Owner = BitConverter.ToInt64(p, 8);
                r.VarType = BitConverter.ToInt32(p, 16);
                r.Text = Encoding.ASCII.GetString(p, 20, len - 20);
                break;
            case 4: // command with string: owner, six longs (command, par1..par5), UTF-16 text
            case 5: // binary: the same head, then bytes
                r.Owner = BitConverter.ToInt64(p, 8);
                var par = VariableStringPacket_Parameter.ToParam(p, 16);
                r.Command = CommandName(par.commandID);
                r.Params.AddRange(new[] { par.par1, par.par2, par.par3, par.par4, par.par5 });
                int head = CommandPacketWithVariableLenStringHeaderPart.GetLength();
                if (r.Type == 4) r.Text = Encoding.Unicode.GetString(p, head, len - head);
                else r.Payload = p.Skip(head).ToArray();
                break;
            case 10: // serialized: the commander ID field names it, the rest is its data
                r.Command = BitConverter.ToInt32(p, 3).ToString();
                r.Payload = p.Skip(7).ToArray();
                break;
        }
        return r;
    }

    internal static ulong Varint(byte[] b, ref int i)
    {
        ulong v = 0;
        for (int sh = 0; sh < 64 && i < b.Length; sh += 7)
        {
            byte x = b[i++];
            v |= (ulong)(x & 0x7f) << sh;
            if ((x & 0x80) == 0) break;
        }
        return v;
    }

    public static string CommandName(long id)
    {
        return Enum.IsDefined(typeof(PacketCommandID), (int)id) && id == (int)id ? ((PacketCommandID)(int)id).ToString() : id.ToString();
    }

    // ---- writing what the servers send ----

    static byte[] Head(int type, int length, int commander, VarOwnerType ownerType, long owner)
    {
        var h = new VarDataPacketHeaderPart { OwnerType = (byte)ownerType, OwnerID = owner };
        h.hbasic.PacketHeader = (byte)type;
        h.hbasic.PacketLength = (short)length;
        h.hbasic.PacketCommanderID = commander;
        return h.ToByte();
    }

    public static byte[] Data(VarOwnerType ownerType, long owner, IEnumerable<KeyValuePair<long, long>> pairs)
    {
        var body = new List<byte>();
        foreach (var kv in pairs) { PutVarint(body, (ulong)kv.Key); PutVarint(body, (ulong)kv.Value); }
        return Head(1, 16 + body.Count, 0, ownerType, owner).Concat(body).ToArray();
    }

    public static byte[] Command(PacketCommandID id, VarOwnerType ownerType, long owner)
    {
        return Head(2, 20, 0, ownerType, owner).Concat(BitConverter.GetBytes((int)id)).ToArray();
    }

    static byte[] WithParams(int type, long[] par, byte[] body)
    {
        var h = new BinaryPacketHeaderPart { OwnerType = (byte)VarOwnerType.DataVarValueList };
        h.hbasic.PacketHeader = (byte)type;
        h.hbasic.PacketLength = (short)(BinaryPacketHeaderPart.GetLength() + body.Length);
        h.Param = new VariableStringPacket_Parameter { commandID = par[0], par1 = par[1], par2 = par[2], par3 = par[3], par4 = par[4], par5 = par[5] };
        return h.ToByte().Concat(body).ToArray();
    }

    public static byte[] Binary(long[] par, byte[] body) { return WithParams(5, par, body); }

    public static byte[] CommandString(long[] par, string text) { return WithParams(4, par, Encoding.Unicode.GetBytes(text)); }

    public static byte[] Serialized(int id, byte[] body)
    {
        var h = new SerialPacketHeaderPart();
        h.hbasic.PacketHeader = 10;
        h.hbasic.PacketLength = (short)(7 + body.Length);
        h.hbasic.PacketCommanderID = id;
        return h.ToByte().Concat(body).ToArray();
    }

    static void PutVarint(List<byte> b, ulong v)
    {
        for (; v > 0x7f; v >>= 7) b.Add((byte)((v & 0x7f) | 0x80));
        b.Add((byte)v);
    }

    // ---- the packet lines of the data and reply files ----
    //
    //   data VAR=VALUE ...                 data packet: each pair is stored by the game as one of its vars
    //   cat OWNER VAR=VALUE ...            category data packet of that owner (0 = the player): the first two
    //                                      pairs are the category and sub-category heads, then the fields
    //   cmd COMMAND [P1 P2 ...]            the parameters first, as one data packet in vars 7, 8, ...,
    //                                      then the command
    //   str COMMAND P1 P2 P3 P4 P5 TEXT    command with a UTF-16 string (with two or more FIELDs instead of
    //                                      TEXT: its bytes given as fields)
    //   bin COMMAND P1 P2 P3 P4 P5 FIELD...   binary packet, its bytes given as fields
    //   ser ID FIELD...                    serialized packet
    //
    // VAR and COMMAND are numbers or names: a PacketCommandID member, or Type.Member of the game's
    // enums and integer constants (PLAYERVAR_TYPE.INT_PLAYERVARSTARTID, ePlayerVar.Level, InfoEnum.BFT_CUR_LV).
    // FIELD: b:N byte, s:N int16, i:N int32, l:N int64, v:N varint, a:TEXT / u:TEXT ASCII / UTF-16
    // text after its varint byte count, A:TEXT / U:TEXT the same without the count, time:now the
    // current time as eight int16 (year, month, day, day, hour, minute, second, weekday).
    // A TEXT with spaces is written in double quotes. {NAME}, {ID}, {AID}, {P1}..{P5}, {TEXT} are
    // replaced before the line is read (see the servers).

    public static List<byte[]> Packets(string line)
    {
        var t = Tokens(line);
        var r = new List<byte[]>();
        if (t.Count == 0) return r;
        switch (t[0])
        {
            case "data":
                r.Add(Data(VarOwnerType.DataVarValueList, 0, t.Skip(1).Select(Pair)));
                break;
            case "cat":
                r.Add(Data(VarOwnerType.VarOwnerType_Catagorie, Num(t[1]), t.Skip(2).Select(Pair)));
                break;
            case "cmd":
                if (t.Count > 2)
                    r.Add(Data(VarOwnerType.DataVarValueList, 0, t.Skip(2).Select((x, i) => new KeyValuePair<long, long>(Quest.Var_7 + i, Num(x)))));
                r.Add(Command((PacketCommandID)Num(t[1]), VarOwnerType.CommandOwnerType, 0));
                break;
            case "str":
                if (t.Count > 8)    // bytes given as fields (a list the game reads from the string's bytes)
                    r.Add(WithParams(4, t.Skip(1).Take(6).Select(Num).ToArray(), Fields(t.Skip(7))));
                else
                    r.Add(CommandString(t.Skip(1).Take(6).Select(Num).ToArray(), t.Count > 7 ? t[7] : ""));
                break;
            case "bin":
                r.Add(Binary(t.Skip(1).Take(6).Select(Num).ToArray(), Fields(t.Skip(7))));
                break;
            case "ser":
                r.Add(Serialized((int)Num(t[1]), Fields(t.Skip(2))));
                break;
            default:
                throw new FormatException("unknown packet kind: " + line);
        }
        return r;
    }

    static byte[] Fields(IEnumerable<string> fields)
    {
        var b = new List<byte>();
        foreach (var f in fields)
        {
            int c = f.IndexOf(':');
            string k = f.Substring(0, c), v = f.Substring(c + 1);
            switch (k)
            {
                case "b": b.Add((byte)Num(v)); break;
                case "s": b.AddRange(BitConverter.GetBytes((short)Num(v))); break;
                case "i": b.AddRange(BitConverter.GetBytes((int)Num(v))); break;
                case "l": b.AddRange(BitConverter.GetBytes(Num(v))); break;
                case "v": PutVarint(b, (ulong)Num(v)); break;
                case "a": case "u":
                    var s = k == "a" ? Encoding.ASCII.GetBytes(v) : Encoding.Unicode.GetBytes(v);
                    PutVarint(b, (ulong)s.Length); b.AddRange(s); break;
                case "A": b.AddRange(Encoding.ASCII.GetBytes(v)); break;
                case "U": b.AddRange(Encoding.Unicode.GetBytes(v)); break;
                case "time":
                    var n = DateTime.Now;
                    foreach (var x in new[] { n.Year, n.Month, n.Day, n.Day, n.Hour, n.Minute, n.Second, (int)n.DayOfWeek })
                        b.AddRange(BitConverter.GetBytes((short)x));
                    break;
                default: throw new FormatException("unknown field: " + f);
            }
        }
        return b.ToArray();
    }

    static KeyValuePair<long, long> Pair(string s)
    {
        int e = s.IndexOf('=');
        if (e < 0) throw new FormatException("VAR=VALUE expected: " + s);
        return new KeyValuePair<long, long>(Num(s.Substring(0, e)), Num(s.Substring(e + 1)));
    }

    static readonly Dictionary<string, long> names = Names();

    // Enum members and integer constants of the game's assembly by "Type.Member" (InfoEnum.BFT_CUR_LV),
    // and PacketCommandID members by name alone.
    static Dictionary<string, long> Names()
    {
        var d = new Dictionary<string, long>();
        foreach (var t in typeof(PacketCommandID).Assembly.GetTypes())
            foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral))
            {
                var v = f.GetRawConstantValue();
                if (v is long || v is int || v is short || v is byte || v is ushort || v is uint)
                    d[t.Name + "." + f.Name] = Convert.ToInt64(v);
            }
        foreach (PacketCommandID c in Enum.GetValues(typeof(PacketCommandID)))
            d[c.ToString()] = (long)c;
        return d;
    }

    public static long Num(string s)
    {
        long v;
        if (long.TryParse(s, out v)) return v;
        if (names.TryGetValue(s, out v)) return v;
        throw new FormatException("not a number or known name: " + s);
    }

    static List<string> Tokens(string line)
    {
        var r = new List<string>();
        var cur = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line)
        {
            if (c == '"') { quoted = !quoted; any = true; continue; }
            if (char.IsWhiteSpace(c) && !quoted)
            {
                if (any) r.Add(cur.ToString());
                cur.Clear(); any = false;
                continue;
            }
            cur.Append(c); any = true;
        }
        if (any) r.Add(cur.ToString());
        return r;
    }
}

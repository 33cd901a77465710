/*
 * Builds and parses framed byte packets. Each Make method fills a header object and copies it,
 * then a payload, into the caller's buffer. The header holds a tag byte, a 2-byte total length, a
 * 4-byte commander ID, an owner type byte, an 8-byte owner ID and a per-kind extra field. Each
 * Parse method reads those fields back in the same order and passes the remaining bytes to a
 * payload decoder or copies them out. Variable/value pairs and command lists are packed into the
 * static SendDatabuf and unpacked from the static ReadDatabuf, so every such call overwrites those
 * shared buffers. Multi-byte fields go through BitConverter in host byte order, so both ends must
 * agree on it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DralaTec;

namespace LanvoTra
{
    /// <summary>
    /// Fixed block of six longs (command ID, then par1 to par5) embedded in the tag-4 and tag-5
    /// packet headers.
    /// </summary>
    public class VariableStringPacket_Parameter
    {
        public long commandID;
        public long par1;
        public long par2;
        public long par3;
        public long par4;
        public long par5;

        public VariableStringPacket_Parameter()
        {

        }

        /// <summary>
        /// Lays the six fields out back to back at offsets 0, 8, 16, 24, 32 and 40. ToParam reads
        /// the same offsets, so the two methods must change together.
        /// </summary>
        public byte[] ToByte()
        {
            byte[] buf = new byte[GetLength()];
            byte[] commandIDBuf = BitConverter.GetBytes(commandID);
            byte[] par1Buf = BitConverter.GetBytes(par1);
            byte[] par2Buf = BitConverter.GetBytes(par2);
            byte[] par3Buf = BitConverter.GetBytes(par3);
            byte[] par4Buf = BitConverter.GetBytes(par4);
            byte[] par5Buf = BitConverter.GetBytes(par5);

            Array.Copy(commandIDBuf, 0, buf, 0, 8);
            Array.Copy(par1Buf, 0, buf, 8, 8);
            Array.Copy(par2Buf, 0, buf, 16, 8);
            Array.Copy(par3Buf, 0, buf, 24, 8);
            Array.Copy(par4Buf, 0, buf, 32, 8);
            Array.Copy(par5Buf, 0, buf, 40, 8);
            return buf;
        }
        /// <summary>
        /// Inverse of ToByte, reading from startIndex. inputBuf must hold 48 bytes from there or
        /// BitConverter throws. For example, startIndex 16 reads commandID at 16 and par5 at 56.
        /// </summary>
        public static VariableStringPacket_Parameter ToParam(byte[] inputBuf, int startIndex)
        {
            VariableStringPacket_Parameter ret = new VariableStringPacket_Parameter();
            ret.commandID = BitConverter.ToInt64(inputBuf, startIndex);
            ret.par1 = BitConverter.ToInt64(inputBuf, startIndex + 8);
            ret.par2 = BitConverter.ToInt64(inputBuf, startIndex + 16);
            ret.par3 = BitConverter.ToInt64(inputBuf, startIndex + 24);
            ret.par4 = BitConverter.ToInt64(inputBuf, startIndex + 32);
            ret.par5 = BitConverter.ToInt64(inputBuf, startIndex + 40);
            return ret;
        }
        /// <summary>
        /// Six fields of 8 bytes give 48. Every header that embeds the block sizes itself with this
        /// value.
        /// </summary>
        public static int GetLength()
        {
            return 6 * 8;

        }
    }
    /// <summary>
    /// Header for tag-4 packets: basic info, owner type and owner ID, then the 48-byte parameter
    /// block. The string bytes follow it in the packet.
    /// </summary>
    public class CommandPacketWithVariableLenStringHeaderPart
    {
        public byte OwnerType;
        public long OwnerID;
        public CPacketBasicInfo hbasic = new CPacketBasicInfo();
        public VariableStringPacket_Parameter Param = new VariableStringPacket_Parameter();
        public CommandPacketWithVariableLenStringHeaderPart()
        {

        }
        /// <summary>
        /// Writes the tag byte, two length bytes, four commander-ID bytes, the owner type byte and
        /// the eight owner-ID bytes, then Param. ParseCommandPacketWithVariableLenString reads back
        /// in exactly this order. The copy widths 2 and 4 must match the sizes of PacketLength and
        /// PacketCommanderID.
        /// </summary>
        public byte[] ToByte()
        {
            byte[] dest = new byte[GetLength()];
            byte[] packetlengthbuf = BitConverter.GetBytes(hbasic.PacketLength);
            byte[] packetIDbuf = BitConverter.GetBytes(hbasic.PacketCommanderID);
            byte[] OwnerIDBuf = BitConverter.GetBytes(OwnerID);

            int dataOffset = 0;
            dest[dataOffset] = hbasic.PacketHeader;
            dataOffset++;
            Array.Copy(packetlengthbuf, 0, dest, dataOffset, 2);
            dataOffset += 2;
            Array.Copy(packetIDbuf, 0, dest, dataOffset, 4);
            dataOffset += 4;
            dest[dataOffset] = OwnerType;
            dataOffset++;
            Array.Copy(OwnerIDBuf, 0, dest, dataOffset, 8);
            dataOffset += 8;

            Array.Copy(Param.ToByte(), 0, dest, dataOffset, VariableStringPacket_Parameter.GetLength());
            return dest;
        }
        /// <summary>
        /// Sum of the basic-info size, the owner type byte, the 8-byte owner ID and the 48-byte
        /// parameter block. The Make method places the string bytes at exactly this offset.
        /// </summary>
        public static int GetLength()
        {
            return CPacketBasicInfo.GetSize() + 1 + 8 + VariableStringPacket_Parameter.GetLength();
        }
    }
    /// <summary>
    /// Same byte layout as the tag-4 header, used for tag-5 packets whose payload is raw bytes.
    /// </summary>
    public class BinaryPacketHeaderPart
    {

        public byte OwnerType;
        public long OwnerID;
        public CPacketBasicInfo hbasic = new CPacketBasicInfo();
        public VariableStringPacket_Parameter Param = new VariableStringPacket_Parameter();
        public BinaryPacketHeaderPart()
        {

        }
        public void Reset()
        {

        }
        /// <summary>
        /// Field order and widths are identical to
        /// CommandPacketWithVariableLenStringHeaderPart.ToByte, so ParseBinaryPacket reads it with
        /// the same offsets.
        /// </summary>
        public byte[] ToByte()
        {
            byte[] dest = new byte[GetLength()];
            byte[] packetlengthbuf = BitConverter.GetBytes(hbasic.PacketLength);
            byte[] packetIDbuf = BitConverter.GetBytes(hbasic.PacketCommanderID);
            byte[] OwnerIDBuf = BitConverter.GetBytes(OwnerID);

            int dataOffset = 0;
            dest[dataOffset] = hbasic.PacketHeader;
            dataOffset++;
            Array.Copy(packetlengthbuf, 0, dest, dataOffset, 2);
            dataOffset += 2;
            Array.Copy(packetIDbuf, 0, dest, dataOffset, 4);
            dataOffset += 4;
            dest[dataOffset] = OwnerType;
            dataOffset++;
            Array.Copy(OwnerIDBuf, 0, dest, dataOffset, 8);
            dataOffset += 8;


            Array.Copy(Param.ToByte(), 0, dest, dataOffset, VariableStringPacket_Parameter.GetLength());
            return dest;
        }
        public static int GetLength()
        {
            return CPacketBasicInfo.GetSize() + 1 + 8 + VariableStringPacket_Parameter.GetLength();
        }
    }

    public class VarParser
    {
        /// <summary>
        /// Because this is readonly and set to 1, PackVarDataToBinary always takes the varint path.
        /// </summary>
        public static readonly int __DATAPACKETTYPE = 1; //0 short int long  1 varint
        public static readonly int MAX_PACKETSIZE = 1024 * 5;
        public static readonly int PACKETSIZE_64 = 64;
        public static readonly int PACKETSIZE_128 = 128;
        public static readonly int PACKETSIZE_256 = 256;
        public static readonly int PACKETSIZE_1024 = 1024;
        public static readonly int PACKETSIZE_2048 = 2048;

        /// <summary>
        /// 5120 bytes. This sizes both shared buffers and bounds the loop in PackCommandToBinary.
        /// </summary>
        public static readonly int MaxOutputBufSize = MAX_PACKETSIZE;

        /// <summary>
        /// SendDatabuf holds packed payloads before framing, and ReadDatabuf holds payloads copied
        /// out of received packets. Any bytes still needed after a call must be copied out before
        /// the next call.
        /// </summary>
        static byte[] ReadDatabuf = new byte[MaxOutputBufSize];
        static byte[] SendDatabuf = new byte[MaxOutputBufSize];
        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, two bytes per char, and GetByteOfString relies
        /// on that ratio.
        /// </summary>
        public static Encoding UTF8Unicode = Encoding.Unicode;
        public static Encoding BigEndianUnicode = Encoding.BigEndianUnicode;
        public static Encoding UTF32Unicode = Encoding.UTF32;
        public static Encoding ASCII = Encoding.ASCII;

        public VarParser()
        { }

        /// <summary>
        /// Both paths write dest from offset 0 and report the byte count through length.
        /// </summary>
        public static bool PackVarDataToBinary(List<VarDataPair> SourceDataPair, out int length, byte[] dest)
        {
            if (__DATAPACKETTYPE == 1)
            {
                return PackVarDataToBinaryType(SourceDataPair, out length, dest);
            }
            else
            {
                return PackVarDataToBinaryshortLong(SourceDataPair, out length, dest);
            }
        }
        /// <summary>
        /// Fixed-width encoding: each pair takes 10 bytes, a 2-byte var ID then an 8-byte value.
        /// The loop stops after the pair that brings the total to 5020 (MAX_PACKETSIZE - 100) or
        /// more, and the rest are dropped. For example, 600 pairs yield 502 pairs, 5020 bytes. An
        /// empty list returns false with length 0.
        /// </summary>
        public static bool PackVarDataToBinaryshortLong(List<VarDataPair> SourceDataPair, out int length, byte[] dest)
        {



            int SaveIndex = 0;
            length = 0;
            for (int i = 0; i < SourceDataPair.Count; i++)
            {

                VarDataPair workplace = SourceDataPair[i];
                // The short cast keeps only the low 16 bits of the variable ID.
                short varID = (short)workplace.Var;
                Array.Copy(BitConverter.GetBytes(varID), 0, dest, SaveIndex, 2);
                SaveIndex += 2;

                long var_value = (long)workplace.Value;
                Array.Copy(BitConverter.GetBytes(var_value), 0, dest, SaveIndex, 8);
                SaveIndex = SaveIndex + 8;


                if (SaveIndex >= MAX_PACKETSIZE - 100)
                {
                    break;
                }

            }

            length = SaveIndex;
            if (SaveIndex == 0) return false;

            return true;
        }
        public static List<VarDataPair> UnpackBinaryToVarData(int length, byte[] inputBuf)
        {

            return UnpackBinaryToVarDataType(length, inputBuf);

        }

        /// <summary>
        /// Writes each pair as Var cast to int, then Value, through a COutputBuffer over dest.
        /// length is whatever the buffer reports written. Unlike the fixed-width path, this returns
        /// true even for an empty list and makes no size check of its own.
        /// </summary>
        public static bool PackVarDataToBinaryType(List<VarDataPair> SourceDataPair, out int length, byte[] dest)
        {



            COutputBuffer packetData = new COutputBuffer(dest);
            for (int i = 0; i < SourceDataPair.Count; i++)
            {

                VarDataPair workplace = SourceDataPair[i];

                packetData.WriteVariant32((int)workplace.Var);
                packetData.WriteVariant64(workplace.Value);



            }

            length = packetData.Length();
            return true;
        }
        /// <summary>
        /// Decodes pairs until length bytes are used up. A fresh CInputBuffer is opened at the
        /// running offset for each pair, and its Length() after the two reads gives that pair's
        /// byte count. For example, length 7 holding pairs of 3 and 4 bytes yields two pairs and
        /// ends with length 0.
        /// </summary>
        public static List<VarDataPair> UnpackBinaryToVarDataType(int length, byte[] inputBuf)
        {
            List<VarDataPair> vec333 = new List<VarDataPair>();

            int SaveIndex = 0;
            while (length > 0)
            {
                CInputBuffer unpackData = new CInputBuffer(inputBuf, SaveIndex);

                VarDataPair workplace = new VarDataPair();

                workplace.Var = unpackData.ReadVarint32();
                workplace.Value = unpackData.ReadVarint64();

                int consumed = unpackData.Length();
                // A zero or negative count means nothing was consumed, so the loop stops instead
                // of rereading the same offset forever.
                if (consumed <= 0)
                {
                    break;
                }

                // If the last pair runs past the remaining length, length goes negative and the
                // loop ends, but that pair is still added.
                SaveIndex += consumed;
                length -= consumed;


                vec333.Add(workplace);
            }
            return vec333;
        }



        /// <summary>
        /// Concatenates each command's ToByte output. After each copy it checks whether another
        /// item of the same size would still fit in 5120 bytes, and if not returns false with
        /// length 0 even though bytes were already written. With 4-byte items, the 1279th copy
        /// reaches 5116 and fails. An empty list also returns false.
        /// </summary>
        public static bool PackCommandToBinary(List<CommandDataPair> SourceDataPair, out int length, byte[] dest)
        {

            int SaveIndex = 0;
            length = 0;
            for (int i = 0; i < SourceDataPair.Count; i++)
            {

                CommandDataPair data = SourceDataPair[i];
                Array.Copy(data.ToByte(), 0, dest, SaveIndex, data.GetLength());
                SaveIndex += data.GetLength();

                if (SaveIndex >= MaxOutputBufSize - data.GetLength())
                {//인덱스 기록할 공간이 부족함
                    return false;
                }

            }
            if (SaveIndex == 0) return false;


            length = SaveIndex;
            return true;
        }
        /// <summary>
        /// Reads one 4-byte Int32 command ID per step from offset 0 until length is reached. Other
        /// CommandDataPair fields stay at their defaults, and a length of 0 gives an empty list.
        /// </summary>
        public static List<CommandDataPair> UnpackBinaryToCommand(int length, byte[] inputBuf)
        {
            List<CommandDataPair> vec333 = new List<CommandDataPair>();

            int SaveIndex = 0;
            int GetIndex = 0;
            while (GetIndex < length)
            {
                CommandDataPair data = new CommandDataPair();

                data.CommandID = (PacketCommandID)(BitConverter.ToInt32(inputBuf, SaveIndex));
                SaveIndex += 4;
                GetIndex = SaveIndex;
                vec333.Add(data);

            }
            return vec333;

        }





        /// <summary>
        /// Packs the pairs into SendDatabuf, then writes a tag-1 header followed by that payload
        /// into dest. It fails, with length 0, only when packing fails. The returned length is
        /// payload plus header, so a 20-byte payload gives 20 +
        /// VarDataPacketHeaderPart.GetLength().
        /// </summary>
        public static bool MakeDataPacket(List<VarDataPair> SourceDataPair, out int length, byte[] dest,
            VarOwnerType OwnerType, long OwnerID, int commander1)
        {
            length = 0;
            int innerlength;
            if (VarParser.PackVarDataToBinary(SourceDataPair, out innerlength, SendDatabuf) == false)
            {
                return false;
            }

            VarDataPacketHeaderPart headerPart = new VarDataPacketHeaderPart();
            headerPart.hbasic.PacketHeader = 1;
            // The stored length counts the header itself. The short cast means totals above 32767
            // do not fit the field.
            headerPart.hbasic.PacketLength = (short)(innerlength + VarDataPacketHeaderPart.GetLength());
            headerPart.hbasic.PacketCommanderID = commander1;
            headerPart.OwnerID = OwnerID;
            headerPart.OwnerType = (byte)OwnerType;


            Array.Copy(headerPart.ToByte(), 0, dest, 0, VarDataPacketHeaderPart.GetLength());
            System.Array.Copy(SendDatabuf, 0, dest, VarDataPacketHeaderPart.GetLength(), innerlength);
            length = headerPart.hbasic.PacketLength;
            return true;
        }
        /// <summary>
        /// Reads the header field by field in the order ToByte writes it, then copies the body to
        /// ReadDatabuf and decodes it. The body size comes from the caller's length, not the stored
        /// PacketLength, so length must be the whole packet including the header.
        /// </summary>
        public static List<VarDataPair> ParseDataPacket(int length, byte[] inputBuf, out VarDataPacketHeaderPart HeaderPartPacket)
        {
            HeaderPartPacket = new VarDataPacketHeaderPart();
            int retrieveIndex = 0;
            HeaderPartPacket.hbasic.PacketHeader = inputBuf[retrieveIndex];
            retrieveIndex++;
            HeaderPartPacket.hbasic.PacketLength = BitConverter.ToInt16(inputBuf, retrieveIndex);
            retrieveIndex += 2;
            HeaderPartPacket.hbasic.PacketCommanderID = BitConverter.ToInt32(inputBuf, retrieveIndex);
            retrieveIndex += 4;
            HeaderPartPacket.OwnerType = inputBuf[retrieveIndex];
            retrieveIndex++;
            HeaderPartPacket.OwnerID = BitConverter.ToInt64(inputBuf, retrieveIndex);
            retrieveIndex += 8;
            // A length smaller than the header length gives a negative count, and Array.Copy then
            // throws.
            System.Array.Copy(inputBuf, VarDataPacketHeaderPart.GetLength(), ReadDatabuf, 0, length - VarDataPacketHeaderPart.GetLength());
            return VarParser.UnpackBinaryToVarData(length - VarDataPacketHeaderPart.GetLength(), ReadDatabuf);



        }








        /// <summary>
        /// Same framing as MakeDataPacket, using tag 2 and commander ID 0. It fails whenever
        /// PackCommandToBinary fails, which includes an empty list.
        /// </summary>
        public static bool MakeCommandPacket(List<CommandDataPair> SourceDataPair, out int length, byte[] dest,
            VarOwnerType OwnerType, long OwnerID)
        {
            length = 0;
            int innerlength;
            if (VarParser.PackCommandToBinary(SourceDataPair, out innerlength, SendDatabuf) == false)
            {
                return false;
            }

            CommandPacketHeaderPart headerPart = new CommandPacketHeaderPart();
            headerPart.hbasic.SetHeader(2);
            headerPart.hbasic.SetPacketLength((short)(innerlength + CommandPacketHeaderPart.GetLength()));
            headerPart.hbasic.SetPacketCommanderID(0);

            headerPart.OwnerID = OwnerID;
            headerPart.OwnerType = (byte)OwnerType;


            Array.Copy(headerPart.ToByte(), 0, dest, 0, CommandPacketHeaderPart.GetLength());
            Array.Copy(SendDatabuf, 0, dest, CommandPacketHeaderPart.GetLength(), innerlength);
            length = headerPart.hbasic.PacketLength;
            return true;
        }
        /// <summary>
        /// Unlike the other parsers, this catches any exception from a short or malformed buffer
        /// and returns null, so callers must check for null. params lets the bytes be passed
        /// inline.
        /// </summary>
        public static List<CommandDataPair> ParseCommandPacket(int length, out CommandPacketHeaderPart HeaderPartPacket, params byte[] inputBuf)
        {
            HeaderPartPacket = new CommandPacketHeaderPart();
            try
            {
                int retrieveIndex = 0;
                HeaderPartPacket.hbasic.SetHeader(inputBuf[retrieveIndex]);
                retrieveIndex++;
                HeaderPartPacket.hbasic.SetPacketLength(BitConverter.ToInt16(inputBuf, retrieveIndex));
                retrieveIndex += 2;
                HeaderPartPacket.hbasic.SetPacketCommanderID(BitConverter.ToInt32(inputBuf, retrieveIndex));
                retrieveIndex += 4;
                HeaderPartPacket.OwnerType = inputBuf[retrieveIndex];
                retrieveIndex++;
                HeaderPartPacket.OwnerID = BitConverter.ToInt64(inputBuf, retrieveIndex);
                retrieveIndex += 8;
                Array.Copy(inputBuf, CommandPacketHeaderPart.GetLength(), ReadDatabuf, 0, length - CommandPacketHeaderPart.GetLength());
                return VarParser.UnpackBinaryToCommand(length - CommandPacketHeaderPart.GetLength(), ReadDatabuf);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Tag-10 packet whose commander ID comes from the caller, and it always returns true. When
        /// inputLength is 0 or inputbuf is null, no payload is copied and the packet is
        /// header-only. Its length then equals SerialPacketHeaderPart.GetLength().
        /// </summary>
        public static bool MakeSerialPacket(int a_PacketCommanderHeader, int inputLength, byte[] inputbuf, out int length, byte[] dest)
        {

            length = 0;

            SerialPacketHeaderPart headerPart = new SerialPacketHeaderPart();

            headerPart.hbasic.SetHeader(10);
            headerPart.hbasic.SetPacketLength((short)(inputLength + SerialPacketHeaderPart.GetLength()));
            headerPart.hbasic.SetPacketCommanderID(a_PacketCommanderHeader);


            Array.Copy(headerPart.ToByte(), 0, dest, 0, SerialPacketHeaderPart.GetLength());
            if (inputLength > 0 && inputbuf != null)
            {
                Array.Copy(inputbuf, 0, dest, SerialPacketHeaderPart.GetLength(), inputLength);
            }
            length = headerPart.hbasic.GetPacketLength();
            return true;
        }

        //동적으로 데이터를 추가할때 사용하는 함수 셋트
        public static bool MakeVariableLengthStringPacket(int varType, int contentSLength, byte[] strContents,
            out int length, byte[] outputBuf, VarOwnerType OwnerType, long OwnerID)
        {
            // Tag-3 packet: a header carrying varType, then the first contentSLength bytes of
            // strContents. Array.Copy throws if strContents is shorter or outputBuf lacks room.
            length = 0;
            VariableStringPacketHeaderPart headerPart = new VariableStringPacketHeaderPart();
            headerPart.hbasic.SetHeader(3);
            headerPart.hbasic.SetPacketLength((short)(contentSLength + VariableStringPacketHeaderPart.GetLength()));
            headerPart.hbasic.SetPacketCommanderID(0);

            headerPart.OwnerID = OwnerID;
            headerPart.OwnerType = (byte)OwnerType;
            // varType is the extra 4-byte field after the owner ID.
            // ParseVariableLengthStringPacket reads it back at that position.
            headerPart.varType = varType;


            Array.Copy(headerPart.ToByte(), 0, outputBuf, 0, VariableStringPacketHeaderPart.GetLength());
            Array.Copy(strContents, 0, outputBuf, VariableStringPacketHeaderPart.GetLength(), contentSLength);
            length = headerPart.hbasic.GetPacketLength();
            return true;
        }
        /// <summary>
        /// Reads the header, including varType, then copies everything after the header into
        /// strContents. strlength is inputBufLength minus the header length, so strContents must
        /// hold that many bytes.
        /// </summary>
        public static void ParseVariableLengthStringPacket(out VariableStringPacketHeaderPart HeaderPartPacket,
            out int strlength, byte[] strContents, int inputBufLength, byte[] inputBuf)
        {
            HeaderPartPacket = new VariableStringPacketHeaderPart();
            int retrieveIndex = 0;
            HeaderPartPacket.hbasic.SetHeader(inputBuf[retrieveIndex]);
            retrieveIndex++;
            HeaderPartPacket.hbasic.SetPacketLength(BitConverter.ToInt16(inputBuf, retrieveIndex));
            retrieveIndex += 2;
            HeaderPartPacket.hbasic.SetPacketCommanderID(BitConverter.ToInt32(inputBuf, retrieveIndex));
            retrieveIndex += 4;
            HeaderPartPacket.OwnerType = inputBuf[retrieveIndex];
            retrieveIndex++;
            HeaderPartPacket.OwnerID = BitConverter.ToInt64(inputBuf, retrieveIndex);
            retrieveIndex += 8;
            HeaderPartPacket.varType = BitConverter.ToInt32(inputBuf, retrieveIndex);
            retrieveIndex += 4;
            Array.Copy(inputBuf, VariableStringPacketHeaderPart.GetLength(), strContents, 0, inputBufLength - VariableStringPacketHeaderPart.GetLength());
            strlength = inputBufLength - VariableStringPacketHeaderPart.GetLength();

        }

        /// <summary>
        /// Tag-4 packet: the caller's parameter block goes into the header and is written by its
        /// ToByte, then the string bytes follow.
        /// </summary>
        public static bool MakeCommandPacketWithVariableLenString(VariableStringPacket_Parameter Param, int contentSLength, byte[] strContents,
            out int length, byte[] outputBuf, VarOwnerType OwnerType, long OwnerID)
        {
            length = 0;
            CommandPacketWithVariableLenStringHeaderPart headerPart = new CommandPacketWithVariableLenStringHeaderPart();

            headerPart.hbasic.SetHeader(4);
            headerPart.hbasic.SetPacketLength((short)(contentSLength + CommandPacketWithVariableLenStringHeaderPart.GetLength()));
            headerPart.hbasic.SetPacketCommanderID(0);

            headerPart.OwnerID = OwnerID;
            headerPart.OwnerType = (byte)OwnerType;
            headerPart.Param = Param;

            Array.Copy(headerPart.ToByte(), 0, outputBuf, 0, CommandPacketWithVariableLenStringHeaderPart.GetLength());
            Array.Copy(strContents, 0, outputBuf, CommandPacketWithVariableLenStringHeaderPart.GetLength(), contentSLength);

            length = headerPart.hbasic.GetPacketLength();
            return true;
        }
        /// <summary>
        /// Reads Param with ToParam right after the owner ID. The text starts at
        /// CommandPacketWithVariableLenStringHeaderPart.GetLength(), and strlength is the remaining
        /// byte count.
        /// </summary>
        public static void ParseCommandPacketWithVariableLenString(out CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket,
           out int strlength, byte[] strContents, int inputBufLength, byte[] inputBuf)
        {
            HeaderPartPacket = new CommandPacketWithVariableLenStringHeaderPart();
            int retrieveIndex = 0;
            HeaderPartPacket.hbasic.SetHeader(inputBuf[retrieveIndex]);
            retrieveIndex++;
            HeaderPartPacket.hbasic.SetPacketLength(BitConverter.ToInt16(inputBuf, retrieveIndex));
            retrieveIndex += 2;
            HeaderPartPacket.hbasic.SetPacketCommanderID(BitConverter.ToInt32(inputBuf, retrieveIndex));
            retrieveIndex += 4;
            HeaderPartPacket.OwnerType = inputBuf[retrieveIndex];
            retrieveIndex++;
            HeaderPartPacket.OwnerID = BitConverter.ToInt64(inputBuf, retrieveIndex);
            retrieveIndex += 8;
            HeaderPartPacket.Param = VariableStringPacket_Parameter.ToParam(inputBuf, retrieveIndex);
            Array.Copy(inputBuf, CommandPacketWithVariableLenStringHeaderPart.GetLength(), strContents, 0, inputBufLength - CommandPacketWithVariableLenStringHeaderPart.GetLength());
            strlength = inputBufLength - CommandPacketWithVariableLenStringHeaderPart.GetLength();

        }

        /// <summary>
        /// Tag-5 counterpart of the tag-4 builder with the same layout, so the receiver tells the
        /// two apart only by the tag byte.
        /// </summary>
        public static bool MakeBinaryPacket(VariableStringPacket_Parameter Param, int contentSLength, byte[] strContents,
out int length, byte[] outputBuf, VarOwnerType OwnerType, long OwnerID)
        {
            length = 0;
            BinaryPacketHeaderPart headerPart = new BinaryPacketHeaderPart();
            headerPart.hbasic.SetHeader(5);
            headerPart.hbasic.SetPacketLength((short)(contentSLength + BinaryPacketHeaderPart.GetLength()));
            headerPart.hbasic.SetPacketCommanderID(0);

            headerPart.OwnerID = OwnerID;
            headerPart.OwnerType = (byte)OwnerType;
            headerPart.Param = Param;

            Array.Copy(headerPart.ToByte(), 0, outputBuf, 0, BinaryPacketHeaderPart.GetLength());
            Array.Copy(strContents, 0, outputBuf, BinaryPacketHeaderPart.GetLength(), contentSLength);

            length = headerPart.hbasic.GetPacketLength();

            return true;
        }
        /// <summary>
        /// Mirrors the tag-4 parser. strlength is inputBufLength minus
        /// BinaryPacketHeaderPart.GetLength().
        /// </summary>
        public static void ParseBinaryPacket(out BinaryPacketHeaderPart HeaderPartPacket,
         out int strlength, byte[] strContents, int inputBufLength, byte[] inputBuf)
        {
            HeaderPartPacket = new BinaryPacketHeaderPart();
            int retrieveIndex = 0;
            HeaderPartPacket.hbasic.SetHeader(inputBuf[retrieveIndex]);
            retrieveIndex++;
            HeaderPartPacket.hbasic.SetPacketLength(BitConverter.ToInt16(inputBuf, retrieveIndex));
            retrieveIndex += 2;
            HeaderPartPacket.hbasic.SetPacketCommanderID(BitConverter.ToInt32(inputBuf, retrieveIndex));
            retrieveIndex += 4;
            HeaderPartPacket.OwnerType = inputBuf[retrieveIndex];
            retrieveIndex++;
            HeaderPartPacket.OwnerID = BitConverter.ToInt64(inputBuf, retrieveIndex);
            retrieveIndex += 8;
            HeaderPartPacket.Param = VariableStringPacket_Parameter.ToParam(inputBuf, retrieveIndex);
            Array.Copy(inputBuf, BinaryPacketHeaderPart.GetLength(), strContents, 0, inputBufLength - BinaryPacketHeaderPart.GetLength());
            strlength = inputBufLength - BinaryPacketHeaderPart.GetLength();
        }


        /// <summary>
        /// Truncates str to MaxLength/2 chars so the 2-byte-per-char encoding stays within
        /// MaxLength. For example, MaxLength 64 with a 40-char string keeps 32 chars and returns 64
        /// bytes. The returned array is exactly the encoded size, and Length equals its length. A
        /// null str throws on the Length check.
        /// </summary>
        public static byte[] GetByteOfString(string str, int MaxLength, out int Length)
        {
            if (str.Length > MaxLength / 2)
            {
                str = str.Substring(0, MaxLength / 2);
            }
            byte[] workbuf = new byte[MaxLength];
            Array.Clear(workbuf, 0, MaxLength);
            workbuf = UTF8Unicode.GetBytes(str); ;
            Length = workbuf.Length;

            return workbuf;
        }



        /// <summary>
        /// Writes a 4-byte int at index in host byte order and reports the next free index. The
        /// afterindex of one call becomes the index of the next, so calls can be chained.
        /// </summary>
        public static void PushBackInt(int intdata, out int afterindex, int index, byte[] dest)
        {
            byte[] workbuf = BitConverter.GetBytes(intdata);
            Array.Copy(workbuf, 0, dest, index, 4);
            afterindex = index + 4;

        }
        /// <summary>
        /// Same chaining as PushBackInt, for an 8-byte long.
        /// </summary>
        public static void PushBackLong(long longdata, out int afterindex, int index, byte[] dest)
        {
            byte[] workbuf = BitConverter.GetBytes(longdata);
            Array.Copy(workbuf, 0, dest, index, 8);
            afterindex = index + 8;
        }
        /// <summary>
        /// Copies the first length bytes of src to dest at index and returns the index just past
        /// them.
        /// </summary>
        public static void PushBackBinary(byte[] src, int length, out int afterindex, int index, byte[] dest)
        {

            Array.Copy(src, 0, dest, index, length);
            afterindex = index + length;
        }

    }

}

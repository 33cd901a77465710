/*
 * Packs packet headers into fixed-size byte arrays. Each header class holds a CPacketBasicInfo
 * with a one-byte header, a two-byte length and a four-byte command id. Each header's ToByte
 * writes those three fields first, in that order and in BitConverter's host byte order, then
 * appends its own fields. Its static GetLength gives the exact array size, so the result has no
 * spare bytes. LanvoTraUtils maps a type code to a byte length, and CommandDataPair turns a
 * command id into four bytes.
 */
using System;

namespace LanvoTra
{
public class LanvoTraUtils
{
    /// <summary>
    /// Returns 4 for type 0 or 1, 24 for type 3, and 0 for any other value, including 2 and
    /// negatives, so an unknown type yields 0 rather than an error.
    /// </summary>
    public int GetVTDGetLength(int type)
    {
        switch (type)
        {
            case 0:
            case 1:
                return 4;
            case 3:
                return 24;
            default:
                break;
        }

        return 0;
    }
}

public class VarDataPair
{
    public long Var;
    public long Value;
}

public class CommandDataPair
{
    public PacketCommandID CommandID;

    public byte[] ToByte()
    {
        // The enum is cast to int before conversion, so the result is four bytes and matches
        // GetLength.
        return BitConverter.GetBytes((int)CommandID);
    }
    public int GetLength()
    {
        return 4;
    }
}

/// <summary>
/// Shared start of the serialized headers; the header classes' ToByte methods read these fields
/// directly rather than going through the getters.
/// </summary>
public class CPacketBasicInfo
{
    public byte PacketHeader; //1
    public short PacketLength; //2
    public int PacketCommanderID; //4

    public void SetHeader(byte header)
    {
        this.PacketHeader = header;
    }
    public void SetPacketLength(short len)
    {
        this.PacketLength = len;
    }
    public void SetPacketCommanderID(int cmdid)
    {
        this.PacketCommanderID = cmdid;
    }
    public byte GetHeader()
    {
        return PacketHeader;
    }
    public short GetPacketLength()
    {
        return PacketLength;
    }
    public int GetPacketCommanderID()
    {
        return PacketCommanderID;
    }
    /// <summary>
    /// Header GetLength methods add their own fields to this value, so it must stay equal to the
    /// bytes their ToByte writes for the basic fields.
    /// </summary>
    public static int GetSize()
    {
        //1+2+4
        return 7;
    }
}
public class SerialPacketHeaderPart
{
    public CPacketBasicInfo hbasic = new CPacketBasicInfo();

    public byte[] ToByte()
    {
        // The array is sized from the static GetLength so every Array.Copy below lands inside it;
        // a new field needs both a copy here and a larger GetLength.
        byte[] Bytes = new byte[GetLength()];


        byte[] Bytes1 = BitConverter.GetBytes(hbasic.PacketLength);
        byte[] Bytes3 = BitConverter.GetBytes(hbasic.PacketCommanderID);

        int offset = 0;

        // Resulting layout: header at byte 0, length at 1–2, command id at 3–6, seven bytes in
        // all.
        Bytes[offset] = (byte)this.hbasic.PacketHeader; // Prefix
        offset++;//1

        Array.Copy(Bytes1, 0, Bytes, offset, 2);
        offset += 2;// 3

        Array.Copy(Bytes3, 0, Bytes, offset, 4);
        offset += 4;

        return Bytes;
    }
    public static int GetLength()
    {
       return CPacketBasicInfo.GetSize();
       
    }
}

/// <summary>
/// Holds only the basic info and has no ToByte or GetLength of its own.
/// </summary>
public class VarDataPacketHeaderPart2
{
    public CPacketBasicInfo hbasic = new CPacketBasicInfo();
}
public class VarDataPacketHeaderPart
{
    public byte OwnerType; // 1 Byte
    public long OwnerID; // 8 byte
    public CPacketBasicInfo hbasic = new CPacketBasicInfo();

    public void Reset()
    {
    }

    public byte[] ToByte()
    {
        // Layout, 16 bytes: header at 0, length at 1–2, command id at 3–6, OwnerType at 7, OwnerID
        // at 8–15.
        byte[] Bytes = new byte[GetLength()];


        byte[] Bytes1 = BitConverter.GetBytes(hbasic.PacketLength);
        // Here Bytes2 holds OwnerID and Bytes3 the command id, the reverse of
        // CommandPacketHeaderPart's naming, though both classes write the same layout.
        byte[] Bytes2 = BitConverter.GetBytes(OwnerID);
        byte[] Bytes3 = BitConverter.GetBytes(hbasic.PacketCommanderID);

        int offset = 0;

        Bytes[offset] = (byte)this.hbasic.PacketHeader; // Prefix
        offset++;//1

        Array.Copy(Bytes1, 0, Bytes, offset, 2);
        offset += 2;// 3

        Array.Copy(Bytes3, 0, Bytes, offset, 4);
        offset += 4;

        Bytes[offset] = this.OwnerType; // TYPE
        offset++;// 8

        Array.Copy(Bytes2, 0, Bytes, offset, 8);
        offset += 8;

        return Bytes;
    }
    public static int GetLength()
    {
        // 7 basic bytes + 1 for OwnerType + 8 for OwnerID = 16.
        return (CPacketBasicInfo.GetSize() + 1 + 8);
    }
}

/// <summary>
/// Writes the same 16-byte layout as VarDataPacketHeaderPart; the two differ only in type.
/// </summary>
public class CommandPacketHeaderPart
{
    public byte OwnerType; // 1 Byte
    public long OwnerID; // 8 byte
    public CPacketBasicInfo hbasic = new CPacketBasicInfo();

    public void Reset()
    {
    }

    public byte[] ToByte()
    {
        byte[] Bytes = new byte[GetLength()];


        byte[] Bytes1 = BitConverter.GetBytes(hbasic.PacketLength);
        byte[] Bytes2 = BitConverter.GetBytes(hbasic.PacketCommanderID);
        byte[] Bytes3 = BitConverter.GetBytes(OwnerID);

        int offset = 0;

        Bytes[offset] = (byte)this.hbasic.PacketHeader; // Prefix
        offset++;//1

        Array.Copy(Bytes1, 0, Bytes, offset, 2);
        offset += 2;// 3

        Array.Copy(Bytes2, 0, Bytes, offset, 4);
        offset += 4;

        Bytes[offset] = this.OwnerType; // TYPE
        offset++;// 8

        Array.Copy(Bytes3, 0, Bytes, offset, 8);
        offset += 8;

        return Bytes;
    }
    public static int GetLength()
    {
        return (CPacketBasicInfo.GetSize() + 1 + 8);
    }
}
public class VariableStringPacketHeaderPart
{
    public byte OwnerType; // 1 Byte
    public long OwnerID; // 8 byte
    public int varType;
    public CPacketBasicInfo hbasic = new CPacketBasicInfo();
    public void Reset()
    {
    }

    public byte[] ToByte()
    {
        // 20 bytes: the 16-byte owner layout followed by varType as four bytes at offsets 16–19.
        byte[] Bytes = new byte[GetLength()];


        byte[] Bytes1 = BitConverter.GetBytes(hbasic.PacketLength);
        byte[] Bytes2 = BitConverter.GetBytes(hbasic.PacketCommanderID);
        byte[] Bytes3 = BitConverter.GetBytes(OwnerID);
        byte[] Bytes4 = BitConverter.GetBytes(varType);

        int offset = 0;

        Bytes[offset] = (byte)this.hbasic.PacketHeader; // Prefix
        offset++;//1

        Array.Copy(Bytes1, 0, Bytes, offset, 2);
        offset += 2;// 3

        Array.Copy(Bytes2, 0, Bytes, offset, 4);
        offset += 4;

        Bytes[offset] = this.OwnerType; // TYPE
        offset++;// 8

        Array.Copy(Bytes3, 0, Bytes, offset, 8);
        offset += 8;

        Array.Copy(Bytes4, 0, Bytes, offset, 4);
        offset += 4;
        return Bytes;
    }
    public static int GetLength()
    {
        // 7 + 1 + 8 + 4 = 20, matching the four writes in ToByte.
        return (CPacketBasicInfo.GetSize() + 1 + 8 + 4);
    }
}
}

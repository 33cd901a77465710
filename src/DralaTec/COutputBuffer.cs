/*
 * Serializes values into a caller-supplied byte array from offset zero, mirroring CInputBuffer.
 * Integers are written at fixed width through BitConverter, and varints seven bits at a time.
 * Floats are scaled to thousandths in an Int64, and strings become a varint byte count followed by
 * the raw bytes. Most writes first call CheckOverFlow. Past 4046 written bytes they log an error
 * and skip the value instead of throwing, so the output then lacks that value. WriteArray has no
 * such check.
 */
#region Using
using System;
using UnityEngine;
using System.Text;
#endregion

namespace DralaTec
{
	public class COutputBuffer
	{
		private byte[] m_buffer;//버퍼
		private int m_index;//버퍼 index

		public COutputBuffer(byte[] buffer)
		{
			m_buffer = buffer;
			m_index = 0;
		}

        public int Length()
        {
            return m_index;
        }

        /// <summary>
        /// Copies the first size bytes of result to the cursor without the overflow check;
        /// Buffer.BlockCopy throws ArgumentException if either array is too short.
        /// </summary>
        public void WriteArray(ref byte[] result, int size)
        {
            Buffer.BlockCopy(result, 0 , m_buffer, m_index, size);
            m_index += size;
        }

        public void WriteFloat(float value)
        {
            // The cast truncates toward zero after scaling: 1.2345f becomes 1234, which reads back
            // as 1.234f.
            long convertvalue = (long)(value * 1000f);

            WriteInt64(convertvalue);
        }

        #region WriteVariant. To Variant64
        public void WriteVariantU64(ulong value)
        {
            if (CheckOverFlow() == false)
            {
                ErrorLogCheckOverFlow(System.Reflection.MethodBase.GetCurrentMethod().Name);
                return;
            }

            // Emits seven bits at a time, lowest first, and sets 0x80 on every byte but the last:
            // 300 becomes 0xAC 0x02.
            for (; value > 0x7F; value >>= 7)
            {
                m_buffer[m_index++] = (byte)((value & 0x7F) | 0x80);
            }
            m_buffer[m_index++] = (byte)(value & 0x7F);
        }

        public void WriteVariant64(Int64 value)
        {
            // Negative values are sign-extended by the cast, so -1 takes ten bytes: nine 0xFF then
            // 0x01.
            WriteVariantU64((UInt64)value);
        }

        public void WriteVariant32(Int32 value)
        {
            WriteVariantU64((UInt64)value);
        }

		/// <summary>
		/// Sign extension applies here too, so a negative Int16 also takes ten bytes.
		/// </summary>
		public void WriteVariant16(Int16 value)
		{
            WriteVariantU64((UInt64)value);
        }
        #endregion

        #region Write Int
        public void WriteInt16(Int16 value)
        {
            if (CheckOverFlow() == false)
            {
                ErrorLogCheckOverFlow(System.Reflection.MethodBase.GetCurrentMethod().Name);
                return;
            }

            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, m_buffer, m_index, sizeof(Int16));
            m_index += sizeof(Int16);
        }

        public void WriteInt32(Int32 value)
        {
            if (CheckOverFlow() == false)
            {
                ErrorLogCheckOverFlow(System.Reflection.MethodBase.GetCurrentMethod().Name);
                return;
            }

            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, m_buffer, m_index, sizeof(Int32));
            m_index += sizeof(Int32);
        }

        public void WriteInt64(Int64 value)
        {
            if (CheckOverFlow() == false)
            {
                ErrorLogCheckOverFlow(System.Reflection.MethodBase.GetCurrentMethod().Name);
                return;
            }

            Buffer.BlockCopy(BitConverter.GetBytes(value), 0, m_buffer, m_index, sizeof(Int64));
            m_index += sizeof(Int64);
        }
        #endregion

        #region string write

        public void		WriteASCIIString(string str)
        {
            byte[] str_ = LanvoTra.VarParser.ASCII.GetBytes(str);

            // The length prefix is the encoded byte count cast to Int16.
            Int16 length = (Int16)str_.Length;

            Debug.Log("ASCII: " + str + " length:" + length);

            WriteVariant16(length);

            WriteArray(ref str_, length);
        }

        public void		WriteUnicodeString(string str)
        {
            byte[] str_ = Encoding.Unicode.GetBytes(str);

            // UTF-16 gives two bytes per code unit, so "AB" writes prefix 4, then four bytes.
            Int16 length = (Int16)str_.Length;

            WriteVariant16(length);
		
            WriteArray(ref str_, length);
        }
        #endregion

        public bool CheckOverFlow()
        {
            // Only the position before the write is tested, so a write starting at offset 4046
            // still goes ahead in full.
            if(Length() > 4046)
                return false;

            return true;
        }

        public void ErrorLogCheckOverFlow(string fnname)
        {
            Debug.LogError("CheckOverFlow - " + fnname);
        }
	}
}

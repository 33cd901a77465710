/*
 * Reads values back out of a byte array the caller already holds, moving one cursor forward from a
 * starting offset. It handles fixed-width integers in platform byte order, 7-bit varints, strings
 * with a length prefix, and floats stored as thousandths in an Int64. Reads must follow the exact
 * order and types that COutputBuffer wrote. Nothing in the bytes marks where one value ends except
 * varint continuation bits and string length prefixes.
 */
#region Using
using System;
using System.Text;
using UnityEngine;
#endregion

using LanvoTra;

namespace DralaTec
{
	public class CInputBuffer
	{
		private readonly byte[] m_buffer;//버퍼
		private int m_index;//버퍼 index
		private int m_base;//버퍼 기준

		/// <summary>
		/// The array reference is kept as given, so reads come straight from the caller's array.
		/// </summary>
		public CInputBuffer(byte[] buffer, int index)
		{
			m_buffer = buffer;
			m_index = index;
			m_base  = index;
		}

       /// <summary>
       /// Counts the bytes consumed since construction, measured from the starting offset rather
       /// than from zero.
       /// </summary>
       public int Length()
        {
            return m_index - m_base;
        }

        public float Readfloat()
        {
            long num = ReadInt64();
            // Example: a stored 12345 reads back as 12.345f.
            float f = (float)num / 1000f;
            return f;
        }
        
        #region variant read

		private void _ReadVarint64(ref ulong result)
		{
			int count = 0;
			result = 0;

			// Reading past the array end throws IndexOutOfRangeException, which is swallowed here.
			// The result then keeps the bits gathered so far, and m_index is left past the end.
			try
			{
				// count steps by 7 up to 63, so at most ten bytes are read; after ten bytes with
				// the continuation bit set, the loop stops without error.
				for (; count < (sizeof(ulong) * 8); count += 7)
				{
					byte b = m_buffer[m_index++];
					// The low seven bits of each byte fill the next group, least significant
					// first: bytes 0xAC 0x02 give 0x2C | (2 << 7) = 300.
					result |= (ulong)(b & 0x7F) << count;
					if ((b & 0x80) == 0)
						return;
				}
			}
			catch
			{
			}
			return;
		}
		
		public long ReadVarint64()
		{
			ulong result = 0;
			_ReadVarint64(ref result);
			return (long)result;
		}

		public int ReadVarint32()
		{
			ulong result = 0;
			_ReadVarint64(ref result);
			// Narrowing keeps the low 32 bits, so a negative value that WriteVariant32
			// sign-extended comes back negative.
			return (int)result;
		}

		public Int16 ReadVarint16()
		{
			ulong result = 0;
			_ReadVarint64(ref result);
            return (short)result;
		}
		#endregion

		#region int read

		public Int16 ReadInt16()
		{
			Int16 result = BitConverter.ToInt16(m_buffer, m_index);
			m_index += sizeof(Int16);
			return result;
        }

        public Int32 ReadInt32()
		{
			Int32 result = BitConverter.ToInt32(m_buffer, m_index);
			m_index += sizeof(Int32);
			return result;
        }

        public Int64 ReadInt64()
		{
			Int64 result = BitConverter.ToInt64(m_buffer, m_index);
			m_index += sizeof(Int64);
			return result;
        }

		#endregion

		#region string read

		public string ReadAsciiString()
		{
			Int16 length = ReadVarint16();

			// length is a byte count taken from the varint prefix, not a character count.
			string unicodeString = Encoding.ASCII.GetString(m_buffer, m_index, length);

			m_index = m_index + length;

			return unicodeString;
		}

		public string ReadUnicodeString()
		{
			Int16 length = ReadVarint16();

			// For UTF-16 the prefix counts two bytes per code unit, so "AB" arrives with prefix 4.
			string unicodeString = Encoding.Unicode.GetString(m_buffer, m_index, length);

			m_index = m_index + length;

			return unicodeString;
		}

        public string ReadFixedLenString(int nameLength)
		{
			string unicodeString = Encoding.Unicode.GetString(m_buffer, m_index, nameLength);

			m_index += nameLength;

			return unicodeString;
		}
		#endregion
	}
}

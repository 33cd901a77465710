/*
 * A byte ring buffer shared between threads under one lock. Add appends at m_rear and wraps to the
 * start of the array, while Peek, Remove and Get read from m_front. Initialize must run first,
 * because it allocates the buffer.
 */
using System;

namespace DralaTec
{
	public class PacketQueue2
	{
		private object _lock = new object();

		volatile int m_size;
		int m_rear;
		int m_front;
		byte[] m_buf;
		
		public PacketQueue2()
		{
		}

		public int GetLength()
		{
			return m_size;
		}

		public void Clear()
		{
			m_size = 0;
			m_rear = 0;
			m_front = 0;
		}
		
		public void Initialize(int size)
		{
			m_buf = new byte[size];

			m_size = 0;
			m_rear = 0;
			m_front = 0;
		}		

		public bool Add(int len, byte[] src)
		{
			lock( _lock ){
				// A write that does not fit is rejected whole, with no partial copy. Example wrap:
				// with a buffer of 8, rear 6 and len 4, bytes go to 6–7 then 0–1, and rear becomes
				// 2.
				if( m_size + len > m_buf.Length ){
					return false;
				}
				
				if( m_rear + len > m_buf.Length ){
					int len2 = m_buf.Length - m_rear;
					
					Buffer.BlockCopy( src, 0, m_buf, m_rear, len2 );
					Buffer.BlockCopy( src, len2, m_buf, 0, len - len2 );
				} else {
					Buffer.BlockCopy( src, 0, m_buf, m_rear, len);
				}
				
				m_rear += len;
				if( m_rear >= m_buf.Length )
					m_rear -= m_buf.Length;
				
				m_size += len;
			}
			return true;
		}

		public void Get(int len, byte[] dst)
		{
			lock( _lock ){
				// Peek and Remove lock the same object again; C# locks are reentrant, so the pair
				// runs atomically.
				Peek(len, dst);
				Remove(len);
			}
		}
		
		/// <summary>
		/// Copies without moving m_front and splits across the end of the buffer the same way Add
		/// does.
		/// </summary>
		public void Peek(int len, byte[] dst)
		{
			lock( _lock ){
				if( m_front + len > m_buf.Length ){
					int len2 = m_buf.Length - m_front;
					
					Buffer.BlockCopy( m_buf, m_front, dst, 0, len2 );
					Buffer.BlockCopy( m_buf, 0, dst, len2, len - len2 );
				} else {
					Buffer.BlockCopy( m_buf, m_front, dst, 0, len );
				}
			}
		}

		public int Remove(int len)
		{
			lock( _lock ){
				m_front += len;
				if( m_front >= m_buf.Length )
					m_front -= m_buf.Length;
				
				m_size -= len;
				
				return m_size;
			}
		}
	}
}

/*
 * Keeps one TCP connection to a server, splits the incoming bytes into packets and hands each
 * packet to a handler that can be overridden. On the OSX web player it uses a blocking TcpClient:
 * sends go straight out through a BinaryWriter, and ProcessNetwork polls the stream for input. On
 * every other platform it uses an asynchronous Socket: the receive callback appends bytes to
 * m_recvQueue, and Send queues bytes in m_sendQueue, which a chain of BeginSend calls drains.
 * ProcessNetwork must be called repeatedly; it delivers any pending disconnect and runs
 * ParsingPacket, which routes each complete packet through m_handlers to the virtual On* hooks.
 * Connect calls Init on first use, which builds both queues and the handler table.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using UnityEngine;
using System.Text;
using LanvoTra;

namespace DralaTec
{
	public class CSConnector2
	{
		public CSConnector2()
		{
		}
		/// <summary>
		/// Selects the transport: only RuntimePlatform.OSXWebPlayer takes the blocking TcpClient
		/// path, and every other platform takes the asynchronous Socket path.
		/// </summary>
		private bool IsUsingSychronousSocket()
		{
			if (Application.platform == RuntimePlatform.OSXWebPlayer)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Label that appears in debug logs and error reports; a subclass overrides it so its
		/// connection can be told apart from others.
		/// </summary>
		protected virtual string GetName()
		{
			return "Root";
		}
		/// <summary>
		/// m_connected is an int rather than a bool so that Close can Interlocked.Decrement it; any
		/// positive value counts as connected.
		/// </summary>
		public bool IsConnected()
		{
			return m_connected > 0;
		}
		/// <summary>
		/// Creates both queues at 4*1024*1024 = 4,194,304 bytes each and fills the handler table;
		/// Connect calls this only once, guarded by m_isInit.
		/// </summary>
		public virtual void Init()
		{
			m_recvQueue = new PacketQueue2();
			m_recvQueue.Initialize(4*1024*1024);
			m_sendQueue = new PacketQueue2();
			m_sendQueue.Initialize(4 *1024 * 1024);
			InitPacketHandler();
		}
		/// <summary>
		/// Empties both queues so that bytes from the old session cannot be parsed or sent after a
		/// reconnect.
		/// </summary>
		private void ClearBuffer()
		{
			m_recvQueue.Clear();
			m_sendQueue.Clear();
			if (CSUtils.IsDebug())
				Debug.Log("ClearBuffer " + this.GetName());
		}

		/// <summary>
		/// Can run on a network callback thread as well as on the main thread. Whichever transport
		/// is in use, it ends by forcing m_connected to 0 and setting m_closeCalled, so the next
		/// ProcessNetwork call raises OnDisconnected.
		/// </summary>
		public void Close()
		{
			if (IsUsingSychronousSocket())
			{
				if (socket_writer != null)
				{
					socket_writer.Close();
					socket_writer = null;
				}
				if (client != null)
				{
					if (client.Connected)
						client.GetStream().Dispose();
					client.Close();
					client = null;
				}
			}
            else
            {
                if (Interlocked.Decrement(ref m_connected) == 0)
                {
					if (CSUtils.IsDebug())
						Debug.Log("Socket close " + this.GetName());
                    m_socket.Close();
                }
            }
			m_connected = 0;
			m_closeCalled = true;
			ClearBuffer();
		}

		/// <summary>
		/// The table is indexed by the header byte of a packet and sized PacketCommand_Max, which
		/// matches the range check in ParsingPacket; command IDs given no handler here keep a null
		/// slot.
		/// </summary>
		protected void InitPacketHandler()
		{
			m_handlers = new PacketHandler[(int)PacketCommandID.PacketCommand_Max];
			m_handlers[(int)PacketCommandID.PacketCommand_Data] = OnDataPacket;
			m_handlers[(int)PacketCommandID.PacketCommand_Command] = OnCommandPacket;
			m_handlers[(int)PacketCommandID.PacketCommand_VariableLengthString] = OnVariabelLengthStringPacket;
			m_handlers[(int)PacketCommandID.PacketCommand_CommandWithVariableLengthString] = OnCommandPacketWithVariabelLengthString;
			m_handlers[(int)PacketCommandID.PacketCommand_Binary] = OnBinaryPacketWithVariableLength;
			m_handlers[(int)PacketCommandID.PacketCommand_Data4] = OnDataPacket4;
			m_handlers[(int)PacketCommandID.PacketCommand_Serialized] = OnSerializedPacket;
		}

		/// <summary>
		/// Returns whether the connection ended up connected. The asynchronous path blocks the
		/// caller until the connect callback signals or CONNECT_TIMEOUT passes. excep receives the
		/// exception raised while starting the connect, or the one recorded by the callback. The
		/// synchronous path swallows its exception and leaves excep null.
		/// </summary>
		public bool Connect(string ip, int port,out Exception excep)
		{
			if(CSUtils.IsDebug())
				Debug.Log("Connect " + ip + " port: " + port);
			excep = null;
			if ( m_isInit == false )
			{
				m_isInit = true;
				Init();
			}

			// Clearing m_closeCalled here drops any disconnect notice from an earlier session that
			// ProcessNetwork has not yet delivered.
			m_connected = 0;
			m_closeCalled = false;

			if( IsUsingSychronousSocket())
			{
				if (CSUtils.IsDebug())
					Debug.Log("Using Sychronous Socket");
				try
				{
					client = new TcpClient(ip, port);
					socket_writer = new BinaryWriter(client.GetStream());
					m_connected = 1;
                    if (CSUtils.IsDebug())
                        Debug.Log("aa created TcpClient ");
                    return true;
                }
                catch (Exception) {
                    return false;
                }
            }
			else
			{
				if (CSUtils.IsDebug())
					Debug.Log("Using Asychronous Socket");
				try
				{
					// The local socket is captured by the callback lambda, so a late callback from
					// an earlier attempt, whose socket no longer equals m_socket, is ignored under
					// m_connectLock.
					Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
					lock (m_connectLock)
					{
						m_socket = socket;
						// Reset so this Connect waits for its own callback.
						m_connectEvent.Reset();
					}
					m_socket.BeginConnect(ip,port, ar => { lock (m_connectLock) { if (socket == m_socket) ConnectCallback(ar); } }, this);

					// Blocks the caller up to CONNECT_TIMEOUT (5 s); on timeout the socket is
					// closed and the caller sees failure.
					m_connectEvent.WaitOne(CONNECT_TIMEOUT);
					// The callback also runs under m_connectLock, so this close cannot overlap it.
					// A callback that arrives after the timeout close finds a closed socket, its
					// EndConnect throws, and the callback takes its error path.
					lock (m_connectLock)
					{
						if ( !IsConnected() )
							m_socket.Close();
					}
					// The socket switches to non-blocking mode only after a connection succeeds.
					if ( IsConnected() )
						m_socket.Blocking = false;
				}
				catch (Exception e)
				{
					if (CSUtils.IsDebug())
						Debug.Log("Connector connect start exception" + this.GetName() + "ip:" + ip + "port: " + port);
					m_connectException = e;
					excep = m_connectException;
					if (m_socket != null)
					{
						if (m_socket.Connected)
							m_socket.Shutdown(SocketShutdown.Both);
						m_socket.Close();
					}
					return false;
				}

				// This first BeginReceive starts the receive chain, and each completion in
				// _ReceiveCallback issues the next one. Without this call, no data would ever
				// arrive.
				if (IsConnected())
				{
					try
					{
						if (CSUtils.IsDebug())
							Debug.Log("Try BeginReceive ");
						m_socket.BeginReceive(m_recvBuffer, 0, NET_RECVBUFFLEN, SocketFlags.None, new AsyncCallback(ReceiveCallback), this);
					}
					catch (Exception ex)
					{
						if (CSUtils.IsDebug())
							Debug.Log("Connector connect BeginReceive exception" + ex);
						m_socket.Shutdown(SocketShutdown.Both);
						m_socket.Close();
						m_connected = 0;
					}
				}
				else
				{
					// The connect failed without an exception here, so excep gets whatever the
					// connect callback recorded in m_connectException.
					excep = m_connectException;
				}
			}
			return IsConnected();
		}




		/// <summary>
		/// Takes the connector from AsyncState, which BeginConnect set to this, and forwards the
		/// result; Connect's lambda calls it only when the socket is still the current one.
		/// </summary>
		private void ConnectCallback(System.IAsyncResult ar)
		{
			CSConnector2 client = (CSConnector2)ar.AsyncState;
			client._ConnectCallback(ar);
		}

		/// <summary>
		/// Runs on a thread-pool thread. On success it sets m_connected to 1; on a general failure
		/// it stores the exception and closes the socket. On every path it sets m_connectEvent, so
		/// Connect wakes before the timeout. An ArgumentException is only logged.
		/// </summary>
		private void _ConnectCallback(System.IAsyncResult ar)
		{
			try
			{
				m_socket.EndConnect(ar);
				m_connected = 1;
			}
			catch (ArgumentException ae)
			{
				if (CSUtils.IsDebug())
					Debug.Log("_ConnectCallback ArgumentException :" + ae);
			}
			catch (Exception e)
			{
				if (CSUtils.IsDebug())
					Debug.Log("_ConnectCallback Exception :" + e);
				m_connectException = e;
				if (m_socket.Connected)
					m_socket.Shutdown(SocketShutdown.Both);
				m_socket.Close();
			}
			if (CSUtils.IsDebug())
				Debug.Log("called _ConnectCallback :");
			m_connectEvent.Set();
		}



		/// <summary>
		/// Polls input for the synchronous transport. It reads only when data is already waiting,
		/// so the main thread never blocks, and at most READ_BUFFER_SIZE (4096) bytes per call, so
		/// a burst of 10,000 bytes takes three calls. It parses at once, and ProcessNetwork then
		/// parses again.
		/// </summary>
		protected void ReceiveOnShynchnous()
		{
			if (client.GetStream().DataAvailable == true)
			{
				int bytesRead = client.GetStream().Read(readBuffer, 0, READ_BUFFER_SIZE);
				m_recvQueue.Add(bytesRead, readBuffer);
				ParsingPacket();
			}
		}

		/// <summary>
		/// Forwards the completed receive to the connector stored in AsyncState, which BeginReceive
		/// set to this.
		/// </summary>
		private void ReceiveCallback(IAsyncResult ar)
		{
			CSConnector2 client = (CSConnector2)ar.AsyncState;
			client._ReceiveCallback(ar);
		}
		
		/// <summary>
		/// Each completion appends the received bytes to m_recvQueue and only then re-arms
		/// BeginReceive on the same m_recvBuffer; the next receive writes into that buffer. A
		/// zero-byte read means the peer closed the connection. Parsing does not happen here but
		/// later in ProcessNetwork, on the caller's thread.
		/// </summary>
		private void _ReceiveCallback(IAsyncResult ar)
		{
			if( IsConnected() == false )
				return;
			
			try
			{
				SocketError socketError;
				var d = m_socket.EndReceive(ar, out socketError);
				if (d>0)
				{
					if (m_recvQueue.Add(d, m_recvBuffer) == false)
					{
						if (CSUtils.IsDebug())
							Debug.Log("RecvBuffer overflow");
						Close();
						return;
					}
					m_socket.BeginReceive(m_recvBuffer, 0, NET_RECVBUFFLEN, SocketFlags.None,  new AsyncCallback(ReceiveCallback), this);
				}
				else
				{
					Close();
				}
			}
			catch (ArgumentException ae)
			{
				if (CSUtils.IsDebug())
					Debug.Log("_ReceiveCallback ArgumentException: " + ae);
			}
			catch (SocketException se)
			{
				if (CSUtils.IsDebug())
					Debug.Log("_ReceiveCallback SocketException " + se);				
				// Reset, aborted and refused connections count as ordinary disconnects and skip
				// the extra logging; every socket error ends in Close.
				switch (se.SocketErrorCode)
				{
					case SocketError.ConnectionReset:
					case SocketError.ConnectionAborted:
					case SocketError.ConnectionRefused:
						break;
					default:
						if (CSUtils.IsDebug())
							Debug.Log("recv socket exception: " + se.SocketErrorCode);
						if (CSUtils.IsDebug())
							Debug.Log(se);
						break;
				}
				Close();
			}
			catch (Exception e)
			{
				if (CSUtils.IsDebug())
					Debug.Log(e);
				Close();
			}
		}

		/// <summary>
		/// Returns false when not connected or when the send queue overflows; the synchronous path
		/// writes at once and always returns true. On the asynchronous path, if the queue holds
		/// more than this packet after the append, a send is already in flight and _SendCallback
		/// will pick up the new bytes. Example: with an empty queue, a 20-byte packet gives a
		/// length of 20, not above 20, so StartSend(20) runs. A 30-byte packet sent while that is
		/// outstanding gives 50 &gt; 30, and Send just returns.
		/// </summary>
		public bool Send(int length, byte[] byteData)
		{
			if( IsConnected() == false )
			{
				if (CSUtils.IsDebug())
					Debug.Log("1 Send  not connected");
				return false;
			}

			if( IsUsingSychronousSocket() )
			{
				SendOnSynchronous(length, byteData);
				return true;
			}
			else
			{
				lock (m_sendLock)
				{
					if (m_sendQueue.Add(length, byteData) == false)
					{
						if( CSUtils.IsDebug())
							Debug.Log("SendBuffer overflow");
						Close();
						return false;
					}
					var sendbyte = m_sendQueue.GetLength();
					if( sendbyte > length)
						return true;
					return StartSend(length);
				}
			}
		}

		/// <summary>
		/// Called with m_sendLock held. Peek copies the first length bytes without removing them;
		/// _SendCallback removes only the count that EndSend reports, so anything left unsent stays
		/// queued. A disposed socket returns false without calling Close again.
		/// </summary>
		private bool StartSend(int length)
		{
			var buffer = new byte[length];
			m_sendQueue.Peek(length, buffer);

			try
			{
				m_socket.BeginSend(buffer, 0, length, SocketFlags.None, new AsyncCallback(SendCallback), this);
			}
			catch (ObjectDisposedException)
			{
				return false;
			}
			catch (Exception)
			{
				Close();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes and flushes on the calling thread; any exception is discarded, so the caller gets
		/// no sign of a failed write.
		/// </summary>
		public void SendOnSynchronous(int length, byte[] buf)
		{
			try
			{
				socket_writer.Write(buf, 0, length);
				socket_writer.Flush();
			}
			catch (Exception)
			{
			}
		}
		private void SendCallback(IAsyncResult ar)
		{
			CSConnector2 client = (CSConnector2)ar.AsyncState;
			client._SendCallback(ar);
		}

		/// <summary>
		/// Removes exactly the bytes reported sent, then restarts with everything still queued,
		/// including data that Send appended in the meantime. Example: 50 bytes queued and 40 sent
		/// leaves 10, so StartSend(10) runs. An empty queue ends the chain, and the next Send
		/// starts a new one.
		/// </summary>
		private void _SendCallback(System.IAsyncResult ar)
		{
			if ( IsConnected() == false )
				return;

			try
			{
				var byteSent = m_socket.EndSend(ar);
				lock (m_sendLock)
				{
					m_sendQueue.Remove(byteSent);
					var length = m_sendQueue.GetLength();
					if ( length == 0 )
					{
						return;
					}
					StartSend(length);
				}
			}
			catch (ArgumentException ae)
			{
				if( CSUtils.IsDebug())
				Debug.Log("_SendCallback ArgumentException: " + ae);
			}
			catch (Exception e)
			{
				if( CSUtils.IsDebug())
				Debug.Log(e);
				Close();
			}
		}


		/// <summary>
		/// Meant to be called regularly from one thread. OnDisconnected fires once for each Close,
		/// even when Close ran on a network thread. Returns false when not connected, and otherwise
		/// pulls in data on the synchronous path and parses.
		/// </summary>
		public bool ProcessNetwork()
		{
			if (m_closeCalled)
			{
				if (CSUtils.IsDebug())
					Debug.Log("Call OnDisconnected " + GetName());
				OnDisconnected();
				m_closeCalled = false;
			}

			if( IsConnected() == false )
				return false;

			if ( IsUsingSychronousSocket())
				ReceiveOnShynchnous();

			ParsingPacket();
			return true;
		}

		/// <summary>
		/// Handles at most 500 packets per call so that a flood cannot stall the caller; the rest
		/// wait for the next call. The 7-byte header is a 1-byte type, an Int16 length and an Int32
		/// command ID. The length counts the whole packet, header included, and the handler
		/// receives the packet starting at the header byte. Peek leaves the header in place until
		/// the whole packet is present.
		/// </summary>
		protected void ParsingPacket()
		{
			var loopCount = 0;
			while (true)
			{
				if (loopCount++ >= 500)
					break;

				if (m_recvQueue.GetLength() < PACKETINFO_HEADERSIZE)
					break;

				m_recvQueue.Peek(PACKETINFO_HEADERSIZE, m_cachedHeaderBuf);
				m_cachedPacketInfo.PacketHeader = m_cachedHeaderBuf[(int)PacketInfoHDPos.header];
				m_cachedPacketInfo.PacketLength = System.BitConverter.ToInt16(m_cachedHeaderBuf, (int)PacketInfoHDPos.length);
				m_cachedPacketInfo.PacketCommanderID = System.BitConverter.ToInt32(m_cachedHeaderBuf, (int)PacketInfoHDPos.CommanderID);

				// Example: the header says 120 bytes but only 100 are queued, so the loop stops
				// and consumes nothing until more data arrives.
				if (m_recvQueue.GetLength() < m_cachedPacketInfo.PacketLength)
					break;

				// A length of zero or less cannot be framed, since ToInt16 reads values of 0x8000
				// and above as negative, so the connection is closed.
				if (m_cachedPacketInfo.PacketLength <= 0)
				{
					Debug.Log("Arrived PacketLength == . Close" + m_cachedPacketInfo.PacketLength);
					Close();
					break;
				}
				m_recvQueue.Get(m_cachedPacketInfo.PacketLength, m_cachedPacketBuf);

				// The packet has already been taken out of the queue, so an unknown type discards
				// it, and parsing stops for this call.
				if (m_cachedPacketInfo.PacketHeader < (char)PacketCommandID.PacketCommand_Data ||
					m_cachedPacketInfo.PacketHeader >= (char)PacketCommandID.PacketCommand_Max)
				{
					if (CSUtils.IsDebug())
						Debug.Log("Invalid header type: " + m_cachedPacketInfo.PacketHeader.ToString());
					ResourceMgr.WriteStack();
					break;
				}

                try
                {
                    // An exception from a handler is reported, and the loop moves on to the next
                    // packet. m_cachedPacketBuf is reused for every packet, so a handler must copy
                    // any bytes it needs to keep.
                    m_handlers[(int)m_cachedPacketInfo.PacketHeader](m_cachedPacketInfo.PacketCommanderID, m_cachedPacketInfo.PacketLength, m_cachedPacketBuf);
                }
                catch (Exception ex)
                {
                    CSClientErrorReporter.ReportAndLog(
                        "[PKT] ParsingPacket failed" +
                        " header=" + m_cachedPacketInfo.PacketHeader +
                        " cmdID=" + m_cachedPacketInfo.PacketCommanderID +
                        " len=" + m_cachedPacketInfo.PacketLength +
                        " conn=" + GetName() + "\n" + ex);
                }
            }
		}

		/// <summary>
		/// Sends with the owner type VarStringOwnerType.
		/// </summary>
		protected void SendASCIIString(int varType, string str)
		{
			SendASCIIString((int)VarOwnerType.VarStringOwnerType, varType, str);
		}

		/// <summary>
		/// Encodes the string with VarParser.ASCII, builds a variable-length string packet in a
		/// fresh MAX_PACKETSIZE buffer and sends it, always with OwnerID 10; any exception is
		/// swallowed.
		/// </summary>
		protected void SendASCIIString(int ownerType, int varType, string str)
		{
			try
			{
				if (CSUtils.IsDebug())
					Debug.Log("SendASCIIString ");
				int outlength;
				byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
				byte[] byteStr = VarParser.ASCII.GetBytes(str);
				int tmpLength = byteStr.Length;
				VarOwnerType OwnerType = (VarOwnerType)ownerType;
				long OwnerID = 10;
				VarParser.MakeVariableLengthStringPacket(varType, tmpLength, byteStr, out outlength, tmpBuf, OwnerType, OwnerID);
				Send(outlength, tmpBuf);
			}
			catch (Exception)
			{
			}
		}



		public void SendCommandWithVariableASCIIString(VariableStringPacket_Parameter Param, string str, VarOwnerType OwnerType, long OwnerID)
		{
			int outlength;
			byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
			byte[] byteStr = VarParser.ASCII.GetBytes(str);
			int tmpLength = byteStr.Length;
			VarParser.MakeCommandPacketWithVariableLenString(Param, tmpLength, byteStr, out outlength, tmpBuf, OwnerType, OwnerID);
			Send(outlength, tmpBuf);
		}


		/// <summary>
		/// Encoding.Unicode produces UTF-16 little-endian, two bytes for each character in the
		/// Basic Multilingual Plane, so "abc" becomes 6 bytes; tmpLength is that byte count, not
		/// the character count.
		/// </summary>
		public void SendCommandWithVariableUnicodeString(VariableStringPacket_Parameter Param, string str, VarOwnerType OwnerType, long OwnerID)
		{
			int outlength;
			byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
			Array.Clear(tmpBuf, 0, VarParser.MAX_PACKETSIZE);
			byte[] byteStr = new byte[VarParser.PACKETSIZE_256];
			Array.Clear(byteStr, 0, VarParser.PACKETSIZE_256);
			byteStr = Encoding.Unicode.GetBytes(str);
			int tmpLength = byteStr.Length;
			VarParser.MakeCommandPacketWithVariableLenString(Param, tmpLength, byteStr, out outlength, tmpBuf, OwnerType, OwnerID);
			Send(outlength, tmpBuf);
		}
		public void SendBinaryPacket(VariableStringPacket_Parameter Param, int datalength, byte[] Data, VarOwnerType OwnerType, long OwnerID)
		{
			int outlength;
			byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
			Array.Clear(tmpBuf, 0, VarParser.MAX_PACKETSIZE);
			VarParser.MakeBinaryPacket(Param, datalength, Data, out outlength, tmpBuf, OwnerType, OwnerID);
			Send(outlength, tmpBuf);
		}


		/// <summary>
		/// Builds the packet in SharedOutBuf, one buffer reused by every call, instead of
		/// allocating a new one.
		/// </summary>
		public void SendSerialPacket(PacketCommandID PacketHeader, int datalength, byte[] Data)
		{
			int outlength = 0;
            VarParser.MakeSerialPacket((int)PacketHeader, datalength, Data, out outlength , SharedOutBuf);
            Send(outlength, SharedOutBuf);
		}

		/// <summary>
		/// Wraps a single command ID in a one-element list. Unlike the other send helpers, it
		/// returns the result of Send.
		/// </summary>
		public bool SendCommandOne(PacketCommandID commandID, VarOwnerType OwnerType, long OwnerID)
        {
            var list = new List<CommandDataPair>();
            CommandDataPair pack = new CommandDataPair();
            pack.CommandID = commandID;
            list.Add(pack);

            int outlength = 0;
            byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
            VarParser.MakeCommandPacket(list, out outlength, tmpBuf,
                OwnerType, OwnerID);
            return Send(outlength, tmpBuf);
        }

		public void SendVarOne(long varID, long Value, VarOwnerType OwnerType, long OwnerID)
		{
			SendVarOne(varID, Value, OwnerType, OwnerID, 0);
		}

		/// <summary>
		/// commander1 goes to MakeDataPacket; the four-argument overload passes 0.
		/// </summary>
		public void SendVarOne(long varID, long Value, VarOwnerType OwnerType, long OwnerID, int commander1)
		{
			var datalist = new List<VarDataPair>();
			VarDataPair pair = new VarDataPair();
			pair.Var = varID;
			pair.Value = Value;
			datalist.Add(pair);

			int outlength;
			byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
			VarParser.MakeDataPacket(datalist, out outlength, tmpBuf,
				OwnerType, OwnerID, commander1);
			Send(outlength, tmpBuf);
		}
		public void SendVar(List<VarDataPair> vardataList, VarOwnerType OwnerType, long OwnerID)
		{
			SendVar(vardataList, OwnerType, OwnerID, 0);
		}
		public void SendVar(List<VarDataPair> vardataList, VarOwnerType OwnerType, long OwnerID, int commander1)
		{
			int outlength;
			byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
			VarParser.MakeDataPacket(vardataList, out outlength, tmpBuf,
				OwnerType, OwnerID, commander1);
			Send(outlength, tmpBuf);
		}

        /// <summary>
        /// For the owner type Catagorie, the whole list goes to OnCatagorieData along with OwnerID.
        /// Otherwise each pair goes to OnData in order, and the owner fields are not passed on.
        /// </summary>
        protected void OnDataPacket(int PacketCommanderID, int length, byte[] buf)
		{
			VarDataPacketHeaderPart HeaderPartPacket;
            List<VarDataPair> datalist = VarParser.ParseDataPacket(length, buf,out HeaderPartPacket);
			if (HeaderPartPacket.OwnerType == (int)VarOwnerType.VarOwnerType_Catagorie)
			{
				OnCatagorieData(ref datalist, (long)HeaderPartPacket.OwnerID);
			}
			else
			{
				for (int i = 0; i < datalist.Count; ++i)
				{
					var pair = datalist[i];
					OnData(pair.Var, pair.Value);
				}
			}
		}

		/// <summary>
		/// Decodes an unsigned base-128 varint: each byte adds its low 7 bits, the lowest group
		/// comes first, and a clear high bit ends the number. Example: 0xAC 0x02 gives 0x2C | (0x02
		/// &lt;&lt; 7) = 44 + 256 = 300, and index advances by 2. It reads at most 10 bytes.
		/// </summary>
		public void ReadVarint64(byte[] buf, ref int index, ref ulong result)
		{
			int count = 0;
			result = 0;
			for (count = 0; count < 64; count += 7)
			{
				byte tt = buf[index++];
				result |= (ulong)(tt & 0x7f) << count;
				if ((tt & 0x80) == 0)
				{
					return;
				}
			}
		}
		/// <summary>
		/// Decodes the same way but returns false instead of reading at or beyond length, leaving
		/// result partly built. After 10 bytes that all have the continuation bit set, it still
		/// returns true.
		/// </summary>
		private static bool TryReadVarint64(byte[] buf, int length, ref int index, ref ulong result)
		{
			result = 0;
			for (int count = 0; count < 64; count += 7)
			{
				if (index >= length)
					return false;
				byte tt = buf[index++];
				result |= (ulong)(tt & 0x7f) << count;
				if ((tt & 0x80) == 0)
					return true;
			}
			return true;
		}
		/// <summary>
		/// The 41-byte fixed part is the 7-byte header, 8-byte owner ID, 1-byte type, two pairs of
		/// 2+8 bytes, 2-byte startid, 2-byte maxId and the 1-byte bitset length. Bit i of the
		/// bitset says whether id startid+i is followed by a varint value. Any truncation makes the
		/// method return with no callback at all.
		/// </summary>
		protected void OnDataPacket4(int PacketCommanderID, int length, byte[] buf)
		{
			const int fixedPartLength = 41;
			if (buf == null || length < fixedPartLength || length > buf.Length)
				return;

			VarDataPacketHeaderPart2 HeaderPartPacket = new VarDataPacketHeaderPart2();
			var bufIndex = 0;

			HeaderPartPacket.hbasic.PacketHeader = buf[bufIndex++];
			HeaderPartPacket.hbasic.PacketLength = System.BitConverter.ToInt16(buf, bufIndex);
			bufIndex += 2;
			HeaderPartPacket.hbasic.PacketCommanderID = System.BitConverter.ToInt32(buf, bufIndex);
			bufIndex += 4;

			long OwnerID = System.BitConverter.ToInt64(buf, bufIndex);
			bufIndex += 8;
			byte type = buf[bufIndex++];

			var pcList = new List<VarDataPair>();
			VarDataPair pair = new VarDataPair();
			pair.Var = System.BitConverter.ToInt16(buf, bufIndex);
			bufIndex += 2;
			pair.Value = System.BitConverter.ToInt64(buf, bufIndex);
			bufIndex += 8;
			pcList.Add(pair);

			VarDataPair pair2 = new VarDataPair();
			pair2.Var = System.BitConverter.ToInt16(buf, bufIndex);
			bufIndex += 2;
			pair2.Value = System.BitConverter.ToInt64(buf, bufIndex);
			bufIndex += 8;
			pcList.Add(pair2);

			short startid;
			ushort maxId;

			startid = System.BitConverter.ToInt16(buf, bufIndex);
			bufIndex += 2;
			maxId = System.BitConverter.ToUInt16(buf, bufIndex);
			bufIndex += 2;

			// Type 1 is dense: every id from startid to startid+maxId-1 gets an entry set to 0
			// here, and each set bit overwrites entry i+2, after the two fixed pairs. Any other
			// type is sparse and appends only the ids whose bits are set.
			if (type == 1)
			{
				for (int i = 0; i < maxId; ++i)
				{
					var t1 = new VarDataPair();
					t1.Var = startid + i;
					t1.Value = 0;
					pcList.Add(t1);
				}
			}

			byte bitsetMaxLength = buf[bufIndex++];
			if (bufIndex + bitsetMaxLength > length)
				return;
			byte[] bitset = new byte[bitsetMaxLength];
			Array.Copy(buf, bufIndex, bitset, 0, bitsetMaxLength);
			bufIndex += bitsetMaxLength;

            // Example: startid 100, maxId 10 and bitset[0] = 0b00000101 read varints for ids 100
            // and 102; ids 108 and 109 come from bitset[1]. A bitset too short for maxId ends the
            // method without delivering anything.
            for (int i = 0; i < maxId; ++i)
			{
				int bit = (int)(i / 8);
				int bitIndex = (int)(i % 8);
				if (bit >= bitsetMaxLength)
					return;
				if ((bitset[bit] & (1 << bitIndex)) != 0)
				{
					var t1 = new VarDataPair();
					t1.Var = startid + i;
					ulong argv = 0;
					if (!TryReadVarint64(buf, length, ref bufIndex, ref argv))
						return;
					t1.Value = (long)argv;
					if (type == 1)
					{
						pcList[i + 2] = t1;
					}
					else
					{
						pcList.Add(t1);
					}
				}
			}
			OnCatagorieData(ref pcList, OwnerID);
		}

        /// <summary>
        /// Calls OnCommand once for each pair, always with the owner from the header; a failing
        /// command is reported, and the remaining commands still run.
        /// </summary>
        protected void OnCommandPacket(int PacketCommanderID, int length, byte[] buf)
		{
			CommandPacketHeaderPart HeaderPartPacket;
			List<CommandDataPair> datalist = VarParser.ParseCommandPacket(length, out HeaderPartPacket, buf);

			for (int i = 0; i < datalist.Count; ++i)
			{
				CommandDataPair pair = datalist[i];

                try
                {
                    OnCommand(pair.CommandID, (VarOwnerType)HeaderPartPacket.OwnerType, HeaderPartPacket.OwnerID);
                }
                catch (Exception ex)
                {
                    CSClientErrorReporter.ReportAndLog(
                        "[PKT] OnCommand failed cmdID=" + pair.CommandID +
                        " ownerType=" + HeaderPartPacket.OwnerType +
                        " ownerID=" + HeaderPartPacket.OwnerID +
                        " idx=" + i + "/" + datalist.Count +
                        " len=" + length + "\n" + ex);
                }
            }
		}

        /// <summary>
        /// The parser copies the string bytes into a fresh buffer; only the first outlength bytes
        /// of it are meaningful.
        /// </summary>
        protected void OnVariabelLengthStringPacket(int PacketCommanderID, int length, byte[] buf)
		{
			int outlength;
			byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
			VariableStringPacketHeaderPart VariableStringHeaderPart;
			VarParser.ParseVariableLengthStringPacket(out VariableStringHeaderPart, out outlength,
				tmpBuf, length, buf);
			OnVariableString(VariableStringHeaderPart.varType, outlength, (VarOwnerType)VariableStringHeaderPart.OwnerType, VariableStringHeaderPart.OwnerID, tmpBuf);
		}
        protected void OnCommandPacketWithVariabelLengthString(int PacketCommanderID, int length, byte[] buf)
		{
			int outlength;
			byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
			CommandPacketWithVariableLenStringHeaderPart VariableStringHeaderPart;
			VarParser.ParseCommandPacketWithVariableLenString(out VariableStringHeaderPart, out outlength,
				tmpBuf, length, buf);

			OnCommandWithVariableLengthString(VariableStringHeaderPart, outlength, tmpBuf);
		}

        protected void OnBinaryPacketWithVariableLength(int PacketCommanderID, int length, byte[] buf)
		{
			int outlength;
			byte[] tmpBuf = new byte[VarParser.MAX_PACKETSIZE];
			BinaryPacketHeaderPart BinaryHeaderPart;

			VarParser.ParseBinaryPacket(out BinaryHeaderPart, out outlength,
				tmpBuf, length, buf);

			OnBinaryPacketArrived(BinaryHeaderPart, outlength, tmpBuf);
		}

		/// <summary>
		/// Removes SerialPacketHeaderPart.GetLength() bytes from the front and passes the rest on.
		/// When length equals that size, dataLength is 0, and the hook receives a 1-byte
		/// placeholder buffer with a length of 0. When length is shorter, the error is logged and
		/// nothing is delivered.
		/// </summary>
		protected void OnSerializedPacket(int PacketCommanderID, int length, byte[] arrivedBuf)
		{
			int unincludedSize = SerialPacketHeaderPart.GetLength();

			int dataLength = length - unincludedSize;

			var castingBufferSize = dataLength;
			if (castingBufferSize <= 0)
				castingBufferSize = 1;

			byte[] DataBuf = new byte[castingBufferSize];

			if (length >= unincludedSize)
			{
				if (dataLength > 0)
				{
					System.Buffer.BlockCopy (arrivedBuf, unincludedSize, DataBuf, 0, dataLength);
				}
				OnSerializedPacketArrived(PacketCommanderID, dataLength, DataBuf);
			}
			else
			{
				UnityEngine.Debug.LogError("Sericalized Packet Error");
			}
		}


		/// <summary>
		/// These hooks do nothing in the base class; a subclass overrides the ones it needs. They
		/// run from ParsingPacket, on whichever thread drives ProcessNetwork.
		/// </summary>
		protected virtual void OnData(long Var, long Value)
		{
		}

		protected virtual void OnIntDataList(long var, List<CommandDataPair> DataList)
		{
		}

		/// <summary>
		/// ref lets an override replace the list, but neither caller reads it afterwards.
		/// </summary>
		protected virtual void OnCatagorieData(ref List<VarDataPair> DataList, long OwnerID)
		{
		}
		protected virtual void OnCommand(PacketCommandID CommandID, VarOwnerType type, long OwnerID)
		{
		}

		protected virtual void OnVariableString(int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf)
		{
		}

		protected virtual void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
		{
		}
		protected virtual void OnBinaryPacketArrived(BinaryPacketHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
		{
		}

		protected virtual void OnSerializedPacketArrived(int a_PacketCommanderID, int dataLength, params byte[] DataBuf)
		{

		}

		/// <summary>
		/// OnDisconnected follows on the next ProcessNetwork call because Close sets m_closeCalled.
		/// </summary>
		public virtual void Disconnect()
		{
			Close();
		}

		public virtual void OnDisconnected()
		{
		}


		/// <summary>
		/// A handler receives the command ID, the total packet length and a buffer that starts at
		/// the header byte.
		/// </summary>
		delegate void PacketHandler(int PacketCommanderID, int bufLength, byte[] buf);

		/// <summary>
		/// readBuffer serves only synchronous polling; the asynchronous path reads into
		/// m_recvBuffer.
		/// </summary>
		protected byte[] readBuffer = new byte[READ_BUFFER_SIZE];
		private const int READ_BUFFER_SIZE = 4096;
		private const int NET_RECVBUFFLEN = 65536;
		/// <summary>
		/// In milliseconds, passed to WaitOne in Connect.
		/// </summary>
		private const int CONNECT_TIMEOUT = 5000;
		
		protected System.Net.Sockets.TcpClient client;
		private System.IO.BinaryWriter socket_writer;
		// Lock: Network Thread & Main Thread
		private PacketQueue2 m_recvQueue;

		// Lock: Main Thread & Network Thread
		private PacketQueue2 m_sendQueue;

		/// <summary>
		/// Replaced on every asynchronous Connect; the connect lambda compares against it to ignore
		/// stale callbacks.
		/// </summary>
		System.Net.Sockets.Socket m_socket = null;
		private object m_sendLock = new object();
		private object m_connectLock = new object();
		/// <summary>
		/// Reset before each connect attempt and set by _ConnectCallback; Connect waits on it.
		/// </summary>
		private ManualResetEvent m_connectEvent = new ManualResetEvent(false);
		private bool m_closeCalled = false;
		protected bool m_isInit = false;
		/// <summary>
		/// Normally 0 or 1; only Close changes it through Interlocked.
		/// </summary>
		protected int m_connected = 0;
		byte[] m_recvBuffer = new byte[NET_RECVBUFFLEN];
		private Exception m_connectException = null;

        /// <summary>
        /// 1-byte type + 2-byte length + 4-byte command ID.
        /// </summary>
        public const int PACKETINFO_HEADERSIZE = 7;
        private PacketHandler[] m_handlers;

		LanvoTra.CPacketBasicInfo m_cachedPacketInfo = new LanvoTra.CPacketBasicInfo();
		byte[] m_cachedHeaderBuf = new byte[PACKETINFO_HEADERSIZE];
		/// <summary>
		/// Shared by every parsed packet; an Int16 length of at most 32,767 fits in its 65,536
		/// bytes.
		/// </summary>
		byte[] m_cachedPacketBuf = new byte[NET_RECVBUFFLEN];

        /// <summary>
        /// Output buffer reused by SendSerialPacket.
        /// </summary>
        byte[] SharedOutBuf = new byte[ VarParser.MAX_PACKETSIZE ];
    }
}

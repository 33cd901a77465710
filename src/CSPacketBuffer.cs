/*
 * Holds one byte buffer sized to VarParser.MAX_PACKETSIZE, plus a data-pair list and its current
 * end index. GetBuffer returns the same array on every call, so callers share and overwrite it.
 */
using LanvoTra;
using System.Collections.Generic;

public class CSPacketBuffer
{
	private byte[] _buffer_Max_PacketSize = new byte[VarParser.MAX_PACKETSIZE];

	private int _index_DataPair = 0;

	private List<VarDataPair> _list_DataPair = null;

	private List<CommandDataPair> _list_CommandDataPair = null;

	private int _index_DataPair_End = 64;

	public CSPacketBuffer()
	{
	}

	~CSPacketBuffer()
	{
	}

	public byte[] GetBuffer()
	{
		return this._buffer_Max_PacketSize;
	}

	public List<VarDataPair> GetList_DataPar(out int index_End)
	{
		index_End = this._index_DataPair;
		return this._list_DataPair;
	}
}

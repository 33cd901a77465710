/*
 * Pings the game server on a 300 s interval and counts each ping in the static _reqPingRef. Once
 * the count goes above 3 outside the editor, it disconnects, raises SYS_Connect_CloseServer and
 * stops the loop.
 */
using LanvoTra;
using System;
using UnityEngine;

public class CSPingGameServer : MonoBehaviour
{
	public static long _reqPingRef;

	private long _aID;

	private WaitForSeconds _delay;

	private bool _isUpdate = true;

	public CSPingGameServer()
	{
	}

	/// <summary>
	/// Adds value and clamps the result at 0, so a count of 2 with value -5 becomes 0.
	/// </summary>
	public static void SetReqPingRef(long value)
	{
		CSPingGameServer._reqPingRef = Math.Max(CSPingGameServer._reqPingRef + value, 0L);
	}

	private void Start()
	{
		this._aID = CSPlayer.Instance.GetAID();
		this._delay = new WaitForSeconds(300f);
		base.StartCoroutine(this.IEnumCheckPing());
	}

	private System.Collections.IEnumerator IEnumCheckPing()
	{
		// Because the loop also waits at its top, the first ping goes out 600 s after Start.
		yield return this._delay;
		while (this._isUpdate)
		{
			yield return this._delay;
			CSGameConnector.Instance.SendCommandOne(PacketCommandID.PingGameServer, VarOwnerType.CommandOwnerType, this._aID);
			CSPingGameServer._reqPingRef += 1L;
			if (CSPingGameServer._reqPingRef > 3L && !GlobalConfig.IsEditor())
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("Disconnect on ping " + CSPingGameServer._reqPingRef);
				}
				CSGameConnector.Instance.Disconnect();
				MsgSystem.Instance.OnMsg("SYS_Connect_CloseServer", new object[0]);
				this._isUpdate = false;
				yield break;
			}
			if (CSUtils.IsDebug())
			{
				Debug.Log("OnPingGameServer " + CSPingGameServer._reqPingRef);
			}
		}
		yield break;
	}
}

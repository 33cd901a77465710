/*
 * Runs a four-step sequence whose handlers InitHandler appends in order. Steps one and three send
 * their keys with the literal ID 91, and step two sends its key with the current leader ID from
 * CSPlayer. Step four only calls Close. Step one also sets BtnClickEnable to true.
 */
using UnityEngine;


public class Quest_10702_Fin : EventHandlerBase
{
	public Quest_10702_Fin () {}

	protected override void InitHandler()
	{
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_001));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_002));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_003));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_004));
	}

	void LINE_001 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10702_Fin : LINE_001");
		}

		long originID = 91;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10702_Fin1", originID);

		BtnClickEnable = true;
	}
	
	void LINE_002 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10702_Fin : LINE_002");
		}

		// The leader ID is fetched when this step runs, not stored from earlier.
		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10702_Fin2", originID);
	}

	void LINE_003 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10702_Fin : LINE_003");
		}

		long originID = 91;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10702_Fin3", originID);
	}
	void LINE_004 (int i)
	{
		Close ();
	}


}

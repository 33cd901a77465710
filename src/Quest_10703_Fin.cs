/*
 * Runs a four-step sequence whose handlers InitHandler appends in order. Steps one and three each
 * read the current leader ID from CSPlayer and send their QSYS_10703_Fin key with it. Step two
 * uses the literal ID 201, and step four only calls Close. BtnClickEnable is set to true in step
 * one only.
 */
using UnityEngine;


public class Quest_10703_Fin : EventHandlerBase
{
	public Quest_10703_Fin () {}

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
			Debug.Log("Quest_10703_Fin : LINE_001");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Fin1", originID);

		BtnClickEnable = true;
	}
	
	void LINE_002 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Fin : LINE_002");
		}

		// This is the only step in the sequence whose ID does not come from CSPlayer.
		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Fin2", originID);
	}

	void LINE_003 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Fin : LINE_003");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Fin3", originID);
	}
	void LINE_004 (int i)
	{
		Close ();
	}


}

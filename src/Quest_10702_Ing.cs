/*
 * Runs a three-step sequence. Step one sends QSYS_10702_Ing1 with the literal ID 91 and sets
 * BtnClickEnable. Step two sends its key with the leader ID that CSPlayer reports at that moment.
 * Step three only calls Close. Each message step logs its name when CSUtils.IsDebug() is true.
 */
using UnityEngine;


public class Quest_10702_Ing : EventHandlerBase
{
	public Quest_10702_Ing () {}

	protected override void InitHandler()
	{
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_001));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_002));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_003));
	}

	void LINE_001 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10702_Ing : LINE_001");
		}

		long originID = 91;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10702_Ing1", originID);
		
		BtnClickEnable = true;
	}
	
	void LINE_002 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10702_Ing : LINE_002");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10702_Ing2", originID);
	}

	void LINE_003 (int i)
	{
		Close ();
	}
}

/*
 * Runs a two-step sequence. Step one logs under CSUtils.IsDebug(), sends QSYS_10706_Ing1 with the
 * literal ID 220 and sets BtnClickEnable. Step two only calls Close.
 */
using UnityEngine;


public class Quest_10706_Ing : EventHandlerBase
{
	public Quest_10706_Ing () {}

	protected override void InitHandler()
	{
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_001));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_002));

	}

	void LINE_001 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10706_Ing : LINE_001");
		}

		long originID = 220;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10706_Ing1", originID);
		
		BtnClickEnable = true;
	}

	void LINE_002 (int i)
	{
		Close ();
	}
}

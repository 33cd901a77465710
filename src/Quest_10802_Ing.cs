/*
 * Registers three steps. Step 1 posts QSYS_10802_Ing1 with the leader id from CSPlayer and sets
 * BtnClickEnable, step 2 posts QSYS_10802_Ing2 with the literal 10718, and step 3 calls Close.
 */
using UnityEngine;

public class Quest_10802_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add(LINE_001);
		FunctionList.Add(LINE_002);
		FunctionList.Add(LINE_003);
	}

	void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10802_Ing : LINE_001");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10802_Ing1", playerID);

		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10802_Ing : LINE_002");

		long playerID = 10718L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10802_Ing2", playerID);
	}

	void LINE_003(int i)
	{
		Close();
	}
}

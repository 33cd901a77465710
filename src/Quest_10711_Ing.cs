/*
 * Registers four steps. Steps 1 and 3 post QSYS_10711_Ing1 and QSYS_10711_Ing3 with the literal 2,
 * step 2 posts QSYS_10711_Ing2 with the leader id from CSPlayer, and step 4 calls Close.
 */
using UnityEngine;

public class Quest_10711_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add(LINE_001);
		FunctionList.Add(LINE_002);
		FunctionList.Add(LINE_003);
		FunctionList.Add(LINE_004);
	}

	void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Ing : LINE_001");

		long playerID = 2L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Ing1", playerID);

		// Only step 1 sets BtnClickEnable, and it does so after its message is posted.
		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Ing : LINE_002");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Ing2", playerID);
	}

	void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Ing : LINE_003");

		long playerID = 2L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Ing3", playerID);
	}

	void LINE_004(int i)
	{
		Close();
	}
}

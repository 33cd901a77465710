/*
 * Registers three steps. The first posts QSYS_10709_Ing1 with the literal 161 and sets
 * BtnClickEnable, the second posts QSYS_10709_Ing2 with the leader id from CSPlayer, and the third
 * calls Close.
 */
using UnityEngine;

public class Quest_10709_Ing : EventHandlerBase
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
			Debug.Log("Quest_10709_Ing : LINE_001");

		long playerID = 161L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10709_Ing1", playerID);

		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10709_Ing : LINE_002");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10709_Ing2", playerID);
	}

	void LINE_003(int i)
	{
		Close();
	}
}

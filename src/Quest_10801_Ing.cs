/*
 * Registers four steps that use three call forms. Step 1 posts QSYS_10801_Ing1 through OnMsg with
 * no argument, step 2 posts through OnMsg with an object array holding the value from
 * CSPlayer.GetAID, step 3 posts through OnMsgSetCmd with the leader id, and step 4 calls Close.
 */
using UnityEngine;

public class Quest_10801_Ing : EventHandlerBase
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
			Debug.Log("Quest_10801_Ing : LINE_001");

		MsgSystem.Instance.OnMsg("QSYS_10801_Ing1");

		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Ing : LINE_002");

		long playerID = CSPlayer.Instance.GetAID();
		// Here the id is wrapped in an object array, the form this OnMsg call takes its arguments
		// in, unlike the single long given to OnMsgSetCmd in step 3.
		MsgSystem.Instance.OnMsg("QSYS_10801_Ing2", new object[] { playerID });
	}

	void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Ing : LINE_003");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Ing3", playerID);
	}

	void LINE_004(int i)
	{
		Close();
	}
}

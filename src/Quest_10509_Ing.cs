/*
 * Runs the in-progress dialogue for quest 10509 in four steps. Two messages carry the leader's
 * origin ID from CSPlayer, the first of which sets BtnClickEnable. A third message carries a fixed
 * ID, and a final step calls Close.
 */
using UnityEngine;

public class Quest_10509_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add(LINE_001);
		FunctionList.Add(LINE_002);
		FunctionList.Add(LINE_003);
		FunctionList.Add(LINE_004);
	}

	private void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10509_Ing : LINE_001");
		}
		// The leader ID is fetched again in LINE_002 rather than shared, so each step uses the
		// value current when it runs.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10509_Ing1", originID);
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10509_Ing : LINE_002");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10509_Ing2", originID);
	}

	private void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10509_Ing : LINE_003");
		}
		long originID = 10209L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10509_Ing3", originID);
	}

	private void LINE_004(int i)
	{
		Close();
	}
}

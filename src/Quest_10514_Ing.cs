/*
 * Runs the in-progress dialogue for quest 10514 in five steps. The first three messages share the
 * same fixed ID, and the first of them sets BtnClickEnable. The fourth carries the leader's origin
 * ID from CSPlayer, and the fifth step calls Close.
 */
using UnityEngine;

public class Quest_10514_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add(LINE_001);
		FunctionList.Add(LINE_002);
		FunctionList.Add(LINE_003);
		FunctionList.Add(LINE_004);
		FunctionList.Add(LINE_005);
	}

	private void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10514_Ing : LINE_001");
		}
		long originID = 30L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10514_Ing1", originID);
		// Only the first step enables clicks; the same ID is reused in the next two steps.
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10514_Ing : LINE_002");
		}
		long originID = 30L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10514_Ing2", originID);
	}

	private void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10514_Ing : LINE_003");
		}
		long originID = 30L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10514_Ing3", originID);
	}

	private void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10514_Ing : LINE_004");
		}
		// The leader ID is looked up when this step runs.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10514_Ing4", originID);
	}

	private void LINE_005(int i)
	{
		Close();
	}
}

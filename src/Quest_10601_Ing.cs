/*
 * Runs the in-progress dialogue for quest 10601 in six steps. Messages use the fixed ID 222 at
 * steps one and four, the leader's origin ID at step two, and the fixed ID 21 at steps three and
 * five. The first step sets BtnClickEnable, and the sixth calls Close.
 */
using UnityEngine;

public class Quest_10601_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add(LINE_001);
		FunctionList.Add(LINE_002);
		FunctionList.Add(LINE_003);
		FunctionList.Add(LINE_004);
		FunctionList.Add(LINE_005);
		FunctionList.Add(LINE_006);
	}

	private void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Ing : LINE_001");
		}
		long originID = 222L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Ing1", originID);
		// Set only in the first step.
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Ing : LINE_002");
		}
		// The only step here that reads the leader ID from CSPlayer, at the time it runs.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Ing2", originID);
	}

	private void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Ing : LINE_003");
		}
		long originID = 21L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Ing3", originID);
	}

	private void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Ing : LINE_004");
		}
		long originID = 222L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Ing4", originID);
	}

	private void LINE_005(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Ing : LINE_005");
		}
		long originID = 21L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Ing5", originID);
	}

	private void LINE_006(int i)
	{
		Close();
	}
}

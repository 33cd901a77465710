/*
 * Runs the in-progress dialogue for quest 10501 in four ordered steps. Three steps post keyed
 * messages through MsgSystem.OnMsgSetCmd: the first with a fixed ID, the next two with the
 * leader's origin ID from CSPlayer. The fourth calls Close.
 */
using UnityEngine;

public class Quest_10501_Ing : EventHandlerBase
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
			Debug.Log("Quest_10501_Ing : LINE_001");
		}
		long originID = 298L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Ing1", originID);
		// BtnClickEnable is set only here, in the first step.
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Ing : LINE_002");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Ing2", originID);
	}

	private void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Ing : LINE_003");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Ing3", originID);
	}

	private void LINE_004(int i)
	{
		Close();
	}
}

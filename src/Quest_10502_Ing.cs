/*
 * Runs the in-progress dialogue for quest 10502 in three steps. First comes a message with the
 * leader's origin ID, which also sets BtnClickEnable, then one with a fixed ID, then Close.
 */
using UnityEngine;

public class Quest_10502_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add(LINE_001);
		FunctionList.Add(LINE_002);
		FunctionList.Add(LINE_003);
	}

	private void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10502_Ing : LINE_001");
		}
		// Read from CSPlayer when the step runs, so it reflects the current leader.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10502_Ing1", originID);
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10502_Ing : LINE_002");
		}
		long originID = 10201L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10502_Ing2", originID);
	}

	private void LINE_003(int i)
	{
		Close();
	}
}

/*
 * Runs the in-progress dialogue for quest 10508 in three steps. First comes a message with a fixed
 * ID, which also sets BtnClickEnable, then one with the leader's origin ID, then Close.
 */
using UnityEngine;

public class Quest_10508_Ing : EventHandlerBase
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
			Debug.Log("Quest_10508_Ing : LINE_001");
		}
		long originID = 19L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10508_Ing1", originID);
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10508_Ing : LINE_002");
		}
		// Looked up when the step runs, not when the handler is set up.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10508_Ing2", originID);
	}

	private void LINE_003(int i)
	{
		Close();
	}
}

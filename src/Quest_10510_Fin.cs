/*
 * Runs the finishing dialogue for quest 10510 in three steps. First comes a message with a fixed
 * ID, which also sets BtnClickEnable, then one with the leader's origin ID, then Close.
 */
using UnityEngine;

public class Quest_10510_Fin : EventHandlerBase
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
			Debug.Log("Quest_10510_Fin : LINE_001");
		}
		long originID = 275L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10510_Fin1", originID);
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10510_Fin : LINE_002");
		}
		// Read from CSPlayer at the moment this step runs.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10510_Fin2", originID);
	}

	private void LINE_003(int i)
	{
		Close();
	}
}

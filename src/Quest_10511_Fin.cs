/*
 * Runs the finishing dialogue for quest 10511 in three steps. First comes a message with a fixed
 * ID, which also sets BtnClickEnable, then one with the leader's origin ID, then Close.
 */
using UnityEngine;

public class Quest_10511_Fin : EventHandlerBase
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
			Debug.Log("Quest_10511_Fin : LINE_001");
		}
		long originID = 236L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10511_Fin1", originID);
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10511_Fin : LINE_002");
		}
		// Read from CSPlayer when this step runs, so it reflects the current leader.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10511_Fin2", originID);
	}

	private void LINE_003(int i)
	{
		Close();
	}
}

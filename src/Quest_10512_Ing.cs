/*
 * Runs a one-message dialogue for quest 10512. The leader's origin ID is sent with the message,
 * BtnClickEnable is set, and the next step closes.
 */
using UnityEngine;

public class Quest_10512_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add(LINE_001);
		FunctionList.Add(LINE_002);
	}

	private void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10512_Ing : LINE_001");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10512_Ing1", originID);
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		Close();
	}
}

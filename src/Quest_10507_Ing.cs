/*
 * Runs a one-message dialogue for quest 10507: a fixed-ID message that also sets BtnClickEnable,
 * then Close.
 */
using UnityEngine;

public class Quest_10507_Ing : EventHandlerBase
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
			Debug.Log("Quest_10507_Ing : LINE_001");
		}
		long originID = 15L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10507_Ing1", originID);
		// Set in the only message step.
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		Close();
	}
}

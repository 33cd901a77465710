/*
 * Runs the in-progress dialogue for quest 10513 in six steps. The first message carries the
 * leader's origin ID and sets BtnClickEnable. The next four carry fixed IDs, one per step, and the
 * sixth step calls Close.
 */
using UnityEngine;

public class Quest_10513_Ing : EventHandlerBase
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
			Debug.Log("Quest_10513_Ing : LINE_001");
		}
		// Read from CSPlayer when this step runs, not at InitHandler time.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Ing1", originID);
		// Set only here; later steps leave it as it is.
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10513_Ing : LINE_002");
		}
		long originID = 233L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Ing2", originID);
	}

	private void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10513_Ing : LINE_003");
		}
		long originID = 8L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Ing3", originID);
	}

	private void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10513_Ing : LINE_004");
		}
		long originID = 30L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Ing4", originID);
	}

	private void LINE_005(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10513_Ing : LINE_005");
		}
		long originID = 48L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Ing5", originID);
	}

	private void LINE_006(int i)
	{
		Close();
	}
}

/*
 * Runs the finishing dialogue for quest 10513 in six steps. Five messages are posted through
 * MsgSystem.OnMsgSetCmd, four with fixed IDs and the fourth with the leader's origin ID from
 * CSPlayer. The first step also sets BtnClickEnable, and the sixth calls Close. The fixed IDs here
 * partly repeat those in the in-progress handler for the same quest.
 */
using UnityEngine;

public class Quest_10513_Fin : EventHandlerBase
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
			Debug.Log("Quest_10513_Fin : LINE_001");
		}
		long originID = 233L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Fin1", originID);
		// Only this first step sets BtnClickEnable.
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10513_Fin : LINE_002");
		}
		long originID = 8L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Fin2", originID);
	}

	private void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10513_Fin : LINE_003");
		}
		long originID = 48L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Fin3", originID);
	}

	private void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10513_Fin : LINE_004");
		}
		// The only step here that reads the leader ID, fetched when it runs.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Fin4", originID);
	}

	private void LINE_005(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10513_Fin : LINE_005");
		}
		long originID = 21L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10513_Fin5", originID);
	}

	private void LINE_006(int i)
	{
		Close();
	}
}

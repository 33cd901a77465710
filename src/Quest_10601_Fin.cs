/*
 * Plays a ten-message finishing dialogue for quest 10601 that alternates between two IDs. Odd
 * steps post their message with the fixed ID 222, and even steps use the leader's origin ID read
 * from CSPlayer when each step runs. The first step also sets BtnClickEnable, and the eleventh
 * calls Close. Adding or removing a step in the middle shifts this odd/even pattern, so the ID
 * choices must move with the message keys.
 */
using UnityEngine;

public class Quest_10601_Fin : EventHandlerBase
{
	/// <summary>
	/// Steps are appended in key order Fin1 to Fin10, with the Close step last so every message is
	/// posted before the handler closes.
	/// </summary>
	protected override void InitHandler()
	{
		FunctionList.Add(LINE_001);
		FunctionList.Add(LINE_002);
		FunctionList.Add(LINE_003);
		FunctionList.Add(LINE_004);
		FunctionList.Add(LINE_005);
		FunctionList.Add(LINE_006);
		FunctionList.Add(LINE_007);
		FunctionList.Add(LINE_008);
		FunctionList.Add(LINE_009);
		FunctionList.Add(LINE_010);
		FunctionList.Add(LINE_011);
	}

	private void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_001");
		}
		long originID = 222L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin1", originID);
		// Only this first step sets BtnClickEnable.
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_002");
		}
		// Each even step fetches the leader ID afresh rather than caching it, so a leader change
		// between steps is reflected.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin2", originID);
	}

	private void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_003");
		}
		long originID = 222L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin3", originID);
	}

	private void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_004");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin4", originID);
	}

	private void LINE_005(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_005");
		}
		long originID = 222L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin5", originID);
	}

	private void LINE_006(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_006");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin6", originID);
	}

	private void LINE_007(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_007");
		}
		long originID = 222L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin7", originID);
	}

	private void LINE_008(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_008");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin8", originID);
	}

	private void LINE_009(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_009");
		}
		long originID = 222L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin9", originID);
	}

	private void LINE_010(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10601_Fin : LINE_010");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10601_Fin10", originID);
	}

	private void LINE_011(int i)
	{
		Close();
	}
}

/*
 * Plays a closing dialogue for quest 10501 as a chain of steps run through EventHandlerBase.
 * InitHandler appends eleven step methods to FunctionList, and each of the first ten posts one
 * keyed message through MsgSystem. Most pair the message with an ID: either the party leader's
 * origin ID, read from CSPlayer when the step runs, or a fixed number. The first step also sets
 * BtnClickEnable, and the eleventh calls Close, so the Add order is the order of the messages.
 */
using UnityEngine;

public class Quest_10501_Fin : EventHandlerBase
{
	/// <summary>
	/// The Add order sets the step order: message keys Fin1 to Fin10 are added in sequence, and
	/// LINE_011 comes last so Close runs only after every message step.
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
			Debug.Log("Quest_10501_Fin : LINE_001");
		}
		// The leader ID is looked up when this step runs, not when InitHandler builds the list.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Fin1", originID);
		// Only this first step sets BtnClickEnable; no later step changes it.
		BtnClickEnable = true;
	}

	private void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Fin : LINE_002");
		}
		long originID = 21L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Fin2", originID);
	}

	private void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Fin : LINE_003");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Fin3", originID);
	}

	private void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Fin : LINE_004");
		}
		long originID = 21L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Fin4", originID);
	}

	private void LINE_005(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Fin : LINE_005");
		}
		long originID = 20L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Fin5", originID);
	}

	private void LINE_006(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Fin : LINE_006");
		}
		long originID = 17L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Fin6", originID);
	}

	private void LINE_007(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Fin : LINE_007");
		}
		long originID = 21L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Fin7", originID);
	}

	private void LINE_008(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Fin : LINE_008");
		}
		long originID = 21L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Fin8", originID);
	}

	private void LINE_009(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Fin : LINE_009");
		}
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10501_Fin9", originID);
	}

	private void LINE_010(int i)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("Quest_10501_Fin : LINE_010");
		}
		// Unlike the other steps, this one calls OnMsg with no origin ID, so the tenth message is
		// posted without one.
		MsgSystem.Instance.OnMsg("QSYS_10501_Fin10");
	}

	private void LINE_011(int i)
	{
		Close();
	}
}

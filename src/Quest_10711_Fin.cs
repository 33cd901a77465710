/*
 * Registers eight steps. Seven post QSYS_10711_Fin keys through MsgSystem.OnMsgSetCmd, alternating
 * between the literal 2 on odd steps and the leader id from CSPlayer on even steps, and the eighth
 * calls Close. BtnClickEnable is set once, in the first step.
 */
using UnityEngine;

public class Quest_10711_Fin : EventHandlerBase
{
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
	}

	void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Fin : LINE_001");

		long playerID = 2L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Fin1", playerID);

		// The flag is set after the first message is posted; no later step sets or clears it.
		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Fin : LINE_002");

		// The id is fetched again in each even step rather than cached, so steps 2, 4 and 6 each
		// query CSPlayer at the moment they run.
		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Fin2", playerID);
	}

	void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Fin : LINE_003");

		long playerID = 2L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Fin3", playerID);
	}

	void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Fin : LINE_004");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Fin4", playerID);
	}

	void LINE_005(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Fin : LINE_005");

		long playerID = 2L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Fin5", playerID);
	}

	void LINE_006(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Fin : LINE_006");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Fin6", playerID);
	}

	void LINE_007(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10711_Fin : LINE_007");

		long playerID = 2L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10711_Fin7", playerID);
	}

	void LINE_008(int i)
	{
		// The closing step writes no debug log and posts no message.
		Close();
	}
}

/*
 * Registers ten steps in FunctionList. Nine of them each post one QSYS_10707_Fin key through
 * MsgSystem.OnMsgSetCmd with a numeric id, and the tenth calls Close. Odd steps 1 to 9 pass the
 * literal 227. Steps 2 and 4 pass the leader id read from CSPlayer, and steps 6 and 8 pass the
 * literal 91.
 */
using UnityEngine;

public class Quest_10707_Fin : EventHandlerBase
{
	protected override void InitHandler()
	{
		// Each Add appends, so the order of these calls fixes each step's position in
		// FunctionList, and inserting or removing one shifts every later step.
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
	}

	void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10707_Fin : LINE_001");

		long playerID = 227L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10707_Fin1", playerID);

		// Only this first step sets BtnClickEnable, after its message is posted; no later step
		// touches the flag.
		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10707_Fin : LINE_002");

		// The id is read when this step runs, so a leader change before step 4 changes the id that
		// step 4 passes.
		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10707_Fin2", playerID);
	}

	void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10707_Fin : LINE_003");

		long playerID = 227L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10707_Fin3", playerID);
	}

	void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10707_Fin : LINE_004");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10707_Fin4", playerID);
	}

	void LINE_005(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10707_Fin : LINE_005");

		long playerID = 227L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10707_Fin5", playerID);
	}

	void LINE_006(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10707_Fin : LINE_006");

		long playerID = 91L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10707_Fin6", playerID);
	}

	void LINE_007(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10707_Fin : LINE_007");

		long playerID = 227L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10707_Fin7", playerID);
	}

	void LINE_008(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10707_Fin : LINE_008");

		long playerID = 91L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10707_Fin8", playerID);
	}

	void LINE_009(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10707_Fin : LINE_009");

		long playerID = 227L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10707_Fin9", playerID);
	}

	void LINE_010(int i)
	{
		Close();
	}
}

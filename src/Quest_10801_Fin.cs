/*
 * Registers nineteen steps. Eighteen post QSYS_10801_Fin keys 1 to 18 through
 * MsgSystem.OnMsgSetCmd, and the nineteenth calls Close. Odd steps pass the leader id from
 * CSPlayer and even steps pass the literal 308, so the two ids alternate strictly from step 1 to
 * step 18. Only step 1 sets BtnClickEnable.
 */
using UnityEngine;

public class Quest_10801_Fin : EventHandlerBase
{
	protected override void InitHandler()
	{
		// The steps go into FunctionList in numeric order. Because each message key ends in its
		// step number, a step added out of order would post its key at a different position than
		// its name suggests.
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
		FunctionList.Add(LINE_012);
		FunctionList.Add(LINE_013);
		FunctionList.Add(LINE_014);
		FunctionList.Add(LINE_015);
		FunctionList.Add(LINE_016);
		FunctionList.Add(LINE_017);
		FunctionList.Add(LINE_018);
		FunctionList.Add(LINE_019);
	}

	void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_001");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		// The leader id is read before the first message is posted, and the flag is enabled only
		// after that post.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin1", playerID);

		// No later step in this handler sets or clears BtnClickEnable.
		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_002");

		// Even steps pass 308 as a literal instead of querying CSPlayer; the same value recurs in
		// steps 4 through 18, so changing it means editing every even step.
		long playerID = 308L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin2", playerID);
	}

	void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_003");

		// Each odd step calls GetLeaderOriginID again, so the id it passes reflects CSPlayer at
		// the time that step runs, not at step 1.
		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin3", playerID);
	}

	void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_004");

		long playerID = 308L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin4", playerID);
	}

	void LINE_005(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_005");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin5", playerID);
	}

	void LINE_006(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_006");

		long playerID = 308L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin6", playerID);
	}

	void LINE_007(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_007");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin7", playerID);
	}

	void LINE_008(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_008");

		long playerID = 308L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin8", playerID);
	}

	void LINE_009(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_009");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin9", playerID);
	}

	void LINE_010(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_010");

		long playerID = 308L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin10", playerID);
	}

	void LINE_011(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_011");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin11", playerID);
	}

	void LINE_012(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_012");

		long playerID = 308L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin12", playerID);
	}

	void LINE_013(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_013");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin13", playerID);
	}

	void LINE_014(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_014");

		long playerID = 308L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin14", playerID);
	}

	void LINE_015(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_015");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin15", playerID);
	}

	void LINE_016(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_016");

		long playerID = 308L;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin16", playerID);
	}

	void LINE_017(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_017");

		long playerID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin17", playerID);
	}

	void LINE_018(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10801_Fin : LINE_0018");

		long playerID = 308L;
		// This is the last message step; its key suffix 18 matches the method number.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10801_Fin18", playerID);
	}

	void LINE_019(int i)
	{
		// Close is registered last, after the eighteen message steps, and writes no debug log.
		Close();
	}
}

/*
 * Runs a twelve-step message sequence whose handlers InitHandler appends in order. Steps one,
 * three and five send their keys with the literal ID 91, and steps six, eight and ten use 227.
 * Steps two, four, seven, nine and eleven each read the current leader ID from CSPlayer. Every
 * message step logs its name when CSUtils.IsDebug() is true. Step one also sets BtnClickEnable,
 * and step twelve only calls Close.
 */
using UnityEngine;


public class Quest_10704_Fin : EventHandlerBase
{
	public Quest_10704_Fin () {}

	/// <summary>
	/// The handler order here is the step order. Each LINE_0nn method sends the key ending in the
	/// same number nn, so reordering these Add calls would break that match.
	/// </summary>
	protected override void InitHandler()
	{
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_001));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_002));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_003));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_004));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_005));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_006));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_007));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_008));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_009));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_010));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_011));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_012));
	}

	void LINE_001 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_001");
		}

		long originID = 91;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin1", originID);
		
		// This is the only assignment to BtnClickEnable in this class.
		BtnClickEnable = true;
	}

	void LINE_002 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_002");
		}

		// The leader ID is re-read in every step that uses it, so each message gets the leader
		// current at that step.
		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin2", originID);
	}

	void LINE_003 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_003");
		}

		long originID = 91;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin3", originID);
	}

	void LINE_004 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_004");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin4", originID);
	}
	void LINE_005 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_005");
		}

		long originID = 91;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin5", originID);
	}
	void LINE_006 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_006");
		}

		// From this step on, the non-leader steps switch from 91 to 227. Steps 6, 8 and 10 each
		// hold their own copy of the literal.
		long originID = 227;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin6", originID);
	}
	void LINE_007 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_007");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin7", originID);
	}
	void LINE_008 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_008");
		}

		long originID = 227;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin8", originID);

	}
	void LINE_009 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_009");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin9", originID);
	}
	void LINE_010 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_010");
		}

		long originID = 227;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin10", originID);
	}
	void LINE_011 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Fin : LINE_011");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Fin11", originID);
	}

	/// <summary>
	/// The last handler sends no message and only calls Close after step 11.
	/// </summary>
	void LINE_012 (int i)
	{
		Close ();
	}

}

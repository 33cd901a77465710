/*
 * Runs a twenty-step scripted message sequence. InitHandler appends one handler per step to the
 * inherited FunctionList. Steps one to nineteen each write a debug log line when CSUtils.IsDebug()
 * is true, then send MsgSystem a message key whose suffix matches the step number. Step one calls
 * OnMsg with the key alone. The other message steps call OnMsgSetCmd with an ID that is either
 * read from CSPlayer's current leader or written into the method as a literal. Step one also sets
 * the inherited BtnClickEnable flag, and the twentieth handler only calls Close.
 */
using UnityEngine;


public class Quest_10701_Ing : EventHandlerBase
{
	public Quest_10701_Ing () {}

	/// <summary>
	/// The Add calls put LINE_001 first in FunctionList and LINE_020 last. Inserting, removing or
	/// reordering an entry moves every later handler to a new position. The QSYS key suffixes
	/// inside the handlers follow this same numbering, so keep the two aligned when editing.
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

		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_013));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_014));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_015));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_016));

		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_017));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_018));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_019));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_020));
	}

	/// <summary>
	/// This is the only step in this class that calls OnMsg instead of OnMsgSetCmd, so no ID goes
	/// with the first message.
	/// </summary>
	void LINE_001 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_001");
		}

		MsgSystem.Instance.OnMsg("QSYS_10701_Ing1");

		// BtnClickEnable is set after the first message is sent. No other method in this class
		// assigns it, so it stays true for the remaining steps as far as this class is concerned.
		BtnClickEnable = true;
	}

	void LINE_002 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_002");
		}

		// The leader ID is read at the moment the step runs, not cached. Steps 2, 5, 6, 17 and 19
		// each call GetLeaderOriginID separately, so each one uses whatever leader CSPlayer
		// reports at that time.
		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing2", originID);
	}

	void LINE_003 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_003");
		}

		// Literal IDs do not depend on player state. The value 200 recurs in steps 3, 7, 9, 12 and
		// 18, each as its own local literal, so changing it here leaves the other steps unchanged.
		long originID = 200;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing3", originID);
	}

	void LINE_004 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_04");
		}

		// The value 26 is also passed by steps 8 and 14. Each copy is separate.
		long originID = 26;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing4", originID);
	}

	void LINE_005 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_005");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing5", originID);
	}

	void LINE_006 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_006");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing6", originID);
	}

	void LINE_007 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_07");
		}

		long originID = 200;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing7", originID);
	}

	void LINE_008 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_08");
		}

		long originID = 26;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing8", originID);
	}

	void LINE_009 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_09");
		}

		long originID = 200;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing9", originID);
	}

	void LINE_010 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_10");
		}

		// 227 is passed again by step 16. The value 2 is passed by steps 11, 13 and 15.
		long originID = 227;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing10", originID);
	}

	void LINE_011 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_11");
		}

		long originID = 2;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing11", originID);
	}

	void LINE_012 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_12");
		}

		long originID = 200;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing12", originID);
	}

	void LINE_013 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_13");
		}

		long originID = 2;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing13", originID);
	}

	void LINE_014 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_14");
		}

		long originID = 26;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing14", originID);
	}

	void LINE_015 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_15");
		}

		long originID = 2;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing15", originID);
	}

	void LINE_016 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_16");
		}

		long originID = 227;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing16", originID);
	}

	void LINE_017 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_17");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing17", originID);
	}

	void LINE_018 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_18");
		}

		long originID = 200;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing18", originID);
	}

	void LINE_019 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10701_Ing : LINE_19");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Ing19", originID);
	}

	/// <summary>
	/// The last handler sends no message and writes no debug log. It only calls Close once step 19
	/// has been handled.
	/// </summary>
	void LINE_020 (int i)
	{
		Close ();
	}
}

/*
 * Runs a nineteen-step message sequence. InitHandler appends the handlers in order, and each of
 * the first eighteen logs its name when CSUtils.IsDebug() is true, then calls OnMsgSetCmd with the
 * key matching its step number. Every odd step from one to seventeen passes the literal 201. Steps
 * 2, 4, 8, 10, 12 and 14 pass 14505, while steps 6, 16 and 18 pass the leader ID read from
 * CSPlayer. Step one also sets BtnClickEnable, and step nineteen only calls Close.
 */
using UnityEngine;


public class Quest_10703_Ing : EventHandlerBase
{
	public Quest_10703_Ing () {}

	/// <summary>
	/// FunctionList position follows this Add order, and the QSYS_10703_Ing key suffixes in the
	/// handlers follow the same numbering. Adding a step in the middle means renumbering the later
	/// keys so they still match.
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
		
	}
	void LINE_001 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_001");
		}

		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing1", originID);

		// BtnClickEnable is assigned only here in this class and is not reset by any later step.
		BtnClickEnable = true;

	}
	void LINE_002 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_002");
		}

		// The literal 14505 is repeated as a separate local in steps 4, 8, 10, 12 and 14. Changing
		// one copy does not change the others.
		long originID = 14505;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing2", originID);
	}
	
	void LINE_003 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_003");
		}

		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing3", originID);
	}

	void LINE_004 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_004");
		}

		long originID = 14505;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing4", originID);
	}
	void LINE_005 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_005");
		}

		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing5", originID);
	}

	
	void LINE_006 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_006");
		}

		// This is the first step to use the player's leader instead of a literal. It breaks the
		// 201/14505 alternation that steps 1 to 5 follow.
		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing6", originID);
	}
	
	void LINE_007 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_007");
		}

		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing7", originID);
	}
	
	void LINE_008 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_008");
		}

		long originID = 14505;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing8", originID);
	}
	void LINE_009 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_009");
		}

		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing9", originID);
	}

	void LINE_010 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_010");
		}

		long originID = 14505;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing10", originID);
	}

	void LINE_011 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_011");
		}

		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing11", originID);
	}

	void LINE_012 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_012");
		}

		long originID = 14505;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing12", originID);
	}

	void LINE_013 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_013");
		}

		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing13", originID);
	}
	
	void LINE_014 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_014");
		}

		long originID = 14505;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing14", originID);
	}

	void LINE_015 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_015");
		}

		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing15", originID);
	}

	void LINE_016 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_016");
		}

		// The leader ID is fetched again rather than reused from step 6, so a leader change
		// between these steps shows up here.
		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing16", originID);
	}

	void LINE_017 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_017");
		}

		long originID = 201;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing17", originID);
	}

	void LINE_018 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10703_Ing : LINE_018");
		}

		// Step 18 also passes the live leader ID. It is the last step that sends a message before
		// the sequence calls Close.
		long originID = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10703_Ing18", originID);
	}
	/// <summary>
	/// The final handler sends no message and writes no debug log. It only calls Close.
	/// </summary>
	void LINE_019 (int i)
	{
		Close ();
	}
}

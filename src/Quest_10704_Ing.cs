/*
 * Runs a five-step sequence. Steps one and three send their QSYS_10704_Ing keys with the literal
 * ID 91, and steps two and four send theirs with the leader ID that CSPlayer reports when each
 * step runs. Step five only calls Close. Step one sets BtnClickEnable to true and logs under
 * CSUtils.IsDebug(), as do the other message steps.
 */
using UnityEngine;


public class Quest_10704_Ing : EventHandlerBase
{
	public Quest_10704_Ing () {}

	protected override void InitHandler()
	{
		// The handlers are appended in step order. The keys inside LINE_001 to LINE_004 end in the
		// matching step number, so any reordering must keep those keys aligned.
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_001));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_002));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_003));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_004));
		FunctionList.Add(new EventHandlerBase.FNHandler(LINE_005));
	}

	void LINE_001 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Ing : LINE_001");
		}

		long originID = 91;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Ing1", originID);
		
		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Ing : LINE_002");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Ing2", originID);
	}

	void LINE_003 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Ing : LINE_003");
		}

		long originID = 91;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Ing3", originID);
	}

	void LINE_004 (int i)
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log("Quest_10704_Ing : LINE_004");
		}

		long originID = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10704_Ing4", originID);
	}
	/// <summary>
	/// The fifth handler sends no message and only calls Close.
	/// </summary>
	void LINE_005 (int i)
	{
		Close ();
	}
}

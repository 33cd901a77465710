/*
 * Registers fourteen steps. Thirteen each post one QSYS_10708_Ing key through
 * MsgSystem.OnMsgSetCmd with a literal number, and the fourteenth calls Close. No step reads
 * player state: odd steps 1 to 11 pass 2, steps 2, 4, 8 and 12 pass 200, and steps 6, 10 and 13
 * pass 26.
 */
using UnityEngine;

public class Quest_10708_Ing : EventHandlerBase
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
		FunctionList.Add(LINE_009);
		FunctionList.Add(LINE_010);
		FunctionList.Add(LINE_011);
		FunctionList.Add(LINE_012);
		FunctionList.Add(LINE_013);
		FunctionList.Add(LINE_014);
	}

	void LINE_001(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_001");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing1", 2L);

		// BtnClickEnable is set only here, once the first message has gone out.
		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_002");

		// The numbers go straight in as the second argument with no local variable; 2, 200 and 26
		// recur across steps, so changing one value means editing every step that uses it.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing2", 200L);
	}

	void LINE_003(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_003");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing3", 2L);
	}

	void LINE_004(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_004");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing4", 200L);
	}

	void LINE_005(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_005");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing5", 2L);
	}

	void LINE_006(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_006");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing6", 26L);
	}

	void LINE_007(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_007");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing7", 2L);
	}

	void LINE_008(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_008");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing8", 200L);
	}

	void LINE_009(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_009");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing9", 2L);
	}

	void LINE_010(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_010");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing10", 26L);
	}

	void LINE_011(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_011");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing11", 2L);
	}

	void LINE_012(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_012");

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing12", 200L);
	}

	void LINE_013(int i)
	{
		if (CSUtils.IsDebug())
			Debug.Log("Quest_10708_Ing : LINE_013");

		// Step 13 breaks the alternation: it passes 26 right after step 12's 200, with no step
		// passing 2 between them.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10708_Ing13", 26L);
	}

	void LINE_014(int i)
	{
		// Close is the last registered entry, so it runs after all thirteen messages if the steps
		// are invoked in list order.
		Close();
	}
}

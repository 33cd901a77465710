/*
 * Runs a sixteen-step message sequence. LINE_001 to LINE_015 each send one key through OnMsgSetCmd
 * with a target ID, and LINE_016 calls Close(). The targets come from five literals and one
 * lookup: 274 on LINE_001, LINE_003 and LINE_005; 154 on LINE_002, LINE_004, LINE_006, LINE_007,
 * LINE_009 and LINE_011; 60 on LINE_008, LINE_010 and LINE_012; 167 on LINE_013; 177 on LINE_014;
 * and GetLeaderOriginID()'s result on LINE_015. InitHandler adds all sixteen in numeric order, and
 * each key ends in its method number, so LINE_012 sends QSYS_10018_Ing12.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10018_Ing : EventHandlerBase
{
	//============================
	//<T>초기화</T>
	//============================
	protected override void InitHandler()
	{
		//---대사---
		//============================
		//<T>이동</T>
		//============================
		FunctionList.Add (LINE_001);
		
		//============================
		//<T>퀘스트 완료 대화</T>
		//============================
		FunctionList.Add (LINE_002);
		
		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_003);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_004);
		
		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_005);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_006);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_007);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_008);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_009);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_010);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_011);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_012);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_013);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_014);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_015);

		//============================
		//<T>대사 종료</T>
		//============================
		FunctionList.Add (LINE_016);
		
	}
	
	
	//============================
	//<T>결 이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		// Only this first step sets BtnClickEnable; the other fourteen message steps leave it as
		// it is.
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_001");


		// 274 is a literal in LINE_001, LINE_003 and LINE_005; a change to that ID must be made in
		// all three.
		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing1",TARGET);
		BtnClickEnable = true;
	}
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_002");

		
		// 154 appears in six steps. It alternates with 274 up to LINE_006 and with 60 from
		// LINE_008 to LINE_012.
		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing2",TARGET);
	}
	
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_003(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_003");

		
		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing3",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_004(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_004");

		
		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing4",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_005(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_005");


		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing5",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_006(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_006");


		// LINE_006 ends the 274/154 alternation; 274 is not used again after LINE_005.
		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing6",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_007(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_007");


		// LINE_007 repeats LINE_006's ID 154, the only place where two steps in a row share a
		// literal target. This shifts the alternation so that 154 falls on odd-numbered steps
		// afterwards.
		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing7",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_008(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_008");



		// This is the first use of 60 in the handler; it then alternates with 154 through
		// LINE_012.
		var TARGET = 60;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing8",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_009(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_009");


		var TARGET = 154;
		// 154 here falls between two 60 steps, LINE_008 and LINE_010.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing9",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_010(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_010");


		var TARGET = 60;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing10",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_011(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_011");


		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing11",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_012(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_012");


		var TARGET = 60;
		// This is the last use of 60, ending the 60/154 alternation that began at LINE_008.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing12",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_013(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_013");


		// From here the targets no longer alternate: 167, then 177, then the lookup in LINE_015.
		var TARGET = 167;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing13",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_014(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_014");


		var TARGET = 177;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing14",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_015(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Ing : LINE_015");


		// This is the only lookup in the handler; all earlier steps pass literal IDs.
		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Ing15",TARGET);
	}

	
	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_016(int i)
	{
		// Close() is reached through the sixteenth list entry, after all fifteen message steps.
		Close();
	}
	
}

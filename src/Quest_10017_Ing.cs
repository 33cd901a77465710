/*
 * Runs a seven-step message sequence over three fixed IDs. LINE_001, LINE_003 and LINE_006 use
 * 154, LINE_002 and LINE_005 use 274, LINE_004 uses 167, and LINE_007 calls Close(). No step uses
 * GetLeaderOriginID(). InitHandler registers the methods in numeric order, and each key ends in
 * its method number, so LINE_006 sends QSYS_10017_Ing6. Only LINE_001 sets BtnClickEnable.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10017_Ing : EventHandlerBase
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

		// LINE_004 and LINE_005 are registered between LINE_003 and LINE_006 like the others,
		// which keeps FunctionList in numeric order.
		FunctionList.Add (LINE_004);

		FunctionList.Add (LINE_005);

		//============================
		//<T>대사</T>
		//============================
		FunctionList.Add (LINE_006);

		//============================
		//<T>대사 종료</T>
		//============================
		FunctionList.Add (LINE_007);
		
		
	}
	
	
	//============================
	//<T>결 이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Ing : LINE_001");


		// 154 appears as a literal in three steps; a change to it must be repeated in LINE_003 and
		// LINE_006.
		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Ing1",TARGET);
		BtnClickEnable = true;
	}
	
	//============================
	//<T>결 이동</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Ing : LINE_002");
		
		
		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Ing2",TARGET);

	}
	
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_003(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Ing : LINE_003");

		
		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Ing3",TARGET);
	}


	//============================
	//<T>대화</T>
	//============================ 
	void LINE_004(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Ing : LINE_004");

		
		// This is the only step in the handler that uses 167.
		var TARGET = 167;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Ing4",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_005(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Ing : LINE_005");
				
		// This is the second use of 274, after LINE_002.
		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Ing5",TARGET);
	}
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_006(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Ing : LINE_006");
		
		// This is the last message step; the next list entry, LINE_007, calls Close().
		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Ing6",TARGET);
	}

	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_007(int i)
	{
		Close();
	}
	
}

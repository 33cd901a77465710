/*
 * Runs a four-step message sequence with alternating targets. LINE_001 and LINE_003 send with the
 * fixed ID 274, LINE_002 sends with GetLeaderOriginID()'s result, and LINE_004 calls Close(). Only
 * LINE_001 sets BtnClickEnable. The Add order in InitHandler matches the key numbering, so the
 * third entry, LINE_003, sends QSYS_10016_Fin3.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10016_Fin : EventHandlerBase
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
		//<T>대사 종료</T>
		//============================
		FunctionList.Add (LINE_004);
		
		
	}
	
	
	//============================
	//<T>이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10016_Fin : LINE_001");

		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10016_Fin1",TARGET);
		BtnClickEnable = true;
	}
	
	
	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10016_Fin : LINE_002");

		// The middle step switches to GetLeaderOriginID()'s result, between two steps addressed to
		// 274.
		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10016_Fin2", TARGET);
	}
	
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_003(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10016_Fin : LINE_003");
		// This is the same fixed ID as in LINE_001; if 274 changes, change both.
		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10016_Fin3", TARGET);
	}

	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_004(int i)
	{
		Close();
	}
	
}

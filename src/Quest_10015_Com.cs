/*
 * Runs a three-step message sequence through FunctionList. LINE_001 sends QSYS_10015_Com1 with
 * GetLeaderOriginID()'s result and sets BtnClickEnable, LINE_002 sends QSYS_10015_Com2 with the
 * fixed ID 177, and LINE_003 calls Close(). Only the first step touches BtnClickEnable.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10015_Com : EventHandlerBase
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
		//<T>대사 종료</T>
		//============================
		FunctionList.Add (LINE_003);
		
		
	}
	
	
	//============================
	//<T>이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10015_Com : LINE_001");
		
		var LEADER = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10015_Com1", LEADER);
		BtnClickEnable = true;
	}
	
	
	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10015_Com : LINE_002");

		// LINE_002 passes the literal 177 instead of the lookup used in LINE_001, and leaves
		// BtnClickEnable as LINE_001 set it.
		var TARGET = 177;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10015_Com2", TARGET);

	}
	
	
	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_003(int i)
	{
		Close();
	}
	
}

/*
 * Runs a three-step message sequence. LINE_001 sends QSYS_10015_Fin1 with the fixed ID 167 and
 * sets BtnClickEnable, LINE_002 sends QSYS_10015_Fin2 with GetLeaderOriginID()'s result, and
 * LINE_003 calls Close(). The order of the FunctionList.Add calls in InitHandler fixes which
 * method sits at which list position.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10015_Fin : EventHandlerBase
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
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10015_Fin : LINE_001");

		// The ID 167 is passed inline here, whereas the other steps store their target in a local
		// first; the effect is the same.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10015_Fin1", 167);
		BtnClickEnable = true;
	}
	
	
	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10015_Fin : LINE_002");

		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10015_Fin2", TARGET);
	}
	
	
	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_003(int i)
	{
		Close();
	}
	
}

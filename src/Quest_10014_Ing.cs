/*
 * Runs a three-step message sequence. InitHandler adds LINE_001, LINE_002 and LINE_003 to
 * FunctionList in that order. The first two each send one message key to MsgSystem with
 * GetLeaderOriginID()'s result and set BtnClickEnable, and the last calls Close(). Each key ends
 * in the number of the method that sends it, so LINE_002 sends QSYS_10014_Ing2.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10014_Ing : EventHandlerBase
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
			Debug.Log("Quest_10014_Ing : LINE_001");

		var LEADER = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10014_Ing1", LEADER);
		BtnClickEnable = true;
	}


	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10014_Ing : LINE_002");

		var LEADER = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10014_Ing2", LEADER);
		// LINE_002 also sets BtnClickEnable, matching LINE_001; in the other handlers only the
		// first step does.
		BtnClickEnable = true;
	}


	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_003(int i)
	{
		Close();
	}
	
}

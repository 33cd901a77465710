/*
 * Runs a four-step message sequence that switches between two IDs. LINE_001 and LINE_003 send
 * their keys with GetLeaderOriginID()'s result, LINE_002 sends with the fixed ID 167, and LINE_004
 * calls Close(). Only LINE_001 sets BtnClickEnable. Each key's trailing digit matches its method
 * number, so LINE_003 sends QSYS_10015_Ing3.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10015_Ing : EventHandlerBase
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
			Debug.Log("Quest_10015_Ing : LINE_001");

		// The local LENDER holds GetLeaderOriginID()'s result, as LEADER does in the sibling
		// handlers.
		var LENDER = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10015_Ing1", LENDER);
		BtnClickEnable = true;
	}
	
	
	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10015_Ing : LINE_002");

		var TARGET = 167;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10015_Ing2", TARGET);
	}
	
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_003(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10015_Ing : LINE_003");

		// The ID is fetched again rather than reused from LINE_001, because each step is a
		// separate method and no field holds the result between them.
		var LENDER = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10015_Ing3", LENDER);
	}

	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_004(int i)
	{
		Close();
	}



	
}

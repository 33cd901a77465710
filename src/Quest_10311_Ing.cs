/*
 * Runs a four-step message sequence. LINE_001 sends QSYS_10311_Ing1 with the fixed ID 205 and sets
 * BtnClickEnable, LINE_002 and LINE_003 send their keys with GetLeaderOriginID()'s result, and
 * LINE_004 calls Close(). The targets run opposite to Quest_10311_Fin, which opens with the lookup
 * and then uses 205.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10311_Ing : EventHandlerBase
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
			Debug.Log("Quest_10311_Ing : LINE_001");

		// 205 is the only literal ID in this handler.
		var TARGET = 205;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10311_Ing1", TARGET);
		BtnClickEnable = true;
	}
	
	
	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10311_Ing : LINE_002");

		// LINE_002 and LINE_003 both call GetLeaderOriginID(), so two consecutive steps take their
		// ID from the same lookup.
		var LEADER = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10311_Ing2", LEADER);
	}
	
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_003(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10311_Ing : LINE_003");
		
		var LEADER = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10311_Ing3", LEADER);
	}

	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_004(int i)
	{
		Close();
	}



	
}

/*
 * Runs a five-step message sequence that alternates between GetLeaderOriginID()'s result and the
 * fixed ID 205. LINE_001 and LINE_003 use the lookup, LINE_002 and LINE_004 use 205, and LINE_005
 * calls Close(). InitHandler adds the methods to FunctionList in numeric order, and each key ends
 * in its method number, so LINE_004 sends QSYS_10311_Fin4. Only LINE_001 sets BtnClickEnable.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10311_Fin : EventHandlerBase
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
		//<T>대사 종료</T>
		//============================
		FunctionList.Add (LINE_005);
		
		
	}
	
	
	//============================
	//<T>결 이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10311_Fin : LINE_001");
		
		// The lookup is repeated in LINE_003 because the methods share no field to hold its
		// result.
		var TARGET = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10311_Fin1",TARGET);
		BtnClickEnable = true;
	}
	
	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10311_Fin : LINE_002");
		
		// 205 is also a literal in LINE_004; change both together if the ID changes.
		var TARGET = 205;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10311_Fin2", TARGET);
	}
	
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_003(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10311_Fin : LINE_003");
		
		var TARGET = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10311_Fin3",TARGET);
	}
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_004(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10311_Fin : LINE_004");
		
		// This is the last message step; LINE_005 follows with Close().
		var TARGET = 205;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10311_Fin4", TARGET);
	}
	
	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_005(int i)
	{
		Close();
	}
	
}

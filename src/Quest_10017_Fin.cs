/*
 * Runs a five-step message sequence that alternates between the fixed ID 154 and
 * GetLeaderOriginID()'s result. LINE_001 and LINE_003 use 154, LINE_002 and LINE_004 use the
 * lookup, and LINE_005 calls Close(). InitHandler adds the methods to FunctionList in numeric
 * order, and each key's trailing digit matches its method, so LINE_004 sends QSYS_10017_Fin4. Only
 * LINE_001 sets BtnClickEnable.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10017_Fin : EventHandlerBase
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
			Debug.Log("Quest_10017_Fin : LINE_001");


		// 154 is also a literal in LINE_003; keep the two in step if the ID changes.
		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Fin1",TARGET);
		BtnClickEnable = true;
	}
	
	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Fin : LINE_002");

		// Each lookup step calls GetLeaderOriginID() itself, since the methods share no field
		// holding the result.
		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Fin2",TARGET);
	}
	
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_003(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Fin : LINE_003");


		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Fin3",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_004(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Fin : LINE_004");



		// This is the second and last lookup step before Close() in LINE_005.
		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10017_Fin4",TARGET);
	}


	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_005(int i)
	{
		Close();
	}
	
}

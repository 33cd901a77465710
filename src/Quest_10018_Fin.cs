/*
 * Runs a seven-step message sequence. LINE_001 to LINE_005 each send a key with one ID, LINE_006
 * sends QSYS_10018_Fin6 through OnMsg with no ID, and LINE_007 calls Close(). The IDs are 60 on
 * LINE_001 and LINE_003, 154 on LINE_002, and GetLeaderOriginID()'s result on LINE_004 and
 * LINE_005. Only LINE_001 sets BtnClickEnable, and each key's trailing digit matches its method
 * number.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10018_Fin : EventHandlerBase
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

		// LINE_006 and LINE_007 are added after LINE_005, keeping numeric order so that the
		// Close() step is the last list entry.
		FunctionList.Add (LINE_006);

		FunctionList.Add (LINE_007);
		
		
	}
	
	
	//============================
	//<T>결 이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Fin : LINE_001");


		// 60 is also a literal in LINE_003; change both together.
		var TARGET = 60;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Fin1",TARGET);
		BtnClickEnable = true;
	}
	
	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Fin : LINE_002");

		var TARGET = 154;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Fin2",TARGET);
	}
	
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_003(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Fin : LINE_003");

		var TARGET = 60;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Fin3",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_004(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Fin : LINE_004");

		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Fin4",TARGET);
	}

	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_005(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Fin : LINE_005");

		// LINE_005 makes the same lookup as LINE_004, so two steps in a row send to
		// GetLeaderOriginID()'s result.
		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Fin5",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_006(int i)
	{
		// Unlike the other message steps, this one uses OnMsg and passes no ID with the key.
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Fin : LINE_006");
		
		//원형정보창 보이기
		MsgSystem.Instance.OnMsg("QSYS_10018_Fin6");
	}
	
	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_007(int i)
	{
		Close();
	}
	
}

/*
 * Runs a six-step message sequence in which five message steps alternate between the fixed ID 274
 * and GetLeaderOriginID()'s result. LINE_001, LINE_003 and LINE_005 use 274, LINE_002 and LINE_004
 * use the lookup, and LINE_006 calls Close(). InitHandler registers the methods in FunctionList in
 * numeric order, and each key ends in its method number, so LINE_005 sends QSYS_10016_Ing5. Only
 * LINE_001 sets BtnClickEnable.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10016_Ing : EventHandlerBase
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

		//============================
		//<T>대사 종료</T>
		//============================
		FunctionList.Add (LINE_006);
		
	}
	
	
	//============================
	//<T>이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10016_Ing : LINE_001");

		// 274 appears as a literal in three steps; a change to it has to be made in LINE_001,
		// LINE_003 and LINE_005 alike.
		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10016_Ing1",TARGET);
		BtnClickEnable = true;
	}
	
	
	//============================
	//<T>퀘스트 완료</T>
	//============================ 
	void LINE_002 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10016_Ing : LINE_002");

		// Odd-numbered steps target 274 and even-numbered message steps target the lookup, so this
		// is the first switch of target.
		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10016_Ing2", TARGET);
	}
	
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_003(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10016_Ing : LINE_003");
		
		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10016_Ing3",TARGET);
	}

	//============================
	//<T>대화</T>
	//============================ 
	void LINE_004(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10016_Ing : LINE_004");

		// The ID is fetched again here, since LINE_002's local is not kept between calls.
		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();

		MsgSystem.Instance.OnMsgSetCmd("QSYS_10016_Ing4",TARGET);
	}
	
	//============================
	//<T>대화</T>
	//============================ 
	void LINE_005(int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10016_Ing : LINE_005");
		
		var TARGET = 274;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10016_Ing5",TARGET);
	}

	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_006(int i)
	{
		Close();
	}
	
}

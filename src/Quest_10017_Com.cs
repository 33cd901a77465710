/*
 * Runs a two-step message sequence. LINE_001 sends QSYS_10017_Com1 through
 * MsgSystem.Instance.OnMsg with no target ID and sets BtnClickEnable, then LINE_002 calls Close().
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10017_Com : EventHandlerBase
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
		
		
	}
	
	
	//============================
	//<T>결 이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10017_Com : LINE_001");

		// This handler uses OnMsg instead of OnMsgSetCmd, so no ID is passed along with the key.
		MsgSystem.Instance.OnMsg ("QSYS_10017_Com1");
		BtnClickEnable = true;
	}

	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_002(int i)
	{
		Close();
	}
	
}

/*
 * Runs a two-step message sequence. LINE_001 sends QSYS_10016_Com1 with the fixed ID 177 and sets
 * BtnClickEnable, and LINE_002 calls Close(). InitHandler adds both to FunctionList in that order.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10016_Com : EventHandlerBase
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
		//<T>대사 종료</T>
		//============================
		FunctionList.Add (LINE_002);
		
		
	}
	
	
	//============================
	//<T>이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10016_Com : LINE_001");

		// This handler makes no leader lookup; 177 is the only target it sends.
		var TARGET = 177;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10016_Com1",TARGET);
		BtnClickEnable = true;
	}
	
	
	//============================
	//<T>대화 종료</T>
	//============================ 
	void LINE_002 (int i)
	{
		Close();
	}
	
}

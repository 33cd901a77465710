/*
 * Runs a two-step message sequence. LINE_001 sends QSYS_10018_Com1 with GetLeaderOriginID()'s
 * result and sets BtnClickEnable, and LINE_002 calls Close().
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10018_Com : EventHandlerBase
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
	
	
	/// <summary>
	/// LINE_001 sends its key with GetLeaderOriginID()'s result. It is the first entry InitHandler
	/// adds to FunctionList, ahead of LINE_002's Close().
	/// </summary>
	void LINE_001 (int i)
	{
		if(CSUtils.IsDebug())
			Debug.Log("Quest_10018_Com : LINE_001");

		var TARGET = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10018_Com1",TARGET);
		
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

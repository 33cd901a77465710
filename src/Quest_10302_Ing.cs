/*
 * Registers a single step in FunctionList, LINE_001, which sends QSYS_10302_Ing1 with
 * GetLeaderOriginID()'s result and sets BtnClickEnable.
 */
using UnityEngine;
using System.Security;

//============================
//<T>결 관리</T>
//============================
public class Quest_10302_Ing: EventHandlerBase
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
		
	}
	
	
	//============================
	//<T>이동</T>
	//============================ 
	void LINE_001 (int i)
	{
		// The debug message is labelled with the key QSYS_10302_Ing1 rather than with the class
		// name that the other handlers' logs use.
		if(CSUtils.IsDebug())
			Debug.Log("QSYS_10302_Ing1 : LINE_001");
		
		var LEADER = CSPlayer.Instance.GetLeaderOriginID ();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10302_Ing1", LEADER);
		BtnClickEnable = true;
	}
	
	
	
}

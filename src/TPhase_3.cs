/*
 * Single-step phase that shows the battle-lose message with fixed command id 132 and sets the
 * button gate; it never calls Close itself.
 */
using UnityEngine;

public class TPhase_3 : EventHandlerBase 
{
    public TPhase_3()
	{
	}

    protected override void InitHandler()
	{
		FunctionList.Add(new FNHandler(LINE_001));



	}
    
	void LINE_001(int i)
	{
		if(CSUtils.IsDebug ())
			Debug.Log ("LINE_001");

		long nPlayerCMDID = 132;
		MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase3_BattleLose", nPlayerCMDID);

		BtnClickEnable = true;
	}
    
   
}

/*
 * Two handlers added to FunctionList in order. Each shows one affair message with the fixed
 * command id 132, and only the first also sets the button gate.
 */
using UnityEngine;

public class QSYS_00148_Fin : EventHandlerBase 
{
    public QSYS_00148_Fin()
	{
	}

    protected override void InitHandler()
	{
        FunctionList.Add(new FNHandler(LINE_001));
		FunctionList.Add(new FNHandler(LINE_002));
	}
    
	void LINE_001(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("QSYS_00148_Fin LINE_001");


		
		long nPlayerCMDID = 132;

		MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase4_Affair1", nPlayerCMDID);

		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("QSYS_00148_Fin : LINE_002");
		
		
		long nPlayerCMDID = 132;
		MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase4_Affair2", nPlayerCMDID);
	}
}

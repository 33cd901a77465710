/*
 * Single step that turns mouse detection on battle back on and closes the handler right away.
 */
using UnityEngine;

public class TPhase_dockwu : EventHandlerBase 
{
    public TPhase_dockwu()
	{
	}

    protected override void InitHandler()
	{
		FunctionList.Add( new FNHandler( NewLINE_01));
	}

	void NewLINE_01(int i)
	{	
		BtnClickEnable = true;	
		CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = false;

		Close ();

	}

}

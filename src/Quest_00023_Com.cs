/*
 * Event handler with a single step. It sends QSYS_00023_Com1 with the leader's origin ID, sets
 * BtnClickEnable, and calls Close within that same step.
 */
using UnityEngine;
using UnityEngine.UI;



public class Quest_00023_Com : EventHandlerBase {

	public Quest_00023_Com()
	{
    }

    protected override void InitHandler()
	{
        FunctionList.Add(LINE_001);
    }


    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_00023_Com1 : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("QSYS_00023_Com1", aID);

        BtnClickEnable = true;

        Close();
    }

}

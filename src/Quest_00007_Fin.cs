/*
 * Event handler with a single step. It sends the key TSYS_Quest_10104_Fin1 with the leader's
 * origin ID and sets BtnClickEnable, logging under that same 10104 label.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00007_Fin : EventHandlerBase {

	public Quest_00007_Fin()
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
            Debug.Log("Quest_10104_Fin : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_10104_Fin1", aID);


        BtnClickEnable = true;
    }



}

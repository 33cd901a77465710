/*
 * Event handler with a single step. It sends TSYS_Quest_00004_Fin1 with the leader's origin ID and
 * sets BtnClickEnable, and it never calls Close itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00004_Fin : EventHandlerBase {

	public Quest_00004_Fin()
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
            Debug.Log("Quest_00004_Fin : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00004_Fin1", aID);


        BtnClickEnable = true;
    }



}

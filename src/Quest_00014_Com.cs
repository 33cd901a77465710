/*
 * Event handler with a single step. It sends the shared key TSYS_Quest_Resource_Msg3 with the
 * leader's origin ID and sets BtnClickEnable.
 */
using UnityEngine;
using UnityEngine.UI;


public class Quest_00014_Com : EventHandlerBase {

	public Quest_00014_Com()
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
            Debug.Log("Quest_00014_Com : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_Resource_Msg3", aID);

        BtnClickEnable = true;
    }

}

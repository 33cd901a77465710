/*
 * Event handler with a single step. It sends TSYS_Quest_00029_Com1 with the leader's origin ID and
 * sets BtnClickEnable; its debug log label is the message key itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00029_Com : EventHandlerBase {

	public Quest_00029_Com()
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
            Debug.Log("TSYS_Quest_00029_Com1 : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00029_Com1", aID);

        BtnClickEnable = true;
    }

}

/*
 * Two-step event handler, and both steps send a message with the leader's origin ID. Each step
 * sets BtnClickEnable after sending, unlike most multi-step handlers, where only the first step
 * does.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00031_Fin : EventHandlerBase {

	public Quest_00031_Fin()
	{
    }

    protected override void InitHandler()
	{
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }


    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00031_Fin : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00031_Fin1", aID);


        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00031_Fin : " + "LINE_002");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00031_Fin2", aID);

        // Sets the flag again even though the first step already set it.
        BtnClickEnable = true;
    }

}

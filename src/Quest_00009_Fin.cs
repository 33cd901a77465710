/*
 * Two-step event handler, and both steps send a message keyed with the leader's origin ID. The
 * first step sends TSYS_Quest_00009_Fin1 and sets BtnClickEnable. The second step sends
 * TSYS_Quest_00009_Fin2 and changes no flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00009_Fin : EventHandlerBase {

	public Quest_00009_Fin()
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
            Debug.Log("Quest_00009_Fin : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00009_Fin1", aID);

        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00009_Fin : " + "LINE_002");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00009_Fin2", aID);
    }

}

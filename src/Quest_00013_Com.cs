/*
 * Two-step event handler, and both steps send a message with the leader's origin ID. The first
 * step sends TSYS_Quest_00013_Com1 and sets BtnClickEnable. The second step sends
 * TSYS_Quest_00013_Com2 and leaves the flag alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00013_Com : EventHandlerBase {

	public Quest_00013_Com()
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
            Debug.Log("Quest_00013_Com : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00013_Com1", aID);

        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00013_Com : " + "LINE_002");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00013_Com2", aID);
    }
}

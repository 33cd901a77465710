/*
 * Two-step event handler that sends quest messages through MsgSystem. The first step passes both
 * the leader's origin ID and the player's AID, then sets BtnClickEnable. The second step passes
 * only the leader's origin ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00001_Com : EventHandlerBase
{
    public Quest_00001_Com()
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
            Debug.Log("Quest_00001_Com : " + "LINE_001");
        }
        long aID = CSPlayer.Instance.GetLeaderOriginID();
        long cUnitAID = CSPlayer.Instance.GetAID();

        // The argument order is leader origin ID first, player AID second.
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00001_Com1", aID, cUnitAID);
        
        BtnClickEnable = true;
    }
    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00001_Com : " + "LINE_002");
        }
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00001_Com2", aID);
    }
}

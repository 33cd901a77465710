/*
 * Registers two steps. The first sends TSYS_Quest_00163_Ing1 through OnMsg and sets
 * BtnClickEnable. The second sends TSYS_Quest_00163_Ing2 through OnMsgSetCmd with the leader's
 * origin ID.
 */
using UnityEngine;

public class Quest_00163_Ing : EventHandlerBase
{
    public Quest_00163_Ing() { 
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
            Debug.Log("TSYS_Quest_00163_Ing1 : LINE_001");
        }
        // No player ID is looked up in this step, so the message is sent with no argument.
        MsgSystem.Instance.OnMsg("TSYS_Quest_00163_Ing1");
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TSYS_Quest_00163_Ing1 : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00163_Ing2", LeaderAID);
    }
};

/*
 * Registers two steps. The first sends QSYS_10001_Ing1 with the leader's origin ID and sets
 * BtnClickEnable. The second closes the handler.
 */
using UnityEngine;

public class Quest_10001_Ing : EventHandlerBase
{
    public Quest_10001_Ing()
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
            Debug.Log("Quest_10001_Ing : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10001_Ing1", LeaderAID);
        BtnClickEnable = true;
    }
    void LINE_002(int i)
    {

        // This step is added last in InitHandler, so it sits after the message step in
        // FunctionList.
        Close();
    }
};

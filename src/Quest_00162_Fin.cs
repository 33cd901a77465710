/*
 * Registers a single step that sends TSYS_Quest_00162_Fin2 with the leader's origin ID and then
 * sets BtnClickEnable. A debug log is written only when IsDebug is true.
 */
using UnityEngine;

public class Quest_00162_Fin : EventHandlerBase
{
    public Quest_00162_Fin()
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
            Debug.Log("TSYS_Quest_00162_Fin2 : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00162_Fin2", LeaderAID);
        BtnClickEnable = true;
    }
};

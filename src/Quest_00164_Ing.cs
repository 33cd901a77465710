/*
 * Registers two steps. The first sends TSYS_Quest_00164_Ing1 through OnMsg with no argument and
 * sets BtnClickEnable. The second sends the Ing2 command with the leader's origin ID.
 */
using UnityEngine;

public class Quest_00164_Ing : EventHandlerBase
{
    public Quest_00164_Ing()
    {
    }
    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        // This step writes no debug log, unlike LINE_002.
        MsgSystem.Instance.OnMsg("TSYS_Quest_00164_Ing1");
        BtnClickEnable = true;
    }
    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TSYS_Quest_00164_Ing2 : LINE_002");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00164_Ing2", LeaderAID);
    }
};

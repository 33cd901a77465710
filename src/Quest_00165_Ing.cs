/*
 * Registers two steps, LINE_001 then LINE_002. Each fetches the leader's origin ID and sends a
 * TSYS_Quest_00165_Ing message command with it.
 */
using UnityEngine;

public class Quest_00165_Ing : EventHandlerBase
{
    public Quest_00165_Ing()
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
            Debug.Log("TSYS_Quest_00165_Ing1 : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00165_Ing1", LeaderAID);
        BtnClickEnable = true;
    }

    /// <summary>
    /// This sends the Ing2 command but, unlike LINE_001, leaves BtnClickEnable unchanged.
    /// </summary>
    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TSYS_Quest_00165_Ing2 : LINE_002");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00165_Ing2", LeaderAID);
    }
};

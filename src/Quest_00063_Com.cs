/*
 * Registers two steps in FunctionList, LINE_001 then LINE_002, and each looks up the leader's
 * origin ID and sends a QSYS_00063_Com message command carrying it.
 */
using UnityEngine;

public class Quest_00063_Com : EventHandlerBase
{
    public Quest_00063_Com()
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
            Debug.Log("QSYS_00063_Com1 : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_00063_Com1", LeaderAID);
        BtnClickEnable = true;
    }
    /// <summary>
    /// This step sends Com2 and, unlike the first step, does not touch BtnClickEnable.
    /// </summary>
    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_00063_Com2 : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_00063_Com2", LeaderAID);
    }
};

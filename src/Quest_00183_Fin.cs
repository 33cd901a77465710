/*
 * Registers one step, LINE_001. It sends TSYS_Quest_00183_Fin1 with the leader's origin ID and
 * sets BtnClickEnable.
 */
using UnityEngine;

public class Quest_00183_Fin : EventHandlerBase
{

    public Quest_00183_Fin()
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
            Debug.Log("TSYS_Quest_00183_Fin1 : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00183_Fin1", LeaderAID);
        BtnClickEnable = true;
    }
    /// <summary>
    /// Sends the Fin2 command with the leader's origin ID and, unlike LINE_001, leaves
    /// BtnClickEnable as it is.
    /// </summary>
    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TSYS_Quest_00183_Fin2 : LINE_002");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00183_Fin2", LeaderAID);
    }

    /// <summary>
    /// Follows the same pattern as LINE_002, this time for the Fin3 command.
    /// </summary>
    void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TSYS_Quest_00183_Fin3 : LINE_003");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00183_Fin3", LeaderAID);
    }
};

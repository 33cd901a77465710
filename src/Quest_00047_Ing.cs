/*
 * Registers two steps in FunctionList, LINE_001 first and LINE_002 second, and each looks up the
 * leader's origin ID and sends a QSYS_00047 message command with it.
 */
using UnityEngine;

public class Quest_00047_Ing : EventHandlerBase
{
    public Quest_00047_Ing()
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
            Debug.Log("Quest_00047_Ing : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_00047_Ing1", LeaderAID);
        BtnClickEnable = true;
    }
    /// <summary>
    /// Unlike LINE_001, this step sends the second command but leaves BtnClickEnable as it is.
    /// </summary>
    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00047_Ing : LINE_002");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_00047_Ing2", LeaderAID);
    }
};

/*
 * Registers five steps in FunctionList. The first and third send QSYS_10002_Fin commands with the
 * leader's origin ID, and the second sends one with the fixed value 208. The fourth sends Fin4
 * through OnMsg, and the fifth closes the handler.
 */
using UnityEngine;

public class Quest_10002_Fin : EventHandlerBase
{
    public Quest_10002_Fin()
    {

    }
    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
        FunctionList.Add(LINE_005);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_10002_Fin : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10002_Fin1", LeaderAID);
        // Only this first step sets BtnClickEnable; none of the later steps touch it.
        BtnClickEnable = true;
    }
    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_10002_Fin : LINE_002");
        }
        long CurSelectedNpcID = 208;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10002_Fin2", CurSelectedNpcID);
    }
    void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_10002_Fin : LINE_003");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10002_Fin3", LeaderAID);
    }
    void LINE_004(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_10002_Fin : LINE_004");
        }
        // Whatever the variable name says, this value is the player's own AID from GetAID, not the
        // leader's origin ID.
        long LeaderAID = CSPlayer.Instance.GetAID();
        // The same ID is passed as both arguments.
        MsgSystem.Instance.OnMsg("QSYS_10002_Fin4", LeaderAID, LeaderAID);
    }
    void LINE_005(int i)
    {

        Close();
    }
};

/*
 * Registers three steps. The first two send the TSYS_Quest_00147_Fin1 and Fin2 message commands
 * with the leader's origin ID, and only the first sets BtnClickEnable. The third requests
 * completion of quest 147 and closes the handler.
 */
using UnityEngine;

public class Quest_00147_Fin : EventHandlerBase
{
    public Quest_00147_Fin()
    {
    }
    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
    }
    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00145_Fin : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00147_Fin1", LeaderAID);
        BtnClickEnable = true;
    }
    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00145_Fin : LINE_002");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00147_Fin2", LeaderAID);
    }
    void LINE_003(int i)
    {
        // The ID is hard-coded to the number in the class name, so a copy made for another quest
        // must change it here.
        long nTempQuestID = 147;
        CSPlayer.Instance.ReqFinishQuest(nTempQuestID);
        Close();
    }
};

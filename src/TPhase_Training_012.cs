/*
 * Four-step event handler. The first step sends TSYS_TrainingLv12 with no arguments and sets
 * BtnClickEnable. The remaining three steps send TSYS_TrainingLv12_Msg1, Msg2 and Msg3, each with
 * the leader's origin ID. No step calls Close or requests a quest finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class TPhase_Training_012 : EventHandlerBase {

    public TPhase_Training_012()
    {
    }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);

    }


    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_012 : " + "LINE_001");
        }

        //시스템 퀘스트
        MsgSystem.Instance.OnMsg("TSYS_TrainingLv12");

        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_012 : " + "LINE_002");
        }
        
        // From here on, each step fetches the leader's origin ID afresh rather than reusing an
        // earlier value.
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv12_Msg1", aID);
    }


    void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_012 : " + "LINE_003");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv12_Msg2", aID);
    }

    /// <summary>
    /// Last registered step. Its debug log label reads LINE_003, but it sends the Msg3 key.
    /// </summary>
    void LINE_004(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_012 : " + "LINE_003");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv12_Msg3", aID);
    }

}

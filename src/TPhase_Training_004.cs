/*
 * Five-step event handler. The first step sends TSYS_TrainingLv4 with no arguments and sets
 * BtnClickEnable. The next three steps send the Msg1 to Msg3 keys through OnMsgSetCmd. The final
 * step asks CSPlayer to finish quest 7 and calls Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class TPhase_Training_004 : EventHandlerBase {

    public TPhase_Training_004()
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
            Debug.Log("TPhase_Training_004 : " + "LINE_001");
        }

        //시스템 퀘스트
        MsgSystem.Instance.OnMsg("TSYS_TrainingLv4");

        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_004 : " + "LINE_002");
        }

        // Msg1 and Msg3 both carry only the leader's origin ID.
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv4_Msg1", aID);
    }


    void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_004 : " + "LINE_003");
        }
        // Fixed ID 90 is passed as the first argument in place of the leader's origin ID, with the
        // player's AID second.
        long OriginID = 90L;
        long aID = CSPlayer.Instance.GetAID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv4_Msg2", OriginID,aID);
    }


    void LINE_004(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_004 : " + "LINE_004");
        }
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv4_Msg3", aID);
    }

    void LINE_005(int i)
    {
        // No debug log here; the finish request precedes Close.
        CSPlayer.Instance.ReqFinishQuest(7L);

        Close();
    }

}

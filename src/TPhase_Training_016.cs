/*
 * Three-step event handler, and every step sends a message with the leader's origin ID. The first
 * step sends TSYS_TrainingLv16 and sets BtnClickEnable. The other two send the Msg1 and Msg2 keys,
 * and no step calls Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class TPhase_Training_016 : EventHandlerBase {

    public TPhase_Training_016()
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
            Debug.Log("TPhase_Training_016 : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        // Unlike the first step of the Lv4 and Lv12 handlers, this one uses OnMsgSetCmd and passes
        // the leader's ID.
        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv16", aID);

        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_016 : " + "LINE_002");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv16_Msg1", aID);
    }


    void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_016 : " + "LINE_003");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv16_Msg2", aID);
    }


}

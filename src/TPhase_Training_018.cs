/*
 * Three-step event handler, and every step sends a message with the leader's origin ID. The first
 * step sends TSYS_TrainingLv18 and sets BtnClickEnable. The other two send the Msg1 and Msg2 keys,
 * and no step calls Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class TPhase_Training_018 : EventHandlerBase {

    public TPhase_Training_018()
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
            Debug.Log("TPhase_Training_018 : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        // The first step passes the leader's ID, the same way the Lv16 handler does.
        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv18", aID);

        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_018 : " + "LINE_002");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv18_Msg1", aID);
    }


    void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_Training_018 : " + "LINE_003");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TrainingLv18_Msg2", aID);
    }


}

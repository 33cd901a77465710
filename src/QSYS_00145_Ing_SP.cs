/*
 * Event handler with one registered step. That step logs in debug builds, sends
 * TSYS_Quest_00145_Ing1 with the leader's origin ID, and sets BtnClickEnable.
 */
using UnityEngine;
using UnityEngine.UI;


public class QSYS_00145_Ing_SP : EventHandlerBase {

    public QSYS_00145_Ing_SP()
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
            Debug.Log("QSYS_00145_Ing_SP : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00145_Ing1", aID);

        BtnClickEnable = true;
    }

}

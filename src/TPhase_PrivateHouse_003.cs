/*
 * Two-step event handler. The first step sends TSYS_PriavteHouseLv3_Msg1 with the leader's origin
 * ID and sets BtnClickEnable. The second step asks CSPlayer to finish quest 6 and then calls
 * Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class TPhase_PrivateHouse_003 : EventHandlerBase {

    public TPhase_PrivateHouse_003()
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
            Debug.Log("TPhase_PrivateHouse_003 : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_PriavteHouseLv3_Msg1", aID);

        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        // The quest ID is a literal; the finish request is made before Close.
        CSPlayer.Instance.ReqFinishQuest(6L);

        Close();
    }




}

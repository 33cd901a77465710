/*
 * Two-step sequence that passes the leader origin id from CSPlayer as aid. Start shows Msg1 and
 * enables clicks, one click shows Msg2, and the next click closes.
 */
using UnityEngine;

public class TPhase_Castle_003 : EventHandlerBase
{
	//---------------------------------------------------------------//
	protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
	}

    private void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_003 : LINE_001");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv3_Msg1" , aid);
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_003 : LINE_002");

        // The id is read again at each step rather than kept from the first step.
        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv3_Msg2", aid);
    }
}

/*
 * Three-step sequence in which every message passes a fixed aid of 132. Start shows Msg1_01 and
 * enables clicks, the next two clicks show Msg1_02 and Msg1_03, and a fourth click closes.
 */
using UnityEngine;

public class TPhase_Castle_002 : EventHandlerBase
{
	//---------------------------------------------------------------//
	protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
	}

    private void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_002 : LINE_001");

        long aid = 132;
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv2_Msg1_01" , aid);
        // Without this, RequestNext ignores every click and the sequence never advances.
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_002 : LINE_002");

        long aid = 132;
        // This step also sends the player's own AID after the fixed value.
        long myAID = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv2_Msg1_02", aid, myAID);
    }

    private void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_002 : LINE_003");

        long aid = 132;
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv2_Msg1_03", aid);
    }
}

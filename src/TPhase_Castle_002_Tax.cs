/*
 * Four-step sequence in which every message passes a fixed aid of 132. Start shows Msg2_01 and
 * enables clicks, three clicks show Msg2_02 to Msg2_04, and a fifth click closes.
 */
using UnityEngine;

public class TPhase_Castle_002_Tax : EventHandlerBase
{
	//---------------------------------------------------------------//
	protected override void InitHandler()
    {
        // The order of these adds is the order the messages appear; index 0 is run by Start.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
	}

    private void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_002_Tax : LINE_001");

        long aid = 132;
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv2_Msg2_01", aid);
        // Enabling clicks here is what lets the first click reach LINE_002.
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_002_Tax : LINE_002");

        long aid = 132;
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv2_Msg2_02" , aid);
    }

    private void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_002_Tax : LINE_003");

        long aid = 132;
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv2_Msg2_03", aid);
    }

    private void LINE_004(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_002_Tax : LINE_004");

        long aid = 132;
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv2_Msg2_04", aid);
    }
}

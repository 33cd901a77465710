using UnityEngine;

/// <summary>
/// Only LINE_001 is registered, so this runs as a single step. Start shows TSYS_CastleLv15_Msg1 and
/// enables clicks, and the next click closes the sequence.
/// </summary>
public class TPhase_Castle_015 : EventHandlerBase
{
	//---------------------------------------------------------------//
	protected override void InitHandler()
    {
        // A method runs only if it is added here. The list holds one entry, so StepCount is 1 and
        // CurrentStep is 1 right after Start.
        FunctionList.Add(LINE_001);
	}

    private void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_015 : LINE_001");

        MsgSystem.Instance.OnMsg("TSYS_CastleLv15_Msg1");
        // The next click then finds the index equal to the count and closes.
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_015 : LINE_002");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv15_Msg2", aid);
    }

    private void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_015 : LINE_003");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv15_Msg3", aid);
    }

    private void LINE_004(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_015 : LINE_004");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv15_Msg4", aid);
    }
}

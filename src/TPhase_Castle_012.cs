using UnityEngine;

/// <summary>
/// Four steps. Start shows Msg1 through OnMsg and enables clicks. Two clicks show Msg2 and Msg3
/// with the leader origin id, and the third click runs LINE_004, which closes.
/// </summary>
public class TPhase_Castle_012 : EventHandlerBase 
{
	//---------------------------------------------------------------//
	protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
	}

    private void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_012 : LINE_001");

        MsgSystem.Instance.OnMsg("TSYS_CastleLv12_Msg1");
        // Enables the clicks that move through the remaining steps.
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_012 : LINE_002");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv12_Msg2", aid);
    }

    private void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_012 : LINE_003");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv12_Msg3", aid);
    }

    private void LINE_004(int i)
    {
        // Runs as the last listed step, so the closing happens on the same click as the step
        // rather than on an extra one.
        Close();
    }
}

using UnityEngine;

/// <summary>
/// Two-step sequence. Start shows Msg1 through OnMsg and enables clicks, a click shows Msg2 with
/// the leader origin id, and the next click closes.
/// </summary>
public class TPhase_Castle_010 : EventHandlerBase 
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
            Debug.Log("TPhase_Castle_010 : LINE_001");

        MsgSystem.Instance.OnMsg("TSYS_CastleLv10_Msg1");
        // Without this, clicks are ignored and Msg2 is never reached.
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_010 : LINE_002");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv10_Msg2" , aid);
    }
}

using UnityEngine;

/// <summary>
/// Start shows Msg1 through OnMsg with no aid and enables clicks. The next click shows Msg2 with
/// the leader origin id, and one more click closes.
/// </summary>
public class TPhase_Castle_006 : EventHandlerBase 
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
            Debug.Log("TPhase_Castle_006 : LINE_001");

        MsgSystem.Instance.OnMsg("TSYS_CastleLv6_Msg1");
        // Needed before the first click can advance.
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_006 : LINE_002");
        
        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv6_Msg2", aid);
	}
}

using UnityEngine;

/// <summary>
/// Three steps, the last of which calls Close. Start shows Msg1, the first click shows Msg2, and
/// the second click closes at once instead of needing an extra click past the end.
/// </summary>
public class TPhase_Castle_004 : EventHandlerBase 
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
            Debug.Log("TPhase_Castle_004 : LINE_001");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv4_Msg1" , aid);
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv4_Msg2", aid);
    }

    private void LINE_003(int i)
    {
        // RequestNext has already moved the index to 3 when this runs.
        Close();
    }
}

using UnityEngine;

/// <summary>
/// Two-step sequence using the leader origin id. Start shows Msg1 and enables clicks, a click shows
/// Msg2, and one more click closes.
/// </summary>
public class TPhase_Castle_005 : EventHandlerBase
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
            Debug.Log("TPhase_Castle_005 : LINE_001");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv5_Msg1" , aid);
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_005 : LINE_002");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        // The second message also sends the player's own AID after the leader id.
        long myAID = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv5_Msg2", aid, myAID);
	}
}

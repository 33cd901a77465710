using UnityEngine;

/// <summary>
/// Four steps. Start shows Msg1 through OnMsg and enables clicks. Two clicks show Msg2 and Msg3
/// with the leader origin id, and the third click runs LINE_004, which closes.
/// </summary>
public class TPhase_Castle_008 : EventHandlerBase 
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
            Debug.Log("TPhase_Castle_008 : LINE_001");

        MsgSystem.Instance.OnMsg("TSYS_CastleLv8_Msg1");
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv8_Msg2", aid);
    }

    private void LINE_003(int i)
    {
        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv8_Msg3", aid);
    }

    private void LINE_004(int i)
    {
        // Called from RequestNext after the index has reached 4, equal to the step count.
        Close();
    }
}

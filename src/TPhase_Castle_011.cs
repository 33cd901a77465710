using UnityEngine;

/// <summary>
/// Three registered steps. Start shows Msg1 and enables clicks, the first click shows Msg2 with the
/// leader origin id, and the second click runs LINE_005, which closes.
/// </summary>
public class TPhase_Castle_011 : EventHandlerBase 
{
	//---------------------------------------------------------------//
	protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_005);
	}

    private void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_011 : LINE_001");

        MsgSystem.Instance.OnMsg("TSYS_CastleLv11_Msg1");
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_011 : LINE_002");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv11_Msg2", aid);
    }

    private void LINE_005(int i)
    {
        // Reached with the index already at 3, so the sequence ends without a further click.
        Close();
    }
}

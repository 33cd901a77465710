using UnityEngine;

/// <summary>
/// Three-step sequence of Migration messages, each passing the leader origin id. Start shows
/// Migration1 and enables clicks, and two clicks show Migration2 and Migration3. A fourth click
/// finds the index at 3, equal to the count, and closes.
/// </summary>
public class TPhase_Migration_010 : EventHandlerBase 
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
            Debug.Log("TPhase_Migration_010 : LINE_001");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv10_Migration1", aid);
        // Only the first step enables clicks; the flag then stays on for the rest of the sequence.
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Migration_010 : LINE_002");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        // The leader id is read fresh here rather than reused from step 0.
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv10_Migration2", aid);
    }

    private void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Migration_010 : LINE_003");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv10_Migration3", aid);
    }
}

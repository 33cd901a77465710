using UnityEngine;

/// <summary>
/// Three steps. Start shows Country1 with the leader origin id and enables clicks. The first click
/// shows Country2, and the second click runs LINE_003, which closes at once.
/// </summary>
public class TPhase_Migration_020 : EventHandlerBase 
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
            Debug.Log("TPhase_Migration_020 : LINE_001");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv20_Country1", aid);
        // Needed so RequestNext accepts the click that shows Country2.
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Migration_020 : LINE_002");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_CastleLv20_Country2", aid);
    }

    private void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Migration_020 : LINE_005");

        // Runs from the second click. RequestNext has already set the index to 3, so no further
        // step or click follows.
        Close();
    }
}

using UnityEngine;

/// <summary>
/// One-step sequence. Start shows TSYS_CastleLv9_Msg1 and enables clicks, so the next click finds
/// no step left and closes.
/// </summary>
public class TPhase_Castle_009 : EventHandlerBase 
{
	//---------------------------------------------------------------//
	protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
	}

    private void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_009 : LINE_001");

        MsgSystem.Instance.OnMsg("TSYS_CastleLv9_Msg1");
        BtnClickEnable = true;
    }
}

using UnityEngine;

/// <summary>
/// Two registered steps. Start shows Msg1 and enables clicks, and the first click runs LINE_004,
/// which closes the sequence.
/// </summary>
public class TPhase_Castle_007 : EventHandlerBase 
{
	//---------------------------------------------------------------//
	protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_004);
	}

    private void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_007 : LINE_001");

        MsgSystem.Instance.OnMsg("TSYS_CastleLv7_Msg1");
        BtnClickEnable = true;
    }

    private void LINE_004(int i)
    {
        // Ends the sequence directly, so no click past the end is needed.
        Close();
    }
}

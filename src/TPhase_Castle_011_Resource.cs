using UnityEngine;

/// <summary>
/// Two-step sequence. The first step also sets IsEventHandlerEnable on CSCharacterObjectInfoManager
/// before showing Msg1 and enabling clicks. A click shows Msg2, and the next click closes.
/// </summary>
public class TPhase_Castle_011_Resource : EventHandlerBase 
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
            Debug.Log("TPhase_Castle_011 : LINE_001");

        // Set before the message and not cleared anywhere in this handler or in Close.
        CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable = true;

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_Resource_Msg1" , aid);
        BtnClickEnable = true;
    }

    private void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_Castle_011 : LINE_002");

        long aid = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_Resource_Msg2", aid);
    }
}

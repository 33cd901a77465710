/// <summary>
/// Adds three steps to FunctionList: the first sends its key to MsgSystem with the literal 112 and
/// enables button clicks, the second sends its key with the leader's origin ID, and the third calls
/// Close.
/// </summary>
public class Quest_10610_Ing : EventHandlerBase
{
    public Quest_10610_Ing()
    {

    }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
    }

    void LINE_001(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10610_Ing : LINE_001");
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10610_Ing1", 112);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10610_Ing : LINE_002");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10610_Ing2", npcOriginID);
    }

    void LINE_003(int i)
    {
        Close();
    }
}

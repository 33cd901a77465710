/// <summary>
/// Adds three steps to FunctionList. The first sends its key to MsgSystem with the leader's origin
/// ID and enables button clicks, the second sends its key with a fixed npcOriginID of 172, and the
/// third calls Close.
/// </summary>
public class Quest_10606_Ing : EventHandlerBase
{
    public Quest_10606_Ing()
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
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10606_Ing : LINE_001");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10606_Ing1", npcOriginID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10606_Ing : LINE_002");
        long npcOriginID = 172;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10606_Ing2", npcOriginID);
    }

    void LINE_003(int i)
    {
        Close();
    }
}

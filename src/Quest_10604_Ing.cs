/// <summary>
/// Adds three steps to FunctionList: two send message keys to MsgSystem with the leader's origin ID
/// from CSPlayer, the first also enabling button clicks, and the third calls Close.
/// </summary>
public class Quest_10604_Ing : EventHandlerBase
{
    public Quest_10604_Ing()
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
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10604_Ing : LINE_001");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10604_Ing1", npcOriginID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10604_Ing : LINE_002");
        // The leader ID is fetched again here rather than reused from the first step.
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10604_Ing2", npcOriginID);
    }

    void LINE_003(int i)
    {
        Close();
    }
}

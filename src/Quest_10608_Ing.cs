/// <summary>
/// Adds four steps to FunctionList. The first and third send keys to MsgSystem with a fixed
/// npcOriginID of 305, and the second uses the leader's origin ID from CSPlayer. The fourth calls
/// Close, and only the first enables button clicks.
/// </summary>
public class Quest_10608_Ing : EventHandlerBase
{
    public Quest_10608_Ing()
    {

    }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
    }

    void LINE_001(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10608_Ing : LINE_001");
        long npcOriginID = 305;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10608_Ing1", npcOriginID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10608_Ing : LINE_002");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10608_Ing2", npcOriginID);
    }

    void LINE_003(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10608_Ing : LINE_003");
        // Repeats the 305 from the first step as a separate literal, so editing one leaves the
        // other unchanged.
        long npcOriginID = 305;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10608_Ing3", npcOriginID);
    }

    void LINE_004(int i)
    {
        Close();
    }
}

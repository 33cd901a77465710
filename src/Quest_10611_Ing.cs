/// <summary>
/// Adds four steps to FunctionList. The first and third send their keys to MsgSystem with a fixed
/// npcOriginID of 164, and the first also enables button clicks. The second uses the leader's
/// origin ID from CSPlayer, and the fourth calls Close.
/// </summary>
public class Quest_10611_Ing : EventHandlerBase
{
    public Quest_10611_Ing()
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
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Ing : LINE_001");
        long npcOriginID = 164;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Ing1", npcOriginID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Ing : LINE_002");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Ing2", npcOriginID);
    }

    void LINE_003(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Ing : LINE_003");
        // 164 is the same ID that Quest_10611_Fin opens with.
        long npcOriginID = 164;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Ing3", npcOriginID);
    }

    void LINE_004(int i)
    {
        Close();
    }
}

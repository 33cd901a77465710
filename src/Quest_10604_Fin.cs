/// <summary>
/// Adds five steps to FunctionList in order. The first sends its message key to MsgSystem with a
/// fixed npcOriginID of 78 and enables button clicks. The second and third send theirs with the
/// leader's origin ID, read from CSPlayer each time a step runs. The fourth uses OnMsg with its key
/// alone, and the fifth calls Close.
/// </summary>
public class Quest_10604_Fin : EventHandlerBase
{
    public Quest_10604_Fin()
    {

    }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
        FunctionList.Add(LINE_005);
    }

    void LINE_001(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10604_Fin : LINE_001");
        long npcOriginID = 78;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10604_Fin1", npcOriginID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10604_Fin : LINE_002");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10604_Fin2", npcOriginID);
    }

    void LINE_003(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10604_Fin : LINE_003");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10604_Fin3", npcOriginID);
    }

    void LINE_004(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10604_Fin : LINE_004");
        MsgSystem.Instance.OnMsg("QSYS_10604_Fin4");
    }

    void LINE_005(int i)
    {
        Close();
    }
}

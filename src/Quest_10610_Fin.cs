/// <summary>
/// Adds four steps to FunctionList. The first and third send their keys to MsgSystem with the
/// leader's origin ID from CSPlayer, and the first also enables button clicks. The second sends its
/// key with a fixed npcOriginID of 112, and the fourth calls Close.
/// </summary>
public class Quest_10610_Fin : EventHandlerBase
{
    public Quest_10610_Fin()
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
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10610_Fin : LINE_001");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10610_Fin1", npcOriginID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10610_Fin : LINE_002");
        // Quest_10610_Ing passes the same 112 in its first step.
        long npcOriginID = 112;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10610_Fin2", npcOriginID);
    }

    void LINE_003(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10610_Fin : LINE_003");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10610_Fin3", npcOriginID);
    }

    void LINE_004(int i)
    {
        Close();
    }
}

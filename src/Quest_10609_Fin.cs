/// <summary>
/// Adds two steps to FunctionList: the first sends its message key to MsgSystem with the leader's
/// origin ID from CSPlayer and enables button clicks, and the second calls Close.
/// </summary>
public class Quest_10609_Fin : EventHandlerBase
{
    public Quest_10609_Fin()
    {

    }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10609_Fin : LINE_001");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10609_Fin1", npcOriginID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        Close();
    }
}

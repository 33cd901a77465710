/// <summary>
/// Adds two steps to FunctionList: the first sends its message key to MsgSystem with a fixed
/// npcOriginID of 172 and enables button clicks, and the second calls Close.
/// </summary>
public class Quest_10606_Fin : EventHandlerBase
{
    public Quest_10606_Fin()
    {

    }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10606_Fin : LINE_001");
        long npcOriginID = 172;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10606_Fin1", npcOriginID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        Close();
    }
}

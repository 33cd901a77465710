/// <summary>
/// Adds two steps to FunctionList: one sends its message key with the literal 17 to MsgSystem and
/// enables button clicks, then one calls Close.
/// </summary>
public class Quest_10602_Ing : EventHandlerBase
{
    public Quest_10602_Ing()
    {

    }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10602_Ing : LINE_001");

        MsgSystem.Instance.OnMsgSetCmd("QSYS_10602_Ing1", 17);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        Close();
    }
}

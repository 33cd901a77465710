
/// <summary>
/// Two EventHandlerBase subclasses register message steps followed by a Close step. Each message
/// step logs its name when CSUtils.IsDebug() is true and hands a QSYS_10908 key and a long ID to
/// MsgSystem.Instance.OnMsgSetCmd. The ID alternates between the fixed value 113 and
/// CSPlayer.Instance.GetLeaderOriginID. Quest_10908_Fin sends two keys and Quest_10908_Ing sends
/// three, and each class sets BtnClickEnable to true in its first step.
/// </summary>
public class Quest_10908_Fin : EventHandlerBase
{
    public Quest_10908_Fin() : base()
    {
    }

    protected override void InitHandler()
    {
        // The shortest list here: one fixed-ID message, one leader-ID message, then Close.
        this.FunctionList.Add(LINE_001);
        this.FunctionList.Add(LINE_002);
        this.FunctionList.Add(LINE_003);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10908_Fin : LINE_001");
        long imageID = 113;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10908_Fin1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10908_Fin : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10908_Fin2", imageID);
    }

    void LINE_003(int i)
    {
        this.Close();
    }
}

/// <summary>
/// Adds a third message with the fixed ID 113 before Close.
/// </summary>
public class Quest_10908_Ing : EventHandlerBase
{
    public Quest_10908_Ing() : base()
    {
    }

    protected override void InitHandler()
    {
        this.FunctionList.Add(LINE_001);
        this.FunctionList.Add(LINE_002);
        this.FunctionList.Add(LINE_003);
        this.FunctionList.Add(LINE_004);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10908_Ing : LINE_001");
        long imageID = 113;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10908_Ing1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10908_Ing : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10908_Ing2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10908_Ing : LINE_003");
        long imageID = 113;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10908_Ing3", imageID);
    }

    void LINE_004(int i)
    {
        this.Close();
    }
}

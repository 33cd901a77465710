
/// <summary>
/// Both EventHandlerBase subclasses here register three message steps and a Close step in
/// InitHandler. Each message step logs its name when CSUtils.IsDebug() is true and sends a
/// QSYS_10910 key with a long ID through MsgSystem.Instance.OnMsgSetCmd. The two classes use
/// opposite alternations. Quest_10910_Fin starts and ends on CSPlayer.Instance.GetLeaderOriginID,
/// with the fixed ID 255 in the middle. Quest_10910_Ing starts and ends on 255, with the leader ID
/// in the middle.
/// </summary>
public class Quest_10910_Fin : EventHandlerBase
{
    public Quest_10910_Fin() : base()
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
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10910_Fin : LINE_001");
        // Unlike Quest_10910_Ing, this class opens with the leader ID rather than the fixed ID,
        // yet BtnClickEnable is still set in this first step.
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10910_Fin1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10910_Fin : LINE_002");
        long imageID = 255;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10910_Fin2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10910_Fin : LINE_003");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10910_Fin3", imageID);
    }

    void LINE_004(int i)
    {
        this.Close();
    }
}

public class Quest_10910_Ing : EventHandlerBase
{
    public Quest_10910_Ing() : base()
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
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10910_Ing : LINE_001");
        // The fixed ID 255 opens this class, the reverse of Quest_10910_Fin's order.
        long imageID = 255;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10910_Ing1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10910_Ing : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10910_Ing2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10910_Ing : LINE_003");
        long imageID = 255;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10910_Ing3", imageID);
    }

    void LINE_004(int i)
    {
        this.Close();
    }
}

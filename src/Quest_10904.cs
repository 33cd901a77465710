
/// <summary>
/// Declares two EventHandlerBase subclasses whose InitHandler registers steps that pass a
/// QSYS_10904 key and a long ID to MsgSystem.Instance.OnMsgSetCmd, ending in a step that calls
/// Close. Quest_10904_Fin alternates the fixed ID 306 with CSPlayer.Instance.GetLeaderOriginID over
/// four keys. Quest_10904_Ing sends a single key with 306. In both classes, the first step sets
/// BtnClickEnable to true.
/// </summary>
public class Quest_10904_Fin : EventHandlerBase
{
    public Quest_10904_Fin() : base()
    {
    }

    protected override void InitHandler()
    {
        this.FunctionList.Add(LINE_001);
        this.FunctionList.Add(LINE_002);
        this.FunctionList.Add(LINE_003);
        this.FunctionList.Add(LINE_004);
        this.FunctionList.Add(LINE_005);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10904_Fin : LINE_001");
        long imageID = 306;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10904_Fin1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10904_Fin : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10904_Fin2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10904_Fin : LINE_003");
        long imageID = 306;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10904_Fin3", imageID);
    }

    void LINE_004(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10904_Fin : LINE_004");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10904_Fin4", imageID);
    }

    void LINE_005(int i)
    {
        this.Close();
    }
}

/// <summary>
/// Two steps only: one message, then Close.
/// </summary>
public class Quest_10904_Ing : EventHandlerBase
{
    public Quest_10904_Ing() : base()
    {
    }

    protected override void InitHandler()
    {
        this.FunctionList.Add(LINE_001);
        this.FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10904_Ing : LINE_001");
        // The literal 306 matches the value Quest_10904_Fin stores in its imageID local, but here
        // it is passed inline without that local.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10904_Ing1", 306);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        this.Close();
    }
}

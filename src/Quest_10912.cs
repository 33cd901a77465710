
/// <summary>
/// Message steps and a final Close step are registered in InitHandler by two EventHandlerBase
/// subclasses. Each message step logs its name when CSUtils.IsDebug() is true and passes a
/// QSYS_10912 key with a long ID to MsgSystem.Instance.OnMsgSetCmd. Quest_10912_Fin sends six keys,
/// using CSPlayer.Instance.GetLeaderOriginID on odd steps and the fixed ID 165 on even steps.
/// Quest_10912_Ing sends three keys with the reverse pattern, using 165 on odd steps. Both classes
/// set BtnClickEnable to true in their first step.
/// </summary>
public class Quest_10912_Fin : EventHandlerBase
{
    public Quest_10912_Fin() : base()
    {
    }

    protected override void InitHandler()
    {
        // Six message steps then Close. The Add calls keep the keys Fin1 to Fin6 in sequence, so
        // reordering them reorders the messages.
        this.FunctionList.Add(LINE_001);
        this.FunctionList.Add(LINE_002);
        this.FunctionList.Add(LINE_003);
        this.FunctionList.Add(LINE_004);
        this.FunctionList.Add(LINE_005);
        this.FunctionList.Add(LINE_006);
        this.FunctionList.Add(LINE_007);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10912_Fin : LINE_001");
        // Odd steps of this class read the leader ID at call time, while even steps use 165.
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10912_Fin1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10912_Fin : LINE_002");
        long imageID = 165;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10912_Fin2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10912_Fin : LINE_003");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10912_Fin3", imageID);
    }

    void LINE_004(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10912_Fin : LINE_004");
        long imageID = 165;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10912_Fin4", imageID);
    }

    void LINE_005(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10912_Fin : LINE_005");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10912_Fin5", imageID);
    }

    void LINE_006(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10912_Fin : LINE_006");
        long imageID = 165;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10912_Fin6", imageID);
    }

    void LINE_007(int i)
    {
        this.Close();
    }
}

/// <summary>
/// A shorter counterpart: three messages and Close, starting on the fixed ID.
/// </summary>
public class Quest_10912_Ing : EventHandlerBase
{
    public Quest_10912_Ing() : base()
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
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10912_Ing : LINE_001");
        long imageID = 165;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10912_Ing1", imageID);
        // Set after the first message is handed off, as in Quest_10912_Fin.
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10912_Ing : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10912_Ing2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10912_Ing : LINE_003");
        long imageID = 165;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10912_Ing3", imageID);
    }

    void LINE_004(int i)
    {
        this.Close();
    }
}

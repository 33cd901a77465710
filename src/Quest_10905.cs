
/// <summary>
/// Two EventHandlerBase subclasses register numbered step methods in InitHandler. Every step but
/// the last logs its name when CSUtils.IsDebug() is true and passes a QSYS_10905 key with a long ID
/// to MsgSystem.Instance.OnMsgSetCmd. The last step calls Close. The ID alternates between the
/// fixed value 10705 on odd steps and CSPlayer.Instance.GetLeaderOriginID on even steps.
/// Quest_10905_Fin sends four keys and Quest_10905_Ing sends six, and both set BtnClickEnable to
/// true in their first step.
/// </summary>
public class Quest_10905_Fin : EventHandlerBase
{
    public Quest_10905_Fin() : base()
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
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Fin : LINE_001");
        long imageID = 10705;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Fin1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Fin : LINE_002");
        // The leader ID is fetched each time this step runs, not stored at construction, so it
        // follows whatever CSPlayer returns at that moment.
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Fin2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Fin : LINE_003");
        long imageID = 10705;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Fin3", imageID);
    }

    void LINE_004(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Fin : LINE_004");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Fin4", imageID);
    }

    void LINE_005(int i)
    {
        // Close is added last in InitHandler, after the four message steps.
        this.Close();
    }
}

/// <summary>
/// Same pattern as Quest_10905_Fin with two more message steps, so Close moves to LINE_007.
/// </summary>
public class Quest_10905_Ing : EventHandlerBase
{
    public Quest_10905_Ing() : base()
    {
    }

    protected override void InitHandler()
    {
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
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Ing : LINE_001");
        long imageID = 10705;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Ing1", imageID);
        // BtnClickEnable is set only here, after the first message is sent; later steps leave it
        // unchanged.
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Ing : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Ing2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Ing : LINE_003");
        long imageID = 10705;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Ing3", imageID);
    }

    void LINE_004(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Ing : LINE_004");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Ing4", imageID);
    }

    void LINE_005(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Ing : LINE_005");
        long imageID = 10705;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Ing5", imageID);
    }

    void LINE_006(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10905_Ing : LINE_006");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10905_Ing6", imageID);
    }

    void LINE_007(int i)
    {
        this.Close();
    }
}

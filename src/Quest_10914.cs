
/// <summary>
/// Message steps and a final Close step are set up in InitHandler by two EventHandlerBase
/// subclasses. Each message step logs its name when CSUtils.IsDebug() is true and passes a
/// QSYS_10914 key to MsgSystem.Instance.OnMsgSetCmd. Odd steps pass the fixed ID 209, and even
/// steps pass CSPlayer.Instance.GetLeaderOriginID. Quest_10914_Fin sends six keys and
/// Quest_10914_Ing sends three, and both set BtnClickEnable to true in their first step. One step
/// of Quest_10914_Fin also passes a second value taken from CSPlayer.Instance.GetAID.
/// </summary>
public class Quest_10914_Fin : EventHandlerBase
{
    public Quest_10914_Fin() : base()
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
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10914_Fin : LINE_001");
        long imageID = 209;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10914_Fin1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10914_Fin : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        // LINE_002 is the only step in these two classes that calls OnMsgSetCmd with two values:
        // the leader ID first, then the value from GetAID, in that order.
        long aID = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10914_Fin2", imageID, aID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10914_Fin : LINE_003");
        long imageID = 209;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10914_Fin3", imageID);
    }

    void LINE_004(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10914_Fin : LINE_004");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        // Later leader-ID steps pass only the leader ID, without aID.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10914_Fin4", imageID);
    }

    void LINE_005(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10914_Fin : LINE_005");
        long imageID = 209;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10914_Fin5", imageID);
    }

    void LINE_006(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10914_Fin : LINE_006");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10914_Fin6", imageID);
    }

    void LINE_007(int i)
    {
        this.Close();
    }
}

/// <summary>
/// Three messages and Close, and none of them passes aID.
/// </summary>
public class Quest_10914_Ing : EventHandlerBase
{
    public Quest_10914_Ing() : base()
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
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10914_Ing : LINE_001");
        // Same fixed ID 209 as Quest_10914_Fin's odd steps.
        long imageID = 209;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10914_Ing1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10914_Ing : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10914_Ing2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10914_Ing : LINE_003");
        long imageID = 209;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10914_Ing3", imageID);
    }

    void LINE_004(int i)
    {
        this.Close();
    }
}

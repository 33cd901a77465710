
/// <summary>
/// Step methods registered in InitHandler by two EventHandlerBase subclasses log their names under
/// CSUtils.IsDebug() and pass a QSYS_10906 key with a long ID to MsgSystem.Instance.OnMsgSetCmd.
/// Odd-numbered steps use the fixed ID 307, and even-numbered ones use
/// CSPlayer.Instance.GetLeaderOriginID. Quest_10906_Fin sends six keys and Quest_10906_Ing sends
/// three, each followed by a final step that calls Close. BtnClickEnable is set to true by the
/// first step of each class.
/// </summary>
public class Quest_10906_Fin : EventHandlerBase
{
    public Quest_10906_Fin() : base()
    {
    }

    protected override void InitHandler()
    {
        // Seven steps in order: six messages, then Close. Inserting a step means adding both the
        // method and its Add call here, before LINE_007.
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
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10906_Fin : LINE_001");
        long imageID = 307;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10906_Fin1", imageID);
        // Set only in LINE_001, after its message has been passed to OnMsgSetCmd.
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10906_Fin : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10906_Fin2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10906_Fin : LINE_003");
        long imageID = 307;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10906_Fin3", imageID);
    }

    void LINE_004(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10906_Fin : LINE_004");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10906_Fin4", imageID);
    }

    void LINE_005(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10906_Fin : LINE_005");
        long imageID = 307;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10906_Fin5", imageID);
    }

    void LINE_006(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10906_Fin : LINE_006");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10906_Fin6", imageID);
    }

    void LINE_007(int i)
    {
        this.Close();
    }
}

/// <summary>
/// Three message steps, starting and ending on the fixed ID 307, with the leader ID in between.
/// </summary>
public class Quest_10906_Ing : EventHandlerBase
{
    public Quest_10906_Ing() : base()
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
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10906_Ing : LINE_001");
        long imageID = 307;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10906_Ing1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10906_Ing : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10906_Ing2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10906_Ing : LINE_003");
        long imageID = 307;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10906_Ing3", imageID);
    }

    void LINE_004(int i)
    {
        // Reached fourth, after the three message steps registered before it.
        this.Close();
    }
}

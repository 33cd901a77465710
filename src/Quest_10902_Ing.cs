
/// <summary>
/// Registers six step methods on an EventHandlerBase subclass. Five of them send a key from
/// QSYS_10902_Ing1 to QSYS_10902_Ing5 to MsgSystem.Instance.OnMsgSetCmd together with a long ID.
/// The sixth calls Close. Odd-numbered keys carry the fixed ID 271 and even-numbered keys carry
/// CSPlayer.Instance.GetLeaderOriginID, so the two IDs alternate. Only the first step sets
/// BtnClickEnable to true.
/// </summary>
public class Quest_10902_Ing : EventHandlerBase
{
    public Quest_10902_Ing() : base()
    {
    }

    protected override void InitHandler()
    {
        // The Add calls fix the order of the steps, and LINE_006 is added last, after every
        // message step.
        this.FunctionList.Add(LINE_001);
        this.FunctionList.Add(LINE_002);
        this.FunctionList.Add(LINE_003);
        this.FunctionList.Add(LINE_004);
        this.FunctionList.Add(LINE_005);
        this.FunctionList.Add(LINE_006);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10902_Ing : LINE_001");
        long imageID = 271;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10902_Ing1", imageID);
        this.BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10902_Ing : LINE_002");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10902_Ing2", imageID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10902_Ing : LINE_003");
        long imageID = 271;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10902_Ing3", imageID);
    }

    void LINE_004(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10902_Ing : LINE_004");
        long imageID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10902_Ing4", imageID);
    }

    void LINE_005(int i)
    {
        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10902_Ing : LINE_005");
        long imageID = 271;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10902_Ing5", imageID);
    }

    void LINE_006(int i)
    {
        this.Close();
    }
}

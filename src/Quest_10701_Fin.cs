/// <summary>
/// Adds fourteen steps to FunctionList. Steps one through twelve each send one message key to
/// MsgSystem with an npcOriginID that is either the leader's origin ID from CSPlayer or one of two
/// fixed values, 200 and 26, in a set but irregular order. Step thirteen sends its key through
/// OnMsg with no ID, and step fourteen calls Close. Only the first step enables button clicks.
/// </summary>
public class Quest_10701_Fin : EventHandlerBase
{
    public Quest_10701_Fin()
    {

    }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
        FunctionList.Add(LINE_005);
        FunctionList.Add(LINE_006);
        FunctionList.Add(LINE_007);
        FunctionList.Add(LINE_008);
        FunctionList.Add(LINE_009);
        FunctionList.Add(LINE_010);
        FunctionList.Add(LINE_011);
        FunctionList.Add(LINE_012);
        FunctionList.Add(LINE_013);
        FunctionList.Add(LINE_014);
    }

    void LINE_001(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_001");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin1", npcOriginID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_002");
        // Steps two and three use the two fixed IDs, 200 then 26, before returning to the leader.
        long npcOriginID = 200;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin2", npcOriginID);
    }

    void LINE_003(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_003");
        long npcOriginID = 26;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin3", npcOriginID);
    }

    void LINE_004(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_004");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin4", npcOriginID);
    }

    void LINE_005(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_005");
        // Step five reuses 200, and step six then goes straight back to the leader without a 26
        // step.
        long npcOriginID = 200;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin5", npcOriginID);
    }

    void LINE_006(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_006");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin6", npcOriginID);
    }

    void LINE_007(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_007");
        // Steps seven and eight reverse the earlier fixed order, sending 26 before 200.
        long npcOriginID = 26;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin7", npcOriginID);
    }

    void LINE_008(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_008");
        long npcOriginID = 200;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin8", npcOriginID);
    }

    void LINE_009(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_009");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin9", npcOriginID);
    }

    void LINE_010(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_010");
        long npcOriginID = 200;
        // Steps ten and eleven go back to 200 then 26, matching steps two and three.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin10", npcOriginID);
    }

    void LINE_011(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_011");
        long npcOriginID = 26;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin11", npcOriginID);
    }

    void LINE_012(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_012");
        // This is the last step to carry an ID; the leader is read again here rather than reused
        // from earlier steps.
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10701_Fin12", npcOriginID);
    }

    void LINE_013(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10701_Fin : LINE_013");
        // OnMsg takes only the key, so no npcOriginID accompanies this message.
        MsgSystem.Instance.OnMsg("QSYS_10701_Fin13");
    }

    void LINE_014(int i)
    {
        // Close is added fourteenth, after every message step.
        Close();
    }
}

/// <summary>
/// Adds eleven steps to FunctionList; the first ten each send one message key to MsgSystem, and the
/// last calls Close. Steps one through six alternate between a fixed npcOriginID of 164 and the
/// leader's origin ID from CSPlayer. Steps seven through ten use a fixed 222, with a single leader
/// step at eight. Only the first step enables button clicks.
/// </summary>
public class Quest_10611_Fin : EventHandlerBase
{
    public Quest_10611_Fin()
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
    }

    void LINE_001(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_001");
        long npcOriginID = 164;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin1", npcOriginID);
        // Button clicks are enabled only here; later steps do not touch BtnClickEnable.
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_002");
        // The leader ID is read fresh on every leader step, so each call reflects the leader at
        // the moment that step runs.
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin2", npcOriginID);
    }

    void LINE_003(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_003");
        long npcOriginID = 164;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin3", npcOriginID);
    }

    void LINE_004(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_004");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin4", npcOriginID);
    }

    void LINE_005(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_005");
        long npcOriginID = 164;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin5", npcOriginID);
    }

    void LINE_006(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_006");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin6", npcOriginID);
    }

    void LINE_007(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_007");
        // From this step the fixed ID changes from 164 to 222.
        long npcOriginID = 222;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin7", npcOriginID);
    }

    void LINE_008(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_008");
        long npcOriginID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin8", npcOriginID);
    }

    void LINE_009(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_009");
        long npcOriginID = 222;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin9", npcOriginID);
    }

    void LINE_010(int i)
    {
        if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Quest_10611_Fin : LINE_010");
        // Steps nine and ten both use 222 back to back, with no leader step between them.
        long npcOriginID = 222;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10611_Fin10", npcOriginID);
    }

    void LINE_011(int i)
    {
        // Close is added last, so it comes after all ten message steps in FunctionList.
        Close();
    }
}

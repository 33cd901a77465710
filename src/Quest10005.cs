/*
 * Two event handlers play a quest dialogue as an ordered list of steps, and each step sends one
 * keyed message through MsgSystem.Instance. Each constructor defers to the base, and InitHandler
 * puts the step methods into FunctionList in a fixed order. A step passes either a hard-coded long
 * id or the leader origin id, which is read from CSPlayer.Instance each time it is needed. The
 * first step of each handler also sets BtnClickEnable. The last step calls Close, and in
 * Quest_10005_Fin it first calls ReqFinishQuest. Every step takes an int argument that none of
 * them read.
 */
using UnityEngine;
using UnityEngine.UI;

//디버그 함수 및 ShowMessage 
using static CSUtils;


/// <summary>
/// 시티
/// </summary>
public class Quest_10005_Fin : EventHandlerBase
{

    public Quest_10005_Fin()
    : base() { }

    protected override void InitHandler()
    {
        // The order of these Add calls sets each method's position in FunctionList, so inserting
        // or removing a step shifts every later step by one place.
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
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_001");

        // The same literal 216 is sent again in LINE_003. From LINE_004 to LINE_011 the steps
        // alternate between the literal 108 and the leader origin id.
        long iMID = 216;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin1", iMID);
        // This is the only step in this handler that sets BtnClickEnable. The steps after it leave
        // the flag unchanged.
        BtnClickEnable = true;
    }

    //inst is leader
    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_002");
        // The leader id is fetched again inside each step that uses it and is never kept in a
        // field.
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin2", InstanceID);
    }


    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_003");
        long iMID = 216;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin3", iMID);
    }

    void LINE_004(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_004");
        long iMID = 108;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin4", iMID);
    }

    void LINE_005(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_005");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin5", InstanceID);
    }

    void LINE_006(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_006");
        long iMID = 108;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin6", iMID);
    }

    void LINE_007(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_007");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin7", InstanceID);
    }

    void LINE_008(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_008");
        long iMID = 108;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin8", iMID);
    }

    void LINE_009(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_009");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin9", InstanceID);
    }

    void LINE_010(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_010");
        long iMID = 108;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin10", iMID);
    }

    void LINE_011(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_011");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Fin11", InstanceID);
    }

    void LINE_012(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Fin : LINE_012");
        // This step sends its key through OnMsg with no argument, unlike the OnMsgSetCmd calls in
        // the earlier steps.
        MsgSystem.Instance.OnMsg("QSYS_10005_Fin12");
    }

    void LINE_013(int i)
    {
        // The finish request is made before Close, and the value passed is the literal 10201.
        CSPlayer.Instance.ReqFinishQuest(10201);
        Close();
    }
}

/// <summary>
/// 그라드
/// </summary>
public class Quest_10005_Ing : EventHandlerBase
{

    public Quest_10005_Ing()
    : base() { }

    protected override void InitHandler()
    {
        // This handler has only two steps: one message, then Close.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10005_Ing : LINE_001");
        long inst_id = CSPlayer.Instance.GetLeaderOriginID();
        // The leader origin id is the only argument, and BtnClickEnable is set right after the
        // message, as in the other handler's first step.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10005_Ing1", inst_id);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        Close();
    }
}

/*
 * Two handlers play quest message sequences by registering their step methods in order in
 * InitHandler. Each step sends one keyed message through MsgSystem.Instance. Every hard-coded id
 * in this file is 101; the other steps send the leader origin id read from CSPlayer.Instance. In
 * Quest_10009_Fin, seven id-carrying steps are followed by one argument-free message and a step
 * that requests a quest finish and then closes. Quest_10009_Ing has two messages and a close.
 */
using UnityEngine;
using UnityEngine.UI;

//디버그 함수 및 ShowMessage 
using static CSUtils;


/// <summary>
/// 막는 오델
/// </summary>
public class Quest_10009_Fin : EventHandlerBase
{

    public Quest_10009_Fin()
    : base() { }

    protected override void InitHandler()
    {
        // Nine steps are registered. Steps 1 to 7 alternate between the literal 101 and the leader
        // id, step 8 sends a message without an argument, and step 9 finishes and closes.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
        FunctionList.Add(LINE_005);
        FunctionList.Add(LINE_006);
        FunctionList.Add(LINE_007);
        FunctionList.Add(LINE_008);
        FunctionList.Add(LINE_009);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Fin : LINE_001");

        // This is the only step here that sets BtnClickEnable.
        long iMID = 101;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10009_Fin1", iMID);
        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Fin : LINE_002");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10009_Fin2", InstanceID);
    }

    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Fin : LINE_003");
        long iMID = 101;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10009_Fin3", iMID);
    }

    void LINE_004(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Fin : LINE_004");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10009_Fin4", InstanceID);
    }

    void LINE_005(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Fin : LINE_005");

        long iMID = 101;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10009_Fin5", iMID);
    }

    void LINE_006(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Fin : LINE_006");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10009_Fin6", InstanceID);
    }

    void LINE_007(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Fin : LINE_007");
        long iMID = 101;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10009_Fin7", iMID);
    }

    void LINE_008(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Fin : LINE_008");
        // OnMsg sends only the key. This is the last message before the finishing step.
        MsgSystem.Instance.OnMsg("QSYS_10009_Fin8");
    }

    void LINE_009(int i)
    {
        // The value is kept in a long local and passed to ReqFinishQuest. Its literal value is
        // 10303.
        long quest_code = 10303;
        // The request is made before Close, so it happens while the handler is still open.
        CSPlayer.Instance.ReqFinishQuest(quest_code);
        Close();
    }
}



/// <summary>
/// 막는 오델
/// </summary>
public class Quest_10009_Ing : EventHandlerBase
{

    public Quest_10009_Ing()
    : base() { }

    protected override void InitHandler()
    {
        // Three steps are registered: two messages, both carrying 101, and then Close.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Ing : LINE_001");

        long iMID = 101;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10009_Ing1", iMID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10009_Ing : LINE_002");

        // This step sends the same literal 101 as LINE_001, but under key Ing2, and it does not
        // touch BtnClickEnable.
        long iMID = 101;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10009_Ing2", iMID);
    }

    void LINE_003(int i)
    {
        Close();
    }
}

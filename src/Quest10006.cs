/*
 * Two handlers register their step methods in order in InitHandler, and each step sends one keyed
 * message through MsgSystem.Instance. Steps pass either a hard-coded long id or the leader origin
 * id, which is read from CSPlayer.Instance when the step runs. In both classes only the first step
 * sets BtnClickEnable, and the last step calls Close without any finish request. Every step
 * ignores its int argument.
 */
using UnityEngine;
using UnityEngine.UI;

//디버그 함수 및 ShowMessage 
using static CSUtils;


/// <summary>
/// 릴카
/// </summary>
public class Quest_10006_Fin : EventHandlerBase
{

    public Quest_10006_Fin()
    : base() { }

    protected override void InitHandler()
    {
        // Five steps are registered. Their Add order is the sequence of the messages with keys
        // ending 1 to 4, followed by the closing step.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
        FunctionList.Add(LINE_005);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10006_Fin : LINE_001");

        // The literal 11 is sent again in LINE_003. It also appears in the other handler's
        // LINE_004, between two steps that send 87.
        long iMID = 11;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10006_Fin1", iMID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10006_Fin : LINE_002");
        // The leader id is read again on each use. Nothing stores it between steps.
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10006_Fin2", InstanceID);

    }

    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10006_Fin : LINE_003");

        long iMID = 11;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10006_Fin3", iMID);
    }

    void LINE_004(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10006_Fin : LINE_004");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10006_Fin4", InstanceID);
    }

    void LINE_005(int i)
    {
        // This closing step sends no message and makes no finish request before Close.
        Close();
    }
}


public class Quest_10006_Ing : EventHandlerBase
{

    public Quest_10006_Ing()
    : base() { }

    protected override void InitHandler()
    {
        // Six steps are registered here, one more than in the Fin handler. The message keys run
        // from Ing1 to Ing5, and the sixth step closes.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
        FunctionList.Add(LINE_005);
        FunctionList.Add(LINE_006);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10006_Ing : LINE_001");

        // The literal 87 is sent again in LINE_003.
        long iMID = 87;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10006_Ing1", iMID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10006_Ing : LINE_002");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10006_Ing2", InstanceID);

    }

    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10006_Ing : LINE_003");

        long iMID = 87;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10006_Ing3", iMID);
    }

    void LINE_004(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10006_Ing : LINE_004");
        // This step switches the argument to 11, the value the Fin handler uses, while its
        // neighbours send 87 or the leader id.
        long iMID = 11;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10006_Ing4", iMID);
    }

    void LINE_005(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10006_Ing : LINE_005");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10006_Ing5", InstanceID);
    }

    void LINE_006(int i)
    {
        // This closing step sends no message before Close.
        Close();
    }
}

/*
 * Two handlers register their step methods in order, and every message step sends the leader
 * origin id, read freshly from CSPlayer.Instance, under its own key through MsgSystem.Instance. In
 * Quest_10014_Com each of its three message steps sets BtnClickEnable, not only the first one.
 * Both handlers end with a step that only calls Close.
 */
using UnityEngine;
using UnityEngine.UI;

//디버그 함수 및 ShowMessage 
using static CSUtils;


public class Quest_10014_Com : EventHandlerBase
{

    public Quest_10014_Com()
    : base() { }

    protected override void InitHandler()
    {
        // Four steps are registered. The keys Com1 to Com3 each carry the leader id, and the
        // fourth step closes.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10014_Com : LINE_001");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10014_Com1", InstanceID);
        // In this handler BtnClickEnable is set in every message step, so each step sets it to
        // true again after its message.
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10014_Com : LINE_002");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10014_Com2", InstanceID);
        BtnClickEnable = true;
    }

    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10014_Com : LINE_003");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10014_Com3", InstanceID);
        BtnClickEnable = true;
    }

    void LINE_004(int i)
    {
        Close();
    }
}

public class Quest_10014_Fin : EventHandlerBase
{

    public Quest_10014_Fin()
    : base() { }

    protected override void InitHandler()
    {
        // Only one message step and Close are registered.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10014_Fin : LINE_001");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10014_Fin1", InstanceID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        // This closing step sends nothing before Close.
        Close();
    }
}

/*
 * Two handlers register their step methods in order in InitHandler, and each step sends one keyed
 * message through MsgSystem.Instance. A step passes either a hard-coded long id or the leader
 * origin id, which is read from CSPlayer.Instance as it runs. In both handlers BtnClickEnable is
 * set only in the first step, and the last step only calls Close.
 */
using UnityEngine;
using UnityEngine.UI;

//디버그 함수 및 ShowMessage 
using static CSUtils;


/// <summary>
/// 내 털뭉치
/// </summary>
public class Quest_10013_Fin : EventHandlerBase
{

    public Quest_10013_Fin()
    : base() { }

    protected override void InitHandler()
    {
        // Six steps are registered: two literal-id messages, three leader-id messages and then
        // Close.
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
            Debug.Log("Quest_10013_Fin : LINE_001");

        long iMID = 26;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10013_Fin1", iMID);
        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10013_Fin : LINE_002");

        long iMID = 200;
        // This step uses a second literal, 200, after the 26 sent in LINE_001.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10013_Fin2", iMID);
    }

    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10013_Fin : LINE_003");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        // The next three steps all send the leader id, each reading it again, under the keys Fin3,
        // Fin4 and Fin5.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10013_Fin3", InstanceID);
    }

    void LINE_004(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10013_Fin : LINE_004");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10013_Fin4", InstanceID);
    }

    void LINE_005(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10013_Fin : LINE_005");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10013_Fin5", InstanceID);
    }

    void LINE_006(int i)
    {
        Close();
    }
}

/// <summary>
/// 타비킹 공장
/// </summary>
public class Quest_10013_Ing : EventHandlerBase
{

    public Quest_10013_Ing()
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
            Debug.Log("Quest_10013_Ing : LINE_001");

        long iMID = 10813;
        // The literal 10813 is much larger than the other ids passed in these handlers, but it is
        // sent the same way as a long.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10013_Ing1", iMID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        // This closing step sends nothing before Close.
        Close();
    }
}

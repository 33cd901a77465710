/*
 * Two handlers register their step methods in a fixed order, and each step sends one keyed message
 * through MsgSystem.Instance. A step's argument is either a hard-coded long id or the leader
 * origin id, which is read from CSPlayer.Instance as the step runs. Quest_10008_Ing opens with an
 * argument-free OnMsg call instead of OnMsgSetCmd. In both classes BtnClickEnable is set only in
 * the first step, and the last step only calls Close.
 */
using UnityEngine;
using UnityEngine.UI;

//디버그 함수 및 ShowMessage 
using static CSUtils;


/// <summary>
/// 안셀
/// </summary>
public class Quest_10008_Com : EventHandlerBase
{

    public Quest_10008_Com()
    : base() { }

    protected override void InitHandler()
    {
        // Seven steps are registered. The message keys run from Com1 to Com6, and the seventh step
        // closes.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
        FunctionList.Add(LINE_005);
        FunctionList.Add(LINE_006);
        FunctionList.Add(LINE_007);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10008_Com : LINE_001");

        // The literals 60, 177 and 167 each appear only once in this handler. The literal 177 is
        // also passed by the Ing handler's LINE_002.
        long iMID = 60;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10008_Com1", iMID);
        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10008_Com : LINE_002");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10008_Com2", InstanceID);
    }

    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10008_Com : LINE_003");
        long iMID = 177;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10008_Com3", iMID);
    }

    void LINE_004(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10008_Com : LINE_004");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10008_Com4", InstanceID);
    }

    void LINE_005(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10008_Com : LINE_005");
        // This step sends the leader id again, right after LINE_004 did. Two messages in a row
        // therefore carry the same id, read freshly each time.
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10008_Com5", InstanceID);
    }

    void LINE_006(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10008_Com : LINE_006");

        // This is the last message step before the closing step.
        long iMID = 167;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10008_Com6", iMID);
    }

    void LINE_007(int i)
    {
        Close();
    }
}


/// <summary>
/// 몬스터다 두쀍아
/// </summary>
public class Quest_10008_Ing : EventHandlerBase
{

    public Quest_10008_Ing()
    : base() { }

    protected override void InitHandler()
    {
        // Four steps are registered: three messages and then Close.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10008_Ing : LINE_001");
        // OnMsg takes only the key, so this first step sends no id. It still sets BtnClickEnable,
        // as the first step of each handler does.
        MsgSystem.Instance.OnMsg("QSYS_10008_Ing1");
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10008_Ing : LINE_002");

        long iMID = 177;
        // This step uses the same literal 177 that the Com handler passes in LINE_003.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10008_Ing2", iMID);
    }

    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10008_Ing : LINE_003");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10008_Ing3", InstanceID);
    }

    void LINE_004(int i)
    {
        // This closing step sends nothing before Close.
        Close();
    }
}

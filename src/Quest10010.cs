/*
 * Three handlers each register ordered step methods in InitHandler, and each step sends one keyed
 * message through MsgSystem.Instance. Some steps pass two arguments to OnMsgSetCmd: a hard-coded
 * id or the leader origin id, followed by the value from CSPlayer.Instance.GetAID(). In each
 * handler, the first step sets BtnClickEnable and the last step only calls Close. The literal 298
 * is shared by the Fin and Ing handlers, and 177 by the Com and Ing handlers.
 */
using UnityEngine;
using UnityEngine.UI;

//디버그 함수 및 ShowMessage 
using static CSUtils;


/// <summary>
/// 파격빔
/// </summary>
public class Quest_10010_Com : EventHandlerBase
{

    public Quest_10010_Com()
    : base() { }

    protected override void InitHandler()
    {
        // Three steps are registered: two messages and then Close.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10010_Com : LINE_001");

        long iMID = 177;
        // The value from GetAID is read when this step runs and becomes the second argument of the
        // call below, after the literal 177.
        long aid = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10010_Com1", iMID, aid);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10010_Com : LINE_002");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        // This step passes only the leader id, without the value from GetAID.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10010_Com2", InstanceID);
    }

    void LINE_003(int i)
    {
        Close();
    }
}



/// <summary>
/// 진 쎄오
/// </summary>
public class Quest_10010_Fin : EventHandlerBase
{

    public Quest_10010_Fin()
    : base() { }

    protected override void InitHandler()
    {
        // Four steps are registered. The key Fin1 and the key Fin3 both carry the literal 298.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10010_Fin : LINE_001");

        long iMID = 298;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10010_Fin1", iMID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10010_Fin : LINE_002");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        // Here the pair is the leader origin id first and the GetAID value second, and both are
        // read when this step runs.
        long aid = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10010_Fin2", InstanceID, aid);

    }

    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10010_Fin : LINE_003");
        long iMID = 298;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10010_Fin3", iMID);
    }

    void LINE_004(int i)
    {
        Close();
    }
}


/// <summary>
/// 몬스터다
/// </summary>
public class Quest_10010_Ing : EventHandlerBase
{

    public Quest_10010_Ing()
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
            Debug.Log("Quest_10010_Ing : LINE_001");

        long iMID = 298;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10010_Ing1", iMID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10010_Ing : LINE_002");

        // The second step switches from 298 to 177. The third step then sends the leader id.
        long iMID = 177;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10010_Ing2", iMID);
    }

    void LINE_003(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10010_Ing : LINE_003");
        long InstanceID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10010_Ing3", InstanceID);
    }

    void LINE_004(int i)
    {
        Close();
    }
}

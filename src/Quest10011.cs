/*
 * Two short handlers register their step methods in order and send keyed messages through
 * MsgSystem.Instance, each with a hard-coded long id. The first step of each handler sets
 * BtnClickEnable, and the last step only calls Close.
 */
using UnityEngine;
using UnityEngine.UI;

//디버그 함수 및 ShowMessage 
using static CSUtils;


/// <summary>
/// 루시난 모과 검부지
/// </summary>
public class Quest_10011_Fin : EventHandlerBase
{

    public Quest_10011_Fin()
    : base() { }

    protected override void InitHandler()
    {
        // Just one message step and a closing step are registered.
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10011_Fin : LINE_001");

        long iMID = 297;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10011_Fin1", iMID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        Close();
    }
}


public class Quest_10011_Ing : EventHandlerBase
{

    public Quest_10011_Ing()
    : base() { }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10011_Fin : LINE_001");

        long iMID = 297;
        // The first Ing step sends the literal 297, the same value as the Fin handler's only
        // message.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10011_Ing1", iMID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10011_Fin : LINE_002");
        long iMID = 298;
        // This step's literal is 298, not the 297 used in the step before it.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10011_Ing2", iMID);
    }

    void LINE_003(int i)
    {
        Close();
    }
}

/*
 * A single handler registers two steps: one sends a keyed message with a hard-coded long id
 * through MsgSystem.Instance and sets BtnClickEnable, and the next one calls Close.
 */
using UnityEngine;
using UnityEngine.UI;

//디버그 함수 및 ShowMessage 
using static CSUtils;


/// <summary>
/// 삐삐 고장
/// </summary>
public class Quest_10012_Fin : EventHandlerBase
{

    public Quest_10012_Fin()
    : base() { }

    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if (IsDebug())
            Debug.Log("Quest_10012_Fin : LINE_001");

        long iMID = 91;
        // The literal 91 is the only argument. No leader or account value is read in this handler.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10012_Fin1", iMID);
        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        Close();
    }
}

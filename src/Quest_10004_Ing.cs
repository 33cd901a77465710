/*
 * Registers two steps. The first sends QSYS_10004_Ing1 with the fixed value 216 and sets
 * BtnClickEnable. The second closes the handler.
 */
using UnityEngine;

public class Quest_10004_Ing : EventHandlerBase
{
    public Quest_10004_Ing()
    {

    }
    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_10004_Ing : LINE_001");
        }
        // The L suffix makes the literal a long, the same type as the IDs the other handlers pass.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Ing1", 216L);
        BtnClickEnable = true;
    }
    void LINE_002(int i)
    {

        Close();
    }
};

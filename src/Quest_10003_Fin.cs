/*
 * Registers two steps. The first sends QSYS_10003_Fin1 with the fixed value 212 and sets
 * BtnClickEnable. The second closes the handler.
 */
using UnityEngine;

public class Quest_10003_Fin : EventHandlerBase
{
    public Quest_10003_Fin()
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
            Debug.Log("Quest_10003_Fin : LINE_001");
        }
        // No player lookup is made here; the value is hard-coded.
        long CurSelectedNpcID = 212;
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10003_Fin1", CurSelectedNpcID);
        BtnClickEnable = true;
    }
    void LINE_002(int i)
    {

        Close();
    }
};

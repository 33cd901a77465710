/*
 * Two-step event handler. The first step sends QSYS_10002_Ing1 through OnMsg with no ID arguments
 * and sets BtnClickEnable. The second step only calls Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class QSYS_10002_Ing_SP : EventHandlerBase
{

    public QSYS_10002_Ing_SP()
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
            Debug.Log("Quest_10002_Ing : " + "LINE_001");
        }

        MsgSystem.Instance.OnMsg("QSYS_10002_Ing1");


        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {

        Close();
    }
}

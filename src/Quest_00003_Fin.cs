/*
 * Two-step event handler. The first step sends TSYS_Quest_00003_Fin1 with the leader's origin ID
 * and sets BtnClickEnable. The second step asks CSPlayer to finish quest 3 and then calls Close,
 * with no debug log.
 */
using UnityEngine;
using UnityEngine.UI;



public class Quest_00003_Fin : EventHandlerBase {

	public Quest_00003_Fin()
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
            Debug.Log("Quest_00003_Fin : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00003_Fin1", aID);

        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        CSPlayer.Instance.ReqFinishQuest(3L);
        Close();
    }
}

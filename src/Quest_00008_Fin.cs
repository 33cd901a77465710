/*
 * Two-step event handler. The first step sends TSYS_Quest_00008_Fin1 with the leader's origin ID
 * and the player's AID, then sets BtnClickEnable. The second step sends TSYS_Quest_00008_Fin2 with
 * only the leader's origin ID.
 */
using UnityEngine;
using UnityEngine.UI;



public class Quest_00008_Fin : EventHandlerBase {

	public Quest_00008_Fin()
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
            Debug.Log("Quest_00008_Fin : " + "LINE_001");
        }
        long aID = CSPlayer.Instance.GetLeaderOriginID();
        long cUnitID = CSPlayer.Instance.GetAID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00008_Fin1", aID, cUnitID);

        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00008_Fin : " + "LINE_002");
        }

        // Unlike the first step, this one passes no AID and leaves BtnClickEnable untouched.
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00008_Fin2", aID);
    }




}

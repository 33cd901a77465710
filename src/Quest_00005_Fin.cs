/*
 * Event handler with a single step. It sends TSYS_Quest_00005_Fin1 with two IDs, the leader's
 * origin ID followed by the player's AID, and then sets BtnClickEnable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00005_Fin : EventHandlerBase {

	public Quest_00005_Fin()
	{
    }

    protected override void InitHandler()
	{
        
        FunctionList.Add(LINE_001);
    }
    

    void LINE_001(int i)
	{
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00005_Fin : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();
        long cUnitID = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00005_Fin1", aID, cUnitID);

        BtnClickEnable = true;
    }


}

/*
 * Two-step event handler. The first step sends TSYS_Quest_00028_Fin1 with the leader's origin ID
 * and sets BtnClickEnable. The second step sends TSYS_Quest_00028_Fin2 with the leader's origin ID
 * and the player's AID.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00028_Fin : EventHandlerBase {

	public Quest_00028_Fin()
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
            Debug.Log("Quest_00028_Fin : " + "LINE_001");
        }
        
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00028_Fin1", aID);


        BtnClickEnable = true;
    }

    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00028_Fin : " + "LINE_002");
        }
        long aID = CSPlayer.Instance.GetLeaderOriginID();
        // Second argument for the two-ID form, passed after the leader's origin ID.
        long cID = CSPlayer.Instance.GetAID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00028_Fin2", aID, cID);
    }


}

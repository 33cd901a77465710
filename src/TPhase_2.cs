/*
 * Battle-win sequence of five handlers. Three show messages through OnMsgSetCmd with fixed command
 * ids and the account id, one shows a message by key alone, and the last only closes the handler.
 */
using UnityEngine;

public class TPhase_2 : EventHandlerBase 
{
    public TPhase_2()
	{
	}

    protected override void InitHandler()
	{
        FunctionList.Add(new FNHandler(LINE_001));
        FunctionList.Add(new FNHandler(LINE_002));

        FunctionList.Add(new FNHandler(LINE_003));
        FunctionList.Add(new FNHandler(LINE_004));
        FunctionList.Add(new FNHandler(LINE_005));


	}
    
	void LINE_001(int i)
	{

        if (CSUtils.IsDebug())
        {
            Debug.Log("TPhase_2 : LINE_001");
        }

        long nPlayerCMDID = 55;
        long AID = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase2_BattleWin1", nPlayerCMDID, AID);

		// Only the first step sets the button gate; the others leave it unchanged.
		BtnClickEnable = true;
	}

	void LINE_002(int i)
	{
        if (CSUtils.IsDebug())
			Debug.Log ("TPhase_2 : LINE_002");


        long nPlayerCMDID = 132;
        var AID = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase2_BattleWin2", nPlayerCMDID, AID);
    }
    
    void LINE_003(int i)
	{
        if (CSUtils.IsDebug())
			Debug.Log ("TPhase_2 : LINE_003");


        MsgSystem.Instance.OnMsg("TSYS_TPhase2_BattleWin3");
    }
	
	void LINE_004(int i)
	{
        if (CSUtils.IsDebug())
			Debug.Log ("TPhase_2 : LINE_004");



        long nPlayerCMDID = 132;
        var AID = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase2_BattleWin4", nPlayerCMDID, AID);

	}
		
	void LINE_005(int i)
	{
		// Closing is a separate step, so the player must advance once more after the fourth
		// message.
		Close ();
	}
}

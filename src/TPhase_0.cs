/*
 * Plays the opening scenario as eleven handlers added to FunctionList in order. The first resets
 * the HUD, turns off any-click advance, clears the arrow buttons and shows the first opening
 * message with the account id. The next two show further opening messages through OnMsg. The
 * following seven use OnMsgSetCmd with fixed command ids, some with the account id. The last opens
 * the scenario skip window and closes the handler.
 */
using UnityEngine;

public class TPhase_0 : EventHandlerBase 
{
    public TPhase_0()
	{
	}

    protected override void InitHandler()
	{
		FunctionList.Add( new FNHandler( LINE_001));
		FunctionList.Add( new FNHandler( LINE_002));		
        FunctionList.Add(new FNHandler(LINE_003));
        FunctionList.Add(new FNHandler(LINE_004));
        FunctionList.Add(new FNHandler(LINE_005));
        FunctionList.Add(new FNHandler(LINE_006));
        FunctionList.Add(new FNHandler(LINE_007));  
		FunctionList.Add(new FNHandler(LINE_008));
        FunctionList.Add(new FNHandler(LINE_009));
        FunctionList.Add(new FNHandler(LINE_010));
        FunctionList.Add(new FNHandler(LINE_011));  
    }

    void LINE_001(int i)
    {
        // Turned off so that only the button gate, re-armed below, lets the player advance.
        IsAnyClickEnable = false;
        MelbeTra.GUIManager.Instance.HUDInit();
        CSSceneController.Instance.ClearArrowBtns();
   	
		LINE_001Sub();
    }
	
	void LINE_001Sub()
	{

		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_0 : LINE_001Sub");
		
		
		long AID = CSPlayer.Instance.GetAID ();
		
		MsgSystem.Instance.OnMsg ("SCSYS_Opening1", AID);
		
		
		// Only this step sets the button gate; later steps leave it as they find it.
		BtnClickEnable = true;



	}
	
	
	
	
	
	void LINE_002(int i)
	{

		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_0 : LINE_002");
		
		
		
		long AID = CSPlayer.Instance.GetAID ();
		
		MsgSystem.Instance.OnMsg ("SCSYS_Opening2", AID);



		
	}
	
	
	
	
	void LINE_003(int i)
	{

		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_0 : LINE_003");
		
		
		
		long AID = CSPlayer.Instance.GetAID ();
		
		MsgSystem.Instance.OnMsg ("SCSYS_Opening3", AID);


		
	}
	

	
	void LINE_004(int i)
	{
        if (CSUtils.IsDebug())
            Debug.Log("TPhase_0 : LINE_004");

        long nPlayerCMDID = 132;

        long AID = CSPlayer.Instance.GetAID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase0_Opening1", nPlayerCMDID, AID);
	}
	
	void LINE_005(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_0 : LINE_005");

		MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase0_Opening2", 55L);
	}
	
	
	void LINE_006(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_0 : LINE_006");
		
		MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase0_Opening3", 132L);

		
		
	}
	
	void LINE_007(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_0 : LINE_007");
		
		
		MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase0_Opening4", 132L);

	}
	void LINE_008(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_0 : LINE_008");
		
		
		MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase0_Opening5", 24L);

	}
	void LINE_009(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_0 : LINE_009");
		
		
		MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase0_Opening6", 4L);
	}
	
	void LINE_010(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_0 : LINE_010");


		long nPlayerCMDID = 29;
		long AID = CSPlayer.Instance.GetAID();
		MsgSystem.Instance.OnMsgSetCmd("TSYS_TPhase0_Opening7", nPlayerCMDID, AID);

	}


	void LINE_011(int i)
	{
        // The skip window is opened before the handler closes.
        MelbeTra.GUIManager.Instance.Open_5462_WIN_ScenarioSkip();
	        
		Close();
    }
}

/*
 * Two steps. The first shows the building message held on the player object, if any, with command
 * id 191 and clears it so it is shown only once. The second closes the handler.
 */
using UnityEngine;

public class TPhase_TrainingTemplate : EventHandlerBase 
{

	public TPhase_TrainingTemplate ()
	{

		
	}
	
	protected override void InitHandler()
	{
		FunctionList.Add( new FNHandler( LINE_001 ));		
		FunctionList.Add( new FNHandler( LINE_002 ));		

	}
		
	void LINE_001(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_TrainingTemplate LINE_001()");

		if(CSPlayer.Instance.TempBuildingMSG != null)
		{
            MsgSystem.Instance.OnMsgSetCmd(CSPlayer.Instance.TempBuildingMSG, 191L);
							        
			CSPlayer.Instance.TempBuildingMSG = null;
			
		}
 
		
		
		
		BtnClickEnable = true;

	}
	
	void LINE_002(int i)
	{
		if (CSUtils.IsDebug ())
			Debug.Log ("TPhase_TrainingTemplate LINE_002()");
				
		Close ();
		
	}
		
}

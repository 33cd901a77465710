/// <summary>
/// Registers five steps into FunctionList. Steps one to four log under CSUtils.IsDebug() and send
/// keys QSYS_10805_Ing1 to Ing4 with ids 255, the current leader origin ID, 271 and 255 again. Step
/// one sets BtnClickEnable to true, and step five calls Close().
/// </summary>
public class Quest_10805_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add( LINE_001 );
		FunctionList.Add( LINE_002 );
		FunctionList.Add( LINE_003 );
		FunctionList.Add( LINE_004 );
		FunctionList.Add( LINE_005 );
	}
	private void LINE_001(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10805_Ing : LINE_001" ); }
		long id = 255;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10805_Ing1", id);
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10805_Ing : LINE_002" ); }
		// Only step two uses the player's leader ID; the other message steps pass literals.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10805_Ing2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10805_Ing : LINE_003" ); }
		long id = 271;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10805_Ing3", id);
	}
	private void LINE_004(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10805_Ing : LINE_004" ); }
		// This repeats the literal used in step one.
		long id = 255;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10805_Ing4", id);
	}
	private void LINE_005(int i)
	{
		// The final step sends no message.
		Close();
	}
}

/// <summary>
/// Registers five steps. Steps one to four log their name when CSUtils.IsDebug() is true and send
/// keys QSYS_10805_Fin1 to Fin4 through OnMsgSetCmd. The ids are the fixed 255, then the fixed 271,
/// then the current leader origin ID twice. Step one also sets BtnClickEnable to true, and step
/// five calls Close().
/// </summary>
public class Quest_10805_Fin : EventHandlerBase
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
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10805_Fin : LINE_001" ); }
		long id = 255;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10805_Fin1", id);
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		// Here the id is assigned before the debug check, but the value passed does not depend on
		// that order.
		long id = 271;
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10805_Fin : LINE_002" ); }
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10805_Fin2", id);
	}
	private void LINE_003(int i)
	{
		// Steps three and four each call GetLeaderOriginID separately, so both see the leader
		// current at their own call.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10805_Fin : LINE_003" ); }
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10805_Fin3", id);
	}
	private void LINE_004(int i)
	{
		long id = CSPlayer.Instance.GetLeaderOriginID();
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10805_Fin : LINE_004" ); }
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10805_Fin4", id);
	}
	private void LINE_005(int i)
	{
		// Close() is appended last, after the four message steps.
		Close();
	}
}

/// <summary>
/// Registers seven steps into FunctionList. Steps one to six log under CSUtils.IsDebug() and send
/// keys QSYS_10810_Fin1 to Fin6 through OnMsgSetCmd. Steps two and five pass the fixed id 10718,
/// and steps one, three, four and six pass CSPlayer.Instance.GetLeaderOriginID() as read when each
/// runs. Step one also sets BtnClickEnable to true, and step seven calls Close().
/// </summary>
public class Quest_10810_Fin : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add( LINE_001 );
		FunctionList.Add( LINE_002 );
		FunctionList.Add( LINE_003 );
		FunctionList.Add( LINE_004 );
		FunctionList.Add( LINE_005 );
		FunctionList.Add( LINE_006 );
		FunctionList.Add( LINE_007 );
	}
	private void LINE_001(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10810_Fin : LINE_001" ); }
		// Step one passes the leader ID rather than a literal.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10810_Fin1", id);
		// BtnClickEnable is set only here.
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10810_Fin : LINE_002" ); }
		long id = 10718;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10810_Fin2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10810_Fin : LINE_003" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10810_Fin3", id);
	}
	private void LINE_004(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10810_Fin : LINE_004" ); }
		// Steps three and four back to back each read the leader ID on their own.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10810_Fin4", id);
	}
	private void LINE_005(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10810_Fin : LINE_005" ); }
		long id = 10718;
		// This is the same literal as step two.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10810_Fin5", id);
	}
	private void LINE_006(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10810_Fin : LINE_006" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10810_Fin6", id);
	}
	private void LINE_007(int i)
	{
		// The last step has no message and no debug log.
		Close();
	}
}

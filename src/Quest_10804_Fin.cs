/// <summary>
/// Registers three steps: a message with key QSYS_10804_Fin1 and fixed id 10718 that also sets
/// BtnClickEnable to true, a message with key QSYS_10804_Fin2 carrying the current leader origin
/// ID, and Close().
/// </summary>
public class Quest_10804_Fin : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add( LINE_001 );
		FunctionList.Add( LINE_002 );
		FunctionList.Add( LINE_003 );
	}
	private void LINE_001(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10804_Fin : LINE_001" ); }
		long id = 10718;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10804_Fin1", id);
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10804_Fin : LINE_002" ); }
		// The ID is fetched when this step runs, not when the handler is set up.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10804_Fin2", id);
	}
	private void LINE_003(int i)
	{
		Close();
	}
}

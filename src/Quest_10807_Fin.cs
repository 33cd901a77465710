/// <summary>
/// Registers four steps. Steps one and three send keys QSYS_10807_Fin1 and Fin3 with the current
/// leader origin ID, step two sends Fin2 with the fixed id 113, and step four calls Close(). Step
/// one, which here passes the leader ID rather than a literal, also sets BtnClickEnable to true.
/// </summary>
public class Quest_10807_Fin : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add( LINE_001 );
		FunctionList.Add( LINE_002 );
		FunctionList.Add( LINE_003 );
		FunctionList.Add( LINE_004 );
	}
	private void LINE_001(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10807_Fin : LINE_001" ); }
		// The leader ID is read when this step runs, and step three reads it again separately.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10807_Fin1", id);
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10807_Fin : LINE_002" ); }
		long id = 113;
		// Step two is the only one in this class to pass a literal id.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10807_Fin2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10807_Fin : LINE_003" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10807_Fin3", id);
	}
	private void LINE_004(int i)
	{
		// Close() is appended last.
		Close();
	}
}

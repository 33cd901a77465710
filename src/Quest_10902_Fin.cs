/// <summary>
/// Registers four steps. Steps one and three send keys QSYS_10902_Fin1 and Fin3 with the fixed id
/// 271, step two sends Fin2 with the leader origin ID read at that moment, and step four calls
/// Close(). Step one also sets BtnClickEnable to true.
/// </summary>
public class Quest_10902_Fin : EventHandlerBase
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
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10902_Fin : LINE_001" ); }
		long id = 271;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10902_Fin1", id);
		// No other step in this class changes BtnClickEnable.
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10902_Fin : LINE_002" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10902_Fin2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10902_Fin : LINE_003" ); }
		long id = 271;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10902_Fin3", id);
	}
	private void LINE_004(int i)
	{
		// Close() is appended last, after the three message steps.
		Close();
	}
}

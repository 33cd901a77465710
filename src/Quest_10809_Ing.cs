/// <summary>
/// Registers five steps. Steps one to four send keys QSYS_10809_Ing1 to Ing4, with debug logging
/// first. Odd steps pass the fixed id 306, and even steps pass the leader origin ID read at that
/// moment. Step one sets BtnClickEnable to true, and step five calls Close().
/// </summary>
public class Quest_10809_Ing : EventHandlerBase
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
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Ing : LINE_001" ); }
		long id = 306;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Ing1", id);
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Ing : LINE_002" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Ing2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Ing : LINE_003" ); }
		// This is the same literal as step one.
		long id = 306;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Ing3", id);
	}
	private void LINE_004(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Ing : LINE_004" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Ing4", id);
	}
	private void LINE_005(int i)
	{
		// Close() is appended last, after the four message steps.
		Close();
	}
}

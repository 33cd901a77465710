/// <summary>
/// Registers ten steps into FunctionList, appended in order LINE_001 to LINE_010. Each of the first
/// nine logs its name when CSUtils.IsDebug() is true and sends the key QSYS_10809_Fin plus its step
/// number through MsgSystem.Instance.OnMsgSetCmd. Odd steps 1 to 9 pass the fixed id 306, and even
/// steps 2 to 8 pass CSPlayer.Instance.GetLeaderOriginID() as read at that moment. Only step one
/// sets BtnClickEnable to true, and step ten calls Close().
/// </summary>
public class Quest_10809_Fin : EventHandlerBase
{
	/// <summary>
	/// The append order decides each step's position. Moving a line swaps which key or id appears
	/// at that point in the sequence, and Close() must stay the final entry.
	/// </summary>
	protected override void InitHandler()
	{
		FunctionList.Add( LINE_001 );
		FunctionList.Add( LINE_002 );
		FunctionList.Add( LINE_003 );
		FunctionList.Add( LINE_004 );
		FunctionList.Add( LINE_005 );
		FunctionList.Add( LINE_006 );
		FunctionList.Add( LINE_007 );
		FunctionList.Add( LINE_008 );
		FunctionList.Add( LINE_009 );
		FunctionList.Add( LINE_010 );
	}
	private void LINE_001(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Fin : LINE_001" ); }
		// Steps 3, 5, 7 and 9 repeat this same literal.
		long id = 306;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Fin1", id);
		// BtnClickEnable is set after the first message and is not changed again by this class.
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Fin : LINE_002" ); }
		// The ID is fetched fresh on each even step, so a leader change between steps changes the
		// id in later messages.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Fin2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Fin : LINE_003" ); }
		long id = 306;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Fin3", id);
	}
	private void LINE_004(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Fin : LINE_004" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Fin4", id);
	}
	private void LINE_005(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Fin : LINE_005" ); }
		long id = 306;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Fin5", id);
	}
	private void LINE_006(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Fin : LINE_006" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Fin6", id);
	}
	private void LINE_007(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Fin : LINE_007" ); }
		long id = 306;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Fin7", id);
	}
	private void LINE_008(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Fin : LINE_008" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Fin8", id);
	}
	private void LINE_009(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10809_Fin : LINE_009" ); }
		long id = 306;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10809_Fin9", id);
	}
	private void LINE_010(int i)
	{
		// This step has no message and no debug log, only Close().
		Close();
	}
}

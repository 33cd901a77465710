/// <summary>
/// Registers five steps into FunctionList. Steps one to four send keys QSYS_10804_Ing1 to Ing4
/// through MsgSystem.Instance.OnMsgSetCmd, with debug logging first. Odd steps pass the fixed id
/// 10718, and even steps pass CSPlayer.Instance.GetLeaderOriginID() as read at that moment. Step
/// one sets BtnClickEnable to true, and step five calls Close().
/// </summary>
public class Quest_10804_Ing : EventHandlerBase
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
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10804_Ing : LINE_001" ); }
		long id = 10718;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10804_Ing1", id);
		// BtnClickEnable is set only here, after the first message.
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10804_Ing : LINE_002" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10804_Ing2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10804_Ing : LINE_003" ); }
		long id = 10718;
		// This is the same literal that step one passes.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10804_Ing3", id);
	}
	private void LINE_004(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10804_Ing : LINE_004" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10804_Ing4", id);
	}
	private void LINE_005(int i)
	{
		// The last registered step has no message and no debug log.
		Close();
	}
}

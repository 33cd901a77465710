/// <summary>
/// Registers six steps into FunctionList. Steps one to five each log their name under
/// CSUtils.IsDebug() and send a QSYS_10803_Ing key numbered like the step through
/// MsgSystem.Instance.OnMsgSetCmd. Steps 1, 3 and 5 pass the fixed id 307, while steps 2 and 4 pass
/// the current CSPlayer leader origin ID. Step one also sets BtnClickEnable to true, and step six
/// calls Close().
/// </summary>
public class Quest_10803_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add( LINE_001 );
		FunctionList.Add( LINE_002 );
		FunctionList.Add( LINE_003 );
		FunctionList.Add( LINE_004 );
		FunctionList.Add( LINE_005 );
		FunctionList.Add( LINE_006 );
	}
	private void LINE_001(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Ing : LINE_001" ); }
		long id = 307;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Ing1", id);
		// This is the only assignment of BtnClickEnable in this class.
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Ing : LINE_002" ); }
		// Read at call time, so a leader change between steps shows up in later messages.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Ing2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Ing : LINE_003" ); }
		long id = 307;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Ing3", id);
	}
	private void LINE_004(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Ing : LINE_004" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Ing4", id);
	}
	private void LINE_005(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Ing : LINE_005" ); }
		long id = 307;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Ing5", id);
	}
	private void LINE_006(int i)
	{
		// Close() is appended last, after every message step.
		Close();
	}
}

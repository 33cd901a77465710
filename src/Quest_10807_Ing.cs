/// <summary>
/// Registers six steps into FunctionList. Steps one to five log under CSUtils.IsDebug() and send
/// keys QSYS_10807_Ing1 to Ing5 through OnMsgSetCmd. Their ids are 113, 10718, the current leader
/// origin ID twice, then 113 again. Step one sets BtnClickEnable to true, and step six calls
/// Close().
/// </summary>
public class Quest_10807_Ing : EventHandlerBase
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
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10807_Ing : LINE_001" ); }
		long id = 113;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10807_Ing1", id);
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10807_Ing : LINE_002" ); }
		long id = 10718;
		// A different literal from the 113 used in steps one and five.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10807_Ing2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10807_Ing : LINE_003" ); }
		// Steps three and four each fetch the leader ID themselves rather than sharing one value.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10807_Ing3", id);
	}
	private void LINE_004(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10807_Ing : LINE_004" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10807_Ing4", id);
	}
	private void LINE_005(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10807_Ing : LINE_005" ); }
		long id = 113;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10807_Ing5", id);
	}
	private void LINE_006(int i)
	{
		// The last step has no message and no debug log.
		Close();
	}
}

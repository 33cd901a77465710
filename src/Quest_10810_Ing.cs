/// <summary>
/// Registers three steps: a key QSYS_10810_Ing1 sent through MsgSystem.Instance.OnMsg with no id
/// that also sets BtnClickEnable to true, a key QSYS_10810_Ing2 sent through OnMsgSetCmd with the
/// current leader origin ID, and Close().
/// </summary>
public class Quest_10810_Ing : EventHandlerBase
{
	protected override void InitHandler()
	{
		FunctionList.Add( LINE_001 );
		FunctionList.Add( LINE_002 );
		FunctionList.Add( LINE_003 );
	}
	private void LINE_001(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10810_Ing : LINE_001" ); }
		// Unlike the other message steps, this one uses OnMsg and passes only the key.
		MsgSystem.Instance.OnMsg("QSYS_10810_Ing1");
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10810_Ing : LINE_002" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10810_Ing2", id);
	}
	private void LINE_003(int i)
	{
		Close();
	}
}

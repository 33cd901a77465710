/// <summary>
/// Registers fifteen step methods into the inherited FunctionList, appended in the order LINE_001
/// to LINE_015. Each of the first fourteen steps logs its own name when CSUtils.IsDebug() is true,
/// then passes a key to MsgSystem.Instance.OnMsgSetCmd together with an id. The key is
/// QSYS_10803_Fin followed by the step number. Odd steps pass the fixed id 307, and even steps pass
/// whatever CSPlayer.Instance.GetLeaderOriginID() returns when they run. Only the first step
/// touches BtnClickEnable, setting it to true, and the fifteenth step only calls Close().
/// </summary>
public class Quest_10803_Fin : EventHandlerBase
{
	/// <summary>
	/// The order of these Add calls fixes each step's position in FunctionList. Moving a line
	/// changes which message sits at which position, and Close() is appended last, after every
	/// message step.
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
		FunctionList.Add( LINE_011 );
		FunctionList.Add( LINE_012 );
		FunctionList.Add( LINE_013 );
		FunctionList.Add( LINE_014 );
		FunctionList.Add( LINE_015 );
	}
	private void LINE_001(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_001" ); }
		// Steps 1, 3, 5, 7, 9, 11 and 13 all pass this same literal.
		long id = 307;
		// The key's trailing number matches the method number, so LINE_001 sends Fin1 and LINE_014
		// sends Fin14. Renumbering a step without its key breaks that pairing.
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin1", id);
		// BtnClickEnable is set only after the first message has been issued, and no later step in
		// this class changes it.
		BtnClickEnable = true;
	}
	private void LINE_002(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_002" ); }
		// The leader's origin ID is read anew on every even step rather than stored, so each
		// message carries the value current at that moment.
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin2", id);
	}
	private void LINE_003(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_003" ); }
		long id = 307;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin3", id);
	}
	private void LINE_004(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_004" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin4", id);
	}
	private void LINE_005(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_005" ); }
		long id = 307;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin5", id);
	}
	private void LINE_006(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_006" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin6", id);
	}
	private void LINE_007(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_007" ); }
		long id = 307;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin7", id);
	}
	private void LINE_008(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_008" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin8", id);
	}
	private void LINE_009(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_009" ); }
		long id = 307;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin9", id);
	}
	private void LINE_010(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_010" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin10", id);
	}
	private void LINE_011(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_011" ); }
		long id = 307;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin11", id);
	}
	private void LINE_012(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_012" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin12", id);
	}
	private void LINE_013(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_013" ); }
		long id = 307;
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin13", id);
	}
	private void LINE_014(int i)
	{
		if ( CSUtils.IsDebug() ) { UnityEngine.Debug.Log( "Quest_10803_Fin : LINE_014" ); }
		long id = CSPlayer.Instance.GetLeaderOriginID();
		MsgSystem.Instance.OnMsgSetCmd("QSYS_10803_Fin14", id);
	}
	private void LINE_015(int i)
	{
		// The closing step sends no message and writes no debug log.
		Close();
	}
}

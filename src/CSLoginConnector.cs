/*
 * Connects to the login server, sends the login credentials and passes everything the server sends
 * back to the player and global variable stores. A caller runs ConnectLogin first, which takes the
 * login address from the global config. It then runs RequestLogin, which sends the ID, password,
 * platform and game version, followed by the login command. IsAlreadyLoginConnecting and
 * IsLogining stop repeats of those two calls until Disconnect clears them. The alert flag decides
 * whether a dropped connection raises a user message.
 */
using System;
using UnityEngine;
using LanvoTra;

public class CSLoginConnector : DralaTec.CSConnector2
{
	/// <summary>
	/// Set once RequestLogin starts sending credentials; later RequestLogin calls do nothing until
	/// Disconnect resets it.
	/// </summary>
	public bool  IsLogining = false;
	/// <summary>
	/// When true, OnDisconnected shows no message; Disconnect sets it, while Init and ConnectLogin
	/// clear it.
	/// </summary>
	private bool m_disableAlert = false;
	/// <summary>
	/// Created lazily by Instance with no lock, so the first access should come from a single
	/// thread.
	/// </summary>
	private static CSLoginConnector instance;

	/// <summary>
	/// Set by the first ConnectLogin and cleared only by Disconnect, so a second ConnectLogin
	/// returns false even if the first attempt failed to connect.
	/// </summary>
	public bool IsAlreadyLoginConnecting = false;
	
	public CSLoginConnector()
	{
	}

	public override void Init()
	{
		base.Init();
		m_disableAlert = false;
	}

    public bool DisableAlert
    {
        get { return m_disableAlert; }
        set { m_disableAlert = value; }
    }
	
	public static CSLoginConnector Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CSLoginConnector();
			}
			return instance;
		}
	}	

	public bool ConnectLogin()
	{
		if (CSUtils.IsDebug()) {
			Debug.Log("try connect LoginServer: ");
		}
		if (IsAlreadyLoginConnecting == false) {
			IsAlreadyLoginConnecting = true;
		}
		else {
			if (CSUtils.IsDebug()) {
				Debug.Log("Already Req Connect: " );
			}
			return false;
		}


		LoginServerInfo info = GlobalConfig.Instance.GetLoginServerInfo();
		if (CSUtils.IsDebug()) {
			Debug.Log(" try connect LoginServer: " + info.m_ip + '\n');

		}
		string url = info.m_ip;
		// A configured URL takes precedence over the IP; LoginServerInfo's SetIP and SetURL keep
		// m_useURL matching whichever was set last.
		if (info.m_useURL)
		{
			url = info.m_url;
		}

		Exception excp;
		bool isConnected = Connect(url, info.m_port, out excp);
		if (CSUtils.IsDebug()) {
			Debug.Log( "connect result: " + isConnected.ToString() + '\n');
		}
		// A failed connection is only logged here; the false return leaves the reaction to the
		// caller.
		if (!isConnected && excp != null) {
			if (CSUtils.IsDebug()) {
				Debug.Log( "cann't connect LoginServer " + excp.ToString());
			}
		}
		
		// The alert is re-enabled whether or not the connection succeeded.
		DisableAlert = false;
		return isConnected;
	}

	protected override string GetName()
	{
		return "CSLoginConnector";
	}

	public override void Disconnect()
	{
		if (CSUtils.IsDebug()) {
			Debug.Log( "loginserver Disconnect ");
		}
		// Set before base.Disconnect so that OnDisconnected, if this close raises it, stays
		// silent.
		m_disableAlert = true;
		IsLogining = false;
		IsAlreadyLoginConnecting = false;
		base.Disconnect();	
	}


	public override void OnDisconnected()
	{
        if (m_disableAlert)
		    return;
        MsgSystem.Instance.OnMsg("SYS_Login_Disconnect");
	}

	/// <summary>
	/// Each numeric variable the server pushes goes straight into the global variable table.
	/// </summary>
	protected override void OnData(long Var, long Value)
	{
		GlobalVar.Instance.UpdateMyVarOne(Var, Value);
	}
	
	/// <summary>
	/// This and the remaining packet handlers hand their arguments to CSPlayer unchanged.
	/// </summary>
	protected override void OnCommand(LanvoTra.PacketCommandID CommandID, LanvoTra.VarOwnerType type, long OwnerID)
	{
		CSPlayer.Instance.OnCommand(CommandID,  type,  OwnerID);
	}
		
	protected override void OnVariableString(int varType, int length, VarOwnerType type, long OwnerID, params byte[] buf)
	{
		CSPlayer.Instance.OnVariableString(varType, length, type, OwnerID, buf);
	}
	
	protected override void OnCommandWithVariableLengthString(CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{										
		CSPlayer.Instance.OnCommandWithVariableLengthString(HeaderPartPacket, strLength, strContents);
	}	

	protected override void OnBinaryPacketArrived(BinaryPacketHeaderPart HeaderPartPacket, int strLength, params byte[] strContents)
	{				
		CSPlayer.Instance.OnBinaryPacketArrivedOnPlayer(HeaderPartPacket, strLength, strContents);
	}

	protected override void OnSerializedPacketArrived(int a_PacketCommanderID, int dataLength, params byte[] DataBuf)
	{
		CSPlayer.Instance.ProcessSerializedPacket(a_PacketCommanderID, dataLength, DataBuf);
	}

	public void RequestLogin()
	{
		if (CSUtils.IsDebug()) {
			Debug.Log(" 1 RequestLogin   " + IsLogining);
		}
		if (IsLogining == false)
		{
			if (CSUtils.IsDebug()) {
				Debug.Log(" 1-1 RequestLogin   ");
			}
			IsLogining = true;

			ServerType serverType = GlobalConfig.Instance.GetServerType();

			// In skip-login mode the password becomes the quick-login server ID when it is
			// positive, otherwise a fixed string; the CHINA type outside the editor also uses the
			// fixed string, and every other case keeps the password set earlier.
			if(GlobalConfig.Instance.IsSkipLoginWindow)
			{
				if(CSSecuritySocketPolicy.QuickLoginServerID > 0)
				{
					int SvrID = CSSecuritySocketPolicy.QuickLoginServerID;
					CSPlayer.Instance.myPasswd = SvrID.ToString();
				}
				else
					CSPlayer.Instance.myPasswd = "aaa";
			}
			else if(serverType == ServerType.CHINA && !GlobalConfig.IsEditor())
			{
				CSPlayer.Instance.myPasswd = "aaa";
			}

			// An empty ID aborts with a relogin message, but IsLogining stays true, so another
			// RequestLogin does nothing until Disconnect.
			if (CSPlayer.Instance.myID.Length < 1)
			{
                MsgSystem.Instance.OnMsg("SYS_ConnectFail_ReLogin");
                return;
			}

			string MSG = "ID: " + CSPlayer.Instance.myID;
			if (CSUtils.IsDebug()) {
				Debug.Log(" 2 RequestLogin   " + MSG);
			}	

			
			// ID, password, platform and version go out as data variables before the RequestLogin
			// command, so the server holds them all when the command arrives.
			SendASCIIString((int)(VarOwnerType.DataVarValueList), (int)(DataVarValueListType.ID), CSPlayer.Instance.myID);
			SendASCIIString((int)(VarOwnerType.DataVarValueList), (int)(DataVarValueListType.PW), CSPlayer.Instance.myPasswd);
			SendVarOne((int)(DataVarValueListType.PlatformKey), (long)Application.platform, VarOwnerType.DataVarValueList, 10);
			SendVarOne((int)(DataVarValueListType.GameVer), (long)(GlobalConfig.Instance.ExeVer), VarOwnerType.DataVarValueList, 10);

			SendCommandOne(PacketCommandID.RequestLogin, VarOwnerType.CommandOwnerType, (long)0);
		}
	}
}

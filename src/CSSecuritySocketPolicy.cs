/*
 * Checks socket policy and opens connections to the login and game servers. On a web player each
 * host must first serve a socket policy, which is prefetched for a single IP or for each address a
 * URL resolves to. If no prefetch succeeds, a temporary failure is reported. ConnectGameServer
 * looks up server data by ID, connects the game connector, records the current and origin server
 * IDs and name in the global config, and requests login on the game server. Quick login takes the
 * same path with the stored quick-login server ID.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using LanvoTra;


public static class CSSecuritySocketPolicy
{
	private static int _socketPolicyPort = 20005;
    public static int SocketPolicyPort
    {
        get { return _socketPolicyPort; }
        set { _socketPolicyPort = value; }
    }
	
	private static bool Security_PrefetchSocketPolicy(string ip, int timeout)
	{
		// On port 843 no prefetch is made and success is reported at once.
		if(SocketPolicyPort == 843)
			return true;
		
		return Security.PrefetchSocketPolicy(ip, SocketPolicyPort, timeout);		
	}

	private static long _curGameServerID;

	public static long GetConvertGameServerID()
	{
		ServerType serverType =	GlobalConfig.Instance.GetServerType();
		if(serverType == ServerType.DALTANIA)
		{
			// DALTANIA folds server IDs by hundreds: ID 205 gives 2.05, floored to 2; every other
			// server type returns 101.
			float shareID = (float)(CurGameServerID) * 0.01f;
			return (long)Mathf.FloorToInt(shareID);
		}
		else
			return 101;
	}

	public static int _quickLoginServerID = 0;
	public static int QuickLoginServerID
	{
		get
		{
			return _quickLoginServerID;
		}
		set
		{
			_quickLoginServerID = value;
		}
	}

	
	/// <summary>
	/// Does nothing outside a web player; a failed DNS lookup returns silently, with no message.
	/// </summary>
	public static void CheckLoginSockPolicy()
	{
		LoginServerInfo info = GlobalConfig.Instance.GetLoginServerInfo();
		if (GlobalConfig.IsWebPlayer())
		{
			bool isConnectOk = true;
			if (info.m_useURL)
			{
				System.Net.IPAddress[] addresses;
				try
				{
					addresses = System.Net.Dns.GetHostAddresses(info.m_url);
				}
				catch (Exception e)
				{
					Debug.Log("GetHostAddress " + e.ToString());
					return;
				}
				foreach (IPAddress address in addresses)
				{
					string IP = address.ToString();
					if (Security_PrefetchSocketPolicy(IP, 5 * 1000) == true)
					{
						CSLoginView.StrB.Append("  Prefetch Success ");
						// Cleared by the first successful prefetch, so it ends true only when
						// every address failed; the error view is then flagged and a temporary
						// failure with 998 is shown.
						isConnectOk = false;
						break;
					}
				}
			}
			else
			{
				string IP = info.m_ip.ToString();
				if (Security_PrefetchSocketPolicy(IP, 5 * 1000) == true)
				{
					CSLoginView.StrB.Append("  Prefetch Success ");
					isConnectOk = false;
				}
			}
			if (isConnectOk == true)
			{
				CSLoginView.StrB.Append("  Prefetch Failed ");
				CSLoginView.IsView_Error = true;
				MsgSystem.Instance.OnMsg("SYS_ConnectFail_Temporary", 998);
			}
		}
	}

	public static long CurGameServerID
	{
		get
		{
			return _curGameServerID;
		}
	}
	
	
	public static bool ConnectGameServer(long SvrID)
	{
		CSGlobalGameServerInfo.GameServerData svrData = CSGlobalGameServerInfo.Instance.FindServerData(SvrID);
		if (svrData == null)
		{
			return false;
		}
		
		long iPort = svrData.ServerPort;
		string strIP;
		if (svrData.useURL == true)
		{
			strIP = svrData.ServerURL;
		}
		else
		{
			// ServerIP goes through IPAddress's numeric constructor and comes out as dotted text.
			IPAddress ipAdress = new IPAddress(svrData.ServerIP);
			strIP = ipAdress.ToString();
		}

		// Servers with flag 4 are refused unless CSPlayer.IsGM returns true; the check follows
		// address building but precedes any network work.
		if(svrData.ServerFlag == 4 && !CSPlayer.Instance.IsGM())
		{
			return false;
		}

		if (GlobalConfig.IsWebPlayer())
		{
			bool isConnectOk = true;

			if(!svrData.useURL)
			{
				if(Security_PrefetchSocketPolicy(strIP, 5 * 1000) == true)
				{
					isConnectOk = false;
				}
			}
			else
			{
				
				System.Net.IPAddress[] addresses;
				try
				{
					addresses = System.Net.Dns.GetHostAddresses(strIP);
				}
				catch (Exception e)
				{
					if (CSUtils.IsDebug()) {
						Debug.Log("GetHostAddress " + e.ToString());
					}
					return false;
				}
				
				foreach (IPAddress address in addresses)
				{
					string IP = address.ToString();
					if (Security_PrefetchSocketPolicy(IP, 5 * 1000) == true)
					{
						isConnectOk = false;
						break;
					}
				}
			}
			
			// With no successful prefetch, a temporary failure with 999 is reported and no socket
			// connection is attempted.
			if(isConnectOk == true)
			{
				MsgSystem.Instance.OnMsg("SYS_ConnectFail_Temporary", 999);
				return false;
			}
		}


		Exception excp = null;
		{
			if (CSGameConnector.Instance.Connect(strIP, (int)iPort, out excp))
			{
				if (CSUtils.IsDebug()) {
					Debug.Log("Game Server Connect OK, ip:" + strIP.ToString() + ", port:" + iPort);
				}
				CSGameConnector.Instance.DisableAlert = false;
				GlobalConfig.Instance.CurGameServerID = SvrID;
				_curGameServerID = SvrID;

				
				// The origin ID changes only when the target is not the shared server, so a move
				// onto the shared server keeps the previous origin, which the login request sends.
				if(CSGlobalGameServerInfo.Instance.GetShareGameServerID() != SvrID)
					GlobalConfig.Instance.OriginGameServerID = SvrID;
				
				CSGameConnector.Instance.RequestLoginToGameServer(GlobalConfig.Instance.OriginGameServerID);

				CSGlobalGameServerInfo.GameServerData findSvr = CSGlobalGameServerInfo.Instance.FindServerData(SvrID);
				if(findSvr != null)
				{
					GlobalConfig.Instance.CurGameServerName = findSvr.ServerName;
				}

				// Passes the connected server ID to the hosting page's setuserinfo function.
				Application.ExternalCall("setuserinfo", (int)_curGameServerID);
				return true;
			}
		}
		
		if (CSUtils.IsDebug()) {	
			Debug.Log(strIP.ToString() + " Game Server Connect FAIL, port: " + iPort);
		}

        MsgSystem.Instance.OnMsg("SYS_ConnectFail_CloseServer");
		return false;
	}
	
	public static bool ConnectGameServer_Quick()
	{
		return ConnectGameServer(_quickLoginServerID);
	}
}

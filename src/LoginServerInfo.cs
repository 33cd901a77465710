/*
 * Holds the login address; each setter updates m_useURL so the last call decides between URL and
 * IP.
 */
using UnityEngine;

public class LoginServerInfo
{
	public string m_url = null;
	public string m_ip = null;
    public int m_port = 20002;
	public bool m_useURL = false;
	
	public void SetIP(string ip)
	{
		m_ip = ip;
		m_useURL = false;
	}

	public void SetURL(string url)
	{
		m_url = url;
		m_useURL = true;
	}
}

/*
 * Authenticates a user against a web passport service and, on success, passes the returned token
 * to the login connector. StartWWWPost runs a coroutine that posts the user ID and an MD5 hex of
 * the password as a form. The coroutine parses the JSON reply into SSLPassportAck and calls
 * OnSuccess with its st field. Each failing stage sets its own error code: 1 hash, 2 transport, 3
 * rejected, 4 parse. OnError maps that code to a user message and sets the player ID to "Error".
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;


/// <summary>
/// LitJson fills these properties by name, so they must match the keys in the passport reply.
/// </summary>
public class SSLPassportAck
{
	
    public bool result {get;set;}
    public int resultNo {get;set;}
    public string st { get; set; }

}

public class CSLoginWWW : MonoBehaviour
{
	private static CSLoginWWW instance;
	
	/// <summary>
	/// Reuses a scene object named CSLoginWWW when one exists and adds the component if it is
	/// missing, so one host component runs the coroutines.
	/// </summary>
	public static CSLoginWWW Instance
	{
		get
		{
			if(instance == null)
			{
				GameObject go = GameObject.Find("CSLoginWWW");
				if(go == null)
				{
					go = new GameObject("CSLoginWWW");
					instance = (CSLoginWWW)go.AddComponent(typeof(CSLoginWWW));
				}
				else
				{
					instance = (CSLoginWWW)go.GetComponent(typeof(CSLoginWWW));
					if(instance == null)
					{
						instance = (CSLoginWWW)go.AddComponent(typeof(CSLoginWWW));
					}
				}
			}
			return instance;
		}
	}

	public void StartWWWPost(string strUserid, string strPwd)
	{
		StartCoroutine(WWWPost(strUserid, strPwd));
	}

	public void StopWWWPost()
	{
		StopCoroutine("WWWPost");
	}

	IEnumerator WWWPost(string strUserid, string strPwd)
	{
        string loginUrl = "https://passport.example/index.php?r=passport/gamelogin/";
        // resultNo stays -1 unless the server rejected the login, so OnError receives -1 for error
        // codes 1, 2 and 4.
        int resultNo = -1;
        int errorCode = 0;
		string MD5PW;
		using (MD5 md5Hash = MD5.Create())
		{
			MD5PW = GetMd5Hash(md5Hash, strPwd);
			
			// Recomputes the hash and compares it case-insensitively; a mismatch sets error code 1
			// and skips the post entirely.
			if (!VerifyMd5Hash(md5Hash, strPwd, MD5PW))
			{
                errorCode = 1;
				Debug.Log("sslpassport: hash problem\n");
			}
		}
        if (errorCode == 0)
        {
            WWWForm form = new WWWForm();
            form.AddField("userid", strUserid);
            form.AddField("identcode", MD5PW);
            form.AddField("gameid", 100);
            form.AddField("siteid", 3);
            form.AddField("gameregionid", 1);
            form.AddField("gamedomainid", 0);

            WWW www = new WWW(loginUrl, form);
            yield return www;

            if(!String.IsNullOrEmpty(www.error))
            {
                errorCode = 2;
                Debug.Log("sslpassport: WWW error -"+ www.error);
            }
            else
            {
		        try
		        {
                    // JSON that cannot be mapped throws and becomes error code 4; a false result
                    // becomes code 3 and carries the server's resultNo.
                    SSLPassportAck result = JsonMapper.ToObject<SSLPassportAck>(www.text);
                    if (result.result == true)
                    {
                        OnSuccess(result.st);
                    }
                    else
                    {
                        errorCode = 3;
                        resultNo = result.resultNo;
                        Debug.Log("sslpassport result false resultNo:" + resultNo);
                    }
                }
                catch (Exception e)
                {
                    errorCode = 4;
                    Debug.Log("sslpassport parse error: " + www.text);
                    Debug.Log("sslpassport parse exception: " + e.Message);
                }
            }
        }
        if(errorCode != 0)
        {
            OnError(errorCode, resultNo);
            StopWWWPost();
        }
    }

    /// <summary>
    /// The passport token becomes myID, which RequestLogin then sends as the login ID; ConnectLogin
    /// also returns false while an earlier connection attempt is still flagged, which shows the
    /// same close-server message.
    /// </summary>
    void OnSuccess(string st)
	{
        CSPlayer.Instance.myID = st;
        if (CSLoginConnector.Instance.ConnectLogin())
        {
            CSLoginConnector.Instance.RequestLogin();
        }
        else
        {
            MsgSystem.Instance.OnMsg("SYS_ConnectFail_CloseServer");
        }
    }

    public void OnError(int errorCode, int resultNo)
    {
        // Only code 3 carries a server result number, so only it maps to specific messages;
        // unknown numbers and all other codes fall back to SYS_Auth_Error with resultNo.
        if(errorCode == 3)
        {
            switch (resultNo)
            {
                case 1001:
                    MsgSystem.Instance.OnMsg("SYS_Auth_TooMany");
                    break;
                case 1002:
                case 1003:
                    MsgSystem.Instance.OnMsg("SYS_LogIn_Discord");
                    break;
                case 1010:
                    MsgSystem.Instance.OnMsg("SYS_Auth_BlackList");
                    break;
                case 1011:
                    MsgSystem.Instance.OnMsg("SYS_Auth_GameStopped");
                    break;
                case 1013:
                    MsgSystem.Instance.OnMsg("SYS_Auth_Frozen");
                    break;
                case 1035:
                    MsgSystem.Instance.OnMsg("SYS_Auth_Wechat");
                    break;
                default:
                    MsgSystem.Instance.OnMsg("SYS_Auth_Error", resultNo);
                    break;
            }
        }
        else
        {
            MsgSystem.Instance.OnMsg("SYS_Auth_Error", resultNo);
        }
        // Leaves myID non-empty after any error.
        CSPlayer.Instance.myID = "Error";
        Debug.Log("sslpassport Error:"+errorCode);
    }

    /// <summary>
    /// Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits, so MD5's 16 bytes
    /// give a 32-character string.
    /// </summary>
    public string GetMd5Hash(MD5 md5Hash, string input)
    {
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        StringBuilder sBuilder = new StringBuilder();

        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        return sBuilder.ToString();
    }

    public bool VerifyMd5Hash(MD5 md5Hash, string input, string hash)
    {
        string hashOfInput = GetMd5Hash(md5Hash, input);

        // An ordinal ignore-case comparison, so upper- and lower-case hex strings match.
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;
        if (0 == comparer.Compare(hashOfInput, hash))
            return true;
        else
            return false;
    }


}

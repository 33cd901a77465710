/*
 * Wraps Unity PlayerPrefs behind a lazily created singleton for login ID and password, per-account
 * dungeon settings, purchase records keyed by product ID and the downloaded bundle version.
 * Per-account keys append CSPlayer's AID, so the player must be loaded first and each account
 * reads only its own entries. Only the purchase methods and the bulk reset call Save; other writes
 * are not flushed here.
 */
using UnityEngine;

public class PlayerPrefsInfo {

	static PlayerPrefsInfo _instance = null;
	public static PlayerPrefsInfo Instance
	{
		get {
			if( _instance == null )
				_instance = new PlayerPrefsInfo();
			
			return _instance;
		}
	}

	public void SetPassword(string strPw)
	{
		UnityEngine.PlayerPrefs.SetString ("Pw", strPw);
	}
	
	public void SetIdentification(string strID)
	{
		UnityEngine.PlayerPrefs.SetString ("ID", strID);
	}
	
	public string GetPassword()
	{
		return UnityEngine.PlayerPrefs.GetString ("Pw");
	}
	
	public string GetIdentification()
	{
		return UnityEngine.PlayerPrefs.GetString ("ID");
	}

	//던전 입장 선택시 서버에서 Player 정보를 받아온 시점에 저장됨
	public void SetDungeonName(string strID)
	{
		long aid = CSPlayer.Instance.GetAID();
		// The key is "DName" plus the AID, so AID 42 stores under DName42.
		UnityEngine.PlayerPrefs.SetString ("DName"+aid.ToString(), strID);
	}

	public string GetDungeonName()
	{
		long aid = CSPlayer.Instance.GetAID();
		string str = "DName"+aid.ToString();
		return UnityEngine.PlayerPrefs.GetString (str);
	}

	public void SetAutoBattleOptionInDungeon(string strID)
	{
		long aid = CSPlayer.Instance.GetAID();
		UnityEngine.PlayerPrefs.SetString ("BattleOptionInDungeon"+aid.ToString(), strID);
	}
	//자동전투 설정 버튼 클릭 직후 자동전투 마지막 설정값이 표시 됨 
	public string GetAutoBattleOptionInDungeon()
	{
		long aid = CSPlayer.Instance.GetAID();
		string str = "BattleOptionInDungeon"+aid.ToString();

		return UnityEngine.PlayerPrefs.GetString (str);
	}

	public void SetTstorePurchase(string productID, string purchase)
	{
		if(CSUtils.IsDebug()) Debug.Log("purchaselog SetTstorePurchase = " + productID);
		// The product ID itself is the key, with no prefix, sharing the key space with every other
		// entry.
		UnityEngine.PlayerPrefs.SetString (productID, purchase);
		UnityEngine.PlayerPrefs.Save ();
	}

	public string GetTstorePurchase(string productID)
	{
		if(CSUtils.IsDebug()) Debug.Log("purchaselog GetTstorePurchase = " + productID);
		return UnityEngine.PlayerPrefs.GetString (productID);
		
	}

	public void DeleteTstorePurchase(string productID)
	{
		if(CSUtils.IsDebug()) Debug.Log("purchaselog DeleteTstorePurchase = " + productID);
		UnityEngine.PlayerPrefs.DeleteKey (productID);
		UnityEngine.PlayerPrefs.Save();
	}

	public int GetDownloadedBundleVersion()
	{
		// Returns 0 when nothing has been stored.
		return UnityEngine.PlayerPrefs.GetInt ("BundleDownloadVersion");
	}

	public void SetDownloadedBundleVersion(int ver)
	{
		UnityEngine.PlayerPrefs.SetInt ("BundleDownloadVersion", ver);
	}

	public void DeleteAllTstorePurchases()
	{
		// 번들버전, 계정과 비번은 남기고 나머지를 모두 삭제한다.
		int bundlever = GetDownloadedBundleVersion();
		string strid = GetIdentification();
		string strpw = GetPassword();
		UnityEngine.PlayerPrefs.DeleteAll ();
		SetDownloadedBundleVersion(bundlever);
		SetIdentification(strid);
		SetPassword(strpw);
		UnityEngine.PlayerPrefs.Save ();
	}
}

/*
 * Checks player names and chat text against banned-word tables loaded from CSV data, and masks
 * banned words in chat. A lazily created singleton owns reusable StringBuilders, and Init must run
 * before either chat filter so that the per-word builders exist. IsContainingBanName lowercases a
 * name and treats it as banned at once if it fails a pattern from the string table; otherwise it
 * looks for any BanID entry as a substring. The two chat filters split text on spaces, put each
 * word in lowercase into its own builder, and replace the typed word with "???" whenever a BanChat
 * entry occurs inside it.
 */
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Text;
using LanvoTra;

/// <summary>
/// 금칙어(이름, 채팅) 검사 및 필터링.
/// </summary>
public class CSBanString
{
	/// <summary>
	/// Created on the first read of Instance and shared by every caller, so the builders below are
	/// scratch space that each call reuses.
	/// </summary>
	private static CSBanString instance = null;

	/// <summary>
	/// Holds the chat result; with the StringBuilder(capacity, maxCapacity) constructor, growing
	/// past CONST_CHATBUILDER_MAXLENGTH characters throws ArgumentOutOfRangeException.
	/// </summary>
	private	StringBuilder			m_strB			= new StringBuilder(GlobalVar.CONST_CHATBUILDER_MINLENGTH,GlobalVar.CONST_CHATBUILDER_MAXLENGTH);
	private StringBuilder			m_strfilterB	= new StringBuilder(GlobalVar.CONST_CHATBUILDER_MINLENGTH,GlobalVar.CONST_CHATBUILDER_MAXLENGTH);

	/// <summary>
	/// Holds one lowercase builder per word, so its length caps how many words a chat filter
	/// checks; the entries stay null until InitStringBuilder runs.
	/// </summary>
	private StringBuilder[]			m_strBList		= new StringBuilder[GlobalVar.CONST_CHATBUILDER_MINLENGTH];

	public static CSBanString Instance
	{
		get	
		{
			if (instance == null)
				instance = new CSBanString();
			
			return instance;
		}
	}	

	public void Init()
	{
		InitStringBuilder();
	}

	/// <summary>
	/// Determines whether this instance is vaild char name str the specified strText.
	/// </summary>
	/// <returns><c>true</c> if this instance is vaild char name str the specified strText; otherwise, <c>false</c>.</returns>
	/// <param name="strText">String text.</param>
	private bool IsVaildCharNameStr(string strText)
	{
		// The pattern comes from the Korean string table; Regex.IsMatch succeeds on a match
		// anywhere in the text unless the pattern anchors itself.
		string text_num	=LanvoTra.StringManager.Instance.GetString_KR(3900307);
		return Regex.IsMatch(strText,text_num);
	}

	/// <summary>
	/// Determines whether the text matches the alphabet name pattern.
	/// </summary>
	public bool IsVaildCharNameStrAlphabet(string strText)
	{
		if (strText == null)
			return true;

		string text = LanvoTra.StringManager.Instance.GetString_KR(3900654);
		return Regex.IsMatch(strText,text);
	}

	/// <summary>
	/// Determines whether this instance is containing ban name the specified contents.
	/// </summary>
	/// <returns><c>true</c> if this instance is containing ban name the specified contents; otherwise, <c>false</c>.</returns>
	/// <param name="contents">Contents.</param>
	public bool IsContainingBanName(string contents)
	{
		if(contents == null)
		{
			if (CSUtils.IsDebug()) UnityEngine.Debug.Log("contents is null ");
			return false;
		}
		
		// Because the name is lowercased, a BanID entry that contains uppercase letters can never
		// match.
		string sContents = contents.ToLower();
		
		if(!IsVaildCharNameStr(sContents))
		{
			if(CSUtils.IsDebug()) UnityEngine.Debug.Log("Ć˛·ČŔ ŔĚ¸§µéłĘ °Ô˝Ă±Űżˇ ş¸ÁÖ´Â żöµĺ µîŔ» żšżÜÁ¶°ÇŔ¸·Î Ă³¸®ÇŘľßĚ«ŔúżéŔÚ2424512˝ďĎ´¸ŢŔ©ĽÓ¸łŔÚżäŔÖÁö..= " + sContents + "  contents = " +  contents);
			return true;
		}
		
		CSVStream		banID=CSVDataParser.Instance.GetCSVTable("BanID");
		List<string>	keyList = banID.GetKeyList();
		
		for (int i=0,n = keyList.Count;i<n;++i)
		{
			m_strfilterB.Length =0;
			m_strfilterB.Append( banID.GetStringData(keyList[i],"BANID_NAME") );
			
			// Empty entries and a lone space are skipped, since string.Contains("") is true and
			// would ban every name.
			if (string.IsNullOrEmpty(m_strfilterB.ToString() ) == true || (m_strfilterB.ToString() == " ") )
				continue;
			
			// This is a substring match, so the entry "ab" also bans "xaby".
			if (sContents.Contains( m_strfilterB.ToString() ))
				return true;
		}
		
		keyList = null;
		banID   = null;

		return false;
	}
	
	private void InitStringBuilder()
	{
		for (int i =0 ;i < m_strBList.Length ;++i)
		{
			m_strBList[i] =  new StringBuilder(GlobalVar.CONST_CHATBUILDER_MINLENGTH,GlobalVar.CONST_CHATBUILDER_MAXLENGTH);
		}	
	}
	
	/// <summary>
	/// Empties the per-word builders so the next call starts clean; both filters call it as their
	/// last step.
	/// </summary>
	private void ReleseStringBuilder()
	{
		for (int i =0 ;i < m_strBList.Length ;++i)
		{
			m_strBList[i].Length = 0;	
		}	
	}
		
	/// <summary>
	/// contents must not be null, because Split is called on it. Only words from index 2 up to the
	/// builder count are checked, so words 0 and 1 stay as typed: with entry "bad", "a b BadWord"
	/// becomes "a b ??? ", and each hit adds one trailing space.
	/// </summary>
	public string GetFiltedContainingBanChat(string contents)
	{
		m_strB.Length =0;
		m_strB.Append(contents);
		
		string[] _splitContents = contents.Split(new char[]{' '});
		
		if(_splitContents != null)
		{
			int len = System.Math.Min(_splitContents.Length , m_strBList.Length);
			
			for(int i= 0 ; i  < len; ++i)
			{
				m_strBList[i].Append( _splitContents[i].ToLower() );
			}
			
			CSVStream		banChatID=CSVDataParser.Instance.GetCSVTable("BanChat");
			List<string>	keyList = banChatID.GetKeyList();
			
			for (int i=0,n = keyList.Count;i<n;++i)
			{
				m_strfilterB.Length =0;
				m_strfilterB.Append( banChatID.GetStringData(keyList[i],"BANCHAT_NAME") );

				if (string.IsNullOrEmpty(m_strfilterB.ToString() ) == true || (m_strfilterB.ToString() == " ") )
					continue;

				for (int j =2; j < len ; ++j)
				{
					if ( m_strBList[j].ToString().Contains( m_strfilterB.ToString() ) )
					{
						m_strB.Append(' ');
						// Replace is case-sensitive and runs over the whole result, so every
						// occurrence of the typed word becomes "???", including one inside a
						// longer word.
						m_strB.Replace(_splitContents[j],"???");
					}
				}
			}

			keyList		 = null;
			banChatID	 = null;
		}
		
		ReleseStringBuilder();
		
		return m_strB.ToString();
	}

	/// <summary>
	/// Gets the filted containing ban chat.
	/// </summary>
	/// <returns>The filted containing ban chat.</returns>
	/// <param name="contents">Contents.</param>
	public string GetFiltedContainingBanChatField(string contents)
	{
		// Works like GetFiltedContainingBanChat, but checks every word starting from index 0, so
		// with entry "bad", "Hi BadWord" becomes "Hi ??? ".
		m_strB.Length =0;
		m_strB.Append(contents);
		
		string[] _splitContents = contents.Split(new char[]{' '});
		
		if(_splitContents != null)
		{
			int len = System.Math.Min(_splitContents.Length , m_strBList.Length);
			
			for(int i= 0 ; i  < len; ++i)
			{
				m_strBList[i].Append( _splitContents[i].ToLower() );
			}
			
			CSVStream		banChatID=CSVDataParser.Instance.GetCSVTable("BanChat");
			List<string>	keyList = banChatID.GetKeyList();
			
			for (int i=0,n = keyList.Count;i<n;++i)
			{
				m_strfilterB.Length =0;
				m_strfilterB.Append( banChatID.GetStringData(keyList[i],"BANCHAT_NAME") );
				
				if (string.IsNullOrEmpty(m_strfilterB.ToString() ) == true || (m_strfilterB.ToString() == " ") )
					continue;
				
				for (int j =0; j < len ; ++j)
				{
					if ( m_strBList[j].ToString().Contains( m_strfilterB.ToString() ) )
					{
						m_strB.Append(' ');
						m_strB.Replace(_splitContents[j],"???");
					}
				}
			}
			
			keyList		 = null;
			banChatID	 = null;
		}
		
		ReleseStringBuilder();
		
		return m_strB.ToString();
	}
}

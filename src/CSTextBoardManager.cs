/*
 * Singleton that owns one CSTextBoard per TextBoardType and forwards board requests to it by type.
 * The first Instance access finds or creates the component and runs Init. Init creates the
 * NormalDesc, NoticeDesc, SpriteDesc and CountDesc boards as children of the main camera.
 * CountDesc is forced into CCText mode, and the other boards follow the server check. The
 * remaining methods check candidate strings: a space split, the ban list, and a lookup that each
 * character exists in a CheckFont prefab's font.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSTextBoardManager : MonoBehaviour 
{
    static CSTextBoardManager _instance;
    List<CSTextBoard> m_TextBoardList = new List<CSTextBoard>();
	
    /// <summary>
    /// Init runs only when _instance is first assigned here, whether the component was found in the
    /// scene or newly added. Later accesses reuse the same boards.
    /// </summary>
    public static CSTextBoardManager Instance
    {
		get 
		{
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(CSTextBoardManager)) as CSTextBoardManager;

                if (_instance == null)
                {
                    GameObject obj = new GameObject("CSTextBoardManager");
                    _instance = obj.AddComponent<CSTextBoardManager>();
                }
                _instance.Init();
            }
            return _instance;
		}
	}

	/// <summary>
	/// Empties the list on destroy, so GetTextBoard returns null for every type afterwards.
	/// </summary>
	void OnDestroy()
	{
		int tcnt = m_TextBoardList.Count;
		for (int i = 0; i < tcnt; i++) 
		{
			m_TextBoardList[i] = null;
		}
		m_TextBoardList.Clear();
	}

	/// <summary>
	/// Linear search that returns the first board of the type, or null. Init adds one board for
	/// each of four types.
	/// </summary>
	public CSTextBoard GetTextBoard(TextBoardType type)
	{
		for (int i = 0, max = m_TextBoardList.Count; i < max; ++i)
		{
			if (m_TextBoardList[i].TextBoardType == type)
			{
				return m_TextBoardList[i];
			}
		}

		return null;
	}

	public void DeleteTextBoardCountObj()
	{
		CSTextBoard textBoard = GetTextBoard( TextBoardType.CountDesc );

		if( textBoard != null )
		{
			textBoard.SetActive_Text( false );
		}
	}

	public void UpdateTextBoardCount( string text )
	{
		CSTextBoard textBoard = GetTextBoard( TextBoardType.CountDesc );
		
		if( textBoard != null )
		{
			textBoard.Update_Text( text );
		}
	}
				
	/// <summary>
	/// Each board gets its own GameObject named after its type, attached to the main camera and
	/// placed 4 units along local z.
	/// </summary>
	void Add_Child( TextBoardType type, string path, bool isUse )
	{
		GameObject go = new GameObject( type.ToString( ) );
		CSTextBoard textBoard = go.AddComponent<CSTextBoard>();
		textBoard.Init_CSTextBoard(type, path, isUse);
		CSCameraManager.Instance.Attached_MainCamera( go );
		go.transform.localPosition = new Vector3( 0, 0, 4.0f );

		m_TextBoardList.Add( textBoard );
	}

    void Init()
    {
        bool isUse = GlobalConfig.Instance.IsKoreaServer(); //한글 서버만 텍스트 보드를 사용함
        string textBoardPath = UIPathInfo.Instance.GetGUIPath("CompulsoryTextBoard/TextBoard_Kor/NanumFnt");
        string noticeBoardPath = UIPathInfo.Instance.GetGUIPath("CompulsoryTextBoard/TextBoard_Kor/NoticeTextBoard");
        string spriteDescPath = UIPathInfo.Instance.GetGUIPath("CompulsoryTextBoard/TextBoard_Kor/SpriteDesc");
        // This path is passed as it stands, unlike the others, which go through GetGUIPath.
        string countBoardPath = "CompulsoryTextBoard/TextBoardCount/TextBoardCount";

        Add_Child(TextBoardType.NormalDesc, textBoardPath, isUse);
        Add_Child(TextBoardType.NoticeDesc, noticeBoardPath, isUse);
        Add_Child(TextBoardType.SpriteDesc, spriteDescPath, isUse);
        Add_Child(TextBoardType.CountDesc, countBoardPath, true);
    }

	public void OnTextBoard(TextBoardType type, string text, float time, Color color, string sountPath, float scale, long grade)
	{

		CSTextBoard textBoard = GetTextBoard(type);

		if (textBoard != null)
		{
            textBoard.MakeTextBoard(text, time, color, sountPath, scale, grade);
		}
	}

    /// <summary>
    /// Returns true without checking when IsKoreaServer is false. Otherwise an empty string or a
    /// missing CheckFont prefab gives false, as does any character whose glyph id in the prefab's
    /// font is zero or less. A prefab without CCText passes every non-empty string.
    /// </summary>
    public bool IsCharNonCompelete(string text)
    {
        if (!GlobalConfig.Instance.IsKoreaServer())
        {
            return true;
        }

        if (text.Length < 1)
        {
            return false;
        }

        string checkFontPath = UIPathInfo.Instance.GetGUIPath("CompulsoryTextBoard/TextBoard_Kor/CheckFont");

        GameObject checkFontPrefab = (GameObject)ResourceMgr.Instance.Load(checkFontPath, typeof(GameObject));

        if (checkFontPrefab == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("CriticalError CompulsoryTextBoard/NanumFnt Load Failed ");

            return false;
        }

        GameObject checkFontGo = Instantiate(checkFontPrefab) as GameObject;

        CCText ccText = checkFontGo.GetComponent(typeof(CCText)) as CCText;

        if (ccText != null)
        {
            for (int i = 0; i < text.Length; ++i)
            {
                CCFont.Char curChar = ccText.Font[text[i]];

                if (curChar.id <= 0)
                {
                    Destroy(checkFontGo, 0); //immediately
                    return false;
                }
            }
            // 사용불가 문자가 하나도 없는 경우.
        }

        Destroy(checkFontGo, 0); //immediately

        return true;
    }

    /// <summary>
    /// Null or empty gives false. Otherwise it returns true when splitting on single spaces yields
    /// at most two pieces, so "ab cd" passes and "a b c" fails.
    /// </summary>
    public bool CheckSpaceString(string strResut)
    {
        if (string.IsNullOrEmpty(strResut) == false)
        {
            string[] temp = strResut.Split(' ');

            if (temp.Length > 2)
                return false;

            strResut = temp[0];

            return true;
        }

        return false;
    }

    /// <summary>
    /// After a successful split, strResult is the part before the first space. For example, "name "
    /// splits into "name" and "" and goes on to the ban and font checks, while " name" gives an
    /// empty first part and fails. Two or more spaces fail before strResult is set.
    /// </summary>
    public bool IsCheckUseingkOfString(string strConts, out string strResult)
    {
        if( CSUtils.IsDebug() )
        Debug.Log("IsCheckUseingkOfString");

        strResult = string.Empty;

        string[] temp = strConts.Split(' ');

        if (temp.Length > 2)
        {
            if( CSUtils.IsDebug() )
            Debug.Log("빈 공간이 있다 ");

            return false;
        }
        else
        {
            strResult = temp[0];

            if (strResult.Length >= 1)
            {
                if (CSBanString.Instance.IsContainingBanName(strResult))
                {
                    if( CSUtils.IsDebug() )
                    Debug.Log("금지어가 포함되어있다 " + strResult);

                    return false;
                }
                else if (!Instance.IsCharNonCompelete(strResult))
                {
                    if( CSUtils.IsDebug() )
                    Debug.Log("완성형 폰트가 아니다 " + strResult);

                    return false;
                }
            }
            else
            {
                if( CSUtils.IsDebug() )
                Debug.Log(" 스트링이 이상하다. " + strResult);

                return false;
            }

            if( CSUtils.IsDebug() )
            Debug.Log(" 스트링이 써도 괜찮은것 같다.  " + strResult);

            return true;
        }
    }

	

}

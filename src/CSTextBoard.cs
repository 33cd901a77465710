/*
 * Shows one timed text board under this object, either as a CCText instance built from the prefab
 * at _textBoardPath or, when _isUseTextBoard is false, as three TextMesh copies. Init_CSTextBoard
 * must run first to set the type, path and mode. MakeTextBoard builds the display once, guarded by
 * _isLoad, and on every call rewrites the text, colour and grade styling and starts IEnumDestroy
 * if it is not running. IEnumDestroy hides the board once _curTime passes _endTime.
 * MakeTextBoardCount reuses the same CCText for a countdown driven by IEnum_UpdateCount. Hiding
 * through SetActive_Text calls SetFree, which clears the flags both loops test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using System;


public class CSTextBoard : MonoBehaviour 
{
    /// <summary>
    /// Chooses the display mode for every method: true uses the CCText board loaded from
    /// _textBoardPath, false uses the TextMesh list built by Make3DTextforBoard.
    /// </summary>
    bool _isUseTextBoard = true;
    /// <summary>
    /// Local offsets under this object for the CCText board when GlobalConfig reports mobile. The
    /// _Battle variant is used while the player's special state is BATTLE. They are applied only
    /// when the board is first created.
    /// </summary>
    static Vector3 m_SmarttextBoardLocalPos = new Vector3(-50f, 14.6f, 0);
    static Vector3 m_SmarttextBoardLocalPos_Battle = new Vector3(-50f, 8f, 0);

    /// <summary>
    /// Desktop counterparts of the offsets above, chosen the same way.
    /// </summary>
    static Vector3 m_textBoardLocalPos = new Vector3( -50f, 25.52f, 0 );
    static Vector3 m_textBoardLocalPos_Battle = new Vector3( -50f, 15.40f, 0 );

	TextBoardType _textBoardType = TextBoardType.NONE;
	List<TextMesh> _curTextMeshList;
	CCText _curCCText;

	string _textBoardPath;
	/// <summary>
	/// Set once the board or the TextMesh list has been built, so later calls only update the
	/// existing objects instead of instantiating again.
	/// </summary>
	bool _isLoad = false;

	/// <summary>
	/// True while an IEnumDestroy loop is running. It stops a second loop from starting and is
	/// cleared by SetFree.
	/// </summary>
	bool _isActive = false;
	/// <summary>
	/// Seconds the board stays visible, measured against _curTime, which IEnumDestroy advances by
	/// Time.deltaTime each frame.
	/// </summary>
	float _endTime = 0.0f;
	float _curTime = 0.0f;

	/// <summary>
	/// True while IEnum_UpdateCount is looping. _diffTime holds the remaining seconds it computed
	/// last.
	/// </summary>
	bool _isUpdateCount = false;
	long _diffTime = 0;

	public void Init_CSTextBoard(TextBoardType type, string path, bool isUseTextBoard)
	{
		_textBoardType = type;
		_textBoardPath = path;
        _isUseTextBoard = isUseTextBoard;
	}

	public TextBoardType TextBoardType //ReadOnly
	{
		get { return _textBoardType; }
	}

	/// <summary>
	/// The _isActive check comes before the yield, so once SetFree clears it the loop exits on its
	/// next pass. Example: with _endTime 3 at 60 fps the board hides about 180 frames after
	/// MakeTextBoard last reset _curTime to 0.
	/// </summary>
	IEnumerator IEnumDestroy( )
	{
		while( true )
		{
			if( _isActive == false ) 
			{
				yield break;  
			}

			_curTime += Time.deltaTime;

			yield return null;

			if( ( _curTime >= _endTime ) )
			{
				SetActive_Text( false );
			}
		}
	}

	/// <summary>
	/// Clearing _isActive and _isUpdateCount here is what stops IEnumDestroy and IEnum_UpdateCount.
	/// </summary>
	void SetFree()
	{
		_isActive = false;
		_curTime = 0.0f;
		_endTime = 0.0f;

		_isUpdateCount = false;
		_diffTime = 0;
	}

    /// <summary>
    /// In CCText mode the text is reset to "-" and the state freed only when the board actually
    /// goes from shown to hidden, so hiding an already hidden board keeps the timers. In TextMesh
    /// mode every mesh is reset on hide whatever its current state.
    /// </summary>
    public void SetActive_Text(bool isActive)
    {
        if(_isUseTextBoard)
        {
			// Returns here until MakeTextBoard or MakeTextBoardCount has created the board.
			if( _curCCText == null )
			{
				return;
			}
			
            if (_curCCText.gameObject.activeSelf != isActive)
            {
                if (isActive == false)
                {
                    _curCCText.Text = "-";
                    SetFree();
                }
                _curCCText.gameObject.SetActive(isActive);
            }
        }
        else if (_curTextMeshList != null)
        {
            for (int i = 0, max = _curTextMeshList.Count; i < max; ++i)
            {
                if (isActive == false)
                {
                    _curTextMeshList[i].text = "-";
                    SetFree();
                }

                if (_curTextMeshList[i].gameObject.activeSelf != isActive)
                {
                    _curTextMeshList[i].gameObject.SetActive(isActive);
                }
            }
        }
    }

    /// <summary>
    /// Changes text only on objects that are currently shown, so hidden boards keep "-" until they
    /// are shown again. The display for the current mode must already exist.
    /// </summary>
    public void Update_Text(string text)
    {
        if(_isUseTextBoard)
        {
            if (_curCCText.gameObject.activeSelf)
            {
                _curCCText.Text = text;
            }
        }
        else
        {
            for (int i = 0, max = _curTextMeshList.Count; i < max; ++i)
            {
                if (_curTextMeshList[i].gameObject.activeSelf)
                {
                    _curTextMeshList[i].text = text;
                }
            }
        }
    }

    /// <summary>
    /// On the first call builds three TextMesh copies. Index 0 gets the requested colour at z -1.
    /// Indices 1 and 2 are black, shifted right by CONST_MOVEPIXELX_TWO, with index 2 also moved
    /// down by CONST_MOVEPIXELY_TWO, both at z 0. Later calls recolour and retext the same three in
    /// that order.
    /// </summary>
    void Make3DTextforBoard(string text, long grade, Color color)
    {
		if( !_isLoad )
		{
			_curTextMeshList = new List<TextMesh>();

            GameObject textMeshPrefab = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));

			if (textMeshPrefab != null)
			{
				float xPos = 9.22f;
				// Notice boards sit at y 65, and every other type sits at y 75.
				float yPos = (_textBoardType == TextBoardType.NoticeDesc) ? 65f : 75f;
				float zPos = 0f;

				int cnt = 1;

				// For a grade above zero, the tag from GetIndexOfRichTextColor goes right after
				// the first "[", and "</color>" goes before the first "]" found after that
				// insertion. For example, "[Sword] found" becomes "[" + tag + "Sword</color>]
				// found". The two black copies below get this tagged text too.
				if (grade > 0)
				{
					int textStartIndex = text.IndexOf("[");
					text = text.Insert(textStartIndex + 1, CSItemBasicInfo.Instance.GetIndexOfRichTextColor(grade));
					int textEndIndex = text.IndexOf("]");
					text = text.Insert(textEndIndex, "</color>");

                    _curTextMeshList.Add(CWorldMapViewController.Instance.Make3DTextOfGradeCopry(this, textMeshPrefab, new Vector3(xPos, yPos, zPos - cnt), color, text, GlobalVar.CONST_FONTSIZE_TWO));
				}
				else
					_curTextMeshList.Add(CWorldMapViewController.Instance.Make3DTextCopy(this, textMeshPrefab, new Vector3(xPos, yPos, zPos - cnt), color, text, GlobalVar.CONST_FONTSIZE_TWO, TextAnchor.MiddleCenter));

                _curTextMeshList.Add(CWorldMapViewController.Instance.Make3DTextCopy(this, textMeshPrefab, new Vector3(xPos + GlobalVar.CONST_MOVEPIXELX_TWO, yPos, zPos), Color.black, text, GlobalVar.CONST_FONTSIZE_TWO, TextAnchor.MiddleCenter));
				_curTextMeshList.Add(CWorldMapViewController.Instance.Make3DTextCopy(this, textMeshPrefab, new Vector3(xPos + GlobalVar.CONST_MOVEPIXELX_TWO, yPos - GlobalVar.CONST_MOVEPIXELY_TWO, zPos), Color.black, text, GlobalVar.CONST_FONTSIZE_TWO, TextAnchor.MiddleCenter));			
			}

			// Also set when the Text3D prefab is missing, which leaves an empty list, so later
			// updates loop over nothing.
			_isLoad = true;
		}
		else
		{
            for (int i = 0, max = _curTextMeshList.Count; i < max; ++i)
            {
                // Only the first mesh gets the grade tag and the caller's colour. Because text is
                // reassigned here, the black copies after it also receive the tagged string.
                if (i == 0)
                {
                    if (grade > 0)
                    {
                        int textStartIndex = text.IndexOf("[");
                        text = text.Insert(textStartIndex + 1, CSItemBasicInfo.Instance.GetIndexOfRichTextColor(grade));
                        int textEndIndex = text.IndexOf("]");
                        text = text.Insert(textEndIndex, "</color>");
                    }

                    _curTextMeshList[i].color = color;
                }
                else _curTextMeshList[i].color = Color.black;

                _curTextMeshList[i].text = text;
            }
		}
	}

    /// <summary>
    /// Each call restarts the timer at zero with DestoryTime seconds, so repeated calls extend the
    /// display without starting a second IEnumDestroy. The position, based on the mobile and battle
    /// checks, is set only at first creation. Scale, text, colour and the grade modifier are
    /// applied on every call.
    /// </summary>
    public void MakeTextBoard(string text, float DestoryTime, Color color, string SoundPath = null, float scale = 6.5f, long Grade = 0)
    {
		_curTime = 0f;
        _endTime = DestoryTime;

        // On the first call in CCText mode the board does not exist yet, so this returns early and
        // the board is created below.
        SetActive_Text(true);

        if(_isUseTextBoard)
        {
            GameObject textBoardGo = null;
		    if( !_isLoad )
		    {
                GameObject prefab = (GameObject)ResourceMgr.Instance.Load(_textBoardPath, typeof(GameObject));

                if (prefab == null)
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("CriticalError CompulsoryTextBoard/NanumFnt Load Failed ");

                    return;
                }

			    textBoardGo = Instantiate(prefab) as GameObject;
                textBoardGo.name = _textBoardType.ToString() + "Board";

                textBoardGo.transform.parent = this.transform;

                if (GlobalConfig.Instance.IsMobile())
                {
                    if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.BATTLE)
                        textBoardGo.transform.localPosition = m_SmarttextBoardLocalPos_Battle;
                    else
                        textBoardGo.transform.localPosition = m_SmarttextBoardLocalPos;
                }
                else
                {
                    if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.BATTLE)
                        textBoardGo.transform.localPosition = m_textBoardLocalPos_Battle;
                    else
                        textBoardGo.transform.localPosition = m_textBoardLocalPos;
                }

                _curCCText = textBoardGo.GetComponent(typeof(CCText)) as CCText;


                _isLoad = true;
            }

            if (_curCCText != null)
            {
                textBoardGo = _curCCText.gameObject;

                textBoardGo.transform.localScale = new Vector3(scale, scale, scale);
                _curCCText.Text = text;
                _curCCText.Color = color;


                // Grade n takes modifier n - 1 from the board's TextBoardModifier. A null result
                // keeps the current modifier.
                if (Grade > 0)
                {
                    TextBoardModifier modifier = textBoardGo.GetComponent(typeof(TextBoardModifier)) as TextBoardModifier;
                    CCTextModifier textModifier = modifier.GetTextModifier(Grade);

                    if (textModifier != null)
                    {
                        _curCCText.Modifier = textModifier;
                    }
                }
            }
		}
        else
        {
            Make3DTextforBoard(text, Grade, color);            
        }

		if( !_isActive )
		{
			_isActive = true;
			StartCoroutine( IEnumDestroy( ) );
		}

		// Plays sound only for a path longer than five characters. Null or shorter paths are
		// skipped.
		if( SoundPath != null && SoundPath.Length > 5 )
		{
            CSSoundController.Instance.AddAudioSource(this.gameObject, SoundPath, false);
		}
    }

	/// <summary>
	/// Creates a new board under parentGO on every call. It is not stored, timed or hidden by this
	/// class. Scale is 2.2 times ScaleValue, so 3 gives 6.6 on each axis.
	/// </summary>
	public void MakeTextBoardSpriteDesc( GameObject parentGO, Vector3 localPosition,  Color color, string text, float ScaleValue )
	{
        GameObject textBoardPrefab = (GameObject)ResourceMgr.Instance.Load(_textBoardPath, typeof(GameObject));

        if (textBoardPrefab == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("CriticalError Load Failed " + _textBoardPath);

            return;
        }
		 float ScaleValue2 = 2.2f * ScaleValue;

		GameObject textBoardGo = Instantiate( textBoardPrefab ) as GameObject;
        textBoardGo.name = TextBoardType.SpriteDesc.ToString();
			
		textBoardGo.transform.parent		= parentGO.transform;
		textBoardGo.transform.position		= Vector3.zero;
		textBoardGo.transform.localPosition = localPosition;
        textBoardGo.transform.localScale    = new Vector3( ScaleValue2, ScaleValue2, ScaleValue2 );

        CCText ccText       = textBoardGo.GetComponent( typeof( CCText ) ) as CCText;
		ccText.Text			= text;
		ccText.Color		= color;
	}

	/// <summary>
	/// Like MakeTextBoardSpriteDesc, creates an untracked board on each call, here with a fixed
	/// scale of 5.2 and a line height of 1.3.
	/// </summary>
	public void MakeTextBoardEffectDesc(GameObject parentGO, Vector3 localPosition,  Color color, string text )
	{
        GameObject textBoardPrefab = (GameObject)ResourceMgr.Instance.Load(_textBoardPath, typeof(GameObject));

        if (textBoardPrefab == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("CriticalError CompulsoryTextBoard/NanumFnt Load Failed ");

            return;
        }
			 float scale = 5.2f;

		GameObject textBoardGo                      = Instantiate( textBoardPrefab ) as GameObject;
        textBoardGo.name                            = TextBoardType.SpriteDesc.ToString();
        								
		textBoardGo.transform.parent                = parentGO.transform;
		textBoardGo.transform.position              = Vector3.zero;
		textBoardGo.transform.localPosition         = new Vector3(0,18,-10);
		textBoardGo.transform.localScale            = new Vector3( scale, scale, scale );
                									
        CCText ccText               = textBoardGo.GetComponent( typeof( CCText ) ) as CCText;
		ccText.LineHeight			= 1.3f;
		ccText.Text                 = text;
		ccText.Color                = color;
	}

	/// <summary>
	/// Drives a countdown on the shared CCText. It is created once, moved to the given world
	/// position on each call and shows "-" until the first tick. _isUpdateCount lets only one
	/// IEnum_UpdateCount run at a time.
	/// </summary>
	public void MakeTextBoardCount(Vector3 position, float delay)
	{
		SetActive_Text( true );

		if( !_isLoad )
		{
            GameObject textBoardPrefab = (GameObject)ResourceMgr.Instance.Load(_textBoardPath, typeof(GameObject));

            if (textBoardPrefab == null)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("CriticalError CompulsoryTextBoard/NanumFnt Load Failed ");
            }

		    GameObject textBoardGo = Instantiate( textBoardPrefab ) as GameObject;

		    if( textBoardGo != null )
		    {
				_curCCText = textBoardGo.GetComponent( typeof( CCText ) ) as CCText;
				_curCCText.transform.parent = this.transform;
		    }

		    _isLoad = true;
		}

		_curCCText.transform.position = position;
		_curCCText.Text = "-";

		if( !_isUpdateCount )
		{
			_isUpdateCount = true;
			_diffTime = 0;

			StartCoroutine( IEnum_UpdateCount( delay ) );
		}
	}

	/// <summary>
	/// Every delay seconds, works out the whole seconds left until GWarDunRemainTime. The cast
	/// truncates toward zero, so 90.7 shows "90" and -0.5 shows "0". A negative value hides the
	/// board, and the SetFree inside SetActive_Text clears _isUpdateCount, so the loop ends after
	/// this pass.
	/// </summary>
	IEnumerator IEnum_UpdateCount( float delay )
	{
		while( _isUpdateCount )
		{
			yield return new WaitForSeconds( delay );

			TimeSpan diffTime = MelbeTra.GUIManager.Instance.GWarDunRemainTime.Subtract( System.DateTime.Now );
			
			_diffTime = (long)diffTime.TotalSeconds;

			if( _diffTime >= 0L )
			{
				Update_Text( _diffTime.ToString( ) );
			}
			else
			{
				SetActive_Text( false );
			}
		}
	}
}

/*
 * Scrolls one NGUI label from right to left in a loop, fetching fresh text from CSNoticeManager on
 * every pass. Update_ScrollingText sets position, font size and text source by type, activates the
 * object and starts IEunumUpdate_ScrollText. That coroutine refreshes the text and runs
 * IEunumUpdate_Move until the label passes _minX, then waits _delayTime before the next pass.
 * Empty text or a false flag ends the loop and hides the object. _isUpdate, _isScroll and _isDelay
 * are shared between the coroutines and the public calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSNGUIScrollText : MonoBehaviour 
{
	private delegate string Update_Text();
	
	private UILabel _lbl;

	private Vector3 _curPos = Vector3.zero;
	private Vector3 _vPos_Scroll_Notice = new Vector3( 216, -268, 0 );
	private Vector3 _vPos_Scroll_Chaos = new Vector3( 22, 334, 0 );

	private bool _isUpdate;
	private bool _isScroll;
	private bool _isDelay;
	
	private float _minX;
	private float _maxX;	
	private float _delayTime = 8.0f;
	
	private Update_Text _updateFun;

	#region Initialize
	void Awake()
	{
		_lbl = gameObject.GetComponent<UILabel>();
		
		UIPanel panel = gameObject.transform.parent.GetComponent<UIPanel>();
		
		if( panel != null )
		{
			// The right edge in the panel's centred space is half the view width, for example 240
			// for a 480 wide view. It stays 0 if the parent has no UIPanel.
			_maxX = panel.GetViewSize().x / 2.0f; 
		}
		
		_curPos = _lbl.transform.localPosition;
	}
	#endregion

	private void SetText_Label()
	{
		_lbl.text = _updateFun();
		
		// Scroll limit: for example, a label 300 wide with _maxX 240 gives _minX = -(300 + 240) =
		// -540.
		_minX = ( _lbl.localSize.x + _maxX ) * -1;
	}

	private IEnumerator IEunumUpdate_ScrollText()
	{
		while(_isUpdate)
		{
			SetText_Label();
			
			if( !string.IsNullOrEmpty(_lbl.text) )
			{
				if(_isUpdate)
				{
					_isScroll = true;
					
					yield return StartCoroutine( IEunumUpdate_Move() );
					
					_isDelay = true;
					
					yield return new WaitForSeconds(_delayTime);
				}
				
				_isDelay = false;
			}
			else
				_isUpdate = false;
		}
		
		Set_Active(false);
	}
	
	private IEnumerator IEunumUpdate_Move()
	{
		while(_isScroll)
		{
			yield return null;
			// Moves 1.4 units per frame, so speed follows frame rate. With the numbers above,
			// travelling from 240 to -540 takes about 558 frames.
			_curPos.x -= 1.4f;
			_lbl.transform.localPosition = _curPos;
			
			if( _curPos.x <= _minX )
			{
				_isScroll = false;
			}
		}
		
		// Puts the label back at the right edge after every pass, including one cut short by
		// clearing _isScroll.
		_curPos.x = _maxX;
		_lbl.transform.localPosition = _curPos;
	}

	public void Set_ScrollingText( NGUITextType type, bool isUpdate )
	{
		// Clearing before += keeps exactly one text source. An unlisted type leaves it null, so
		// any later SetText_Label call would fail.
		_updateFun = null;

		switch(type)
		{
		case NGUITextType.SCROLL_NOTICE:
			_delayTime = 4f;
			transform.parent.localPosition = _vPos_Scroll_Notice;
			_lbl.fontSize = 24;
			_updateFun += CSNoticeManager.Instance.GetString_ScrollNotice;
			break;
		case NGUITextType.SCROLL_CHAOS:
			_delayTime = 8f;
			transform.parent.localPosition = _vPos_Scroll_Chaos;
			_lbl.fontSize = 20;
			_updateFun += CSNoticeManager.Instance.GetString_ChaosNotice;
			break;
		default:
			break;
		}
		
		_curPos.x = _maxX;
		_lbl.transform.localPosition = _curPos;
		
		_lbl.text = string.Empty;
		
		if(isUpdate)
		{
			SetText_Label();
		}
	}
	
	public void Update_ScrollingText( NGUITextType type, bool flag )
	{
		if(flag)
		{
			// While waiting between passes, the object is hidden, which in Unity stops its
			// coroutines; the loop is restarted below.
			if( _isDelay )
			{
				Set_Active(false);
			}
			
			Set_ScrollingText( type, _isUpdate );
			
			// A new loop starts only when none is running or the old one was mid-delay. Otherwise
			// the running loop picks up the new source on its next pass.
			if(!_isUpdate || _isDelay)
			{
				Set_Active(true);
				_isUpdate = true;
                _isDelay = false;
                _isScroll = false;
				
				StartCoroutine(IEunumUpdate_ScrollText());
			}
		}
		else
		{
			// Stopping ends the current scroll on the next frame. The loop then waits out its
			// delay and hides the object, unless it is already waiting, in which case it hides at
			// once.
			_isUpdate = false;
  			_isScroll = false;
			
			if(_isDelay)
			{
				Set_Active(false);
				_isDelay = false;
			}
		}
	}

	public void Set_Active( bool flag )
	{
		gameObject.SetActive(flag);
	}
}

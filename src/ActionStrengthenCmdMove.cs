/*
 * Slides four command slot groups to a common point and back. Start finds the groups by exact name
 * and records their X positions. StartGroupMove also raises one chosen slot to the top draw order
 * while the slots converge. When EndGropuMove's return tweens complete, each slot is snapped home
 * and set back to the middle draw order. Start must have run before either move is called, or
 * every position is still zero.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;

public class ActionStrengthenCmdMove : MonoBehaviour {

	BitGroup _slotGroup1;
	BitGroup _slotGroup2;
	BitGroup _slotGroup3;
	BitGroup _slotGroup4;

	/// <summary>
	/// Rest X of each slot; y stays 0, and only x is applied.
	/// </summary>
	Vector2 _posSlot1;
	Vector2 _posSlot2;
	Vector2 _posSlot3;
	Vector2 _posSlot4;
	Vector2 _endPos;

	float   _delayTime = 0.4f;
	float   _playTime = 0.8f;

	// Use this for initialization
	void Start () {	
		// Groups are found once at Start. Exact name equality is used, so renamed controls are
		// simply not assigned.
		Component[] all_group = gameObject.GetComponentsInChildren(typeof(BitGroup));
		
		
		foreach(Component childAtGroup in all_group)
		{
			BitGroup search_Group = (BitGroup)childAtGroup.GetComponentInChildren(typeof(BitGroup));
			
			if (search_Group.name == "5361_GRP_CmdSlot1")
			{
				_slotGroup1 = search_Group;
				_posSlot1.x = _slotGroup1.Location.X;
			}
			else if( search_Group.name == "5361_GRP_CmdSlot2")
			{
				_slotGroup2 = search_Group;
				_posSlot2.x = _slotGroup2.Location.X;
			}
			else if( search_Group.name == "5361_GRP_CmdSlot3")
			{
				_slotGroup3 = search_Group;
				_posSlot3.x = _slotGroup3.Location.X;
			}
			else if( search_Group.name == "5361_GRP_CmdSlot4")
			{
				_slotGroup4 = search_Group;
				_posSlot4.x = _slotGroup4.Location.X;
			}
			else 
			{
			}
		}

		// The meeting point is slot 2's centre: for example, X 100 and width 80 give 140. Throws
		// if "5361_GRP_CmdSlot2" was not found.
		_endPos.x = _slotGroup2.Location.X + (_slotGroup2.Position.width / 2.0f);
	}

	/// <summary>
	/// depthIndex picks which slot draws on top during the move: for example, 3 gives case 2, which
	/// is slot 3.
	/// </summary>
	public void StartGroupMove(long depthIndex )
	{
		LeanTween.value( gameObject, OnUpdateFun_01,    _posSlot1,  _endPos, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeInSine);						
		LeanTween.value( gameObject, OnUpdateFun_02,    _posSlot2,  _endPos, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeInSine);						
		LeanTween.value( gameObject, OnUpdateFun_03,    _posSlot3,  _endPos, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeInSine);						
		LeanTween.value( gameObject, OnUpdateFun_04,    _posSlot4,  _endPos, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeInSine);						
		
		// Values outside 1 to 4 are rejected before the long is narrowed to int, so no other value
		// can land on a case; they leave draw orders unchanged.
		if( depthIndex >= 1L && depthIndex <= 4L)
		{
			switch((int)(depthIndex - 1L))
			{

			case 0:  _slotGroup1.DrawOrderInWindow = GUIDepth.Top; break;
			case 1:  _slotGroup2.DrawOrderInWindow = GUIDepth.Top; break;
			case 2:  _slotGroup3.DrawOrderInWindow = GUIDepth.Top; break;
			case 3:  _slotGroup4.DrawOrderInWindow = GUIDepth.Top; break;
			}
		}
	}

	/// <summary>
	/// Return tweens run from the meeting point back to each rest X with ease-out, followed by the
	/// complete callbacks.
	/// </summary>
	public void EndGropuMove()
	{
		LeanTween.value( gameObject, OnUpdateFun_01,    _endPos,  _posSlot1, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutSine).setOnComplete(OnCompleteFun_01);						
		LeanTween.value( gameObject, OnUpdateFun_02,    _endPos,  _posSlot2, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutSine).setOnComplete(OnCompleteFun_02);										
		LeanTween.value( gameObject, OnUpdateFun_03,    _endPos,  _posSlot3, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutSine).setOnComplete(OnCompleteFun_03);										
		LeanTween.value( gameObject, OnUpdateFun_04,    _endPos,  _posSlot4, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutSine).setOnComplete(OnCompleteFun_04);						
	}

	/// <summary>
	/// Moves only the group's X to the tweened value.
	/// </summary>
	void OnUpdateFun_01( Vector2 vPos )
	{
		if(_slotGroup1 != null)
		{
			_slotGroup1.ForceSetXPosition(vPos.x);	
		}
	}

	void OnUpdateFun_02( Vector2 vPos )
	{
		if(_slotGroup2 != null)
		{
			_slotGroup2.ForceSetXPosition(vPos.x);
		}
	}
	void OnUpdateFun_03( Vector2 vPos )
	{
		if(_slotGroup3 != null)
		{
			_slotGroup3.ForceSetXPosition(vPos.x);
		}
	}

	void OnUpdateFun_04( Vector2 vPos )
	{
		if(_slotGroup4 != null)
		{
			_slotGroup4.ForceSetXPosition(vPos.x);
		}
	}
	

	/// <summary>
	/// Snaps to the rest X and sets Middle on all four slots, so the slot raised in StartGroupMove
	/// drops back only after its return ends.
	/// </summary>
	void OnCompleteFun_01()
	{
		if(_slotGroup1 != null)
		{
			_slotGroup1.ForceSetXPosition(_posSlot1.x);
			_slotGroup1.DrawOrderInWindow = GUIDepth.Middle;
		}
	}
	
	void OnCompleteFun_02()
	{
		if(_slotGroup2 != null)
		{
			_slotGroup2.ForceSetXPosition(_posSlot2.x);
			_slotGroup2.DrawOrderInWindow = GUIDepth.Middle;
		}
	}

	void OnCompleteFun_03()
	{
		if(_slotGroup3 != null)
		{
			_slotGroup3.ForceSetXPosition(_posSlot3.x);
			_slotGroup3.DrawOrderInWindow = GUIDepth.Middle;
		}
	}
	
	void OnCompleteFun_04()
	{
		if(_slotGroup4 != null)
		{
			_slotGroup4.ForceSetXPosition(_posSlot4.x);
			_slotGroup4.DrawOrderInWindow = GUIDepth.Middle;
		}
	}

}

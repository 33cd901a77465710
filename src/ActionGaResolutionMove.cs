/*
 * Slides five child BitGroups horizontally so that they meet at one point and then return.
 * StartGroupMove tweens each group from its own stored X to the stored X of group 2. EndGroupMove
 * tweens each group back and snaps it to its stored X when the tween completes. Only Init captures
 * the groups and positions, and only GetGroup calls Init. If GetGroup has not run first, every
 * stored position is still (0,0), every slot is null, and the callbacks do nothing.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;

public class ActionGaResolutionMove : MonoBehaviour
{
	/// <summary>
	/// Slot groups found by Init from child names; the update and complete callbacks skip any slot
	/// left null.
	/// </summary>
	BitGroup _slotGroup1;
	BitGroup _slotGroup2;
	BitGroup _slotGroup3;
	BitGroup _slotGroup4;
	BitGroup _slotGroup5;


	/// <summary>
	/// Rest X of each slot, captured in Init. The y values are never set, and only x is ever
	/// applied to a group.
	/// </summary>
	Vector2 _v2PosSlot1;
	Vector2 _v2PosSlot2;
	Vector2 _v2PosSlot3;
	Vector2 _v2PosSlot4;
	Vector2 _v2PosSlot5;
	/// <summary>
	/// Common meeting X for all slots, equal to slot 2's rest X.
	/// </summary>
	Vector2 _v2EndPos;


	/// <summary>
	/// Every tween waits 0.4 s and then runs for 0.8 s, so a full move ends 1.2 s after it starts.
	/// </summary>
	float   _delayTime = 0.4f;
	float   _playTime = 0.8f;

	bool	_isInit = false;

	void Init()
	{
		// Unity's GetComponentsInChildren also includes this GameObject itself. Each hit is
		// queried again with GetComponentInChildren, which checks its own object first, so the
		// result is normally the same BitGroup.
		Component[] all_group = gameObject.GetComponentsInChildren(typeof(BitGroup));


		foreach(Component childAtGroup in all_group)
		{
			BitGroup search_Group = (BitGroup)childAtGroup.GetComponentInChildren(typeof(BitGroup));

			// Matching uses Contains and is checked in order, so a later match overwrites an
			// earlier one. A name such as "X_GRP_Material10" also matches the slot 1 tag.
			if (search_Group.name.Contains("_GRP_Material1"))
			{
				_slotGroup1 = search_Group;
				_v2PosSlot1.x = _slotGroup1.Location.X;
			}
			else if( search_Group.name.Contains("_GRP_Material2"))
			{
				_slotGroup2 = search_Group;
				_v2PosSlot2.x = _slotGroup2.Location.X;
			}
			else if( search_Group.name.Contains("_GRP_Material3"))
			{
				_slotGroup3 = search_Group;
				_v2PosSlot3.x = _slotGroup3.Location.X;
			}
			else if( search_Group.name.Contains("_GRP_Material4"))
			{
				_slotGroup4 = search_Group;
				_v2PosSlot4.x = _slotGroup4.Location.X;
			}
			else if( search_Group.name.Contains("_GRP_Material5"))
			{
				_slotGroup5 = search_Group;
				_v2PosSlot5.x = _slotGroup5.Location.X;
			}
		}

		// Throws when no child name contains "_GRP_Material2". In that case _isInit stays false,
		// so the next GetGroup call runs Init again.
		_v2EndPos.x = _slotGroup2.Location.X;

		_isInit = true;
	}

	/// <summary>
	/// Runs Init on the first call, then maps index 1 to 5 to its slot. It returns true for those
	/// indices even if that slot is null; any other index yields null and false.
	/// </summary>
	public bool GetGroup(int index, out BitGroup par_Group)
	{
		if(_isInit == false )
		{
			Init();
		}

		switch(index)
		{
		case 1: par_Group = _slotGroup1; return true;
		case 2: par_Group = _slotGroup2; return true;
		case 3: par_Group = _slotGroup3; return true;
		case 4: par_Group = _slotGroup4; return true;
		case 5: par_Group = _slotGroup5; return true;
		}

		par_Group = null;

		return false;
	}

	/// <summary>
	/// Ease-in tweens bring all five slots together at slot 2's X. Each tween feeds an interpolated
	/// Vector2 to its own slot's callback.
	/// </summary>
	public void StartGroupMove()
	{
		LeanTween.value( gameObject, OnUpdateFun_01,    _v2PosSlot1,  _v2EndPos, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeInSine);						
		LeanTween.value( gameObject, OnUpdateFun_02,    _v2PosSlot2,  _v2EndPos, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeInSine);						
		LeanTween.value( gameObject, OnUpdateFun_03,    _v2PosSlot3,  _v2EndPos, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeInSine);						
		LeanTween.value( gameObject, OnUpdateFun_04,    _v2PosSlot4,  _v2EndPos, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeInSine);						
		LeanTween.value( gameObject, OnUpdateFun_05,    _v2PosSlot5,  _v2EndPos, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeInSine);						
	}
	
	/// <summary>
	/// Reverses StartGroupMove with ease-out. The complete callbacks then place each slot exactly
	/// on its stored X.
	/// </summary>
	public void EndGroupMove()
	{
		LeanTween.value( gameObject, OnUpdateFun_01,    _v2EndPos,  _v2PosSlot1, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutSine).setOnComplete(OnCompleteFun_01);						
		LeanTween.value( gameObject, OnUpdateFun_02,    _v2EndPos,  _v2PosSlot2, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutSine).setOnComplete(OnCompleteFun_02);						
		LeanTween.value( gameObject, OnUpdateFun_03,    _v2EndPos,  _v2PosSlot3, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutSine).setOnComplete(OnCompleteFun_03);						
		LeanTween.value( gameObject, OnUpdateFun_04,    _v2EndPos,  _v2PosSlot4, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutSine).setOnComplete(OnCompleteFun_04);										
		LeanTween.value( gameObject, OnUpdateFun_05,    _v2EndPos,  _v2PosSlot5, _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutSine).setOnComplete(OnCompleteFun_05);						
	}
	
	/// <summary>
	/// Applies only the x component of the tween value, leaving the group's Y untouched.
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

	void OnUpdateFun_05( Vector2 vPos )
	{
		if(_slotGroup5 != null)
		{
			_slotGroup5.ForceSetXPosition(vPos.x);
		}
	}


	/// <summary>
	/// Final snap to the stored rest X, run once the return tween ends.
	/// </summary>
	void OnCompleteFun_01()
	{
		if(_slotGroup1 != null)
		{
			_slotGroup1.ForceSetXPosition(_v2PosSlot1.x);	
		}
	}
	
	void OnCompleteFun_02()
	{
		if(_slotGroup2 != null)
		{
			_slotGroup2.ForceSetXPosition(_v2PosSlot2.x);
		}
	}

	void OnCompleteFun_03()
	{
		if(_slotGroup3 != null)
		{
			_slotGroup3.ForceSetXPosition(_v2PosSlot3.x);
		}
	}
	
	void OnCompleteFun_04()
	{
		if(_slotGroup4 != null)
		{
			_slotGroup4.ForceSetXPosition(_v2PosSlot4.x);
		}
	}
	
	void OnCompleteFun_05()
	{
		if(_slotGroup5 != null)
		{
			_slotGroup5.ForceSetXPosition(_v2PosSlot5.x);
		}
	}

}

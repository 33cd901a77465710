/*
 * Abstract base component for a map or battle object. It stores the object's identity and click
 * parameters, forwards Unity's collider mouse callbacks to per-instance delegates, and moves the
 * object toward a target over time, optionally dragging a bound camera and a label along.
 * Subclasses supply animation, color, facing and fading. Set_CharacterObjectEventHandler must be
 * called for clicks and hovers to reach CSCharacterEventResponse; until then the delegates are
 * null and the mouse callbacks do nothing. Movement and delayed animation run as coroutines
 * started by method name, and _lastCoroutineName lets OnEnable restart them when the object is
 * reactivated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CSCharacterObjectInfo : MonoBehaviour
{
	public enum ObjectType
	{
		NONE,
		SPRITE,
		SPRITE_MG,
		MODEL3D
	}

	public delegate void MouseDownDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

	public delegate void MouseDragDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

	public delegate void MouseEnterDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

	public delegate void MouseExitDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

	public delegate void MouseOverDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

	public delegate void MouseUpDelegate(CSCharacterObjectInfo info, SPClickEventArgs e);

	/// <summary>
	/// Name of the most recent coroutine started by PlayAnimDelay or MoveToTagert. OnEnable
	/// restarts it and OnDisable stops it.
	/// </summary>
	private string _lastCoroutineName;

	private CSS6_1 m_css6_1;

	private mCam _camera;

	private float _palyTime;

	private float _speed;

	private float _distance;

	private bool _isUpdate;

	private string _animName;

	/// <summary>
	/// Holds the animation name (Key) and the delay in seconds (Value) for StartPlayAnimDelay,
	/// because coroutines started by name here take no argument.
	/// </summary>
	private DictionaryEntry _param = default(DictionaryEntry);

	/// <summary>
	/// Static, so one value is shared by every instance. SetCamera turns it on, and StartMove
	/// drives the camera only while it is true.
	/// </summary>
	public static bool IsUpdateCamera;

	public CSCharacterObjectInfo.MouseOverDelegate mouseOverDelegate;

	public CSCharacterObjectInfo.MouseEnterDelegate mouseEnterDelegate;

	public CSCharacterObjectInfo.MouseDownDelegate mouseDownDelegate;

	public CSCharacterObjectInfo.MouseExitDelegate mouseExitDelegate;

	public CSCharacterObjectInfo.MouseUpDelegate mouseUpDelegate;

	public CSCharacterObjectInfo.MouseDragDelegate mouseDragDelegate;

	public long CMD_ID { get; set; }

	public long ChildSoldiers { get; set; }

	public SpriteObjectType SPType { get; set; }

	public long Par1 { get; set; }

	public long Par2 { get; set; }

	public string KeyName { get; set; }

	public CSBattleObjectMgr.PositionType MyPositionType { get; set; }

	public SGDirection Direction { get; set; }

	public void Init(long cmdID, string keyName, CSBattleObjectMgr.PositionType positiontype, SGDirection direction)
	{
		this.CMD_ID = cmdID;
		this.KeyName = keyName;
		this.MyPositionType = positiontype;
		this.Direction = direction;
	}

	private void LateUpdate()
	{
		// Each frame after updates, a label attached with Add_UI_Label is moved to follow this
		// object's position.
		if (this.m_css6_1 != null)
		{
			this.m_css6_1.Update_Position(base.transform.position);
		}
	}

	public void Add_UI_Label(CSS6_1 a_css6_1)
	{
		this.m_css6_1 = a_css6_1;
	}

	private void OnEnable()
	{
		if (this._lastCoroutineName != null)
		{
			base.StartCoroutine(this._lastCoroutineName);
		}
		// A move still in progress (_isUpdate) is resumed even when a later PlayAnimDelay has
		// replaced _lastCoroutineName.
		if (this._isUpdate && this._lastCoroutineName != "StartMove")
		{
			base.StartCoroutine("StartMove");
		}
	}

	private void OnDisable()
	{
		if (this._lastCoroutineName != null)
		{
			base.StopCoroutine(this._lastCoroutineName);
		}
		base.StopCoroutine("StartMove");
	}

	public void PlayAnimDelay(string name, float delay)
	{
		this._param.Key = name;
		this._param.Value = delay;
		this._lastCoroutineName = "StartPlayAnimDelay";
		// Calling again restarts the wait: the previous delayed play is stopped before the new one
		// starts, so only the last name and delay take effect.
		base.StopCoroutine("StartPlayAnimDelay");
		base.StartCoroutine("StartPlayAnimDelay");
	}

	private IEnumerator StartPlayAnimDelay()
	{
		string name = (string)this._param.Key;
		float delay = (float)this._param.Value;
		yield return new WaitForSeconds(delay);
		// If a move started during the wait, the delayed animation is dropped so it does not
		// override the move's animations.
		if (!this._isUpdate)
		{
			this.PlayAnim(name);
		}
		yield break;
	}

	public abstract CSCharacterObjectInfo.ObjectType GetObjectType();

	public abstract void SetMaterialColor(Color color);

	public abstract void RePositionAttachSprite();

	public abstract bool PlayAnim(string aniName);

	public abstract bool PlayAnim(string aniName, float aniTime);

	public abstract void PlayAnimOnce(string aniName);

	public abstract void SetDirect(SGDirection direct);

	public abstract void FadeIn();

	public abstract void FadeOut();

	protected abstract void Release();

	public void SetActive(bool flag)
	{
		base.gameObject.SetActive(flag);
	}

	public void SetCamera(mCam camera, bool isChangePos)
	{
		// Only the first camera is bound; later calls are ignored until FreeCamera clears it.
		if (this._camera == null)
		{
			CSCharacterObjectInfo.IsUpdateCamera = true;
			this._camera = camera;
			this._camera.SetSyncCharacterPos(base.transform.position, isChangePos);
		}
	}

	public void SetSyncSharacterPos()
	{
		if (this._camera != null)
		{
			this._camera.SetSyncCharacterPos(base.transform.position, false);
		}
	}

	public void SetPosition(Vector3 vPos)
	{
		base.transform.position = vPos;
	}

	public void SetRotation(Quaternion rotation)
	{
		base.transform.rotation = rotation;
	}

	public void FreeCamera()
	{
		if (this._camera != null)
		{
			this._camera = null;
		}
	}

	private Vector3 _vTargetPos { get; set; }

	public void MoveToTagert(string startAnim, float aniTime, Vector3 vTargetPos, string endAnim, float duringTime)
	{
		// RePositionAttachSprite runs only when the start animation was found and played.
		if (this.PlayAnim(startAnim, aniTime))
		{
			this.RePositionAttachSprite();
		}
		this._vTargetPos = vTargetPos;
		this._palyTime = duringTime;
		// Speed is distance over duringTime in the XY plane: 100 units with duringTime 2 gives 50
		// units per second. A duringTime of 0 makes the speed infinite, and StartMove's clamp then
		// covers the whole distance in one frame. A call during a move replaces target, speed and
		// end animation without starting a second coroutine.
		this._distance = Vector2.Distance(base.transform.position, vTargetPos);
		this._speed = this._distance / this._palyTime;
		this._animName = endAnim;
		if (!this._isUpdate)
		{
			this._lastCoroutineName = "StartMove";
			this._isUpdate = true;
			base.StartCoroutine("StartMove");
		}
	}

	public void StopMove()
	{
		base.StopCoroutine("StartMove");
		this._isUpdate = false;
		this.PlayAnim();
	}

	private IEnumerator StartMove()
	{
		while (this._isUpdate)
		{
			// The conversion to Vector2 drops z, so motion happens in XY and z stays unchanged
			// until the final snap to the target.
			Vector2 vDir = this._vTargetPos - base.transform.position;
			if (vDir != Vector2.zero)
			{
				// The step is capped at the remaining distance, so the object never passes the
				// target.
				float step = Mathf.Min(this._speed * Time.deltaTime, vDir.magnitude);
				vDir.Normalize();
				base.transform.position = base.transform.position + (Vector3)vDir * step;
				if (this._camera != null && CSCharacterObjectInfo.IsUpdateCamera)
				{
					this._camera.UpdateMainCamearaPosition(base.transform.position);
				}
			}
			yield return null;
			// Checked after the frame yield. Within 2 units, or at zero speed, the object snaps to
			// the full target including z, plays the end animation, and then Free clears the move
			// state. PlayAnim must come before Free, which nulls _animName.
			if (this._speed == 0f || Vector2.Distance(base.transform.position, this._vTargetPos) < 2f)
			{
				base.transform.position = this._vTargetPos;
				this.PlayAnim();
				this.Free();
				break;
			}
		}
		yield break;
	}

	private void Free()
	{
		this._isUpdate = false;
		this._vTargetPos = Vector2.zero;
		this._palyTime = 0f;
		this._distance = 0f;
		this._speed = 0f;
		this._animName = null;
	}

	/// <summary>
	/// Plays the end animation stored by MoveToTagert; does nothing when none is stored.
	/// </summary>
	private void PlayAnim()
	{
		if (this._animName != null)
		{
			this.PlayAnim(this._animName);
		}
	}

	/// <summary>
	/// Cleanup for subclasses' Release: it stops movement, clears the move state and unbinds the
	/// camera.
	/// </summary>
	protected void OnRelease()
	{
		base.StopCoroutine("StartMove");
		this.Free();
		this.FreeCamera();
	}

	public void Set_CharacterObjectEventHandler()
	{
		this.mouseDownDelegate = new CSCharacterObjectInfo.MouseDownDelegate(CSCharacterEventResponse.SPMouseDown);
		this.mouseUpDelegate = new CSCharacterObjectInfo.MouseUpDelegate(CSCharacterEventResponse.SPMouseUp);
		this.mouseEnterDelegate = new CSCharacterObjectInfo.MouseEnterDelegate(CSCharacterEventResponse.SPMouseEnter);
		this.mouseExitDelegate = new CSCharacterObjectInfo.MouseExitDelegate(CSCharacterEventResponse.SPMouseExit);
		this.mouseOverDelegate = new CSCharacterObjectInfo.MouseOverDelegate(CSCharacterEventResponse.SPMouseOver);
		this.mouseDragDelegate = new CSCharacterObjectInfo.MouseDragDelegate(CSCharacterEventResponse.SPMouseDrag);
	}

	protected void OnMouseOver()
	{
		if (this.mouseOverDelegate != null)
		{
			this.mouseOverDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
		}
	}

	protected void OnMouseEnter()
	{
		if (this.mouseEnterDelegate != null)
		{
			this.mouseEnterDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
		}
	}

	private void OnMouseDown()
	{
		if (!GlobalConfig.IsSmartPhone())
		{
			// Runs only when IsSmartPhone is false. When neither the UICamera raycast nor
			// GUIManager.GetRandomGUI finds UI under the pointer, the camera manager is told the
			// last touch was not on a button. The down handler runs either way.
			bool flag = false;
			if (UICamera.Raycast(Input.mousePosition))
			{
				flag = true;
			}
			GameObject randomGUI = MelbeTra.GUIManager.Instance.GetRandomGUI(Input.mousePosition);
			if (randomGUI == null && !flag)
			{
				CSCameraManager.Instance.SetLastTouchButton(false);
			}
			if (this.mouseDownDelegate != null)
			{
				this.mouseDownDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
			}
		}
	}

	/// <summary>
	/// Fires the down handler with button number 1 no matter which mouse button is actually held.
	/// </summary>
	public void OnRightMouseDown()
	{
		if (this.mouseDownDelegate != null)
		{
			this.mouseDownDelegate(this, new SPClickEventArgs(1));
		}
	}

	protected void OnMouseExit()
	{
		if (this.mouseExitDelegate != null)
		{
			this.mouseExitDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
		}
	}

	protected void OnMouseUp()
	{
		// Mouse-up and drag are ignored when IsSmartPhone is true.
		if (!GlobalConfig.IsSmartPhone())
		{
			if (this.mouseUpDelegate != null)
			{
				this.mouseUpDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
			}
		}
	}

	/// <summary>
	/// Public form of the exit callback, so other code can run this object's exit handling without
	/// Unity's OnMouseExit.
	/// </summary>
	public void CheckOnMouseExit()
	{
		if (this.mouseExitDelegate != null)
		{
			this.mouseExitDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
		}
	}

	protected void OnMouseDrag()
	{
		if (!GlobalConfig.IsSmartPhone())
		{
			if (this.mouseDragDelegate != null)
			{
				this.mouseDragDelegate(this, new SPClickEventArgs(CSCharacterEventResponse.GetCurrentMouseButtonNumber()));
			}
		}
	}
}

/*
 * Drag-and-drop item for reusable scroll views that calls back a target MonoBehaviour by method
 * name at drag start, drag-drop start and drop. Each callback list is cleared and refilled with
 * one delegate before it runs, so only the current target and name fire. During a drag the sibling
 * UIReuseDragScrollView is disabled, and it is turned back on just after release. With
 * cloneOnDrag, a prefab copy is opened, takes over the touch and is dragged while the original
 * stays in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIReuseDragDropItem : UIDragDropItem
{
    /// <summary>
    /// Found on the same object in Start; when it is absent, the scroll view toggling is skipped.
    /// </summary>
    private UIReuseDragScrollView mReuseDragScrollView;

    /// <summary>
    /// These fields are serialized but hidden in the inspector, and they are set through the Set
    /// methods below.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    public MonoBehaviour mTarget;

    [SerializeField]
    [HideInInspector]
    public string mDropFuncName;

    [SerializeField]
    [HideInInspector]
    public string mDragStartFuncName;

    [SerializeField]
    [HideInInspector]
    public string mDragDropStartFuncName;

    [SerializeField]
    [HideInInspector]
    public List<EventDelegate> OnDragStartEvent = new List<EventDelegate>();

    [SerializeField]
    [HideInInspector]
    public List<EventDelegate> OnDragDropStartEvent = new List<EventDelegate>();

    [SerializeField]
    [HideInInspector]
    public List<EventDelegate> OnDropEvent = new List<EventDelegate>();

    /// <summary>
    /// Prefab opened as the drag copy when cloneOnDrag is on, and deleted by name after every
    /// release.
    /// </summary>
    public string ClonePrefabName = string.Empty;

    /// <summary>
    /// When true, holding a press past the drag start time begins a drag without any pointer
    /// movement.
    /// </summary>
    public bool IsPressAndHold = false;

    protected override void Start()
    {
        mReuseDragScrollView = GetComponent<UIReuseDragScrollView>();
        base.Start();
    }

    protected override void Update()
    {
        // In press-and-hold mode, once the hold time has passed while pressed and not dragging,
        // the drag-start callback runs here and dragging begins directly.
        if (IsPressAndHold && mPressed && !mDragging && mDragStartTime < RealTime.time)
        {
            OnDragStartEvent.Clear();
            if (mTarget != null && !string.IsNullOrEmpty(mDragStartFuncName)) 
            {
                EventDelegate temp_event = new EventDelegate(mTarget, mDragStartFuncName);
                if (temp_event != null)
                {
                    EventDelegate.Add(OnDragStartEvent, temp_event);
                    EventDelegate.Execute(OnDragStartEvent);
                }
            }
            StartDragging();
        }
    }

    protected override void OnDragStart()
    {
        // Skipped when press-and-hold has already started the drag, so the drag-start callback
        // does not fire twice.
        if (mDragging)
            return;

        OnDragStartEvent.Clear();
        if (mTarget != null && !string.IsNullOrEmpty(mDragStartFuncName)) 
        {
            EventDelegate temp_event = new EventDelegate(mTarget, mDragStartFuncName);
            if (temp_event != null)
            {
                EventDelegate.Add(OnDragStartEvent, temp_event);
                EventDelegate.Execute(OnDragStartEvent);
            }
        }

        base.OnDragStart();
    }

    public override void StartDragging()
    {
        if (!interactable)
            return;

        // Notify the widget that the drag has started
        if (!mDragging)
        {
            if (cloneOnDrag)
            {
                // If the copy cannot be opened, the method returns and no drag begins.
                UIManager2 clone = TSingleton<UIPrefabManager>.Instance.UIOpen(ClonePrefabName, true, false);
                if (clone == null)
                    return;

                // Clearing the press on the original also stops the press-and-hold check in Update
                // from passing again.
                mPressed = false;
                
                // 사본을 만들어 2개가 생기지만 그 중 하나를 Drag하는 처리를 함

                // 1. 복사한 한쪽 것을 data update
                
                UIContents contents = gameObject.GetComponent<UIContents>();
				// The copy receives the same key, id and parameters as this item's contents, so it
				// shows the same data.
				long id = contents.GetKeyValue();
				long key = contents.GetKeyname();
				List<long> lparams = contents.GetParams();

                clone.UpdateContentsOnOneObject(clone.gameObject, key, id, lparams);

                GameObject dragObject = clone.gameObject;

                dragObject.transform.parent = transform.parent;
                dragObject.transform.localPosition = transform.localPosition;
                dragObject.transform.localRotation = transform.localRotation;

                // 2. 스케일을 변화시킴

                Vector3 originScale = dragObject.transform.localScale;
                // Pop effect: the copy grows to twice its scale over 0.2 seconds, then shrinks
                // back over another 0.2 seconds.
                Vector3 changeScale = originScale * 2f;

                LeanTween.scale(dragObject, changeScale, 0.2f).setOnComplete(() => {
                    LeanTween.scale(dragObject, originScale, 0.2f);
                });

                if (mTouch != null && mTouch.pressed == gameObject)
                {
                    // 3. 터치한 것을 clone을 터치한 것으로 대체
                    mTouch.current = dragObject;
                    mTouch.pressed = dragObject;
                    mTouch.dragged = dragObject;
                    mTouch.last = dragObject;

                    if (UICamera.currentCamera)
                    {
                        // 4. 드래그가 되려면 월드 터치 포지션이 있어야함. 따라서 드래그 startPos(touch pressed)에서 시작 하는 것으로 variable 재할당
                        Vector3 point = UICamera.currentCamera.ScreenToWorldPoint(mTouch.pos);
                        dragObject.transform.position = point;
                    }
                }

                UIReuseDragDropItem reuseDragDropComponent = gameObject.GetComponent<UIReuseDragDropItem>();
                TSingleton<CSUtilManager>.Instance.CopyComponent<UIReuseDragDropItem>(reuseDragDropComponent, dragObject);

                // The copy's item shares this touch and is marked pressed and dragging. Start,
                // OnClone and OnDragDropStart then run on it, so the drag continues on the copy
                // without a new press.
                UIReuseDragDropItem item = dragObject.GetComponentInChildren<UIReuseDragDropItem>();
                item.mTouch = mTouch;
                item.mPressed = true;
                item.mDragging = true;
                
                item.Start();
                item.OnClone(gameObject);
                item.OnDragDropStart();

                if (UICamera.currentTouch == null)
                    UICamera.currentTouch = mTouch;

                // This item drops its touch, which now belongs only to the copy.
                mTouch = null;

                // Ensure that we are not hovering over anything except this object
                UICamera.Notify(gameObject, "OnPress", false);
                UICamera.Notify(gameObject, "OnHover", false);
            }
            else
            {
                // Without cloning, this object itself is dragged.
                mDragging = true;
                OnDragDropStart();
            }
        }
    }

	protected override void OnDragDropStart ()
	{
		OnDragDropStartEvent.Clear();
        if (mTarget != null && !string.IsNullOrEmpty(mDragDropStartFuncName))
        {
            EventDelegate temp_event = new EventDelegate(mTarget, mDragDropStartFuncName);
            if (temp_event != null)
            {
                // The target method must take a GameObject as its first parameter, and it receives
                // the dragged object.
                temp_event.parameters[0] = MakeParameter(gameObject, typeof(GameObject));
                EventDelegate.Add(OnDragDropStartEvent, temp_event);
                EventDelegate.Execute(OnDragDropStartEvent);
            }
        }

        if (mReuseDragScrollView != null)
        {
            // Disabled for the length of the drag; OnDragDropRelease turns it back on.
            mReuseDragScrollView.enabled = false;	        
        }
		
		base.OnDragDropStart ();
	}

    protected override void OnDragDropRelease(GameObject surface)
    {
        OnDropEvent.Clear();
        if (mTarget != null && !string.IsNullOrEmpty(mDropFuncName))
        {
            EventDelegate temp_event = new EventDelegate(mTarget, mDropFuncName);
            if (temp_event != null)
            {
                // The drop target method takes two GameObjects: the dragged object and the surface
                // it was released over.
                temp_event.parameters[0] = MakeParameter(gameObject, typeof(GameObject));
                temp_event.parameters[1] = MakeParameter(surface, typeof(GameObject));
                EventDelegate.Add(OnDropEvent, temp_event);
                EventDelegate.Execute(OnDropEvent);
            }
        }

        // Re-enable the drag scroll view
        if (mReuseDragScrollView != null)
        {
            // Re-enabling goes through Invoke, so it happens after this release handler finishes
            // rather than inside it.
            Invoke("EnableReuseDragScrollView", 0.001f);
        }

        base.OnDragDropRelease(surface);

        // Runs after the base release and removes the UI opened under ClonePrefabName.
        TSingleton<UIPrefabManager>.Instance.UIDelete(ClonePrefabName);
    }

    void EnableReuseDragScrollView()
    {
        if (mReuseDragScrollView != null)
        {
            mReuseDragScrollView.enabled = true;          
        }
    }

    /// <summary>
    /// Wraps an object and its expected type as an EventDelegate argument.
    /// </summary>
    private EventDelegate.Parameter MakeParameter(UnityEngine.Object _value, System.Type _type)
    {
        EventDelegate.Parameter tempParam = new EventDelegate.Parameter() { obj = _value, expectedType = _type };
        return tempParam;
    }

    /// <summary>
    /// The target and names set here take effect the next time a callback list is rebuilt.
    /// </summary>
    public void SetTarget(MonoBehaviour target)
    {
        mTarget = target;
    }

    public void SetDropFn(string funcName)
    {
        mDropFuncName = funcName;
    }

    public void SetDragStartFn(string funcName)
    {
        mDragStartFuncName = funcName;
    }

    public void SetDragDropStartFn(string funcName)
    {
        mDragDropStartFuncName = funcName;
    }
}

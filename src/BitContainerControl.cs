/*
 * Base class for GUI controls that hold other controls as child GameObjects. It creates and
 * attaches children, draws them inside an optional scroll view by depth layer, finds them by name
 * and type, and routes release, click and drag input down the child tree. Lookups use Unity's
 * GetComponentsInChildren with inactive objects included, and the name-based helpers only accept a
 * control whose ID string is a key in ParentWindow's _controDictionary. ParentWindow therefore has
 * to be set before children are added, because only then are they registered and reachable by
 * name. Drawing runs layers from Bottom upward, while input tries nested containers first and then
 * layers from MostTop downward, so higher layers get the first chance to consume an event.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zenmelix.Unity.Gui;

public abstract class BitContainerControl : BitControl
{
    //당장은 기획서에 적지 않고 구현한다.
	#region Member Variable

	//!< 자식 컨트롤들
    public Dictionary<string, BitControl> _controDictionary;

    /// <summary>
    /// Stored unscaled; the RealTotalView getter converts its width and height through
    /// MainScreenController on every read.
    /// </summary>
    private Rect _realTotalView;
    private bool _isScrollView;
    private float _xcurrentScale = 1f;
    private float _ycurrentScale = 1f;
    private Vector2 _scrollPosition = Vector2.zero;
    public int HScrollBarStartPosition = 10;

	#endregion Member Variable

    /// <summary>
    /// Creates the registry up front so that AddDictionaryControl and the ContainsKey lookups never
    /// meet a null dictionary.
    /// </summary>
    public BitContainerControl():base()
	{
        _controDictionary = new Dictionary<string, BitControl>();
	}
    #region Setter & Getter

    /// <summary>
    /// Effective horizontal scale. The container's own factor is multiplied by the window's factor
    /// when a ParentWindow exists, so 0.5 inside a window scaled 2 reads back as 1. The setter
    /// stores only the local factor.
    /// </summary>
    public float XCurrentScale
    {
        get
        {
            if (ParentWindow == null)
                return _xcurrentScale;
            else
                return _xcurrentScale * ParentWindow.XWindowScale;
        }
        set
        {
            _xcurrentScale = value;
        }
    }

    /// <summary>
    /// Effective vertical scale. It combines the local factor with ParentWindow.YWindowScale in the
    /// same way as XCurrentScale.
    /// </summary>
    public float YCurrentScale
    {
        get
        {
            if (ParentWindow == null)
                return _ycurrentScale;
            else
                return _ycurrentScale * ParentWindow.YWindowScale;
        }
        set
        {
            _ycurrentScale = value;
        }
    }

    public virtual  Vector2 ScrollPosition
    {
        get { return _scrollPosition; }
        set { _scrollPosition = value;}
    }

    public bool IsScrollView
    {
        get { return _isScrollView; }
        set { _isScrollView = value; }
    }

    /// <summary>
    /// Always returns a rect at the origin; only the stored width and height are kept, after
    /// conversion by CalculationSize. Each read repeats that conversion.
    /// </summary>
    public Rect RealTotalView
    {
        get
        {
            float x, y;

            MainScreenController.Instance.CalculationSize(_realTotalView.width, _realTotalView.height, out x, out y);

            return new Rect(0, 0, x, y); 
        }
        set { _realTotalView = value; }
    }

    #endregion Setter & Getter

    #region Member Methods

    /// <summary>
    /// The container's own child controls are registered along with it. Registration goes into
    /// ParentWindow's dictionary, not into this container's, so without a ParentWindow set before
    /// this call nothing is registered.
    /// </summary>
    public void AddContainderControl(GameObject o, BitContainerControl c, string controlName)
    {
        // Parents an already built container under this one. Unlike AddControl, it registers the
        // container's whole subtree, itself included, through
        // ParentWindow.AddEventHandlerExceptButton, and it does nothing with GUIManager when
        // ParentWindow is null.
        o.transform.parent = transform;
        c.Parent = this;

        c.ParentWindow = ParentWindow;

        if (ParentWindow == null)
        {
			if (CSUtils.IsDebug())
			{
            	Debug.Log("ParentWindow is null, controllName : " + controlName);
			}
        }

        o.name = controlName;

        if (ParentWindow != null)
        {
            ParentWindow.AddDictionaryControl(c);
            ParentWindow.AddEventHandlerExceptButton(c);
        }
    }

    /// <summary>
    /// Builds a fresh GameObject and adds a component of controlType to it. controlType must derive
    /// from BitControl, or the cast fails.
    /// </summary>
    public BitControl AddControl(Type controlType, string controlName)
    {
        GameObject o = new GameObject();

        BitControl c = (BitControl)o.AddComponent(controlType);

        o.transform.parent = transform;
        c.Parent = this;

        c.ParentWindow = ParentWindow;

        if (ParentWindow == null)
        {
			if (CSUtils.IsDebug())
			{
            	Debug.Log("ParentWindow is null, controllName : " + controlName);
			}
        }

        o.name = controlName;

        // Without a ParentWindow the control still gets its input handler, but it never enters the
        // dictionary, so GetControlByType(name) cannot find it later.
        if (ParentWindow != null)
            ParentWindow.AddDictionaryControl(c);
        MelbeTra.GUIManager.Instance.AddEventHanderOnControl(c);

        return c;
    }

    /// <summary>
    /// Clones targetControl's whole GameObject, children included, and returns the clone's
    /// component of the same runtime type. The clone is renamed and registered exactly like a
    /// control made by AddControl.
    /// </summary>
    public BitControl AddControl_Duplicate(BitControl targetControl, string controlName)
    {
        if (ParentWindow == null)
        {
			if (CSUtils.IsDebug())
			{
            	Debug.Log("ParentWindow is null, controllName : " + controlName);
			}
        }

        GameObject gameObject = GameObject.Instantiate(targetControl.gameObject) as GameObject;
        // Only the returned component is placed in the dictionary. Controls nested inside the
        // clone are not registered here.
        BitControl c = (BitControl)gameObject.GetComponent(targetControl.GetType());
        c.transform.parent = transform;

        c.Parent = this;

        c.ParentWindow = ParentWindow;

        c.name = controlName;

        if (ParentWindow != null)
            ParentWindow.AddDictionaryControl(c);
        MelbeTra.GUIManager.Instance.AddEventHanderOnControl(c);

        return c;
    }

    /// <summary>
    /// ParentWindow is dereferenced without a check, so this requires a window to be set.
    /// </summary>
    public virtual void Scrolled()
    {
        ParentWindow.SetFocus();
    }

	//스크롤 뷰 버그가 있는거같음. Screenrect에 위치할때만 하도록 수정
	protected virtual void DrawChildren()
	{
		// The visible area in the container's own coordinates: its size, placed at the origin.
		Rect absoluteViewRect = new Rect(0, 0, Position.width, Position.height);

		Rect curTotalView = RealTotalView;
		curTotalView.x = absoluteViewRect.x;
		curTotalView.y = absoluteViewRect.y;
		

		// A zero content width means no content size was set, so the content rect falls back to
		// the visible rect.
		if (RealTotalView.width == 0)
			curTotalView = absoluteViewRect;
		
		// 세로 스크롤바 나올때 창크기 조절
		if (RealTotalView.height >= absoluteViewRect.height)
			curTotalView.width -= 20;


		// The scroll view is opened only in scroll mode, and EndScrollView below is gated on the
		// same flag. IsScrollView must not change between the two calls.
		if (IsScrollView == true)
			ScrollPosition = GUI.BeginScrollView(absoluteViewRect, ScrollPosition, curTotalView, false /* not necessary, using my scrollbar at the bottom */, false /* not necessary, using my scrollbar at the right side */);

		/////////// PUT YOUR CONTENT INTO THE SCROLL VIEW HERE ///////////
		for (int i = 0, max = transform.childCount; i < max; i++)
		{
			BitControl c = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));

			if (c != null && c.DrawOrderInWindow == GUIDepth.Bottom)
			{
				DrawChildInRect(c, ScrollPosition);
			}
		}

        for (int i = 0, max = transform.childCount; i < max; i++)
		{
			BitControl c = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));

            if (c != null && c.DrawOrderInWindow == GUIDepth.Middle)
			{
                DrawChildInRect(c, ScrollPosition);
			}
		}

		for (int i = 0, max = transform.childCount; i < max; i++)
		{
			BitControl c = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));

			if (c != null && c.DrawOrderInWindow == GUIDepth.Top)
			{
                DrawChildInRect(c, ScrollPosition);
			}
		}

		for (int i = 0, max = transform.childCount; i < max; i++)
		{
			BitControl c = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));

			if (c != null && c.DrawOrderInWindow == default(GUIDepth))
			{
                DrawChildInRect(c, ScrollPosition);
			}
		}
        if (IsScrollView == true)
            GUI.EndScrollView(); 
	}				

	/// <summary>
	/// Vertical culling for scroll mode. A child is drawn only if its span from Location.Y to
	/// Location.Y plus Size.Height overlaps the band from scrollPosition.y to scrollPosition.y plus
	/// Position.height. With scroll 100 and height 200, a child spanning 50 to 110 is drawn, while
	/// one spanning 0 to 40 is skipped.
	/// </summary>
	private void DrawChildInRect(BitControl c, Vector2 scrollPosition)
	{
		if (IsScrollView == false)
		{
			c.Draw();
			return;
		}

		if(c.Location.Y + c.Size.Height >= scrollPosition.y)
		{
			if(c.Location.Y <= scrollPosition.y + Position.height)
			{
				c.Draw();
			}
			else
			{
				return; // 아래 그리기
			}
		}
	}
    #endregion Member Methods

    #region Control methods

    /// <summary>
    /// 컨테이너일 경우만 - 돔 트리에서 찾아낸다.
    /// </summary>
    /// <param name="name"></param>
    public T GetControlByTypeOfContainer<T>(string name) where T : BitControl
    {
        // Name-only search through the whole subtree, inactive objects included. It returns the
        // first match in Unity's traversal order, and unlike GetControlByType it does not check
        // the dictionary.
        T[] ctrlArray = transform.GetComponentsInChildren<T>(true);
        foreach (T ctrl in ctrlArray)
        {
            if (ctrl.name == name)
            {
                return ctrl;
            }
        }

        return null;
    }

    /// <summary>
    /// A null name matches any control of type T. A match is returned only if its ID is registered
    /// in ParentWindow's dictionary, so ParentWindow must be non-null and the control must have
    /// been added through the registration paths.
    /// </summary>
    public virtual T GetControlByType<T>(string name) where T : BitControl
    {
        T[] ctrl = transform.GetComponentsInChildren<T>(true);
		for(int i = 0, max = ctrl.Length;  i < max; ++i)
		{
			T c = ctrl[i];

			if (c.name ==  name || name == null)
			{
                if (ParentWindow._controDictionary.ContainsKey(c.ID.ToString()) == true)
                {
                    return c;
                }
			}
		}
        return null;
    }

    /// <summary>
    /// Non-generic form of the lookup above, for a type known only at run time. It applies the same
    /// name and registration filters, and it casts each found component to BitControl.
    /// </summary>
    public virtual BitControl GetControlByType(Type typeName, string name) 
    {
        Component[] cs = transform.GetComponentsInChildren(typeName, true);
        foreach (Component _C in cs)
        {
            BitControl ctrl = (BitControl)_C;

            if (ctrl.name == name || name == null)
            {
                if (ParentWindow._controDictionary.ContainsKey(ctrl.ID.ToString()) == true)
                {
                    return ctrl;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first T found in the subtree with no name or registration filter. Because
    /// GetComponentsInChildren also covers this object, the container itself is returned if it is a
    /// T.
    /// </summary>
    public virtual T GetControlByType<T>() where T : BitControl
    {
        T[] ctrl = transform.GetComponentsInChildren<T>(true);
        
        if (ctrl.Length > 0)
            return ctrl[0];

        return null;
    }

    /// <summary>
    /// Collects every T in the subtree, inactive ones included, as plain BitControl references.
    /// </summary>
    public virtual List<BitControl> GetControlByTypes<T>() where T : BitControl
    {
        List<BitControl> rtnList = new List<BitControl>();
        T[] ctrl = transform.GetComponentsInChildren<T>(true);

        for (int i = 0, max = ctrl.Length; i < max; ++i)
        {
            rtnList.Add(ctrl[i]);
        }
        return rtnList;
    }

    /// <summary>
    /// The match is on the exact runtime type, so a subclass of a listed type is not collected
    /// unless it is listed itself.
    /// </summary>
    public List<BitControl> GetControlByTypes(List<Type> typeList)
    {
        List<BitControl> rtnList = new List<BitControl>();
        BitControl[] ctrl = transform.GetComponentsInChildren<BitControl>(true);

        for (int i = 0, max = ctrl.Length; i < max; ++i)
        {
            if (typeList.Contains(ctrl[i].GetType()))
                rtnList.Add(ctrl[i]);
        }
        return rtnList;
    }

	/// <summary>
	/// Adds every BitControl in the given container's subtree, the container included, to this
	/// object's dictionary and hands each one to GUIManager for input. Entries that are already
	/// registered are skipped by AddDictionaryControl.
	/// </summary>
	public void AddEventHandlerExceptButton(BitContainerControl container)
    {
		BitControl[] controls = container.GetComponentsInChildren<BitControl>(true);

		for (int i = 0, size = controls.Length; i < size; ++i)
		{
			BitControl control = controls[i];
			
			AddDictionaryControl(control);
			MelbeTra.GUIManager.Instance.AddEventHanderOnControl(control);
		}
    }

    /// <summary>
    /// Finds the child through the registered-only lookup and unregisters it before destroying it.
    /// Unity's Destroy is deferred to the end of the frame, so the object can still be seen by
    /// lookups until then.
    /// </summary>
    public virtual bool DeleteChild<T>(string name) where T : BitControl
    {
        BitControl bc = (BitControl)GetControlByType<T>(name);

        if (bc != null)
        {
            ParentWindow.DeleteDictionaryControl(bc);
            GameObject.Destroy(bc.gameObject);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Removes the first T in the subtree regardless of name. That can be the container itself if
    /// it is a T.
    /// </summary>
    public virtual bool DeleteChild<T>() where T : BitControl
    {
        BitControl bc =( BitControl )( GetControlByType<T> ());

        if( bc!= null )
        {
            ParentWindow.DeleteDictionaryControl( bc );
            GameObject.Destroy( bc.gameObject );

            return true;
        }

        return false;
    }


    /// <summary>
    /// Forwards only to direct children; a nested container passes the call on through its own
    /// override.
    /// </summary>
    public override void OnResizeResolution()
    {
        foreach (Transform child in transform)
        {
            BitControl cont = child.GetComponent<BitControl>();
            if( cont != null)
                cont.OnResizeResolution();
        }
    }

    /// <summary>
    /// The set helpers below all use the registered-only name lookup. When nothing matches, they
    /// only log a warning in debug builds.
    /// </summary>
    public void SetEnableControl<T>(string ctrlName, bool flag) where T : BitControl
    {
        T bc = GetControlByType<T>(ctrlName);

        if (bc != null)
        {
            bc.Enabled = flag;
        }
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogWarning(name + " " + ctrlName + " " + typeof(T));
			}
		}
    }

    public void SetDelayEnableControl<T>(string ctrlName, bool flag, float delay) where T : BitControl
    {
        T bc = GetControlByType<T>(ctrlName);

        if (bc != null)
        {
            bc.SetDelayEnable(flag, delay);
        }
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogWarning(name + " " + ctrlName + " " + typeof(T));
			}
		}
    }

    public void SetVisibleControl<T>(string ctrlName, bool flag) where T : BitControl
    {
        T bc = GetControlByType<T>(ctrlName);

        if (bc != null)
        {
            bc.Visible = flag;
        }
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogWarning(name + " " + ctrlName + " " + typeof(T));
			}
		}
    }


    /// <summary>
    /// Hidable means both disabled and invisible. Hiding a control looked up exactly as BitGroup
    /// also clears GUIManager highlights, with the control passed as a container.
    /// </summary>
    public void SetHidableControl<T>(string ctrlName, bool flag) where T : BitControl
    {
        T bc = GetControlByType<T>(ctrlName);

        if (bc != null)
        {
            bc.Enabled = flag;
            bc.Visible = flag;

            if (flag == false && typeof(T) == typeof(BitGroup))
            {
                MelbeTra.GUIManager.Instance.DeHighLightControls(bc as BitContainerControl);
            }
        }
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogWarning(name + " " + ctrlName + " " + typeof(T));
			}
		}
    }

    public void SetDelayHidableControl<T>(string ctrlName, bool flag, float delay) where T : BitControl
    {
        T bc = GetControlByType<T>(ctrlName);

        if (bc != null)
        {
            bc.SetDelayHidable(flag, delay);
        }
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogWarning(name + " " + ctrlName + " " + typeof(T));
			}
		}
    }

    /// <summary>
    /// Reports false both for a disabled control and for a name that matches nothing.
    /// </summary>
    public bool IsEnableControl<T>(string name) where T : BitControl
    {
        T ctrl = GetControlByType<T>(name);

        if (ctrl != null)
        {
            return ctrl.Enabled;
        }

        return false;
    }

    /// <summary>
    /// Returns the first other toggle in the subtree that is on. Toggles are skipped by name
    /// equality, so any toggle sharing tgl's name is treated as tgl itself. A null tgl yields null.
    /// </summary>
    private BitToggle GetPreviousToggle(BitToggle tgl)
    {
		if (null != tgl)
		{
	        foreach (BitToggle t in GetComponentsInChildren<BitToggle>(true))
	        {
	            if (t.name == tgl.name) continue;

	            if (t.Value == true)
	            {
	                return t;
	            }
	        }
		}

        return null;
    }

    /// <summary>
    /// True when no other toggle in the subtree is on. The toggle that is on comes back through
    /// preTgl, or null when there is none.
    /// </summary>
    public bool IsEqualToggle(BitToggle tgl, out BitToggle preTgl)
    {
        preTgl = GetPreviousToggle(tgl);

        if (preTgl == null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool GetTglValue<T>(string ctrlName) where T : BitToggle
    {
        T tgl = GetControlByType<T>(ctrlName);

        if (tgl != null)
        {
            return tgl.Value;
        }

        return false;
    }

    /// <summary>
    /// T? BitAniBox
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ctrlName"></param>
    /// <param name="flag"></param>
    public void SetPalyBitAniBox<T>(string ctrlName, bool flag) where T : BitAniBox
    {
        T bc = GetControlByType<T>(ctrlName);

        if (bc != null)
        {
            if (flag == true)
            {
                //Play!

                if (bc.IsPlayAni == false)
                {
                    //Play!
                    bc.StartBoxAni();
                }
            }
            else
            {
                //End action

                if (bc.IsPlayAni == true)
                {
                    //End action!
                    bc.StopBoxAni();
                }
            }
        }
    }

	public void SelectGridGroupByKeyValue(string controlName, long KeyValue)
    {
        BitGridGroup gridGroup = GetControlByType<BitGridGroup>(controlName);

        if (gridGroup != null)
        {
            // The value returned for the key is used as a row index, despite the variable's name.
            int selectedCol = gridGroup.GetRowByKeyValue(KeyValue);
            gridGroup.ISelectRow(selectedCol);
        }
    }

	/// <summary>
	/// A non-negative key selects the row holding that key. A negative key selects row 0, but only
	/// when the grid has rows and nothing is selected yet, so an existing selection is kept.
	/// </summary>
	public void SetSelectedGridGroupDefaultKeyValue(string controlName, long KeyValue)
    {
		if(KeyValue >= 0)
		{
			SelectGridGroupByKeyValue(controlName, KeyValue);
		}
		else
		{
			BitGridGroup gridGroup = GetControlByType<BitGridGroup>(controlName);
			if (gridGroup != null)
			{
				if (gridGroup.GetRowSize() > 0 && gridGroup.GetFirstSelectedRow() < 0)
				{
					gridGroup.ISelectRow(0);
				}
			}
		}
    }

	public long GetSelectedGridGroupValue(string controlName)
	{
		// The grid must exist under this name; its result is used without a null check.
		BitGridGroup gridGroup = GetControlByType<BitGridGroup>(controlName);

		int selectedRow = gridGroup.GetFirstSelectedRow();
		
		LanvoTra.SortingData outData;
		// Reads the key from column 0 of the first selected row. It returns
		// GlobalVar.NonSelectedValue when nothing is selected or no sort data exists.
		if (selectedRow >= 0 && gridGroup.GetSortData(selectedRow, 0, out outData))
		{
			return outData.KeyValue;
		}
		return GlobalVar.NonSelectedValue;
	}
	
	public bool GetSelectedGridGroupValue(string controlName, out LanvoTra.SortingData data)
	{
		BitGridGroup gridGroup = GetControlByType<BitGridGroup>(controlName);
		
		// The selected row goes to GetSortData without a range check, so the result for an empty
		// selection depends on GetSortData.
		int selectedRow = gridGroup.GetFirstSelectedRow();
		return gridGroup.GetSortData(selectedRow, 0, out data);
		
	}

	public long GetDefaultSelectedKeyValueInTable(string controlName)
    {
        BitTextureTable mTable = GetControlByType<BitTextureTable>(controlName);

        if (mTable != null)
        {
            int row = 0;
            int col = 0;

            // When no cell is selected, the table's first non-empty cell is selected and used, so
            // this getter can change the selection.
            if ( mTable.GetFirstSelectedItem(out row, out col) == false)
            {
                //선택한 아이템이 하나도 없을 경우 첫번째 전차를 선택해준다.
                mTable.SelectFirstNotEmptyChild(out row, out col);
            }

            LanvoTra.SortingData data;

            if (mTable.GetSortData(row, col, out data) == true)
            {
                return data.KeyValue;
            }
        }

        return GlobalVar.NonSelectedValue;
    }

	/// <summary>
	/// Read-only counterpart of GetDefaultSelectedKeyValueInTable: it never selects anything and
	/// returns NonSelectedValue when nothing is selected.
	/// </summary>
	public long GetSelectedKeyValueInTable(BitTextureTable table)
	{
		int row = 0, col = 0;
		LanvoTra.SortingData data;
		if (table != null && table.GetFirstSelectedItem(out row, out col) == true && table.GetSortData(row, col, out data) == true)
		{
			return data.KeyValue;
		}

		return GlobalVar.NonSelectedValue;
	}
	
	public long GetSelectedKeyValueInTable(string controlName)
	{
		BitTextureTable mTable = GetControlByType<BitTextureTable>(controlName);

		return GetSelectedKeyValueInTable(mTable);
	}

	public bool GetSelectedItemInTable(string controlName, out LanvoTra.SortingData data)
	{
		BitTextureTable mTable = GetControlByType<BitTextureTable>(controlName);

		int row = 0, col = 0;
		if (mTable != null && mTable.GetFirstSelectedItem(out row, out col) == true && mTable.GetSortData(row, col, out data) == true)
		{
			return true;
		}

		// On failure data is reset to null, so callers get a defined value whichever condition
		// failed.
		data = null;
		return false;
	}

	public bool GetSelectedItemInTable(BitTextureTable table, out LanvoTra.SortingData data, out int row, out int column)
	{
		if (table != null && table.GetFirstSelectedItem(out row, out column) == true
						   && table.GetSortData(row, column, out data) == true)
		{
			return true;
		}

		// Every out value is reset on failure, so callers see row 0, column 0 and null data rather
		// than partial results from a half-finished lookup.
		row = 0;
		column = 0;
		data = null;

		return false;
	}

	public bool GetSelectedItemInTable(string controlName, out LanvoTra.SortingData data, out int row, out int column)
	{
		BitTextureTable mTable = GetControlByType<BitTextureTable>(controlName);

		return GetSelectedItemInTable(mTable, out data, out row, out column);
	}

    public long GetSelectedDownListValue(string controlName)
    {
        BitDropDownList bdc = GetControlByType<BitDropDownList>(controlName);

        if (bdc != null)
        {
            return bdc.GetSelectedKeyLong();
        }
        else
        {
            return GlobalVar.NonSelectedValue;
        }
    }

	/// <summary>
	/// Sets the toggle through SetValueWithoutEvent, so no change event should fire.
	/// </summary>
	public void SetToggleValue(string toggleName, bool flag)
	{
        BitToggle tgl = GetControlByType<BitToggle>(toggleName);

        if (tgl != null)
        {
            tgl.SetValueWithoutEvent(flag);
        }
	}
	
	public void SetToggleValueEvent(string toggleName, bool flag)
	{
		BitToggle tgl = GetControlByType<BitToggle>(toggleName);
		
		// Goes through the Value setter instead, and only when the value actually changes. Setting
		// a toggle to the value it already has does nothing.
		if (tgl != null && tgl.Value != flag)
		{
			tgl.Value = flag;
		}
	}

	#endregion Control methods
	
    #region Single Touch event handler

    /// <summary>
    /// Offers the release to direct children on one layer in child order. Each child must be
    /// enabled and visible, and the first one whose OnReleased returns true ends the search.
    /// </summary>
    private bool ReleasedByDepth(Vector3 pos, ClickEventArgs e, GUIDepth depth, ClickType clicktype)
    {
        bool click = false;

        for (int i = 0, max = transform.childCount; i < max; i++)
        {            
            BitControl c = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));

			if (c != null && c.DrawOrderInWindow == depth)
			{
				if(c.Enabled == true && c.Visible == true)
				{
					if (c.OnReleased(pos, e, clicktype) == true)
					{
						click = true;
						break;
					}
				}
			}
        }

        return click;
    }

    /// <summary>	
    /// 현재는 Touch, 마우스포인터로 구현함.
    /// 반환값이 true면 더이상 상위컴포트로 이벤트 전달하지 말라.
    /// </summary>
    public bool Released(Vector3 pos, ClickEventArgs e, ClickType clicktype)
    {
        bool click = false;
		
		// Positions outside this container's current view rect are ignored at once, which also
		// shields all of its descendants.
		if (CurViewPosition.Contains(pos) == true)
		{
			// 컨테이너 안에서 처리 될 수 있으까 먼저 콜~
			// 자식과 겹치지 않는 부분이 있기때문에 항상 OnClick 은 타야 한다.
			for (int i = 0, max = transform.childCount; i < max; i++)
			{
				// Nested containers get the event first, recursively, so the innermost container
				// under the position handles it before any layer of this one. A container that
				// does not consume it can still receive OnReleased in the layer passes below.
				BitContainerControl ChildControl = (BitContainerControl)transform.GetChild(i).GetComponent(typeof(BitContainerControl));

				if (ChildControl != null && ChildControl.Equals(this) == false)
				{
					if (ChildControl.Enabled == true && ChildControl.Visible == true)
					{
						if (ChildControl.Released(pos, e, clicktype) == true)
						{
							click = true;
							return click;
						}
					}
				}
			}

			// Layers are tried from MostTop down to Bottom, the reverse of drawing. Children on
			// any other GUIDepth value are not offered the release here.
			if(ReleasedByDepth(pos, e, GUIDepth.MostTop, clicktype) )
			{
				return true;
			}

			if(ReleasedByDepth(pos, e, GUIDepth.Top, clicktype) )
			{
				return true;
			}

			if(ReleasedByDepth(pos, e, GUIDepth.Middle, clicktype) )
			{
				return true;
			}

			if(ReleasedByDepth(pos, e, GUIDepth.Bottom, clicktype) )
			{
				return true;
			}
		}

        return click;
    }

    /// <summary>
    /// Same as ReleasedByDepth, but a child must also have IsClickDetecting set to be offered the
    /// click.
    /// </summary>
    private bool ClickedByDepth(Vector3 pos, ClickEventArgs e, GUIDepth depth, ClickType clicktype)
    {
        for (int i = 0, max = transform.childCount; i < max; i++)
        {
            Transform trans = transform.GetChild(i);
			
            BitControl c = (BitControl)trans.GetComponent(typeof(BitControl));

			if (c != null && c.DrawOrderInWindow == depth) 
			{ 
				if ( c.Enabled == true && c.Visible == true && c.IsClickDetecting == true)
				{
					if (c.OnClicked(pos, e, clicktype) == true)
						return true;
				}
			}
        }

        return false;
    }

    /// <summary>
    /// Follows the same order as Released: bounds check, nested containers, then layers from
    /// MostTop down. Each later layer runs only while no earlier one has consumed the click.
    /// </summary>
    public bool Clicked(Vector3 pos, ClickEventArgs e, ClickType clicktype)
    {
        bool click = false;

		if (CurViewPosition.Contains(pos) == true)
        {
            for (int i = 0, max = transform.childCount; i < max; i++)
            {
                BitContainerControl ChildControl = (BitContainerControl)transform.GetChild(i).GetComponent(typeof(BitContainerControl));

                if (ChildControl != null && ChildControl.Equals(this) == false)
                {
                    if (ChildControl.Enabled == true && ChildControl.Visible == true)
                    {
                        if (ChildControl.Clicked(pos, e, clicktype) == true)
                        {
                            click = true;
                            return click;
                        }
                    }
                }
            }

            if (ClickedByDepth(pos, e, GUIDepth.MostTop, clicktype) == true)
            {
                return true;
            }

            if (click == false)
            {
				click = click || ClickedByDepth(pos, e, GUIDepth.Top, clicktype);
            }

            if (click == false)
            {
                click = click || ClickedByDepth(pos, e, GUIDepth.Middle, clicktype);
            }

            if (click == false)
            {
                click = click || ClickedByDepth(pos, e, GUIDepth.Bottom, clicktype);
            }
        }

        return click;
    }

	//Send BitDragTable
	public BitControl CheckTouchDrag(Vector3 pos, ClickType clicktype)
	{
		BitControl bitControl = null;

		if (CurViewPosition.Contains(pos) == true)
		{
			// 컨테이너 안에서 처리 될 수 있으까 먼저 콜~
			// 자식과 겹치지 않는 부분이 있기때문에 항상 OnClick 은 타야 한다.
			for (int i = 0, max = transform.childCount; i < max; i++)
			{
				BitContainerControl ChildControl = (BitContainerControl)transform.GetChild(i).GetComponent(typeof(BitContainerControl));

				if (ChildControl != null && ChildControl.Equals(this) == false)
				{
					bitControl = ChildControl.CheckTouchDrag(pos, clicktype);

					if (bitControl != null)
					{
						return bitControl;
					}
				}
			}

			bitControl = CheckTouchDragByDepth(pos, GUIDepth.MostTop);

			if (bitControl != null)
			{
				return bitControl;
			}

			bitControl = CheckTouchDragByDepth(pos, GUIDepth.Top);

			if (bitControl != null)
			{
				return bitControl;
			}

			bitControl = CheckTouchDragByDepth(pos, GUIDepth.Middle);

			if (bitControl != null)
			{
				return bitControl;
			}

			bitControl = CheckTouchDragByDepth(pos, GUIDepth.Bottom);
		}

		return bitControl;
	}

	/// <summary>
	/// Returns the first enabled, visible direct child on this layer whose OnCheckTouchDrag accepts
	/// the position.
	/// </summary>
	private BitControl CheckTouchDragByDepth(Vector3 pos, GUIDepth depth)
	{
		for (int i = 0, max = transform.childCount; i < max; i++)
		{
			BitControl c = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));

			if (c != null && c.DrawOrderInWindow == depth)
			{
				if(c.Enabled == true && c.Visible == true)
				{
					if (c.OnCheckTouchDrag(pos) == true)
					{
						return c;
					}
				}
			}
		}

		return null;
	}
    #endregion Single Touch event handler

    /// <summary>
    /// Closes direct children before the base close; nested containers close their own children
    /// through this same override.
    /// </summary>
    public override void OnClose()
    {
        for (int i = 0, max = transform.childCount; i < max; i++)
        {
            BitControl c = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));

            if (c != null)
            {
                c.OnClose();
            }
        }

        base.OnClose();
    }

    /// <summary>
    /// Ignores IDs that are already present, so the first control registered under an ID stays. Any
    /// exception thrown while adding, for example for a null source, is swallowed.
    /// </summary>
    internal void AddDictionaryControl(BitControl source)
    {
        try
        {
            if (_controDictionary.ContainsKey(source.ID.ToString()) == false)
            {
                _controDictionary.Add(source.ID.ToString(), source);
            }
        }
        catch
        { }
    }

    /// <summary>
    /// Removing an ID that is not registered does nothing.
    /// </summary>
    internal void DeleteDictionaryControl(BitControl source)
    {     
            if (_controDictionary.ContainsKey(source.ID.ToString()) == true)
            {
                if(_controDictionary.Remove(source.ID.ToString()) == true)
                {}
            }
    }
}

/*
 * Abstract Unity component base for immediate-mode GUI controls: it keeps each control's rect,
 * pixel size and location, resolves its GUIStyle and GUISkin, and draws it through Draw, which
 * prepares GUI state and then hands off to the subclass's DoDraw. Visibility, enabling and click
 * detection cascade down the transform hierarchy to child controls, and delayed enable or hide
 * changes run as coroutines that are restarted when the object is reactivated. Input arrives
 * through OnClicked and OnReleased. On mobile these hit-test the position against the
 * scroll-adjusted view rect. On desktop they compare the window's LastGUITooltip with the
 * control's ID, which the Content getter writes into the tooltip. Init, called from Awake,
 * rescales font, position and size to the screen once and records the initial size and location.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Zenmelix.Unity.Gui;
using MelbeTra;

public abstract class BitControl : BitObject{
    public enum KeyType { KEY_EID }

    /// <summary>
    /// Implemented by each concrete control; Draw calls it only while Visible, after the skin,
    /// GUI.enabled, control name and background image have been set.
    /// </summary>
    public abstract void DoDraw();
    
    /// <summary>
    /// Assigned once per instance at field initialisation; its string form is both the GUI control
    /// name and the tooltip text that desktop hit tests compare against.
    /// </summary>
    protected long _ID = GlobalConfig.Instance.NewGUID();
    object _tag;
    [SerializeField]
    private Rect _position;
    public bool IsUseMyStyle = false;
    [SerializeField]
    private GUIStyle _style = null;
    [SerializeField]
    private GUISkin _skin = null;
    [SerializeField]
    private GUISkin _defaultSkin = null;

    [SerializeField]
    private GUIDepth _depthInWindow = GUIDepth.Middle;

    [SerializeField]
    private bool _isdragDetecting = false;
    [SerializeField]
    private bool _isMReleaseDetecting = false;
    private bool _clickDetecting = true;
    private string _tooltip = null;

    [SerializeField]
    private Texture2D NormalImage = null;
    [SerializeField]
    private Texture2D DisableImage = null;

    /// <summary>
    /// The setter takes effect only when CurScaleFactorX is exactly 1. At any other scale the
    /// assignment is dropped without notice, and _size, _location and the offset rects are never
    /// updated here.
    /// </summary>
    public Rect Position {
        get { return _position; }
        set { 
            if( MainScreenController.CurScaleFactorX == 1f) {
                _position = value;
            }
        }       
    }

    /// <summary>
    /// Has the same scale-factor guard as Position, and writes only _position; use Set_Size or
    /// Set_Location when _size, _location and the offset rects must follow.
    /// </summary>
    public void Set_Position(float x, float y, float width, float height) {
        if (MainScreenController.CurScaleFactorX == 1f) {
            _position.x = x;
            _position.y = y;
            _position.width = width;
            _position.height = height;
        }
    }
    
    /// <summary>
    /// The returned name is the style looked up in the skin by the Style getter; the base returns
    /// an empty string.
    /// </summary>
    public virtual string GetTypeName(){
        return string.Empty;
    }

    public virtual void OnResizeResolution(){

    }

    public virtual WindowDirectionAlignment GetCreateAligment(){
        return WindowDirectionAlignment.MiddleCenter;
    } 

    public virtual WindowDirectionAlignment GetDestoryAligment() {
        return WindowDirectionAlignment.MiddleCenter;
    }
    /*********************************************************************************************
     * 
     * Properties
     * 
     ********************************************************************************************
     */
    
    public GUIDepth WindowDepth {
        get { return _depthInWindow; }
    }

    /// <summary>
    /// Resolution order: the control's own style when IsUseMyStyle is set; otherwise whatever the
    /// skin's FindStyle returns for GetTypeName. Because Skin falls back to DefaultSkin, the lazily
    /// created blank style is reached only when both skins are null.
    /// </summary>
    public GUIStyle Style {
        get{
            if (IsUseMyStyle) {
                return _style;
            }
            if (Skin != null) {
                GUIStyle style = Skin.FindStyle(GetTypeName());
                return style;
            }
            if (_style == null){
                _style = new GUIStyle();
            }
            return _style;
        }
        // The value must be non-null, since its font is replaced with FontManager's font.
        // Assigning also switches the getter to this style for good.
        set{
            _style = value;
            _style.font = FontManager.Instance.GetFont();
            IsUseMyStyle = true;
        }
    }

    /// <summary>
    /// Falls back to the global default skin when none is assigned; assigning a skin marks the
    /// layout invalidated.
    /// </summary>
    public GUISkin Skin {
        get {
            if (_skin == null) return DefaultSkin;
            return _skin;
        }
        set {
            _skin = value;
            PerformLayout();
        }
    }

    /// <summary>
    /// Setting the flag also pushes it to every child control through SetClickDetectingChild, which
    /// recurses through their own setters.
    /// </summary>
    public bool IsClickDetecting {
        get { return _clickDetecting; }
        set {
            _clickDetecting = value;
            this.SetClickDetectingChild(value);
        }
    }

    public bool IsDragDetecting {
        get { return _isdragDetecting; }
        set { _isdragDetecting = value; }
    }

    public bool IsMReleaseDetecting {
        get { return _isMReleaseDetecting; }
        set { _isMReleaseDetecting = value; }
    }

    /// <summary>
    /// Acts only on containers and requires every child transform to carry a BitControl, because
    /// the result of GetComponent is used without a null check.
    /// </summary>
    public virtual void SetClickDetectingChild(bool flag){
        if (this is BitContainerControl) {
            for (int i = 0, iEnd = transform.childCount; i < iEnd; ++i) {
                Transform child = transform.GetChild(i);
                BitControl control = (BitControl)child.GetComponent(typeof(BitControl));
                control.IsClickDetecting = flag;
            }
        }
    }

    /// <summary>
    /// The setter stores nothing; assigning only marks the layout invalidated.
    /// </summary>
    public GUISkin DefaultSkin {
        get { return ResourceMgr.Instance.GlobalDefaultSkin; }
        set { PerformLayout(); }
    }

    public void SetNormalImage(Texture2D image){
        NormalImage = image;
    }

    public Texture2D GetNormalImage(){
        return NormalImage;
    }

    public void SetDisableImage(Texture2D txture) {
        DisableImage = txture;
    }

    public Texture2D GetDisableImage() { 
        return DisableImage;
    }
    
    /*********************************************************************************************
     * 
     * Events
     * 
     ********************************************************************************************
     */
    public event MouseEventHandler MouseOver;

    public event MouseEventHandler MouseOut;
    
    public event MouseEventHandler MouseClick;
    
    public event MouseEventHandler MouseClicked;
    
    public event MouseEventHandler MouseReleased;
    
    public event MouseEventHandler MouseDoubleClicked;
    
    public event MouseEventHandler ShiftClick;
    
    public event EventHandler Invalidated;


    /*********************************************************************************************
     * 
     * Public Data and Datatype
     * 
     * 
     ********************************************************************************************
     */

    [SerializeField]
    private Color _color = Color.white;

    public Color Color {
        get { return _color; }
        set { _color = value; }
    }


    public long ID {
        get { return _ID; }
    }

    /// <summary>
    /// Reads and writes the same field that WindowDepth exposes read-only.
    /// </summary>
    public GUIDepth DrawOrderInWindow {
        get { return _depthInWindow; }
        set { _depthInWindow = value; }
    }

    public string ToolTip {
        get { return _tooltip; }
        set { _tooltip = value; }
    }


    public object Tag {
        get { return _tag; }
        set { _tag = value; }
    }

    public virtual void OnClose() {
    }

    /*********************************************************************************************
     * 
     * Public Methods
     * 
     ********************************************************************************************
     */
    private long _varKeyName = 0;
    public long VarKeyName {
        get { return _varKeyName; }
        set { _varKeyName = value; }
    }
    private long _varKeyValue = 0;
    public long VarkeyValue {
        get { return _varKeyValue; }
        set { _varKeyValue = value; }
    }

    /// <summary>
    /// Reads the style's current fontSize, converts it through GetMinLengthBetweenXAndY and writes
    /// the truncated result back. Each call therefore scales an already scaled size again, which is
    /// why it runs only through Init's one-time ReCalculateGUI. It is skipped when the style has no
    /// font.
    /// </summary>
    private void ReCalculateFontSize() {
        if (Style != null && Style.font != null) {
            int fontSize = (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(Style.fontSize);
            Style.fontSize = fontSize;
        }
    }

    /// <summary>
    /// A window maps its stored x and y through CalculationSizeByViewRect and truncates them. Any
    /// other control uses CalculationSize and, under a container parent, multiplies by the parent's
    /// current scale and truncates. For example, if CalculationSize yields x 150 and the parent's
    /// XCurrentScale is 0.5, the stored x becomes 75. Set_Location then overwrites _position with
    /// the result.
    /// </summary>
    private void ReCalculatePositionGUI() {
        float nowX, nowY;

        if (this is BitWindow) {
            MainScreenController.Instance.CalculationSizeByViewRect(_position.x, _position.y, out nowX, out nowY);
            nowX = (int)nowX;
            nowY = (int)nowY;
        }
        else {
            MainScreenController.Instance.CalculationSize(_position.x, _position.y, out nowX, out nowY);
            BitContainerControl parent = Parent as BitContainerControl;
            if (parent != null) {
                nowX = (int)(nowX * parent.XCurrentScale);
                nowY = (int)(nowY * parent.YCurrentScale);
            }
        }
        Set_Location(nowX, nowY);
    }

    /// <summary>
    /// Scales width and height to screen pixels. Non-window controls under a container are further
    /// multiplied by the parent's current scale, and the result is truncated for every control.
    /// ForceSetSize stores it without marking the layout invalidated.
    /// </summary>
    public void ReCalculateSizeGUI() {
        float nowWidth, nowHeight;
        MainScreenController.Instance.CalculationSize(_position.width, _position.height, out nowWidth, out nowHeight);
        if (!(this is BitWindow)) {
            MainScreenController.Instance.CalculationSize(_position.width, _position.height, out nowWidth, out nowHeight);
            BitContainerControl parent = Parent as BitContainerControl;
            if (parent != null) {
                nowWidth *= parent.XCurrentScale;
                nowHeight *= parent.YCurrentScale;
            }          
        }
        nowWidth = (int)nowWidth;
        nowHeight = (int)nowHeight;
        ForceSetSize(nowWidth, nowHeight);
    }

    /// <summary>
    /// Position runs before size. It writes only x and y, so the width and height that
    /// ReCalculateSizeGUI reads are still the unscaled values.
    /// </summary>
    public void ReCalculateGUI() {
        ReCalculateFontSize();
        ReCalculatePositionGUI();
        ReCalculateSizeGUI();
    }

    /// <summary>
    /// Mirrors _position's width and height; every size setter writes both so they stay equal.
    /// </summary>
    private Size _size = new Size();
    /// <summary>
    /// 실제 픽셀상의 크기
    /// </summary>
    public Size Size{
        get{ return _size;}
        set{ Set_Size(value.Width, value.Height); }
    }

    /// <summary>
    /// 실제 픽셀상의 크기
    /// </summary>
    public void Set_Size(float width, float height) {
        _position.width = width;
        _position.height = height;
        _size.Width = width;
        _size.Height = height;
        UpdateTextPosition();
        PerformLayout();
    }

    private Point _location = new Point();
    public Point Location {
        get { return _location; }
        set {
            Set_Location(value.X, value.Y);
        }
    }
    /// <summary>
    /// Besides keeping _position and _location equal, a window passes the move on to its child
    /// window through OnParentLocationUpdated.
    /// </summary>
    public void Set_Location(float x, float y) {
        _position.x = x;
        _position.y = y;
        _location.X = x;
        _location.Y = y;
        UpdateTextPosition();
        if (this is BitWindow ) {
            BitWindow bitWindow = (BitWindow)this;
            if (bitWindow.ChildWindow != null) {
                bitWindow.ChildWindow.OnParentLocationUpdated(bitWindow);
            }
        }
    }

    /// <summary>
    /// Same as Set_Size except that the layout is not marked invalidated.
    /// </summary>
    public void ForceSetSize(float width, float height) {
        _position.height = height;
        _position.width = width;
        _size.Width = width;
        _size.Height = height;
        UpdateTextPosition();
    }

    /// <summary>
    /// Each axis setter refreshes the offset rects, so they are recomputed twice; the layout is not
    /// invalidated.
    /// </summary>
    public void ForceSetPosition(float xPos,  float yPos) {
        ForceSetXPosition(xPos);
        ForceSetYPosition(yPos);
    }

    public void ForceSetXPosition(float xPos) {
        _location.X = xPos;
        _position.x = xPos;
        UpdateTextPosition();
    }

    public void ForceSetYPosition(float yPos) {
        _position.y = yPos;
        _location.Y = yPos;
        UpdateTextPosition();
    }

    /// <summary>
    /// Builds four copies of Position shifted by one pixel each way. For example, Position (10, 20,
    /// 50, 30) gives LeftPosition (9, 20, 50, 30) and UpPosition (10, 19, 50, 30). It reads the
    /// current Position, so every setter calls it after writing _position.
    /// </summary>
    private void UpdateTextPosition() {
        LeftPosition.x = Position.x - 1;
        LeftPosition.y = Position.y;
        LeftPosition.width = Position.width;
        LeftPosition.height = Position.height;
        RightPosition.x = Position.x + 1;
        RightPosition.y = Position.y;
        RightPosition.width = Position.width;
        RightPosition.height = Position.height;
        UpPosition.x = Position.x;
        UpPosition.y = Position.y - 1;
        UpPosition.width = Position.width;
        UpPosition.height = Position.height;
        DownPosition.x = Position.x;
        DownPosition.y = Position.y + 1;
        DownPosition.width = Position.width;
        DownPosition.height = Position.height;
    }
    protected Rect LeftPosition = new Rect();
    protected Rect RightPosition = new Rect();
    protected Rect UpPosition = new Rect();
    protected Rect DownPosition = new Rect();

    /// <summary>
    /// Captured by Init right after the first ReCalculateGUI, so it holds the screen-scaled size.
    /// </summary>
    private Size _initSize = new Size();
    public Size InitSize{
        get { return _initSize; }
        set { _initSize = value; }
    }

    private Point _initLocation = new Point();
    public Point InitLocation {
        get { return _initLocation; }
        set { _initLocation = value; }
    }

    /// <summary>
    /// Sums Location up the parent chain. For example, a parent at absolute (100, 50) with a child
    /// at Location (10, 5) gives (110, 55). A control without a parent returns its own Location.
    /// </summary>
    public Point AbsoluteLocation {
        get {
            BitControl parent = Parent;
            if(parent != null) {
                Point ParentLocation= parent.AbsoluteLocation;
                return new Point(ParentLocation.X + Location.X, ParentLocation.Y + Location.Y);
            }else{
                return Location;
            }
        }
    }

    /// <summary>
    /// Replaces only _position; _size, _location and the offset rects keep their previous values.
    /// </summary>
    public void ForceSetPosition(Rect pos) {
        _position = pos;
    }
    /// <summary>
    /// Returns a reused Rect field: the parent's absolute rect offset by Location and sized by
    /// Size. A root control returns its Position instead. Assignments are discarded.
    /// </summary>
    private Rect _absolutePosition = new Rect(0, 0, 0, 0);
    public Rect AbsolutePosition {
        get{
            BitControl parent = Parent;

            if (parent != null) {
                Rect ParentAbsolutePosition = parent.AbsolutePosition;
                _absolutePosition.Set(ParentAbsolutePosition.x + Location.X, ParentAbsolutePosition.y + Location.Y,
                                  Size.Width, Size.Height);
            } else {
                _absolutePosition= Position;
            }
            return _absolutePosition;
        }
        set{ }
    }

    /// <summary>
    /// Same chain as AbsolutePosition, but a container parent's vertical scroll offset is
    /// subtracted. For example, parent view y 100, Location.Y 40 and scroll y 30 give y 110.
    /// Horizontal scroll is not subtracted.
    /// </summary>
    private Rect _curViewPosition = new Rect(0, 0, 0, 0);
    public Rect CurViewPosition {
        get {
            BitControl parent = Parent;

            if (parent != null) {
                if (Parent is BitContainerControl) {
                    BitContainerControl parentContainer = Parent as BitContainerControl;
                    Rect ParentAbsolutePosition = parent.CurViewPosition;
                    _curViewPosition.Set(ParentAbsolutePosition.x + Location.X, ParentAbsolutePosition.y + Location.Y - parentContainer.ScrollPosition.y,
                                      Size.Width, Size.Height);
                } else {
                    Rect ParentAbsolutePosition = parent.CurViewPosition;
                    _curViewPosition.Set(ParentAbsolutePosition.x + Location.X, ParentAbsolutePosition.y + Location.Y,
                                      Size.Width, Size.Height);
                }
            } else {
                _curViewPosition = Position;
            }
            return _curViewPosition;
        }

    }

    /// <summary>
    /// If the transform has a parent, that parent's BitControl is returned, and this is null when
    /// the parent has none. The stored _parent is used only for root transforms.
    /// </summary>
    public BitControl Parent {
        get {

            if (transform.parent != null ) {
                return transform.parent.GetComponent<BitControl>();
            } else {
                return _parent;
            }
            
        }
        protected internal set { _parent = value; }
    }

    /// <summary>
    /// Resolved lazily: a window is its own parent window; otherwise the lookup walks up through
    /// Parent. Only a non-null result is cached. The setter throws once a value is cached, and that
    /// includes a value cached by an earlier read.
    /// </summary>
    public BitWindow ParentWindow {
        get {
            if (_parentWindow == null) {

                if (this is BitWindow) {
                    _parentWindow = this as BitWindow;
                }
                else if (Parent != null) {
                    _parentWindow = Parent.ParentWindow;
                }
            }

            return _parentWindow;
        }
        set {
            if (_parentWindow != null) {
                throw new ApplicationException("Cannot change the form parent");
            } 
            _parentWindow = value;
        }
    }

    [SerializeField]
    private bool _visible = true;	
    /// <summary>
    /// Children are updated before this control's own flag; SetVisibleOnlyMe changes only this
    /// control.
    /// </summary>
    public bool Visible {
        get { return _visible; }
        set {
            SetVisibleChild(value);
            _visible = value;
        }
    }

    public void SetVisibleOnlyMe(bool flag) {
        _visible = flag;
    }

    /// <summary>
    /// Recurses through each child's Visible setter, so a whole container subtree follows; children
    /// without a BitControl are skipped.
    /// </summary>
    public virtual void SetVisibleChild(bool flag){
        if (this is BitContainerControl) {
            for (int i = 0, iEnd = transform.childCount; i < iEnd; ++i) {
                BitControl control = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));
                if (control != null) { 
                    control.Visible = flag;
                }
            }
        } 
    }
    /// <summary>
    /// Recurses through each child's Enabled setter, which also cancels any pending delayed enable
    /// on that child.
    /// </summary>
    public virtual void SetEnableChild(bool flag) {
        if (this is BitContainerControl) {
            for (int i = 0, iEnd = transform.childCount; i < iEnd; ++i) {
                BitControl control = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));
                // As in SetVisibleChild, children without a BitControl are skipped.
                if (control != null) {
                    control.Enabled = flag;
                }
            }
        } 
    }
    [SerializeField]
    protected bool _enabled = true;
    /// <summary>
    /// 마우스 클릭/터치와 관련이 있다.
    /// </summary>
    public bool Enabled {
        get { return _enabled; }
        set {
            SetEnableChild(value);
            _enabled = value;
            // Clearing this makes a running IEunumDelayEnable finish without applying its flag, so
            // a direct assignment overrides an earlier SetDelayEnable.
            _isAutoEnable = false;
        }
    }

    //delayHidable
    private void OnEnable() {
        if (this.gameObject.activeInHierarchy){
            if (_delayFunName != null) {
                StartCoroutine(_delayFunName);
            }
        }

    }

    private void OnDisable() {
        if (_delayFunName != null) {
            StopCoroutine(_delayFunName);
        }
    }

    /// <summary>
    /// _isAutoEnable marks a delayed enable that has not been overridden, _isAutoEnableFlag is true
    /// while IEunumDelayEnable is waiting, and _param holds the boxed flag and delay shared by both
    /// delayed calls.
    /// </summary>
    private bool _isAutoEnable = false;
    private bool _isAutoEnableFlag = false;
    private string _delayFunName = null;
    private DictionaryEntry _param = new DictionaryEntry();
    /// <summary>
    /// If no enable coroutine is waiting, one is started, but only while the object is active;
    /// otherwise OnEnable starts it later. If one is already waiting, only its flag is cleared. For
    /// example, SetDelayEnable(true, 2) at t=0 and SetDelayEnable(false, 3) at t=1 mean the
    /// coroutine wakes at t=2, waits a further 3 seconds with the new values, and sets Enabled to
    /// false at t=5.
    /// </summary>
    public void SetDelayEnable(bool flag, float delay){
        _param.Key =flag;
        _param.Value = delay;
        _delayFunName = "IEunumDelayEnable";
        _isAutoEnable = true;
        if (_isAutoEnableFlag == false) {
            if (gameObject.activeInHierarchy) {
                StartCoroutine(_delayFunName);
            }
        } else{
            _isAutoEnableFlag = false;
        }
    }

    /// <summary>
    /// Snapshots the parameters before the first wait. A second wait, with re-read parameters,
    /// happens only when SetDelayEnable ran again in the meantime.
    /// </summary>
    IEnumerator IEunumDelayEnable() {
        _isAutoEnableFlag = true;
        bool flag = (bool)_param.Key;
        float delay = (float)_param.Value;
        yield return new WaitForSeconds(delay);
        if (_isAutoEnable) {
            if (_isAutoEnableFlag == false) {
                flag = (bool)_param.Key;
                delay = (float)_param.Value;
                yield return new WaitForSeconds(delay);
            }
            Enabled = flag;
        }
        _delayFunName = null;
        _isAutoEnableFlag = false;
    }

    public void SetHidableControl(bool flag) {
        Enabled = flag;
        Visible = flag;
    }

    /// <summary>
    /// Overwrites the same _param and _delayFunName that SetDelayEnable uses, and starts the
    /// coroutine only while the object is active; otherwise OnEnable starts it.
    /// </summary>
    public void SetDelayHidable(bool flag, float delay)
    {
        _param.Key = flag;
        _param.Value = delay;
        _delayFunName = "IEunumDelayHidable";
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(_delayFunName);
        }
    }

    /// <summary>
    /// Reads the flag and delay once, waits, then applies the flag to both Enabled and Visible.
    /// </summary>
    IEnumerator IEunumDelayHidable() {
        bool flag = (bool)_param.Key;
        float delay = (float)_param.Value;
        yield return new WaitForSeconds(delay);      
        SetHidableControl(flag);        
        _delayFunName = null;
    }

    private bool _isFocus = false;
    public bool IsFocus {
        get { return _isFocus; }
        set {
            _isFocus = value;
        }
    }

    /*********************************************************************************************
     * 
     * fields (content and operations that we really care)
     * (字段(我们真正关心的内容和运行)
     * ********************************************************************************************
     */
    [SerializeField]
    private bool _invalidated = true;

    protected bool IsInvalidated {
        get { return _invalidated; }
    }

    [SerializeField]
    private GUIContent _content = new GUIContent();

    /// <summary>
    /// Every read writes the ID into the tooltip, so any other tooltip text is overwritten. Desktop
    /// hit tests rely on this, comparing ParentWindow.LastGUITooltip with ID.ToString().
    /// </summary>
    public GUIContent Content {
        get{
            _content.tooltip = _ID.ToString();
            return _content;
        }
    }

    /// <summary>
    /// The image that SetImageToOrigin restores into Content.
    /// </summary>
    private Texture2D _initialImage = null;

    public Texture2D InitialImage {
        get { return _initialImage; }
        set { _initialImage = value; }
    }

    public virtual void SetImageToOrigin(){
        SetImage( InitialImage);
    }

    public string BitControlText{
        get { return Content.text; }
        set { Content.text = value; }
    }

    public virtual void SetImage(Texture2D image) {
        Content.image = image;
    }

    public virtual Texture2D GetImage() {
        return Content.image as Texture2D;
    }

    /*********************************************************************************************
     * 
     * Methods
     * 
     ********************************************************************************************
     */
    public void Draw(){
        if (Visible){
            GUI.skin = Skin;
            GUI.SetNextControlName(this.ID.ToString());
            if (Enabled) {
                GUI.enabled = true;
                if (NormalImage != null) {
                    if (Style.normal.background != NormalImage) {
                        Style.normal.background = NormalImage;
                    }
                }
            }
            else {
                GUI.enabled = false;
                if (DisableImage != null) {
                    if (Style.normal.background != DisableImage) {
                        Style.normal.background = DisableImage;
                    }
                }
            }
            // A drag starts on a left-button MouseDrag event with drag detection on when the
            // hovered tooltip matches this ID, or, for a BitGroup, when any direct child is
            // hovered.
            if (GlobalConfig.IsDeskTop()) {
                if (Event.current.isMouse && Event.current.type.Equals(EventType.MouseDrag) &&
                    Event.current.button.Equals(0) && IsDragDetecting) {
                        if (ParentWindow.LastGUITooltip == ID.ToString()) {
                            if( CSUtils.IsDebug())
                                Debug.Log("Succeed DragStart  " + ParentWindow.LastGUITooltip + "  ID: " + ID.ToString());
                            MelbeTra.GUIManager.Instance.MouseDragStart(this, Parent);
                        }
                        else if (this is BitGroup) {
                            if (IsMouseContains()) {
                                MelbeTra.GUIManager.Instance.MouseDragStart(this, Parent);
                            }
                        }
                }
            }
            DoDraw();
        }
    }

    /// <summary>
    /// Returns true only for a BitGroup whose direct child, not a deeper one, is the hovered
    /// control. Every child must carry a BitControl.
    /// </summary>
    private bool IsMouseContains() {
        if (this is BitGroup) {
            for (int i = 0, iEnd = transform.childCount; i < iEnd; ++i) {
                BitControl control = (BitControl)transform.GetChild(i).GetComponent(typeof(BitControl));
                if (ParentWindow.LastGUITooltip == control.ID.ToString()) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true when the release was routed to this control. On desktop a match can come from
    /// this control's ID, from a hovered child of a group, or from a hovered child of a parent
    /// group, and that last case includes hovered siblings.
    /// </summary>
    public bool OnReleased(Vector3 pos, ClickEventArgs e, ClickType clicktype) {
         

        if (IsMReleaseDetecting == false) {
            return false;
        }

        if (GlobalConfig.Instance.IsMobile()) {
            if (IsPosContains(pos)) {
                RaiseEventMouseReleased(e.MouseButton, clicktype);
                return true;
            }
        }
        else if (GlobalConfig.IsDeskTop()) {
            if (ParentWindow.LastGUITooltip == ID.ToString()) {
                if (  CSUtils.IsDebug() )
                    Debug.Log("2 BitControl OnReleased : " + this.GetType() + " " + name + " Position: "
                        + Position);                
                RaiseEventMouseReleased(e.MouseButton, clicktype);
                return true;
            }else if (this is BitGroup) {
                if (IsMouseContains()) {
                    RaiseEventMouseReleased(e.MouseButton, clicktype);
                    return true;
                }
            }
            else if (Parent is BitGroup) {
                 if (Parent.IsMouseContains()) {
                    RaiseEventMouseReleased(e.MouseButton, clicktype);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the scroll-adjusted view rect, so touch positions inside scrolled containers are tested
    /// where the control is actually shown.
    /// </summary>
    public bool IsPosContains(Vector3 pos){
        if (CurViewPosition.Contains(pos)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// On mobile both conditions must hold: the position is inside the control and a handler
    /// consumed the click. The GUI event is then used. On desktop a BitDrawTexture is hit-tested
    /// with AbsolutePosition, which ignores scrolling; any other control is hit-tested through the
    /// hovered tooltip.
    /// </summary>
    public bool OnClicked(Vector3 pos, ClickEventArgs e, ClickType clicktype){
        if (GlobalConfig.Instance.IsMobile()) {
            if (IsPosContains(pos) &&  RaiseEventMouseClicked( e.MouseButton, clicktype)) {
                BitForm.UseEvent();
                return true;
            }
        }
        else if ( GlobalConfig.IsDeskTop() ) {
            if (this is BitDrawTexture) {
                if( AbsolutePosition.Contains(pos) == true ) {
                    if (RaiseEventMouseClicked(e.MouseButton, clicktype)) {
                        return true;
                    }
                }
            }
            else if (ParentWindow.LastGUITooltip == ID.ToString()) {
                if (RaiseEventMouseClicked(e.MouseButton, clicktype)) {
                    return true;
                }
            } 
        }

        return false;
    }

    /// <summary>
    /// A touch drag counts only for drag-detecting controls containing the position in view
    /// coordinates.
    /// </summary>
    public bool OnCheckTouchDrag(Vector3 pos) {
        if (IsDragDetecting && IsPosContains(pos)) {
            return true;
        }


        return false;
    }

    /// <summary>
    /// Suppressed while the parent window's GUI is inactive and on smartphones; ParentWindow must
    /// not be null here.
    /// </summary>
    internal void RaiseEventMouseOut() {
        if (ParentWindow.IsGUIActive() == false) {
            return;
        }
        if (GlobalConfig.IsSmartPhone()) {
            return;
        }
        if (MouseOut != null) {

            MouseOut(this, null);
        }
    }

    internal void RaiseEventMouseOver() {

        if (ParentWindow.IsGUIActive() == false) {
            return;
        }
        if (MouseOver != null) {

            MouseOver(this, null);
        }
    }

    /// <summary>
    /// A control whose exact type is BitGroup and that has no MouseReleased handler forwards the
    /// release to GUIManager. Handlers run only when the click type is MouseReleased.
    /// </summary>
    internal void RaiseEventMouseReleased(MouseButton buttonNumber, ClickType clicktype) {
        if (ParentWindow.IsGUIActive() == false) {
            return;
        }

        if (MouseReleased == null) {
            if (this.GetType() == typeof(BitGroup)) {
                MelbeTra.GUIManager.Instance.ControlMouseReleased(this, new ClickEventArgs(buttonNumber));
            }
        }
        if (MouseReleased != null) {
            if (clicktype == ClickType.MouseReleased) {
                MouseReleased(this, new ClickEventArgs(buttonNumber));
                if (  CSUtils.IsDebug() )
                    Debug.Log("Call MouseRleased");
            }
        } 
    }

    /// <summary>
    /// Handlers are checked in a fixed order, and the first subscribed one whose click type matches
    /// is raised and ends the call. The method returns false when none matches, so callers keep
    /// searching. For example, ShiftClick with no ShiftClick subscriber matches no later branch and
    /// returns false. On smartphones a successful MouseClicked is followed by MouseOver.
    /// </summary>
    internal bool RaiseEventMouseClicked(MouseButton buttonNumber,  ClickType clicktype) {
        
        if (ParentWindow.IsGUIActive() == false) {
            return false;
        }
        if (ShiftClick != null) {
            if (clicktype == ClickType.ShiftClick) {
                ShiftClick(this, new ClickEventArgs(buttonNumber));
                return true;
            }
        }
        if (MouseClicked != null) {
            if (clicktype == ClickType.MouseLeftDown
                || clicktype == ClickType.MouseRight) {
                    MouseClicked(this, new ClickEventArgs(buttonNumber));
                    if( GlobalConfig.IsSmartPhone() ) {
                        RaiseEventMouseOver();
                    }
                    return true;
                }
        }
        if (MouseDoubleClicked != null) {
            if (clicktype == ClickType.MouseLeftDouble) {
                MouseDoubleClicked(this, new ClickEventArgs(buttonNumber));
                return true;
            }
        }
        if (MouseClick != null) {
            if (clicktype == ClickType.MouseRightDown) {
                MouseClick(this, new ClickEventArgs(buttonNumber));
                return true;
            }
        }

        return false;
    }

    internal void SetFocus() {
        IsFocus = true;
    }
    /// <summary>
    /// Guards Init so the screen scaling is applied once; SetInit(false) allows another pass, which
    /// rescales the already scaled values.
    /// </summary>
    protected bool IsInit = false;
    public void SetInit(bool flag) {
        this.IsInit = flag;
    }
    /// <summary>
    /// Applies the font manager's font, rescales to the screen, then records the scaled size and
    /// location as the initial ones.
    /// </summary>
    public virtual void Init() {
        if (IsInit) {
            return;
        }
        if (Style != null) {
            Style.font = FontManager.Instance.GetFont();
        }

        ReCalculateGUI();
        InitSize = Size;
        InitLocation = Location;
        IsInit = true;
    }

    private void Awake() {
        Init();
    }
    
    /// <summary>
    /// Only sets the invalidated flag; no layout is performed here.
    /// </summary>
    public void PerformLayout() {
        _invalidated = true;
    }

    private BitControl _parent = null;

    private BitWindow _parentWindow = null;

    /// <summary>
    /// Draws the outline of AbsolutePosition on the world XZ plane at height 0, with GUI y mapped
    /// onto world z.
    /// </summary>
    public virtual void OnDrawGizmos() {
        Rect rect = this.AbsolutePosition;
        Gizmos.DrawLine(new Vector3(rect.xMin, 0, rect.yMin), new Vector3(rect.xMax, 0, rect.yMin));
        Gizmos.DrawLine(new Vector3(rect.x + rect.width, 0, rect.y), new Vector3(rect.x + rect.width, 0, rect.y + rect.height));
        Gizmos.DrawLine(new Vector3(rect.x + rect.width, 0, rect.y + rect.height), new Vector3(rect.x, 0, rect.y + rect.height));
        Gizmos.DrawLine(new Vector3(rect.x, 0, rect.y + rect.height), new Vector3(rect.x, 0, rect.y)); 
    }

    /// <summary>
    /// Started by name so StopRightClicking can stop the same coroutine by that name.
    /// </summary>
    public void StartRightClicking(){
        StartCoroutine("RightClicking");
    }

    public void StopRightClicking() {
        StopCoroutine("RightClicking");
    }

    /// <summary>
    /// Every half second while GUIManager's right-click flag stays set, it checks whether the
    /// grandparent has the given name. If so, it derives row and column from the parent's name,
    /// records them in CSPlayer, and tries to equip the item found there. The grandparent must be a
    /// BitTextureTable for the cast. The loop ends when the item is missing, or when equipping
    /// fails, which also clears the right-click flag.
    /// </summary>
    private IEnumerator RightClicking() 
    {
        WaitForSeconds wait = new WaitForSeconds(0.5f);
        while (GUIManager.Instance.IsRightClicking) {
            if (this.Parent != null && Parent.Parent != null && Parent.Parent.name == "5202_TXT_Gear") {
                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(this.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(this.Parent.name);
                CSPlayer.Instance.SourceContainer = Parent.Parent;

                long itemType, itemTID, itemOID;

                if (GUIManager.Instance.GetItemInTexturetable((BitTextureTable)CSPlayer.Instance.SourceContainer,
                                                                CSPlayer.Instance.SourceRow,
                                                                CSPlayer.Instance.SourceColumn, 
                                                                out itemType, 
                                                                out itemTID, 
                                                                out itemOID)) {
                    if ( CSUtils.IsDebug() )
                        Debug.Log("RightClicking.");
                    bool isSuccess = CSPlayer.Instance.EquipItem(itemTID, itemOID);

                    if (!isSuccess) {
                        GUIManager.Instance.IsRightClicking = false;
                        yield break;
                    }
                }
                else {
                    if ( CSUtils.IsDebug() )
                        Debug.Log("CriticalError  ");
                    yield break;
                }
            }
            yield return wait;
        }
    }
}

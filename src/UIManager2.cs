/*
 * Base class for NGUI screens. It keeps a name-to-Transform map of the screen's child objects and
 * wires NGUI toggle, button and popup events, by method name, to the subclass. It also pushes
 * keyed data into controls. A refresh such as OnMsg2 or Refresh finds the target object, first in
 * the map and then by a hierarchy search. UpdateOpenListUI then walks that object's children, and
 * UpdateControl turns each one into a string and a result type, using either a registered special
 * handler or the string table. That key is recorded in a UIContents component, and NGUIUpdator
 * applies the value. AddUIGameObject must fill the map before the map-based lookups and event
 * adders can find anything.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public abstract class UIManager2 : MonoBehaviour
{
    /// <summary>
    /// Keyed by GameObject name. When a control's name is present here, UpdateControl takes its
    /// display string and result type from the handler instead of the string table. Subclasses fill
    /// this map, and objects that share a name share a handler.
    /// </summary>
    protected Dictionary<string, ProcessSpecialControlFn> SpecialControlHandler = new Dictionary<string, ProcessSpecialControlFn>();
    /// <summary>
    /// Filled by AddUIGameObject. Only the first Transform seen for a given name is stored, so a
    /// later object with the same name is never returned by the map-based lookups.
    /// </summary>
    protected Dictionary<string, Transform> _UIGameObjectMap = new Dictionary<string, Transform>();

    /// <summary>
    /// Abstract, so every concrete screen must supply its own OnDestroy.
    /// </summary>
    protected abstract void OnDestroy();
    protected void Release()
    {
    }

    private void Awake()
    {
    }

    /// <summary>
    /// Reached through OnLoaded in this class. Override it for setup that needs the loaded content.
    /// The base does nothing.
    /// </summary>
    protected virtual void InitUIManager()
    {
    }

    /// <summary>
    /// 로딩완료 대리자에게 호출당할 함수 입니다.
    /// </summary>
    public void OnLoaded()
    {
        InitUIManager();
    }

    /// <summary>
    /// 토글 함수를 호출합니다.
    /// </summary>
    public void CallToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
        // Public wrapper that lets outside callers reach the protected virtual hook, which
        // AutoRegisterToggleOnGridTxt binds by method name.
        ToggleEventHandlerOnlyGrid(a_Param, a_GO);
    }

    /// <summary>
    /// Toggle Grid 버튼의 호출될 함수
    /// 자식클래스에서 Override 해서 써야한다.
    /// </summary>
    protected virtual void ToggleEventHandlerOnlyGrid(int a_Param, GameObject a_GO)
    {
    }

    /// <summary>
    /// Hook for receiving dialog setup data. The base ignores it.
    /// </summary>
    public virtual void InitParameter(DialogBasicInfo a_dialongBasicInfo)
    {
    }

    /// <summary>
    /// Returns the existing NGUIUpdator or attaches a new one. Any control passed through
    /// UpdateControl therefore carries an NGUIUpdator after its first update.
    /// </summary>
    NGUIUpdator GetMyNGUIUpdator(GameObject a_go)
    {
        NGUIUpdator NguiUpdater = a_go.GetComponent<NGUIUpdator>();
        if (NguiUpdater == null)
        {
            NguiUpdater = a_go.AddComponent<NGUIUpdator>();
        }
        return NguiUpdater;
    }

    /// <summary>
    /// EventToggleAdder의 Ontext 확장버전
    /// </summary>
    /// <param name="a_uiObjectName">오브젝트 이름</param>
    /// <param name="a_Param">넘길 Parameter</param>
    public void AutoRegisterToggleOnGridTxt(string a_uiObjectName, int a_Param, GameObject a_GO)
    {
        // Binds the named toggle's onChange to ToggleEventHandlerOnlyGrid(a_Param, a_GO). When
        // a_GO is null, the toggle's own GameObject is passed instead (see EventToggleAdder).
        EventToggleAdder(a_uiObjectName, "ToggleEventHandlerOnlyGrid", a_Param, a_GO);
    }

    /// <summary>
    /// 이벤트 삭제
    /// </summary>
    public void DeleteRegisterToggleOnGridTxt(string a_uiObjectName, GameObject a_GO)
    {
        //기존에 등록된 델리게이트 삭제
        a_GO.GetComponent<UIToggle>().onChange.Clear();
    }

    /// <summary>
    /// Non-logging lookup. On a miss it returns false and a_Transform is null.
    /// </summary>
    public bool GetUIGameObject(string a_key, out Transform a_Transform)
    {
        return _UIGameObjectMap.TryGetValue(a_key, out a_Transform);
    }

    /// <summary>
    /// Logging lookup. It returns null on a miss and logs an error only when CSUtils.IsDebug() is
    /// true.
    /// </summary>
    protected Transform GetUIGameObject(string a_key)
    {
        if (_UIGameObjectMap.ContainsKey(a_key))
        {
            return _UIGameObjectMap[a_key];
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.LogError("Exception Error : Can Not Found Key : [ " + a_key + " ]");
            }

        }
        return null;
    }

    /// <summary>
    /// A miss here passes through GetUIGameObject first, so in debug builds it produces two error
    /// logs for the same key.
    /// </summary>
    protected GameObject GetGameObject(string a_Key)
    {
        Transform tran = GetUIGameObject(a_Key);
        if (tran == null)
        {
            if (CSUtils.IsDebug())
            {
                Debug.LogError("Exception Error : Can Not Found Key : [ " + a_Key + " ]");
            }

            return null;
        }
        else
        {
            return tran.gameObject;
        }
    }

    /// <summary>
    /// Returns the UIContents on the mapped object, which can be null until SetUIContents has
    /// attached one during an update.
    /// </summary>
    protected UIContents GetUIContents(string a_key)
    {
        Transform tran = GetUIGameObject(a_key);
        if (tran != null)
            return tran.gameObject.GetComponent<UIContents>();

        if (CSUtils.IsDebug())
        {
            Debug.Log("1 GetUIContents fail" + a_key);
        }

        return null;
    }

    /// <summary>
    /// Builds an EventDelegate that targets method a_FunName on this instance. NGUI resolves the
    /// method by name, so the target must take an int and then a GameObject. Setting parameters[0]
    /// and [1] assumes that two-parameter signature.
    /// </summary>
    protected void EventToggleAdder(string a_uiObjectName, string a_FunName, int a_Parint, GameObject a_Go)
    {
        Transform tran;
        if (GetUIGameObject(a_uiObjectName, out tran))
        {
            // A mapped Transform whose object has been destroyed compares equal to null under
            // Unity's overloaded ==. This guard stops such an entry from being used.
            if (tran == null)
            {
                Debug.LogError("EventToggleAdder tran is null " + a_uiObjectName);
                return;
            }
            // If no GameObject argument was given, the toggle's own object becomes the second
            // argument.
            if (a_Go == null)
            {
                a_Go = tran.gameObject;
            }
            EventDelegate eveDel = new EventDelegate(this, a_FunName);
            eveDel.parameters[0] = new EventDelegate.Parameter();
            // The int goes into value directly, while the GameObject below goes through obj with
            // an expected type.
            eveDel.parameters[0].value = a_Parint;
            eveDel.parameters[1] = MakeParameter(a_Go, typeof(GameObject));
            EventDelegate.Add(tran.GetComponent<UIToggle>().onChange, eveDel);

            EventSoundCallBack(tran.GetComponent<UIToggle>().onChange, a_uiObjectName);
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("The same key already exists : [ " + a_uiObjectName + " ]");
        }
    }

    /// <summary>
    /// Passes null, so the bound method receives the toggle's own GameObject as its second
    /// argument.
    /// </summary>
    protected void EventToggleAdder(string a_uiObjectName, string a_FunName, int a_intPar)
    {
        EventToggleAdder(a_uiObjectName, a_FunName, a_intPar, null);
    }

    /// <summary>
    /// Binds onClick to a method that takes one int. The value is fixed when the event is
    /// registered, not when the click happens.
    /// </summary>
    protected void EventButtonAdder(string a_uiObjectName, string a_FunName, int a_Param)
    {
        Transform tran;
        if (GetUIGameObject(a_uiObjectName, out tran))
        {
            EventDelegate eveDel = new EventDelegate(this, a_FunName);
            eveDel.parameters[0] = new EventDelegate.Parameter();
            eveDel.parameters[0].value = a_Param;
            EventDelegate.Add(tran.GetComponent<UIButton>().onClick, eveDel);
            EventSoundCallBack(tran.GetComponent<UIButton>().onClick, a_uiObjectName);
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("error GetUIGameObject have no : [ " + a_uiObjectName + " ]");
        }
    }
    /// <summary>
    /// Binds onClick to a parameterless method. Unlike the other adders, this one logs a missing
    /// name even when debug mode is off.
    /// </summary>
    protected void EventButtonAdder(string a_uiObjectName, string a_FunName)
    {
        Transform tran;
        if (GetUIGameObject(a_uiObjectName, out tran))
        {
            EventDelegate eveDel = new EventDelegate(this, a_FunName);
            EventDelegate.Add(tran.GetComponent<UIButton>().onClick, eveDel);
            EventSoundCallBack(tran.GetComponent<UIButton>().onClick, a_uiObjectName);
        }
        else
        {
            Debug.Log("error GetUIGameObject have no : [ " + a_uiObjectName + " ]");
        }
    }
    /// <summary>
    /// On each popup change, the bound method receives the popup's own GameObject as its single
    /// argument.
    /// </summary>
    protected void EventPopupListAdder(string a_uiObjectName, string a_FunName)
    {
        Transform tran;
        if (GetUIGameObject(a_uiObjectName, out tran))
        {
            EventDelegate eveDel = new EventDelegate(this, a_FunName);
            eveDel.parameters[0] = MakeParameter(tran.gameObject, typeof(GameObject));
            EventDelegate.Add(tran.GetComponent<UIPopupList>().onChange, eveDel);
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("error GetUIGameObject have no : [ " + a_uiObjectName + " ]");
        }
    }
    /// <summary>
    /// Builds the same kind of GameObject parameter as MakeParameter, but inline. The clicked
    /// button's own object is passed to the handler.
    /// </summary>
    protected void EventButtonAdder_ParamGameObject(string a_uiObjectName, string a_FunName)
    {
        Transform tran;
        if (GetUIGameObject(a_uiObjectName, out tran))
        {
            EventDelegate eveDel = new EventDelegate(this, a_FunName);
            EventDelegate.Parameter par = new EventDelegate.Parameter();
            par.obj = tran.gameObject;
            par.expectedType = typeof(GameObject);
            eveDel.parameters[0] = par;

            EventDelegate.Add(tran.GetComponent<UIButton>().onClick, eveDel);
            EventSoundCallBack(tran.GetComponent<UIButton>().onClick, a_uiObjectName);

        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("error GetUIGameObject have no : [ " + a_uiObjectName + " ]");
        }
    }

    private void EventSoundCallBack(List<EventDelegate> a_List, string a_Name)
    {
    }

    /// <summary>
    /// Walks every UIButton and UIToggle under a_GO, including a_GO itself, and hands each one's
    /// event list and object name to EventSoundCallBack. Inactive children are skipped because no
    /// includeInactive flag is passed.
    /// </summary>
    private void EventSoundCallBackGrid(GameObject a_GO)
    {
        if (a_GO != null)
        {
            UIButton[] buttonArray = a_GO.GetComponentsInChildren<UIButton>();
            for (int i = 0; i < buttonArray.Length; ++i)
            {
                EventSoundCallBack(buttonArray[i].onClick, buttonArray[i].name);
            }
            UIToggle[] toggleArray = a_GO.GetComponentsInChildren<UIToggle>();
            for (int i = 0; i < toggleArray.Length; ++i)
            {
                string strName = toggleArray[i].name;
                if (toggleArray[i].name.Contains("_ixxxi_"))
                {
                    strName = CSUtilManager.FirstPrevSTR(strName, "_ixxxi_");
                }
                EventSoundCallBack(toggleArray[i].onChange, toggleArray[i].name);
            }
        }
    }

    /// <summary>
    /// Fills obj together with expectedType, so NGUI hands the stored object reference to the
    /// target method's parameter of that type.
    /// </summary>
    private EventDelegate.Parameter MakeParameter(UnityEngine.Object _value, Type _type)
    {
        EventDelegate.Parameter Parm = new EventDelegate.Parameter();
        Parm.obj = _value;
        Parm.expectedType = _type;
        return Parm;
    }

    // 게이지 진행 표현
    public void UpdateProgressBar(string a_uiObjectName, float startValue, float endedValue, float anitime, float delay)
    {
        // FindGameObject also searches the hierarchy, so unmapped names work too. If nothing is
        // found, the call does nothing.
        GameObject go = FindGameObject(a_uiObjectName);
        if (go != null)
            UpdateProgressBar(go, startValue, endedValue, anitime, delay);
    }

    public void UpdateProgressBar(GameObject a_GO, float startValue, float endedValue, float anitime, float delay)
    {
        GameObject go = a_GO;

        if (go != null)
        {
            UIProgressBar progressBar = go.GetComponent<UIProgressBar>();
            if (progressBar != null)
            {
                // Cancelling first keeps an older value tween from fighting the new one over
                // progressBar.value. Note that LeanTween.cancel(go) stops every tween on the
                // object.
                if (LeanTween.isTweening(go))
                    LeanTween.cancel(go);

                // Example: start 0.2, end 0.8, anitime 0.5 and delay 0.1. After 0.1 s the bar
                // moves from 0.2 to 0.8 over 0.5 s. OnComplete then sets exactly endedValue,
                // whatever the last update produced.
                LeanTween.value(go,startValue, endedValue, anitime)
                            .setDelay(delay)
                            .setOnUpdate((float a_Value) => {
                                progressBar.value = a_Value;
                            })
                            .setOnComplete(() => { progressBar.value = endedValue; });
            }
        }

    }

    public void UpdateProgressNumberLabel(string a_uiObjectName, float startValue, float endValue, float anitime, float delay)
    {
        // Same lookup path as the name-based UpdateProgressBar.
        GameObject go = FindGameObject(a_uiObjectName);
        if (go != null)
            UpdateProgressNumberLabel(go, startValue, endValue, anitime, delay);
    }

    public void UpdateProgressNumberLabel(GameObject go, float startValue, float endValue, float anitime, float delay)
    {
        UILabel Label = go.GetComponent<UILabel>();
        if (Label != null)
        { }
    }

    //스킬 증가/감소 애니메이션
    public void UpdateSkillValueLabel(GameObject go, long startValue, long endValue, float anitime, float delay)
    {
        // Cancels any earlier move, so a restart mid-animation does not stack tweens on top of
        // each other.
        LeanTween.cancel(go);

        go.SetActive(true);
        // A positive diff means startValue exceeds endValue. Otherwise the sign is flipped so that
        // diff holds the magnitude. Example: 120 to 100 gives 20 on Labels[0], 100 to 130 gives 30
        // on Labels[1], and equal values give "0" on Labels[1].
        long diff = startValue - endValue;
        bool isIncrease = false;
        if (diff > 0)
        {
            isIncrease = true;
        }
        else
            diff *= -1;

        UILabel[] Labels = go.GetComponentsInChildren<UILabel>();
        // Acts only when exactly two active UILabels sit under go, in hierarchy order. With any
        // other count, go stays active and no text or motion is applied.
        if (Labels.Length == 2)
        {
            for (int i = 0; i < Labels.Length; ++i)
            {
                Labels[i].text = string.Empty;
            }

            UILabel Label = null;
            if (isIncrease)
            {
                Label = Labels[0];
            }
            else
            {
                Label = Labels[1];
            }

            Label.text = diff.ToString();

            // Resets to the origin before the float. Combined with the reset in OnComplete, every
            // run starts from zero.
            go.transform.localPosition = Vector3.zero;
            // Rises 30 local units over 1.3 × anitime, for example 1.3 s when anitime is 1, then
            // hides itself when done.
            LTDescr descr = LeanTween.moveLocalY(go, 30, anitime * 1.3f).setDelay(delay);
            descr.setOnComplete(() => { go.transform.localPosition = Vector3.zero; go.SetActive(false); ; });
        }
    }

    /// <summary>
    /// Activates the object and hands the key to the subclass's UpdateGridControls. Nothing happens
    /// without an NGUIGridBuilder on it.
    /// </summary>
    public void UpdateGridByKeyValue(string a_uiObjectName, long keyValue)
    {
        GameObject go = FindGameObject(a_uiObjectName);
        if (go != null)
        {
            go.SetActive(true);

            NGUIGridBuilder builder = go.GetComponent<NGUIGridBuilder>();
            if (builder != null)
            {
                UpdateGridControls(go, builder, keyValue);
            }
        }
    }

    public NGUIGridBuilder GetNGUIGridbuilder(string a_uiparentObjectName)
    {
        NGUIGridBuilder Builder = null;
        GameObject parent = FindGameObject(a_uiparentObjectName);
        if (parent != null)
        {
            Builder = parent.GetComponent<NGUIGridBuilder>();
        }

        return Builder;
    }

    /// <summary>
    /// Converts a display index into a key through the builder's sort data, then updates as
    /// UpdateGridByKeyValue does. The index is narrowed to int first.
    /// </summary>
    public void UpdateGridByIndex(string a_uiObjectName, long a_index)
    {
        GameObject go = FindGameObject(a_uiObjectName);
        if (go != null)
        {
            go.SetActive(true);

            NGUIGridBuilder builder = go.GetComponent<NGUIGridBuilder>();
            if (builder != null)
            {
                LanvoTra.SortingData2 sdata = new LanvoTra.SortingData2();
                builder.GetSortData((int)a_index, out sdata);

                UpdateGridControls(go, builder, sdata.KeyValue);
            }
        }
    }

    /// <summary>
    /// Hook that subclasses override to fill grid rows for a key. The base does nothing.
    /// </summary>
    public virtual void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue)
    {
    }

    /// <summary>
    /// isDisableUIUpdate is passed as includeInactive. GetComponentsInChildren also returns uigo's
    /// own Transform, so the root is updated along with its descendants.
    /// </summary>
    public void UpdateContents(GameObject uigo, long KeyVarName, long KeyValue, List<long> xxxPar, bool isDisableUIUpdate)
    {
        if (uigo == null)
            return;

        Transform[] childs = uigo.transform.GetComponentsInChildren<Transform>(isDisableUIUpdate);

        for (int i = 0; i < childs.Length; ++i)
        {
            UpdateControl(childs[i].gameObject, KeyVarName, KeyValue, xxxPar);
        }
    }

    public void UpdateContentsOnOneObject(GameObject uigo, long KeyVarName, long KeyValue, List<long> xxxPar)
    {
        // Skips entirely if the root itself is inactive. Only active descendants are visited
        // below.
        if (uigo == null || uigo.activeSelf == false)
            return;

		EventSoundCallBackGrid(uigo);

        Transform[] childs = uigo.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; ++i)
        {
            if ( childs[i] != null )
                UpdateControl(childs[i].gameObject, KeyVarName, KeyValue, xxxPar);
        }

        // The root's Transform is already in childs, so the root is processed in the loop and once
        // more here.
        UpdateControl(uigo, KeyVarName, KeyValue, xxxPar);
    }

    /// <summary>
    /// Ensures a UIContents exists and records the key name and value on it. A null parameter list
    /// skips SetParams, leaving whatever the component already held.
    /// </summary>
    void SetUIContents(GameObject uigo, long KeyVarName, long KeyValue, List<long> xxxPar = null)
    {
        UIContents Contents = uigo.GetComponent<UIContents>();
        if (Contents == null)
        {
            Contents = uigo.AddComponent<UIContents>();
        }

        if (xxxPar != null)
        {
            Contents.SetParams(xxxPar);
        }

        Contents.SetKeyName(KeyVarName);
        Contents.SetKeyValue(KeyValue);
    }

    /// <summary>
    /// Default result type is StringName when the table lookup does not change it. The key is
    /// recorded through SetUIContents on every path, and the final value is applied even when it is
    /// empty.
    /// </summary>
    protected void UpdateControl(GameObject uigo, long KeyVarName, long KeyValue, List<long> xxxPar)
    {
        if (uigo == null) return;

        ScriptNameType resultType = ScriptNameType.StringName;

        string publishValue = string.Empty;
        // Dispatch is by object name, so a special handler wins over the string table for every
        // object with that name.
        if (SpecialControlHandler.ContainsKey(uigo.name))
        {
            publishValue = SpecialControlHandler[uigo.name].Invoke(uigo, KeyVarName, KeyValue, out resultType, xxxPar);
            SetUIContents(uigo, KeyVarName, KeyValue, xxxPar);
        }
        else
        {
            // The string table is queried by the control's object name. The out parameter decides
            // how NGUIUpdator interprets publishValue.
            publishValue = LanvoTra.StringManager.Instance.GetStringFromUITable2(uigo.name, xxxPar, KeyVarName, KeyValue, out resultType);
            if (string.IsNullOrEmpty(publishValue))
            {
                // 갱신 실패 혹은 갱신할 필요가 없을때
                SetUIContents(uigo, KeyVarName, KeyValue, xxxPar);
            }
            else
            {
                SetUIContents(uigo, KeyVarName, KeyValue, xxxPar);
            }
        }

        // 최종 값을 UI 컨트롤에게 반영한다.
        GetMyNGUIUpdator(uigo).UpdateNGUIControl(uigo, resultType, publishValue);
    }

    /// <summary>
    /// Checks the map first, then falls back to a search over this manager's active hierarchy,
    /// including its own object. The first name match in hierarchy order wins. Inactive unmapped
    /// objects are not found.
    /// </summary>
    protected GameObject FindGameObject(string a_uiObjectName)
    {
        Transform a_tr;
        if (GetUIGameObject(a_uiObjectName, out a_tr))
            return a_tr.gameObject;

        Transform[] childs = gameObject.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; ++i)
        {
            if (childs[i].gameObject.name.Equals(a_uiObjectName))
            {
                return childs[i].gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Removes the entry by name, so it drops whichever Transform is mapped under that name, even
    /// if it is a different one from t.
    /// </summary>
    public void DeleteUIGameObject(Transform t)
    {
        if (_UIGameObjectMap.ContainsKey(t.gameObject.name))
        {
            _UIGameObjectMap.Remove(t.gameObject.name);
        }
    }

    /// <summary>
    /// Registers a_Parents and all its descendants, inactive ones included. Names that are already
    /// mapped keep their first Transform. Call it again after adding new children to make them
    /// reachable by key.
    /// </summary>
    public void AddUIGameObject(Transform a_Parents)
    {
        Transform[] childs = a_Parents.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < childs.Length; ++i)
        {
            if (_UIGameObjectMap.ContainsKey(childs[i].gameObject.name))
            {
                continue;
            }
            _UIGameObjectMap.Add(childs[i].gameObject.name, childs[i]);
        }
    }

    public void Refresh()
    {
        // Unity's null check, which is also false once the object has been destroyed.
        if (gameObject != null)
        {
            UIContents Content = gameObject.GetComponent<UIContents>();
            // With no UIContents on this object, the refresh runs with key name 0 and key value 0.
            long keyname = 0;
            long keyvalue = 0;
            if (Content != null)
            {
                keyname = Content.GetKeyname();
                keyvalue = Content.GetKeyValue();
            }

            // Sends UI_UPDATE for this manager's own name, so the whole screen redraws, inactive
            // children included.
            OnMsg2(gameObject.name, UIMessage.UI_UPDATE, keyname, keyvalue, string.Empty);
        }
    }

    /// <summary>
    /// UIManger 에게 보내는 메세지 함수
    /// </summary>
    /// <param name="a_Name">호출자의 이름</param>
    /// <param name="a_MessageID">메시지 ID</param>
    /// <param name="a_KeyName">Key name</param>
    /// <param name="a_KeyValue">Key Value</param>
    public virtual void OnMsg2(string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        // UI_UPDATE targets a_Name, while every other case targets the object named in a_Par. Each
        // resolves its target through the map and then the hierarchy. Message IDs with no case do
        // nothing.
        switch (a_MessageID)
        {
            case UIMessage.UI_UPDATE:
            {
                GameObject Go;

                Transform a_tr;
                if (GetUIGameObject(a_Name, out a_tr))
                {
                    Go = a_tr.gameObject;
                }
                else
                {
                    Go = FindGameObject(a_Name);
                }

                if (Go != null)
                {
                    // true means includeInactive, so hidden descendants are refreshed as well.
                    bool a_DisableControlUpdate = true;
                    UpdateOpenListUI(Go, a_KeyName, a_KeyValue, null, a_DisableControlUpdate);
                }
            }
            break;

            case UIMessage.UI_UPDATE_PAR_GAMEOBJECT:
            {
                GameObject Go;
                Transform a_tr;

                if (GetUIGameObject(a_Par, out a_tr))
                {
                    Go = a_tr.gameObject;
                }
                else
                {
                    Go = FindGameObject(a_Par);
                }

                if (Go != null)
                {
                    // The target and all its children are switched on before the redraw.
                    Go.SetActive(true);
                    UtilHelper.SetActiveGameOjbectWithAllChilds(Go, true);
                    bool a_DisableControlUpdate2 = true;
                    UpdateOpenListUI( Go, a_KeyName, a_KeyValue, null, a_DisableControlUpdate2 );
                }
            }
            break;

            case UIMessage.UI_DISABLEACTIVE_GAMEOBJECT:
            {
                GameObject Go;
                Transform a_tr;

                if (GetUIGameObject(a_Par, out a_tr))
                {
                    Go = a_tr.gameObject;
                }
                else
                {
                    Go = FindGameObject(a_Par);
                }

                if (Go != null)
                {
                    Go.SetActive(false);
                }
            }
            break;

            case UIMessage.UI_UPDATE_IN_CHILDRENS:
            {
                GameObject Go;
                Transform a_tr;

                if (GetUIGameObject(a_Par, out a_tr))
                {
                    Go = a_tr.gameObject;
                }
                else
                {
                    Go = FindGameObject(a_Par);
                }

                if (Go != null)
                {
                    // false means includeInactive is off, so only currently active descendants are
                    // refreshed.
                    bool a_DisableControlUpdate = false;
                    UpdateOpenListUI(Go, a_KeyName, a_KeyValue, null, a_DisableControlUpdate);
                }
            }
            break;

            case UIMessage.UI_UPDATE_DE_CHILDRENS:
            {
                GameObject Go;
                Transform a_tr;

                if (GetUIGameObject(a_Par, out a_tr))
                {
                    Go = a_tr.gameObject;
                }
                else
                {
                    Go = FindGameObject(a_Par);
                }

                if (Go != null)
                {
                    // Same as UI_UPDATE, but the target is named in a_Par instead of a_Name.
                    bool a_DisableControlUpdate = true;
                    UpdateOpenListUI(Go, a_KeyName, a_KeyValue, null, a_DisableControlUpdate);
                }
            }
            break;
        }
    }

    /// <summary>
    /// Casts to GameObject, so a non-null argument of any other type throws InvalidCastException.
    /// Calls with a UnityEngine.Object argument bind to the more specific overload above instead.
    /// </summary>
    private EventDelegate.Parameter MakeParameter(object obj, Type type)
    {
        EventDelegate.Parameter Param = new EventDelegate.Parameter();
        Param.obj = (GameObject)obj;
        Param.expectedType = type;
        return Param;
    }


    /// <summary>
    /// Same traversal as UpdateContents. The flag is passed as includeInactive, and the root object
    /// is included in childs.
    /// </summary>
    void UpdateOpenListUI(GameObject a_UIGO, long a_KeyVarName, long a_KeyValue, List<long> a_OnxxxPar, bool a_IsDisableControlUpdate)
    {
        if (a_UIGO == null)
            return;

        Transform[] childs = a_UIGO.transform.GetComponentsInChildren<Transform>(a_IsDisableControlUpdate);
        for (int i = 0; i < childs.Length; ++i)
        {
            UpdateControl(childs[i].gameObject, a_KeyVarName, a_KeyValue, a_OnxxxPar);
        }
    }

    // 각 UI 들은 이 메시지만 받아들여서 화면을 갱신하면 된다.

    public virtual void Update_UI(long keyValue, long keyName = 0, UITab tab = UITab.DEFAULT)
    {
    }

    /// <summary>
    /// Hook for switching tabs. The base does nothing.
    /// </summary>
    public virtual void SetToggle(UITab tab, long keyValue = 0, long keyName = 0)
    {
    }

    /// <summary>
    /// Closes this screen only if UIPrefabManager knows it under this GameObject's name. Otherwise
    /// the back button has no effect here.
    /// </summary>
    public virtual void OnBackButton()
    {
        // 공통팝업이면
        if (TSingleton<UIPrefabManager>.Instance.IsUIManger(base.name))
        {
            // 공통팝업을 닫아준다.
            TSingleton<UIPrefabManager>.Instance.UIDelete(base.name);
        }
    }

    public void AddOnPressEvent(string controlName, string Pressfunc, string Releasefunc, long par1, long isLongPress = 1)
    {
    }

    protected virtual void OnPressUI(UnityEngine.GameObject a_GO, long a_KEY)
    {
        string strA = CSVDataParser.Instance.GetKoreanName("Tooltip", "TTIP_MESSAGE", a_KEY);
    }

    protected virtual void OnReleaseUI(UnityEngine.GameObject a_GO, long a_KEY)
    {
        // The base release hook closes a prefab UI by a fixed name through UIPrefabManager.
        UIPrefabManager.Instance.UIClose("s4_1");
    }

    /// <summary>
    /// Open and close hooks that the base leaves empty.
    /// </summary>
    public virtual void OnOpenAct()
    {

    }

    public virtual void OnCloseAct()
    {

    }

    /// <summary>
    /// Unity also calls a MonoBehaviour's Reset in the editor when the component is added or reset.
    /// </summary>
    public virtual void Reset()
    {

    }
    /// <summary>
    /// Signature for SpecialControlHandler entries. The handler returns the text to publish,
    /// reports through resultType how NGUIUpdator should apply it, and receives the extra parameter
    /// list unchanged.
    /// </summary>
    protected delegate string ProcessSpecialControlFn(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar);
}

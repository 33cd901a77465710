/*
 * Spawns, tracks and removes particle effects through a lazily created singleton. Prefabs are
 * loaded through ResourceMgr, usually under an "Effect/" prefix converted per platform, then
 * placed at world positions or under a parent object. Loose effects that do not destroy themselves
 * go into a list that UpdatePDunResultEffect labels and DeleteAllEffect clears. A keyed dictionary
 * holds pooled objects: BattleDeadEffect must build the death-effect pool before
 * ShowBattleDeadEffect can show one for 1.3 seconds, and RemoveAllParticle tears the pool down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LanvoTra;

public class CSParticleEffectMgr : MonoBehaviour
{
    static CSParticleEffectMgr _instance;
    /// <summary>
    /// Parent of every pooled death effect, so destroying it in RemoveAllParticle also removes
    /// those objects.
    /// </summary>
    GameObject _effectRoot = null;
    /// <summary>
    /// Holds effects from AddEffect and from the world-position AttatchEffectToTObject;
    /// DeleteAllEffect destroys and empties it.
    /// </summary>
    List<GameObject> m_effectList = new List<GameObject>();

    /// <summary>
    /// Set to false by Init on mobile; otherwise it stays true unless changed through
    /// IsViewBattleEffect.
    /// </summary>
    bool _isViewBattleEffect = true;

    /// <summary>
    /// Pooled effects by key: the fire breath object and the 22 death effects built by
    /// BattleDeadEffect.
    /// </summary>
    Dictionary<string, GameObject> _particlDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// Uses a manager already in the scene, or creates a GameObject carrying one; Init runs each
    /// time the cached reference has to be filled.
    /// </summary>
    public static CSParticleEffectMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CSParticleEffectMgr>();
                if (_instance == null)
                {
                    _instance = new GameObject("CSParticleEffectMgr").AddComponent<CSParticleEffectMgr>();
                }

                _instance.Init();

            }
            return _instance;
        }
    }

    void Init()
    {
        if (GlobalConfig.Instance.IsMobile())
            IsViewBattleEffect = false;
    }

    public bool IsViewBattleEffect
    {
        get { return _isViewBattleEffect; }
        set { _isViewBattleEffect = value; }
    }

    /// <summary>
    /// Loads by the given name with no "Effect/" prefix or platform conversion, and tracks the
    /// instance so later result-label and delete calls can reach it.
    /// </summary>
    public void AddEffect(string EffectName)
    {
     
        GameObject Instance = (GameObject)ResourceMgr.Instance.Load(EffectName, typeof(GameObject));
        if (Instance != null)
        {
            GameObject go = GameObject.Instantiate(Instance) as GameObject;

            // The position goes through MainScreenController.GetYLength and GetXLength instead of
            // being used as raw world units.
            float EffectY = MainScreenController.GetYLength(-28f);
            float EffectX = MainScreenController.GetXLength(14f);

            go.transform.position = new Vector3(EffectX, EffectY, 0);
            m_effectList.Add(go);
        }
    }

    /// <summary>
    /// Labels every tracked effect with the dungeon clear time and flattens any child emitter named
    /// "Shield".
    /// </summary>
    public void UpdatePDunResultEffect()
    {
        for (int i = 0; i < m_effectList.Count; ++i)
        {
            GameObject MakeEffect = m_effectList[i];

            double double_time;
            // The clear time is in milliseconds; for example 83450 becomes 83.45 seconds, which is
            // added to an empty DateTime and formatted as "01:23.45".
            double_time = MelbeTra.GUIManager.Instance.PDungeonClearTime / 1000f;

            System.DateTime convert_time = new System.DateTime();
            convert_time = convert_time.AddSeconds(double_time);
            string strClearTime = StringManager.Instance.GetString_KR(3900578);
            
            // mm is only the minutes part, so a clear time of an hour or more loses its hours:
            // 3725 seconds shows as "02:05.00".
            string timeEffectString = StringManager.Instance.GetString_KR(3900578) + "\n" + string.Format("{0:mm:ss.ff}", convert_time);

            // Korea servers draw the label on a SpriteDesc text board; other servers use the world
            // map name label.
            if (GlobalConfig.Instance.IsKoreaServer())
            {
                CSTextBoard descBoard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.SpriteDesc);
                if (descBoard != null)
                    descBoard.MakeTextBoardEffectDesc(MakeEffect, Vector3.zero, Color.white, timeEffectString);
            }
            else
            {
                CWorldMapViewController.Instance.MakeObjectName(MakeEffect, timeEffectString, 12f, -10f, Color.white, 2.3f);
            }

            // GetComponentsInChildren with a type only returns components on active objects, so
            // inactive emitters are not adjusted.
            Component[] particleEmiter = MakeEffect.GetComponentsInChildren(typeof(ParticleEmitter));
            foreach (Component component in particleEmiter)
            {
                ParticleEmitter newPEmitter = (ParticleEmitter)component.GetComponentInChildren(typeof(ParticleEmitter));
                if (newPEmitter != null && newPEmitter.name == "Shield")
                {
                    // Zeroing world velocity and the local Y position keeps the shield particles
                    // level with the effect's origin.
                    newPEmitter.worldVelocity = Vector3.zero;
                    newPEmitter.transform.localPosition = new Vector3(newPEmitter.transform.localPosition.x, 0, newPEmitter.transform.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame; the list is cleared right away, so it no longer
    /// refers to the destroyed objects.
    /// </summary>
    public void DeleteAllEffect()
    {
        for (int i = m_effectList.Count - 1; i >= 0; i--)
            GameObject.Destroy(m_effectList[i]);

        m_effectList.Clear();
    }

    /// <summary>
    /// Instantiates an effect at a world position and returns it, or returns null when the prefab
    /// fails to load.
    /// </summary>
    public GameObject AttatchEffectToTObject(Vector3 position, string path, string name)
    {
        path = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + path);
        GameObject Instance = (GameObject)ResourceMgr.Instance.Load(path, typeof(GameObject));
        if (Instance != null)
        {

            GameObject go = GameObject.Instantiate(Instance) as GameObject;

            if (go != null)
            {
                go.name = name;
                go.transform.position = position;

                //파티클 자동삭제
                bool check = CheckParticleOnshort(go);

                if (!check)
                {
                    m_effectList.Add(go);
                    if (CSUtils.IsDebug()) Debug.Log("MakeEffect ");
                }
            }

            return go;
        }

        else
            return null;
    }

    /// <summary>
    /// Only the root object's ParticleAnimator is checked; the bool cast relies on Unity's null
    /// test, so a missing animator yields false.
    /// </summary>
    public bool CheckParticleOnshort(GameObject go)
    {
        ParticleAnimator doh = (ParticleAnimator)go.GetComponent(typeof(ParticleAnimator));
        if ((bool)doh && doh.autodestruct)
            return true;

        return false;
    }

    /// <summary>
    /// Sets the root emitter's particle size range to 5 to 10; children are not touched.
    /// </summary>
    public void SetChangeParticle(GameObject go)
    {
        ParticleEmitter doEmitter = (ParticleEmitter)go.GetComponent(typeof(ParticleEmitter));
        if ((bool)doEmitter)
        {
            doEmitter.minSize = 5;
            doEmitter.maxSize = 10;
        }

        ParticleRenderer renderer = (ParticleRenderer)go.GetComponent(typeof(ParticleRenderer));
        if ((bool)renderer)
        {
        }
    }

    /// <summary>
    /// Reports whether the parent or any active descendant has exactly the given name, so callers
    /// can avoid attaching a duplicate effect.
    /// </summary>
    public bool CheckAttatchEffect(GameObject ParentSprite, string name)
    {
        Component[] componts = ParentSprite.GetComponentsInChildren(typeof(Transform));

        if (componts != null)
        {
            foreach (Component component in componts)
            {
                if (component.name == name)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Parents the new effect under ParentSprite at a local offset; it is not tracked, so it is
    /// destroyed along with its parent rather than by DeleteAllEffect.
    /// </summary>
    public GameObject AttatchEffectToTObject(GameObject ParentSprite, string path, string name, Vector3 offsetPosition)
    {
        path = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + path);

        GameObject Instance = (GameObject)ResourceMgr.Instance.Load(path, typeof(GameObject));
        if (Instance != null)
        {
            GameObject go = GameObject.Instantiate(Instance) as GameObject;

            if (go != null)
            {
                go.name = name;
                go.transform.parent = ParentSprite.transform;
                go.transform.localPosition = offsetPosition;
            }

            return go;
        }

        else
            return null;
    }

    /// <summary>
    /// Attaches an effect and scales each emitter's size range by 0.6, for example 5 to 10 becoming
    /// 3 to 6.
    /// </summary>
    public void TempTroopsDamageEffect(GameObject ParentSprite, string path, string name, Vector3 offsetPosition)
    {
        GameObject go = AttatchEffectToTObject(ParentSprite, path, name, offsetPosition);

        if (go != null)
        {
            Component[] particleEmiter = go.GetComponentsInChildren(typeof(ParticleEmitter));
            foreach (Component component in particleEmiter)
            {
                ParticleEmitter newPEmitter = (ParticleEmitter)component.GetComponentInChildren(typeof(ParticleEmitter));
                if (newPEmitter != null)
                {
                    newPEmitter.minSize *= 0.6f;
                    newPEmitter.maxSize *= 0.6f;
                }
            }
        }
    }
    /// <summary>
    /// The path gets no "Effect/" prefix, and the instance destroys itself after 3 seconds without
    /// being tracked.
    /// </summary>
    public void CreateEffect(string path, Vector3 position)
    {
        path = UIPathInfo.Instance.GetConvertPathByPlatfrom(path);
        GameObject Instance = (GameObject)ResourceMgr.Instance.Load(path, typeof(GameObject));

        if (Instance != null)
        {
            GameObject go = GameObject.Instantiate(Instance) as GameObject;
            if (go != null)
            {
                go.transform.position = position;
                GameObject.Destroy(go, 3f);
            }
        }
    }
    

    /// <summary>
    /// Treats x and y as pixel coordinates and returns the world point from CSCameraManager at
    /// depth 7.
    /// </summary>
    private Vector3 GetConvertedEffectPos(float x, float y)
    {
        Vector3 vec3Result = Vector3.zero;

        float f_Resolution = 5f;
        float f_Size = 10f;

        vec3Result.x = -f_Resolution + x / Screen.width * f_Size;
        vec3Result.y = 1000 + (f_Size - (f_Resolution + y / Screen.height * f_Size));

        float defaultResolutionX;
        float defaultResolutionY;

        MainScreenController.Instance.GetDefaultResolutionPoint(vec3Result.x, vec3Result.y, out defaultResolutionX, out defaultResolutionY);

        vec3Result.x = defaultResolutionX;
        vec3Result.y = defaultResolutionY;

        vec3Result.z = 7f;

        vec3Result = CSCameraManager.Instance.GetWorldPosFromPixelPos((int)x, (int)y, 7);

        if (CSUtils.IsDebug())
            Debug.Log("UI x = " + x + " UI y = " + y);
        if (CSUtils.IsDebug())
            Debug.Log("EffectPos.x = " + vec3Result.x + " EffectPos.y = " + vec3Result.y);

        return vec3Result;
    }

    /// <summary>
    /// The offset's x and y are read as pixel coordinates and its z is ignored; because no parent
    /// is set, localPosition acts as the world position.
    /// </summary>
    public GameObject AddRelativePosEffectToUI(BitContainerControl control, string path, string name, Vector3 offsetPosition)
    {
        path = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + path);

        GameObject Instance = (GameObject)ResourceMgr.Instance.Load(path, typeof(GameObject));
        if (Instance != null)
        {
            GameObject go = GameObject.Instantiate(Instance) as GameObject;

            if (go != null)
            {
                float x = offsetPosition.x;
                float y = offsetPosition.y;

                Vector3 convertPos = GetConvertedEffectPos(x, y);

                go.name = name;

                go.transform.localPosition = convertPos;

                if (CSUtils.IsDebug())
                    Debug.Log("MakeEffect ");
            }

            return go;
        }

        else
            return null;
    }


    /// <summary>
    /// Copies the keys first so the dictionary can be written while looping over them.
    /// </summary>
    public void RemoveAllParticle()
    {
        List<string> keyName = new List<string>(_particlDic.Keys);
        if (keyName.Count > 0)
        {
            for (int i = 0, nMax = keyName.Count; i < nMax; ++i)
            {
                string key = keyName[i];

                Destroy(_particlDic[key], 0f);
                _particlDic[key] = null;
            }
            _particlDic.Clear();
        }

        // Destroying the root also destroys any pooled death effects parented under it;
        // ResourceMgr then frees its effect objects.
        Destroy(_effectRoot);
        _effectRoot = null;
        keyName.Clear();
        keyName = null;
        ResourceMgr.Instance.FreeEffectObjects();
    }

    /// <summary>
    /// Creates the fire breath effect once; later calls do nothing until RemoveAllParticle clears
    /// the dictionary.
    /// </summary>
    public void AddEffectfireBreathBase(bool isBreath) // 공격구간 파티클 로딩
    {
        string strFilePath = "Effect/ShurikenMagic/Effects/fireBreathBase";

        string strFileeName = "fireBreathBase_010";

        if (!_particlDic.ContainsKey(strFileeName))
        { 
            GameObject res_object = ResourceMgr.Instance.LoadInstantiateEffectObject(strFilePath);

            if (res_object != null)
            {
                CSParticleRotate Instance = (CSParticleRotate)res_object.GetComponent(typeof(CSParticleRotate));
                if (Instance != null)
                {
                    // Start on CSParticleRotate has not run yet in this frame, so its first wait
                    // already uses the 6 to 8 second range, and isBreath sets the one-time
                    // alternate angle.
                    Instance.setDelay(6, 8, true, isBreath);
                }
            
                res_object.name = strFileeName;
                res_object.transform.position = new Vector3(-999.33f, 0.3f, 16f);

                _particlDic.Add(strFileeName, res_object);
            }
        }
    }

    /// <summary>
    /// Prepares a pooled death effect: sound volume is updated, active "Corpse_" renderers are
    /// hidden, other animators get black colors with alpha kept, and the object is deactivated
    /// until shown.
    /// </summary>
    private void BattleDeadeEffect(GameObject go)
    {
        CSSoundController.Instance.UpdateSoundVolume(go, true);

        if (go != null)
        {
            Component[] particleRenderer = go.GetComponentsInChildren(typeof(ParticleRenderer));
            foreach (Component component in particleRenderer)
            {
                if (component.name.Contains("Corpse_"))
                {
                    ParticleRenderer newRenderer = (ParticleRenderer)component;
                    newRenderer.enabled = false;
                }
                else
                {
                    ParticleAnimator newPAnimator = (ParticleAnimator)component.GetComponentInChildren(typeof(ParticleAnimator));
                    if (newPAnimator != null)
                    {
                        Color[] color = newPAnimator.colorAnimation;
                        for (int i = 0; i < color.Length; ++i)
                        {
                            color[i].r = 0;
                            color[i].g = 0;
                            color[i].b = 0;
                        }
                        // The edited array is assigned back through the property so the new colors
                        // take effect.
                        newPAnimator.colorAnimation = color;
                    }
                }
            }

            go.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the death-effect pool: for each side one "cmd_" effect at index 00 and ten "mos_"
    /// effects indexed 01 to 10, so 22 objects in all.
    /// </summary>
    public void BattleDeadEffect()
    {
        string filePath1 = "Effect/CompulsoryEffect/Dead/Dead_02_Left";
        string filePath2 = "Effect/CompulsoryEffect/Dead/Dead_01_Left";


        string filePath3 = "Effect/CompulsoryEffect/Dead/Dead_02_Right";
        string filePath4 = "Effect/CompulsoryEffect/Dead/Dead_01_Right";

        // Clearing first keeps the Add calls below from throwing on keys that already exist.
        if(_effectRoot != null || _particlDic.Count > 0)
            RemoveAllParticle();

        _effectRoot = new GameObject();

        _effectRoot.name = "EffectRoot";


        GameObject res_object = ResourceMgr.Instance.LoadInstantiateEffectObject(filePath1);
        
        BattleDeadeEffect(res_object);
        
        res_object.transform.parent = _effectRoot.transform;

        _particlDic.Add("cmd_Left_00", res_object);

        for (int i = 1; i < 11; i++)
        {
            GameObject go = ResourceMgr.Instance.LoadInstantiateEffectObject(filePath2);

            BattleDeadeEffect(go);

            go.transform.parent = _effectRoot.transform;

            // "{0:00}" zero-pads the index, so 3 gives "mos_Left_03".
            _particlDic.Add ( "mos_Left_" + string.Format("{0:00}", i) , go);
        }

        GameObject res_object2 = ResourceMgr.Instance.LoadInstantiateEffectObject(filePath3);

        BattleDeadeEffect(res_object2);

        res_object2.transform.parent = _effectRoot.transform;

        _particlDic.Add("cmd_Right_00", res_object2);

        for (int i = 1; i < 11; i++)
        {
            GameObject go = ResourceMgr.Instance.LoadInstantiateEffectObject(filePath4);

            BattleDeadeEffect(go);

            go.transform.parent = _effectRoot.transform;

            _particlDic.Add("mos_Right_" + string.Format("{0:00}", i), go);
        }
    }

    /// <summary>
    /// Moves and shows a pooled effect, then hides it after 1.3 seconds; an unknown key is only
    /// logged as an error.
    /// </summary>
    public void ShowBattleDeadEffect(string keyName, Vector3 vPos)
    {
        if (_particlDic.ContainsKey(keyName))
        {
            GameObject go = _particlDic[keyName];

            go.transform.position = vPos;

            go.SetActive(true);

            // Each call starts its own timer, so showing the same key again within 1.3 seconds
            // still hides it 1.3 seconds after the first show.
            DelaySetActive(keyName);
        }
        else
        {
            Debug.LogError(keyName);
        }
    }

    public void ShowOffBattleDeadEffect(string keyName)
    {
        if (_particlDic.ContainsKey(keyName))
        {
            GameObject go = _particlDic[keyName];

            go.SetActive(false);
        }
        else
        {
            Debug.LogError(keyName);
        }
    }
    

    public void DelaySetActive(string keyName)
    {
        // Starting the coroutine by name passes the key as its single argument.
        StartCoroutine("IEnumDelaySetActive", keyName);
    }

    IEnumerator IEnumDelaySetActive(string keyName)
    {
        yield return new WaitForSeconds(1.3f);

        ShowOffBattleDeadEffect(keyName);
    }
}

/*
 * Keeps one shared registry of sprite and object components, keyed by name, and creates, places,
 * scales, finds, shows, hides and destroys the game objects behind them. AddSpriteObject,
 * AddSpriteObject2 and AttatchSprite convert pixel positions to world positions through the camera
 * manager. They then register the component in the shared dictionary, whose objects are parented
 * under a root object made on first use. FindObjectInfo, FindSpriteObject and DeleteSpriteObject
 * all read or change that same dictionary, and battle command keys are tracked beside it so they
 * can be deleted as a group. Effects are instantiated apart from the registry. In area dungeons, a
 * touched portal or altar becomes the selected building, which RequestTouchBuildObject either uses
 * at once or walks the player toward.
 */
using System.Collections.Generic;
using UnityEngine;
using MelbeTra;
using LanvoTra.PlayerData;

/// <summary>
/// Reached through Instance; with no constructor declared, the implicit public one remains, so new
/// would make a second, separate registry.
/// </summary>
public class CSCharacterObjectInfoManager
{
    /// <summary>
    /// Parent of every registered object; AddSpriteHashTable creates it on its first call.
    /// </summary>
    private GameObject _characterObjectInfoRoot = null;
    /// <summary>
    /// Created by the first Set_JoysticSprite call on a non-mobile platform and only shown or
    /// hidden after that.
    /// </summary>
    private GameObject _joysticRoot = null;
    private static CSCharacterObjectInfoManager instance = null;
    /// <summary>
    /// Name-keyed registry behind every Find, Delete and Active method; a value can be a destroyed
    /// component, which Unity compares equal to null, so readers check each value before use.
    /// </summary>
    private Dictionary<string, CSCharacterObjectInfo> _characterObjectInfoDic = new Dictionary<string, CSCharacterObjectInfo>();
    /// <summary>
    /// Keys of battle command sprites, held without duplicates and deleted together by
    /// ClearBattleCmdSprites.
    /// </summary>
    private List<string> _battleCmdSprites = new List<string>();
    private long _SelectObectID = 0;
    /// <summary>
    /// Building the player last touched in an area dungeon; set by OnTouched and cleared when it is
    /// used or deselected.
    /// </summary>
    private GameObject _SelectBuildObj;
    /// <summary>
    /// True while the player is walking toward the selected building rather than using it.
    /// </summary>
    private bool _IsTouchBuildObject;
    private bool _isEventHandlerEnable = true;

    public bool IsEventHandlerEnable
    {
        get
        {
            return _isEventHandlerEnable;
        }
        set
        {
            _isEventHandlerEnable = value;
        }
    }

    /// <summary>
    /// Lazily creates the single shared instance on first access.
    /// </summary>
    public static CSCharacterObjectInfoManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSCharacterObjectInfoManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Plays the animation on the named object and then on the CSCharacterObjectInfo components in
    /// its hierarchy; an unknown key or an inactive object does nothing, and
    /// GetComponentsInChildren without its includeInactive argument returns only components on
    /// active objects.
    /// </summary>
    public void PlayAnimation(string keyName, string aniName)
    {
        CSCharacterObjectInfo objectInfo = FindObjectInfo(keyName);
        if (objectInfo != null && objectInfo.gameObject.activeSelf == true)
        {
            objectInfo.PlayAnim(aniName);

            CSCharacterObjectInfo[] childArray = objectInfo.transform.GetComponentsInChildren<CSCharacterObjectInfo>();

            foreach (CSCharacterObjectInfo char2 in childArray)
            {
                if (char2.gameObject.activeSelf == true)
                {
                    char2.PlayAnim(aniName);
                }
            }
        }
    }
    /// <summary>
    /// Works through DeleteSpriteObject, which looks up by registry key, so a matching child is
    /// removed only when its object name is also the key it was registered under, as
    /// AddSpriteObject and AddSpriteObject2 arrange; a null parent does nothing.
    /// </summary>
    public void DetatchChildSprite(GameObject parentGo, string spriteKeyName)
    {
        if ((parentGo != null) == false)
            return;

        foreach (Transform childTransform in parentGo.transform)
        {
            if (childTransform.gameObject.name == spriteKeyName) // 해당 스프라이트만 없앤다.
            {
                CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(spriteKeyName, 0);
            }
        }
    }

    /// <summary>
    /// DeleteSpriteObject calls this method on the object it deletes, so the two recurse and remove
    /// a whole registered subtree, children before their parent; a null parent does nothing.
    /// </summary>
    public void DetatchAllChildSprite(GameObject parentGo)
    {
        if ((parentGo != null) == false)
            return;

        // Object.Destroy is deferred to the end of the frame, so deleting children while walking
        // the transform does not disturb this loop.
        foreach (Transform childTransform in parentGo.transform)
        {
            // A child whose name is not a registry key makes DeleteSpriteObject return false and
            // is left in place.
            CSCharacterObjectInfo info = (CSCharacterObjectInfo)childTransform.gameObject.GetComponent(typeof(CSCharacterObjectInfo));
            if (info != null)
            {
                CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(childTransform.gameObject.name, 0);
            }
        }
    }

    /// <summary>
    /// Returns the already registered object for KeyName without moving or reparenting it;
    /// otherwise creates the sprite through AddSpriteObject in image-size mode and moves it under
    /// parentGo, returning null if creation fails.
    /// </summary>
    public GameObject AttatchSprite(GameObject parentGo, string spritePath, string KeyName,
                                    Vector3 localPosition, float Rotation, float ForceScale)
    {
        if (parentGo == null)
            return null;


        // Since AddSpriteObject gets UsingImageSize true, only the position part of this info is
        // read; its size fields do not affect the scale.
        SpritePositionInfoMgr.SpritePositionInfo positionInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, 0, 110, 110, 56, 56);
        GameObject childGo = CSCharacterObjectInfoManager.Instance.FindSpriteObject(KeyName);
        if (childGo != null)
        {
            return childGo;
        }
        childGo = CSCharacterObjectInfoManager.Instance.AddSpriteObject(spritePath, KeyName, positionInfo, true, ForceScale);
        if (childGo != null)
        {
            // The registry entry stays after this reparenting, so DetatchAllChildSprite on
            // parentGo later finds and deletes the child; localPosition is set afterwards so it is
            // measured in parentGo's space.
            childGo.transform.parent = parentGo.transform;
            childGo.transform.localPosition = localPosition;
            // Rotation is applied as an angle in degrees around the y axis.
            childGo.transform.localRotation = Quaternion.Euler(0, Rotation, 0);
            return childGo;
        }
        return null;
    }

    /// <summary>
    /// Allocates the prefab at NewSprite/ plus spritePath, adds a CSObjectSprite if it has none,
    /// renames it to keyName, registers it and places it from pixel coordinates. Returns null when
    /// keyName is already a key, even one whose object was destroyed but not yet purged by
    /// FindSpriteObject, or when the prefab cannot be allocated.
    /// </summary>
    public GameObject AddSpriteObject(string spritePath, string keyName, SpritePositionInfoMgr.SpritePositionInfo PositionInfo,
                                      bool UsingImageSize, float ForceScale)
    {
        if (_characterObjectInfoDic.ContainsKey(keyName))
        {
            if (CSUtils.IsDebug()) Debug.Log("CriticalError 같은 이름 스프라이트 패스가 이미 있음. : " + keyName);
            return null;
        }

        // Pixel positions are truncated to whole numbers by the int casts.
        int nowPosX = (int)PositionInfo.MosSpritePostion.x;
        int nowPosY = (int)PositionInfo.MosSpritePostion.y;
        int nowPosZ = (int)PositionInfo.MosSpritePostion.z;
        float DesiredSizeX = PositionInfo.DesiredSizeX;
        float OriginalSizeX = PositionInfo.OriginalSizeX;
        float DesiredSizeY = PositionInfo.DesiredSizeY;
        float OriginalSizeY = PositionInfo.OriginalSizeY;

        // Pixel y is flipped to count from the bottom of the default-resolution screen. In
        // image-size mode the point is used as given; otherwise it is taken as the top-left corner
        // and moved to the centre. For position (100, 40) and a desired size of 64 by 32, x
        // becomes 100 + 32 = 132 and y becomes DefaultYResolution − 16 − 40.
        int y;
        if (UsingImageSize == true)
        {
            y = MainScreenController.DefaultYResolution - nowPosY;
        }
        else
        {
            nowPosX += (int)(DesiredSizeX / 2);
            y = MainScreenController.DefaultYResolution - (int)(DesiredSizeY / 2) - nowPosY;
        }

        // 같은 이름으로 이미 있음
        GameObject spriteGo = FindSpriteObject(keyName);
        if (spriteGo != null)
        {
            CSCameraManager.Instance.SetGOPixelToWorldPos(spriteGo, nowPosX, y, nowPosZ);             // 스프라이트 위치 재배치.

            PackedSprite pk = GetPackedSprite(spriteGo);
            if (pk == null)
            {
                return null;
            }

            if (UsingImageSize == true)
            {
                pk.DefaultScaleX = 1.0f;
                pk.DefaultScaleY = 1.0f;
            }
            else
            {
                pk.DefaultScaleX = DesiredSizeX / OriginalSizeX;
                pk.DefaultScaleY = DesiredSizeY / OriginalSizeY;
            }

            if (GlobalConfig.Instance.IsMobile() == false && ForceScale < 1.0f)
            {
                spriteGo.transform.position *= ForceScale;   // 위치를 바꿔준다. 
            }
            pk.SetACCAnimationSpeed(CSBattleObjectMgr.Instance.BattleAccParameter);    // 스프라이트간의 애니메이션 Ratio 속도를 조정한다.
            return spriteGo;
        }

        // 프리팹을 일단 찾는다.
        spriteGo = SpriteFactory.Instance.AllocSprite("NewSprite/" + spritePath);
        if (spriteGo != null)
        {
            CSObjectSprite objectSprite = (CSObjectSprite)spriteGo.GetComponent(typeof(CSObjectSprite));
            if (objectSprite == null)
            {
                objectSprite = spriteGo.AddComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            }

            spriteGo.name = keyName;                    // 오브젝트 팩에 설정한 이름 컬럼값으로 오브젝트의 이름을 바꾼다 (액션매핑을 위해서)
            AddSpriteHashTable(keyName, objectSprite);       // 차후 참고하기 위해서 해쉬테이블에 이름을 등록해준다.
            objectSprite.Set_CharacterObjectEventHandler(); // 이벤트핸들러를 붙여준다 ( 오브젝트 혹은 이펙트용별로 다르다 )

            // 화면해상도 사이즈와 맞춘후 원하는 xy 위치에 노출시킨다.
            CSCameraManager.Instance.SetGOPixelToWorldPos(spriteGo, nowPosX, y, nowPosZ);

            PackedSprite pk = GetPackedSprite(spriteGo);
            // Registration has already happened, so a sprite without a PackedSprite stays
            // registered and placed but keeps the prefab's own scale.
            if (pk == null)
            {
                if (CSUtils.IsDebug()) Debug.Log("PackedSprite is error " + spritePath);
                return spriteGo;// 다른 스프라이트는 죽지 않도록 별도의 처리로 바꿨음.
            }

            // Scale is the desired-to-original ratio times the prefab's DefaultScale, then
            // ForceScale: 64 over 128 with DefaultScale 1 and ForceScale 0.8 gives 0.5 × 1 × 0.8 =
            // 0.4. In image-size mode the defaults become 1 before ForceScale is applied. An
            // original size of 0 yields an infinite or NaN float scale rather than an exception.
            if (UsingImageSize == true)
            {
                pk.DefaultScaleX = 1.0f;
                pk.DefaultScaleY = 1.0f;
            }
            else
            {
                pk.DefaultScaleX = DesiredSizeX / OriginalSizeX * pk.DefaultScale;
                pk.DefaultScaleY = DesiredSizeY / OriginalSizeY * pk.DefaultScale;
            }
            pk.DefaultScaleX = pk.DefaultScaleX * ForceScale;
            pk.DefaultScaleY = pk.DefaultScaleY * ForceScale;


            // On non-mobile platforms a ForceScale below 1 also scales the world position, pulling
            // the sprite toward the world origin by the same factor; at 1 or above the position is
            // left alone.
            if (GlobalConfig.Instance.IsMobile() == false && ForceScale < 1.0f)
            {
                spriteGo.transform.position *= ForceScale;   // 위치를 바꿔준다. 
            }
            return spriteGo;
        }

        if (CSUtils.IsDebug()) Debug.Log("GUIPrefab cannot find. Name : " + spritePath);
        return null;
    }

    /// <summary>
    /// Repositions an already placed battle command sprite with the centred, bottom-up conversion
    /// of AddSpriteObject's non-image-size mode, leaving its scale and registry entry untouched.
    /// </summary>
    public void UpdateInBattleCmdPosition(GameObject go, SpritePositionInfoMgr.SpritePositionInfo PositionInfo, float ForceScale)
    {
        if (go == null)
        {
            return;
        }

        int nowPosX = (int)PositionInfo.MosSpritePostion.x;
        int nowPosY = (int)PositionInfo.MosSpritePostion.y;
        int nowPosZ = (int)PositionInfo.MosSpritePostion.z;
        float DesiredSizeX = PositionInfo.DesiredSizeX;
        float DesiredSizeY = PositionInfo.DesiredSizeY;
        nowPosX += (int)(DesiredSizeX / 2);
        int y = MainScreenController.DefaultYResolution - (int)(DesiredSizeY / 2) - nowPosY;

        CSCameraManager.Instance.SetGOPixelToWorldPos(go, nowPosX, y, nowPosZ);             // 스프라이트 위치 재배치.
        if (GlobalConfig.Instance.IsMobile() == false && ForceScale < 1.0f)
        {
            go.transform.position *= ForceScale;   // 위치를 바꿔준다. 
        }
    }
    /// <summary>
    /// Registers an object the caller supplies instead of allocating one. If keyName is already
    /// registered, the existing object is returned and spriteObject is neither placed nor
    /// registered, though it may have gained a CSObjectSprite. Scale goes through the sprite's
    /// CalculatedScale with the desired-to-original ratios and ForceScale.
    /// </summary>
    public GameObject AddSpriteObject2(GameObject spriteObject, string spriteName, string keyName,
                                       SpritePositionInfoMgr.SpritePositionInfo PositionInfo, bool IsUsingImageSize,
                                       float ForceScale, CSManagedSpriteMgr.SpriteMGType Type)
    {
        CSObjectSprite objectSprite = (CSObjectSprite)spriteObject.GetComponent(typeof(CSObjectSprite));
        if (objectSprite == null)
        {
            objectSprite = spriteObject.AddComponent(typeof(CSObjectSprite)) as CSObjectSprite;
        }

        int nowPosX = (int)PositionInfo.MosSpritePostion.x;
        int nowPosY = (int)PositionInfo.MosSpritePostion.y;
        int nowPosZ = (int)PositionInfo.MosSpritePostion.z;
        float DesiredSizeX = PositionInfo.DesiredSizeX;
        float OriginalSizeX = PositionInfo.OriginalSizeX;
        float DesiredSizeY = PositionInfo.DesiredSizeY;
        float OriginalSizeY = PositionInfo.OriginalSizeY;

        float DefaultScreenHeight = MainScreenController.DefaultYResolution;

        // 전투중에는 DefaultScreen 스케일링을 전혀 하지 않는 방법으로 버그수정함
        if (CSPlayer.Instance.GetCurSpecialState() != LanvoTra.SPECIALSTATE.DUNGEON_BATTLE_SCROLL_VIEW)
            DefaultScreenHeight = MainScreenController.DefaultYResolution;

        // In area dungeons the position goes straight into world space with no pixel conversion
        // and no y flip; other dungeon types convert like AddSpriteObject.
        if (DungeonManager.Instance.GetDefaultDungeonType() == LanvoTra.DUNGEON_TYPE.AREA)
        {
            int y = nowPosY;
            GameObject placedSprite = FindSpriteObject(keyName);  //  같은 이름으로 이미 있는 경우 => 새로운걸 생산하지 않는다.
            if (placedSprite != null)   //  같은 이름으로 이미 있는 경우 => 새로운걸 생산하지 않는다.
            {
                if (CSUtils.IsDebug()) Debug.Log("CriticalError 이미 있는 스프라이트를 넣으라고 했음.");
                return placedSprite;
            }

            // 기존 프리팹을 이용하지 않고 다이얼로그 스프라이트에서 바로 뽑음 '0' 
            spriteObject.transform.position = new Vector3(nowPosX, y, nowPosZ);
            objectSprite.Sprite.CalculatedScale(DesiredSizeX / OriginalSizeX, DesiredSizeY / OriginalSizeY, ForceScale);         // 기준 사이즈를 조절하면 된다.
            objectSprite.Sprite.SetACCAnimationSpeed(CSBattleObjectMgr.Instance.BattleAccParameter);    // 스프라이트간의 애니메이션 Ratio 속도를 조정한다.
        }
        else
        {
            int y = (int)(DefaultScreenHeight - PositionInfo.MosSpritePostion.y);
            if (IsUsingImageSize == false)
            {
                nowPosX += (int)(DesiredSizeX / 2);
                y = MainScreenController.DefaultYResolution - (int)(DesiredSizeY / 2) - nowPosY;
            }

            GameObject placedSprite = FindSpriteObject(keyName);  //  같은 이름으로 이미 있는 경우 => 새로운걸 생산하지 않는다.
            if (placedSprite != null)
            {
                if (CSUtils.IsDebug()) Debug.Log("CriticalError 이미 있는 스프라이트를 넣으라고 했음.");
                return placedSprite;
            }

            CSCameraManager.Instance.SetGOPixelToWorldPos(spriteObject, nowPosX, y, nowPosZ);  // 화면해상도 사이즈와 맞춘후 원하는 xy 위치에 노출시킨다.
            objectSprite.Sprite.CalculatedScale(DesiredSizeX / OriginalSizeX, DesiredSizeY / OriginalSizeY, ForceScale);         // 기준 사이즈를 조절하면 된다.
            objectSprite.Sprite.SetACCAnimationSpeed(CSBattleObjectMgr.Instance.BattleAccParameter);    // 스프라이트간의 애니메이션 Ratio 속도를 조정한다.
        }


        if (GlobalConfig.Instance.IsMobile() == false && ForceScale < 1.0f)
        {
            spriteObject.transform.position *= ForceScale;   // 위치를 바꿔준다. 
        }


        // Renaming and registering come after the duplicate check, and FindSpriteObject has
        // already purged any destroyed entry, so Dictionary.Add in AddSpriteHashTable meets no
        // existing key here.
        spriteObject.name = keyName;                    // 오브젝트의 이름을 바꾼다 (액션매핑을 위해서)
        AddSpriteHashTable(keyName, objectSprite);       // 차후 참고하기 위해서 해쉬테이블에 이름을 등록해준다.
        objectSprite.Set_CharacterObjectEventHandler(); // 이벤트핸들러를 붙여준다 ( 오브젝트 혹은 이펙트용별로 다르다 )
        return spriteObject;
    }
    // 전투 스프라이트 플레이어 MOS 변경시 재화면 배치
    public GameObject AddSpriteBattleMosObject(GameObject spriteObject, string keyName, SpritePositionInfoMgr.SpritePositionInfo PositionInfo, float ForceScale)
    {
        // Changes only scale, animation speed and name; the object is neither moved nor registered
        // here.
        CSObjectSprite objectSprite = (CSObjectSprite)spriteObject.GetComponent(typeof(CSObjectSprite));
        if (objectSprite == null)
        {
            objectSprite = spriteObject.AddComponent(typeof(CSObjectSprite)) as CSObjectSprite;
        }

        objectSprite.Sprite.CalculatedScale(PositionInfo.DesiredSizeX / PositionInfo.OriginalSizeX, PositionInfo.DesiredSizeY / PositionInfo.OriginalSizeY, ForceScale); // 기준 사이즈를 조절하면 된다.
        objectSprite.Sprite.SetACCAnimationSpeed(CSBattleObjectMgr.Instance.BattleAccParameter);    // 스프라이트간의 애니메이션 Ratio 속도를 조정한다.
        spriteObject.name = keyName;
        return spriteObject;
    }

    /// <summary>
    /// A null info is ignored; an existing key makes Dictionary.Add throw ArgumentException, so
    /// callers check first.
    /// </summary>
    public void AddSpriteHashTable(string keyName, CSCharacterObjectInfo info)
    {
        if (info == null)
        {
            return;
        }

        if (_characterObjectInfoRoot == null)
        {
            _characterObjectInfoRoot = new GameObject();
            _characterObjectInfoRoot.name = "SGCharacterRoot";
        }

        // Setting transform.parent keeps the world position, so an object placed before
        // registration stays where it was.
        info.gameObject.transform.parent = _characterObjectInfoRoot.transform;
        _characterObjectInfoDic.Add(keyName, info);
    }

    /// <summary>
    /// 스프라이트 or Object 뽑아낼 때 사용하는 함수
    /// </summary>
    /// <param name="keyName"></param>
    public CSCharacterObjectInfo FindObjectInfo(string keyName)
    {
        // Null and the key "0" count as no object; unlike FindSpriteObject, a destroyed entry is
        // returned as it is and compares equal to null.
        if (keyName != null && keyName != "0" && _characterObjectInfoDic.ContainsKey(keyName))   //  invalid 하면 아예 스페이션 생성 자체를 하지 않는다.
        {
            return _characterObjectInfoDic[keyName];
        }
        return null;
    }
    /// <summary>
    /// Also removes an entry whose component was destroyed, which Unity reports as null, so that
    /// key can be registered again.
    /// </summary>
    public GameObject FindSpriteObject(string keyName)
    {
        if (keyName != null && keyName != "0" && _characterObjectInfoDic.ContainsKey(keyName))   //  invalid 하면 아예 스페이션 생성 자체를 하지 않는다.
        {
            CSCharacterObjectInfo info = _characterObjectInfoDic[keyName];
            if (info != null)
            {
                return info.gameObject;
            }
            else
            {
                _characterObjectInfoDic.Remove(keyName);   // 잘못된 Prefeb을 지우고 NULL을 반환하여 이전 프로세스로 진행
            }
        }
        return null;
    }
    /// <summary>
    /// Battle command sprites go first because DeleteSpriteObject removes dictionary entries, which
    /// must not happen while the loop below enumerates the dictionary; the loop only destroys, and
    /// Clear empties the registry afterwards.
    /// </summary>
    public void DeleteAllSpriteObject()
    {
        ClearBattleCmdSprites();
        foreach (CSCharacterObjectInfo cobject in _characterObjectInfoDic.Values)
        {
            if (cobject != null)
            {
                Object.Destroy(cobject.gameObject);
            }
        }
        _characterObjectInfoDic.Clear();
    }

    /// <summary>
    /// Applies to every live entry, including objects that AttatchSprite moved under another
    /// parent.
    /// </summary>
    public void ActiveAllSpriteObject(bool isActive)
    {
        foreach (CSCharacterObjectInfo cobject in _characterObjectInfoDic.Values)
        {
            if (cobject != null)
            {
                cobject.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// Same as ActiveAllSpriteObject, limited to entries whose GetObjectType equals type.
    /// </summary>
    public void ActiveAllSpriteMGObject(bool isActive, CSCharacterObjectInfo.ObjectType type)
    {
        foreach (CSCharacterObjectInfo cobject in _characterObjectInfoDic.Values)
        {
            if (cobject != null && cobject.GetObjectType() == type)
            {
                cobject.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// 스프라이트 or 오브젝트 삭제하는 함수
    /// </summary>
    /// <param name="keyName"></param>
    public bool DeleteSpriteObject(string keyName, float delay = 0f)
    {
        // Returns false when the key is null, "0", unknown or bound to a destroyed object;
        // otherwise removes registered descendants first, then this entry.
        GameObject spriteGo = FindSpriteObject(keyName);
        if (spriteGo != null)
        {
            DetatchAllChildSprite(spriteGo);
            _characterObjectInfoDic.Remove(keyName);   //  데이터만 날린뒤 프리팹을 지운다.
            // A delay of 0 or less destroys at the end of this frame; a positive delay destroys
            // after that many seconds, though the key is already free for reuse.
            if (delay <= 0.0f)
                Object.Destroy(spriteGo);
            else Object.Destroy(spriteGo, delay);

            spriteGo = null;

            // Also asks the 2D asset manager to drop its clone under this key when the checked
            // group has clones.
            if (TSingleton<CS2DAssetManager>.Instance.IsClones("s6_1"))
                TSingleton<CS2DAssetManager>.Instance.DestroyClone("s6_1", keyName);    // 2D 엔진쪽에서 없앤다.

            return true;
        }
        return false;
    }

    /// <summary>
    /// Keys already deleted make DeleteSpriteObject return false, so stale keys do no harm; the
    /// list is emptied either way.
    /// </summary>
    public void ClearBattleCmdSprites()
    {
        foreach (string keyName in _battleCmdSprites)
        {
            DeleteSpriteObject(keyName, 0);
        }
        _battleCmdSprites.Clear();
    }

    public void AddBattleCmdSprite(string keyName)
    {
        if (_battleCmdSprites.Contains(keyName) == false)
        {
            _battleCmdSprites.Add(keyName);
        }
    }

    /// <summary>
    /// Null for a null object or one without a PackedSprite.
    /// </summary>
    public PackedSprite GetPackedSprite(GameObject go)
    {
        if (go != null)
        {
            PackedSprite pk = (PackedSprite)go.GetComponent(typeof(PackedSprite));
            return pk;
        }
        return null;
    }


    /// <summary>
    /// 2D 에 이펙트 보이는 함수
    /// </summary>
    /// <param name="EffectPath"></param>
    /// <param name="IsAddList"></param>
    public GameObject ShowEffectInWorld(string EffectPath, bool IsAddList)
    {
        // Paths containing StartView/ or SmartStartView/ are loaded through NoLoadBundle as given;
        // others get an Effect/ prefix and a platform conversion first. The copy is not
        // positioned, is named after the final path, goes to BattleViewForDesign only when
        // IsAddList is true, and never enters the registry, so DeleteAllSpriteObject leaves it
        // alone. A null EffectPath throws at Contains.
        GameObject o = null;
        if (EffectPath.Contains("StartView/") || EffectPath.Contains("SmartStartView/"))
        {
            o = ResourceMgr.Instance.NoLoadBundle(EffectPath, typeof(GameObject)) as GameObject;
        }
        else
        {
            EffectPath = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + EffectPath);
            o = ResourceMgr.Instance.Load(EffectPath, typeof(GameObject)) as GameObject;
        }
        if (o != null)
        {
            GameObject newGo = (GameObject)Object.Instantiate(o);

            if (newGo != null)
            {
                CSSoundController.Instance.UpdateSoundVolume(newGo, true);
                newGo.name = EffectPath;
                if (IsAddList == true)
                {
                    BattleViewForDesign.Instance.AddEffect(EffectPath, newGo);
                }
            }
            return newGo;
        }
        if (CSUtils.IsDebug()) Debug.Log(EffectPath + " 이펙트 못찾음 ");
        return null;
    }
    /// <summary>
    /// Like the normal-path case of ShowEffectInWorld, but places the copy at the given pixel
    /// position and always hands it to BattleViewForDesign.
    /// </summary>
    public GameObject ShowEffect(string EffectPath, int xPos, int yPos, int zPos)
    {
        EffectPath = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + EffectPath);
        GameObject o = ResourceMgr.Instance.Load(EffectPath, typeof(GameObject)) as GameObject;
        if (o != null)
        {
            GameObject newGo = (GameObject)Object.Instantiate(o);
            CSSoundController.Instance.UpdateSoundVolume(newGo, true);  // 이펙트 사운드를 최신화해준다.

            newGo.name = EffectPath;

            CSCameraManager.Instance.SetGOPixelToWorldPos(newGo, xPos, yPos, zPos);

            BattleViewForDesign.Instance.AddEffect(EffectPath, newGo);
            return newGo;
        }
        if (CSUtils.IsDebug()) Debug.Log(EffectPath + " 이펙트 못찾음 ");
        return null;
    }

    /// <summary>
    /// Matching is by substring, so one name can hit several children of several registered
    /// objects; entries of destroyed children are not removed here but purged later by
    /// FindSpriteObject.
    /// </summary>
    public void DetachedAllSprite(string spriteName)
    {
        // 등록된 이펙트 리스트 중에 
        foreach (CSCharacterObjectInfo target in _characterObjectInfoDic.Values)
        {
            if (target == null)
                continue;
            foreach (Transform trans in target.transform)
            {
                if (trans.name.Contains(spriteName))
                {
                    Object.Destroy(trans.transform.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Rescales every registered SPRITE-type object. With the factors here fixed at 1, each axis
    /// uses 1 when the current screen scale factor is above 1 and that factor otherwise, then
    /// multiplies by cameraRatio: factors 1.2 and 0.9 with cameraRatio 2 give 2 and 1.8.
    /// </summary>
    public void OnResizeAllSprite(float cameraRatio)
    {
        float autoTextureScale = 1.0f;

        float AutoSpriteScaleFactorX = 1.0f;
        float AutoSpriteScaleFactorY = 1.0f;

        float curScaleFactorX = MainScreenController.CurScaleFactorX;
        float curScaleFactorY = MainScreenController.CurScaleFactorY;

        // 이미 생성된 오브젝트에 대해서도 스케일링 update 한다.
        foreach (CSCharacterObjectInfo target in this._characterObjectInfoDic.Values)
        {
            if (target != null && target.GetObjectType() == CSCharacterObjectInfo.ObjectType.SPRITE)
            {

                CSObjectSprite info = target as CSObjectSprite;
                if (info.Sprite != null)
                {
                    // 여기서 배율을 키워준다. 
                    float ResourceScale = autoTextureScale / AutoSpriteScaleFactorX;    // 텍스처에 적용되어진 비율 - 
                    float ResourceScaley = autoTextureScale / AutoSpriteScaleFactorY;

                    if (curScaleFactorX > AutoSpriteScaleFactorX)                       // 선루프나  늘어난 화면의 비율에 적용되어있는 비율
                    {
                        ResourceScale = 1.0f / AutoSpriteScaleFactorX;
                    }
                    else ResourceScale = curScaleFactorX;

                    if (curScaleFactorY > AutoSpriteScaleFactorY)                       // 선루프나  늘어난 화면의 비율에 적용되어있는 비율
                    {
                        ResourceScaley = 1.0f / AutoSpriteScaleFactorY;
                    }
                    else ResourceScaley = curScaleFactorY;

                    ResourceScale *= cameraRatio;                                       // 카메라 비율 적용 스프라이트
                    ResourceScaley *= cameraRatio;

                    info.Sprite.ReSizeForResolution(ResourceScale, ResourceScaley, false);
                }
            }
        }
    }

    /// <summary>
    /// The first call on a non-mobile platform loads the joystick prefab, attaches it to the main
    /// camera and tags its CSObjectSprite children, inactive ones included, ignoring isActive;
    /// later calls only show or hide the root.
    /// </summary>
    public void Set_JoysticSprite(bool isActive)
    {
        if (GlobalConfig.Instance.IsMobile() == true)
            return;
        if (_joysticRoot == null)
        {
            _joysticRoot = SpriteFactory.Instance.AllocSprite("NewSprite/Utils/SGJoysticRoot");
            _joysticRoot.name = "SGJoysticRoot";
            CSCameraManager.Instance.Attached_MainCamera(_joysticRoot);
            CSObjectSprite[] objectSpriteArray = _joysticRoot.transform.GetComponentsInChildren<CSObjectSprite>(true);

            foreach (CSObjectSprite child in objectSpriteArray)
            {
                // 이벤트 처리용  
                child.SPType = SpriteObjectType.SPOT_JoyStic;
                // Children named Joystick_01 to Joystick_04 get Par1 values 1 to 4 so their
                // handlers can tell them apart; other names keep their Par1.
                switch (child.name)
                {
                    case "Joystick_01":
                        child.Par1 = 1;
                        break;
                    case "Joystick_02":
                        child.Par1 = 2;
                        break;
                    case "Joystick_03":
                        child.Par1 = 3;
                        break;
                    case "Joystick_04":
                        child.Par1 = 4;
                        break;
                    default:
                        break;
                }
                child.Set_CharacterObjectEventHandler();  // 이벤트 처리용 넘버
            }
        }
        else
        {
            _joysticRoot.SetActive(isActive);
        }
    }

    /// <summary>
    /// Matches the three building names by substring; any other touched object leaves the previous
    /// selection in place, and RequestTouchBuildObject still runs on it.
    /// </summary>
    public void OnTouched(GameObject a_go)
    {
        if (CSUtils.IsDebug()) { Debug.Log("Map Object Touched"); }

        if (DungeonManager.Instance.GetDefaultDungeonType() == LanvoTra.DUNGEON_TYPE.AREA) 	//	편법 구현
        {
            if (a_go.name.Contains("Portal1_box"))
            {
                SelectBuildObj = a_go;
            }
            else if (a_go.name.Contains("Portal2_box"))
            {
                SelectBuildObj = a_go;
            }
            else if (a_go.name.Contains("Dungeon_Altar"))
            {
                SelectBuildObj = a_go;
            }

            RequestTouchBuildObject();
        }
    }

    /// <summary>
    /// The first portal enters the previous nation's jewel dungeon. The second enters the next one
    /// if it can be opened, else shows a message with the value read from NAT_REQ_SPAWN_TROOP. The
    /// altar requests raid info unless a raid is already summoned. Nation links come from the
    /// Nation CSV table, keyed by the current JewelNationTID.
    /// </summary>
    public void OnTouchBuild(GameObject a_GO)
    {
        if (DungeonManager.Instance.GetDefaultDungeonType() == LanvoTra.DUNGEON_TYPE.AREA) 	//	편법 구현
        {
            if (a_GO.name.Contains("Portal1_box"))
            {
                long curNation = DungeonManager.Instance.JewelNationTID;
                long backNationTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_PORTAL_BACK", curNation);
                DungeonManager.Instance.RequestEnterJewelDun(backNationTID, 0);
            }
            else if (a_GO.name.Contains("Portal2_box"))
            {
                long curNation = DungeonManager.Instance.JewelNationTID;
                long nextNationTID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_PORTAL_NEXT", curNation);
                bool openable = TSingleton<CSUtilManager>.Instance.IsOpenableNationTID(nextNationTID);

                if (openable)
                {
                    DungeonManager.Instance.RequestEnterJewelDun(nextNationTID, 0);
                }
                else
                {
                    long openLevel = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_REQ_SPAWN_TROOP", nextNationTID);
                    MsgSystem.Instance.OnMsg("TEXTBOX_DUNGEON_NEXTPORTAL_FAIL", openLevel);
                }
            }
            else if (a_GO.name.Contains("Dungeon_Altar"))
            {
                // Set before the summoning check, so it stays set even when only the
                // already-summoned message is shown.
                CSRaidInfo.Instance.IsOpenJewelRaidUI = true;
                long index = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", DungeonManager.Instance.JewelNationTID);
                bool summoning = DungeonManager.Instance.IsSummonRaidByNationGID(index);

                if (summoning)
                {
                    MsgSystem.Instance.OnMsg("TEXTBOX_DUNGEON_ALREADY_SUMMONED");
                }
                else
                {
                    CSRaidInfo.Instance.ClearRaidInfo();
                    GUIManager.Instance.RequestRaidInfo(index);
                }
            }
        }
    }

    public long SelectObectID 
    {
        get { return _SelectObectID; }
        set { _SelectObectID = value; }
    }

    public GameObject SelectBuildObj
    {
        get { return _SelectBuildObj; }
        set { _SelectBuildObj = value; }
    }

    public bool IsTouchBuildObject
    {
        get { return _IsTouchBuildObject; }
        set { _IsTouchBuildObject = value; }
    }

    /// <summary>
    /// The walking flag is reset only when something was selected.
    /// </summary>
    public void DeselectBuildObj()
    {
        if (_SelectBuildObj != null)
        {
            _SelectBuildObj = null;
            _IsTouchBuildObject = false;
        }
    }
    
    /// <summary>
    /// With no selection the walking flag is reset; without the player's troop object or its
    /// registered sprite, nothing changes.
    /// </summary>
    public void RequestTouchBuildObject()
    {
        if (_SelectBuildObj != null)
        {
            DunTroopsObject m_MyTroopsObject = DungeonManager.Instance.GetDunTroopsObject(DungeonManager.Instance.PlayerTOID);
            if (m_MyTroopsObject == null)
            {
                return;
            }

            CSCharacterObjectInfo playerObjectInfo = CSCharacterObjectInfoManager.Instance.FindObjectInfo(m_MyTroopsObject.SpriteKeyName);

            Vector3 curTartgetPos = _SelectBuildObj.transform.position;
            Vector3 playerConvertedPos = Vector3.zero;
            Vector3 targetConvertedPos = Vector3.zero;

            if (playerObjectInfo != null)
            {
                playerConvertedPos = CSCameraManager.Instance.ConvertWorldToScreen(playerObjectInfo.transform.position);
                targetConvertedPos = CSCameraManager.Instance.ConvertWorldToScreen(curTartgetPos);

                // 지역 정령, 보석 빌드에 대해서 라인 체크 를 한다.
                bool bCol = false;

                // The line check may move curTartgetPos through ref; when it reports a collision
                // the player is sent through OnRightClickedInDungeon2, and the selection and flag
                // stay as they were for a later request.
                if (mCam.IsLineCollistionDetection2(DungeonManager.Instance.GetDefaultDungeonType(),
                                                        playerObjectInfo.transform.position, ref curTartgetPos,
                                                        out bCol) == true)
                {
                    if (bCol == true)
                    {
                        CSPlayer.Instance.OnRightClickedInDungeon2(targetConvertedPos, curTartgetPos, bCol);
                        return;
                    }
                }
            }

            if (playerObjectInfo == null)
            {
                return;
            }

            float m_DistanceRengeOfAttack = 12;

            LanvoTra.DUNGEON_TYPE curDungeonType = DungeonManager.Instance.GetDefaultDungeonType();

            // Vector2.Distance uses only x and y, and curTartgetPos may already have been moved by
            // the line check; within 12 world units the building is used at once and the selection
            // cleared.
            if(Vector2.Distance(playerObjectInfo.transform.position, curTartgetPos) < m_DistanceRengeOfAttack)// 공격하러 가는것 처럼 뛰어 갔다 비콘 치고 올 거리만큼 됐으면
            {
                if (CSUtils.IsDebug()) Debug.Log("Request_Touch " + _SelectBuildObj.name);
                OnTouchBuild(_SelectBuildObj);//공격 명령 보내라
                _IsTouchBuildObject = false;
                _SelectBuildObj = null;
                return;
            }

            // Otherwise the target's screen position, taken before the line check, is mapped to
            // default-resolution coordinates with depth 7 and passed to OnRightClickedInDungeon,
            // while the flag marks the walk as pending.
            _IsTouchBuildObject = true;

            float TempX, TempY;
            MainScreenController.Instance.GetDefaultResolutionPoint(targetConvertedPos.x, targetConvertedPos.y, out TempX, out TempY);
            Vector3 xyz = new Vector3(TempX, TempY, 7.0f);
            CSPlayer.Instance.OnRightClickedInDungeon(targetConvertedPos, xyz, true);
        }
        else
        {
            _IsTouchBuildObject = false;
        }
    }
}

/*
 * Tracks the "_MG" sprite manager objects that the game has loaded, through a single instance that
 * is created on first use. FindSpriteMG checks its list of keys first. On a miss it loads the
 * prefab from "NewSprite/" through ResourceMgr, instantiates it, attaches CSObjectSpriteMG and
 * registers it with CSCharacterObjectInfoManager. MakeSpriteUsingMG gets that object's
 * SpriteManager, builds a sprite from the prefab with the same name, and registers the sprite by
 * type. ReleaseAllSpriteMG deletes every recorded object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class CSManagedSpriteMgr
{


    public enum SpriteMGType
    {
        SpriteMG_BattleMos,
        SpriteMG_Dun,
        SpriteMG_Sce,
        SpriteMG_ReleaseSce,
        SpriteMG_ReleaseDefault,



    };


    private static CSManagedSpriteMgr _instance;
    private List<string> m_spriteMGList = new List<string>();

    public CSManagedSpriteMgr()
    {

    }

    public static CSManagedSpriteMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CSManagedSpriteMgr();
            }

            return _instance;
        }

    }


    /// <summary>
    /// The loop runs backwards, so removing the current entry never shifts the entries not yet
    /// visited. Each object is deleted by key with a 0.0f argument.
    /// </summary>
    public void ReleaseAllSpriteMG()
    {
        for (int i = m_spriteMGList.Count - 1; i >= 0; i--)
        {
            CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(m_spriteMGList[i], 0.0f);
            m_spriteMGList.Remove(m_spriteMGList[i]);
        }
        m_spriteMGList.Clear();
    }


    public GameObject FindSpriteMG(string mosSprite)
    {
        // For example, "Slime" gives the key "Slime_MG". That key is both the list entry and the
        // resource name under "NewSprite/".
        string keyNameMG = mosSprite + "_MG";

        // A listed key means the object is already instantiated and registered, so the existing
        // object is returned instead of loading a second copy.
        if (m_spriteMGList.Contains(keyNameMG))
        {
            return CSCharacterObjectInfoManager.Instance.FindSpriteObject(keyNameMG);
        }

        GameObject spriteobj = (GameObject)ResourceMgr.Instance.Load(UIPathInfo.Instance.GetConvertPathByPlatfrom("NewSprite/" + keyNameMG), typeof(GameObject));
        if (spriteobj != null)
        {
            GameObject Spriteobj = GameObject.Instantiate(spriteobj, spriteobj.transform.position, Quaternion.identity) as GameObject;


            // The object is registered and its key listed together, so ReleaseAllSpriteMG can
            // later delete it by the same key.
            CSObjectSpriteMG sprite = Spriteobj.AddComponent<CSObjectSpriteMG>();
            CSCharacterObjectInfoManager.Instance.AddSpriteHashTable(keyNameMG, sprite);
            m_spriteMGList.Add(keyNameMG);

            return Spriteobj;
        }
        // Nothing is recorded when the prefab fails to load, so a later call tries the load again.
        return null;
    }

    public GameObject MakeSpriteUsingMG(string mosSprite, SpriteMGType Type, string KeyName, bool IsUsingImageSize, SpritePositionInfoMgr.SpritePositionInfo PositionInfo, float ForceScale)
    {
        GameObject SpriteStart = null;
        GameObject SpriteMG = Instance.FindSpriteMG(mosSprite);


        // With no manager object, the method can still return a sprite already registered under
        // KeyName, but it cannot create one.
        if (SpriteMG == null)
        {
            GameObject TryObject = CSCharacterObjectInfoManager.Instance.FindSpriteObject(KeyName);
            if (TryObject != null)
            {
                return TryObject;
            }
            return null;
        }

        SpriteManager manager = (SpriteManager)SpriteMG.GetComponent(typeof(SpriteManager));
        if (manager == null)
        {
            return null;
        }

        // An existing sprite under KeyName is reused, so repeated calls with the same key do not
        // create duplicates.
        GameObject TryObject1 = CSCharacterObjectInfoManager.Instance.FindSpriteObject(KeyName);
        if (TryObject1 != null)
        {
            return TryObject1;
        }


        SpriteStart = (GameObject)ResourceMgr.Instance.Load(UIPathInfo.Instance.GetConvertPathByPlatfrom("NewSprite/" + mosSprite), typeof(GameObject));
        if (SpriteStart != null)
        {
            SpriteRoot resultSprite1 = manager.CreateSprite(SpriteStart);
            // BattleMos sprites use the battle registration, which takes no mosSprite, image-size
            // flag or type. Every other type passes these to AddSpriteObject2.
            if (Type == SpriteMGType.SpriteMG_BattleMos)
                SpriteStart = CSCharacterObjectInfoManager.Instance.AddSpriteBattleMosObject(resultSprite1.gameObject, KeyName, PositionInfo, ForceScale);

            else
                SpriteStart = CSCharacterObjectInfoManager.Instance.AddSpriteObject2(resultSprite1.gameObject, mosSprite, KeyName, PositionInfo, IsUsingImageSize, ForceScale, Type);

            return SpriteStart;
        }


        // Reached when the sprite prefab for mosSprite fails to load.
        return null;
    }



}

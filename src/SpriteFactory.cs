using UnityEngine;

/// <summary>
/// Makes map sprites: each AllocSprite gives a new instance of the sprite prefab at the path
/// (e.g. "NewSprite/Utils/Cursor_01"), or null when there is none.
/// </summary>
public class SpriteFactory
{
    static SpriteFactory _instance;

    public static SpriteFactory Instance
    {
        get
        {
            if (_instance == null)
                _instance = new SpriteFactory();
            return _instance;
        }
    }

    public GameObject AllocSprite(string path)
    {
        return ResourceMgr.Instance.OnInstantiate<GameObject>(path);
    }
}

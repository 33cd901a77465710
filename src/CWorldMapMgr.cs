/*
 * Returns the CWorldMapMgr component on the scene object named "WorldMapMgr". It is found on first
 * access and cached after that.
 */
using UnityEngine;

public class CWorldMapMgr : MonoBehaviour
{
    static CWorldMapMgr instance;

    public static CWorldMapMgr Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = GameObject.Find("WorldMapMgr");
                instance = (CWorldMapMgr)obj.GetComponent(typeof(CWorldMapMgr));
            }

            return instance;
        }
    }

    public CWorldMapMgr()
    {
    }

}

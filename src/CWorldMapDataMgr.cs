/*
 * Holds, in a single instance created on first use, two dictionaries keyed by a long ID: one of
 * WorldProvince records and one of WorldAsset records. The Add methods work as get-or-create. They
 * return the record already stored for an ID, or else insert a new empty one, so callers can fill
 * data without checking first. Lookups return null for unknown IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class CWorldMapDataMgr
{
    static CWorldMapDataMgr instance;


    Dictionary<long, WorldProvince> m_worldProvince = new Dictionary<long, WorldProvince>();
    Dictionary<long, WorldAsset> m_worldAsset = new Dictionary<long, WorldAsset>();
    public static CWorldMapDataMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CWorldMapDataMgr();
            }
            return instance;
        }
    }

    public CWorldMapDataMgr()
    {

    }


    public WorldAsset AddNewWorldAsset(long ProID)
    {
        if (m_worldAsset.ContainsKey(ProID))
            return GetWorldAsset(ProID);

        WorldAsset wInfo = new WorldAsset();

        m_worldAsset.Add(ProID, wInfo);
        return wInfo;
    }

    /// <summary>
    /// This lookup is private, so outside code reaches assets only through AddNewWorldAsset, which
    /// creates a record on a miss.
    /// </summary>
    WorldAsset GetWorldAsset(long ProID)
    {
        if (m_worldAsset.ContainsKey(ProID))
            return m_worldAsset[ProID];
        return null;
    }

    public WorldProvince AddNewWorldProvince(long ProID)
    {
        if (m_worldProvince.ContainsKey(ProID))
            return GetWorldProvince(ProID);

        WorldProvince pInfo = new WorldProvince();

        m_worldProvince.Add(ProID, pInfo);
        return pInfo;
    }

    /// <summary>
    /// For an unknown ProID this logs only in debug builds and returns 0, the same result as a
    /// stored value of 0.
    /// </summary>
    public long GetWorldProvinceVar(long ProID, long varName)
    {
        WorldProvince world = Instance.GetWorldProvince(ProID);

        if (world != null)
        {
            long val;
            world.GetData(varName, out val);
            return val;
        }
        else
        if ( CSUtils.IsDebug())  Debug.Log("GetWorldProvinceVar is null " + ProID.ToString());

        return 0;
    }

    public WorldProvince GetWorldProvince(long ProID)
    {
        if (m_worldProvince.ContainsKey(ProID))
            return m_worldProvince[ProID];
        return null;
    }

}

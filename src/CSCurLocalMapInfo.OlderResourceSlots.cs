/*
 * Keeps, behind a lazily created singleton, the state of the local map being viewed: ten resource
 * slots filled by index, the resource type and guild-city layer of the last request, and a reverse
 * lookup from an owner AID to a slot index, which CSLocalMapViewController.ShowLocalOtherUserInfo
 * uses to pick the slot it opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSCurLocalMapInfo
{
	static private CSCurLocalMapInfo instance;
	private List<PriResource> m_LocalResources = new List<PriResource>();

	long _LastReqResourceType = 0;

    private int _lastRequestGuildCityLayer = 0;

    public int LastRequestGuildCityLayer
    {
        get { return _lastRequestGuildCityLayer; }
        set { _lastRequestGuildCityLayer = value; }
    }

    public CSCurLocalMapInfo()
	{
	}
	//----[프로퍼티]----//
	public static CSCurLocalMapInfo Instance
	{
		get 
		{
			if (instance == null)
			{
				instance = new CSCurLocalMapInfo();
			}
			
			return instance; 
		}
	}

	public void SetLocalResources(int idx, PriResource bitObject)
	{
		// The first store pads the list to ten null slots, so indexes 0..9 are valid from then on
		// and stores at index ten or above are dropped without notice.
		if(m_LocalResources.Count == 0)
		{
			for (int i = 0; i < 10; ++i)
				m_LocalResources.Add(null);
		}

		if(m_LocalResources.Count > idx)
			m_LocalResources[idx] = bitObject;
	}

    public PriResource GetLocalResources(int idx)
	{
		// Before any store the list is empty, so every index returns null here.
		if(m_LocalResources.Count <= idx)
		{
			if (CSUtils.IsDebug())
				Debug.Log("PriResources Error " + idx );
			return null;
		}

		return m_LocalResources[idx];
	}
	public long LastReqResourceType
	{
		get
		{
			return _LastReqResourceType;
		}
		set
		{
			_LastReqResourceType = value;
		}
	}

	/// <summary>
	/// Returns the first slot whose owner at 20352 equals userAID. Returns GlobalVar.ErrorValue when no slot matches.
	/// </summary>
	public long GetLocalResourcesIndex(long userAID)
	{
		for(int i = 0 ; i < m_LocalResources.Count ; ++i)
		{
            PriResource resourceType = m_LocalResources[i];
			if(resourceType == null)
				continue;

			long resourceOwnerAID = 0;
			resourceType.GetData(20352L, out resourceOwnerAID);
			if( resourceOwnerAID == userAID )
				return i;
		}

		return GlobalVar.ErrorValue;
	}
}//CSCurLocalMapInfo

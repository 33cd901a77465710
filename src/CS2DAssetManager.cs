/*
 * Keeps a registry of UI objects that are loaded by name and placed under a root found by tag. It
 * holds two kinds of entry. m_dicData maps each name to one object, which is reused and
 * re-parented on every open. m_dicClone maps each name to a list that gains a new object on every
 * open. The public OpenGO and OpenClone overloads fill in a default pose and call the private
 * six-argument overloads, which use CreateGO or CreateClone; those call GetPrefab to fetch the
 * object from ResourceMgr, name it, place it and notify CSUIDepthManager. Init must run before any
 * overload that reads _UIMainRoot.transform. _ContainerGO is scratch storage that most methods
 * overwrite, so its value means something only right after the call that set it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CS2DAssetManager : TSingleton<CS2DAssetManager>
{
	#region private variable
	/// <summary>
	/// Refers to the list most recently created by AddClone, which is the same list object stored
	/// in m_dicClone for that key.
	/// </summary>
	private List<GameObject>								l_ListGO;
	private GameObject										_UIMainRoot;
	private GameObject										_ContainerGO;
	/// <summary>
	/// A tag name, not an object name: Init passes it to FindWithTag.
	/// </summary>
	private readonly string 								_StrUIMainRoot 			= "NGUI_Root";

	//Data
	private Dictionary<string, GameObject>					m_dicData				= new Dictionary<string, GameObject>();
	//Clone
	private Dictionary<string, List<GameObject>>			m_dicClone				= new Dictionary<string, List<GameObject>>();
	#endregion private variable
	
	#region Get Property
	public GameObject UIMainRoot { get { return _UIMainRoot; } }
	#endregion Get Property

	#region CS2DAssetManager Function
	protected override void Awake()
	{
		// If another CS2DAssetManager already exists, this object destroys itself; otherwise it is
		// kept across scene loads.
		if (FindObjectsOfType<CS2DAssetManager>().Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
		}
	}
	
	public void Init()
	{
		// Must find a tagged object before any OpenGO or OpenClone overload that uses the UI root
		// is called, because those dereference _UIMainRoot.transform.
		_UIMainRoot							= GameObject.FindWithTag(_StrUIMainRoot);
	}

	public void Clear()
	{
		// Single objects are destroyed first. Clone lists go through DestroyClones, which clears
		// each list but keeps its key, so the dictionary is not changed while its Keys are being
		// enumerated.
		foreach (GameObject l_GO in m_dicData.Values)
		{
			Destroy(l_GO);
		}
		m_dicData.Clear();
		
		foreach (string l_strKey in m_dicClone.Keys)
		{
			DestroyClones(l_strKey);
		}
		m_dicClone.Clear();
	}

	public GameObject GetGO(string a_Name)
	{
		if (m_dicData.ContainsKey(a_Name))
		{
			// A successful lookup also calls OpenUIDepth on the object, even when it is inactive,
			// so GetGO is more than a read.
			TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(m_dicData[a_Name]);
			return m_dicData[a_Name];
		}
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("Can Not Found GameObject : [ " + a_Name + " ]");
			}
		}
		return null;
	}
	
	public GameObject GetClone(string a_KeyName, string a_ValueName)
	{
		if (m_dicClone.ContainsKey(a_KeyName))
		{
			for (int i = 0; i < m_dicClone[a_KeyName].Count; i++)
			{
				// Returns the first live clone whose name matches. GetPrefab names every clone
				// after its key, so a_ValueName normally equals a_KeyName. For example, after
				// OpenClone("A") twice, GetClone("A", "A") returns the older clone. Destroyed
				// entries compare equal to null under Unity's == and are skipped.
				if (m_dicClone[a_KeyName][i] != null && m_dicClone[a_KeyName][i].name == a_ValueName)
				{
					return m_dicClone[a_KeyName][i];
				}
			}
		}

		if (CSUtils.IsDebug())
		{
			Debug.Log("Can Not Found Clone : [ " + a_ValueName + " ]");
		}

		return null;
	}
	
	public List<GameObject> GetClones(string a_Name)
	{
		List<GameObject> l_List = null;

		if (m_dicClone.ContainsKey(a_Name))
		{
			// Hands out the stored list itself, so any change the caller makes alters the
			// registry. The result is null for a key that was never opened, and an empty list
			// after DestroyClones.
			l_List = m_dicClone[a_Name];
		}
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("Can Not Found Clone : [ " + a_Name + " ]");
			}
		}

		return l_List;
	}
	
	public bool IsGO(string a_Name)
	{
		if (m_dicData.ContainsKey(a_Name))
		{
			return true;
		}
		return false;
	}

	public bool IsClone(string a_strKey, string a_strValue)
	{
		if (m_dicClone.ContainsKey(a_strKey))
		{
			if (m_dicClone[a_strKey].Count > 0)
			{
				List<GameObject> l_List = m_dicClone[a_strKey];
				// True if any live entry under the key has the given name.
				for (int i = l_List.Count - 1; i >= 0; i--)
				{
					if (l_List[i] != null && l_List[i].name.Equals(a_strValue))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	public bool IsClones(string a_Name)
	{
		if (m_dicClone.ContainsKey(a_Name))
		{
			// Counts list entries, not live objects, so entries destroyed by other code but still
			// listed make this true.
			if (m_dicClone[a_Name].Count > 0)
			{
				return true;
			}
		}
		return false;
	}

	public GameObject OpenGO(string a_Name)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			Vector3 l_vPos				= Vector3.zero;
			Quaternion l_qRot			= Quaternion.identity;
			Vector3 l_vScale			= Vector3.one;
			bool l_bActive				= true;

			// Opens under the UI root at local origin, with identity rotation, unit scale and
			// active. A name that is already registered returns the existing object instead of
			// loading a new one.
			_ContainerGO = OpenGO(a_Name, _UIMainRoot.transform, l_vPos, l_qRot, l_vScale, l_bActive);

			if (_ContainerGO != null)
			{
				return _ContainerGO;
			}
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}
	
	public GameObject OpenGO(string a_Name, Vector3 a_Pos)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			Vector3 l_vPos				= a_Pos;
			Quaternion l_qRot			= Quaternion.identity;
			Vector3 l_vScale			= Vector3.one;
			bool l_bActive				= true;

			_ContainerGO = OpenGO(a_Name, _UIMainRoot.transform, l_vPos, l_qRot, l_vScale, l_bActive);
			
			if (_ContainerGO != null)
			{
				return _ContainerGO;
			}
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}

	public GameObject OpenGO(string a_Name, Transform a_Parent, Vector3 a_Pos)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			Vector3 l_vPos				= a_Pos;
			Quaternion l_qRot			= Quaternion.identity;
			Vector3 l_vScale			= Vector3.one;
			bool l_bActive				= true;

			// Same defaults as the one-argument overload, but parented to a_Parent at a_Pos.
			_ContainerGO = OpenGO(a_Name, a_Parent, l_vPos, l_qRot, l_vScale, l_bActive);
			
			if (_ContainerGO != null)
			{
				return _ContainerGO;
			}
			else
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : OpenGO fail");
				}
			}
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}

	public GameObject OpenClone(string a_Name)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			Vector3 l_vPos				= Vector3.zero;
			Quaternion l_qRot			= Quaternion.identity;
			Vector3 l_vScale			= Vector3.one;
			bool l_bActive				= true;

			// Unlike OpenGO, every call creates and registers another object under the same key,
			// here under the UI root at the local origin.
			_ContainerGO = OpenClone(a_Name, _UIMainRoot.transform, l_vPos, l_qRot, l_vScale, l_bActive);

			if (_ContainerGO != null)
			{
				return _ContainerGO;
			}
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}
	
	public GameObject OpenClone(string a_Name, Vector3 a_Pos)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			Vector3 l_vPos				= a_Pos;
			Quaternion l_qRot			= Quaternion.identity;
			Vector3 l_vScale			= Vector3.one;
			bool l_bActive				= true;
			
			_ContainerGO = OpenClone(a_Name, _UIMainRoot.transform, l_vPos, l_qRot, l_vScale, l_bActive);
			
			if (_ContainerGO != null)
			{
				return _ContainerGO;
			}
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}

	public GameObject OpenClone(string a_Name, Transform a_Parent, Vector3 a_Pos)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			Vector3 l_vPos				= a_Pos;
			Quaternion l_qRot			= Quaternion.identity;
			Vector3 l_vScale			= Vector3.one;
			bool l_bActive				= true;
			
			// Same as above, but parented to a_Parent at a_Pos.
			_ContainerGO = OpenClone(a_Name, a_Parent, l_vPos, l_qRot, l_vScale, l_bActive);
			
			if (_ContainerGO != null)
			{
				return _ContainerGO;
			}
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}

	public void CloseGO(string a_Name)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			if (m_dicData.ContainsKey(a_Name))
			{
				_ContainerGO = m_dicData[a_Name];
				// Only an active object is closed, so a second CloseGO does not call CloseUIDepth
				// again. The object stays registered, and a later OpenGO reactivates it.
				if (_ContainerGO != null && _ContainerGO.activeSelf == true)
				{
					TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(_ContainerGO);
					_ContainerGO.SetActive(false);
				}
			}
			else
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");
				}
			}
		}
	}
	
	public void CloseClone(string a_Name)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			if (m_dicClone.ContainsKey(a_Name))
			{
				bool l_bActive = false;
				// Deactivates every live clone under the key. It does not call CloseUIDepth, and
				// the clones stay in the list.
				for (int i = 0; i < m_dicClone[a_Name].Count; i++)
				{
					if (m_dicClone[a_Name][i] != null)
						m_dicClone[a_Name][i].SetActive(l_bActive);
				}
			}
			else
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");
				}
			}
		}
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("Clone Name Is Empty.");
			}
		}
	}

	public void CloseClones(string a_Name)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			if (m_dicClone.ContainsKey(a_Name))
			{
				for (int i = 0; i < m_dicClone[a_Name].Count; i++)
				{
					m_dicClone[a_Name][i].SetActive(false);
				}
			}
			else
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");
				}
			}
		}
	}

	public void SetActiveGO(string a_Name, bool a_bActive)
	{
		// An unregistered name is first opened under the UI root as active, then set to a_bActive.
		// This final SetActive does not notify the depth manager.
		if (!m_dicData.ContainsKey(a_Name))
		{
			OpenGO(a_Name);
		}
		if (m_dicData.ContainsKey(a_Name) && m_dicData[a_Name] != null)
		{
			m_dicData[a_Name].SetActive(a_bActive);
		}
	}

	public void DestroyGO(GameObject a_GO)
	{
		if (a_GO == null)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Exception Error : GameObject Is Null");
			}
			return;
		}
		
		// Finds the entry through the object's current name, so it only works while that name
		// still equals its key. Unlike the string overload, it does not call CloseUIDepth.
		if (!m_dicData.ContainsKey(a_GO.name))
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Exception Error : Can Not Found Name : [ " + a_GO.name + " ]");
			}
			return;
		}
		
		Destroy(a_GO);
		// Unity delays Destroy until the end of the frame, so a_GO.name can still be read here.
		m_dicData.Remove(a_GO.name);
	}
		
	public void DestroyGO(string a_Name)
	{
		if (string.IsNullOrEmpty(a_Name))
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Exception Error : String Is Empty");
			}
			return;
		}
		
		if (!m_dicData.ContainsKey(a_Name))
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Exception Error : Can Not Found Name : [ " + a_Name + " ]");
			}
			return;
		}

		// An entry whose object is already destroyed is still removed from the dictionary.
		if (m_dicData[a_Name] != null)
		{
			TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(m_dicData[a_Name]);
			Destroy(m_dicData[a_Name]);
		}
		m_dicData.Remove(a_Name);
	}
	
	public void DestroyClone(string a_strKey, string a_strValue)
	{
		if (!string.IsNullOrEmpty(a_strKey))
		{
			// IsClone confirms that at least one match exists. The loop then destroys and removes
			// every match, not only the first.
			if (IsClone(a_strKey, a_strValue))
			{
				List<GameObject> l_List = m_dicClone[a_strKey];
				// Walks downward so that removing entry i does not shift the entries still to be
				// visited. l_List is the same list as m_dicClone[a_strKey].
				for (int i = l_List.Count - 1; i >= 0; i--)
				{
					if (l_List[i] != null && l_List[i].name.Equals(a_strValue))
					{
						Destroy(l_List[i]);
						m_dicClone[a_strKey].Remove(l_List[i]);
					}
				}
			}
		}
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Exception Error : Name Is Empty : [ Key : " + a_strKey + " ] , [ Value : " + a_strValue + " ].");
			}
		}
	}

	public void DestroyClones(string a_Name)
	{
		if (a_Name == string.Empty)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("Exception Error : String Is Empty");
			}
			return;
		}
		
		if (!m_dicClone.ContainsKey(a_Name))
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("Can Not Found Name : [ " + a_Name + " ]");
			}
			return;
		}
		
		List<GameObject> l_List = m_dicClone[a_Name];
		// Destroys each live entry, then empties the list but keeps the key. Afterwards IsClones
		// returns false and GetClones returns an empty list rather than null.
		for (int i = l_List.Count - 1; i >= 0; i--)
		{
			if (l_List[i] != null)
			{
				Destroy(l_List[i]);
			}
		}
		m_dicClone[a_Name].Clear();
	}

	private GameObject OpenGO(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot,
									Vector3 a_Scale, bool a_bActive)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			Vector3 l_vPos				= a_Pos;
			Quaternion l_qRot			= a_Rot;
			Vector3 l_vScale			= a_Scale;
			bool l_bActive				= a_bActive;

			// The first open loads and registers the object. Later opens reuse the stored object,
			// and on that path a_Pos, a_Rot and a_Scale are ignored.
			if (!m_dicData.ContainsKey(a_Name))
			{
				_ContainerGO = CreateGO(a_Name, a_Parent, l_vPos, l_qRot, l_vScale, l_bActive);
				if (_ContainerGO == null)
				{
					if (CSUtils.IsDebug())
					{
						Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");
					}
				}
			}
			else
			{
				_ContainerGO = m_dicData[a_Name];
				if (_ContainerGO != null)
				{
					// Assigning transform.parent keeps the object's world pose, so a reused object
					// does not move on screen when it changes parent.
					_ContainerGO.transform.parent 					= a_Parent;

					// The depth manager is notified only when the active state actually changes.
					// SetActive still runs either way.
					if (_ContainerGO.activeSelf != l_bActive)
					{
						if (l_bActive == true)
						{
							TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(_ContainerGO);
						}
						else
						{
							TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(_ContainerGO);
						}
					}
					_ContainerGO.SetActive(l_bActive);
				}
			}
			return _ContainerGO;
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}
	
	private GameObject OpenClone(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot,
									Vector3 a_Scale, bool a_bActive = true)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			Vector3 l_vPos				= a_Pos;
			Quaternion l_qRot			= a_Rot;
			Vector3 l_vScale			= a_Scale;
			bool l_bActive				= a_bActive;

			// Each call yields a new object appended to the key's list. Nothing is reused here.
			_ContainerGO = CreateClone(a_Name, a_Parent, a_Pos, a_Rot, a_Scale, a_bActive);
			
			if (_ContainerGO != null)
			{
				return _ContainerGO;
			}
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}

	private GameObject CreateGO(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot,
								Vector3 a_Scale, bool a_bActive)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			_ContainerGO = GetPrefab(a_Name, a_Parent, a_Pos, a_Rot,
											a_Scale, a_bActive);
			if (_ContainerGO == null)
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");
				}
				return null;
			}
			
			// AddGameObject refuses a duplicate name. On that path the object is still returned
			// but is not registered.
			AddGameObject(a_Name, _ContainerGO);
			
			return _ContainerGO;
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}
	
	private GameObject CreateClone(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot,
								Vector3 a_Scale, bool a_bActive)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			_ContainerGO = GetPrefab(a_Name, a_Parent, a_Pos, a_Rot,
											a_Scale, a_bActive);
			if (_ContainerGO == null)
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");
				}
				return null;
			}

			AddClone(a_Name, _ContainerGO);
			
			return _ContainerGO;
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}

	private GameObject GetPrefab(string a_Name, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot,
								Vector3 a_Scale, bool a_bActive)
	{
		if (!string.IsNullOrEmpty(a_Name))
		{
			// The returned object is renamed to a_Name, which is what every name-based lookup in
			// this class relies on.
			_ContainerGO = ResourceMgr.Instance.GetUIPrefab(a_Name);
			
			if (_ContainerGO != null)
			{
				_ContainerGO.name = a_Name;

				DataSet(_ContainerGO, a_Parent, a_Pos, a_Rot, a_Scale, a_bActive);

				// Runs after DataSet, so the object already has its parent and pose when the depth
				// manager is called with the chosen open or close.
				if (a_bActive == true)
				{
					TSingleton<CSUIDepthManager>.Instance.OpenUIDepth(_ContainerGO);
				}
				else
				{
					TSingleton<CSUIDepthManager>.Instance.CloseUIDepth(_ContainerGO);
				}
				return _ContainerGO;
			}
			else
			{
				if (CSUtils.IsDebug())
				{
					Debug.LogError("Exception Error : GameObject Is Null : [ " + a_Name + " ]");
				}
			}
			return null;
		}
		
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Exception Error : String Is Empty");
		}
		return null;
	}

	private void AddGameObject(string a_Name, GameObject a_Prefab)
	{
		// Keeps one object per name. A second Add under the same key is logged and ignored, so
		// Dictionary.Add never throws here.
		if (m_dicData.ContainsKey(a_Name))
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("The same key already exists : [ " + a_Name + " ]");
			}
			return;
		}
		m_dicData.Add(a_Name, a_Prefab);
	}

	private void AddClone(string a_Name, GameObject a_Prefab)
	{
		if (m_dicClone.ContainsKey(a_Name))
		{
			// Clones simply append. Duplicates under one key are the point of this registry.
			m_dicClone[a_Name].Add(a_Prefab);
		}
		else
		{
			l_ListGO = new List<GameObject>();
			l_ListGO.Add(a_Prefab);
			m_dicClone.Add(a_Name, l_ListGO);
		}
	}

	private void DataSet(GameObject a_Prefab, Transform a_Parent, Vector3 a_Pos, Quaternion a_Rot,
							Vector3 a_Scale, bool a_bActive)
	{
		// Setting parent first keeps the world pose. The local values written next then make the
		// final pose relative to a_Parent, or to the scene root when a_Parent is null.
		a_Prefab.transform.parent 			= a_Parent;
		a_Prefab.transform.localPosition	= a_Pos;
		a_Prefab.transform.localRotation 	= a_Rot;
		a_Prefab.transform.localScale 		= a_Scale;
		a_Prefab.SetActive(a_bActive);
	}
	#endregion CS2DAssetManager Function
}

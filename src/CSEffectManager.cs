/*
 * Loads UI effects through ResourceMgr and matches their draw order to the UIPanel above them. An
 * effect is named directly or picked by an integer index from a fixed table that Init fills. A
 * bare name gets the UIEffect folder prefixed, while a name containing '/' is used as the path
 * unchanged. After loading, the play methods place the object under an optional parent, and
 * OnUpdateRenderQueue and OnUpdateSortOrder attach a CSEffectRenderQ that receives the nearest
 * parent UIPanel or its sortingOrder. OnPlayOneShot skips the panel lookup and passes the fixed
 * maximum values instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class CSEffectManager : TSingleton<CSEffectManager>
{
	#region private variable
	/// <summary>
	/// Maps an effect index to its name. Only the indices written in Init resolve.
	/// </summary>
	private Dictionary<int, string> m_effectNameTemp			= new Dictionary<int, string>();

	// RenderQueue
	private int m_MaxRenderQueue								= 6000;
	
	// SortingLayer
	private int m_MaxSortOrder									= 50;
	#endregion private variable
	
	#region CSEffectManager Function
	protected override void Awake()
	{
		// If another CSEffectManager already exists, this object destroys itself; only the
		// surviving instance fills the table and is kept across scene loads.
		if (FindObjectsOfType(typeof(CSEffectManager)).Length > 1)
		{
			Destroy(gameObject);
		}
		else
		{
			Init();
			DontDestroyOnLoad(gameObject);
		}
	}
	
	private void Init()
	{
		m_effectNameTemp.Clear();

		m_effectNameTemp[201]	= "battle_icon_effect_001";
		m_effectNameTemp[202]	= "battle_icon_effect_002";
		m_effectNameTemp[203]	= "battle_icon_effect_003";
		m_effectNameTemp[204]	= "battle_icon_effect_004";
		
		m_effectNameTemp[205]	= "battle_icon_effect_005";
		m_effectNameTemp[206]	= "battle_icon_effect_006";
		m_effectNameTemp[207]	= "battle_icon_effect_007";
		m_effectNameTemp[208]	= "battle_icon_effect_008";
	}

	private GameObject GetEffect(int a_EffectIndex)
	{
		string l_EffectName = string.Empty;

		// An unknown index leaves the name empty. That name is still passed on to the string
		// overload, which builds a path from it instead of returning null early.
		if (m_effectNameTemp.ContainsKey(a_EffectIndex))
		{
			l_EffectName = m_effectNameTemp[a_EffectIndex];
		}

		return GetEffect(l_EffectName);
	}

	private GameObject GetEffect(string effectName)
	{
		StringBuilder path = new StringBuilder();

		path.Length = 0;
		path.Capacity = 0;

		// Example: "battle_icon_effect_001" becomes
		// "External/Effect/UIEffect/battle_icon_effect_001", while "Foo/Bar" is used as is.
		if (effectName.Contains("/") == false)
		{
			path.AppendFormat("{0}/{1}", "External/Effect/UIEffect", effectName);
		}
		else
		{
			path.Append(effectName);
		}
		// The result can be null, and every caller in this class checks for that before using the
		// object.
		return ResourceMgr.Instance.OnInstantiate<GameObject>(path.ToString());;
	}

	/// <summary>
	/// Plaies the UIE ffect.
	/// </summary>
	/// <returns>The UIE ffect.</returns>
	/// <param name="effectName">Effect name.</param>
	public GameObject PlayUIEffect(string effectName, Transform root)
	{
		// Parents the effect to root and multiplies its scale by one, so the loaded scale is kept.
		GameObject effectGameObject = PlayUIEffect(effectName, root, Vector3.zero, Vector3.one);
		return effectGameObject;
	}

	/// <summary>
	/// Plaies the UIE ffect.
	/// </summary>
	/// <returns>The UIE ffect.</returns>
	/// <param name="effectName">Effect name.</param>
	public GameObject PlayUIEffect(string effectName, Transform root, Vector3 pos, Vector3 scale)
	{
		GameObject effectGameObject = GetEffect(effectName);

		if( effectGameObject != null )
		{
			CSUIEffectContents component = effectGameObject.GetComponent<CSUIEffectContents>();
			if (component == null)
			{
				component = effectGameObject.AddComponent<CSUIEffectContents>();
			}

            component.SetStrName(effectGameObject.name);

			// With a root, the effect takes the root's layer and is placed at the root's origin,
			// so pos is ignored. Without a root, pos is applied as the local position.
			if (root != null)
			{
				effectGameObject.layer = root.gameObject.layer;
				effectGameObject.transform.parent = root;
				effectGameObject.transform.localPosition = Vector3.zero;
			}
			else
			{
				effectGameObject.transform.localPosition = pos;
			}
			
			// The scale is multiplied per axis, not replaced. For example, a loaded scale of
			// (2,2,1) times (0.5,0.5,1) gives (1,1,1).
			effectGameObject.transform.localScale = Vector3.Scale(effectGameObject.transform.localScale, scale);

			// RenderQueue
			OnUpdateRenderQueue(effectGameObject);
			
			// SortingLayer
			OnUpdateSortOrder(effectGameObject);
		}
		
		return effectGameObject;
	}
	
	
	
	public void PlayUIEffect(int a_EffectIndex, Vector3 a_vPos, Transform a_transRoot, bool a_bLeft, float a_fDestroyTime = -1f)
	{
		// The coroutine runs on this manager's object, so destroying that object stops any pending
		// run.
		StartCoroutine(PlayUIEffectCoroutine(a_EffectIndex, a_vPos, a_transRoot, a_bLeft, a_fDestroyTime));
	}
	
	
	private IEnumerator PlayUIEffectCoroutine(int a_EffectIndex, Vector3 a_vPos, Transform a_transRoot = null, bool a_bLeft = true, float a_fDestroyTime = -1f)
	{
		float DelayTime = 0f;
		float DestoryTime = 10f;
		bool Loop = true;
		
		if (DelayTime > 0)
		{
			yield return new WaitForSeconds(DelayTime);
		}
		
		GameObject EffectGameObject = GetEffect(a_EffectIndex);
		
		if (EffectGameObject != null)
		{
			CSUIEffectContents Effect = EffectGameObject.GetComponent<CSUIEffectContents>();
			if (Effect == null)
			{
				Effect = EffectGameObject.AddComponent<CSUIEffectContents>();
			}
            Effect.SetStrName(EffectGameObject.name);
			// Unlike the name-based overloads, this path also stores the table index on the
			// component.
			Effect.SetKeyValue(a_EffectIndex);
            
			if (a_transRoot != null)
			{
				EffectGameObject.layer = a_transRoot.gameObject.layer;
				EffectGameObject.transform.parent = a_transRoot;
				EffectGameObject.transform.localPosition = Vector3.zero;
			}
			else
			{
				EffectGameObject.transform.localPosition = a_vPos;
			}

			// Scales every axis uniformly by the device resolution ratio that CSUtilManager
			// supplies.
			EffectGameObject.transform.localScale = EffectGameObject.transform.localScale * TSingleton<CSUtilManager>.Instance.GetResolutionRatioDevice();
			
			if (Loop == false && a_fDestroyTime == -1f)
			{
				Destroy(EffectGameObject, DestoryTime);
			}
			
			// RenderQueue
			OnUpdateRenderQueue(EffectGameObject);

			// SortingLayer
			OnUpdateSortOrder(EffectGameObject);
		}
	}
	

	///-----------------------
	/// <summary> エフェクトの再生制御. </summary>
	/// <param name="a_EffectIndex">     エフェクト番号 </param>
	/// <param name="a_Pos">             再生位置 </param>
	/// <param name="a_TransRoot">       Transformの親 </param>
	///-----------------------
	public GameObject OnPlay(int a_EffectIndex, Vector3 a_Pos, Transform a_TransRoot = null)
	{
		GameObject l_GO = GetEffect(a_EffectIndex);

		if (l_GO != null)
		{
			// This overload updates only the render queue, while the name-based OnPlay also
			// updates the sort order.
			OnPlaySettings(l_GO, a_Pos, a_TransRoot);

			// RenderQueue
			OnUpdateRenderQueue(l_GO);
		}

		return l_GO;
	}

	
	///-----------------------
	/// <summary> エフェクトの再生制御. </summary>
	/// <param name="a_EffectName">      エフェクト名 </param>
	/// <param name="a_Pos">             再生位置 </param>
	/// <param name="a_TransRoot">       Transformの親 </param>
	///-----------------------
	public GameObject OnPlay(string a_EffectName, Vector3 a_Pos, Transform a_TransRoot = null)
	{
		GameObject l_GO = GetEffect(a_EffectName);
		
		if (l_GO != null)
		{
			OnPlaySettings(l_GO, a_Pos, a_TransRoot);
			
			// RenderQueue
			OnUpdateRenderQueue(l_GO);
			
			// SortingLayer
			OnUpdateSortOrder(l_GO);
		}
		
		return l_GO;
	}


	///-----------------------
	/// <summary>
	/// ワンショット再生用.
	/// </summary>
	/// <param name="a_EffectName"> エフェクト名 </param>
	/// <param name="a_Pos"> 再生位置 </param>
	/// <param name="a_TransRoot"> Transformの親 </param>
	///-----------------------
	public GameObject OnPlayOneShot(string a_EffectName, Vector3 a_Pos, Transform a_TransRoot = null)
	{
		GameObject l_GO = GetEffect(a_EffectName);
		
		if (l_GO != null)
		{
			OnPlaySettings(l_GO, a_Pos, a_TransRoot);

			// Uses the fixed maximum values instead of a parent panel's, so it does not need a
			// UIPanel above the effect.
			CSEffectRenderQ l_RenderQ = l_GO.GetComponent<CSEffectRenderQ>();
			if (l_RenderQ == null)
			{
				l_RenderQ = l_GO.AddComponent<CSEffectRenderQ>();
			}
			
			if (l_RenderQ != null)
			{
				l_RenderQ.OnUpdateRenderQueue(m_MaxRenderQueue);
				l_RenderQ.OnUpdateSortOrder(m_MaxSortOrder);
			}
		}
		
		return l_GO;
	}

	
	///--------------
	/// <summary> エフェクト再生設定. </summary>
	/// <param name="a_GO">         オブジェクト </param>
	/// <param name="a_Pos">        座標 </param>
	/// <param name="a_TransRoot">  親情報 </param>
	///--------------
	private void OnPlaySettings(GameObject a_GO, Vector3 a_Pos, Transform a_TransRoot = null)
	{
		if( a_GO != null )
		{
			// Keeps the effect's own layer when there is no parent. The parent is assigned even
			// when it is null, which places the effect at the scene root.
			a_GO.layer = (a_TransRoot != null) ? a_TransRoot.gameObject.layer : a_GO.layer;
			a_GO.transform.parent = a_TransRoot;
			a_GO.transform.localPosition = a_Pos;
			a_GO.transform.localRotation = Quaternion.identity;
		}
	}

	///--------------
	/// <summary> 親の描画順に合わせる. </summary>
	/// <param name="a_GO">     オブジェクト </param>
	///--------------
	public void OnUpdatePanel(GameObject a_GO)
	{
		// Lets callers run both draw-order updates again, for example after moving an effect under
		// a different panel.
		OnUpdateRenderQueue(a_GO);
		OnUpdateSortOrder(a_GO);

	}
	
	/// <summary>
	/// UIの描画順に合わせる.
	/// </summary>
	/// <param name="a_GO"> オブジェクト </param>
	private void OnUpdateRenderQueue(GameObject a_GO)
	{
		// GetComponentInParent also checks a_GO itself. If no UIPanel is found, nothing changes
		// and no component is added.
		UIPanel l_Panel = a_GO.GetComponentInParent<UIPanel>();
		if (l_Panel != null)
		{
			CSEffectRenderQ l_Component = a_GO.GetComponent<CSEffectRenderQ>();
			if (l_Component == null)
			{
				l_Component = a_GO.AddComponent<CSEffectRenderQ>();
			}
			if (l_Component != null)
			{
				l_Component.OnUpdateUIRenderQueue(l_Panel);
			}
		}
	}
	
	
	/// <summary>
	/// エフェクトのSortingLayerを親に合わせる.
	/// </summary>
	/// <param name="a_GO"> オブジェクト </param>
	private void OnUpdateSortOrder(GameObject a_GO)
	{
		UIPanel l_Panel = a_GO.GetComponentInParent<UIPanel>();
		if (l_Panel != null)
		{
			CSEffectRenderQ l_Component = a_GO.GetComponent<CSEffectRenderQ>();
			if (l_Component == null)
			{
				l_Component = a_GO.AddComponent<CSEffectRenderQ>();
			}
			if (l_Component != null)
			{
				// Passes only the panel's sortingOrder. The render queue is handled separately by
				// OnUpdateRenderQueue.
				l_Component.OnUpdateSortOrder(l_Panel.sortingOrder);
			}
		}
	}
	#endregion CSEffectManager Function
}

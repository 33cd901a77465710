/*
 * Stacks NGUI panels by rewriting their depth from a running counter, so each window opened later
 * is drawn above the earlier ones. OpenUIDepth collects every UIPanel under the opened object and
 * passes them to UpdateSaveDepth. That method offsets them by a per-name interval from
 * GetDepthInterval and advances the counter. The render-queue and sorting-order counters follow
 * the same save pattern, and the DestroySave methods move the counters back down. Reset restores
 * all three counters.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class CSUIDepthManager : TSingleton<CSUIDepthManager> 
{
	/// <summary>
	/// Each counter holds the next free value. Reset must restore these same initial values.
	/// </summary>
	private int m_SortOrder=0;
	private int m_Depth = 1;
	private int m_RenderQ = 3000;
	protected override void Awake()
	{
		if(FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public void Reset()
	{
		m_Depth = 1;
		m_RenderQ = 3000;
		m_SortOrder = 0;
	}
	public void OpenUIDepth(GameObject a_GO)
	{
		if(a_GO != null)
		{
			UIPanel[] panelArr = a_GO.GetComponentsInChildren<UIPanel>(true);
			if(panelArr.Length > 0)
			{
				// The interval comes from the opened root object's name, not from the names of its
				// panels.
				int interval = GetDepthInterval(a_GO.name);
				UpdateSaveDepth(panelArr,interval);
			}
		}
	}
	/// <summary>
	/// The first matching branch wins, and any name that is not listed returns 0. Two popup entries
	/// use Contains, so names that only contain those texts, such as a "(Clone)" suffixed name,
	/// also match. All the other entries must be exact matches.
	/// </summary>
	public int GetDepthInterval(string a_Name)
	{
		int interval = 0;
		if(string.Equals(a_Name, "g30_5"))
		{
			interval = 500;
		}
		
		else if(string.Equals(a_Name, "g5_10"))
		{
			interval = 500;
		}
		else if(string.Equals(a_Name, "c7_1"))//길드
		{
			interval = 2000;
		}
		else if(string.Equals(a_Name, "c7_7"))
		{
			interval = 2000;
		}
		else if(string.Equals(a_Name, "s1_1"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s1_3"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s1_4"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s1_5"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s1_6"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s1_7"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s1_8"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s1_9"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s1_10"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "g2_4"))
		{
			interval = -1000;
		} 
		else if(string.Equals(a_Name, "g2_7"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "g2_8"))
		{
			interval = 2000;
		}
		else if(string.Equals(a_Name, "g2_9"))
		{
			interval = 2000;
		}
		else if(string.Equals(a_Name, "g2_11"))
		{
			interval = 20000;
		}
		else if(string.Equals(a_Name, "g2_12"))
		{
			interval = 20000;
		}
		else if(string.Equals(a_Name, "g2_14"))
		{
			interval = 10000;
		}
		else if(string.Equals(a_Name, "g3_6"))
		{
			interval = 2000;
		}
		else if(string.Equals(a_Name, "s4_1"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s4_2"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s4_3"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s4_4"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s4_5"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "s4_6"))
		{
			interval = 1000;
		}
		else if(string.Equals(a_Name, "g12_2"))
		{
			interval = 2000;
		}
		else if(string.Equals(a_Name, "g23_5"))
		{
			interval = 2000;
		}
		else if(string.Equals(a_Name, "g14_2"))
		{			
			interval = 3000;
		}
		//팝업
		else if(a_Name.Contains("9999_1_popup"))
		{
			interval = 4000;
		}
		else if(a_Name.Contains("9999_2_popup"))
		{
			interval = 4000;
		}
		else if(string.Equals(a_Name, "9999_3_popup"))
		{
			interval = 4000;
		}
		else if(string.Equals(a_Name, "9999_4_popup"))
		{
			interval = 4000;
		}
		else if(string.Equals(a_Name, "viewcollider"))//충돌팝업
		{
			interval = 5000;
		}
		else if(string.Equals(a_Name, "0000_loading"))
		{
			interval = 5000;
		}
		else if(string.Equals(a_Name, "g27_4"))
		{
			interval = 2000;
		}

		return interval;
	}

	public void CloseUIDepth(GameObject a_GO)
	{
	}
	void UpdateSaveDepth(UIPanel[] a_PanelArr, int a_Interval)
	{
		UIPanel[] panelArr = a_PanelArr;
		
		if(panelArr.Length > 0)
		{
			int tempDepth = m_Depth;
			int firstDepth = panelArr[0].depth;
			int maxPanleSorting = 0;
			for(int i=0; i<panelArr.Length; i++)
			{
				// The offsets are measured from the first panel, so the internal order is kept.
				// For example, with m_Depth 1, interval 500 and depths 10, 12, 11, the new depths
				// are 501, 503, 502 and m_Depth becomes 4. The interval is not added to the
				// counter. A negative interval gives depths below it.
				int sorting = panelArr[i].depth - firstDepth;
				if(maxPanleSorting <= sorting)
				{
					maxPanleSorting = sorting;
				}
				panelArr[i].depth = a_Interval + tempDepth + sorting;
			}
			m_Depth = tempDepth + maxPanleSorting + 1;
		}
	}
	/// <summary>
	/// Each panel's queue start moves past its own draw calls. For example, with m_RenderQ 3000, a
	/// panel starting at 3000 with 2 draw calls becomes 3002, and the counter becomes 3003.
	/// </summary>
	void UpdateSaveRenderQ(UIPanel[] a_PanelArr)
	{
		int tempRenderQ = m_RenderQ;
		UIPanel[] panelArr = a_PanelArr;
		if(panelArr.Length > 0)
		{
			for(int i=0; i<panelArr.Length; i++)
			{
				int RenderQNum = panelArr[i].startingRenderQueue + panelArr[i].drawCalls.Count;
				if(tempRenderQ < RenderQNum)
				{
					tempRenderQ = RenderQNum;
				}
				panelArr[i].startingRenderQueue = RenderQNum;
			}
			m_RenderQ = tempRenderQ + 1;
		}
	}
	/// <summary>
	/// Keeps a running maximum, so sorting orders never decrease along the array. For example, with
	/// a counter of 0 and orders 2, 1, 3, the results are 2, 2, 3 and the counter becomes 3.
	/// </summary>
	void UpdateSaveSortOrder(UIPanel[] a_PanelArr)
	{
		
		UIPanel[] panelArr = a_PanelArr;
		if(panelArr.Length > 0)
		{
			int sortOrderNum = m_SortOrder;
			for(int i=0; i<panelArr.Length; i++)
			{
				if(sortOrderNum < panelArr[i].sortingOrder)
				{
					sortOrderNum = panelArr[i].sortingOrder;
				}
				panelArr[i].sortingOrder = sortOrderNum;
			}
			m_SortOrder = sortOrderNum;
		}	
	}
	/// <summary>
	/// If any given panel's name has a nonzero interval, the method returns and leaves the counter
	/// unchanged.
	/// </summary>
	private void DestroySaveDepth(UIPanel[] a_PanelArr)
	{
		for(int i = 0 ; i < a_PanelArr.Length; ++i)
		{
			long interval = GetDepthInterval(a_PanelArr[i].name);
			if(interval != 0)
				return;
		}

		// Panel names are compared with "(Clone)" stripped. Adding a panel more than once does not
		// change the maximum found below.
		List<UIPanel> uiList = new List<UIPanel>();
		for(int j = 0; j < UIPanel.list.Count; ++j )
		{
			for(int i = 0 ; i < a_PanelArr.Length; ++i)
			{
				if( UIPanel.list[j].name.Replace("(Clone)",string.Empty) != 
				   a_PanelArr[i].name.Replace("(Clone)",string.Empty))
				{
					uiList.Add(UIPanel.list[j]);
				}
			}


		}

		int maxDepth = 0;

		for(int j = 0; j < uiList.Count; ++j )
		{
			long interval = GetDepthInterval(uiList[j].name);
			if(interval != 0)
				continue;
			
			maxDepth = Mathf.Max(maxDepth,uiList[j].depth	);
		}


		// If no panels remain, maxDepth stays 0 and the counter goes back to 1.
		m_Depth = maxDepth + 1;
	}

	/// <summary>
	/// The counter can only decrease. It drops to the start of a panel whose end lies below the
	/// current value.
	/// </summary>
	void DestroySaveRenderQ(UIPanel[] a_PanelArr)
	{

		UIPanel[] panelArr = a_PanelArr;
		if(panelArr.Length > 0)
		{
			for(int i=0; i<panelArr.Length; i++)
			{
				int RenderQNum = panelArr[i].startingRenderQueue + panelArr[i].drawCalls.Count;
				if(m_RenderQ > RenderQNum)
				{
					m_RenderQ =  panelArr[i].startingRenderQueue;
				}
			}
		}
	}
	/// <summary>
	/// Lowers the counter to the smallest sorting order found that is below it.
	/// </summary>
	void DestroySaveSortOrder(UIPanel[] a_PanelArr)
	{
		UIPanel[] panelArr = a_PanelArr;
		if(panelArr.Length > 0)
		{
			for(int i=0; i<panelArr.Length; i++)
			{
				if(m_SortOrder > panelArr[i].sortingOrder)
				{
					m_SortOrder =  panelArr[i].sortingOrder;
				}
			}
		}
	}
}

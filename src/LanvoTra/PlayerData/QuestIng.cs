/*
 * Keeps the variables of one quest in progress. Batch updates are stored first through the base
 * class, then any pair that sets the quest end time above 0 refreshes the GUI quest list while the
 * map scene is shown.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class QuestIng : InventoryBase
	{	
		public QuestIng()
		{
		}
		
		public override void Update(long var, long Val, out bool IsNew)
		{	
			base.Update(var, Val, out IsNew);
		}
		
		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);					
			
			// Skipped until the initial download is done, so the first bulk load of quests
			// triggers no refreshes; each matching pair in a batch calls the refresh once.
			if( CSPlayer.Instance.IsDBDataDownLoaded == true )
			{
				for (int i = 0; i < DataList.Count; i++)
		        {
					VarDataPair VDP = (VarDataPair)DataList[i];
					if (VDP.Var == (long)VarName.DR_UserQuestIng_ENDTime)
					{
						if (CSPlayer.Instance.IsTitleScene == SceneName.SCN_Map && VDP.Value > 0)
						{
							// 퀘스트 리스트를 UPDATE 해줘....
							MelbeTra.GUIManager.Instance.RefreshQuestList();
						}
					}
				}
			}			
		}		
	}
}

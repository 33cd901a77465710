/*
 * Keeps one completed quest's variables in an InventoryBase; both update overrides forward to the
 * base class unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{	
	public class QuestCom : InventoryBase
	{	
		public QuestCom()
		{
		}
		
		public override void Update(long var, long Val, out bool IsNew)
		{	
			base.Update(var, Val, out IsNew);
		}
		
		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);					
		}		
	}
}

/*
 * Stores variable/value pairs exactly as InventoryBase does; both update overrides only forward to
 * the base class and add no behavior of their own.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	/// <summary>
	/// Users만 갖는 것 :: 중첩 불가능한 것들
	/// </summary>
	public class PlayerBuf : InventoryBase
	{
				
		public PlayerBuf()
		{
		}
				
		public override void  Update(long var, long Val, out bool IsNew)
		{				
			base.Update(var, Val, out IsNew);
		}		
		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);			
		}
	}
}

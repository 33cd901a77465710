/*
 * Keeps the variables of one troop position. After a batch update is stored, a positive
 * DR_TroopsPos_MOSorMMT value makes it read this position's kind and pass it to the GUI's
 * enemy-corps asset window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	public class TroopsPos : InventoryBase
	{		
		public TroopsPos()
		{
		}
		
		public override void Update(long var, long Val, out bool IsNew)
		{	
			base.Update(var, Val, out IsNew);
		}
		
		public override void UpdateDataPair(List<VarDataPair> DataList)
		{
			base.UpdateDataPair(DataList);					
			
			if( CSPlayer.Instance.IsDBDataDownLoaded == true )
			{
				for (int i = 0; i < DataList.Count; i++)
		        {
					VarDataPair VDP = (VarDataPair)DataList[i];
					if (VDP.Var == (long)VarName.DR_TroopsPos_MOSorMMT)
					{
						if (VDP.Value > 0)
						{
							long TPOS_Kind = 0;
							// Read after base.UpdateDataPair, so a kind sent in the same batch is
							// already seen; if no kind is stored, 0 is passed on.
							GetData((long)VarName.DR_TroopsPos_Kind, out TPOS_Kind);

							MelbeTra.GUIManager.Instance.UpdateAssetUI_5292_WIN_GoToWarEnemyCorps(TPOS_Kind);	
						}
					}
				}
			}
		}
	}
}

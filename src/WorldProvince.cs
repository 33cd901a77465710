/*
 * Holds inventory data for one province ID stored by CWorldMapDataMgr and read through GetData.
 * Both overrides only forward to InventoryBase.
 */
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

public class WorldProvince : InventoryBase
{

    public WorldProvince()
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
};

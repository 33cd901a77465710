/*
 * An inventory type whose constructor and both update overrides simply forward to InventoryBase,
 * so it behaves exactly like the base class.
 */
using System.Collections.Generic;
using LanvoTra.PlayerData;
using LanvoTra;

public class PriResource : InventoryBase
{
    public PriResource()
        : base()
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

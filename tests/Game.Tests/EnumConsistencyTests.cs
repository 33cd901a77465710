/*
 * Loads a two-row Item table with ITEM_TYPE values 50 and 110, adds item 9101 to a Commander, and
 * checks that the CAPE and Cape enum values and the cape control name all return that same item,
 * that 9101 can be sold and that 9102's type counts as a gem.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using Xunit;

// Every spelling of one equipment slot is compared with the same Item ITEM_TYPE value.
[Collection("game")]
public class EnumConsistencyTests
{
    [Fact]
    public void EquippedItemIsFoundByEverySpellingOfItsSlot()
    {
        T2Tables.Put("Item", "ID\tITEM_TYPE\n9101\t50\n9102\t110\n");
        var cmd = new Commander();
        bool isNew;
        cmd.AddNewItem(9101, out isNew);
        Assert.NotNull(cmd.GetItemByType(ItemType.CAPE));
        Assert.Same(cmd.GetItemByType(ItemType.CAPE), cmd.GetItemByType(ItemType.Cape));
        Assert.Same(cmd.GetItemByType(ItemType.CAPE), cmd.GetItemByEquipControlName("5554_PIC_Cape"));
        Assert.True(CSItemBasicInfo.Instance.IsAbleToSell(9101));
        Assert.True(CSItemBasicInfo.Instance.IsGem(CSItemBasicInfo.GetItemType(9102)));
    }
}

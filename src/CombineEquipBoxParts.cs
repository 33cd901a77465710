/// <summary>Item data keys read for the equip box: the item's index 22304 and its count 22310.</summary>
public enum CombineEquipBoxParts
{
    INDEX = 22304,
    COUNT = 22310,
}

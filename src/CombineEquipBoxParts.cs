/// <summary>Data keys of a combine slot in the equip box: index of the item and its count; plain values.</summary>
public enum CombineEquipBoxParts
{
    INDEX = 1,
    COUNT,
}

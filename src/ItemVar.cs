// Item data keys (see ItemComponent.DataKeyIC): item ID 22303, enchant 22305, transcend 22313, count 22310; the owner is not shown: a plain key of the item range.
public enum ItemVar
{
    ActiveCount = 22310,
    Exceed = 22313,
    Level = 22305,
    Owner = 22311,
    Type = 22303,
}

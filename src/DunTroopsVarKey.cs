// Plain values, except the owner's account (23654, read so by IsPlayer and the connector) and the troop object's
// ID (23653, DefineVarInt.TV_TO_CUR_ID: the troop object range).
public enum DunTroopsVarKey
{
    DunTObjBattleState,
    DunTObjDamageEffect,
    DunTObjDamageTroop,
    DunTObjDead,
    DunTObjectID = 23653,
    DunTObjShieldDamage = 5,
    OwnerAID = 23654,
}

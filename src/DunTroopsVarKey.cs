// Plain values, except the owner's account (23654, read so by IsPlayer and the connector).
public enum DunTroopsVarKey
{
    DunTObjBattleState,
    DunTObjDamageEffect,
    DunTObjDamageTroop,
    DunTObjDead,
    DunTObjectID,
    DunTObjShieldDamage,
    OwnerAID = 23654,
}

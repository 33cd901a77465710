// Plain values: the code shows no numbers.
public enum DunTroopsVarKey
{
    DunTObjBattleState,
    DunTObjDamageEffect,
    DunTObjDamageTroop,
    DunTObjDead,
    DunTObjectID,
    DunTObjShieldDamage,
    OwnerAID,
}

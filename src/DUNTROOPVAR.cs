// A dungeon troop object's chief: its owner's account (23654), as the dungeon units hold it.
public enum DUNTROOPVAR
{
    ChiefAID = 23654,
}

// Plain values, except a unit's player account (23654, as the dungeon units hold it).
public enum DefineVarInt
{
    TV_GUILD_MEMBER_MY_POINT,
    TV_TO_CUR_ID,
    TV_TO_CUR_NATIONID,
    TV_TO_CUR_PLAYER_IS_NPC,
    TV_TO_CUR_PLAYER_AID = 23654,
}

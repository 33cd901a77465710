// A dungeon troop object's keys (23651-23700; its player account 23654, as the dungeon units hold it) and a guild
// member's (24151-24200): free numbers of those ranges otherwise.
public enum DefineVarInt
{
    TV_GUILD_MEMBER_MY_POINT = 24187,
    TV_TO_CUR_ID = 23653,
    TV_TO_CUR_NATIONID = 23659,
    TV_TO_CUR_PLAYER_IS_NPC = 23666,
    TV_TO_CUR_PLAYER_AID = 23654,
}

// Plain values: the code shows no numbers.
public enum DefineVarInt
{
    TV_GUILD_MEMBER_MY_POINT,
    TV_TO_CUR_ID,
    TV_TO_CUR_NATIONID,
    TV_TO_CUR_PLAYER_AID,
    TV_TO_CUR_PLAYER_IS_NPC,
}

// The member's duty at 24153, where the map views read it too; the rest a plain value.
public enum ePLAYERDATA
{
    GUILDMEMBER_GWAR_FAIL_COUNT,
    GUILDMEMBER_RANK = 24153,
}

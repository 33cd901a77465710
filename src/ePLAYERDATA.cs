// The member's duty at 24153, where the map views read it too; the other a free number of the member range.
public enum ePLAYERDATA
{
    GUILDMEMBER_GWAR_FAIL_COUNT = 24178,
    GUILDMEMBER_RANK = 24153,
}

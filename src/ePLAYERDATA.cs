// Plain values: the code shows no numbers.
public enum ePLAYERDATA
{
    GUILDMEMBER_GWAR_FAIL_COUNT,
    GUILDMEMBER_RANK,
}

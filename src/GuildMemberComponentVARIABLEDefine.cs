// Plain values: the code shows no numbers.
public enum GuildMemberComponentVARIABLEDefine
{
    GM_CONTRIBUTION,
}

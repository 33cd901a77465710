// A guild member's contribution: 24157, the contribution store's currency.
public enum GuildMemberComponentVARIABLEDefine
{
    GM_CONTRIBUTION = 24157,
}

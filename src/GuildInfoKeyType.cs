// Guild data keys: the league and its rank (GUILD.CONST_GLD_RESULT_TYPE, CONST_GLD_GWAR_RANK), the war score 24117.
public enum GuildInfoKeyType
{
    GD_GWarPoint = 24111,
    GD_GWarResult = 24117,
    GD_GWarWeekPoint = 24112,
}

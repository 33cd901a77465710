// Plain values: the code shows no numbers.
public enum GuildInfoKeyType
{
    GD_GWarPoint,
    GD_GWarResult,
    GD_GWarWeekPoint,
}

public static class CBLogUtil
{
    /// <summary>Guild data keys: a free number of the guild range (24101-24150).</summary>
    public enum eCOLUMN_GUILD
    {
        cGUILD_CHAOBATTLE_ATTACK_COUNT = 24122,
    }
}

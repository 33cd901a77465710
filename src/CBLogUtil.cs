public static class CBLogUtil
{
    /// <summary>Guild data keys; the code shows no number for this one (plain unused value).</summary>
    public enum eCOLUMN_GUILD
    {
        cGUILD_CHAOBATTLE_ATTACK_COUNT = 24190,
    }
}

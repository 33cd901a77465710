public static class AppTextID
{
    /// <summary>Text IDs of the settings strings; the code shows no number (plain value).</summary>
    public enum CommonSetting
    {
        Setting = 3990000,
    }
}

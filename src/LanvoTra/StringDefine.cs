namespace LanvoTra
{
    // String-table IDs (StringManager.GetString_KR). The code shows none of these numbers; they
    // are plain distinct values. The troops window reads nmUI_5554_Disposition or the ID after it.
    public static class StringDefine
    {
        public const int nmUI_5554_DetailSkill = 1, nmUI_5554_Mix = 2, nmUI_5554_Training = 3, nmUI_5554_Disposition = 4,
            nmUI_5554_Grade = 6;
    }

    public enum STRING { UI_5554_Grade = StringDefine.nmUI_5554_Grade }
}

namespace LanvoTra
{
    // Variables of the command packets (popped from GlobalVar by their number, Var_N = N) and
    // quest IDs the tutorial checks; PVPTarget a battle var (a free number of the battle range). Numbers the code
    // does not show are plain, distinct values.
    public static class Quest
    {
        public const long Var_7 = 7, Var_8 = 8, Var_9 = 9, Var_10 = 10, Var_11 = 11, Var_12 = 12, Var_13 = 13,
            Var_14 = 14, Var_15 = 15, PVPTarget = 23019;

        public enum TutorialCQuestID
        {
            RequestNationInCSB = 1
        }
    }
}

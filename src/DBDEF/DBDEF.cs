namespace DBDEF
{
    // Plain values: the code shows no numbers.
    public enum DB_MODE
    {
        MODE_SHOPPING,
    }

    // Plain values: the code shows no numbers.
    public enum DungeonType
    {
        TYPE_RAID,
    }

    // Plain values: the code shows no numbers.
    public enum SERVER_BOSS_RAID_LEAVE
    {
        LEAVE_FILED,
    }

    // Plain values: the code shows no numbers.
    public enum SERVER_BOSS_RAID_TYPE
    {
        BSS_TYPE_RAID,
    }

    public static class CSVD_SPEQ
    {
        public enum Column
        {
            AN,
        }
    }
}

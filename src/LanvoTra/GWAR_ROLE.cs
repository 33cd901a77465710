namespace LanvoTra
{
    // Plain values: the code shows no numbers.
    public enum GWAR_ROLE
    {
        GWar_DeputyManager = 4,
        GWAR_ROLE_COMMANDER = 2,
        GWAR_ROLE_COMMON = 0,
        GWAR_ROLE_LEADER = 1,
        GWar_StaffManager = 3,
    }
}

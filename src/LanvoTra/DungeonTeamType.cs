namespace LanvoTra
{
    // Plain values: the code shows no numbers.
    public enum DungeonTeamType
    {
        DTT_Attack,
        DTT_Defence,
        DUNGEON_TEAM_AWAY,
        DUNGEON_TEAM_HOME,
        DUNGEON_TEAM_TYPE_LEFT,
        DUNGEON_TEAM_TYPE_RIGHT,
        DunTeam_Left,
        DunTeam_Right,
        eEnermyTeam,
        eMyTeam,
        MyTeam,
        RIGHT,
    }
}

namespace LanvoTra
{
    // A dungeon team's ID (data 23602). The left team is the player's side, the attacker and
    // the home team, drawn with the shield's plain sprite; the right team is the other side.
    // The code shows no numbers except a winner team type of 1 counting as the player's win.
    public enum DungeonTeamType
    {
        DUNGEON_TEAM_TYPE_LEFT = 1,
        DUNGEON_TEAM_TYPE_RIGHT = 2,
        DTT_Attack = 1, DUNGEON_TEAM_HOME = 1, DunTeam_Left = 1, eMyTeam = 1, MyTeam = 1,
        DTT_Defence = 2, DUNGEON_TEAM_AWAY = 2, DunTeam_Right = 2, eEnermyTeam = 2, RIGHT = 2,
    }
}

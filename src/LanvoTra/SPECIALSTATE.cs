namespace LanvoTra
{
    // The player's special state (the server sends it as a number, CSPlayer.OnChangedSpecialState).
    // Names the code spells several ways for one state share its number: the normal state, the
    // dungeon, the jewel dungeon, the battle and the guild agit (entered as GuildAgit, visited as
    // VISIT_GUILD_AGIT). The code shows no numbers; the
    // others are plain distinct values.
    public enum SPECIALSTATE
    {
        NONE = 0, None = 0, Normal = 0, NORMAL = 0, PLAYER_NORMAL = 0, SPECIALSTATE_NONE = 0, SST_NONE = 0,
        DEFAULT = 0, SS_General = 0,
        Dungeon = 1, DUNGEON = 1, SPECIALSTATE_DUNGEON = 1, SST_DUNGEON = 1, DUNGEON_RAID = 1,
        JewelDungeon = 2, JewelDun = 2, SST_JEWEL_DUNGEON = 2,
        BATTLE = 3, SPECIALSTATE_BATTLE = 3, BATTLESTART = 3,
        GuildAgit = 4, AGIT = 4,
        MINIGAME = 6, LOADING, WAITING, TOWN, TRAIN, WAR, VIEW, VISIT, TUTORIAL, TUTORIAL_OPENUI,
        EVENT_SCENE, STANDBYPVP, PERSONAL_SPACE, SKIP_DUNGEON, SKILLFORMATIONING, SPE_ACTIVESKILL, PTYPE_SOUL,
        PTYPE_INCARNATION, BRANCHES, BUWHAL, DEMONKEY, LIGOR, MYAGIT, INAGIT, VISIT_GUILD_AGIT = 4, GUILD_HOUSE,
        SS_GuildHomeTown, GUILDWAR, GUILDWAR_BATTLE, GBATTLE_READY, GUILD_CAPTURE_THE_WALL_WAR, C_WAR_FINALBATTLE,
        DUNGEON_PLAY, DUNGEON_MATCH, DUNGEON_REAVAL, DUNGEON_TRAINING, DUNGEON_BATTLE_SCROLL_VIEW,
        JEWEL_DUNGEON_NORMAL, SST_DUNGEON_GWAR, SPECIALSTATE_GWAR_PLAY, SPECIALSTATE_GWAR_STANDBY,
        SPECIALSTATE_GWAR_VIEWER, SPECIALSTATE_INVASION, SPECIALSTATE_REVOLT, SPECIALSTATE_TWAR_PLAY
    }
}

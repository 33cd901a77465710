// Special quest condition types (CSPlayer.CheckSpecialQuestComplete). Their numbers are not shown
// by the code; they are chosen clear of the types the code passes by number (10001-13029).
public enum SpecialQuestGubunKind
{
    KING_BUTTON_TIMING = 14001, INSCRIPTION, PRIVATE_DUNGEON_SELECT, COMMANDER_ON_BATTLEFIELD, COMPETE_START
}

public enum WorldSpecial { SpecialOpenContents_EnterProvince = 14101, SpecialOpenContents_EnterSecondGobi, PublicOffice }

// A ranked content whose settle times the server sends (CSRankManager). Plain values.
public enum SettleContentType { PK, COMPETE, PDUN, GUILDRAID, FLAGWAR, WEEK_FAME, WEEK_JUSTICE }

// The season state (global variable SEASON_STATE). Plain values.
public enum SEASON_STATE { CONTINENT = 1, BATTLE }

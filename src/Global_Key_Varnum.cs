// The help window's pages (5403): the values its question boxes pass (GUIManager.TooltipTable.cs, 1 to 14), in the order
// of the page titles (Onxxx_5403_LBL_Title) and of the pages' texts (Onxxx_5403_LBL_Desc).
public enum Global_Key_Varnum
{
    HelpWindowType_ArenaRankSystem = 1,
    HelpWindowType_CWarRankSystem = 2,
    HelpWindowType_HuntMonster = 3,
    HelpWindowType_Arena = 4,
    HelpWindowType_Hyogo = 5,
    HelpWindowType_ArenaRankSystem_PK = 6,
    HelpWindowType_DungeonOfCombat = 7,
    HelpWindowType_DuelTournament = 8,
    HelpWindowType_DuelTournamentGroup = 9,
    HelpWindowType_TournamentRankSystem = 10,
    HelpWindowType_TournamentRewardSystem = 11,
    HelpWindowType_TournamentRewardTime = 12,
    HelpWindowType_Kernelin = 13,
    HelpWindowType_ForceTournament = 14,
}

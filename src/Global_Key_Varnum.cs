// Plain values: the code shows no numbers.
public enum Global_Key_Varnum
{
    HelpWindowType_Arena,
    HelpWindowType_ArenaRankSystem,
    HelpWindowType_ArenaRankSystem_PK,
    HelpWindowType_CWarRankSystem,
    HelpWindowType_DuelTournament,
    HelpWindowType_DuelTournamentGroup,
    HelpWindowType_DungeonOfCombat,
    HelpWindowType_ForceTournament,
    HelpWindowType_HuntMonster,
    HelpWindowType_Hyogo,
    HelpWindowType_Kernelin,
    HelpWindowType_TournamentRankSystem,
    HelpWindowType_TournamentRewardSystem,
    HelpWindowType_TournamentRewardTime,
}

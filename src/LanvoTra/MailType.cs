namespace LanvoTra
{
    // Type of a mail (GMB_Type, kept as a number). The code shows no numbers: plain, distinct
    // values, System (the default) first.
    public enum MailType
    {
        System = 0, MT_Self, MT_REWARD_GRADE, AllianceFound, AllianceBattleWin, RancedBattleWin,
        StrategyMatchBattleWin, HorseRacingBattleEND, ShittingGameBattleEND, RList_CWarWinRate,
        Type_System_Advanture, Type_System_CampaignWin, Type_System_CampaignLose, Type_System_CampaignStart,
        Type_System_GirlStageUp, Type_System_GirlStageDown, Type_System_IllegaHeroCrush,
        Type_System_ReservationNotice
    }
}

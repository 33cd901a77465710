namespace LanvoTra
{
    // Job slots of the guild agit buildings. Each list has four consecutive slots from its base:
    // 100 the mine, 200 the workshop's decompose list, 300 its make list (as the agit code shows).
    // JOB_BASE and JOB_TYPE_HOMEBUILD are the castle's upgrade: job 1, as its upgrade button sends it.
    public enum JOB_TYPE
    {
        JOB_BASE = 1, JOB_TYPE_HOMEBUILD = 1,
        JOB_AGIT_DRILL = 100, JOB_MINE_IRON = 100, JOB_MINE_BLUESTONE = 103,
        JOB_TRAINING_CENTER = 200, JOB_WORKSHOP_SPEEDBOOST_IMMEDIATELY = 200,
        JOB_GUILD_LEARNING = 300, JOB_WORKSHOP_RANDEFFECT12 = 303
    }
}

// One reward tier of the rotation week event (a RotationWeekEvent table row): the rank range and
// what it pays.
public class RotationRewardEntry
{
    public long RankMin;
    public long RankMax;
    public long SilverMoney;
    public long Item1Id;
    public long Item1Count;
    public long Item2Id;
    public long Item2Count;
    public long Item3Id;
    public long Item3Count;
}

/*
 * Looks up a building's per-level wait time from CSV tables through a lazily created singleton,
 * reading the building's table file and column prefix from its BldBase row first.
 */
using LanvoTra;

public class CSBulidingCoolTime
{
    private static CSBulidingCoolTime instance;

    public static CSBulidingCoolTime Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSBulidingCoolTime();
            }
            return instance;
        }
    }

    /// <summary>지정 건물의 지정 레벨 대기시간을 갖고옴</summary>
    public long GetCoolTime(long BuildingID, int BuildingLV)
    {
        string FileName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_FILENAME", BuildingID);
        string ColName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_COLNAME", BuildingID) + "_GET_TIME";

        // The level is the row key in the per-building file and the column is the prefix plus
        // "_GET_TIME"; whatever GetCSVIntData returns for a missing entry is passed through
        // unchanged.
        long est_Cool_Time = CSVDataParser.Instance.GetCSVIntData(FileName, ColName, BuildingLV);
        return est_Cool_Time;
    }
}

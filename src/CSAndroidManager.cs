/// <summary>Android store side of gold charging: IsRequestChargeGold is true while a charge request is pending.</summary>
public class CSAndroidManager
{
    private static CSAndroidManager _instance;

    public static CSAndroidManager Instance
    {
        get { return _instance ?? (_instance = new CSAndroidManager()); }
    }

    public bool IsRequestChargeGold;
}

/// <summary>Keys of Resources/Configuration/SGConfiguration (GlobalConfig reads each by its name).</summary>
public enum Configuration
{
    EXEVER,
    SERVERTYPE,
    TESTSMARTUI,
    TAOBAO,
    RESOLUTION,
    STORETYPE,
    MOBAGE,
    EXTERNAL,
    STAGE,
    LOGINIP,
    LOGINPORT,
    APPVERSIONURL,
    NOTICEURL,
    HELPURL,
}

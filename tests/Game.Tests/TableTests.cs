using System.Collections.Generic;
using System.Reflection;
using LanvoTra;
using Xunit;

// The tables that ship in Resources/TxtData_Normal, loaded the way the title scene loads them.
[Collection("game")]
public class ShippedTableTests
{
    [Fact]
    public void ShippedTablesLoadAndTheirRulesAnswer()
    {
        GameScene.Player();
        var parser = T2Tables.Parser;
        // Init runs once per process; earlier tests may have replaced tables, so load the shipped ones again.
        typeof(CSVDataParser).GetField("IsInit", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(parser, false);
        parser.Init();

        var listed = (List<string>)typeof(CSVDataParser).GetField("tableName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(parser);
        Assert.NotEmpty(listed);
        Assert.All(listed, name => Assert.NotNull(parser.GetCSVTable(name)));

        // The message system answers a server's message number with its key, and the key's text.
        long num = parser.GetCSVIntData("MsgSystem", "MSGS_NUM", "SYS_LogIn_Discord");
        Assert.Equal("SYS_LogIn_Discord", parser.GetMSGS_ID(num));
        Assert.Equal("USERLOG_GaRoulette_GetLog", parser.GetMSGS_ID(834));
        Assert.Equal("The account or password is wrong.",
            StringManager.Instance.GetString_KR(parser.GetCSVData("MsgSystem", "MSGS_STRING", "SYS_LogIn_Discord")));

        // The enum list names the player's silver by its var number, both ways.
        Assert.Equal("FIN_PC_SILVER", parser.GetEnumStr(21021));
        Assert.Equal(21021, parser.GetEnum("FIN_PC_SILVER"));
    }
}

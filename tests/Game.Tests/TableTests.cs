using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LanvoTra;
using MelbeTra;
using UnityEngine;
using Xunit;

// The tables that ship in Resources/TxtData_Normal, loaded the way the title scene loads them.
[Collection("game")]
public class ShippedTableTests
{
    // Init runs once per process; earlier tests may have replaced tables, so the shipped ones are loaded again.
    static CSVDataParser LoadShipped()
    {
        var parser = T2Tables.Parser;
        typeof(CSVDataParser).GetField("IsInit", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(parser, false);
        parser.Init();
        return parser;
    }

    [Fact]
    public void ShippedTablesLoadAndTheirRulesAnswer()
    {
        GameScene.Player();
        var parser = LoadShipped();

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

    // A window's update (GUIManager.UpdateContentsControl) blanks a control that has neither a handler nor a
    // StringUI row: no control of a shipped view that shows a caption and that the update reaches is one.
    [Fact]
    public void NoCaptionIsBlankedByItsWindowsUpdate()
    {
        GameScene.Fresh();
        LoadShipped();
        StringManager.Instance.Init();
        var handlers = (IDictionary)typeof(GUIManager).GetField("SpecialControlHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GUIManager.Instance);
        var blanked = new List<string>();
        Action<Transform> walk = null;
        walk = container =>
        {
            for (int i = 0; i < container.childCount; i++)
            {
                var c = (BitControl)container.GetChild(i).GetComponent(typeof(BitControl));
                ScriptNameType t;
                if (c is BitGridGroup || c is BitTextureTable) continue;
                if (c is BitGroup) walk(c.transform);
                else if (c != null && !string.IsNullOrEmpty(c.BitControlText) && !handlers.Contains(c.name)
                    && string.IsNullOrEmpty(StringManager.Instance.GetStringFromUITable2(c.name, null, 0, 0, out t)))
                    blanked.Add(c.name);
            }
        };
        string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        foreach (var file in Directory.GetFiles(root, "*.prefab", SearchOption.AllDirectories).Where(f => File.ReadAllText(f).Contains("BitWindow")))
        {
            var go = (GameObject)Resources.Load(Path.ChangeExtension(Path.GetRelativePath(root, file), null).Replace('\\', '/'), typeof(GameObject));
            for (int i = 0; go != null && i < go.transform.childCount; i++)
                if (go.transform.GetChild(i).GetComponent(typeof(BitWindow)) != null) walk(go.transform.GetChild(i));
        }
        Assert.Empty(blanked);
    }
}

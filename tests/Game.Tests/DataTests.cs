/*
 * Supplies table data to tests and checks the table, sorting and player-data containers. T2Tables
 * writes a table's text to a temp file in UTF-16, loads it with CSVStream and deletes the file, so
 * the stream keeps its rows in memory. Put replaces an entry in CSVDataParser's private dictionary
 * by reflection, so game code that reads a table by name sees the test's rows. The test classes
 * check CSVStream lookups, the ordering done by SortTable, SortTable2 and StructSort,
 * MultiSortedDictionary, and how TradeManager and ItemComponent take var/value pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using LanvoTra;
using LanvoTra.PlayerData;
using Xunit;

// Tables for the tests. The game reads its tables from a prefab of text assets, which the engine
// stand-in cannot load, so each table is read from a file by CSVStream (the game's file loader)
// and handed to CSVDataParser's table list.
static class T2Tables
{
    public static CSVStream Load(string text)
    {
        // Written in UTF-16 for CSVStream to read; a failed load fails the calling test at once.
        string f = Path.GetTempFileName();
        File.WriteAllText(f, text, Encoding.Unicode);
        var s = new CSVStream();
        s.Init(f);
        Assert.True(s.Load());
        File.Delete(f);
        return s;
    }

    /// <summary>
    /// Test constructors read this only for its side effect of creating the parser.
    /// </summary>
    public static CSVDataParser Parser
    {
        get
        {
            // The first access runs Init, which fails without the table prefab; the instance stays.
            try { return CSVDataParser.Instance; } catch (NullReferenceException) { return CSVDataParser.Instance; }
        }
    }

    public static void Put(string name, string text)
    {
        // Replaces or adds the table under its name, so a later Put of the same name wins over an
        // earlier one.
        var d = (Dictionary<string, CSVStream>)typeof(CSVDataParser)
            .GetField("_dicCSVDataTable", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Parser);
        d[name] = Load(text);
    }
}

public class TableTests
{
    [Fact]
    public void TableFileIsReadByKeyAndColumn()
    {
        // The CRLF row end is handled; duplicate key 10 keeps its first row; "x" reads as 0; row
        // 12 lacks HP, so -1.
        var t = T2Tables.Load("ID\tNAME\tHP\n10\tSword\t35\r\n11\tAxe\tx\n10\tDup\t1\n12\tShort\n");
        Assert.Equal("Sword", t.GetStringData("10", "NAME"));   // first of a duplicated key kept
        Assert.Equal("10", t.GetStringData("10", "ID"));        // the key is column 0
        Assert.Equal(35, t.GetIntData("10", "HP"));
        Assert.Equal(0, t.GetIntData("11", "HP"));              // not a number
        Assert.Equal(-1, t.GetIntData("12", "HP"));             // short row
        Assert.Null(t.GetStringData("10", "NOPE"));
        Assert.Null(t.GetStringData("99", "NAME"));
        // Keys come back in file order, and RowCount counts distinct keys, 3, not the 4 data rows.
        Assert.Equal(new[] { "10", "11", "12" }, t.GetKeyList());
        Assert.Equal(3, t.RowCount);
    }

    [Fact]
    public void MissingOrEmptyFileFailsToLoad()
    {
        var s = new CSVStream();
        // A missing file and an empty temp file both fail to load; the same stream can be
        // re-initialised.
        s.Init(Path.Combine(Path.GetTempPath(), "t2-no-such-table.csv"));
        Assert.False(s.Load());
        string f = Path.GetTempFileName();
        s.Init(f);
        Assert.False(s.Load());
        File.Delete(f);
    }
}

public class SortTests
{
    /// <summary>
    /// Appends each row at the current row count, column 0, with its key as the sort value.
    /// </summary>
    static SortTable Table(params (string text, long key)[] rows)
    {
        var t = new SortTable();
        foreach (var r in rows)
            t.AddData(t.GetRowSize(), 0, r.text, 0, r.key, SortingDataType.SDT_Normal, true);
        return t;
    }

    static string Order(SortTable t)
    {
        var s = new StringBuilder();
        // Concatenates the column-0 text of every row in table order.
        for (int i = 0; i < t.GetRowSize(); i++) { SortingData d; t.GetData(i, 0, out d); s.Append(d.text); }
        return s.ToString();
    }

    [Fact]
    public void SortTableOrdersRowsByColumn()
    {
        var t = Table(("b", 2), ("c", 3), ("a", 1));
        t.Sort(0, SortComparerClass.SortType.INTType, true);
        Assert.Equal("abc", Order(t));
        t.Sort(0, SortComparerClass.SortType.INTType, false);
        Assert.Equal("cba", Order(t));
        // Without a direction the string sort keeps the last one used, descending, so the order
        // stays "cba".
        t.Sort(0, SortComparerClass.SortType.StringType);       // keeps the last direction
        Assert.Equal("cba", Order(t));
        t.Sort(0, SortComparerClass.SortType.StringType, true);
        Assert.Equal("abc", Order(t));
    }

    [Fact]
    public void SortTableAddsFindsAndDeletes()
    {
        var t = new SortTable();
        Assert.Equal(0, t.AddData(5, 3, "x", 0, 7, SortingDataType.SDT_Normal, true));   // appended at the next free row
        Assert.Equal(1, t.AddData(9, 0, "y", 0, 8, SortingDataType.SDT_Normal, true));
        int row, col;
        Assert.True(t.GetDataByKeyValue(out row, out col, 8));
        Assert.Equal(1, row);
        Assert.False(t.GetDataByKeyValue(out row, out col, 99));
        // Deleting row 0 shifts later rows up, so key 8 moves from row 1 to row 0.
        t.DeleteData(0);
        Assert.True(t.GetDataByKeyValue(out row, out col, 8));
        Assert.Equal(0, row);
        // ResetData empties the cell, which GetFirstEmptyData then finds; row 3 is out of range
        // and a negative row gives SDT_ERROR.
        Assert.True(t.ResetData(0, 0));
        Assert.True(t.GetFirstEmptyData(out row, out col));
        SortingData d;
        Assert.False(t.GetData(3, 0, out d));
        Assert.Equal(SortingDataType.SDT_ERROR, t.GetSortingDataType(-1, 0));
    }

    [Fact]
    public void SortTable2OrdersAndFillsRowsOfFixedWidth()
    {
        var t = new SortTable2();
        // Two columns per row: keys 5, 9, 1 fill (0,0), (0,1), (1,0), and VarName 10 belongs to
        // key 1 at (1,0).
        t.InitRowColumn(0, 2, false);
        foreach (long k in new long[] { 5, 9, 1 })
        {
            int row, col;
            t.GetAddableRowAndColumn(out row, out col);
            t.AddData(row, col, new SortingData2 { KeyValue = k, VarName = k * 10 });
        }
        Assert.Equal(2, t.GetRowSize());                        // 2 + 1 cells
        int r, c;
        Assert.True(t.GetDataByKeyName(out r, out c, 10));
        Assert.Equal((1, 0), (r, c));
        t.AddData(1, 1, new SortingData2 { KeyValue = 0 });
        // Whole rows are ordered by their column-0 key: rows (5,9) and (1,0) descending keep 5 in
        // the first cell.
        t.Sort(0, SortComparerClass.SortType.INTType, false);
        SortingData2 d;
        t.GetData(0, 0, out d);
        Assert.Equal(5, d.KeyValue);
    }

    [Fact]
    public void StructSortOrdersKey4ThenKey1ToKey3LargestFirst()
    {
        var s = new StructSort();
        s.AddData(1, 5, 0, 0, 0);
        s.AddData(2, 9, 0, 0, 0);
        s.AddData(3, 1, 0, 0, 1);   // Key4 decides first
        s.AddData(4, 5, 1, 0, 0);   // Key2 breaks the tie on Key1
        // Key4 wins first (id 3), then Key1 9 beats 5 (id 2), and Key2 1 breaks the Key1 tie of 5
        // (id 4 before 1).
        s.Sort(false, false, false);
        Assert.Equal(new long[] { 3, 2, 4, 1 }, Keys(s));
        s.Sort(true, true, false, true);
        Assert.Equal(new long[] { 1, 4, 2, 3 }, Keys(s));
        LongSortingData d;
        // Past the end GetData returns false and a null record.
        Assert.False(s.GetData(4, out d));
        Assert.Null(d);
    }

    static long[] Keys(StructSort s)
    {
        // Reads the KeyValue of each record in current order.
        var r = new long[s.GetSize()];
        for (int i = 0; i < r.Length; i++) { LongSortingData d; s.GetData(i, out d); r[i] = d.KeyValue; }
        return r;
    }

    [Fact]
    public void MultiSortedDictionaryKeepsKeysSortedAndValuesInOrder()
    {
        var m = new MultiSortedDictionary<long, string>();
        // Duplicate values are kept, and each key's values stay in the order they were added.
        m.Add(3, "c"); m.Add(1, "a"); m.Add(3, "d"); m.Add(3, "c");
        Assert.Equal(new long[] { 1, 3 }, new List<long>(m.keys));
        Assert.Equal(new[] { "c", "d", "c" }, m[3]);
        Assert.False(m.ContainsKey(2));
        // Indexing a missing key creates it with an empty list, which is why ContainsKey turns
        // true afterwards.
        Assert.Empty(m[2]);
        Assert.True(m.ContainsKey(2));
    }
}

[Collection("game")]
public class PlayerDataTests
{
    [Fact]
    public void TradeDataArrivesIntoTradeManager()
    {
        var parser = T2Tables.Parser;
        var tm = TradeManager.Instance;
        tm.ClearTrade();
        var c = new GameFeed();
        long trade = (long)PLAYERVAR_TYPE.INT_TRADEVARSTARTID;
        // Trade 501 is an item trade with start price 900; trade 502 is a commander trade.
        c.Cat(0, trade, 501, trade + 1, (long)TRADE_TYPE.ITEM, (long)VAR_TRADE.VAR_TRADE_ID, 501, Trade.TRADE_INIT_PRICE, 900);
        c.Cat(0, trade, 502, trade + 1, (long)TRADE_TYPE.COMMANDER, (long)VAR_TRADE.VAR_TRADE_ID, 502);
        // Item record 77, ID 4040, is attached under trade 501, so lookups by EID 77 find that
        // trade's item.
        c.Cat(0, trade, 501, (long)PLAYERVAR_TYPE.INT_ITEMVARSTARTID, 77, (long)VAR_ItemComponent.VAR_ITEM_ITEMID, 4040,
            (long)VAR_ItemComponent.VAR_ITEM_EID, 77);

        Assert.Equal(new List<long> { 501, 502 }, tm.GetTradeList());
        Assert.Equal(4040, tm.GetTradeItemOriginalID(501));
        Assert.Equal(-1, tm.GetTradeItemOriginalID(502));       // a commander trade has no item
        Assert.Equal(-1, tm.GetTradeCmdOriginalID(999));
        Assert.Same(tm.FindTradeItem(501), tm.GetItemInfoFromTradeByEID(77));
        Assert.Equal(900, tm.FindTrade(501).GetVarValue(Trade.TRADE_INIT_PRICE));
        Assert.Equal(1, tm.GetTradeTypeCount(TRADE_TYPE.COMMANDER));
        bool isNew;
        // Trade type 7 is unknown, so no trade is created.
        Assert.Null(tm.GetNewTrade(600, 7, out isNew));         // unknown trade type
        // An existing EID returns its trade and isNew is false.
        Assert.Same(tm.FindTrade(502), tm.GetNewTrade(502, 0, out isNew));
        Assert.False(isNew);
        // Cleared again because TradeManager is a shared singleton.
        tm.ClearTrade();
    }

    [Fact]
    public void ItemDataKeysAreReadAndKeepTheirPreviousValue()
    {
        var parser = T2Tables.Parser;
        var item = new ItemComponent();
        // A fresh item reports ErrorValue for its ID until data arrives.
        Assert.Equal(GlobalVar.ErrorValue, item.GetID());
        Assert.False(item.IsPackingItem());
        item.UpdateDataPair(new List<VarDataPair> {
            new VarDataPair { Var = GlobalVar.FIN_INV_ID, Value = 3 },
            new VarDataPair { Var = GlobalVar.FIN_INV_EID, Value = 55 },
            new VarDataPair { Var = GlobalVar.FIN_INV_EQUIP_WEAPON, Value = 1 } });
        Assert.Equal(3, item.GetID());
        Assert.Equal(55, item.GetEID());
        Assert.True(item.IsPackingItem());

        bool isNew;
        // The old-value slot sits _OLD_VAR_DIFF above the var; it keeps 3 after the ID is updated
        // to 7.
        item.UpdateVar(GlobalVar.FIN_INV_ID + InventoryBase._OLD_VAR_DIFF, 3, out isNew);
        item.Update(GlobalVar.FIN_INV_ID, 7, out isNew);
        Assert.Equal(7, item.GetID());
        Assert.Equal(3, item.GetVarValue(GlobalVar.FIN_INV_ID + InventoryBase._OLD_VAR_DIFF));
        long v;
        // PopData returns the value and removes it, so GetData then fails.
        Assert.True(item.PopData(GlobalVar.FIN_INV_ID, out v));
        Assert.Equal(7, v);
        Assert.False(item.GetData(GlobalVar.FIN_INV_ID, out v));
    }
}

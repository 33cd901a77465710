/*
 * Drives the game's item, bag, store and coupon code through the same entry points the network and
 * the UI use. Table rows are planted with T2Tables.Put, server data and answers come in through
 * the shared GameFeed, and the requests the game sends are captured as text lines by Sent. Windows
 * are built in code by Open so that click handlers can find their controls by name. Assertions
 * compare the captured lines in order: data slots first, then the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;
using UnityEngine;
using Xunit;

// Items, the bag, the stores and coupons: data and packets arrive the way the network delivers them,
// requests are read off a loopback socket, tables come from T2Tables.
[Collection("game")]
public class ItemStoreTests
{
    /// <summary>
    /// Static, so every test in the class uses one feed even though xUnit builds a new class
    /// instance for each test.
    /// </summary>
    static readonly GameFeed net = new GameFeed();

    public ItemStoreTests()
    {
        // Runs before each test, because xUnit constructs the class anew for every test case.
        GameScene.Fresh();
    }

    // The packets the game sends while `act` runs, as GameWire reads them.
    static List<string> Sent(Action act) { return GameWire.SentDuring(act); }

    // A window as its prefab holds it: a root, its BitWindow and the named controls.
    static BitWindow Open(string path, params (Type type, string name)[] controls)
    {
        // The window object gets one child per requested control, named as given, so
        // GetControlByType can find it by that name.
        var windowObject = new GameObject("SingleWindow");
        var window = windowObject.AddComponent<BitWindow>();
        foreach (var c in controls)
        {
            var o = new GameObject(c.name);
            o.AddComponent(c.type);
            o.transform.parent = windowObject.transform;
        }
        // The root is named by the GUI path and holds the window, which is the lookup key
        // FindGUIForm uses in the coupon test.
        var root = new GameObject(path);
        windowObject.transform.parent = root.transform;
        root.AddComponent<BitForm>();
        return GUIManager.Instance.AddGUIObjectWithoutUpdate(path, root);
    }

    /// <summary>
    /// Window paths are registered and looked up through this same mapping, so Open and FindGUIForm
    /// always agree on the key.
    /// </summary>
    static string Path(string p) { return UIPathInfo.Instance.GetGUIPath(p); }

    // Mileage and gold-bag prices are checked against the balance before the request goes out;
    // silver is not checked on the client.
    [Theory]
    [InlineData(StoreItemsInven.ShopType.Mileage, "ITEM_REQ_MILEAGE", 21218L, 40L, 1915L, true)]
    [InlineData(StoreItemsInven.ShopType.Mileage, "ITEM_REQ_MILEAGE", 21218L, 60L, 1915L, false)]
    [InlineData(StoreItemsInven.ShopType.CashBag, "ITEM_REQ_CASHPOINT", 21209L, 60L, 1985L, false)]
    [InlineData(StoreItemsInven.ShopType.Silver, "ITEM_REQ_SILVER", 21021L, 60L, 1913L, true)]
    public void BuyingAnItemSendsTheRequestOnlyWhenTheBalanceCoversIt(StoreItemsInven.ShopType shop, string col, long moneyVar, long price, long payType, bool sent)
    {
        // A one-row Item table: item 8801 with its price in the column that the chosen shop reads.
        T2Tables.Put("Item", "ITEM_ID\t" + col + "\n8801\t" + price + "\n");
        // The balance is 100, so for Mileage a price of 40 sends and 60 is refused, while Silver
        // at 60 still sends.
        net.Cat(0, (long)PLAYERVAR_TYPE.INT_PLAYERVARSTARTID, 0, (long)PLAYERVAR_TYPE.INT_PLAYERVARSTARTID, 0, moneyVar, 100);
        var got = Sent(() => GUIManager.Instance.GuiUtil.RequestBuyItem(8801, (long)shop, 0, 2));
        // Slot 18 carries payType from the case data, not the shop enum value that was passed in.
        var want = new List<string> { "data 17=8801", "data 18=" + payType, "data 19=0", "data 20=2", "cmd CG_BUYSHOPITEM_REQ" };
        // A refused purchase sends nothing at all, not even the command.
        Assert.Equal(sent ? want : new List<string>(), got);
    }

    [Fact]
    public void CashItemListPacketFillsTheCashAndContributeListsAndAsksForCashPointItems()
    {
        var b = new List<byte>();
        // Six ints in machine byte order; of the item values 501, 502 and 503, only 503, which is
        // paired with the EVENT flag, is expected in the contribute list.
        foreach (int v in new[] { 501, 0, 502, 999, 503, (int)StoreItemsInven.SHOP_CASHITEM_FLAG.EVENT }) b.AddRange(BitConverter.GetBytes(v));
        var got = Sent(() => net.Bin(323, b.ToArray()));
        Assert.Equal(new[] { 503 }, StoreItemsInven.Instance.GetList_Contribute().Select(c => c.itemOID));
        Assert.Equal(new List<string> { "cmd PCCOMMAND_CG_REQ_CASHPOINTITEM_BIN" }, got);
    }

    [Fact]
    public void CouponCodeTypedInTheCouponWindowIsSent()
    {
        var window = Open(Path("StartView/Prefabs/5609_WIN_Coupon"), (typeof(BitTextField), "5609_TXF_CouponIn"), (typeof(BitButton), "5609_BTN_Confirm"));
        var button = window.GetControlByType<BitButton>("5609_BTN_Confirm");
        window.GetControlByType<BitTextField>("5609_TXF_CouponIn").Text = "AB12CD";
        // The code is expected on a single ser line that starts with gc_UNI_COUPON and ends with
        // the typed text.
        var got = Sent(() => GUIManager.Instance.ButtonClicked_5609_BTN_Confirm(button));
        Assert.Single(got);
        Assert.StartsWith("ser gc_UNI_COUPON", got[0]);
        Assert.EndsWith("AB12CD", got[0]);
        window.GetControlByType<BitTextField>("5609_TXF_CouponIn").Text = "";
        // With the field emptied, the same click sends nothing.
        Assert.Empty(Sent(() => GUIManager.Instance.ButtonClicked_5609_BTN_Confirm(button)));
    }

    // The entry window closes on every answer; the coupon list closes on the first fail code only.
    [Theory]
    [InlineData((long)CouponResultLabelType.CRL_SUCCESS, true)]
    [InlineData((long)CouponResultLabelType.CRL_FAIL, false)]
    [InlineData((long)CouponResultLabelType.CRL_FAIL + 1, true)]
    [InlineData((long)CouponResultLabelType.CRL_ERROR, true)]
    public void CouponAnswerClosesTheCouponWindows(long code, bool listStays)
    {
        Open(Path("GUI/Utils/5584_WIN_Coupon"));
        Open(Path("StartView/Prefabs/5609_WIN_Coupon"));
        // For every case, 5584 is expected to be gone, and 5609 is expected to be gone only for
        // CRL_FAIL; CRL_FAIL + 1 and CRL_ERROR leave it open.
        net.Cmd(PacketCommandID.PCCOMMAND_GC_RECV_COUPON_ITEM, code);
        Assert.Null(GUIManager.Instance.FindGUIForm(Path("GUI/Utils/5584_WIN_Coupon")));
        Assert.Equal(listStays, GUIManager.Instance.FindGUIForm(Path("StartView/Prefabs/5609_WIN_Coupon")) != null);
    }

    [Fact]
    public void SortingTheBagDropsTheItemsAsksTheServerAndWaitsForItsAnswer()
    {
        var window = Open(Path(GUIPath.GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear), (typeof(BitButton), "5202_BTN_Sort"), (typeof(BitButton), "5202_BTN_Sell"), (typeof(BitTextureTable), "5202_TXT_Gear"));
        var button = window.GetControlByType<BitButton>("5202_BTN_Sort");
        // One item of type 10 is added to nation 1, so the bag has something for the sort to
        // clear.
        var nation = CSPlayer.Instance.GetPlayerInfo(0).AddNewNation(1);
        T2Tables.Put("Item", "ITEM_ID\tITEM_TYPE\n9101\t10\n");
        bool isNew;
        long index;
        nation.AddNewItem(9101, new List<VarDataPair>(), out isNew, out index);
        try
        {
            // Both clicks fall inside one capture, and only one request is expected.
            var got = Sent(() => { GUIManager.Instance.ButtonClicked_5202_BTN_Sort(button); GUIManager.Instance.ButtonClicked_5202_BTN_Sort(button); });
            Assert.Equal(new List<string> { "data 17=0", "cmd CHANGEINDEX" }, got);     // the second click waits for the answer
            // The local items are cleared at once, before the server answers.
            Assert.Empty(nation.m_ItemComponentData);
            Assert.False(button.Enabled);
            // A game object named after the cool-time timer exists while sorting is locked.
            Assert.NotNull(GameObject.Find("Timer_ArrangeItemCooTiem"));
            net.Cmd(PacketCommandID.PCCOMMAND_GC_CMD_SORT_ITEM_COMPLETE, 0);
            // After the complete answer, a click sends its two lines again.
            Assert.Equal(2, Sent(() => GUIManager.Instance.ButtonClicked_5202_BTN_Sort(button)).Count);
            GUIManager.Instance.ArrangeItemCoolTiem = DateTime.Now;
            GUIManager.Instance.Udpate_5202_BTN_Sort(0);                                 // the cool-time is over
            Assert.True(button.Enabled);
        }
        finally
        {
            // Clears the pending sort and the cool-time timer, then steps the engine once, so that
            // later tests in the game collection don't inherit them.
            net.Cmd(PacketCommandID.PCCOMMAND_GC_CMD_SORT_ITEM_COMPLETE, 0);
            SGTimer.CancelReserveFunctions("ArrangeItemCooTiem");
            Engine.Step(0.01f);
        }
    }

    // The gem upgrade sends item, index and target in the request slots the other requests use.
    [Fact]
    public void GemUpgradeRequestSendsItsArgumentsThenTheCommand()
    {
        var got = Sent(() => GUIManager.Instance.Request_Jewel_UpdateMyth(9102, 4, 9103));
        Assert.Equal(new List<string> { "data 17=9102", "data 18=4", "data 19=9103", "cmd C2S_REQ_PLYR_MYTH_ITEM_UPGRADE_R" }, got);
    }

    // The item-ID tooltip (5370) of a weapon type, which nobody owns: its max enchant is the type's limit in the table.
    [Fact]
    public void TheItemIdTooltipShowsTheMaxEnchantOfTheItemType()
    {
        // Item type 10 with an enchant limit of 12, the value the label is expected to end with.
        T2Tables.Put("Item", "ITEM_ID\tITEM_TYPE\tITEM_LIMIT_ENCHANT\n9301\t10\t12\n");
        var box = Open(Path("GUI/StoreUI/5375_WIN_CashStore"), (typeof(BitBox), "5375_BOX_Item")).GetControlByType<BitBox>("5375_BOX_Item");
        // The tooltip is opened for item 9301 alone, with no owned copy added.
        var tooltip = GUIManager.Instance.AddTooltip(box, "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo", 9301, 9301);
        Assert.EndsWith(": 12", tooltip.GetControlByType<BitLabel>("5370_LBL_EnchantCount").Text);
    }

    /// <summary>
    /// Cases sit on the edges: Equip takes 10 and 60 but not 70, Jewel takes 110 and 160 but not
    /// 170, Resource takes 2 and 70, Box takes 1, and All takes 170.
    /// </summary>
    [Theory]
    [InlineData(10L, BagTabViewController.BagTab.Equip, true)]
    [InlineData(60L, BagTabViewController.BagTab.Equip, true)]
    [InlineData(70L, BagTabViewController.BagTab.Equip, false)]
    [InlineData(1L, BagTabViewController.BagTab.Box, true)]
    [InlineData(2L, BagTabViewController.BagTab.Resource, true)]
    [InlineData(70L, BagTabViewController.BagTab.Resource, true)]
    [InlineData(110L, BagTabViewController.BagTab.Jewel, true)]
    [InlineData(160L, BagTabViewController.BagTab.Jewel, true)]
    [InlineData(170L, BagTabViewController.BagTab.Jewel, false)]
    [InlineData(170L, BagTabViewController.BagTab.All, true)]
    public void BagTabsFilterItemsByTheirItemType(long itemType, BagTabViewController.BagTab tab, bool inTab)
    {
        // Each case replaces the table with one row, so 9201's type is the case's itemType.
        T2Tables.Put("Item", "ITEM_ID\tITEM_TYPE\n9201\t" + itemType + "\n");
        Assert.Equal(inTab, BagTabViewController.Instance.IsItemInTab(9201, tab));
    }
}

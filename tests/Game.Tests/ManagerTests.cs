/*
 * Exercises the managers on objects built in the test itself. Files are written under Resources
 * beside the test binary, so ResourceMgr finds them by a path without extension. Most tests
 * destroy what they built with DestroyImmediate, since the collection shares one scene and a
 * leftover object could be found by type or name later. The grid tests share the Grid, Fill and
 * Cells helpers: one template cell, 10 by 20 units per cell, filled with keyed data items and read
 * back through the grid's child transforms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSEnum;
using UnityEngine;
using Xunit;

// The managers the game's screens go through: loading (ResourceMgr, SpriteFactory), prefab
// windows (UIPrefabManager), input routing (CSInputHandler), the reused lists (UIReuseGrid,
// UIReuseScrollView), grid rows (NGUIGridBuilder) and effect draw order (CSEffectRenderQ).
[Collection("game")]
public class ManagerTests
{
    // The engine stand-in reads Resources/<path>.<ext> beside the program.
    static void PutResource(string path, byte[] bytes)
    {
        // The Resources folder is created on first use, and the file name keeps its extension
        // here, unlike the paths given to Load.
        string f = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        Directory.CreateDirectory(Path.GetDirectoryName(f));
        File.WriteAllBytes(f, bytes);
    }

    static byte[] Png(int w, int h)
    {
        // Only the 16 lead bytes and the size fields are set. Width and height each go big-endian
        // into two bytes, so 64 gives b[18] = 0 and b[19] = 64, and the rest of the 33 bytes stay
        // zero.
        byte[] b = new byte[33];
        new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(b, 0);
        b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h;
        return b;
    }

    [Fact]
    public void ResourceMgrLoadsAFileUnderResources()
    {
        PutResource("T3Res/Table.txt", System.Text.Encoding.UTF8.GetBytes("a,b\n1,2"));
        // Load takes the path without its extension, and for a missing file it returns null rather
        // than throwing.
        TextAsset t = ResourceMgr.Instance.Load("T3Res/Table", typeof(TextAsset)) as TextAsset;
        Assert.Equal("a,b\n1,2", t.text);
        Assert.Null(ResourceMgr.Instance.Load("T3Res/Missing", typeof(TextAsset)));
    }

    [Fact]
    public void ImageOfSizeZeroTakesTheTexturesSizeAndFadesIn()
    {
        PutResource("T3Res/Logo.png", Png(64, 32));
        // A width and height of 0 make the image take the texture's own size, which the 64-pixel
        // width shows.
        GameObject go = ResourceMgr.Instance.Load_3DImange_FadeIn("T3Res/Logo", 0, 0, 0, 0, 0, 1f, 1f);
        Assert.Equal(64, go.GetComponent<CS3DImage>().m_texture.width);
        Material m = go.GetComponent<MeshRenderer>().material;
        // After five 0.1 s frames the alpha is only part way up; eight more frames bring it to
        // exactly 1.
        for (int i = 0; i < 5; i++) Engine.Step(0.1f);
        Assert.InRange(m.color.a, 0.2f, 0.8f);
        for (int i = 0; i < 8; i++) Engine.Step(0.1f);
        Assert.Equal(1f, m.color.a);
        UnityEngine.Object.DestroyImmediate(go);
    }

    [Fact]
    public void MissingPrefabsGiveNullNotAnObject()
    {
        Assert.Null(SpriteFactory.Instance.AllocSprite("NewSprite/T3_None"));
        Assert.Null(ResourceMgr.Instance.LoadInstantiateEffectObject("Effect/T3_None"));
        Assert.Null(ResourceMgr.Instance.LoadGUI("GUI/T3_None"));
    }

    [Fact]
    public void PrefabWindowThatCannotLoadIsNotKept()
    {
        // The prefab manager is given a root object carrying the NGUI_Root tag and an initialised
        // asset manager before UIOpen is called.
        GameObject root = new GameObject("NGUI_Root") { tag = "NGUI_Root" };
        TSingleton<CS2DAssetManager>.Instance.Init();
        UIPrefabManager ui = TSingleton<UIPrefabManager>.Instance;
        Assert.Null(ui.UIOpen("t3_none"));
        Assert.False(ui.IsUIManger("t3_none"));
        Assert.False(ui.IsUIActivate("t3_none"));
        // Close and delete on a name that never loaded must not throw.
        ui.UIClose("t3_none");
        ui.UIDelete("t3_none");
        Assert.Null(ui.GetUIManager("t3_none"));
        UnityEngine.Object.DestroyImmediate(root);
    }

    class Target : MonoBehaviour
    {
        public List<string> Calls = new List<string>();
        /// <summary>
        /// These handlers are private and are reached only through the method names passed to
        /// OnAddEvent.
        /// </summary>
        void OnPressIcon(GameObject go, long id) { Calls.Add("press " + go.name + " " + id); }
        void OnReleaseIcon(GameObject go, long id) { Calls.Add("release " + go.name + " " + id); }
    }

    [Fact]
    public void InputEventsReachTheNamedHandlerWithTheControlAndId()
    {
        Target target = new GameObject("target").AddComponent<Target>();
        GameObject icon = new GameObject("icon");
        CSTooltipManager tips = TSingleton<CSTooltipManager>.Instance;
        tips.OnAddEvent(42, icon, "OnPressIcon", INPUT.EVENT_TYPE.PRESS, target);
        tips.OnAddEvent(43, icon, "OnReleaseIcon", INPUT.EVENT_TYPE.RELEASE, target);
        // The press goes to the PRESS handler with id 42 and the release to the RELEASE handler
        // with id 43, while the click reaches neither.
        UICamera.Notify(icon, "OnPress", true);
        UICamera.Notify(icon, "OnPress", false);
        UICamera.Notify(icon, "OnClick", null);
        Assert.Equal(new[] { "press icon 42", "release icon 43" }, target.Calls);

        // After OnDelEvent the icon's events reach no handler, so the call count stays at 2.
        tips.OnDelEvent(icon);
        UICamera.Notify(icon, "OnPress", true);
        Assert.Equal(2, target.Calls.Count);
        UnityEngine.Object.DestroyImmediate(icon);
        UnityEngine.Object.DestroyImmediate(target.gameObject);
    }

    class Cell : UIReuseScrollViewCell
    {
        public IReuseCellData Data;
        /// <summary>
        /// Keeps the last data handed to the cell so the test can read its index and key.
        /// </summary>
        public override void UpdateData(IReuseCellData CellData) { Data = CellData; }
    }

    static UIReuseGrid Grid(int perLine)
    {
        UIReuseGrid grid = new GameObject("grid").AddComponent<UIReuseGrid>();
        grid.maxPerLine = perLine;
        grid.cellWidth = 10; grid.cellHeight = 20;
        // This single child is the template cell that the grid reuses for every item.
        new GameObject("cell").AddComponent<Cell>().transform.parent = grid.transform;
        return grid;
    }

    static void Fill(UIReuseGrid grid, params long[] keys)
    {
        // InitData runs only once per grid, and later fills only clear and re-add the items.
        if (!grid.IsInit())
            grid.InitData(null);
        grid.ClearItem(false);
        foreach (long k in keys)
        {
            UIReuseContentsData item = new UIReuseContentsData();
            item.SetKeyValue(k);
            // Items are added one by one, and UpdateAllCellData then hands every cell its data in
            // a single pass.
            grid.AddItem(item, false);
        }
        grid.UpdateAllCellData();
    }

    static List<Cell> Cells(UIReuseGrid grid)
    {
        List<Cell> cells = new List<Cell>();
        foreach (Transform t in grid.transform) cells.Add(t.GetComponent<Cell>());
        return cells;
    }

    [Fact]
    public void RefilledGridReusesItsCellsAndHidesTheRest()
    {
        UIReuseGrid grid = Grid(0);
        Fill(grid, 100, 200, 300);
        List<Cell> cells = Cells(grid);
        Assert.Equal(3, cells.Count);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i, cells[i].Data.Index);
            Assert.Equal((i + 1) * 100, ((UIReuseContentsData)cells[i].Data).KeyValue);
        }

        // Refilling with one key keeps the same three cell objects in the same order. The first
        // gets index 0 and key 7, and the other two are deactivated rather than destroyed.
        Fill(grid, 7);
        Assert.Equal(cells, Cells(grid));
        Assert.Equal(0, cells[0].Data.Index);
        Assert.Equal(7, ((UIReuseContentsData)cells[0].Data).KeyValue);
        Assert.True(cells[0].gameObject.activeSelf);
        Assert.False(cells[1].gameObject.activeSelf);
        Assert.False(cells[2].gameObject.activeSelf);
        UnityEngine.Object.DestroyImmediate(grid.gameObject);
    }

    /// <summary>
    /// With maxPerLine 0 the grid keeps one column, so index 4 sits 4 × 20 = 80 down. With 3 per
    /// line, index 4 is row 1, column 1 at (10, -20), and index 2 is row 0, column 2 at (20, 0).
    /// </summary>
    [Theory]
    [InlineData(0, 4, 0f, -80f)]
    [InlineData(3, 4, 10f, -20f)]
    [InlineData(3, 2, 20f, 0f)]
    public void GridPlacesRowIntoColumnsOfMaxPerLine(int perLine, int index, float x, float y)
    {
        UIReuseGrid grid = Grid(perLine);
        Fill(grid, 1, 2, 3, 4, 5);
        Vector3 p = Cells(grid)[index].transform.localPosition;
        Assert.Equal(x, p.x);
        Assert.Equal(y, p.y);
        UnityEngine.Object.DestroyImmediate(grid.gameObject);
    }

    [Fact]
    public void ScrollViewDragsTheListButNotAboveItsTopAndResets()
    {
        UIReuseScrollView view = new GameObject("view").AddComponent<UIReuseScrollView>();
        UIReuseGrid grid = Grid(0);
        grid.transform.parent = view.transform;
        grid.transform.localPosition = new Vector3(0, 5, 0);
        Fill(grid, 1, 2);
        GameObject cell = Cells(grid)[1].gameObject;
        UIReuseDragScrollView drag = cell.AddComponent<UIReuseDragScrollView>();
        // Dragging up 30 moves the grid from 5 to 35. Dragging down 100 would reach -65, but the
        // grid stops at its top position of 5.
        cell.SendMessage("OnDrag", new Vector2(0, 30));
        Assert.Equal(35f, grid.transform.localPosition.y);
        cell.SendMessage("OnDrag", new Vector2(0, -100));
        Assert.Equal(5f, grid.transform.localPosition.y);
        drag.enabled = false;
        // With the drag component disabled, a drag on the cell no longer moves the grid.
        cell.SendMessage("OnDrag", new Vector2(0, 30));
        Assert.Equal(5f, grid.transform.localPosition.y);
        // After a drag of 12 on the view, ResetPosition brings the grid back to 5.
        view.Drag(new Vector2(0, 12));
        view.ResetPosition();
        Assert.Equal(5f, grid.transform.localPosition.y);
        UnityEngine.Object.DestroyImmediate(view.gameObject);
    }

    class GridUI : UIManager2
    {
        public long Key = -1;
        protected override void OnDestroy() { }
        /// <summary>
        /// Records the key that the builder passes for the row.
        /// </summary>
        public override void UpdateGridControls(GameObject a_GO, NGUIGridBuilder a_GridBuilder, long a_KeyValue) { Key = a_KeyValue; }
    }

    [Fact]
    public void GridRowIndexTurnsIntoThatRowsKey()
    {
        GridUI ui = new GameObject("ui").AddComponent<GridUI>();
        GameObject gridGo = new GameObject("t3_Grid");
        gridGo.transform.parent = ui.transform;
        NGUIGridBuilder builder = gridGo.AddComponent<NGUIGridBuilder>();
        builder.SortDataList.Add(new LanvoTra.SortingData2 { KeyValue = 501 });
        builder.SortDataList.Add(new LanvoTra.SortingData2 { KeyValue = 502 });
        // Index 1 is looked up in the builder's sort list, so the handler receives 502; GetKeyList
        // returns the keys in list order.
        ui.UpdateGridByIndex("t3_Grid", 1);
        Assert.Equal(502, ui.Key);
        Assert.Equal(new List<long> { 501, 502 }, builder.GetKeyList());

        LanvoTra.SortingData2 none;
        // Indexes past either end give false, and with no row objects built, GetChild(0) is null.
        Assert.False(builder.GetSortData(2, out none));
        Assert.False(builder.GetSortData(-1, out none));
        Assert.Null(builder.GetChild(0));
        UnityEngine.Object.DestroyImmediate(ui.gameObject);
    }

    [Fact]
    public void EffectUnderAPanelDrawsAboveThePanelAtItsSortOrder()
    {
        UIPanel panel = new GameObject("panel").AddComponent<UIPanel>();
        // With the panel's render queue starting at 3100 and its sort order at 4, the effect's
        // renderer is moved to at least 3100 plus the panel's draw-call count and takes sort order
        // 4.
        panel.startingRenderQueue = 3100;
        panel.sortingOrder = 4;
        GameObject effect = new GameObject("effect");
        effect.transform.parent = panel.transform;
        GameObject part = new GameObject("part");
        part.transform.parent = effect.transform;
        MeshRenderer r = part.AddComponent<MeshRenderer>();
        r.sharedMaterial = new Material(Shader.Find("Particles/Additive"));

        TSingleton<CSEffectManager>.Instance.OnUpdatePanel(effect);
        Assert.True(r.material.renderQueue >= panel.startingRenderQueue + panel.drawCalls.Count);
        Assert.Equal(4, r.sortingOrder);
        UnityEngine.Object.DestroyImmediate(panel.gameObject);
    }

    [Theory]
    [InlineData('A', 65)]
    [InlineData('z', 0)]
    public void FontGivesIdZeroForACharacterItLacks(char c, int id)
    {
        CCFont font = ScriptableObject.CreateInstance<CCFont>();
        font.chars = new[] { new CCFont.Char { id = 65 }, new CCFont.Char { id = 66 } };
        // 'A' is 65 and is in the table; 'z' is 122 and is not, so the lookup returns an entry
        // with id 0.
        Assert.Equal(id, font[c].id);
    }
}

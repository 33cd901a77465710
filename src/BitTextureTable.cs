/*
 * Lays out a grid of cells as child BitGroup controls inside a scrollable container and keeps each
 * cell's data (icon path, key values and a SortingDataType state) in the SortTable held by
 * m_SortData. Callers add data through the AddData overloads or AddDataAnywhere, which turn a flat
 * index into row = index / ColumnCount and column = index % ColumnCount. ReMakeTable then walks
 * the SortTable rows, creating or repositioning a child group named "row x column" for each cell
 * through MakeChild, and trims surplus rows when height is not fixed. Mouse events from each
 * cell's BitBox are mapped back to coordinates by parsing the control's name, checked against the
 * Impossible, Selected and empty states, and passed on to GUIManager. Selection exists only as
 * each cell's SortingDataType, and the backgrounds are swapped to match it. Init sizes the
 * SortTable, so RowCount and ColumnCount must be set before Init and before any data is added.
 */
using Zenmelix.Unity.Gui;
using LanvoTra;
using MelbeTra;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Every cell has the same size, BackLabel_XSize by BackLabel_YSize, with scaled WGapSize and
/// HGapSize gaps around it, so a cell's position depends only on its row and column.
/// </summary>
public class BitTextureTable : BitContainerControl
{
    /// <summary>
    /// Read by GetToggleSelecting. NONE leaves the state unchanged and only forwards clicks. ONE
    /// deselects a selected cell when it is clicked again, and otherwise makes it the only selected
    /// cell. MULTIPLE flips each cell on its own. Toggle makes the clicked cell the only selected
    /// one and leaves an already selected cell as it is.
    /// </summary>
    public enum CSTxTable_SelectionMode
    {
        NONE,
        ONE,
        MULTIPLE,
        Toggle
    }

    /// <summary>
    /// Grid height in cells. When IsFixedHeight is false, AddData grows it by one row at a time and
    /// ReMakeTable shrinks it back to the number of SortTable rows.
    /// </summary>
    [SerializeField]
    protected int _rowCount;

    /// <summary>
    /// Divisor in every flat-index conversion (AddData, IndexToPoint), so it must be positive
    /// before any index-based call. A value of zero makes those integer divisions throw.
    /// </summary>
    [SerializeField]
    protected int _columnCount;

    /// <summary>
    /// When this is set, its BitDrawTexture's location and size define a second, smaller box in
    /// each new cell. Only that box raises hover events, while the full-cell box still takes the
    /// clicks.
    /// </summary>
    [SerializeField]
    public GameObject _DetectingOnlyDrawTexture;

    /// <summary>
    /// Stored for callers through LastFocusedRow and LastFocusedColumn. Nothing in this class reads
    /// either value.
    /// </summary>
    private int _lastFocusedrow;

    private int _lastFocusedcolumn;

    [SerializeField]
    private BitTextureTable.CSTxTable_SelectionMode _selectionMode;

    /// <summary>
    /// Cell width in unscaled units. Without a template, Init converts it once through GetXLength.
    /// With a template, Init replaces it with the template's own width.
    /// </summary>
    [SerializeField]
    protected int _backLabel_XSize = 50;

    [SerializeField]
    protected int _backLabel_YSize = 50;

    /// <summary>
    /// Inset of the click box and the default icon inside each cell. It is scaled on every use and
    /// subtracted twice from the cell size, once for each side.
    /// </summary>
    [SerializeField]
    protected int _itemBorder = 3;

    /// <summary>
    /// Init sets this to true on every first initialisation, so a false value stored in the
    /// inspector does not last past Init.
    /// </summary>
    [SerializeField]
    protected bool _alphaBlend = true;

    /// <summary>
    /// When true, clicks on cells without data can still lead to selection. When false, such clicks
    /// are dropped unless the player is dragging.
    /// </summary>
    [SerializeField]
    private bool _isEmptySelectFlag;

    /// <summary>
    /// Image that ResetData puts back on a cell's default icon after the cell's data has been
    /// cleared.
    /// </summary>
    [SerializeField]
    protected Texture2D _normalIconImage;

    /// <summary>
    /// Both margins stay zero unless IsFixedHeight is false, in which case Init sets each to 3.
    /// They are added to every cell position but not to the total view size.
    /// </summary>
    protected int LeftMargin;

    protected int TopMargin;

    /// <summary>
    /// At -1 the limit is off. At zero or more, AddDataToControl marks each cell whose flat index
    /// is at or past this value as Impossible. For example, with ColumnCount 4 and PossibleCount 6,
    /// cell (1,2) has index 6 and becomes Impossible.
    /// </summary>
    private int _possibleCount = -1;

    /// <summary>
    /// Init overwrites this: it becomes false when a template is assigned and true when none is. So
    /// the stored value only matters before Init.
    /// </summary>
    [SerializeField]
    private bool _isUseDefaultIcon = true;

    /// <summary>
    /// When true, rows never grow, and MakeChild refuses to build rows at or past RowCount. It also
    /// decides whether ClearData calls Clear or Reset on the SortTable.
    /// </summary>
    [SerializeField]
    protected bool IsFixedHeight = true;

    /// <summary>
    /// Gap in unscaled units, placed before the first column and after each column. It is scaled
    /// through GetXLength every time it is used. HGapSize does the same for rows.
    /// </summary>
    public float WGapSize;

    public float HGapSize;

    /// <summary>
    /// Prefab copied once for each new cell in MakeChild. Its own size becomes the cell size, and
    /// ReMakeTable hides and disables the prefab itself.
    /// </summary>
    [SerializeField]
    private GameObject _ChildTemplateGroup;

    /// <summary>
    /// Holds every cell's data in rows. AddDataToControl reads m_RowList from it directly, so its
    /// row count decides how many rows are built.
    /// </summary>
    private SortTable m_SortData = new SortTable();

    protected int _nameLabelXIndent = 8;

    protected int _nameLabelYIndent = 30;

    /// <summary>
    /// When false, AddDataToControl clears the hover background of each cell after MakeChild has
    /// set it.
    /// </summary>
    [SerializeField]
    protected bool EnableMouseHover = true;

    /// <summary>
    /// Passed as VarName on every AddData call, so it must be set before adding data that needs it.
    /// </summary>
    private long _keyVarName;

    /// <summary>
    /// Background textures for the cell states. Each cell's normal and hover backgrounds are
    /// switched among Normalbg, Hoverbg, Selectedbg, HoverSelectedbg and Impossiblebg as its state
    /// changes.
    /// </summary>
    public Texture2D Normalbg;

    public Texture2D Hoverbg;

    public Texture2D Selectedbg;

    public Texture2D Impossiblebg;

    public Texture2D HoverSelectedbg;

    public override string GetTypeName()
    {
        return "Label";
    }

    public bool AlphaBlend
    {
        get
        {
            return this._alphaBlend;
        }
        set
        {
            this._alphaBlend = value;
        }
    }

    public int RowCount
    {
        get
        {
            return this._rowCount;
        }
        set
        {
            this._rowCount = value;
        }
    }

    public int ColumnCount
    {
        get
        {
            return this._columnCount;
        }
        set
        {
            this._columnCount = value;
        }
    }

    public int PossibleCount
    {
        get
        {
            return this._possibleCount;
        }
        set
        {
            this._possibleCount = value;
        }
    }

    public int BackLabel_XSize
    {
        get
        {
            return this._backLabel_XSize;
        }
        set
        {
            this._backLabel_XSize = value;
        }
    }

    public int BackLabel_YSize
    {
        get
        {
            return this._backLabel_YSize;
        }
        set
        {
            this._backLabel_YSize = value;
        }
    }

    public int ItemBorder
    {
        get
        {
            return this._itemBorder;
        }
        set
        {
            this._itemBorder = value;
        }
    }

    public int LastFocusedRow
    {
        get
        {
            return this._lastFocusedrow;
        }
        set
        {
            this._lastFocusedrow = value;
        }
    }

    public int LastFocusedColumn
    {
        get
        {
            return this._lastFocusedcolumn;
        }
        set
        {
            this._lastFocusedcolumn = value;
        }
    }

    public bool IsUseDefaultIcon
    {
        get
        {
            return this._isUseDefaultIcon;
        }
        set
        {
            this._isUseDefaultIcon = value;
        }
    }

    public bool IsEmptySelectFlag
    {
        get
        {
            return this._isEmptySelectFlag;
        }
        set
        {
            this._isEmptySelectFlag = value;
        }
    }

    public Texture2D NormalIconImage
    {
        get
        {
            return this._normalIconImage;
        }
        set
        {
            this._normalIconImage = value;
        }
    }

    public string Text
    {
        get
        {
            return base.Content.text;
        }
        set
        {
            base.Content.text = value;
        }
    }

    /// <summary>
    /// The as-cast gives null when the content image is some other kind of Texture, not a
    /// Texture2D.
    /// </summary>
    public Texture2D Image
    {
        get
        {
            return base.Content.image as Texture2D;
        }
        set
        {
            base.Content.image = value;
        }
    }

    /// <summary>
    /// The group takes the table's Position, so children are drawn in coordinates relative to the
    /// table's corner. EndGroup must stay paired with BeginGroup.
    /// </summary>
    public override void DoDraw()
    {
        if (base.Style != null)
        {
            GUI.BeginGroup(base.Position, base.Content);
        }
        else
        {
            GUI.BeginGroup(base.Position, base.Content);
        }
        this.DrawChildren();
        GUI.EndGroup();
    }

    /// <summary>
    /// Reads the component from _ChildTemplateGroup, so a template must be assigned. Only the
    /// template is affected; the cell copies made from it are not.
    /// </summary>
    public void SetChildTemplateGroupVisible(bool isVisible)
    {
        BitGroup bitGroup = (BitGroup)this._ChildTemplateGroup.GetComponent(typeof(BitGroup));
        if (bitGroup != null)
        {
            bitGroup.Visible = isVisible;
        }
    }

    /// <summary>
    /// The body runs only while base.IsInit is false. It sets margins, sizes the SortTable and
    /// settles the cell size before base.Init runs.
    /// </summary>
    public override void Init()
    {
        if (!base.IsInit)
        {
            this.AlphaBlend = true;
            base.IsScrollView = true;
            if (!this.IsFixedHeight)
            {
                this.LeftMargin = 3;
                this.TopMargin = 3;
            }
            // The SortTable takes the current grid dimensions here. Rows added later in non-fixed
            // mode reach it through UpdateRowCount.
            this.m_SortData.Init(this.RowCount, this.ColumnCount);
            if (this._ChildTemplateGroup != null)
            {
                // The template is initialised first, so its Position holds the size that every
                // cell then uses.
                BitGroup bitGroup = (BitGroup)this._ChildTemplateGroup.GetComponent(typeof(BitGroup));
                if (bitGroup != null)
                {
                    bitGroup.Init();
                    this.BackLabel_XSize = (int)bitGroup.Position.width;
                    this.BackLabel_YSize = (int)bitGroup.Position.height;
                }
                this.IsUseDefaultIcon = false;
            }
            else
            {
                // Converted once here. Later geometry uses these values as they stand, while
                // ItemBorder and the gaps are converted each time they are used.
                this.BackLabel_XSize = (int)MainScreenController.GetXLength((float)this.BackLabel_XSize);
                this.BackLabel_YSize = (int)MainScreenController.GetYLength((float)this.BackLabel_YSize);
                this.IsUseDefaultIcon = true;
            }
            base.Init();
        }
    }

    public void Reset()
    {
    }

    /// <summary>
    /// With a scaled gap of 5, a cell width of 50 and LeftMargin 0, column 2 sits at 5 + (50 + 5) *
    /// 2 = 115. Rows are computed the same way.
    /// </summary>
    protected void GetGroupLocation(int row, int column, out float XPos, out float YPos)
    {
        XPos = (float)(this.GetTotalColumnWidth(column) + this.LeftMargin);
        YPos = (float)(this.GetTotalRowHeight(row) + this.TopMargin);
    }

    /// <summary>
    /// Ignores row and column, since every cell shares one size.
    /// </summary>
    protected void GetGroupSize(int row, int column, out float gwidth, out float gheight)
    {
        gwidth = (float)this.BackLabel_XSize;
        gheight = (float)this.BackLabel_YSize;
    }

    /// <summary>
    /// With a cell 50 wide and a border that scales to 3, the child is 50 - 3 * 2 = 44 wide.
    /// </summary>
    protected void GetChildViewSize(int row, int column, out float child_width, out float child_height)
    {
        float num;
        float num2;
        this.GetGroupSize(row, column, out num, out num2);
        child_width = num - MainScreenController.GetXLength((float)this.ItemBorder) * 2f;
        child_height = num2 - MainScreenController.GetYLength((float)this.ItemBorder) * 2f;
    }

    /// <summary>
    /// Relative to the cell group, not the table, so this is the same for every cell.
    /// </summary>
    protected void GetChildViewLocation(int row, int column, out float XPos, out float YPos)
    {
        XPos = MainScreenController.GetXLength((float)this.ItemBorder);
        YPos = MainScreenController.GetYLength((float)this.ItemBorder);
    }

    /// <summary>
    /// Virtual so that subclasses can change the icon's size. The default matches the click box
    /// inside the border.
    /// </summary>
    protected virtual void GetIconSize(int row, int column, out float iconWidth, out float iconHeight)
    {
        float num;
        float num2;
        this.GetGroupSize(row, column, out num, out num2);
        iconWidth = num - MainScreenController.GetXLength((float)this.ItemBorder) * 2f;
        iconHeight = num2 - MainScreenController.GetYLength((float)this.ItemBorder) * 2f;
    }

    protected virtual void GetIconLabelLocation(int row, int column, out float iconXPos, out float iconYPos)
    {
        iconXPos = MainScreenController.GetXLength((float)this.ItemBorder);
        iconYPos = MainScreenController.GetYLength((float)this.ItemBorder);
    }

    /// <summary>
    /// Returns -1 when the table has no rows.
    /// </summary>
    public int GetLastRow()
    {
        return this.RowCount - 1;
    }

    /// <summary>
    /// A fixed-height table calls Clear on the SortTable, and a growing table calls Reset.
    /// </summary>
    protected void ClearData()
    {
        if (this.IsFixedHeight)
        {
            this.m_SortData.Clear();
        }
        else
        {
            this.m_SortData.Reset();
        }
    }

    public long IntKeyVarName
    {
        get
        {
            return this._keyVarName;
        }
        set
        {
            this._keyVarName = value;
        }
    }

    /// <summary>
    /// Maps the flat index to a cell; with ColumnCount 4, index 9 is row 2, column 1. The result of
    /// SortTable.AddData is returned unchanged.
    /// </summary>
    public int AddData(int index, string iconPath, long KeyValue, SortingDataType stype = SortingDataType.SDT_Normal, bool generate_widget = true)
    {
        int row = index / this.ColumnCount;
        int column = index % this.ColumnCount;
        // Grows by exactly one row. In non-fixed mode, indices should therefore arrive in order,
        // so that each new row is at most one past the current last row.
        if (!this.IsFixedHeight && row >= this.RowCount)
        {
            this.RowCount++;
            this.m_SortData.UpdateRowCount(this.RowCount);
        }
        return this.m_SortData.AddData(row, column, iconPath, this.IntKeyVarName, KeyValue, stype, generate_widget);
    }

    /// <summary>
    /// Converts the flat index the same way as the first overload and then hands over to the
    /// row-and-column overload.
    /// </summary>
    public int AddData(int index, string iconPath, long KeyValue, long par3, long par4 = 0, long par5 = 0, SortingDataType stype = SortingDataType.SDT_Normal, bool IsHavingData = true)
    {
        int row = index / this.ColumnCount;
        int column = index % this.ColumnCount;
        return this.AddData(row, column, iconPath, KeyValue, par3, par4, par5, stype, IsHavingData);
    }

    /// <summary>
    /// Growth is checked before range. A non-fixed table can therefore accept a row one past its
    /// end, but a column at or past ColumnCount, or any negative value, returns NonSelectedValue
    /// cast to int.
    /// </summary>
    public int AddData(int row, int column, string iconPath, long KeyValue, long par3, long par4, long par5, SortingDataType stype, bool IsHavingData)
    {
        if (!this.IsFixedHeight && row >= this.RowCount)
        {
            this.RowCount++;
            this.m_SortData.UpdateRowCount(this.RowCount);
        }
        if (!this.IsValidIndex(row, column))
        {
            return (int)GlobalVar.NonSelectedValue;
        }
        return this.m_SortData.AddData(row, column, iconPath, this.IntKeyVarName, KeyValue, par3, par4, par5, stype, IsHavingData);
    }

    protected bool GetFirstEmptyChild(out int row, out int column)
    {
        return this.m_SortData.GetFirstEmptyData(out row, out column);
    }

    /// <summary>
    /// Fills the first cell the SortTable reports as empty. par1 is passed where the other
    /// overloads pass IntKeyVarName, and par2 becomes the key value. Returns false only when no
    /// empty cell exists; the result of SortTable.AddData is not checked.
    /// </summary>
    public bool AddDataAnywhere(string strdata, long par1, long par2)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("AddDataAnywhere " + par1 + " " + par2);
        }
        int num;
        int num2;
        bool firstEmptyChild = this.GetFirstEmptyChild(out num, out num2);
        if (!firstEmptyChild)
        {
            return false;
        }
        this.m_SortData.AddData(num, num2, strdata, par1, par2, SortingDataType.SDT_Normal, true);
        if (this.IsUseDefaultIcon)
        {
            // The icon is loaded here only if the cell already has a child and default icons are
            // in use. Otherwise the image appears when ReMakeTable rebuilds the cells.
            BitDrawTexture iconChild = this.GetIconChild(num, num2);
            if (iconChild != null)
            {
                iconChild.Image = ImgFactory.LoadImage("Img/" + strdata);
                iconChild.AlphaBlend = this.AlphaBlend;
                iconChild.DrawOrderInWindow = GUIDepth.Top;
            }
            if (CSUtils.IsDebug())
            {
                Debug.Log(string.Concat(new string[]
                {
                    "AddDataAnywhere is succeeded . row : ",
                    num.ToString(),
                    " column : ",
                    num2.ToString()
                }));
            }
        }
        return true;
    }

    /// <summary>
    /// True only when 0 &lt;= row &lt; RowCount and 0 &lt;= column &lt; ColumnCount.
    /// </summary>
    protected bool IsValidIndex(int row, int column)
    {
        return row < this.RowCount && column < this.ColumnCount && row >= 0 && column >= 0;
    }

    /// <summary>
    /// Resets each cell's data and icon image but keeps the child groups, then clears the
    /// SortTable. It is virtual so that subclasses can add their own cleanup.
    /// </summary>
    public virtual void InitDataWithoutDelete()
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                this.ResetData(i, j);
            }
        }
        this.ClearData();
    }

    /// <summary>
    /// Same steps as InitDataWithoutDelete, but this one cannot be overridden.
    /// </summary>
    public void ResetImageDataAll()
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                this.ResetData(i, j);
            }
        }
        this.ClearData();
    }

    /// <summary>
    /// Returns false for out-of-range cells or when the SortTable refuses the reset. The icon goes
    /// back to NormalIconImage only after the data reset succeeds.
    /// </summary>
    public virtual bool ResetData(int row, int column)
    {
        if (!this.IsValidIndex(row, column))
        {
            return false;
        }
        bool flag = this.m_SortData.ResetData(row, column);
        if (flag)
        {
            BitDrawTexture iconChild = this.GetIconChild(row, column);
            if (iconChild != null)
            {
                iconChild.Image = this.NormalIconImage;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans in row-major order and returns the first match. On a miss the outputs are (0,0), which
    /// is also a real cell, so callers must check the return value.
    /// </summary>
    public bool GetRowAndColumnByKeyValue(long KeyValue, out int row, out int column)
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.KeyValue == KeyValue)
                {
                    row = i;
                    column = j;
                    return true;
                }
            }
        }
        row = 0;
        column = 0;
        if (CSUtils.IsDebug())
        {
            Debug.Log("키값 못 찾음. " + KeyValue);
        }
        return false;
    }

    /// <summary>
    /// Collects the child group of every cell whose key matches, in row-major order.
    /// </summary>
    public List<BitGroup> GetGroupListBySameKeyValue(long KeyValue)
    {
        List<BitGroup> list = new List<BitGroup>();
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.KeyValue == KeyValue)
                {
                    list.Add(this.GetChild(i, j));
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Like GetRowAndColumnByKeyValue, but both the key and par3 must match, and nothing is logged
    /// on a miss.
    /// </summary>
    public bool GetRowAndColumnByKeyValueAndPar3(long KeyValue, long par3, out int row, out int column)
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.KeyValue == KeyValue && sortingData.par3 == par3)
                {
                    row = i;
                    column = j;
                    return true;
                }
            }
        }
        row = 0;
        column = 0;
        return false;
    }

    /// <summary>
    /// The lookup is left to the SortTable, and ResetData then both clears the data and restores
    /// the icon.
    /// </summary>
    public bool ResetDataByKeyValue(long KeyValue)
    {
        int row;
        int column;
        if (this.m_SortData.GetDataByKeyValue(out row, out column, KeyValue))
        {
            return this.ResetData(row, column);
        }
        return false;
    }

    /// <summary>
    /// Reorders the data only. ReMakeTable must run afterwards to rebuild the cells from m_SortData
    /// in the new order.
    /// </summary>
    public void SortData(int Column, SortComparerClass.SortType sortType)
    {
        this.m_SortData.Sort(Column, sortType);
    }

    public bool GetSortData(int row, int column, out SortingData data)
    {
        return this.m_SortData.GetData(row, column, out data);
    }

    public void UpdateData(int row, int column, string strdata)
    {
        this.m_SortData.UpdateData(row, column, strdata);
    }

    public void UpdateDataPar3(int row, int column, long par3)
    {
        this.m_SortData.UpdateDataPar3(row, column, par3);
    }

    public void UpdateSortingDataType(int row, int column, SortingDataType stype)
    {
        this.m_SortData.UpdateSortingDataType(row, column, stype);
    }

    /// <summary>
    /// The SortTable's row count can differ from RowCount until ReMakeTable trims the table.
    /// GetRowSize returns the table's own count.
    /// </summary>
    public int GetSortDataSize()
    {
        return this.m_SortData.GetRowSize();
    }

    public int GetRowSize()
    {
        return this.RowCount;
    }

    /// <summary>
    /// Rebuilds what is on screen from m_SortData: hides every existing cell, builds or restyles
    /// the cells that have data, hides the template, drops extra rows in non-fixed mode, and
    /// resizes the scroll area.
    /// </summary>
    public void ReMakeTable()
    {
        if (this._ChildTemplateGroup != null)
        {
            // Hidden first, so cells that AddDataToControl does not make visible again stay
            // hidden.
            this.SetAllChildVisuable(false);
        }
        // num is the number of SortTable rows that were built.
        int num = this.AddDataToControl();
        if (this._ChildTemplateGroup != null)
        {
            BitGroup bitGroup = (BitGroup)this._ChildTemplateGroup.GetComponent(typeof(BitGroup));
            if (bitGroup != null)
            {
                bitGroup.Visible = false;
                bitGroup.Enabled = false;
            }
        }
        // Removes trailing rows past the data. With RowCount 7 and num 5, it deletes the groups of
        // rows 6 and then 5, leaving RowCount at 5. The loop stops after at most 200 rows.
        if (!this.IsFixedHeight)
        {
            int num2 = 0;
            while (this.RowCount >= num + 1)
            {
                for (int i = 0; i < this.ColumnCount; i++)
                {
                    base.DeleteChild<BitGroup>(BitTextureTable.MakeName(this.RowCount - 1, i));
                }
                this.RowCount--;
                if (++num2 > 200)
                {
                    break;
                }
            }
        }
        // Runs after RowCount has been trimmed, so the scroll extent matches the final grid.
        this.UpdateRealViewGridSize();
    }

    /// <summary>
    /// Looks the cell up by its "row x column" transform name and does nothing when there is no
    /// such cell. It changes the visibility of the group's children, not of the group itself.
    /// </summary>
    protected virtual void SetChildOfGroupVisible(int row, int column, bool flag)
    {
        Transform transform = base.gameObject.transform.Find(BitTextureTable.MakeName(row, column));
        if (transform != null)
        {
            BitGroup bitGroup = (BitGroup)transform.GetComponent(typeof(BitGroup));
            if (bitGroup != null)
            {
                bitGroup.SetVisibleChild(flag);
            }
        }
    }

    protected virtual void SetChildGroupVisible(int row, int column, bool flag)
    {
        Transform transform = base.gameObject.transform.Find(BitTextureTable.MakeName(row, column));
        if (transform != null)
        {
            BitGroup bitGroup = (BitGroup)transform.GetComponent(typeof(BitGroup));
            if (bitGroup != null)
            {
                bitGroup.Visible = flag;
            }
        }
    }

    /// <summary>
    /// Virtual hook with an empty body. AddDataToControl calls it only for template-less cells
    /// whose text is non-empty, after the image has been loaded.
    /// </summary>
    public virtual void SetValueOfChildSubCtl(BitGroup parentGroup, long KeyValue, int row, int column)
    {
    }

    protected void SetAllChildVisuable(bool flag)
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                this.SetChildGroupVisible(i, j, flag);
            }
        }
    }

    /// <summary>
    /// Walks each SortTable row and each entry in it, makes or refreshes the matching child through
    /// MakeChild, fills it from the data, then applies the Impossible and PossibleCount rules.
    /// Returns the number of rows walked, which ReMakeTable uses for trimming.
    /// </summary>
    protected int AddDataToControl()
    {
        int i = 0;
        int count = this.m_SortData.m_RowList.Count;
        while (i < count)
        {
            List<SortingData> list = this.m_SortData.m_RowList[i];
            for (int j = 0; j < list.Count; j++)
            {
                // sortingData is taken from the row list directly and stab through GetSortData.
                // Both describe the same cell, and the text check below uses sortingData.
                SortingData sortingData = list[j];
                SortingData stab;
                this.GetSortData(i, j, out stab);
                BitDrawTexture bitDrawTexture;
                BitGroup bitGroup = this.MakeChild(i, j, out bitDrawTexture, stab);
                // MakeChild returns null for cells outside the grid bounds, and those cells are
                // skipped.
                if (bitGroup != null)
                {
                    if (!this.EnableMouseHover)
                    {
                        bitGroup.Style.hover.background = null;
                    }
                    // A template cell always stays visible. When it has no data, only its children
                    // are hidden, so the empty slot's background still shows.
                    if (this._ChildTemplateGroup != null)
                    {
                        if (stab.IsHavingData)
                        {
                            bitGroup.Visible = true;
                        }
                        else
                        {
                            bitGroup.Visible = true;
                            bitGroup.SetVisibleChild(false);
                        }
                        this.UpdateContentsChildGroup(bitGroup, stab.VarName, stab.KeyValue, i);
                    }
                    else if (sortingData != null && !string.IsNullOrEmpty(sortingData.text))
                    {
                        this.UpdateContentsChildGroup(bitGroup, stab.VarName, stab.KeyValue, i);
                        this.SetChildGroupVisible(i, j, true);
                        if (bitDrawTexture != null)
                        {
                            bitDrawTexture.Image = ImgFactory.LoadImage("Img/" + sortingData.text);
                            if (bitDrawTexture.Image == null)
                            {
                                if (CSUtils.IsDebug())
                                {
                                    Debug.Log("Load Image is null ");
                                }
                            }
                            else
                            {
                                bitDrawTexture.VarKeyName = stab.VarName;
                                bitDrawTexture.VarkeyValue = stab.KeyValue;
                            }
                            bitDrawTexture.AlphaBlend = this.AlphaBlend;
                            bitDrawTexture.DrawOrderInWindow = GUIDepth.Middle;
                        }
                        this.SetValueOfChildSubCtl(bitGroup, stab.KeyValue, i, j);
                    }
                    else
                    {
                        this.UpdateContentsChildGroup(bitGroup, stab.VarName, stab.KeyValue, i);
                        if (bitDrawTexture != null)
                        {
                            bitDrawTexture.Image = null;
                        }
                    }
                    bitGroup.DrawOrderInWindow = GUIDepth.Bottom;
                    // An Impossible cell keeps its children visible only when it has data. A cell
                    // hidden by PossibleCount always has its children hidden.
                    if (stab.stype == SortingDataType.SDT_Impossible)
                    {
                        this.SetImpossible(bitGroup, this.PointToIndex(i, j), stab.IsHavingData);
                    }
                    else if (this.PossibleCount >= 0)
                    {
                        int num = this.PointToIndex(i, j);
                        if (num >= this.PossibleCount)
                        {
                            this.SetImpossible(bitGroup, this.PointToIndex(i, j), false);
                        }
                    }
                }
            }
            i++;
        }
        return i;
    }

    /// <summary>
    /// Returns after a successful update. A missing box or style is only logged, and only in debug
    /// builds.
    /// </summary>
    protected void SetBoxNormalBG(BitGroup box, Texture2D bg)
    {
        if (box != null && box.Style != null)
        {
            box.Style.normal.background = bg;
            return;
        }
        if (CSUtils.IsDebug())
        {
            Debug.LogError("box is null " + ((!(bg != null)) ? "(bg null)" : bg.name));
        }
    }

    protected void SetBoxHoverBG(BitGroup box, Texture2D bg)
    {
        if (box != null && box.Style != null)
        {
            box.Style.hover.background = bg;
        }
    }

    /// <summary>
    /// Same lookup as GetChild.
    /// </summary>
    protected BitGroup GetGroup(int row, int column)
    {
        return base.GetControlByType<BitGroup>(BitTextureTable.MakeName(row, column));
    }

    /// <summary>
    /// Every BitControl under each direct child, including the child itself, is refreshed through
    /// GUIManager with the key name, key value and row. The group itself is then tagged with the
    /// same key name and value.
    /// </summary>
    public void UpdateContentsChildGroup(BitGroup childGroup, long Var, long Value, int row)
    {
        int i = 0;
        int childCount = childGroup.transform.childCount;
        while (i < childCount)
        {
            Transform child = childGroup.transform.GetChild(i);
            BitControl[] componentsInChildren = child.GetComponentsInChildren<BitControl>();
            for (int j = 0; j < componentsInChildren.Length; j++)
            {
                BitControl control = componentsInChildren[j];
                GUIManager.Instance.UpdateContentsControl(control, null, Var, Value, row);
            }
            i++;
        }
        childGroup.VarKeyName = Var;
        childGroup.VarkeyValue = Value;
    }

    /// <summary>
    /// An existing cell is restyled and repositioned and returned early. Otherwise, after bounds
    /// checks, a new group is created, either plain or copied from the template, and given an
    /// optional icon, a click box and a hover area. icon is null whenever default icons are off or
    /// no group is returned.
    /// </summary>
    protected BitGroup MakeChild(int row, int column, out BitDrawTexture icon, SortingData sdata)
    {
        SortingDataType stype = sdata.stype;
        BitGroup bitGroup = null;
        Transform transform = base.gameObject.transform.Find(BitTextureTable.MakeName(row, column));
        if (transform != null)
        {
            bitGroup = (BitGroup)transform.GetComponent(typeof(BitGroup));
        }
        if (bitGroup != null)
        {
            if (this.IsUseDefaultIcon)
            {
                // Reuses the first BitDrawTexture found under the existing cell.
                icon = (BitDrawTexture)transform.GetComponentInChildren(typeof(BitDrawTexture));
            }
            else
            {
                icon = null;
            }
            // The backgrounds are set again on each rebuild, so the visible state follows the
            // stored SortingDataType.
            this.SetBoxHoverBG(bitGroup, this.Hoverbg);
            if (stype == SortingDataType.SDT_Selected)
            {
                this.SetBoxNormalBG(bitGroup, this.Selectedbg);
            }
            else
            {
                this.SetBoxNormalBG(bitGroup, this.Normalbg);
            }
            float xpos;
            float ypos;
            this.GetGroupLocation(row, column, out xpos, out ypos);
            bitGroup.ForceSetXPosition(xpos);
            bitGroup.ForceSetYPosition(ypos);
            float iwidth;
            float iheight;
            this.GetGroupSize(row, column, out iwidth, out iheight);
            bitGroup.ForceSetSize(iwidth, iheight);
            if (icon != null)
            {
                float xpos2;
                float ypos2;
                this.GetIconLabelLocation(row, column, out xpos2, out ypos2);
                icon.ForceSetXPosition(xpos2);
                icon.ForceSetYPosition(ypos2);
                float iconWidth;
                float iconHeight;
                this.GetIconSize(row, column, out iconWidth, out iconHeight);
                icon.ForceSetSize(iconWidth, iconHeight);
            }
            return bitGroup;
        }
        // Column overflow is refused in both modes. Row overflow is refused only below, when
        // height is fixed.
        if (column >= this.ColumnCount)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("New ColumnCount AddChild overflow " + row + " " + column);
            }
            icon = null;
            return null;
        }
        if (this.IsFixedHeight && row >= this.RowCount)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("New Row AddChild overflow " + row + " " + column);
            }
            icon = null;
            return null;
        }
        string text = BitTextureTable.MakeName(row, column);
        // Without a template, a plain BitGroup is added under the name and then placed and sized.
        if (this._ChildTemplateGroup == null)
        {
            BitGroup bitGroup2 = (BitGroup)base.AddControl(typeof(BitGroup), text);
            bitGroup2.Init();
            float xpos3;
            float ypos3;
            this.GetGroupLocation(row, column, out xpos3, out ypos3);
            bitGroup2.ForceSetXPosition(xpos3);
            bitGroup2.ForceSetYPosition(ypos3);
            float iwidth2;
            float iheight2;
            this.GetGroupSize(row, column, out iwidth2, out iheight2);
            bitGroup2.ForceSetSize(iwidth2, iheight2);
            bitGroup = bitGroup2;
        }
        else
        {
            // IsCalResolution is switched off only while the template is copied, and then set back
            // to true.
            MainScreenController.Instance.IsCalResolution = false;
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this._ChildTemplateGroup);
            MainScreenController.Instance.IsCalResolution = true;
            bitGroup = (BitGroup)gameObject.GetComponent(typeof(BitGroup));
            if (bitGroup != null)
            {
                bitGroup.Init();
                base.AddContainderControl(gameObject, bitGroup, text);
                bitGroup.Visible = true;
                bitGroup.Enabled = true;
                bitGroup.name = text;
                float xpos4;
                float ypos4;
                this.GetGroupLocation(row, column, out xpos4, out ypos4);
                bitGroup.ForceSetXPosition(xpos4);
                bitGroup.ForceSetYPosition(ypos4);
                float iwidth3;
                float iheight3;
                this.GetGroupSize(row, column, out iwidth3, out iheight3);
                bitGroup.ForceSetSize(iwidth3, iheight3);
            }
        }
        // The icon takes the same "row x column" name as the group, so name parsing works for it
        // as well.
        if (this.IsUseDefaultIcon)
        {
            icon = (BitDrawTexture)bitGroup.AddControl(typeof(BitDrawTexture), text);
            icon.DrawOrderInWindow = GUIDepth.Middle;
            float xpos5;
            float ypos5;
            this.GetIconLabelLocation(row, column, out xpos5, out ypos5);
            icon.ForceSetXPosition(xpos5);
            icon.ForceSetYPosition(ypos5);
            float iwidth4;
            float iheight4;
            this.GetIconSize(row, column, out iwidth4, out iheight4);
            icon.ForceSetSize(iwidth4, iheight4);
        }
        else
        {
            icon = null;
        }
        // Each cell gets its own GUIStyle, so changing one cell's backgrounds does not touch the
        // other cells. Only the border is copied from the table's style.
        bitGroup.IsUseMyStyle = true;
        bitGroup.Style = new GUIStyle();
        bitGroup.Style.border = base.Style.border;
        float childXpos;
        float childYpos;
        this.GetChildViewLocation(row, column, out childXpos, out childYpos);
        float childWidth;
        float childHeight;
        this.GetChildViewSize(row, column, out childWidth, out childHeight);
        // Covers the area inside the border at the top draw order and carries the click,
        // double-click and shift-click handlers for the cell. Its name is what the handlers parse
        // back into a row and column.
        BitBox bitBox = (BitBox)bitGroup.AddControl(typeof(BitBox), text);
        bitBox.IsUseMyStyle = true;
        bitBox.Style = new GUIStyle();
        bitBox.DrawOrderInWindow = GUIDepth.MostTop;
        bitBox.ForceSetXPosition(childXpos);
        bitBox.ForceSetYPosition(childYpos);
        bitBox.ForceSetSize(childWidth, childHeight);
        bitBox.MouseClicked += new MouseEventHandler(this.BoxMouseClicked);
        bitBox.MouseDoubleClicked += new MouseEventHandler(this.BoxMouseDoubleClicked);
        bitBox.ShiftClick += new MouseEventHandler(this.BoxShiftClicked);
        // With a detection texture, hover events come from a separate box placed at that texture's
        // location. Otherwise the click box also handles hover.
        if (this._DetectingOnlyDrawTexture != null)
        {
            BitDrawTexture bitDrawTexture = (BitDrawTexture)this._DetectingOnlyDrawTexture.GetComponent(typeof(BitDrawTexture));
            if (bitDrawTexture != null)
            {
                float x = bitDrawTexture.Location.X;
                float y = bitDrawTexture.Location.Y;
                float width = bitDrawTexture.Size.Width;
                float height = bitDrawTexture.Size.Height;
                BitBox bitBox2 = (BitBox)bitGroup.AddControl(typeof(BitBox), text);
                bitBox2.IsUseMyStyle = true;
                bitBox2.Style = new GUIStyle();
                bitBox2.DrawOrderInWindow = GUIDepth.MostTop;
                bitBox2.ForceSetXPosition(x);
                bitBox2.ForceSetYPosition(y);
                bitBox2.ForceSetSize(width, height);
                bitBox2.MouseOver += new MouseEventHandler(this.BoxMouseOver);
                bitBox2.MouseOut += new MouseEventHandler(this.BoxMouseOut);
            }
        }
        else
        {
            bitBox.MouseOver += new MouseEventHandler(this.BoxMouseOver);
            bitBox.MouseOut += new MouseEventHandler(this.BoxMouseOut);
        }
        // The group's backgrounds are set from the cell's stored SortingDataType.
        this.SetBoxHoverBG(bitGroup, this.Hoverbg);
        if (stype == SortingDataType.SDT_Selected)
        {
            this.SetBoxNormalBG(bitGroup, this.Selectedbg);
        }
        else
        {
            this.SetBoxNormalBG(bitGroup, this.Normalbg);
        }
        // Gives the new group the table's draw order. AddDataToControl then sets it to Bottom.
        bitGroup.DrawOrderInWindow = this.DrawOrderInWindow;
        return bitGroup;
    }

    public BitGroup GetChild(int row, int column)
    {
        return base.GetControlByType<BitGroup>(BitTextureTable.MakeName(row, column));
    }

    /// <summary>
    /// Looks for the BitDrawTexture on the named transform and among its children, where the icon
    /// created in MakeChild sits under the group. A table without default icons has no such icon,
    /// so null is returned and the textures of a template copy are left alone.
    /// </summary>
    public BitDrawTexture GetIconChild(int row, int column)
    {
        Transform transform = base.gameObject.transform.Find(BitTextureTable.MakeName(row, column));
        if (transform != null && this.IsUseDefaultIcon)
        {
            BitDrawTexture bitDrawTexture = (BitDrawTexture)transform.GetComponentInChildren(typeof(BitDrawTexture));
            return bitDrawTexture;
        }
        return null;
    }

    /// <summary>
    /// Uses IsHavingData to decide emptiness. On a miss it returns false with the outputs at (0,0).
    /// </summary>
    public bool GetFirstNonEmpty(out int row, out int column)
    {
        row = 0;
        column = 0;
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                bool flag = !this.IsEmpty(i, j);
                if (flag)
                {
                    row = i;
                    column = j;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The result of GetData is ignored, so this relies on the SortTable always supplying an entry
    /// for the cell.
    /// </summary>
    public bool IsEmpty(int row, int column)
    {
        SortingData sortingData;
        this.m_SortData.GetData(row, column, out sortingData);
        return !sortingData.IsHavingData;
    }

    /// <summary>
    /// Sets the full scroll extent. With a scaled gap of 5, cells 50 wide and 4 columns, the width
    /// is 5 + 4 * (50 + 5) = 225, which is then multiplied by DefaultXResolution / CurScreen_Width.
    /// The height is computed the same way from RowCount.
    /// </summary>
    protected void UpdateRealViewGridSize()
    {
        float totalColumnWidth = (float)this.GetTotalColumnWidth(this.ColumnCount);
        float totalRowHeight = (float)this.GetTotalRowHeight(this.RowCount);
        float num = totalColumnWidth * ((float)MainScreenController.DefaultXResolution / (float)MainScreenController.CurScreen_Width);
        float num2 = totalRowHeight * ((float)MainScreenController.DefaultYResolution / (float)MainScreenController.CurScreen_Height);
        base.RealTotalView = new Rect(0f, 0f, num, num2);
    }

    /// <summary>
    /// In NONE mode it only raises the click event. Otherwise GetToggleSelecting changes the
    /// selection state and returns a background, and the click event is raised only if the cell is
    /// selected afterwards, so deselecting a cell raises nothing.
    /// </summary>
    public void SelectChild(int row, int column = 0)
    {
        if (this.SelectionMode == BitTextureTable.CSTxTable_SelectionMode.NONE)
        {
            GUIManager.Instance.TextureTableMouseClicked(this, row, column);
            return;
        }
        BitGroup child = this.GetChild(row, column);
        Texture2D toggleSelecting = this.GetToggleSelecting(row, column);
        this.SetBoxNormalBG(child, toggleSelecting);
        this.SetBoxHoverBG(child, this.HoverSelectedbg);
        if (this.IsSelectedItem(row, column))
        {
            GUIManager.Instance.TextureTableMouseClicked(this, row, column);
        }
    }

    /// <summary>
    /// Applies the same state change as SelectChild but raises no click event. The backgrounds are
    /// changed only when GetToggleSelecting returns a texture.
    /// </summary>
    public void SelectChildN_NoEvent(int row, int column)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("SelectChildN_NoEvent " + row + " " + column);
        }
        BitGroup child = this.GetChild(row, column);
        Texture2D toggleSelecting = this.GetToggleSelecting(row, column);
        if (toggleSelecting != null)
        {
            this.SetBoxNormalBG(child, toggleSelecting);
            this.SetBoxHoverBG(child, this.HoverSelectedbg);
        }
    }

    /// <summary>
    /// Reads the coordinates from the source control's name. It ignores Impossible cells and cells
    /// in an inactive window, and chooses the hover background by the cell's selection state before
    /// telling GUIManager.
    /// </summary>
    protected void BoxMouseOver(BitControl source, ClickEventArgs e)
    {
        if (!base.ParentWindow.IsGUIActive())
        {
            return;
        }
        int rowFromName = BitTextureTable.GetRowFromName(source.name);
        int columnFromName = BitTextureTable.GetColumnFromName(source.name);
        BitGroup child = this.GetChild(rowFromName, columnFromName);
        if (this.IsImpossible(this.PointToIndex(rowFromName, columnFromName)))
        {
            return;
        }
        if (this.IsSelectedItem(rowFromName, columnFromName))
        {
            this.SetBoxHoverBG(child, this.HoverSelectedbg);
        }
        else
        {
            this.SetBoxHoverBG(child, this.Hoverbg);
        }
        GUIManager.Instance.TextureTableMouseOver(this, rowFromName, columnFromName);
    }

    /// <summary>
    /// Puts the normal background back to match the selection state and reports the mouse-out,
    /// unless the source is null, the window is inactive or the cell is Impossible.
    /// </summary>
    protected void BoxMouseOut(BitControl source, ClickEventArgs e)
    {
        if (source == null)
        {
            return;
        }
        if (!base.ParentWindow.IsGUIActive())
        {
            return;
        }
        int rowFromName = BitTextureTable.GetRowFromName(source.name);
        int columnFromName = BitTextureTable.GetColumnFromName(source.name);
        if (this.IsImpossible(this.PointToIndex(rowFromName, columnFromName)))
        {
            return;
        }
        BitGroup child = this.GetChild(rowFromName, columnFromName);
        if (this.IsSelectedItem(rowFromName, columnFromName))
        {
            this.SetBoxNormalBG(child, this.Selectedbg);
        }
        else
        {
            this.SetBoxNormalBG(child, this.Normalbg);
        }
        GUIManager.Instance.TextureTableMouseOut(this, rowFromName, columnFromName);
    }

    /// <summary>
    /// Ignores Impossible and empty cells and passes all other shift-clicks straight to GUIManager,
    /// without changing the selection.
    /// </summary>
    protected void BoxShiftClicked(BitControl source, ClickEventArgs e)
    {
        int rowFromName = BitTextureTable.GetRowFromName(source.name);
        int columnFromName = BitTextureTable.GetColumnFromName(source.name);
        if (this.IsImpossible(this.PointToIndex(rowFromName, columnFromName)))
        {
            return;
        }
        if (this.IsEmpty(rowFromName, columnFromName))
        {
            return;
        }
        GUIManager.Instance.TextureTableShiftClicked(this, rowFromName, columnFromName);
    }

    /// <summary>
    /// Same checks as shift-click, but forwarded as a double-click.
    /// </summary>
    protected void BoxMouseDoubleClicked(BitControl source, ClickEventArgs e)
    {
        int rowFromName = BitTextureTable.GetRowFromName(source.name);
        int columnFromName = BitTextureTable.GetColumnFromName(source.name);
        if (this.IsImpossible(this.PointToIndex(rowFromName, columnFromName)))
        {
            return;
        }
        if (this.IsEmpty(rowFromName, columnFromName))
        {
            return;
        }
        GUIManager.Instance.TextureTableMouseDoubleClicked(this, rowFromName, columnFromName);
    }

    /// <summary>
    /// Checks run in order: active window, not Impossible, chat-link check, selected cell in Toggle
    /// mode, empty cell, and finally GUIManager's approval together with the left button before
    /// SelectChild runs.
    /// </summary>
    protected void BoxMouseClicked(BitControl source, ClickEventArgs e)
    {
        if (!base.ParentWindow.IsGUIActive())
        {
            return;
        }
        int rowFromName = BitTextureTable.GetRowFromName(source.name);
        int columnFromName = BitTextureTable.GetColumnFromName(source.name);
        if (this.IsImpossible(this.PointToIndex(rowFromName, columnFromName)))
        {
            return;
        }
        // Runs before the selection checks, so even a selected Toggle cell or an empty cell
        // reaches the chat-link check.
        GUIManager.Instance.CheckChattingInputLink(this, rowFromName, columnFromName);
        if (this.IsSelectedItem(rowFromName, columnFromName) && this.SelectionMode == BitTextureTable.CSTxTable_SelectionMode.Toggle)
        {
            return;
        }
        // An empty cell goes on only when IsEmptySelectFlag is set or the player is dragging.
        if (!this.IsEmptySelectFlag && CSPlayer.Instance.CurMouseState != CSPlayer.MouseState.Drag && this.IsEmpty(rowFromName, columnFromName))
        {
            return;
        }
        if (GUIManager.Instance.IsAbleTextureTableSeleted(this, source.VarkeyValue, e, this.IsSelectedItem(rowFromName, columnFromName)) && e.MouseButton == MouseButton.LeftButton)
        {
            this.SelectChild(rowFromName, columnFromName);
        }
        // On phones the hover effect is applied on click, after any selection change, so the hover
        // background reflects the new state.
        if (GlobalConfig.IsSmartPhone())
        {
            this.BoxMouseOver(source, e);
        }
    }

    public BitTextureTable.CSTxTable_SelectionMode SelectionMode
    {
        get
        {
            return this._selectionMode;
        }
        set
        {
            this._selectionMode = value;
        }
    }

    /// <summary>
    /// Marks the cell Impossible in the data, then hides the children of its group and sets both of
    /// its backgrounds to Impossiblebg. Without a group, only the data changes.
    /// </summary>
    public void SetImpossible(int index)
    {
        int num;
        int num2;
        this.IndexToPoint(index, out num, out num2);
        this.UpdateSortingDataType(num, num2, SortingDataType.SDT_Impossible);
        BitGroup child = this.GetChild(num, num2);
        if (child != null)
        {
            child.SetVisibleChild(false);
            this.SetBoxNormalBG(child, this.Impossiblebg);
            this.SetBoxHoverBG(child, this.Impossiblebg);
        }
    }

    /// <summary>
    /// Same as the index overload, but it uses the box it is given instead of looking one up, and
    /// lets the caller choose whether the box's children stay visible.
    /// </summary>
    public void SetImpossible(BitGroup box, int index, bool isVisuable = false)
    {
        int num;
        int num2;
        this.IndexToPoint(index, out num, out num2);
        this.UpdateSortingDataType(num, num2, SortingDataType.SDT_Impossible);
        if (box != null)
        {
            box.SetVisibleChild(isVisuable);
            this.SetBoxNormalBG(box, this.Impossiblebg);
            this.SetBoxHoverBG(box, this.Impossiblebg);
        }
    }

    /// <summary>
    /// Changes only the data back to Normal. The Impossible backgrounds stay until ReMakeTable
    /// rebuilds the cells, because MakeChild sets the backgrounds again.
    /// </summary>
    public void SetPossibleAll()
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.stype == SortingDataType.SDT_Impossible)
                {
                    this.UpdateSortingDataType(i, j, SortingDataType.SDT_Normal);
                }
            }
        }
    }

    /// <summary>
    /// False when the SortTable has no entry for the cell.
    /// </summary>
    public bool IsImpossible(int row, int column)
    {
        SortingData sortingData;
        return this.m_SortData.GetData(row, column, out sortingData) && sortingData.stype == SortingDataType.SDT_Impossible;
    }

    /// <summary>
    /// Converts the flat index with IndexToPoint before checking the cell.
    /// </summary>
    public bool IsImpossible(int index)
    {
        int row;
        int column;
        this.IndexToPoint(index, out row, out column);
        return this.IsImpossible(row, column);
    }

    /// <summary>
    /// Despite its name, this changes the selection state as well as returning a background. For
    /// example, in ONE mode with (0,1) selected, calling it for (0,2) selects (0,2), resets (0,1)
    /// with an unselect event, and returns Selectedbg.
    /// </summary>
    public Texture2D GetToggleSelecting(int row, int column)
    {
        switch (this._selectionMode)
        {
            case BitTextureTable.CSTxTable_SelectionMode.NONE:
                return this.Normalbg;
            case BitTextureTable.CSTxTable_SelectionMode.ONE:
                {
                    bool flag = this.IsSelectedItem(row, column);
                    if (flag)
                    {
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("GetToggleSelecting 1");
                        }
                        this.DeSelectItem(row, column);
                        Texture2D normalbg = this.Normalbg;
                        return normalbg;
                    }
                    this.DeSelectItemAllExcept(row, column);
                    Texture2D selectedbg = this.Selectedbg;
                    return selectedbg;
                }
            case BitTextureTable.CSTxTable_SelectionMode.MULTIPLE:
                {
                    bool flag = this.IsSelectedItem(row, column);
                    if (flag)
                    {
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("GetToggleSelecting multi");
                        }
                        this.DeSelectItem(row, column);
                        Texture2D normalbg2 = this.Normalbg;
                        return normalbg2;
                    }
                    this.SelectItem(row, column);
                    Texture2D selectedbg2 = this.Selectedbg;
                    return selectedbg2;
                }
            // Selecting a cell that is already selected falls through to the null return and
            // changes nothing.
            case BitTextureTable.CSTxTable_SelectionMode.Toggle:
                {
                    bool flag = this.IsSelectedItem(row, column);
                    if (!flag)
                    {
                        this.DeSelectItemAllExcept(row, column);
                        Texture2D selectedbg3 = this.Selectedbg;
                        return selectedbg3;
                    }
                    break;
                }
        }
        return null;
    }

    /// <summary>
    /// Raises no click event. DeSelectItemAllExcept can still raise unselect events for the other
    /// cells, and only the normal background of this cell is updated.
    /// </summary>
    public void SelectChildWithoutRaiseEvent(int row, int column)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("SelectChild " + row + " " + column);
        }
        if (this.SelectionMode == BitTextureTable.CSTxTable_SelectionMode.NONE)
        {
            return;
        }
        BitGroup child = this.GetChild(row, column);
        Texture2D toggleSelecting = this.GetToggleSelecting(row, column);
        if (toggleSelecting != null)
        {
            this.SetBoxNormalBG(child, toggleSelecting);
        }
    }

    /// <summary>
    /// Treats a cell as filled when its KeyValue is greater than zero, unlike GetFirstNonEmpty,
    /// which uses IsHavingData. If no cell qualifies, nothing is selected and the outputs are
    /// (0,0).
    /// </summary>
    public void SelectFirstNotEmptyChild(out int row, out int column)
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.KeyValue > 0L)
                {
                    this.SelectChild(i, j);
                    row = i;
                    column = j;
                    return;
                }
            }
        }
        row = 0;
        column = 0;
    }

    /// <summary>
    /// Returns the first selected cell in row-major order, or false with outputs (0,0).
    /// </summary>
    public bool GetFirstSelectedItem(out int row, out int column)
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.stype == SortingDataType.SDT_Selected)
                {
                    row = i;
                    column = j;
                    return true;
                }
            }
        }
        row = 0;
        column = 0;
        return false;
    }

    /// <summary>
    /// Builds the whole list again on each call.
    /// </summary>
    public int GetSelectedItemCount()
    {
        return this.GetSelectedItemList().Count;
    }

    /// <summary>
    /// Includes only cells the SortTable returns and that are in the Selected state, in row-major
    /// order.
    /// </summary>
    public List<SortingData> GetSelectedItemList()
    {
        List<SortingData> list = new List<SortingData>();
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData item;
                if (this.m_SortData.GetData(i, j, out item) && item.stype == SortingDataType.SDT_Selected)
                {
                    list.Add(item);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Gathers every cell whose KeyValue equals the given value, in row-major order.
    /// </summary>
    public List<SortingData> GetItemLists(long p_itemOID)
    {
        List<SortingData> list = new List<SortingData>();
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData item;
                if (this.m_SortData.GetData(i, j, out item) && item.KeyValue == p_itemOID)
                {
                    list.Add(item);
                }
            }
        }
        return list;
    }

    protected bool IsSelectedItem(int row, int column)
    {
        SortingData sortingData;
        return this.m_SortData.GetData(row, column, out sortingData) && sortingData.stype == SortingDataType.SDT_Selected;
    }

    /// <summary>
    /// Changes only the data. Callers set the backgrounds themselves.
    /// </summary>
    protected void DeSelectItem(int row, int column)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("DeSelectItem  " + row + "col:" + column);
        }
        this.UpdateSortingDataType(row, column, SortingDataType.SDT_Normal);
    }

    /// <summary>
    /// Marks the target cell Selected whatever its earlier state, without changing its backgrounds.
    /// Every other Selected cell goes back to Normal, gets its backgrounds reset and raises an
    /// unselect event.
    /// </summary>
    protected void DeSelectItemAllExcept(int row, int column)
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (i == row && j == column)
                {
                    this.UpdateSortingDataType(i, j, SortingDataType.SDT_Selected);
                }
                else if (sortingData.stype == SortingDataType.SDT_Selected)
                {
                    this.UpdateSortingDataType(i, j, SortingDataType.SDT_Normal);
                    this.SetBoxNormalBG(this.GetChild(i, j), this.Normalbg);
                    this.SetBoxHoverBG(this.GetChild(i, j), this.Hoverbg);
                    GUIManager.Instance.TextureTableUnSelected(this, i, j);
                }
            }
        }
    }

    /// <summary>
    /// Resets every Selected cell in the same way as DeSelectItemAllExcept, with one unselect event
    /// for each cell.
    /// </summary>
    public void DeSelectItemAll()
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.stype == SortingDataType.SDT_Selected)
                {
                    this.UpdateSortingDataType(i, j, SortingDataType.SDT_Normal);
                    this.SetBoxNormalBG(this.GetChild(i, j), this.Normalbg);
                    this.SetBoxHoverBG(this.GetChild(i, j), this.Hoverbg);
                    GUIManager.Instance.TextureTableUnSelected(this, i, j);
                }
            }
        }
    }

    /// <summary>
    /// Selects matching Normal cells through SelectChild and forces every other cell that is not
    /// Impossible back to Normal without an unselect event. In ONE mode the matches are handled in
    /// row-major order, so each one deselects the one before it and only the last stays selected.
    /// </summary>
    public void Update_Selected_ItemAll(long keyValue)
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.stype != SortingDataType.SDT_Impossible)
                {
                    if (sortingData.KeyValue == keyValue)
                    {
                        if (sortingData.stype == SortingDataType.SDT_Normal)
                        {
                            this.SelectChild(i, j);
                        }
                    }
                    else
                    {
                        this.UpdateSortingDataType(i, j, SortingDataType.SDT_Normal);
                        this.SetBoxNormalBG(this.GetChild(i, j), this.Normalbg);
                        this.SetBoxHoverBG(this.GetChild(i, j), this.Hoverbg);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same pass as Update_Selected_ItemAll, but matches go through SelectChildN_NoEvent, so no
    /// click events are raised. Unselect events from DeSelectItemAllExcept can still occur.
    /// </summary>
    public void Update_Selected_ItemAll_NoEvent(long keyValue)
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.stype != SortingDataType.SDT_Impossible)
                {
                    if (sortingData.KeyValue == keyValue)
                    {
                        if (sortingData.stype == SortingDataType.SDT_Normal)
                        {
                            this.SelectChildN_NoEvent(i, j);
                        }
                    }
                    else
                    {
                        this.UpdateSortingDataType(i, j, SortingDataType.SDT_Normal);
                        this.SetBoxNormalBG(this.GetChild(i, j), this.Normalbg);
                        this.SetBoxHoverBG(this.GetChild(i, j), this.Hoverbg);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Changes only the data. GetToggleSelecting returns the background that its caller applies.
    /// </summary>
    protected void SelectItem(int row, int column)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("SelectRow " + row);
        }
        this.UpdateSortingDataType(row, column, SortingDataType.SDT_Selected);
    }

    /// <summary>
    /// The parent window decides which cell counts as selected. Returns null when it reports none.
    /// </summary>
    public BitGroup GetFirstSelectedGroup()
    {
        SortingData sortingData;
        int num;
        int num2;
        bool selectedItemInTable = base.ParentWindow.GetSelectedItemInTable(this, out sortingData, out num, out num2);
        if (selectedItemInTable)
        {
            return this.GetChild(num, num2);
        }
        return null;
    }

    /// <summary>
    /// Rejects any multi-character string that starts with zero, so "05" fails and "0" passes.
    /// Empty, non-numeric or out-of-range strings make Convert.ToInt64 throw, which is caught and
    /// turned into false.
    /// </summary>
    protected static bool GetInt(string str, out long xxint)
    {
        xxint = 0L;
        if (str.Length > 1 && str.StartsWith("0"))
        {
            return false;
        }
        bool result;
        try
        {
            xxint = Convert.ToInt64(str);
            result = true;
        }
        catch
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// For example, row 2 and column 3 give "2x3". The name-parsing methods below read this form
    /// back.
    /// </summary>
    public static string MakeName(int row, int column)
    {
        return row + "x" + column;
    }

    public static void GetRowColumnFromName(string name, out int prow, out int pcolumn)
    {
        prow = BitTextureTable.GetRowFromName(name);
        pcolumn = BitTextureTable.GetColumnFromName(name);
    }

    /// <summary>
    /// Cuts the name at the first underscore, splits it on 'x', and returns the first piece that
    /// parses as a number. For example, "12x4_box" gives 12. When no piece parses, it returns
    /// NonSelectedValue.
    /// </summary>
    public static int GetRowFromName(string name)
    {
        if (name.Contains("_"))
        {
            int num = name.IndexOf('_', 0);
            name = name.Substring(0, num);
        }
        string[] array = name.Split(new char[]
        {
            'x'
        });
        for (int i = 0; i < array.Length; i++)
        {
            string str = array[i];
            long result;
            if (BitTextureTable.GetInt(str, out result))
            {
                return (int)result;
            }
        }
        return (int)GlobalVar.NonSelectedValue;
    }

    /// <summary>
    /// Only the second piece counts, so "12x4" gives 4, while "12" or "12x04" gives
    /// NonSelectedValue.
    /// </summary>
    public static int GetColumnFromName(string name)
    {
        if (name.Contains("_"))
        {
            int num = name.IndexOf('_', 0);
            name = name.Substring(0, num);
        }
        string[] array = name.Split(new char[]
        {
            'x'
        });
        for (int i = 0; i < array.Length; i++)
        {
            string text = array[i];
            long result;
            if (i == 1 && BitTextureTable.GetInt(text, out result))
            {
                return (int)result;
            }
        }
        return (int)GlobalVar.NonSelectedValue;
    }

    /// <summary>
    /// Adds one scaled gap, then a height and a gap for each row before Index. With a gap of 5 and
    /// a height of 50, Index 2 gives 5 + 2 * 55 = 115. A negative Index returns just the gap, and
    /// any Index at or past RowCount gives the full height.
    /// </summary>
    protected int GetTotalRowHeight(int Index)
    {
        float num = MainScreenController.GetYLength(this.HGapSize);
        if (Index <= -1)
        {
            return (int)num;
        }
        for (int i = 0; i < this.RowCount; i++)
        {
            if (i == Index)
            {
                break;
            }
            num += (float)this.BackLabel_YSize;
            num += MainScreenController.GetYLength(this.HGapSize);
        }
        return (int)num;
    }

    /// <summary>
    /// The column version of GetTotalRowHeight. The loop stops at ColumnCount, which is how
    /// UpdateRealViewGridSize gets the full width.
    /// </summary>
    protected int GetTotalColumnWidth(int Index)
    {
        float num = MainScreenController.GetXLength(this.WGapSize);
        if (Index <= -1)
        {
            return (int)num;
        }
        for (int i = 0; i < this.ColumnCount; i++)
        {
            if (i == Index)
            {
                break;
            }
            num += (float)this.BackLabel_XSize;
            num += MainScreenController.GetXLength(this.WGapSize);
        }
        return (int)num;
    }

    /// <summary>
    /// With ColumnCount 4, index 10 gives row 2 and column 2.
    /// </summary>
    public void IndexToPoint(int index, out int row, out int column)
    {
        row = index / this.ColumnCount;
        column = index % this.ColumnCount;
    }

    /// <summary>
    /// Inverse of IndexToPoint for cells inside the grid: (2,2) with 4 columns gives 10.
    /// </summary>
    public int PointToIndex(int row, int column)
    {
        return row * this.ColumnCount + column;
    }

    /// <summary>
    /// Despite the parameter's name, it matches against KeyValue. Returns the flat index of the
    /// first match in row-major order, or NonSelectedValue.
    /// </summary>
    public int GetIndexByPar2(long par2)
    {
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.KeyValue == par2)
                {
                    return this.PointToIndex(i, j);
                }
            }
        }
        return (int)GlobalVar.NonSelectedValue;
    }

    /// <summary>
    /// Scrolls so that the first cell with the given key reaches the top. The limit is
    /// RealTotalView.height minus Position.height. The offset is the cell height times the row,
    /// plus the start offset for rows after the first. For example, height 50, row 3 and offset 10
    /// give 160, and with a limit of 120 the scroll becomes 120. If no cell matches, the scroll
    /// position is unchanged.
    /// </summary>
    public void Set_VerticalScrollPosByKeyValue(long keyValue)
    {
        float num = base.RealTotalView.height - base.Position.height;
        float num2 = (float)(this.HScrollBarStartPosition + this.ItemBorder - this.TopMargin);
        for (int i = 0; i < this.RowCount; i++)
        {
            for (int j = 0; j < this.ColumnCount; j++)
            {
                SortingData sortingData;
                this.m_SortData.GetData(i, j, out sortingData);
                if (sortingData.KeyValue == keyValue)
                {
                    BitGroup child = this.GetChild(i, j);
                    float num3 = child.Position.height * (float)i;
                    if (i > 0)
                    {
                        num3 += num2;
                    }
                    base.ScrollPosition = new Vector2(base.ScrollPosition.x, Mathf.Min(num, num3));
                    return;
                }
            }
        }
    }
}

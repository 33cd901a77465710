/*
 * Shows the rows of a SortTable as a grid of BitLabel children inside a scrollable container. Each
 * cell gets one label named "row x column", and each row gets one background label with a "_Back"
 * suffix. Data calls such as AddData, UpdateData, DeleteRow and SortData change only m_SortData;
 * the labels catch up when ReMakeTable or IRefreshControlInOneRow creates or reuses cells, trims
 * surplus rows, then recomputes content size and backgrounds. _itemLayOutInfoList holds one list
 * of height entries per displayed row and drives every position and size calculation. Selection
 * and the impossible state live in the SortingData type of column 0, and the mouse handlers
 * recover row and column by parsing the sender's name before repainting backgrounds and reporting
 * to GUIManager.
 */
using Zenmelix.Unity.Gui;
using System.Collections.Generic;
using MelbeTra;
using System;
using UnityEngine;
using LanvoTra;

public class BitGridGroup : BitContainerControl
{
    /// <summary>
    /// Decides how a click changes selection in ToggleSelectingRow. NONE never selects. ONE keeps
    /// at most one selected row, and a second click clears it. MULTIPLE toggles rows independently.
    /// Toggle keeps one selected row that a further click cannot clear.
    /// </summary>
    public enum CSGRID_SelectionMode
    {
        NONE,
        ONE,
        MULTIPLE,
        Toggle,
    }

    /// <summary>
    /// One entry per created cell of a displayed row; only the height is stored, and row offsets
    /// read the height of entry 0.
    /// </summary>
    protected struct GridItemLayoutInfo
    {
        public int height;
    }

    public int GridItemHeight;
    /// <summary>
    /// Column widths in layout units; Init replaces any zero width with 60.
    /// </summary>
    public int[] GridItemColumn;
    /// <summary>
    /// Extra height of each row background, with half of it placed above the row; 4 gives 2 above
    /// and 4 in total.
    /// </summary>
    [SerializeField]
    private int HGapInItem = 4;
    protected int LeftMargin;
    protected int TopMargin;

    /// <summary>
    /// The outer index is the displayed row, and its count is GetRowSize; it can differ from the
    /// data row count in m_SortData until the table is rebuilt.
    /// </summary>
    protected List<List<GridItemLayoutInfo>> _itemLayOutInfoList;

    public Texture2D Normalbg;
    public Texture2D Hoverbg;
    public Texture2D Selectedbg;
    public Texture2D Impossiblebg;
    public Texture2D HoverSelectedbg;
    [SerializeField]
    private CSGRID_SelectionMode _selectionMode;

    public float WGapSize;
    public float HGapSize;

    /// <summary>
    /// When false, UpdateRealViewGridSize resizes this control and its parent window to the
    /// content, and GetTotalColumnWidth never narrows column 0 for the scroll bar.
    /// </summary>
    public bool IsFixedHeight = true; //세로 고정 여부

    /// <summary>
    /// Passed as the key variable name to every AddData call, so set it through IntKeyVarName
    /// before adding rows.
    /// </summary>
    private long _keyVarName;
    /// <summary>
    /// Init raises this to 50 on mobile.
    /// </summary>
    private int scrollWidthSize = 10; // 첫번째 column의 줄어들 쓰롤바 영역

    public BitGridGroup()
    {
    }

    public override string GetTypeName()
    {
        return "Label";
    }

    public string Text
    {
        get
        {
            return Content.text;
        }
        set
        {
            Content.text = value;
        }
    }

    public Texture2D Image
    {
        get
        {
            return Content.image as Texture2D;
        }
        set
        {
            Content.image = value;
        }
    }
    /// <summary>
    /// Children are drawn inside a GUI group at Position, so their coordinates are relative to the
    /// grid; the EndGroup below must close this group.
    /// </summary>
    public override void DoDraw()
    {
        // 평상시 
        if (Style != null)
        {
            GUI.BeginGroup(Position, Content);
        }
        else
        {
            GUI.BeginGroup(Position, Content);
        }

        // any objects that user has added using the Add() function

        DrawChildren();

        GUI.EndGroup();
    }

    /// <summary>
    /// Data model of the grid: cell text, keys and per-row state are kept here and copied into
    /// labels on rebuild.
    /// </summary>
    private SortTable m_SortData = new SortTable();

    /// <summary>
    /// Setup runs only once: a non-null layout list means it already happened, and then base.Init
    /// is skipped too. A zero item height is defaulted to 25 only when there is at least one
    /// column, because that default sits inside the column loop.
    /// </summary>
    public override void Init()
    {
        if (IsInit == false)
        {
            IsScrollView = true;

            if (_itemLayOutInfoList == null)
            {
                this._itemLayOutInfoList = new List<List<GridItemLayoutInfo>>();
            }
            else
            {
                return;
            }

            if (GlobalConfig.Instance.IsMobile())
            {
                scrollWidthSize = 50;
            }

            for (int it = 0, max = GridItemColumn.Length; it < max; it++)
            {
                int width = GridItemColumn[it];
                if (width == 0)
                {
                    GridItemColumn[it] = 60;
                }
                if (GridItemHeight == 0)
                {
                    GridItemHeight = 25;
                }
            }
        }
        base.Init();
    }

    /// <summary>
    /// Column 0 starts at WGapSize, and column c starts at the right edge of column c-1 from
    /// GetTotalColumnWidth, scaled by GetXLength. With WGapSize 4 and widths 60 and 80, column 1
    /// starts at 4 + 60 = 64 before scaling. The y offset is the row top plus TopMargin.
    /// </summary>
    protected void GetLabelLocation(int row, int column, out float xPos, out float yPos)
    {
        if (column == 0)
        {
            xPos = WGapSize;
        }
        else
        {
            xPos = MainScreenController.GetXLength(GetTotalColumnWidth(column - 1));
        }
        yPos = GetTotalRowHeight(row) + this.TopMargin;
    }

    /// <summary>
    /// Needs a layout entry at [row][column], so MakeChild adds one before calling this. Column 0
    /// is narrowed by scrollWidthSize when content overflows, so 100 becomes 90 with the default
    /// 10; both values are then scaled by MainScreenController.
    /// </summary>
    protected void GetLabelSize(int row, int column, out float width, out float height)
    {
        GridItemLayoutInfo layoutInfo = _itemLayOutInfoList[row][column];

        if (column == 0 && IsHScrollExist())
        {
            width = GridItemColumn[column] - scrollWidthSize;
        }
        else
        {
            width = GridItemColumn[column];
        }
        height = layoutInfo.height;
        MainScreenController.Instance.CalculationSize(width, height, out width, out height);
    }

    // 하나의 행(row)에 속한 control들을 새롭게 설정한다.
    private void RefreshControlInOnwRow(int row, Color textColor, bool UseTextColorPar)
    {        
        // Creates or reuses one label per data cell of the row. Text containing "PIC#" is an image
        // reference: the part before the marker becomes a path under "Img/", so "abcPIC#" loads
        // "Img/abc" and the text is not set. Only plain text gets textColor and the grid's
        // alignment, and only when UseTextColorPar is true and the label has a style.
        List<SortingData> listSortingData = m_SortData.m_RowList[row];
        for (int it = 0, max = listSortingData.Count; it < max; it++)
        {
            SortingData sortingData = listSortingData[it];
            BitLabel label = MakeChild(row, it);

            // A missing label is logged and that cell skipped, so the remaining cells of the row
            // still refresh.
            if (label == null)
            {
                Debug.LogError("GridGroup MakeChild Error  " + row + "   " + it);
                continue;
            }
            label.textEffectType = BitLabel.TextEffect.Normal;

            string textdata = "PIC#";

            if (sortingData.text == null)
            {
                label.Text = sortingData.text;
            }
            else
            {
                int findPICindex = sortingData.text.IndexOf(textdata);
                // Image Tag Parsing
                if (findPICindex != -1)
                {
                    string imageName = sortingData.text.Substring(0, findPICindex);
                    label.Image = ImgFactory.LoadImage("Img/" + imageName);
                }
                else
                {
                    label.Text = sortingData.text;
                    
                    if (UseTextColorPar == true)
                    {
                        if (label.Style != null)
                        {
                            label.Style.normal.textColor = textColor;
                            label.Style.alignment = this.Style.alignment;
                        }
                    }
                }
            }
        }
    }

    // Data Table 추가
    private void AddDataToControl()
    {
        // Refreshes every data row in order, then removes displayed rows that no longer have data.
        int row = 0;
        List<List<SortingData>> dataArray = m_SortData.m_RowList;
        for (int max = dataArray.Count; row < max; row++)
        {
            RefreshControlInOnwRow(row, Color.white, false);
        }

        // 남는 Control들을 지우자 
        while (_itemLayOutInfoList.Count >= (row + 1))
        {
            for (int column = 0; column < GridItemColumn.Length; column++)
            {
                this.DeleteChild<BitLabel>(MakeName(_itemLayOutInfoList.Count - 1, column));
            }
            this.DeleteChild<BitLabel>(MakeBackGroundName(_itemLayOutInfoList.Count - 1, 0));
            _itemLayOutInfoList.RemoveAt(_itemLayOutInfoList.Count - 1);
        }

        // The layout list must hold exactly the rows refreshed above, because size and background
        // are computed from it.
        UpdateRealViewGridSize();
        UpdateBackGround();
    }

    // row, column 을 지정하여 Child Contorl을 만듬.
    private BitLabel MakeChild(int row, int column)
    {
        // An existing label is restyled, moved and resized in place; if that throws, it is deleted
        // and rebuilt below. A new label gets its layout entry first, because GetLabelSize reads
        // it. Mouse handlers are attached only to new labels, so reused labels are not subscribed
        // twice.
        BitLabel label = this.GetControlByType<BitLabel>(MakeName(row, column));

        if (label != null)
        {
            try
            {
                label.Style = this.Style;
                float xPos, yPos;
                this.GetLabelLocation(row, column, out xPos, out yPos);
                label.ForceSetXPosition(xPos);
                label.ForceSetYPosition(yPos);

                float labelWidth, labelHieght;
                this.GetLabelSize(row, column, out labelWidth, out labelHieght);

                label.ForceSetSize(labelWidth, labelHieght);

                label.ReCalculateSizeGUI();
                return label;
            }
            catch (Exception e)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("exception   occur " + e);
                }
                this.DeleteChild<BitLabel>(MakeName(row, column));
            }
        }

        // A row index past the layout list is replaced by the next free row and column 0. With 2
        // displayed rows, MakeChild(7, 3) creates "2x0". Later cells append entries to that row,
        // so columns must be created in ascending order for the entry index to match the column.
        if (row >= _itemLayOutInfoList.Count)
        {
            row = _itemLayOutInfoList.Count;
            column = 0;
            List<GridItemLayoutInfo> layOutInfoListInRow = new List<GridItemLayoutInfo>();
            GridItemLayoutInfo layoutInfo = new GridItemLayoutInfo();
            layoutInfo.height = GridItemHeight;
            layOutInfoListInRow.Add(layoutInfo);
            _itemLayOutInfoList.Add(layOutInfoListInRow);
        }
        else
        {
            List<GridItemLayoutInfo> layOutInfoListInRow = _itemLayOutInfoList[row];

            GridItemLayoutInfo layoutInfo = new GridItemLayoutInfo();
            layoutInfo.height = GridItemHeight;
            layOutInfoListInRow.Add(layoutInfo);
        }

        string NewName = MakeName(row, column);
        BitLabel newlabel = (BitLabel)AddControl(typeof(BitLabel), NewName);
        newlabel.IsUsingFancy = false;
        newlabel.Style = this.Style;
        float xPos2, yPos2;
        this.GetLabelLocation(row, column, out xPos2, out yPos2);
        newlabel.ForceSetXPosition(xPos2);
        newlabel.ForceSetYPosition(yPos2);

        float labelWidth2, labelHieght2;
        this.GetLabelSize(row, column, out labelWidth2, out labelHieght2);
        newlabel.ForceSetSize(labelWidth2, labelHieght2);
        newlabel.name = NewName;

        newlabel.MouseOver += RowImageMouseOver;
        newlabel.MouseClicked += RowImageMouseClicked;
        newlabel.MouseDoubleClicked += RowImageMouseDoubleClicked;
        newlabel.ShiftClick += RowImageMouseShiftClick;
        newlabel.MouseOut += RowImageMouseOut;

        newlabel.ReCalculateSizeGUI();

        return newlabel;
    }

    /// <summary>
    /// Looks up a cell label by its "row x column" name without creating one.
    /// </summary>
    public BitLabel GetChild(int row, int column)
    {
        return this.GetControlByType<BitLabel>(MakeName(row, column));
    }

    /// <summary>
    /// Sets RealTotalView to the content extent: the right edge of row 0's last column and the full
    /// height of all displayed rows. Three rows of 25 with HGapSize 2 give a height of 2 + 3 × (25
    /// + 2) = 83.
    /// </summary>
    protected void UpdateRealViewGridSize()
    {
        // The content width comes from the column count of row 0, or from no columns when no
        // displayed row exists.
        int lastColumn = _itemLayOutInfoList.Count > 0 ? _itemLayOutInfoList[0].Count - 1 : -1;
        RealTotalView = new Rect(0, 0, GetTotalColumnWidth(lastColumn), GetTotalRowHeight(_itemLayOutInfoList.Count));
        // In non-fixed mode the grid moves to the margins and grows to its content plus a margin
        // on each side; the parent window adds both side margins but TopMargin only once.
        if (IsFixedHeight == false)
        {
            this.ForceSetXPosition(LeftMargin);
            this.ForceSetYPosition(TopMargin);
            this.ForceSetSize(GetTotalColumnWidth(lastColumn) + LeftMargin * 2, GetTotalRowHeight(_itemLayOutInfoList.Count) + TopMargin * 2);

            ParentWindow.ForceSetSize(this.Size.Width + LeftMargin * 2, this.Size.Height + TopMargin);
            ParentWindow.ReCalculateSizeGUI();
        }
    }

    public CSGRID_SelectionMode SelectionMode
    {
        get
        {
            return _selectionMode;
        }
        set
        {
            _selectionMode = value;
        }
    }

    /// <summary>
    /// Turns every impossible displayed row back to normal in the data only. Backgrounds keep their
    /// images until UpdateBackGround or ResetRowAll repaints them, and data rows past the displayed
    /// count are not reached.
    /// </summary>
    public void SetPossibleAll()
    {
        SortingData sortingData;

        for (int it = 0; it < this.GetRowSize(); it++)
        {
            m_SortData.GetData(it, 0, out sortingData);
            if (sortingData.stype == SortingDataType.SDT_Impossible)
            {
                UpdateSortingDataType(it, 0, SortingDataType.SDT_Normal);
            }
        }
    }

    /// <summary>
    /// Row state is read from column 0; a row with no data counts as not impossible.
    /// </summary>
    public bool IsImpossible(int row)
    {
        SortingData sortingData;
        if (m_SortData.GetData(row, 0, out sortingData))
        {
            if (sortingData.stype == SortingDataType.SDT_Impossible)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Changes the background of the label's own style; a null label is ignored, so rows without a
    /// background label are skipped.
    /// </summary>
    protected void SetImage(BitLabel dtexture, Texture2D image)
    {
        if (dtexture != null)
        {
            dtexture.Style.normal.background = image;
        }
    }

    /// <summary>
    /// Updates the selection data for a clicked row by mode and returns the background for the new
    /// state. In ONE and Toggle, selecting goes through DeSelectRowAllExcept, which also repaints
    /// other rows; MULTIPLE changes only this row. NONE changes nothing and returns Normalbg, and
    /// Toggle on an already selected row returns null with no change.
    /// </summary>
    protected Texture2D ToggleSelectingRow(int row)
    {
        switch (this._selectionMode)
        {
            case CSGRID_SelectionMode.NONE:
                return this.Normalbg;
            case CSGRID_SelectionMode.ONE:
                if (IsSelectedRow(row))
                {
                    this.DeSelectRow(row);
                    return this.Normalbg;
                }
                else
                {
                    this.DeSelectRowAllExcept(row);
                    return this.Selectedbg;
                }
            case CSGRID_SelectionMode.MULTIPLE:
                if (IsSelectedRow(row))
                {
                    this.DeSelectRow(row);
                    return this.Normalbg;
                }
                else
                {
                    this.SelectRow(row);
                    return this.Selectedbg;
                }
            case CSGRID_SelectionMode.Toggle:
                if (IsSelectedRow(row) == false)
                {
                    this.DeSelectRowAllExcept(row);
                    return this.Selectedbg;
                }
                break;
            default:
                break;
        }
        
        return null;
    }

    /// <summary>
    /// Scans displayed rows in order and returns the first whose column 0 is selected, or
    /// GlobalVar.NonSelectedValue when none is.
    /// </summary>
    public int GetFirstSelectedRow()
    {
        SortingData sortingData;
        for (int curRow = 0; curRow < this.GetRowSize(); curRow++)
        {
            m_SortData.GetData(curRow, 0, out sortingData);
            if (sortingData.stype == SortingDataType.SDT_Selected)
            {
                return curRow;
            }
        }
        return (int)GlobalVar.NonSelectedValue;
    }

    protected bool IsSelectedRow(int row)
    {
        SortingData sortingData;

        if (m_SortData.GetData(row, 0, out sortingData))
        {
            if (sortingData.stype == SortingDataType.SDT_Selected)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only the data changes; the caller sets the background.
    /// </summary>
    protected void DeSelectRow(int row)
    {
        UpdateSortingDataType(row, 0, SortingDataType.SDT_Normal);
    }

    /// <summary>
    /// Marks the given row selected, clears every other selected displayed row and repaints the
    /// backgrounds of the rows it changes. Unselected and impossible rows keep their images.
    /// </summary>
    protected void DeSelectRowAllExcept(int row)
    {
        SortingData sortingData;
        for (int it = 0; it < this.GetRowSize(); it++)
        {
            m_SortData.GetData(it, 0, out sortingData);
            if (it == row)
            {
                UpdateSortingDataType(it, 0, SortingDataType.SDT_Selected);
                BitLabel label = GetBackGroundControlByRow(it);
                SetImage(label, this.Selectedbg);
            }
            else
            {
                if (sortingData.stype == SortingDataType.SDT_Selected)
                {
                    UpdateSortingDataType(it, 0, SortingDataType.SDT_Normal);
                    BitLabel label = GetBackGroundControlByRow(it);
                    SetImage(label, this.Normalbg);
                }
            }
        }
    }

    /// <summary>
    /// Clears every selected displayed row and repaints it with Normalbg.
    /// </summary>
    protected void DeSelectRowAll()
    {
        SortingData sortingData;
        for (int it = 0; it < this.GetRowSize(); it++)
        {
            m_SortData.GetData(it, 0, out sortingData);
            if (sortingData.stype == SortingDataType.SDT_Selected)
            {
                UpdateSortingDataType(it, 0, SortingDataType.SDT_Normal);
                BitLabel label = GetBackGroundControlByRow(it);
                SetImage(label, this.Normalbg);
            }
        }
    }

    /// <summary>
    /// Data only; the caller sets the background.
    /// </summary>
    protected void SelectRow(int row)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("SelectRow " + row.ToString());
        }
        UpdateSortingDataType(row, 0, SortingDataType.SDT_Selected);
    }

    /// <summary>
    /// Clears the impossible state, then paints every row background with Normalbg regardless of
    /// the selection data.
    /// </summary>
    protected void ResetRowAll()
    {
        this.SetPossibleAll();
        for (int row = 0; row < this._itemLayOutInfoList.Count; row++)
        {
            string NewName = MakeBackGroundName(row, 0);
            BitLabel label0 = this.GetControlByType<BitLabel>(NewName);

            SetImage(label0, this.Normalbg);
        }
    }

    /// <summary>
    /// Row 3 gives "3x0_Back"; GetRowFromName still reads 3 from it, but GetColumnFromName fails on
    /// "0_Back".
    /// </summary>
    private string MakeBackGroundName(int row, int column)
    {
        return MakeName(row, column) + "_Back";
    }
    /// <summary>
    /// Returns null when the row has no background label, logging that in debug mode.
    /// </summary>
    protected BitLabel GetBackGroundControlByRow(int row)
    {
        BitLabel label0 = this.GetControlByType<BitLabel>(MakeBackGroundName(row, 0));

        if (label0 == null && CSUtils.IsDebug())
        {
            Debug.Log("GetBackGroundControlByRow is null");
        }
        return label0;
    }

    // true : mouseover 상태로 valid 하면 true 리턴
    // false 는 혀재 메세지라는게 떠있을 때는 할 일이 없도록    
    bool IsMouseOnDetecting()
    {
        // Mouse handling is suppressed only for grids whose name contains that list name while the
        // message dialog is open; otherwise it returns true.
        if ((name.Contains("5200_LST_General") && MsgSystem.Instance.IsMSGDialogOpend == true))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Restores the selected or normal background after a hover and tells GUIManager. Impossible
    /// rows and suppressed grids do nothing.
    /// </summary>
    protected void RowImageMouseOut(BitControl source, ClickEventArgs e)
    {
        if (IsMouseOnDetecting() == false)
        {
            return;
        }

        int row, column;
        row = GetRowFromName(source.name);
        column = GetColumnFromName(source.name);

        if (IsImpossible(row) == true)
        {
            return;
        }

        BitLabel backLabel = GetBackGroundControlByRow(row);
        if (IsSelectedRow(row) == true)
        {
            SetImage(backLabel, this.Selectedbg);
        }
        else
        {
            SetImage(backLabel, this.Normalbg);
        }
        GUIManager.Instance.GridGroupMouseOut(this, row, column);
        
    }

    /// <summary>
    /// Selected rows show HoverSelectedbg and unselected rows show Hoverbg. On smartphones an
    /// unselected row returns before painting or notifying GUIManager.
    /// </summary>
    protected void RowImageMouseOver(BitControl source, ClickEventArgs e)
    {
        if (IsMouseOnDetecting() == false)
        {
            return;
        }

        int row, column;
        row = GetRowFromName(source.name);
        column = GetColumnFromName(source.name);

        if (IsImpossible(row) == true)
        {
            return;
        }

        BitLabel backLabel = GetBackGroundControlByRow(row);
        if (IsSelectedRow(row) == true)
        {
            SetImage(backLabel, this.HoverSelectedbg);
        }
        else
        {
            if (GlobalConfig.IsSmartPhone())
            {
                return;
            }
            SetImage(backLabel, this.Hoverbg);
        }
        GUIManager.Instance.GridGroupMouseOver(this, row, column);
    }

    /// <summary>
    /// Shift-clicks on impossible rows are dropped; others are forwarded to GUIManager without the
    /// dialog check or any selection change.
    /// </summary>
    protected void RowImageMouseShiftClick(BitControl source, ClickEventArgs e)
    {
        int row, column;
        row = GetRowFromName(source.name);
        column = GetColumnFromName(source.name);

        if (IsImpossible(row) == true)
        {
            return;
        }

        GUIManager.Instance.GridGroupShiftClick(this, row, column);
    }

    /// <summary>
    /// Double clicks follow the same rule: impossible rows are dropped and nothing else changes
    /// here.
    /// </summary>
    protected void RowImageMouseDoubleClicked(BitControl source, ClickEventArgs e)
    {
        int row, column;
        row = GetRowFromName(source.name);
        column = GetColumnFromName(source.name);

        if (IsImpossible(row) == true)
        {
            return;
        }

        GUIManager.Instance.GridGroupMouseDoubleClicked(this, row, column);
    }


    /// <summary>
    /// Negative indices yield a default SortingData and false without reaching the table.
    /// </summary>
    public bool GetSortData(int row, int column, out SortingData data)
    {
        if (row < 0 || column < 0)
        {
            SortingData sortdata = new SortingData();
            data = sortdata;
            return false;
        }
        return this.m_SortData.GetData(row, column, out data);
    }

    /// <summary>
    /// These updates change only m_SortData; labels show them after a refresh.
    /// </summary>
    public void UpdateData(int row, int column, string strdata)
    {
        m_SortData.UpdateData(row, column, strdata);
    }
    public void UpdateSortingDataType(int row, int column, SortingDataType stype)
    {
        m_SortData.UpdateSortingDataType(row, column, stype);
    }
    public void UpdateDataPar3(int row, int column, long par3)
    {
        m_SortData.UpdateDataPar3(row, column, par3);
    }

    /// <summary>
    /// Counts data rows, which differs from GetRowSize after AddData or DeleteRow until ReMakeTable
    /// runs.
    /// </summary>
    public int GetSortDataSize()
    {
        return m_SortData.GetRowSize();
    }

    public int GetRowSize()
    {
        return this._itemLayOutInfoList.Count;
    }

    /// <summary>
    /// Returns -1 when no row is displayed.
    /// </summary>
    public int GetLastRow()
    {
        return this._itemLayOutInfoList.Count - 1;
    }

    /// <summary>
    /// Clears the data, then walks displayed rows from last to first, deleting each row's cell and
    /// background labels and dropping the last layout entry, so the layout list ends empty.
    /// </summary>
    public void Reset()
    {
        ClearData();

        for (int row = (this._itemLayOutInfoList.Count- 1); row >= 0; row--)
        {
            for (int column = this.GridItemColumn.Length; column >= 0; column--)
            {
                this.DeleteChild<BitLabel>(MakeName(row, column));
            }
            this.DeleteChild<BitLabel>(MakeBackGroundName(row, 0));
            _itemLayOutInfoList.RemoveAt(_itemLayOutInfoList.Count - 1);
        }

    }



    public void ClearData()
    {
        m_SortData.Reset();
    }

    public long IntKeyVarName
    {
        get
        {
            return _keyVarName;
        }
        set
        {
            _keyVarName = value;
        }
    }

    /// <summary>
    /// Adds one empty normal cell per column, all sharing KeyValue, at the index after the last
    /// displayed row. AddData does not change the displayed count, so repeated calls without a
    /// rebuild target the same index.
    /// </summary>
    public void PushNewRow(long KeyValue)
    {
        for (int it = 0, max = GridItemColumn.Length; it < max; it++)
        {
            AddData(GetLastRow() + 1, it, null, KeyValue, SortingDataType.SDT_Normal, true);
        }
    }

    /// <summary>
    /// Both overloads attach _keyVarName and return the SortTable's result.
    /// </summary>
    public int AddData(int row, int column, string data, long KeyValue, SortingDataType stype, bool IsHavingData)
    {
        return m_SortData.AddData(row, column, data, _keyVarName, KeyValue, stype, IsHavingData);
    }

    public int AddData(int row, int column, string data, long KeyValue, long par3, long par4, long par5, SortingDataType stype, bool IsHavingData)
    {
        return m_SortData.AddData(row, column, data, _keyVarName, KeyValue, par3, par4, par5, stype, IsHavingData);
    }

    /// <summary>
    /// Removes the data row only; its labels stay until ReMakeTable trims them.
    /// </summary>
    public void DeleteRow(int row)
    {
        m_SortData.DeleteData(row);
    }

    /// <summary>
    /// Returns the row reported by the table lookup and discards the column.
    /// </summary>
    public int GetRowByKeyValue(long KeyValue)
    {
        int row, column;

        m_SortData.GetDataByKeyValue(out row, out column, KeyValue);

        return row;
    }

    /// <summary>
    /// Deletes whatever row GetDataByKeyValue reports for the key.
    /// </summary>
    public void DeleteRowByKeyValue(long KeyValue)
    {
        int row, column;

        m_SortData.GetDataByKeyValue(out row, out column, KeyValue);

        DeleteRow(row);
    }

    /// <summary>
    /// Sorting reorders m_SortData only; labels follow after ReMakeTable.
    /// </summary>
    public void SortData(int Column, SortComparerClass.SortType sortType, bool IsUpDir)
    {
        m_SortData.Sort(Column, sortType, IsUpDir);
    }

    public void SortData(int Column, SortComparerClass.SortType sortType)
    {
        m_SortData.Sort(Column, sortType);
    }

    /// <summary>
    /// When IsDeSelect is true, only the first selected row is deselected and reported to
    /// GUIManager before the rebuild; other selected rows stay selected.
    /// </summary>
    public void ReMakeTable(bool IsDeSelect)
    {
        if (IsDeSelect == true)
        {
            int row = this.GetFirstSelectedRow();

            if (row != -1)
            {
                this.DeSelectRow(row);
                GUIManager.Instance.GridGroupUnSelected(this, row, 0);
            }
        }
        this.AddDataToControl();
    }

    //하나의 행의 정보를 새로 생성한다.
    //행의 데이터가 col 개수만큼 있어야 한다.
    public void IRefreshControlInOneRow(int row, Color textColor, bool UseTextColorPar)
    {
        // Rows beyond the data are ignored, so no label is created for them.
        if (row >= m_SortData.m_RowList.Count)
        {
            return;
        }
        RefreshControlInOnwRow(row, textColor, UseTextColorPar);

        // Size and backgrounds are recomputed because the refresh may have added a displayed row.
        UpdateRealViewGridSize();
        UpdateBackGround();
    }

    public void IRefreshControlInOneRow(int row)
    {
        IRefreshControlInOneRow(row, Color.white, false);
    }

    // GridGroup을 Clear 시킨다.
    public void IResetGridGroupList()
    {
        // Toggles the first selected row, which deselects it in ONE and MULTIPLE but leaves it
        // selected in Toggle and NONE. It then clears impossible states and paints every
        // background normal.
        int row = this.GetFirstSelectedRow();

        if (row != -1)
        {
            this.ToggleSelectingRow(row);
        }

        this.ResetRowAll();
    }


    // 선택되어진 Row를 지운다.
    public void IUnSelectAll()
    {
        // Does not notify GUIManager.
        DeSelectRowAll();
    }

    /// <summary>
    /// Selects one row and repaints backgrounds without notifying GUIManager; does nothing while
    /// the data is empty.
    /// </summary>
    public void ISelectRowWithoutMouseClickEvent(int row)
    {
        if (m_SortData.GetRowSize() <= 0)
        {
            return;
        }
        this.DeSelectRowAllExcept(row);
    }

    /// <summary>
    /// Makes the same selection, then reports it to GUIManager as a click on column 0.
    /// </summary>
    public void ISelectRow(int row)
    {
        if (m_SortData.GetRowSize() <= 0)
        {
            return;
        }
        this.DeSelectRowAllExcept(row);
        GUIManager.Instance.GridGroupMouseClicked(this, row, 0);
    }


    /// <summary>
    /// While the player drags, the click is only forwarded to GUIManager, even for impossible rows.
    /// A selected row in Toggle mode ignores further clicks. Otherwise ToggleSelectingRow supplies
    /// the background, and GUIManager is told unselected or clicked from the row's new state.
    /// </summary>
    protected void RowImageMouseClicked(BitControl source, ClickEventArgs e)
    {
        if (IsMouseOnDetecting() == false)
        {
            return;
        }

        int row, column;
        row = GetRowFromName(source.name);
        column = GetColumnFromName(source.name);
         
        if (CSPlayer.Instance.CurMouseState == CSPlayer.MouseState.Drag)
        {
            GUIManager.Instance.GridGroupMouseClicked(this, row, column);
            return;
        }

        if (IsImpossible(row) == true)
        {
            return;
        }

        BitLabel backLabel = GetBackGroundControlByRow(row);
        if (this.IsSelectedRow(row) == true && this.SelectionMode == CSGRID_SelectionMode.Toggle)
        {            
            return;
        }
        SetImage(backLabel, ToggleSelectingRow(row));

        if (IsSelectedRow(row) == false)
        {
            GUIManager.Instance.GridGroupUnSelected(this, row, column);
        }
        else
        {
            GUIManager.Instance.GridGroupMouseClicked(this, row, column);
        }
    }

    // Control에 맞는 배경화면을 바꾸어준다.
    protected void UpdateBackGround()
    {
        // Gives each displayed row one background label, created on first use with its own
        // GUIStyle that copies the grid's border, padding and margin, and drawn at the bottom
        // depth. It sits at column 0, raised by half of HGapInItem and HGapInItem taller than the
        // row. Selected beats impossible, which beats normal.
        for (int row = 0; row < this._itemLayOutInfoList.Count; row++)
        {
			// column 0에 있는 Control에 배경색을 바꾸어 준다.
			string NewName = MakeBackGroundName(row, 0);
			BitLabel label0 = this.GetControlByType<BitLabel>(NewName);
			if (label0 == null)
			{
				label0 = (BitLabel)AddControl(typeof(BitLabel), NewName);
				label0.Style = new GUIStyle();
				label0.Style.border = this.Style.border;
				label0.Style.padding = this.Style.padding;
				label0.Style.margin = this.Style.margin;
				label0.IsUseMyStyle = true;
			}

			float xPos, yPos;
			this.GetLabelLocation(row, 0, out xPos, out yPos);
			label0.DrawOrderInWindow = GUIDepth.Bottom;

			label0.ForceSetPosition(xPos, yPos - HGapInItem / 2);
			if (IsSelectedRow(row) == false)
			{
                if (IsImpossible(row) == true)
                {
                    SetImage(label0, this.Impossiblebg);
                }
                else
                {
                    SetImage(label0, this.Normalbg);
                }
			}
			else
			{
				SetImage(label0, this.Selectedbg);
			}

			float labelWidth, labelHieght;

			this.GetLabelSize(row, 0, out labelWidth, out labelHieght);

			// GetTotalColumnWidth given the column count never breaks, so it adds a gap after
			// every column; with WGapSize 4 and widths 60 and 80 that is 4 + 60 + 4 + 80 + 4 =
			// 152. The scaled width of the two outer gaps is then subtracted.
			label0.ForceSetSize(GetTotalColumnWidth(_itemLayOutInfoList[0].Count) - MainScreenController.GetXLength(this.WGapSize*2), labelHieght + this.HGapInItem);

			label0.ReCalculateSizeGUI();
		}
    }

    /// <summary>
    /// Scans every displayed row and column and returns the first row where any cell's KeyValue
    /// equals par2, or NonSelectedValue.
    /// </summary>
    public int GetRowByPar2(int par2)
    {
        SortingData sortingData;
        for (int row = 0; row < this.GetRowSize(); row++)
        {
            for (int column = 0; column < this.GridItemColumn.Length; column++)
            {
                m_SortData.GetData(row, column, out sortingData);
                if (sortingData.KeyValue == par2)
                {
                    return row;
                }
            }
        }
        return (int)GlobalVar.NonSelectedValue;
    }
    
    /// <summary>
    /// Any conversion failure is rethrown as InvalidOperationException with a fixed message.
    /// </summary>
    protected int Get32Int(String str)
    {
        try
        {

            int num = Convert.ToInt32(str);
            return (num);
        }
        catch
        {
            throw new InvalidOperationException("Logfile cannot be read-only");
        }
    }

    /// <summary>
    /// Strings longer than one character with a leading "0" are rejected, so "0" parses but "05"
    /// does not; any other conversion failure returns false with 0.
    /// </summary>
    protected bool GetInt(String str, out long xxint)
    {
        xxint = 0;

        if (str.Length > 1 && str.StartsWith("0"))
            return false;

        try
        {
            xxint = Convert.ToInt64(str);
            return true;
        }
        catch
        {
            return false;
        }
    }

    // 이름을 얻어낸다.
    private string MakeName(int row, int column)
    {
        // Row 3, column 2 gives "3x2"; the name parsers split on 'x'.
        string name = row.ToString() + 'x' + column.ToString();
        return name;
    }
    // 이름을 얻어낸다.
    protected int GetRowFromName(string name)
    {
        // Returns the first token that parses, normally the one before the 'x', or
        // NonSelectedValue when none parses.
        string[] tokens = name.Split('x'); // 3x2
        for (int it = 0, max = tokens.Length; it < max; it++)
        {
            long row;
            if (GetInt(tokens[it], out row))
            {
                return (int)row;
            }
        }

        return (int)GlobalVar.NonSelectedValue;
    }

    // 이름을 얻어낸다.
    protected int GetColumnFromName(string name)
    {
        // Only the token after the first 'x' is tried.
        string[] tokens = name.Split('x'); // 3x2
        for (int it = 0, max = tokens.Length; it < max; it++)
        {
            long column;
            if (it == 1 && GetInt(tokens[it], out column))
            {
                return (int)column;
            }
        }

        return (int)GlobalVar.NonSelectedValue;
    }

    /// <summary>
    /// Reports overflow when the height of all data rows exceeds the control height; on mobile it
    /// returns false.
    /// </summary>
    private bool IsHScrollExist()
    {
        if (GlobalConfig.Instance.IsMobile())
        {
            return false;
        }
        if (GetMaxRowHeight() > Size.Height)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Totals GridItemHeight per data row, with a gap before, between and after them: 10 rows of 25
    /// with HGapSize 2 give 2 + 10 × 27 = 272.
    /// </summary>
    protected int GetMaxRowHeight()
    {
        float height = HGapSize;
        for (int it = 0, max = m_SortData.m_RowList.Count; it < max; it++)
        {
            height += GridItemHeight;
            height += this.HGapSize;
        }
        return (int)height;
    }

    // Index는 0부터 시작한다.
    protected int GetTotalRowHeight(int Index)
    {
        // Top offset of row Index: the leading gap plus the entry-0 height and a gap for each
        // earlier displayed row. Row 2 with heights 25 and HGapSize 2 is 2 + 27 + 27 = 56. An
        // Index of -1 or less gives HGapSize, and an Index at or past the row count gives the full
        // content height.
        float height = HGapSize;
        if (Index <= -1)
        {
            return (int)height;
        }

        for (int i = 0, max = _itemLayOutInfoList.Count; i < max; i++)
        {
            List<GridItemLayoutInfo> layInfoList = _itemLayOutInfoList[i];
            if (i == Index)
            {
                break;
            }
            height += layInfoList[0].height;
            height += this.HGapSize;
        }

        return (int)height;
    }

    // Index는 0부터 시작한다.
    protected int GetTotalColumnWidth(int Index)
    {
        // Right edge of column Index: the leading gap plus each column up to Index and the gaps
        // between them. Column 0 is narrowed by scrollWidthSize in fixed-height mode when content
        // overflows. With WGapSize 4 and widths 60 and 80, Index 0 gives 64 and Index 1 gives 148;
        // an Index at or past the column count adds a trailing gap.
        float width = WGapSize;
        int j = 0;
        if (Index <= -1)
        {
            return (int)width;
        }

        for (int i = 0, max = this.GridItemColumn.Length; i < max; i++)
        {
            int columnWidth = this.GridItemColumn[i];
            if ((this.IsFixedHeight == true) && (j == 0) && this.IsHScrollExist())
            {
                width += columnWidth - scrollWidthSize;
            }
            else
            {                
                width += columnWidth;
            }
            if (j == Index)
            {
                break;
            }
            width += this.WGapSize;
            ++j;
        }

        return (int)width;
    }
}

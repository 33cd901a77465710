/*
 * Data and view for a reusable scroll list cell. ItemCellData carries an index, an image name and
 * a value. TestCell writes the image name and index to its label, does not show Value, and ignores
 * data of any other type.
 */
using UnityEngine;

public class ItemCellData : IReuseCellData
{


    public int m_Index;
    public string ImgName;
    public string Value;
    public int Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }
}



public class TestCell : UIReuseScrollViewCell
{

    public UILabel label;
    public override void UpdateData( IReuseCellData CellData)
    {
        ItemCellData cellData = CellData as ItemCellData;
        if (cellData == null) return;


        label.text = string.Format("{0} {1}", cellData.ImgName, cellData.Index);
    }
}

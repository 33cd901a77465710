using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The data of one row of a reused list: the key name and value the row's controls are filled
/// with, and optional parameters (the owning UIManager2's handlers receive them as xxxPar).
/// </summary>
public class UIReuseContentsData : IReuseCellData
{
    public int Index { get; set; }
    public long KeyName;
    public long KeyValue;
    public List<long> Params;

    public void SetKeyName(long keyName) { KeyName = keyName; }
    public void SetKeyValue(long keyValue) { KeyValue = keyValue; }

    public void SetParam(long value, int index)
    {
        if (Params == null)
            Params = new List<long>();
        while (Params.Count <= index)
            Params.Add(0);
        Params[index] = value;
    }
}

/// <summary>
/// One cell of a reused list. The default fills the cell's controls through the window's
/// UIManager2 with the row's key; a subclass shows its own data.
/// </summary>
public class UIReuseScrollViewCell : MonoBehaviour
{
    public virtual void UpdateData(IReuseCellData CellData)
    {
        UIReuseContentsData data = CellData as UIReuseContentsData;
        UIManager2 manager = GetComponentInParent<UIManager2>();
        if (data != null && manager != null)
            manager.UpdateContents(gameObject, data.KeyName, data.KeyValue, data.Params, true);
    }
}

/// <summary>
/// A list laid out in rows of maxPerLine cells (0: one column) of cellWidth x cellHeight. Cells
/// are reused: the grid keeps the cells it has made, and each refill hands the rows to them in
/// order, making more from the template cell only when there are more rows than cells.
/// </summary>
public class UIReuseGrid : MonoBehaviour
{
    public float cellWidth = 100f, cellHeight = 100f;
    public int maxPerLine;

    List<IReuseCellData> m_Items = new List<IReuseCellData>();
    List<UIReuseScrollViewCell> m_Cells = new List<UIReuseScrollViewCell>();
    UIReuseScrollViewCell m_Template;
    bool m_IsInit;

    public bool IsInit() { return m_IsInit; }

    /// <summary>Takes the cell to copy; null takes the first cell under the grid.</summary>
    public void InitData(UIReuseScrollViewCell a_Template)
    {
        m_Template = a_Template != null ? a_Template : GetComponentInChildren<UIReuseScrollViewCell>(true);
        m_Cells.Clear();
        foreach (Transform child in transform)
        {
            UIReuseScrollViewCell cell = child.GetComponent<UIReuseScrollViewCell>();
            if (cell != null)
                m_Cells.Add(cell);
        }
        m_IsInit = true;
    }

    public void ClearItem(bool a_Update)
    {
        m_Items.Clear();
        if (a_Update)
            UpdateAllCellData();
    }

    public void AddItem(IReuseCellData a_Item, bool a_Update)
    {
        a_Item.Index = m_Items.Count;
        m_Items.Add(a_Item);
        if (a_Update)
            UpdateAllCellData();
    }

    /// <summary>Shows row i in cell i at its place, and hides the cells left over.</summary>
    public void UpdateAllCellData()
    {
        while (m_Cells.Count < m_Items.Count && m_Template != null)
        {
            GameObject go = Instantiate(m_Template.gameObject, transform);
            m_Cells.Add(go.GetComponent<UIReuseScrollViewCell>());
        }
        for (int i = 0; i < m_Cells.Count; i++)
        {
            UIReuseScrollViewCell cell = m_Cells[i];
            bool used = i < m_Items.Count;
            cell.gameObject.SetActive(used);
            if (!used)
                continue;
            int col = maxPerLine > 0 ? i % maxPerLine : 0, row = maxPerLine > 0 ? i / maxPerLine : i;
            cell.transform.localPosition = new Vector3(col * cellWidth, -row * cellHeight, 0f);
            cell.UpdateData(m_Items[i]);
        }
    }
}

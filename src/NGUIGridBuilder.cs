using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on an NGUI grid: holds the grid's rows (one sort-data entry per row, its KeyValue the
/// row's key) and hands out the row objects, which are the grid's children in row order.
/// </summary>
public class NGUIGridBuilder : MonoBehaviour
{
    public List<LanvoTra.SortingData2> SortDataList = new List<LanvoTra.SortingData2>();

    public List<long> GetKeyList()
    {
        var keys = new List<long>(SortDataList.Count);
        for (int i = 0; i < SortDataList.Count; i++)
            keys.Add(SortDataList[i].KeyValue);
        return keys;
    }

    /// <summary>
    /// The row object at index, or null past the last child.
    /// </summary>
    public GameObject GetChild(int index)
    {
        if (index < 0 || index >= transform.childCount)
            return null;
        return transform.GetChild(index).gameObject;
    }

    /// <summary>
    /// False, with an empty entry, when the row does not exist.
    /// </summary>
    public bool GetSortData(int index, out LanvoTra.SortingData2 data)
    {
        if (index < 0 || index >= SortDataList.Count)
        {
            data = new LanvoTra.SortingData2();
            return false;
        }
        data = SortDataList[index];
        return true;
    }
}

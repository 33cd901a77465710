/**
 * CSVDataAdaptor.cs
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/**
 * @brief CSVのTextAssetデータのアダプタ
 */
public class CSVDataAdaptor : MonoBehaviour
{
    /// <summary>
    /// Filled in the Inspector; both lookups below compare each asset's name exactly,
    /// case-sensitively.
    /// </summary>
    [SerializeField]
    List<TextAsset> textAssetList = new List<TextAsset>();

    public List<TextAsset> GetList()
    {
        return textAssetList;
    }

    /// <summary>
    /// Linear scan that returns the first asset whose name matches, or null when none does.
    /// </summary>
    public TextAsset GetTextAsset(string name)
    {
        for (int i = 0 , iMax = textAssetList.Count; i < iMax; i++)
        {
            if (textAssetList[i].name.Equals(name)) {
                return textAssetList[i];
            }
        }
        return null;
    }
    /**
     * @brief TextAssetを差し替える
     */
    public void ChangeTextAsset(string txtName,TextAsset txtAsset)
    {
        // Replaces every entry whose name matches, not just the first; when nothing matches, the
        // list stays unchanged.
        for(int i = 0 , iMax = textAssetList.Count; i < iMax; i++)
        {
            if (textAssetList[i].name.Equals(txtName))
            {
                textAssetList[i] = null;
                textAssetList[i] = txtAsset;
            }
        }
        return ;
    }
}

/*
 * Loads textures through ResourceMgr or Unity Resources and, when a load fails, substitutes a
 * placeholder texture chosen from the path, so callers usually get a texture even for missing
 * files.
 */
using System;


public class ImgFactory
{
    /// <summary>
    /// When true, images come from Unity Resources instead of ResourceMgr; the choice applies to
    /// every LoadImage call.
    /// </summary>
    public static bool IsFromResource = false;
    public ImgFactory()
    {
			
    }

    #region 載入一張圖片
    //---------------寫出來, 讓普通程式更容易叫出來--------------
    public static UnityEngine.Texture2D LoadImage(string path)
    {
        // The path is reformatted before loading, and the fallback checks below test the
        // reformatted path.
        path = ResourceMgr.Instance.GetFormatedCMDImgPath(path);
        UnityEngine.Texture2D tex2d;
        if (IsFromResource == true)
        {
            tex2d = (UnityEngine.Texture2D)UnityEngine.Resources.Load(path, typeof(UnityEngine.Texture2D));
        }
        else
        {
            tex2d = (UnityEngine.Texture2D)ResourceMgr.Instance.Load(path, typeof(UnityEngine.Texture2D));
        }
        
        if (tex2d == null)
        {
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("LoadImage is null:" + path);
            }
            // Placeholders are picked by path substring and tested in order, so a path matching
            // several patterns gets the first match; any other path gets the generic loading
            // image.
            if (path.Contains("/Portrait_MR/"))
            {
                tex2d = (UnityEngine.Texture2D)ResourceMgr.Instance.NoLoadBundle("StartView/Image/CMD_00000_MR", typeof(UnityEngine.Texture2D));
            }
            else if (path.Contains("/Portrait_FR/"))
            {
                tex2d = (UnityEngine.Texture2D)ResourceMgr.Instance.NoLoadBundle("StartView/Image/CMD_00000_FR", typeof(UnityEngine.Texture2D));
            }
            else if (path.Contains("/Item/ITEM_"))
            {
                tex2d = (UnityEngine.Texture2D)ResourceMgr.Instance.NoLoadBundle("StartView/Image/ITEM_00000", typeof(UnityEngine.Texture2D));
            }
            else
            {
                string sLoadingPath = UIPathInfo.Instance.GetGUIPath("StartView/Image/loading_img");
                tex2d = (UnityEngine.Texture2D)ResourceMgr.Instance.NoLoadBundle(sLoadingPath, typeof(UnityEngine.Texture2D));
            }			
        }
        return tex2d;
    }


    public static UnityEngine.Texture2D GetImageFromCSV(string tableName, string FieldName, long Key)
    {
        // A missing CSV value returns null with no placeholder; a found value is prefixed with
        // "Img/" and goes through LoadImage and its fallbacks.
        string sImgPath = CSVDataParser.Instance.GetCSVData(tableName, FieldName, Key);
        if (sImgPath != null)
        {
            return LoadImage("Img/" + sImgPath);
        }
        return null;
    }
   
    #endregion
}

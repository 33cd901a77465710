/*
 * Keeps the client's copy of the resource points for one province, asset type and floor of the
 * world map, and drives the movement windows that page through them. OnArrivedNewLocalInfo records
 * the request parameters, empties the table, unpacks 16-byte records into PriResource entries
 * keyed by resource AID, then updates the windows through SetFloorOnGUI. The recorded province,
 * type and floor are shared state: the arrow, area and tab handlers and ReRequestCurLocalInfo
 * build their next RequestLocalInfo call from them. A single instance is reached through Instance.
 */
using System;
using System.Collections;
using UnityEngine;
using MelbeTra;
using LanvoTra;

public class CSCurLocalMapInfo
{
    private static CSCurLocalMapInfo instance = null;

    public static CSCurLocalMapInfo Instance
    {
        get 
        {
            // The instance is created on the first read of Instance and reused for every later
            // call.
            if (instance == null)
            {
                instance = new CSCurLocalMapInfo();
            }
            return instance;
        }
    }

    /// <summary>
    /// All four request fields start at -1 and are overwritten together by OnArrivedNewLocalInfo,
    /// so until a response arrives, any handler that replays them sends -1.
    /// </summary>
    private Int64 _lastRequestProID = -1; //最后请求资源点的省份ID
    /// <summary>
    /// 最后请求的城市资源点的省份ID
    /// </summary>
    public Int64 LastRequestProID 
    {
        set { _lastRequestProID = value; }
        get { return _lastRequestProID; }
    }

    private Int64 _lastRequestGuildCityLayer = -1; 
    /// <summary>
    /// 最后请求的军团城市资源点的层数
    /// </summary>
    public Int64 LastRequestGuildCityLayer
    {
        set { _lastRequestGuildCityLayer = value; }
        get { return _lastRequestGuildCityLayer; }
    }

    private Int64 _lastReqFloor = -1; //最后请求的层数
    /// <summary>
    /// 最后请求的层数
    /// </summary>
    public Int64 LastReqFloor
    {
        set {_lastReqFloor = value;}
        get { return _lastReqFloor; }
    }

    private Int64 _lastReqResourceType = -1; //最后请求的资源类型
    /// <summary>
    /// 最后请求的资源类型
    /// </summary>
    public Int64 LastReqResourceType
    {
        set { _lastReqResourceType = value; }
        get { return _lastReqResourceType; }
    }

    /// <summary>
    /// Keys are boxed Int64 values, because AddNewLocalResource and GetLocalResources both take
    /// Int64; a boxed Int32 key would not match them in a Hashtable lookup.
    /// </summary>
    private Hashtable m_ResourceList = new Hashtable(); //<long-SubIndex(资源点区域aid), PriResource>

    // 重新请求最后一个本地数据的兼容处理
    public void ReRequestCurLocalInfo(BGMapState wantingMapState)
    {
        // When entering the city view while the last data was not player data, the player's own
        // city province and floor are requested instead of the recorded ones.
        if (wantingMapState == BGMapState.BGMapS_City && LastReqResourceType != (int)LanvoTra.WorldAssetType.WAT_Player)
        {
            Int64 aid = 0;
            CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData((int)PlayerNormalDataType.PNDT_City_Pro_ID, out aid);
            Int64 floor;
            CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData((int)PlayerNormalDataType.PNDT_City_Floor, out floor);
            CSBackGroundViewController.Instance.RequestLocalInfo(aid, (Int64)LanvoTra.WorldAssetType.WAT_Player, floor);
        }
        else if (wantingMapState == BGMapState.BGMapS_Farm && LastReqResourceType != (int)LanvoTra.WorldAssetType.WAT_Grain)
        {
            Int64 aid = 0;
            CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData((int)PlayerNormalDataType.PNDT_City_Pro_ID, out aid);
            Int64 floor;
            // For the farm view the floor sent is the player's PNDT_Grain_ProDex value, not the
            // recorded floor.
            CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData((int)PlayerNormalDataType.PNDT_Grain_ProDex, out floor);
            CSBackGroundViewController.Instance.RequestLocalInfo(aid, (Int64)LanvoTra.WorldAssetType.WAT_Grain, floor);
        }
        else
        {
            // In every other case, including a state that already matches the last type, the last
            // request is replayed unchanged.
            CSBackGroundViewController.Instance.RequestLocalInfo(LastRequestProID, LastReqResourceType, LastReqFloor);
        }
    }

    //set 5294_WIN_AreaMovement, and 5295_WIN_ResourceMovement
    private void SetFloorOnGUI(Int64 ProID, Int64 assetType, Int64 Floor)
    {
        // Only the player, grain, silver and iron types are handled; any other type changes no
        // window.
        if (CSUtils.IsDebug())
        {
            Debug.Log("SetFloorOnGUI " + ProID + " cur:" + Floor);
        }
        if ((int)assetType == (int)LanvoTra.WorldAssetType.WAT_Player)
        {
            string winPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5294_WIN_AreaMovement");
            BitWindow win = GUIManager.Instance.FindGUIWindow(winPath);
            // If the area window is not open, nothing is changed.
            if (win == null)
                return;
            //set floor
            BitTextField floorNumber = win.GetControlByType<BitTextField>("5294_TXF_AreaNumber");
            if (floorNumber != null)
            {
                floorNumber.Visible = true;
                // Floors are zero-based but shown one-based: floor 0 shows "1" and hides the left
                // arrow.
                floorNumber.Text = (Floor + 1).ToString();
            }
            //set left-button
            if (Floor == 0)
                win.SetVisibleControl<BitButton>("5294_BTN_LeftArrow", false);
            else
                win.SetVisibleControl<BitButton>("5294_BTN_LeftArrow", true);

            //set right-button
            Int64 guildCityFloorSum = CWorldMapDataMgr.Instance.GetWorldProvinceVar(ProID, (int)LanvoTra.WorldProvinceProp.WPP_GuildCityFloorSum);
            // Floors are zero-based here. For example, with a floor sum of 3, the right arrow
            // shows on floors 0 and 1 and is hidden from floor 2 on.
            if (Floor + 1 >= guildCityFloorSum)
                win.SetVisibleControl<BitButton>("5294_BTN_Arrow", false);
            else
                win.SetVisibleControl<BitButton>("5294_BTN_Arrow", true);
        }
        else if ((int)assetType == (int)LanvoTra.WorldAssetType.WAT_Grain)
        {
            string winPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5295_WIN_ResourceMovement");
            BitWindow win = GUIManager.Instance.FindGUIWindow(winPath);
            // For grain the area label is hidden and emptied.
            if (win != null)
            {
                BitLabel floorNumber = win.GetControlByType<BitLabel>("5295_LBL_AreaNumber");
                if (floorNumber != null)
                {
                    floorNumber.Visible = false;
                    floorNumber.Text = string.Empty;
                }
            }

            if (win == null)
                return;
            // 粮食资源点层数固定为1 始终屏蔽 其他两个层数按钮
            win.SetVisibleControl<BitButton>("5295_BTN_LeftArrow", false);
            win.SetVisibleControl<BitButton>("5295_BTN_Arrow", false);

            // set toggle
            win.SetToggleValue("5295_TAB_Grain", true);
            win.SetToggleValue("5295_TAB_Silver", false);
            win.SetToggleValue("5295_TAB_Iron", false);
        }
        else if ((int)assetType == (int)LanvoTra.WorldAssetType.WAT_Silver)
        {
            string winPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5295_WIN_ResourceMovement");
            BitWindow win = GUIManager.Instance.FindGUIWindow(winPath);
            if (win != null)
            {
                BitLabel floorNumber = win.GetControlByType<BitLabel>("5295_LBL_AreaNumber");
                if (floorNumber != null)
                {
                    floorNumber.Visible = false;
                    // For silver and iron the label keeps the one-based floor as its text but
                    // stays hidden.
                    floorNumber.Text = (Floor + 1).ToString();
                }
            }

            if (win == null)
                return;
            // Both arrows are hidden for silver as well, the same as for grain.
            win.SetVisibleControl<BitButton>("5295_BTN_LeftArrow", false);
            win.SetVisibleControl<BitButton>("5295_BTN_Arrow", false);

            // set toggle
            win.SetToggleValue("5295_TAB_Grain", false);
            // Exactly one of the three tabs is left on, matching the asset type that arrived.
            win.SetToggleValue("5295_TAB_Silver", true);
            win.SetToggleValue("5295_TAB_Iron", false);
        }
        else if ((int)assetType == (int)LanvoTra.WorldAssetType.WAT_Iron)
        {
            string winPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5295_WIN_ResourceMovement");
            BitWindow win = GUIManager.Instance.FindGUIWindow(winPath);
            if (win != null)
            {
                BitLabel floorNumber = win.GetControlByType<BitLabel>("5295_LBL_AreaNumber");
                if (floorNumber != null)
                {
                    floorNumber.Visible = false;
                    floorNumber.Text = (Floor + 1).ToString();
                }
            }

            if (win == null)
                return;
            win.SetVisibleControl<BitButton>("5295_BTN_LeftArrow", false);
            win.SetVisibleControl<BitButton>("5295_BTN_Arrow", false);

            // set toggle
            win.SetToggleValue("5295_TAB_Grain", false);
            win.SetToggleValue("5295_TAB_Silver", false);
            win.SetToggleValue("5295_TAB_Iron", true);
        }
    }

    public void SetResourceToggleChanged(BitControl control)
    {
        BitToggle toggle = control as BitToggle;
        // Turning the current tab off is undone without raising the event again, so one tab always
        // stays selected and no request is sent.
        if (!toggle.Value)
        {
            toggle.SetValueWithoutEvent(true);
            return;
        }
        string toggleName = toggle.name;

        // delete 5295_WIN_ResourceSubInfo if necessary
        GUIManager.Instance.DeleteResourceSubInfoWindow();

        // The old sub-info window is removed before this check, so it goes even when the movement
        // window is not found.
        string winPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5295_WIN_ResourceMovement");
        BitWindow win = GUIManager.Instance.FindGUIWindow(winPath);
        if (win == null)
            return;

        string toggle1 = "5295_TAB_Grain";
        string toggle2 = "5295_TAB_Iron";
        string toggle3 = "5295_TAB_Silver";

        // Grain and the farm state are the defaults; a toggle with any other name changes no state
        // and falls through to a grain request.
        LanvoTra.WorldAssetType assetType = LanvoTra.WorldAssetType.WAT_Grain;
        BGMapState curMapState = BGMapState.BGMapS_Farm;
        if (toggleName == toggle1)
        {
            curMapState = BGMapState.BGMapS_Farm;
            CSBackGroundViewController.Instance.ChangeState(curMapState);
            win.SetToggleValue(toggle2, false);
            win.SetToggleValue(toggle3, false);
            //mapstate  如果两次在同一类型的切换 第二次是不触发的  不 不会给后台发送切换类型消息的
            //所以也就不会收到同一类型切换的相应的数据  那么我们在点击同一类型的时候 触发数据请求 即可解决问题
            // Grain, as Iron and Silver, goes on to the request below.
        }
        else if (toggleName == toggle2)
        {
            curMapState = BGMapState.BGMapS_Iron;
            CSBackGroundViewController.Instance.ChangeState(curMapState);
            win.SetToggleValue(toggle1, false);
            win.SetToggleValue(toggle3, false);
            assetType = LanvoTra.WorldAssetType.WAT_Iron;
        }
        else if (toggleName == toggle3)
        {
            curMapState = BGMapState.BGMapS_Silver;
            CSBackGroundViewController.Instance.ChangeState(curMapState);
            win.SetToggleValue(toggle1, false);
            win.SetToggleValue(toggle2, false);
            assetType = LanvoTra.WorldAssetType.WAT_Silver;
        }

        // Every tab switch asks for floor 0 of the recorded province, so changing type always
        // starts at the first floor.
        CSBackGroundViewController.Instance.RequestLocalInfo(LastRequestProID, (int)assetType, 0);
    }

    // 5295_WIN_ResourceMovement Left-Button clicked
    public void ResourceMovementLeftButtonClicked()
    {
        // Only the recorded floor is stepped; for example, recorded floor 2 sends floor 1, and
        // this method itself applies no lower bound.
        CSBackGroundViewController.Instance.RequestLocalInfo(LastRequestProID, LastReqResourceType, LastReqFloor - 1);
    }
    // 5295_WIN_ResourceMovement Right-Button clicked
    public void ResourceMovementRightButtonClicked()
    {
        // The step is +1 from the recorded floor; for example, recorded floor 2 sends floor 3.
        CSBackGroundViewController.Instance.RequestLocalInfo(LastRequestProID, LastReqResourceType, LastReqFloor + 1);
    }
    // 5295_WIN_ResourceMovement Area-button clicked
    public void ResourceMovementAreaButtonClicked(Int64 Value)
    {
        // Value is the one-based number shown on the button, so Value 3 requests floor 2.
        CSBackGroundViewController.Instance.RequestLocalInfo(LastRequestProID, LastReqResourceType, Value - 1);
    }

    //任意资源点数据的初始化 或者任一省份切换的初始化
    public void OnArrivedNewLocalInfo(Int64 ProID, Int64 assetType, Int64 Floor, Int32 length, params Byte[] inputBuf)
    {
        //复制
        LastRequestProID = ProID;
        // The request is recorded before the buffer is checked, so re-requests and arrow clicks
        // use these values even when the buffer is rejected.
        LastReqFloor = Floor;
        LastReqResourceType = assetType;

        //clear old data
        ClearCurLocalMapInfo();

        // 解包数据 再存储起来
        if (inputBuf == null || inputBuf.Length < 16)
        {
            // The table has already been cleared, so a buffer that is null or shorter than 16
            // bytes leaves it empty.
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.LogError("OnArrivedNewLocalInfo: Invalid buffer");
            }
            // Returning here also skips SetFloorOnGUI and CheckMyNoticeUI.
            return;
        }

        bool changed = false;
        int offset = 0;
        int index = 0;

        // Each record is 16 bytes; a 48-byte buffer gives records at offsets 0, 16 and 32, and a
        // trailing part shorter than 16 bytes is ignored.
        while (index < length && (offset + 16) <= inputBuf.Length)
        {
            // The four fields are Int32 values read in the machine's byte order by BitConverter.
            Int32 degUpdTime = BitConverter.ToInt32(inputBuf, offset);
            offset += 4;
            Int32 resourceAID = BitConverter.ToInt32(inputBuf, offset);
            offset += 4;
            Int32 playerLevel = BitConverter.ToInt32(inputBuf, offset);
            offset += 4;
            Int32 pos = BitConverter.ToInt32(inputBuf, offset);
            offset += 4;

            // index holds the byte offset after this record, so the length check compares length
            // with bytes consumed, not with records read.
            index = offset;

            // 下面我们就 直接向Instance更新或者插入自己的数据就行了
            PriResource res = AddNewLocalResource(resourceAID);

            // Player records are stored under WorldCityAssetProperty keys and keep only the first
            // two fields plus the province and floor; the third and fourth fields are dropped.
            if (assetType == (int)LanvoTra.WorldAssetType.WAT_Player)
            {
                // 数据特别注意起来
                res.Update((int)WorldCityAssetProperty.WCAP_DegUpdTime, degUpdTime, out changed);
                res.Update((int)WorldCityAssetProperty.WCAP_OwnerAID, ProID, out changed);
                res.Update((int)WorldCityAssetProperty.WCAP_LocationInLayer, Floor, out changed);
                res.Update((int)WorldCityAssetProperty.WCAP_AssetAID, resourceAID, out changed);
            }
            else
            {
                //先把数据更新
                res.Update((int)WorldAssetProperty.WAP_AssetType, assetType, out changed);
                res.Update((int)WorldAssetProperty.WAP_DegUpdTime, degUpdTime, out changed);
                res.Update((int)WorldAssetProperty.WAP_OwnerAID, ProID, out changed);
                res.Update((int)WorldAssetProperty.WAP_LocationInLayer, Floor, out changed);
                res.Update((int)WorldAssetProperty.WAP_AssetAID, resourceAID, out changed);
                // The third field of each record is stored under WAP_LastProtectEndTime, and the
                // fourth under WAP_PositionInMap.
                res.Update((int)WorldAssetProperty.WAP_LastProtectEndTime, playerLevel, out changed);
                res.Update((int)WorldAssetProperty.WAP_PositionInMap, pos, out changed);
                // While the map is in one of the three resource states, the resource window is
                // added and refreshed for each record read.
                if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Farm || CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Iron || CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Silver)
                {
                    string WIN5295 = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5295_WIN_ResourceMovement");
                    GUIManager.Instance.AddGUIObject(WIN5295, 0, 0);
                    CSLocalMapViewController.Instance.Update5295_WIN_ResourceMovement(Instance.LastRequestProID);
                }
            }
        }

        // WIN_AreaMovement 或者 5295_WIN_ResourceMovement的指令状态
        SetFloorOnGUI(ProID, assetType, Floor);

        // Runs only after a buffer has passed the length check, whether or not any record was
        // read.
        GUIManager.Instance.CheckMyNoticeUI();
    }

    // 清空当前本地资源点数据
    public void ClearCurLocalMapInfo()
    {
        // Each PriResource is emptied before the table is cleared, so any reference still held
        // elsewhere sees no data.
        foreach (DictionaryEntry entry in m_ResourceList)
        {
            PriResource res = (PriResource)entry.Value;
            res.Clear();
        }
        m_ResourceList.Clear();
    }

    // 添加资源点, 已存在时返回原有数据
    public PriResource AddNewLocalResource(Int64 SubIndex)
    {
        // A duplicate AID returns the existing entry, so a repeated AID within one buffer updates
        // the same PriResource.
        if (m_ResourceList.ContainsKey(SubIndex))
        {
            return GetLocalResources(SubIndex);
        }
        PriResource res = new PriResource();
        m_ResourceList.Add(SubIndex, res);
        return res;
    }

    // 根据OwnerAID查找资源点的AID, 找不到时返回 GlobalVar.ErrorValue
    public Int64 GetLocalResourcesIndex(Int64 OwnerAID)
    {
        // A linear scan in Hashtable order, which is unspecified, so the first match found is
        // returned when several entries match.
        foreach (DictionaryEntry entry in m_ResourceList)
        {
            PriResource res = (PriResource)entry.Value;
            Int64 assetAID;
            Int64 ownerValue = 0;
            // An entry that has data under the city-property key is judged only by those keys; the
            // else branch is reached only for entries without it.
            if (res.GetData((int)WorldCityAssetProperty.WCAP_DegUpdTime, out ownerValue))
            {
                if (ownerValue == OwnerAID && res.GetData((int)WorldCityAssetProperty.WCAP_AssetAID, out assetAID))
                {
                    return assetAID;
                }
            }
            else if (res.GetData((int)WorldAssetProperty.WAP_DegUpdTime, out ownerValue) && ownerValue == OwnerAID
                && res.GetData((int)WorldAssetProperty.WAP_AssetAID, out assetAID))
            {
                return assetAID;
            }
        }
        return GlobalVar.ErrorValue;
    }

    public PriResource GetLocalResources(Int64 SubIndex)
    {
        // Returns null for an unknown key, so callers must check before use.
        if (m_ResourceList.ContainsKey(SubIndex))
        {
            PriResource res = (PriResource)m_ResourceList[SubIndex];
            return res;
        }
        return null;
    }
}

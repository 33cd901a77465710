/*
 * Keeps one persistent controller that tracks which background map the client shows and switches
 * between maps. ChangeState is the hub: it tears down the current map with CloseState, records the
 * new state, builds the new map with OpenState, then refreshes chat, text and HUD layout through
 * the GUI managers. Other methods read the shared current state to decide what is allowed, such as
 * scrolling notices, moving around a map or leaving guild areas. Request methods send commands to
 * the game server tagged with the player's AID, some preceded by variable values. The matching
 * OnReceive handlers switch state when the reply arrives, but skip all work while the HUD
 * main-button flag is set.
 */
using LanvoTra.PlayerData;
using UnityEngine;
using System.Collections;
using LanvoTra;
using System.Collections.Generic;
using System;

/// <summary>
/// 어느 씬을 로딩하개 되더라도 항상 온다. DontDestroy 속성이 있는 특수한 Controller 이다.
/// </summary>
public class CSBackGroundViewController : MonoBehaviour
{
    /// <summary>
    /// Cached singleton. Instance fills it lazily, and Awake checks it to destroy duplicate copies.
    /// </summary>
    private static CSBackGroundViewController _instance;

    /// <summary>
    /// 도착 예정인 맵(로딩 애니메이션 같은걸 위해)
    /// </summary>
    public BGMapState WantingBGMapState;

    /// <summary>
    /// Backing field for CurBGMapState. It holds the enum's default value until the first
    /// assignment.
    /// </summary>
    private BGMapState _curBGMapState;

    /// <summary>
    /// Lazy accessor. It reuses the cached instance, or else searches the loaded scene for one, or
    /// else creates a new GameObject with this component. Only the created one is marked
    /// DontDestroyOnLoad here; an instance found in the scene is not marked by this code.
    /// </summary>
    public static CSBackGroundViewController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (CSBackGroundViewController)FindObjectOfType(typeof(CSBackGroundViewController));

                if (_instance == null)
                {
                    GameObject go = new GameObject("CSBackGroundViewController");
                    _instance = go.AddComponent<CSBackGroundViewController>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// A copy that wakes while another instance is cached removes itself. The first instance never
    /// hits this: the field is still null when it wakes, or already refers to it when Instance ran
    /// first.
    /// </summary>
    void Awake()
    {
        // 이하코드 통해 다른 씬 이동시, 한번 만든 Instance를 재사용합니다.
        if (_instance != null && _instance != this)
            Destroy(gameObject);
    }

    /// <summary>
    /// Returns true only for the Dungeon, Guild_House and Jewel_Dungeon states. Every other state,
    /// Unknown included, gives false.
    /// </summary>
    public  bool IsMovableMapState()
    {
        if (CurBGMapState == BGMapState.BGMapS_Dungeon || 
            CurBGMapState == BGMapState.BGMapS_Guild_House || CurBGMapState == BGMapState.BGMapS_Jewel_Dungeon )
            return true;

        return false;
    }

    /// <summary>
    /// A plain read/write property. Setting it directly skips CloseState and OpenState, so a map
    /// only really changes through ChangeState.
    /// </summary>
    public BGMapState CurBGMapState
    {
        get
        {
            return _curBGMapState;
        }
        set
        {
            _curBGMapState = value;
        }
    }

    /// <summary>
    /// In the guild house it asks the GUI manager to leave the agit toward MYCity. In guild city it
    /// switches straight to MYCity through ChangeState. In any other state it does nothing.
    /// </summary>
    public void CheckGuildRelated()
    {
        if ((BGMapState.BGMapS_Guild_House == CurBGMapState)
            )
        {
            MelbeTra.GUIManager.Instance.RequestLeaveGuildAgit(BGMapState.BGMapS_MYCity);
        }
        else if (BGMapState.BGMapS_Guild_City == CurBGMapState)
        {
            Instance.ChangeState(BGMapState.BGMapS_MYCity);
        }
    }

    /// <summary>
    /// Notices scroll in every state except Unknown, Dungeon and Guild_Chaos. They also stop in the
    /// guild house when GuildManager reports that the player is in another guild's agit.
    /// </summary>
    public bool IsScrollNotice()
    {
        if ((BGMapState.BGMapS_Unknown == CurBGMapState) ||
            (BGMapState.BGMapS_Dungeon == CurBGMapState) ||
            (BGMapState.BGMapS_Guild_Chaos == CurBGMapState)
        )
            return false; 

        else if ((BGMapState.BGMapS_Guild_House == CurBGMapState) && (LanvoTra.PlayerData.GuildManager.Instance.IsInOtherGuildAgit()))
            return false;

        return true;
    }

    // " 스테이트체인지 명령 (다음프레임 호출) "
    public void ChangeState_Delay(BGMapState state)
    {
        // Defers the switch through a coroutine, so the change happens after the current frame.
        // The HUD is always rebuilt.
        StartCoroutine(IEunumChangeState_Delay(state));
    }

    IEnumerator IEunumChangeState_Delay(BGMapState state)
    {
        // WaitForEndOfFrame resumes after this frame has been rendered, so the state change lands
        // before the next frame begins.
        yield return new WaitForEndOfFrame();
        ChangeState(state, true);
    }

    /// <summary>
    /// Shortcut that always rebuilds the HUD.
    /// </summary>
    public bool ChangeState(BGMapState state)
    {
        return ChangeState(state, true);
    }

    /// <summary>
    /// Returns false and changes nothing when the target equals the current state. The exceptions
    /// are the listed map states, which are reopened even when already current. Otherwise it closes
    /// the old map, stores the new state, opens it, updates the GUI and returns true.
    /// </summary>
    public bool ChangeState(BGMapState state, bool IsMakeHUD)
    {
        if (CurBGMapState == state)
        {
            // Only states outside this list are blocked when repeated. For example,
            // ChangeState(MYCity) while already in MYCity returns false, but ChangeState(City)
            // while in City goes on and rebuilds the city.
            if (!((state == BGMapState.BGMapS_World) ||
                (state == BGMapState.BGMapS_Scenario) ||
                (state == BGMapState.BGMapS_City) ||
                (state == BGMapState.BGMapS_Guild_City) ||
                (state == BGMapState.BGMapS_Guild_House) ||
                (state == BGMapState.BGMapS_Farm) ||
                (state == BGMapState.BGMapS_Guild_Chaos)))
            {
                // The debug log appears only when the last requested local map id matches this
                // player value. The call returns false either way.
                long AID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21008);
                if (CSCurLocalMapInfo.Instance.LastRequestProID == AID)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("SameState " + state);
                    }

                    return false;
                }
                return false;//이미 같은 state 인 경우
            }
        }

        // Kept so the GUI updates below can compare the old state with the new one.
        BGMapState preState = CurBGMapState;
        // Runs while CurBGMapState still holds the outgoing map, so CloseState's switch selects
        // that map; the second argument gives the destination.
        CloseState(CurBGMapState, state);

        // Set before OpenState so that code called during opening, such as CheckHaliItem in
        // MYCity, already sees the new state.
        CurBGMapState = state;

        // Windows 0021600: [생동감] 몬스터를 정신없이 보게 되는 점 수정, (ARROW.. 버튼만 초기화) 
        CSSceneController.Instance.ClearArrowBtns() ;

        OpenState(state);
        MelbeTra.GUIManager.Instance.Update_Position_ChatOutAndOutline(preState, state);
        CSNGUIManager.Instance.Update_NGUI_Text(preState, state);
        // This flag makes OnReceiveMoveGuildArea and OnReceiveMoveGuildChaos return early.
        CSUtils.Instance.IsHUDMainBtnState = true;

        // Unknown and Dungeon get neither a HUD menu nor a font-size update.
        if (BGMapState.BGMapS_Unknown != state && BGMapState.BGMapS_Dungeon != state)
        {
            if (IsMakeHUD)
            {
                MelbeTra.GUIManager.Instance.InitHUDMenu();

                // The store event window opens only when the HUD is rebuilt on entering MYCity.
                if( state == BGMapState.BGMapS_MYCity )
                    MelbeTra.GUIManager.Instance.Open_5608_WIN_StoreEvent();
            }

            // 무조건 Init시 UI 변경을 강제해야 한다.
            MelbeTra.GUIManager.Instance.UpdateHUDMainBtnFontsize(state, preState);
        }
        return true;
    }

    /// <summary>
    /// The live city cloud-shadow object. It is null when none exists.
    /// </summary>
    GameObject m_CityBGCloudEffect;

    /// <summary>
    /// Passing true spawns the cloud prefab once; a second true call keeps the existing object.
    /// Passing false destroys it and clears the field, so a later true call can spawn it again.
    /// </summary>
    void LoadCloudShadow(bool flag)
    {
        if (true == flag)
        {
            GameObject cloudPrefab = (GameObject)ResourceMgr.Instance.Load("Effect/CompulsoryEffect_Etc/CityMapCloud/CityMapCloud",
                            typeof(GameObject));
            if (m_CityBGCloudEffect == null)
            {
                m_CityBGCloudEffect = (GameObject)Instantiate(cloudPrefab);
                cloudPrefab = null;
            }
        }
        else
        {
            if (m_CityBGCloudEffect != null)
            {
                Destroy(m_CityBGCloudEffect);
                m_CityBGCloudEffect = null;
            }
        }
    }

    public void ShowCoinEffect()
    {
        // Shown in the world with false as the second argument, whereas the season effect passes
        // true.
        string COIN_EFFECT_GO_PATH = "Environment/CoinParticles/CoinPS";
        CSCharacterObjectInfoManager.Instance.ShowEffectInWorld(COIN_EFFECT_GO_PATH, false);

    }

    void OpenSeasonEffect()
    {
        // The season path comes from BattleViewForDesign. CloseSeasonEffect reads the same path,
        // so it can delete the effect opened here.
        string path = BattleViewForDesign.Instance.GetSeasonPath();
        CSCharacterObjectInfoManager.Instance.ShowEffectInWorld(path, true);
    }

    void CloseSeasonEffect()
    {
        string path = BattleViewForDesign.Instance.GetSeasonPath();
        BattleViewForDesign.Instance.DeleteEffect( path, 0f);
    }

    /// <summary>
    /// A positive held item id shows its sprite on the player's own city map, unless the country's
    /// flag id is 4. It also opens the alarm window with its box animation when the player has no
    /// special state or is visiting. A zero or negative id removes both the sprite and the window.
    /// </summary>
    public void CheckHaliItem()
    {
        long ItemID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21089);
        long CountryID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21069);
        long flagID = MelbeTra.GUIManager.Instance.GetCountryIDtoCountryFlagID(CountryID);

        string HalidomAlarmPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5112_WIN_HalidomAlarm");

        if (ItemID > 0)
        {
            if (CurBGMapState == BGMapState.BGMapS_MYCity)
            {
                if( flagID != 4 )
                    CSLocalMapViewController.Instance.AddHalidomSprite(ItemID);
            }

            if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.NONE || 
                CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.VISIT)
            {
                // Looked up first so that repeated calls do not stack several alarm windows.
                if (MelbeTra.GUIManager.Instance.FindGUIObject(HalidomAlarmPath) == null)
                {
                    BitWindow win = MelbeTra.GUIManager.Instance.AddGUIObject(HalidomAlarmPath, 0, 0);

                    BitAniBox aniBox = win.GetControlByType<BitAniBox>("5112_BOX_HalidomAlarm");

                    // The animation is skipped when the window has no box with this name.
                    if (aniBox != null)
                        aniBox.StartBoxAni();

                }
            }

        }
        else
        {
            CSLocalMapViewController.Instance.DeleteHalidomSprite();
            MelbeTra.GUIManager.Instance.DeleteGUIObject(HalidomAlarmPath);
        }
    }

    /// <summary>
    /// Builds the map being entered. Most map states call CSLocalMapViewController.OpenMap, then
    /// add their own objects, sounds and effects. States without a case, such as Unknown, open
    /// nothing.
    /// </summary>
    void OpenState(BGMapState state)
    {
        switch (state)
        {
            case BGMapState.BGMapS_World:
                CSCameraManager.Instance.MCam.InitMainCameraSizeAndPosition();
                CWorldMapViewController.Instance.LoadWorldBackGround();
                break;
            // For MYCity the order is: the map first, then the cloud and season effects, the
            // player's buildings, the timeline UI, a sound, and finally the item check, which
            // needs the new state to be set already.
            case BGMapState.BGMapS_MYCity:
                CSLocalMapViewController.Instance.OpenMap(state);
                LoadCloudShadow(true);
                OpenSeasonEffect();
                CSLocalMapViewController.Instance.MakeMyBuildingSprite();
                MelbeTra.GUIManager.Instance.ToggleConstructTimeLineUI(true);
                CSSoundController.Instance.AddAudioSource(null, "CompulsorySound/UISound/UI_CitySelect_SmallCity_01", false);
                CheckHaliItem();
                break;
            case BGMapState.BGMapS_City:
                CSLocalMapViewController.Instance.OpenMap(state);
                break;
            case BGMapState.BGMapS_Farm:
                CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/UI_CitySelect_Field_01", false);
                CSLocalMapViewController.Instance.OpenMap(state);
                break;
            case BGMapState.BGMapS_Silver:
                CSLocalMapViewController.Instance.OpenMap(state);
                break;
            case BGMapState.BGMapS_Iron:
                CSLocalMapViewController.Instance.OpenMap(state);
                break;
            case BGMapState.BGMapS_Scenario:
                CSLocalMapViewController.Instance.OpenMap(state);
                long ScenarioID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
                CSLocalMapViewController.Instance.MakeScenarioObject(ScenarioID);
                CSLocalMapViewController.Instance.Update5293_WIN_GoToWarScenario();
                // Only scenario ids above 100 play the fortress sound.
                if (ScenarioID > 100)
                {
                    CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/UI_CitySelect_Fortress_01", false);
                }
                break;
            case BGMapState.BGMapS_Dungeon:
                CSLocalMapViewController.Instance.OpenMap(state);
                CSLocalMapViewController.Instance.MakeAllDungeonObject();

                CSLocalMapViewController.Instance.UpdateAllObjectPositionInDun();
                CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/UI_CitySelect_Fortress_01", false);
                // The control hint message is shown only when the platform is not mobile.
                if (!(GlobalConfig.Instance.IsMobile()))
                {
                    MsgSystem.Instance.OnMsg("TEXTBOX_LeftAttack_RightMove");
                }
                break;
            case BGMapState.BGMapS_Guild_City:
                CSLocalMapViewController.Instance.OpenMap(state);
                break;
            case BGMapState.BGMapS_Guild_House:
                CSLocalMapViewController.Instance.OpenMap(state);
                // The guild house clears every local map object before it builds the agit and
                // dungeon objects.
                CSLocalMapViewController.Instance.DeleteAllLocalMapViewObject();
                CSLocalMapViewController.Instance.MakeGuildAgitObject();
                CSLocalMapViewController.Instance.MakeAllDungeonObject();

                CSLocalMapViewController.Instance.UpdateAllObjectPositionInDun();
                break;
            case BGMapState.BGMapS_Guild_Chaos:
                MelbeTra.GUIManager.Instance.DeleteAll_BuffUI();
                // The camera size flag is set before the map opens. CloseState clears it again
                // when the player leaves Guild_Chaos.
                mCam.SetIsCameraSize(true);
                CSLocalMapViewController.Instance.OpenMap(state);
                CSLocalMapViewController.Instance.MakeGuildChaosObjectSprite();
                CSCharacterObjectInfoManager.Instance.Set_JoysticSprite(true);
                CSCameraManager.Instance.MCam.ReSetStaticCameraSize();
                break;

            case BGMapState.BGMapS_Jewel_Nation:
                TSingleton<UIPrefabManager>.Instance.UIOpen("g46_1");
                break;

            case BGMapState.BGMapS_Jewel_Dungeon:
                // The background prefab path comes from a ConfigVar CSV entry, and a missing or
                // empty entry falls back to the built-in path. CloseState repeats the same lookup
                // so it can destroy the same object.
                string sPrefabName = CSVDataParser.Instance.GetCSVData("ConfigVar", "CF_DESC", "Jewel_Dun_Map");
                if (string.IsNullOrEmpty(sPrefabName))
                {
                    sPrefabName = "Mesh/Background/JewelDungeon/JewelDungeon01";
                }
                TSingleton<CS2DAssetManager>.Instance.OpenGO(sPrefabName, null, new Vector3(0, 0, 4.0f));

                CSLocalMapViewController.Instance.MakeAllDungeonObject();
                CSLocalMapViewController.Instance.UpdateAllObjectPositionInDun();

                TSingleton<UIPrefabManager>.Instance.UIOpen("g46_5");
                CSG46_5 kUI = (CSG46_5)TSingleton<UIPrefabManager>.Instance.GetUIManager("g46_5");
                // The g46_5 info panel is closed right after the window opens, if the manager
                // returns the window.
                if (kUI != null) { kUI.CloseInfoUI(); }

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Tears down the outgoing state. The destination, tstate, is passed to CloseMap and decides
    /// whether the buff UI comes back. The UI depth manager is reset first on every transition.
    /// </summary>
    void CloseState(BGMapState state, BGMapState tstate)
    {
        TSingleton<CSUIDepthManager>.Instance.Reset();
        switch (state)
        {
            case BGMapState.BGMapS_World:
                CWorldMapViewController.Instance.UnloadWorldBackGround();
                CWorldMapViewController.Instance.DeleteCitySprite();
                MelbeTra.GUIManager.Instance.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5281_WIN_WorldCity"));
                break;
            case BGMapState.BGMapS_MYCity:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                LoadCloudShadow(false);
                CloseSeasonEffect();

                // Leaving MYCity removes its local objects, then closes the city's windows and the
                // quest dialog.
                CSLocalMapViewController.Instance.DeleteAllLocalMapViewObject();
                MelbeTra.GUIManager.Instance.Close_5129_WIN_Building();
                MelbeTra.GUIManager.Instance.Close_5802_WIN_MOSSpecial();
                MelbeTra.GUIManager.Instance.Close_6010_WIN_FormSpecial();
                MelbeTra.GUIManager.Instance.Close_5801_WIN_LotteryMission();
                MelbeTra.GUIManager.Instance.Close_5562_WIN_PublicOffice();
                MelbeTra.GUIManager.Instance.ClearQuestDialog();
               
                break;
            case BGMapState.BGMapS_City:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                break;
            case BGMapState.BGMapS_Farm:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                break;
            case BGMapState.BGMapS_Silver:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                break;
            case BGMapState.BGMapS_Iron:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                break;
            case BGMapState.BGMapS_Scenario:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                MelbeTra.GUIManager.Instance.ClearQuestDialog();
                break;
            case BGMapState.BGMapS_Dungeon:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                MelbeTra.GUIManager.Instance.ClearQuestDialog();
                break;
            case BGMapState.BGMapS_Guild_City:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                break;
            case BGMapState.BGMapS_Guild_House:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                DungeonManager.Instance.SetInitIsCreateObject();
                break;
            case BGMapState.BGMapS_Guild_Chaos:
                // The buff UI is restored only when the destination is neither Unknown nor
                // Dungeon. OpenState removed it on entering Guild_Chaos.
                if (false == (BGMapState.BGMapS_Unknown == tstate || BGMapState.BGMapS_Dungeon == tstate))
                    MelbeTra.GUIManager.Instance.AddPlayerBuffUI();

                mCam.SetIsCameraSize(false);
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                CSCharacterObjectInfoManager.Instance.Set_JoysticSprite(false);
                break;

            case BGMapState.BGMapS_Jewel_Nation:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                // UIDeleteAll removes every UIPrefabManager window, including the g46 window
                // opened in OpenState.
                TSingleton<UIPrefabManager>.Instance.UIDeleteAll();
                break;

            case BGMapState.BGMapS_Jewel_Dungeon:
                CSLocalMapViewController.Instance.CloseMap(state, tstate);
                TSingleton<UIPrefabManager>.Instance.UIDeleteAll();
                string sPrefabName = CSVDataParser.Instance.GetCSVData("ConfigVar", "CF_DESC", "Jewel_Dun_Map");
                if (string.IsNullOrEmpty(sPrefabName))
                {
                    sPrefabName = "Mesh/Background/JewelDungeon/JewelDungeon01";
                }
                // Destroys the background object opened in OpenState, then the clones registered
                // under g46_11 and s6_1.
                TSingleton<CS2DAssetManager>.Instance.DestroyGO(sPrefabName);
                TSingleton<CS2DAssetManager>.Instance.DestroyClones("g46_11");
                TSingleton<CS2DAssetManager>.Instance.DestroyClones("s6_1");
                break;
            default:
                break;
        }
    }

    public void RequestWorldInfo()
    {
        long AID = CSPlayer.Instance.GetAID();
        // Only a command is sent, tagged with the player's AID; no variables go with it.
        CSGameConnector.Instance.SendCommandOne((PacketCommandID)86, VarOwnerType.CommandOwnerType, AID);
    }

    /// <summary>
    /// First clears the cached local map info and resets the other-player request type to NONE. It
    /// then sends the province id, asset type and floor as variables 17, 18 and 19, in that order,
    /// before the request command.
    /// </summary>
    public void RequestLocalInfo(long ProID, long assetType, long Floor)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("RequestLocalInfo " + ProID + " " + assetType + " " + Floor);
        }

        // Request 하기 전에 값들을 지운다.
        CSCurLocalMapInfo.Instance.ClearCurLocalMapInfo();
        
        long AID = CSPlayer.Instance.GetAID();
        CSPlayer.Instance.IsRequestingOtherPlayerInfo = CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_NONE;

        CSGameConnector.Instance.SendVarOne(17, ProID, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendVarOne(18, assetType, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendVarOne(19, Floor, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendCommandOne((PacketCommandID)88, VarOwnerType.CommandOwnerType, AID);		// 지역 정보 요청	
    }

    public void RequestMoveGuildArea(long layer)
    {
        long AID = CSPlayer.Instance.GetAID();
        // Reuses variable 17, here carrying the layer, and sends it before the guild-area move
        // command.
        CSGameConnector.Instance.SendVarOne(17, layer, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendCommandOne((PacketCommandID)426, VarOwnerType.CommandOwnerType, AID);		// 길드 지역 이동
    }

    /// <summary>
    /// Server reply handler. It is ignored while the HUD main-button flag is set or when the map is
    /// already Guild_City. Otherwise it closes the nation window and switches state; the resource
    /// sub-info window closes only if the switch succeeds.
    /// </summary>
    public void OnReceiveMoveGuildArea()
    {
        if (CSUtils.Instance.IsHUDMainBtnState)
        {
            return;
        }

        if (Instance.CurBGMapState == BGMapState.BGMapS_Guild_City)
            return;

        MelbeTra.GUIManager.Instance.Delete_5560_WIN_Nation();
        
        if (Instance.ChangeState(BGMapState.BGMapS_Guild_City))
            MelbeTra.GUIManager.Instance.DeleteResourceSubInfoWindow();
    }

    /// <summary>
    /// Skips when the flag is set, or when the map is already Guild_Chaos for the same guild id.
    /// The guild id is stored before ChangeState, so it is already set while the chaos map opens.
    /// After a successful switch, the other user's city info is requested only when the user AID is
    /// positive.
    /// </summary>
    public void OnReceiveMoveGuildChaos(long guildID)
    {
        if (CSUtils.Instance.IsHUDMainBtnState)
        {
            return;
        }
        
        if( Instance.CurBGMapState == BGMapState.BGMapS_Guild_Chaos && CSLocalMapViewController.Instance.GetGuildChaosGuildID() == guildID)
            return;

        MelbeTra.GUIManager.Instance.Delete_5560_WIN_Nation();
        CSLocalMapViewController.Instance.SetGuildChaosGuildID(guildID);
        if (Instance.ChangeState(BGMapState.BGMapS_Guild_Chaos))
        {
            MelbeTra.GUIManager.Instance.DeleteResourceSubInfoWindow();
            long UserAID = CSLocalMapViewController.Instance.GetGuildChaosUserAID();
            if (UserAID > 0)
                CSPlayer.Instance.RequestOtherUserinfo(CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_CITY, UserAID);
        }
    }

    public void LoadGlobalCityInfo()
    {
        // Builds the world-map city sprites first, then runs Check20Lv.
        CWorldMapViewController.Instance.MakeCitySprite();

        Check20Lv();
    }

    void Check20Lv()
    {
        // Sends the server command only while the player may still select a country; otherwise it
        // does nothing.
        if ((CSPlayer.Instance.IsSelectableCountry() == true))
        {
            long AID = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendCommandOne((PacketCommandID)276, VarOwnerType.CommandOwnerType, AID);
            return;
        }
    }

    public void  LoadLocalInfoItemSprite(long ProID, long assetType, long Floor)
    {
        // Passes straight through to CSLocalMapViewController.MakeLocalObjectSprite.
        CSLocalMapViewController.Instance.MakeLocalObjectSprite(ProID, assetType, Floor);
    }

}

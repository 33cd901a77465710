/*
 * Drives the local (non-world) map screens through a lazily created singleton. OpenMap swaps the
 * background image and, for dungeons and the guild house, a collision prefab, and CloseMap tears
 * these down and removes the movement window tied to the closed map. Sprites for home-city
 * buildings, resource slots, guild areas, guild chaos members, scenario troops and dungeon troop
 * objects are made through shared sprite managers, and their keys are recorded in
 * _characterObjectKeyList, which DeleteAllLocalMapViewObject walks to clear the screen. Click
 * handlers route taps to windows or server requests, and a select-and-attack flow tracks one
 * selected troop object: TryAttack attacks when in range, or moves toward the target and retries
 * through a one-second timer.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using MelbeTra;
using System.Xml.Serialization;

public class CSLocalMapViewController
{
    /// <summary>
    /// Backing field for Instance; the public constructor still allows other instances, but all
    /// calls inside this class go through Instance or this.
    /// </summary>
    static private CSLocalMapViewController instance;
    /// <summary>
    /// Root of the current background; OpenMap, CloseMap and MakeMyBuildingSprite destroy its
    /// CS3DImage children and the root itself before replacing it, and the guild-house tiles are
    /// parented under it so they go with it.
    /// </summary>
    private GameObject m_bgImg = null;
    /// <summary>
    /// Collision object instantiated by OpenMap for normal and guild-war dungeons and the guild
    /// house; CloseMap destroys it, but only inside its branch for an existing background.
    /// </summary>
    private GameObject m_DunCollision = null;

    /// <summary>
    /// TO_ID of the selected dungeon troop object, 0 when nothing is selected; FreeSelectObject
    /// zeroes it, and OnSelectObject and OnDunObject3DLeftClicked set it.
    /// </summary>
    long _SelectObectID = 0;

    /// <summary>
    /// Label colour for objects owned by the local player or their guild; 0xDC / 255f gives a blue
    /// channel of about 0.86 with green at full.
    /// </summary>
    public Color m_MyCityColor = new Color(0, 1.0f, 0xDC / 255f);

    Color m_ColorOfNpc03 = new Color(1.0f, 220 / 255f, 130 / 255f);  //신화 NPC

    /// <summary>
    /// Set by TryAttack once a delayed retry has been reserved, so repeated out-of-range calls
    /// while walking reserve no second timer; RequestAttack clears it when the attack goes out.
    /// </summary>
    bool _isAlreadyTryAttack = false;
    /// <summary>
    /// Set by RequestAttack once the attack packet has been sent; no member of this class clears
    /// it.
    /// </summary>
    bool _isSendingTryAttack = false;

    /// <summary>
    /// Guild whose members MakeGuildChaosObjectSprite draws; it is also stored as Par1 on each
    /// member sprite and compared with the player's guild to choose label colours.
    /// </summary>
    public long _guildChaosGuildID = 0;
    /// <summary>
    /// Handed out once through GetGuildChaosUserAID, which resets it to 0 as it returns the value.
    /// </summary>
    public long _guildChaosUserAID = 0;

    /// <summary>
    /// Lower and upper bounds of the raid boss size computed in GetRaidBossScale.
    /// </summary>
    readonly float _minScale = 20.0f;
    readonly float _maxScale = 70.0f;

    /// <summary>
    /// Keys of the sprites made through this controller. GetInDunObject finds only objects whose
    /// key is listed here, DeleteDunSpriteObject deletes only listed keys, and
    /// DeleteAllLocalMapViewObject deletes every listed key; Add_CharacterObject keeps the entries
    /// unique.
    /// </summary>
    private List<string> _characterObjectKeyList = new List<string>();

    public CSLocalMapViewController()
    {
    }
    //----[프로퍼티]----//
    public static CSLocalMapViewController Instance
    {
        get
        {
            // Created on first access and kept for the process lifetime, so fields such as the
            // selection and the key list carry over between map changes.
            if (instance == null)
            {
                instance = new CSLocalMapViewController();
            }

            return instance;
        }
    }

    /// <summary>
    /// Has no effect before the first OpenMap or after CloseMap, when there is no background to
    /// toggle.
    /// </summary>
    public void ActiveBackGround(bool isActive)
    {
        if (m_bgImg != null)
        {
            m_bgImg.SetActive(isActive);
        }
    }

    /// <summary>
    /// Picks the home-city background by main-building level, but only once the first bundle has
    /// loaded; before that the compulsory image is used at any level. Levels 10..39 use map 2, 40
    /// and above map 3, and anything lower map 1, e.g. level 25 gives MyCityMap_2 and level 40
    /// gives MyCityMap_3.
    /// </summary>
    private string GetMyCityMap()
    {
        string strMyCityMap = "Img/CompulsoryImg/MyCityMap/MyCityMap_1";
        if (ResourceMgr.Instance.IsFirstLoaded)          //제1 bundle 다운로드 complete.
        {
            long fin_bld_lv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
            if (fin_bld_lv >= 10 && fin_bld_lv < 40)
            {
                strMyCityMap = "Img/Background/MyCityMap/MyCityMap_2";
            }
            else if(fin_bld_lv >= 40)
            {
                strMyCityMap = "Img/Background/MyCityMap/MyCityMap_3";
            }
        }

        return strMyCityMap;
    }

    public void OpenMap(BGMapState state)
    {
        // The camera is reset first; the Guild_Chaos branch at the end of this method then
        // overrides its size with a static one.
        CSCameraManager.Instance.MCam.InitMainCameraSizeAndPosition();

        string strMapPath = null;

        // The default resolution is the size the background is allocated at; only Guild_Chaos
        // enlarges it, by 1.5 on each axis, e.g. 640 becomes 960.
        float xResol = MainScreenController.DefaultXResolution;
        float yResol = MainScreenController.DefaultYResolution;

        switch (state)
        {
            case BGMapState.BGMapS_MYCity:
                {
                    strMapPath = GetMyCityMap();                   
                }
                break;
            case BGMapState.BGMapS_City:
                strMapPath = "SecondBundles/Img/Background/ForeignMap";
                break;
            case BGMapState.BGMapS_Farm:
                strMapPath = "SecondBundles/Img/Background/FarmMap";
                break;
            case BGMapState.BGMapS_Silver:
                strMapPath = "SecondBundles/Img/Background/SilverMap";
                break;
            case BGMapState.BGMapS_Iron:
                strMapPath = "SecondBundles/Img/Background/IronMap";
                break;
            case BGMapState.BGMapS_Scenario:
                {
                    // The scenario background comes from the NAT_BG column of the Nation row for
                    // the last played scenario nation read from player data.
                    long fin_last_playscenaro_natid = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
                    strMapPath = CSVDataParser.Instance.GetCSVData("Nation", "NAT_BG", fin_last_playscenaro_natid);

                    if (CSUtils.IsDebug())
                        Debug.Log("FIN_LAST_PLAYSCENARO_NATID " + fin_last_playscenaro_natid + " path:" + strMapPath);
                }
                break;
            case BGMapState.BGMapS_Dungeon:
                {
                    // The map path is looked up by dungeon OID; when the table has no entry the
                    // method returns before the old background is destroyed, so the previous map
                    // stays on screen and no collision object is made.
                    long fin_dun_oid = DungeonManager.Instance.GetDungeonOID(CSPlayer.Instance.CurDunID);

                    strMapPath = CSVDataParser.Instance.GetCSVData("Dungeon", "DG_MAP_PATH", fin_dun_oid);
                    if (strMapPath == null)
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("Failed to find DUN_OID " + CSPlayer.Instance.CurDunID + " " + fin_dun_oid);
                        return;
                    }
                    string collisonPath = null;

                    // Only normal and guild-war dungeons load a collision prefab; other dungeon
                    // types get none. The prefab's own x and y are converted through the view rect
                    // so the collider matches the current resolution, while its z is kept.
                    if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_NORMAL)
                        collisonPath = "Mesh/DunCollision/ShieldBrg_Col";
                    else if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_GWAR)
                        collisonPath = "Mesh/DunCollision/ShieldBG_GWar";

                    if (collisonPath != null)
                    {
                        GameObject collisionPrefab = (GameObject)ResourceMgr.Instance.Load(collisonPath, typeof(GameObject));
                        float fX = 0f;
                        float fY = 0f;
                        MainScreenController.Instance.CalculationSizeByViewRect(collisionPrefab.transform.position.x, collisionPrefab.transform.position.y, out fX, out fY);
                        m_DunCollision = (GameObject)GameObject.Instantiate(collisionPrefab, new Vector3(fX, fY, collisionPrefab.transform.position.z), Quaternion.identity);
                    }
                }
                break;
            case BGMapState.BGMapS_Guild_City:
                strMapPath = "SecondBundles/Img/Scenario/Map_Forest_01";
                break;
            case BGMapState.BGMapS_Guild_House:
                {
                    long iDungeonIndex = 1000;//구단 시설 스테이지 인덱스.

                    strMapPath = "SecondBundles/Img/Background/GuildAgt_MAP_01";

                    if (strMapPath == null && CSUtils.IsDebug())
                        Debug.Log("Failed to find DUN_OID " + CSPlayer.Instance.CurDunID + " " + iDungeonIndex);

                    string collisonPath = null;
                    collisonPath = "Mesh/DunCollision/ShieldBG_GAgit";

                    if (collisonPath != null)
                    {
                        // Same placement as the dungeon collider: the prefab's x and y pass
                        // through CalculationSizeByViewRect and its z is kept.
                        GameObject collisionPrefab = (GameObject)ResourceMgr.Instance.Load(collisonPath, typeof(GameObject));
                        float fX = 0f;
                        float fY = 0f;
                        MainScreenController.Instance.CalculationSizeByViewRect(collisionPrefab.transform.position.x, collisionPrefab.transform.position.y, out fX, out fY);
                        m_DunCollision = (GameObject)GameObject.Instantiate(collisionPrefab, new Vector3(fX, fY, collisionPrefab.transform.position.z), Quaternion.identity);
                    }
                }
                break;
            case BGMapState.BGMapS_Guild_Chaos:
                {
                    long fin_glovar_chaos_mapno = GuildManager.Instance.GetGuildChaosMapIndex();
                    strMapPath = "SecondBundles/Img/Scenario/GuildChaosMap_0" + fin_glovar_chaos_mapno;

                    xResol *= 1.5f;
                    yResol *= 1.5f;
                }
                break;
            default:
                break;
        }

        // The old background and every CS3DImage under it are destroyed before allocating the new
        // one, which also removes the guild-house tiles parented to it.
        if (m_bgImg != null)
        {
            CS3DImage[] images = m_bgImg.GetComponentsInChildren<CS3DImage>();

            foreach (CS3DImage childImage in images)
            {
                GameObject.Destroy(childImage.gameObject);
            }
            GameObject.Destroy(m_bgImg);
            m_bgImg = null;
        }

        // The background is allocated at the origin with depth 10 and the chosen resolution; when
        // allocation fails m_bgImg stays null, and a debug line reports the path.
        m_bgImg = ResourceMgr.Instance.AllocImage(null, strMapPath, 0, 0, 10, (int)xResol, (int)yResol, false, MainScreenController.ScaleFactor);
        if (m_bgImg == null && CSUtils.IsDebug())
            Debug.Log("MapLoaded " + strMapPath);

        // This second pass runs after the background exists, for steps that need it: waking the
        // dungeon HUD, tiling the guild house, or fixing the chaos camera on the background's
        // centre.
        switch (state)
        {
            case BGMapState.BGMapS_Dungeon:
                {
                    MelbeTra.GUIManager.Instance.WakeUpDungeonHUD();
                }
                break;
            case BGMapState.BGMapS_City:
            case BGMapState.BGMapS_Scenario:
                break;
            case BGMapState.BGMapS_Guild_House:
                {
                    float x = m_bgImg.transform.position.x;
                    float y = m_bgImg.transform.position.y;

                    // The guild house map is four tiles: _01 is the background itself and _02.._04
                    // sit right, below and below-right of it, 320 by 200 apart on desktop or those
                    // lengths converted by GetXLength and GetYLength on mobile.
                    float iPlusX = 320f;
                    float iPlusY = 200f;

                    if( GlobalConfig.Instance.IsMobile() )
                    {
                        iPlusX = MainScreenController.GetXLength( 320f );
                        iPlusY = MainScreenController.GetYLength( 200f );
                    }

                    // i counts three passes while iNum runs 2, 3, 4 to pick both the tile image
                    // and its offset; e.g. on desktop with the background at (0, 0), iNum 4 lands
                    // at (320, -200, 10).
                    for (int i = 0, iNum = 2; i < 3; ++i, ++iNum)
                    {
                        GameObject backGroundY = ResourceMgr.Instance.AllocImage(null, "SecondBundles/Img/Background/GuildAgt_MAP_0" + iNum, 0, 0, 10, MainScreenController.DefaultXResolution, MainScreenController.DefaultYResolution, false, MainScreenController.ScaleFactor);
                        if (backGroundY != null)
                        {
                            backGroundY.transform.parent = m_bgImg.transform;
                            if (iNum == 2)
                            {
                                backGroundY.transform.position = new Vector3(x + iPlusX, y, 10f);
                            }
                            else if (iNum == 3)
                            {
                                backGroundY.transform.position = new Vector3(x, y - iPlusY, 10f);
                            }
                            else if (iNum == 4)
                            {
                                backGroundY.transform.position = new Vector3(x + iPlusX, y - iPlusY, 10f);
                            }
                        }
                    }
                }
                break;
            case BGMapState.BGMapS_Guild_Chaos:
                {
                    // The chaos map is viewed with a fixed camera size of 150 centred on the
                    // background, after the default camera setup done at the start.
                    CSCameraManager.Instance.MCam.SetStaticCameraSize(150, m_bgImg.transform.position.x, m_bgImg.transform.position.y);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Refreshes the tabs of the resource movement window for province ProID and returns when the
    /// window is not open. A tab is visible only when the province's WP_SILVER or WP_IRON value is
    /// above zero.
    /// </summary>
    public void Update5295_WIN_ResourceMovement(long ProID)
    {
        string resourceMovingUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5295_WIN_ResourceMovement");
        BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow(resourceMovingUIPath);
        if (window == null)
            return;

        long fin_wp_silver = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_SILVER", ProID);

        BitToggle silver = window.GetControlByType<BitToggle>("5295_TAB_Silver");
        if (fin_wp_silver > 0)
        {
            silver.Visible = true;
        }
        else
        {
            silver.Visible = false;
        }

        long fin_wp_iron = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_IRON", ProID);

        BitToggle iron = window.GetControlByType<BitToggle>("5295_TAB_Iron");
        if (fin_wp_iron > 0)
        {
            iron.Visible = true;
        }
        else
        {
            iron.Visible = false;
        }

        // With silver but no iron, grain moves to the centre of the hidden iron tab and silver is
        // placed after grain with a gap of a quarter of grain's width; e.g. iron at x = 100 with
        // width 80 puts grain at x = 140.
        if (fin_wp_iron <= 0 && fin_wp_silver > 0)
        {
            BitToggle grain = window.GetControlByType<BitToggle>("5295_TAB_Grain");
            grain.ForceSetPosition(iron.Position.x + iron.Position.width / 2.0f, grain.Position.y);
            silver.ForceSetPosition(grain.Position.x + grain.Position.width + grain.Position.width / 4.0f, silver.Position.y);
        }
    }

    /// <summary>
    /// state is the map being closed and tstate the one being opened next. The background,
    /// collision object and all listed sprites go first whatever the state, then the window tied to
    /// the closed map is removed.
    /// </summary>
    public void CloseMap(BGMapState state, BGMapState tstate)
    {
        if (m_bgImg != null)
        {
            CS3DImage[] images = m_bgImg.GetComponentsInChildren<CS3DImage>();
            foreach (CS3DImage childImage in images)
            {
                GameObject.Destroy(childImage.gameObject);
            }
            GameObject.Destroy(m_bgImg);
            m_bgImg = null;
            // The collision object is destroyed only here, so it is removed only when a background
            // existed.
            if (m_DunCollision != null)
            {
                GameObject.Destroy(m_DunCollision);
                m_DunCollision = null;
            }
        }

        // DeleteAllLocalMapViewObject decides from CSBackGroundViewController.CurBGMapState, not
        // from state, whether the managed sprite pools are also released.
        DeleteAllLocalMapViewObject();

        string uiPath = null;

        switch (state)
        {
            case BGMapState.BGMapS_MYCity:
                break;
            case BGMapState.BGMapS_City:
                {
                    uiPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5294_WIN_AreaMovement");
                    MelbeTra.GUIManager.Instance.DeleteGUIObject(uiPath, 0f);
                }
                break;
            case BGMapState.BGMapS_Farm:
                {
                    uiPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5295_WIN_ResourceMovement");
                    // Farm, silver and iron share the 5295 resource movement window, so it is kept
                    // when moving between any two of those maps and deleted otherwise; e.g. Farm
                    // to Iron keeps it, Farm to City removes it.
                    if (tstate != BGMapState.BGMapS_Silver && tstate != BGMapState.BGMapS_Iron)
                        MelbeTra.GUIManager.Instance.DeleteGUIObject(uiPath, 0f);
                }
                break;
            case BGMapState.BGMapS_Silver:
                {
                    uiPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5295_WIN_ResourceMovement");
                    if (tstate != BGMapState.BGMapS_Farm && tstate != BGMapState.BGMapS_Iron)
                        MelbeTra.GUIManager.Instance.DeleteGUIObject(uiPath, 0f);
                }
                break;
            case BGMapState.BGMapS_Iron:
                {
                    uiPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5295_WIN_ResourceMovement");
                    if (tstate != BGMapState.BGMapS_Silver && tstate != BGMapState.BGMapS_Farm)
                        MelbeTra.GUIManager.Instance.DeleteGUIObject(uiPath, 0f);
                }
                break;
            case BGMapState.BGMapS_Scenario:
                {
                    uiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario");
                    MelbeTra.GUIManager.Instance.DeleteGUIObject(uiPath, 0f);

                    long fin_last_playscenaro_natid = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);

                    // Closing the scenario map also clears arrow buttons, but only when the last
                    // played scenario nation is 100.
                    if(fin_last_playscenaro_natid == 100L)
                        CSSceneController.Instance.ClearArrowBtns();
                }
                break;
            case BGMapState.BGMapS_Dungeon:
                {
                    MelbeTra.GUIManager.Instance.SleepHUDMenu(GUIManager.HUDType._Dungeon_Normal);
                }
                break;
            case BGMapState.BGMapS_Guild_City:
                {
                    uiPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5291_WIN_GuildAreaMovement");
                    MelbeTra.GUIManager.Instance.DeleteGUIObject(uiPath, 0f);
                }
                break;
            case BGMapState.BGMapS_Guild_House:
                {
                    MelbeTra.GUIManager.Instance.DeleteAllGuildAgitBldUI();
                }
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so strID is one of 3900149..3900161 and
    /// stays under the 3900162 cap.
    /// </summary>
    public void MakeNPCDialLog(long troopsPosID)
    {
        int strID = 3900149 + UnityEngine.Random.Range(0,13);
        strID = Mathf.Min(strID, 3900162);
        string name = StringManager.Instance.GetString_KR(strID);

        long posX = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POS_X", troopsPosID);
        long posY = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POS_Y", troopsPosID);

        // The balloon is placed at the troop position from the TroopsPosition table, minus the
        // scenario sprite margin in y, then shifted by (-77, -130) before conversion through
        // GetXLength and GetYLength.
        posY -= (int)GlobalVar.CONST_SECNARIO_SPRITE_MARGIN;

        string uiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleTalkBalloonUI/5484_WIN_Scenario_NPC_Dialog");

        BitWindow window = MelbeTra.GUIManager.Instance.AddGUIObject(uiPath, 0, 0);
        if (window != null)
        {
            window.Set_Location(MainScreenController.GetXLength(posX - 77), MainScreenController.GetYLength(posY - 130));

            BitLabel label = window.GetControlByType<BitLabel>("5484_LBL_Dialog");
            label.Text = name;
        }
    }

    public void MakeEffectBuildingLvUp(long buindingID)
    {
        string Effect_Lv_Up_Ready = "Effect/ShurikenMagic/Effects/manaRitual";
        CSParticleEffectMgr.Instance.CreateEffect(Effect_Lv_Up_Ready, new Vector3(-1000, -0.5f, 16f));
    }
    //===========이벤트 클릭관련
    public void OnMyBuildingClicked(long buildingID)
    {
        // The building window opens only when the building has a level above 0, so clicks on
        // unbuilt plots do nothing.
        long lv = CSPlayer.Instance.GetBuildingLV(buildingID);
        if (lv > 0)
        {
            MelbeTra.GUIManager.Instance.Open_5129_WIN_Building(buildingID);
        }
    }

    public void OnQuestAlarmClicked(long QuestID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnQuestAlarmClicked  " + QuestID);

        MelbeTra.GUIManager.Instance.Open_5520_WIN_MissionRight("5520_GRP_MissionAccept", QuestID);
    }

    /// <summary>
    /// IDs of 0 or below are ignored.
    /// </summary>
    public void OnHalidomClicked(long HalidomID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnHalidomClicked  " + HalidomID);
        if (HalidomID > 0)
        {
            // LastMSGKeyValue is set before the message is raised, so anything reading it while
            // handling NSYS_HALIDOM_BUY sees this halidom.
            MsgSystem.Instance.LastMSGKeyValue = HalidomID;
            MsgSystem.Instance.OnMsg("NSYS_HALIDOM_BUY", new object[] { 200 });
        }
    }

    public void OnRecommendClicked()
    {
        // The blocking UI goes up before the recommender list request is sent; it is not taken
        // down in this method.
        MelbeTra.GUIManager.Instance.AddBlockStateUI();
        CSGameConnector.Instance.RequestRecommanderList();

        if (CSUtils.IsDebug())
            Debug.Log("OnRecommendClicked  ");
    }
    
    public void OnLotteryQuestClicked()
    {
        CSGameConnector.Instance.RequestLotteryInfo();
        if (CSUtils.IsDebug())
            Debug.Log("OnLotteryQuestClicked  ");
    }

    /// <summary>
    /// Chooses a message or window from the guild's agit-war value (guild data 24123) and the
    /// player's duty ID. No guild gives the not-joined message. A value below 0 gives the build
    /// confirmation for duty above 1 and the no-authority message otherwise. A value of 0 or more
    /// opens the enter-guild window for duty above 1 and shows the not-joined message otherwise.
    /// </summary>
    public void OnEnterGuildClicked()
    {
        long myGuildID = GuildManager.Instance.GetMyGuildID();

        Guild pGuild = GuildManager.Instance.FindGuild(myGuildID);
        if (pGuild != null)
        {
            long isStartAgitWar;
            pGuild.GetData(24123L, out isStartAgitWar);

            long myAID = CSPlayer.Instance.GetAID();
            long dutyID = GuildManager.Instance.GetDutyID(myAID);

            if (isStartAgitWar < 0)
            {
                if (dutyID > 1L)
                {
                    MsgSystem.Instance.OnMsg("GASYS_BUILDGA_CONFIRM");
                }
                else
                {
                    MsgSystem.Instance.OnMsg("GASYS_BUILDGA_NOAUTHORITY");
                }
            }
            else
            {
                if (dutyID > 1L)
                {
                    //구단 들어감.
                    MelbeTra.GUIManager.Instance.Open_5598_WIN_EnterGuild();
                }
                else
                {
                    MsgSystem.Instance.OnMsg("GASYS_NOTJOINED_GUILD");
                }
            }
        }
        else
        {
            MsgSystem.Instance.OnMsg("GASYS_NOTJOINED_GUILD");
        }
    }

    
    /// <summary>
    /// Outside the player's own agit every click goes to ToggleOtherGuildAgitBuildingInfo. Inside
    /// it, known buildings open their window or send a request, and any other ID below 100 requests
    /// that building's status; unmatched IDs of 100 or more do nothing.
    /// </summary>
    public void OnGuildAgitBldClicked(long gAgitBldID)
    {
        if( !GuildManager.Instance.IsInMyGuildAgit() )
        {
            ToggleOtherGuildAgitBuildingInfo(gAgitBldID);
            if (CSUtils.IsDebug())
                Debug.Log("타군단 진영이라서 안됨." + gAgitBldID);
        }
        else
        {
            if (gAgitBldID == (long) GUILD_AGITBLDG.GAB_FLAG)
            {
                MsgSystem.Instance.OnMsg("GAWSYS_PORTAL_NOEXIT");
            }
            else if (gAgitBldID == (long) GUILD_AGITBLDG.GAB_LABORATORY)
            {
                MelbeTra.GUIManager.Instance.Open_GuildAgitRoulette(GuildManager.Instance.GetMyGuildID());
            }
            else if ((int)gAgitBldID == (int)GUILD_AGITBLDG.GAB_RESOLUTION)
            {
                MelbeTra.GUIManager.Instance.Open_5516_WIN_AgitResolution();
            }
            else if ((int)gAgitBldID == (int)GUILD_AGITBLDG.GAB_RANCH)
            {
                MelbeTra.GUIManager.Instance.Open_5705_WIN_AgitRanch();
            }
            else if ((int)gAgitBldID == (int)GUILD_AGITBLDG.GAB_LAUNDRY)
            {
                MelbeTra.GUIManager.Instance.Open_5517_WIN_Laundry();
            }
            else if (gAgitBldID == (long)GUILD_AGITBLDG.GAB_BOARD)
            {
                long fin_user_aid = CSPlayer.Instance.GetAID();
                // The board sends a single event request command tagged with the player's AID
                // rather than opening a window here.
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.PACKETCOMMAND_GUILDAGIT_EVENT_REQ, VarOwnerType.CommandOwnerType, fin_user_aid);
            }
            else if ((long) gAgitBldID == (long)GUILD_AGITBLDG.GAB_RAID)
            {
                MelbeTra.GUIManager.Instance.RequestRaidInfo(12L);
            }
            else if (gAgitBldID < 100)
            {
                MelbeTra.GUIManager.Instance.RequestStatusGuildAgit(gAgitBldID, 0);
            }
        }
    }

    /// <summary>
    /// In another guild's agit, board and laboratory clicks do nothing and any other building needs
    /// the player in range first. The flag starts a harvest request when pillage is allowed. The
    /// other buildings toggle an info window: an open one is closed, otherwise all five info
    /// windows are closed before this one opens, so at most one is shown.
    /// </summary>
    void ToggleOtherGuildAgitBuildingInfo(long gAgitBldID)
    {
        if ((int)gAgitBldID == ((int)GUILD_AGITBLDG.GAB_BOARD) || (int)gAgitBldID == ((int)GUILD_AGITBLDG.GAB_LABORATORY))
            return;
        if (!MelbeTra.GUIManager.Instance.IsPlayerInRangeInDungeon((GUILD_AGITBLDG)gAgitBldID))
        {
            MsgSystem.Instance.OnMsg("TEXTBOX_NoAttack_Distance");
            return;
        }
        long fin_user_aid = CSPlayer.Instance.GetAID();
        if (gAgitBldID == (long)GUILD_AGITBLDG.GAB_FLAG)
        {
            if (GuildManager.Instance.IsStealResourceAtFlagWar())
            {
                //여기서 약탈 가능 여부
                CSGameConnector.Instance.SendVarOne(17L, 0, VarOwnerType.DataVarValueList, fin_user_aid);
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.PACKETCOMMAND_GUILDAGIT_HARVEST_START_REQ, VarOwnerType.CommandOwnerType, fin_user_aid);
            }
            else
            {
                MsgSystem.Instance.OnMsg("GAWSYS_NOPILLAGE_EXIT");
            }
            return;
        }

        // GetOtherGuildAgitBuildingInfo gives string.Empty for buildings outside its five cases,
        // so those are looked up and added with an empty path.
        if (MelbeTra.GUIManager.Instance.FindGUIObject(GetOtherGuildAgitBuildingInfo((GUILD_AGITBLDG)gAgitBldID)) == true)
            MelbeTra.GUIManager.Instance.DeleteGUIObject(GetOtherGuildAgitBuildingInfo((GUILD_AGITBLDG)gAgitBldID), 0f);
        else
        {
            MelbeTra.GUIManager.Instance.DeleteGUIObject(GetOtherGuildAgitBuildingInfo(GUILD_AGITBLDG.GAB_CASTLE), 0);
            MelbeTra.GUIManager.Instance.DeleteGUIObject(GetOtherGuildAgitBuildingInfo(GUILD_AGITBLDG.GAB_MINE), 0);
            MelbeTra.GUIManager.Instance.DeleteGUIObject(GetOtherGuildAgitBuildingInfo(GUILD_AGITBLDG.GAB_WORKSHOP), 0);
            MelbeTra.GUIManager.Instance.DeleteGUIObject(GetOtherGuildAgitBuildingInfo(GUILD_AGITBLDG.GAB_DUNGEON), 0);
            MelbeTra.GUIManager.Instance.DeleteGUIObject(GetOtherGuildAgitBuildingInfo(GUILD_AGITBLDG.GAB_BOARD), 0);

            string pathInfo = GetOtherGuildAgitBuildingInfo((GUILD_AGITBLDG)gAgitBldID);
            MelbeTra.GUIManager.Instance.AddGUIObject(pathInfo, 0, gAgitBldID);
        }
    }

    /// <summary>
    /// Refreshes the four agit-war info windows, passing 0, 1, 2 and 3 as the last argument in the
    /// order castle, mine, workshop, dungeon; the board window is not refreshed here.
    /// </summary>
    public void UpdateOtherGuildAgitBuildingInfoIfOpend()
    {
        MelbeTra.GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5907_WIN_AWarCastle"), 0L, 0L);
        MelbeTra.GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5908_WIN_AWarMine"), 0L, 1);
        MelbeTra.GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5909_WIN_AWarWorkshop"), 0L, 2L);
        MelbeTra.GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5910_WIN_AWarDungeon"), 0L, 3L);
    }

    /// <summary>
    /// Maps the five agit buildings that have an info window to their GUI path; any other value
    /// yields string.Empty.
    /// </summary>
    public string GetOtherGuildAgitBuildingInfo(GUILD_AGITBLDG gAgitBldID)
     {
        switch (gAgitBldID)
        {
            case GUILD_AGITBLDG.GAB_CASTLE:
                return UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5907_WIN_AWarCastle");
            case GUILD_AGITBLDG.GAB_MINE:
                return UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5908_WIN_AWarMine");
            case GUILD_AGITBLDG.GAB_WORKSHOP:
                return UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5909_WIN_AWarWorkshop");
            case GUILD_AGITBLDG.GAB_DUNGEON:
                return UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5910_WIN_AWarDungeon");
            case GUILD_AGITBLDG.GAB_BOARD:
                return UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5515_WIN_AgitBoard");
        }
        return string.Empty;
    }

    /// <summary>
    /// Owner 0, an unclaimed slot, or the local player opens the natural-resource window for that
    /// slot at once; any other owner starts an other-user info request of the CITY type.
    /// </summary>
    public void OnLocalAssetClicked(long OwnerAID, long subIndex, WorldAssetType assetType)
    {
        if (OwnerAID == 0 || OwnerAID == CSPlayer.Instance.GetAID())
        {
            if (CSUtils.IsDebug())
                Debug.Log("OnLocalAssetClicked = " + OwnerAID);
            MelbeTra.GUIManager.Instance.OpenAssetUI_5220_WIN_NaturalResources(assetType, OwnerAID, subIndex);
        }
        else 
        {
            CSPlayer.Instance.RequestOtherUserinfo(CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_CITY, OwnerAID);
        }
    }

    /// <summary>
    /// This and the two wrappers below only fix the asset type passed to OnLocalAssetClicked for
    /// farm, iron and silver slots.
    /// </summary>
    public void OnLocalFarmClicked(long OwnerAID, long subIndex)
    {
        OnLocalAssetClicked(OwnerAID, subIndex, WorldAssetType.WAT_Farm);
    }

    public void OnLocalIronClicked(long OwnerAID, long subIndex)
    {
        OnLocalAssetClicked(OwnerAID, subIndex, WorldAssetType.WAT_Iron);
    }

    public void OnLocalSilverClicked(long OwnerAID, long subIndex)
    {
        OnLocalAssetClicked(OwnerAID, subIndex, WorldAssetType.WAT_Silver);
    }

    /// <summary>
    /// Does nothing while the pending other-player request is of the MAIL type. Otherwise the
    /// owner's slot index comes from CSCurLocalMapInfo, GlobalVar.ErrorValue when the owner holds
    /// no slot. Guild chaos shows the chaos user info, the home city shows nothing, and other maps
    /// open the natural-resource window, or for estates the ally-area window, using the last
    /// requested resource type.
    /// </summary>
    public void ShowLocalOtherUserInfo(long userAID)
    {
        if (CSPlayer.Instance.IsRequestingOtherPlayerInfo != CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_MAIL)
        {
            //타유저정보를 볼경우 현재 지역 월드맵 주인용의 경우 그아이디가 소지한 하위리소소 소유권 아이디를 찾은다음 행동을 해야 한다.
            long LocalResIdx = CSCurLocalMapInfo.Instance.GetLocalResourcesIndex(userAID);
            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_Chaos)
            {
                MelbeTra.GUIManager.Instance.Open_5601_WIN_GuildChaosUserInfo(userAID);
            }
            else if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_MYCity)
            {
                if (((WorldAssetType)CSCurLocalMapInfo.Instance.LastReqResourceType) != WorldAssetType.WAT_Estate)
                {
                    MelbeTra.GUIManager.Instance.OpenAssetUI_5220_WIN_NaturalResources(((WorldAssetType)CSCurLocalMapInfo.Instance.LastReqResourceType), userAID, LocalResIdx);
                }
                else
                {
                    MelbeTra.GUIManager.Instance.OpenAssetUI_5290_WIN_AreaAlly((WorldAssetType)WorldAssetType.WAT_Estate, userAID, LocalResIdx);
                }
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// Clicking one's own estate opens the own-castle window and resets the pending other-player
    /// request type to NONE; any other owner sends a CITY-type info request.
    /// </summary>
    public void OnLocalOtherUserClicked(long OwnerAID, long subIndex)
    {
        if (OwnerAID == CSPlayer.Instance.GetAID())
        {
            MelbeTra.GUIManager.Instance.OpenAssetUI_5289_WIN_AreaMyCastel(WorldAssetType.WAT_Estate, OwnerAID, subIndex);
            CSPlayer.Instance.IsRequestingOtherPlayerInfo = CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_NONE;
            return;
        }

        CSPlayer.Instance.RequestOtherUserinfo(CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_CITY, OwnerAID);
    }

    //NPC 클릭 
    public void OnTroopsClicked(long nationID, long troopsPosID)
    {
        // GMs also get a chat line with the nation, position ID, name and level before the normal
        // click handling.
        if (CSPlayer.Instance.IsGM())
        {
            string troopsName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_NAME", troopsPosID);
            long level = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", troopsPosID);

            CSChatManager.Instance.ChatLog(String.Format("[GM] NID = {0}, TPOS_ID = {1}, TPOS_NAME = {2}, LV = {3}", nationID, troopsPosID, troopsName, level));
        }

        // The global value 20014 is compared with the position's value at 22205: when it is
        // greater the server is asked for the troop position's info, otherwise the go-to-war
        // window opens at once. A position missing from player data logs in debug and does
        // nothing.
        long fin_troop_enable_key;
        GlobalInfo.Instance.GetData(20014L, out fin_troop_enable_key);

        TroopsPos pTPOS = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(nationID, troopsPosID);
        if (pTPOS == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("TPOS_REQ_ATK_POSID " + troopsPosID);
            return;
        }
        long TPOS_ATK_PW = pTPOS.GetVarValue(22205);

        if (fin_troop_enable_key > TPOS_ATK_PW)
        {
            CSGameConnector.Instance.SendVar2AndCommand(PacketCommandID.PACKETCOMMAND_GET_TROOPSPOSINFO_REQ, nationID, troopsPosID);
        }
        else
        {
            MelbeTra.GUIManager.Instance.OpenAssetUI_5292_WIN_GoToWarEnemyCorps(nationID, troopsPosID);
        }
    }

    /// <summary>
    /// A position with no prerequisite (TPOS_REQ_ATK 0 or below) is attackable. Otherwise the
    /// prerequisite, looked up under its own nation from TPOS_NAT, must exist in player data with a
    /// value above 0 at 22204. reqTroopsPos returns the prerequisite ID whatever the result, e.g. 0
    /// when there is none.
    /// </summary>
    public bool IsAttackableTroops(long troopsPosID, out long reqTroopsPos)
    {
        long TPOS_REQ_ATK = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_REQ_ATK", troopsPosID);
        long TPOS_NAT = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", TPOS_REQ_ATK);

        reqTroopsPos = TPOS_REQ_ATK;

        if (TPOS_REQ_ATK > 0)
        {
            TroopsPos pTPOS = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(TPOS_NAT, TPOS_REQ_ATK);
            if (pTPOS == null)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("TPOS_REQ_ATK_POSID " + TPOS_REQ_ATK);
                return false;
            }
            long TPOS_ATK_PW = pTPOS.GetVarValue(22204);
            if (TPOS_ATK_PW <= 0)
                return false;
        }

        return true;
    }

    //============비주얼 컨트롤러
    public void Update5293_WIN_GoToWarScenario()
    {
        // Returns when the scenario window is not open; otherwise redraws it for the last played
        // scenario nation.
        string goToWarScenarioUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario");
        BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow(goToWarScenarioUIPath);
        if (window == null)
            return;

        long CUR_FIN_LAST_PLAYSCENARO_NATID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);   //FIN_LAST_PLAYSCENARO_NATID

        UpdateNew5293_WIN_GoToWarScenarioSub(CUR_FIN_LAST_PLAYSCENARO_NATID, window);  //CUR_FIN_LAST_PLAYSCENARO_NATID
    }

    /// <summary>
    /// A nation counts as enterable when the player has data for it and its spawn prerequisite,
    /// NAT_REQ_SPAWN used as the nation and NAT_REQ_SPAWN_TROOP as the position, exists in player
    /// data with a value above 0 at 22204. A prerequisite missing from player data makes it not
    /// enterable.
    /// </summary>
    public bool IsEnterableNation(long NationID)
    {
        long fin_nat_req_spawn = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_REQ_SPAWN", NationID);
        long fin_nat_req_spawn_troop = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_REQ_SPAWN_TROOP", NationID);

        LanvoTra.PlayerData.Nation pNation = CSPlayer.Instance.GetPlayerInfo(0).GetNation(NationID);
        if (pNation == null)
            return false;

        LanvoTra.PlayerData.TroopsPos pTPOS = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(fin_nat_req_spawn, fin_nat_req_spawn_troop);
        if (pTPOS != null)
        {
            long TPOS_ATK_PW;
            pTPOS.GetData(22204L, out TPOS_ATK_PW);

            if (TPOS_ATK_PW > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Lays out the scenario navigation window: the main label names the current nation, the up
    /// arrow appears only for main nations with a known neighbour, and the left and right arrows
    /// follow the scenario chain. For a main nation the left target is the previous nation from
    /// NAT_REQ_SPAWN; for a non-main nation it is the neighbour.
    /// </summary>
    private void UpdateNew5293_WIN_GoToWarScenarioSub(long CUR_FIN_LAST_PLAYSCENARO_NATID, BitWindow window)
    {
        if (window == null)
            return;

        long fin_nat_is_main = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_IS_MAIN", CUR_FIN_LAST_PLAYSCENARO_NATID);
        long fin_nat_neighbor = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_NEIGHBOR", CUR_FIN_LAST_PLAYSCENARO_NATID);
        // A neighbour the player has no data for is treated as none (0), so no up arrow or left
        // arrow is offered for it.
        if (fin_nat_neighbor != 0)
        {
            LanvoTra.PlayerData.Nation pNeighbor = CSPlayer.Instance.GetPlayerInfo(0).GetNation(fin_nat_neighbor);
            if (pNeighbor == null)
                fin_nat_neighbor = 0;
        }

        BitLabel main = window.GetControlByType<BitLabel>("5293_LBL_Main");
        if (main != null)
        {
            main.Text = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_NAME", CUR_FIN_LAST_PLAYSCENARO_NATID);
        }

        BitGroup arrowUpGroup = window.GetControlByType<BitGroup>("5293_GRP_ArrowUp");
        // Without the up-arrow group the method stops here, leaving the left and right arrows as
        // they were.
        if (arrowUpGroup == null)
            return;

        // Nation 100 hides the AllBG button; nothing in this method shows it again for other
        // nations.
        if (CUR_FIN_LAST_PLAYSCENARO_NATID == 100L)
        {
            BitButton allButton = window.GetControlByType<BitButton>("5293_BTN_AllBG");
            if (allButton != null)
                allButton.Visible = false;
        }

        // All up-arrow children are hidden first and shown again only when a neighbour exists, so
        // a stale arrow from a previous nation does not remain.
        arrowUpGroup.SetVisibleChild(false);
         
        if (fin_nat_is_main == 1)
        {
            if (fin_nat_neighbor != 0)
            {
                BitButton upButton = window.GetControlByType<BitButton>("5293_BTN_Up");
                if (upButton != null)
                {
                    upButton.Text = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_NAME", fin_nat_neighbor);
                    upButton.VarkeyValue = fin_nat_neighbor;
                }

                arrowUpGroup.SetVisibleChild(true);

                if (IsEnterableNation(fin_nat_neighbor))
                    arrowUpGroup.Enabled = true;
                else
                    arrowUpGroup.Enabled = false;

            }

            long preID = GetPreNationIDOnScenario(CUR_FIN_LAST_PLAYSCENARO_NATID);                  //레프트버튼 이름 뽑을 대상.            
            ShowLeftScenarioNation(preID, window);

            long postID = GetPostNationIDOnScenario(CUR_FIN_LAST_PLAYSCENARO_NATID);
            ShowRightScenarioNation(postID, window);
        }
        else
        {
            ShowLeftScenarioNation(fin_nat_neighbor, window);

            long postID = GetPostNationIDOnScenario(CUR_FIN_LAST_PLAYSCENARO_NATID);
            ShowRightScenarioNation(postID, window);
        }
    }

    /// <summary>
    /// Hidden for IDs of 0 or below and for 120. Otherwise shown, and enabled when
    /// IsEnterableNation holds. Nation 130 also needs the main building above level 1, otherwise it
    /// is hidden and disabled; when reachable and player data 21008 equals 2, the right button is
    /// highlighted for the tutorial quest.
    /// </summary>
    void ShowRightScenarioNation(long RightNationID, BitWindow window)
    {
        if (window == null)
            return;

        BitGroup rightGroup = window.GetControlByType<BitGroup>("5293_GRP_ArrowRight");
        if (rightGroup == null)
            return;

        if (RightNationID <= 0 || RightNationID == 120)
        {
            rightGroup.Visible = false;
            return;
        }

        rightGroup.Visible = true;
        BitButton rightButton = window.GetControlByType<BitButton>("5293_BTN_Right");
        rightButton.Text = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_NAME", RightNationID);
        if (IsEnterableNation(RightNationID))
        {
            if (RightNationID == 130L)
            {
                if (CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID) > 1)
                {
                    rightGroup.Visible = true;
                    rightGroup.Enabled = true;

                    long finLastScenarioNationID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21008);
                    if (finLastScenarioNationID == 2L)
                    {
                        string goToWarScenarioUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario");
                        if (GlobalConfig.Instance.IsMobile())
                        {
                            MelbeTra.GUIManager.Instance.HighLightControl(goToWarScenarioUIPath, "5293_BTN_Right", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
                        }
                        else
                        {
                            MelbeTra.GUIManager.Instance.HighLightControl(goToWarScenarioUIPath, "5293_BTN_Right", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
                        }
                    }
                }
                else
                {
                    rightGroup.Visible = false;
                    rightGroup.Enabled = false;
                }
            }
            else
            {
                rightGroup.Enabled = true; 
            }
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("오른쪽버튼 false " + RightNationID);
            }
            
            rightGroup.Enabled = false;
        }
    }

    /// <summary>
    /// Only nation IDs above 100 get a visible, enabled left arrow, with no IsEnterableNation
    /// check; otherwise the arrow is hidden and its text cleared. For nation 140 the left button is
    /// highlighted while quest 10601 is in progress and troop position 10219 is cleared.
    /// </summary>
    void ShowLeftScenarioNation(long LeftNationID, BitWindow window)
    {
        if (window == null)
            return;

        BitGroup leftGroup = window.GetControlByType<BitGroup>("5293_GRP_ArrowLeft");
        if (leftGroup == null)
            return;

        BitButton leftButton = window.GetControlByType<BitButton>("5293_BTN_Left");
        if (LeftNationID > 100L)
        {
            leftGroup.Visible = true;
            leftGroup.Enabled = true;
            leftButton.Text = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_NAME", LeftNationID);

            if (LeftNationID == 140L)
            {
                long Quest_ID_NJ = 10601L;
                long TPOS_ID = 10219L;
                PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(0);
                if (player != null)
                {
                    long tpos_nat = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", TPOS_ID);
                    if (player.IsHavingQuestIng(Quest_ID_NJ) && player.IsClearTroopsPos(tpos_nat, TPOS_ID))
                    {
                        string goToWarScenarioUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario");
                        MelbeTra.GUIManager.Instance.HighLightControl(goToWarScenarioUIPath, "5293_BTN_Left", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
                    }
                }
            }
        }
        else
        {
            leftGroup.Visible = false;
            leftGroup.Enabled = false;
            leftButton.Text = string.Empty;
        }
    }

    /// <summary>
    /// Left asks the server for the nation from GetPreNationIDOnScenario and right for the one from
    /// GetPostNationIDOnScenario, both worked out from the last played nation.
    /// </summary>
    public void ScenarioChangeBtnClicked(bool IsLeft)
    {
        long fin_last_playscenaro_natid = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
        if (IsLeft)
        {
            long preNationID = GetPreNationIDOnScenario(fin_last_playscenaro_natid);
            CSGameConnector.Instance.RequestChangePlayScenario(preNationID);
        }
        else
        {
            long postNationID = GetPostNationIDOnScenario(fin_last_playscenaro_natid);
            CSGameConnector.Instance.RequestChangePlayScenario(postNationID);
        }
    }

    /// <summary>
    /// The previous nation is the NAT_REQ_SPAWN value of the current nation's row, 0 when it has
    /// none.
    /// </summary>
    public long GetPreNationIDOnScenario(long CurNatioID)
    {
        return CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_REQ_SPAWN", CurNatioID);
    }

    /// <summary>
    /// Scans the Nation table in key order for the first row of NAT_TYPE 1 that is a main nation
    /// and names CurNationID as its NAT_REQ_SPAWN, and returns that row's key as a number, or 0
    /// when none matches.
    /// </summary>
    public long GetPostNationIDOnScenario(long CurNationID)
    {
        long postNationID = 0;

        CSVStream natinCSV = CSVDataParser.Instance.GetCSVTable("Nation");

        List<string> keyList = natinCSV.GetKeyList();
        for (int i = 0, imax = keyList.Count; i < imax; ++i)
        {
            string key = keyList[i];

            long TYPE = natinCSV.GetIntData(key, "NAT_TYPE");
            if (TYPE != 1)
                continue;

            long fin_nat_req_spwan = natinCSV.GetIntData(key, "NAT_REQ_SPAWN");
            long fin_nat_is_main = natinCSV.GetIntData(key, "NAT_IS_MAIN");
            // When the current nation is 3003 every type-1 row counts as main, so any type-1 row
            // spawned from 3003 can be the next nation.
            if (CurNationID == 3003L)
                fin_nat_is_main = 1;

            if (fin_nat_is_main == 1 && fin_nat_req_spwan == CurNationID)
            {
                postNationID = CSVStream.GetInt(key);

                return postNationID;
            }
        }

        return postNationID;
    }



    public long SelectObectID
    {
        get
        {
            return _SelectObectID;
        }
        set
        {
            _SelectObectID = value;
        }
    }
 
    /// <summary>
    /// Returns the existing object info when strKey is already known to the manager. Otherwise it
    /// loads Prefabs/&lt;path&gt; converted for the platform, instantiates it at the origin named
    /// strKey, adds a CSObject3D, registers it with the manager and records the key here; a prefab
    /// that fails to load gives null.
    /// </summary>
    public CSCharacterObjectInfo MakePrefabObjectChild(string path, string strKey)
    {
        CSCharacterObjectInfo pObjectInfo = CSCharacterObjectInfoManager.Instance.FindObjectInfo(strKey);
        if (pObjectInfo == null)
        {
            GameObject pPacket = (GameObject)ResourceMgr.Instance.Load(UIPathInfo.Instance.GetConvertPathByPlatfrom("Prefabs/" + path), typeof(GameObject));
            if (pPacket != null)
            {
                GameObject pCharacter = (GameObject)GameObject.Instantiate(pPacket, Vector3.zero, Quaternion.identity);
                if (pCharacter != null)
                {
                    pCharacter.name = strKey;
                    pObjectInfo = (CSObject3D)(pCharacter.AddComponent(typeof(CSObject3D)));
                    pObjectInfo.Set_CharacterObjectEventHandler();
                    CSCharacterObjectInfoManager.Instance.AddSpriteHashTable(strKey, pObjectInfo);
                    Add_CharacterObject(strKey);
                }
            }
        }

        return pObjectInfo;
    }

    /// <summary>
    /// Size grows by one per level from 20 at level 1 and stops at 70; e.g. level 1 gives 20, level
    /// 30 gives 49 and level 60 is capped at 70. The z scale stays 1.5.
    /// </summary>
    private Vector3 GetRaidBossScale( long level )
    {
        float size = Math.Min(_minScale + (level - 1), _maxScale );
        return new Vector3(size, size, 1.5f);
    }

    /// <summary>
    /// The 3D path is the TPOS_SPR of the troop position ID read from the object's value at 23655.
    /// </summary>
    string GetDunTroops3DPath(DunTroopsObject dunTObject)
    {
        long fin_troopobj_nid;
        dunTObject.GetData(23655L, out fin_troopobj_nid);
        string path =  CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", fin_troopobj_nid);
        return path;
    }

    /// <summary>
    /// Builds the 3D raid boss for a troop object; a key ID (23652) of 0 or below gives null. The
    /// key name is the sprite path with the key ID appended, and the object is marked as a dungeon
    /// troop object with the key ID and number as click parameters.
    /// </summary>
    public GameObject MakeRaidBoss (DunTroopsObject dunTroopsObject)
    {
        //3D를 만들어 보자.
        long keyID = 0L;
        dunTroopsObject.GetData(23652L, out keyID);
        if (keyID <= 0)
            return null;

        string mosSprite = GetDunTroops3DPath(dunTroopsObject);

        string keyName = Instance.GetSpriteKeyName(mosSprite, keyID);

        CSObject3D ObjectInfo = MakePrefabObjectChild(mosSprite, keyName) as CSObject3D;
        if (ObjectInfo == null)
            return null;

        // The key name is stored on the troop object so GetInDunObject and the delete methods can
        // find this object later.
        dunTroopsObject.SpriteKeyName = keyName;

        long FIN_TROOPOBJ_NID;
        dunTroopsObject.GetData(23656L, out FIN_TROOPOBJ_NID);
        long FIN_TROOPOBJ_LV;
        dunTroopsObject.GetData(23661L, out FIN_TROOPOBJ_LV);

        int curPosX;
        int curPosY;
        dunTroopsObject.GetCurPos(out curPosX, out curPosY);

        GameObject go = ((Component)ObjectInfo).gameObject;

        ObjectInfo.SPType = SpriteObjectType.SPOT_DungeonTObj;
        ObjectInfo.Par1 = keyID;
        ObjectInfo.Par2 = FIN_TROOPOBJ_NID;

        // Scale follows the boss level from 23661 through GetRaidBossScale, and a trigger
        // BoxCollider is added only when the model has none.
        go.transform.localScale = GetRaidBossScale(FIN_TROOPOBJ_LV);
        go.transform.localRotation = new Quaternion(0, -180, 0, 0);

        BoxCollider collider = go.GetComponent(typeof(BoxCollider)) as BoxCollider;
        if (collider == null)
        {
            collider = go.AddComponent(typeof(BoxCollider)) as BoxCollider;
            collider.isTrigger = true;
        }

        long FIN_TROOPOBJ_DEAD;
        dunTroopsObject.GetData(23657L, out FIN_TROOPOBJ_DEAD);
        // A dead boss (23657 equal to 1) is placed at z -4, fades out and plays Dead_01; a living
        // one is placed at z -13 and fades in, both at the same fixed x and y.
        if (FIN_TROOPOBJ_DEAD == 1)
        {
            go.transform.position = new Vector3(47.2f, -36.94f, -4.0f);
            ObjectInfo.FadeOut();
            ObjectInfo.PlayAnim("Dead_01");
        }
        else
        {
            go.transform.position = new Vector3(47.2f, -36.94f, -13.0f);
            ObjectInfo.FadeIn();
        }
  
        return go;
    }


    //=====================================================================================================
    //던전에서 객체 만들기
    //=====================================================================================================

    public GameObject UpdateDungeonObject3D(DunTroopsObject dunObject)
    {
        // Works only in dungeon or guild-war dungeon states and only for living objects. A missing
        // object is created and returned; an object already on screen is left untouched and null
        // is returned.
        if (dunObject == null)
            return null;
        if (CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.SST_DUNGEON && CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.SST_DUNGEON_GWAR)
            return null;
        long FIN_TROOPOBJ_DEAD;
        dunObject.GetData(23657L, out FIN_TROOPOBJ_DEAD);
        if (FIN_TROOPOBJ_DEAD > 0)
            return null;
        GameObject go = Instance.GetInDunObject(dunObject);
        if (go == null)
        {
            GameObject newGO = MakeDungeonObject(dunObject);
            return newGO;
        }

        return null;
    }

    /// <summary>
    /// FreeSelectObject runs first and zeroes SelectObectID, so the check that follows holds for
    /// any non-zero to_ID and every click selects the clicked boss again.
    /// </summary>
    private void OnDunObject3DLeftClicked(long to_ID, long fin_troopobj_nid)
    {
        FreeSelectObject();
        if (SelectObectID != to_ID)
        {
            SelectObectID = to_ID;

            DunTroopsObject dunObject = DungeonManager.Instance.GetDunTroopsObject(to_ID);

            if (dunObject != null)
            {
                long FIN_TROOPOBJ_DEAD;
                dunObject.GetData(23657L, out FIN_TROOPOBJ_DEAD);
                if (FIN_TROOPOBJ_DEAD == 0)
                {
                    if (dunObject == null)
                        return;
                    if (CSPlayer.Instance.GetAID() == dunObject.GetAID())
                        return;

                    // A living boss not owned by the player opens raid information: in jewel
                    // dungeons the raid info is cleared and requested for the NAT_INDEX of the
                    // jewel nation, elsewhere the boss info window opens for to_ID.
                    if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_JEWEL)
                    {
                        CSRaidInfo.Instance.IsOpenJewelRaidUI = true;
                        long raidID = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", DungeonManager.Instance.JewelNationTID);
                        CSRaidInfo.Instance.ClearRaidInfo();
                        MelbeTra.GUIManager.Instance.RequestRaidInfo(raidID);
                    }
                    else
                    {
                        MelbeTra.GUIManager.Instance.Open_5912_WIN_RaidBossInfo(to_ID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keys are the path with the decimal ID appended, e.g. ("NPC/MOS_444", 12) gives
    /// "NPC/MOS_44412".
    /// </summary>
    public string GetSpriteKeyName(string spritePath, long keyID)
    {
        return spritePath + keyID.ToString();
    }


    /// <summary>
    /// The object is returned only when its stored key was recorded by this controller; a sprite
    /// the manager holds under an unlisted key gives null.
    /// </summary>
    public GameObject GetInDunObject(DunTroopsObject dunTroopsObj)
    {
        if (dunTroopsObj == null)
            return null;
        string strKey = dunTroopsObj.SpriteKeyName;

        if (_characterObjectKeyList.Contains(strKey))
        {
            return CSCharacterObjectInfoManager.Instance.FindSpriteObject(strKey);
        }
        return null;
    }

    public bool DeleteInDunObject(string key, out Vector3 curPos)
    {
        return DeleteDunSpriteObject(key, out curPos);
    }

    /// <summary>
    /// Resolves to_id through the current dungeon's team to its sprite key and deletes it; an
    /// unknown dungeon or troop object gives false.
    /// </summary>
    public bool DeleteInDunObject(long to_id)
    {
        Dungeon dun = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
        if (dun != null)
        {
            DunTeam dunTeam = dun.GetDunTeamByTO_ID(to_id);
            DunTroopsObject dunTroopObj = dunTeam.GetDunTroopObject(to_id);
            if (dunTroopObj != null)
            {
                Vector3 out_cur = Vector3.zero;
                return DeleteInDunObject(dunTroopObj.SpriteKeyName, out out_cur);
            }

        }


        return false;
    }

    /// <summary>
    /// Creates both teams' objects, then outside jewel dungeons shows the regen-time window when
    /// the player's previous battle state was a duel. Guild-war dungeons pass 2 when revival is not
    /// allowed and 1 when it is; other dungeons also set IsDisalbeDisPlay and pass 1. Finally the
    /// coroutine updating all dungeon objects is started.
    /// </summary>
    public void MakeAllDungeonObject()
    {
        if (CSUtils.IsDebug())
            Debug.Log("MakeDungeonObject " + CSPlayer.Instance.CurDunID);

        Dungeon dun = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
        if (dun == null)
            return;
        DunTeam groud = dun.GetDunTeam(DungeonTeamType.eMyTeam);
        if (groud != null)
            groud.MakeDungeonTeamObject();
        DunTeam enermy = dun.GetDunTeam(DungeonTeamType.eEnermyTeam);
        if (enermy != null)
            enermy.MakeDungeonTeamObject();

        if (dun.GetMode() == DUNGEON_TYPE.DT_JEWEL)
        {
            
        }
        else
        {
            DunTroopsObject pTroopsObject = DungeonManager.Instance.GetPlayerDunTroopsObject();

            if (pTroopsObject != null && pTroopsObject.PreBatlleState == DunTObjBattleState.eDuel)
            {
                if (dun.GetMode() == DUNGEON_TYPE.DT_GWAR)   //던전 유형이 구단전이다.
                {
                    if (GuildManager.Instance.IsCanBuwhalState() == false)
                    {
                        MelbeTra.GUIManager.Instance.Add_5169_WIN_RegenTime(2);
                    }
                    else
                    {
                        MelbeTra.GUIManager.Instance.Add_5169_WIN_RegenTime(1);
                    }
                }
                else
                {
                    CSUtils.Instance.IsDisalbeDisPlay = true;
                    MelbeTra.GUIManager.Instance.Add_5169_WIN_RegenTime(1);
                }
            }
        }

        CSSupportManager.Instance.StartIEunumUpdateDungeonAllObject();
    }

    /// <summary>
    /// Only guild dungeons, judged by dungeon OID, have their teams' positions updated; other
    /// dungeons return at once.
    /// </summary>
    public void UpdateAllObjectPositionInDun()
    {

        Dungeon dun = DungeonManager.Instance.GetDungeon(CSPlayer.Instance.CurDunID);
        if (dun == null)
            return;

        long dunOID = dun.GetDunOID();
        if (DungeonManager.Instance.IsGuildDungeon(dunOID) == false)
            return;

        DunTeam myTeam = dun.GetDunTeam(DungeonTeamType.eMyTeam);
        if (myTeam != null)
        {
            myTeam.UpdateTeamPositionInDun();
        }

        DunTeam enermyTeam = dun.GetDunTeam(DungeonTeamType.eEnermyTeam);
        if (enermyTeam != null)
            enermyTeam.UpdateTeamPositionInDun();
    }

    /// <summary>
    /// Object type 3 (23665) is a raid boss built in 3D, except in jewel dungeons where it is made
    /// as a sprite like every other type.
    /// </summary>
    public GameObject MakeDungeonObject(DunTroopsObject dunTroopsObject)
    {
        long fin_troopobj_type;
        dunTroopsObject.GetData(23665L, out fin_troopobj_type);

        switch (fin_troopobj_type)
        {
            case 3: //레이드 보스. 3D
                {
                    if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_JEWEL)
                        return MakeDungeonObjectSprite(dunTroopsObject);
                    else
                        return MakeRaidBoss(dunTroopsObject);

                }
            default: //스프라이트 
                {
                    return MakeDungeonObjectSprite(dunTroopsObject);
                }
        }

    }

    //던전에서 개별 객체 갱신
    public GameObject UpdateDungeonObject(DunTroopsObject dunObject)
    {
        // Uses the same type split as MakeDungeonObject: type 3 goes to the 3D update outside
        // jewel dungeons, everything else to the sprite update.
        long fin_troopobj_type;
        dunObject.GetData(23665L, out fin_troopobj_type);

        switch (fin_troopobj_type)
        {
            case 3: //레이드 보스. 3D
                {

                    if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_JEWEL)
                        return UpdateDungeonObjectSprite(dunObject);
                    else
                    return UpdateDungeonObject3D(dunObject);

                }
            default: //스프라이트 
                {
                    return UpdateDungeonObjectSprite(dunObject);
                }
        }
     
    }

    /// <summary>
    /// Jumps the object to the client's current position with no walk. Jewel dungeons use the raw
    /// values as world x and y at z -1; other dungeons convert from pixels with y counted from the
    /// top, e.g. with a default height of 640, y = 100 becomes 540.
    /// </summary>
    public void WarpTObjectTransform(DunTroopsObject tObject, long to_ID)
    {
        if (tObject == null)
            return;
        long cur_x = tObject.m_MoveInfo_Clinet.CurPosX;
        long cur_y = tObject.m_MoveInfo_Clinet.CurPosY;

        GameObject go = GetInDunObject(tObject);
        if (go != null)
        {
            Vector3 newWPos = Vector3.zero;
            if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_JEWEL)
            {
                newWPos = new Vector3(cur_x, cur_y, -1.0f);
            }
            else
            {
                // A whirlwind effect keyed by the TO_ID is attached before the move, then the
                // character's synced position is reset to the new spot.
                newWPos = CSCameraManager.Instance.GetWorldPosFromPixelPos((int)cur_x, MainScreenController.DefaultYResolution - (int)cur_y, -1);
            }
            CSParticleEffectMgr.Instance.AttatchEffectToTObject(go, "ShurikenMagic/Effects/whirlwindBase", to_ID.ToString() + "WarpEffect", new Vector3(0, -4.0f, 0f));
            go.transform.position = newWPos;

            CSCharacterObjectInfo _info = go.GetComponent<CSCharacterObjectInfo>();
            if (_info != null)
                _info.SetSyncSharacterPos();
        }
    }

    /// <summary>
    /// Gives Vector3.zero when the object is unknown or has no object on screen.
    /// </summary>
    public Vector3 GetTObjectPosition(long TO_ID)
    {
        DunTroopsObject dunObject = DungeonManager.Instance.GetDunTroopsObject(TO_ID);
        GameObject go = GetInDunObject(dunObject);
        if (go != null)
        {
            return go.transform.position;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Only sprite objects move; 3D objects are ignored. The sprite walks with Move_01 at speed
    /// factor 10 to the target over totalTime and then stands with Stand_01.
    /// </summary>
    public void SpriteMoveTo(GameObject go, Vector3 vTargetPos, float totalTime, long TO_ID, bool LeftDirection)
    {
        if (go == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log(" 스프라이트 이동 시켰는데 스프라이트가 없잖아");

            return;
        }
        CSCharacterObjectInfo _info = go.GetComponent<CSCharacterObjectInfo>();

        if (_info != null && _info.GetObjectType() == CSCharacterObjectInfo.ObjectType.SPRITE)
        {
            float debugSpeedMag = 10.0f;

            if (_info != null)
                _info.MoveToTagert("Move_01", debugSpeedMag, vTargetPos, "Stand_01", totalTime);

            // A true LeftDirection sets SGDirection.RIGHT and false sets LEFT.
            if (LeftDirection)
                _info.SetDirect(SGDirection.RIGHT);
            else
                _info.SetDirect(SGDirection.LEFT);
        }
    }

    /// <summary>
    /// Moves an object toward the server's destination: the client destination is updated when it
    /// differs, the target is turned into world space, and a walk starts when the object is more
    /// than 2 units away. Objects whose client move info is not yet initialised are skipped.
    /// </summary>
    public void CheckDunTObjectTransform(long TO_ID)
    {
        DunTroopsObject tObject = DungeonManager.Instance.GetDunTroopsObject(TO_ID);
        if (tObject != null)
        {
            long fin_troopobj_aid = tObject.GetVarValue(23654L);
            // The AID is read before this check so the jewel-dungeon touch step at the end can
            // test whether this is the player's own object.
            if (tObject.m_MoveInfo_Clinet.IsInit == false)
                return;

            //클라이언트에서 가지고 있는 위치 정보가 서버에 가지고 있는 위치 정보와 다르다.....
            //데이타 변화가 감지되면 클라이언트 정보를 갱신해 주어라..
            if (tObject.m_MoveInfo_Clinet.DesPosX != tObject.m_MoveInfo.DesPosX || tObject.m_MoveInfo_Clinet.DesPosY != tObject.m_MoveInfo.DesPosY)
            {
                tObject.m_MoveInfo_Clinet.DesPosX = tObject.m_MoveInfo.DesPosX;
                tObject.m_MoveInfo_Clinet.DesPosY = tObject.m_MoveInfo.DesPosY;
            }

            long toX = tObject.m_MoveInfo_Clinet.DesPosX;
            long toY = tObject.m_MoveInfo_Clinet.DesPosY;
            long nSpeed = tObject.m_MoveInfo.Speed;
            GameObject go = GetInDunObject(tObject);

            if (go != null)
            {
                Vector3 newWPos = Vector3.zero;

                if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_JEWEL)
                {
                    newWPos = new Vector3(toX, toY, go.transform.position.z);
                }
                else
                {
                    newWPos = CSCameraManager.Instance.GetWorldPosFromPixelPos((int)toX, MainScreenController.DefaultYResolution - (int)toY, (int)go.transform.position.z);
                }

                //-----------------------------------------------------
                if (Vector2.Distance(go.transform.position, newWPos) > 2f)
                {
                    Vector3 startPos = Vector3.zero;
                    bool LeftDirection = false;
                    float distance = 0.0f;
                    float totalTime = 0.0f;

                    if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_JEWEL)
                    {
                        startPos = new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z);

                        if (startPos.x > newWPos.x)
                            LeftDirection = true;

                        distance = Vector2.Distance( new Vector2(startPos.x, startPos.y), new Vector2( newWPos.x, newWPos.y) );
                        totalTime = distance / nSpeed;

                    }
                    else
                    {
                        // Outside jewel dungeons distance is measured in screen pixels with the
                        // target y flipped; e.g. height 640, start (100, 340) and target (400,
                        // 300) give dx 300 and dy 0, so distance 300, which at speed 50 takes 6
                        // seconds.
                        startPos = CSCameraManager.Instance.ConvertWorldToScreen(go.transform.position);

                        //왼쪽인지 오른쪽인지도 판단해 주어야 한다.//
                        float fDirX = toX - startPos.x;
                        float fDirY = MainScreenController.DefaultYResolution - toY - startPos.y;

                        distance = Mathf.Sqrt(fDirX * fDirX + fDirY * fDirY);

                        // A speed of 0 or below leaves the object where it is.
                        if (nSpeed <= 0)
                            return;
                        totalTime = distance / nSpeed;

                        if (fDirX < 0)
                            LeftDirection = true;
                    }

                    SpriteMoveTo(go, newWPos, totalTime, TO_ID, LeftDirection);
                }
                //타겟 일 경우.
                if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_JEWEL && fin_troopobj_aid == CSPlayer.Instance.GetAID())
                {
                    if (CSCharacterObjectInfoManager.Instance.IsTouchBuildObject)
                    {
                        CSCharacterObjectInfoManager.Instance.RequestTouchBuildObject();
                    }
                }
            }
        }
    }


    /// <summary>
    /// Type 3 objects take the 3D click path and every other type the sprite click path; an unknown
    /// TO_ID does nothing.
    /// </summary>
    public void OnDunObjectLeftClicked(long to_id, long fin_troopobj_nid)
    {
        DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(to_id);
        if (dunTroopsObject != null)
        {
            long fin_troopobj_type = 0;
            dunTroopsObject.GetData(23665L, out fin_troopobj_type);
            switch (fin_troopobj_type)
            {
                case 3: //레이드 보스. 3D
                    {
                        OnDunObject3DLeftClicked(to_id, fin_troopobj_nid);
                    } break;
                default: //스프라이트 
                    {
                        OnDunSpriteLeftClicked(to_id, fin_troopobj_nid);
                    }
                    break;
            }
        }
    }

    public void OnDunObjectRightClicked(long to_id, long fin_troopobj_nid)
    {
    }

    /// <summary>
    /// Switches to the attack cursor only when the hovered object is not on the player's team;
    /// OnDunObjectMouseExit restores the normal cursor in every case.
    /// </summary>
    public void OnDunObejctMouseEnter(long to_id, long fin_troopobj_nid)
    {
        DunTroopsObject dunObject = DungeonManager.Instance.GetPlayerDunTroopsObject();
        if (dunObject != null)
        {
            DunTroopsObject other = DungeonManager.Instance.GetDunTroopsObject(to_id);
            if (dunObject.IsMyTeam(other) == false)
            {
                MelbeTra.GUIManager.Instance.SetChangedMouseCursor(MelbeTra.GUIManager.MouseCursorState.Cursor_Attack);
            }
        }
    }

    public void OnDunObjectMouseExit(long to_id, long fin_troopobj_nid)
    {
        MelbeTra.GUIManager.Instance.SetChangedMouseCursor(MelbeTra.GUIManager.MouseCursorState.Cursor_Normal);
    }


    //----------------------------------------------------------------------------
    // 일정 거리 이동후 자동 공격 요청 하기.
    //----------------------------------------------------------------------------

    public bool IsAlreadyTryAttack
    {
        set
        {
            _isAlreadyTryAttack = value;
        }
        get
        {
            return _isAlreadyTryAttack;
        }
    }

    public bool IsSendingTryAttack
    {
        set
        {
            _isSendingTryAttack = value;
        }
        get
        {
            return _isSendingTryAttack;
        }
    }

    /// <summary>
    /// Sends data vars 17..22 and then the TRYATTACK command, all tagged with the player's AID:
    /// target TO_ID, attacker x and y, target x and y, and the repeat-raid flag. Nothing is sent
    /// when the target has no object on screen.
    /// </summary>
    void RequestAttack(long TO_ID)
    {
        long myAID = CSPlayer.Instance.GetAID();

        if (CSUtils.IsDebug())
            Debug.Log("서버에 공격 요청 하자. " + TO_ID);

        int fin_attacker_posx, fin_attacker_posy, fin_target_posx, fin_target_posy;
        DunTroopsObject dunTroopObject = DungeonManager.Instance.GetDunTroopsObject(TO_ID);

        GameObject go = GetInDunObject(dunTroopObject);

        if (go != null)
        {
            Vector3 AttackScreenTroopPos = CSCameraManager.Instance.ConvertWorldToScreen(go.transform.position);

            fin_target_posx = (int)AttackScreenTroopPos.x;
            // Positions are converted to screen space and y is counted from the top of the default
            // resolution, e.g. screen y 100 with height 640 is sent as 540.
            fin_target_posy = MainScreenController.DefaultYResolution - (int)AttackScreenTroopPos.y;

            Vector3 myAttackScreenTroopPos = Instance.GetTObjectPosition(DungeonManager.Instance.PlayerTOID);
            Vector3 myAttackAttackScreenTroopPos = CSCameraManager.Instance.ConvertWorldToScreen(myAttackScreenTroopPos);

            fin_attacker_posx = (int)myAttackAttackScreenTroopPos.x;
            fin_attacker_posy = MainScreenController.DefaultYResolution - (int)myAttackAttackScreenTroopPos.y;

            // Jewel dungeons send raw world x and y for both sides instead of screen positions.
            if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_JEWEL)
            {
                fin_target_posx = (int)go.transform.position.x;
                fin_target_posy = (int)go.transform.position.y;

                fin_attacker_posx = (int)myAttackScreenTroopPos.x;
                fin_attacker_posy = (int)myAttackScreenTroopPos.y;
            }

			// The repeat-raid flag goes out as 1 when CSPlayer.IsRepeatRaid is set and 0
			// otherwise.
			long n_repeat_raid =0;
			if(CSPlayer.Instance.IsRepeatRaid)
			{
				n_repeat_raid =1;
			}
            CSGameConnector.Instance.SendVarOne(17L, TO_ID, VarOwnerType.DataVarValueList, myAID);
            CSGameConnector.Instance.SendVarOne(18L, fin_attacker_posx, VarOwnerType.DataVarValueList, myAID);
            CSGameConnector.Instance.SendVarOne(19L, fin_attacker_posy, VarOwnerType.DataVarValueList, myAID);
            CSGameConnector.Instance.SendVarOne(20L, fin_target_posx, VarOwnerType.DataVarValueList, myAID);
            CSGameConnector.Instance.SendVarOne(21L, fin_target_posy, VarOwnerType.DataVarValueList, myAID);
			CSGameConnector.Instance.SendVarOne(22L, n_repeat_raid, VarOwnerType.DataVarValueList, myAID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PACKETCOMMAND_TRYATTACK_REQ, VarOwnerType.CommandOwnerType, myAID);

            // After sending, the retry flag is cleared and any reserved TryAttack timer is
            // cancelled, so a queued retry does not send the attack a second time.
            IsAlreadyTryAttack = false;
            IsSendingTryAttack = true;
            SGTimer.CancelReserveFunctions("TryAttack");
        }
    }

    /// <summary>
    /// Returns true only when the target is in range and the attack is sent. Out of range, it asks
    /// to move next to the target and, when the move is accepted and no retry is pending, reserves
    /// one TryAttack call with this TO_ID after one second; it then returns false.
    /// </summary>
    public bool TryAttack(long TO_ID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("CSLocalMapViewController TryAttack " + TO_ID);

        DunTroopsObject myDunTroopsObject = DungeonManager.Instance.GetPlayerDunTroopsObject();

        if (myDunTroopsObject != null)
        {
            DunTroopsObject dunTroopsObject = DungeonManager.Instance.GetDunTroopsObject(TO_ID);

            if (dunTroopsObject == null)
                return false;
            long fin_troopobj_type;
            dunTroopsObject.GetData(23665L, out fin_troopobj_type);

            // The range radius depends on the dungeon: 10 by default, 18 in guild war, 50 in guild
            // agit, and 200 for type-0 objects in jewel dungeons.
            int screenCharSprite_Postion = 10; //일반 NPC

            DUNGEON_TYPE nDUNGEON_TYPE = DungeonManager.Instance.GetDefaultDungeonType();
            if (nDUNGEON_TYPE == DUNGEON_TYPE.DT_GWAR)
            {
                screenCharSprite_Postion = 18; //길드 NPC
            }
            else if (nDUNGEON_TYPE == DUNGEON_TYPE.DT_GAGIT)
            {
                screenCharSprite_Postion = 50; //길드 NPC
            }
            else if (nDUNGEON_TYPE == DUNGEON_TYPE.DT_JEWEL && fin_troopobj_type == 0)
            {
                screenCharSprite_Postion = 200; //보석 던전 박스
                if (CSUtils.IsDebug())
                    Debug.Log("TryAttack Player" + TO_ID);
            }

            if (myDunTroopsObject.IsInRange(dunTroopsObject, screenCharSprite_Postion))
            {
                // A type-3 target records the boss level and TO_ID for the battle screen; any
                // other target resets both to 0 so an earlier boss is not carried over.
                if ( fin_troopobj_type == 3 )
                {
                    long raidBossLevel = 0;
                    dunTroopsObject.GetData(23661L, out raidBossLevel );
                    CSBattleObjectMgr.Instance.RaidBoossLevel = raidBossLevel;
                    DungeonManager.Instance.CurRaidBossToID = TO_ID;

                    if( CSUtils.IsDebug() )
                        Debug.Log("DungeonManager.Instance.CurRaidBossToID " + TO_ID );
                }
                else
                {
                    CSBattleObjectMgr.Instance.RaidBoossLevel = 0;
                    DungeonManager.Instance.CurRaidBossToID = 0;
                }

                RequestAttack(TO_ID);
                return true;
            }
            else
            {
                GameObject go = Instance.GetInDunObject(dunTroopsObject);
                if (go != null)
                {
                    Vector3 TargetScreenTroopPos = Instance.GetTObjectPosition(TO_ID);
                    Vector3 ScreenTroopPos = CSCameraManager.Instance.ConvertWorldToScreen(TargetScreenTroopPos);
                    //이 포지션으로 가자.
                    float fx = 0.0f;
                    float fy = 0.0f;
                    // The target's screen position is converted to default-resolution pixels, and
                    // its y is flipped to count from the top for the move request.
                    MainScreenController.Instance.GetDefaultResolutionPoint(ScreenTroopPos.x, ScreenTroopPos.y, out fx, out fy);

                    bool bResult = CSPlayer.Instance.OnRequestMoveInDungeon((int)fx, (int)(MainScreenController.DefaultYResolution - fy), go.transform.localPosition.x, go.transform.localPosition.y);
                    if (bResult && IsAlreadyTryAttack == false)
                    {
                        //1초 대기 했다가 요청 한다. //이동 명령을 했으니 연타가 되지 않는다.
                        SGTimer.ReserveFunctions(1, "TryAttack", CSPlayer.Hash("TO_ID", TO_ID));
                        IsAlreadyTryAttack = true;
                        if (CSUtils.IsDebug())
                            Debug.Log("ReserveFunctions TryAttack " + TO_ID);
                    }
                }
            }
        }

        return false;
    }
    //-------------------------------------

    public void PlayInDunObjAni(long to_ID, string aniName, float delay)
    {
        // Only sprite objects animate; a 3D object or a TO_ID without an object does nothing.
        DunTroopsObject dunObject = DungeonManager.Instance.GetDunTroopsObject(to_ID);
        GameObject go = GetInDunObject(dunObject);
        if (go == null)
            return;

        CSCharacterObjectInfo info = (CSCharacterObjectInfo)go.GetComponent(typeof(CSCharacterObjectInfo));

        if (info.GetObjectType() == CSCharacterObjectInfo.ObjectType.SPRITE)
        {
            // Work_01 first stops any walk so the object stays in place while working.
            if (aniName == "Work_01")
            {
                info.StopMove();
            }

            PlayDunSpriteObjAni((CSObjectSprite)info, aniName, delay);
        }
    }

    public void PlayDunSpriteObjAni(CSObjectSprite info, string aniName, float delay)
    {
        if (info != null)
        {
            // A positive delay schedules the animation; either way attached sprites are
            // repositioned to follow it.
            if (delay > 0)
            {
                info.PlayAnimDelay(aniName, delay);
            }
            else
            {
                info.PlayAnim(aniName);
            }
            info.RePositionAttachSprite();
        }
        else
        {
            if (CSUtils.IsDebug())
            Debug.Log("GetDunSpriteObject 못찾음 failed." + aniName);
        }
    }

    /// <summary>
    /// The buffer holds five consecutive 4-byte ints in the machine's byte order: attacker TO_ID,
    /// damaged TO_ID, damage, attacker HP and damaged HP. A buffer shorter than 20 bytes makes
    /// BitConverter throw.
    /// </summary>
    public void OnNotifyAttackDamage(long dungeonID, int length, params byte[] inputBuf)
    {
        int fin_atkr_to_id, fin_damaged_to_id, damage_value, fin_atkr_hp, fin_damaged_hp;
        int iOffset = 0;

        fin_atkr_to_id = BitConverter.ToInt32(inputBuf, iOffset);
        iOffset += 4;
        fin_damaged_to_id = BitConverter.ToInt32(inputBuf, iOffset);
        iOffset += 4;
        damage_value = BitConverter.ToInt32(inputBuf, iOffset);
        iOffset += 4;
        fin_atkr_hp = BitConverter.ToInt32(inputBuf, iOffset);
        iOffset += 4;
        fin_damaged_hp = BitConverter.ToInt32(inputBuf, iOffset);
        iOffset += 4;

        if (CSUtils.IsDebug())
            Debug.Log(damage_value);

        // Both objects must be known; when either is missing the method logs in debug and returns.
        DunTroopsObject FIN_TROOPOBJ_AT = DungeonManager.Instance.GetDunTroopsObject(fin_atkr_to_id);
        if (FIN_TROOPOBJ_AT == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("CriticalError OnArrivedTransformInfo tObject is NULL: " + fin_atkr_to_id);
            return;
        }
        DunTroopsObject FIN_TROOPOBJ_DT = DungeonManager.Instance.GetDunTroopsObject(fin_damaged_to_id);
        if (FIN_TROOPOBJ_DT == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("CriticalError OnArrivedTransformInfo tObject is NULL: " + fin_damaged_to_id);
            return;
        }

        if (CSUtils.IsDebug())
            Debug.Log("OnNotifyAttackDamage  AttackerTO_ID: " + fin_atkr_to_id + "DamagedTO_ID " + fin_damaged_to_id);

        if (CSUtils.IsDebug())
            Debug.Log("GiveDamage:  " + fin_atkr_hp + "GotDamage " + fin_damaged_hp);
    }

    /// <summary>
    /// Keeps keys unique, so recreating a sprite under the same key does not add a second entry.
    /// </summary>
    void Add_CharacterObject(string strKey)
    {
        if (!_characterObjectKeyList.Contains(strKey))
            _characterObjectKeyList.Add(strKey);
    }

    //Building
    public string GetBldSpriteName(long BuildingID, long buildingLv)
    {
        // Level 0 or below uses BLD_SPR_0. Otherwise the first tier i from 1 to 3 whose
        // BLD_SPR_REQ_i is at least the level wins, and a level above all three gives null. E.g.
        // requirements 10, 20, 30 and level 15: tier 1 fails, tier 2 matches and BLD_SPR_2 is
        // returned.
        if (buildingLv <= 0)
        {
            return CSVDataParser.Instance.GetCSVData("BldBase", "BLD_SPR_0", BuildingID);
        }

        for (int i = 1; i < 4; ++i)
        {
            long fin_bld_uplv = CSVDataParser.Instance.GetCSVIntData("BldBase", "BLD_SPR_REQ_" + i, BuildingID);

            if (buildingLv <= fin_bld_uplv)
            {
                return CSVDataParser.Instance.GetCSVData("BldBase", "BLD_SPR_" + i, BuildingID);
            }
        }

        return null;
    }

    public string GetBldSpriteName(long BuildingID)
    {
        long lv = CSPlayer.Instance.GetBuildingLV(BuildingID); //Building lv
        return GetBldSpriteName(BuildingID, lv);
    }

    /// <summary>
    /// The key is built from the path for the building's current level, so a sprite created under
    /// an earlier tier's path is not found by this lookup.
    /// </summary>
    public GameObject FindBuildingSprite(long buildingID)
    {
        string path = GetBldSpriteName(buildingID);
        GameObject buildingObject = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetSpriteKeyName(path, buildingID));

        return buildingObject;
    }

    /// <summary>
    /// Works only on the home-city map. It clears arrows and listed sprites, replaces the
    /// background when its level-based path changed, then draws a sprite with a name label for each
    /// building in the player's nation, and finally adds the fixed feature sprites and checks the
    /// halidom alarm.
    /// </summary>
    public void MakeMyBuildingSprite()
    {
        if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
        {
            CSCameraManager.Instance.MCam.InitMainCameraSize();

            CSSceneController.Instance.ClearArrowBtns();
            DeleteAllLocalMapViewObject();

            Nation fin_NationObj = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation();
            if (fin_NationObj == null)
                return;

            if (m_bgImg != null)
            {
                // The background is rebuilt when its object name differs from GetMyCityMap(), e.g.
                // after the main building reaches level 10 or 40 while the city is shown.
                if (m_bgImg.name != GetMyCityMap())
                {
                    CS3DImage[] images = m_bgImg.GetComponentsInChildren<CS3DImage>();

                    foreach (CS3DImage childImage in images)
                    {
                        GameObject.Destroy(childImage.gameObject);
                    }
                    GameObject.Destroy(m_bgImg);
                    m_bgImg = null;
                    if (CSUtils.IsDebug())
                        Debug.Log("현재 이름 다름. " + GetMyCityMap());

                    m_bgImg = ResourceMgr.Instance.AllocImage(null, GetMyCityMap(), 0, 0, 10, MainScreenController.DefaultXResolution, MainScreenController.DefaultYResolution, false, MainScreenController.ScaleFactor);//10f;
                }
            }

            Color textColor = Color.white;

            IDictionaryEnumerator enumerator = fin_NationObj.m_BuildingInfoDataHT.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long Building_ID = (long)enumerator.Key;

                string strPath = GetBldSpriteName(Building_ID);

                long fin_base_xpos = CSVDataParser.Instance.GetCSVIntData("BldBase", "BLD_BASE_XPOS", Building_ID);
                long fin_base_ypos = CSVDataParser.Instance.GetCSVIntData("BldBase", "BLD_BASE_YPOS", Building_ID);

                // The CallUP building is drawn at z -2 and every other building at z -1.
                long fin_base_zpos = Building_ID == GlobalVar.CallUPBuildingID ? -2 : -1;

                GameObject building = MakeSpriteObject(strPath, Building_ID, fin_base_xpos, fin_base_ypos, fin_base_zpos);

                if (building == null) // 해당 레벨의 건물이 없으면 0 레벨 건물을 찾음
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("건물 없어서 0레벨 꺼로 처리 했음");
                    strPath = GetBldSpriteName(Building_ID, 0);
                    building = MakeSpriteObject(strPath, Building_ID, fin_base_xpos, fin_base_ypos, fin_base_zpos);
                }

                if (building != null)
                {
                    CSObjectSprite info = building.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                    if (info != null)
                    {
                        info.SPType = SpriteObjectType.SPOT_MyBuilding;
                        info.Par1 = Building_ID;
                    }

                    string strText = StringManager.Instance.GetStringFromCSVTable("BldBase", "BLD_BASE_NAME", Building_ID);
                    // The main building's label is the player's name, string 3900058 and its
                    // level; other buildings show their base name with the level once built.
                    // Labels are added only for buildings with a level above 0.
                    if (Building_ID == GlobalVar.MainBuildingID)
                    {
                        string strLv = " Lv:" + CSPlayer.Instance.GetBuildingLV(Building_ID);

                        strText = CSUsersInfo.Instance.GetPlayerName(CSPlayer.Instance.GetAID()) + " " + StringManager.Instance.GetString_KR(3900058) + strLv;
                    }
                    else if (CSPlayer.Instance.GetBuildingLV(Building_ID) > 0)
                    {
                        strText = strText + " Lv:" + CSPlayer.Instance.GetBuildingLV(Building_ID);
                    }

                    if (CSPlayer.Instance.GetBuildingLV(Building_ID) > 0)
                        CWorldMapViewController.Instance.MakeObjectName(building, strText, -5f, textColor, 2.3f);
                }
            }//while

            // Each feature sprite checks its own conditions and whether it already exists, so
            // calling this method again does not duplicate them.
            AddRecommendSprite();
            AddEnterGuildSprite();
            AddHallofFameSprite(); //명예의 전당
            AddManToManSprite(); //한판의 승부
            AddShareServerSprite(); //통합대륙 바로가기
            AddJewelDunSprite();
            AddLotteryQuestSprite();

            CSPlayer.Instance.CheckHalidom_Alarm();
        } //mycity
    }

    /// <summary>
    /// Clears the listed sprites and then draws the slot sprites for one asset type. Each type
    /// draws only when its matching map is current; on another map it returns after the clearing,
    /// with nothing drawn.
    /// </summary>
    public void MakeLocalObjectSprite(long ProID, long assetType, long Floor)
    {
        DeleteAllLocalMapViewObject();

        WorldAssetType fin_wres_type = (WorldAssetType)assetType;

        SpriteObjectType SPType = SpriteObjectType.SPOT_Default;
        long dataKey = 20303;

        string IDTable = string.Empty;
        string strXKey = string.Empty;
        string strYKey = string.Empty;
        string NameKey = string.Empty;

        // Each asset type picks the table, the x, y and sprite columns, the sprite type and the
        // data key used to read the slot owner.
        switch (fin_wres_type)
        {
            case WorldAssetType.WAT_Estate://타유저
                {
                    if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_City)
                        return;

                    SPType = SpriteObjectType.SPOT_LocalOtherUser;
                    dataKey = 20352L;
                    IDTable = "LocalEstate";
                    strXKey = "LOCAL_ESTATE_X";
                    strYKey = "LOCAL_ESTATE_Y";
                    NameKey = "LOCAL_ESTATE_USER_SPR"; //스프라이트 파일 이름
                }
                break;
            case WorldAssetType.WAT_Farm://곡창지대
                {
                    if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Farm)
                        return;
                    SPType = SpriteObjectType.SPOT_LocalFarm;
                    dataKey = 20303L;
                    IDTable = "LocalEstate_Farm";
                    strXKey = "LOCAL_ESTATE_FARM_X";
                    strYKey = "LOCAL_ESTATE_FARM_Y";
                    NameKey = "LOCAL_ESTATE_FARM_SPR"; //스프라이트 파일 이름
                }
                break;
            case WorldAssetType.WAT_Iron://철광산
                {
                    if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Iron)
                        return;
                    SPType = SpriteObjectType.SPOT_LocalIron;
                    dataKey = 20303L;
                    IDTable = "LocalEstate_Iron";
                    strXKey = "LOCAL_ESTATE_IRON_X";
                    strYKey = "LOCAL_ESTATE_IRON_Y";
                    NameKey = "LOCAL_ESTATE_IRON_SPR"; //스프라이트 파일 이름
                }
                break;
            case WorldAssetType.WAT_Silver://은광산
                {
                    if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Silver)
                        return;
                    SPType = SpriteObjectType.SPOT_LocalSilver;
                    dataKey = 20303L;
                    IDTable = "LocalEstate_Silver";
                    strXKey = "LOCAL_ESTATE_SILVER_X";
                    strYKey = "LOCAL_ESTATE_SILVER_Y";
                    NameKey = "LOCAL_ESTATE_SILVER_SPR";
                }
                break;
            default:
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("MakeLocalObjectSprite error default " + fin_wres_type);
                    return;
                }
        }

        Color lightColor = Color.yellow;

        // Rows 0..9 of the table are the ten slot positions; a negative x skips the slot. Estates
        // draw only slots whose owner AID from CSCurLocalMapInfo is above 0, while farm, iron and
        // silver slots are drawn whether owned or not.
        int i, imax = 10;
        for (i = 0; i < imax; ++i)
        {
            long posX = CSVDataParser.Instance.GetCSVIntData(IDTable, strXKey, i);
            long posY = CSVDataParser.Instance.GetCSVIntData(IDTable, strYKey, i);
            string strSpriteName = CSVDataParser.Instance.GetCSVData(IDTable, NameKey, i);

            if (posX < 0)
            {
                if(CSUtils.IsDebug())
                    Debug.Log("Make Sprite  error " + posX + " " + posY + " " + strSpriteName + IDTable + " " + strXKey + " " + i);
                continue;
            }

            GameObject resObject = null;

            long fin_ucp_owner_aid = 0;

            PriResource localResources = CSCurLocalMapInfo.Instance.GetLocalResources(i);
            if (fin_wres_type == WorldAssetType.WAT_Estate)
            {
                if (localResources != null)
                {
                    localResources.GetData(dataKey, out fin_ucp_owner_aid);

                    if (fin_ucp_owner_aid > 0)
                    {
                        resObject = MakeSpriteObject(strSpriteName, i, posX, posY, -1);
                    }
                }
            }
            else
            {
                resObject = MakeSpriteObject(strSpriteName, i, posX, posY, -1);
            }

            if (resObject != null)
            {
                // Owned slots get the owner's name, yellow by default and m_MyCityColor for the
                // player. Estates use the city label and get the Halidom_01 mark when the owner's
                // player data 21088 equals 1; other types use the farm label.
                if (localResources != null)
                {
                    localResources.GetData(dataKey, out fin_ucp_owner_aid);

                    if (fin_ucp_owner_aid > 0)
                    {
                        string strName = CSUsersInfo.Instance.GetPlayerName("USER_NAME", fin_ucp_owner_aid);

                        Color textColor = lightColor;
                        if (fin_ucp_owner_aid == CSPlayer.Instance.GetAID())
                        {
                            textColor = m_MyCityColor;
                        }
                        if (fin_wres_type == WorldAssetType.WAT_Estate)
                            CWorldMapViewController.Instance.MakeCityObjectName(resObject, fin_ucp_owner_aid, strName, textColor, 2.7f);// 툴팁부분
                        else
                            CWorldMapViewController.Instance.MakeFarmObjectName(resObject, strName, textColor, 3.1f);// 툴팁부분

                        if (fin_wres_type == WorldAssetType.WAT_Estate)
                        {
                            PlayerInfoManager pInfo = CSPlayer.Instance.GetPlayerInfo(fin_ucp_owner_aid);
                            if (pInfo != null)
                            {
                                long halidom = pInfo.GetPlayerData(0, 21088);
                                if (halidom == 1)
                                {
                                    CSCharacterObjectInfoManager.Instance.AttatchSprite(resObject, "Utils/Halidom_01", GetSpriteKeyName("Utils/Halidom_01", i),
                                    new Vector3(0.0f, 0.0f, -1f), 0f, MainScreenController.ScaleFactor);
                                }
                            }
                        }
                    }
                }

                // Par1 is the owner AID, 0 for an unowned slot, and Par2 the slot index, matching
                // the (OwnerAID, subIndex) parameters of the OnLocal click handlers.
                CSObjectSprite info = resObject.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                if (info != null)
                {
                    info.SPType = SPType;
                    info.Par1 = fin_ucp_owner_aid;
                    info.Par2 = i;
                }

                // Silver slots play Active only when owned, i.e. when Par1 is above 0.
                if (SPType == SpriteObjectType.SPOT_LocalSilver)
                {
                    if (info != null && info.Par1 > 0)
                    {
                        info.PlayAnim("Active");
                    }
                }
            }

        }
    }

    /// <summary>
    /// Parses a server buffer: two ints, the player's occupying chaos layer and the town state ID,
    /// then one 8-byte guild ID per estate slot. The layer is stored in CSCurLocalMapInfo, and both
    /// values are passed to the guild area movement window.
    /// </summary>
    public void MakeGuildAreaObjectSprite(int length, params byte[] inputBuf)
    {
        DeleteAllLocalMapViewObject();

        string IDTable = "LocalEstate";
        string strXKey = "LOCAL_ESTATE_X"; //localResourcesID
        string strYKey = "LOCAL_ESTATE_Y";

        Color lightColor = Color.yellow;
        int iOffset = 0;

        int my_occupying_chaos_layer = BitConverter.ToInt32(inputBuf, iOffset);
        iOffset += 4;
        int fin_pc_town_stateID = BitConverter.ToInt32(inputBuf, iOffset);
        iOffset += 4;

        CSCurLocalMapInfo.Instance.LastRequestGuildCityLayer = my_occupying_chaos_layer;

        string uiPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5291_WIN_GuildAreaMovement");
        MelbeTra.GUIManager.Instance.UpdateContents(uiPath, fin_pc_town_stateID, my_occupying_chaos_layer);

        long chaosOccupyingGuildID1st = GuildManager.Instance.GetGuildChaosGuildRank(0);
        long chaosOccupyingGuildID2nd = GuildManager.Instance.GetGuildChaosGuildRank(1);
        long chaosOccupyingGuildID3rd = GuildManager.Instance.GetGuildChaosGuildRank(2);

        string pathChosTop = UIPathInfo.Instance.GetGUIPath("LocalMap/GuildArea/GuildArea_Chaos_Mark_new");

        int count = 0;
        // Slots stop at length or when fewer than 8 bytes remain; e.g. length 32 gives guild IDs
        // at offsets 8, 16 and 24 for slots 0..2. count advances even for skipped slots, so the
        // nth ID always uses LocalEstate row n.
        for (; iOffset < length && iOffset + 8 <= inputBuf.Length; count++, iOffset += 8)
        {
            long fin_base_xpos = CSVDataParser.Instance.GetCSVIntData(IDTable, strXKey, count);
            long fin_base_ypos = CSVDataParser.Instance.GetCSVIntData(IDTable, strYKey, count);

            GameObject resObject = null;

            long guildID = BitConverter.ToInt64(inputBuf, iOffset);

            // 길드 정보가 없으면 길드 존에 뿌릴 객체가 없으므로 Continue
            Guild guild = GuildManager.Instance.FindGuild(guildID);
            // Guilds unknown to GuildManager are skipped, leaving their slot empty.
            if (guild == null) continue;

            // 길드의 현재국가 번호 정보를 사용하여 해당 국가별 성의 이미지를 그림
            string path = null;
            long countryID = 0;
            guild.GetData(24104L, out countryID );
            // The castle image depends on the flag ID mapped from the guild's country (24104); a
            // country outside the three handled values leaves path null and the slot is skipped.
            long countryFlagID = MelbeTra.GUIManager.Instance.GetCountryIDtoCountryFlagID(countryID);
            // 국가별 오브젝트 번호가 다름
            if (countryFlagID == GlobalVar.CONST_COUNTRY_YUI)
                path = "LocalMap/GuildArea/GuildArea_Bld_01";
            else if (countryFlagID == GlobalVar.CONST_COUNTRY_CHOC)
                path = "LocalMap/GuildArea/GuildArea_Bld_02";
            else if (countryFlagID == GlobalVar.CONST_COUNTRY_O)
                path = "LocalMap/GuildArea/GuildArea_Bld_03";

            if (path == null)
                continue;

            resObject = MakeSpriteObject(path, count, fin_base_xpos, fin_base_ypos, -1);

            if (resObject != null)
            {
                Color textColor = lightColor;
                if (guildID == GuildManager.Instance.GetMyGuildID())
                {
                    textColor = m_MyCityColor;
                }

                // 이름표 붙이는 곳
                CWorldMapViewController.Instance.MakeGuildAreaObjectName(resObject, guildID, textColor, 2.7f);

                CSObjectSprite info = resObject.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                if (info != null)
                {
                    info.SPType = SpriteObjectType.SPOT_GuildArea;
                    info.Par1 = guildID;
                    info.Par2 = count;
                }

                // The three top chaos guilds get the chaos mark with keys ending 0, 1 and 2 and
                // play Stand_01, Stand_02 or Stand_03 by rank.
                if (guildID == chaosOccupyingGuildID1st)
                {
                    GameObject objSprite = CSCharacterObjectInfoManager.Instance.AttatchSprite(resObject, pathChosTop, pathChosTop + 0.ToString(), new Vector3(0f, 25f, -2f), 0f, MainScreenController.ScaleFactor);
                    CSObjectSprite infoSprite = objSprite.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                    if (infoSprite != null)
                    {
                        infoSprite.PlayAnim("Stand_01");
                    }
                }
                else if (guildID == chaosOccupyingGuildID2nd)
                {
                    GameObject objSprite = CSCharacterObjectInfoManager.Instance.AttatchSprite(resObject, pathChosTop, pathChosTop + 1.ToString(), new Vector3(0f, 25f, -2f), 0f, MainScreenController.ScaleFactor);
                    CSObjectSprite infoSprite = objSprite.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                    if (infoSprite != null)
                    {
                        infoSprite.PlayAnim("Stand_02");
                    }
                }
                else if (guildID == chaosOccupyingGuildID3rd)
                {
                    GameObject objSprite = CSCharacterObjectInfoManager.Instance.AttatchSprite(resObject, pathChosTop, pathChosTop + 2.ToString(), new Vector3(0f, 25f, -2f), 0f, MainScreenController.ScaleFactor);
                    CSObjectSprite infoSprite = objSprite.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                    if (infoSprite != null)
                    {
                        infoSprite.PlayAnim("Stand_03");
                    }
                }
            }
        }
    }

    public void SetGuildChaosGuildID(long guildID)
    {
        _guildChaosGuildID = guildID;
    }

    public long GetGuildChaosGuildID()
    {
        return _guildChaosGuildID;
    }

    public void SetGuildChaosUserAID(long userAID)
    {
        _guildChaosUserAID = userAID;
    }

    /// <summary>
    /// Read-once accessor: the stored AID is returned and reset to 0, so a second call gives 0
    /// until SetGuildChaosUserAID runs again.
    /// </summary>
    public long GetGuildChaosUserAID()
    {
        long retVal = _guildChaosUserAID;
        _guildChaosUserAID = 0L;
        return retVal;
    }

    /// <summary>
    /// The first Badge row whose inclusive range BG_RANK_MIN..BG_RANK_MAX holds the power gives the
    /// icon; with no match badge_1 is used. E.g. rows 0..999 and 1000..4999 with power 1000 choose
    /// the second row.
    /// </summary>
    string GetAttackPowerPath(long fin_pc_attack_power)
    {
        // 공격력별 배지 Icon
        CSVStream badge_csv = CSVDataParser.Instance.GetCSVTable("Badge");

        List<string> keyList = badge_csv.GetKeyList();
        for (int i = 0, imax = keyList.Count; i < imax; i++)
        {
            string key = keyList[i];

            long min = badge_csv.GetIntData(key, "BG_RANK_MIN");
            long max = badge_csv.GetIntData(key, "BG_RANK_MAX");

            if (fin_pc_attack_power >= min && fin_pc_attack_power <= max)
            {
                return badge_csv.GetStringData(key, "BG_RANK_ICON");
            }
        }

        return "BadgeIcon/BadgeIconbadge_1";
    }

    /// <summary>
    /// Draws every member of _guildChaosGuildID at the positions of the current chaos map, each
    /// with a power badge, a revival delay and a coloured name, then up to five flags. An unknown
    /// guild leaves the screen empty after the clearing.
    /// </summary>
    public void MakeGuildChaosObjectSprite()
    {
        if (CSUtils.IsDebug())
            Debug.Log("Call MakeGuildChaosObjectSprite()");

        DeleteAllLocalMapViewObject();

        Guild guild = GuildManager.Instance.FindGuild(_guildChaosGuildID);
        if (guild == null)
        {
            return;
        }

        long fin_glovar_chaos_mapno = GuildManager.Instance.GetGuildChaosMapIndex();

        string path = "GuildChaosPos";
        string xkey = "GCPOS_POS_X_" + fin_glovar_chaos_mapno;
        string ykey = "GCPOS_POS_Y_" + fin_glovar_chaos_mapno;

        long fin_user_guildid = GuildManager.Instance.GetMyGuildID();
        long myAID = CSPlayer.Instance.GetAID();

        List<long> memberList = guild.GetMemberList();
        int i, imax = memberList.Count;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);

        string strAttack = "Utils/Attack_Power_01";
        string path_dun01 = "Commander/CMD_94000";
        string path_dun02 = "Commander/CMD_95000";
        string path_dun03 = "CompulsorySprite/Mos/MOS_012";
        string path_dun2 = "CompulsorySprite/Mos/MOS_010";
        string path_dun3 = "CompulsorySprite/Mos/MOS_032";

        bool isKR = GlobalConfig.Instance.IsKoreaServer();

        for (i = 0; i < imax; ++i)
        {
            long userAID = memberList[i];
            if (userAID <= 0)
                continue;

            GuildMember member = guild.FindGuildMember(userAID);
            if (member == null)
                continue;

            // Member i uses GuildChaosPos row i + 1; the GCPOS_POS_X_n and GCPOS_POS_Y_n columns
            // for map n are read into CMDID and spawnGateID and used as the sprite's x and y.
            long CMDID = CSVDataParser.Instance.GetCSVIntData(path, xkey, i + 1);
            long spawnGateID = CSVDataParser.Instance.GetCSVIntData(path, ykey, i + 1);

            posInfo.SetMosSpritePostion(CMDID, spawnGateID, -1);

            long sterotype;
            member.GetData(24153L, out sterotype);
            GameObject objSprite;
            bool isMyGate = false;

            string keyname;
            // The member value 24153 picks the sprite: 2 and 3 use commander sprites made with
            // AddSpriteObject and stay centred, while 4 or 5 (and anything below 2) use MOS_032, 6
            // or 7 MOS_012, and 8 or more MOS_010, all from the managed dungeon pool and anchored
            // bottom centre.
            if (sterotype == 2L)
            {
                keyname = GetSpriteKeyName(path_dun01, i);
                objSprite = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path_dun01, keyname, posInfo, true, MainScreenController.ScaleFactor);
            }
            else if (sterotype == 3L)
            {
                keyname = GetSpriteKeyName(path_dun02, i);
                objSprite = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path_dun02, keyname, posInfo, true, MainScreenController.ScaleFactor);
            }
            else if (sterotype <= 5L)
            {
                isMyGate = true;
                keyname = GetSpriteKeyName(path_dun3, i);
                objSprite = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(path_dun3, CSManagedSpriteMgr.SpriteMGType.SpriteMG_Dun, keyname, true, posInfo, MainScreenController.ScaleFactor);
            }
            else if (sterotype <= 7L)
            {
                isMyGate = true;
                keyname = GetSpriteKeyName(path_dun03, i);
                objSprite = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(path_dun03, CSManagedSpriteMgr.SpriteMGType.SpriteMG_Dun, keyname, true, posInfo, MainScreenController.ScaleFactor);
            }
            else
            {
                isMyGate = true;
                keyname = GetSpriteKeyName(path_dun2, i);
                objSprite = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(path_dun2, CSManagedSpriteMgr.SpriteMGType.SpriteMG_Dun, keyname, true, posInfo, MainScreenController.ScaleFactor);
            }

            if (objSprite != null)
            {
                // The object is deactivated right after creation and reactivated through
                // CSObjectSprite.SetActive once its type and parameters are set.
                objSprite.SetActive(false);
                Add_CharacterObject(keyname);
                CSObjectSprite infoSprite = objSprite.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                if (infoSprite != null)
                {
                    infoSprite.SPType = SpriteObjectType.SPOT_GuildChaos;
                    infoSprite.Par1 = _guildChaosGuildID;        // 창조된 스프라이트 배정
                    infoSprite.Par2 = userAID;

                    infoSprite.SetActive(true);
                    infoSprite.PlayAnim("Stand_01");

                    if (isMyGate)
                    {
                        infoSprite.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
                    }
                    else
                    {
                        // Centred commander sprites are lifted by half their height so their
                        // bottom edge sits on the position.
                        objSprite.transform.position = new Vector3(objSprite.transform.position.x, objSprite.transform.position.y + infoSprite.Sprite.height * .5f, objSprite.transform.position.z);
                    }
                }

                // objectHeight is the full height for bottom-anchored sprites and half for centred
                // ones; the badge and labels are placed relative to it.
                float objectHeight = 0f;
                if (isMyGate)
                {
                    objectHeight = infoSprite.Sprite.height;
                }
                else
                {
                    objectHeight = infoSprite.Sprite.height / 2f;
                }

                // Members without player info keep their sprite but get no badge, revival delay or
                // labels.
                PlayerInfoManager pInfo = CSPlayer.Instance.GetPlayerInfo(userAID);
                if (pInfo == null)
                    continue;

                long fin_pc_attack_power = pInfo.GetPlayerData(0, 21168);
                strAttack = GetAttackPowerPath(fin_pc_attack_power);

                // The badge sits at (-18, objectHeight + 2) at 1.8 times the scale factor, and the
                // whole member object is then halved in size.
                CSCharacterObjectInfoManager.Instance.AttatchSprite(objSprite, strAttack, strAttack + i.ToString(), new Vector3(-18f, objectHeight + 2.0f, -2f), 0f, MainScreenController.ScaleFactor * 1.8f);
                objSprite.transform.localScale *= 0.5f;

                // Player data 21072, floored at 0, is turned into a DateTime; if it is still later
                // than the synced time the member plays Dead_01 and switches to Stand_01 when it
                // runs out, e.g. 90 seconds left gives Stand_01 after 90 seconds.
                long fin_pc_attack_power_time = pInfo.GetPlayerData(0, 21072);
                if (fin_pc_attack_power_time < 0)
                {
                    fin_pc_attack_power_time = 0;
                }

                DateTime time = CSUtils.GetConvertedDateTimeFromLong(fin_pc_attack_power_time);

                TimeSpan deleteTimeSpan = time - CSPlayer.Instance.GetCurSyncTime();
                if (deleteTimeSpan.CompareTo(TimeSpan.Zero) > 0)
                {
                    infoSprite.PlayAnim("Dead_01");
                    infoSprite.PlayAnimDelay("Stand_01", (float)deleteTimeSpan.TotalSeconds);
                }

                // Korean servers use MakeObjectName with a left-aligned power label moved right of
                // the badge; others use MakeObjectNameScale. Names are bright green for the
                // player, blue for other members when the viewed guild is the player's own, and
                // dark pink otherwise; centred sprites put the name objectHeight + 5 below.
                if (isKR)
                {
                    CWorldMapViewController.Instance.MakeObjectName(objSprite, CSUtils.Instance.GetString_Currency(fin_pc_attack_power), 26, Color.white, 3.5f);

                    Transform spriteDescTransform = objSprite.transform.Find("SpriteDesc");
                    if (spriteDescTransform != null)
                    {
                        //텍스트 메쉬 왼쪽 정렬로 잡기
                        ((Transform)spriteDescTransform).GetComponent<CCText>().Alignment = CCText.AlignmentMode.Left;

                        ((Transform)spriteDescTransform).transform.localPosition = new Vector3(28, objectHeight + 5.0f, -4f);
                    }

                    if (fin_user_guildid == _guildChaosGuildID)
                    {
                        if (isMyGate)
                        {
                            if (myAID == userAID)
                            {
                                CWorldMapViewController.Instance.MakeObjectName(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), 0f, CSColors.BrightGreenColor, 4.0f);
                            }
                            else
                            {
                                CWorldMapViewController.Instance.MakeObjectName(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), 0f, CSColors.BlueColor, 4.0f);
                            }
                        }
                        else
                        {
                            if (myAID == userAID)
                            {
                                CWorldMapViewController.Instance.MakeObjectName(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), -(objectHeight + 5.0f), CSColors.BrightGreenColor, 4.0f);
                            }
                            else
                            {
                                CWorldMapViewController.Instance.MakeObjectName(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), -(objectHeight + 5.0f), CSColors.BlueColor, 4.0f);
                            }
                        }

                    }
                    else
                    {
                        if (isMyGate)
                        {
                            CWorldMapViewController.Instance.MakeObjectName(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), 0, CSColors.DarkPinkColor, 4.0f);
                        }
                        else
                        {
                            CWorldMapViewController.Instance.MakeObjectName(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), -(objectHeight + 5.0f), CSColors.DarkPinkColor, 4.0f);
                        }
                    }
                }
                else
                {
                    //파워 랭킹
                    CWorldMapViewController.Instance.MakeObjectNameScale(objSprite, CSUtils.Instance.GetString_Currency(fin_pc_attack_power), objectHeight + 7.0f, -4.0f, Color.white, 3.5f);
                    if (fin_user_guildid == _guildChaosGuildID)
                    {
                        if (isMyGate)
                        {
                            if (myAID == userAID)
                            {
                                CWorldMapViewController.Instance.MakeObjectNameScale(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), 0f, -4f, CSColors.BrightGreenColor, 4.0f);
                            }
                            else
                            {
                                CWorldMapViewController.Instance.MakeObjectNameScale(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), 0f, -4f, CSColors.BlueColor, 4.0f);
                            }
                        }
                        else
                        {
                            if (myAID == userAID)
                            {
                                CWorldMapViewController.Instance.MakeObjectNameScale(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), -(objectHeight + 5.0f), -4f, CSColors.BrightGreenColor, 4.0f);
                            }
                            else
                            {
                                CWorldMapViewController.Instance.MakeObjectNameScale(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), -(objectHeight + 5.0f), -4f, CSColors.BlueColor, 4.0f);
                            }
                        }
                    }
                    else
                    {
                        if (isMyGate)
                        {
                            CWorldMapViewController.Instance.MakeObjectNameScale(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), 0, -4, CSColors.DarkPinkColor, 4.0f);
                        }
                        else
                        {
                            CWorldMapViewController.Instance.MakeObjectNameScale(objSprite, CSUsersInfo.Instance.GetPlayerName(userAID), -(objectHeight + 5.0f), -4, CSColors.DarkPinkColor, 4.0f);
                        }
                    }
                }

            }
        }

        // 깃발
        string pathGChaosFlag = UIPathInfo.Instance.GetGUIPath("Flag/GChoas_Flag_01");
        // Up to five flags use rows 101..105 of the same columns; only rows with both coordinates
        // above 0 are drawn, lifted by half their height.
        for (int cKeyID = 0, cMaxKeyID = 5; cKeyID < cMaxKeyID; ++cKeyID)
        {
            long fin_main_xpos = CSVDataParser.Instance.GetCSVIntData(path, xkey, cKeyID + 101);
            long fin_main_ypos = CSVDataParser.Instance.GetCSVIntData(path, ykey, cKeyID + 101);

            if (fin_main_xpos > 0 && fin_main_ypos > 0)
            {
                posInfo.SetMosSpritePostion(fin_main_xpos, fin_main_ypos, -1);
                string keyname = GetSpriteKeyName(pathGChaosFlag, cKeyID);
                GameObject mos_sprite = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(pathGChaosFlag, CSManagedSpriteMgr.SpriteMGType.SpriteMG_Dun, keyname, true, posInfo, MainScreenController.ScaleFactor);
                mos_sprite.SetActive(false);
                Add_CharacterObject(keyname);
                CSObjectSprite mosInfo = (CSObjectSprite)mos_sprite.GetComponent(typeof(CSObjectSprite));
                if (mosInfo != null)
                {
                    mosInfo.SetActive(true);
                    mos_sprite.transform.position = new Vector3(mos_sprite.transform.position.x, mos_sprite.transform.position.y + mosInfo.Sprite.height * .5f, mos_sprite.transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// These six buildings keep their name on one line below the sprite; every other building gets
    /// its name stacked one character per line.
    /// </summary>
    private bool IsHorizontalNameInAgitBld(GUILD_AGITBLDG guild_agitbldg)
    {
        if (guild_agitbldg == GUILD_AGITBLDG.GAB_RESOLUTION)
            return true;
        else if (guild_agitbldg == GUILD_AGITBLDG.GAB_RANCH)
            return true;
        else if (guild_agitbldg == GUILD_AGITBLDG.GAB_LAUNDRY)
            return true;
        else if (guild_agitbldg == GUILD_AGITBLDG.GAB_FLAG)
            return true;
        else if (guild_agitbldg == GUILD_AGITBLDG.GAB_RAID)
            return true;
        else if (guild_agitbldg == GUILD_AGITBLDG.GAB_LABORATORY)
            return true;

        return false;
    }

    /// <summary>
    /// Raid and laboratory get names; other values above 7 get none unless they are the flag, and
    /// values of 7 or below get one.
    /// </summary>
    private bool IsMakeGuildAgitBldName(GUILD_AGITBLDG guild_agitbldg)
    {
        if (guild_agitbldg == GUILD_AGITBLDG.GAB_RAID)
            return true;
        else if (guild_agitbldg == GUILD_AGITBLDG.GAB_LABORATORY)
            return true;
        else if ((int)guild_agitbldg > 7 &&
            guild_agitbldg != GUILD_AGITBLDG.GAB_FLAG)
            return false;
        return true;
    }

    /// <summary>
    /// Walks GaBldgList and draws each building; rows with GA_BLD_SPR_REQ_1 equal to 0 or an empty
    /// sprite path are skipped. Program IDs below 100 are buildings at z 1 scaled 0.74, IDs 101 and
    /// 103 sit at z -4 scaled 1.11, and other IDs sit at z 1 scaled 1.11.
    /// </summary>
    public void MakeGuildAgitObject()
    {
        CSVStream pCSVStream = CSVDataParser.Instance.GetCSVTable("GaBldgList");
        List<string> keyList = pCSVStream.GetKeyList();

        for (int i = 0, imax = keyList.Count; i < imax; ++i)
        {
            string key = keyList[i];

            long fin_ga_bld_spr_req_1 = pCSVStream.GetIntData(key, "GA_BLD_SPR_REQ_1");
            if (fin_ga_bld_spr_req_1 == 0)   //요구조건이 0인건 다른 스프라이트를 지정된 요구조건에 부합할때 배치
                continue;

            long fin_ga_bld_base_proid = CSVStream.GetInt(key);
            long fin_ga_bld_base_xpos = pCSVStream.GetIntData(key, "GA_BLD_BASE_XPOS");
            long fin_ga_bld_base_ypos = pCSVStream.GetIntData(key, "GA_BLD_BASE_YPOS");
            string strPath = pCSVStream.GetStringData(key, "GA_BLD_SPR_1");

            if (string.IsNullOrEmpty(strPath))
                continue;

            long fin_base_zpos = 0;

            float fBldScale = 0f;
            if( fin_ga_bld_base_proid < 100 ) // BUILDING
            {
                fin_base_zpos = 1;
                fBldScale = 0.74f;
            }
            else if( fin_ga_bld_base_proid == 101 || fin_ga_bld_base_proid == 103 )
            {
                fin_base_zpos = -4;
                fBldScale = 1.11f;
            }
            else // RAID
            {
                fin_base_zpos = 1;
                fBldScale = 1.11f;
            }

            GameObject guildAgitBld = MakeSpriteObject(strPath, fin_ga_bld_base_proid, fin_ga_bld_base_xpos, fin_ga_bld_base_ypos, fin_base_zpos );
            if (guildAgitBld != null)
            {
                guildAgitBld.transform.localScale *= fBldScale;

                CSObjectSprite info = guildAgitBld.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                if (info != null)
                {
                    info.SPType = SpriteObjectType.SPOT_GuildAgitBld;
                    info.Par1 = fin_ga_bld_base_proid - 1;    // info.Par1에 건물 GUILD_AGITBLDG ProgramID를 넣는다.(0부터 시작하도록 설계되어 있다. 주의필요)

                    if (IsMakeGuildAgitBldName((GUILD_AGITBLDG)info.Par1))
                    {
                        string fin_ga_bld_base_name = StringManager.Instance.GetString_KR(pCSVStream.GetStringData(key, "GA_BLD_BASE_NAME"));
                        if (fin_ga_bld_base_name != null)
                        {
                            if (!IsHorizontalNameInAgitBld((GUILD_AGITBLDG)info.Par1))
                            {
                                // Inserts a newline after every character, stepping by 2 because
                                // each insert lengthens the string; e.g. "ABC" becomes "A\nB\nC".
                                for (int rowCount = 1; rowCount < fin_ga_bld_base_name.Length; fin_ga_bld_base_name = fin_ga_bld_base_name.Insert(rowCount, "\n"), rowCount += 2) ;
                            }

                            Color textColor = Color.white;
                            float fXOffset = 0.0f;
                            float fYOffset = 2.8f;

                            GameObject go = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));
                            if (go != null)
                            {
                                if (IsHorizontalNameInAgitBld((GUILD_AGITBLDG)info.Par1))
                                {
                                    // One-line names are drawn lower, at y -7.7, in white, with
                                    // two black copies two sizes larger shifted by the one-pixel x
                                    // and y constants behind them.
                                    fYOffset = -7.7f;
                                    CWorldMapViewController.Instance.Make3DText(guildAgitBld, go, new Vector3(fXOffset, fYOffset, -5f), textColor, fin_ga_bld_base_name, GlobalVar.CONST_FONTSIZE_THREE, TextAnchor.MiddleCenter);
                                    CWorldMapViewController.Instance.Make3DText(guildAgitBld, go, new Vector3(fXOffset + GlobalVar.CONST_MOVEPIXELX_ONE, fYOffset, -5f), Color.black, fin_ga_bld_base_name, GlobalVar.CONST_FONTSIZE_THREE + 2 , TextAnchor.MiddleCenter);
                                    CWorldMapViewController.Instance.Make3DText(guildAgitBld, go, new Vector3(fXOffset + GlobalVar.CONST_MOVEPIXELX_ONE, fYOffset - GlobalVar.CONST_MOVEPIXELY_ONE, -5f), Color.black, fin_ga_bld_base_name, GlobalVar.CONST_FONTSIZE_THREE + 2, TextAnchor.MiddleCenter);
                                }
                                else
                                    CWorldMapViewController.Instance.Make3DText(guildAgitBld, go, new Vector3(0, fYOffset, -5f), textColor, fin_ga_bld_base_name, GlobalVar.CONST_FONTSIZE_THREE, TextAnchor.MiddleCenter);
                            }
                        }
                    }
                }

                // 길드 아지트의 건물을 켜고 끄는 부분
                if (!GuildManager.Instance.isActiveGuildAgitBldByProgramID(fin_ga_bld_base_proid - 1))
                {
                    // Buildings that GuildManager reports inactive, by program ID minus 1, play
                    // Disable when their sprite has that animation.
                    PackedSprite tPackedSprite = (PackedSprite)guildAgitBld.GetComponent(typeof(PackedSprite));
                    if (tPackedSprite.GetAnim("Disable") != null)
                        tPackedSprite.PlayAnim("Disable");
                }
            }
        }

        keyList = null;
        pCSVStream = null;


        // 아지트에 배치할 목장을 그린다.
        MakeGuildAgitRanchObject();
    }

    /// <summary>
    /// Draws five animal sprites GAgitBld_Animal_01..05 at fixed positions with keys 1..5.
    /// </summary>
    private void MakeGuildAgitRanchObject()
    {
        int i = 0, iKey = 1;

        while (i < 5)
        {
            long fin_ga_bld_base_xpos = 0;
            long fin_ga_bld_base_ypos = 0;

            switch (iKey)
            {
                case 1: fin_ga_bld_base_xpos = 1661;
                    fin_ga_bld_base_ypos = 117;
                    break;
                case 2: fin_ga_bld_base_xpos = 1545;
                    fin_ga_bld_base_ypos = 119;
                    break;
                case 3: fin_ga_bld_base_xpos = 1513;
                    fin_ga_bld_base_ypos = 48;
                    break;
                case 4: fin_ga_bld_base_xpos = 1605;
                    fin_ga_bld_base_ypos = 32;
                    break;
                case 5: fin_ga_bld_base_xpos = 1680;
                    fin_ga_bld_base_ypos = 50;
                    break;
                default:
                    break;

            }

            string strPath = "GuildAgitBld/GAgitBld_Animal_0" + iKey;

            MakeSpriteObject(strPath, iKey, fin_ga_bld_base_xpos, fin_ga_bld_base_ypos, 1);

            ++i;
            ++iKey;
        }
    }

    /// <summary>
    /// Adds an east arrow to troop sprites already on screen that are attackable and not yet
    /// cleared, only when the GUI allows arrow attachment and only in nations 100 and 120;
    /// positions without a sprite are skipped.
    /// </summary>
    public void CheckScenarioObject(long fin_last_playscenaro_natid)
    {
        if (!MelbeTra.GUIManager.Instance.IsPossibleAttatchSpriteArrow())
            return;

        Nation natInfo = CSPlayer.Instance.GetPlayerInfo(0).GetNation(fin_last_playscenaro_natid);
        if (natInfo == null)
            return;

        IDictionaryEnumerator enumerator = natInfo.m_TroopsPosDataHT.GetEnumerator();
        while (enumerator.MoveNext())
        {
            long TPOS_ID = (long)enumerator.Key;

            string strPath = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", TPOS_ID);

            GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetSpriteKeyName(strPath, TPOS_ID));

            if (go == null)
            {
                continue;
            }

            long reqTroopsPos;
            bool bAttackable = IsAttackableTroops(TPOS_ID, out reqTroopsPos);

            bool bWin = CSPlayer.Instance.GetPlayerInfo(0).IsClearTroopsPos(fin_last_playscenaro_natid, TPOS_ID);

            if (bAttackable == true && bWin == false)
            {
                // The arrow's position is the troop's table position, y lowered by the scenario
                // margin, then moved by (-68, +14).
                if (fin_last_playscenaro_natid == 100L || fin_last_playscenaro_natid == 120L)
                {
                    int CharSprite_PosX = (int)CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POS_X", TPOS_ID);
                    int CharSprite_PosY = (int)CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POS_Y", TPOS_ID);

                    CharSprite_PosY -= (int)GlobalVar.CONST_SECNARIO_SPRITE_MARGIN;

                    Vector3 offset = new Vector3(-23.0f, -3.2f, -2.0f);
                    CSSceneController.Instance.AttatchArrowSpriteToSprite(go, CSSceneController.ArrowBtnPos.ABP_East, CharSprite_PosX - 68, CharSprite_PosY + 14, offset);//68, 14
                }
            }
        }
    }
    //Scenario
    public void MakeScenarioObject(long nationID)
    {
        // Draws the troop positions of one scenario nation from player data; a nation missing from
        // player data draws nothing.
        Nation natInfo = CSPlayer.Instance.GetPlayerInfo(0).GetNation(nationID);
        if (natInfo == null)
        {
            return;
        }

        string mosSprite = "CompulsorySprite/Troops/Thief_01";
        Color textColor = Color.white;

        long fin_bld_lv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);

        IDictionaryEnumerator enumerator = natInfo.m_TroopsPosDataHT.GetEnumerator();
        while (enumerator.MoveNext())
        {
            long TPOS_ID = (long)enumerator.Key;

            // Nation 100 shows only positions with IDs up to 100.
            if (nationID == 100L && TPOS_ID > 100L)
                continue;

            //캐릭터 정보
            long CharSprite_PosX = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POS_X", TPOS_ID);
            long CharSprite_PosY = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POS_Y", TPOS_ID);

            CharSprite_PosY -= (int)GlobalVar.CONST_SECNARIO_SPRITE_MARGIN;

            long fin_troops_postion_type = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", TPOS_ID);

            long TPOS_REQ_SPAWN = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_REQ_SPAWN", TPOS_ID);
            long TPOS_REQ_SPAWN_CASTLE_LV = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_REQ_SPAWN_CASTLE_LV", TPOS_ID);

            mosSprite = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", TPOS_ID);

            // A main-building level of 0 turns the castle-level gate off; otherwise a position
            // needing a higher level is hidden, e.g. level 5 hides a position with
            // TPOS_REQ_SPAWN_CASTLE_LV 6.
            if (fin_bld_lv != 0)
            {
                if (fin_bld_lv < TPOS_REQ_SPAWN_CASTLE_LV)
                {
                    continue;
                }
            }

            // A position with a spawn prerequisite is shown only when that prerequisite exists in
            // player data with a value above 0 at 22204.
            if (TPOS_REQ_SPAWN > 0)
            {
                long fin_nat_aid = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", TPOS_REQ_SPAWN);

                TroopsPos tObject = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(fin_nat_aid, TPOS_REQ_SPAWN);
                if (tObject != null)
                {
                    long TPOS_ATK_PW = tObject.GetVarValue(22204L);
                    if (TPOS_ATK_PW <= 0)
                    {
                        continue;
                    }
                }
                else
                {
                    continue;
                }
            }

            //---------------------------------------------------------------------------
            bool isMove = true;

            posInfo.SetMosSpritePostion(CharSprite_PosX, CharSprite_PosY, -1);
            GameObject mos_sprite = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(mosSprite, CSManagedSpriteMgr.SpriteMGType.SpriteMG_Sce, GetSpriteKeyName(mosSprite, TPOS_ID), isMove, posInfo, MainScreenController.ScaleFactor);
            if (mos_sprite == null)
            {
                continue;
            }

            PackedSprite spriteInfo = (PackedSprite)mos_sprite.GetComponent(typeof(PackedSprite));
            if (spriteInfo != null)
            {
                spriteInfo.SetDrawLayer((int)posInfo.MosSpritePostion.z);
            }

            //---------------------------------------------------------------------------
            string strName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", TPOS_ID);

            // Type-1 positions get no name label.
            if (fin_troops_postion_type != 1)
            {
                CWorldMapViewController.Instance.MakeScenarioObjectName(mos_sprite, strName, textColor, 2.2f);
            }

            long reqTroopsPos;
            bool bAttackable = IsAttackableTroops(TPOS_ID, out reqTroopsPos);

            CSObjectSprite info = (CSObjectSprite)mos_sprite.GetComponent(typeof(CSObjectSprite));
            if (info != null)
            {
                info.SPType = SpriteObjectType.SPOT_ScenarioNat;
                info.Par1 = nationID;
                info.Par2 = TPOS_ID;

                bool bWin = CSPlayer.Instance.GetPlayerInfo(0).IsClearTroopsPos(nationID, TPOS_ID);

                // Attackable positions not yet cleared get the attackable sign; non-attackable
                // ones play IdleStand; cleared ones play Lose. Both animations start after 0.1
                // seconds, so a cleared, non-attackable position has both scheduled.
                if (bAttackable == true)
                {
                    if (bWin == false)
                    {
                        CSCharacterObjectInfoManager.Instance.AttatchSprite(mos_sprite, "CompulsorySprite/Etc/World_MAttackable_Sign", "CompulsorySprite/Etc/World_MAttackable_Sign", new Vector3(5.6f, 4.8f, -2f), 0f, MainScreenController.ScaleFactor);
                    }
                }
                else
                {
                    info.PlayAnimDelay("IdleStand", 0.1f);
                }

                if (bWin == true)
                {
                    info.PlayAnimDelay("Lose", 0.1f);
                }
            }
        }
    }

    /// <summary>
    /// The label is the player name when the object has an AID. Otherwise, for a number above 0
    /// whose TPOS_TYPE (looked up with the 23655 value) is above 1, it is the position string, and
    /// the sprite grows by 1.3, or by 1.8 with a red aura for type 3.
    /// </summary>
    void MakeInitNormalDunTroopSpriteObject(DunTroopsObject DunTroopsObject, long FIN_TROOPOBJ_NID, GameObject go, out string TroopsName)
    {
        long AID;
        DunTroopsObject.GetData(23654L, out AID);
        long fin_troopobj_nid;
        DunTroopsObject.GetData(23655L, out fin_troopobj_nid);
        long fin_troopobj_keyid;
        DunTroopsObject.GetData(23658L, out fin_troopobj_keyid);
        TroopsName = string.Empty;
        if (AID > 0)
        {
            TroopsName = CSUsersInfo.Instance.GetPlayerName(AID);
        }
        else if (FIN_TROOPOBJ_NID >= 0)
        {
            if (FIN_TROOPOBJ_NID > 0)
            {
                long bounsTroops = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", fin_troopobj_nid);
                if (bounsTroops > 1)
                {
                    TroopsName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", fin_troopobj_nid);
                    float vaue = 1.3f;
                    if(bounsTroops == 3)
                    {
                        vaue = 1.8f;
                        CSParticleEffectMgr.Instance.AttatchEffectToTObject(go,
                                                   "EnergyEffects/Prefab/Red_Run",
                                                   FIN_TROOPOBJ_NID.ToString() + "AuraEffect",
                                                   new Vector3(-1f, -3f, 2f));
                    }
                    go.transform.localScale = new Vector3(go.transform.localScale.x * vaue, go.transform.localScale.y * vaue, go.transform.localScale.z);
                }
            }
        }
    }

    /// <summary>
    /// The label is the player name for objects with an AID, or the position string for NPCs with a
    /// number above 0, and stays empty otherwise.
    /// </summary>
    void MakeInitJewelDunTroopSpriteObject(DunTroopsObject DunTroopsObject, long FIN_TROOPOBJ_NID, GameObject go, out string TroopsName)
    {
        long AID;
        DunTroopsObject.GetData(23654L, out AID);
        long fin_troopobj_nid;
        DunTroopsObject.GetData(23655L, out fin_troopobj_nid);
        long fin_troopobj_keyid;
        DunTroopsObject.GetData(23658L, out fin_troopobj_keyid);
        TroopsName = string.Empty;
        if (AID > 0)
        {
            TroopsName = CSUsersInfo.Instance.GetPlayerName(AID);
            if (CSUtils.IsDebug())
                Debug.Log("TroopsName " + TroopsName + " FIN_TROOPOBJ_AID " + AID);
        }
        else if (FIN_TROOPOBJ_NID > 0)
        {
            TroopsName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", fin_troopobj_nid);
        }
    }

    /// <summary>
    /// Type 0 shows the player name and type 1 the caller's name from GetCallerName when a caller
    /// is set; otherwise TroopsName stays null and no label is made.
    /// </summary>
    void MakeInitGWarTroopSpriteObject(DunTroopsObject DunTroopsObject, out string TroopsName)
    {
        TroopsName = null;
        long fin_troopobj_aid;
        DunTroopsObject.GetData(23654L, out fin_troopobj_aid);
        long fin_troopobj_type;
        DunTroopsObject.GetData(23665L, out fin_troopobj_type);
        if (fin_troopobj_type == 0L)
        {
            TroopsName = CSUsersInfo.Instance.GetPlayerName(fin_troopobj_aid);
        }
        else if (fin_troopobj_type == 1L)
        {
            long callerID;
            DunTroopsObject.GetData(23667L, out callerID);
            long npcTposID;
            DunTroopsObject.GetData(23655L, out npcTposID);

            if (callerID > 0)
            {
                TroopsName = GetCallerName( npcTposID,  callerID);
            }
        }
    }

    // 길드전에서 호출자의 이름 표현
    public string GetCallerName(long troopPosID, long CallerAID)
    {
        // Position 41006 gets the caller's name with "(AI)" appended, every other position gets it
        // with "N_" in front.
        string retval;
        
        if( troopPosID == 41006L)
            retval = CSUsersInfo.Instance.GetPlayerName( CallerAID ) + "(AI)";
        else
            retval = "N_" + CSUsersInfo.Instance.GetPlayerName( CallerAID );

        return retval;
    }

    /// <summary>
    /// Type 0 gets "&lt;guild name&gt;" on a first line when the player's guild is known, then the
    /// player name. Type 1 gets "N_" plus the summoner's name when a summoner is set; otherwise the
    /// name stays null and no label is made.
    /// </summary>
    void MakeInitGAgitWarTroopSpriteObject(DunTroopsObject DunTroopsObject, out string TroopsName)
    {
        TroopsName = null;
        long fin_troopobj_aid;
        DunTroopsObject.GetData(23654L, out fin_troopobj_aid);
        long fin_troopobj_type;
        DunTroopsObject.GetData(23665L, out fin_troopobj_type);
        if (fin_troopobj_type == 0L)
        {
            System.Text.StringBuilder nameBuilder = new System.Text.StringBuilder();

            Guild guild = GuildManager.Instance.GetGuildByAID(fin_troopobj_aid);
            if (guild != null)
            {
                nameBuilder.Append("<");
                nameBuilder.Append(guild.GuildName);
                nameBuilder.Append(">");
                nameBuilder.Append("\n");
            }

            nameBuilder.Append(CSUsersInfo.Instance.GetPlayerName(fin_troopobj_aid));

            TroopsName = nameBuilder.ToString();
        }
        else if (fin_troopobj_type == 1L)
        {
            long fin_pc_summons_aid;
            DunTroopsObject.GetData(23667L, out fin_pc_summons_aid);
            if (fin_pc_summons_aid > 0)
            {
                TroopsName = "N_" + CSUsersInfo.Instance.GetPlayerName(fin_pc_summons_aid);
                if (CSUtils.IsDebug())
                    Debug.Log("N_ " + TroopsName + " AID:" + fin_pc_summons_aid);
            }
            else
            {
                if (CSUtils.IsDebug())
                Debug.Log("N_ " + TroopsName + " AID:" + fin_pc_summons_aid);
            }
        }
    }

    /// <summary>
    /// Unity's GetComponentsInChildren includes the parent itself, so a parent named strTarget also
    /// counts as found.
    /// </summary>
    private bool CheckAttachSprite(PackedSprite parentSprite, string strTarget)
    {
        if (parentSprite == null)
            return false;

        Component[] packedsprite = parentSprite.GetComponentsInChildren(typeof(PackedSprite));
        foreach (Component sprite in packedsprite)
        {
            PackedSprite childSprite = (PackedSprite)sprite.GetComponent(typeof(PackedSprite));
            if (childSprite.name == strTarget)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Supply troops report the power of the summoner (23667) and all others that of their own AID;
    /// 0 when no AID or no player info is found.
    /// </summary>
    private long GetAttackPowerOfDunObject_GWar(DunTroopsObject dunToopsObj)
    {
        //구단 부대 정보
        long fin_troopobj_nid = 0;
        dunToopsObj.GetData(23655L, out fin_troopobj_nid);

        //보급 부대면 소환한 유저의 AID, 아니면 자신의 AID
        long fin_user_aid = 0;
        if (DunTroopsObject.CheckGWarTroopsSupply(fin_troopobj_nid))
        {
            dunToopsObj.GetData(23667L, out fin_user_aid);
        }
        else
        {
            fin_user_aid = dunToopsObj.GetAID();
        }

        if (fin_user_aid == 0)
            return 0;

        PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(fin_user_aid);
        if (player == null)
            return 0;

        long fin_pc_attack_power = player.GetPlayerData(0, 21168);
        return fin_pc_attack_power;
    }

    /// <summary>
    /// Adds the power badge, named Badge, at (-18, 8.2) with scale 1.5; an existing Badge child
    /// stops a second one.
    /// </summary>
    private void AttackGWarBadge(GameObject parentObj, DunTroopsObject dunToopsObj)
    {
        PackedSprite parentSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(parentObj);
        if (parentSprite == null)
            return;

        long fin_user_attack_power = GetAttackPowerOfDunObject_GWar(dunToopsObj);
        string strAttack = GetAttackPowerPath(fin_user_attack_power);

        // 이미 있으면 만들지 않는다.
        if (CheckAttachSprite(parentSprite, "Badge"))
            return;

        GameObject spriteAttack = SpriteFactory.Instance.AllocSprite("NewSprite/" + strAttack);
        if (spriteAttack != null)
        {
            PackedSprite packSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(spriteAttack);
            if (packSprite != null)
            {
                packSprite.PlayAnim("Run");

                float fX = -18f;
                float fY = 8.2f;

                packSprite.name = "Badge";
                packSprite.transform.parent = parentObj.transform;
                packSprite.transform.localPosition = new Vector3(fX, fY, -2f);
                packSprite.StopAnim();

                if (dunToopsObj.GetMyTeamType() == DungeonTeamType.eMyTeam)
                {
                        packSprite.PlayAnim("Run");
                }
                else
                {
                        packSprite.PlayAnim("Run");
                }

                spriteAttack.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

            }
        }
    }

    /// <summary>
    /// Keeps at most one role flag. Role 0 removes both flags; staff manager removes Vice and adds
    /// General (Flag_Role_01) when missing; deputy removes General and adds Vice (Flag_Role_02).
    /// Own team plays Stand_01, enemies Stand_02.
    /// </summary>
    private void AttachGWarRoleSprite(GameObject parentObj, DunTroopsObject dunToopsObj)
    {
        PackedSprite parentSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(parentObj);
        if (parentSprite == null)
            return;

        string strTarget = "RoleGeneral";
        GameObject spriteAttack = null;

        GWAR_ROLE fin_ru_roleid = MelbeTra.GUIManager.Instance.GetGuildMemberRole(dunToopsObj.GetAID());

        if( fin_ru_roleid == 0 )
        {
            if (CheckAttachSprite(parentSprite, "RoleGeneral"))
            {
                DeleteGWarAttachSprite(parentObj, "RoleGeneral");
            }

            if (CheckAttachSprite(parentSprite, "RoleVice"))
            {
                DeleteGWarAttachSprite(parentObj, "RoleVice");
            }
        }
        else if (fin_ru_roleid == GWAR_ROLE.GWar_StaffManager)
        {
            // 부지휘의 역할이 생성되어 있으면 지워준다
            if( CheckAttachSprite(parentSprite, "RoleVice") )
            {
                DeleteGWarAttachSprite(parentObj, "RoleVice");
            }
            
            if (!CheckAttachSprite(parentSprite, "RoleGeneral"))
            {
                spriteAttack = SpriteFactory.Instance.AllocSprite("NewSprite/GWarObj/Flag_Role_01");
            }
        }
        else if (fin_ru_roleid == GWAR_ROLE.GWar_DeputyManager)
        {
            if( CheckAttachSprite(parentSprite, "RoleGeneral") )
            {
                DeleteGWarAttachSprite(parentObj, "RoleGeneral");
            }
            
            if (!CheckAttachSprite(parentSprite, "RoleVice"))
            {
                spriteAttack = SpriteFactory.Instance.AllocSprite("NewSprite/GWarObj/Flag_Role_02");
                strTarget = "RoleVice";
            }
        }
        else
        {
        }


        if (spriteAttack != null)
        {
            PackedSprite packSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(spriteAttack);
            if (packSprite != null)
            {
                packSprite.PlayAnim("Stand_01");

                // The flag sits left of the parent with top edges aligned; e.g. a 40 by 60 parent
                // and a 10 by 20 flag give (-25, 20).
                float fX = -(parentSprite.width / 2f + packSprite.width / 2f);
                float fY = parentSprite.height / 2f - packSprite.height / 2f;

                packSprite.name = strTarget;
                packSprite.transform.parent = parentObj.transform;
                packSprite.transform.localPosition = new Vector3(fX, fY, -2f);
                packSprite.StopAnim();

                if (dunToopsObj.GetMyTeamType() == DungeonTeamType.eMyTeam)
                {
                    packSprite.PlayAnim("Stand_01");
                }
                else
                {
                    packSprite.PlayAnim("Stand_02");
                }

                spriteAttack.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
        }
    }

    /// <summary>
    /// Adds the attackable sign, named Battle, above the parent: x is the sign's own width and y
    /// half the parent height plus half the sign height. An existing Battle child stops a second
    /// one.
    /// </summary>
    private void AttachGWarBattleSprite(GameObject parentObj, DunTroopsObject dunToopsObj)
    {
        // 검과 쉴드 전투 모션
        PackedSprite parentSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(parentObj);
        if ( CheckAttachSprite(parentSprite, "Battle") )
            return;

        GameObject spriteAttack = SpriteFactory.Instance.AllocSprite("NewSprite/CompulsorySprite/Etc/World_MAttackable_Sign");
        if (spriteAttack != null)
        {
            PackedSprite packSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(spriteAttack);
            if (packSprite != null)
            {
                packSprite.PlayAnim("Stand");

                float fX = packSprite.width;
                float fY = parentSprite.height / 2f + packSprite.height / 2f;

                packSprite.name = "Battle";
                packSprite.transform.parent = parentObj.transform;
                packSprite.transform.localPosition = new Vector3(fX, fY, -2f);
                packSprite.StopAnim();
                packSprite.PlayAnim("Stand");

                int posX;
                int posY;
                dunToopsObj.GetCurPos(out posX, out posY);

                // The sign's winding is CCW when the object's current x is in the left half of the
                // screen and CW otherwise.
                if (posX < MainScreenController.CurScreen_Width / 2)
                {
                    packSprite.winding = SpriteRoot.WINDING_ORDER.CCW;
                }
                else
                {
                    packSprite.winding = SpriteRoot.WINDING_ORDER.CW;
                }
            }
        }
        else
        {
        }
    }
    // 셀렉트 스프라이팅 
    private void AttachGWarMySelect(GameObject ParentObj, DunTroopsObject dunTObject)
    {
        // Puts the Oneself ring half the parent height below its centre, with z from
        // GetSelectAttachSpritePosZ.
        GameObject obj = SpriteFactory.Instance.AllocSprite("NewSprite/Utils/SELECT_02");
        PackedSprite selectAni = CSCharacterObjectInfoManager.Instance.GetPackedSprite(obj);
        PackedSprite CharA = CSCharacterObjectInfoManager.Instance.GetPackedSprite(ParentObj);
        if (selectAni != null)
        {
            float y = CharA.height / 2 * -1;
            float z = GetSelectAttachSpritePosZ(ParentObj);
            selectAni.name = "Oneself";
            selectAni.transform.parent = ParentObj.transform;

            selectAni.transform.localPosition = new Vector3(0f, y, z);
            selectAni.PlayAnim("Select_03");
        }
    }

    private void AttachGWarBuffItemEffect(GameObject ParentObj, DunTroopsObject dunTObject)
    {
        // The item effect, named ItemEffect, sits half the parent height below its centre at z -4;
        // own team plays Select_01 and enemies Select_02.
        GameObject obj = SpriteFactory.Instance.AllocSprite("NewSprite/Utils/SELECT_03");
        PackedSprite selectAni = CSCharacterObjectInfoManager.Instance.GetPackedSprite(obj);
        PackedSprite CharA = CSCharacterObjectInfoManager.Instance.GetPackedSprite(ParentObj);
        if (selectAni != null)
        {
            float y = CharA.height / 2 * -1;
            selectAni.name = "ItemEffect";
            selectAni.transform.parent = ParentObj.transform;
            selectAni.transform.localPosition = new Vector3(0f, y, -4f);
            if (dunTObject.GetMyTeamType() == DungeonTeamType.eMyTeam)
            {
                selectAni.PlayAnim("Select_01");
            }
            else
            {
                selectAni.PlayAnim("Select_02");
            }

        }
    }

    /// <summary>
    /// Creates a troop sprite keyed by path plus keyID and returns it, or null when keyID is 0 or
    /// below, when the key is already recorded here, or when no sprite could be made. Labels,
    /// guild-war sizing and badges, click parameters, and anchor rules are then applied per dungeon
    /// type.
    /// </summary>
    public GameObject MakeDunTroopSpriteObject(string mosSprite, long keyID, long xPos, long yPos, long zPos, DunTroopsObject dunTroopsObject, float Scale)
    {
        if (keyID <= 0)
            return null;

        string keyName = GetSpriteKeyName(mosSprite, keyID);
        // A recorded key means the object already exists, so null is returned instead of drawing
        // it twice.
        if (_characterObjectKeyList.Contains(keyName))
        {
            if (CSUtils.IsDebug())
                Debug.Log("MakeDunTroopSpriteObject key is not found  mosSprite " + mosSprite + " key " + keyName);
            return null;
        }
        
        dunTroopsObject.SpriteKeyName = GetSpriteKeyName(mosSprite, keyID);

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(xPos, yPos, -2, 320f * Scale, 320f, 320f * Scale, 320f);

        bool isMove = true;

        // The managed dungeon pool is tried first; when it yields nothing a plain sprite object is
        // made under the same key.
        GameObject spriteObj = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(mosSprite, CSManagedSpriteMgr.SpriteMGType.SpriteMG_Dun, dunTroopsObject.SpriteKeyName, isMove, posInfo, MainScreenController.ScaleFactor);

        if (spriteObj == null)
            spriteObj = CSCharacterObjectInfoManager.Instance.AddSpriteObject(mosSprite, dunTroopsObject.SpriteKeyName, posInfo, true, MainScreenController.ScaleFactor);

        if (spriteObj != null)
        {
            PackedSprite spriteInfo = (PackedSprite)spriteObj.GetComponent(typeof(PackedSprite));
            if (spriteInfo != null)
            {
                spriteInfo.SetDrawLayer((int)posInfo.MosSpritePostion.z);
            }

            Add_CharacterObject(keyName);

            if (spriteObj != null)
            {
                //방향을 알려 주도록 하자.
                if (xPos > (int)(MainScreenController.CurScreen_Width / 2))
                {
                    spriteInfo.winding = SpriteRoot.WINDING_ORDER.CCW;
                }

                long fin_troopobj_nid;
                dunTroopsObject.GetData(23656L, out fin_troopobj_nid);

                string strText = null;

                DUNGEON_TYPE dunType = DungeonManager.Instance.GetDefaultDungeonType();
                bool isExistTeam = false;

                float textMargin = 1f;
                float resoltionMargin = 1f;

                // In jewel dungeons, non-boss objects get a CSS6_1 label clone named after the
                // sprite key, reusing an existing clone with that key; type-1 objects whose path
                // lacks "DUNNPC" have their sprite offset 30 upward.
                if( dunType == DUNGEON_TYPE.DT_JEWEL )
                {
                    long fin_troopobj_type;
                    dunTroopsObject.GetData(23665L, out fin_troopobj_type);
                    if (fin_troopobj_type != 3) // 레이드 보스는 이름표 없음. 
                    {
                        CSObjectSprite info = spriteObj.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;                    
                        if (info != null)
                        {
                            bool cloneExist = TSingleton<CS2DAssetManager>.Instance.IsClone("s6_1", dunTroopsObject.SpriteKeyName);

                            UnityEngine.GameObject cloneCell = null;
                            if (cloneExist)
                            {
                                cloneCell = TSingleton<CS2DAssetManager>.Instance.GetClone("s6_1", dunTroopsObject.SpriteKeyName);
                            }
                            else
                            {
                                cloneCell = TSingleton<CS2DAssetManager>.Instance.OpenClone("s6_1");
                            }

                            if (cloneCell != null)
                            {
                                cloneCell.transform.parent = TSingleton<CS2DAssetManager>.Instance.UIMainRoot.transform;
                                cloneCell.transform.localScale = Vector3.one;
                                cloneCell.name = dunTroopsObject.SpriteKeyName;

                                CSS6_1 _css6_1 = cloneCell.GetComponent<CSS6_1>();

                                _css6_1.SetDunTroopsObj(dunTroopsObject);
                                _css6_1.Set_Name();

                                info.Add_UI_Label(_css6_1);
                            }

                            if (fin_troopobj_type == 1)
                            {
                                if (mosSprite.Contains("DUNNPC") == false)
                                    info.Sprite.offset = new UnityEngine.Vector3(0.0f, 30.0f, 0.0f);
                            }
                        }
                    }
                }
                else
                {
                    // strText stays null for dungeon types outside this switch, so those objects
                    // get no label.
                    switch (dunType)
                    {
                        case DUNGEON_TYPE.DT_NORMAL:
                            {
                                MakeInitNormalDunTroopSpriteObject(dunTroopsObject, fin_troopobj_nid, spriteObj, out strText);
                            }
                            break;
                        case DUNGEON_TYPE.DT_RAID:
                            {
                                MakeInitNormalDunTroopSpriteObject(dunTroopsObject, fin_troopobj_nid, spriteObj, out strText);

                            } break;
                        case DUNGEON_TYPE.DT_GWAR:
                            {
                                isExistTeam = true;//팀 컬러로 이름을 변경해 준다.

                                resoltionMargin += 0.6f;
                                textMargin = 6.0f;
                                MakeInitGWarTroopSpriteObject(dunTroopsObject, out strText);
                            } break;
                        case DUNGEON_TYPE.DT_GAGIT:
                            {
                                MakeInitGAgitWarTroopSpriteObject(dunTroopsObject, out strText);
                            } break;
                        default:
                            break;
                    }

                    if (strText != null && strText.Length > 0)
                    {
                        PackedSprite objSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(spriteObj);
                        if (objSprite != null)
                        {
                            Color textColor = Color.white;

                            // Labels go below the sprite by half its height plus textMargin, 6 in
                            // guild war and 1 otherwise, e.g. a 64-high sprite in guild war gives
                            // -38; guild agit uses -textMargin alone.
                            float yOffset = -(objSprite.height / 2.0f + textMargin);

                            if (dunType == DUNGEON_TYPE.DT_GAGIT)
                            {
                                yOffset = -(textMargin);
                            }

                            if (dunType == DUNGEON_TYPE.DT_GWAR || dunType == DUNGEON_TYPE.DT_GAGIT)
                            {
                                if (dunTroopsObject.GetMyTeamType() == DungeonTeamType.eMyTeam)
                                {
                                    textColor = CSColors.BlueColor;
                                }
                                else
                                {
                                    textColor = CSColors.PinkColor;
                                }
                            }

                            if (dunType == DUNGEON_TYPE.DT_JEWEL)
                            {
                                yOffset = -(textMargin);

                                if (dunTroopsObject.GetAID() == CSPlayer.Instance.GetAID())
                                    textColor = CSColors.BlueColor;
                                else
                                    textColor = CSColors.PinkColor;
                            }

                            // A label is made only when no SpriteDesc child exists yet.
                            if (!CheckAttachSprite(objSprite, "SpriteDesc"))
                            {
                                float zOffset = -1;

                                CWorldMapViewController.Instance.MakeObjectName(spriteObj, strText, yOffset, zOffset, textColor, resoltionMargin * 2.2f);
                            }
                        }
                    }
                }

                // Guild war sizing: players are halved and get a badge, plus the Oneself ring on
                // the player's own object; attacker NPCs are scaled 0.9 or 0.8 by type, supply
                // troops halved with a badge, others 0.6, and type-2 objects get the item effect.
                if (isExistTeam)
                {
                    long troopsPosID;
                    dunTroopsObject.GetData(23655L, out troopsPosID);

                    if (dunTroopsObject.IsPlayer())
                    {
                        // 플레이어는 뱃지표시
                        spriteObj.transform.localScale *= 0.5f;
                        AttackGWarBadge(spriteObj, dunTroopsObject);

                        if (dunTroopsObject.GetAID() == CSPlayer.Instance.GetAID())
                        {
                            AttachGWarMySelect(spriteObj, dunTroopsObject);
                        }

                    }
                    else
                    {
                        // NPC는 종류에 따라서 크기로 표시하자.
                        if ( DunTroopsObject.CheckGWarTroopsAttacker(troopsPosID))
                        {
                            if (dunTroopsObject.CheckTypeOfGWarTroopsAttacker(troopsPosID))
                            {
                                spriteObj.transform.localScale *= 0.9f;
                            }
                            else
                            {
                                spriteObj.transform.localScale *= 0.8f;
                            }
                        }
                        else if ( DunTroopsObject.CheckGWarTroopsSupply(troopsPosID) )
                        {
                            spriteObj.transform.localScale *= 0.5f;
                            AttackGWarBadge(spriteObj, dunTroopsObject);
                        }
                        else
                        {
                            spriteObj.transform.localScale *= 0.6f;
                        }

                        long fin_troopobj_type;
                        dunTroopsObject.GetData(23665L, out fin_troopobj_type);
                        if (fin_troopobj_type == 2)
                        {
                            AttachGWarBuffItemEffect(spriteObj, dunTroopsObject);
                        }
                    }
                }
                
                CSObjectSprite info2 = spriteObj.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                if (info2 != null)
                {
                    info2.SPType = SpriteObjectType.SPOT_DungeonTObj;
                    info2.Par1 = keyID;
                    info2.Par2 = fin_troopobj_nid;

                    // Shield objects keep their default anchor. In guild agit the plunderer is
                    // centred and others bottom-anchored; in jewel dungeons type 0 is
                    // bottom-anchored and types 1 and 3 use texture offset, all three scaled by
                    // the resolution ratio with 0.8 more for types 0 and 1; other dungeons centre
                    // the sprite.
                    if (dunTroopsObject.IsShield() == false)
                    {
                        if (dunType == DUNGEON_TYPE.DT_GAGIT)
                        {
                            if (mosSprite == "GAWar/gawar_plunderer")
                            {
                                info2.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
                            }
                            else
                            {
                                info2.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
                            }
                        }
                        else if (dunType == DUNGEON_TYPE.DT_JEWEL)
                        {
                            long fin_troopobj_type = dunTroopsObject.GetVarValue(23665L);
                            if (fin_troopobj_type == 0)
                            {
                                info2.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);

                                float ratio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                                Vector3 scale = new Vector3(ratio, ratio, ratio);
                                info2.SetScale(scale);
                                info2.gameObject.transform.localScale = info2.gameObject.transform.localScale * 0.8f;

                            }
                            else if (fin_troopobj_type == 1)
                            {
                                info2.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET);

                                float ratio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                                Vector3 scale = new Vector3(ratio, ratio, ratio);
                                info2.SetScale(scale);
                                info2.gameObject.transform.localScale = info2.gameObject.transform.localScale * 0.8f;
                            }
                            else if( fin_troopobj_type == 3 )
                            {
                                info2.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET);

                                float ratio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
                                Vector3 scale = new Vector3(ratio, ratio, ratio);
                                info2.SetScale(scale);
                            }
                        }
                        else
                        {
                            info2.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
                        }
                    }
                }
            }
            return spriteObj;
        }
        return null;
    }

    /// <summary>
    /// Returns the existing object for the key when there is one. Otherwise it creates it at (xPos,
    /// yPos, zPos) and records the key only when the manager then has the object, so a failed
    /// creation leaves no stale key.
    /// </summary>
    public GameObject MakeSpriteObject(string spritePath, long keyID, long xPos, long yPos, long zPos)
    {
        GameObject result = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetSpriteKeyName(spritePath, keyID));
        if (result != null)
        {
            return result;
        }

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(xPos, yPos, zPos, 0f, 0f, 0f, 0f);

        CSCharacterObjectInfoManager.Instance.AddSpriteObject(spritePath, GetSpriteKeyName(spritePath, keyID), posInfo, true, MainScreenController.ScaleFactor);
        result = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetSpriteKeyName(spritePath, keyID));
        if (result != null)
        {
            Add_CharacterObject(GetSpriteKeyName(spritePath, keyID));
        }

        return result;
    }

    /// <summary>
    /// IDs 1, 2 and 3 map to Npc_01, Npc_04 and Npc_05 and other values draw nothing. Keys use
    /// index 0, so each halidom NPC exists at most once, at a fixed screen spot.
    /// </summary>
    public void AddHalidomSprite(long halidomID)
    {
        if (halidomID <= 0)
            return;

        string path = null;
        if (halidomID >= 1 && halidomID <= 3)
        {
            switch (halidomID - 1)
            {
                case 0:
                    path = "CompulsorySprite/NPC/Npc_01";
                    break;
                case 1:
                    path = "CompulsorySprite/NPC/Npc_04";
                    break;
                case 2:
                    path = "CompulsorySprite/NPC/Npc_05";
                    break;
                default:
                    path = null;	// Error
                    break;
            }
        }

        if (path == null)
        {
            return;
        }

        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go != null)
            return;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
        go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);
        if (go != null)
        {
            Add_CharacterObject(key);
            go.transform.position = new Vector3(MainScreenController.GetXLength(-13f), MainScreenController.GetYLength(9.0f), 0f);

            CSObjectSprite info = go.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info != null)
            {
                info.SPType = SpriteObjectType.SPOT_Halidom;
                info.Par1 = halidomID;
            }
        }
    }

    /// <summary>
    /// The manager delete runs in every case, but true is returned only when the key was recorded
    /// here.
    /// </summary>
    private bool DeleteHalidomSprite(string srpiteKey)
    {
        CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(srpiteKey, 0f);
        if (_characterObjectKeyList.Contains(srpiteKey))
        {
            _characterObjectKeyList.Remove(srpiteKey);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the three halidom keys in order and stops at the first one recorded here.
    /// </summary>
    public void DeleteHalidomSprite()
    {
        if (DeleteHalidomSprite(GetSpriteKeyName("CompulsorySprite/NPC/Npc_01", 0)))
        {
            return;
        }
        if (DeleteHalidomSprite(GetSpriteKeyName("CompulsorySprite/NPC/Npc_04", 0)))
        {
            return;
        }
        if (DeleteHalidomSprite(GetSpriteKeyName("CompulsorySprite/NPC/Npc_05", 0)))
        {
            return;
        }
    }

    /// <summary>
    /// Skipped when the GlobalConfig platform flag checked here is set; otherwise the recommender
    /// NPC is made once at a fixed spot.
    /// </summary>
    public void AddRecommendSprite()
    {
        if (GlobalConfig.Instance.IsMobage)
            return;

        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/NPC/Npc_02");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go != null)
            return;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
        go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);
        if (go != null)
        {
            Add_CharacterObject(key);
            go.transform.position = new Vector3(MainScreenController.GetXLength(-43f), MainScreenController.GetYLength(-13f), 0f);

            CSObjectSprite info = go.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info != null)
            {
                info.SPType = SpriteObjectType.SPOT_Recommend;
            }
        }
    }

    /// <summary>
    /// The sprite is created inactive, anchored bottom centre, then activated and started on the
    /// animation CSFreeWar chooses. Once all data is downloaded, Active or Ready adds the
    /// fire-breath effect (passing false here and true in PlayAnimationHallofFame), and any other
    /// animation removes all particles.
    /// </summary>
    public void AddHallofFameSprite()
    {
        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/Building/HallofFame_01");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go != null)
            return;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
        go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);//0.375f
        if (go != null)
        {
            go.SetActive(false);
            Add_CharacterObject(key);
            go.transform.position = new Vector3(MainScreenController.GetXLength(118.0f), MainScreenController.GetYLength(26.0f), 0f);//0.75
            string strAnim = CSFreeWar.Instance.GetAnimationName(true);

            CSObjectSprite info = go.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info != null)
            {
                info.SPType = SpriteObjectType.SPOT_HallofFame;
                info.SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);

                go.SetActive(true);
                info.PlayAnim(strAnim);
            }

            CWorldMapViewController.Instance.MakeObjectName(go, StringManager.Instance.GetString_KR(3900957), 0, Color.white, 2.3f);//0.6f

            if (ResourceMgr.Instance.IsAllDataDownLoaded())
            {
                if (strAnim == "Active" || strAnim == "Ready")
                {
                    CSParticleEffectMgr.Instance.AddEffectfireBreathBase(false);
                }
                else
                {
                    CSParticleEffectMgr.Instance.RemoveAllParticle();
                }
            }
        }
    }

    /// <summary>
    /// Replays the CSFreeWar animation on an existing hall of fame sprite and updates the fire
    /// effect the same way; without the sprite it does nothing.
    /// </summary>
    public void PlayAnimationHallofFame()
    {
        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/Building/HallofFame_01");
        string key = GetSpriteKeyName(path, 0);
        CSCharacterObjectInfo info = CSCharacterObjectInfoManager.Instance.FindObjectInfo(key);
        if (info == null) return;

        string strAnim = CSFreeWar.Instance.GetAnimationName(true);

        info.PlayAnim(strAnim);

        if (ResourceMgr.Instance.IsAllDataDownLoaded())
        {
            if (strAnim == "Active" || strAnim == "Ready")
            {
                CSParticleEffectMgr.Instance.AddEffectfireBreathBase(true);
            }
            else
            {
                CSParticleEffectMgr.Instance.RemoveAllParticle();
            }
        }
    }

    /// <summary>
    /// Shown only when global value 20433 is non-zero and the current server is not itself a shared
    /// game server; the sprite is made once.
    /// </summary>
    public void AddShareServerSprite()
    {
        long fin_shared_server_flag;
        GlobalInfo.Instance.GetData(20433L, out fin_shared_server_flag);
        if (fin_shared_server_flag == 0)
            return;

        long CurGameServerID = GlobalConfig.Instance.CurGameServerID;
        CSGlobalGameServerInfo.GameServerData sData = CSGlobalGameServerInfo.Instance.FindServerData(CurGameServerID);
        if (sData != null && sData.ServerType == CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType)
            return;

        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/Building/ShareServer_01");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go != null)
            return;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
        go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);//
        if (go != null)
        {
            Add_CharacterObject(key);
            go.transform.position = new Vector3(MainScreenController.GetXLength(-40.0f), MainScreenController.GetYLength(30.0f), -3f);//

            CSObjectSprite info = go.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info != null)
            {
                info.SPType = SpriteObjectType.SPOT_ShareServerGate;
            }

            CWorldMapViewController.Instance.MakeObjectName(go, "통합 세계", -14f, Color.white, 3.3f);
        }

        // The effect is attached only after the creation attempt, since an existing sprite returns
        // earlier.
        CSParticleEffectMgr.Instance.AttatchEffectToTObject(go,
                                                 "EnergyEffects/Prefab/eff_serverpvp_icon",
                                                 "ShareServerEffect",
                                                 new Vector3(0, 0, 0));
    }

    public void DeleteShareServerSprite()
    {
        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/Building/ShareServer_01");
        string key = GetSpriteKeyName(path, 0);
        CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(key, 0f);
    }

    /// <summary>
    /// Needs the main building at level 11 or higher; the sprite is made once.
    /// </summary>
    public void AddManToManSprite()
    {
        long fin_bld_lv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
        if (fin_bld_lv < 11)
            return;

        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/Building/ManToMan_01");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go != null)
            return;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
        go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);//0.375f
        if (go != null)
        {
            Add_CharacterObject(key);
            go.transform.position = new Vector3(MainScreenController.GetXLength(108.8f), MainScreenController.GetYLength(7.8f), 0f);//-10.4

            CSObjectSprite info = go.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info != null)
            {
                info.SPType = SpriteObjectType.SPOT_ManToMan;
            }

            CWorldMapViewController.Instance.MakeObjectName(go, StringManager.Instance.GetString_KR(3900973), -19, Color.white, 2.3f);//0.6f
        }

    }

    /// <summary>
    /// Needs the main building at level 11 or higher; the sprite is made once and shrunk to 0.8.
    /// </summary>
    public void AddJewelDunSprite()
    {
        long fin_bld_lv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
        if (fin_bld_lv < 11)
            return;

        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/Building/JewelDungeon_01");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go != null)
            return;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
        go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);
        if (go != null)
        {
            Add_CharacterObject(key);
            go.transform.position = new Vector3(MainScreenController.GetXLength(-3.1f), MainScreenController.GetYLength(28.9f), 0);
            go.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

            CSObjectSprite info = go.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info != null)
            {
                info.SPType = SpriteObjectType.SPOT_JewelDungeon;
            }

            CWorldMapViewController.Instance.MakeObjectName(go, CSUtils.GetLocalString("BLDNAME__1"), -30, Color.white, 2.3f);
        }

    }

    /// <summary>
    /// Not on Korean servers; each of the three sprites is created only when missing, so later
    /// calls fill in just the absent ones.
    /// </summary>
    public void AddFireworksSprite()
    {
        if (GlobalConfig.Instance.IsKoreaServer())
            return;

        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/NPC/Npc_06");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go == null)
        {
            SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
            go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);//0.375f
            if (go != null)
            {
                Add_CharacterObject(key);
                go.transform.position = new Vector3(MainScreenController.GetXLength(-108f), MainScreenController.GetYLength(-55.0f), 0f);//-26.4f
            }
        }

        path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/NPC/Npc_07");
        key = GetSpriteKeyName(path, 0);
        go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go == null)
        {
            SpritePositionInfoMgr.SpritePositionInfo posInfo2 = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
            go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo2, true, MainScreenController.ScaleFactor);//0.375f
            if (go != null)
            {
                Add_CharacterObject(key);
                go.transform.position = new Vector3(MainScreenController.GetXLength(-93f), MainScreenController.GetYLength(-58.0f), 0f);//-27.9f
            }
        }


        path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/Building/Flame_01");
        key = GetSpriteKeyName(path, 0);
        go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go == null)
        {
            SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
            go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);//0.375f
            if (go != null)
            {
                Add_CharacterObject(key);
                go.transform.position = new Vector3(MainScreenController.GetXLength(-101.0f), MainScreenController.GetYLength(-64.0f), 0f);//-30.8f
            }
        }
    }

    public void AddEnterGuildSprite()
    {
        // When loading from asset bundles the sprite waits until the second bundle has loaded.
        if (GlobalConfig.Instance.IsFromAssetBundle && ResourceMgr.Instance.IsSecondLoaded == false)
            return;

        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/NPC/Npc_03");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go != null)
            return;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
        go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);//0.375f
        if (go != null)
        {
            Add_CharacterObject(key);
            go.transform.position = new Vector3(MainScreenController.GetXLength(21.4f), MainScreenController.GetYLength(34.2f), 0f);//21.4f, 10.2f

            CSObjectSprite info = go.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info != null)
            {
                info.SPType = SpriteObjectType.SPOT_EnterGuild;

                string strText = StringManager.Instance.GetString_KR(3900822);
                if (strText != null)
                {
                    for (int rowCount = 1; rowCount < strText.Length; strText = strText.Insert(rowCount, "\n"), rowCount += 2) ;

                    GameObject resObject = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));
                    if (resObject != null)
                    {
                        float xOffset = -6.5f;
                        
                        // The label's x offset of -6.5 moves further left the further
                        // CurScaleFactorX is from 1 in either direction; e.g. 0.8 and 1.2 both
                        // give -7.8.
                        float xRate = MainScreenController.CurScaleFactorX;

                        if (xRate < 1f)
                        {
                            xOffset += xOffset * (1f - xRate);
                        }
                        else if (xRate > 1f)
                        {
                            xOffset += xOffset * (xRate - 1f);
                        }
                        
                        CWorldMapViewController.Instance.Make3DText(go, resObject, new Vector3(xOffset, 0.4f, -5.0f), m_ColorOfNpc03, strText, GlobalVar.CONST_FONTSIZE_SMALL, TextAnchor.MiddleCenter);
                    }
                }

                // The alarm mark is attached only when global value 20428 is above 100.
                long flag_start_stealpercent;
                GlobalInfo.Instance.GetData(20428L, out flag_start_stealpercent);
                if (flag_start_stealpercent > 100)
                {
                    CSCharacterObjectInfoManager.Instance.AttatchSprite(go, "Utils/gawaralarm_01", GetSpriteKeyName("Utils/gawaralarm_01", 0), new Vector3(-0.93f, 13.4f, -2f), 0f, MainScreenController.ScaleFactor);
                }
            }
        }
    }

    /// <summary>
    /// The alarm is detached first and reattached when the value is above 100, so at most one alarm
    /// is attached; without the NPC sprite nothing changes.
    /// </summary>
    public void UpdateEnterGuildSprite(long fin_glovar_flagwar_stealpercent)
    {
        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/NPC/Npc_03");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go != null)
        {
            string alarmKeyName = GetSpriteKeyName("Utils/gawaralarm_01", 0);
            if (fin_glovar_flagwar_stealpercent > 100)
            {
                CSCharacterObjectInfoManager.Instance.DetatchChildSprite(go, alarmKeyName);
                CSCharacterObjectInfoManager.Instance.AttatchSprite(go, "Utils/gawaralarm_01", alarmKeyName, new Vector3(-0.93f, 13.4f, -2f), 0f, MainScreenController.ScaleFactor);
            }
            else
            {
                CSCharacterObjectInfoManager.Instance.DetatchChildSprite(go, alarmKeyName);
            }
        }
    }

    public string GetFlagwarBattleStateSprite()
    {
        return "GAWar/gawar_plunderer";
    }

    /// <summary>
    /// Only keys recorded here are deleted. curPos returns the object's world position before
    /// removal so a replacement can be placed there, as ChangedSprite does; unlisted keys give
    /// false and a zero position.
    /// </summary>
    public bool DeleteDunSpriteObject(string key, out Vector3 curPos)
    {
        if (_characterObjectKeyList.Contains(key))
        {
            if (CSUtils.IsDebug())
                Debug.Log("DeleteDunSpriteObject success " + key);

            bool bRet = false;

            GameObject spriteObj = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
            // The position is read before the delete because the object is gone afterwards.
            curPos = spriteObj.transform.position;
            spriteObj = null;

            bRet = CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(key, 0);//화면에서 삭제해 주어라.

            _characterObjectKeyList.Remove(key);
            return bRet;
        }

        if (CSUtils.IsDebug())
            Debug.Log("DeleteDunSpriteObject failed " + key);

        curPos = Vector3.zero;
        return false;
    }

    /// <summary>
    /// Deletes and recreates a troop's object at its old position and resyncs it, only while the
    /// player is in a special state; otherwise, or when creation fails, it returns null.
    /// </summary>
    public CSCharacterObjectInfo ChangedSprite(DunTroopsObject dunTroops)
    {
        if (dunTroops != null && CSPlayer.Instance.GetCurSpecialState() != SPECIALSTATE.SST_NONE)
        {
            Vector3 curPos;
            DeleteDunSpriteObject(dunTroops.SpriteKeyName, out curPos);

            GameObject newGO = MakeDungeonObject(dunTroops);
            if (newGO != null)
            {
                CSCharacterObjectInfo info = (newGO.GetComponent<CSCharacterObjectInfo>());
                info.SetPosition(curPos);
                info.SetSyncSharacterPos();
                return info;
            }
        }

        return null;
    }

    public void DeleteAllLocalMapViewObject()
    {
        // In scenario, guild chaos, dungeon and jewel dungeon maps, every managed pool and every
        // sprite object in the manager is released, not only those listed here.
        BGMapState curMapState = CSBackGroundViewController.Instance.CurBGMapState;
        if (curMapState == BGMapState.BGMapS_Scenario || curMapState == BGMapState.BGMapS_Guild_Chaos ||
            curMapState == BGMapState.BGMapS_Dungeon || curMapState == BGMapState.BGMapS_Jewel_Dungeon)
        {
            CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG();
            CSCharacterObjectInfoManager.Instance.DeleteAllSpriteObject();
        }

        // Walking back to front lets each entry be removed without shifting the entries still to
        // visit; the list is then cleared and all particles removed.
        for (int i = _characterObjectKeyList.Count - 1; i >= 0; i--)
        {
            CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(_characterObjectKeyList[i], 0f);
            _characterObjectKeyList.Remove(_characterObjectKeyList[i]);
        }

        _characterObjectKeyList.Clear();

        CSParticleEffectMgr.Instance.RemoveAllParticle();
    }

    /// <summary>
    /// Draws a troop object as a sprite at its current position: scale 0.5, or 1.0 for shields,
    /// which also play Damage_0. The object is then checked for movement, marked as created, and
    /// plays Dead_01 when its state (23660) is 3.
    /// </summary>
    public GameObject MakeDungeonObjectSprite(DunTroopsObject dunTroopsObject)
    {
        long keyID = 0;
        dunTroopsObject.GetData(23652L, out keyID);
        float fScale = 0.5f;

        int curPosX;
        int curPosY;
        dunTroopsObject.GetCurPos(out curPosX, out curPosY);

        if (dunTroopsObject.IsShield())
        {
            fScale = 1.0f;
        }

        string path = GetDunTroopsPath(dunTroopsObject);
        GameObject spriteObj = Instance.MakeDunTroopSpriteObject(path, keyID, curPosX, curPosY, 1, dunTroopsObject, fScale);
        if (spriteObj != null)
        {
            CSObjectSprite info = spriteObj.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info != null)
            {
                if (dunTroopsObject.IsShield())
                {
                    dunTroopsObject.DunShieldSpriteAniPlay(info, "Damage_0");
                }

                // The player's own object gets the main camera attached so the view follows it.
                if (DungeonManager.Instance.PlayerTOID == keyID)
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("Sync Position");
                    info.SetCamera(CSCameraManager.Instance.MCam, false);
                }

                CheckDunTObjectTransform(keyID);
            }

            dunTroopsObject.IsCreateObject = true;

            long fin_troopobj_state;
            dunTroopsObject.GetData(23660L, out fin_troopobj_state);
            if (fin_troopobj_state == 3)
            {
                info.PlayAnim("Dead_01");
            }
        }

        return spriteObj;
    }

    /// <summary>
    /// Adds the buff flag, named GWarBuff, once per object, below the centre: y = -(parent height /
    /// 2 - flag height / 1.8), e.g. parent 60 and flag 18 give -20. The flag is scaled to 1.6.
    /// </summary>
    void AddGWarItemBuffSprite(GameObject parentObj, DunTroopsObject dunObject)
    {
        PackedSprite parentSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(parentObj);
        if (parentSprite == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("AddGWarItemBuffSprite null");
            return;
        }

        if (CheckAttachSprite(parentSprite, "GWarBuff"))
            return;

        GameObject spriteAttack = SpriteFactory.Instance.AllocSprite("NewSprite/GWarObj/Flag_Buff_01");
        if (spriteAttack == null)
            return;

        PackedSprite packSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(spriteAttack);
        if (packSprite != null)
        {
            packSprite.PlayAnim("Stand_01");
            float fX = 0;
            float fY = (parentSprite.height / 2f - packSprite.height / 1.8f) * -1f;

            packSprite.name = "GWarBuff";
            packSprite.transform.parent = parentObj.transform;
            packSprite.transform.localPosition = new Vector3(fX, fY, -2f);
        }

        spriteAttack.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
    }

    /// <summary>
    /// Destroys the first child sprite with the given name and reports whether one was found.
    /// </summary>
    bool DeleteGWarAttachSprite(GameObject ParentObj, string spriteName)
    {
        PackedSprite parentSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(ParentObj);
        if (parentSprite == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("DeleteGWarAttachSprite null");
            return false;
        }

        Component[] packedsprite = parentSprite.GetComponentsInChildren(typeof(PackedSprite));
        foreach (Component sprite in packedsprite)
        {
            PackedSprite childSprite = (PackedSprite)sprite.GetComponent(typeof(PackedSprite));
            if (childSprite.name == spriteName)
            {
                UnityEngine.Object.Destroy(childSprite.gameObject);
                return true;
            }
        }

        return false;
    }

    //던전에서 개별 객체 갱신
    public GameObject UpdateDungeonObjectSprite(DunTroopsObject dunObject)
    {
        // Allowed in dungeon, guild-war dungeon and jewel dungeon states, and only for living
        // objects. A missing object is created and returned; an existing one has its position and
        // walk updated, its Battle sign toggled, and in guild war its buff flag toggled, and null
        // is returned.
        if (dunObject == null)
            return null;
        if (CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.SST_DUNGEON && CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.SST_DUNGEON_GWAR
            && CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.SST_JEWEL_DUNGEON)
            return null;
        long FIN_TROOPOBJ_DEAD;
        dunObject.GetData(23657L, out FIN_TROOPOBJ_DEAD);
        if (FIN_TROOPOBJ_DEAD > 0)
            return null;
        GameObject go = Instance.GetInDunObject(dunObject);
        if (go == null)
        {
            return MakeDungeonObject(dunObject);
        }

        // The position is refreshed before the transform check so the walk heads for the latest
        // destination.
        dunObject.Update_Position();
        Instance.CheckDunTObjectTransform(dunObject.GetID());
        long fin_troopobj_state;
        dunObject.GetData(23660L, out fin_troopobj_state);
        if (fin_troopobj_state == 1L)
        {
            AttachGWarBattleSprite(go, dunObject);
        }
        else
        {
            DeleteGWarAttachSprite(go, "Battle");
        }

        if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DT_GWAR)
        {
            long FIN_TROOPOBJ_AID = dunObject.GetAID();
            // Objects without a player AID return here, before the buff check.
            if (FIN_TROOPOBJ_AID <= 0)
                return null;
            PlayerInfoManager pInfo = CSPlayer.Instance.GetPlayerInfo(FIN_TROOPOBJ_AID);
            if (pInfo != null)
            {
                Nation pNation = pInfo.GetMyNation();
                if (pNation == null)
                    return null;
                if (pNation.IsPlayerBuff(MelbeTra.GUIManager.BuffType.BuffType_GWar))
                {
                    AddGWarItemBuffSprite(go, dunObject);
                }
                else
                {
                    DeleteGWarAttachSprite(go, "GWarBuff");
                }
            }
        }

        return null;
    }

    string GetNormalDunTroopsPath(DunTroopsObject dunTObject)
    {
        // A previous battle state of eBattle gives the plunderer sprite.
        if (dunTObject.PreBatlleState == DunTObjBattleState.eBattle)
        {
            return GetFlagwarBattleStateSprite();
        }
        long fin_troopobj_aid;
        dunTObject.GetData(23654L, out fin_troopobj_aid);
        if (fin_troopobj_aid > 0)
        {
            string strPath;
            if (CSPlayer.Instance.GetUserLeaderCmdPath(fin_troopobj_aid, out strPath))
            {
                return strPath;
            }
        }
        else
        {
            // NPCs with a number below 0 are shields and use the dungeon's DG_SHIELD_SP_PATH.
            // Other non-event troops with TPOS_TYPE above 1 use MOS_445, and everything else,
            // including players without a command path, uses MOS_444.
            long fin_troopobj_npc_num;
            dunTObject.GetData(23656L, out fin_troopobj_npc_num);
            if (fin_troopobj_npc_num < 0)
            {
                long dunOID = dunTObject.OwnerDunTeam.OwnerDungeon.GetDunOID();
                return CSVDataParser.Instance.GetCSVData("Dungeon", "DG_SHIELD_SP_PATH", dunOID);
            }
        }
        long fin_troopobj_nid;
        dunTObject.GetData(23655L, out fin_troopobj_nid);
        if (!DunTroopsObject.IsEventTroops(fin_troopobj_nid))
        {
            long TPOS_TYPE = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", fin_troopobj_nid);
            if (TPOS_TYPE > 1L)
            {
                return "NPC/MOS_445";
            }
        }
        return "NPC/MOS_444";
    }

    /// <summary>
    /// Type 0 players get the commander or vice commander sprite by role, otherwise their leader
    /// command path, otherwise null. Type 2 objects use the GWar item path, and any other type
    /// gives null.
    /// </summary>
    string GetGwarTroopsPath(DunTroopsObject dunTObject)
    {
        // 구단전에서의 NPC를 Type별로 구분해서 얻어올 수 있도록 한다.
        long fin_troopobj_type;
        dunTObject.GetData(23665L, out fin_troopobj_type);
        long fin_troopobj_nid;
        dunTObject.GetData(23655L, out fin_troopobj_nid);
        string strPath;

        if (fin_troopobj_type == 0L)
        {
            long fin_troopobj_aid;
            dunTObject.GetData(23654L, out fin_troopobj_aid);

            GWAR_ROLE eROLE = MelbeTra.GUIManager.Instance.GetGuildMemberRole(dunTObject.GetAID());
            if (eROLE == GWAR_ROLE.GWar_StaffManager)
            {
                strPath = "Commander/CMD_94000";    // 지휘관 커맨드
                return strPath;
            }
            else if (eROLE == GWAR_ROLE.GWar_DeputyManager)
            {
                strPath = "Commander/CMD_95000";      // 부지휘관 커맨드
                return strPath;
            }
            if (CSPlayer.Instance.GetUserLeaderCmdPath(fin_troopobj_aid, out strPath))
            {
                return strPath;
            }
        }
        else if (fin_troopobj_type == 1L)
        {
            long fin_troopobj_npc_num;
            dunTObject.GetData(23656L, out fin_troopobj_npc_num);
            DungeonTeamType teamType = dunTObject.GetMyTeamType();

            // Numbered type-1 NPCs: position 41006 uses Mos row 102, the own team uses its
            // TPOS_SPR, and enemies map MOS_446 to 447, MOS_448 to 449 and anything else to 451.
            // Unnumbered NPCs use the shield path, with _R appended for the enemy team.
            if (fin_troopobj_npc_num > 0)
            {
                if (fin_troopobj_nid == 41006L)
                {
                    strPath = CSVDataParser.Instance.GetCSVData("Mos", "MOS_SPR", 102);
                    return strPath;
                }

                if (teamType == DungeonTeamType.eMyTeam)
                {
                    return CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", fin_troopobj_nid);
                }

                string troopsSprite = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", fin_troopobj_nid);
                if (troopsSprite == "NPC/MOS_446")
                    return "NPC/MOS_447";
                if (troopsSprite == "NPC/MOS_448")
                    return "NPC/MOS_449";
                return "NPC/MOS_451";
            }

            long dunOID = dunTObject.OwnerDunTeam.OwnerDungeon.GetDunOID();
            string shieldPath = CSVDataParser.Instance.GetCSVData("Dungeon", "DG_SHIELD_SP_PATH", dunOID);
            if (teamType == DungeonTeamType.eMyTeam)
            {
                return shieldPath;
            }
            if (teamType == DungeonTeamType.eEnermyTeam)
            {
                return shieldPath + "_R";
            }
            return null;
        }
        else if (fin_troopobj_type == 2L)
        {
            return CSVDataParser.Instance.GetCSVData("GWar", "GWAR_OBJ_SPIPATH_I", fin_troopobj_nid);
        }

        return null;
    }

    /// <summary>
    /// Type 0 uses the player's leader command path, types 1 and 3 the position's TPOS_SPR; other
    /// types, or a player without a command path, give null.
    /// </summary>
    string GetJewelDunTroopsPath(DunTroopsObject dunTObject)
    {
        long fin_troopobj_type;
        dunTObject.GetData(23665L, out fin_troopobj_type);
        long fin_troopobj_nid;
        dunTObject.GetData(23655L, out fin_troopobj_nid);
        if (fin_troopobj_type == 0)
        {
            long fin_troopobj_aid;
            dunTObject.GetData(23654L, out fin_troopobj_aid);
            string strPath;
            if (CSPlayer.Instance.GetUserLeaderCmdPath(fin_troopobj_aid, out strPath))
            {
                return strPath;
            }
        }
        else if (fin_troopobj_type == 1)
        {
            return CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", fin_troopobj_nid);
        }
        else if (fin_troopobj_type == 3)
        {
            string raidbossSprite = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_SPR", fin_troopobj_nid);
            return raidbossSprite;
        }

        return null;
    }

    /// <summary>
    /// Normal, raid and guild-agit dungeons share the normal path rules; other dungeon types give
    /// null.
    /// </summary>
    public string GetDunTroopsPath(DunTroopsObject dunTObject)
    {
        DUNGEON_TYPE dunType = DungeonManager.Instance.GetDefaultDungeonType();
        //일반 던전일때
        switch (dunType)
        {
            case DUNGEON_TYPE.DT_NORMAL:
                {
                    return GetNormalDunTroopsPath(dunTObject);
                }
            case DUNGEON_TYPE.DT_RAID:
                {
                    return GetNormalDunTroopsPath(dunTObject);
                }
            case DUNGEON_TYPE.DT_GWAR:
                {
                    return GetGwarTroopsPath(dunTObject);
                }
            case DUNGEON_TYPE.DT_GAGIT:
                {
                    return GetNormalDunTroopsPath(dunTObject);
                }
            case DUNGEON_TYPE.DT_JEWEL:
                {
                    return GetJewelDunTroopsPath(dunTObject);
                }
        }
        return null;
    }

    public void SelectOtherNPC()
    {
        // The nearest object is preferred; when none is found the current selection is clicked
        // again. Because the click handler frees the selection first, this re-selects rather than
        // deselects.
        DunTroopsObject dunTObject = DungeonManager.Instance.GetNearestDunTroopsObject(CSPlayer.Instance.GetAID(), SelectObectID);
        if (dunTObject == null)
        {
            if (SelectObectID > 0)
            {
                dunTObject = DungeonManager.Instance.GetDunTroopsObject(SelectObectID);
            }
        }
        if (dunTObject != null)
        {
            long fin_troopobj_nid;
            dunTObject.GetData(23656L, out fin_troopobj_nid);
            OnDunObjectLeftClicked(dunTObject.GetID(), fin_troopobj_nid);
        }
    }

    // 길드 아지트 NPC를 가장 가까운 거리의 NPC위주로 선택하게끔하기 위한 메서드
    public void SelectGuiltAgitOtherNpc()
    {
        // Same as SelectOtherNPC, but the nearest object comes from the guild agit search.
        DunTroopsObject dunTObject = DungeonManager.Instance.GetNearestDunGuildAgitTroopsObject(CSPlayer.Instance.GetAID(), SelectObectID);
        if (dunTObject == null)
        {
            if (SelectObectID > 0)
            {
                dunTObject = DungeonManager.Instance.GetDunTroopsObject(SelectObectID);
            }
        }
        if (dunTObject != null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("2 SelectOtherNPC");
            long fin_troopobj_nid;
            dunTObject.GetData(23656L, out fin_troopobj_nid);
            OnDunObjectLeftClicked(dunTObject.GetID(), fin_troopobj_nid);
        }
    }

    public void SelectJewelDun()
    {
        // Same as SelectOtherNPC, but the nearest object comes from the jewel dungeon search.
        DunTroopsObject dunTObject = DungeonManager.Instance.GetNearestJewelDunTroopsObject(CSPlayer.Instance.GetAID(), SelectObectID);
        if (dunTObject == null)
        {
            if (SelectObectID > 0)
            {
                dunTObject = DungeonManager.Instance.GetDunTroopsObject(SelectObectID);
            }
        }
        if (dunTObject != null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("2 SelectOtherNPC");
            long fin_troopobj_nid;
            dunTObject.GetData(23656L, out fin_troopobj_nid);
            OnDunObjectLeftClicked(dunTObject.GetID(), fin_troopobj_nid);
        }
    }

    /// <summary>
    /// FreeSelectObject zeroes SelectObectID before the check, so any non-zero to_ID is selected,
    /// including the one just selected.
    /// </summary>
    private void OnDunSpriteLeftClicked(long to_ID, long fin_troopobj_nid)
    {
        FreeSelectObject();
        if (SelectObectID != to_ID)
        {
            OnSelectObject(to_ID, fin_troopobj_nid);
        }
    }

    /// <summary>
    /// Removes the detail UI and every child named Select under the selected object, then sets
    /// SelectObectID to 0 whether or not anything was selected.
    /// </summary>
    public void FreeSelectObject()
    {
        if (SelectObectID > 0)
        {

            MelbeTra.GUIManager.Instance.DeleteDunUIInfomation();


            DunTroopsObject pDunObject = DungeonManager.Instance.GetDunTroopsObject(SelectObectID);
            GameObject go = Instance.GetInDunObject(pDunObject);
            if (go != null)
            {
                PackedSprite[] packedSprites = go.GetComponentsInChildren<PackedSprite>();
                for (int i = 0, iMax = packedSprites.Length; i < iMax; ++i)
                {
                    PackedSprite packedSprite = packedSprites[i];
                    if (packedSprite != null && packedSprite.name == "Select")
                    {
                        UnityEngine.Object.Destroy(packedSprite.gameObject);
                    }
                }
            }
        }

        SelectObectID = 0;
    }

    float GetSelectAttachSpritePosZ(GameObject parentGO)
    {
        if (parentGO.transform.rotation.y == 180f)
            return -3.0f;
        return 3.0f;
    }

    /// <summary>
    /// The player's own object gets no ring. The ring sits half the sprite height below centre, or
    /// at y 1.0 in guild agit and jewel dungeons. Jewel dungeons open the other-team info for any
    /// target; elsewhere the own team gets Select_01 with my-team info and enemies Select_02 with
    /// other-team info.
    /// </summary>
    private void OnSelectAttachSprite(long TO_ID)
    {
        DUNGEON_TYPE fin_dungeon_type = DungeonManager.Instance.GetDefaultDungeonType();
        DunTroopsObject dunTObject = DungeonManager.Instance.GetDunTroopsObject(TO_ID);
        GameObject go = Instance.GetInDunObject(dunTObject);
        if (go == null || dunTObject == null)
            return;

        if (CSPlayer.Instance.GetAID() == dunTObject.GetAID())
            return;

        GameObject obj = SpriteFactory.Instance.AllocSprite("NewSprite/Utils/SELECT_02");
        PackedSprite selectAni = CSCharacterObjectInfoManager.Instance.GetPackedSprite(obj);
        PackedSprite CharA = CSCharacterObjectInfoManager.Instance.GetPackedSprite(go);
        if (selectAni != null)
        {
            float z = GetSelectAttachSpritePosZ(go);

            float y = CharA.height / 2 * -1;
            
            if (fin_dungeon_type == DUNGEON_TYPE.DT_GAGIT)
            {
                y = 1.0f;
            }
            else if (fin_dungeon_type == DUNGEON_TYPE.DT_JEWEL)
            {
                y = 1.0f;
            }

            selectAni.name = "Select";
            selectAni.transform.parent = go.transform;
            selectAni.transform.localPosition = new Vector3(0f, y, z);

            if (dunTObject != null)
            {
                if (fin_dungeon_type == DUNGEON_TYPE.DT_JEWEL)
                {
                    MelbeTra.GUIManager.Instance.OpenSelectDunOtherTeamInfo(TO_ID);

                    if (dunTObject.GetAID() == CSPlayer.Instance.GetAID())
                    {
                        selectAni.PlayAnim("Select_01");
                    }
                    else
                        selectAni.PlayAnim("Select_02");
                }
                else if (dunTObject.GetMyTeamType() == DungeonTeamType.eMyTeam)
                {
                    selectAni.PlayAnim("Select_01");

                    MelbeTra.GUIManager.Instance.OpenSelectDunMyTeamInfo(TO_ID);
                }
                else
                {
                    selectAni.PlayAnim("Select_02");
                    MelbeTra.GUIManager.Instance.OpenSelectDunOtherTeamInfo(TO_ID);
                }
            }
        }
    }

    private void OnSelectObject(long to_id, long fin_troopobj_nid)
    {
        // The ID is set before the dead check, so a dead object becomes selected without a ring or
        // info window.
        SelectObectID = to_id;

        DunTroopsObject dTObj = DungeonManager.Instance.GetDunTroopsObject(to_id);
        if (dTObj != null)
        {
            long FIN_TROOPOBJ_DEAD;
            dTObj.GetData(23657L, out FIN_TROOPOBJ_DEAD);
            if (FIN_TROOPOBJ_DEAD == 0)
            {
                OnSelectAttachSprite(to_id);
            }
        }
    }

    /// <summary>
    /// The owner type is read for the commander's side, 23004 for the left team and 23005 for the
    /// right; when it is above 0 the goods key 22165 chooses a skin once the second bundle is
    /// loaded. Key 1 gives CMD_90001 or CMD_93000, key 2 CMD_94000 or CMD_95000, and otherwise the
    /// compulsory CMD_90000 or CMD_92000 is used; unknown names give CMD_90000.
    /// </summary>
    public string CmdSpriteName(string SpriteName, CSBattleObjectMgr.PositionType positionType, long CMDID)
    {
        long fin_owner_type = 0;

        if (CSBattleObjectMgr.Instance.IsLeftTeamPosition(positionType))
            CSBattleObjectMgr.Instance.GetVarValue(23004, out fin_owner_type);
        else
            CSBattleObjectMgr.Instance.GetVarValue(23005, out fin_owner_type);

        long fin_goods_enable_key = 0;

        // With owner type 0 the key stays 0, so the compulsory sprite is chosen.
        if (fin_owner_type > 0)
            fin_goods_enable_key = CSPlayer.Instance.GetPlayerData(CMDID, 22165);   //FIN_GOODS_ENABLE_KEY

        if (SpriteName == "Commander/CMD_90001" || SpriteName == "Commander/CMD_90002" || SpriteName == "CompulsorySprite/Commander/CMD_90000")
        {
            if (ResourceMgr.Instance.IsSecondLoaded)
            {
                if (fin_goods_enable_key == 1)
                    return "Commander/CMD_90001";
                else if (fin_goods_enable_key == 2)
                    return "Commander/CMD_94000";
            }

            return "CompulsorySprite/Commander/CMD_90000";
        }
        else if (SpriteName == "CompulsorySprite/Commander/CMD_92000" || SpriteName == "Commander/CMD_93000")
        {
            if (ResourceMgr.Instance.IsSecondLoaded)
            {
                if (fin_goods_enable_key == 1)
                    return "Commander/CMD_93000";
                else if (fin_goods_enable_key == 2)
                    return "Commander/CMD_95000";
            }

            return "CompulsorySprite/Commander/CMD_92000";
        }

        return "CompulsorySprite/Commander/CMD_90000";
    }

    public void AddLotteryQuestSprite()
    {
        // Needs the main building above level 35; the sprite is made once, gets a Mark attached,
        // and the alarm is refreshed.
        long fin_bld_lv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
        if (fin_bld_lv <= 35)
            return;

        string path = UIPathInfo.Instance.GetGUIPath("CompulsorySprite/NPC/lotteryquest/Npc_LotteryQuestp");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if (go != null)
            return;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = new SpritePositionInfoMgr.SpritePositionInfo(0, 0, -1, 0f, 0f, 0f, 0f);
        go = CSCharacterObjectInfoManager.Instance.AddSpriteObject(path, key, posInfo, true, MainScreenController.ScaleFactor);//0.375f
        if (go != null)
        {
            Add_CharacterObject(key);
            go.transform.position = new Vector3(MainScreenController.GetXLength(-22.49f), MainScreenController.GetYLength(-0.9f), 0f);
            go.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

            CSObjectSprite info = go.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info != null)
            {
                info.SPType = SpriteObjectType.SPOT_LotteryQuest;
            }

            CWorldMapViewController.Instance.MakeObjectName(go, StringManager.Instance.GetString_KR(3901141), -8, Color.white, 2.3f);

            string strPath = GetSpriteKeyName("Utils/Mark", 0);
            CSCharacterObjectInfoManager.Instance.AttatchSprite(go, "Utils/Mark", strPath, new Vector3(5.6f, 4.8f, -2f), 0f, MainScreenController.ScaleFactor);

            UpdateLotteryAlarm();
        }
    }

    public void UpdateLotteryAlarm()
    {
        // The mark is looked up by the GUI-path form of Utils/Mark with index 0. When found, it is
        // hidden once player data 21214 reaches 5 and otherwise shown with the alarm animation,
        // e.g. 4 shows it and 5 hides it.
        string path = UIPathInfo.Instance.GetGUIPath("Utils/Mark");
        string key = GetSpriteKeyName(path, 0);
        GameObject go = CSCharacterObjectInfoManager.Instance.FindSpriteObject(key);
        if(CSUtils.IsDebug())
            Debug.Log("UpdateLotteryAlarm!, keyName: " + key);

        if (go != null)
        {
            CSObjectSprite info = go.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            if (info == null)
                return;

            long fin_lq_gm_count = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0L, 21214L);
            if (fin_lq_gm_count >= 5)
            {
                go.SetActive(false);

                if (CSUtils.IsDebug())
                    Debug.Log("알람 끄기!");
            }
            else
            {
                go.SetActive(true);
                info.PlayAnim("alarm");

                if (CSUtils.IsDebug())
                    Debug.Log("알람 켜기!");
            }
        }
    }
    //------------

}//CSLocalController

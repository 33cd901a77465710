/*
 * Builds and tears down the world map scene: a background image with a cloud effect, one sprite
 * per province read from the WorldProvince table, and layered 3D text labels, portraits and
 * markers attached to those sprites. MakeCitySprite drives the province pass. It calls MakeCity to
 * register each sprite under a "ProID"-prefixed key, then calls AttatchCitySprite, which finds the
 * sprite again by that same key, to add lines, signs and flags. The text helpers share one
 * pattern: instantiate the Text3D prototype, apply the shared font, size it for the platform and
 * parent it at a local offset, usually as one colored copy plus two black shadow copies.
 * m_ProvinceMap is the state shared by MakeCity and DeleteCitySprite, so province sprites must be
 * deleted before they are built again; LoadWorldBackGround and UnloadWorldBackGround pair up the
 * same way through m_bgImg and m_bgCloudEffect.
 */
using UnityEngine;
using System.Collections;
using LanvoTra;
using MelbeTra;
using LanvoTra.PlayerData;

/// <summary>
/// Plain class with a single shared instance reached through Instance; all map objects it creates
/// are tracked in its fields, so every caller works on the same province map and background.
/// </summary>
public class CWorldMapViewController
{
    /// <summary>
    /// Created on the first read of Instance and never replaced afterwards, so the fields below
    /// live for the whole session.
    /// </summary>
    private static CWorldMapViewController instance = null;
    /// <summary>
    /// Background image root; null means no background is loaded, which is what LoadWorldBackGround
    /// and UnloadWorldBackGround test.
    /// </summary>
    GameObject m_bgImg = null;
    /// <summary>
    /// Cloud effect instance created alongside the background and destroyed with it in
    /// UnloadWorldBackGround.
    /// </summary>
    GameObject m_bgCloudEffect = null;

    /// <summary>
    /// Maps a province id (a boxed long) to its sprite GameObject; filled by MakeCity and emptied
    /// by DeleteCitySprite.
    /// </summary>
    Hashtable m_ProvinceMap = new Hashtable();
    /// <summary>
    /// Light green used for a guild name when the guild is the local player's own guild.
    /// </summary>
    Color m_MyGuildColor = new Color(0.50980395f, 1f, 0.54901963f);
    /// <summary>
    /// Light red used for a guild name when the guild belongs to anyone else.
    /// </summary>
    Color m_OtherGuildColor = new Color(1f, 0.50980395f, 0.50980395f);
    Color m_guildFlagColor = new Color(0.6862745f, 0.60784316f, 0.5019608f);
    /// <summary>
    /// Light blue used for the " : N" war point text next to the guild soul icon in
    /// MakeGuildAreaObjectName.
    /// </summary>
    Color m_guildFlagWarPointColor = new Color(0.32941177f, 0.83137256f, 1f);

    public static CWorldMapViewController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CWorldMapViewController();
            }
            return instance;
        }
    }

    /// <summary>
    /// Does nothing while a background is already loaded, so repeated calls do not stack images.
    /// Otherwise it allocates the full-screen world map image at the default resolution and scale
    /// factor, then instantiates the cloud effect prefab.
    /// </summary>
    public void LoadWorldBackGround()
    {
        if (m_bgImg == null)
        {
            m_bgImg = ResourceMgr.Instance.AllocImage(null, "SecondBundles/Img/Background/WorldMapIMG", 0, 0, 10, MainScreenController.DefaultXResolution, MainScreenController.DefaultYResolution, false, MainScreenController.ScaleFactor);

            GameObject cloudEffectPrefab = (GameObject)ResourceMgr.Instance.Load("Effect/Background/MapCloud/MapCloudMain", typeof(GameObject));
            // The inner check keeps an existing cloud effect rather than creating a second one if
            // the image was cleared but the effect was not.
            if (m_bgCloudEffect == null)
            {
                m_bgCloudEffect = Object.Instantiate(cloudEffectPrefab) as GameObject;
                cloudEffectPrefab = null;
            }
        }
    }

    /// <summary>
    /// Builds the lookup key shared by MakeCity, GetCitySprite, AttatchCitySprite,
    /// DetatchCitySprite and DeleteCitySprite; for example, province 1203 becomes "ProID1203".
    /// </summary>
    string GetKeyName(long ProID)
    {
        string strKey = "ProID" + ProID.ToString();
        return strKey;
    }

    /// <summary>
    /// Creates a sprite for every WorldProvince row except groups 10 and 20, then decorates only
    /// the provinces that are not disabled with a name label, position lines, move and attack signs
    /// and a group flag.
    /// </summary>
    public void MakeCitySprite()
    {
        Color whiteColor = Color.white;

        // Player data 21008 holds the province the player was last in; its WP_REQ_LV becomes the
        // level that gates every other province below.
        long myLastProvinceID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21008);

        long myUserLV = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_REQ_LV", myLastProvinceID);
        long playerOrder = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21028);
        long countryFlagID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21069);
        long myCountryFlagID = MelbeTra.GUIManager.Instance.GetCountryIDtoCountryFlagID(countryFlagID);

        CSVStream worldProvinceCSV = CSVDataParser.Instance.GetCSVTable("WorldProvince");
        // Iterates the table's own key list, so the provinces drawn follow the CSV rows and not
        // m_ProvinceMap.
        System.Collections.Generic.List<string> keys = worldProvinceCSV.GetKeyList();
        for (int i = 0, imax = keys.Count; i < imax; ++i)
        {
            string key = keys[i];
            long provinceId = CSVStream.GetInt(key);

            long groupID = worldProvinceCSV.GetIntData(key, "WP_GROUP");
            if (groupID == 10 || groupID == 20)
                continue;

            long Xpos = worldProvinceCSV.GetIntData(key, "WP_POS_X");
            long Ypos = worldProvinceCSV.GetIntData(key, "WP_POS_Y");
            string strSrpiteName = worldProvinceCSV.GetStringData(key, "WP_SPR");

            long reqLowLv = worldProvinceCSV.GetIntData(key, "WP_REQ_LOW_LV");
            long reqLv = worldProvinceCSV.GetIntData(key, "WP_REQ_LV");
            long type = worldProvinceCSV.GetIntData(key, "WP_TYPE");
            // Width of the province's level band, reused both for the disable test and for the
            // movable range check further down.
            long difference = reqLv - reqLowLv;

            bool isOpen = false;
            // The value goes to MakeCity as its IsDisable flag. Example with reqLowLv 5 and reqLv
            // 8 (difference 3): myUserLV 4 gives 8 > 7, so the province is disabled; myUserLV 6
            // gives 8 > 9, which is false, so it stays active. Any type other than 1 is always
            // passed as true.
            if (type != 1 || reqLv > myUserLV + difference) isOpen = true;
            GameObject World_City = MakeCity(strSrpiteName, provinceId, Xpos, Ypos, -1, isOpen);
            string keyName = worldProvinceCSV.GetStringData(key, "WP_NAME");
            string provinceName = StringManager.Instance.GetString_KR(keyName);
            // Labels and markers are added only for active provinces; disabled ones keep just
            // their sprite.
            if (isOpen == false)
            {
                // The player's own last province gets a yellow name and the MyCity outline instead
                // of the country logic below.
                if (myLastProvinceID == provinceId)
                {
                    MakeObjectName(World_City, provinceName,-5f,Color.yellow, 2.3f);
                    AttatchCitySprite(myLastProvinceID, "World2/Etcs/World_MyCity_Line", new Vector3(0, -4.5f, 0));


                }
                else
                {
                    MakeObjectName(World_City, provinceName,-5f,whiteColor, 2.3f);

                    // Converts the province's group id into a country flag id so it can be
                    // compared with the GlobalVar country constants.
                    long myCountryIdex = MelbeTra.GUIManager.Instance.GetCountryIDtoCountryFlagID(groupID);
                    if (myCountryIdex != GlobalVar.CONST_COUNTRY_Share)
                    {
                        // Shifts the player's last province id to the matching province of the
                        // target country: subtract the player's own country offset (CHOC 1, O 2),
                        // then add the target country's offset. Example: last province 100 and
                        // player country CHOC gives 99; a province whose country is O gives 101,
                        // so only province 101 is marked.
                        long myCountryBasedProvinceId = myLastProvinceID;
                        if (countryFlagID == GlobalVar.CONST_COUNTRY_CHOC)
                            myCountryBasedProvinceId -= 1;
                        else if (countryFlagID == GlobalVar.CONST_COUNTRY_O)
                            myCountryBasedProvinceId -= 2;

                        if (myCountryIdex == GlobalVar.CONST_COUNTRY_CHOC)
                            myCountryBasedProvinceId += 1;
                        else if (myCountryIdex == GlobalVar.CONST_COUNTRY_O)
                            myCountryBasedProvinceId += 2;


                        // The matching province gets the red outline. It also gets the attackable
                        // sign, rotated 180, when its country differs from the player's.
                        if (myCountryBasedProvinceId == provinceId)
                        {
                            AttatchCitySprite(provinceId, "World2/Etcs/World_RedCity_Line", new Vector3(0, -4.5f, 0));

                            if (myCountryIdex != myCountryFlagID)
                            {
                                AttatchCitySprite(provinceId, "CompulsorySprite/Etc/World_MAttackable_Sign", new Vector3(-6f, 8f, -2f), 180f);
                            }
                        }
                    }

                    // Movable range check: with reqLowLv 5 and reqLv 8 (difference 3), playerOrder
                    // 2 to 5 gives 5 to 8 and passes, while playerOrder 6 gives 9 and fails.
                    if (playerOrder + difference >= reqLowLv && playerOrder + difference <= reqLv)
                    {
                        // A player flag id of 4 sees the movable sign on every province in range;
                        // any other player sees it only where the flag id equals the province's
                        // group id.
                        if (myCountryFlagID == 4)
                        {
                            AttatchCitySprite(provinceId, "World2/Etcs/World_Movable_Sign", new Vector3(-6f, 8f, 0f), 180f);
                        }
                        else if (myCountryFlagID == groupID)
                        {
                            AttatchCitySprite(provinceId, "World2/Etcs/World_Movable_Sign", new Vector3(-6f, 8f, 0f), 180f);
                        }
                    }


                }

                // Groups 1, 2 and 3 each get their own flag sprite at the same corner offset;
                // other groups get no flag.
                if (groupID == 1)
                {
                    string wuKindLogicalPath = UIPathInfo.Instance.GetGUIPath("Flag/World_Flag_Wei");
                    AttatchCitySprite(provinceId, wuKindLogicalPath, new Vector3(5.25f, 5.21f, -2f));
                }
                else if (groupID == 2)
                {
                    string weiKindLogicalPath = UIPathInfo.Instance.GetGUIPath("Flag/World_Flag_Chok");
                    AttatchCitySprite(provinceId, weiKindLogicalPath, new Vector3(5.25f, 5.21f, -2f));
                }
                else if (groupID == 3)
                {
                    string chockKindLogicalPath = UIPathInfo.Instance.GetGUIPath("Flag/World_Flag_Wu");
                    AttatchCitySprite(provinceId, chockKindLogicalPath, new Vector3(5.25f, 5.21f, -2f));
                }



            }
        }
        // Drops the local references once the pass is done; the sprites themselves stay registered
        // under their keys and in m_ProvinceMap.
        keys = null;
        worldProvinceCSV = null;
    }

    /// <summary>
    /// Shorthand that places the label at depth -4, so in the 3D text path the colored copy lands
    /// at -5 and the shadows at -4.
    /// </summary>
    public void MakeObjectName(GameObject parentGO, string TerritoryName,float yMove,Color mainColor, float ScaleValue)
    {
        MakeObjectName(parentGO, TerritoryName, yMove, -4f, mainColor,ScaleValue);
    }

    /// <summary>
    /// On Korea servers the name is drawn by the SpriteDesc text board at (0, yMove, zMove) with
    /// ScaleValue, and nothing happens if no board is available. Elsewhere it builds three 3D text
    /// copies from the Text3D prototype: one in mainColor and two black copies offset right and
    /// right-down as a shadow.
    /// </summary>
    public void MakeObjectName(GameObject parentGO, string TerritoryName, float yMove,float zMove, Color mainColor, float ScaleValue)
    {
        if (GlobalConfig.Instance.IsKoreaServer())
        {
            float orgya = 0;
            CSTextBoard textBoard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.SpriteDesc);
            if (textBoard != null)
            {
                textBoard.MakeTextBoardSpriteDesc(parentGO, new Vector3(orgya, yMove, zMove), mainColor, TerritoryName, ScaleValue);
            }
        }
        else
        {
            GameObject text3DPrototype = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));

            float xMove = 0;
            // The 3D text path sits 3 units lower than the requested yMove; the text board path
            // uses yMove unchanged.
            yMove -= 3f;

            if (null != text3DPrototype)
            {
                // The colored copy is moved one unit away from the shadows in z: to zMove - 1 when
                // zMove is 0 or less and to zMove + 1 when zMove is positive. For example, zMove
                // -4 puts the colored text at -5 and the shadows at -4.
                int shadowValue = 1;
                if (zMove > 0)
                    shadowValue = -1;

                // Dungeon type 32 switches to the second font size and shadow offsets; every other
                // type uses the first set.
                DUNGEON_TYPE dungeonType = DungeonManager.Instance.GetDefaultDungeonType();
                if (dungeonType == DUNGEON_TYPE.DUNGEON_TYPE_32)
                {
                    Make3DText(parentGO, text3DPrototype, new Vector3(xMove, yMove, zMove - shadowValue), mainColor, TerritoryName, GlobalVar.CONST_FONTSIZE_TWO, TextAnchor.MiddleCenter);
                    Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_TWO, yMove, zMove), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_TWO, TextAnchor.MiddleCenter);
                    Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_TWO, yMove - GlobalVar.CONST_MOVEPIXELY_TWO, zMove), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_TWO, TextAnchor.MiddleCenter);
                }
                else
                {
                    Make3DText(parentGO, text3DPrototype, new Vector3(xMove, yMove, zMove - shadowValue), mainColor, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
                    Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove, zMove), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
                    Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove - GlobalVar.CONST_MOVEPIXELY_ONE, zMove), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
                }


            }
        }
    }

    /// <summary>
    /// Same layout as MakeObjectName, but the 3D text path starts at x -10 and 5 units down,
    /// anchors each copy MiddleLeft through Make3DTextReturnObj2 and doubles each copy's scale
    /// after the helper has set it to one.
    /// </summary>
    public void MakeObjectNameScale(GameObject parentGO, string TerritoryName, float yMove, float zMove, Color mainColor, float ScaleValue)
    {
        if (GlobalConfig.Instance.IsKoreaServer())
        {
            float orgya = 0;
            CSTextBoard textBoard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.SpriteDesc);
            if (textBoard != null)
            {
                textBoard.MakeTextBoardSpriteDesc(parentGO, new Vector3(orgya, yMove, zMove), mainColor, TerritoryName, ScaleValue);
            }
        }
        else
        {
            GameObject text3DPrototype = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));

            float xMove = -10f;
            yMove -= 5f;

            if (null != text3DPrototype)
            {
                int shadowValue = 1;
                if (zMove > 0)
                    shadowValue = -1;

                DUNGEON_TYPE dungeonType = DungeonManager.Instance.GetDefaultDungeonType();
                if (dungeonType == DUNGEON_TYPE.DUNGEON_TYPE_32)
                {
                    Make3DTextReturnObj2(parentGO, text3DPrototype, new Vector3(xMove, yMove, zMove - shadowValue), mainColor, TerritoryName, GlobalVar.CONST_FONTSIZE_TWO).transform.localScale *= 2f;
                    Make3DTextReturnObj2(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_TWO, yMove, zMove), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_TWO).transform.localScale *= 2f;
                    Make3DTextReturnObj2(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_TWO, yMove - GlobalVar.CONST_MOVEPIXELY_TWO, zMove), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_TWO).transform.localScale *= 2f;
                }
                else
                {
                    Make3DTextReturnObj2(parentGO, text3DPrototype, new Vector3(xMove, yMove, zMove - shadowValue), mainColor, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE).transform.localScale *= 2f;
                    Make3DTextReturnObj2(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove, zMove), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE).transform.localScale *= 2f;
                    Make3DTextReturnObj2(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove - GlobalVar.CONST_MOVEPIXELY_ONE, zMove), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE).transform.localScale *= 2f;
                }



            }
        }
    }


    /// <summary>
    /// Draws a player's name at (-1, 8) with a black shadow, then the owner's guild name above it
    /// and a framed portrait to its left. Guild name and portrait are skipped if the prototype is
    /// missing, and the method stops after the name when ownerAID has no player info.
    /// </summary>
    public void MakeCityObjectName(GameObject parentGO, long ownerAID,string TerritoryName, Color mainColor, float ScaleValue)
    {

        GameObject text3DPrototype = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));

        float xMove = -1f;
        float yMove =  8f;

        GameObject centerText = null;

        if (null != text3DPrototype)
        {
            // Only the colored copy is kept, because its rendered width decides where the portrait
            // goes.
            centerText = Make3DTextReturnObj(parentGO, text3DPrototype, new Vector3(xMove, yMove, -6f), mainColor, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE);
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove, -5f), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove - GlobalVar.CONST_MOVEPIXELY_ONE, -5f), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
        }

        if(centerText != null)
        {
            /*
            guild name
            */
            PlayerInfoManager info = CSPlayer.Instance.GetPlayerInfo(ownerAID);
            if (info == null)
                return;

            // Player data 21017 is read as the owner's guild id and compared with the local
            // player's guild.
            long ownderGuildID = info.GetPlayerData(0, 21017);

            Guild ownerGuild = GuildManager.Instance.FindGuild(ownderGuildID);
            long myGuildID = GuildManager.Instance.GetMyGuildID();
            // A guild name appears only when the guild is found and its name is non-empty.
            if (ownerGuild != null && ownerGuild.GuildName != null && ownerGuild.GuildName.Length > 0)
            {
                // For the player's own guild, a member found in the guild needs a value above 1 in
                // field 24153 to show the name; if no member is found, the name is shown anyway.
                if(ownderGuildID == myGuildID)
                {
                    GuildMember member = ownerGuild.FindGuildMember(ownerAID);
                    if(member != null)
                    {
                        long job;
                        member.GetData(24153, out job);
                        if(job > 1)
                            MakeCityObjectGuildName(parentGO, "[" + ownerGuild.GuildName + "]", m_MyGuildColor, 2.4f);
                    }
                    else
                    {
                        MakeCityObjectGuildName(parentGO, "[" + ownerGuild.GuildName + "]", m_MyGuildColor, 2.4f);
                    }
                }
                else
                    MakeCityObjectGuildName(parentGO, "[" + ownerGuild.GuildName + "]", m_OtherGuildColor, 2.4f);
            }

            /*
                photo
            */
            long job_icon = info.GetPlayerData(0, 21075);
            string ImgFileName = "Img/" + CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", job_icon);
            ImgFileName = UIPathInfo.Instance.GetGUIPath(ImgFileName);

            GameObject image2d = CSBattleObjectMgr.Instance.MakeImgTextEffect(ImgFileName, Vector3.zero);

            string CompulsoryImg = UIPathInfo.Instance.GetGUIPath("Img/CompulsoryImg/UI/photo_Box_01");
            GameObject boxImg = CSBattleObjectMgr.Instance.MakeImgTextEffect(CompulsoryImg, Vector3.zero);

            // Both images must exist, otherwise neither is placed.
            if (image2d != null && boxImg != null)
            {
                float xPos = 0;
                TextMesh tm = (TextMesh)centerText.GetComponent(typeof(TextMesh));            
                // Places the portrait 8 units beyond the left edge of the name. For example, a
                // half-width of 12 gives xPos -20. bounds.extents is half the renderer's
                // world-space box.
                xPos = -(tm.GetComponent<Renderer>().bounds.extents.x + 8f);

                image2d.transform.parent = parentGO.transform;
                image2d.transform.position = Vector3.zero;
                image2d.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                // The portrait sits at z -2 and scale 0.4 inside the 0.5-scaled frame at z 0, at
                // the same x and y.
                image2d.transform.localPosition = new Vector3(xPos, yMove , -2f);
                
                boxImg.transform.parent = parentGO.transform;
                boxImg.transform.position = Vector3.zero;
                boxImg.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                boxImg.transform.localPosition = new Vector3(xPos, yMove, 0f);
            }


        }
    }


    /// <summary>
    /// Guild version of the city label. It shows the guild master's name with the guild name above
    /// it, a framed guild flag image to its left, an optional war point icon and count below, and
    /// the flag name near the image. It returns at once when the guild is not found or the master
    /// id is 0 or below.
    /// </summary>
    public void MakeGuildAreaObjectName(GameObject parentGO, long guildID, Color mainColor, float ScaleValue)
    {
        Guild guild = GuildManager.Instance.FindGuild(guildID);
        if(guild == null)
            return;

        long ownerAID = GuildManager.Instance.GetGuildMasterAID(guildID);
        if (ownerAID <= 0)
            return;

        GameObject text3DPrototype = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));
        float xMove = -1f;
        float yMove = 8f;
        GameObject centerText = null;
        if (null != text3DPrototype)
        {
            string playerName = CSUsersInfo.Instance.GetPlayerName(ownerAID);
            centerText = Make3DTextReturnObj(parentGO, text3DPrototype, new Vector3(xMove, yMove, -6f), mainColor, playerName, GlobalVar.CONST_FONTSIZE_ONE);
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove, -5f), Color.black, playerName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove - GlobalVar.CONST_MOVEPIXELY_ONE, -5f), Color.black, playerName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
        }

        if(centerText != null)
        {
            /*
            guild name
            */
            long myGuildID = GuildManager.Instance.GetMyGuildID();
            if (guildID == myGuildID)
            {
                MakeCityObjectGuildName(parentGO, "[" + guild.GuildName + "]", m_MyGuildColor, 2.4f);
            }
            else
            {
                MakeCityObjectGuildName(parentGO, "[" + guild.GuildName + "]", m_OtherGuildColor, 2.4f);
            }

            // The guild soul icon is allocated only for a positive war point, and it is placed
            // only if the flag image and frame are also created.
            long warPoint = guild.GetFlagwarPoint();
            GameObject effectObject3D = null;
            if (warPoint > 0)
            {
                string strprefabPath = UIPathInfo.Instance.GetGUIPath("Img/CompulsoryImg/UI/guildsoul_01");
                effectObject3D = ResourceMgr.Instance.AllocImage(null, strprefabPath, 0, 0, 0, 32, 32, false, 1f);
            }

            long countryIndex;
            // Guild data 24110 selects the GuildFlag row whose GFG_IMG_PATH gives the flag image.
            guild.GetData(24110, out countryIndex);
            string ImgFileName = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", countryIndex);

            GameObject image2d = CSBattleObjectMgr.Instance.MakeImgTextEffect(UIPathInfo.Instance.GetGUIPath("Img/" + ImgFileName), Vector3.zero);

            string CompulsoryImg = UIPathInfo.Instance.GetGUIPath("Img/CompulsoryImg/UI/photo_Box_01");
            GameObject boxImg = CSBattleObjectMgr.Instance.MakeImgTextEffect(CompulsoryImg, Vector3.zero);

            if (image2d != null && boxImg != null)
            {
                float xPos = 0;
                TextMesh tm = (TextMesh)centerText.GetComponent(typeof(TextMesh));
                xPos = -(tm.GetComponent<Renderer>().bounds.extents.x + 8f);

                image2d.transform.parent = parentGO.transform;
                image2d.transform.position = Vector3.zero;
                image2d.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
                image2d.transform.localPosition = new Vector3(xPos, yMove, -2f);

                boxImg.transform.parent = parentGO.transform;
                boxImg.transform.position = Vector3.zero;
                boxImg.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                // The frame sits at z -1 here, unlike z 0 in MakeCityObjectName.
                boxImg.transform.localPosition = new Vector3(xPos, yMove, -1f);

                if (effectObject3D != null)
                {
                    effectObject3D.transform.parent = parentGO.transform;
                    effectObject3D.transform.position = Vector3.zero;
                    effectObject3D.transform.localScale = new Vector3(1f, 1f, 1f);
                    effectObject3D.transform.localPosition = new Vector3(-8.7f, -6f, -2f);

                    MeshRenderer m = (MeshRenderer)effectObject3D.GetComponent(typeof(MeshRenderer));
                    
                    // The war point text starts at the icon's left half-width mirrored, anchored
                    // MiddleLeft at y -6 so it reads as " : N" beside the icon.
                    float effectWidthPos = -m.GetComponent<Renderer>().bounds.extents.x;
                    float effectHeightPos = -6f;
                    MakeCityObjectGuildName(parentGO, " : " + warPoint.ToString(), m_guildFlagWarPointColor, 2.4f, effectWidthPos, effectHeightPos, TextAnchor.MiddleLeft);
                }
                // The flag name shares the image's x and sits at y 7.8, just under the name line
                // at y 8.
                MakeCityObjectGuildFlagName(parentGO, guild.FlagName, xPos, 7.8f);
            }
        }
    }

    /// <summary>
    /// Default placement for a guild name: x -1 and y 14.4, which is 6.4 above the name line at y 8
    /// used by the city and guild labels.
    /// </summary>
    public void MakeCityObjectGuildName(GameObject parentGO, string TerritoryName, Color mainColor, float ScaleValue)
    {
        float xMove = -1f;
        float yMove = 12f + 2.4f;
        MakeCityObjectGuildName(parentGO, TerritoryName, mainColor, ScaleValue, xMove, yMove, TextAnchor.MiddleCenter);
    }

    /// <summary>
    /// Draws the colored text at z -6 and two black shadow copies at z -5, all with the given
    /// anchor; nothing is drawn if the Text3D prototype cannot be loaded.
    /// </summary>
    public void MakeCityObjectGuildName(GameObject parentGO, string TerritoryName, Color mainColor, float ScaleValue, float xMove, float yMove, TextAnchor textanchor)
    {
        GameObject text3DPrototype = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));
        if (null != text3DPrototype)
        {
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove, yMove, -6f), mainColor, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE,textanchor);
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove, -5f), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, textanchor);
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove - GlobalVar.CONST_MOVEPIXELY_ONE, -5f), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, textanchor);
        }
    }

    /// <summary>
    /// Same three-copy layout as the guild name, always in m_guildFlagColor and centered.
    /// </summary>
    public void MakeCityObjectGuildFlagName(GameObject parentGO, string flagName, float xMove, float yMove)
    {
        GameObject text3DPrototype = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));
        if (null != text3DPrototype)
        {
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove, yMove, -6f), m_guildFlagColor, flagName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove, -5f), Color.black, flagName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
            Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove - GlobalVar.CONST_MOVEPIXELY_ONE, -5f), Color.black, flagName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
        }
    }

    /// <summary>
    /// Farm label: on Korea servers a text board at (0, 3, -1) with ScaleValue; otherwise three 3D
    /// text copies centered on the parent at the second font size.
    /// </summary>
    public void MakeFarmObjectName(GameObject parentGO, string TerritoryName, Color mainColor, float ScaleValue)
    {
        if (GlobalConfig.Instance.IsKoreaServer())
        {
            float orgx = 0;
            float orgy = 3;
            CSTextBoard textBoard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.SpriteDesc);
            if (textBoard != null)
            {
                textBoard.MakeTextBoardSpriteDesc(parentGO, new Vector3(orgx, orgy, -1.0f), mainColor, TerritoryName, ScaleValue);
            }
        }
        else
        {
            GameObject text3DPrototype = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));

            if (null != text3DPrototype)
            {
                Make3DText(parentGO, text3DPrototype, new Vector3(0f, 0f, -6f), mainColor, TerritoryName, GlobalVar.CONST_FONTSIZE_TWO, TextAnchor.MiddleCenter);
                Make3DText(parentGO, text3DPrototype, new Vector3(GlobalVar.CONST_MOVEPIXELX_TWO, 0f, -5f), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_TWO, TextAnchor.MiddleCenter);
                Make3DText(parentGO, text3DPrototype, new Vector3(GlobalVar.CONST_MOVEPIXELX_TWO, 0f - GlobalVar.CONST_MOVEPIXELY_TWO, -5f), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_TWO, TextAnchor.MiddleCenter);
            }
        }
    }

    /// <summary>
    /// Scenario label below the sprite: on Korea servers a text board at (0, -11, -1); otherwise 3D
    /// text copies at (-1, -13) at the first font size.
    /// </summary>
    public void MakeScenarioObjectName(GameObject parentGO, string TerritoryName, Color mainColor, float ScaleValue)
    {
        if (GlobalConfig.Instance.IsKoreaServer())
        {
            float orgx = 0;
            float orgy = -11;
            CSTextBoard textBoard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.SpriteDesc);
            if (textBoard != null)
            {
                textBoard.MakeTextBoardSpriteDesc(parentGO, new Vector3(orgx, orgy, -1.0f), mainColor, TerritoryName, ScaleValue);
            }
        }
        else
        {
            GameObject text3DPrototype = (GameObject)ResourceMgr.Instance.NoLoadBundle("UI/Font/Text3D", typeof(GameObject));

            float xMove = -1f;
            float yMove = -13f;

            if (null != text3DPrototype)
            {
                Make3DText(parentGO, text3DPrototype, new Vector3(xMove, yMove, -6f), mainColor, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
                Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove, -5f), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
                Make3DText(parentGO, text3DPrototype, new Vector3(xMove + GlobalVar.CONST_MOVEPIXELX_ONE, yMove - GlobalVar.CONST_MOVEPIXELY_ONE, -5f), Color.black, TerritoryName, GlobalVar.CONST_FONTSIZE_ONE, TextAnchor.MiddleCenter);
            }
        }
    }

    /// <summary>
    /// Removes every province sprite created by MakeCity. For each one it detaches child sprites,
    /// destroys the object and deletes its registration under the key rebuilt from the map key. The
    /// map is cleared only after the loop, because changing a Hashtable during foreach makes the
    /// enumerator throw.
    /// </summary>
    public void DeleteCitySprite()
    {
        foreach (DictionaryEntry pair in m_ProvinceMap)
        {
            GameObject currProvince = (GameObject)pair.Value;

            CSCharacterObjectInfoManager.Instance.DetatchAllChildSprite(currProvince);
            Object.Destroy(currProvince);

            // The key is a boxed long; it goes through its string form and CSVStream.GetInt back
            // to a long before GetKeyName rebuilds "ProID" plus the id.
            long provinceId = CSVStream.GetInt(pair.Key.ToString());
            CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(GetKeyName(provinceId), 0f);
        }

        m_ProvinceMap.Clear();
    }

    /// <summary>
    /// Returns the registered province sprite, or whatever FindSpriteObject returns when no sprite
    /// has that key.
    /// </summary>
    public GameObject GetCitySprite(long ProID)
    {
        GameObject objCitySprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(ProID));

        return objCitySprite;
    }

    /// <summary>
    /// Attaches with no rotation. The child is named spritePath followed by the id, for example
    /// "World2/Etcs/World_Movable_Sign1203", and DetatchCitySprite relies on that name. Nothing
    /// happens if the province sprite does not exist.
    /// </summary>
    public void AttatchCitySprite(long ProID, string spritePath, Vector3 localPosition)
    {
        GameObject objCitySprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(ProID));
        if (objCitySprite != null)
        {
            CSCharacterObjectInfoManager.Instance.AttatchSprite(objCitySprite, spritePath, spritePath + ProID.ToString(), localPosition, 0f, MainScreenController.ScaleFactor);
        }
    }

    /// <summary>
    /// Same as the three-argument overload but with a rotation; MakeCitySprite passes 180 for the
    /// movable and attackable signs.
    /// </summary>
    public void AttatchCitySprite(long ProID, string spritePath, Vector3 localPosition, float Rotate)
    {
        GameObject objCitySprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(ProID));
        if (objCitySprite != null)
        {
            CSCharacterObjectInfoManager.Instance.AttatchSprite(objCitySprite, spritePath, spritePath + ProID.ToString(), localPosition, Rotate, MainScreenController.ScaleFactor);
        }
    }

    /// <summary>
    /// Removes one attached child by the same spritePath-plus-id name AttatchCitySprite gave it.
    /// </summary>
    public void DetatchCitySprite(long ProID, string spritePath)
    {
        GameObject objCitySprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(ProID));
        if (objCitySprite != null)
        {
            CSCharacterObjectInfoManager.Instance.DetatchChildSprite(objCitySprite, spritePath + ProID.ToString());
        }
    }

    /// <summary>
    /// Removes attackable signs by the exact path MakeCitySprite attaches them with, so the two
    /// strings must stay identical.
    /// </summary>
    public void DetachedAllSpriteAttackableSign()
    {
        CSCharacterObjectInfoManager.Instance.DetachedAllSprite("CompulsorySprite/Etc/World_MAttackable_Sign");
    }



    /// <summary>
    /// Registers a province sprite under GetKeyName(ProID), stores the id in the sprite's Par1 and
    /// adds the object to m_ProvinceMap. Hashtable.Add throws on a key already present, so building
    /// a province twice without DeleteCitySprite in between fails if the sprite comes back
    /// non-null.
    /// </summary>
    GameObject MakeCity(string spritePath, long ProID, long xPos, long yPos, long zPos, bool IsDisable)
    {

        SpritePositionInfoMgr.SpritePositionInfo spi = new SpritePositionInfoMgr.SpritePositionInfo(xPos, yPos, zPos, 110, 110, 56, 56);
        GameObject World_City = CSCharacterObjectInfoManager.Instance.AddSpriteObject(spritePath, GetKeyName(ProID), spi, true, MainScreenController.ScaleFactor);

        if (World_City != null)
        {
            CSObjectSprite os = (CSObjectSprite)World_City.GetComponent(typeof(CSObjectSprite));
            if (os != null)
            {
                os.Par1 = ProID;
            }
            m_ProvinceMap.Add(ProID, World_City);
            // The type is read again from the CSV by id. Values above 1 are world assets and are
            // never disabled; all others are cities.
            long type = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_TYPE", ProID);
            if (type > 1)
            {
                os.SPType = SpriteObjectType.SPOT_WorldAsset;
            }
            else
            {
                os.SPType = SpriteObjectType.SPOT_WorldCity;
                // A disabled city plays its "Disable" animation, turns off automatic box collider
                // creation and destroys any existing BoxCollider, so collider hits no longer reach
                // it.
                if (IsDisable)
                {
                    os.PlayAnim("Disable");
                    os.Sprite.AutoBoxCollider = false;
                    BoxCollider collider = (BoxCollider)World_City.GetComponent(typeof(BoxCollider));
                     if (collider != null)
                    {
                        Object.Destroy(collider, 0f);
                    }
                }
            }
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log(" MakeCity failed " + spritePath);
        }

        return World_City;
    }

    /// <summary>
    /// Core text helper: instantiate the prototype, apply the shared font and its material, set
    /// size, text and anchor, tint the renderer's material and attach under the parent at
    /// localPosition with unit scale. Reading renderer.material gives this renderer its own
    /// material copy, so the tint does not spread to other texts.
    /// </summary>
    public void Make3DText(GameObject parentGO, GameObject prototype, Vector3 localPosition, Color color, string text, int fontSize, TextAnchor textanchor)
    {
        GameObject newText3D = Object.Instantiate(prototype) as GameObject;
        if (null != newText3D)
        {
            TextMesh tm = (TextMesh)newText3D.GetComponent(typeof(TextMesh));
            tm.font = FontManager.Instance.GetFont();

            MeshRenderer renderer = (MeshRenderer)newText3D.GetComponent(typeof(MeshRenderer));
            renderer.material = tm.font.material;
            tm.fontSize = fontSize;
            tm.text = text;
            tm.anchor = textanchor;
            renderer.material.color = color;
            // Platform sizing truncates to int: size 20 becomes 30 on mobile with a scale factor
            // of 1.5, and 24 on the 1000x625 layout.
            if (GlobalConfig.Instance.IsMobile())
            {
                tm.fontSize = (int)(fontSize * MainScreenController.ScaleFactor);
            }
            else if(GlobalConfig.Instance.Is1000x625)
            {
                tm.fontSize = (int)(fontSize * 1.2f);
            }

            newText3D.transform.parent = parentGO.transform;
            newText3D.transform.localPosition = localPosition;
            newText3D.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Variant that puts the color on TextMesh.color and keeps the material white, so the tint
    /// comes from the text's vertex color. It leaves the prototype's anchor unchanged.
    /// </summary>
    public void Make3DTextOfGrade(GameObject parentGO, GameObject prototype, Vector3 localPosition, Color color, string text, int fontSize)
    {
        GameObject newText3D = Object.Instantiate(prototype) as GameObject;
        if (null != newText3D)
        {
            TextMesh tm = (TextMesh)newText3D.GetComponent(typeof(TextMesh));
            tm.font = FontManager.Instance.GetFont();

            MeshRenderer renderer = (MeshRenderer)newText3D.GetComponent(typeof(MeshRenderer));
            renderer.material = tm.font.material;
            tm.fontSize = fontSize;
            tm.text = text;
            tm.color = color;
            renderer.material.color = Color.white;
            if (GlobalConfig.Instance.IsMobile())
            {
                tm.fontSize = (int)(fontSize * MainScreenController.ScaleFactor);
            }
            else if(GlobalConfig.Instance.Is1000x625)
            {
                tm.fontSize = (int)(fontSize * 1.2f);
            }

            newText3D.transform.parent = parentGO.transform;
            newText3D.transform.localPosition = localPosition;
            newText3D.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Like Make3DText but parented under the given text board; it returns the TextMesh so the
    /// caller can keep changing it, or null when instantiation yields nothing.
    /// </summary>
    public TextMesh Make3DTextCopy(CSTextBoard board, GameObject prototype, Vector3 localPosition, Color color, string text, int fontSize, TextAnchor textanchor)
    {
        GameObject newText3D = Object.Instantiate(prototype) as GameObject;

        if (null != newText3D)
        {
            TextMesh tm = (TextMesh)newText3D.GetComponent(typeof(TextMesh));
            tm.font = FontManager.Instance.GetFont();

            MeshRenderer renderer = (MeshRenderer)newText3D.GetComponent(typeof(MeshRenderer));
            renderer.material = tm.font.material;
            tm.fontSize = fontSize;
            tm.text = text;
            tm.anchor = textanchor;
            renderer.material.color = color;
            if (GlobalConfig.Instance.IsMobile())
            {
                tm.fontSize = (int)(fontSize * MainScreenController.ScaleFactor);
            }
            else if(GlobalConfig.Instance.Is1000x625)
            {
                tm.fontSize = (int)(fontSize * 1.2f);
            }

            newText3D.transform.parent = board.transform;
            newText3D.transform.localPosition = localPosition;
            newText3D.transform.localScale = Vector3.one;
            return tm;
        }
        return null;
    }

    /// <summary>
    /// Text board counterpart of Make3DTextOfGrade, with the color on the TextMesh and a white
    /// material; it returns the TextMesh or null.
    /// </summary>
    public TextMesh Make3DTextOfGradeCopry(CSTextBoard board, GameObject prototype, Vector3 localPosition, Color color, string text, int fontSize)
    {
        GameObject newText3D = Object.Instantiate(prototype) as GameObject;

        if (null != newText3D)
        {
            TextMesh tm = (TextMesh)newText3D.GetComponent(typeof(TextMesh));
            tm.font = FontManager.Instance.GetFont();

            MeshRenderer renderer = (MeshRenderer)newText3D.GetComponent(typeof(MeshRenderer));
            renderer.material = tm.font.material;
            tm.fontSize = fontSize;
            tm.text = text;
            tm.color = color;
            renderer.material.color = Color.white;
            if (GlobalConfig.Instance.IsMobile())
            {
                tm.fontSize = (int)(fontSize * MainScreenController.ScaleFactor);
            }
            else if(GlobalConfig.Instance.Is1000x625)
            {
                tm.fontSize = (int)(fontSize * 1.2f);
            }

            newText3D.transform.parent = board.transform;
            newText3D.transform.localPosition = localPosition;
            newText3D.transform.localScale = Vector3.one;
            return tm;
        }
        return null;
    }

    /// <summary>
    /// Keeps the prototype's anchor and returns the created object; MakeCityObjectName and
    /// MakeGuildAreaObjectName measure its renderer bounds to place images.
    /// </summary>
    public GameObject Make3DTextReturnObj(GameObject parentGO, GameObject prototype, Vector3 localPosition, Color color, string text, int fontSize)
    {
        GameObject newText3D = Object.Instantiate(prototype) as GameObject;

        if (null != newText3D)
        {
            TextMesh tm = (TextMesh)newText3D.GetComponent(typeof(TextMesh));
            tm.font = FontManager.Instance.GetFont();

            MeshRenderer renderer = (MeshRenderer)newText3D.GetComponent(typeof(MeshRenderer));
            renderer.material = tm.font.material;
            tm.fontSize = fontSize;
            tm.text = text;

            MeshRenderer mr2 = (MeshRenderer)newText3D.GetComponent(typeof(MeshRenderer));
            mr2.material.color = color;
            if (GlobalConfig.Instance.IsMobile())
            {
                tm.fontSize = (int)(fontSize * MainScreenController.ScaleFactor);
            }
            else if(GlobalConfig.Instance.Is1000x625)
            {
                tm.fontSize = (int)(fontSize * 1.2f);
            }

            newText3D.transform.parent = parentGO.transform;
            newText3D.transform.localPosition = localPosition;
            newText3D.transform.localScale = Vector3.one;

            return newText3D;
        }
        return null;
    }

    /// <summary>
    /// Same as Make3DTextReturnObj but anchored MiddleLeft, so the text grows rightward from
    /// localPosition; MakeObjectNameScale scales the returned object afterwards.
    /// </summary>
    public GameObject Make3DTextReturnObj2(GameObject parentGO, GameObject prototype, Vector3 localPosition, Color color, string text, int fontSize)
    {
        GameObject newText3D = Object.Instantiate(prototype) as GameObject;

        if (null != newText3D)
        {
            TextMesh tm = (TextMesh)newText3D.GetComponent(typeof(TextMesh));
            tm.font = FontManager.Instance.GetFont();

            MeshRenderer renderer = (MeshRenderer)newText3D.GetComponent(typeof(MeshRenderer));
            renderer.material = tm.font.material;
            tm.fontSize = fontSize;
            tm.text = text;
            tm.anchor = TextAnchor.MiddleLeft;

            MeshRenderer mr2 = (MeshRenderer)newText3D.GetComponent(typeof(MeshRenderer));
            mr2.material.color = color;
            if (GlobalConfig.Instance.IsMobile())
            {
                tm.fontSize = (int)(fontSize * MainScreenController.ScaleFactor);
            }
            else if(GlobalConfig.Instance.Is1000x625)
            {
                tm.fontSize = (int)(fontSize * 1.2f);
            }

            newText3D.transform.parent = parentGO.transform;
            newText3D.transform.localPosition = localPosition;
            newText3D.transform.localScale = Vector3.one;

            return newText3D;
        }
        return null;
    }
    /// <summary>
    /// Destroys every GameObject under the background that carries a CS3DImage, then the cloud
    /// effect, and nulls both fields so LoadWorldBackGround will build them again. When nothing is
    /// loaded it only logs in debug builds.
    /// </summary>
    public void UnloadWorldBackGround()
    {
        if (m_bgImg == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("UnloadBackGround is null ");
        }

        if (m_bgImg != null)
        {
            Component[] registedordersprite = m_bgImg.GetComponentsInChildren<CS3DImage>();
            foreach (Component componentsprite in registedordersprite)
            {
                Object.Destroy(componentsprite.gameObject);
            }

            Object.Destroy(m_bgCloudEffect);
            m_bgCloudEffect = null;
            m_bgImg = null;
        }
    }

    /// <summary>
    /// Opens the world city window for the clicked province id.
    /// </summary>
    public void OnWorldCityClicked(long ProID)
    {
        MelbeTra.GUIManager.Instance.OpenAssetUI_5281_WIN_WorldCity(ProID);
    }

    /// <summary>
    /// Opens the world farm window for the clicked asset id, logging the id first in debug builds.
    /// </summary>
    public void OnWorldAssetClicked(long ProID)
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnWorldAssetClicked  " + ProID);
        MelbeTra.GUIManager.Instance.OpenAssetUI_5286_WIN_WorldFarm(ProID);
    }
}

/*
 * Drives the local map, building caps, the nation's stipend slots, the country check and the
 * camera zoom through the game's own entry points, then reads the results back from the player
 * singletons. Local-map records come in as hand-built binary packets. Buildings, buffs and player
 * values go through the shared GameFeed or UpdateNormalData. CSPlayer.Instance and the managers
 * keep their state from test to test, so each test writes the tables and values it reads, and
 * resets anything a later test could inherit.
 */
using System;
using System.Linq;
using LanvoTra;
using LanvoTra.PlayerData;
using Xunit;

// The local map, buildings, resources, the nation and stipends: local-map records arrive as the binary
// packet 85, buildings and buffs as nation data, player values as the player's normal data.
[Collection("game")]
public class MapNationTests
{
    /// <summary>
    /// Static so that one feed serves every test; xUnit builds a new class instance for each test.
    /// </summary>
    static readonly GameFeed feed = new GameFeed();
    /// <summary>
    /// Read again on every use, so it follows whatever player 0 CSPlayer.Instance holds at that
    /// moment.
    /// </summary>
    static PlayerInfoManager Me { get { return CSPlayer.Instance.GetPlayerInfo(0); } }

    /// <summary>
    /// Runs before every test, so the table parser and the player and font setup are in place
    /// before any T2Tables.Put or feed call.
    /// </summary>
    public MapNationTests()
    {
        var parser = T2Tables.Parser;
        GameScene.PlayerAndFonts();
    }

    // Packet 85: province, asset type and floor in the header, 16-byte records (time, AID, level, position).
    static void LocalInfo(long pro, long type, long floor, int length, params int[] fields)
    {
        // The header's three parameters carry the province, type and floor that the map records as
        // the last request.
        var h = new BinaryPacketHeaderPart();
        h.Param.commandID = 85; h.Param.par1 = pro; h.Param.par2 = type; h.Param.par3 = floor;
        // Each int becomes four bytes, so every four ints make one 16-byte record.
        var b = fields.SelectMany(BitConverter.GetBytes).ToArray();
        // The length is passed apart from the bytes, so a test can claim fewer or more bytes than
        // it sends.
        CSPlayer.Instance.OnBinaryPacketArrivedOnPlayer(h, length, b);
    }

    [Fact]
    public void LocalMapRecordsArriveAndTheirOwnersAreFound()
    {
        var map = CSCurLocalMapInfo.Instance;
        // Two records, 32 bytes: (5001, 11, 3, 7) and (5002, 12, 4, 8).
        LocalInfo(40, (long)WorldAssetType.WAT_Farm, 1, 32, 5001, 11, 3, 7, 5002, 12, 4, 8);
        Assert.Equal((40L, 2L, 1L), (map.LastRequestProID, map.LastReqResourceType, map.LastReqFloor));
        // The lookup is keyed on a record's first field and gives back its second: 5002 gives 12.
        Assert.Equal(12, map.GetLocalResourcesIndex(5002));
        long v;
        Assert.True(map.GetLocalResources(12L).GetData((long)WorldAssetProperty.WAP_PositionInMap, out v));
        Assert.Equal(8, v);
        // 11 is a second-field value, not a first-field one, so it is not found.
        Assert.Equal(GlobalVar.ErrorValue, map.GetLocalResourcesIndex(11));

        LocalInfo(41, (long)WorldAssetType.WAT_Player, 0, 16, 6001, 21, 0, 0, 6002, 22, 0, 0);
        // AID 12 came from the first packet, and it is gone once the second packet arrives.
        Assert.Null(map.GetLocalResources(12L));                 // a new arrival replaces the old map
        Assert.Equal(21, map.GetLocalResourcesIndex(6001));
        // The bytes hold two records, but the length of 16 admits only the first.
        Assert.Equal(GlobalVar.ErrorValue, map.GetLocalResourcesIndex(6002));   // past the length given

        // Three ints are 12 bytes, under one record, yet the header is still recorded and the
        // earlier map is emptied.
        LocalInfo(42, (long)WorldAssetType.WAT_Iron, 2, 16, 1, 2, 3);   // shorter than one record
        Assert.Equal((42L, 3L, 2L), (map.LastRequestProID, map.LastReqResourceType, map.LastReqFloor));
        Assert.Null(map.GetLocalResources(21L));
    }

    static void Building(long id, long level)
    {
        // Opens nation 1's building block for the given id, followed by two key/value pairs that
        // carry the id and the level.
        feed.Cat(0, (long)PLAYERVAR_TYPE.INT_NATIONVARSTARTID, 1, (long)PLAYERVAR_TYPE.INT_BUILDINGVARSTARTID, id, 22502, id, 22503, level);
    }

    [Fact]
    public void BuildingLevelsSetTheStorageAndBarracksCaps()
    {
        // Each table holds a single level row; levels with no row leave the base caps.
        T2Tables.Put("BldBreadbasket", "LV\tBLD_BRED_MAX_FOOD\n3\t9000\n");
        T2Tables.Put("BldIronStorage", "LV\tBLD_IRON_MAX_IRON\n2\t400\n");
        T2Tables.Put("BldBarracks", "LV\tBLD_BARC_MAX_TROOPS\n5\t7000\n");
        Me.AddNewNation(1);
        foreach (long b in new[] { GlobalVar.CONST_Bread_BID, GlobalVar.CONST_IronStorage_BID, GlobalVar.CallUPBuildingID })
            Building(b, 0);
        // At level 0 the caps are the bases: 5000 food, 6000 iron and 4000 troops.
        Assert.Equal(5000, CSPlayer.Instance.GetMaxFood());       // no storage yet
        Assert.Equal(6000, CSPlayer.Instance.GetMaxIron());
        Assert.Equal(4000, CSPlayer.Instance.GetMaxCallUpCount());
        Building(GlobalVar.CONST_Bread_BID, 3);
        Building(GlobalVar.CONST_IronStorage_BID, 2);
        Building(GlobalVar.CallUPBuildingID, 5);
        Assert.Equal(3, CSPlayer.Instance.GetBuildingLV(GlobalVar.CONST_Bread_BID));
        Assert.Equal(9000, CSPlayer.Instance.GetMaxFood());
        Assert.Equal(6400, CSPlayer.Instance.GetMaxIron());
        Assert.Equal(7000, CSPlayer.Instance.GetMaxCallUpCount());
        Assert.Equal(2500, CSPlayer.Instance.GetMaxSelfCallUpCount());
        // A building the player does not have reads level 0.
        Assert.Equal(0, CSPlayer.Instance.GetBuildingLV(99));
    }

    [Fact]
    public void UpgradeWaitIsReadFromTheBuildingsOwnTable()
    {
        // BldBase names the building's own table and its column prefix, so building 1 is read from
        // BldCastle's BLD_CAST_ columns.
        T2Tables.Put("BldBase", "ID\tBLD_BASE_INFO_FILENAME\tBLD_BASE_INFO_COLNAME\n1\tBldCastle\tBLD_CAST\n");
        T2Tables.Put("BldCastle", "LV\tBLD_CAST_GET_TIME\n4\t3600\n");
        Assert.Equal(3600, CSBulidingCoolTime.Instance.GetCoolTime(1, 4));
    }

    // The castle promotion is offered on the fame, silver and iron that the building window (5129) shows.
    [Theory]
    [InlineData(500, 1000, 300, true, true)]
    [InlineData(499, 1000, 300, false, true)]
    [InlineData(500, 999, 300, true, false)]
    [InlineData(500, 1000, 299, true, false)]
    public void CastlePromotionNeedsFameSilverAndIronOfTheNextLevel(long fame, long silver, long iron, bool fameOk, bool resOk)
    {
        // The check at level 4 compares against the level 5 row (500, 1000, 300), not the level 4
        // row of ones. Fame is judged apart from silver and iron, so one short value fails only
        // its own check.
        T2Tables.Put("BldCastle", "LV\tBLD_CAST_REQ_FAME\tBLD_CAST_REQ_SILVER\tBLD_CAST_REQ_IRON\n4\t1\t1\t1\n5\t500\t1000\t300\n");
        Me.UpdateNormalData(21022, fame);
        Me.UpdateNormalData(21021, silver);
        Me.UpdateNormalData(21026, iron);
        Assert.Equal(fameOk, CSPlayer.Instance.IsCanMainBuildingLevelUP(4));
        Assert.Equal(resOk, CSPlayer.Instance.IsMainBuildingResource(4));
    }

    [Theory]
    [InlineData(3000, 1000000, 1000)]   // troops short of the cap: the shortfall
    [InlineData(4000, 1000000, 0)]      // at the cap
    [InlineData(0, 0, 0)]               // no food
    public void TroopsToCallUpAreCappedByBarracksAndFood(long troops, long food, long expected)
    {
        Me.AddNewNation(1);
        // Barracks at level 0 gives the 4000 cap, so 3000 troops leave 1000 to call up, and 4000
        // leave none.
        Building(GlobalVar.CallUPBuildingID, 0);
        Me.UpdateNormalData(21024, troops);
        Me.UpdateNormalData(21027, food);
        Assert.Equal(expected, CSPlayer.Instance.GetPossibleCallUpCount());
    }

    [Fact]
    public void CountryOfPlayersIsComparedAndOutOfRangeMeansNone()
    {
        var other = CSPlayer.Instance.GetPlayerInfo(7345);
        Me.UpdateNormalData(21069, 2);
        other.UpdateNormalData(21069, 2);
        Assert.True(CSPlayer.Instance.IsSameCountryUser(7345));
        Assert.Equal(2, CSPlayer.Instance.GetMyCountryID());
        other.UpdateNormalData(21069, 3);
        Assert.False(CSPlayer.Instance.IsSameCountryUser(7345));
        // A country number past ALLIANCE is out of range and reads as NONE_BELONG.
        Me.UpdateNormalData(21069, (long)CountryType.ALLIANCE + 1);
        Assert.Equal((long)CountryType.NONE_BELONG, CSPlayer.Instance.GetMyCountryID());
        // Resets the country so later tests in the collection do not inherit it.
        Me.UpdateNormalData(21069, 0);
    }

    // A stipend buff that arrives sets its public-office slot (window 5562) to its level; removing it resets the slot.
    [Fact]
    public void StipendBuffFillsItsPublicOfficeSlot()
    {
        // Both rows are stipend type 2 at image position 3, and they differ by the PBuff they name
        // (8801, 8803).
        T2Tables.Put("StipendTech", "ID\tSTPDT_PBUF\tSTPDT_TYPE\tSTPDT_IMAGE_POS\n10231\t8801\t2\t3\n10233\t8803\t2\t3\n");
        T2Tables.Put("PBuff", "ID\tPBUFF_TYPE\n8801\t4\n8803\t4\n");
        var s = CSStipendInfo.Instance;
        s.Init_LoadData();
        s.Init_StipendDic();
        var nation = Me.AddNewNation(1);
        // Removes 8803 in case an earlier test left it on the nation.
        nation.DeletePlayerBuf(8803);
        Assert.Equal(10230, s.GetStipendTechDic(CSStipendInfo.StipendType.BATTLE)[2]);

        // A buff record for 8803 under nation 1. The slot takes 10233, the StipendTech row whose
        // STPDT_PBUF is 8803.
        feed.Cat(0, (long)PLAYERVAR_TYPE.INT_NATIONVARSTARTID, 1, (long)PLAYERVAR_TYPE.INT_PLAYERBUFFSTARTID, 8803, 1201, 8803);
        Assert.Equal(10233, s.GetStipendTechDic(CSStipendInfo.StipendType.BATTLE)[2]);
        // Recounting after the arrival gives 0 affair and 3 battle.
        s.UpdateUsingStipendCount();
        Assert.Equal((0L, 3L), (s.AccUsingAffairCount, s.AccUsingBattleCount));

        nation.DeletePlayerBuf(8803);
        Assert.Equal(10230, s.GetStipendTechDic(CSStipendInfo.StipendType.BATTLE)[2]);
        Assert.Equal(GlobalVar.NonSelectedValue, s.GetStipendDataBuffID(1));
    }

    // The scene's camera (as the start makes it), zoomed in to 60 and moved off the middle: a zoom out step
    // brings it 8 back toward the middle on each axis.
    [Fact]
    public void ZoomingOutMovesTheCameraBackTowardTheMiddle()
    {
        GameStart.Camera();
        CSCameraManager.Instance.SetCamera();
        UnityEngine.Camera cam = CSCameraManager.Instance.MainCamera;
        // The static camera's size is set to 60 along with the main camera's, so both start from
        // the same zoom.
        CSCameraManager.Instance.MCam.SetStaticCameraSize(60, 0f, 0f);
        cam.orthographicSize = 60f;
        cam.transform.position = new UnityEngine.Vector3(30f, -20f, -10f);
        // One zoom-out step takes the size from 60 to 68, and moves (30, -20) to (22, -12): 8
        // toward the middle on each axis.
        CSCameraManager.Instance.MCam.UpdateMainCameraSize(-1f);
        // The position is taken before the camera objects are destroyed.
        UnityEngine.Vector3 at = cam.transform.position;
        // Removes both cameras and releases the manager so no camera carries over into other
        // tests.
        UnityEngine.Object.DestroyImmediate(UnityEngine.GameObject.Find("Static Camera"));
        UnityEngine.Object.DestroyImmediate(cam.gameObject);
        CSCameraManager.Instance.Release();
        Assert.Equal(68f, cam.orthographicSize);
        Assert.Equal((22f, -12f), (at.x, at.y));
    }
}

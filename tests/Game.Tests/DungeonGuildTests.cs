using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using Xunit;

// Dungeons as the server delivers them: the dungeon, its two teams, then the units of each team.
[Collection("game")]
public class DungeonGuildTests
{
    const long Dun = 900, Me = 7001, Foe = 8001, TeamId = 23602, Owner = 23654;
    static readonly long DunVars = (long)PLAYERVAR_TYPE.INT_DUNGEONVARSTARTID, Unit = (long)PLAYERVAR_TYPE.INT_DNTOID,
        UnitVars = (long)PLAYERVAR_TYPE.INT_TROOPSOBJECTVARSTARTID, Id = (long)DunTroopsVarKey.DunTObjectID;

    // A guild-war dungeon (mode as the map view reads it) with the player on team 1 and a foe on team 2.
    static GameFeed Enter(DUNGEON_TYPE mode)
    {
        GameScene.Player();
        T2Tables.Put("Dungeon", "ID\tDG_MODE\n701\t" + (int)mode + "\n");
        GlobalVar.Instance.UpdateMyVarOne((long)DataVar.ePlayerCommonVar.PAID, Me);
        DungeonManager.Instance.Reset();
        var f = new GameFeed();
        f.Cat(Dun, DunVars, 0, (long)PLAYERVAR_TYPE.INT_DNGVARSTARTID, Dun,
            (long)DefineDataVar.eDataVarDuguandGType.DATAVAR_DUNGEON_DUG_OID, 701);
        foreach (long t in new long[] { 1, 2 })
            f.Cat(Dun, DunVars, 0, (long)PLAYERVAR_TYPE.INT_DNGTEAMVARSTARTID, t, TeamId, t);
        f.Cat(Dun, Unit, 1, UnitVars, 51, Owner, Me, Id, 51);
        f.Cat(Dun, Unit, 2, UnitVars, 61, Owner, Foe, Id, 61);
        return f;
    }

    static void Leave()
    {
        DungeonManager.Instance.Reset();
        GlobalVar.Instance.UpdateMyVarOne((long)DataVar.ePlayerCommonVar.PAID, 0);
    }

    [Fact]
    public void DungeonUnitsArriveIntoTheirTeams()
    {
        try
        {
            Enter(DUNGEON_TYPE.DT_GWAR);
            var dm = DungeonManager.Instance;
            var dun = dm.GetDefaultDungeon();
            Assert.Equal(Dun, CSPlayer.Instance.CurDunID);
            Assert.Equal(51, dm.PlayerTOID);
            // The player's team is found under every spelling of the left side, the foe's under the right.
            Assert.Same(dm.GetMyDungeonTeam(), dun.GetDunTeam(DungeonTeamType.DUNGEON_TEAM_TYPE_LEFT));
            Assert.Same(dm.GetMyDungeonTeam(), dun.GetDunTeam(DungeonTeamType.eMyTeam));
            Assert.Equal(DungeonTeamType.DunTeam_Left, dm.GetPlayerDunTroopsObject().GetMyTeamType());
            Assert.Same(dun.GetDunTeamByTO_ID(61), dun.GetDunTeam(DungeonTeamType.eEnermyTeam));
            Assert.Same(dun.GetDunTeamByTO_ID(61), dun.GetOtherDunTeamByTO_ID(51));
            Assert.False(dm.IsSameTeamObject(61));
            // The unit's owner is read by every reader of the owner account.
            Assert.Equal(Foe, dm.GetUserAIDByDunTroopsObject(61));
            Assert.Equal(Foe, dm.GetDunTroopsObject(61).GetAID());
            Assert.True(dm.GetDunTroopsObject(61).IsPlayer());
            // The mode drawn as a guild war is a guild dungeon for the position updates too.
            Assert.Equal(DUNGEON_TYPE.DT_GWAR, dm.GetDefaultDungeonType());
            Assert.True(dm.IsGuildDungeon(701));
        }
        finally { Leave(); }
    }

    [Theory]
    [InlineData(DUNGEON_TYPE.DT_JEWEL, DUNGEON_TYPE.DUNGEON_TYPE_JEWEL, true)]     // map view / unit movement
    [InlineData(DUNGEON_TYPE.DT_GAGIT, DUNGEON_TYPE.DUNGEON_TYPE_GAWAR, true)]    // map view / target range
    [InlineData(DUNGEON_TYPE.DT_NORMAL, DUNGEON_TYPE.DUN_TYPE_NORMAL, true)]      // map view / dungeon list
    [InlineData(DUNGEON_TYPE.PRIVATE_DUNGEON, DUNGEON_TYPE.DUNGEON_PRIVATE, true)] // result window / best record
    [InlineData(DUNGEON_TYPE.DT_GWAR, DUNGEON_TYPE.DT_GAGIT, false)]
    public void OneDungeonModeReadsAsOneKind(DUNGEON_TYPE stored, DUNGEON_TYPE asked, bool same)
    {
        try
        {
            Enter(stored);
            Assert.Equal(same, DungeonManager.Instance.GetDefaultDungeonType() == asked);
        }
        finally { Leave(); }
    }

    [Fact]
    public void UnitBeforeItsTeamIsDroppedAndNoDungeonGivesNoType()
    {
        try
        {
            var f = Enter(DUNGEON_TYPE.DT_GWAR);
            f.Cat(Dun, Unit, 3, UnitVars, 71, Owner, Foe, Id, 71);
            Assert.Null(DungeonManager.Instance.GetDunTroopsObject(71));
            Assert.Equal(-1, DungeonManager.Instance.GetUserAIDByDunTroopsObject(71));
            DungeonManager.Instance.Reset();
            Assert.Null(DungeonManager.Instance.GetDefaultDungeon());
            Assert.Equal(DUNGEON_TYPE.DUNGEON_TYPE_MAX, DungeonManager.Instance.GetDefaultDungeonType());
            Assert.Equal(GlobalVar.NonSelectedValue, DungeonManager.Instance.GetDunTeamGuildID(DungeonTeamType.DTT_Attack));
        }
        finally { Leave(); }
    }

    [Fact]
    public void ReturnChoiceOfThePlayerMarksTheDungeonSelected()
    {
        try
        {
            Enter(DUNGEON_TYPE.DT_GWAR);
            var dun = DungeonManager.Instance.GetDefaultDungeon();
            dun.UpdateDunReturnInfo(1, Dun_ReturnType.SILVER, 61, 300, 2);
            Assert.False(dun.IsAlreadySelect);
            Assert.Equal(Foe, dun.GetDunReturnInfo(1).AID);
            dun.UpdateDunReturnInfo(5, Dun_ReturnType.ITEM, 51, 1, 1);           // outside the five slots
            Assert.Null(dun.GetDunReturnInfo(5));
            dun.UpdateDunReturnInfo(0, Dun_ReturnType.ITEM, 51, 4040, 1);
            Assert.True(dun.IsAlreadySelect);
            Assert.Equal(Me, dun.GetDunReturnInfo(0).AID);
            dun.InitDunReturnType();
            Assert.Equal(Dun_ReturnType.Dun_Return_NONE, dun.GetDunReturnInfo(1).type);
        }
        finally { Leave(); }
    }

    [Fact]
    public void ResultRankingOrdersTheLeftTeamByPoints()
    {
        try
        {
            var f = Enter(DUNGEON_TYPE.DT_GWAR);
            // level*1000 - hp*500 + ok - fail: unit 51 scores 2006, unit 52 scores 3000.
            f.Cat(Dun, Unit, 1, UnitVars, 51, 23661, 10, 23662, 4, 23663, 3, 23664, 2);
            f.Cat(Dun, Unit, 1, UnitVars, 52, Owner, 7002, Id, 52, 23661, 0, 23662, 0, 23663, 3, 23664, 0);
            f.Cat(Dun, Unit, 1, UnitVars, 53, Id, 53, 23663, 9);                  // not a player: unranked
            Assert.Equal(new List<long> { 52, 51 }, DungeonManager.Instance.GetKeyListByRank());
            Assert.Equal(1, DungeonManager.Instance.GetDunTroopsObject(52).GetMyOrder());
            Assert.Equal(2, DungeonManager.Instance.GetDunTroopsObject(51).GetMyOrder());
        }
        finally { Leave(); }
    }

    // In a jewel dungeon one update brings a unit's hit (its damage effect) and then its death: the
    // unit, drawn on the map, takes the death too.
    [Fact]
    public void JewelDungeonUnitTakesTheStateThatFollowsItsHit()
    {
        const string Key = "DunTroopsObject61";
        try
        {
            var f = Enter(DUNGEON_TYPE.DT_JEWEL);
            var unit = DungeonManager.Instance.GetDunTroopsObject(61);
            unit.SpriteKeyName = Key;
            CSCharacterObjectInfoManager.Instance.AddSpriteHashTable(Key, new UnityEngine.GameObject(Key).AddComponent<CSObjectSprite>());
            f.Cat(Dun, Unit, 2, UnitVars, 61, (long)DunTroopsVarKey.DunTObjDamageEffect, 1,
                (long)DunTroopsVarKey.DunTObjBattleState, (long)DunTObjBattleState.DunTObjBattleState_Death);
            Assert.Equal(DunTObjBattleState.DunTObjBattleState_Death, unit.PreBatlleState);
        }
        finally
        {
            CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(Key);
            Leave();
        }
    }

    // A dungeon unit sent 90 units in 0.11 s (about 13.6 units a frame) ends its move on the target.
    [Fact]
    public void FastUnitMoveEndsOnItsTarget()
    {
        var go = new UnityEngine.GameObject("FastUnit");
        try
        {
            var target = new UnityEngine.Vector3(90, 0, 0);
            go.AddComponent<CSObjectSprite>().MoveToTagert("Move_01", 10f, target, "Stand_01", 0.11f);
            for (int i = 0; i < 60; i++) UnityEngine.Engine.Step(1f / 60);
            Assert.True(go.transform.position == target, go.transform.position.ToString());
        }
        finally { UnityEngine.Object.Destroy(go); }
    }

    // A member's guild war apply state arrives with the guild's member data; the guild is found from
    // the player data's guild id, and the member list and the equip check read the state.
    [Theory]
    [InlineData(0, GWAR_APPLY_STATE.GAS_DONT_NOT)]
    [InlineData(1, GWAR_APPLY_STATE.GAS_APPLY)]
    [InlineData(2, GWAR_APPLY_STATE.GAS_JOIN)]
    [InlineData(3, GWAR_APPLY_STATE.GWAR_APPLY_TYPE_END)]
    public void GuildWarApplyStateArrivesWithTheMember(long stored, GWAR_APPLY_STATE shown)
    {
        GameScene.Player();
        CSPlayer.Instance.GetPlayerInfo(Foe).UpdateNormalData(21017, 9078);
        new GameFeed().Cat(0, (long)PLAYERVAR_TYPE.INT_GUILDVARSTARTID, 9078,
            (long)PLAYERVAR_TYPE.INT_GLD_MEMBER_STARTID, Foe, 24160, stored);
        Assert.Equal(9078, GuildManager.Instance.GetGuildID(Foe));
        Assert.NotNull(GuildManager.Instance.FindGuildMemberByAID(Foe));
        Assert.Equal(shown, MelbeTra.GUIManager.Instance.GetGuildMemberWarState(Foe));
    }
}

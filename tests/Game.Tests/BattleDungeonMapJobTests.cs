using System.Collections.Generic;
using System.Linq;
using Xunit;

// Jobs 8-10 from the start: a battle fought from the scenario map and an arena challenge, dungeons from the
// dungeon mode window, the world and local maps. Map sprites are clicked where their tables place them.
public class BattleDungeonMapJobTests
{
    const string Hud = "GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top";

    // The HUD's combi mission button, then the dungeon mode window's Private: the private dungeons' list (5523).
    static Dictionary<string, List<string>> PrivateDungeons(GameSession s, Dictionary<string, List<string>> screen)
    {
        screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"], "Button", 0, "Combination"), "wait 1");
        return s.Screen(GameSession.Click(screen["GUI/UIDungeon/5522_WIN_DungeonMode"], "Button", 0, "Private"), "wait 1");
    }

    // Job 10: the world map's provinces, a province entered, its area page turned, the lord's city and his
    // greeting typed and sent back, another lord's city.
    [Fact]
    public void WorldProvinceLeadsToItsAreaWhereTheLordsGreetingIsSet()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud], "Button", 0, "World"), "wait 1");
            Assert.Contains("game: 86 owner=1001", s.Log());

            // Province 1 (WorldProvince: 260, 240): its window, then Admission to its area.
            screen = s.Screen("click 260 240", "wait 1");
            var city = screen["GUI/UIArea/5281_WIN_WorldCity"];
            Assert.True(GameSession.Shows(city, "Yui Heartland"));
            screen = s.Screen(GameSession.Click(city, "Button", 0, "Admission"), "wait 2");
            Assert.Contains("game: 88 owner=1001 17=1 18=1 19=0", s.Log());
            var move = screen["GUI/UIMovement/5294_WIN_AreaMovement"];
            Assert.Contains(move, i => i.StartsWith("TextField [") && i.EndsWith("] 1"));
            screen = s.Screen(GameSession.Click(move, "Button", 0, "Arrow"), "wait 2");
            Assert.Contains("game: 88 owner=1001 17=1 18=1 19=1", s.Log());
            // The third page is the province's last (WPP_GuildCityFloorSum 3): no arrow to a page past it.
            screen = s.Screen(GameSession.Click(screen["GUI/UIMovement/5294_WIN_AreaMovement"], "Button", 0, "Arrow"), "wait 2");
            Assert.Contains("game: 88 owner=1001 17=1 18=1 19=2", s.Log());
            move = screen["GUI/UIMovement/5294_WIN_AreaMovement"];
            Assert.Contains(move, i => i.StartsWith("TextField [") && i.EndsWith("] 3"));
            Assert.False(GameSession.Shows(move, "Arrow"));

            // The lord's city (LocalEstate slot 0: 120, 200): his greeting typed, sent, and shown as it came back.
            screen = s.Screen("click 120 200", "wait 1");
            var castle = screen["GUI/UIArea/5289_WIN_AreaMyCastel"];
            Assert.True(GameSession.Shows(castle, "Aldric Lv:30"));
            screen = s.Screen(GameSession.Click(castle, "Button", 0, "Notice"), "wait 1");
            var greeting = screen["GUI/UIArea/5296_WIN_AreaMyCastelGreeting"];
            screen = s.Screen(GameSession.Click(greeting, "TextField"), "type Hail, travellers", GameSession.Click(greeting, "Button", 0, "Confirm"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_UPDATENOTICE 0 0 0 0 0 \"Hail, travellers\"", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/UIArea/5289_WIN_AreaMyCastel"], "Hail, travellers"));

            // Cade's city (slot 1: 210, 240): his data asked for, his window.
            screen = s.Screen(GameSession.Click(screen["GUI/UIArea/5289_WIN_AreaMyCastel"], "Button", 0, "End"), "click 210 240", "wait 1");
            Assert.Contains("game: REQ_OTHER_PLAYER_INFO owner=1001 17=2810", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/UIArea/5290_WIN_AreaAlly"], "Cade Lv:28"));
            // His Spy: 5606 shows his country and his defence formation by name, and its commander's portrait in the formation's rows.
            screen = s.Screen(GameSession.Click(screen["GUI/UIArea/5290_WIN_AreaAlly"], "Button", 0, "Spy"), "wait 1");
            Assert.Contains("game: PURPOSE_LOOKUP_PLAYER_INFO_REQ owner=1001 17=2810", s.Log());
            var spy = screen["GUI/UIArea/5606_WIN_UserInfo"];
            Assert.True(GameSession.Shows(spy, "Nation : <color=#b40000ff>Yui</color>") && GameSession.Shows(spy, "<color=#3296ffff>Square</color>"));
            Assert.True(GameSession.Shows(spy, "CMD_1002_MR"));
            Assert.True(GameSession.Shows(spy, "<color=#3296ffff>Defense power : 4,200</color>"));
        }
    }

    // Job 8: a PvE battle from the scenario map (both sides on the field, a skill on the bandit chief, the
    // result; the chief's battle buff), then an arena challenge whose battle the server fights out (its missing-commander warning
    // first), the rival still beaten when the arena is reopened and the win streak's spoils taken.
    [Fact]
    public void ScenarioTroopIsFoughtWithASkillAndArenaRivalIsChallenged()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud], "Button", 0, "To War"), "wait 1");
            // The bandits of troop position 2 (TroopsPosition: 600, 360 less the sprite margin).
            screen = s.Screen("click 600 324", "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps"], "Button", 0, "Orders"), "wait 3");
            Assert.Contains("game: PACKET_CG_WARMARRY_FROM_SENARIO owner=1001 17=100 18=2", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd90001"], "1,000 / 1,000"));
            var enemy = screen["GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy2002"];
            Assert.True(GameSession.Shows(enemy, "3,000 / 3,000"));
            // The turn order (558): the icons name the units in the order they act, and 5487 the battle's turns left.
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfoCmd90001"], "Aren"));
            Assert.Contains(screen["GUI/CompulsoryGUI/BattleUI/5487_WIN_BattleNumber"], i => i.StartsWith("Label [") && i.EndsWith(" 30"));

            // The chief's icon shows the commander's skills; the first is used on him.
            screen = s.Screen(GameSession.Click(enemy, "Group", 1), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy2002"], "Button", 0, "Skill"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_USESKILL owner=1001 17=10031 18=2002", s.Log());
            // The chief's battle buff from the server (Bloodlust, a buff for foes routed) named as his sprite enters.
            Assert.Contains(screen, w => w.Key.Contains("_Disposition") && GameSession.Shows(w.Value, "Bloodlust"));
            screen = s.Screen("wait 6");
            Assert.Contains("game: SKILL_ANI_COMPLETE owner=1001 17=10031", s.Log());
            var result = screen["GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result"];
            Assert.True(GameSession.Shows(result, "Silver : 80"));
            Assert.DoesNotContain(screen.Keys, k => k.Contains("BattleUI/"));

            // The arena: the rivals, a challenge, the warning for the training ground behind the castle, the battle's result.
            screen = s.Screen(GameSession.Click(result, "Button", 0, "Cancel"), GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"], "Button"), "wait 2");
            var arena = screen["GUI/PVPUI/5325_WIN_Compete"];
            Assert.True(GameSession.Shows(arena, "Rank : 12"));
            screen = s.Screen(GameSession.Click(arena, "Button", 0, "Challenge"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_COMPETE_CHALLENGE"], "Button", 0, "Select"), "wait 1");
            // The castle (level 11) allows more commanders a formation than the training ground: the game warns.
            var warning = screen["GUI/Utils/160_WIN_SelectNormalNSYS_WARNING_NOCMDSTATE_LOWLEVEL"];
            Assert.True(GameSession.Shows(warning, "A commander level is low. Go anyway?"));
            screen = s.Screen(GameSession.Click(warning, "Button", 0, "Select"), "wait 5");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_COMPETITION_ATTACK owner=1001 17=2810 18=1", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/PVPUI/5321_WIN_PVP_Result"], "Troops lost: 120"));

            // Reopened, the arena keeps Cade beaten, one challenge used and the streak, whose Spoils are taken.
            screen = s.Screen(GameSession.Click(screen["GUI/PVPUI/5321_WIN_PVP_Result"], "Button", 0, "Close"), "wait 2",
                GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"], "Button"), "wait 2");
            arena = screen["GUI/PVPUI/5325_WIN_Compete"];
            Assert.True(GameSession.Shows(arena, "4/10") && GameSession.Shows(arena, "Win"));
            screen = s.Screen(GameSession.Click(arena, "Button", 0, "Spoils"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_COMPETE_GAIN"], "Button", 0, "Select"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_COMPETITION_RESULT owner=1001", s.Log());
        }
    }

    // Job 9: a private dungeon (the level warning, then entered and left; back in its list, the lord's record and the
    // week's ranks) and a combi room made and started.
    [Fact]
    public void PrivateDungeonIsEnteredAndLeftAndCombiRoomIsMadeAndStarted()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            string combination = GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"], "Button", 0, "Combination");
            screen = s.Screen(combination, "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/UIDungeon/5522_WIN_DungeonMode"], "Button", 0, "Private"), "wait 1");
            Assert.Contains("game: CMSG_SSAPPR_SOLO_REQUEST owner=1001", s.Log());
            var dungeons = screen["GUI/UIDungeon/5523_WIN_PrivateDungeon"];
            screen = s.Screen(GameSession.Click(dungeons, "Label", 0, "Bandit Hideout"), GameSession.Click(dungeons, "Button", 0, "Start"), "wait 1");
            // The hideout is for lords up to level 1: the game warns before entering.
            var warning = screen["GUI/Utils/160_WIN_SelectNormalDSYS_DUNGEON_RECORD_WARNING"];
            screen = s.Screen(GameSession.Click(warning, "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: CMSG_SSAPPR_SOLO_RESERVATION owner=1001 0=701", s.Log());
            screen = s.Screen(GameSession.Click(screen["GUI/HUDDungeon/5531_WIN_Operation"], "Button", 0, "Out"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalDSYS_INDUNGEON_OUT"], "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: DunRewardExitReqReq_Res owner=1001", s.Log());
            Assert.DoesNotContain("GUI/HUDDungeon/5531_WIN_Operation", screen.Keys);
            // Back in the private dungeons, the hideout chosen: the lord's record of it (best 01:19.75, the week's
            // 01:23.50); on Dun Rank the week's ranks, the lord second, and his rank's box the second's.
            screen = s.Screen(combination, "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/UIDungeon/5522_WIN_DungeonMode"], "Button", 0, "Private"), "wait 1");
            dungeons = s.Screen(GameSession.Click(screen["GUI/UIDungeon/5523_WIN_PrivateDungeon"], "Label", 0, "Bandit Hideout"), "wait 1")["GUI/UIDungeon/5523_WIN_PrivateDungeon"];
            Assert.True(GameSession.Shows(dungeons, "01 : 19 . 75") && GameSession.Shows(dungeons, "01 : 23 . 50"), string.Join("\n", dungeons));
            // The pointer on the rewards "?": the hideout's rewards (5341).
            var rewards = s.Screen("move 322 192", "wait 1")["GUI/ToolTips/5341_TLT_DunCompensationInfo"];
            Assert.True(GameSession.Shows(rewards, "Bandit Hideout ( rewards)"), string.Join("\n", rewards));
            // Its first row: the gem item (Item 60019), its icon and name.
            Assert.True(GameSession.Shows(rewards, "Item_60019") && GameSession.Shows(rewards, "Gem"), string.Join("\n", rewards));
            dungeons = s.Screen(GameSession.Click(dungeons, "Toggle", 0, "Dun Rank"), "wait 1")["GUI/UIDungeon/5523_WIN_PrivateDungeon"];
            int lord = dungeons.FindIndex(i => i.EndsWith("] Aldric"));
            Assert.True(lord > 0 && dungeons[lord - 1].EndsWith("] 2") && dungeons[lord + 2].EndsWith("] 01:23.50") && GameSession.Shows(dungeons, "solodungeon_Ranking_02"), string.Join("\n", dungeons));
            screen = s.Screen(GameSession.Click(dungeons, "Button", 0, "End"), "wait 1");

            // A combi room: the old mine chosen (its time limit, players and best drop's grade shown) and the room
            // named, made, entered and started.
            screen = s.Screen(combination, "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/UIDungeon/5522_WIN_DungeonMode"], "Button", 0, "Normal"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/UIDungeon/5524_WIN_CombiWaitingRoom"], "Button", 0, "Create"), "wait 1");
            var create = s.Screen(GameSession.Click(screen["GUI/UIDungeon/5525_WIN_CombiCreateRoom"], "Label", 0, "Old Mine"), "wait 1")["GUI/UIDungeon/5525_WIN_CombiCreateRoom"];
            Assert.True(GameSession.Shows(create, "1,800") && GameSession.Shows(create, "4") && GameSession.Shows(create, "[Quality]"), string.Join("\n", create));
            screen = s.Screen(GameSession.Click(create, "TextField", 1), "type s raid", GameSession.Click(create, "Button", 0, "Create"), "wait 2");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_MAIN_COMMANDER_DUNGEON 702 0 0 0 0 \"", s.Log());
            var room = screen["GUI/UIDungeon/5526_WIN_CombiJoinRoom"];
            Assert.True(GameSession.Shows(room, "00800"));
            screen = s.Screen(GameSession.Click(room, "Button", 1, "Start"), "wait 3");   // the second: the first is Multi Start
            Assert.Contains("game: CMD_START_DUN_VOTE owner=1001", s.Log());
            Assert.Contains("GUI/HUDDungeon/5531_WIN_Operation", screen.Keys);
        }
    }

    // Job 9: another's combi room: Cade's room chosen in the list and joined; his room opens with its name.
    [Fact]
    public void AnothersCombiRoomIsChosenAndJoined()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"], "Button", 0, "Combination"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/UIDungeon/5522_WIN_DungeonMode"], "Button", 0, "Normal"), "wait 1");
            var rooms = screen["GUI/UIDungeon/5524_WIN_CombiWaitingRoom"];
            Assert.True(GameSession.Shows(rooms, "Cade"));
            screen = s.Screen(GameSession.Click(rooms, "Label", 0, "Old mine, all welcome"), "wait 1", GameSession.Click(rooms, "Button", 0, "Join"), "wait 2");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_JOIN_DUNGEON 10801 0 0 0 0", s.Log());
            var room = screen["GUI/UIDungeon/5526_WIN_CombiJoinRoom"];
            Assert.True(GameSession.Shows(room, "00801") && GameSession.Shows(room, "Old mine, all welcome"));
            Assert.DoesNotContain("GUI/UIDungeon/5524_WIN_CombiWaitingRoom", screen.Keys);
            // "/p " in the room: the line goes out on the room's dungeon channel and comes back on the chat.
            string chat = GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"], "Button", 0, "Chat");
            screen = s.Screen(chat, "wait 0.3", "type /p in the mine", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG 10801 0 0 0 0 \"{AID 1001}[Aldric] in the mine\"", s.Log());
            Assert.Contains(screen["GUI/CompulsoryGUI/ChattingUI/5101_WIN_ChatingOutput"], i => i.EndsWith("] [Aldric] in the mine"));
        }
    }

    // Job 8: auto battle: the bandit hideout chosen in the private dungeons, its elite runs set to the most
    // (Max: 3), asked for; the runs and the time left shown while it goes on; then stopped (confirmed) and
    // its window closed.
    [Fact]
    public void AutoBattleIsSetForADungeonAndStopped()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = PrivateDungeons(s, screen);
            var dungeons = screen["GUI/UIDungeon/5523_WIN_PrivateDungeon"];
            screen = s.Screen(GameSession.Click(dungeons, "Label", 0, "Bandit Hideout"), GameSession.Click(dungeons, "Button", 0, "Auto Battle"), "wait 1");
            var auto = screen["GUI/PVPUI/5283_WIN_AutoBattle"];
            screen = s.Screen(GameSession.Click(auto, "Button", 0, "Max"), "wait 1", GameSession.Click(auto, "Button", 0, "Confirm"), "wait 2");
            Assert.Contains("game: REQ_GAME_AUTO_BATTLE owner=1001 17=2 18=3 19=701", s.Log());
            var running = screen["GUI/PVPUI/5284_WIN_AutoBattleSimulation"];
            Assert.True(GameSession.Shows(running, "Runs left : 3"));
            // Its first line, built in 64 characters at most (GUIManager_Script.cs), names the dungeon and its state.
            Assert.Contains(running, i => i.StartsWith("Label [") && i.Contains("] Bandit Hideout<size=") && i.EndsWith(" running</color></size>"));
            // The time left counts down from the runs' five minutes each (3 runs: 00:15:00).
            Assert.Contains(running, i => i.StartsWith("Label [") && i.Contains("] Time left : 00:14:"));
            screen = s.Screen(GameSession.Click(running, "Button", 0, "Close"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_AUTOBATTLE_STOP"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: REQ_GAME_AUTO_BATTLE_END owner=1001", s.Log());
            Assert.DoesNotContain("GUI/PVPUI/5284_WIN_AutoBattleSimulation", screen.Keys);
        }
    }

    // Job 9: the scenario mode: from the scenario map's mode button, the hero tab of nation 100 (nation 150)
    // chosen; the server makes it the nation in play, the map is entered again and its button shows the hero mode.
    [Fact]
    public void ScenarioModeSwitchesToTheHeroNation()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud], "Button", 0, "To War"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode"], "Button", 0, "Scenario Normal"), "wait 1");
            var mode = screen["GUI/PVPUI/5297_WIN_ScenarioModeUI"];
            Assert.Contains(mode, i => i.StartsWith("Toggle [") && i.EndsWith("] Normal [on]"));
            screen = s.Screen(GameSession.Click(mode, "Toggle", 0, "Hero"), "wait 3");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_SELECT_NATION owner=1001 17=150", s.Log());
            Assert.Contains(screen["GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode"], i => i.StartsWith("Button [") && i.EndsWith("] Scenario Hero"));
        }
    }

    // Job 10: the farms on the local map, open to a lord whose main building is at level 12 (the farmer
    // account): the farm page of his province, his farm (LocalEstate_Farm slot 0: 120, 400) given up, then his
    // troops sent to the free farm (the game first warns that the training ground lags the castle).
    [Fact]
    public void FarmIsGivenUpAndOccupiedAgain()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("farmer", "frm123");
            screen = s.Screen(GameSession.Click(screen[Hud], "Button", 0, "Farms"), "wait 2");
            Assert.Contains("game: 88 owner=1017 17=5 18=2 19=1", s.Log());
            Assert.Contains(screen["GUI/UIMovement/5295_WIN_ResourceMovement"], i => i.EndsWith("] Grain [on]"));
            const string Farm = "GUI/NaturalResources/5220_WIN_NaturalResources";
            screen = s.Screen("click 120 400", "wait 1");
            Assert.True(GameSession.Shows(screen[Farm], "Aldric") && GameSession.Shows(screen[Farm], "30"));
            screen = s.Screen(GameSession.Click(screen[Farm], "Button", 0, "Abandon"), "wait 2", "click 120 400", "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_AGENT_RELEASE owner=1017 17=2 18=1", s.Log());
            Assert.False(GameSession.Shows(screen[Farm], "Aldric"));
            screen = s.Screen(GameSession.Click(screen[Farm], "Button", 0, "Occupy"), "wait 1");
            var warning = screen["GUI/Utils/160_WIN_SelectNormalNSYS_WARNING_NOCMDSTATE_LOWLEVEL"];
            screen = s.Screen(GameSession.Click(warning, "Button", 0, "Select"), "wait 2", "click 120 400", "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_AGENT_ARRANGE owner=1017 17=2 18=1 19=0 20=5", s.Log());
            Assert.True(GameSession.Shows(screen[Farm], "Aldric"));
            // The Iron tab, then Grain again: the province's grain page is asked for anew.
            var tabs = screen["GUI/UIMovement/5295_WIN_ResourceMovement"];
            s.Screen(GameSession.Click(tabs, "Toggle", 0, "Iron"), "wait 2", GameSession.Click(tabs, "Toggle", 0, "Grain"), "wait 2");
            Assert.Contains("game: 88 owner=1017 17=5 18=2 19=0", s.Log());
        }
    }

    // Job 9: the guild's dungeon and raid from its hideout (the gate keeper, then Guild Agit): the dungeon
    // building (GaBldgList 4: 680, 470) opens 5510 with the building's level and force, its ranking tab
    // asks the server, repeated hunting is refused without the VIP buff; the raid altar
    // (GaBldgList 10: 820, 500) asks for the raids and 5518 lists the one the lord called; the hideout
    // HUD's Call Raid (6013) sends its request.
    [Fact]
    public void TheHideoutOpensTheGuildDungeonAndTheRaid()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen("click 653 237", "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5598_WIN_EnterGuild"], "Button", 0, "Guild Agit"), "wait 3");
            screen = s.Screen("click 680 470", "wait 2");
            Assert.Contains("game: 432 owner=1001 17=3 18=0", s.Log());
            var dungeon = screen["GUI/UIGuildAgit/5510_WIN_GuildDungeon"];
            Assert.True(GameSession.Shows(dungeon, "Lv 2") && GameSession.Shows(dungeon, "1,500"));
            // Tab 02 lists the members by their floor, tab 03 the ranking's lords and the lord's own rank.
            screen = s.Screen(GameSession.Click(dungeon, "Toggle", 0, "02"), "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgit/5510_WIN_GuildDungeon"], "Gawain") && GameSession.Shows(screen["GUI/UIGuildAgit/5510_WIN_GuildDungeon"], "3,100"));
            Assert.DoesNotContain("LOOK_AROUND", s.Log());
            screen = s.Screen(GameSession.Click(dungeon, "Toggle", 0, "03"), "wait 1");
            Assert.Contains("game: PKCMDID_GD_RANKLIST owner=1001", s.Log());
            dungeon = screen["GUI/UIGuildAgit/5510_WIN_GuildDungeon"];
            Assert.Contains(dungeon, i => i.EndsWith("] 03 [on]"));
            Assert.True(GameSession.Shows(dungeon, "Bors") && GameSession.Shows(dungeon, "My rank: 2"));
            // Every ranked lord's guild cell (the column under its "Guild" head) is named: Bors' Knights, the Lions.
            Assert.Equal(new[] { "Knights", "Lions", "Lions" }, dungeon.Where(i => i.StartsWith("Label [586 ")).Skip(1).Select(i => i.Substring(i.IndexOf(']') + 1).Trim()));
            // Repeated hunting (the first button) needs the VIP buff, which the lord lacks.
            screen = s.Screen(GameSession.Click(dungeon, "Button", 0), "wait 1");
            var refusal = screen.Single(w => w.Key.StartsWith("GUI/Utils/140_WIN_ConfirmNormalNSYS_RAID_CON_BATTLE_ERROR")).Value;
            Assert.True(GameSession.Shows(refusal, "The raid battle could not continue."));
            screen = s.Screen(GameSession.Click(refusal, "Button"), "wait 1");
            screen = s.Screen(GameSession.Click(dungeon, "Button", 0, "End"), "click 820 500", "wait 2");
            Assert.Contains("game: serialized 5000 1 bytes 0C", s.Log());
            Assert.DoesNotContain("GUI/UIGuildAgit/5510_WIN_GuildDungeon", screen.Keys);
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgit/5518_WIN_RaidRank"], "Called by: Aldric"));
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgit/5518_WIN_RaidRank"], "13,000"));     // Gawain's damage on the raid
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/6013_WIN_CallRaid"], "Button", 0, "Call Raid"), "wait 1");
            Assert.Contains("game: serialized 1385 0 bytes", s.Log());
        }
    }

    // Job 9: the guild dungeon's ranking tab (5510, tab 03) of a lord who holds its first place (warrior, the
    // ranking's first record) names his rank 1.
    [Fact]
    public void TheGuildDungeonsFirstPlaceShowsRankOne()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("warrior", "war123");
            screen = s.Screen("click 653 237", "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5598_WIN_EnterGuild"], "Button", 0, "Guild Agit"), "wait 3");
            screen = s.Screen("click 680 470", "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5510_WIN_GuildDungeon"], "Toggle", 0, "03"), "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgit/5510_WIN_GuildDungeon"], "My rank: 1"), string.Join("\n", screen["GUI/UIGuildAgit/5510_WIN_GuildDungeon"]));
        }
    }

    // Job 9: a floor of the guild dungeon fought: the hideout's dungeon building opens 5510 on the lord's
    // floor group (Ember Halls), the second floor, fought already, takes no battle, the fourth floor is past
    // his reach (what it needs is shown instead of its troop), the third (troop position 35003) is chosen and
    // Battle fights it: both sides on the field, then the result.
    [Fact]
    public void GuildDungeonFloorIsChosenAndFought()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen("click 653 237", "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5598_WIN_EnterGuild"], "Button", 0, "Guild Agit"), "wait 3");
            screen = s.Screen("click 680 470", "wait 2");
            const string Dungeon = "GUI/UIGuildAgit/5510_WIN_GuildDungeon";
            Assert.True(GameSession.Shows(screen[Dungeon], "Ember Halls") && GameSession.Shows(screen[Dungeon], "Ember Throne"));
            // A floor's cell by its number (the labels of the floor list show the floors reached; the fourth is the cell after the third).
            System.Func<string, int, string> floor = (n, after) => GameSession.Click(screen[Dungeon].Where(i => i.StartsWith("Label [")).SkipWhile(i => !i.EndsWith("] " + n)).Skip(after).Take(1).ToList(), "Label");
            screen = s.Screen(floor("2", 0), "wait 1");
            Assert.True(GameSession.Shows(screen[Dungeon], "Ember Hall"));
            // The second floor is fought already (its use count at its TPOS_MAX_BATTLE): Battle fights nothing.
            screen = s.Screen(GameSession.Click(screen[Dungeon], "Button", 0, "Battle"), "wait 1");
            Assert.DoesNotContain("PACKET_CG_WARMARRY_FROM_SENARIO", s.Log());
            screen = s.Screen(floor("3", 1), "wait 1");
            Assert.True(GameSession.Shows(screen[Dungeon], "(Unlock needs: Ember Throne Achieved)"));
            Assert.DoesNotContain(screen[Dungeon], i => i.StartsWith("Button [") && i.EndsWith("] Battle"));
            screen = s.Screen(floor("3", 0), "wait 1");
            Assert.True(GameSession.Shows(screen[Dungeon], "Attempts : 1/1"));      // its battles left (22203), not its nation, of its most (TPOS_MAX_BATTLE)
            screen = s.Screen(GameSession.Click(screen[Dungeon], "Button", 0, "Battle"), "wait 1");
            Assert.Contains("game: PACKET_CG_WARMARRY_FROM_SENARIO owner=1001 17=3002 18=35003", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd90001"], "1,000 / 1,000"));
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy2002"], "3,000 / 3,000"));
            screen = s.Screen("wait 6");
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result"], "Silver : 80"));
        }
    }

    // Job 9: a fight inside the private dungeon: in the bandit hideout (its troops drawn by the dungeon's
    // refresh, a few seconds in), the hideout's guards (standing at 500, 400) clicked: 5538 shows them; Attack
    // first walks the lord's troop (at 200, 400) to them, then asks for the attack; the battle with both
    // sides, then the hideout again with the battle's result.
    [Fact]
    public void PrivateDungeonGuardsAreClickedAndAttacked()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = PrivateDungeons(s, screen);
            var dungeons = screen["GUI/UIDungeon/5523_WIN_PrivateDungeon"];
            screen = s.Screen(GameSession.Click(dungeons, "Label", 0, "Bandit Hideout"), GameSession.Click(dungeons, "Button", 0, "Start"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalDSYS_DUNGEON_RECORD_WARNING"], "Button", 0, "Select"), "wait 6");
            screen = s.Screen("click 500 400", "wait 1");
            var guards = screen["GUI/HUDDungeon/5538_WIN_DunEnemyInfo"];
            Assert.True(GameSession.Shows(guards, "Hideout Guards") && GameSession.Shows(guards, "Lv. 2") && GameSession.Shows(guards, "80 / 100"));
            screen = s.Screen(GameSession.Click(guards, "Button", 0, "Attack"), "wait 2");
            Assert.Contains("game: REQ_SERVER_PKT_CHARACTER_MOVE owner=1001 17=500 18=400", s.Log());
            Assert.Contains("game: PACKETCOMMAND_TRYATTACK_REQ owner=1001 17=61 18=500 19=400 20=500 21=400", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd90001"], "1,000 / 1,000"));
            Assert.Contains(screen["GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy2002"], i => i.EndsWith(" / 3,000"));
            screen = s.Screen("wait 6");
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result"], "Silver : 80"));
            Assert.Contains("GUI/HUDDungeon/5531_WIN_Operation", screen.Keys);
        }
    }

    // Job 8: the guild war's field (warrior): the other guild's base guards (standing at 800, 220) clicked open
    // 5162, whose Attack, open to foes not in a battle (their troop object's state), walks the lord up and attacks.
    // Its Apply orders the same: both given, the lord fights one battle, and the field's HUD is there after it.
    [Fact]
    public void GuildWarGuardsAreAttacked()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("warrior", "war123");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5117_WIN_GuildWar"], "Button", 0, "G War"), "wait 6", "click 800 215", "wait 1");
            var select = screen["GUI/HUDGWar/5162_WIN_SelectInfo"];
            screen = s.Screen(GameSession.Click(select, "Button", 0, "Apply"), "wait 2", GameSession.Click(select, "Button", 0, "Attack"), "wait 10");
            Assert.Contains("game: PACKETCOMMAND_TRYATTACK_REQ owner=1082 17=63", s.Log());
            Assert.Single(s.Log().Split('\n'), l => l.StartsWith("game: SKILL_ANI_COMPLETE"));
            Assert.Contains("GUI/HUDGWar/5160_WIN_GWarMainInfo", screen.Keys);
        }
    }

    // Jobs 8-9: the clocks of the dungeons' HUDs count: the private dungeon's time (5441) up from the run's
    // start, the guild war's time left (5160) down from the war's state (30:00 at its start). Jobs 10, 12:
    // 5160's gauges and their labels show each team's guild's war score (Lions 3,200, Knights 2,500).
    [Fact]
    public void DungeonClocksCount()
    {
        System.Func<Dictionary<string, List<string>>, string, string> clock = (screen, window) => screen[window].First(i => i.StartsWith("Label [")).Split("] ")[1];
        using (var s = new GameSession())
        {
            var screen = PrivateDungeons(s, s.Enter());
            var dungeons = screen["GUI/UIDungeon/5523_WIN_PrivateDungeon"];
            screen = s.Screen(GameSession.Click(dungeons, "Label", 0, "Bandit Hideout"), GameSession.Click(dungeons, "Button", 0, "Start"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalDSYS_DUNGEON_RECORD_WARNING"], "Button", 0, "Select"), "wait 2");
            string first = clock(screen, "GUI/HUDDungeon/5441_WIN_DunTime"), next = clock(s.Screen("wait 2"), "GUI/HUDDungeon/5441_WIN_DunTime");
            Assert.True(string.CompareOrdinal(first, "00:00.00") > 0 && string.CompareOrdinal(first, "01:00.00") < 0 && string.CompareOrdinal(next, first) > 0, first + " then " + next);
        }
        using (var s = new GameSession())
        {
            var screen = s.Enter("warrior", "war123");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5117_WIN_GuildWar"], "Button", 0, "G War"), "wait 2");
            string first = clock(screen, "GUI/HUDGWar/5160_WIN_GWarMainInfo"), next = clock(s.Screen("wait 2"), "GUI/HUDGWar/5160_WIN_GWarMainInfo");
            Assert.True(string.CompareOrdinal(first, "29:00") > 0 && string.CompareOrdinal(first, "30:00") <= 0 && string.CompareOrdinal(next, first) < 0, first + " then " + next);
            var war = screen["GUI/HUDGWar/5160_WIN_GWarMainInfo"];
            Assert.True(GameSession.Shows(war, "3,200 / 500,000") && GameSession.Shows(war, "3,200/500,000"), string.Join("\n", war));
            Assert.True(GameSession.Shows(war, "2,500 / 500,000") && GameSession.Shows(war, "2,500/500,000"), string.Join("\n", war));
            // Job 12: Bors' troop clicked opens 5162 on him, with his leading commander's portrait; so does Gawain's (at 160, 300).
            var info = s.Screen("click 860 160", "wait 1")["GUI/HUDGWar/5162_WIN_SelectInfo"];
            Assert.True(GameSession.Shows(info, "Soldier") && GameSession.Shows(info, "Bors") && GameSession.Shows(info, "CMD_1001_MR"), string.Join("\n", info));
            info = s.Screen("click 160 300", "wait 1")["GUI/HUDGWar/5162_WIN_SelectInfo"];
            Assert.True(GameSession.Shows(info, "Gawain") && GameSession.Shows(info, "CMD_1005_MR"), string.Join("\n", info));
            // Jobs 10-11: GWar Rank opens each team's players, highest war points first, the panels side by side.
            screen = s.Screen(GameSession.Click(screen["GUI/HUDGWar/5161_WIN_Guide"], "Button", 0, "GWar Rank"), "wait 1");
            List<string> left = screen["GUI/UIGuild/5581_WIN_GWarLeftResultInfo"], right = screen["GUI/UIGuild/5582_WIN_GWarRightResultInfo"];
            Assert.True(left.FindIndex(i => i.EndsWith("] 1. Gawain  1,800")) + 1 == left.FindIndex(i => i.EndsWith("] 2. Aldric  1,400")) && GameSession.Shows(right, "1. Bors  2,100"), string.Join("\n", left.Concat(right)));
            Assert.True(left[0].StartsWith("Group [90 269 484 ") && right[0].StartsWith("Group [590 269 484 "), left[0] + " / " + right[0]);
        }
    }

    // Job 10: the lord's city moved on the world map (planet level 25, within province 1's level band, past
    // 20); province 1, now the city's province, then offers no move: pressed again, nothing is sent.
    [Fact]
    public void LordsCityIsMovedToAProvinceOfHisLevelBand()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("mover", "mov123");
            screen = s.Screen(GameSession.Click(screen[Hud], "Button", 0, "World"), "wait 1", "click 260 240", "wait 1");
            var city = screen["GUI/UIArea/5281_WIN_WorldCity"];
            Assert.True(GameSession.Shows(city, "1 Lv"));
            Assert.Contains(city, i => i.StartsWith("Box ["));      // the offered move, highlighted
            screen = s.Screen(GameSession.Click(city, "Button", 0, "Move City"), "wait 1");
            Assert.DoesNotContain("GUI/UIArea/5281_WIN_WorldCity", screen.Keys);
            screen = s.Screen("click 260 240", "wait 1");
            city = screen["GUI/UIArea/5281_WIN_WorldCity"];
            Assert.DoesNotContain(city, i => i.StartsWith("Box ["));
            s.Screen(GameSession.Click(city, "Button", 0, "Move City"), "wait 1");
            Assert.Single(s.Log().Split('\n'), l => l.Contains("game: PCOMMANDID_CG_REQUEST_CAPITALTELEPORT owner=1081 17=1"));
        }
    }
}

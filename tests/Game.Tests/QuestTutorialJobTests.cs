using System.Collections.Generic;
using System.Linq;
using Xunit;

// Jobs 17 and 18 from the start: the missions and achievements of the lord "tester" (players/lord.txt), a main
// mission that cannot be given up ("quester", players/quester.txt), the lottery
// mission of "lotto" (players/lottery.txt), and the tutorial a new lord ("newbie") meets on the first entry: its
// opening, its scenario battle, the tips window; the guide (6003) of "tester".
public class QuestTutorialJobTests
{
    const string Top = "GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top";

    [Fact]
    public void MissionsAreAcceptedAndTakenAndAnAchievementsRewardIsClaimed()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            // Mission 1 (the castle at level 2) holds already: the game completes and finishes it by itself; the
            // next mission of the shop (2) is then offered on the map.
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_COMPLETE_QUEST owner=1001 17=1", s.Log());
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_FINISH_QUEST owner=1001 17=1", s.Log());
            Assert.Contains(screen[Top], i => i.EndsWith("] [Missions]2/3"));

            screen = s.Screen(GameSession.Click(screen[Top], "Button", 0, "Missions"), "wait 1");
            var list = screen["GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft"];
            Assert.Contains("Achieved", Texts(list, "Arm Your Commanders"));
            Assert.Contains("In progress", Texts(list, "A Mighty Fortress"));

            // Both achieved missions at once: one finish request each, and the list keeps the one in progress.
            screen = s.Screen(GameSession.Click(list, "Button", 0, "Take all"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_FINISH_QUEST owner=1001 17=3", s.Log());
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_FINISH_QUEST owner=1001 17=4", s.Log());
            list = screen["GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft"];
            Assert.DoesNotContain(list, i => i.EndsWith("] Arm Your Commanders"));
            Assert.Contains(list, i => i.EndsWith("] A Mighty Fortress"));
            Assert.Contains(screen[Top], i => i.EndsWith("] [Missions]0/1"));

            // The shop's mission offered on the map, accepted: the shop stands at level 8, so the game's mission check
            // (once a second) completes and finishes it by itself.
            var offer = screen["GUI/CompulsoryGUI/BattleTalkBalloonUI/5486_WIN_Scenario_Castle_Dialog2"];
            Assert.Contains(offer, i => i.EndsWith("] Open for Business"));
            screen = s.Screen(GameSession.Click(offer, "Button", 0, "Mission"), "wait 1");
            var mission = screen["GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight"];
            Assert.Contains(mission, i => i.EndsWith("Raise the shop to level 2."));
            screen = s.Screen(GameSession.Click(mission, "Button", 0, "Accept"), "wait 1.5");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_ACCEPT_QUEST owner=1001 17=2", s.Log());
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_COMPLETE_QUEST owner=1001 17=2", s.Log());
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_FINISH_QUEST owner=1001 17=2", s.Log());

            // The achievements: "Armourer" achieved, its reward taken, then marked received.
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5156_WIN_AchieveCompen"], "Button"), "wait 1");
            var achievements = screen["GUI/CompulsoryGUI/QuestUI/5592_WIN_AchieveCompenUI"];
            Assert.Contains("Ready", Texts(achievements, "Armourer"));
            Assert.True(GameSession.Shows(achievements, "Swordsmith") && GameSession.Shows(achievements, "Achievements V [off]"));
            screen = s.Screen(GameSession.Click(achievements, "Button", 0, "Take reward"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_FINISH_QUEST owner=1001 17=153", s.Log());
            Assert.Contains("Received", Texts(screen["GUI/CompulsoryGUI/QuestUI/5592_WIN_AchieveCompenUI"], "Armourer"));
        }
    }

    [Fact]
    public void AMainMissionCannotBeGivenUp()
    {
        using (var s = new GameSession())
        {
            // The lord "quester" (players/quester.txt): his castle at level 1 keeps the main mission 1 in progress.
            var screen = s.Enter("quester", "qst123");
            screen = s.Screen(GameSession.Click(screen[Top], "Button", 0, "Missions"), "wait 1");
            var list = screen["GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft"];
            Assert.Contains("[Main]", Texts(list, "A Stronger Castle"));
            screen = s.Screen(GameSession.Click(list, "Label", 0, "A Stronger Castle"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight"], "Button", 0, "Give Up"), "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/Utils/140_WIN_ConfirmNormalQSYS_QUESTING_DELETE_WARNING"], "A main mission cannot be given up."));
        }
    }

    [Fact]
    public void TheLotteryFigureOfACastleAboveLevel35OpensTheLotteryMissionAndADrawCountsIn()
    {
        using (var s = new GameSession())
        {
            // The lord "lotto" (players/lottery.txt): his figure stands left of the city's centre (-22.49, -0.9).
            s.Enter("lotto", "lot123");
            var screen = s.Screen("click 495 363", "wait 1");
            Assert.Contains("game: serialized 1350", s.Log());
            var lottery = screen["GUI/CompulsoryGUI/HUDMainUI/5801_WIN_LotteryMission"];
            Assert.True(GameSession.Shows(lottery, " 2/10") && GameSession.Shows(lottery, " 2/5"));

            // A free draw (two of five made today): one more rare mission, one more draw.
            screen = s.Screen(GameSession.Click(lottery, "Button", 0, "Price"), "wait 1");
            Assert.Contains("game: serialized 1405 1 bytes 00", s.Log());
            lottery = screen["GUI/CompulsoryGUI/HUDMainUI/5801_WIN_LotteryMission"];
            Assert.True(GameSession.Shows(lottery, " 3/10") && GameSession.Shows(lottery, " 3/5"));
        }
    }

    [Fact]
    public void ANewLordsFirstEntryPlaysTheOpeningWhichIsSkippedThenTheTipsAreRead()
    {
        using (var s = new GameSession())
        {
            var screen = s.Title();
            screen = s.Screen(GameSession.LogIn(screen, "newbie", "new123"));
            screen = s.Screen(GameSession.ChooseServer(screen));
            screen = s.Screen(GameSession.Click(screen["StartView/Prefabs/5151_WIN_NameGeneration"], "Button", 0, "Random name"), "wait 5");

            // Phase 0: the opening's messages one after the other, each moved on with its button.
            var message = screen["GUI/CompulsoryGUI/TutorialUI/5461_WIN_TutorialScenarioSCSYS_Opening1"];
            Assert.Contains(message, i => i.EndsWith("] Long ago, the realm was split between three countries."));
            string next = GameSession.Click(message, "Button");
            screen = s.Screen(next, "wait 0.5", next, "wait 0.5", next, "wait 0.5");
            Assert.Contains(screen["GUI/CompulsoryGUI/TutorialUI/5460_WIN_TutorialTSYS_TPhase0_Opening1"], i => i.EndsWith("] My lord, the border is burning. We must act."));
            screen = s.Screen(Enumerable.Repeat(new[] { next, "wait 0.5" }, 7).SelectMany(c => c).ToArray());

            // Its last step offers to skip the scenario: the server takes it as played.
            Assert.DoesNotContain(screen.Keys, k => k.Contains("5460_WIN_Tutorial"));
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/TutorialUI/5462_WIN_ScenarioSkip"], "Button"), "wait 1");
            Assert.Contains("game: PCMDID_SKIP_SCENARIO owner=1002", s.Log());
            Assert.DoesNotContain("GUI/CompulsoryGUI/TutorialUI/5462_WIN_ScenarioSkip", screen.Keys);

            // The tips, a tab at a time.
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5146_WIN_TutorialTip"], "Button"), "wait 1");
            var tips = screen["GUI/CompulsoryGUI_Kor/TutorialUI/5147_WIN_TutorialTipUI"];
            Assert.Contains(tips, i => i.EndsWith("] Upgrade the castle first: each level opens new buildings and menus."));
            screen = s.Screen(GameSession.Click(tips, "Toggle", 0, "Battle"), "wait 0.5");
            tips = screen["GUI/CompulsoryGUI_Kor/TutorialUI/5147_WIN_TutorialTipUI"];
            Assert.Contains(tips, i => i.EndsWith("] Click an enemy troop on the map to attack it; win to take its place."));
            Assert.DoesNotContain(tips, i => i.EndsWith("] Upgrade the castle first: each level opens new buildings and menus."));
        }
    }

    [Fact]
    public void ANewLordWhoGoesToWarInsteadOfSkippingPlaysTheBattleTutorialAndItsVictory()
    {
        using (var s = new GameSession())
        {
            var screen = s.Title();
            screen = s.Screen(GameSession.LogIn(screen, "newbie", "new123"));
            screen = s.Screen(GameSession.ChooseServer(screen));
            screen = s.Screen(GameSession.Click(screen["StartView/Prefabs/5151_WIN_NameGeneration"], "Button", 0, "Random name"), "wait 5");
            string next = GameSession.Click(screen["GUI/CompulsoryGUI/TutorialUI/5461_WIN_TutorialScenarioSCSYS_Opening1"], "Button");
            s.Screen(Enumerable.Repeat(new[] { next, "wait 0.5" }, 10).SelectMany(c => c).ToArray());

            // The scenario's second bandits (600, 360 less the sprite margin) wait for the first to be beaten.
            const string Corps = "GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps";
            screen = s.Screen("click 600 324", "wait 1");
            Assert.True(GameSession.Shows(screen[Corps], "Bandit Scouts") && screen[Corps].Any(i => i.EndsWith(" first.") && !i.Contains("{C ")));
            screen = s.Screen(GameSession.Click(screen[Corps], "Button", 0, "Close"), "click 300 384", "wait 1");
            screen = s.Screen(GameSession.Click(screen[Corps], "Button", 0, "Orders"), "wait 6");
            Assert.Contains("game: PACKET_CG_WARMARRY_FROM_SENARIO owner=1002 17=100 18=1", s.Log());

            // The battle's tutorial: its message, the banner that leaves by itself, then the cursor showing where to click.
            var message = screen["GUI/CompulsoryGUI/TutorialUI/5460_WIN_TutorialTSYS_Quest_10302_Ing1"];
            Assert.True(GameSession.Shows(message, "Bandits block the road. Let us teach them a lesson, my lord."));
            screen = s.Screen(GameSession.Click(message, "Button"), "wait 1");
            Assert.Contains("GUI/GUI_Kor/SCN_Global/5471_WIN_TutorialBattle", screen.Keys);
            screen = s.Screen("wait 7");
            Assert.DoesNotContain("GUI/GUI_Kor/SCN_Global/5471_WIN_TutorialBattle", screen.Keys);
            Assert.Contains("GUI/CompulsoryGUI/UtilityUI/5467_WIN_Cursor1", screen.Keys);

            // The bandit chief struck with the first skill; the victory's tutorial phase follows the result.
            const string Enemy = "GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy2002";
            screen = s.Screen("wait 3", GameSession.Click(screen[Enemy], "Group", 1), "wait 1");
            screen = s.Screen(GameSession.Click(screen[Enemy], "Button", 0, "Skill"), "wait 7");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_USESKILL owner=1002 17=10031 18=2002", s.Log());
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result"], "Button", 0, "Cancel"), "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/TutorialUI/5460_WIN_TutorialTSYS_TPhase2_BattleWin1"], "Victory! The bandits flee."));
        }
    }

    [Fact]
    public void TheGuideCountsTodaysContentsAndKeepsItsRewardUntilTheDailyQuestsAreDone()
    {
        using (var s = new GameSession())
        {
            // The day's counts of players/lord.txt: duels left (one of eight made), dungeon clears left, contests, chaos attacks.
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen"], "Button", 0, "Guide"), "wait 1");
            var guide = screen["GUI/Utils/6003_WIN_Guide"];
            Assert.True(GameSession.Shows(guide, "7/8") && GameSession.Shows(guide, "3/5") && GameSession.Shows(guide, "3/12"));

            // The Rotation Week tab: the week's period (sent on entering) and the player's order, asked for and answered.
            screen = s.Screen(GameSession.Click(guide, "Toggle", 0, "Rotation Week"), "wait 1");
            var week = screen["GUI/Utils/6003_WIN_Guide"];
            Assert.Contains("game: CMT_GD_RANKALARM_ORDER", s.Log());
            Assert.True(GameSession.Shows(week, "12th") && week.Any(i => i.StartsWith("Label") && i.Contains(" ~ ")));
            screen = s.Screen(GameSession.Click(week, "Toggle", 0, "Daily"), "wait 1");
            guide = screen["GUI/Utils/6003_WIN_Guide"];

            // The daily reward (quest 280, the button after the four "Goto") before the daily quests are done.
            screen = s.Screen(GameSession.Click(guide, "Button", 4), "wait 1");
            var message = screen["GUI/Utils/140_WIN_ConfirmNormalSYS_DailyContents_NotYet"];
            Assert.True(GameSession.Shows(message, "Finish all daily quests first."));

            // A row's "Goto" leads to its contents: the dungeons' waiting room.
            screen = s.Screen(GameSession.Click(message, "Button"), GameSession.Click(guide, "Button", 0, "Dungeon Goto"), "wait 1");
            Assert.Contains("GUI/UIDungeon/5524_WIN_CombiWaitingRoom", screen.Keys);
        }
    }

    // The texts of the row (or cell) that holds the item whose text is given: the items drawn on its line.
    static List<string> Texts(List<string> items, string text)
    {
        var at = items.First(i => i.EndsWith("] " + text));
        string y = at.Split(' ')[2];
        int n = items.IndexOf(at);
        return items.Skip(n).Take(4).Concat(items.Where(i => i.Split(' ').Length > 2 && i.Split(' ')[2] == y))
            .Select(i => i.Substring(i.IndexOf(']') + 1).Trim()).ToList();
    }
}

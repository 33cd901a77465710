using System.Collections.Generic;
using System.Linq;
using Xunit;

// Jobs 17 and 18 from the start: the missions and achievements of the lord "tester" (players/lord.txt), and the
// tutorial a new lord ("newbie") meets on the first entry, with the tips window.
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

            // The shop's mission offered on the map, accepted: it joins the list.
            var offer = screen["GUI/CompulsoryGUI/BattleTalkBalloonUI/5486_WIN_Scenario_Castle_Dialog2"];
            Assert.Contains(offer, i => i.EndsWith("] Open for Business"));
            screen = s.Screen(GameSession.Click(offer, "Button", 0, "Mission"), "wait 1");
            var mission = screen["GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight"];
            Assert.Contains(mission, i => i.EndsWith("Raise the shop to level 2."));
            screen = s.Screen(GameSession.Click(mission, "Button", 0, "Accept"), "wait 0.5");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_ACCEPT_QUEST owner=1001 17=2", s.Log());
            Assert.Contains(screen["GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft"], i => i.EndsWith("] Open for Business"));

            // The achievements: "Armourer" achieved, its reward taken, then marked received.
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5156_WIN_AchieveCompen"], "Button"), "wait 1");
            var achievements = screen["GUI/CompulsoryGUI/QuestUI/5592_WIN_AchieveCompenUI"];
            Assert.Contains("Ready", Texts(achievements, "Armourer"));
            screen = s.Screen(GameSession.Click(achievements, "Button", 0, "Take reward"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_FINISH_QUEST owner=1001 17=153", s.Log());
            Assert.Contains("Received", Texts(screen["GUI/CompulsoryGUI/QuestUI/5592_WIN_AchieveCompenUI"], "Armourer"));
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

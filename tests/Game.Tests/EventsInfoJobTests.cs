using System.Collections.Generic;
using System.Linq;
using Xunit;

// Jobs 19-23 of the jobs table, each run from the start against the server stand-ins (GameSession): events and
// coupons, the web view, options and sound, player info and buffs, and the recommend request's waiting window.
public class EventsInfoJobTests
{
    const string Hud = "GUI/CompulsoryGUI/HUDMainUI/";

    // Job 19: the HUD's coupon button asks for the coupons not yet used; the coupon window (5609) opens and names
    // them. An empty code sends nothing; the code typed goes to the server, whose reward (100 gold) shows on the
    // HUD. The event button asks for the event's presents; once today's is taken, it is off.
    [Fact]
    public void ACouponTypedInTheCouponWindowIsSentAndItsRewardShows()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5133_WIN_MainDeco_Top"], "Button", 0, "Coupon"), "wait 1");
            Assert.Contains("game: gc_COUPONINVENTORY", s.Log());
            var unused = GameSession.Window(screen, "GUI/Utils/140_WIN_ConfirmNormal");
            Assert.Contains(unused, i => i.StartsWith("Label [") && i.Contains("STANDIN00001"));

            screen = s.Screen(GameSession.Click(unused, "Button"), "wait 1");
            var coupon = screen["StartView/Prefabs/5609_WIN_Coupon"];
            screen = s.Screen(GameSession.Click(coupon, "Button", 0), "wait 1");
            Assert.DoesNotContain("game: serialized 1406", s.Log());

            screen = s.Screen(GameSession.Click(coupon, "TextField"), "type STANDIN00001", GameSession.Click(coupon, "Button", 0), "wait 1");
            Assert.Contains("game: serialized 1406 13 bytes \"STANDIN00001\"", s.Log());
            Assert.Contains(screen[Hud + "5133_WIN_MainDeco_Top"], i => i.StartsWith("Label [") && i.EndsWith("] 600"));

            // Today's present taken (the server: none left), the event button is off: a second click sends nothing.
            var eventButton = GameSession.Click(screen[Hud + "5106_WIN_Event"], "Button");
            s.Screen(eventButton, "wait 1", eventButton, "wait 1");
            Assert.Single(s.Log().Split('\n'), l => l.StartsWith("game: PACKET_CG_EVENT_INFO owner=1001"));
        }
    }

    // Job 20: on the server list, "Change account" opens the web view's login page (a PC client has no web view
    // behind it: the panel logs the page it is asked for).
    [Fact]
    public void ChangeAccountOpensTheWebViewsLoginPage()
    {
        using (var s = new GameSession())
        {
            var screen = s.Title();
            screen = s.Screen(GameSession.LogIn(screen, "tester", "test123"));
            s.Screen(GameSession.Click(screen["StartView/Prefabs/5150_WIN_GServer_List"], "Button", 0, "Change account"), "wait 1");
            Assert.Contains("WWebView OpenWebView UniWeb_ReqLoginPage", s.Output);
        }
    }

    // Job 21: the options window shows the sound volumes the server keeps (80 and 60); the music set to 75 and
    // the effects switched off are sent on Apply, and the window opened again shows what the server answered.
    [Fact]
    public void OptionsSendTheSoundVolumesAndShowWhatTheServerKeeps()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            string option = GameSession.Click(screen[Hud + "5133_WIN_MainDeco_Top"], "Button", 0, "Option");
            screen = s.Screen(option, "wait 1");
            var options = screen[Hud + "5148_WIN_Option"];
            Assert.Contains("Slider [356 258 440 20] 80", options);
            Assert.Contains("Slider [356 334 440 20] 60", options);

            screen = s.Screen("click 686 268", GameSession.Click(options, "Toggle", 1), GameSession.Click(options, "Button", 0, "Apply"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_SET_PLAYER_AUDIO_LEVEL owner=1001 17=75 18=0", s.Log());

            screen = s.Screen(GameSession.Click(options, "Button", 0, "Close"), "wait 1", option, "wait 1");
            options = screen[Hud + "5148_WIN_Option"];
            Assert.Contains("Slider [356 258 440 20] 75", options);
            Assert.Contains("Slider [356 334 440 20] 0", options);
        }
    }

    // Job 22: the profile's button opens the detailed info with the lord's level, fame and gold; the item buff
    // shows its icon on the HUD and, in the buffs window, its name and time; the GM buff has its HUD icon.
    [Fact]
    public void ProfileAndBuffsShowThePlayersData()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            Assert.Contains(screen[Hud + "5104_WIN_PBuff8003"], i => i.StartsWith("Texture [") && i.EndsWith("] Buff_Item"));
            Assert.Contains(Hud + "5299_WIN_GMBuff", screen.Keys);

            screen = s.Screen(GameSession.Click(screen[Hud + "5107_WIN_Profile"], "Button"), "wait 1");
            var info = screen[Hud + "5108_WIN_DetailUserInfo"];
            Assert.Contains(info, i => i.EndsWith("] Level 30"));
            Assert.Contains(info, i => i.EndsWith("] Fame 300"));
            Assert.Contains(info, i => i.EndsWith("] Gold 500"));

            screen = s.Screen(GameSession.Click(info, "Button"), GameSession.Click(screen[Hud + "5143_WIN_PlayerBuff"], "Button"), "wait 1");
            var buffs = screen["GUI/PlayerBuffUI/5565_WIN_PlayerBuff"];
            Assert.Contains(buffs, i => i.EndsWith("] War Drum"));
            Assert.Contains(buffs, i => i.EndsWith("] 1 h"));
        }
    }

    // Jobs 19 and 23: naming a new lord, the player names the lord who recommended him; a name with a space is
    // refused in the window. The name typed goes to the server; on its message the game asks for its recommenders
    // and waits (the blocking window) until the list comes, then the recommend window shows one recommender.
    [Fact]
    public void TheRecommenderTypedAtTheNewLordIsSentAndTheRecommendWindowShowsTheList()
    {
        using (var s = new GameSession())
        {
            var screen = s.Title();
            screen = s.Screen(GameSession.LogIn(screen, "newbie", "new123"));
            screen = s.Screen(GameSession.ChooseServer(screen));
            screen = s.Screen(GameSession.Click(screen["StartView/Prefabs/5151_WIN_NameGeneration"], "Button", 0, "Recommend"), "wait 1");
            var name = screen["GUI/CompulsoryGUI/UtilityUI/5594_WIN_RecommendName"];

            screen = s.Screen(GameSession.Click(name, "TextField"), "type Cade Two", GameSession.Click(name, "Button", 0, "Confirm"), "wait 1");
            Assert.Contains("Label [412 358 320 20] Names may not contain spaces.", screen["GUI/CompulsoryGUI/UtilityUI/5594_WIN_RecommendName"]);
            Assert.DoesNotContain("PCOMMANDID_CG_REQUEST_COMMEND", s.Log());

            var retype = new[] { GameSession.Click(name, "TextField") }.Concat(Enumerable.Repeat("key Backspace", 8))
                .Concat(new[] { "type Cade", GameSession.Click(name, "Button", 0, "Confirm"), "wait 1" });
            screen = s.Screen(retype.ToArray());
            screen = s.Screen(GameSession.Click(GameSession.Window(screen, "GUI/Utils/160_WIN_SelectNormal"), "Button", 0), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_COMMEND 0 0 0 0 0 \"Cade\"", s.Log());

            var sent = GameSession.Window(screen, "GUI/Utils/140_WIN_ConfirmNormal");
            Assert.Contains(sent, i => i.EndsWith("] The recommendation was sent."));
            screen = s.Screen(GameSession.Click(sent, "Button"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_COMMAND_LIST", s.Log());
            Assert.DoesNotContain("GUI/Utils/5578_WIN_BlockingState", screen.Keys);
            Assert.Contains(screen["GUI/CompulsoryGUI/UtilityUI/5593_WIN_Recommend"], i => i.EndsWith("] 1men"));
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Xunit;

// Jobs 19-23 of the jobs table, each run from the start against the server stand-ins (GameSession): events and
// coupons, the event commander's card, support in a battle, the web view, options and sound kept across a restart,
// player info, buffs and badges, the recommend request's waiting window, a silver box's waiting gauge and its
// time-out, a reservation and an error report.
public class EventsInfoJobTests
{
    const string Hud = "GUI/CompulsoryGUI/HUDMainUI/";

    // Job 19: the HUD's coupon button asks for the coupons not yet used; the coupon window (5609) opens and names
    // them. An empty code sends nothing; the code typed goes to the server, whose reward (100 gold) shows on the
    // HUD. The event button asks for the event's presents; once today's is taken, it is off. The pointer over it
    // shows its tooltip (5335): the seven days' presents, the four days attended checked.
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
            var tip = s.Screen("move 400 500", eventButton.Replace("click", "move"))["GUI/CompulsoryGUI/TooltipUI/5335_TLT_EventInfo"];
            Assert.True(GameSession.Shows(tip, "Days attended: 4 day(s)") && GameSession.Shows(tip, "7 day(s)"));
            Assert.Equal(4, tip.Count(i => i.EndsWith("] check_on_2")));
        }
    }

    // Job 19: the stipend. The helper's lord holds the second public office (the first draws none): the collecting
    // window shows his stipend (the Stipend row of his level) and its Receive asks for it once; the server's silver
    // is told on the text board over the scene and in the chat, and the button is off for the day: a second click
    // sends nothing.
    [Fact]
    public void TodaysStipendIsReceivedOnce()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("helper", "hlp123");
            screen = s.Screen(GameSession.Click(screen[Hud + "5120_WIN_CoolLevy"], "Button", 0, "Taxes"), "wait 1");
            var collect = screen["GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect"];
            Assert.True(GameSession.Shows(collect, "5,500"));
            string receive = GameSession.Click(collect, "Button", 0, "Receive");
            string chat = GameSession.Click(screen[Hud + "5134_WIN_MainDeco_Bottom"], "Button", 0, "Chat");
            screen = s.Screen(receive, "wait 1");
            Assert.Contains("CCText (NormalDescBoard) Gained 5500 silver.", screen["texts in the scene"]);
            screen = s.Screen(receive, "wait 1", chat, "wait 0.3");
            Assert.Single(s.Log().Split('\n'), l => l.StartsWith("game: PCCOMMAND_CS_REQ_STIPEND_ASSESS_RETURN owner=1051"));
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/ChattingUI/5101_WIN_ChatingOutput"], "Gained 5500 silver."));
        }
    }

    // Job 19: advice. A battle's result in (the lord's castle between levels 6 and 59), the advice window slides in
    // a few seconds later; its Store button opens the store.
    [Fact]
    public void AdviceAfterABattleLeadsToTheStore()
    {
        using (var s = new GameSession())
        {
            const string enemy = "GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy2002";
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5133_WIN_MainDeco_Top"], "Button", 0, "To War"), "wait 1");
            screen = s.Screen("click 600 324", "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps"], "Button", 0, "Orders"), "wait 3");
            screen = s.Screen(GameSession.Click(screen[enemy], "Group", 1), "wait 1");
            screen = s.Screen(GameSession.Click(screen[enemy], "Button", 0, "Skill"), "wait 6", "wait 7");
            var advice = screen["GUI/CompulsoryGUI/PVPUI/5326_WIN_Advice"];
            Assert.True(GameSession.Shows(advice, "Automatic casting in 30 minutes."));
            screen = s.Screen(GameSession.Click(advice, "Button", 0, "Store"), "wait 1");
            Assert.DoesNotContain("GUI/CompulsoryGUI/PVPUI/5326_WIN_Advice", screen.Keys);
            Assert.Contains("GUI/CompulsoryGUI/StoreUI/5367_WIN_Store", screen.Keys);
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
    // the effects switched off are sent on Apply; the game quit and started again, the window shows what the
    // server kept.
    [Fact]
    public void OptionsSendTheSoundVolumesAndAreKeptAcrossARestart()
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

            s.Restart();
            screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5133_WIN_MainDeco_Top"], "Button", 0, "Option"), "wait 1");
            options = screen[Hud + "5148_WIN_Option"];
            Assert.Contains("Slider [356 258 440 20] 75", options);
            Assert.Contains("Slider [356 334 440 20] 0", options);
        }
    }

    // Jobs 20 and 22: on the map the web stand-in's notice rolls by; the profile's button opens the detailed info
    // with the lord's level, fame and gold; the item buff
    // shows its icon on the HUD and, in the buffs window, its name and time; the GM buff has its HUD icon; the
    // troops window opens the lord's detailed user info.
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
            Assert.Contains(info, i => i.EndsWith("] Fame 3000"));
            Assert.Contains(info, i => i.EndsWith("] Gold 500"));

            // The HUD's scrolling text shows the first web notice a few seconds after entering.
            screen = s.Screen(GameSession.Click(info, "Button"), GameSession.Click(screen[Hud + "5143_WIN_PlayerBuff"], "Button"), "wait 3");
            var buffs = screen["GUI/PlayerBuffUI/5565_WIN_PlayerBuff"];
            Assert.Contains("UILabel (ScrollText) Welcome to the stand-in server.", screen["texts in the scene"]);
            Assert.Contains(buffs, i => i.EndsWith("] War Drum"));
            Assert.Contains(buffs, i => i.EndsWith("] 1 h"));

            // The troops window's own spy (its disposition tab) opens the lord's detailed info (5606) in its place.
            screen = s.Screen(GameSession.Click(buffs, "Button", 0, "Close"), GameSession.Click(screen[Hud + "5115_WIN_General"], "Button", 0, "General"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"], "Toggle", 0, "Disposition"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"], "Button", 0, "Self Spy"), "wait 1");
            Assert.DoesNotContain("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops", screen.Keys);
            Assert.True(GameSession.Shows(screen["GUI/UIArea/5606_WIN_UserInfo"], "Lv30  Aldric"));
        }
    }

    // Job 19: a commander package used from the bag goes to the server, whose list of commanders gained shows each
    // as a card (5575): its back first, then turned and flown off; the chat tells whom the package held.
    [Fact]
    public void ACommanderPackageShowsTheEventCommandersCard()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5118_WIN_Reinforce"], "Button", 0, "Reinforce"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], "Box", 0, "Item_52401") + " right", "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_EQUIPITEM owner=1001 17=-1 18=52401 19=6", s.Log());
            Assert.Equal(3, screen["GUI/Utils/5575_WIN_GainEventCmd90004"].Count(i => i.StartsWith("Box [")));

            screen = s.Screen("wait 2");
            Assert.Contains(screen["GUI/Utils/5575_WIN_GainEventCmd90004"], i => i.StartsWith("Group [") && i.Contains(" 60 12]"));
            screen = s.Screen("wait 2", GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"], "Button", 0, "Chat"), "wait 0.3");
            Assert.DoesNotContain("GUI/Utils/5575_WIN_GainEventCmd90004", screen.Keys);
            var chat = screen["GUI/CompulsoryGUI/ChattingUI/5101_WIN_ChatingOutput"];
            Assert.True(GameSession.Shows(chat, " [Dara]") && GameSession.Shows(chat, "from a commander package."));
        }
    }

    // Job 22: the badge button is on the guild city's HUD only. The guild hideout in the city (its sprite at 21.4,
    // 34.2) offers the guild area; the server's page of it moves the game to the guild city, whose badge button
    // opens the badges with their ranges.
    [Fact]
    public void TheGuildCitysBadgeButtonOpensTheBadges()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            Assert.DoesNotContain("GUI/RankUI/6014_WIN_BadgeBtn", screen.Keys);
            screen = s.Screen("click 653 237", "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5598_WIN_EnterGuild"], "Button", 0, "Guild Area"), "wait 3");
            Assert.Contains("game: 426 owner=1001 17=0", s.Log());
            screen = s.Screen(GameSession.Click(screen["GUI/RankUI/6014_WIN_BadgeBtn"], "Button", 0, "Badge"), "wait 1");
            var badges = screen["GUI/RankUI/6015_WIN_Badge"];
            Assert.True(GameSession.Shows(badges, "BadgeIconbadge_3") && GameSession.Shows(badges, "10,000"));
        }
    }

    // Job 19: support in a battle. The bandits of the scenario map (troop 2) have a supporter at position 12: in
    // the battle the right support window (5174) opens and lists him; the pointer over his cell shows his details
    // (5374: his level and skills).
    [Fact]
    public void TheEnemysSupporterShowsInTheBattlesSupportWindow()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5133_WIN_MainDeco_Top"], "Button", 0, "To War"), "wait 1");
            screen = s.Screen("click 600 324", "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps"], "Button", 0, "Orders"), "wait 3");
            Assert.Contains("game: PACKET_CG_WARMARRY_FROM_SENARIO owner=1001 17=100 18=2", s.Log());
            // six slots, the supporter's (the first on the right) drawn with its box
            var support = screen["GUI/CompulsoryGUI/BattleUI/5174_WIN_RightSupport"];
            Assert.Equal(8, support.Count(i => i.StartsWith("Group [")));
            Assert.All(support.Where(i => i.StartsWith("Box [")), i => Assert.StartsWith("Box [64", i));
            Assert.DoesNotContain("GUI/CompulsoryGUI/BattleUI/5173_WIN_LeftSupport", screen.Keys);
            var tip = s.Screen("move 400 500", GameSession.Click(support, "Box").Replace("click", "move"))["GUI/CompulsoryGUI/TooltipUI/5374_TLT_EIDCmdInfo"];
            Assert.True(GameSession.Shows(tip, "Lv. 5") && GameSession.Shows(tip, "Iron Will") && GameSession.Shows(tip, "Charge"));
        }
    }

    // Job 19: support of the lord's own group. The helper's lord (level 55, above 50) leads the left group: the
    // left support window (5173) opens with his supporter Dara (90003, position 10). The enemy's supporter tapped
    // sends nothing (not the lord's); his own tapped goes to the server (553, the position), whose answer moves
    // her to the field: she leaves the support window and her icon comes on the field.
    [Fact]
    public void TheGroupLeadersSupporterJoinsTheBattleFromTheLeftSupportWindow()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("helper", "hlp123");
            screen = s.Screen(GameSession.Click(screen[Hud + "5133_WIN_MainDeco_Top"], "Button", 0, "To War"), "wait 1");
            screen = s.Screen("click 600 324", "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps"], "Button", 0, "Orders"), "wait 3");
            var left = screen["GUI/CompulsoryGUI/BattleUI/5173_WIN_LeftSupport"];
            Assert.Equal(2, left.Count(i => i.StartsWith("Box [12")));

            s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/BattleUI/5174_WIN_RightSupport"], "Box"), "wait 1");
            Assert.DoesNotContain("game: 553", s.Log());
            screen = s.Screen(GameSession.Click(left, "Box"), "wait 2");
            Assert.Contains("game: 553 owner=1051 17=10", s.Log());
            Assert.DoesNotContain(screen["GUI/CompulsoryGUI/BattleUI/5173_WIN_LeftSupport"], i => i.StartsWith("Box ["));
            Assert.Contains("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd90003", screen.Keys);
        }
    }

    // Job 23: with the country war on (its window opened), a silver box used from the bag shows the waiting gauge
    // and asks the server, which answers with the silver gained: the gauge closes and the box shows the amount.
    // The large box goes unanswered: while the game waits (5 s) the bag takes no other use; after the time-out
    // the box can be used again, and its request is sent again.
    [Fact]
    public void ASilverBoxWaitsWithItsGaugeAndTheWaitTimesOut()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5142_WIN_CWar"], "Button", 0, "Country War"), "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/CWarUI/5564_WIN_CWar"], "Button", 0, "Close"),
                GameSession.Click(screen[Hud + "5118_WIN_Reinforce"], "Button", 0, "Reinforce"), "wait 1");
            var bag = screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"];
            string box = GameSession.Click(bag, "Box", 0, "Item_52115") + " right", large = GameSession.Click(bag, "Box", 0, "Item_52116") + " right";

            screen = s.Screen(box, "wait 0.5");
            Assert.True(GameSession.Shows(screen["GUI/Utils/5579_WIN_WaitingGauge"], "Opening the silver box..."));
            screen = s.Screen("wait 1.5");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_EQUIPITEM owner=1001 17=-1 18=52115 19=4", s.Log());
            Assert.DoesNotContain("GUI/Utils/5579_WIN_WaitingGauge", screen.Keys);
            Assert.True(GameSession.Shows(screen["GUI/Utils/5588_WIN_GainBoxItem"], "3,000"));

            screen = s.Screen("wait 4", large, "wait 2", large, "wait 1");
            Assert.Single(s.Log().Split('\n'), l => l.Contains("18=52116"));
            Assert.Contains("GUI/Utils/5579_WIN_WaitingGauge", screen.Keys);
            s.Screen("wait 3", large, "wait 2");
            Assert.Equal(2, s.Log().Split('\n').Count(l => l.Contains("18=52116")));
        }
    }

    // Job 23: the connection lost. The game server goes down (its connection closed): the game tells the player
    // (CSGameConnector.OnDisconnected), as it does when its pings go unanswered (CSPingGameServer, after 25 minutes).
    [Fact]
    public void TheGameServerGoingDownShowsTheConnectionLost()
    {
        using (var s = new GameSession())
        {
            s.Enter();
            s.StopServers();
            var screen = s.Screen("wait 1");
            Assert.True(GameSession.Shows(GameSession.Window(screen, "GUI/Utils/140_WIN_ConfirmNormal"), "The connection to the server was lost."));
        }
    }

    // Job 23: a reservation runs at its time. The country war running, the auto join switched on in its window
    // goes to the server, which keeps it; a second later the game's reservation joins the war by itself.
    [Fact]
    public void TheAutoJoinReservationJoinsTheCountryWarByItself()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5142_WIN_CWar"], "Button", 0, "Country War"), "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/CWarUI/5564_WIN_CWar"], "Toggle", 0, "]  ["), "wait 3");
            Assert.Contains("game: serialized 1353 1 bytes 01\ngame: CSREQ_CWAR_REQ_WAR owner=1001 17=1", s.Log().Replace("\r", ""));
            Assert.True(GameSession.Shows(screen["GUI/CWarUI/5564_WIN_CWar"], "CWar Matching"));
        }
    }

    // Job 23: error reports go to the game server as debug packets (serialized 1354, the game's version, platform,
    // device and the report); a game master's /exception in the chat sends the test report at its full size.
    [Fact]
    public void AGameMastersTestErrorReportReachesTheServer()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("gm", "gm123");
            screen = s.Screen(GameSession.Click(screen[Hud + "5134_WIN_MainDeco_Bottom"], "Button", 0, "Chat"), "wait 0.3",
                "type /exception", "key Return", "wait 1");
            var report = s.Log().Split('\n').Single(l => l.StartsWith("game: serialized 1354 "));
            Assert.Contains("|9|GM TEST /exception - max size payload. [0040]0123456789", report);
            Assert.Contains("<<<END>>>\"", report);

            // The GM's panel names the control under the pointer: the GM buffs' icon.
            screen = s.Screen("move 930 132");
            Assert.True(GameSession.Shows(screen["GUI/SCN_Map/WIN_PhaseEx"], "5299_BOX_Buff: GM buffs"));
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
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/UtilityUI/5593_WIN_Recommend"], "Cade")
                && GameSession.Shows(screen["GUI/CompulsoryGUI/UtilityUI/5593_WIN_Recommend"], "28"));
        }
    }
}

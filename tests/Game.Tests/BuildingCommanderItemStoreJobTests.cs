using System.Collections.Generic;
using System.Linq;
using Xunit;

// Jobs 4-7 as a player runs them from the start against the server stand-ins (GameSession): buildings
// (collecting taxes, the barracks, upgrading, the vassal hall, auto build), commanders (the pub,
// dismissing), items (the bag, gems, the halidom) and the store.
public class BuildingCommanderItemStoreJobTests
{
    const string Hud = "GUI/CompulsoryGUI/HUDMainUI/", Gear = "GUI/StrengthenGearUI/5366_WIN_StrengthenGear";

    // The HUD's strengthening toggle, then its menu's button (Item: gear, Gem: gems).
    static Dictionary<string, List<string>> Strengthening(GameSession s, Dictionary<string, List<string>> screen, string button)
    {
        screen = s.Screen(GameSession.Click(screen[Hud + "5121_WIN_CoolStrengthen"], "Toggle"), "wait 1");
        return s.Screen(GameSession.Click(screen[Hud + "5149_WIN_StrengtheningBtn"], "Button", 0, button), "wait 1");
    }

    [Fact]
    public void CollectingTaxesAndCallingUpTroops()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            Assert.True(GameSession.Shows(screen[Hud + "5120_WIN_CoolLevy"], "(260/300)"));   // the population of its most
            screen = s.Screen(GameSession.Click(screen[Hud + "5120_WIN_CoolLevy"], "Button", 0, "Taxes"), "wait 1");
            var collect = screen["GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect"];
            Assert.True(GameSession.Shows(collect, "5 / 5"));                               // levies left of the day's
            screen = s.Screen(GameSession.Click(collect, "Button", 0, "Levy"), "wait 2");
            Assert.Contains("game: PCCOMMAND_CS_REQ_STIPEND_ASSESS", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect"], "4 / 5"));
            Assert.Contains(screen[Hud + "5120_WIN_CoolLevy"], i => i.Contains(") 00:09:5"));   // the levy's cool time counting down
            s.Screen(GameSession.Click(collect, "Button", 0, "Levy"), "wait 1");
            Assert.Single(s.Log().Split('\n'), l => l.StartsWith("game: PCCOMMAND_CS_REQ_STIPEND_ASSESS"));   // none during it

            // A forced levy, paid in gold (its "1 times", the first click warns of the gold): the gold after it, one
            // forced levy more. The keys refilled with gold: 10 more.
            var forced = GameSession.Click(collect, "Button", 0, "times");
            screen = s.Screen(forced, "wait 1", forced, "wait 2");
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect"], "2   times") && GameSession.Shows(screen[Hud + "5133_WIN_MainDeco_Top"], "499"));
            // The gold's warning is still open: the keys' question waits behind it and comes once it is confirmed.
            screen = s.Screen(GameSession.Click(screen[Hud + "5122_WIN_CoolGoToWar"], "Button", 0, "Keys"), "wait 1");
            Assert.False(screen.ContainsKey("GUI/Utils/160_WIN_SelectNormalNSYS_REFILL_MILITARY"));
            var warning = screen.Single(w => w.Key.StartsWith("GUI/Utils/140_WIN_ConfirmNormalNSYS_USEDGOLD")).Value;
            screen = s.Screen(GameSession.Click(warning, "Button"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_REFILL_MILITARY"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: MilitaryOrderAddReq owner=1001 17=10", s.Log());
            Assert.True(GameSession.Shows(screen[Hud + "5122_WIN_CoolGoToWar"], "(22/25)"));

            // The barracks: the most troops that can be called up, then the call-up; the HUD shows them.
            screen = s.Screen(GameSession.Click(collect, "Button", 0, "Close"), GameSession.Click(screen[Hud + "5133_WIN_MainDeco_Top"], "Button", 0, "History"), "wait 1");
            var barracks = screen["GUI/BarracksUI/5390_WIN_Barracks"];
            screen = s.Screen(GameSession.Click(barracks, "Button", 0, "Max"), "wait 0.5");
            Assert.True(GameSession.Shows(screen["GUI/BarracksUI/5390_WIN_Barracks"], "10000/10000"));
            screen = s.Screen(GameSession.Click(barracks, "Button", 0, "Confirm"), "wait 2");
            Assert.Contains("game: CG_CALLUP_CMD_REQ_PAR2 owner=1001 17=10000", s.Log());
            Assert.True(GameSession.Shows(screen[Hud + "5133_WIN_MainDeco_Top"], "12,000 / 12,000"));
        }
    }

    // The lord's city (HUD Castle): a building's sprite (BldBase: the tavern at 560, 440) opens its window;
    // the upgrade is sent, the next level's costs show and the build slot's cool time counts down. The
    // vassal hall (660, 560) lists the vassal and his tax; receiving his tribute opens a letter to him.
    [Fact]
    public void UpgradingTheTavernAndTheVassalHallsTribute()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5133_WIN_MainDeco_Top"], "Button", 0, "Castle"), "wait 2", "click 560 440", "wait 1");
            const string Building = "GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building";
            Assert.True(GameSession.Shows(screen[Building], "1,000") && GameSession.Shows(screen[Building], "7,500"));   // level 5's fame and silver
            screen = s.Screen(GameSession.Click(screen[Building], "Button", 0, "Promotion"), "wait 2");
            Assert.Contains("game: PCCOMMAND_CS_REQ_UPGRADE_BLD owner=1001 17=7 18=1", s.Log());
            Assert.True(GameSession.Shows(screen[Building], "1,500") && GameSession.Shows(screen[Building], "10,800"));  // level 6's
            Assert.Contains(screen[Hud + "5124_WIN_CoolBuild"], i => i.Contains("] 00:24:5"));              // its 1,500 seconds counting down

            // The vassal hall's upgrade, while the tavern's holds the first build slot, counts in the second.
            screen = s.Screen(GameSession.Click(screen[Building], "Button", 0, "Close"), "click 660 560", "wait 1");
            screen = s.Screen(GameSession.Click(screen[Building], "Button", 0, "Promotion"), "wait 2");
            Assert.Contains(screen[Hud + "5124_WIN_CoolBuild"], i => i.Contains("] 00:24:5"));
            Assert.Contains(screen[Hud + "5125_WIN_CoolBuild_2"], i => i.Contains("] 00:03:5"));
            screen = s.Screen(GameSession.Click(screen[Building], "Button", 0, "Vassals"), "wait 1");
            var hall = screen["GUI/VassalHallUI/5420_WIN_VassalHall"];
            Assert.True(GameSession.Shows(hall, "Vassals (1/2)") && GameSession.Shows(hall, "350"));
            screen = s.Screen(GameSession.Click(hall, "Button", 0, "Receive tribute"), "wait 1");
            Assert.Contains(screen["GUI/MailUI/5556_WIN_MailSend"], i => i.StartsWith("TextField [") && i.EndsWith("] Cade"));
        }
    }

    [Fact]
    public void HiringInThePubAddsTheCommanderToTheTroops()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5138_WIN_Pub"], "Button", 0, "Pub"), "wait 1");
            var pub = screen["GUI/PubUI/5555_WIN_Pub"];
            Assert.True(GameSession.Shows(pub, "Cato") && GameSession.Shows(pub, "4,000") && GameSession.Shows(pub, "Fia") && GameSession.Shows(pub, "15,000"));

            // Fia costs more silver than the lord has: refused before anything is sent.
            screen = s.Screen(GameSession.Click(pub, "Button", 1, "Promote"), "wait 1");
            var refusal = screen.Single(w => w.Key.StartsWith("GUI/Utils/140_WIN_ConfirmNormalNSYS_NOMONEY_SILVER")).Value;
            Assert.True(GameSession.Shows(refusal, "Not enough silver."));
            Assert.DoesNotContain("CSREQ_COMMADER_ELEVATE", s.Log());

            screen = s.Screen(GameSession.Click(refusal, "Button"), GameSession.Click(pub, "Button", 0, "Promote"), "wait 2");
            Assert.Contains("game: CSREQ_COMMADER_ELEVATE owner=1001 17=90101", s.Log());
            pub = screen["GUI/PubUI/5555_WIN_Pub"];
            Assert.False(GameSession.Shows(pub, "Cato"));
            Assert.True(GameSession.Shows(pub, "Evan"));                                    // the new recruit

            screen = s.Screen(GameSession.Click(pub, "Button", 0, "Close"), GameSession.Click(screen[Hud + "5115_WIN_General"], "Button", 0, "General"), "wait 1");
            var troops = screen["GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"];
            Assert.True(GameSession.Shows(troops, "Commanders(7/20)") && GameSession.Shows(troops, "Aren") && GameSession.Shows(troops, "Cato"));
        }
    }

    // Dismissing a commander asks for the word typed (string 3900880): a wrong one is refused; typed
    // right, the request goes out and he leaves the troops list.
    [Fact]
    public void DismissingACommanderWantsTheWordTyped()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5115_WIN_General"], "Button", 0, "General"), "wait 1");
            const string Troops = "GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops";
            screen = s.Screen(GameSession.Click(screen[Troops], "Label", 0, "Bela"), "wait 1");
            var dismiss = GameSession.Click(screen[Troops], "Button", 0, "Dismiss");
            screen = s.Screen(dismiss, "wait 1");
            const string Confirm = "GUI/CompulsoryGUI/CommanderUI/5590_WIN_ConfirmDismiss";
            screen = s.Screen(GameSession.Click(screen[Confirm], "TextField"), "type fire him", GameSession.Click(screen[Confirm], "Button", 0, "Confirm"), "wait 1");
            var refusal = screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_NODISMISS_DISCORD"];
            Assert.True(GameSession.Shows(refusal, "The names do not match; the commander was not dismissed."));
            Assert.DoesNotContain("FIRECOMMANDER", s.Log());

            screen = s.Screen(GameSession.Click(refusal, "Button"), dismiss, "wait 1");
            screen = s.Screen(GameSession.Click(screen[Confirm], "TextField"), "type dismiss", GameSession.Click(screen[Confirm], "Button", 0, "Confirm"), "wait 2");
            Assert.Contains("game: CC_WANT_FIRECOMMANDER owner=1001 1=90002", s.Log());
            Assert.True(GameSession.Shows(screen[Troops], "Commanders(5/20)") && !GameSession.Shows(screen[Troops], "Bela"));
        }
    }

    // Formations (account captain, players/commander.txt): the disposition tab lists the attack and defence
    // formations; one chosen opens the formation window. A formation with no commanders can't be the attack
    // one; the square made the defence one is sent and comes back with the defence mark. First the HUD's
    // training opens the troops window's training tab: the General rows show no training time; Aren put
    // to training shows his six hours left, and their gauge, in the training table's first cell; trained
    // again, the game refuses; his cell's Training Cancel, confirmed, is sent and frees his slot.
    [Fact]
    public void MakingTheSquareTheDefenceFormation()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("captain", "cpt123");
            screen = s.Screen(GameSession.Click(screen[Hud + "5123_WIN_CoolTraining"], "Button", 0, "Training"), "wait 1");
            var training = screen["GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"];
            Assert.False(training.Any(i => i.EndsWith(" / 9,999")));                       // no gauge's placeholder
            var train = GameSession.Click(training, "Button", 0, "Training");
            screen = s.Screen(train, "wait 2");
            Assert.Contains("game: PCCOMMAND_CG_REQ_TRAINING owner=1018 17=90001", s.Log());
            training = screen["GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"];
            var cell = training.FindIndex(i => i.StartsWith("Group [") && i.Contains(" 70 70]"));
            Assert.Matches(@"^Label \[.*\] 05:59:\d\d$", training[cell + 1]);
            Assert.EndsWith(" / 21,600", training[cell + 4]);
            screen = s.Screen(train, "wait 2");
            var again = screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_ALREADY_TRAININGCMD"];
            Assert.True(GameSession.Shows(again, "This commander is already in training."));
            Assert.Single(s.Log().Split('\n'), l => l.StartsWith("game: PCCOMMAND_CG_REQ_TRAINING"));
            const string Force = "GUI/Utils/160_WIN_SelectNormalNSYS_TRAINING_FORCE";
            screen = s.Screen(GameSession.Click(again, "Button"), GameSession.Click(training, "Button", 0, "Normal training"), "wait 1");
            screen = s.Screen(GameSession.Click(screen[Force], "Button", 0, "Select"), "wait 2", GameSession.Click(training, "Button", 0, "Normal training"), "wait 1");
            Assert.Contains("game: TrainingCommReqMng_Res owner=1018 17=21 18=90001", s.Log());
            Assert.False(screen.ContainsKey(Force));                                         // his Normal training off
            screen = s.Screen(GameSession.Click(training, "Button", 0, "Training Cancel"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_TRAINING_CENCEL"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: TrainingCenCelMng_Res owner=1018 17=21 18=90001", s.Log());
            Assert.DoesNotContain(screen["GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"], i => i.EndsWith(" / 21,600"));   // his slot freed
            screen = s.Screen(GameSession.Click(training, "Button", 0, "Close"), "wait 1");
            screen = s.Screen(GameSession.Click(screen[Hud + "5115_WIN_General"], "Button", 0, "General"), "wait 1");
            const string Troops = "GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops", Formation = "GUI/CompulsoryGUI/CommanderUI/5573_WIN_Formation";
            screen = s.Screen(GameSession.Click(screen[Troops], "Toggle", 0, "Disposition"), "wait 1");
            screen = s.Screen(GameSession.Click(screen[Troops], "Label", 0, "Attack power"), "wait 1", GameSession.Click(screen[Troops], "Button", 0, "Formation"), "wait 1");
            var formation = screen[Formation];
            Assert.True(GameSession.Shows(formation, "2 men") && GameSession.Shows(formation, "0 men"));
            screen = s.Screen(GameSession.Click(formation, "Label", 0, "Wedge"), "wait 1", GameSession.Click(formation, "Button", 0, "Offense"), "wait 1");
            var refusal = screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_NOFORMATION_CMD_MINIMUM"];
            Assert.True(GameSession.Shows(refusal, "At least one commander must stay in the formation."));
            Assert.DoesNotContain("DESIRE_SKILL", s.Log());

            screen = s.Screen(GameSession.Click(refusal, "Button"), GameSession.Click(formation, "Label", 0, "Square"), "wait 1", GameSession.Click(formation, "Button", 0, "Defense"), "wait 2");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_DEFENSE_DESIRE_SKILL owner=1018 17=10", s.Log());
            formation = screen[Formation];
            Assert.True(formation.FindIndex(i => i.EndsWith("] Icon_64_Defense_01")) < formation.FindIndex(i => i.EndsWith("] Square")));
        }
    }

    // A commander picked in the troops list: his details show his grade, strength, intellect and
    // will from the player data, his troops' skills by name and the skill book he has (none); the Bandit
    // Archer's too, and his soldiers.
    [Fact]
    public void ACommandersDetailsShowHisValues()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5115_WIN_General"], "Button", 0, "General"), "wait 1");
            const string Troops = "GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops";
            screen = s.Screen(GameSession.Click(screen[Troops], "Label", 0, "Aren"), "wait 1");
            var details = screen[Troops];
            Assert.True(GameSession.Shows(details, "3 grade") && GameSession.Shows(details, "Strength : 42")
                && GameSession.Shows(details, "Intellect : 28") && GameSession.Shows(details, "Will : 35"));
            Assert.True(GameSession.Shows(details, "Volley") && GameSession.Shows(details, "Charge") && GameSession.Shows(details, "Skill book"));
            details = s.Screen(GameSession.Click(details, "Label", 0, "Bandit Archer"), "wait 1")[Troops];   // the hideout resolution's commander
            Assert.True(GameSession.Shows(details, "Strength : 18") && GameSession.Shows(details, "400/400"));
        }
    }

    // Skill books (account skiller, players/skiller.txt: main building 55, Dara at level 55): the
    // strengthening menu's Book lists the commanders of level 51 and above and the books for the one
    // picked. A book of the skill she knows is refused; Keen Eye is used and shows with its end.
    [Fact]
    public void UsingASkillBookOnACommanderOfLevel55()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("skiller", "skl123");
            screen = Strengthening(s, screen, "Book");
            const string Books = "GUI/StrengthenGearUI/5402_WIN_SkillBookCmd";
            screen = s.Screen(GameSession.Click(screen[Books], "Label", 0, "Dara"), "wait 1");
            var use = GameSession.Click(screen[Books], "Button", 0, "Use book");
            Assert.True(GameSession.Shows(screen[Books], "Flank Strike") && GameSession.Shows(screen[Books], "Swift Hooves") && GameSession.Shows(screen[Books], "Book of Keen Eye"));
            screen = s.Screen(GameSession.Click(screen[Books], "Label", 0, "Book of Swift Hooves"), "wait 1", use, "wait 1");
            var refusal = screen["GUI/Utils/140_WIN_ConfirmNormalSBSYS_SB_USE_EQUAL"];
            Assert.True(GameSession.Shows(refusal, "The commander already knows that skill."));
            Assert.True(GameSession.Shows(screen[Books], "[Quality]"));                   // the book's grade

            screen = s.Screen(GameSession.Click(refusal, "Button"), GameSession.Click(screen[Books], "Label", 0, "Book of Keen Eye"), "wait 1", use, "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalSBSYS_SB_USE"], "Button", 0, "Select"), "wait 2");
            Assert.Single(s.Log().Split('\n'), l => l.StartsWith("game: 507 "));
            Assert.Contains("game: 507 owner=1061 17=90301 18=70201", s.Log());
            var books = screen[Books];
            Assert.True(GameSession.Shows(books, "Keen Eye") && !GameSession.Shows(books, "Book of Keen Eye"));
            Assert.Contains(books, i => i.EndsWith(" until"));

            // The window's question box: the help window's skill book page (the box passes page 1).
            screen = s.Screen("move 918 46", "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/TooltipUI/5403_TLT_SkillBookCmd"], "Skill books"));

            // Reset mos (5589) on Dara from the troops window: the gold, item and stat resets show their captions and
            // prices (no reset yet: 5 gold), and Gold asks. The skill reset with gold (its 2) is sent and answered:
            // her troops' new skills, and the buttons on again (Gold asks anew).
            const string Troops = "GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops", Reset = "GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos";
            screen = s.Screen(GameSession.Click(screen[Hud + "5115_WIN_General"], "Button", 0, "General"), "wait 1");

            // Reset skill on Aren (grade 10, accumulated grade 7) asks; Select sends the reset (InitSkillPointReqMng_Res,
            // 17 the commander), answered with his points back (+9) and stats without them; then it is off.
            screen = s.Screen(GameSession.Click(screen[Troops], "Label", 0, "Aren"), "wait 1");
            Assert.True(GameSession.Shows(screen[Troops], "+3") && GameSession.Shows(screen[Troops], "Strength : 42"));
            var skillReset = GameSession.Click(screen[Troops], "Button", 0, "Reset skill");
            screen = s.Screen(skillReset, "wait 1");
            var askReset = screen["GUI/Utils/160_WIN_SelectNormalNSYS_INIT_CMDSKILL"];
            Assert.True(GameSession.Shows(askReset, "Reset the commander skills for 10 gold?"));   // the price of his table grade (3)
            screen = s.Screen(GameSession.Click(askReset, "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: InitSkillPointReqMng_Res owner=1061 17=90001", s.Log());
            Assert.True(GameSession.Shows(screen[Troops], "+9") && GameSession.Shows(screen[Troops], "Strength : 40")
                && GameSession.Shows(screen[Troops], "Intellect : 26") && GameSession.Shows(screen[Troops], "Will : 33"));
            screen = s.Screen(skillReset, "wait 1");
            Assert.False(screen.ContainsKey("GUI/Utils/160_WIN_SelectNormalNSYS_INIT_CMDSKILL"));

            screen = s.Screen(GameSession.Click(screen[Troops], "Label", 0, "Dara"), "wait 1");
            screen = s.Screen(GameSession.Click(screen[Troops], "Button", 0, "Reset mos"), "wait 1");
            var reset = screen[Reset];
            System.Func<string, string> button = t => GameSession.Click(reset.Where(i => i.EndsWith("] " + t)).ToList(), "Button");
            Assert.True(GameSession.Shows(reset, "Reset Mos Gold") && GameSession.Shows(reset, "Reset Mos Item") && GameSession.Shows(reset, "Init Cmd Stat"));
            Assert.Contains(reset, i => i.StartsWith("Button [") && i.EndsWith("] 5"));
            Assert.Contains(reset, i => i.StartsWith("Button [") && i.EndsWith("] 4"));
            Assert.Contains(reset, i => i.StartsWith("Button [") && i.EndsWith("] 1"));
            screen = s.Screen(button("5"), "wait 1");
            var ask = screen["GUI/Utils/160_WIN_SelectNormalNSYS_INIT_CMDMOS"];
            Assert.True(GameSession.Shows(ask, "Reset the troop type?"));
            screen = s.Screen(GameSession.Click(ask, "Button", 0, "Cancel"), button("2"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_CHANGE_GOLD_CMDSKILL"], "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: CCWT_REQ_INITSKILLINFO owner=1061 1=90301 2=0", s.Log());
            var done = screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CHANGE_CMDSKILL_CONFIRM"];
            Assert.True(GameSession.Shows(done, "The commander skill was changed.") && GameSession.Shows(screen[Troops], "Flank Strike") && GameSession.Shows(screen[Troops], "Rally"));
            screen = s.Screen(GameSession.Click(done, "Button"), button("5"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_INIT_CMDMOS"], "Button", 0, "Cancel"), "wait 1");

            // Change skill 1 (6009): Volley clicked, Change asks with Select and Cancel; Select sends Dara, her Flank
            // Strike and Volley (1056), whose answer closes 6009, shows 5589 anew and puts Volley in her slot 1.
            const string Change = "GUI/CommanderUI/6009_WIN_CMDSkill_Change";
            screen = s.Screen(GameSession.Click(screen[Reset], "Button", 0, "Change skill 1"), "wait 1");
            screen = s.Screen(GameSession.Click(screen[Change], "Label", 0, "Volley"), "wait 1", GameSession.Click(screen[Change], "Button"), "wait 1");
            ask = screen["GUI/Utils/160_WIN_SelectNormalSYS_CHANGE_CMD_SKILL"];
            Assert.True(GameSession.Shows(ask, "Change the skill?") && GameSession.Shows(ask, "Select") && GameSession.Shows(ask, "Cancel"));
            screen = s.Screen(GameSession.Click(ask, "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: serialized 1056 7 bytes BD-C1-05-A5-4E-AF-4E", s.Log());  // 90301, 10021, 10031
            Assert.True(!screen.ContainsKey(Change) && screen.ContainsKey(Reset));
            Assert.True(GameSession.Shows(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CHANGE_CMDSKILL_CONFIRM"], "The commander skill was changed."));
            var troops = screen[Troops];
            Assert.DoesNotContain(troops, i => i.EndsWith("] Flank Strike"));
            int volley = troops.FindIndex(i => i.EndsWith("] Volley"));
            Assert.True(volley >= 0 && volley < troops.FindIndex(i => i.EndsWith("] Charge")));

            // Gold's Select sends the troops' reset (CC_WANT_INITCMDMOS, 2=0: gold), whose answer confirms it;
            // Reset Mos Item's sends it with the ticket (2=1), answered so too.
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CHANGE_CMDSKILL_CONFIRM"], "Button"), button("5"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_INIT_CMDMOS"], "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: CC_WANT_INITCMDMOS owner=1061 1=90301 2=0", s.Log());
            Assert.True(screen.ContainsKey("GUI/Utils/140_WIN_ConfirmNormalNSYS_CONFIRM_CMDMOS_SUCESS"));
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CONFIRM_CMDMOS_SUCESS"], "Button"), button("4"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_INIT_CMDMOS_USETICKET"], "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: CC_WANT_INITCMDMOS owner=1061 1=90301 2=1", s.Log());

            // Init Cmd Stat's Select sends the stats' reset, answered with Dara's new stats; the second skill reset
            // (silver, 2=1) with her troops' new skills. Each ends with the buttons on: the next one asks.
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CONFIRM_CMDMOS_SUCESS"], "Button"), button("1"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_INIT_CMDSTAT_USETICKET"], "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: CC_REQUEST_INITCMDSTAT owner=1061 1=90301 2=0", s.Log());
            Assert.True(GameSession.Shows(screen[Troops], "Strength : 85") && GameSession.Shows(screen[Troops], "Will : 70"));
            var silver = GameSession.Click(reset.Where(i => i.EndsWith("] 2")).ToList(), "Button", 1);
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CONFIRM_CHANGEHERO_SUCCESS"], "Button"), silver, "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_CHANGE_CMDSKILL"], "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: CCWT_REQ_INITSKILLINFO owner=1061 1=90301 2=1", s.Log());
            troops = screen[Troops];
            Assert.True(GameSession.Shows(troops, "Rally") && GameSession.Shows(troops, "Flank Strike") && !GameSession.Shows(troops, "Charge"));
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CHANGE_CMDSKILL_CONFIRM"], "Button"), button("5"), "wait 1");
            Assert.True(screen.ContainsKey("GUI/Utils/160_WIN_SelectNormalNSYS_INIT_CMDMOS"));
        }
    }

    // Strengthening a commander (account veteran, players/veteran.txt: main building 41): the menu's Cmd
    // lists the commanders (Aren and Bela first, Evan fifth among the hideout resolution's four). Aren as the
    // result shows his mastery points; Bela can't be a material; Evan's 40 points are sent and he leaves the
    // list, Aren keeps 80; the Bandit Archer, fifth now, adds his 40 as a material.
    [Fact]
    public void StrengtheningArenWithEvan()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("veteran", "vet123");
            screen = Strengthening(s, screen, "Cmd");
            const string Cmd = "GUI/StrengthenGearUI/5361_WIN_StrengthenCmd";
            var win = screen[Cmd];
            var material = GameSession.Click(win, "Button", 0, "Select material");
            var rows = win.Where(i => i.EndsWith(" 16 16] Heart_Null")).Select(i => GameSession.Click(new List<string> { i }, "Box")).ToList();   // each row's mastery mark
            screen = s.Screen(rows[0], "wait 0.5", GameSession.Click(win, "Button", 0, "Select result"), "wait 1");
            Assert.True(GameSession.Shows(screen[Cmd], "To strengthen") && GameSession.Shows(screen[Cmd], "40/150") && GameSession.Shows(screen[Cmd], "Strength : 45"));
            screen = s.Screen(rows[1], "wait 0.5", material, "wait 1");
            var refusal = screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CMDREINFORCE_DISABLE"];
            Assert.True(GameSession.Shows(refusal, "This commander cannot be strengthened."));

            screen = s.Screen(GameSession.Click(refusal, "Button"), rows[4], "wait 0.5", material, "wait 1");
            Assert.True(GameSession.Shows(screen[Cmd], "80/150") && screen[Cmd].Count(i => i.EndsWith("] CMD_1005_MR")) == 2);   // Evan listed and in the slot
            screen = s.Screen(GameSession.Click(win, "Button", 0, "Strengthen"), "wait 5");
            Assert.Contains("game: 406 owner=1046 17=90001 18=90003 19=0 20=0 21=0", s.Log());
            win = screen[Cmd];
            Assert.Equal(6, win.Count(i => i.EndsWith(" 16 16] Heart_Null")));            // Evan gone from the list
            Assert.True(GameSession.Shows(win, "80/150") && GameSession.Shows(win, "[Ready]"));
            Assert.True(GameSession.Shows(s.Screen(rows[4], "wait 0.5", material, "wait 1")[Cmd], "120/150"));
        }
    }

    // The disposition (account veteran, with captain's formations): a commander is placed by dragging
    // him from the list onto a cell of the formation. The square already holds as many as the training
    // ground allows (2); Evan dropped on the wedge's first cell is sent and the list names his place.
    [Fact]
    public void PlacingEvanInTheWedgeByDrag()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("veteran", "vet123");
            screen = s.Screen(GameSession.Click(screen[Hud + "5115_WIN_General"], "Button", 0, "General"), "wait 1");
            const string Troops = "GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops";
            screen = s.Screen(GameSession.Click(screen[Troops], "Toggle", 0, "Disposition"), "wait 1");
            screen = s.Screen(GameSession.Click(screen[Troops], "Label", 0, "Attack power"), "wait 1");
            var troops = screen[Troops];
            var evan = GameSession.Click(troops, "Label", 0, "Evan").Substring(6);
            var cells = troops.SkipWhile(i => !i.EndsWith("] Back")).Where(i => i.StartsWith("Group [")).Skip(1)
                .Select(i => GameSession.Click(new List<string> { i }, "Group").Substring(6)).ToList();   // the formation's nine cells
            screen = s.Screen("drag " + evan + " " + cells[2], "wait 1");
            var refusal = screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_COMMANDER_MAXDISPOSITION"];
            Assert.True(GameSession.Shows(refusal, "The formation is full."));
            Assert.DoesNotContain("REASIGN_POS", s.Log());

            screen = s.Screen(GameSession.Click(refusal, "Button"), GameSession.Click(troops, "Label", 1, "Attack power"), "wait 1", "drag " + evan + " " + cells[0], "wait 2");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_CONFIRM_REASIGN_POS owner=1046 17=1 18=90003 19=20", s.Log());
            troops = screen[Troops];
            Assert.EndsWith("] Wedge", troops[troops.FindIndex(i => i.EndsWith("] Evan")) + 1]);
            Assert.Contains(troops, i => i.EndsWith("] CMD_1005_MR"));                      // his portrait in the cell
        }
    }

    [Fact]
    public void SortingTheBagTakesTheServersOrder()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5118_WIN_Reinforce"], "Button", 0, "Reinforce"), "wait 1");
            var bag = screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"];
            var sword = bag.First(i => i.EndsWith("] Item_4101"));
            Assert.True(GameSession.Shows(bag, "Item_4201"));
            var sort = GameSession.Click(bag, "Button", 0, "Sort");

            // While gear is being strengthened the bag cannot be sorted.
            screen = Strengthening(s, screen, "Item");
            var strengthen = screen[Gear];
            screen = s.Screen(sort, "wait 1");
            var refusal = screen.Single(w => w.Key.StartsWith("GUI/Utils/140_WIN_ConfirmNormalNSYS_ITEM_ARRAY_DISABLE")).Value;
            Assert.DoesNotContain("CHANGEINDEX", s.Log());

            screen = s.Screen(GameSession.Click(refusal, "Button"), GameSession.Click(strengthen, "Button", 0, "Close"), sort, "wait 2");
            Assert.Contains("game: CHANGEINDEX owner=1001 17=0", s.Log());
            bag = screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"];
            Assert.True(GameSession.Shows(bag, "Item_4101") && GameSession.Shows(bag, "Item_4201"));
            Assert.DoesNotContain(sword, bag);                                  // the sword moved to the first slot
        }
    }

    [Fact]
    public void EquippingAndUnequippingGearFromTheBag()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            var reinforce = GameSession.Click(screen[Hud + "5118_WIN_Reinforce"], "Button", 0, "Reinforce");
            var general = GameSession.Click(screen[Hud + "5115_WIN_General"], "Button", 0, "General");
            screen = s.Screen(reinforce, "wait 1");
            var sword = GameSession.Click(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], "Box", 0, "Item_4101") + " right";

            // No commander window open: nothing to put the sword on.
            screen = s.Screen(sword, "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_NOEQUIP_NOCMDWINDOW"], "Open the commander window to equip items."));
            Assert.DoesNotContain("EQUIPITEM", s.Log());

            screen = s.Screen(GameSession.Click(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_NOEQUIP_NOCMDWINDOW"], "Button"), reinforce, general, "wait 1");
            var troops = screen["GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"];
            var gearTab = GameSession.Click(troops, "Toggle", 0, "Gear");
            screen = s.Screen(GameSession.Click(troops, "Label", 0, "Aren"), gearTab, reinforce, "wait 1", sword, "wait 2");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_EQUIPITEM owner=1001 17=90001 18=4101 19=1", s.Log());
            Assert.DoesNotContain(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], i => i.EndsWith("Item_4101"));
            var weapon = screen["GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"].Single(i => i.EndsWith("] Item_4101"));

            // A right click on the commander's weapon takes it off: back in the bag.
            screen = s.Screen(GameSession.Click(new List<string> { weapon }, "Box") + " right", "wait 2");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_UNEQUIPITEM owner=1001 17=90001 18=4101 19=0", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], "Item_4101"));
        }
    }

    // One click chooses one cell (the bag's Toggle mode): the sword clicked first is not sold with the Jade Ring.
    [Fact]
    public void SellingTheItemClickedLast()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5118_WIN_Reinforce"], "Button", 0, "Reinforce"), "wait 1");
            var bag = screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"];
            screen = s.Screen(GameSession.Click(bag, "Box", 0, "Item_4101"), GameSession.Click(bag, "Box", 0, "Item_4201"), GameSession.Click(bag, "Button", 0, "Sell"), "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], "120"));    // its sale price
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_CONFIRM_SELLBLOCK"], "Button", 0, "Select"), "wait 2");
            Assert.Single(s.Log().Split('\n'), l => l.StartsWith("game: CONFIRM_MULTISELLITEMS"));
            Assert.Contains("game: CONFIRM_MULTISELLITEMS owner=1001 17=4201 18=2", s.Log());
            Assert.False(GameSession.Shows(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], "Item_4201"));
            screen = s.Screen(GameSession.Click(screen[Hud + "5107_WIN_Profile"], "Button"), "wait 1");
            Assert.True(GameSession.Shows(screen[Hud + "5108_WIN_DetailUserInfo"], "Silver 12120"));
        }
    }

    [Fact]
    public void StrengtheningTheSwordRaisesItsEnchantLevel()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = Strengthening(s, screen, "Item");
            screen = s.Screen(GameSession.Click(screen[Gear], "Toggle", 0, "Weapon"), "wait 1");
            Assert.True(GameSession.Shows(screen[Gear], "0"));                              // the sword's enchant level in the list
            screen = s.Screen(GameSession.Click(screen[Gear], "Label", 0, "0") + " right", "wait 1");
            Assert.True(GameSession.Shows(screen[Gear], "Item_4101"));                      // picked for strengthening
            screen = s.Screen(GameSession.Click(screen[Gear], "Button", 0, "Strengthen"), "wait 2");
            Assert.Contains("game: CG_STRENGTH_ITEM_PAR2 owner=1001 17=4101 18=1", s.Log());
            Assert.True(GameSession.Shows(screen[Gear], "1") && screen[Gear].Any(i => i.Contains("(12") && i.Contains(" +2")));
        }
    }

    // Auto build (allowed once the strengthening lesson, quest 90651, is done): one click strengthens again
    // and again until the toggle is turned off.
    [Fact]
    public void AutoStrengtheningRepeatsUntilTurnedOff()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = Strengthening(s, screen, "Item");
            screen = s.Screen(GameSession.Click(screen[Gear], "Toggle", 0, "Weapon"), "wait 1");
            screen = s.Screen(GameSession.Click(screen[Gear], "Label", 0, "0") + " right", "wait 1");
            var auto = GameSession.Click(screen[Gear], "Toggle", 0, "Auto build");
            screen = s.Screen(auto, "wait 0.5");
            Assert.Contains(screen[Gear], i => i.EndsWith("] Auto build [on]"));
            screen = s.Screen(GameSession.Click(screen[Gear], "Button", 0, "Strengthen"), "wait 3", auto, "wait 0.5");
            var sent = s.Log().Split('\n').Count(l => l.StartsWith("game: CG_STRENGTH_ITEM_PAR2 owner=1001 17=4101 18=1"));
            Assert.True(sent >= 3, sent + " requests");
            screen = s.Screen("wait 2");
            Assert.Equal(sent, s.Log().Split('\n').Count(l => l.StartsWith("game: CG_STRENGTH_ITEM_PAR2")));   // off: no more
        }
    }

    // Gems (HUD strengthening menu, castle level 11): the ruby picked with a right click needs three of the
    // five gem dust; carved once, two are left and a second carving is refused.
    [Fact]
    public void CarvingTheRubyUsesUpItsGemDust()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = Strengthening(s, screen, "Gem");
            const string Gem = "GUI/StrengthenGearUI/5362_WIN_StrengthenGem";
            var ruby = GameSession.Click(screen[Gem], "Box", 0, "Item_4111") + " right";
            var carve = GameSession.Click(screen[Gem], "Button", 0, "Manufacture");
            screen = s.Screen(ruby, "wait 1");
            Assert.True(GameSession.Shows(screen[Gem], "5/3") && GameSession.Shows(screen[Gem], "2,000"));
            screen = s.Screen(carve, "wait 3", ruby, "wait 1");
            Assert.Contains("game: C2S_REQ_PLYR_MYTH_ITEM_CARVING_R owner=1001 17=4111 18=7", s.Log());
            Assert.True(GameSession.Shows(screen[Gem], "2/3"));

            screen = s.Screen(carve, "wait 2");
            Assert.True(GameSession.Shows(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_NOCARVE_MATERIAL"], "There is no material to carve."));
            Assert.Single(s.Log().Split('\n'), l => l.Contains("CARVING"));
        }
    }

    // The ruby chosen with one click and Select leads where its right click does.
    [Fact]
    public void ChoosingTheRubyWithOneClickAndSelect()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = Strengthening(s, screen, "Gem");
            const string Gem = "GUI/StrengthenGearUI/5362_WIN_StrengthenGem";
            screen = s.Screen(GameSession.Click(screen[Gem], "Box", 0, "Item_4111"), GameSession.Click(screen[Gem], "Button", 0, "Select"), "wait 1");
            Assert.True(GameSession.Shows(screen[Gem], "5/3") && GameSession.Shows(screen[Gem], "2,000"));
            s.Screen(GameSession.Click(screen[Gem], "Button", 0, "Manufacture"), "wait 2");
            Assert.Contains("game: C2S_REQ_PLYR_MYTH_ITEM_CARVING_R owner=1001 17=4111 18=7", s.Log());
        }
    }

    // The halidom (the castle's third menu): the lord holds all six shards of the relics' set; putting it
    // together sends the set after its spin, and the server takes the shards.
    [Fact]
    public void PuttingTheHalidomSetTogether()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5133_WIN_MainDeco_Top"], "Button", 0, "Castle"), "wait 2", "click 520 200", "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building"], "Button", 0, "Halidom"), "wait 1");
            const string Halidom = "GUI/CollectUI/5421_WIN_Halidom";
            screen = s.Screen(GameSession.Click(screen[Halidom], "Label", 0, "Relics of the Realm(6/6)"), "wait 1");
            Assert.Equal(6, screen[Halidom].Count(i => i.StartsWith("Label [") && i.EndsWith("] 1")));   // a shard of each
            screen = s.Screen(GameSession.Click(screen[Halidom], "Button", 0, "Gain"), "wait 5");
            Assert.Contains("game: CMD_HALIDOM_COMPLETE owner=1001 2=10", s.Log());
            Assert.True(GameSession.Shows(screen[Halidom], "Relics of the Realm(0/6)"));
        }
    }

    [Fact]
    public void BuyingInTheStoreAndTheCashStoreLeftUnpaid()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5137_WIN_Store"], "Button", 0, "Store"), "wait 1");
            var store = screen["GUI/CompulsoryGUI/StoreUI/5367_WIN_Store"];
            Assert.True(GameSession.Shows(store, "12,000"));                               // the lord's silver
            Assert.True(GameSession.Shows(store, "[General]") && GameSession.Shows(store, "[Quality]"));   // the rows' grades
            screen = s.Screen(GameSession.Click(store, "Button", 0, "Buy"), "wait 1");
            var purchase = screen["GUI/CompulsoryGUI/StoreUI/5404_WIN_Purchase"];
            Assert.Contains(purchase, i => i.Contains("Iron Sword"));
            screen = s.Screen(GameSession.Click(purchase, "Button", 0, "Buy"), "wait 2");
            Assert.Contains("game: CG_BUYSHOPITEM_REQ owner=1001 17=4101 18=1913 19=0 20=1", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/StoreUI/5367_WIN_Store"], "11,500"));

            // The cash store lists the server's cash items; recharging gold goes to billing, which
            // makes no purchase: the gold stays as it was.
            screen = s.Screen(GameSession.Click(store, "Button", 0, "Close"), GameSession.Click(screen[Hud + "5145_WIN_Cash"], "Button", 0, "Cash"), "wait 2");
            Assert.Contains("game: PCCOMMAND_CG_REQ_CASHPOINTITEM_BIN", s.Log());
            var cash = screen["GUI/StoreUI/5375_WIN_CashStore"];
            Assert.True(GameSession.Shows(cash, "Starter Pack") && GameSession.Shows(cash, "10 gold") && GameSession.Shows(cash, "Dragon Spear"));
            // The Dragon Spear, then the Starter Pack (its cell's right end, clear of the castle's speech bubble) bought
            // with cash gold: each lands in a bag cell of its own.
            foreach (var item in new[] { GameSession.Click(cash, "Label", 0, "Dragon Spear"), "click 530 265" })
            {
                screen = s.Screen(item, "wait 0.5", GameSession.Click(cash, "Button", 0, "Buy"), "wait 1");
                screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/StoreUI/5404_WIN_Purchase"], "Button", 0, "Buy"), "wait 2");
            }
            Assert.Contains("game: CG_BUYSHOPITEM_REQ owner=1001 17=5001 18=1912", s.Log());
            // The Cash points tab lists the server's cash-point list (the War Drum, at its cash-point price), the
            // Mileage tab the items priced in mileage (the Large silver box): each is bought in its tab's currency.
            foreach (var (tab, name, bought) in new[] { ("Cash points", "War Drum", "17=6201 18=1985"), ("Mileage", "Large silver box", "17=52116 18=1915") })
            {
                screen = s.Screen(GameSession.Click(cash, "Toggle", 0, tab), "wait 1");
                Assert.True(GameSession.Shows(screen["GUI/StoreUI/5375_WIN_CashStore"], name));
                screen = s.Screen("click 530 265", "wait 0.5", GameSession.Click(cash, "Button", 0, "Buy"), "wait 1");
                screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/StoreUI/5404_WIN_Purchase"], "Button", 0, "Buy"), "wait 2");
                Assert.Contains("game: CG_BUYSHOPITEM_REQ owner=1001 " + bought, s.Log());
            }
            var log = s.Log();
            screen = s.Screen(GameSession.Click(cash, "Button", 0, "Cash"), "wait 2");
            Assert.Contains("OpenURL", s.Output);
            Assert.Equal(log, s.Log());                                         // nothing bought, nothing sent
            Assert.True(GameSession.Shows(screen[Hud + "5133_WIN_MainDeco_Top"], "500"));

            // The special sale lists the server's featured item at its gold price.
            screen = s.Screen(GameSession.Click(cash, "Button", 0, "Special Buy"), "wait 1");
            var featured = screen["GUI/CompulsoryGUI/StoreUI/5607_WIN_StoreFeatured"];
            Assert.True(GameSession.Shows(featured, "Dragon Spear") && GameSession.Shows(featured, "50"));
            screen = s.Screen(GameSession.Click(featured, "Button", 0, "Close"), "wait 1", GameSession.Click(cash, "Button", 0, "Close"), "wait 1",
                GameSession.Click(screen[Hud + "5118_WIN_Reinforce"], "Button", 0, "Reinforce"), "wait 1");
            var bag = screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"];
            Assert.True(GameSession.Shows(bag, "Item_4103") && GameSession.Shows(bag, "Item_5001") && GameSession.Shows(bag, "Item_6201"));
            Assert.Equal(2, bag.Count(i => i.EndsWith("] Item_52116")));                    // the lord's, and the one bought
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Xunit;

// Jobs 11, 12 and 16 as a player runs them from the start against the server stand-ins (GameSession): the
// guild and the guild war, the hideout, the country war and the choice of a country, the rankings and the
// hall of fame.
public class GuildNationRankJobTests
{
    const string Hud = "GUI/CompulsoryGUI/HUDMainUI/";

    // The gate keeper, his Guild Area, and a guild's seat there clicked (seat: its click): the seat's window (5599).
    static Dictionary<string, List<string>> GuildSeat(GameSession s, string seat)
    {
        var screen = s.Screen("click 653 237", "wait 2");
        return s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5598_WIN_EnterGuild"], "Button", 0, "Guild Area"), "wait 3", seat, "wait 2");
    }

    [Fact]
    public void TheGuildIsListedManagedAndSignedUpForTheGuildWar()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5116_WIN_Guild"], "Button", 0, "Guild"), "wait 2");
            var guild = screen["GUI/UIGuild/5540_WIN_Guild"];
            Assert.Contains("game: 9023 owner=1001", s.Log());
            Assert.True(GameSession.Shows(guild, "Knights") && GameSession.Shows(guild, "Bors") && GameSession.Shows(guild, "5,400") && GameSession.Shows(guild, "Lions"));

            // The guild's own page: the notice the server sent; a donation under 100 silver is refused.
            screen = s.Screen(GameSession.Click(guild, "Toggle", 0, "Information"), "wait 1");
            guild = screen["GUI/UIGuild/5540_WIN_Guild"];
            Assert.True(GameSession.Shows(guild, "Hunt on Saturday at the river.") && GameSession.Shows(guild, "2,500"));
            // The notice's editor takes the whole notice; a click at the field's right end puts the caret after it.
            screen = s.Screen(GameSession.Click(guild, "Button", 0, "Edit notice"), "wait 1");
            var notice = screen["GUI/UIGuild/5548_WIN_GuildAnnounce"];
            Assert.True(GameSession.Shows(notice, "Hunt on Saturday at the river."));
            s.Screen("click 780 323", "key Backspace", "type , bring spears.", GameSession.Click(notice, "Button", 0, "Confirm"), "wait 1");
            Assert.Contains("game: 9014 0 0 0 0 0 \"Hunt on Saturday at the river, bring spears.\"", s.Log());
            screen = s.Screen(GameSession.Click(guild, "Button", 0, "Donate silver"), "wait 1");
            var donate = screen["GUI/UIGuild/5553_WIN_SilverContribute"];
            screen = s.Screen(GameSession.Click(donate, "TextField"), "type 50", GameSession.Click(donate, "Button", 0, "Confirm"), "wait 1");
            var refusal = screen.Single(w => w.Key.StartsWith("GUI/Utils/140_WIN_ConfirmNormalGDSYS_NOTENOUGH_SILVER")).Value;
            Assert.True(GameSession.Shows(refusal, "Donate at least 100 silver."));
            Assert.DoesNotContain("game: 9027", s.Log());
            screen = s.Screen(GameSession.Click(refusal, "Button"), GameSession.Click(donate, "TextField"), "type 0",
                GameSession.Click(donate, "Button", 0, "Confirm"), "wait 2");
            Assert.Contains("game: 9027 owner=1001 11=500", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/UIGuild/5540_WIN_Guild"], "2,505"));

            // The master accepts the applicant, who then is a member.
            screen = s.Screen(GameSession.Click(guild, "Toggle", 0, "Applicants"), "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/UIGuild/5540_WIN_Guild"], "Percival"));
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuild/5540_WIN_Guild"], "Button", 0, "Accept"), "wait 1",
                GameSession.Click(guild, "Toggle", 0, "Members"), "wait 1");
            Assert.Contains("game: 9028 owner=1001 6=2004 7=9", s.Log());
            guild = screen["GUI/UIGuild/5540_WIN_Guild"];
            Assert.True(GameSession.Shows(guild, "Percival") && GameSession.Shows(guild, "Member") && GameSession.Shows(guild, "Gawain"));

            // The guild war: the sign-up is open; the lord applies.
            screen = s.Screen(GameSession.Click(guild, "Button", 0, "Close"), GameSession.Click(screen[Hud + "5117_WIN_GuildWar"], "Button", 0, "G War"), "wait 2");
            var war = screen["GUI/UIGuild/5580_WIN_GuildWar"];
            Assert.True(GameSession.Shows(war, "You have not applied for this week's guild war."));
            screen = s.Screen(GameSession.Click(war, "Button", 0, "Apply for the guild war"), "wait 2");
            Assert.Contains("game: 9001 owner=1001 9=2 5=1001 8=0", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/UIGuild/5580_WIN_GuildWar"], "Cancel the application"));
            // The last war's top three (league 1's first three), and its ranking in league and place order, the Lions 2nd.
            Assert.True(war.FindIndex(i => i.EndsWith("] Knights")) < war.FindIndex(i => i.EndsWith("] Lions")) && GameSession.Shows(war, "Master : Morgan"));
            screen = s.Screen(GameSession.Click(war, "Toggle", 0, "GWar Rank"), "wait 1");
            war = screen["GUI/UIGuild/5580_WIN_GuildWar"];
            var mine = war.FindIndex(i => i.EndsWith("] My rank in Guild score :"));
            Assert.True(war.FindIndex(i => i.EndsWith("] Lions")) < war.FindIndex(i => i.EndsWith("] Ravens")) && war[mine + 1].EndsWith("] 002"));
            // The Lions' fighters of that war, most war points first: place and name, war points, result rank, class,
            // win rate; the lord's place and war points.
            screen = s.Screen(GameSession.Click(war, "Toggle", 0, "My GWar Info"), "wait 1");
            war = screen["GUI/UIGuild/5580_WIN_GuildWar"];
            int gawain = war.FindIndex(i => i.EndsWith("] 1. Gawain")), lord = war.FindIndex(i => i.EndsWith("] 2. Aldric"));
            Assert.True(gawain >= 0 && lord >= 0);
            Assert.Equal(new[] { "1,800", "1", "1", "66.7%" }, war.GetRange(gawain + 1, 4).Select(i => i.Substring(i.IndexOf("] ") + 2)));
            Assert.Equal(new[] { "1,400", "2", "1", "75%" }, war.GetRange(lord + 1, 4).Select(i => i.Substring(i.IndexOf("] ") + 2)));
            mine = war.FindIndex(i => i.EndsWith("] My rank in Free war :"));
            Assert.True(war[mine + 1].EndsWith("] 002") && war[mine + 3].EndsWith("] 1,400"));
        }
    }

    // Job 11: the master of a guild that took no part in the last guild war (guilder's Hawks): My GWar Info lists
    // no fighter, and the lord's place is none, not the first.
    [Fact]
    public void MyGuildWarInfoShowsNoPlaceForALordWhoDidNotFight()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("guilder", "gld123");
            screen = s.Screen(GameSession.Click(screen[Hud + "5117_WIN_GuildWar"], "Button", 0, "G War"), "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuild/5580_WIN_GuildWar"], "Toggle", 0, "My GWar Info"), "wait 1");
            var war = screen["GUI/UIGuild/5580_WIN_GuildWar"];
            int mine = war.FindIndex(i => i.EndsWith("] My rank in Free war :"));
            Assert.True(mine >= 0 && war[mine + 1].EndsWith("] -"));
        }
    }

    [Fact]
    public void TheCountryWarShowsTheCountriesAndTakesTheLordIn()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5142_WIN_CWar"], "Button", 0, "Country War"), "wait 2");
            var cwar = screen["GUI/CWarUI/5564_WIN_CWar"];
            Assert.True(GameSession.Shows(cwar, "1,250") && GameSession.Shows(cwar, "980") && GameSession.Shows(cwar, "1 . place"));
            Assert.DoesNotContain(cwar, i => i.EndsWith("] CWar Matching"));

            screen = s.Screen(GameSession.Click(cwar, "Button", 0, "CWar Start"), "wait 2");
            Assert.Contains("game: CSREQ_CWAR_REQ_WAR owner=1001 17=1", s.Log());
            cwar = screen["GUI/CWarUI/5564_WIN_CWar"];
            Assert.True(GameSession.Shows(cwar, "CWar Matching") && GameSession.Shows(cwar, "CWar Out"));
            Assert.DoesNotContain(cwar, i => i.EndsWith("] CWar Start"));
            // Seeking a match, the lord can pause it; the week's ranking lists the week's records, the heroes' the
            // countries' lords.
            screen = s.Screen(GameSession.Click(cwar, "Button", 0, "CWar Matching"), "wait 2");
            Assert.Contains("game: CSREQ_CWAR_REQ_PLAYER owner=1001 17=1", s.Log());
            cwar = screen["GUI/CWarUI/5564_WIN_CWar"];
            Assert.True(GameSession.Shows(cwar, "CWar Pause"));
            screen = s.Screen(GameSession.Click(cwar, "Toggle", 0, "Week Rank"), "wait 1");
            cwar = screen["GUI/CWarUI/5564_WIN_CWar"];
            Assert.True(GameSession.Shows(cwar, "Morgan") && GameSession.Shows(cwar, "57.1%"));
            // The month's tabs list its records: by points, and by win rate the lords of 10 battles or more (not Gawain).
            screen = s.Screen(GameSession.Click(cwar, "Toggle", 0, "This month"), "wait 1");
            cwar = screen["GUI/CWarUI/5564_WIN_CWar"];
            Assert.True(cwar.FindIndex(i => i.EndsWith("] Bors")) < cwar.FindIndex(i => i.EndsWith("] Gawain")) && GameSession.Shows(cwar, "260"));
            screen = s.Screen(GameSession.Click(cwar, "Toggle", 0, "Month's win rate"), "wait 1");
            cwar = screen["GUI/CWarUI/5564_WIN_CWar"];
            Assert.True(GameSession.Shows(cwar, "80%") && GameSession.Shows(cwar, "Bors") && !GameSession.Shows(cwar, "Gawain"));
            screen = s.Screen(GameSession.Click(cwar, "Toggle", 0, "Hero Rank"), "wait 1");
            cwar = screen["GUI/CWarUI/5564_WIN_CWar"];
            Assert.True(GameSession.Shows(cwar, "Bors  420") && GameSession.Shows(cwar, "Morgan  380"));
            Assert.True(cwar.FindIndex(i => i.EndsWith("] Bors  420")) < cwar.FindIndex(i => i.EndsWith("] Aldric  260")) && cwar.FindIndex(i => i.EndsWith("] Aldric  260")) < cwar.FindIndex(i => i.EndsWith("] Gawain  60")));  // highest first
            // The guilds' tab: the Lions' order (24115) and points (24116) as the war's reply brings them, the Knights in Yui.
            screen = s.Screen(GameSession.Click(cwar, "Toggle", 0, "Guild Rank"), "wait 1");
            cwar = screen["GUI/CWarUI/5564_WIN_CWar"];
            Assert.True(GameSession.Shows(cwar, "3") && GameSession.Shows(cwar, "450") && GameSession.Shows(cwar, "Knights") && GameSession.Shows(cwar, "900"));
            // The guild's own tab: the Lions' members with an order in the war's records (20607), each with his place,
            // name, wins, losses and win rate; the lord's place and points above.
            screen = s.Screen(GameSession.Click(cwar, "Toggle", 0, "My Guild Rank"), "wait 1");
            var texts = string.Join("|", screen["GUI/CWarUI/5564_WIN_CWar"].Select(i => i.Substring(i.IndexOf("] ") + 2)));
            Assert.Contains("My rank in Free war :|1|260|", texts);
            Assert.Contains("|1|Aldric|75|4|94.9%|2|Gawain|4|0|100%", texts);

            // A lord in a guild cannot change country with the writ.
            screen = s.Screen(GameSession.Click(cwar, "Button", 0, "Close"), GameSession.Click(screen[Hud + "5118_WIN_Reinforce"], "Button", 0, "Reinforce"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], "Box", 0, "Item_52704") + " right", "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/TitleUI/10001_WIN_ChangeCountry"], "Button", 0, "Choc"), "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CANNT_CHANGECOUNTRY_GUILD"], "Leave your guild before changing country."));
            Assert.DoesNotContain("serialized 1352", s.Log());
            // The writ of a new name (5153): the name typed comes back from the server, the writ used up.
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_CANNT_CHANGECOUNTRY_GUILD"], "Button"),
                GameSession.Click(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], "Box", 0, "Item_50043") + " right", "wait 1");
            var naming = screen["GUI/TitleUI/5153_WIN_ChangedName"];
            screen = s.Screen(GameSession.Click(naming, "TextField"), "type Roland", GameSession.Click(naming, "Button", 0, "Change name"), "wait 2");
            Assert.Contains("game: 0 50043 22 0 0 0 \"Roland\"", s.Log());
            Assert.DoesNotContain(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], i => i.EndsWith("] Item_50043"));
            screen = s.Screen(GameSession.Click(screen[Hud + "5116_WIN_Guild"], "Button", 0, "Guild"), "wait 2");
            Assert.True(GameSession.Shows(screen["GUI/UIGuild/5540_WIN_Guild"], "Roland"));
        }
    }

    [Fact]
    public void TheRankingsShowTheLordsAndTheGuilds()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5298_WIN_Rank"], "Button", 0, "Rank"), "wait 2");
            var rank = screen["GUI/RankUI/5500_WIN_MyRanking"];
            Assert.Contains("game: CD_GetMyRankListInfo owner=1001 17=0", s.Log());
            Assert.True(GameSession.Shows(rank, "Bors") && GameSession.Shows(rank, "9,400") && GameSession.Shows(rank, "Knights") && GameSession.Shows(rank, "003") && GameSession.Shows(rank, "5,200"));

            screen = s.Screen(GameSession.Click(rank, "Toggle", 0, "Guild"), "wait 1");
            rank = screen["GUI/RankUI/5500_WIN_MyRanking"];
            Assert.True(GameSession.Shows(rank, "Guild score") && GameSession.Shows(rank, "Ravens") && GameSession.Shows(rank, "2,100") && GameSession.Shows(rank, "1,800"));
            screen = s.Screen(GameSession.Click(rank, "Toggle", 0, "Power"), "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/RankUI/5500_WIN_MyRanking"], "Power"));

            // The guide's rotation week: its ranking opens the short ranking (6019); the HUD's Rank then the rankings.
            screen = s.Screen(GameSession.Click(screen["GUI/RankUI/5500_WIN_MyRanking"], "Button", 0, "Close"), GameSession.Click(screen[Hud + "6004_WIN_GuideOpen"], "Button", 0, "Guide"), "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/6003_WIN_Guide"], "Toggle", 0, "Rotation Week"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/6003_WIN_Guide"], "Button", 0, "Ranking"), "wait 2");
            Assert.Contains("game: 9020 owner=1001", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/RankUI/6019_WIN_ShortRank"], "Guild Chaos"));
            screen = s.Screen(GameSession.Click(screen["GUI/RankUI/6019_WIN_ShortRank"], "Button", 0, "Close"), GameSession.Click(screen["GUI/Utils/6003_WIN_Guide"], "Button", 0, "Close"), "wait 1",
                GameSession.Click(screen[Hud + "5298_WIN_Rank"], "Button", 0, "Rank"), "wait 2");
            Assert.Contains("GUI/RankUI/5500_WIN_MyRanking", screen.Keys);
            Assert.DoesNotContain("GUI/RankUI/6019_WIN_ShortRank", screen.Keys);
        }
    }

    // Job 16: the hall of fame from its sprite in the lord's city (the free war's first three, the lord
    // joining it, an earlier round's record), and the free war's ranking of all servers in the rankings.
    [Fact]
    public void TheHallOfFameShowsTheFreeWarAndTheLordJoinsIt()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            // The hall (CSLocalMapViewController.AddHallofFameSprite: 118, 26 world units; its right edge
            // outside the missions window).
            screen = s.Screen("click 1060 266", "wait 2");
            Assert.Contains("game: 515 owner=1001", s.Log());
            var hall = screen["GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame"];
            Assert.True(GameSession.Shows(hall, "Bors") && GameSession.Shows(hall, "860") && GameSession.Shows(hall, "My points: 410 points"));
            // The guild total war's last round, its three cards (GuildTotalWar round 1, ranks 1 to 3).
            Assert.True(GameSession.Shows(hall, "Iron Banner") && GameSession.Shows(hall, "Corin") && GameSession.Shows(hall, "Grey Hawks"));
            screen = s.Screen(GameSession.Click(hall, "Button", 0, "Join the free war"), "wait 2");
            Assert.Contains("game: 512 owner=1001 17=1", s.Log());
            hall = screen["GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame"];
            Assert.True(GameSession.Shows(hall, "You fight in the free war.") && GameSession.Shows(hall, "Leave the free war"));

            // The record: the rounds; the earlier one asked for and shown.
            screen = s.Screen(GameSession.Click(hall, "Toggle", 0, "Record"), "wait 1");
            hall = screen["GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame"];
            screen = s.Screen(GameSession.Click(hall, "Label", 0, "12/05, 20:00"), "wait 2");
            Assert.Contains("game: 516 owner=1001 17=2", s.Log());
            Assert.Single(s.Log().Split('\n'), l => l.StartsWith("game: 516 "));     // one click, one request
            hall = screen["GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame"];
            Assert.True(GameSession.Shows(hall, "Started : 2026/12/05, 20:00") && GameSession.Shows(hall, "910"));

            // The rankings' free war tab: its serialized request answered with every server's lords.
            screen = s.Screen(GameSession.Click(hall, "Button", 0, "Close"), GameSession.Click(screen[Hud + "5298_WIN_Rank"], "Button", 0, "Rank"), "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/RankUI/5500_WIN_MyRanking"], "Toggle", 0, "Share Freewar"), "wait 2");
            Assert.Contains("game: serialized 1045", s.Log());
            var rank = screen["GUI/RankUI/5500_WIN_MyRanking"];
            Assert.True(GameSession.Shows(rank, "Gawain") && GameSession.Shows(rank, "Stand-in(Local)") && GameSession.Shows(rank, "720"));
            Assert.True(GameSession.Shows(rank, "My rank in Free war :"));
        }
    }

    // Job 11: the guild's skills (its buildings from 200 on); the hideout from the guild's gate keeper in
    // the lord's city; its forge's tabs (the one asked for, the members' rank); its castle's window, the
    // upgrade confirmed and counting down; its resolution hall, a recipe's slots filled and sent.
    [Fact]
    public void TheHideoutIsEnteredAndItsCastleUpgraded()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Hud + "5116_WIN_Guild"], "Button", 0, "Guild"), "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuild/5540_WIN_Guild"], "Toggle", 0, "Skills"), "wait 1");
            var guild = screen["GUI/UIGuild/5540_WIN_Guild"];
            Assert.True(GameSession.Shows(guild, "Guild Banner") && GameSession.Shows(guild, "War Chest"));
            // The master's contribution (MemberPresentment) lets him use the banner: its buff for an hour.
            screen = s.Screen(GameSession.Click(guild, "Button", 0, "Use"), "wait 2");
            Assert.Contains("game: 9000 owner=1001 12=201", s.Log());
            Assert.Contains(screen["GUI/UIGuild/5540_WIN_Guild"], i => i.Contains("] [Owned](59:"));
            screen = s.Screen(GameSession.Click(guild, "Button", 0, "Close"), "wait 1");

            // The gate keeper (AddEnterGuildSprite: 21.4, 34.2 world units).
            screen = s.Screen("click 653 237", "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5598_WIN_EnterGuild"], "Button", 0, "Guild Agit"), "wait 3");
            Assert.Contains("game: 428 owner=1001 17=1009100 18=0", s.Log());
            // The forge (GaBldgList 3: 780, 320) opens on the tab asked for, 01 (decomposing); its tab 03 ranks
            // the members by their forge experience.
            screen = s.Screen("click 780 320", "wait 2");
            Assert.Contains("game: 432 owner=1001 17=2 18=0", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], "01 [on]") && GameSession.Shows(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], "Decompose"));
            // Its slot 0 (the first of 5513_TXT_DecomposeList's rows, each holding its buttons; the forge's level 1 and
            // the lord's experience open it alone): Decompose, the lord's sword (5596's material list, first row) taken,
            // confirmed: job 200 goes out, 5596 closes and the forge is asked anew; the row reads the job's time left.
            // Its Cancel, confirmed: the slot is emptied. Then tab 02, slot 0's Make: 5597 on the Dragon Spear, its
            // material (Item_4101, the material list's first row) taken: Making (the forge's craft grade from its reply)
            // confirmed: job 300, whose row reads its time left and its gauge the job's figures; its Skip, confirmed,
            // finishes it.
            var slots = screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"].Where(i => i.EndsWith("] Decompose")).ToList();
            Assert.Equal(4, slots.Count);
            screen = s.Screen(GameSession.Click(slots, "Button", 0), "wait 1", "click 505 290 right", "wait 1");
            // The material list's rows show their items' icons (the sword's, the ring's).
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgit/5596_WIN_AgitDecompose"], "Item_4201"));
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5596_WIN_AgitDecompose"], "Button", 0, "Decompose"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalGASYS_DECOMPOSE_GACRAFT"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: 430 owner=1001 17=200 ", s.Log());
            Assert.False(screen.ContainsKey("GUI/UIGuildAgit/5596_WIN_AgitDecompose"));
            Assert.Equal(2, s.Log().Split("game: 432 owner=1001 17=2 18=0").Length - 1);
            Assert.Contains(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], i => i.Contains("] Time left 00:59:5"));
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], "Button", 0, "Decompose Cancel"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalGASYS_DECOMPOSE_CANCEL"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: 439 owner=1001 17=200", s.Log());
            Assert.DoesNotContain(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], i => i.Contains("] Time left"));
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], "Toggle", 0, "02"), "wait 2");
            slots = screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"].Where(i => i.EndsWith("] Make")).ToList();
            Assert.Equal(4, slots.Count);
            screen = s.Screen(GameSession.Click(slots, "Button", 0), "wait 1", "click 334 418 right", "wait 1");
            Assert.Contains("Box [311 395 40 40] Item_4101", screen["GUI/UIGuildAgit/5597_WIN_AgitMaking"]);
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5597_WIN_AgitMaking"], "Button", 0, "Making"), "wait 1");
            Assert.Contains("GUI/Utils/160_WIN_SelectNormalGASYS_MANUFACTURE_GACRAFT", screen.Keys);
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalGASYS_MANUFACTURE_GACRAFT"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: 430 owner=1001 17=300 ", s.Log());
            Assert.False(screen.ContainsKey("GUI/UIGuildAgit/5597_WIN_AgitMaking"));
            Assert.Equal(2, s.Log().Split("game: 432 owner=1001 17=2 18=1").Length - 1);
            Assert.Contains(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], i => i.Contains("]  00:59:5"));
            // The making row's caption names its time left.
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], "Time left"));
            // Its gauge counts the Dragon Spear's make time (Item 4103's ITEM_MNF_REQ_TIME, 3600), moving as time passes.
            var made = screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"].Single(i => i.EndsWith(" / 3,600"));
            screen = s.Screen("wait 3");
            Assert.Contains(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], i => i.EndsWith(" / 3,600") && i != made);
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], "Button", 0, "Make Skip"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalGASYS_INIT_COOLTIME_USINGGOLD_GACRAFT"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: 431 owner=1001 17=300", s.Log());
            Assert.DoesNotContain(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], i => i.Contains("]  00:59:"));
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"], "Toggle", 0, "03"), "wait 1");
            var forge = screen["GUI/UIGuildAgit/5513_WIN_AgitWorkshop"];
            Assert.Contains("001 Gawain 33 Elder 45 002 Aldric 30 Master 20", string.Join(" ", forge.Where(i => i.StartsWith("Label [")).Select(i => i.Substring(i.IndexOf("] ") + 2))));
            screen = s.Screen(GameSession.Click(forge, "Button", 0, "End"), "wait 1");
            // The mine (GaBldgList 2: 550, 250): its four mining slots.
            screen = s.Screen("click 550 250", "wait 2");
            Assert.Contains("game: 432 owner=1001 17=1 18=0", s.Log());
            Assert.Equal(4, screen["GUI/UIGuildAgit/5512_WIN_AgitMine"].Count(i => i.EndsWith("] Mininig")));
            // Mining the first slot: its row shows the time left (5512_LBL_MiningTime).
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5512_WIN_AgitMine"], "Button", 0, "Mininig"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalGASYS_MINE_GAMINE_FORSILVER"], "Button", 0, "Select"), "wait 3");
            Assert.Contains(screen["GUI/UIGuildAgit/5512_WIN_AgitMine"], i => i.Contains("] Time left 00:59:5"));
            // The castle (GaBldgList 1: 300, 300).
            screen = s.Screen("click 300 300", "wait 2");
            Assert.Contains("game: 432 owner=1001 17=0 18=0", s.Log());
            var castle = screen["GUI/UIGuildAgit/5511_WIN_AgitCastle"];
            Assert.True(GameSession.Shows(castle, "Upgrade") && GameSession.Shows(castle, "Lv 1"));
            screen = s.Screen(GameSession.Click(castle, "Button", 0, "Upgrade"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalGASYS_BUILD_GACASTLE"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: 430 owner=1001 17=1 18=0 19=0", s.Log());
            castle = screen["GUI/UIGuildAgit/5511_WIN_AgitCastle"];
            Assert.True(GameSession.Shows(castle, "Upgrade Skip"));
            Assert.Contains(castle, i => i.EndsWith("] 00:59:59") || i.EndsWith("] 00:59:58") || i.EndsWith("] 00:59:57"));
            // Its Upgrade Skip, confirmed: job 1 is finished and the castle's count ends.
            screen = s.Screen(GameSession.Click(castle, "Button", 0, "Upgrade Skip"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalGASYS_INIT_COOLTIME_USINGGOLD"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: 431 owner=1001 17=1", s.Log());
            castle = screen["GUI/UIGuildAgit/5511_WIN_AgitCastle"];
            Assert.True(GameSession.Shows(castle, "Upgrade") && !GameSession.Shows(castle, "Upgrade Skip"));
            Assert.DoesNotContain(castle, i => i.Contains("] 00:59:"));
            // The resolution hall (380, 400), Dara's recipe: each slot names what it takes, which the lord owns; his
            // rows of My Cmd right-clicked fill the slots; Resolution sends them and the reply takes them.
            screen = s.Screen(GameSession.Click(castle, "Button", 0, "End"), "wait 1", "click 380 400", "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5516_WIN_AgitResolution"], "Label", 0, "Dara"), "wait 1");
            var resolution = screen["GUI/UIGuildAgit/5516_WIN_AgitResolution"];
            // The rows of My Cmd show their commanders' portraits.
            Assert.All(resolution.Where(i => i.Contains(" 32 32]")), i => Assert.Contains("] CMD_", i));
            Assert.True(GameSession.Shows(resolution, "Bandit Chief") && GameSession.Shows(resolution, "Old Advisor") && GameSession.Shows(resolution, "3 grade"));
            Assert.Equal(4, resolution.Count(i => i.EndsWith("] Owned")));
            screen = s.Screen(Enumerable.Range(0, 4).Select(n => GameSession.Click(resolution, "Box", n, " 32 32]") + " right").ToArray());
            Assert.Equal(4, screen["GUI/UIGuildAgit/5516_WIN_AgitResolution"].Count(i => i.EndsWith("] Ready")));
            screen = s.Screen(GameSession.Click(resolution, "Button", 0, "Resolution"), "wait 5");
            Assert.Contains("game: Packet_CMD_CS_COMMANDERITEMTUNCONFITM owner=1001 1=1004 2=90201 3=90202 4=90203 5=90204", s.Log());
            Assert.Equal(4, screen["GUI/UIGuildAgit/5516_WIN_AgitResolution"].Count(i => i.EndsWith("] Not equipped")));
        }
    }

    // Job 11: chaos: the guild area from the gate keeper (the chaos war's ranks), the Lions' seat there,
    // and their chaos field entered, its HUD naming the field's guild; a member there clicked.
    [Fact]
    public void TheGuildAreaLeadsToTheChaosField()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen("click 653 237", "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5598_WIN_EnterGuild"], "Button", 0, "Guild Area"), "wait 3");
            Assert.Contains("game: 9020 owner=1001", s.Log());
            Assert.Contains("game: 426 owner=1001 17=0", s.Log());
            var ranks = screen["GUI/UIGuildAgitWar/5917_WIN_HUD_GChaosRank"];
            Assert.True(GameSession.Shows(ranks, "Lions") && GameSession.Shows(ranks, "Knights"));
            // The ranks' window (5602) from the HUD's Rank.
            screen = s.Screen(GameSession.Click(ranks, "Button", 0, "Rank"), "wait 2");
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgit/5602_WIN_GuildChaosRank"], "Knights"));
            // Its log tab pages the lord's chaos log that came with the ranks.
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5602_WIN_GuildChaosRank"], "Toggle", 0, "Chaos log"), "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgit/5602_WIN_GuildChaosRank"], "1 / 1"));
            Assert.Contains(screen["GUI/UIGuildAgit/5602_WIN_GuildChaosRank"], i => i.Contains("won an attack on a hero"));
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5602_WIN_GuildChaosRank"], "Button", 0, "End"), "wait 1");
            // The Lions' seat (LocalEstate place 0: 120, 200), with the lord's uses of the guild buffs.
            screen = s.Screen("click 120 200", "wait 2");
            var area = screen["GUI/UIGuildAgit/5599_WIN_GuildAreaInfo"];
            Assert.Contains(area, i => i.Contains("] Lions"));
            Assert.True(GameSession.Shows(area, "Attack: 3/12") && GameSession.Shows(area, "Attack: 4/5"));
            screen = s.Screen(GameSession.Click(area, "Button", 0, "Guild Chaos"), "wait 3");
            Assert.Contains("game: 530 owner=1001 17=1009100", s.Log());
            Assert.Contains("GUI/UIGuildAgitWar/6012_WIN_ChaosWarMyInfo", screen.Keys);
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgitWar/5903_WIN_AWarGuildInfo"], "Lions"));
            Assert.DoesNotContain("GUI/UIGuildAgit/5599_WIN_GuildAreaInfo", screen.Keys);
            // A member of the field clicked (Gawain at the east gate, GuildChaosPos row 2: 612, 196): his info
            // asked for and shown in 5601.
            screen = s.Screen("click 612 196", "wait 2");
            Assert.Contains("game: REQ_OTHER_PLAYER_INFO owner=1001 17=2003", s.Log());
            var member = screen["GUI/UIGuildAgit/5601_WIN_GuildChaosUserInfo"];
            Assert.True(GameSession.Shows(member, "Chaos points : 120") && GameSession.Shows(member, "Gawain guards the east gate."));
            // His mock attack, confirmed: the battle is fought and its result shown on the field.
            screen = s.Screen(GameSession.Click(member, "Button", 0, "Attack Mock"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalSYS_ChaosMock_Battle"], "Button", 0, "Select"), "wait 5");
            Assert.Contains("game: 90001 owner=1001 17=2003 18=1", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/PVPUI/5321_WIN_PVP_Result"], "Fame : 20"));
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgitWar/5903_WIN_AWarGuildInfo"], "Lions"));
        }
    }

    // Job 11: the hideout war: the raider (accounts.txt) in the guild area clicks the Knights' seat (LocalEstate
    // place 1: 210, 240), enters their hideout for the charge asked, and its war HUD shows the Knights and his
    // swag; his troop (drawn there) walks to their town hall (300, 300), whose 5907 Plunder takes silver into
    // his swag once (a second click sends nothing), and to their mine (5908: their iron and the silver left),
    // whence their forge (5909: battle souls) and dungeon (5910) are in reach; he leaves it. His entry for the day used, the Ravens' hideout is refused.
    [Fact]
    public void AnotherGuildsHideoutIsRaidedOnceADay()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("raider", "rdr123");
            screen = GuildSeat(s, "click 210 240");
            var area = screen["GUI/UIGuildAgit/5599_WIN_GuildAreaInfo"];
            Assert.True(GameSession.Shows(area, "Knights  Lv5") && GameSession.Shows(area, "1,200"));
            screen = s.Screen(GameSession.Click(area, "Button", 0, "Guild Agit"), "wait 2");
            var charge = screen["GUI/Utils/160_WIN_SelectNormalGAWSYS_ATTACK_RECHARGE"];
            Assert.True(GameSession.Shows(charge, "Recharge attacks for 10 guild points?"));
            screen = s.Screen(GameSession.Click(charge, "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: 428 owner=1818 17=1009078 18=1", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgitWar/5903_WIN_AWarGuildInfo"], "Knights"));
            var swag = screen["GUI/UIGuildAgitWar/5904_WIN_AWarSwagInfo"];
            Assert.True(GameSession.Shows(swag, "40") && GameSession.Shows(swag, "120") && GameSession.Shows(swag, "300") && GameSession.Shows(swag, "500"));

            screen = s.Screen("click 340 330 right", "wait 4", "click 300 300", "wait 1");
            Assert.Contains("game: REQ_SERVER_PKT_CHARACTER_MOVE owner=1818", s.Log());
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgitWar/5907_WIN_AWarCastle"], "Button", 0, "Plunder"), "wait 6");
            Assert.Contains("game: 9004 owner=1818 15=0", s.Log());
            Assert.Contains("game: 9003 owner=1818 15=0 14=0", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgitWar/5904_WIN_AWarSwagInfo"], "700"));
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgitWar/5907_WIN_AWarCastle"], "Button", 0, "Plunder"), "wait 1");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(s.Log(), "game: 9004 "));
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgitWar/5907_WIN_AWarCastle"], "Button", 0, "End"), "wait 1", "click 586 269 right", "wait 4", "click 550 250", "wait 1");
            var mine = screen["GUI/UIGuildAgitWar/5908_WIN_AWarMine"];
            Assert.True(GameSession.Shows(mine, "1,500") && GameSession.Shows(mine, "1,800"));
            screen = s.Screen(GameSession.Click(mine, "Button", 0, "End"), "wait 1", "click 610 300 right", "wait 4", "click 760 300", "wait 1");
            Assert.True(GameSession.Shows(screen["GUI/UIGuildAgitWar/5909_WIN_AWarWorkshop"], "300"));
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgitWar/5909_WIN_AWarWorkshop"], "Button", 0, "End"), "wait 1", "click 640 460", "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgitWar/5910_WIN_AWarDungeon"], "Button", 0, "End"), "wait 1");

            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgitWar/5902_WIN_AWarOut"], "Button", 0, "Out"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalGAWSYS_GA_OUT"], "Button", 0, "Select"), "wait 3");
            Assert.Contains("game: 429 owner=1818", s.Log());
            Assert.DoesNotContain(screen.Keys, k => k.StartsWith("GUI/UIGuildAgitWar/"));

            screen = GuildSeat(s, "click 300 280");
            screen = s.Screen(GameSession.Click(screen["GUI/UIGuildAgit/5599_WIN_GuildAreaInfo"], "Button", 0, "Guild Agit"), "wait 2");
            Assert.True(GameSession.Shows(screen["GUI/Utils/140_WIN_ConfirmNormalNSYS_ALREADY_OVER_CHANCE"], "No chances are left."));
            Assert.DoesNotContain("game: 428 owner=1818 17=1009079", s.Log());
        }
    }

    // Job 12: the public office from the castle (520, 200) and its 5129 window: what the office held and the
    // next one need (Stipend), met by the lord's castle level, fame and justice; promoted, the next office's.
    [Fact]
    public void ThePublicOfficeShowsWhatTheNextOfficeNeeds()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen("click 520 200", "wait 2");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building"], "Button", 0, "Public office"), "wait 2");
            var office = screen["GUI/CollectUI/5562_WIN_PublicOffice"];
            Assert.True(GameSession.Shows(office, "Castle Lv 1") && GameSession.Shows(office, "Castle Lv 3") && GameSession.Shows(office, "Fame 500") && GameSession.Shows(office, "Justice 50"));
            screen = s.Screen(GameSession.Click(office, "Button", 0, "Promotion"), "wait 2");
            Assert.Contains("game: PCCOMMAND_CS_REQ_STIPEND_UPGRADE owner=1001", s.Log());
            office = screen["GUI/CollectUI/5562_WIN_PublicOffice"];
            Assert.True(GameSession.Shows(office, "Castle Lv 6") && GameSession.Shows(office, "Fame 3,000") && GameSession.Shows(office, "Justice 300"));
        }
    }

    // Job 12: a lord without a country is asked to choose one when the game has loaded (5560); he
    // joins Yui, then changes to Choc with the writ from his bag; entered again, he joins O with gold; the HUD shows each.
    [Fact]
    public void ALordWithoutACountryChoosesOne()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter("nomad", "nmd123");
            var nation = screen["GUI/NationUI/5560_WIN_Nation"];
            screen = s.Screen(GameSession.Click(nation, "Button", 0, "Yui Select"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_CHOOSE_COUNTRY_CONFIRM"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: RandomSetNationCmd owner=1007 17=1", s.Log());
            Assert.DoesNotContain(screen.Keys, k => k.StartsWith("GUI/NationUI/"));
            Assert.True(GameSession.Shows(screen[Hud + "5133_WIN_MainDeco_Top"], "Yui"));

            // The writ of a new country from the bag (right button): Choc, confirmed, sent and shown.
            screen = s.Screen(GameSession.Click(screen[Hud + "5118_WIN_Reinforce"], "Button", 0, "Reinforce"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"], "Box", 0, "Item_52704") + " right", "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/TitleUI/10001_WIN_ChangeCountry"], "Button", 0, "Choc"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_CHANGE_COUNTRY"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: serialized 1352 1 bytes 02", s.Log());
            Assert.DoesNotContain(screen.Keys, k => k.StartsWith("GUI/TitleUI/10001"));
            Assert.True(GameSession.Shows(screen[Hud + "5133_WIN_MainDeco_Top"], "Choc"));

            // Entered again without a country: O chosen with gold (its Constraint), sent and shown.
            s.Restart();
            screen = s.Enter("nomad", "nmd123");
            screen = s.Screen(GameSession.Click(screen["GUI/NationUI/5560_WIN_Nation"], "Button", 0, "O Constraint"), "wait 1");
            screen = s.Screen(GameSession.Click(screen["GUI/Utils/160_WIN_SelectNormalNSYS_CHOOSE_COUNTRY_USINGGOLD"], "Button", 0, "Select"), "wait 2");
            Assert.Contains("game: GoldSetNationCmd owner=1007 17=3", s.Log());
            Assert.DoesNotContain(screen.Keys, k => k.StartsWith("GUI/NationUI/"));
            Assert.True(GameSession.Shows(screen[Hud + "5133_WIN_MainDeco_Top"], "O"));
        }
    }
}


using System.Collections.Generic;
using System.Linq;
using Xunit;

// Jobs 11, 12 and 16 as a player runs them from the start against the server stand-ins (GameSession): the
// guild and the guild war, the country war, the rankings.
public class GuildNationRankJobTests
{
    const string Hud = "GUI/CompulsoryGUI/HUDMainUI/";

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
        }
    }
}

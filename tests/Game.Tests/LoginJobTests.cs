using System.Linq;
using Xunit;

// Job 2, logging in: the part ServerTests leaves, a new lord named by typing (the name window's checks, then
// the name sent to the game server, which sends the new lord's data).
public class LoginJobTests
{
    [Fact]
    public void ANewLordIsNamedByTypingAfterANameWithASpaceIsRefused()
    {
        using (var s = new GameSession())
        {
            var screen = s.Title();
            // Return logs in once: no second connect refused with "The server is closed.".
            string button = GameSession.Click(screen["StartView/Prefabs/5152_WIN_Login"], "Button");
            screen = s.Screen(GameSession.LogIn(screen, "newbie", "new123").Select(c => c == button ? "key Return" : c).ToArray());
            Assert.DoesNotContain(screen.Keys, k => k.StartsWith("GUI/Utils/140_WIN_ConfirmNormal"));
            screen = s.Screen(GameSession.ChooseServer(screen));
            var naming = screen["StartView/Prefabs/5151_WIN_NameGeneration"];
            string field = GameSession.Click(naming, "TextField"), create = GameSession.Click(naming, "Button", 0, "Create");

            screen = s.Screen(field, "type ab cd", create, "wait 1");
            Assert.Contains(screen["StartView/Prefabs/5151_WIN_NameGeneration"], i => i.StartsWith("Label [") && i.EndsWith("] Names may not contain spaces."));
            Assert.DoesNotContain("PCOMMANDID_CG_SEND_NICKNAME", s.Log());

            screen = s.Screen(new[] { field }.Concat(Enumerable.Repeat("key Backspace", 5)).Concat(new[] { "type Arthur", create, "wait 4" }).ToArray());
            Assert.Contains("game: PCOMMANDID_CG_SEND_NICKNAME 0 0 0 0 0 \"Arthur\"", s.Log());
            Assert.Contains("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top", screen.Keys);
            Assert.DoesNotContain("StartView/Prefabs/5151_WIN_NameGeneration", screen.Keys);
        }
    }
}

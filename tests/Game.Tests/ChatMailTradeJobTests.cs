using System.Collections.Generic;
using System.Linq;
using Xunit;

// Jobs 13-15 from the start: chat and mail of the lord "tester" (players/lord.txt), trade of "gm", answered by
// stubs/Servers/replies/jobs1315.txt (another lord, Bran, chats, writes and sells there), and the guild chat of
// "guilder" (players/guilder.txt).
public class ChatMailTradeJobTests
{
    const string Top = "GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top";
    const string Bottom = "GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom";
    const string Output = "GUI/CompulsoryGUI/ChattingUI/5101_WIN_ChatingOutput";
    const string Input = "GUI/CompulsoryGUI/ChattingUI/5100_WIN_ChatingInput";
    const string Message = "GUI/Utils/140_WIN_ConfirmNormal";
    const string Question = "GUI/Utils/160_WIN_SelectNormal";

    [Fact]
    public void ChatGoesOutOnTheChosenChannelAWhisperIsAnsweredAndABannedLordIsListed()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            // The chat server's consent puts the lord on the world channel; "/n " moves him to his nation's.
            string chat = GameSession.Click(screen[Bottom], "Button", 0, "Chat");
            screen = s.Screen(chat, "wait 0.3");
            Assert.Contains(screen[Input], i => i.EndsWith("] World"));
            screen = s.Screen("type /n for the nation", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG_WORLD 1001 0 0 0 0 \"{AID 1001}[Aldric] for the nation\"", s.Log());
            Assert.Contains(screen[Output], i => i.EndsWith("[Aldric] for the nation"));
            Assert.Contains(screen[Output], i => i.EndsWith("[Bran] hello there"));

            // "/g " talks on the channel of his guild, the Lions (1009100), and turns to its tab.
            screen = s.Screen(chat, "wait 0.3", "type /g for the lions", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG 1009100 0 0 0 0 \"{AID 1001}[Aldric] for the lions\"", s.Log());
            Assert.Contains(screen[Output], i => i.EndsWith("] Guild [on]"));
            screen = s.Screen(GameSession.Click(screen[Output], "Toggle", 0, "All"), "wait 0.3");

            // Bran's line links his ring: a click asks its owner for it, and its tooltip shows it.
            screen = s.Screen(GameSession.Click(screen[Output], "Button", 0, "[Jade Ring]"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_SHOW_OTHERS_WEAPON_INFO owner=2005 17=2005 18=805", s.Log());
            var tooltip = screen["GUI/CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo2"];
            Assert.Contains(tooltip, i => i.Contains("A ring of green jade."));
            Assert.True(GameSession.Shows(tooltip, "Jade Ring") && GameSession.Shows(tooltip, "Ring[General]") && GameSession.Shows(tooltip, "Required level:  1"));
            Assert.True(GameSession.Shows(tooltip, "Item_4201"));

            // The channel list names each channel; the area's is chosen and talked on.
            screen = s.Screen(GameSession.Click(tooltip, "Button", 0, "Close"), chat, "wait 0.3");
            screen = s.Screen(GameSession.Click(screen[Input], "Button"), "wait 0.3");
            var channels = screen["GUI/CompulsoryGUI/ChattingUI/5550_WIN_ChatingChannel"];
            Assert.True(GameSession.Shows(channels, "Nation") && GameSession.Shows(channels, "Dungeon"));
            screen = s.Screen(GameSession.Click(channels, "Label", 0, "Area"), "wait 0.3", GameSession.Click(screen[Input], "TextField"),
                "type near here", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG 5 0 0 0 0 \"{AID 1001}[Aldric] near here\"", s.Log());

            // A whisper to Bran ("/w Bran "): echoed to the lord, and Bran's answer comes back.
            screen = s.Screen(chat, "type /w Bran see you", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_CHAT_WHISPER_BINARY", s.Log());
            Assert.Contains(screen[Output], i => i.EndsWith("[Bran] (to) see you"));
            Assert.Contains(screen[Output], i => i.EndsWith("[Bran] (from) got it"));
            Assert.Contains(screen[Output], i => i.EndsWith("] Alarm_Whisper"));   // the whisper alarm blinks

            // No dungeon to talk in: the channel stays, and the game says why.
            screen = s.Screen(chat, "type /p x", "wait 0.3");
            Assert.Contains(screen[Output], i => i.EndsWith("] There is no place left in the dungeon."));
            Assert.Contains(screen[Input], i => i.EndsWith("] Whisper"));

            // The ban list: Bran added by name; the server's list holds him.
            screen = s.Screen(GameSession.Click(screen[Bottom], "Button", 0, "Ban list"), "wait 0.3");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/ChattingUI/5102_WIN_ChatingBanUser"], "Button", 0, "Add User"), "wait 0.3");
            var input = screen["GUI/CompulsoryGUI/ChattingUI/5119_WIN_ChatingBanInput"];
            screen = s.Screen(GameSession.Click(input, "TextField"), "type Bran", GameSession.Click(input, "Button", 0, "Confirm"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_GM_CHATUSER_ACTION_BINARY", s.Log());
            var bans = screen["GUI/CompulsoryGUI/ChattingUI/5102_WIN_ChatingBanUser"];
            Assert.Contains(bans, i => i.EndsWith("] ban (1 / 10)"));
            Assert.Contains(bans, i => i.StartsWith("Button [") && i.EndsWith("] unban"));
            Assert.True(GameSession.Shows(bans, "Bran"));
        }
    }

    [Fact]
    public void AGuildLineRaisesTheGuildAlarmAndTheGuildsChatGoesOutOnTheGuildsChannel()
    {
        using (var s = new GameSession())
        {
            // The lord "guilder" (players/guilder.txt) masters the guild 1000001; Gawain calls on its channel
            // while the lord reads all channels: the guild's alarm blinks, and its tab shows the line.
            var screen = s.Enter("guilder", "gld123");
            string chat = GameSession.Click(screen[Bottom], "Button", 0, "Chat");
            screen = s.Screen(chat, "wait 0.3", "type hi all", "key Return", "wait 1");
            Assert.Contains(screen[Output], i => i.EndsWith("] Alarm_Guild"));
            screen = s.Screen(GameSession.Click(screen[Output], "Toggle", 0, "Guild"), "wait 0.5");
            Assert.Contains(screen[Output], i => i.EndsWith("] [Gawain] to the gate, all"));
            Assert.DoesNotContain(screen[Output], i => i.EndsWith("] Alarm_Guild"));

            // "/g " talks on the guild's channel; the line and Gawain's answer come back on its tab.
            screen = s.Screen(chat, "wait 0.3", "type /g to the guild", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG 1000001 0 0 0 0 \"{AID 1020}[Aldric] to the guild\"", s.Log());
            Assert.Contains(screen[Output], i => i.EndsWith("] [Aldric] to the guild"));
            Assert.Contains(screen[Output], i => i.EndsWith("] [Gawain] on my way"));
        }
    }

    [Fact]
    public void TheChatOutputEndsAtItsNewestLineAndTheInputTakesALongLine()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            string chat = GameSession.Click(screen[Bottom], "Button", 0, "Chat");
            // Each line comes back with Bran's two: three lines overflow the output's area (y 466-616), which
            // scrolls to the newest.
            screen = s.Screen(chat, "wait 0.3", "type who wants this jade ring, fair price", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG_WORLD 1000 0 0 0 0 \"{AID 1001}[Aldric] who wants this jade ring, fair price\"", s.Log());
            screen = s.Screen(chat, "wait 0.3", "type line 2", "key Return", "wait 1", chat, "wait 0.3", "type line 3", "key Return", "wait 1");
            string last = screen[Output].Last(i => i.EndsWith("] [Aldric] line 3"));
            float y = float.Parse(last.Split('[', ']')[1].Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(y, 466f, 616f - 17f * 3 + 0.5f);

            // The input takes 46 characters, and a line longer than the output wraps inside it (right edge x 430).
            screen = s.Screen(chat, "wait 0.3", "type the caravan leaves at noon from the east gate, bring water", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG_WORLD 1000 0 0 0 0 \"{AID 1001}[Aldric] the caravan leaves at noon from the east gate,\"", s.Log());
            foreach (var i in screen[Output].Where(i => i.StartsWith("Label [") || i.StartsWith("Button [")))
            {
                var r = i.Split('[', ']')[1].Split(' ').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                Assert.True(r[0] + r[2] <= 430f, i);
            }

            // The size toggle turned on makes the output taller upwards: its top rises by 100, its bottom stays.
            System.Func<List<string>, float[]> frame = w => w.First(i => i.StartsWith("Group [")).Split('[', ']')[1].Split(' ')
                .Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            var small = frame(screen[Output]);
            screen = s.Screen(GameSession.Click(screen[Output], "Toggle", 0, "Size"), "wait 0.3");
            var tall = frame(screen[Output]);
            Assert.Equal(small[1] - 100f, tall[1]);
            Assert.Equal(small[1] + small[3], tall[1] + tall[3]);
        }
    }

    [Fact]
    public void ACommanderLinkedFromTheTroopsWindowGoesOutInTheLineAndItsLinkOpensTheCommandersTooltip()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"], "Button"), "wait 1");
            const string Troops = "GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops";
            screen = s.Screen(GameSession.Click(screen[Troops], "Label", 0, "Aren"), "wait 0.5");
            screen = s.Screen(GameSession.Click(screen[Troops], "Button", 0, "Link"), "wait 0.5", "type meet my captain", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG_WORLD 1000 0 0 0 0 \"{AID 1001}[Aldric] {CMD 90001 1001}[Aren]{C F05A1EFF}meet my captain\"", s.Log());

            screen = s.Screen(GameSession.Click(screen[Troops], "Button", 0, "Close"), "wait 0.5");
            screen = s.Screen(GameSession.Click(screen[Output], "Button", 0, "[Aren]"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_SHOW_OTHERS_COMMANDER_INFO owner=1001 17=1001 18=90001", s.Log());
            Assert.True(GameSession.Shows(screen["GUI/CompulsoryGUI/TooltipUI/5374_TLT_EIDCmdInfo2"], "Lv. 20"));

            // The bag's Link: an item chosen by one click on its cell.
            const string Bag = "GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear";
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"], "Button", 0, "Reinforce"), "wait 1");
            screen = s.Screen(GameSession.Click(screen[Bag], "Box", 0, "Item_4201"), "wait 0.3", GameSession.Click(screen[Bag], "Button", 0, "Link"),
                "wait 0.5", "type my ring", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG_WORLD 1000 0 0 0 0 \"{AID 1001}[Aldric] {ITM 70002 4201}[Jade Ring]{C F05A1EFF}my ring\"", s.Log());

            // Two links and words go out whole.
            screen = s.Screen(GameSession.Click(screen[Bag], "Box", 0, "Item_4101"), "wait 0.3", GameSession.Click(screen[Bag], "Button", 0, "Link"), "wait 0.5",
                GameSession.Click(screen[Bag], "Box", 0, "Item_4201"), "wait 0.3", GameSession.Click(screen[Bag], "Button", 0, "Link"), "wait 0.5",
                "type both cheap", "key Return", "wait 1");
            Assert.Contains("game: PCOMMANDID_CH_CHATMSG_WORLD 1000 0 0 0 0 \"{AID 1001}[Aldric] {ITM 70001 4101}[Iron Sword]{C F05A1EFF}{ITM 70002 4201}[Jade Ring]{C F05A1EFF}both cheap\"", s.Log());

            // A whisper with two links and words goes out whole.
            screen = s.Screen(GameSession.Click(screen[Bottom], "Button", 0, "Chat"), "wait 0.3", "type /w Bran x", "key Backspace", "wait 0.3",
                GameSession.Click(screen[Bag], "Box", 0, "Item_4111"), "wait 0.3", GameSession.Click(screen[Bag], "Button", 0, "Link"), "wait 0.5",
                GameSession.Click(screen[Bag], "Box", 0, "Item_6002"), "wait 0.3", GameSession.Click(screen[Bag], "Button", 0, "Link"), "wait 0.5",
                "type for a fair price", "key Return", "wait 1");
            Assert.Contains("u\"Bran{AID 1001}[Aldric] (from) {ITM 70007 4111}[Ruby]{C ED9CC5FF}{ITM 70008 6002}[Gem Dust]{C ED9CC5FF}for a fair price\"", s.Log());
        }
    }

    [Fact]
    public void TheMailboxListsTheServersMailsOneIsReadAndEmptiedOneIsSentAndAllAreTaken()
    {
        using (var s = new GameSession())
        {
            var screen = s.Enter();
            screen = s.Screen(GameSession.Click(screen[Top], "Button", 0, "Mail"), "wait 1");
            var box = screen["GUI/MailUI/5557_WIN_MailBox"];
            Assert.Contains(box, i => i.EndsWith("] Hello from Bran"));
            Assert.Contains(box, i => i.EndsWith("] Bran"));
            Assert.Contains(box, i => i.EndsWith("] Supply crate"));
            Assert.Contains(box, i => i.EndsWith("] 1/1 - (Now 3 pcs)"));

            // A mail read from the list: its contents, and its attached item chosen (its icon in the items' table)
            // and taken (the buttons go with it).
            screen = s.Screen(GameSession.Click(box, "Label", 0, "[GM]"), "wait 1");          // the row of "Supply crate"
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_MAIL_DETAIL_INFO owner=1001 17=2", s.Log());
            var mail = screen["GUI/MailUI/5261_WIN_MailReceive"];
            Assert.Contains(mail, i => i.EndsWith("] Supplies for your city."));
            screen = s.Screen(GameSession.Click(mail, "Box", 0, "Item_4102"), "wait 0.3", GameSession.Click(mail, "Button", 0, "Get"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_MAIL_MOVE_DATA_TO_COLUMN owner=1001 17=2 18=4 19=801 20=0", s.Log());
            Assert.DoesNotContain(screen["GUI/MailUI/5261_WIN_MailReceive"], i => i.EndsWith("] Get All"));

            // A mail without a receiver is refused; with one, it is sent and the form is emptied on the reply.
            screen = s.Screen(GameSession.Click(box, "Button", 0, "Send Mail"), "wait 0.5");
            var send = screen["GUI/MailUI/5556_WIN_MailSend"];
            screen = s.Screen(GameSession.Click(send, "Button", 0, "Send"), "wait 0.5");
            var refusal = GameSession.Window(screen, Message + "MSYS_RECEIVE_WARNING");
            Assert.Contains(refusal, i => i.EndsWith("] Enter the name of the receiver."));
            screen = s.Screen(GameSession.Click(refusal, "Button"), GameSession.Click(send, "TextField", 0), "type Bran",
                GameSession.Click(send, "TextField", 1), "type Trade offer", GameSession.Click(send, "TextArea"), "type Iron for grain?", "wait 0.2");
            Assert.Contains(screen["GUI/MailUI/5556_WIN_MailSend"], i => i.EndsWith("] Iron for grain?"));
            screen = s.Screen(GameSession.Click(send, "Button", 0, "Send"), "wait 1");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_SEND_MAIL", s.Log());
            Assert.DoesNotContain(screen["GUI/MailUI/5556_WIN_MailSend"], i => i.EndsWith("] Bran"));

            // Take all: the mails are read in turn, and the silver checks and silver of the first are asked for.
            screen = s.Screen(GameSession.Click(send, "Button", 0, "Close"), GameSession.Click(box, "Button", 0, "Auto Get"), "wait 0.5");
            screen = s.Screen(GameSession.Click(screen["GUI/MailUI/5603_WIN_MailGetAll"], "Button", 0, "Take all"), "wait 3");
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_MAIL_MOVE_DATA_TO_COLUMN owner=1001 17=1 18=2 19=0 20=0", s.Log());
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_MAIL_MOVE_DATA_TO_COLUMN owner=1001 17=1 18=1 19=0 20=0", s.Log());
            Assert.Contains("game: PCOMMANDID_CG_REQUEST_MAIL_DETAIL_INFO owner=1001 17=3", s.Log());
            s.Screen(GameSession.Click(screen["GUI/MailUI/5557_WIN_MailBox"], "Button", 0, "Close"));
        }
    }

    [Fact]
    public void TheMarketListsBransGoodsOneIsBoughtTheLordsOwnIsTakenOffAndAnItemIsRegistered()
    {
        using (var s = new GameSession())
        {
            // The game master (players/gm.txt: the same lord with the GM flag), who may put goods on hold.
            var screen = s.Enter("gm", "gm123");
            screen = s.Screen(GameSession.Click(screen["GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"], "Button", 0, "Trade"), "wait 1");
            var market = screen["GUI/TradeUI/5576_WIN_Trade"];
            Assert.Contains(market, i => i.EndsWith("] Dragon Spear"));
            Assert.Contains(market, i => i.EndsWith("] Bran"));
            Assert.True(GameSession.Shows(market, "All") && GameSession.Shows(market, "Material"));   // the type list's first and last rows
            Assert.Contains(market, i => i.StartsWith("Box [") && i.EndsWith("] 1,200"));

            // The Dragon Spear put on hold: answered, the wait ends and the next search goes out.
            screen = s.Screen(GameSession.Click(market, "Button", 0, "On hold"), "wait 1");
            Assert.Contains("game: TRADE_REQ_HOLD owner=1006 1=7001 2=1", s.Log());
            Assert.DoesNotContain("GUI/Utils/5578_WIN_BlockingState", screen.Keys);

            // A type chosen in the list goes out with the search: Armour (30).
            screen = s.Screen(GameSession.Click(market, "Label", 0, "Armour"), "wait 0.3", GameSession.Click(market, "Button", 0, "Item Search"), "wait 1");
            Assert.Matches("game: TRADE_REQ_ITEM_DATA .* bytes (00-){48}1E-00", s.Log());
            screen = s.Screen(GameSession.Click(market, "Button", 0, "Buy"), "wait 0.5");
            screen = s.Screen(GameSession.Click(GameSession.Window(screen, Question + "TRDSYS_TRADE_BUY_ITEM"), "Button", 0, "Select"), "wait 1");
            Assert.Contains("game: TRADE_REQ_BUY owner=1006 1=7001", s.Log());

            // The lord's own goods: on sale, taken off the market.
            screen = s.Screen(GameSession.Click(market, "Toggle", 0, "My goods"), "wait 1");
            var goods = screen["GUI/TradeUI/5576_WIN_Trade"];
            Assert.Contains(goods, i => i.EndsWith("] Iron Sword"));
            Assert.Contains(goods, i => i.EndsWith("] Gear : 1/2"));
            screen = s.Screen(GameSession.Click(goods, "Button", 0, "Cancel"), "wait 0.5");
            screen = s.Screen(GameSession.Click(GameSession.Window(screen, Question + "TRDSYS_SELLINGITEM_CANCEL"), "Button", 0, "Select"), "wait 1");
            Assert.Contains("game: TRADE_REQ_CANCEL owner=1006 1=7101 2=0", s.Log());

            // Registering: the first item of the bag chosen (its cell, the window's fifth group), a price typed, confirmed.
            screen = s.Screen(GameSession.Click(goods, "Button", 0, "Registration"), "wait 1");
            var reg = screen["GUI/TradeUI/5577_WIN_TradeRegistration"];
            screen = s.Screen(GameSession.Click(reg, "Group", 4), "wait 0.3", GameSession.Click(reg, "Button", 0, "Select"), "wait 0.3");
            Assert.True(GameSession.Shows(screen["GUI/TradeUI/5577_WIN_TradeRegistration"], "Skill Book: Volley"));   // the chosen item named
            // The price edited after the tabs changed the window's layout: a click in the field puts the caret after "400".
            screen = s.Screen(GameSession.Click(reg, "TextField"), "type 400", GameSession.Click(reg, "Toggle", 0, "Commanders"), "wait 0.5",
                GameSession.Click(reg, "Toggle", 0, "Items"), "wait 0.5", GameSession.Click(reg, "TextField"), "type 0", GameSession.Click(reg, "Button", 0, "Registration"), "wait 0.5");
            screen = s.Screen(GameSession.Click(GameSession.Window(screen, Question + "TRDSYS_REGISTRATION_ITEM"), "Button", 0, "Select"), "wait 1");
            Assert.Matches("game: TRADE_REQ_ADD owner=1006 1=0 2=\\d+ 3=4000 4=0", s.Log());
            screen = s.Screen(GameSession.Click(reg, "Button", 0, "Close"), "wait 0.5");

            // Searching more often than the market allows (5 in 3 seconds) is refused with a message.
            screen = s.Screen(GameSession.Click(market, "Toggle", 0, "Buy items"), "wait 1");
            string search = GameSession.Click(screen["GUI/TradeUI/5576_WIN_Trade"], "Button", 0, "Item Search");
            screen = s.Screen(Enumerable.Repeat(new[] { search, "wait 0.1" }, 5).SelectMany(c => c).ToArray());
            Assert.Contains(GameSession.Window(screen, Message + "TRDSYS_SEARCH_WARNING"), i => i.EndsWith("] Too many searches: within 3 seconds, at most 5."));
        }
    }
}

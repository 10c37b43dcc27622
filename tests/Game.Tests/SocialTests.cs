// Social jobs run from the city as a user runs them: chat, mail, friends, rankings, inspecting a
// player. The GameServer stand-in's world (Player.Program.Server) holds the other players and the
// mails; a test's own call makes the world act (another player speaks, a mail arrives).
using System.Collections.Generic;
using GameServer;
using Player;
using UnityEngine;
using Xunit;

[Collection("City")]
public class SocialTests
{
    /// <summary>
    /// Path prefix of the HUD's bottom-left container. The chat button, the chat strip
    /// (UIChatModel), the mail button and its new-mail dot, and the friends button are all reached
    /// by appending to it.
    /// </summary>
    const string Hud = "MainHUDMainPanel(Clone)/BottomLeftContainer";
    /// <summary>
    /// Root of the chat panel's left-hand content. Every chat path (tabs, Input, send, the lists,
    /// the attach and set panels) is built on it, and CloseChat looks for this object to tell
    /// whether the panel is still open.
    /// </summary>
    const string Chat = "ChatPanel(Clone)/Anchor-Left/GameObject";
    const string MailPanel = "MailMainPanel(Clone)";
    /// <summary>
    /// Path of a mail cell in the box's scroll view. Tests that tap it pair it with
    /// CData.mail.GetAllMail()[0], so they expect the mail they want to be the one this path
    /// reaches.
    /// </summary>
    const string FirstMail = MailPanel + "/PanelMain/Scroll View/MailCellPrefab(Clone)";

    /// <summary>
    /// Read from Player.Program.Server on every use rather than kept in a field, so each test talks
    /// to whatever server object is current at that moment.
    /// </summary>
    static Server World { get { return Player.Program.Server; } }

    /// <summary>
    /// Source of ids for mails the tests deliver, post-incremented on each use: the first mail gets
    /// 700, the next 701, and so on. It is static, so the count runs on across every test in the
    /// class and no two delivered mails share an id.
    /// </summary>
    static long s_nextMailId = 700;

    // ---- chat ----

    static void OpenChat(string tab)
    {
        // One script opens the chat from the HUD, waits for ChatPanel, then taps the tab whose
        // child name is passed in ("world", "person", "system", "crop"). Script.Run returns false
        // if any step fails, and the assert fails the test there.
        Assert.True(Script.Run(new[] { "tap " + Hud + "/UIChatModel/BtnChat", "wait ChatPanel", "tap " + Chat + "/" + tab }));
    }

    static void CloseChat()
    {
        // The tap happens only when the panel's root exists. After Tip() the tip has already
        // closed the chat, so this finds nothing and skips the tap instead of tapping a missing
        // button.
        if (GameObject.Find(Chat) != null)
            Script.Tap(Chat + "/HidePanel/hide");
    }

    // What the tip shows after a refusal (the tip's load closes the chat panel, as the game does).
    static string Tip()
    {
        // Two frames give the tip time to appear before its text is read. Show's result is null
        // when the tip is absent, which makes the callers' Assert.Contains fail.
        Script.Frames(2);
        return Script.Show("TipPanel(Clone)");
    }

    /// <summary>
    /// Both copies of the sender's own line are checked: the chat list shows it under MyContent
    /// (the sender's side), and the HUD's chat strip shows it too.
    /// </summary>
    [Fact]
    public void WorldChatLineComesBackToTheListAndTheHudStrip()
    {
        OpenChat("world");
        Script.Frames(100);                                     // past the world channel's 3 s
        Assert.True(Script.Run(new[] { "type " + Chat + "/Input hello world", "tap " + Chat + "/send" }));
        Assert.Contains("MyContent/RichText: hello world", Script.Show(Chat + "/ChatListNormal"));
        Assert.Contains("hello world", Script.Show(Hud + "/UIChatModel"));
        CloseChat();
    }

    /// <summary>
    /// The addressee's name goes into the PersionInfo input before the message is typed and sent.
    /// The world's ChatSent records pairs of addressee id and text.
    /// </summary>
    [Fact]
    public void PrivateLineGoesToItsAddresseeAndComesBackFiltered()
    {
        OpenChat("person");
        Assert.True(Script.Run(new[]
        {
            "type " + Chat + "/ChatListPerson/PersionInfo/Input Guan Yu",
            "type " + Chat + "/Input well met idiot",
            "tap " + Chat + "/send",
        }));
        // The list shows the line with the last word masked as "***", while the next assertion
        // finds the unmasked text in ChatSent. So the masking applies only to what the client
        // shows, not to what goes out.
        Assert.Contains("MyContent/RichText: well met ***", Script.Show(Chat + "/ChatListPerson"));
        Assert.Contains(new KeyValuePair<long, string>(20001, "well met idiot"), World.Player.ChatSent);
        CloseChat();
    }

    // An item of the bag linked in a line: the attach panel's item page lists the equipment and the
    // bag; the pick puts "[name]" in the input and the line goes out with the item's link in its place;
    // a second item in a line is refused.
    [Fact]
    public void AnItemLinkedInALineGoesOutAsItsLink()
    {
        // The list is built as equipment followed by the bag, the order the item page lists them
        // in, so items[0] matches the cell at Wrap/0. With no equipment and an empty bag, items[0]
        // throws before any tap is made.
        List<CItemUnitData> items = CData.item.GetAllEquipment();
        items.AddRange(CData.item.GetBagItemList());
        CItemUnitData first = items[0];
        // The item's configured name gives the "[name]" text the pick is expected to put in the
        // input and the quality-coloured name expected in the list.
        string name = CConfig.ItemType.GetItemTypeByID(first.nItemTypeID).strName;
        OpenChat("person");
        Assert.True(Script.Run(new[]
        {
            "type " + Chat + "/ChatListPerson/PersionInfo/Input Guan Yu",
            "type " + Chat + "/Input look",
            "tap " + Chat + "/face",
            "tap " + Chat + "/AttachPanel/btnItem",
            "tap " + Chat + "/ItemPanel/ItemList/Wrap/0",
        }));
        // After the pick, the input holds the typed text followed directly by the bracketed item
        // name, with no space between them.
        Assert.Contains("Input: look[" + name + "]", Script.Show(Chat));
        Assert.True(Script.Tap(Chat + "/send"));
        // The expected link is "*#$", then type id, quality, star and strengthen level separated
        // by "$", closed by "$#*". For example, type 1001, quality 2, star 0 and level 3 give
        // "*#$1001$2$0$3$#*", so the world should see "look*#$1001$2$0$3$#*".
        string link = "*#$" + first.nItemTypeID + "$" + first.nQuality + "$" + first.nStar + "$" + first.nStrengthLev + "$#*";
        KeyValuePair<long, string> sent = new KeyValuePair<long, string>(20001, "look" + link);
        // The send reaches the world some frames later, so this polls at most 20 times, five
        // frames apart (up to 100 frames), and stops as soon as the pair arrives. The assertion
        // after it reports the failure if it never does.
        for (int i = 0; i < 20 && !World.Player.ChatSent.Contains(sent); i++)
            Script.Frames(5);
        Assert.Contains(sent, World.Player.ChatSent);
        // In the client's own list the link is not shown raw. It appears as "*#item=" followed by
        // the item's name in brackets, coloured by its quality through
        // CStringUtils.GetStringByItemQuality.
        Assert.Contains("MyContent/RichText: look*#item=" + CStringUtils.GetStringByItemQuality("[" + name + "]", first.nQuality), Script.Show(Chat + "/ChatListPerson"));
        // a second item in one line is more than config.csv allows (no row 2117: one)
        string[] pick = { "tap " + Chat + "/face", "tap " + Chat + "/AttachPanel/btnItem", "tap " + Chat + "/ItemPanel/ItemList/Wrap/0" };
        // The same three-tap pick runs twice into one line. The tip is read only after both runs,
        // so the refusal text is expected once a second item is added.
        Assert.True(Script.Run(pick));
        Assert.True(Script.Run(pick));
        Assert.Contains("No more items fit in one message.", Tip());
        CloseChat();
    }

    [Fact]
    public void IncomingLinesOfOtherPlayersAreListed()
    {
        // The line goes out on channel 1, the channel the world toggle on the system page governs
        // in the HUD-channels test.
        World.Say(World.FindOther("Sun Ce"), 1, "rally at the gate");   // the world channel's only other speaker
        // Channel 3 carries the private line: it shows on the person page as OtherContent, the
        // other speaker's side.
        World.Say(World.FindOther("Ma Chao"), 3, "a word in private");
        // Lines pushed by the world need a few frames to reach the client before the HUD strip is
        // read.
        Script.Frames(5);
        string strip = Script.Show(Hud + "/UIChatModel");
        Assert.Contains("rally at the gate", strip);
        Assert.Contains("a word in private", strip);
        OpenChat("person");
        Assert.Contains("OtherContent/RichText: a word in private", Script.Show(Chat + "/ChatListPerson"));
        CloseChat();
    }

    // A notice of the world scrolls across the HUD's notice bar and is listed on the chat's system page.
    [Fact]
    public void AWorldNoticeScrollsAcrossTheHudAndIsListed()
    {
        World.Notice("The gates open at dawn");
        Script.Frames(5);
        // The notice bar's label is read straight after five frames, before the chat is opened, so
        // the notice has to reach the HUD without any tap.
        Assert.Contains("txtInfo: The gates open at dawn", Script.Show("MainHUDMainPanel(Clone)/TopContainer/Notice"));
        OpenChat("system");
        Assert.Contains("The gates open at dawn", Script.Show(Chat + "/ChatListNormal"));
        CloseChat();
    }

    // A member of a corps (joined from the corps' join panel, as GuildTests do, and left again) writes
    // on the corps channel: the line comes back on the corps' page.
    [Fact]
    public void CorpsLineOfAMemberComesBackOnTheCorpsPage()
    {
        const string Corp = "MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/BtnCorp";
        const string Join = "CorpJoinPanel(Clone)/PanelMain";
        // Precondition: the player starts without a corps. Otherwise the corps button would not
        // lead to the join panel the script waits for.
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        System.Threading.Thread.Sleep(1100);
        Script.Frames(40);
        Assert.True(Script.Run(new[] { "tap " + Corp, "wait CorpJoinPanel" }));
        // This keeps waiting (up to 30 passes of 30 frames) while the time since nCorpQuitTime is
        // at most corpQuitDelayTime. For example, a quit at stamp 1000 with a delay of 5 keeps
        // looping through stamp 1005 and stops at 1006. On a player who never quit, the loop ends
        // at once if the stamp is already past the delay.
        for (int i = 0; i < 30 && Utils.GetServerTimeStamp() - CData.corps.nCorpQuitTime <= CConfig.Config.corpQuitDelayTime; i++)
            Script.Frames(30);
        // After joining, the script waits for the corps' main panel and 20 more frames before the
        // corps id is checked, so the join has reached the client's player info.
        Assert.True(Script.Run(new[] { "tap " + Join + "/CorpInfo/ActionButton/btnJoin", "wait CorpMainPanel", "frames 20" }));
        Assert.NotEqual(0, CData.playerInfo.nCorpsID);
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));

        // "crop" is the corps tab's child name as it stands in the chat panel.
        OpenChat("crop");
        Assert.True(Script.Run(new[] { "type " + Chat + "/Input to the corps", "tap " + Chat + "/send" }));
        Assert.Contains("MyContent/RichText: to the corps", Script.Show(Chat + "/ChatListNormal"));
        CloseChat();

        // The player leaves the corps again through the info page's quit button and the confirm
        // dialog. This puts back the no-corps state that the check at the start of this test and
        // the corps refusal in ChatRefusals both expect.
        Assert.True(Script.Run(new[]
        {
            "tap " + Corp, "wait CorpMainPanel", "tap CorpMainPanel(Clone)/Anchor-Left/ButtonList/BtnInfo",
            "tap CorpMainPanel(Clone)/MainPanel/PageCorpInfo/MemberList/btnQuit", "wait CommonConfirmPanel",
            "tap CommonConfirmPanel(Clone)/PanelMain/btnOK", "frames 20",
        }));
        Assert.Equal(0, CData.playerInfo.nCorpsID);
        // The quit can leave one of two panels open, identified here by id. Each is closed only if
        // it is visible, so the way back to the HUD works whichever one is showing.
        if (CUIManager.singleton.IsUIPanelVisiableByID(1557))
            Assert.True(Script.Tap(Join + "/btnClose"));
        if (CUIManager.singleton.IsUIPanelVisiableByID(1533))
            Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        Assert.True(Script.Wait("MainHUDMainPanel"));
        // Show returns null for an object that is not in the scene, so this asserts that the corps
        // panel is gone.
        Assert.Null(Script.Show("CorpMainPanel(Clone)"));
    }

    /// <summary>
    /// Each refusal's tip closes the chat, which is why every case starts with OpenChat again.
    /// </summary>
    [Fact]
    public void ChatRefusals()
    {
        // an empty line, one over 100 characters, a second world line within 3 s (the send button counts down), the corps channel without a corps
        OpenChat("world");
        Assert.True(Script.Tap(Chat + "/send"));
        Assert.Contains("Type a message first.", Tip());
        OpenChat("world");
        // 101 characters is one over the 100 that the length check allows.
        Assert.True(Script.Type(Chat + "/Input", new string('a', 101)));
        Assert.True(Script.Tap(Chat + "/send"));
        Assert.Contains("The message is too long.", Tip());
        OpenChat("world");
        Script.Frames(100);
        // The result of Run is not asserted, because the second send is expected to be refused.
        // The checks after it show the button still counting down ("Send (") and "second" still in
        // the input, so that line never went out.
        Script.Run(new[] { "type " + Chat + "/Input first", "tap " + Chat + "/send", "type " + Chat + "/Input second", "tap " + Chat + "/send" });
        Assert.Contains("Label: Send (", Script.Show(Chat + "/send"));   // greyed while it counts down
        Assert.Contains("Input: second", Script.Show(Chat));
        OpenChat("crop");
        Assert.Contains("Join a corps to use the corps channel.", Tip());
        // private lines: to nobody, to oneself, to a name the world does not know
        OpenChat("person");
        // The type command ends in a space with nothing after it, so the addressee field is left
        // empty.
        Script.Run(new[] { "type " + Chat + "/ChatListPerson/PersionInfo/Input ", "type " + Chat + "/Input hi", "tap " + Chat + "/send" });
        Assert.Contains("Choose whom to write to.", Tip());
        OpenChat("person");
        // The name typed here is one the refusal treats as the player's own.
        Script.Run(new[] { "type " + Chat + "/ChatListPerson/PersionInfo/Input StandIn", "type " + Chat + "/Input hi", "tap " + Chat + "/send" });
        Assert.Contains("You cannot write to yourself.", Tip());
        OpenChat("person");
        Script.Run(new[] { "type " + Chat + "/ChatListPerson/PersionInfo/Input Nobody", "type " + Chat + "/Input hi", "tap " + Chat + "/send" });
        Assert.Contains("That player does not exist.", Tip());
        CloseChat();
    }

    /// <summary>
    /// The set panel opens with the world toggle on. One tap turns channel 1 off for the HUD while
    /// channel 3 stays shown; a second tap turns it back on. Leaving it on matters, because the
    /// incoming-lines test expects world lines on the HUD strip.
    /// </summary>
    [Fact]
    public void HudChannelsAreChosenOnTheSystemPage()
    {
        OpenChat("system");
        Assert.True(Script.Tap(Chat + "/ShutUp/btnSet"));
        Assert.Contains("worldToggle: on", Script.Show(Chat + "/SetPanel"));
        Assert.True(Script.Tap(Chat + "/SetPanel/worldToggle"));
        Assert.False(CData.playerInfo.IsMainHudShowByChannel(1));
        Assert.True(CData.playerInfo.IsMainHudShowByChannel(3));
        Assert.True(Script.Tap(Chat + "/SetPanel/worldToggle"));
        Assert.True(CData.playerInfo.IsMainHudShowByChannel(1));
        Assert.True(Script.Tap(Chat + "/SetPanel/btnClose"));
        CloseChat();
    }

    /// <summary>
    /// Blocking is checked on both sides: the world's Black list and the client's userRelation.
    /// After the block, the blocked player's earlier line no longer shows in the world list.
    /// </summary>
    [Fact]
    public void BlockingAPlayerFromHisChatLineThenUnblockingAndClearing()
    {
        // Sun Ce is the only other player who speaks on the world channel: the first row with another's face is his
        World.Say(World.FindOther("Sun Ce"), 1, "cheap horses");
        OpenChat("world");
        // The tap goes to the OtherFace path; per the comment above, the first row with another
        // player's face is the one that spoke on the world channel.
        Assert.True(Script.Tap("ChatListItem(Clone)/OtherFace"));
        Assert.True(Script.Wait("PlayerOperaPanel"));
        Assert.Contains("txtPlayerName: Sun Ce", Script.Show("PlayerOperaPanel(Clone)/PanelMain/PlayerInfo"));
        Assert.True(Script.Tap("PlayerOperaPanel(Clone)/PanelMain/Buttons/btnShield"));
        Assert.Contains("The player is blocked.", Tip());
        Assert.Contains(20007L, World.Player.Black);
        Assert.True(CData.userRelation.IsInBlackList(20007));
        OpenChat("world");
        Assert.DoesNotContain("cheap horses", Script.Show(Chat + "/ChatListNormal"));
        CloseChat();
        // the first blocked player unblocked from his row, the rest with the blacklist cleared; an
        // empty blacklist has nothing to clear
        OpenFriends("BtnBlackList");
        // The first blacklist row's label reads like "txtName: Sun Ce". Splitting once on ": "
        // into at most two parts and taking [1] gives "Sun Ce", and FindOther turns that name into
        // the world's id. The limit of two parts keeps any later ": " inside the name.
        long first = World.FindOther(Script.Show(FirstCell + "/txtName").Split(new[] { ": " }, 2, System.StringSplitOptions.None)[1]).Id;
        Assert.True(Script.Tap(FirstCell + "/btnDel"));
        Confirm();
        Script.Frames(5);
        Assert.DoesNotContain(first, World.Player.Black);
        Assert.False(CData.userRelation.IsInBlackList(first));
        // At least one other player is still blocked, so the clear-all that follows has something
        // to remove.
        Assert.NotEmpty(World.Player.Black);
        OpenFriends("BtnBlackList");
        Assert.True(Script.Tap(FriendList + "/friendList/btnDel"));
        Confirm();
        Assert.Contains("The blacklist is cleared.", Tip());
        Assert.Empty(World.Player.Black);
        Assert.Equal(0, CData.userRelation.GetBlackListCount());
        OpenFriends("BtnBlackList");
        // On the now-empty blacklist the clear button gives its tip without a confirm dialog, so
        // no Confirm() comes before the tip is read.
        Assert.True(Script.Tap(FriendList + "/friendList/btnDel"));
        Assert.Contains("Your blacklist is empty.", Tip());
        CloseFriends();
    }

    // The player menu of another's chat line (Sun Ce speaks on the world channel): write to him (the
    // private page with his name), look at him (his card), ask him as a friend (the request sent).
    [Fact]
    public void ThePlayerMenuOfAChatLineWritesLooksAndAsks()
    {
        // Ends in "/" so each button's name can be appended directly.
        const string Menu = "PlayerOperaPanel(Clone)/PanelMain/Buttons/";
        World.Say(World.FindOther("Sun Ce"), 1, "any news");
        OpenChat("world");
        // The menu's btnSend switches to the private page, and the check after it expects the
        // speaker's name already in the addressee input.
        Assert.True(Script.Run(new[] { "tap ChatListItem(Clone)/OtherFace", "wait PlayerOperaPanel", "tap " + Menu + "btnSend", "frames 3" }));
        Assert.Contains("Input: Sun Ce", Script.Show(Chat + "/ChatListPerson/PersionInfo"));
        // The world tab is tapped again so the speaker's row and its face are back in view before
        // the menu is reopened for btnLook.
        Assert.True(Script.Run(new[] { "tap " + Chat + "/world", "tap ChatListItem(Clone)/OtherFace", "wait PlayerOperaPanel", "tap " + Menu + "btnLook" }));
        Assert.True(Script.Wait("OtherPlayerInfoPanel"));
        Assert.Contains("PlayerInfo/txtPlayerName: Sun Ce", Script.Show("OtherPlayerInfoPanel(Clone)"));
        Assert.True(Script.Tap("MainHUDMainTopPanel(Clone)/Container/btnReturn"));
        OpenChat("world");
        Assert.True(Script.Run(new[] { "tap ChatListItem(Clone)/OtherFace", "wait PlayerOperaPanel", "tap " + Menu + "btnFriend" }));
        Assert.Contains("Your request has been sent.", Tip());
        // The friend request is taken out of Applied straight away, so later tests (the low-level
        // test asserts it is absent) start without it.
        Assert.Contains(20007L, World.Player.Applied);
        World.Player.Applied.Remove(20007);
        CloseChat();
        // The player menu can outlive the chat panel, so it is closed separately and only when it
        // is found.
        if (GameObject.Find("PlayerOperaPanel(Clone)") != null)
            Script.Tap("PlayerOperaPanel(Clone)/PanelMain/btnClose");
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // ---- mail ----

    static Mail NewMail(string title, int itemType, int amount, int coins = 0)
    {
        // Each mail gets the next id from the counter, the world's current time as its send time,
        // one attachment pair (item type, amount) and an optional coin sum that defaults to 0. The
        // mail is delivered to the world, and five frames let it reach the client before a test
        // opens the box.
        Mail m = new Mail { Id = s_nextMailId++, Sender = "System", Title = title, Content = title + " for you.", SendTime = GameServer.Player.UnixNow(), Money = coins };
        m.Items.Add(new KeyValuePair<int, int>(itemType, amount));
        World.Deliver(m);
        Script.Frames(5);
        return m;
    }

    static void OpenMail()
    {
        // Opens the box from the HUD's mail button and waits until MailMainPanel is up.
        Assert.True(Script.Run(new[] { "tap " + Hud + "/BtnMail", "wait MailMainPanel" }));
    }

    static void CloseMail()
    {
        // the award popup of what was taken closes on a tap on its mask (after its opening guard)
        for (int i = 0; i < 5 && GameObject.Find("CommonAwardPanel(Clone)/MaskPanel/sprMask") != null; i++)
        {
            // The mask tap waits 30 frames first. The loop stops as soon as the award panel is
            // gone, or after five tries.
            Script.Frames(30);
            Script.Tap("CommonAwardPanel(Clone)/MaskPanel/sprMask");
        }
        // A mail's detail view is closed first when one is open; the box's own close button is
        // tapped after it.
        if (GameObject.Find(MailPanel + "/MainInfoPanel/PanelMain") != null)
            Script.Tap(MailPanel + "/MainInfoPanel/PanelMain/btnClose");
        Script.Tap(MailPanel + "/PanelMain/btnClose");
    }

    [Fact]
    public void MailListShowsTheBox()
    {
        NewMail("Spring supplies", GameServer.Player.MailItemType1, 1);
        // The new-mail dot is expected on the HUD after delivery alone, before the box is opened.
        Assert.NotNull(GameObject.Find(Hud + "/BtnMail/flag"));            // the new-mail dot
        OpenMail();
        Assert.Contains("txtMailName: Spring supplies", Script.Show(MailPanel + "/PanelMain"));
        CloseMail();
    }

    [Fact]
    public void ReadingAMailShowsItsContent()
    {
        NewMail("Orders", GameServer.Player.MailItemType2, 1);
        OpenMail();
        // The test takes the first mail in the client's list and compares against the world's copy
        // of that same mail, found by id.
        long id = CData.mail.GetAllMail()[0].nID;
        Assert.True(Script.Tap(FirstMail));
        string shown = Script.Show(MailPanel + "/MainInfoPanel");
        Assert.Contains(World.Player.Mails.Find(m => m.Id == id).Content, shown);
        Assert.Contains("GiftItemCell(Clone)/txtName: " + CStringUtils.GetStringByItemQuality("Silk Bolt", 2), shown);    // the attachment, a dict_item_type item
        CloseMail();
    }

    [Fact]
    public void TakingAnAttachmentMovesItIntoTheBag()
    {
        NewMail("Rations", GameServer.Player.MailItemType1, 3);
        OpenMail();
        long id = CData.mail.GetAllMail()[0].nID;
        Mail mail = World.Player.Mails.Find(m => m.Id == id);
        // The bag count is read before taking, so the check can show the exact increase. For
        // example, 5 held before plus an attachment of 3 gives 8 after.
        int before = CData.item.GetAmountByTypeID(mail.Items[0].Key);
        Assert.True(Script.Tap(FirstMail));
        Assert.True(Script.Tap(MailPanel + "/MainInfoPanel/PanelMain/btnGift"));
        // Once its attachment is taken, the mail is gone from both the client's box and the
        // world's list.
        Assert.Null(CData.mail.GetMailByID(id));
        Assert.DoesNotContain(mail, World.Player.Mails);
        Assert.Equal(before + mail.Items[0].Value, CData.item.GetAmountByTypeID(mail.Items[0].Key));
        CloseMail();
    }

    // A mail's coins (as the arena's reward sends them) are named as the game's coins award and
    // taken into the player's coins.
    [Fact]
    public void AMailsCoinsAreNamedAndTaken()
    {
        // A coins-only mail: Items stays empty and Money carries the 5000.
        Mail m = new Mail { Id = s_nextMailId++, Sender = "System", Title = "Arena purse", Content = "Your arena purse.", SendTime = GameServer.Player.UnixNow(), Money = 5000 };
        World.Deliver(m);
        Script.Frames(5);
        OpenMail();
        // The row is found by its title rather than by position, since other mails may share the
        // box. RowWith gives null when no row matches, which the next assert catches.
        string row = CityFixture.RowWith(FirstMail, "txtMailName: Arena purse");
        Assert.NotNull(row);
        Assert.True(Script.Tap(row));
        string shown = Script.Show(MailPanel + "/MainInfoPanel");
        Assert.Contains("GiftItemCell(Clone)/txtName: Coins", shown);
        Assert.Contains("GiftItemCell(Clone)/txtAmount: 5000", shown);
        int coins = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(MailPanel + "/MainInfoPanel/PanelMain/btnGift"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        Assert.Contains("NameLabel: [e7e7e7]Coins", Script.Show("CommonAwardPanel(Clone)"));
        // Until polls until the client's coins show the added 5000. The assert after it carries
        // the failure if they never do.
        CityFixture.Until(() => CData.playerInfo.nMoney == coins + 5000);
        Assert.Equal(coins + 5000, CData.playerInfo.nMoney);
        CloseMail();
    }

    // A mail with nothing attached (alone in the box, the others' attachments taken first): its
    // button only closes the mail, which stays in the box.
    [Fact]
    public void AMailWithoutAttachmentOnlyCloses()
    {
        OpenMail();
        // One-key is tapped only when the box holds mail, so the mail delivered next is alone and
        // first in the list.
        if (CData.mail.GetAllMail().Count > 0)
            Assert.True(Script.Run(new[] { "tap " + MailPanel + "/PanelMain/btnOneKeyAward", "frames 10" }));
        CloseMail();
        Mail m = new Mail { Id = s_nextMailId++, Sender = "System", Title = "Repairs", Content = "The walls are repaired.", SendTime = GameServer.Player.UnixNow() };
        World.Deliver(m);
        Script.Frames(5);
        OpenMail();
        Assert.Equal(m.Id, CData.mail.GetAllMail()[0].nID);
        Assert.True(Script.Run(new[] { "tap " + FirstMail, "frames 10" }));
        string shown = Script.Show(MailPanel);
        // With nothing attached, the gift button's label reads "Close".
        Assert.Contains("btnGift/Label: Close", shown);
        Assert.True(Script.Tap(MailPanel + "/MainInfoPanel/PanelMain/btnGift"));
        Script.Frames(3);
        Assert.Null(GameObject.Find(MailPanel + "/MainInfoPanel/PanelMain"));
        // The mail survives being opened and closed, in both the client's box and the world's
        // list.
        Assert.NotNull(CData.mail.GetMailByID(m.Id));
        Assert.Contains(m, World.Player.Mails);
        // the box is left empty for the other mail tests (one-key clears the list)
        Assert.True(Script.Run(new[] { "tap " + MailPanel + "/PanelMain/btnOneKeyAward", "frames 10" }));
        Assert.Empty(CData.mail.GetAllMail());
        CloseMail();
    }

    // The award popup lists what was taken, the mails' coins with their items.
    [Fact]
    public void TakingAllAttachmentsEmptiesTheBoxIntoTheBag()
    {
        // This mail carries four items of the second mail item type and 700 coins.
        NewMail("Tribute", GameServer.Player.MailItemType2, 4, 700);
        OpenMail();
        int coins = 0;
        // The expected coins are summed over every mail the world holds for the player, since
        // one-key takes all of them. For example, mails of 700 and 300 coins should show 1000 in
        // the award's NumLabel and add 1000 to the player.
        foreach (Mail m in World.Player.Mails)
            coins += m.Money;
        long before = CData.playerInfo.nMoney;
        Assert.True(Script.Tap(MailPanel + "/PanelMain/btnOneKeyAward"));
        Assert.True(Script.Wait("CommonAwardPanel"));
        Script.Frames(5);
        string award = Script.Show("CommonAwardPanel(Clone)/AwardPanel/PanelMain/AwardList/CommonAward(Clone)");
        // Both parts are checked in one condition, with the award text as the failure message, so
        // a failing run shows what the panel actually listed.
        Assert.True(award.Contains("Item/NumLabel: " + coins) && award.Contains("NameLabel: [e7e7e7]Coins"), award);
        Assert.Equal(before + coins, CData.playerInfo.nMoney);
        Assert.Empty(CData.mail.GetAllMail());
        Assert.DoesNotContain(World.Player.Mails, m => m.HasAttachment);
        // The "no mail" label at alpha 1 means it is fully shown, that is, the list is empty.
        Assert.Equal(1f, GameObject.Find(MailPanel + "/PanelMain/txtNoMail").GetComponent<UILabel>().alpha);   // the box is empty
        CloseMail();
        Assert.Null(GameObject.Find(Hud + "/BtnMail/flag"));               // no new-mail dot
    }

    // ---- friends ----

    const string Friends = "FriendMainPanel(Clone)";
    /// <summary>
    /// Root of the friend lists; the tab buttons sit under btnList, and the list's own buttons
    /// under friendList.
    /// </summary>
    const string FriendList = Friends + "/Anchor-Left/FriendList";
    const string FirstCell = FriendList + "/friendList/Scroll View/FriendCell(Clone)";
    const string AddPanel = Friends + "/AddFriendPanel/PanelMain";

    /// <summary>
    /// A null tab leaves the panel on the page it opens on, the friend list. Otherwise the named
    /// tab button under btnList is tapped.
    /// </summary>
    static void OpenFriends(string tab = null)
    {
        Assert.True(Script.Run(new[] { "tap " + Hud + "/BtnFriend", "wait FriendMainPanel" }));
        if (tab != null)
            Assert.True(Script.Tap(FriendList + "/btnList/" + tab));
    }

    static void CloseFriends()
    {
        // The add-friend panel is closed first when it is open, then the panel's mask closes the
        // friends window.
        if (GameObject.Find(AddPanel) != null)
            Script.Tap(AddPanel + "/btnClose");
        Script.Tap(Friends + "/sprMask");
    }

    static void Confirm()
    {
        // Waits for the confirm dialog to appear, then presses its OK button.
        Assert.True(Script.Wait("CommonConfirmPanel"));
        Assert.True(Script.Tap("CommonConfirmPanel(Clone)/PanelMain/btnOK"));
    }

    [Fact]
    public void FriendListsShowFriendsApplicationsAndBlacklist()
    {
        OpenFriends();
        string friends = Script.Show(FriendList);
        Assert.Contains("txtName: Guan Yu", friends);
        // The list's counter shows the world's friend count against 50, and the blacklist counter
        // shows its count against 20.
        Assert.Contains("txtAmount: " + World.Player.Friends.Count + "/50", friends);
        World.Apply(World.FindOther("Lu Meng"));
        Assert.True(Script.Tap(FriendList + "/btnList/BtnOther"));
        Assert.Contains("txtName: Lu Meng", Script.Show(FriendList));
        Assert.True(Script.Tap(FriendList + "/btnList/BtnBlackList"));
        Assert.Contains("txtBlackAmount: " + World.Player.Black.Count + "/20", Script.Show(FriendList));
        CloseFriends();
    }

    [Fact]
    public void SearchFindsAPlayerByName()
    {
        OpenFriends();
        // The partial name "Zhou" is searched. The result is expected to hold Zhou Yu and not Guan
        // Yu, so a search matches on the typed text and not on every name.
        Assert.True(Script.Run(new[] { "tap " + FriendList + "/btnList/BtnFind", "type " + AddPanel + "/TalkInput/Input Zhou", "tap " + AddPanel + "/TalkInput/btnSearch" }));
        string found = Script.Show(AddPanel + "/friendList");
        Assert.Contains("txtName: Zhou Yu", found);
        Assert.DoesNotContain("Guan Yu", found);
        CloseFriends();
    }

    [Fact]
    public void RecommendedPlayersAreOnlineStrangers()
    {
        OpenFriends();
        Assert.True(Script.Tap(FriendList + "/btnList/BtnFind"));
        Assert.Contains("txtName: Sun Ce", Script.Show(AddPanel + "/friendList"));
        // Guan Yu is on the friend list and Zhao Yun is the offline friend in the friend-chat
        // test. Neither is among the recommendations, which leave out current friends.
        Assert.DoesNotContain(CData.userRelation.GetRecommendUsers(), u => u.strTargetUserName == "Guan Yu" || u.strTargetUserName == "Zhao Yun");
        CloseFriends();
    }

    [Fact]
    public void ApplyingAsFriendSendsTheRequest()
    {
        OpenFriends();
        Assert.True(Script.Run(new[] { "tap " + FriendList + "/btnList/BtnFind", "type " + AddPanel + "/TalkInput/Input Gan Ning", "tap " + AddPanel + "/TalkInput/btnSearch" }));
        Assert.True(Script.Tap(AddPanel + "/friendList/Scroll View/FriendCell(Clone)/btnAdd"));
        Confirm();
        Assert.Contains(20010L, World.Player.Applied);
        Assert.Contains("Your request has been sent.", Tip());
        // asking again is refused
        Assert.True(Script.Tap(AddPanel + "/friendList/Scroll View/FriendCell(Clone)/btnAdd"));
        Confirm();
        Assert.Contains("You have already asked this player.", Tip());
        CloseFriends();
        // an arena rival, from his card (the arena's board, his row)
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnRank", "wait RankMainPanel", "tap " + Rank + "/ButtonList/BtnArenaTotal" }));
        // The regex takes the first row whose BtnRoleInfo text is "Rival" and captures its path.
        // For example, "4/0/BtnRoleInfo/txt: Rival" gives "4/0/BtnRoleInfo", which is appended to
        // the scroll view path for the tap.
        string row = System.Text.RegularExpressions.Regex.Match(Script.Show(Rank + "/RankList"), @"(\d+/0/BtnRoleInfo)/txt: Rival").Groups[1].Value;
        Assert.True(Script.Run(new[] { "tap " + Rank + "/RankList/ListObject/Scroll View/GameObject/" + row, "wait OtherPlayerInfoPanel", "tap OtherPlayerInfoPanel(Clone)/Anchor-Left/GameObject/BtnAddFriend" }));
        Confirm();
        Assert.Contains("Your request has been sent.", Tip());
        // Remove returns true only when the displayed player's id was in Applied. So this one line
        // both proves the request arrived and takes it out again.
        Assert.True(World.Player.Applied.Remove(CGlobalData.nowDisplayOtherPlayer.nAccountID));
        // Two returns are needed: the first leaves the player card for the rankings, the second
        // leaves the rankings for the HUD.
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait RankMainPanel",
            "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
    }

    [Fact]
    public void AcceptingAnApplicationMakesAFriend()
    {
        World.Apply(World.FindOther("Ma Chao"));
        OpenFriends("BtnOther");
        // The id of the first application in the client's list is read before the accept, so it
        // can be checked on both sides afterwards.
        long id = CData.userRelation.GetFriendApplyList()[0].lUserID;
        Assert.True(Script.Tap(FirstCell + "/apply/btnR"));
        Script.Frames(5);
        Assert.DoesNotContain(id, World.Player.Applications);
        Assert.NotNull(CData.userRelation.GetFriendInfoByID(id));
        CloseFriends();
    }

    [Fact]
    public void RefusingAllApplicationsEmptiesTheList()
    {
        World.Apply(World.FindOther("Huang Zhong"));
        OpenFriends("BtnOther");
        // "btnRefues" is the refuse-all button's name as it stands.
        Assert.True(Script.Tap(FriendList + "/friendList/btnRefues"));
        Script.Frames(5);
        Assert.Empty(World.Player.Applications);
        Assert.Empty(CData.userRelation.GetFriendApplyList());
        CloseFriends();
    }

    [Fact]
    public void GivingStaminaToAllFriendsMarksThemGiven()
    {
        // to one friend from his row, then to all the others
        OpenFriends();
        // The first friend row's name is split the same way as the blacklist row's and resolved to
        // the world's id.
        long first = World.FindOther(Script.Show(FirstCell + "/txtName").Split(new[] { ": " }, 2, System.StringSplitOptions.None)[1]).Id;
        Assert.True(Script.Tap(FirstCell + "/strength/btnGive"));
        Assert.Contains("Stamina sent.", Tip());
        // Only that friend is marked given. The next assertion needs at least one friend still at
        // 0, so the give-all that follows has someone left.
        Assert.Equal(1, World.Player.FindFriend(first).Given);
        Assert.Contains(World.Player.Friends, f => f.Given == 0);
        OpenFriends();
        Assert.True(Script.Tap(FriendList + "/friendList/btnGive"));
        Assert.Contains("Stamina sent.", Tip());
        Assert.All(World.Player.Friends, f => Assert.Equal(1, f.Given));
        OpenFriends();
        // After giving to all, the first row's give button shows the "haveGiven" sprite.
        Assert.Contains("strength/btnGive: sprite haveGiven", Script.Show(FirstCell));
        CloseFriends();
    }

    [Fact]
    public void CollectingStaminaFromFriendsAddsIt()
    {
        int before = World.Player.Strength;
        int shownBefore = CData.playerInfo.nStrength;
        // Friends with Waiting equal to 1 each add one stamina. For example, three waiting turn
        // stamina 40 into 43, on the world's side and in the client's nStrength alike, and the tip
        // names the 3.
        int waiting = World.Player.Friends.FindAll(f => f.Waiting == 1).Count;
        OpenFriends();
        Assert.True(Script.Tap(FriendList + "/friendList/btnReceive"));
        Assert.Contains("You collected " + waiting + " stamina.", Tip());
        Assert.Equal(before + waiting, World.Player.Strength);
        Assert.Equal(shownBefore + waiting, CData.playerInfo.nStrength);
        Script.Tap(Friends + "/sprMask");
        // nothing is left to collect
        OpenFriends();
        Assert.True(Script.Tap(FriendList + "/friendList/btnReceive"));
        // A second collect right after the first finds nothing waiting.
        Assert.Contains("No stamina is waiting for you.", Tip());
        CloseFriends();
    }

    // The player's friends and blacklist are set elsewhere for the STEPS (the client is told) and put
    // back after them.
    static void WithRelations(List<Friend> friends, List<long> black, System.Action steps)
    {
        // Copies of the current lists are taken before SetRelations, since callers may pass the
        // world's own lists (World.Player.Friends, World.Player.Black) as the new ones.
        List<Friend> hadFriends = new List<Friend>(World.Player.Friends);
        List<long> hadBlack = new List<long>(World.Player.Black);
        // The client's friend count is taken before the change; it is what the restore is checked
        // against.
        int shown = CData.userRelation.GetAllFriend().Count;
        World.SetRelations(friends, black);
        try
        {
            // Polls at most 40 times, five frames apart, until the client's friend and blacklist
            // counts match the new lists, before the steps run.
            for (int i = 0; i < 40 && (CData.userRelation.GetAllFriend().Count != friends.Count || CData.userRelation.GetBlackListCount() != black.Count); i++)
                Script.Frames(5);
            // The steps run inside try, so the finally puts the relations back even when an
            // assertion in them throws.
            steps();
        }
        finally
        {
            World.SetRelations(hadFriends, hadBlack);
            for (int i = 0; i < 40 && (CData.userRelation.GetAllFriend().Count != shown || CData.userRelation.GetBlackListCount() != hadBlack.Count); i++)
                Script.Frames(5);
        }
        // This check sits outside finally, so it runs only when the steps succeeded. A failure in
        // the steps is passed on after the lists are restored.
        Assert.Equal(shown, CData.userRelation.GetAllFriend().Count);
    }

    // A friend list at its limit (config.csv 12: 50), filled with recruits of the world: asking a
    // found player and accepting his application are refused with the game's message.
    [Fact]
    public void AFullFriendListTakesNoMoreFriends()
    {
        List<OtherPlayer> made = new List<OtherPlayer>();
        List<Friend> full = new List<Friend>(World.Player.Friends);
        // Recruits get ids from 29001 upward until the friend list reaches baseFriendLimit. For
        // example, 3 existing friends and a limit of 50 add 47 recruits, ids 29001 to 29047.
        for (int i = 1; full.Count < CConfig.Config.baseFriendLimit; i++)
        {
            made.Add(new OtherPlayer { Id = 29000 + i, Name = "Recruit " + i, Level = 20, Face = 2, Online = true });
            full.Add(new Friend { Id = 29000 + i });
        }
        // Drifter's id, 29100, stays clear of the recruits' ids as long as fewer than 100 are
        // made.
        OtherPlayer drifter = new OtherPlayer { Id = 29100, Name = "Drifter", Level = 20, Face = 3, Online = true };
        made.Add(drifter);
        // The recruits and Drifter are added to the world's other players, so that search and
        // applications can find them.
        World.Others.AddRange(made);
        try
        {
            WithRelations(full, World.Player.Black, () =>
            {
                // The client sees exactly 50 friends, the limit this test expects, before any
                // request is made.
                Assert.Equal(50, CData.userRelation.GetAllFriend().Count);
                World.Apply(drifter);
                OpenFriends("BtnOther");
                Assert.Contains("txtName: Drifter", Script.Show(FirstCell));
                Assert.True(Script.Tap(FirstCell + "/apply/btnR"));
                Assert.Contains("Your friend list is full.", Tip());
                // A refused accept leaves Drifter's application in place on the world's side.
                Assert.Contains(drifter.Id, World.Player.Applications);
                OpenFriends();
                Assert.True(Script.Run(new[] { "tap " + FriendList + "/btnList/BtnFind", "type " + AddPanel + "/TalkInput/Input Drifter", "tap " + AddPanel + "/TalkInput/btnSearch" }));
                Assert.True(Script.Tap(AddPanel + "/friendList/Scroll View/FriendCell(Clone)/btnAdd"));
                Assert.Contains("Your friend list is full.", Tip());
                // A refused request leaves nothing in Applied.
                Assert.DoesNotContain(drifter.Id, World.Player.Applied);
                CloseFriends();
                OpenFriends("BtnOther");                        // his application refused: the list as found
                // Refusing the application with btnX removes it from the world, which puts the
                // list back as it was found.
                Assert.True(Script.Run(new[] { "tap " + FirstCell + "/apply/btnX", "frames 5" }));
                Assert.DoesNotContain(drifter.Id, World.Player.Applications);
                CloseFriends();
            });
        }
        finally
        {
            // Cleanup happens even on failure: Drifter's application is dropped and every player
            // this test added is removed from the world. RemoveAll uses made.Contains, so only
            // those entries go.
            World.Player.Applications.Remove(drifter.Id);
            World.Others.RemoveAll(made.Contains);
        }
    }

    // With no friends (all gone elsewhere), giving stamina to all has no one to go to.
    [Fact]
    public void WithoutFriendsNoStaminaIsGiven()
    {
        WithRelations(new List<Friend>(), World.Player.Black, () =>
        {
            // The empty relations have reached the client, so the give-all meets an empty friend
            // list.
            Assert.Equal(0, CData.userRelation.GetFriendCount());
            OpenFriends();
            Assert.True(Script.Tap(FriendList + "/friendList/btnGive"));
            Assert.Contains("You have no friends yet.", Tip());
            CloseFriends();
        });
    }

    // Sun Ce's chat line's menu is open when he is blocked elsewhere (on another device): blocking
    // him again is refused with the game's message.
    [Fact]
    public void BlockingAPlayerAlreadyBlockedIsRefused()
    {
        World.Say(World.FindOther("Sun Ce"), 1, "spare arrows");
        OpenChat("world");
        Assert.True(Script.Run(new[] { "tap ChatListItem(Clone)/OtherFace", "wait PlayerOperaPanel" }));
        Assert.Contains("txtPlayerName: Sun Ce", Script.Show("PlayerOperaPanel(Clone)/PanelMain/PlayerInfo"));
        // The block is made on the world side while the chat menu is already open. The list passed
        // in is a copy of the current blacklist plus 20007, and WithRelations restores the old
        // list afterwards.
        WithRelations(World.Player.Friends, new List<long>(World.Player.Black) { 20007 }, () =>
        {
            Assert.True(CData.userRelation.IsInBlackList(20007));
            Assert.True(Script.Tap("PlayerOperaPanel(Clone)/PanelMain/Buttons/btnShield"));
            // The refusal text is read from TipPanel.s_strTipPanelTip directly, not through Tip().
            Assert.Equal("This player is in your blacklist.", TipPanel.s_strTipPanelTip);
        });
        // Once WithRelations has restored the old blacklist, the client no longer lists 20007.
        Assert.False(CData.userRelation.IsInBlackList(20007));
        CloseChat();
        if (GameObject.Find("PlayerOperaPanel(Clone)") != null)
            Script.Tap("PlayerOperaPanel(Clone)/PanelMain/btnClose");
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    // ---- rankings ----

    const string Rank = "RankMainPanel(Clone)/MainPanel";

    // The HUD's button opens the players' group on its power board (RANK_TYPE_GENERAL_FORCE, page 1);
    // each board ranks by its own value.
    [Fact]
    public void RankingsListThePlayersByLevelAndPower()
    {
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnRank", "wait RankMainPanel",
            "tap " + Rank + "/ButtonList/RolesButtons/BtnRoleLevel" }));
        string board = Script.Show(Rank + "/RankList");
        // Row paths start with the row index. The index-1 row is checked to show the list runs
        // past its first row, and the index-7 row reaches further down.
        Assert.Contains("0/0/BtnRoleInfo/txt: Lu Bu", board);
        Assert.Contains("1/0/BtnRoleInfo/txt: Huang Zhong", board);     // the list runs down: rows past the first
        Assert.Contains("7/0/BtnRoleInfo/txt: Sun Ce", board);
        Assert.Contains("sprTitle/myRank: My rank:", board);
        // The title bar shows the player's own rank on this board, 6.
        Assert.Contains("sprTitle/rank: 6", board);
        Assert.True(Script.Tap(Rank + "/ButtonList/RolesButtons/BtnRoleForce"));
        Assert.Contains("txtFight/value: 75000", Script.Show(Rank + "/RankList"));
        // the partners' board: each player's strongest hero, the player's by his heroes' force
        int best = 0;
        foreach (Hero h in World.Player.Heroes)
            best = System.Math.Max(best, GameSession.HeroForce(World.Player, h));
        Assert.True(Script.Tap(Rank + "/ButtonList/RolesButtons/BtnPartner"));
        Assert.Contains("sprTitle/title/value: " + best, Script.Show(Rank + "/RankList"));
        // the instances' tab opens on the stars' board: the player's stages' stars (the others keep none)
        Assert.True(Script.Tap(Rank + "/ButtonList/BtnDuplicateTotal"));
        // The stars are summed over all of the player's stages. For example, stages with 3, 2 and
        // 3 stars give "8 stars" in the first row, and the player ranks 1 on that board.
        int starCount = 0;
        foreach (int n in World.Player.StageStars.Values)
            starCount += n;
        string stars = Script.Show(Rank + "/RankList");
        Assert.Contains("0/0/BaseRankInfo/txtInfo: " + starCount + " stars", stars);
        Assert.Contains("sprTitle/rank: 1", stars);
        // the treasure's board: his furthest floor
        Assert.True(Script.Tap(Rank + "/ButtonList/DuplicateButtons/BtnTreasureActive"));
        // The treasure board shows the configured name of the duplicate type at TreasureBest.
        Assert.Contains("sprTitle/title/value: " + CConfig.DuplicateType.GetDuplicateTypeByID(World.Player.TreasureBest).strName, Script.Show(Rank + "/RankList"));
        // the arena's board: the arena's players at the arena's ranks
        Assert.True(Script.Tap(Rank + "/ButtonList/BtnArenaTotal"));
        string arena = Script.Show(Rank + "/RankList");
        Assert.Contains("sprTitle/rank: " + World.Player.ArenaRank, arena);
        // The top rival is the one with the smallest Rank. The first row belongs to that rival if
        // his rank is above the player's, otherwise to the player. For example, rivals at 2 and 5
        // with the player at 3 put the rank-2 rival first.
        Rival top = World.Rivals[0];
        foreach (Rival x in World.Rivals)
            top = x.Rank < top.Rank ? x : top;
        Assert.Contains("0/0/BtnRoleInfo/txt: " + (top.Rank < World.Player.ArenaRank ? top.Name : World.Player.Name), arena);
        // the guilds' tab opens on their power board (20): Wolves first, by its members' power
        Assert.True(Script.Tap(Rank + "/ButtonList/BtnCorpTotal"));
        // Wolves' expected power is the sum of its members' Force in the world's guild 7001.
        int wolves = 0;
        foreach (GameServer.GuildMember m in World.FindGuild(7001).Members)
            wolves += m.Force;
        string guilds = Script.Show(Rank + "/RankList");
        Assert.True(guilds.Contains("0/0/CorpRankInfo/txtCorpName: Wolves") && guilds.Contains("0/0/BaseRankInfo/txtFight/value: " + wolves), guilds);
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
    }

    // The power board lists its players in eight lines: "my rank" springs the list to the player's own
    // row; opened again, it starts at the top, and a drag up the list brings rows 9 to 11.
    [Fact]
    public void MyRankShowsThePlayersRowAndADragTheRowsPastTheEighth()
    {
        const string Rows = Rank + "/RankList/ListObject/Scroll View/GameObject";
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnRank", "wait RankMainPanel" }));
        // Reads the title's rank label, treating a missing label as "", and keeps what follows the
        // first ':' with spaces trimmed, so "rank: 6" gives "6". With no colon, IndexOf gives -1
        // and the whole text is kept.
        string Mine() { string r = Script.Show(Rank + "/RankList/sprTitle/rank") ?? ""; return r.Substring(r.IndexOf(':') + 1).Trim(); }
        // The label is filled some frames after the panel opens, so the test waits until it has a
        // value.
        CityFixture.Until(() => Mine() != "");
        string rank = Mine();
        // A "\n" is added at the end so every line ends in one. That lets "value: 1\n" match only
        // rank 1 and never the start of "value: 12". The first assertion expects the player's row
        // to be out of view at first.
        Assert.DoesNotContain("/sprRank/value: " + rank + "\n", Script.Show(Rows) + "\n");
        Assert.True(Script.Run(new[] { "tap " + Rank + "/RankList/sprTitle/btnMyRank", "frames 10" }));
        string rows = Script.Show(Rows);
        // The row is the line ending in the player's rank value, for example "5/0/sprRank/value:
        // 6".
        string row = System.Array.Find(rows.Split('\n'), l => l.EndsWith("/sprRank/value: " + rank));
        Assert.NotNull(row);
        // The row's index part ("5/0" in that example) is joined to "/BtnRoleInfo/txt: ", and that
        // same row must carry the player's name.
        Assert.Contains(row.Substring(0, row.IndexOf("/sprRank")) + "/BtnRoleInfo/txt: " + CData.playerInfo.strPlayerName, rows);
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel",
            "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnRank", "wait RankMainPanel" }));
        // Reopened, the list is awaited until row 8 shows, which means the first page is back at
        // the top.
        CityFixture.Until(() => (Script.Show(Rows) + "\n").Contains("/sprRank/value: 8\n"));
        string top = Script.Show(Rows) + "\n";
        // The drag starts on row 3 of the list.
        Assert.True(Script.Run(new[] { "drag " + Rows + "/3/0 0 800" }));
        rows = Script.Show(Rows) + "\n";
        // Each of ranks 9, 10 and 11 must be absent from the top page and present after the drag.
        foreach (string past in new[] { "9", "10", "11" })
        {
            Assert.DoesNotContain("/sprRank/value: " + past + "\n", top);
            Assert.Contains("/sprRank/value: " + past + "\n", rows);
        }
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
    }

    // ---- inspect ----

    [Fact]
    public void InspectingARankedPlayerShowsHisHeroes()
    {
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/TopContainer/Buttons/btnRank", "wait RankMainPanel",
            "tap " + Rank + "/ButtonList/RolesButtons/BtnRoleLevel" }));
        // Row 0 of the level board is tapped, and the card is expected to be Lu Bu's.
        Assert.True(Script.Tap(Rank + "/RankList/ListObject/Scroll View/GameObject/0/0/BtnRoleInfo"));
        Assert.True(Script.Wait("OtherPlayerInfoPanel"));
        string card = Script.Show("OtherPlayerInfoPanel(Clone)");
        Assert.Contains("PlayerInfo/txtPlayerName: Lu Bu", card);
        Assert.Contains("PlayerInfo/txtPlayerForce: 75000", card);
        Assert.Equal(20006, CGlobalData.nowDisplayOtherPlayer.nAccountID);
        // The displayed player has two heroes, and the second (index 1) has the hero type the
        // server names HeroType1.
        Assert.Equal(2, CGlobalData.nowDisplayOtherPlayer.roleList.Count);
        Assert.Equal(Server.HeroType1, CGlobalData.nowDisplayOtherPlayer.roleList[1].nGeneralsTypeID);
        // his second hero (level 48, star 4): its full attributes come from the server (1440)
        Assert.True(Script.Tap("OtherPlayerInfoPanel(Clone)/Anchor-Left/GameObject/RolesInfo/UIRoleIcon_2"));
        Script.Frames(5);
        // Five frames let the server's attributes arrive before the detail panel is read.
        Assert.Contains("RoleBaseInfo/txtAttribLife/txtValue: 9800", Script.Show("OtherPlayerInfoPanel(Clone)/Anchor-Right/GameObject/RoleDetailInfoPanel"));
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait RankMainPanel",
            "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
    }

    const string Talk = Friends + "/Anchor-Left/FriendTalk";

    [Fact]
    public void ChattingWithAFriendSendsOnTheFriendChannel()
    {
        OpenFriends();
        Assert.True(Script.Tap(FirstCell));
        // The friend's name comes from the talk header's label, split once on ": ".
        string name = Script.Show(Talk + "/FriendBaseInfo/txtName").Split(new[] { ": " }, 2, System.StringSplitOptions.None)[1];
        Script.Frames(100);                                     // past the 3 s between lines
        Assert.True(Script.Run(new[] { "type " + Talk + "/TalkInput/Input see you at dawn", "tap " + Talk + "/TalkInput/btnSend" }));
        // The sent line is recorded in the world against the friend's id, found by that name.
        Assert.Contains(new KeyValuePair<long, string>(World.FindOther(name).Id, "see you at dawn"), World.Player.ChatSent);
        Assert.Contains("see you at dawn", Script.Show(Talk + "/TalkList"));
        // a second line at once is refused: 3 s between lines
        Assert.True(Script.Run(new[] { "type " + Talk + "/TalkInput/Input too soon", "tap " + Talk + "/TalkInput/btnSend" }));
        Assert.Contains("You can chat once every 3 seconds.", Tip());
        // The refused line never reaches the world's ChatSent.
        Assert.DoesNotContain(new KeyValuePair<long, string>(World.FindOther(name).Id, "too soon"), World.Player.ChatSent);
        // an offline friend (Zhao Yun) is not written to: the talk shows the game's note
        Assert.True(Script.Tap(CityFixture.RowWith(FirstCell, "Zhao Yun")));
        Assert.True(Script.Run(new[] { "type " + Talk + "/TalkInput/Input are you there", "tap " + Talk + "/TalkInput/btnSend" }));
        // For the offline friend, the note appears in the talk list itself rather than as a tip.
        Assert.Contains("That friend is offline.", Script.Show(Talk + "/TalkList"));
        CloseFriends();
    }

    [Fact]
    public void DeletingAFriendAndAskingAgain()
    {
        OpenFriends();
        Assert.True(Script.Tap(FirstCell));
        string name = Script.Show(Talk + "/FriendBaseInfo/txtName").Split(new[] { ": " }, 2, System.StringSplitOptions.None)[1];
        OtherPlayer friend = World.FindOther(name);
        // the confirm dialog's cancel keeps him
        Assert.True(Script.Run(new[] { "tap " + Talk + "/FriendBaseInfo/btnDelete", "wait CommonConfirmPanel", "tap CommonConfirmPanel(Clone)/PanelMain/btnCancel", "frames 3" }));
        Assert.NotNull(World.Player.FindFriend(friend.Id));
        Assert.Null(GameObject.Find("CommonConfirmPanel(Clone)"));
        Assert.True(Script.Tap(Talk + "/FriendBaseInfo/btnDelete"));
        Confirm();
        // After the confirmed delete, the friend is gone on both sides.
        Assert.Null(World.Player.FindFriend(friend.Id));
        Assert.Null(CData.userRelation.GetFriendInfoByID(friend.Id));
        // found and asked again, the other accepts: friends once more
        Assert.True(Script.Run(new[] { "tap " + FriendList + "/btnList/BtnFind", "type " + AddPanel + "/TalkInput/Input " + name, "tap " + AddPanel + "/TalkInput/btnSearch" }));
        Assert.True(Script.Tap(AddPanel + "/friendList/Scroll View/FriendCell(Clone)/btnAdd"));
        Confirm();
        // World.Accept returns true when it accepts the request, and the client then shows the
        // new-friend tip.
        Assert.True(World.Accept(friend));
        Assert.Contains("You have a new friend.", Tip());
        Assert.NotNull(CData.userRelation.GetFriendInfoByID(friend.Id));
        CloseFriends();
    }

    [Fact]
    public void RefusingOneApplicationAndAcceptingAll()
    {
        World.Apply(World.FindOther("Zhou Yu"));
        OpenFriends("BtnOther");
        // Refusing one application with btnX removes it on the world's side, makes no friendship,
        // and drops the row from the list.
        Assert.True(Script.Tap(FirstCell + "/apply/btnX"));
        Script.Frames(5);
        Assert.DoesNotContain(20008L, World.Player.Applications);
        Assert.Null(World.Player.FindFriend(20008));
        Assert.DoesNotContain("Zhou Yu", Script.Show(FriendList));
        // The same player applies again, and the five frames that follow let his row reach the
        // list before agree-all.
        World.Apply(World.FindOther("Zhou Yu"));
        Script.Frames(5);
        Assert.True(Script.Tap(FriendList + "/friendList/btnAgree"));
        Script.Frames(5);
        // Agree-all leaves no applications on the world's side and makes the client list the
        // applicant as a friend.
        Assert.Empty(World.Player.Applications);
        Assert.NotNull(CData.userRelation.GetFriendInfoByID(20008));
        CloseFriends();
    }

    // ---- title ----

    const string Title = "TitleMainPanel(Clone)";

    [Fact]
    public void TitleProgressShowsTheNextTitlesConditions()
    {
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/PlayerTitle/BtnUserState", "wait TitleMainPanel" }));
        Script.Frames(5);
        string shown = Script.Show(Title + "/MainPanel/ConditionInfo");
        Assert.Contains("Title prestige [ff3131]0[ffd97d]/500", shown);
        Assert.Contains("Days online in a row", shown);
        // The client's gongxun rank matches the world's.
        Assert.Equal(World.Player.GongXunRank, CData.playerInfo.nPeerageGongxunRank);
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
    }

    [Fact]
    public void ATitleTiersDetailsOpenFromItsCell()
    {
        Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/PlayerTitle/BtnUserState", "wait TitleMainPanel" }));
        // The first title cell opens the info panel for its tier.
        Assert.True(Script.Tap(Title + "/Anchor-Left/GameObject/PeerageList/Scroll View/CellLayer/TitleCell_1"));
        Assert.True(Script.Wait("TitleTypeInfoPanel"));
        Assert.Contains("sprTitle/title: The Sergeant ranks", Script.Show("TitleTypeInfoPanel(Clone)"));
        Assert.True(Script.Tap("TitleTypeInfoPanel(Clone)/PanelMain/sprTitle/btnClose"));
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
    }

    // Refused for the player without the prestige; the veteran (500 prestige, 3 days online) upgrades his
    // title to the Sergeant (title 11); no later title opens a function (the chain ends at the Captain).
    // His title is put back.
    [Fact]
    public void UpgradingTheTitleShowsTheResult()
    {
        const string Open = "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/PlayerTitle/BtnUserState";
        // The signed-in test account lacks the prestige, so the upgrade is refused.
        Assert.True(Script.Run(new[] { Open, "wait TitleMainPanel", "tap " + Title + "/MainPanel/btnUpgrade" }));
        Assert.Contains("The next title's conditions are not met yet.", Tip());
        Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
        // The rest runs as the veteran. The finally sets his title back to 0 on the world's side
        // whatever happens, before the test account is signed in again.
        AccountTests.SignIn("veteran");
        try
        {
            Assert.True(Script.Run(new[] { Open, "wait TitleMainPanel", "tap " + Title + "/MainPanel/btnUpgrade", "wait TitleUpgradeResultPanel", "frames 5" }));
            // The upgrade raises the client's title to 11.
            Assert.Equal(11, CData.playerInfo.nTitle);
            string result = Script.Show("TitleUpgradeResultPanel(Clone)/MainPanel/UpgradeInfo");
            Assert.Contains("PrevPeerageInfo/txtPeerageName: Commoner", result);
            Assert.Contains("NextPeerageInfo/txtPeerageName: Sergeant", result);
            Assert.True(Script.Run(new[] { "tap TitleUpgradeResultPanel(Clone)/MaskPanel/sprMask", "frames 5" }));
            // After the result is closed, "Commoner" no longer appears in the title screen's list
            // of opened functions.
            Assert.DoesNotContain("Commoner", Script.Show(Title + "/Anchor-Right/GameObject/ActiveFunOpen"));
            Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
        }
        finally
        {
            World.Account("veteran").Title = 0;
        }
        AccountTests.SignIn("test");
    }

    // Privileges open at level 40 (fun_open 6001): the veteran's title screen's privilege button opens
    // the list; the first privilege is activated, then upgraded to its last level (refused while the
    // title is below the level's: the court gives him the Sergeant). His privileges and title are put back.
    [Fact]
    public void ActivatingAndUpgradingATitlePrivilege()
    {
        // Ends in "/" so each button's name can be appended directly.
        const string Page = "TitlePrivilageListPanel(Clone)/Anchor-Right/GameObject/PrivilageActiveInfo/";
        AccountTests.SignIn("veteran");
        try
        {
            Assert.True(Script.Run(new[] { "tap MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/PlayerTitle/BtnUserState", "wait TitleMainPanel",
                "tap " + Title + "/MainPanel/ConditionInfo/btnPrivilege", "wait TitlePrivilageListPanel", "tap " + Page + "btnActive" }));
            // Polls up to 20 times, five frames apart, until privilege 101 reaches the client
            // after activation.
            for (int i = 0; i < 20 && !CData.playerInfo.lstPrivilage.Contains(101); i++)
                Script.Frames(5);
            Assert.Contains("txtLevel: Level [e7e7e7]1[ffd97d]/2", Script.Show("TitlePrivilageListPanel(Clone)/Anchor-Right/GameObject/PrivilegeName"));
            Assert.True(Script.Tap(Page + "btnUpgrade"));
            // The first upgrade is refused, and its text is read straight from
            // TipPanel.s_strTipPanelTip.
            Assert.Equal("Needs the title [a2ff00]Sergeant[-].", TipPanel.s_strTipPanelTip);
            // The world gives the veteran title 11, and the loop after it waits until the client
            // has that title before the upgrade is tried again.
            World.SetTitle(11, 500, 3);
            for (int i = 0; i < 20 && CData.playerInfo.nTitle != 11; i++)
                Script.Frames(5);
            Assert.True(Script.Tap(Page + "btnUpgrade"));
            for (int i = 0; i < 20 && !CData.playerInfo.lstPrivilage.Contains(102); i++)
                Script.Frames(5);
            // After the upgrade the world holds only 102, so the higher level takes the place of
            // 101 rather than being added next to it.
            Assert.Equal(new List<int> { 102 }, World.Player.TitleRights);
            string shown = Script.Show("TitlePrivilageListPanel(Clone)/Anchor-Right/GameObject");
            Assert.Contains("PrivilegeName/txtLevel: Level [ffd97d]2/2", shown);
            Assert.Contains("txtAwardInfo_1: Trade income +10%", shown);
            // Two returns are needed, with three frames between them, to get back from the
            // privilege list to the title screen and then to the HUD.
            Assert.True(Script.Run(new[] { "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "frames 3", "tap MainHUDMainTopPanel(Clone)/Container/btnReturn", "wait MainHUDMainPanel" }));
        }
        finally
        {
            // Cleanup runs even on failure: the veteran's privileges are cleared and his title set
            // back to 0.
            World.Account("veteran").TitleRights.Clear();
            World.Account("veteran").Title = 0;
        }
        AccountTests.SignIn("test");
    }

    // The court sets the player's level; the level-up summary, the new functions' windows and a new
    // function's guide (newbie_guide.csv) that come up are closed, until the client has the level and
    // the functions settled() waits for.
    static void CourtSetsLevel(int level, System.Func<bool> settled)
    {
        World.SetLevel(level);
        // Up to 60 passes of five frames each. The loop ends once the client has the level,
        // settled() holds and nothing from the level-up is still showing. Each pass closes
        // whichever of the level-up summary, the function window and the guide is visible.
        for (int i = 0; i < 60 && !(CData.playerInfo.nLev == level && settled() && !LevelUpShown()); i++)
        {
            Script.Frames(5);
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel))
                Script.Tap("PlayerLevelUpPanel(Clone)/sprMask");
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FunOpenPanel))
                Script.Tap("FunOpenPanel(Clone)/sprMask/sprMask");
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.NewbieGuidePanel))
                Script.Tap("NewbieGuidePanel(Clone)/ExitPanel/Container/exit");
        }
        // If the loop ran out of passes, this is where the test fails.
        Assert.Equal(level, CData.playerInfo.nLev);
    }

    // At level 5 the friends (4013, level 10), the rankings (4005, level 8) and the title (6000,
    // level 10) are closed: their HUD buttons show the opening tips; a chat line's menu asks no
    // friend below config.csv 302's level 10.
    [Fact]
    public void BelowTheirLevelsFriendsRankingsAndTheTitleStayClosed()
    {
        // Settled here means the rankings (4005) have closed at level 5.
        CourtSetsLevel(5, () => !CData.playerInfo.IsFunOpen(4005));
        Assert.True(Script.Tap(Hud + "/BtnFriend"));
        Assert.Contains("Friends opens at level 10.", Tip());
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/TopContainer/Buttons/btnRank"));
        Assert.Contains("Rankings opens at level 8.", Tip());
        Assert.True(Script.Tap("MainHUDMainPanel(Clone)/BottomRightContainer/MainMenuList/PlayerTitle/BtnUserState"));
        Assert.Contains("Title opens at level 10.", Tip());
        World.Say(World.FindOther("Sun Ce"), 1, "new recruits");
        OpenChat("world");
        // The chat menu's friend button is refused too, and no request reaches the world's
        // Applied.
        Assert.True(Script.Run(new[] { "tap ChatListItem(Clone)/OtherFace", "wait PlayerOperaPanel", "tap PlayerOperaPanel(Clone)/PanelMain/Buttons/btnFriend" }));
        Assert.Contains("Friends open at level 10.", Tip());
        Assert.DoesNotContain(20007L, World.Player.Applied);
        CloseChat();
        if (GameObject.Find("PlayerOperaPanel(Clone)") != null)
            Script.Tap("PlayerOperaPanel(Clone)/PanelMain/btnClose");
        // Level 30 is set back, with the wait lasting until the rankings and friends are open
        // again, so later tests can use them.
        CourtSetsLevel(30, () => CData.playerInfo.IsFunOpen(4005) && CData.playerInfo.IsFunOpen(4013));
        Assert.True(Script.Wait("MainHUDMainPanel"));
    }

    static bool LevelUpShown()
    {
        // True while any of the three panels is visible or IsNewFunOpen reports a new function
        // still pending. CourtSetsLevel keeps closing panels until it turns false.
        return CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.PlayerLevelUpPanel)
            || CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.FunOpenPanel) || CData.playerInfo.IsNewFunOpen()
            || CUIManager.singleton.IsUIPanelVisiableByID((int)enUIPanelID.NewbieGuidePanel);
    }
}

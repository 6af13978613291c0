using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using LocalServers;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lobby's shop, item and social screens, reached as LobbyScreensTests reaches the others.
public partial class LobbyScreensTests
{
    Account Account(string name)
    {
        return m_Servers.list[0].state.accounts.Find(a => a.name == name);
    }

    // A second client on the game server's func socket: a request and its reply's detail (pushes skipped)
    static JToken Ask(NetworkStream s, int tag, JObject args)
    {
        GameServer.Write(s, new JObject { ["id"] = tag, ["tag"] = tag, ["args"] = args }.ToString());
        JObject frame;
        while ((frame = JObject.Parse(GameServer.Read(s)))["id"] == null)
        {
        }
        return frame["data"][0]["detail"];
    }

    // An empty search is refused by the screen; "add all" on the suggestions asks Seven, whose own client then
    // finds bob's request
    [Fact]
    public void FriendRequestFromSuggestionsShowsOnTheOtherAccount()
    {
        Run(() => Account("Seven").friendApplies.Count > 0,
            "--call", "FBGame_Main.EnterFriend", "--wait", "30", "--call", "FBGameFriend.OnClickSearch", "--wait", "30",
            "--call", "FBGameFriend.ClickTab3", "--wait", "60", "--call", "FBGameFriend.OnAddAll");
        Assert.Equal("InputError1", Shown("msgLabel"));
        using (TcpClient seven = new TcpClient("127.0.0.1", m_Servers.list[0].funcPort))
        {
            NetworkStream s = seven.GetStream();
            Ask(s, 2008, new JObject { ["sdkUID"] = "user7", ["enableActivity"] = 1 });
            Assert.Equal("Bobby", (string)Ask(s, 2073, new JObject())["apply_list"][0]["name"]);
        }
    }

    // The tools tab lists the goods; a cash price above the cash held is stopped by the buy window (no
    // request); two Exp Books bought for coins are in the server's backpack; the fragment tab asks the server for its
    // rows and shows them on the fragment page (each row stops at the hidden hero rows after its price)
    [Fact]
    public void ShopGoodsBoughtGoToTheBackpack()
    {
        int books = 0;
        Run(() => Account("Bobby").items.TryGetValue(1001, out books) && Rows<ShopExchangeSlot>().Any(),
            "--call", "FBGame_Main.EnterShop", "--wait", "60", "--call", "FE_GameShop.ClickTanb3", "--wait", "30",
            "--tap", "Training Book", "--wait", "15", "--call", "FEShopItemBugWin.OnClickBuy", "--wait", "15",
            "--call", "PopBackpackWin.OnclickClose", "--call", "FEShopItemBugWin.OnCloseWin", "--wait", "15",
            "--tap", "Exp Book", "--wait", "15", "--call", "FEShopItemBugWin.OnClickRightAdd", "--call", "FEShopItemBugWin.OnClickBuy",
            "--wait", "15", "--tap", "FragTab");
        Assert.False(Account("Bobby").items.ContainsKey(1002));
        Assert.Equal(2, books);
        Assert.Equal(4600, Account("Bobby").coin);
        Assert.Equal(new[] { 17, 16 }, GameShopTool.playerFragShopList.Select(f => f.playerID));
        Assert.Equal("30", Rows<ShopExchangeSlot>().First().pieceText.text);
    }

    // A shop hero's detail opens the hero attribute pop-up, whose data stops at the hidden hero rows
    [Fact]
    public void ShopHeroDetailOpensTheAttributePopup()
    {
        Run(() => UnityEngine.Object.FindObjectOfType<FEHeroAttributeUIWin>() != null, "--call", "FBGame_Main.EnterShop", "--wait", "60", "--call", "FE_GameShop.ClickTanb1",
            "--wait", "30", "--tap", "Hero 15", "--wait", "30", "--call", "FEShopCharacterDetail.OnClickReviewAttribute");
    }

    // The top bar's recharge opens the recharge goods; buying asks for an order, which stays unpaid (no cash),
    // and a second tap meanwhile is held back by the code
    [Fact]
    public void RechargeOrderStaysUnpaid()
    {
        Run(() => Shown("template(Clone)") == "PAY_ORDER_WAITING",
            "--call", "TopMain.OnClickRecharge", "--wait", "60", "--call", "FEShopGoood.OnClickBuy", "--wait", "30", "--call", "FEShopGoood.OnClickBuy");
        Assert.Equal(1, Account("Bobby").orders);
        Assert.Equal(100, Account("Bobby").cash);
    }

    // The tap holds buying back for its 15 s also when the recharge page is closed meanwhile: reopened after them,
    // a tap asks for a new order
    [Fact]
    public void RechargeAsksAgainAfterThePageClosedDuringTheHold()
    {
        Run(() => Account("Bobby").orders == 2,
            "--call", "TopMain.OnClickRecharge", "--wait", "60", "--call", "FEShopGoood.OnClickBuy", "--wait", "30", "--call", "TopMain.OnClickPOP",
            "--wait", "950", "--call", "TopMain.OnClickRecharge", "--wait", "60", "--call", "FEShopGoood.OnClickBuy");
    }

    // The mail lists the welcome mail; its coins are taken once; a mail is deleted
    [Fact]
    public void MailAttachmentIsTakenAndMailDeleted()
    {
        Run(() => Account("Bobby").mail.Count == 1,
            "--call", "FBGame_Main.OnOpenMail", "--wait", "60", "--tap", "<color=#bdfeff>Welcome</color>", "--wait", "20",
            "--call", "MailPanelInfo.OnReceiveMail", "--wait", "30", "--tap", "<color=#bdfeff>Season notice</color>", "--wait", "20",
            "--call", "MailPanelInfo.OnDelete");
        Assert.Equal(5500, Account("Bobby").coin);
        Assert.Equal("Welcome", Account("Bobby").mail[0].title);
    }

    // The settings' gift code box: an empty code is refused by the box; two codes give their coins and cash
    [Fact]
    public void GiftCodesGiveTheirRewards()
    {
        Run(() => Account("Bobby").giftCodes.Count == 2,
            "--call", "FBGame_Main.OnShowSetting", "--wait", "30", "--tap", "GiftCodeBtn", "--wait", "15", "--call", "GiftCodeActivity.OnInputCode",
            "--wait", "15", "--type", "GiftCodeInput=welcome", "--call", "GiftCodeActivity.OnInputCode", "--wait", "30",
            "--type", "GiftCodeInput=FRIENDS", "--call", "GiftCodeActivity.OnInputCode");
        Assert.Equal("InputError1", Shown("msgLabel"));
        Assert.Equal(6000, Account("Bobby").coin);
        Assert.Equal(150, Account("Bobby").cash);
    }

    // The top bar's avatar opens the profile card (name and id; its level bar reads the hidden exp table);
    // sharing saves the card's shot and opens the share window; the change-frame button opens the frame window with
    // the frames held (the frame table, which the title loads after the hidden tables, supplied), and frame 1 is worn
    [Fact]
    public void ProfileCardIsSharedAsAShot()
    {
        string shot = Application.persistentDataPath + "/Shot4Share.jpg";
        File.Delete(shot);
        UserHeadFrameDataManager.LoadHeadFrameData();
        Func<string, string> frame = name => UnityEngine.Object.FindObjectOfType<UserHeadFrame>()?.transform.Find("Frames/" + name + "/Name").GetComponent<Text>().text;
        Run(() => File.Exists(shot) && frame("Frame1") == "Bronze Frame (worn)", "--call", "TopMain.OnOpenUserInfo", "--wait", "60", "--call", "MyUserInfo.OnShare",
            "--wait", "30", "--call", "MyUserInfo.OnClickChangeHeadFrame", "--wait", "30", "--tap", "Frame1");
        Assert.Equal("Bobby", Shown("txt_userName"));
        Assert.Equal("(ID:10001)", Shown("userId"));
        Assert.Equal("Silver Frame (locked)", frame("Frame2"));
        Assert.Equal(1, Account("Bobby").frame);
    }

    // A suggested player's cell opens their profile card; its letter button opens the letter form, which sends
    // nothing without a title, then the letter arrives on the other account
    [Fact]
    public void PlayerCardAndLetterFromTheFriendList()
    {
        Run(() => Account("Seven").papers.Count > 0,
            "--call", "FBGame_Main.EnterFriend", "--wait", "30", "--call", "FBGameFriend.ClickTab3", "--wait", "40", "--tap", "Seven", "--wait", "60",
            "--tap", "MailBtn", "--wait", "15", "--call", "SendPaper.OnSendPaper", "--wait", "10",
            "--type", "titleInput=Hello", "--type", "contentInput=Good game", "--call", "SendPaper.OnSendPaper");
        Assert.Equal("(ID:10002)", Shown("userId"));
        Assert.Equal(new[] { "Hello" }, Account("Seven").papers.ConvertAll(p => p.title));
        // The card's title is Seven's (none), not the user's own.
        MyUserInfo card = UnityEngine.Object.FindObjectsOfType<MyUserInfo>().Last();
        UsersDataManager.instance.playUserData.gTitle = 2;
        try
        {
            card.SetUserGTitle();
            Assert.False(card.gtitleIcon.gameObject.activeSelf);
        }
        finally
        {
            UsersDataManager.instance.playUserData.gTitle = 0;
        }
    }

    // The lobby's chat line opens the chat window; a line goes round the chat server
    // to the lobby's chat line; a second one at once is held back by the window's wait
    [Fact]
    public void ChatLineGoesRoundTheChatServer()
    {
        Run(() => Shown("txt_chat_lefttime") != "",
            "--wait", "30", "--tap", "ChatInfo", "--wait", "30", "--tap", "SendButton", "--wait", "10", "--type", "chatInput=Anyone for a 3v3?",
            "--tap", "SendButton", "--wait", "10", "--type", "chatInput=hello again", "--tap", "SendButton");
        Assert.Equal("Bobby: Anyone for a 3v3?", Shown("chatText"));
        Assert.InRange(int.Parse(Shown("txt_chat_lefttime")), 1, 5);
    }

    // The club screen: an empty club name gets the input error; a club made, left (and closed), then Seven's
    // club joined
    [Fact]
    public void ClubIsMadeLeftAndJoined()
    {
        Run(() => Shown("ClubMembers") == "Seven, Bobby",
            "--call", "FBGame_Main.EnterGameClub", "--wait", "40", "--tap", "CreateBtn", "--wait", "15", "--type", "ClubNameInput=Dunkers",
            "--tap", "CreateBtn", "--wait", "30", "--tap", "ExitBtn", "--wait", "30", "--tap", "Night Owls");
        Assert.Equal("InputError1", Shown("msgLabel"));
        Assert.Equal(new[] { "Night Owls" }, m_Servers.list[0].state.clubs.ConvertAll(c => c.name));
    }
}

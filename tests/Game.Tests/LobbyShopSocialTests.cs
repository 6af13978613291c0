using System.Net.Sockets;
using LocalServers;
using Newtonsoft.Json.Linq;
using Xunit;

// The lobby's shop, item and social screens (jobs F1-F7, G1-G8), reached as LobbyScreensTests reaches the others.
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

    // G1: an empty search is refused by the screen; "add all" on the suggestions asks Seven, whose own client then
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
}

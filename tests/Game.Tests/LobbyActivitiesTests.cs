using System.Linq;
using UnityEngine.UI;
using Xunit;

// The lobby's rankings window, activity centre and event pop-ups, as LobbyScreensTests runs the lobby.
public partial class LobbyScreensTests
{
    // H3: the win-rank button opens the level and coin ranking window: the player's name and level, and the coin
    // leaderboard (the named accounts by coins) as the server sends it.
    [Fact]
    public void WinRankWindowShowsThePlayerAndTheCoinLeaderboard()
    {
        CharacterRankWindowUI window = null;
        Run(() => (window = UnityEngine.Object.FindObjectsOfType<CharacterRankWindowUI>().LastOrDefault()) != null && window.coinRankList.Count > 0,
            "--call", "FBGame_Main.ShowWinRank", "--call", "CharacterRankWindowUI.ShowRankInfo");
        Assert.Equal("Bobby", Shown("myName"));
        Assert.Equal("Lv.12", Shown("myLevel"));
        Assert.Equal(new[] { "Bobby:5000", "Seven:5000", "Danny:5000" }, window.coinRankList.Select(r => r.name + ":" + r.coin));
    }

    // I2: the login bonus pop-up takes today's day (its coins on the top bar, the lobby's login-bonus red dot cleared);
    // the first charge shows its reward and, unpaid, keeps the lobby's first-charge button.
    [Fact]
    public void LoginBonusIsTakenAndTheFirstChargeStaysUnpaid()
    {
        Run(() => Shown("Reward1") == "300", "--call", "FBGame_Main.OnOpenProfigLogin", "--wait", "30", "--tap", "GetBtn", "--wait", "30",
            "--call", "FBGame_Main.OnOpenFirstCharge");
        Assert.Equal("Taken", UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.name == "State").text);
        Assert.Equal("5,100", Shown("CoinValueLabel"));
        Assert.False(FBGame_Main.instance.profitLoginNewMark.activeSelf);
        Assert.True(FBGame_Main.instance.firstChargeBtn.activeSelf);
    }

    // I5: the activity centre lists the mode activities; the qualifying season's panel goes to the ladder hub.
    [Fact]
    public void QualifyingPromotionGoesToTheLadder()
    {
        Run(() => Shown("winLabel") == "8", "--call", "FBGame_Main.OnEnterDailyTasks", "--wait", "30", "--tap", "Qualifying Season",
            "--call", "QualifyingActivity.OnGoQualify");
        Assert.Equal("12", Shown("totalLabel"));
    }
}

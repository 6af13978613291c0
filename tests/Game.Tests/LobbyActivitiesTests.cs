using System.Linq;
using UnityEngine.UI;
using Xunit;

// The lobby's rankings window, activity centre and event pop-ups, as LobbyScreensTests runs the lobby.
public partial class LobbyScreensTests
{
    // The win-rank button opens the level and coin ranking window: the player's name and level, and the coin
    // leaderboard (the named accounts by coins) as the server sends it, one row each.
    [Fact]
    public void WinRankWindowShowsThePlayerAndTheCoinLeaderboard()
    {
        CharacterRankWindowUI window = null;
        Run(() => (window = UnityEngine.Object.FindObjectsOfType<CharacterRankWindowUI>().LastOrDefault()) != null && window.coinRankList.Count > 0,
            "--call", "FBGame_Main.ShowWinRank", "--call", "CharacterRankWindowUI.ShowRankInfo");
        Assert.Equal("Bobby", Shown("myName"));
        Assert.Equal("Lv.12", Shown("myLevel"));
        Assert.Equal(new[] { "Bobby:5000", "Seven:5000", "Danny:5000" }, window.coinRankList.Select(r => r.name + ":" + r.coin));
        Assert.Equal(new[] { "Bobby", "Seven", "Danny" }, window.uiGrid.GetComponentsInChildren<RankHeroSlot>().Select(s => s.userName.text));
    }

    // The login bonus pop-up takes today's day (its coins on the top bar, the lobby's login-bonus red dot cleared);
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

    // The lucky draw lists its rewards and draws the one the server picks (its coins on the top bar); a second
    // draw today is refused. The first-win box's preview shows the box's reward.
    [Fact]
    public void LuckyDrawDrawsOnceAndTheFirstWinBoxShowsItsReward()
    {
        Run(() => Shown("Title") == "FirstWinReward", "--call", "FBGame_Main.OnOpenPuzzleDraw", "--tap", "DrawBtn", "--wait", "30",
            "--tap", "DrawBtn", "--wait", "30", "--call", "FBGame_Main.OnShowFirstWinReward");
        Assert.Equal("1000", Shown("Reward5"));
        int drawn = int.Parse(Shown("Result").Split(": ")[1]);
        Assert.Equal(5000 + drawn, Account("Bobby").coin);
        Assert.Equal((5000 + drawn).ToString("N0"), Shown("CoinValueLabel"));
        FEWINUIBehaviour preview = UnityEngine.Object.FindObjectsOfType<FEWINUIBehaviour>().Last(w => w.name == "FirstWinRewardInfo");
        Assert.Equal("100", preview.transform.Find("RewardList/Reward1").GetComponent<Text>().text);
    }

    // The activity centre lists the mode activities; the qualifying season's panel goes to the ladder hub.
    [Fact]
    public void QualifyingPromotionGoesToTheLadder()
    {
        Run(() => Shown("winLabel") == "8", "--call", "FBGame_Main.OnEnterDailyTasks", "--wait", "30", "--tap", "Qualifying Season",
            "--call", "QualifyingActivity.OnGoQualify");
        Assert.Equal("12", Shown("totalLabel"));
    }
}

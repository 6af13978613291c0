using System.Globalization;
using UnityEngine;
using Xunit;

// The plain data files under assets/, read through the code's own loaders as the program reads them.
[Collection("Unity")]
public class DataTests
{
    public DataTests()
    {
        AppFacade.Instance.StartUp();
    }

    static void LoadMvpRule()
    {
        AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/text/ch_MvpRule.txt", CharacterDataManager.instance.GetMVPText);
    }

    // A CSV table row read by id, with the rows it joins: its stats by position and its fever skill.
    [Fact]
    public void CharacterRowJoinsItsStatsAndFever()
    {
        CharacterTable.Row row = CharacterTable.Find_id(17);
        Assert.Equal(17, row.characterid);
        Assert.Equal(FB.Character.GamePosition.PF, row.position);
        Assert.Equal("PF", row.basicStat.id);
        Assert.Equal(115, row.fever.charBehavID);
    }

    // A JSON text asset of the lobby's text folder.
    [Fact]
    public void MvpRuleTextFillsTheRulesByPosition()
    {
        LoadMvpRule();
        Assert.Equal(1.5f, CharacterDataManager.dicMvpRule["PF"].three_score);
        Assert.Equal(5, CharacterDataManager.dicMvpRule.Count);
    }

    // The lobby's level tables: the level-1 row and the interleaved rows after it.
    [Fact]
    public void HeroLevelTablesGiveEachLevelsStats()
    {
        HeroDataManager.instance.Load();
        Assert.Equal(30, HeroDataManager.instance.getHeroDataLevelTable(HeroDataManager.HeroType.PF).heroLevelData.Length);
        Assert.Equal(79.5f, HeroDataManager.instance.GetLevelHeroAttributeDictionary(HeroDataManager.HeroType.PF)[30].dunk);

        // The same on a device whose culture writes decimals with a comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            HeroDataManager.instance.Load();
            Assert.Equal(79.5f, HeroDataManager.instance.GetLevelHeroAttributeDictionary(HeroDataManager.HeroType.PF)[30].dunk);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            HeroDataManager.instance.Load();
        }
    }

    // The match AI's data: the default core data (a folder's bundle), each hero's attribute row and the goals' sub-goals.
    [Fact]
    public void AIManagerReadsTheCoreDataAndEachHerosRow()
    {
        FB.AIManager ai = new GameObject("AIManager").AddComponent<FB.AIManager>();
        Assert.Equal(20f, ai.GetAICoreData(17, 1).aiEvaluatorDesc[(int)FB.AICoreData.AIEvaluator.ThreePtsShoot].prob);
        Assert.Equal(70f, ai.GetAICoreData(14, 1).aiEvaluatorDesc[(int)FB.AICoreData.AIEvaluator.ThreePtsShoot].prob);
        Assert.Equal(2, ai.GetAISubGoal(typeof(FB.AIGoal).Assembly.GetType("FB.AIGoalMark")).Count);
        Object.DestroyImmediate(ai.gameObject);
    }

    // A cell that does not parse: the row keeps what was read before it, the rest stays at its default.
    [Fact]
    public void MalformedMvpCellKeepsTheRowWithDefaults()
    {
        CharacterDataManager.instance.GetMVPText(new Object[] { new TextAsset("[{\"id\":1,\"position\":\"C\",\"rebound\":\"lots\",\"score\":1}]") });
        Assert.Equal(0f, CharacterDataManager.dicMvpRule["C"].rebound);
        Assert.Equal(0f, CharacterDataManager.dicMvpRule["C"].score);
        LoadMvpRule();
        Assert.Equal(1.2f, CharacterDataManager.dicMvpRule["C"].rebound);
    }
}

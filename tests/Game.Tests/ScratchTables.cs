using System;
using System.Linq;
using System.Reflection;
using Xunit;
using Xunit.Abstractions;
[Collection("Unity")]
public class ScratchTables
{
    readonly ITestOutputHelper o;
    public ScratchTables(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void All()
    {
        AppFacade.Instance.StartUp();
        foreach (Type t in typeof(CharacterTable).Assembly.GetTypes().Where(t => t.Name.EndsWith("Table") && t.GetField("PATH") != null && t.GetMethod("NumRows") != null))
        {
            try { o.WriteLine(t.Name + " " + t.GetMethod("NumRows").Invoke(null, null)); }
            catch (Exception e) { o.WriteLine(t.Name + " FAIL " + e.InnerException?.GetType().Name + " " + e.InnerException?.Message); }
        }
        typeof(CharacterDataManager).GetMethod("LoadSkinData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(CharacterDataManager.instance, null);
        o.WriteLine("skins " + CharacterDataManager.skinList.Count + " model of 17: " + CharacterDataManager.instance.GetModelId(17) + " skin2 " + CharacterDataManager.instance.GetIDByIDAndIndex(17, 2));
        SkillDataManager.instance.LoadSkillData("[]");
        o.WriteLine("temp skills PG " + string.Join(",", SkillDataManager.instance.tempEquippedSkillDatas["PG"]) + " fever SF " + string.Join(",", SkillDataManager.instance.tempEquippedFeverStyleDatas["SF"]));
        var cm = FB.AIDataWarehouse.Instance.GetCourtMapByShootInfo("ShotPosition", "3Points"); o.WriteLine("3pt " + cm.GetSuitablePosition(25) + " C9 " + FB.AIDataWarehouse.Instance.GetCourtMapByGamePosition(FB.Character.GamePosition.C).GetSuitablePosition(9) + " seq " + FB.AIDataWarehouse.Instance.GetAISequenceProb("Offense", "PG").do3Ptshot);
        var bc = FB.BehaviacConfig.instance;
        o.WriteLine("behaviac " + bc.configItems.Count + " " + bc.GetAIData("SINGLE_3ON3", 0, 17, 1).BehaviacFile + " fever14 " + bc.GetFeverByModelIndex(14));
    }
}

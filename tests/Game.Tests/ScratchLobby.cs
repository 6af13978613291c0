using System;
using System.Reflection;
using Xunit;
using Xunit.Abstractions;
[Collection("Unity")]
public class ScratchLobby
{
    readonly ITestOutputHelper o;
    public ScratchLobby(ITestOutputHelper o) { this.o = o; }
    static void Call(object target, string m) { target.GetType().GetMethod(m, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Invoke(target, null); }
    [Fact]
    public void All()
    {
        AppFacade.Instance.StartUp();
        Call(RuneDataManager.instance, "LoadLocalRuneData");
        o.WriteLine("rune " + RuneDataManager.localRuneList.Count + " atk " + RuneDataManager.atkOpenList.Count);
        Call(TrainDataManager.instance, "LoadTrainLolcalData");
        o.WriteLine("train " + JsonOf(TrainDataManager.instance));
        FBGameStoryDataLoader.LoadStoryMapData();
        o.WriteLine("story " + PublicGameData.StoryMap.Count + " stages " + PublicGameData.StoryMap[1][0].story_stage.Count);
        Call(SkillReviewDatas.instance, "Load");
        o.WriteLine("review " + SkillReviewDatas.instance.characters.Count + " " + SkillReviewDatas.instance.GetAnimItemClipBySkillID(17, 301).cmds.Count);
        DivisionDataManager.instance.LoadDivisionData();
        FEBackpackLocalData.LoadData(); o.WriteLine("items " + PublicGameData.bpdataList.Count);
        UserHeadFrameDataManager.LoadHeadFrameData(); o.WriteLine("heads " + UserHeadFrameDataManager.HeadDataList?.Count);
        RewardInfoManager.instance.LoadRewardBoxData(); o.WriteLine("boxes " + RewardInfoManager.instance.rewardBoxList.Count + " cash " + RewardInfoManager.instance.cashRewardList.Count);
    }
    static string JsonOf(object x)
    {
        string s = "";
        foreach (var f in x.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            if (f.GetValue(x) is System.Collections.ICollection c) s += f.Name + "=" + c.Count + " ";
        return s;
    }
}

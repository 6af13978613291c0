/*
 * Builds the story chapter tables from a CSV asset and matches them against the progress the
 * server returns. LoadStoryMapData loads the CSV asynchronously. ParseText then rebuilds
 * PublicGameData.StoryMap, which maps each map number to its Story list. Each CSV row adds one
 * stage, and FillStoryData merges rows that share a map and server part number into one Story.
 * GetStoryInfo requests progress, and SuccessGetStoryInfo fills StoryFinishedList, translates
 * server part numbers into local ones through StoryMap, and picks the current story and stage, so
 * StoryMap must be loaded first. GetStoryStarReward parses a reward response and shows it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using CHSocket;
using I2.Loc;
using CsvFile;
using LitJson;

public class FBGameStoryDataLoader
{
	public static void LoadStoryMapData()
	{
		// The callback runs when the bundle load finishes. If the load returns no objects, nothing
		// is parsed and the previous StoryMap stays as it was.
		AssetBundleLoader.LoadTextAsset ("text", "assets/fblobby/text/tables/ch_story.csv", (objs) => {
			if(objs != null && objs.Length > 0)
            {
				TextAsset csvText = objs[0] as TextAsset;
				ParseText(csvText);
			}
        });
	}
	
	/***
	 * 解析提取Text文件
	 */
	private static void ParseText(TextAsset asset)
	{
		// StoryMap is cleared in place, but StoryList is replaced by a new empty list that this
		// parser never fills.
		PublicGameData.StoryMap.Clear ();
		PublicGameData.StoryList = new List<Story> ();
		Story story = null;

		MemoryStream ms= new MemoryStream(asset.bytes);
		ms.Seek(0,SeekOrigin.Begin);

		using (CsvFileReader reader = new CsvFileReader (ms, EmptyLineBehavior.NoColumns)) 
		{
			List<string> rowlist = new List<string>();
            // The first two rows are read and thrown away as header rows, so data starts on the
            // third row.
            reader.ReadRow(rowlist);
            reader.ReadRow(rowlist);
			while (reader.ReadRow (rowlist))
			{
				// Columns 0 to 4 hold the map number, map description, map position, local part
				// number and server part number. int.Parse throws on a blank or non-numeric cell,
				// and the exception ends the whole load.
				int map = int.Parse (rowlist [0].Trim ());
				int position=int.Parse (rowlist [2].Trim ());
				int local_part=int.Parse(rowlist[3].Trim ());
				string mapDes = rowlist [1].Trim ();
				int server_part = int.Parse (rowlist [4].Trim ());

				List<Story> storyList = null;
				// If the map already has a list, FillStoryData either finds the Story with the
				// same map and server part and appends this row's stage to it, or builds a new
				// Story. Only a new Story is added to the list.
				if (PublicGameData.StoryMap.TryGetValue (map, out storyList))				
				{					
					FillStoryData(out story, ref storyList, rowlist, map, server_part);						
					// Example: two rows with map 1 and server part 101 give one Story with two
					// stages. For the second row this Find returns the Story already in the list,
					// so mapDes, map_pos and local_part keep the first row's values.
					Story _story = storyList.Find(x => x.map == story.map && x.part == story.part);
					if(_story == null)
					{
						story.mapDes = mapDes;
						story.map_pos = position;
						story.local_part = local_part;
						storyList.Add(story);
					}

				}
				else
				{                   
					// On this branch storyList is still null, so FillStoryData always builds a new
					// Story. The list is created afterwards and stored under the map key.
					FillStoryData(out story, ref storyList, rowlist, map, server_part);

					storyList = new List<Story>();
					story.mapDes = mapDes;
					story.map_pos = position;
					story.local_part = local_part;
					storyList.Add(story);

					PublicGameData.StoryMap.Add(map,storyList);
				}
			}
		} 
	}

	/// <summary>
	/// Looks up a Story by part and map in storyList. If none is found, it creates one and parses
	/// the story-level columns 5 to 12. The stage columns 13 to 29 are parsed for every row and
	/// appended to the found or new story. storyList is never reassigned here.
	/// </summary>
	private static void FillStoryData(out Story story, ref List<Story> storyList, List<string> rowList, int map, int part)
	{
		if (storyList != null)
			story = storyList.Find (s => s.part == part && s.map == map);
		else
			story = null;

		string[] startCondition_strs;
		string startReward_str = string.Empty;
		string[] startReward_strs = null;
		string rewardString = string.Empty;
		string[] rewardStrings = null;
		List<RewardData> rewardList = null;

		if(story == null)
		{
			story = new Story();
			story.story_stage = new List<Story.Story_Stage>();
			story.story_startReward = new List<Story.Story_StartRewads>();
			story.map = map;
			story.part = part;
			//解析 开启条件			
			string restrictiveConditionStr = rowList[5].Trim();
			// Column 5 has the form "type;value|type;value", and each pair becomes one
			// RestrictiveCondition. For example, "1;10|2;3" gives the conditions (1,10) and (2,3).
			// An empty cell splits into one empty string, so int.Parse throws.
			string[] stages=restrictiveConditionStr.Split('|');
			for(int i=0;i<stages.Length;i++)
			{
				
				string[] stage=stages[i].Split(';');
				
				Story.RestrictiveCondition rc=new Story.RestrictiveCondition(); 
				rc.type=int.Parse(stage[0]);
				rc.value=int.Parse(stage[1]);
				story.restrictionConditionList.Add(rc);
			}



			story.iconID = int.Parse(rowList[6].Trim());
			story.position = int.Parse(rowList[7].Trim());
			story.title = rowList[8].Trim();
			story.name = rowList[9].Trim();
			story.desc = rowList[10].Trim();

			//解析 星星数量 和对应收取奖励
			startReward_str = rowList[11].Trim();			
			// Column 11 lists star thresholds separated by ';'. Column 12 has one reward group per
			// threshold, separated by '$', and each group is "a;b;c;d|a;b;c;d". A threshold with
			// no matching group is skipped. For example, "3;6;9" with "1;2;3;4$5;6;7;8" gives
			// entries for star 3 and star 6, and 9 is dropped.
			startCondition_strs = startReward_str.Split(';');

			rewardString = rowList[12].Trim();
			rewardStrings = rewardString.Split('$');
            
			for (int i = 0; i < startCondition_strs.Length; i++)
			{
				if (i < rewardStrings.Length)
				{
					rewardList = new List<RewardData>();
					string[] str = rewardStrings[i].Split('|');
					for (int j = 0; j < str.Length; j++)
					{
						string[] strs = str[j].Split(';');
						RewardData reward = new RewardData(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]), int.Parse(strs[3]));
						rewardList.Add(reward);
					}

					Story.Story_StartRewads story_startReward = new Story.Story_StartRewads();
					story_startReward.star = int.Parse(startCondition_strs[i]);
					story_startReward.rewardList = rewardList;

					story.story_startReward.Add(story_startReward);
				}
            
			}
		}

		// Each row adds exactly one stage, built from columns 13 to 23 and the team, reward,
		// star-condition and position cells below.
		Story.Story_Stage stage1 = new Story.Story_Stage ();
		stage1.ID = int.Parse(rowList[13].Trim());
		stage1.name = rowList[14].Trim();
		stage1.name_ch = rowList[15].Trim();
		stage1.name_ko = rowList[16].Trim();
		stage1.stage_des = rowList[17].Trim();
		stage1.desc = rowList[18].Trim();
		stage1.plot_id = int.Parse(rowList[19].Trim());
		stage1.icon = rowList[20].Trim();
		stage1.game_mode = int.Parse(rowList[21].Trim());
		stage1.scenceID = int.Parse(rowList[22].Trim());			
		stage1.isTransfer = int.Parse(rowList[23].Trim());

		//解析 选择队员 数据
		string str01 = rowList[24].Trim();
		string[] selfTeamID = str01.Split(';');
		Story.StoryTeam self_Team = new Story.StoryTeam();
		self_Team.playerID = new List<int>();
		self_Team.hardList = new List<int>();
		// Column 24 holds the player's own team as IDs separated by ';'. Entries that fail to
		// parse or parse to 0 are skipped, so an empty cell gives an empty team. Each player kept
		// gets a hardList value of 1.
		for (int i = 0; i < selfTeamID.Length; i++)
		{
			int tmp = 0;
			int.TryParse(selfTeamID[i], out tmp);
			if(tmp != 0)
			{
				self_Team.playerID.Add (int.Parse (selfTeamID [i]));
				self_Team.hardList.Add (1);
			}
		}
		stage1.self_team = self_Team;

        //解析 选择 对手球队 数据
        String str2 =  rowList[25].Trim();
		string[] stage2 = str2.Split(';');
		Story.StoryTeam stage2_enermyTeam = new Story.StoryTeam();
		stage2_enermyTeam.playerID = new List<int>();
		stage2_enermyTeam.hardList = new List<int>();
		// Column 25 holds the opponent team. Its entries go through int.Parse with no filter, so
		// an empty or non-numeric entry throws here.
		for(int i = 0; i < stage2.Length; i++)
		{
			stage2_enermyTeam.playerID.Add(int.Parse (stage2[i]));
			stage2_enermyTeam.hardList.Add (1);
		}
		stage1.enermy_team = stage2_enermyTeam;

		//解析 第一次通关奖励
		String reward1_text = rowList[26].Trim();
		// Columns 26 and 27 hold the first-clear and repeat-clear rewards as "a;b;c;d" groups
		// separated by '|'. Each group must contain four integers.
		string[] firstPassReward = reward1_text.Split('|'); 
		List<RewardData> rewardList1 = new List<RewardData>();
		for(int i = 0; i < firstPassReward.Length; i++)
		{
			string[] rewardItemStr1 = firstPassReward[i].Split(';');
			RewardData reward = new RewardData(int.Parse (rewardItemStr1[0]), int.Parse (rewardItemStr1[1]), int.Parse (rewardItemStr1[2]), int.Parse (rewardItemStr1[3]));
			rewardList1.Add(reward);
		}
		stage1.first_pass_reward = new List<RewardData>();
		stage1.first_pass_reward.AddRange(rewardList1);

		//解析 非第一次通关奖励
		String reward2_text = rowList[27].Trim();
		string[] commonPassReward = reward2_text.Split('|'); 
		List<RewardData> rewardList2 = new List<RewardData>();
		for(int i = 0; i < commonPassReward.Length; i++)
		{
			string[] rewardItemStr2 = commonPassReward[i].Split(';');
			RewardData reward = new RewardData(int.Parse (rewardItemStr2[0]), int.Parse (rewardItemStr2[1]), int.Parse (rewardItemStr2[2]), int.Parse (rewardItemStr2[3]));
			rewardList2.Add(reward);
		}
		stage1.common_pass_reward = new List<RewardData>();
		stage1.common_pass_reward.AddRange(rewardList2);

		//解析 获取星星条件
		string starString2 = rowList[28].Trim ();
		string[] starStrings2 = starString2.Split ('|');

		// Column 28 holds star conditions as "type;value" separated by '|'. A group with fewer
		// than two fields still adds a condition, left with its default type and value.
		for (int i = 0; i < starStrings2.Length; i++)
		{
			string[] str02 = starStrings2[i].Split (';');
			Story.Story_Star_Condition star_condition = new Story.Story_Star_Condition ();
			if (str02.Length >= 2)
			{
				star_condition.type = int.Parse (str02 [0]);
				star_condition.value = int.Parse (str02 [1]);
			}
			
			stage1.star_condition.Add (star_condition);
        }

		//解析 同关 pos
		string posString = rowList[29].Trim();
		string[] posStrings = posString.Split('|');

		// Column 29 is split on '|' and the pieces are kept as raw strings. An empty cell adds one
		// empty string.
		for (int i = 0; i < posStrings.Length; i++)
        {
			stage1.intro_position_posList.Add (posStrings[i]);
        }

		// The stage takes the server part number stored on its story.
		stage1.part = story.part;
        story.story_stage.Add(stage1);
    }

	/// <summary>
	/// 索取服务器关卡数据
	/// </summary>
	/// <param name="callAfter">Call after.</param>
	public static void GetStoryInfo(CallAfterFun callAfter = null)
	{
		// SuccessGetStoryInfo is passed as the success handler, and callAfter is handed on to
		// HttpModule as it is.
		HttpModule.instance.GetStoryInfo (null, SuccessGetStoryInfo , callAfter);	
	}

	private static void SuccessGetStoryInfo(string storyTextInfo)
	{
		// The progress list is rebuilt from scratch for each response.
		PublicGameData.StoryFinishedList = null;
		PublicGameData.StoryFinishedList = new List<SStory>();
		
		SStory story = null;
		SStory.SStory_Stage stage = null;
		SStory.receiveStart start = null;
		
		JsonData returnData_jd = LitJson.JsonMapper.ToObject(storyTextInfo);
		// Only the first element of the response array is read. Its "detail" object supplies
		// is_transfer, story_list and plot_list.
		JsonData detailJd = returnData_jd[0]["detail"];
		PublicGameData.isTransfer = CommonFunc.ParseIntFromString(detailJd, "is_transfer");
		JsonData storyList = CommonFunc.ParseJsonData(detailJd, "story_list");
		JsonData plotList = CommonFunc.ParseJsonData(detailJd, "plot_list");
		
		for(int i = 0; i < storyList.Count; i++)
		{
			story = new SStory();
			if(CommonFunc.CheckJsonDataHasKey(storyList[i], "map"))
			{
				story.map = CommonFunc.ParseIntFromString(storyList[i], "map");
			}
			//这是服务器返回关卡ID
			story.part = CommonFunc.ParseIntFromString(storyList[i], "part");
			story.serverpart = story.part;
	
			// Scans the stories of every map for one whose part equals the server part. On the
			// first match, part becomes that story's local_part and map is taken from the table.
			// With no match, the server values stay. Example: server part 101 matching a story
			// with local_part 1 on map 1 gives map 1, part 1.
			foreach(KeyValuePair<int, List<Story>> sss in PublicGameData.StoryMap){
			
				bool isfind = false;
				for(int j = 0 ;j < sss.Value.Count;j++){
				
					if(sss.Value[j].part == story.serverpart){
					
						story.part = sss.Value[j].local_part;
						story.map = sss.Value[j].map;
						isfind = true;
						break;
					}
				}
				if(isfind){
					break;
				}
			}
			
			JsonData receiveList = CommonFunc.ParseJsonData(storyList[i], "receive_list");
			JsonData stageList = CommonFunc.ParseJsonData(storyList[i], "stage_list");
			
			story.receiveStarList = new List<SStory.receiveStart>();
			for(int m = 0; m < receiveList.Count; m++)
			{
				start = new SStory.receiveStart();
				start.star = CommonFunc.ParseIntFromString(receiveList[m], "star");
				story.receiveStarList.Add(start);
			}
			 
			story.stagelist = new List<SStory.SStory_Stage>();
			for(int k = 0; k < stageList.Count; k++)
			{
				stage = new SStory.SStory_Stage();
				//这是服务器返回关卡ID
				stage.ID = CommonFunc.ParseIntFromString(stageList[k], "id");
				
				stage.star = CommonFunc.ParseIntFromString(stageList[k], "star");
				story.stagelist.Add(stage);
				

			}
			
			PublicGameData.StoryFinishedList.Add(story);
		}
		// With no progress, the first Story of map 1 and its first stage are opened, so StoryMap
		// must contain key 1.
		int count = PublicGameData.StoryFinishedList.Count;
		if(count == 0)
		{

			PublicGameData.CurrentOpenedStory = PublicGameData.StoryMap [1][0];
			PublicGameData.CurrentOpenedStoryStage = PublicGameData.CurrentOpenedStory.story_stage [0];
            
		}else{
			
			// The last progress entry chooses the story. Its map is the StoryMap key and its local
			// part minus 1 is the list index, so local parts are 1-based positions. Example: map
			// 2, part 3 gives StoryMap[2][2]. A passed story moves on to NextStory.
			PublicGameData.CurrentOpenedStory = PublicGameData.StoryMap [PublicGameData.StoryFinishedList [count - 1].map][PublicGameData.StoryFinishedList [count - 1].part - 1];
			if(PublicGameData.CurrentOpenedStory.IsPassed)
			{
				PublicGameData.CurrentOpenedStory = PublicGameData.CurrentOpenedStory.NextStory;
			}
			int currentStage = PublicGameData.CurrentOpenedStory.CurrentStage;
			// CurrentStage -1 selects the first stage and -2 the last. Any other value is a
			// 1-based stage number, so 2 gives story_stage[1].
			switch(currentStage)
			{
			case -1:
				PublicGameData.CurrentOpenedStoryStage = PublicGameData.CurrentOpenedStory.story_stage [0];
				break;
			case -2:
				PublicGameData.CurrentOpenedStoryStage = PublicGameData.CurrentOpenedStory.story_stage [PublicGameData.CurrentOpenedStory.story_stage.Count - 1];
				break;
			default:
				PublicGameData.CurrentOpenedStoryStage = PublicGameData.CurrentOpenedStory.story_stage [currentStage - 1];
				break;
			}
		}
		

	}

    /// <summary>
    /// 索取服务器关卡星星奖励
    /// </summary>
    /// <param name="text"></param>
    public static void GetStoryStarReward(string text)
    {
        // Each response entry that has rewards replaces rewardList through the out parameter. The
        // list shown is therefore the last one parsed, or an empty list if no entry had rewards.
        List<RewardData> rewardList = new List<RewardData>();

        JsonData returnData__ = LitJson.JsonMapper.ToObject(text);
        for (int i = 0; i < returnData__.Count; i++)
        {
            JsonData detailJd = returnData__[i];

            if (CommonFunc.CheckJsonDataHasKey(detailJd, "detail"))
            {
                JsonData detailJd2 = detailJd["detail"];
                if (CommonFunc.CheckJsonDataHasKey(detailJd2, "rewards"))
                {
                    JsonData detailJd3 = detailJd2["rewards"];
                    RewardData.ParseRewardJsonList(detailJd3, out rewardList);
                    RewardData.GetRewardDataList(rewardList);
                }                
            } 
        }

        Utile.ShowReward(rewardList, string.Empty, null, GetRewardType.Activity, StoryPartState.FirstlyPassEnd);
    }
	
}

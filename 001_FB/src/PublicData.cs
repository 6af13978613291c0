/*
 * Holds plain data records for guide robots, reward boxes, strongest-race shop and ranks,
 * achievements, story maps and quests, plus two classes with logic. RewardInfoManager fills its
 * reward lists by handing text assets from AssetBundleLoader to callbacks that walk LitJson
 * tokens. Story and its nested Story_Stage compute progress on demand. They look up the SStory in
 * PublicGameData.StoryFinishedList whose map matches and whose serverpart equals the configured
 * part. They move between parts through PublicGameData.StoryMap using the 1-based local_part.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using System.Linq;
using System.Text;
using FE;
using LuaFramework;


#region Uitl Data

#region Guide Data	

/// <summary>
/// Pairs an index with a name; both are set only through the constructor.
/// </summary>
public class Guide_Robot_character_data
{
	public int index;
	public string name;

	public Guide_Robot_character_data( int index, string name )
	{
		this.index = index;
		this.name = name;
	}
}

#endregion Guide Data

/// <summary>
/// Lazily created singleton holding the reward box list and the coin and cash reward lists, each
/// filled from its own text asset.
/// </summary>
public class RewardInfoManager
{
	private static RewardInfoManager instance_ = null;
	public static RewardInfoManager instance
	{
		get
		{
			if (null == instance_)
			{
				instance_ = new RewardInfoManager();
			}
			return instance_;
		}
	}

	/// <summary>
	/// An empty rewardBoxList means the box file is not loaded yet; LoadRewardBoxData uses that to
	/// decide whether to request it.
	/// </summary>
	public List<RewardBOX> rewardBoxList = new List<RewardBOX>();
	/// <summary>
	/// Requests the box file only while rewardBoxList is empty, so repeated calls do not reload it.
	/// It then always calls ReadCashRewardData, which applies its own guard on cashRewardList.
	/// </summary>
	public void LoadRewardBoxData( )
	{
		if(rewardBoxList.Count == 0 )
		{
			AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/text/ch_RewardBox.txt", ReadRewardBox);
		}

		ReadCashRewardData();
	}

    /// <summary>
    /// Empties only rewardBoxList, so the next LoadRewardBoxData requests the box file again. The
    /// coin and cash lists keep their entries and are not reloaded.
    /// </summary>
    public void ClearAll()
    {
        rewardBoxList.Clear();
    }

	/// <summary>
	/// Loader callback that returns without parsing when no object arrived or the first one is not
	/// a TextAsset.
	/// </summary>
	private void ReadRewardBox( UnityEngine.Object[] objs)
	{
		if (objs.Length <= 0)
		{
			return;
		}
		TextAsset jsonFile = objs[0] as TextAsset;
		if (jsonFile == null)
			return;
		
		ParseRewardBoxData( jsonFile.text );

	}

	/// <summary>
	/// Filled from the coinreward and cashreward arrays of the box data file by ParseReward.
	/// </summary>
	public List<RewardData> coinRewardList = new List<RewardData>();
	public List<RewardData> cashRewardList = new List<RewardData>();

	/// <summary>
	/// Clears the target list, then reads tokens from the caller's reader until the first ArrayEnd.
	/// Each ObjectStart creates a RewardData and each ObjectEnd appends it. The properties type,
	/// key, value and param are read as ints through JsonUtil. Example:
	/// [{"type":1,"key":2,"value":100}] yields one entry with RewardKey 2 and RewardValue 100.
	/// Stopping at ArrayEnd leaves the reader just past the array, so the caller's loop can find
	/// the next property.
	/// </summary>
	private void ParseReward( LitJson.JsonReader jsonReader  ,List<RewardData> list)
	{
		list.Clear( );
		RewardData rewardData = null;
		while ( jsonReader.Read() ) 
		{
			if( "ArrayEnd" == jsonReader.Token.ToString() )
			{
				break;
			}
			if ( "ObjectStart" == jsonReader.Token.ToString() )
			{
				rewardData = new RewardData();
			}
			else if ( "ObjectEnd" == jsonReader.Token.ToString() )
			{
				list.Add( rewardData );
			}
			else if ( "PropertyName" == jsonReader.Token.ToString() )
			{
				if ( JsonUtil.IsPropertyName( jsonReader, "type" ) )
					rewardData.RewardType = (REWARDTYPE)JsonUtil.GetValueInt( jsonReader );
				else if ( JsonUtil.IsPropertyName( jsonReader, "key" ) )
					rewardData.RewardKey = JsonUtil.GetValueInt( jsonReader );
				else if ( JsonUtil.IsPropertyName( jsonReader, "value" ) )
					rewardData.RewardValue = JsonUtil.GetValueInt( jsonReader );
				else if ( JsonUtil.IsPropertyName( jsonReader, "param" ) )
					rewardData.param = JsonUtil.GetValueInt( jsonReader );
			}
		}
	}

	/// <summary>
	/// Returns at once when cashRewardList already has entries. Otherwise it scans the whole file
	/// for the coinreward and cashreward property names and lets ParseReward consume the array
	/// after each one.
	/// </summary>
	void ReadCashRewardData( )
	{
		if(cashRewardList.Count != 0)
			return;

		AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/text/ch_boxdata.txt",
			(UnityEngine.Object[] objs) => {
			if (objs.Length <= 0)
				return;

			TextAsset jsonFile = objs[0] as TextAsset;

			LitJson.JsonReader jsonReader = new LitJson.JsonReader( jsonFile.text );

			while ( jsonReader.Read() ) 
			{
				if ( "PropertyName" == jsonReader.Token.ToString() )
				{
					if ( JsonUtil.IsPropertyName( jsonReader, "coinreward" ) )
					{
						ParseReward(jsonReader,coinRewardList);
					}
					else if ( JsonUtil.IsPropertyName( jsonReader, "cashreward" ) )
					{
						ParseReward(jsonReader,cashRewardList);
					}
				}
			}
		});
	}

	/// <summary>
	/// Uses the same object-per-entry token walk as ParseReward, with the JsonUtil token helpers,
	/// clearing rewardBoxList first and stopping at the first array end. The name, desc and icon
	/// values are stored as strings, with desc going to the des field.
	/// </summary>
	private void ParseRewardBoxData( string info)
	{
		LitJson.JsonReader jsonReader = new LitJson.JsonReader( info );
		RewardBOX rewardBox = null;
		rewardBoxList.Clear();
		while ( jsonReader.Read() ) 
		{
			if( JsonUtil.IsArrayEndToken( jsonReader ) )
			{
				break;
			}
			if ( JsonUtil.IsObjectEndToken( jsonReader ) )
			{
				rewardBoxList.Add( rewardBox );
			}
			else if ( JsonUtil.IsObjectStartToken( jsonReader ) )
			{
				rewardBox = new RewardBOX();
			}
			else if ( JsonUtil.IsPropertyToken( jsonReader ) )
			{
				if ( JsonUtil.IsPropertyName( jsonReader, "type" ) )
					rewardBox.type = JsonUtil.GetValueInt( jsonReader );
				else if ( JsonUtil.IsPropertyName( jsonReader, "key" ) )
					rewardBox.key = JsonUtil.GetValueInt( jsonReader );
				else if ( JsonUtil.IsPropertyName( jsonReader, "name" ) )
					rewardBox.name = JsonUtil.GetValue( jsonReader );
				else if ( JsonUtil.IsPropertyName( jsonReader, "desc" ) )
					rewardBox.des = JsonUtil.GetValue( jsonReader );
				else if ( JsonUtil.IsPropertyName( jsonReader, "icon" ) )
					rewardBox.icon = JsonUtil.GetValue( jsonReader );
			}
		}
	}

	/// <summary>
	/// Linear search returning the first box that matches both type and key. On a miss it returns a
	/// new default RewardBOX that is not added to the list, so callers never get null.
	/// </summary>
	public RewardBOX GetRewardBOX( int type ,int key )
	{
		for(int i = 0 ; i < rewardBoxList.Count; i++)
		{
			if( rewardBoxList[i].type == type && rewardBoxList[i].key == key)
				return rewardBoxList[i];
		}
		return new RewardBOX();
	}

}


#region  Strongest Race data

/// <summary>
/// 石头变硬信息类
/// </summary>
[Serializable]
public class StrongestShopData
{
	
	/// <summary>
	/// 技能ID
	/// </summary>
	public int id;
	/// <summary>
	/// 技能名字
	/// </summary>
	public string name;
	/// <summary>
	/// 技能描述
	/// </summary>
	public string desc;
	/// <summary>
	/// 技能消耗类型
	/// </summary>	
	public int price_type;
	/// <summary>
	/// 技能消耗
	/// </summary>	
	public int price;
	public RewardData rewardData;
}
public class StrongestRankRewardData
{
	public int rank_start;
	public int rank_end;
	public int pos;
	public List<RewardData> rewardList;
}
public class FBGameChatData
{				
	public int head_id;
	public string name;
	public string msg;
}

/// <summary>
/// 武道大会开启时间
/// </summary>
public class StrongestOpenTime
{
	public int pos;
	public int starHour;
	public int starMinute;
	public int endHour;
	public int endMinute;
}

#endregion

#region Achievements configure and play

public class AchieveServerInfo
{
	public int id;
	public int get_reward;			// 未完成 0 完成1
	public int schedule 	= 0;		// 是否领取 0 未领取 1 领取
	public long complete_dt;		// 完成时间(s)
	public int complete = 1;		// 成就完成类型 1常规完成 2一次性(不记录完成时间)
}
public class AchievementData : IComparable<AchievementData>
{
	public int id;
	public string title;
	public int sub_category;
	public string sub_title;
	public string name;
	public string desc;
	public int category;
	public int grade;
	public int type;
	public float schedul;
	public string achive;
	public int cond_type;
	public int cond_value;
	public long time;
	
	public RewardData reward;
	
	public bool isFinished;
	public bool isGetReward;
	
	public int schedul_count;

	/// <summary>
	/// Orders by schedul ascending, then by grade ascending, and returns 0 only when both are
	/// equal. Example: schedul 0.5 against 1.0 gives -1, and equal schedul with grade 3 against 2
	/// gives 1.
	/// </summary>
	public int CompareTo(AchievementData other)
	{
		if (this.schedul > other.schedul)
		{
			return 1;
		}
		else if (this.schedul == other.schedul)
		{
			if (this.grade > other.grade)
			{
				return 1;
			}
			else if (this.grade == other.grade)
			{
				return 0;
			}
			else if (this.grade < other.grade)
			{
				return -1;
			}
			return 0;
		}
		return -1;
	}
}
#endregion

#region Story

public class StoryRoll
{
	public int	init_play_id;									// init the id of become first
	public int	transfer_1_id;									// 对方中间变身ID
	public int	transfer_2_id;									// 我方中间变身ID
	public string	action_animation;							// 主角
	public string	idle_animation;								// 吃货
}

/// <summary>
/// Server progress for one story part. stagelist holds cleared stages with their stars, and
/// receiveStarList holds the star thresholds whose rewards were claimed. The constructor creates
/// both lists.
/// </summary>
public class SStory
{
	public int map					= 1;
	public int part;
	public int serverpart;

	public SStory()
	{
		stagelist = new List<SStory_Stage>();
		receiveStarList = new List<receiveStart>();
	}
	public class SStory_Stage
	{
		public int ID					= -1;	// 小关卡ID
		public int star					= -1;	// 小关卡星星数目

		public SStory_Stage()
		{

		}
		public SStory_Stage(int _ID,int _star)
		{
			ID = _ID;
			star =  _star;
		}
	}
	public class receiveStart
	{
		public int star;
		public receiveStart()
		{
			
		}
		public receiveStart(int _star)
		{
			star = _star;
		}
	}
	public List<SStory_Stage> stagelist;
	public List<receiveStart> receiveStarList;

	/// <summary>
	/// Linear search of the claimed thresholds; it returns false when the list is null.
	/// </summary>
	public bool IsContainStar(int star)
	{
		if(receiveStarList == null)
			return false;

		for(int i=0;i<receiveStarList.Count;i++)
		{
			if(receiveStarList[i].star == star)
				return true;
		}
		return false;
	}

	public int FinishCount()
	{
		return stagelist.Count;
	}
}

public class Story
{

	#region Story load
	public int	map;						// 地图ID
	public string	mapDes;						// 地图描叙
	public int part;

	public int local_part;      // 当前关卡地图的唯一标识符

	public int	iconID;
	public int	map_pos;
	public string title;
	public string	name;
	public string	desc;
	public int position;
	public List<Story_StartRewads> story_startReward;
	public List<Story_Stage> story_stage;

	public List<RestrictiveCondition>restrictionConditionList = new List<RestrictiveCondition>();

	public override string ToString()
	{
		return string.Format("Map:{0},part:{1},story_stage_count:",map,mapDes,story_stage.Count);
	}

	#region Stage

	public int StageCount()
	{
		return story_stage.Count;
	}
	#endregion

	#endregion

    public bool isOpen;
	#region Story play and configure
	public SStory finishStory;
	/// <summary>
	/// Looks up the progress record by map and serverpart == part, not local_part. The part counts
	/// as passed when the number of cleared-stage entries equals the configured stage count, for
	/// example 5 of 5.
	/// </summary>
	public bool IsPassed
	{
		get
		{
			SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
			if(sstory == null)
				return false;
			if(sstory.stagelist.Count == story_stage.Count)
				return true;
			return false;
		}
	}
	/// <summary>
	/// Map 1 part 1 has no predecessor, so it reports only whether it is not passed itself. Any
	/// other part reports true when this map has no part numbered part-1 or when that part is not
	/// passed.
	/// </summary>
	public bool NotPass
	{
		get 
		{
			List<Story> stList = PublicGameData.StoryMap[map];
			Story PreSt = stList.Find(x=>x.part == part-1);
			if(map == 1 && part == 1)
				return !IsPassed;
			if(stList == null || PreSt == null)
				return true;
			return !PreSt.IsPassed;
		}
	}

	/// <summary>
	/// True only when a progress record exists but fewer or more stages are recorded than
	/// configured, meaning the part has been started.
	/// </summary>
	public bool Passing
	{
		get 
		{
			SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
			if(sstory == null)
				return false;
			if(sstory.stagelist.Count !=  story_stage.Count)
				return true;
			return false;
		}
	}
	
	public bool IsReceivedAllStarReward
	{
		get
		{
			SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
			if(sstory == null)
				return false;

			return false;
		}
	}
	/// <summary>
	/// Treats the last story_startReward entry as the final threshold and checks whether its star
	/// value appears among the claimed thresholds.
	/// </summary>
	public bool IsReceivedLastStarReward
	{
		get
		{
			SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
			if(sstory == null)
				return false;
			if(sstory.receiveStarList!= null && sstory.receiveStarList.Count > 0 && sstory.IsContainStar(story_startReward[story_startReward.Count-1].star))
				return true;
			return false;

		}
	}
	/// <summary>
	/// False when the final threshold is already claimed or no record exists. Otherwise it sums the
	/// stars of all cleared stages and compares the sum with that threshold. Example: stages with
	/// 3, 2 and 3 stars give 8, which is below a threshold of 9, so the result is false.
	/// </summary>
	public bool IsEnableGetLastStarReward
	{
		get
		{
			SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
			if(sstory == null)
				return false;

			if(sstory.receiveStarList!= null && sstory.receiveStarList.Count > 0 && sstory.IsContainStar(story_startReward[story_startReward.Count-1].star))
			{
				return false;
			}
			int StarCount = 0;
			for(int i=0;i<sstory.stagelist.Count;i++)
			{
				StarCount += sstory.stagelist[i].star;
			}
			if(StarCount >= story_startReward[story_startReward.Count-1].star)
				return true;
			return false;
		}
	}

	/// <summary>
	/// Counts the configured thresholds whose star value appears in receiveStarList. Example:
	/// thresholds 3, 6 and 9 with 3 and 6 claimed give 2, which is below 3, so the result is true.
	/// </summary>
	public bool IsRewardNeedReceived
	{ 
		get
		{
			SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
			int getStarReward = 0;
			for(int i=0;i<story_startReward.Count;i++)
			{
				for(int j=0;j<sstory.receiveStarList.Count;j++)
				{
					if(story_startReward[i].star == sstory.receiveStarList[j].star)
					{
						getStarReward++;
						break;
					}
				}
			}
			if(getStarReward < story_startReward.Count)
				return true;
			return false;
		}
	}
	/// <summary>
	/// Returns -1 with no record and -2 when every stage is recorded. Otherwise it returns the last
	/// stagelist entry's ID plus one, so 1004 gives 1005.
	/// </summary>
	public int CurrentStage
	{
		get
		{
			
			SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
			if(sstory == null)
				return -1;
			if(sstory.stagelist.Count != story_stage.Count)
				return sstory.stagelist[sstory.stagelist.Count-1].ID + 1;//當前通關ID加1
			return -2;
		}
	}
	
	public int FinishedStar
	{
		get
		{
			SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
			if(sstory == null)
				return 0;
			int total = 0;
			for(int i=0;i<sstory.stagelist.Count;i++)
			{
				total += sstory.stagelist[i].star;
			}
			return total;
		}
	}
	
	/// <summary>
	/// Assumes three stars per stage, so four stages give 12.
	/// </summary>
	public int MaxStoryStar
	{
		get
		{	
			return StageCount() * 3;
		}
	}

	public bool IsChapterLimited
	{
		get
		{
			// Map first, then part within the same map. With map 2 part 3 opened, map 1 part 5 is
			// not limited.
			if(map < PublicGameData.CurrentOpenedStory.map || (map == PublicGameData.CurrentOpenedStory.map && part <= PublicGameData.CurrentOpenedStory.part))
				return false;
			return true;
		}
	}

	/// <summary>
	/// Evaluates each condition and sets pass to 1 when it is met. It never resets pass to 0, so a
	/// condition once met stays passed on this shared list. The same list instance is returned.
	/// </summary>
	public List<RestrictiveCondition> StoryLimited		// 解锁条件类
	{
		get
		{
			for(int i=0;i<restrictionConditionList.Count;i++)
			{
				if(Restriction(restrictionConditionList[i]))
					restrictionConditionList[i].pass =1;
			}
			return restrictionConditionList;
		}
	}

	/// <summary>
	/// True when no condition still has pass 0, including when the list is empty. Reading
	/// StoryLimited first refreshes the pass flags.
	/// </summary>
	public bool IsRestrctionRemove
	{
		get
		{
			List<RestrictiveCondition> dataLists = StoryLimited;
			for(int i=0;i<dataLists.Count;i++)
			{
				if(dataLists[i].pass == 0)		//0表示未生效
					return false;
			}
			return true;
		}
	}
	/// <summary>
	/// Type 0 needs the chapter not to be beyond the opened story. Type 1 needs player level &gt;=
	/// value, so level 12 against 10 passes. Type 2 needs a positive max_stage that is &lt;= value.
	/// Type 3 compares GlobalConfigureManager.MAX_VALUE_GAMETRAIN with value. Any other type fails.
	/// </summary>
	bool Restriction(RestrictiveCondition condition)
	{
		switch(condition.type)
		{
			case 0:		// 剧情章节解锁字段 读取剧情的章节断点
			if(!IsChapterLimited)
			{
				return true;
			}
			break;
			
			case 1:		// 玩家等级解锁
			if(UsersDataManager.instance.playUserData.level >= condition.value)
				return true;
			break;

			case 2:		// 最大stage
			if(UsersDataManager.instance.playUserData.max_stage <= condition.value && UsersDataManager.instance.playUserData.max_stage >0 )
				return true;
			break;

			case 3:     //游戏次数上限。
			if(GlobalConfigureManager.MAX_VALUE_GAMETRAIN>= condition.value)
				return true;
			break;
		}
		return false;
	}
	public class RestrictiveCondition
	{
		public int type;
		public int value;
		public int pass;
	}
	/// <summary>
	/// local_part is a 1-based position in this map's list, so storylist[local_part] is the
	/// following part. Example: with 5 parts and local_part 5, the check 6 &gt; 5 moves to the
	/// first part of map+1. It returns this when that map is absent.
	/// </summary>
	public Story NextStory
	{
		get
		{
			List<Story> storylist = PublicGameData.StoryMap[map];
			if(local_part + 1 > storylist.Count)
			{
				if(PublicGameData.StoryMap.TryGetValue(map+1,out storylist))
				{
					return storylist[0];
				}
				return this;
			}
			return storylist[local_part];
		}
	}
	/// <summary>
	/// Mirror of NextStory. local_part 1 goes to the last part of map-1, or to this when that map
	/// is absent. Otherwise it returns index local_part-2, so local_part 3 gives the second part.
	/// </summary>
	public Story PreStory
	{
		get
		{
			List<Story> storylist = PublicGameData.StoryMap[map];
			if(local_part == 1)
			{
				if(PublicGameData.StoryMap.TryGetValue(map -1,out storylist))
				{
					return storylist[storylist.Count-1];
				}
				return this;
			}
			return storylist[local_part -2];
		}
	}
	/// <summary>
	/// True only when NextStory falls back to this, which happens at the last part when no map+1
	/// entry exists.
	/// </summary>
	public bool IsFinalStory
	{
		get
		{
			return NextStory == this;
		}
	}
	/// <summary>
	/// One star threshold and the rewards granted when it is reached.
	/// </summary>
	public class Story_StartRewads
	{
		public int star;
		public List<RewardData> rewardList;
	}
	#region Stage

	public class Story_Stage
	{
		public int ID;
		public int part;	// 对应Story 的小关卡
		private string name_en;
		public string name_ch;
		public string name_ko;
		public string stage_des;
		public string desc;
		public int plot_id;

		public string icon;
		public int game_mode;

		public int scenceID;
		public int isTransfer;		// 1 为consume 0 为 obtein
		public int map = 1;
		public StoryTeam self_team;
		public StoryTeam enermy_team;

		public List<RewardData> first_pass_reward;
		public List<RewardData> common_pass_reward;
		public List<Story_Star_Condition> star_condition = new List<Story_Star_Condition>();
		public List<string > intro_position_posList = new List<string>();
		/// <summary>
		/// Returns the Chinese or Korean name only when that language is active and the text is
		/// non-empty, otherwise name_en. The setter writes only name_en.
		/// </summary>
		public string name
		{
			get
			{
				if( !string.IsNullOrEmpty(name_ch) && ResourceManager.Instance.language == Language.CHN )
					return name_ch;
				else if( !string.IsNullOrEmpty(name_ko) && ResourceManager.Instance.language == Language.KOR )
					return name_ko;
				else
					return name_en;
			}
			set
			{
				name_en = value;
			}
		}
		public override string ToString()
		{
			return string.Format("Map:{0},ID:{1},Part:{2},Plot_ID:{3},MyTeam:{4},EnemyTeam:{5}",map,ID,part,plot_id,self_team,enermy_team);
		}
		/// <summary>
		/// Indexes the map's story list with part-1, so part here is a 1-based position.
		/// </summary>
		public Story Story
		{
			get
			{
				return PublicGameData.StoryMap[map][part -1];
			}
		}
		/// <summary>
		/// True until this stage's ID appears in the matching progress record, including when no
		/// record exists yet.
		/// </summary>
		public bool isFirstReward
		{
			get 
			{
				SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
				if(sstory ==null)
					return true;
				SStory.SStory_Stage ss = sstory.stagelist.Find(x=>x.ID == ID);
				if(ss == null)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Stars recorded for this stage ID, or 0 when it has no record; IsPass treats a stage
		/// recorded with 0 stars as not passed.
		/// </summary>
		public int StageStarCount
		{
			get
			{
				SStory sstory = PublicGameData.StoryFinishedList.Find(x=>x.map == map && x.serverpart == part);
				if(sstory ==null)
					return 0;
				SStory.SStory_Stage ss = sstory.stagelist.Find(x=>x.ID == ID);
				if(ss == null)
					return 0;
				return ss.star;
			}
		}
		public bool IsPass
		{
			get
			{
				return StageStarCount >0;
			}
		}
	}
	public class StoryTeam
	{
		public List<int> playerID;			// 当前关卡的卡牌ID
		public List<int> hardList;			// 当前关卡的碎石列表

		/// <summary>
		/// Writes one line per playerID, using the skin data looked up for that ID.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			for(int i=0;i<playerID.Count;i++)
			{
				SkinData data = CharacterDataManager.instance.GetSkinDataByID(playerID[i]);
				builder.Append(data).Append("\n");
			}
			return builder.ToString();
		}
	}
	public class Story_Star_Condition
	{
		public int type;
		public int value;
	}
	#endregion
	#endregion
}
#endregion
#region Quest

public class QuestReward
{
	public int id;
	public string name;
	public string desc;
	public int price_type;
	public int price;
	public RewardData rewardData;
}
#endregion

#endregion

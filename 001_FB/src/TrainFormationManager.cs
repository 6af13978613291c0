/*
 * Builds and caches the 3v3 and 2v2 lists of AI training teams and answers lookups on them.
 * LoadData fills the list for the requested mode from the Training config group, takes names and
 * text from localization keys built from each team id, and passes the list to a callback.
 * Guide_PreLoadData instead loads a JSON text asset and parses it into the lists. GetTrainData and
 * GetTrainPlayerName then search a cached list for the current difficulty level and a player id.
 * Both load paths share the callback field, and the JSON path relies on TrainType being set first.
 */
using System.Collections.Generic;
using System;
using LitJson;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;
using Config;

/// <summary>
/// 队伍信息
/// </summary>
public class TrainFormationManager : SingletonNoMono<TrainFormationManager>
{
	/// <summary>
	/// In LoadData, None and Two_VS_Two both select the 2v2 list; only Three_VS_Three selects the
	/// 3v3 list.
	/// </summary>
	public enum EnumTrainDataType
	{
		None, 
		Three_VS_Three, 
		Two_VS_Two
	}

	public List<TrainFormationData> TrainFormationList;

	public List<TrainFormationData> TwoTrainList;

	/// <summary>
	/// Each LoadData call overwrites this callback, and the JSON parser calls the same field.
	/// </summary>
	private Action<List<TrainFormationData>> LoadDataAfter;

	/// <summary>
	/// Set only by Guide_PreLoadData. It decides which list parsed JSON records join and which list
	/// the callback receives; LoadData does not read it.
	/// </summary>
	private TrainFormationManager.EnumTrainDataType TrainType;

    /// <summary>
    /// 加载训练队伍列表
    /// </summary>
    /// <param name="call"></param>
    /// <param name="trainType"></param>
	public void LoadData(Action<List<TrainFormationData>> call, TrainFormationManager.EnumTrainDataType trainType = TrainFormationManager.EnumTrainDataType.None)
	{
		this.LoadDataAfter = call;
		List<TrainFormationData> list = (trainType != TrainFormationManager.EnumTrainDataType.Three_VS_Three) ? this.TwoTrainList : this.TrainFormationList;
		// The cached list is reused only when it has entries and a callback was given; otherwise a
		// new list is built from config and replaces the old one.
		if (list != null && list.Count > 0 && this.LoadDataAfter != null)
		{
			this.LoadDataAfter(list);
		}
		else
		{
		    TrainingType trainingType;
			if (trainType == TrainFormationManager.EnumTrainDataType.Three_VS_Three)
			{
				this.TrainFormationList = new List<TrainFormationData>();
				list = this.TrainFormationList;
				trainingType = TrainingType._3v3;
			}
			else
			{
				this.TwoTrainList = new List<TrainFormationData>();
				list = this.TwoTrainList;
				trainingType = TrainingType._2v2;
			}
			// Loaded before TrainingTeam.configs is read.
			Loader.LoadGroup(Loader.Group.Training);
			foreach (var team in TrainingTeam.configs)
			{
				if (team.trainingType != trainingType)
				{
					continue;
				}
				TrainFormationData piece = new TrainFormationData();
				piece.id = team.id;
				// Keys are built from the team id: for team 12 the title key is AI_TeamName_Team12
				// and the first member's key is AI_MemberName_Team12_0.
				piece.title = I2.Loc.LocalizationManager.GetTranslation(string.Format("AI_TeamName_Team{0}", team.id), true, 0, true, false, null, null);
				piece.desc = I2.Loc.LocalizationManager.GetTranslation(string.Format("AI_Description_Team{0}", team.id), true, 0, true, false, null, null);
				piece.dif = (int)team.difficulty;
				piece.name1 = I2.Loc.LocalizationManager.GetTranslation(string.Format("AI_MemberName_Team{0}_0", team.id), true, 0, true, false, null, null);
				// players needs at least two entries, or three for 3v3 teams; for 2v2 teams
				// player3 and name3 keep their defaults of 0 and null.
				piece.player1 = team.players[0].id;
				piece.name2 = I2.Loc.LocalizationManager.GetTranslation(string.Format("AI_MemberName_Team{0}_1", team.id), true, 0, true, false, null, null);
				piece.player2 = team.players[1].id;
				if (trainingType == Config.TrainingType._3v3)
				{
					piece.name3 = I2.Loc.LocalizationManager.GetTranslation(string.Format("AI_MemberName_Team{0}_2", team.id), true, 0, true, false, null, null);
					piece.player3 = team.players[2].id;
				}
				list.Add(piece);
			}
			// Called as soon as the list is built, even when no team matched.
			if (this.LoadDataAfter != null)
			{
				this.LoadDataAfter(list);
			}
		}
	}

	private void GetTextAsset(UnityEngine.Object[] objs)
	{
		// Only the first object is used, and only when it is a TextAsset; otherwise nothing is
		// parsed and the callback is not called.
		if (objs.Length > 0)
		{
			TextAsset textAsset = objs[0] as TextAsset;
			if (textAsset == null)
			{
				return;
			}
			this.ParseLoadTrainDataInfo(textAsset.text);
		}
	}

	private void ParseLoadTrainDataInfo(string text)
	{
		// Both lists are replaced, but records go only to the list chosen by TrainType.
		this.TrainFormationList = new List<TrainFormationData>();
		this.TwoTrainList = new List<TrainFormationData>();
		JsonReader jsonReader = new JsonReader(text);
		TrainFormationData trainFormationData = null;
		// Reads a flat array of objects token by token. An object start opens a new record,
		// property tokens fill fields by name, and an object end stores the record. The first
		// array end stops reading, and unknown property names are skipped.
		while (jsonReader.Read())
		{
			if (JsonUtil.IsArrayEndToken(jsonReader))
			{
				break;
			}
			if (JsonUtil.IsObjectStartToken(jsonReader))
			{
				trainFormationData = new TrainFormationData();
			}
			else if (JsonUtil.IsObjectEndToken(jsonReader))
			{
				// With TrainType None, finished records are stored in neither list.
				switch (this.TrainType)
				{
				case TrainFormationManager.EnumTrainDataType.Three_VS_Three:
					this.TrainFormationList.Add(trainFormationData);
					break;
				case TrainFormationManager.EnumTrainDataType.Two_VS_Two:
					this.TwoTrainList.Add(trainFormationData);
					break;
				}
			}
			else if (JsonUtil.IsPropertyToken(jsonReader))
			{
				if (JsonUtil.IsPropertyName(jsonReader, "id"))
				{
					trainFormationData.id = JsonUtil.GetValueInt(jsonReader);
				}
				else if (JsonUtil.IsPropertyName(jsonReader, "title"))
				{
					trainFormationData.title = JsonUtil.GetValue(jsonReader);
				}
				else if (JsonUtil.IsPropertyName(jsonReader, "player1"))
				{
					trainFormationData.player1 = JsonUtil.GetValueInt(jsonReader);
				}
				else if (JsonUtil.IsPropertyName(jsonReader, "player2"))
				{
					trainFormationData.player2 = JsonUtil.GetValueInt(jsonReader);
				}
				else if (JsonUtil.IsPropertyName(jsonReader, "player3"))
				{
					trainFormationData.player3 = JsonUtil.GetValueInt(jsonReader);
				}
				else if (JsonUtil.IsPropertyName(jsonReader, "name1"))
				{
					trainFormationData.name1 = JsonUtil.GetValue(jsonReader);
				}
				else if (JsonUtil.IsPropertyName(jsonReader, "name2"))
				{
					trainFormationData.name2 = JsonUtil.GetValue(jsonReader);
				}
				else if (JsonUtil.IsPropertyName(jsonReader, "name3"))
				{
					trainFormationData.name3 = JsonUtil.GetValue(jsonReader);
				}
				else if (JsonUtil.IsPropertyName(jsonReader, "dif"))
				{
					trainFormationData.dif = JsonUtil.GetValueInt(jsonReader);
				}
				else if (JsonUtil.IsPropertyName(jsonReader, "desc"))
				{
					trainFormationData.desc = JsonUtil.GetValue(jsonReader);
				}
			}
		}
		if (this.LoadDataAfter != null)
		{
			// With TrainType None, the callback is not called.
			switch (this.TrainType)
			{
			case TrainFormationManager.EnumTrainDataType.Three_VS_Three:
				this.LoadDataAfter(this.TrainFormationList);
				break;
			case TrainFormationManager.EnumTrainDataType.Two_VS_Two:
				this.LoadDataAfter(this.TwoTrainList);
				break;
			}
		}
	}

    /// <summary>
    /// 随机单场数据
    /// </summary>
    /// <returns></returns>
	public List<TrainFormationData> GetRandomFormation()
	{
		// Returns the whole 3v3 list when it has entries and null when it is empty; no entry is
		// picked at random here.
		int count = this.TrainFormationList.Count;
		if (count > 0)
		{
			return this.TrainFormationList;
		}
		return null;
	}

	private List<TrainFormationData> GetTwoTrainRandom()
	{
		// Same as GetRandomFormation, for the 2v2 list.
		int count = this.TwoTrainList.Count;
		if (count > 0)
		{
			return this.TwoTrainList;
		}
		return null;
	}

    /// <summary>
    /// 获取训练难度操作
    /// </summary>
    /// <param name="gameMode"></param>
    /// <param name="key"></param>
    /// <returns></returns>
	public TrainFormationData GetTrainData(FBLobby2Game.GameMode gameMode, int key)
	{
        // A difficulty level of 0 or below returns null at once.
        if (PublicDataManager.DifficultyLevel <= 0)
        {
            return null;
        }
		List<TrainFormationData> TrainList = null;
		// Only SINGLE_3ON3 and SINGLE_2ON2 map to a list; any other mode returns null.
		if (gameMode == FBLobby2Game.GameMode.SINGLE_3ON3)
		{
			TrainList = this.TrainFormationList;
		}
		else if (gameMode == FBLobby2Game.GameMode.SINGLE_2ON2)
		{
			TrainList = this.TwoTrainList;
		}
		if (TrainList == null)
		{
			return null;
		}
		for (int i = 0; i < TrainList.Count; i++)
		{
			TrainFormationData trainFormationData = TrainList[i];
			// The first record whose difficulty equals the current level and that holds the id in
			// any slot is returned. With level 2 and key 105, a record with dif 2 and player2 105
			// matches. A key of 0 can match a 2v2 record through its unset player3.
			if (trainFormationData.dif == PublicDataManager.DifficultyLevel && (trainFormationData.player1 == key || trainFormationData.player2 == key || trainFormationData.player3 == key))
			{
				return trainFormationData;
			}
		}
	    return null;
    }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <param name="gameMode"></param>
    /// <param name="key"></param>
    /// <param name="index"></param>
    /// <returns></returns>
	public StringJoiner GetTrainPlayerName(FBLobby2Game.GameMode gameMode, int key, int index = 0)
	{
		// In the GuideMulty3V3 guide mode, the name comes from guide_robots shifted by two, so
		// index 0 reads entry 2. When that list is too short, the normal lookup is used.
		if (CommonData.guideMode == GuideFightMode.GuideMulty3V3 && PublicGameData.guide_robots.Count > index + 2)
		{
			return PublicGameData.guide_robots[index + 2].name;
		}
		TrainFormationData trainData = this.GetTrainData(gameMode, key);
		if (trainData == null)
		{
			return string.Empty;
		}
		if (trainData.player1 == key)
		{
			return trainData.name1;
		}
		if (trainData.player2 == key)
		{
			return trainData.name2;
		}
		// The third slot is checked only in 3v3 mode and only when it is non-zero.
		if (gameMode == FBLobby2Game.GameMode.SINGLE_3ON3 && trainData.player3 != 0 && trainData.player3 == key)
		{
			return trainData.name3;
		}
		return string.Empty;
	}

	protected override void OnDestroy()
	{
		// Only the 3v3 list is cleared and dropped; the 2v2 list is left as it is.
		if (this.TrainFormationList != null)
		{
			this.TrainFormationList.Clear();
		}
		this.TrainFormationList = null;
		this.LoadDataAfter = null;
		base.OnDestroy();
	}

	public void Guide_PreLoadData()
	{
		this.TrainType = TrainFormationManager.EnumTrainDataType.Three_VS_Three;
		// TrainType is set before the load, so the parser stores records in the 3v3 list and
		// passes that list to a stored callback.
		AssetBundleLoader.LoadTextAsset("text", "assets/fblobby/text/text/ch_3v3_training_formation.txt", new Action<UnityEngine.Object[]>(this.GetTextAsset));
	}
}

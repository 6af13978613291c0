/*
 * Keeps all skill tables in one lazily built singleton. The first read of instance creates the
 * lists and loads the two per-position default tables from CSV. LoadSkillData later fills the
 * other lists from a JSON array and reloads all three CSV tables. It replaces data rather than
 * appending it, because each parse step clears its target first. The Get and Check methods are
 * linear lookups over these shared lists, and several return the stored objects or lists
 * themselves, so changes made by one caller are seen by every other user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class SkillDataManager
{
	/// <summary>
	/// Built on first access and then reused; nothing in this class resets instance_, so later
	/// loads overwrite the same lists.
	/// </summary>
	public static SkillDataManager instance
	{
		get
		{
			if (SkillDataManager.instance_ == null)
			{
				SkillDataManager.instance_ = new SkillDataManager();
				SkillDataManager.instance_.skillSlotOpenList = new List<SlotLevelData>();
				SkillDataManager.instance_.fancySkillSlotOpenList = new List<SlotLevelData>();
				SkillDataManager.instance_.skillSlotRentList = new List<SkillSlotRentData>();
				SkillDataManager.instance_.fancySkillSlotRentList = new List<SkillSlotRentData>();
				SkillDataManager.instance_.skillList = new List<SkillData>();
				SkillDataManager.instance_.fancySkillList = new List<SkillData>();
				SkillDataManager.instance_.playerSkillList = new List<PlayerSkillData>();
				SkillDataManager.instance_.skillDataExList = new List<SkillDataEx>();
				SkillDataManager.instance_.tempEquippedSkillDatas = new Dictionary<string, List<int>>();
				SkillDataManager.instance_.tempEquippedFeverStyleDatas = new Dictionary<string, List<int>>();
				// Runs inside the getter, so the very first access already reads the two settings
				// CSV assets.
				SkillDataManager.instance_.LoadAISkillData();
			}
			return SkillDataManager.instance_;
		}
	}

	/// <summary>
	/// Before any load, or when the parsed "skill" array was empty, this returns false.
	/// </summary>
	public bool IfDataLoad()
	{
		return this.skillList.Count > 0;
	}

	/// <summary>
	/// Expects a JSON array whose elements may carry a "detail" object. Each recognised key under
	/// detail replaces its list, so when two elements carry the same key the later one wins.
	/// Missing keys leave their lists as they were.
	/// </summary>
	public void LoadSkillData(string skillText)
	{
		int length = skillText.Length;
		string firstHalf = skillText.Substring(0, length / 2);
		string secondHalf = skillText.Substring(length / 2);
		// The text is logged in two halves split at length / 2; for example, 11 characters log as
		// 5 and then 6.
		UnityEngine.Debug.Log(firstHalf);
		UnityEngine.Debug.Log(secondHalf);
		LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(skillText);
		for (int i = 0; i < jsonData.Count; i++)
		{
			LitJson.JsonData entry = jsonData[i];
			if (CommonFunc.CheckJsonDataHasKey(entry, "detail"))
			{
				LitJson.JsonData detail = entry["detail"];
				if (CommonFunc.CheckJsonDataHasKey(detail, "skill_slots"))
				{
					this.ParseSkillSlotData(detail["skill_slots"], this.skillSlotOpenList);
				}
				if (CommonFunc.CheckJsonDataHasKey(detail, "skill"))
				{
					this.ParseSkillData(detail["skill"], this.skillList);
				}
				if (CommonFunc.CheckJsonDataHasKey(detail, "fancy_skill"))
				{
					this.ParseSkillData(detail["fancy_skill"], this.fancySkillList);
				}
				if (CommonFunc.CheckJsonDataHasKey(detail, "player_skill"))
				{
					this.ParsePlayerStudySkillData(detail["player_skill"]);
				}
				if (CommonFunc.CheckJsonDataHasKey(detail, "skill_slot_rent_list"))
				{
					this.ParseSkillSlotRentData(detail["skill_slot_rent_list"], this.skillSlotRentList);
				}
				if (CommonFunc.CheckJsonDataHasKey(detail, "fancy_slot_rent_list"))
				{
					this.ParseSkillSlotRentData(detail["fancy_slot_rent_list"], this.fancySkillSlotRentList);
				}
				if (CommonFunc.CheckJsonDataHasKey(detail, "fever_skill"))
				{
					// feverSkillDataList is the one list not created in the getter; its field
					// initialiser makes it non-null before this runs.
					this.ParseFeverSkill(detail["fever_skill"], this.feverSkillDataList);
				}
			}
		}
		// After the JSON part, skilltable.csv refills skillDataExList. The two settings tables are
		// then read again exactly as in LoadAISkillData; because their parsers clear the
		// dictionaries first, the result replaces the earlier data rather than doubling it.
		MemoryStream skillTableStream = new MemoryStream(AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "skilltable.csv").bytes);
		skillTableStream.Seek(0L, SeekOrigin.Begin);
		using (CsvFile.CsvFileReader csvFileReader = new CsvFile.CsvFileReader(skillTableStream, CsvFile.EmptyLineBehavior.NoColumns))
		{
			this.ParseSkillDataEx(csvFileReader);
		}
		MemoryStream skillSettingStream = new MemoryStream(AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "Temp_SkillSetting.csv").bytes);
		skillSettingStream.Seek(0L, SeekOrigin.Begin);
		using (CsvFile.CsvFileReader csvFileReader = new CsvFile.CsvFileReader(skillSettingStream, CsvFile.EmptyLineBehavior.NoColumns))
		{
			this.ParseTempEquippedSkills(csvFileReader);
		}
		MemoryStream feverStyleStream = new MemoryStream(AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "Temp_FaverStyleSetting.csv").bytes);
		feverStyleStream.Seek(0L, SeekOrigin.Begin);
		using (CsvFile.CsvFileReader csvFileReader = new CsvFile.CsvFileReader(feverStyleStream, CsvFile.EmptyLineBehavior.NoColumns))
		{
			this.ParseTempEquippedFeverStyles(csvFileReader);
		}
	}

	/// <summary>
	/// Reads the per-position default skill and fever-style tables; it is called from the instance
	/// getter.
	/// </summary>
	private void LoadAISkillData()
	{
		MemoryStream skillSettingStream = new MemoryStream(AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "Temp_SkillSetting.csv").bytes);
		skillSettingStream.Seek(0L, SeekOrigin.Begin);
		using (CsvFile.CsvFileReader csvFileReader = new CsvFile.CsvFileReader(skillSettingStream, CsvFile.EmptyLineBehavior.NoColumns))
		{
			this.ParseTempEquippedSkills(csvFileReader);
		}
		MemoryStream feverStyleStream = new MemoryStream(AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "Temp_FaverStyleSetting.csv").bytes);
		feverStyleStream.Seek(0L, SeekOrigin.Begin);
		using (CsvFile.CsvFileReader csvFileReader = new CsvFile.CsvFileReader(feverStyleStream, CsvFile.EmptyLineBehavior.NoColumns))
		{
			this.ParseTempEquippedFeverStyles(csvFileReader);
		}
	}

	/// <summary>
	/// Rebuilds list from a JSON array of slot entries, and a null array leaves it empty. Fields
	/// whose keys are absent keep SlotLevelData's defaults.
	/// </summary>
	private void ParseSkillSlotData(LitJson.JsonData jsonData, List<SlotLevelData> list)
	{
		list.Clear();
		if (jsonData != null)
		{
			for (int i = 0; i < jsonData.Count; i++)
			{
				LitJson.JsonData entry = jsonData[i];
				SlotLevelData slotLevelData = new SlotLevelData();
				if (CommonFunc.CheckJsonDataHasKey(entry, "pos"))
				{
					slotLevelData.pos = CommonFunc.ParseIntFromString(entry, "pos");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "open_level"))
				{
					slotLevelData.openLevel = CommonFunc.ParseIntFromString(entry, "open_level");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "skill_slot_rent_list"))
				{
					LitJson.JsonData rentList = entry["skill_slot_rent_list"];
					// Each slot's nested rent list is cleared and refilled in source order.
					slotLevelData.rendList.Clear();
					for (int j = 0; j < rentList.Count; j++)
					{
						SkillSlotRentData skillSlotRentData = new SkillSlotRentData();
						if (CommonFunc.CheckJsonDataHasKey(rentList[j], "day"))
						{
							skillSlotRentData.day = CommonFunc.ParseIntFromString(rentList[j], "day");
						}
						if (CommonFunc.CheckJsonDataHasKey(rentList[j], "cash"))
						{
							skillSlotRentData.cash = CommonFunc.ParseIntFromString(rentList[j], "cash");
						}
						if (CommonFunc.CheckJsonDataHasKey(rentList[j], "coin"))
						{
							skillSlotRentData.coin = CommonFunc.ParseIntFromString(rentList[j], "coin");
						}
						if (CommonFunc.CheckJsonDataHasKey(rentList[j], "diamond"))
						{
							// The "diamond" key is stored in gamecoin.
							skillSlotRentData.gamecoin = CommonFunc.ParseIntFromString(rentList[j], "diamond");
						}
						slotLevelData.rendList.Add(skillSlotRentData);
					}
				}
				list.Add(slotLevelData);
			}
		}
	}

	/// <summary>
	/// Follows the same clear-then-fill pattern as the other parsers. Each array element becomes
	/// one FeverSkillData, added even when it has none of the keys, in which case its id stays at
	/// the default.
	/// </summary>
	private void ParseFeverSkill(LitJson.JsonData jsonData, List<FeverSkillData> list)
	{
		list.Clear();
		if (jsonData != null)
		{
			for (int i = 0; i < jsonData.Count; i++)
			{
				LitJson.JsonData entry = jsonData[i];
				FeverSkillData feverSkillData = new FeverSkillData();
				if (CommonFunc.CheckJsonDataHasKey(entry, "id"))
				{
					feverSkillData.id = CommonFunc.ParseIntFromString(entry, "id");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "name"))
				{
					feverSkillData.name = CommonFunc.ParseStringFromJsonData(entry, "name");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "desc"))
				{
					feverSkillData.des = CommonFunc.ParseStringFromJsonData(entry, "desc");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "icon"))
				{
					feverSkillData.icon = CommonFunc.ParseStringFromJsonData(entry, "icon");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "skilltype"))
				{
					feverSkillData.skillType = CommonFunc.ParseIntFromString(entry, "skilltype");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "ifopen"))
				{
					feverSkillData.isOpen = CommonFunc.ParseIntFromString(entry, "ifopen");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "postype"))
				{
					feverSkillData.postype = CommonFunc.ParseIntFromString(entry, "postype");
				}
				list.Add(feverSkillData);
			}
		}
	}

	/// <summary>
	/// Clears list and adds one SkillData per element. Text fields go through the string parser,
	/// while icon, skill type, position type, open flag and type are read as integers. The same
	/// method fills both skillList and fancySkillList, depending on which list is passed.
	/// </summary>
	private void ParseSkillData(LitJson.JsonData jsonData, List<SkillData> list)
	{
		list.Clear();
		if (jsonData != null)
		{
			for (int i = 0; i < jsonData.Count; i++)
			{
				LitJson.JsonData entry = jsonData[i];
				SkillData skillData = new SkillData();
				if (CommonFunc.CheckJsonDataHasKey(entry, "id"))
				{
					skillData.id = CommonFunc.ParseIntFromString(entry, "id");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "name"))
				{
					skillData.name = CommonFunc.ParseStringFromJsonData(entry, "name");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "name_ch"))
				{
					skillData.name_ch = CommonFunc.ParseStringFromJsonData(entry, "name_ch");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "name_ko"))
				{
					skillData.name_ko = CommonFunc.ParseStringFromJsonData(entry, "name_ko");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "desc"))
				{
					skillData.desc = CommonFunc.ParseStringFromJsonData(entry, "desc");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "desc_ch"))
				{
					skillData.desc_ch = CommonFunc.ParseStringFromJsonData(entry, "desc_ch");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "desc_ko"))
				{
					skillData.desc_ko = CommonFunc.ParseStringFromJsonData(entry, "desc_ko");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "icon"))
				{
					skillData.icon = CommonFunc.ParseIntFromString(entry, "icon");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "skilltype"))
				{
					skillData.skillType = CommonFunc.ParseIntFromString(entry, "skilltype");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "postype"))
				{
					skillData.postype = CommonFunc.ParseIntFromString(entry, "postype");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "ifopen"))
				{
					skillData.ifopen = CommonFunc.ParseIntFromString(entry, "ifopen");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "type"))
				{
					skillData.TYPE = CommonFunc.ParseIntFromString(entry, "type");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "pre_skillID"))
				{
					// pre_skillID is kept as raw text and is not split into ids here.
					skillData.preSkillIDs = CommonFunc.ParseStringFromJsonData(entry, "pre_skillID");
				}
				list.Add(skillData);
			}
		}
	}

	/// <summary>
	/// Rebuilds playerSkillList. Each player gets two fresh lists before any key is read, so a
	/// player entry without "skills" or "fancy_skills" still has empty, non-null lists.
	/// </summary>
	private void ParsePlayerStudySkillData(LitJson.JsonData jsonData)
	{
		this.playerSkillList.Clear();
		if (jsonData != null)
		{
			for (int i = 0; i < jsonData.Count; i++)
			{
				LitJson.JsonData entry = jsonData[i];
				PlayerSkillData playerSkillData = new PlayerSkillData();
				playerSkillData.studySkillList = new List<StudySkillData>();
				playerSkillData.fancyStudySkillList = new List<StudySkillData>();
				if (CommonFunc.CheckJsonDataHasKey(entry, "player_id"))
				{
					playerSkillData.playerID = CommonFunc.ParseIntFromString(entry, "player_id");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "skills"))
				{
					LitJson.JsonData skills = entry["skills"];
					for (int j = 0; j < skills.Count; j++)
					{
						LitJson.JsonData skill = skills[j];
						StudySkillData studySkillData = new StudySkillData();
						if (CommonFunc.CheckJsonDataHasKey(skill, "id"))
						{
							studySkillData.id = CommonFunc.ParseIntFromString(skill, "id");
						}
						if (CommonFunc.CheckJsonDataHasKey(skill, "need_player_level"))
						{
							studySkillData.needPlayerLevel = CommonFunc.ParseIntFromString(skill, "need_player_level");
						}
						if (CommonFunc.CheckJsonDataHasKey(skill, "needcoin"))
						{
							studySkillData.needCoin = CommonFunc.ParseIntFromString(skill, "needcoin");
						}
						if (CommonFunc.CheckJsonDataHasKey(skill, "needcash"))
						{
							studySkillData.needCash = CommonFunc.ParseIntFromString(skill, "needcash");
						}
						if (CommonFunc.CheckJsonDataHasKey(skill, "needdiamond"))
						{
							studySkillData.needGamecoin = CommonFunc.ParseIntFromString(skill, "needdiamond");
						}
						if (CommonFunc.CheckJsonDataHasKey(skill, "need_skill_point"))
						{
							studySkillData.needskillpoint = CommonFunc.ParseIntFromString(skill, "need_skill_point");
						}
						playerSkillData.studySkillList.Add(studySkillData);
					}
				}
				// Fancy skills use the same keys as normal ones and go into a separate list on the
				// same player.
				if (CommonFunc.CheckJsonDataHasKey(entry, "fancy_skills"))
				{
					LitJson.JsonData fancySkills = entry["fancy_skills"];
					for (int k = 0; k < fancySkills.Count; k++)
					{
						LitJson.JsonData fancySkill = fancySkills[k];
						StudySkillData studySkillData = new StudySkillData();
						if (CommonFunc.CheckJsonDataHasKey(fancySkill, "id"))
						{
							studySkillData.id = CommonFunc.ParseIntFromString(fancySkill, "id");
						}
						if (CommonFunc.CheckJsonDataHasKey(fancySkill, "need_player_level"))
						{
							studySkillData.needPlayerLevel = CommonFunc.ParseIntFromString(fancySkill, "need_player_level");
						}
						if (CommonFunc.CheckJsonDataHasKey(fancySkill, "needcoin"))
						{
							studySkillData.needCoin = CommonFunc.ParseIntFromString(fancySkill, "needcoin");
						}
						if (CommonFunc.CheckJsonDataHasKey(fancySkill, "needcash"))
						{
							studySkillData.needCash = CommonFunc.ParseIntFromString(fancySkill, "needcash");
						}
						if (CommonFunc.CheckJsonDataHasKey(fancySkill, "needdiamond"))
						{
							studySkillData.needGamecoin = CommonFunc.ParseIntFromString(fancySkill, "needdiamond");
						}
						if (CommonFunc.CheckJsonDataHasKey(fancySkill, "need_skill_point"))
						{
							studySkillData.needskillpoint = CommonFunc.ParseIntFromString(fancySkill, "need_skill_point");
						}
						playerSkillData.fancyStudySkillList.Add(studySkillData);
					}
				}
				this.playerSkillList.Add(playerSkillData);
			}
		}
	}

	/// <summary>
	/// Only day and cash are read for these flat rent lists; coin and gamecoin, which the nested
	/// slot lists also fill, stay at their defaults here.
	/// </summary>
	private void ParseSkillSlotRentData(LitJson.JsonData jsonData, List<SkillSlotRentData> list)
	{
		list.Clear();
		if (jsonData != null)
		{
			for (int i = 0; i < jsonData.Count; i++)
			{
				LitJson.JsonData entry = jsonData[i];
				SkillSlotRentData skillSlotRentData = new SkillSlotRentData();
				if (CommonFunc.CheckJsonDataHasKey(entry, "day"))
				{
					skillSlotRentData.day = CommonFunc.ParseIntFromString(entry, "day");
				}
				if (CommonFunc.CheckJsonDataHasKey(entry, "cash"))
				{
					skillSlotRentData.cash = CommonFunc.ParseIntFromString(entry, "cash");
				}
				list.Add(skillSlotRentData);
			}
		}
	}

	/// <summary>
	/// The first ReadRow call drops the header. Rows are matched on column 0: when an id repeats,
	/// the first row is kept and later rows with that id are ignored. Each row needs at least six
	/// columns, read by index 0 to 5.
	/// </summary>
	public void ParseSkillDataEx(CsvFile.CsvFileReader reader)
	{
		this.skillDataExList.Clear();
		List<string> list = new List<string>();
		reader.ReadRow(list);
		while (reader.ReadRow(list))
		{
			int id = SkillReviewDatas.string2int(list[0]);
			// Find scans the whole list for every row, so the cost grows with the square of the
			// row count.
			SkillDataEx skillDataEx = this.skillDataExList.Find((SkillDataEx x) => x.id == id);
			if (skillDataEx == null)
			{
				skillDataEx = new SkillDataEx();
				skillDataEx.id = id;
				skillDataEx.icondId = SkillReviewDatas.string2int(list[1]);
				skillDataEx.name_cn = list[2];
				skillDataEx.name_en = list[3];
				skillDataEx.animation = list[4];
				skillDataEx.type = list[5];
				this.skillDataExList.Add(skillDataEx);
			}
		}
	}

	/// <summary>
	/// Builds a map from position code to the skill ids listed for it. After the header, columns 1
	/// to 5 of each row map to C, PF, SF, PG and SG, and column 0 is not read. Null, empty or "0"
	/// cells are skipped, so cells 12, 0, empty, 7 and 3 add 12 to C, 7 to PG and 3 to SG. A code
	/// gets a key only once a value appears, so callers need to check for the key.
	/// </summary>
	public void ParseTempEquippedSkills(CsvFile.CsvFileReader reader)
	{
		this.tempEquippedSkillDatas.Clear();
		List<string> list = new List<string>();
		reader.ReadRow(list);
		string[] array = new string[]
		{
			"C",
			"PF",
			"SF",
			"PG",
			"SG"
		};
		while (reader.ReadRow(list))
		{
			for (int i = 1; i < 6; i++)
			{
				if (list[i] != null && list[i] != string.Empty && list[i] != "0")
				{
					if (!this.tempEquippedSkillDatas.ContainsKey(array[i - 1]))
					{
						this.tempEquippedSkillDatas.Add(array[i - 1], new List<int>());
					}
					this.tempEquippedSkillDatas[array[i - 1]].Add(SkillReviewDatas.string2int(list[i]));
				}
			}
		}
	}

	/// <summary>
	/// Uses the same layout and skipping rules as ParseTempEquippedSkills, but values go through
	/// Convert.ToInt32, which throws FormatException on text that is not a whole number.
	/// </summary>
	public void ParseTempEquippedFeverStyles(CsvFile.CsvFileReader reader)
	{
		this.tempEquippedFeverStyleDatas.Clear();
		List<string> list = new List<string>();
		reader.ReadRow(list);
		string[] array = new string[]
		{
			"C",
			"PF",
			"SF",
			"PG",
			"SG"
		};
		while (reader.ReadRow(list))
		{
			for (int i = 1; i < 6; i++)
			{
				if (list[i] != null && list[i] != string.Empty && list[i] != "0")
				{
					if (!this.tempEquippedFeverStyleDatas.ContainsKey(array[i - 1]))
					{
						this.tempEquippedFeverStyleDatas.Add(array[i - 1], new List<int>());
					}
					this.tempEquippedFeverStyleDatas[array[i - 1]].Add(Convert.ToInt32(list[i]));
				}
			}
		}
	}

	/// <summary>
	/// Searches skillList first, then fancySkillList, and returns the first id match or null. A
	/// fancy match has its type set to 2 on the stored object before it is returned, so the change
	/// persists for every holder of that entry. An id present in both lists returns the skillList
	/// entry unchanged.
	/// </summary>
	public SkillData GetSkillDataByID(int type, int id)
	{
		for (int i = 0; i < this.skillList.Count; i++)
		{
			if (id == this.skillList[i].id)
			{
				return this.skillList[i];
			}
		}
		for (int j = 0; j < this.fancySkillList.Count; j++)
		{
			if (id == this.fancySkillList[j].id)
			{
				this.fancySkillList[j].type = 2;
				return this.fancySkillList[j];
			}
		}
		return null;
	}

	/// <summary>
	/// Delegates with 1 as the type argument.
	/// </summary>
	public SkillData GetSkillDataByID(int id)
	{
		return this.GetSkillDataByID(1, id);
	}

	/// <summary>
	/// Uses the same search order as GetSkillDataByID but skips null entries and returns the match
	/// without changing it.
	/// </summary>
	public SkillData GetSkillData(int id)
	{
		for (int i = 0; i < this.skillList.Count; i++)
		{
			if (this.skillList[i] != null && this.skillList[i].id == id)
			{
				return this.skillList[i];
			}
		}
		for (int j = 0; j < this.fancySkillList.Count; j++)
		{
			if (this.fancySkillList[j] != null && this.fancySkillList[j].id == id)
			{
				return this.fancySkillList[j];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the stored list of the first player with this id, not a copy, or null when no player
	/// matches.
	/// </summary>
	public List<StudySkillData> GetHeroStudySkillDataByID(int heroID)
	{
		for (int i = 0; i < this.playerSkillList.Count; i++)
		{
			if (heroID == this.playerSkillList[i].playerID)
			{
				return this.playerSkillList[i].studySkillList;
			}
		}
		return null;
	}

	/// <summary>
	/// data is only overwritten on a match, so an unknown hero or skill leaves the caller's value
	/// unchanged. The fancy list is searched after the normal one, so if both hold the skill id,
	/// the fancy entry ends up in data.
	/// </summary>
	public void GetHeroStudyData(int heroID, int skillID, ref StudySkillData data)
	{
		List<StudySkillData> list = new List<StudySkillData>();
		List<StudySkillData> fancyList = new List<StudySkillData>();
		for (int i = 0; i < this.playerSkillList.Count; i++)
		{
			if (heroID == this.playerSkillList[i].playerID)
			{
				list = this.playerSkillList[i].studySkillList;
				fancyList = this.playerSkillList[i].fancyStudySkillList;
				break;
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			if (list[j].id == skillID)
			{
				data = list[j];
				break;
			}
		}
		for (int k = 0; k < fancyList.Count; k++)
		{
			if (fancyList[k].id == skillID)
			{
				data = fancyList[k];
				break;
			}
		}
	}

	/// <summary>
	/// Always hands back a new list, empty when the hero isn't found. It holds the first matching
	/// player's fancy entries followed by the normal ones, and the entries themselves are shared.
	/// </summary>
	public void GetHeroAllStudyDataByID(int heroID, out List<StudySkillData> list)
	{
		list = new List<StudySkillData>();
		for (int i = 0; i < this.playerSkillList.Count; i++)
		{
			if (heroID == this.playerSkillList[i].playerID)
			{
				list.AddRange(this.playerSkillList[i].fancyStudySkillList);
				list.AddRange(this.playerSkillList[i].studySkillList);
				break;
			}
		}
	}

	public PlayerSkillData GetPlayerSkillDataByID(int heroID)
	{
		for (int i = 0; i < this.playerSkillList.Count; i++)
		{
			if (heroID == this.playerSkillList[i].playerID)
			{
				return this.playerSkillList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// A null character yields null; otherwise this returns the first fever skill whose id equals
	/// the character's burstID.
	/// </summary>
	public FeverSkillData GetFeverSkillByCharacter(CharacterData data)
	{
		for (int i = 0; i < this.feverSkillDataList.Count; i++)
		{
			if (data != null && this.feverSkillDataList[i].id == data.burstID)
			{
				return this.feverSkillDataList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns 0 when the id is in skillList, 1 when it is only in fancySkillList, and -1 when it
	/// is in neither. If either list is null or empty the answer is -1, even for an id the other
	/// list holds: with five normal skills and no fancy ones, every id gives -1.
	/// </summary>
	public int CheckCommonOrFancySkillType(int skill)
	{
		if (this.skillList == null || (this.skillList != null && this.skillList.Count <= 0) || this.fancySkillList == null || (this.fancySkillList != null && this.fancySkillList.Count <= 0))
		{
			return -1;
		}
		int result = -1;
		if (this.skillList.Find((SkillData one) => one.id == skill) != null)
		{
			result = 0;
		}
		else
		{
			if (this.fancySkillList.Find((SkillData one) => one.id == skill) != null)
			{
				result = 1;
			}
		}
		return result;
	}

	/// <summary>
	/// Created by its field initialiser, unlike the other lists, which the instance getter creates.
	/// </summary>
	public List<FeverSkillData> feverSkillDataList = new List<FeverSkillData>();

	private static SkillDataManager instance_;

	public List<SlotLevelData> skillSlotOpenList;

	public List<SlotLevelData> fancySkillSlotOpenList;

	public List<SkillSlotRentData> skillSlotRentList;

	public List<SkillSlotRentData> fancySkillSlotRentList;

	public List<SkillData> skillList;

	public List<SkillData> fancySkillList;

	public List<PlayerSkillData> playerSkillList;

	public List<SkillDataEx> skillDataExList;

	/// <summary>
	/// Keyed by position code (C, PF, SF, PG, SG); a code with no listed ids has no key.
	/// </summary>
	public Dictionary<string, List<int>> tempEquippedSkillDatas;

	/// <summary>
	/// Same keys as the skill map, holding fever-style ids.
	/// </summary>
	public Dictionary<string, List<int>> tempEquippedFeverStyleDatas;

	public int skillSlotBuyCash;

	public int fancySkillSlotBuyCash;
}

/*
 * Keeps the coach table in a static list that Load rebuilds from a binary stream, calling Read
 * once per record. GetConfigByID and GetConfigByName search it linearly and return null when
 * nothing matches. Each record carries a nested list of CoachConditionState entries. Read decodes
 * them by passing the same reader to CoachConditionState.Read, so the stream stays positioned for
 * the fields that follow.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public class Coach
	{
		/// <summary>
		/// Stores the arguments as given. conditionStates keeps the caller's list reference.
		/// </summary>
		public Coach(int id, string name, string designName, string description, int type, int level, int open_slot, CoachCategory category, List<CoachConditionState> conditionStates, int effect_group_id, int feed_exp, string icon_path, string slot_type)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.description = description;
			this.type = type;
			this.level = level;
			this.open_slot = open_slot;
			this.category = category;
			this.conditionStates = conditionStates;
			this.effect_group_id = effect_group_id;
			this.feed_exp = feed_exp;
			this.icon_path = icon_path;
			this.slot_type = slot_type;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public string description { get; private set; }
		public int type { get; private set; }
		public int level { get; private set; }
		public int open_slot { get; private set; }
		public CoachCategory category { get; private set; }
		public List<CoachConditionState> conditionStates { get; private set; }
		public int effect_group_id { get; private set; }
		public int feed_exp { get; private set; }
		public string icon_path { get; private set; }
		public string slot_type { get; private set; }

		public static List<Coach> configs
		{
			get { return _configs; }
		}

		public static Coach GetConfigByID(int id)
		{
			return _configs.Find(_cfg => _cfg.id == id);
		}

		public static Coach GetConfigByName(string name)
		{
			return _configs.Find(_cfg => _cfg.name == name);
		}

		/// <summary>
		/// A UInt16 count comes before the records. With a count of 0 the table is left empty.
		/// </summary>
		internal static void Load(BinaryReader reader)
		{
			_configs.Clear();
			for (int _len = reader.ReadUInt16() - 1; _len >= 0; --_len)
				_configs.Add(Read(reader));
		}

		/// <summary>
		/// The field order here is the file layout. Reading a field out of turn misaligns
		/// everything after it.
		/// </summary>
		internal static Coach Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			string _description = reader.ReadString();
			int _type = reader.ReadInt32();
			int _level = reader.ReadInt32();
			int _openSlot = reader.ReadInt32();
			// The Int32 is cast to CoachCategory with no range check.
			CoachCategory _category = (CoachCategory)reader.ReadInt32();
			// The condition list is a UInt16 count followed by that many pairs of Int32, so 3
			// conditions take 2 + 3 × 8 bytes. effect_group_id is read only after the whole list.
			int _conditionStatesLen = reader.ReadUInt16();
			List<CoachConditionState> _conditionStates = new List<CoachConditionState>();
			for (int _i = 0; _i < _conditionStatesLen; ++_i)
				_conditionStates.Add(CoachConditionState.Read(reader));
			int _effectGroupId = reader.ReadInt32();
			int _feedExp = reader.ReadInt32();
			string _iconPath = reader.ReadString();
			string _slotType = reader.ReadString();
			return new Coach(_id, _name, _designName, _description, _type, _level, _openSlot, _category, _conditionStates, _effectGroupId, _feedExp, _iconPath, _slotType);
		}

		internal static void Unload()
		{
			_configs.Clear();
		}

		/// <summary>
		/// Record ids 1 to 7 for GetConfigByID. They are not checked against the loaded data.
		/// </summary>
		public static class ID
		{
			public const int coach1 = 1;
			public const int coach2 = 2;
			public const int coach3 = 3;
			public const int coach4 = 4;
			public const int coach5 = 5;
			public const int coach6 = 6;
			public const int coach7 = 7;
		}

		static List<Coach> _configs = new List<Coach>();
	}
}

/*
 * Keeps the level reward table in a static list that Load rebuilds from a UInt16 count and a run
 * of records. Each record holds a level, a total_num and a list of RewardItem entries, which
 * RewardItem.Read decodes from the same reader. Lookups by id or name return the first match or
 * null.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public class LevelRewards
	{
		public LevelRewards(int id, string name, string designName, int level, int total_num, List<RewardItem> rewards)
		{
			this.id = id;
			this.name = name;
			this.designName = designName;
			this.level = level;
			this.total_num = total_num;
			this.rewards = rewards;
		}

		public int id { get; private set; }
		public string name { get; private set; }
		public string designName { get; private set; }
		public int level { get; private set; }
		public int total_num { get; private set; }
		public List<RewardItem> rewards { get; private set; }

		public static List<LevelRewards> configs
		{
			get { return _configs; }
		}

		public static LevelRewards GetConfigByID(int id)
		{
			return _configs.Find(_cfg => _cfg.id == id);
		}

		public static LevelRewards GetConfigByName(string name)
		{
			return _configs.Find(_cfg => _cfg.name == name);
		}

		/// <summary>
		/// Clears first so a reload replaces the table. Records are added in stream order.
		/// </summary>
		internal static void Load(BinaryReader reader)
		{
			_configs.Clear();
			for (int _len = reader.ReadUInt16() - 1; _len >= 0; --_len)
				_configs.Add(Read(reader));
		}

		internal static LevelRewards Read(BinaryReader reader)
		{
			int _id = reader.ReadInt32();
			string _name = reader.ReadString();
			string _designName = reader.ReadString();
			int _level = reader.ReadInt32();
			int _total_num = reader.ReadInt32();
			// The reward list carries its own UInt16 count. A count of 0 gives an empty list,
			// never null, and the record ends right after the last RewardItem.
			int _rewardsLen = reader.ReadUInt16();
			List<RewardItem> _rewards = new List<RewardItem>();
			for (int _i = 0; _i < _rewardsLen; ++_i)
				_rewards.Add(RewardItem.Read(reader));
			return new LevelRewards(_id, _name, _designName, _level, _total_num, _rewards);
		}

		internal static void Unload()
		{
			_configs.Clear();
		}

		/// <summary>
		/// These constants are record ids, not positions. l1 is id 5 and l8 is id 30, so
		/// GetConfigByID(ID.l5) looks for id 23.
		/// </summary>
		public static class ID
		{
			public const int l1 = 5;
			public const int l2 = 10;
			public const int l3 = 15;
			public const int l4 = 20;
			public const int l5 = 23;
			public const int l6 = 26;
			public const int l7 = 28;
			public const int l8 = 30;
		}

		static List<LevelRewards> _configs = new List<LevelRewards>();
	}
}
